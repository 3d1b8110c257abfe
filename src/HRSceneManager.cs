using UnityEngine;
using System.Collections;
using ZalveFen;

//**************************		HRSceneManager		***********************
//游戏的启动组件(第一个场景中的物体), 公共弹出界面

public class HRSceneManager : MonoBehaviour {

	private static HRSceneManager mInstance;

	private GameObject mPanelFlash;
	private Camera mMainCamera;

	public static HRSceneManager GetInstance(){
		return mInstance;
	}

	void Awake(){
		mInstance=this;
		mPanelFlash=new GameObject("PanelFlash");
		mPanelFlash.transform.parent=transform;
	}

	void Start(){
		GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoadResource),PANELTYPE.PanelScene);
	}

	//****************************			启动闪屏			*************************************

	public void ClosePanelFlash(bool show,float seconds){
		mPanelFlash.SetActive(show || mPanelFlash.activeSelf);
		StartCoroutine(DelayClosePanelFlash(seconds));
	}

	private IEnumerator DelayClosePanelFlash(float seconds){
		yield return new WaitForSeconds(seconds);
		mPanelFlash.SetActive(false);
	}

	public Camera GetMainCamera(){
		if(mMainCamera==null){
			mMainCamera=gameObject.AddComponent<Camera>();
		}
		return mMainCamera;
	}
}

using UnityEngine;
using System.Collections;
using ZalveFen;
using PublicClass;

//**************************		HRSceneManager		***********************
//游戏的启动组件(第一个场景中的物体), 公共弹出界面

public class HRSceneManager : MonoBehaviour {

	private static HRSceneManager mInstance;

	private GameObject mPanelFlash;
	private GameObject mPanelWaiting;
	private GameObject mPanelWarming;
	private float mWarmingHideTime;
	private Camera mMainCamera;
	private int mFrameCount;
	private float mFPSTime;
	public float mFPS;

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

	void Update(){
		if(mPanelWarming!=null && mPanelWarming.activeSelf && Time.time>=mWarmingHideTime){
			mPanelWarming.SetActive(false);
		}
		mFrameCount++;
		if(Time.time-mFPSTime>=1){
			mFPS=mFrameCount/(Time.time-mFPSTime);
			mFrameCount=0;
			mFPSTime=Time.time;
		}
	}

	//****************************			等待与提示			*************************************

	public IEnumerator DelayInitModelPanelWaiting(){
		GTResourceManager.GameObjectHolder holder=new GTResourceManager.GameObjectHolder();
		yield return StartCoroutine(GTResourceManager.CreateUIGameObjectAsync(holder,"UI/Public/PanelWaiting.prefab",false,transform,true));
		mPanelWaiting=holder.obj;
		mPanelWaiting.SetActive(false);
	}

	public IEnumerator DelayInitModelPanelWarming(){
		GTResourceManager.GameObjectHolder holder=new GTResourceManager.GameObjectHolder();
		yield return StartCoroutine(GTResourceManager.CreateUIGameObjectAsync(holder,"UI/Public/PanelWarming.prefab",false,transform,true));
		mPanelWarming=holder.obj;
		mPanelWarming.SetActive(false);
	}

	public IEnumerator InitFPSData(){
		mFrameCount=0;
		mFPSTime=Time.time;
		yield return null;
	}

	public void ShowWaitingScene(bool show){
		if(mPanelWaiting!=null){
			mPanelWaiting.SetActive(show);
		}
	}

	public void ShowWaitingScene(bool show,bool flag){
		ShowWaitingScene(show);
	}

	public void AddDisplayWarmingText(string text){
		Debug.Log(string.Format("Warming={0}",text));
		if(mPanelWarming!=null){
			PublicFunction.GetComponentByLocalPath<UILabel>(mPanelWarming,"LabelText").text=text;
			mPanelWarming.SetActive(true);
			mWarmingHideTime=Time.time+2;
		}
	}

	public void ShowSceneLimitLoginPromptText(string text,string callbackName){
		ShowScenePrompt(text,callbackName,null,null);
	}

	//1打开网址, 3重新提示, 其他继续
	public void ShowSceneVersionUpdatePrompt(LOGINUPDATETYPE type,string callbackName){
		ShowScenePrompt(PLocalization.Localize("UILoginLabelVersionUpdate"+type),callbackName,1,type==LOGINUPDATETYPE.Force?3:2);
	}

	private void ShowScenePrompt(string text,string callbackName,object enterData,object cancelData){
		HRScenePromptText scene=GTSceneManager.GetInstance().ShowScene(typeof(HRScenePromptText),PANELTYPE.PanelBox) as HRScenePromptText;
		scene.mText=text;
		scene.mCallBackName=callbackName;
		scene.mEnterData=enterData;
		scene.mCancelData=cancelData;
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

/*
 * Base for UI screens: Unity lifecycle calls are forwarded to virtual hooks, and Start runs a
 * coroutine that builds the screen in a fixed order. A subclass sets a prefab path in
 * OnInitScenePath, the prefab is loaded asynchronously under this object, OnInitMsgData requests
 * data, and the coroutine waits until the subclass calls SetMsgOverFlag(true). Only then are the
 * loaded UI's box colliders routed to OnClickUIButton and OnInitSceneData called, so screen data
 * can rely on the replies having arrived.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalveFen;

//**************************		GTScene		***********************
//所有界面的基类: 路径 -> 加载界面 -> 消息 -> (消息完成) -> 界面数据

public class GTScene : MonoBehaviour {

	public bool DebugLogSwitch;

	protected GameObject mUI;

	private string mScenePath;
	private bool mRelevance=true;
	private bool mMsgOverFlag;
	private float mSecondCount;
	private List<UILabel> mListLabel=new List<UILabel>();
	private List<UISprite> mListSprite=new List<UISprite>();

	void Start(){
		OnStart();
		StartCoroutine(DelayInitScene());
	}

	void Update(){
		OnUpdate();
		mSecondCount+=Time.deltaTime;
		// Same whole-second tick as GTLogic: OnSecondUpdate runs once per elapsed second, several
		// times after a long frame.
		while(mSecondCount>=1){
			mSecondCount-=1;
			OnSecondUpdate();
		}
	}

	void LateUpdate(){
		OnLateUpdate();
	}

	void OnDestroy(){
		OnOnDestroy();
	}

	protected virtual void OnStart(){}
	protected virtual void OnOnDestroy(){}
	protected virtual void OnUpdate(){}
	protected virtual void OnLateUpdate(){}
	protected virtual void OnSecondUpdate(){}
	protected virtual void OnClickUIButton(GameObject click){}
	protected virtual void OnRefreshData(){}
	protected virtual void OnInitScenePath(){}
	protected virtual void OnInitMsgData(){}
	protected virtual void OnInitSceneData(){}

	//****************************			Scene Func			*************************************

	private IEnumerator DelayInitScene(){
		OnInitScenePath();
		if(!string.IsNullOrEmpty(mScenePath)){
			GTResourceManager.GameObjectHolder holder=new GTResourceManager.GameObjectHolder();
			// Without a path no UI is loaded, mUI stays null and the click wiring below is
			// skipped.
			yield return StartCoroutine(GTResourceManager.CreateUIGameObjectAsync(holder,mScenePath,false,transform,mRelevance,this));
			mUI=holder.obj;
		}
		OnInitMsgData();
		// Polls once per frame; if the subclass never sets the flag, OnInitSceneData is never
		// reached.
		while(!mMsgOverFlag){
			yield return null;
		}
		if(mUI!=null){
			// The true argument includes inactive children, so buttons shown later still reach
			// ClickUIButton; any onClick already set on them is replaced.
			foreach(BoxCollider collider in mUI.GetComponentsInChildren<BoxCollider>(true)){
				UIEventListener.Get(collider.gameObject).onClick=ClickUIButton;
			}
		}
		OnInitSceneData();
	}

	protected void SetScenePath(string path){
		SetScenePath(path,true);
	}

	protected void SetScenePath(string path,bool relevance){
		mScenePath=path;
		mRelevance=relevance;
	}

	protected void SetMsgOverFlag(bool flag){
		mMsgOverFlag=flag;
	}

	public void ClickUIButton(GameObject click){
		OnClickUIButton(click);
	}

	public void RefreshData(){
		OnRefreshData();
	}

	public void AddLabelToList(UILabel label){
		mListLabel.Add(label);
	}

	public void AddSpritToList(UISprite sprite){
		mListSprite.Add(sprite);
	}
}

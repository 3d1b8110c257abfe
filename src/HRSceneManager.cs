/*
 * Start component of the game. Awake publishes the instance and creates the PanelFlash child, and
 * Start opens HRSceneLoadResource. Update hides the warning panel two seconds after
 * AddDisplayWarmingText and recomputes the FPS about once a second. The waiting and warning panels
 * come from coroutines; until those finish, ShowWaitingScene does nothing and warnings are only
 * logged. The remaining methods set sprites, colours and card textures, or open the prompt and
 * reward panels and fill their fields right after ShowScene returns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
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
		// Null until Awake has run.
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
		// For example, a warning shown at Time.time 5 hides at 7, and a new warning at 6 pushes
		// that to 8.
		if(mPanelWarming!=null && mPanelWarming.activeSelf && Time.time>=mWarmingHideTime){
			mPanelWarming.SetActive(false);
		}
		mFrameCount++;
		if(Time.time-mFPSTime>=1){
			// For example, 58 frames counted over 1.02 s give an mFPS of about 56.9.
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
		// Both public panels are created inactive and only shown on demand.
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
		// The text is logged even before the warning panel has loaded.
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
		// The localization key ends with the enum's name, e.g. Force gives
		// "UILoginLabelVersionUpdateForce". Cancel data is 3 for Force and 2 otherwise.
		ShowScenePrompt(PLocalization.Localize("UILoginLabelVersionUpdate"+type),callbackName,1,type==LOGINUPDATETYPE.Force?3:2);
	}

	//确认框: 1确定, 0取消
	public void ShowScenePromptText(string text,string callbackName){
		ShowScenePrompt(text,callbackName,1,0);
	}

	//奖励列表, 关闭时发出closeName
	public void ShowSceneGetRewardList(List<PublicRewardData> list,string closeName){
		HRSceneGetRewardList scene=GTSceneManager.GetInstance().ShowScene(typeof(HRSceneGetRewardList),PANELTYPE.PanelBox) as HRSceneGetRewardList;
		// The fields are set after ShowScene returns, so the panel reads them later rather than at
		// creation.
		scene.mList=list;
		scene.mNum=list.Count;
		scene.mCloseName=closeName;
	}

	public bool JudgeBagIfFullByData(){
		if(HRLogicBag.GetHRLogicBag().GetBagIsFull()){
			AddDisplayWarmingText(PLocalization.Localize("UIPublicWarmingBagFull"));
			return true;
		}
		return false;
	}

	//****************************			公共图片			*************************************

	public void SetUISpriteName(UISprite sprite,string spriteName){
		// Falls back to setting spriteName directly when GTResourceManager.SetSpriteName returns
		// false.
		if(sprite!=null && !GTResourceManager.SetSpriteName(sprite,spriteName)){
			sprite.spriteName=spriteName;
		}
	}

	//图标(图片编号)与品质框
	public void SetPublicIconImage(int id,UISprite icon,int imageId,UISprite quality,int qualityLevel,bool enable){
		if(icon!=null && !GTResourceManager.SetSpriteIcon(icon,imageId.ToString(),enable)){
			icon.spriteName=imageId.ToString();
		}
		// The frame sprite is named from the level, e.g. level 3 gives "quality_3".
		SetUISpriteName(quality,"quality_"+qualityLevel);
	}

	public void SetPublicIconImage(int id,UISprite icon,int imageId,UISprite quality,int qualityLevel,bool enable,bool effect){
		SetPublicIconImage(id,icon,imageId,quality,qualityLevel,enable);
	}

	//品质颜色: 1白 2绿 3蓝 4紫 5橙
	public void SetPublicLabelColor(UILabel label,int quality){
		Color[] colors={Color.white,Color.white,new Color(0,1,0),new Color(0,0.5f,1),new Color(0.7f,0,1),new Color(1,0.5f,0)};
		if(label!=null){
			// The quality is clamped into the table: 7 gives orange, -1 gives white, and 0 and 1
			// are both white.
			label.color=colors[System.Math.Max(0,System.Math.Min(quality,colors.Length-1))];
		}
	}

	public void SetEquipCardPanel(UISprite sprite,int quality){
		SetUISpriteName(sprite,"card_panel_"+quality);
	}

	public void SetPublicCampType(UISprite sprite,int camp){
		SetUISpriteName(sprite,"camp_"+camp);
	}

	//卡牌大图: 没有图片资源时为空白的占位图
	public void SetPublicCardImage(UITexture texture,int imageId,float scale){
		if(texture!=null){
			Texture tex=Resources.Load("Texture/Card/"+imageId,typeof(Texture)) as Texture;
			if(tex==null){
				// The empty 0x0 placeholder is named after the image id, so the host's show
				// command still prints which card it stands for.
				tex=new Texture2D(0,0);
				tex.name=imageId.ToString();
			}
			texture.mainTexture=tex;
			texture.transform.localScale=new Vector3(scale,scale,1);
		}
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
		// Passing false keeps the current state rather than hiding it. Either way the panel is
		// switched off after the given seconds.
		mPanelFlash.SetActive(show || mPanelFlash.activeSelf);
		StartCoroutine(DelayClosePanelFlash(seconds));
	}

	private IEnumerator DelayClosePanelFlash(float seconds){
		yield return new WaitForSeconds(seconds);
		mPanelFlash.SetActive(false);
	}

	public Camera GetMainCamera(){
		if(mMainCamera==null){
			// A camera is added to this object on the first call and cached for later ones.
			mMainCamera=gameObject.AddComponent<Camera>();
		}
		return mMainCamera;
	}
}

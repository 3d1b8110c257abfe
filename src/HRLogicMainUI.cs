/*
 * Owns the shared main frame: Awake loads the frame prefab synchronously, instantiates it under
 * this object and hides it. MainShowScene opens screens through GTSceneManager; with inMainUI set
 * it destroys the previous main screen first and tracks the new one, while pop-ups leave the
 * tracked screen alone. Screens turn the frame on with ShowPublicScene and set its title, buttons,
 * texts and panels through the setters, which find nodes by path under the frame. LateUpdate hides
 * the frame once the tracked screen is gone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZalveFen;
using PublicClass;

//**************************		HRLogicMainUI		***********************
//主界面的外框(UI/Main/PanelMainUI.prefab): 标题, 顶部按钮, 底部文字与按钮, 背景, 箭头, 滚动条, 聊天与邮件;
//MainShowScene打开的主界面中的界面替换前一个(弹出框不替换); 界面调用ShowPublicScene显示外框, 界面关闭后隐藏

public class HRLogicMainUI : GTLogic {

	private static HRLogicMainUI mInstance;
	private GameObject mPanelMainUI;
	private GTScene mCurrentScene;

	public static HRLogicMainUI GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicMainUI>();
		}
		return mInstance;
	}

	void Awake(){
		GTResourceManager.ObjectHolder holder=new GTResourceManager.ObjectHolder();
		GTResourceManager.ResourcesLoadResources(holder,"UI/Main/PanelMainUI.prefab",typeof(GameObject));
		// InstanceLogic's AddComponent runs Awake at once, so the frame exists before any setter
		// can be called.
		mPanelMainUI=Instantiate(holder.obj) as GameObject;
		mPanelMainUI.name=holder.obj.name;
		mPanelMainUI.transform.parent=transform;
		mPanelMainUI.SetActive(false);
	}

	void LateUpdate(){
		// A destroyed screen compares equal to null in Unity, so closing the tracked screen hides
		// the frame on the next LateUpdate.
		if(mCurrentScene==null && mPanelMainUI.activeSelf){
			mPanelMainUI.SetActive(false);
		}
	}

	//****************************			打开界面			*************************************

	public GTScene MainShowScene(Type sceneType,PANELTYPE type,bool inMainUI){
		if(inMainUI){
			// Destroyed before the new screen is created, so at most one tracked main screen
			// exists at a time.
			GTSceneManager.GetInstance().DestoryScene(mCurrentScene);
		}
		GTScene scene=GTSceneManager.GetInstance().ShowScene(sceneType,type);
		if(inMainUI){
			mCurrentScene=scene;
		}
		return scene;
	}

	public GTScene MainShowScene(Type sceneType,PANELTYPE type,bool inMainUI,object data,bool flag){
		return MainShowScene(sceneType,type,inMainUI);
	}

	public void ShowPublicScene(){
		mPanelMainUI.SetActive(true);
	}

	//****************************			外框状态			*************************************

	private GameObject GetNode(string path){
		return PublicFunction.GetComponentByLocalPath<Transform>(mPanelMainUI,path).gameObject;
	}

	/// <summary>
	/// A null or empty spriteName keeps the current sprite; onClick is replaced, so null clears the
	/// handler.
	/// </summary>
	private void SetButton(string path,bool show,string spriteName,UIEventListener.VoidDelegate onClick){
		GameObject button=GetNode(path);
		button.SetActive(show);
		if(!string.IsNullOrEmpty(spriteName)){
			button.GetComponent<UISprite>().spriteName=spriteName;
		}
		UIEventListener.Get(button).onClick=onClick;
	}

	public void SetHomeChatSceneState(bool show){
		GetNode("PanelChat").SetActive(show);
	}

	public void SetHomeMailSceneState(bool show){
		GetNode("PanelMail").SetActive(show);
	}

	public void SetSpriteBlackState(bool show){
		GetNode("SpriteBlack").SetActive(show);
	}

	public void SetSceneIsBigPanel(bool show){
		GetNode("SpriteBigPanel").SetActive(show);
	}

	public void SetLeftRightArrowState(bool show){
		GetNode("SpriteArrowLeft").SetActive(show);
		GetNode("SpriteArrowRight").SetActive(show);
	}

	public void SetScrollBarState(UIScrollView scrollView){
		GetNode("SpriteScrollBar").SetActive(scrollView!=null);
	}

	public void SetTopLineState(bool show){
		GetNode("GroupTop/SpriteTopLine").SetActive(show);
	}

	public void SetTopTitleState(string title){
		PublicFunction.GetComponentByLocalPath<UILabel>(mPanelMainUI,"GroupTop/LabelTitle").text=title==null?string.Empty:title;
	}

	public void SetTopButtonState(List<LabButtonData> buttons){
		// Four fixed slots, slot i taking buttons[i-1]: with two buttons BtnTop1 and BtnTop2 show,
		// BtnTop3 and BtnTop4 hide with no handler; null hides all four.
		for(int i=1;i<=4;i++){
			LabButtonData data=buttons!=null && i<=buttons.Count?buttons[i-1]:null;
			SetButton("GroupTop/BtnTop"+i,data!=null,null,data==null?null:data.ClickCallback);
			if(data!=null){
				PublicFunction.GetComponentByLocalPath<UILabel>(mPanelMainUI,"GroupTop/BtnTop"+i+"/Label").text=data.BtnName;
				PublicFunction.GetComponentByLocalPath<PUIImageButton>(mPanelMainUI,"GroupTop/BtnTop"+i).currentType=data.BtnType;
			}
		}
	}

	//红点: state<0 不显示
	public void SetTopButtonPointState(int button,int state){
		// state 0 or above shows the dot; -1 hides it.
		GetNode("GroupTop/BtnTop"+button+"/SpritePoint").SetActive(state>=0);
	}

	public void SetBottomBtnState(bool show){
		GetNode("GroupBottom/SpriteBottomBar").SetActive(show);
	}

	public void SetBottomTextState(string text){
		PublicFunction.GetComponentByLocalPath<UILabel>(mPanelMainUI,"GroupBottom/LabelText").text=text==null?string.Empty:text;
	}

	public void SetBottomBtnLeftState(bool show,bool enable,string spriteName,UIEventListener.VoidDelegate onClick){
		SetButton("BottomBtnLeft",show,spriteName,onClick);
		// enable only toggles the collider, so a shown but disabled button ignores clicks.
		GetNode("BottomBtnLeft").GetComponent<BoxCollider>().enabled=enable;
	}

	public void SetBottomBtnRightState(bool show,bool enable,string spriteName,UIEventListener.VoidDelegate onClick){
		SetButton("BottomBtnRight",show,spriteName,onClick);
		GetNode("BottomBtnRight").GetComponent<BoxCollider>().enabled=enable;
	}

	public void SetBottomBtnCenterState(bool show,string text,UIEventListener.VoidDelegate onClick){
		SetButton("BottomBtnCenter",show,null,onClick);
		PublicFunction.GetComponentByLocalPath<UILabel>(mPanelMainUI,"BottomBtnCenter/Label").text=text;
	}

	public void SetBtnInvitation(bool show,UIEventListener.VoidDelegate onClick){
		SetButton("BtnInvitation",show,null,onClick);
	}
}

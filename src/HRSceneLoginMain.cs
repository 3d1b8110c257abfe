/*
 * Server list panel. Each row reads its server entry from HRLogicLogin by index, with key b as the
 * name and c as the state. RefreshSceneLoginMainData sets the row count from that list; it runs
 * when the panel opens and again each time its notification is posted.
 */
using UnityEngine;
using System.Collections.Generic;

//**************************		HRSceneLoginMain		***********************
//登录主界面(服务器列表): 每个服务器一行(名字, 状态), 打开时与"RefreshSceneLoginMainData"时显示HRLogicLogin的列表

public class HRSceneLoginMain : GTScene {

	private PUIWrapContent mPUIWrapContent;

	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/Login/PanelLoginMain.prefab");
	}

	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		NotificationCenter.DefaultCenter().AddObserver(this,"RefreshSceneLoginMainData");
		SetMsgOverFlag(true);
	}

	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		if(mUI!=null){
			mPUIWrapContent=PublicFunction.GetComponentByLocalPath<PUIWrapContent>(mUI,"Items");
			mPUIWrapContent.updateItemCallback=UpdateItem;
			RefreshSceneLoginMainData();
		}
	}

	//****************************			Message Func			*************************************

	private void RefreshSceneLoginMainData(){
		// maxNum must match the list before Reset, because UpdateItem indexes the list directly.
		mPUIWrapContent.maxNum=HRLogicLogin.GetInstance().GetServerListAllData().Count;
		mPUIWrapContent.Reset(false);
	}

	private void UpdateItem(GameObject item,int index){
		Dictionary<string,string> server=HRLogicLogin.GetInstance().GetServerListAllData()[index];
		PublicFunction.GetComponentByLocalPath<UILabel>(item,"LabelName").text=PublicFunction.GetStringFromDic(server,"b");
		PublicFunction.GetComponentByLocalPath<UILabel>(item,"LabelState").text=PublicFunction.GetStringFromDic(server,"c");
	}
}

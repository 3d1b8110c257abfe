/*
 * Collects an activation code from the player and sends it for checking, with a limited number of
 * retries. A BtnEnter click sends the input with the Activating state and names
 * ReturnSceneLoginCheckActiveCodeBack as the reply, which is the observer this scene registers and
 * the name of its private handler. On success the scene closes itself and forwards the result to
 * the login background's verification handler. Each failure uses up one try.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using ZalveFen;
using ZalveFen.NetWork;
using PublicClass;
using PublicGameData;

//********************************************* Login ActiveCode ***************************************

public class HRSceneLoginActiveCode : GTScene {

	private UIInput mInputCode;
	/// <summary>
	/// Remaining allowed failures. Starting at 3, the fourth failed reply (3, 2, 1, 0, then -1)
	/// quits the application.
	/// </summary>
	private int mInputCodeNum=3;

	protected override void OnStart(){			//startFuncion
		base.OnStart();
	}
	
	protected override void OnOnDestroy(){
		base.OnOnDestroy();
		this.StopAllCoroutines();
	}	
	protected override void OnUpdate(){
		base.OnUpdate();
	}
	protected override void OnLateUpdate(){
		base.OnLateUpdate();
	}
	protected override void OnSecondUpdate(){
		base.OnSecondUpdate();
	}
		
	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton (click);
		DealClickUIButton(click);
	}	
		
	protected override void OnRefreshData(){
		base.OnRefreshData ();
	}
		
	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/Login/PanelActiveCode.prefab");
	}
	
	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		RegisterMessage();
		this.SetMsgOverFlag(true);
	}
		
	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		if(mUI!=null){
			InitData(mUI);
		}
	}
		
	//****************************			Message Func			*************************************
	
	private void RegisterMessage(){
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneLoginCheckActiveCodeBack");
	}
	
	private void InitData(GameObject ui){
		if(ui!=null){
			mInputCode=PublicFunction.GetComponentByLocalPath<UIInput>(ui,"InputCode");
		}
	}
	
	private void DealClickUIButton(GameObject click){
		if(DebugLogSwitch)Debug.Log("Click="+click.name);
		
		if(click.name.Equals("BtnEnter")){
			if(mInputCode!=null){
				bool tempFlag=HRLogicLogin.GetInstance().SendCheckGameActiveCode(mInputCode.value,LOGINACTIVECODESTATE.Activating,"ReturnSceneLoginCheckActiveCodeBack");
				// The waiting overlay is shown only when the send call reports true. The reply
				// handler hides it again.
				if(tempFlag){
					HRSceneManager.GetInstance().ShowWaitingScene(true);
				}
			}
		}
	}
	
	private void ReturnSceneLoginCheckActiveCodeBack(Notification ev){
		HRSceneManager.GetInstance().ShowWaitingScene(false);
		ResultData tempData=(ResultData)ev.data;
		// A null payload takes the failure branch. On success the same ResultData is passed on to
		// HRSceneLoginBg, which continues the login from there.
		if(tempData!=null && tempData.Result==0){
			GTSceneManager.GetInstance().DestoryScene(this);
			NotificationCenter.DefaultCenter().PostNotification(this,"ReturnSceneLoginBgCheckActiveCodeVerificationBack",tempData);
		}else{
			mInputCodeNum--;
			if(mInputCodeNum<0){
				Application.Quit();
			}
		}
	}
}

/*
 * Login panel that sends the typed account and password through HRLogicLogin and reacts to the
 * reply. A click shows the waiting screen. The reply handler, registered by name in OnInitMsgData,
 * either closes this panel and opens the server list, or hides the waiting screen so the user can
 * try again.
 */
using UnityEngine;
using ZalveFen;

//**************************		HRSceneAccountLogin		***********************
//账号登录界面: 账号, 密码, 登录按钮; 登录成功后打开登录主界面

public class HRSceneAccountLogin : GTScene {

	private UIInput mInputAccount;
	private UIInput mInputPassword;

	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		if(click.name.Equals("BtnLogin")){
			HRSceneManager.GetInstance().ShowWaitingScene(true);
			// The reply is posted under this name and handled by
			// ReturnSceneLoginBgLoginAccountBack below.
			HRLogicLogin.GetInstance().SendAccountLogin(mInputAccount.value,mInputPassword.value,"ReturnSceneLoginBgLoginAccountBack");
		}
	}

	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/Login/PanelAccountLogin.prefab");
	}

	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		NotificationCenter.DefaultCenter().AddObserver(this,"ReturnSceneLoginBgLoginAccountBack");
		this.SetMsgOverFlag(true);
	}

	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		if(mUI!=null){
			mInputAccount=PublicFunction.GetComponentByLocalPath<UIInput>(mUI,"InputAccount");
			mInputPassword=PublicFunction.GetComponentByLocalPath<UIInput>(mUI,"InputPassword");
			// Fills in the last account used; the password is left empty.
			mInputAccount.value=HRLogicLogin.GetInstance().GetCurrentAccount();
			HRSceneManager.GetInstance().ShowWaitingScene(false);
		}
	}

	//****************************			Message Func			*************************************

	private void ReturnSceneLoginBgLoginAccountBack(Notification ev){
		ResultData tempResult=(ResultData)ev.data;
		// A null result is treated as a failure, the same as a non-zero code.
		if(tempResult!=null && tempResult.Result==0){
			GTSceneManager.GetInstance().DestoryScene(this);
			// When the login used another login type, this scene only closes and the server list
			// is not opened here.
			if(!HRLogicLogin.GetInstance().GetCurrentLoginByOtherType()){
				GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoginMain),PANELTYPE.PanelBox);
			}
		}else{
			HRSceneManager.GetInstance().ShowWaitingScene(false);
		}
	}
}

/*
 * Runs the login start-up chain behind the login background. After the waiting and warming panels
 * load, it checks the network, then optionally verifies a stored activation code, initialises the
 * SDK, checks for a version update and a resource update, picks SDK or stored-account login, logs
 * in and finally fetches the server list. Each request names a callback string that matches an
 * observer registered in RegisterMessage and a private handler of the same name, so the chain
 * advances only as replies arrive. Most failures hide the waiting overlay and show a prompt whose
 * callback restarts the network check.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalveFen;
using ZalveFen.NetWork;
using PublicClass;
using PublicGameData;
using PublicData;

//**************************		About LOGIN Scene		************************************

public class HRSceneLoginBg : GTScene {
	/// <summary>
	/// Request flag: once set, the next OnUpdate clears the stored account and password and resets
	/// the flag, so the clear happens only once per request.
	/// </summary>
	public bool ClearAccountFlag;
	
	/// <summary>
	/// This field is static, so it is shared by every instance and outlives this scene. Automatic
	/// login with saved credentials happens only on the first pass through
	/// ReturnSceneLoginBgLoginTypeBack, and later passes open the account login screen.
	/// </summary>
	static bool mFirstAutoLoginFlag=true;
	
	/// <summary>
	/// Kept from the version check reply so the update prompt can be shown again with the same type
	/// after a button press.
	/// </summary>
	private PublicClass.LOGINUPDATETYPE mCurrentUpdateType;
	
	protected override void OnStart(){			//startFuncion
		base.OnStart();
	}
	
	protected override void OnOnDestroy(){
		base.OnOnDestroy();
		this.StopAllCoroutines();
	}	
	protected override void OnUpdate(){
		base.OnUpdate();
		
		UpdateData();
	}
	protected override void OnLateUpdate(){
		base.OnLateUpdate();
	}
	protected override void OnSecondUpdate(){
		base.OnSecondUpdate();
	}
		
	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton (click);
	}	
		
	protected override void OnRefreshData(){
		base.OnRefreshData ();
	}
		
	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		
		// Game type is tested first, so FangKaiNaYaoJing uses PanelLoginBg3 even on an IOS_APP
		// platform.
		if(GTSdkInformation.GetInstance().GetGameType() == PUBLICGAMETYPE.FangKaiNaYaoJing){
			SetScenePath("UI/Login/PanelLoginBg3.prefab");
		}else if(GTSdkInformation.GetInstance().GetPlatformType() == PLATFORMTYPE.IOS_APP){
			SetScenePath("UI/Login/PanelLoginBg2.prefab");
		}else{
			SetScenePath("UI/Login/PanelLoginBg.prefab");
		}
	}
	
	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		RegisterMessage();
		// The message-over flag is set only after the waiting panel coroutine completes.
		this.StartCoroutine(DelayLoadPublicAsset());
	}
		
	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		if(mUI!=null){
			InitData(mUI);
		}
	}
		
	//****************************			Message Func			*************************************

	private void RegisterMessage(){
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneLoginBgCheckActiveCodeVerificationBack");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneLoginBgCheckResourceUpdateBack");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneLoginBgCheckVersionUpdateBack");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneLoginBgVersionUpdateClickBack");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneLoginBgGetServerListBack");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneLoginBgLoginAccountBack");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneLoginBgLoginTypeBack");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneLoginBgNetworkPromptBack");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneLoginBgSDKInitCallBack");
	}
	
	private void UpdateData(){
		if(ClearAccountFlag){
			ClearAccountFlag=false;
			HRLogicLogin.GetInstance().ClearCurrentAccount();
			HRLogicLogin.GetInstance().ClearCurrentPassword();
		}
	}
	
	public void CloseAutoLogin(){
		
	}
	
	private void InitData(GameObject go){
		if(go!=null){
			
			if(HRServerManager.GetInstance().SwitchAntiAddiction){
				Transform tempAntiAddiction=PublicFunction.GetComponentByLocalPath<Transform>(go,"GroupLogo/AnchorTopRight/SpriteAntiAddiction");
				if(tempAntiAddiction!=null){
					tempAntiAddiction.gameObject.SetActive(true);
				}
			}
			
			UILabel tempLabelVersion=PublicFunction.GetComponentByLocalPath<UILabel>(go,"GroupLogo/AnchorBottomRight/LabelVersion");
			if(tempLabelVersion!=null){
				tempLabelVersion.text=string.Format("V{0}",GTSdkInformation.GetInstance().GetGameVersionInformation());
			}
			
			// The network check and later steps run in a coroutine so they can wait for the
			// warming panel and a short delay.
			this.StartCoroutine(DelayInitData());
		}
		
		//Init Music
		HRMusicManager.GetInstance().PlayMusic(MUSICTYPE.Login);
	}
	
	private IEnumerator DelayLoadPublicAsset(){
		yield return this.StartCoroutine(HRSceneManager.GetInstance().DelayInitModelPanelWaiting());
		this.SetMsgOverFlag(true);
	}
	
	private IEnumerator DelayInitData(){
		//Close Flash
		HRSceneManager.GetInstance().ClosePanelFlash(true,0.1f);
		HRSceneManager.GetInstance().ShowWaitingScene(true);
		
		yield return this.StartCoroutine(HRSceneManager.GetInstance().DelayInitModelPanelWarming());
		
		if(DebugLogSwitch)Debug.Log("DelayInitData2="+Time.time);
		// The FPS step starts once DelayCheckNetwork has read the network state and issued the
		// next request or prompt. Replies that arrive later do not hold it up.
		yield return this.StartCoroutine(DelayCheckNetwork(0.5f));
		
		//Init FPS
		yield return this.StartCoroutine(HRSceneManager.GetInstance().InitFPSData());
	}
	
	/// <summary>
	/// 检测网络延迟时间
	/// </summary>
	/// <returns>The check network.</returns>
	/// <param name="time">Time.</param>
	private IEnumerator DelayCheckNetwork(float time){
		HRSceneManager.GetInstance().ShowWaitingScene(true);
		if(DebugLogSwitch)Debug.Log ("DelayCheckNetwork1=" + Time.time);
		// The first call waits 0.5 s, and retries from the prompt wait 1 s.
		yield return new WaitForSeconds(time);
		bool tempResult=GTSdkInformation.GetInstance().GetNetWorkState();
		if(DebugLogSwitch)Debug.Log ("DelayCheckNetwork2=" + tempResult+"/"+Time.time);
		// With no network, the overlay is hidden, a prompt is shown whose callback reruns this
		// check, and CloseAndClearServerData is posted.
		if(!tempResult){
			HRSceneManager.GetInstance().ShowWaitingScene(false);
			HRSceneManager.GetInstance().ShowSceneLimitLoginPromptText(PLocalization.Localize("UIPublicPromptLabelNetworkError"),"ReturnSceneLoginBgNetworkPromptBack");
			NotificationCenter.DefaultCenter().PostNotification(this,"CloseAndClearServerData");
		}else{
			// With activation codes switched on, login starts only after the code is verified.
			if(HRServerManager.GetInstance().mSetActiveCode){
				InitCheckActiveCodeData();
			}else{
				InitLoginData();
			}
		}
	}
	
	private void ReturnSceneLoginBgNetworkPromptBack(Notification ev){
		// Retry path from every network-error prompt in this scene. Each press starts a fresh
		// check after one second.
		this.StartCoroutine(DelayCheckNetwork(1f));
	}
	
	private void InitCheckActiveCodeData(){
		string tempActiveCode=HRLogicLogin.GetInstance().GetCurrentGameActiveCode();
		// With no stored code, hides the overlay and opens the code entry box, whose success
		// forwards into ReturnSceneLoginBgCheckActiveCodeVerificationBack.
		if(string.IsNullOrEmpty(tempActiveCode)){
			HRSceneManager.GetInstance().ShowWaitingScene(false);
			GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoginActiveCode),PANELTYPE.PanelBox);
		}else{
			HRLogicLogin.GetInstance().SendCheckGameActiveCode(tempActiveCode,LOGINACTIVECODESTATE.Verification
			                                                   ,"ReturnSceneLoginBgCheckActiveCodeVerificationBack");
		}
	}
	
	/// <summary>
	/// Reached from the stored-code verification request and from HRSceneLoginActiveCode after a
	/// successful entry. Result 0 continues to SDK init, and -100 takes the same network-error path
	/// as a failed network check. Any other value reopens the code entry box.
	/// </summary>
	private void ReturnSceneLoginBgCheckActiveCodeVerificationBack(Notification ev){
		ResultData tempData=(ResultData)ev.data;
		if(tempData.Result==0){
			HRSceneManager.GetInstance().ShowWaitingScene(true);
			InitLoginData();
		}else if(tempData.Result==-100){
			HRSceneManager.GetInstance().ShowWaitingScene(false);
			HRSceneManager.GetInstance().ShowSceneLimitLoginPromptText(PLocalization.Localize("UIPublicPromptLabelNetworkError"),"ReturnSceneLoginBgNetworkPromptBack");
			NotificationCenter.DefaultCenter().PostNotification(this,"CloseAndClearServerData");
		}else{
			HRSceneManager.GetInstance().ShowWaitingScene(false);
			GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoginActiveCode),PANELTYPE.PanelBox);
		}
	}
	
	private void InitLoginData(){
		
		HRLogicNoviceGuide.GetInstance().CloseNoviceGuide(false);
		
		int tempInitResult=0;
		
		GTSdkInformation.GetInstance().SetCallBackInitFunctionName("ReturnSceneLoginBgSDKInitCallBack");
		
		// The SDK Init argument is 1 when the current account allows ads and 0 otherwise.
		if(HRLogicLogin.GetInstance().GetCurrentAccountAllowShowAdFlag()){
			tempInitResult=GTSdkInformation.GetInstance().Init (1);
		}else{
			tempInitResult=GTSdkInformation.GetInstance().Init (0);
		}
		
		LogManager.Log(this,string.Format("InitLoginData={0}",tempInitResult.ToString()));
		
		// An Init return of 1 marks login as going through the SDK, and the update check then
		// waits for ReturnSceneLoginBgSDKInitCallBack. Any other return marks normal login and
		// checks for updates at once.
		if(tempInitResult==1){
			HRLogicLogin.GetInstance().SetCurrentLoginByOtherType(true);
		}else{
			HRLogicLogin.GetInstance().SetCurrentLoginByOtherType(false);
			InitCheckUpdateData();
		}
		
	}
	
	private void ReturnSceneLoginBgSDKInitCallBack(Notification ev){
		string tempResult=(string)ev.data;
		// A non-empty reply string counts as success. Null or empty stops the chain with a warning
		// and no retry prompt.
		if(!string.IsNullOrEmpty(tempResult)){
			InitCheckUpdateData();
		}else{
			HRSceneManager.GetInstance().ShowWaitingScene(false);
			HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UILoginWarmingSDKInitFail"));
		}
	}
	
	private void InitCheckUpdateData(){
		HRLogicLogin.GetInstance().SendCheckVersionUpdate("ReturnSceneLoginBgCheckVersionUpdateBack");
	}
		
	private void ReturnSceneLoginBgCheckVersionUpdateBack(Notification ev){
		ResultData tempResult=(ResultData)ev.data;
		// Result 0 with update type None goes straight to the resource check, and any other type
		// shows the update prompt. Result -100 gives the network-error prompt, and other codes
		// show the reply's Detail text with the same retry callback.
		if(tempResult.Result==0){
			mCurrentUpdateType=HRLogicLogin.GetInstance().GetCurrentUpdateType();
			if(mCurrentUpdateType==LOGINUPDATETYPE.None){
				HRLogicLogin.GetInstance().SendCheckResourceUpdate("ReturnSceneLoginBgCheckResourceUpdateBack");
			}else{
				HRSceneManager.GetInstance().ShowWaitingScene(false);
				HRSceneManager.GetInstance().ShowSceneVersionUpdatePrompt(mCurrentUpdateType,"ReturnSceneLoginBgVersionUpdateClickBack");
			}
		}else if(tempResult.Result==-100){
			HRSceneManager.GetInstance().ShowWaitingScene(false);
			HRSceneManager.GetInstance().ShowSceneLimitLoginPromptText(PLocalization.Localize("UIPublicPromptLabelNetworkError"),"ReturnSceneLoginBgNetworkPromptBack");
			NotificationCenter.DefaultCenter().PostNotification(this,"CloseAndClearServerData");
		}else{
			HRSceneManager.GetInstance().ShowWaitingScene(false);
			HRSceneManager.GetInstance().ShowSceneLimitLoginPromptText(tempResult.Detail,"ReturnSceneLoginBgNetworkPromptBack");
		}
	}
	
	private void ReturnSceneLoginBgVersionUpdateClickBack(Notification ev){
		int tempResult=(int)ev.data;
		// A value of 1 opens the update URL and shows the prompt again, and 3 just shows it again,
		// so neither leaves the prompt. Any other value moves on to the resource check.
		if(tempResult==1){
			string tempUpdateURL=HRLogicLogin.GetInstance().GetCurrentUpdateURL();
			Application.OpenURL(tempUpdateURL);
			HRSceneManager.GetInstance().ShowSceneVersionUpdatePrompt(mCurrentUpdateType,"ReturnSceneLoginBgVersionUpdateClickBack");
		}else if(tempResult==3){
			HRSceneManager.GetInstance().ShowSceneVersionUpdatePrompt(mCurrentUpdateType,"ReturnSceneLoginBgVersionUpdateClickBack");
		}else{
			HRSceneManager.GetInstance().ShowWaitingScene(true);
			HRLogicLogin.GetInstance().SendCheckResourceUpdate("ReturnSceneLoginBgCheckResourceUpdateBack");
		}
	}
	
	private void ReturnSceneLoginBgCheckResourceUpdateBack(Notification ev){
		if(DebugLogSwitch)Debug.Log("ReturnSceneLoginBgCheckResourceUpdateBack="+Time.time);
		
		// The reply payload is not read, and the chain always continues to the login-type step.
		InitCheckLoginType();
	}
	
	/// <summary>
	/// Starts XML data loading without waiting for it, then branches on the login type. Normal
	/// login posts ReturnSceneLoginBgLoginTypeBack with true straight to this scene's own observer.
	/// SDK login opens HRSceneLoginMain, registers the SDK login and logout callback names and
	/// opens the account login, leaving the SDK to answer later.
	/// </summary>
	private void InitCheckLoginType(){
		
		//Init XmlData
		base.StartCoroutine(HRLogicLogin.GetInstance().DelayInitXmlDataLoadingStart());
		bool tempLoginByOtherType=HRLogicLogin.GetInstance().GetCurrentLoginByOtherType();
		LogManager.Log(this,string.Format("InitCheckLoginType/loginByOtherType={0}",tempLoginByOtherType.ToString()));
		
		if(!tempLoginByOtherType){
			NotificationCenter.DefaultCenter().PostNotification(this,"ReturnSceneLoginBgLoginTypeBack",true);
		}else{
			GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoginMain),PANELTYPE.PanelBox);
			GTSdkInformation.GetInstance().SetCallBackLoginFunctionName("ReturnSceneLoginBgLoginTypeBack");
			GTSdkInformation.GetInstance().SetCallBackLoginOutFunctionName("LoginOutAccountCallBack");
			
			HRLogicLogin.GetInstance().OpenSceneAccountLogin();
		}
	}
	
	private void ReturnSceneLoginBgLoginTypeBack(Notification ev){
		bool tempResult=(bool)ev.data;
		// A false result shows an SDK login failure warning and stops the chain.
		if(!tempResult){
			HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UILoginWarmingSDKLoginFail"));
			return;
		}
		
		bool tempGetAccountFlag=HRLogicLogin.GetInstance().GetCurrentLoginByOtherType();
		LogManager.Log(this,string.Format("ReturnSceneLoginBgLoginTypeBack={0}",tempGetAccountFlag.ToString()));
		
		if(tempGetAccountFlag){
			string tempAccount=GTSdkInformation.GetInstance().GetAccount();
			// The SDK account is sent with a fixed password literal rather than a stored one.
			string tempPassword="1111111111";
			LogManager.Log(this,string.Format("ReturnSceneLoginBgLoginTypeBack/SDK={0}/{1}",tempAccount,tempPassword));
			HRLogicLogin.GetInstance().SendAccountLogin(tempAccount,tempPassword,"ReturnSceneLoginBgLoginAccountBack");
			
		}else{
			string tempAccount=HRLogicLogin.GetInstance().GetCurrentAccount();
			string tempPassword=HRLogicLogin.GetInstance().GetCurrentPassword();
			
			// A missing saved account or password always falls back to the manual login screen.
			if(string.IsNullOrEmpty(tempAccount) || string.IsNullOrEmpty(tempPassword)){
				HRLogicLogin.GetInstance().OpenSceneAccountLogin();
			}else{
				// The flag is cleared before sending, so a rerun of the chain, such as after a
				// network-error retry, opens the login screen instead of logging in again.
				if(mFirstAutoLoginFlag){
					mFirstAutoLoginFlag=false;
					GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoginMain),PANELTYPE.PanelBox);
					HRLogicLogin.GetInstance().SendAccountLogin(tempAccount,tempPassword,"ReturnSceneLoginBgLoginAccountBack");
				}else{
					HRLogicLogin.GetInstance().OpenSceneAccountLogin();
				}
			}
		}
	}
	
	private void ReturnSceneLoginBgLoginAccountBack(Notification ev){
		if(DebugLogSwitch)Debug.Log("ReturnSceneLoginBgLoginAccountBack="+Time.time);
		
		ResultData tempResult=(ResultData)ev.data;
		// Result 0 requests the server list, and -100 gives the network-error prompt. Null or any
		// other result sends the player back to the account login screen.
		if(tempResult!=null && tempResult.Result==0){
			HRLogicLogin.GetInstance().SendGetServerListAllData("ReturnSceneLoginBgGetServerListBack");
		}else if(tempResult!=null && tempResult.Result==-100){
			HRSceneManager.GetInstance().ShowWaitingScene(false);
			HRSceneManager.GetInstance().ShowSceneLimitLoginPromptText(PLocalization.Localize("UIPublicPromptLabelNetworkError"),"ReturnSceneLoginBgNetworkPromptBack");
			NotificationCenter.DefaultCenter().PostNotification(this,"CloseAndClearServerData");
		}else{
			HRLogicLogin.GetInstance().OpenSceneAccountLogin();
		}
	}
	
	private void ReturnSceneLoginBgGetServerListBack(Notification ev){
		ResultData tempResult=(ResultData)ev.data;
		// Only a successful server list hides the overlay and posts RefreshSceneLoginMainData.
		// Otherwise the account login screen opens again.
		if(tempResult!=null && tempResult.Result==0){
			HRSceneManager.GetInstance().ShowWaitingScene(false);
			NotificationCenter.DefaultCenter().PostNotification(this,"RefreshSceneLoginMainData");
		}else{
			HRLogicLogin.GetInstance().OpenSceneAccountLogin();
		}
	}
}

/*
 * Runs the login steps: active code, version and resource checks, account login and server list.
 * Each Send method stores the caller's notification name and posts through SendLoginMessage on
 * "SendPhpMessage". The matching Process handler records state only on success, then re-posts the
 * result under that name. A successful account login stores the session in HRServerManager and
 * fills the main role and the account flags. It then posts the bag, soul system and online reward
 * init requests and saves the account and session to PlayerPrefs. DelayInitXmlDataLoadingStart
 * loads the data tables one after another as coroutines run on HRSceneManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalveFen;
using PublicClass;
using PublicGameData;

//**************************		HRLogicLogin		***********************
//登录: 激活码, 版本与资源检查, 账号登录(账号与会话存于PlayerPrefs, 下次启动以会话代替密码自动登录), 服务器列表, 数据表加载

public class HRLogicLogin : GTLogic {

	private static HRLogicLogin mInstance;

	/// <summary>
	/// Kept from send to reply, so that only a code the server accepted is saved.
	/// </summary>
	private string mCheckActiveCode;
	private string mLoginAccount;
	private bool mLoginByOtherType;
	/// <summary>
	/// This flag and the next one are refreshed only by a successful login reply; until then they
	/// stay false.
	/// </summary>
	private bool mAllowShowAdFlag;
	private bool mAllowPaymentFlag;
	/// <summary>
	/// Stays None until a version reply succeeds, and keeps its previous value when a later check
	/// fails.
	/// </summary>
	private LOGINUPDATETYPE mCurrentUpdateType=LOGINUPDATETYPE.None;
	private string mCurrentUpdateURL=string.Empty;
	private Dictionary<int,Dictionary<string,string>> mDicServerList=new Dictionary<int,Dictionary<string,string>>();
	/// <summary>
	/// Assigned only in OpenSceneAccountLogin. Once it holds a panel, later calls open nothing,
	/// even if that panel has been closed.
	/// </summary>
	private HRSceneAccountLogin mSceneAccountLogin;

	private string mCheckActiveCodeFunction;
	private string mCheckVersionUpdateFunction;
	private string mCheckResourceUpdateFunction;
	private string mAccountLoginFunction;
	private string mGetServerListFunction;

	public static HRLogicLogin GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicLogin>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		// Unlike the other logic classes shown, this one runs the base registration before adding
		// its own observers.
		base.OnRegesterNotification();
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessCheckGameActiveCode");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessCheckVersionUpdate");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessCheckResourceUpdate");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessAccountLogin");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessGetServerListAllData");
	}

	//****************************			账号			*************************************

	public string GetCurrentAccount(){
		return PlayerPrefs.GetString("Account",string.Empty);
	}

	public string GetCurrentPassword(){
		// After a login, this key holds the session rather than the typed password (see
		// ProcessAccountLogin).
		return PlayerPrefs.GetString("Password",string.Empty);
	}

	public void ClearCurrentAccount(){
		PlayerPrefs.DeleteKey("Account");
	}

	public void ClearCurrentPassword(){
		PlayerPrefs.DeleteKey("Password");
	}

	public string GetCurrentGameActiveCode(){
		return PlayerPrefs.GetString("ActiveCode",string.Empty);
	}

	public bool GetCurrentAccountAllowShowAdFlag(){
		return mAllowShowAdFlag;
	}

	public void SetCurrentLoginByOtherType(bool flag){
		mLoginByOtherType=flag;
	}

	public bool GetCurrentLoginByOtherType(){
		return mLoginByOtherType;
	}

	public LOGINUPDATETYPE GetCurrentUpdateType(){
		return mCurrentUpdateType;
	}

	public string GetCurrentUpdateURL(){
		return mCurrentUpdateURL;
	}

	public void OpenSceneAccountLogin(){
		if(mSceneAccountLogin==null){
			mSceneAccountLogin=GTSceneManager.GetInstance().ShowScene(typeof(HRSceneAccountLogin),PANELTYPE.PanelBox) as HRSceneAccountLogin;
		}
	}

	//****************************			激活码			*************************************

	public bool SendCheckGameActiveCode(string code,LOGINACTIVECODESTATE state,string returnFunction){
		// A null or empty code sends nothing and returns false, so the caller gets no notification
		// at all.
		if(string.IsNullOrEmpty(code)){
			return false;
		}
		mCheckActiveCode=code;
		mCheckActiveCodeFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",code);
		// The state enum travels as its integer value.
		dic.Add("b",((int)state).ToString());
		SendLoginMessage(SERVERMESSAGE.G_LOGIN_ACTIVECODE,"ProcessCheckGameActiveCode",dic);
		return true;
	}

	private void ProcessCheckGameActiveCode(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			PlayerPrefs.SetString("ActiveCode",mCheckActiveCode);
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mCheckActiveCodeFunction,resultData);
	}

	//****************************			版本与资源			*************************************

	public void SendCheckVersionUpdate(string returnFunction){
		mCheckVersionUpdateFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		// Version, channel name and game name are sent as a, b and c.
		dic.Add("a",GTSdkInformation.GetInstance().GetGameVersionInformation());
		dic.Add("b",GTSdkInformation.GetInstance().GetChannelName());
		dic.Add("c",GTSdkInformation.GetInstance().GetGameNameString());
		SendLoginMessage(SERVERMESSAGE.G_LOGIN_VERSION,"ProcessCheckVersionUpdate",dic);
	}

	private void ProcessCheckVersionUpdate(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			Dictionary<string,string> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			// The reply's integer is cast straight to LOGINUPDATETYPE, and the URL stays alongside
			// it for the update prompt.
			mCurrentUpdateType=(LOGINUPDATETYPE)PublicFunction.GetIntFromDic(temp,"a");
			mCurrentUpdateURL=PublicFunction.GetStringFromDic(temp,"b");
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mCheckVersionUpdateFunction,resultData);
	}

	public void SendCheckResourceUpdate(string returnFunction){
		mCheckResourceUpdateFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",GTSdkInformation.GetInstance().GetGameVersionInformation());
		SendLoginMessage(SERVERMESSAGE.G_LOGIN_RESOURCE,"ProcessCheckResourceUpdate",dic);
	}

	private void ProcessCheckResourceUpdate(Notification ev){
		// The resource reply is forwarded unchanged and nothing is stored.
		NotificationCenter.DefaultCenter().PostNotification(this,mCheckResourceUpdateFunction,ev.data);
	}

	//****************************			登录			*************************************

	public void SendAccountLogin(string account,string password,string returnFunction){
		mAccountLoginFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",account);
		dic.Add("b",password);
		// Only the account is kept, so it can be saved once the login succeeds; the password is
		// not stored here.
		mLoginAccount=account;
		SendLoginMessage(SERVERMESSAGE.G_LOGIN_ACCOUNT,"ProcessAccountLogin",dic);
	}

	private void ProcessAccountLogin(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			Dictionary<string,string> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			// The session is stored first. The three init requests are posted with an empty return
			// name, after the role data has been set from the same reply.
			HRServerManager.GetInstance().mSession=PublicFunction.GetStringFromDic(temp,"a");
			HRLogicRole.GetInstance().SetMainRoleData(temp);
			mAllowShowAdFlag=PublicFunction.GetIntFromDic(temp,"i")==1;
			mAllowPaymentFlag=PublicFunction.GetIntFromDic(temp,"m")==1;
			HRLogicNoviceGuide.GetInstance().SetListGuide(PublicFunction.GetListIntBySplitString(PublicFunction.GetStringFromDic(temp,"l"),'-'));
			HRLogicBag.GetHRLogicBag().SendInitBag(string.Empty);
			HRLogicSoulSystem.GetInstance().SendInitSoulSystem(string.Empty);
			HRLogicGiftPack.GetInstance().SendInitOnlineReward(string.Empty);
			// PlayerPrefs is written only on success, so a failed login leaves the saved account
			// and session as they were.
			PlayerPrefs.SetString("Account",mLoginAccount);
			PlayerPrefs.SetString("Password",HRServerManager.GetInstance().mSession);
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mAccountLoginFunction,resultData);
	}

	public Dictionary<int,Dictionary<string,string>> GetServerListAllData(){
		return mDicServerList;
	}

	public void SendGetServerListAllData(string returnFunction){
		mGetServerListFunction=returnFunction;
		SendLoginMessage(SERVERMESSAGE.G_LOGIN_SERVERLIST,"ProcessGetServerListAllData",new Dictionary<string,string>());
	}

	private void ProcessGetServerListAllData(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			// On success the whole server list is replaced by the decoded map; on failure the old
			// list stays.
			PublicFunction.DecodeJson(resultData.JsonData,out mDicServerList);
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mGetServerListFunction,resultData);
	}

	//****************************			充值			*************************************

	//账号是否允许充值(登录回复)
	public bool GetCurrentAccountAllowPaymentFlag(){
		return mAllowPaymentFlag;
	}

	//设置文件: 测试(沙盒)支付
	public bool GetCurrentGameTestMode(){
		return HRServerManager.GetInstance().mGameTestMode;
	}

	//设置文件: 交给平台SDK的支付回调地址
	public string GetPublicPayServerUrl(){
		return HRServerManager.GetInstance().mPayServerUrl;
	}

	//****************************			数据表			*************************************

	public IEnumerator DelayInitXmlDataLoadingStart(){
		// The six tables load in this order. Each DelayLoadXmlData runs to completion before the
		// next starts, and this needs HRSceneManager's instance to exist already.
		HRXmlData[] tables=new HRXmlData[]{HRXmlEquipment.GetInstance(),HRXmlProps.GetInstance(),HRXmlMilitaryGeneral.GetInstance(),HRXmlGiftPack.GetInstance(),HRXmlVip.GetInstance(),HRXmlSoulSystem.GetInstance()};
		foreach(HRXmlData table in tables){
			yield return HRSceneManager.GetInstance().StartCoroutine(table.DelayLoadXmlData());
		}
	}

	private void SendLoginMessage(SERVERMESSAGE message,string processFunction,Dictionary<string,string> dic){
		MessageData msgData=new MessageData(message,processFunction,PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}
}

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 游戏与SDK的基础通讯控件的管理，
/// 方便Android与IOS交互
/// </summary>
public class GTSdkInformation : MonoBehaviour
{
	/// <summary>
	/// 该类静态实例
	/// </summary>
	protected static GTSdkInformation mInstance ;

	/// <summary>
	/// 游戏账号
	/// </summary>
	protected string mAccount;

	/// <summary>
	///  平台的Id
	/// </summary>
	private int mPlatformId;

	/// <summary>
	/// 平台的名称
	/// </summary>
	private string mGamePlatformName;

	/// <summary>
	/// 游戏的版本
	/// </summary>
	private string mGameVersionInformation = "1.0.0";

	/// <summary>
	/// 游戏的类型
	/// </summary>
	private PublicClass.PUBLICGAMETYPE mGameType
			= PublicClass.PUBLICGAMETYPE.MoKaTaiTan;

	private List<string> mListPayCallBackString = new List<string>();

	/// <summary>
	/// 初始化回调
	/// </summary>
	protected string mCallBackInitFunctionName;

	/// <summary>
	/// 登陆回调
	/// </summary>
	protected string mCallBackLoginFunctionName;

	/// <summary>
	/// 退出游戏回调
	/// </summary>
	protected string mCallBackLoginOutFunctionName;

	/// <summary>
	/// 支付回调
	/// </summary>
	protected string mCallBackPayFunctionName;
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			onCancelBtnClick();
		}
	}

	/// <summary>
	/// android返回键事件流
	/// </summary>
	public virtual void onCancelBtnClick()
	{
        LogManager.Log(this,"GameApplicationInformation onCancelBtnClick");
	}

	/// <summary>
	/// 得到该类单例
	/// </summary>
	/// <returns>单类.</returns>
	public static GTSdkInformation GetInstance()
	{
		if ( mInstance != null )
		{
			return mInstance;
		}
		
		GameObject gameObject = new GameObject("TpSdkMsg");
		#if UNITY_ANDROID
		GTSdkInformation gta = Application.platform == RuntimePlatform.Android ? gameObject.AddComponent<AndroidSdkInformation>() : gameObject.AddComponent<GTSdkInformation>();
		mInstance = gta;
		#elif UNITY_IPHONE
		IosSdkInformation gta = gameObject.AddComponent<IosSdkInformation>();
		mInstance = gta;
		#else
		GTSdkInformation gta = gameObject.AddComponent<GTSdkInformation>();
		mInstance = gta;
		#endif
		return mInstance;
	}

	/// <summary>
	/// 是否网络可达
	/// </summary>
	/// <returns>String.</returns>
	public virtual bool GetNetWorkState()
	{
		return true;
	}

	/// <summary>
	/// 平台初始化
	/// </summary>
	/// <returns>The init.</returns>
	public virtual int Init(int flag)
	{
		return 0;
	}

	/// <summary>
	/// 获取账号名字
	/// </summary>
	/// <returns>账号名字</returns>
	public string GetAccount()
	{
		return mAccount;
	}

	/// <summary>
	/// 平台登陆
	/// </summary>
	/// <returns>Hello android sdk login.</returns>
	/// <param name="flag">1 登录 2 切账号</param>
	/// <param name="tokenUrl">token验证链接</param>
	public virtual int Login(int flag, string tokenUrl)
	{
		return 0;
	}

	/// <summary>
	/// 平台注销
	/// </summary>
	public virtual int logout(int flag)
	{
		return 0;
	}

	/// <summary>
	/// //进入平台或者游戏的个人中心
	/// </summary>
	public virtual int EnterGameCenter()
	{
		return 0;
	}

	/// <summary>
	/// 平台支付
	/// </summary>
	/// <returns>Hello android sdk pay.</returns>
	public virtual int Payment(int money, string orderid,
	                   string callBackUrl, string isTest, string name)
	{
		return 0;
	}

	/// <summary>
	/// //结束支付过程 
	/// </summary>
	/// <returns>Hello android sdk finish pay.</returns>
	/// <param name="result">1 成功 2 失败 </param>
	/// <param name="order">Order.</param>
	public virtual int ClosePayment(int result, string order)
	{
		if(mListPayCallBackString.Contains(order))
		{
			mListPayCallBackString.Remove(order);
		}
		return 0;
	}

	/// <summary>
	/// 平台角色信息上传
	/// </summary>
	/// <returns>Hello android upload role info.</returns>
	public virtual int UploadRoleInfo(string roleInfo, string serverInfo)
	{
		return 0;
	}

	/// <summary>
	/// 获取设备硬件信息
	/// </summary>
	/// <returns>The device information.</returns>
	public virtual string GetDeviceInformation()
	{
		StringBuilder tmpString = new StringBuilder();
		tmpString.Append(SystemInfo.deviceModel);
		tmpString.Append("_");
		tmpString.Append(SystemInfo.operatingSystem);
		return tmpString.ToString();
	}

	/// <summary>
	/// 获取设备唯一标识
	/// </summary>
	/// <returns>The get device idfa.</returns>
	public virtual string GetDeviceIdfa()
	{
		return "IDFA";
	}

	/// <summary>
	/// Android平台macid为mac地址 IOS为macid为运营id
	/// </summary>
	public virtual string GetDeviceMacId()
	{
		string macId = string.Empty;
		return macId;
	}

	/// <summary>
	/// Sets the type of the platform.
	/// </summary>
	/// <param name="type">Type.</param>
	public virtual void SetPlatformType(PublicClass.PLATFORMTYPE type)
	{
		mPlatformId = (int)type;
	}

	/// <summary>
	/// Gets the type of the platform.
	/// </summary>
	/// <returns>The platform type.</returns>
	public virtual PublicClass.PLATFORMTYPE GetPlatformType()
	{
		return (PublicClass.PLATFORMTYPE)mPlatformId;
	}

	/// <summary>
	/// 获取平台id
	/// </summary>
	/// <returns>平台id</returns>
	public virtual int GetPlatformId()
	{
		return mPlatformId;
	}

	/// <summary>
	/// 设置平台id
	/// </summary>
	/// <param name="id">Identifier.</param>
	public virtual void SetPlatformId(int id)
	{
		mPlatformId = id;
	}

	/// <summary>
	/// 得到渠道名字
	/// </summary>
	/// <returns>渠道名字</returns>
	public virtual string GetChannelName()
	{
		PublicClass.PLATFORMTYPE type = (PublicClass.PLATFORMTYPE)mPlatformId;
		string name = "test";

		switch(type)
		{
			//IOS端.................................................................
		case PublicClass.PLATFORMTYPE.IOS_APP:
			name = "appstore";
			break;
		case PublicClass.PLATFORMTYPE.IOS_IWY:
			name = "cyrirel3";
			break;
		case PublicClass.PLATFORMTYPE.IOS_91:
			name = "91";
			break;
		case PublicClass.PLATFORMTYPE.IOS_PP:
			name = "pp";
			break;
		case PublicClass.PLATFORMTYPE.IOS_DJ:
			name = "dangle";
			break;
		case PublicClass.PLATFORMTYPE.IOS_KY:
			name = "kuaiyong";
			break;
		case PublicClass.PLATFORMTYPE.IOS_TB:
			name = "tongbutui";
			break;
		case PublicClass.PLATFORMTYPE.IOS_XY:
			name = "XY";
			break;
		case PublicClass.PLATFORMTYPE.IOS_IT:
			name = "itools";
			break;
		case PublicClass.PLATFORMTYPE.IOS_HM:
			name = "haima";
			break;
		case PublicClass.PLATFORMTYPE.IOS_AS:
			name = "aisi";
			break;
		
			//Android...........................................................
		case PublicClass.PLATFORMTYPE.Android_IWY:
			name = "cyrirel3";
			break;
		case PublicClass.PLATFORMTYPE.Android_91:
			name = "91";
			break;
		case PublicClass.PLATFORMTYPE.Android_UC:
			name = "uc";
			break;
		case PublicClass.PLATFORMTYPE.Android_MI:
			name = "xiaomi";
			break;
		case PublicClass.PLATFORMTYPE.Android_360:
			name = "360";
			break;
		case PublicClass.PLATFORMTYPE.Android_DJ:
			name = "dangle";
			break;
		case PublicClass.PLATFORMTYPE.Android_DK:
			name = "duoku";
			break;
		case PublicClass.PLATFORMTYPE.Android_OPPO:
			name = "oppo";
			break;
		case PublicClass.PLATFORMTYPE.Android_VIVO:
			name = "vivo";
			break;
		case PublicClass.PLATFORMTYPE.Android_AZ:
			name = "anzhi";
			break;
		case PublicClass.PLATFORMTYPE.Android_HW:
			name = "huawei";
			break;
		case PublicClass.PLATFORMTYPE.Android_JL:
			name = "jinli";
			break;
		case PublicClass.PLATFORMTYPE.Android_LX:
			name = "lenovo";
			break;
		case PublicClass.PLATFORMTYPE.Android_WDJ:
			name = "wandoujia";
			break;
		case PublicClass.PLATFORMTYPE.Android_KP:
			name = "kupai";
			break;
		case PublicClass.PLATFORMTYPE.Android_PPS:
			name = "pps";
			break;
		case PublicClass.PLATFORMTYPE.Android_MZW:
			name = "muzhiwan";
			break;
		default:
			name = "test";
			break;
		}

		return name;
	}

	/// <summary>
	/// 设置平台的名称
	/// </summary>
	/// <param name="name">Name.</param>
	public virtual void SetGamePlatformName(string name)
	{
		mGamePlatformName = name;
	}

	/// <summary>
	/// 获取平台的名称
	/// </summary>
	/// <returns>The game platform name.</returns>
	public virtual string GetGamePlatformName()
	{
		return mGamePlatformName;
	}

	/// <summary>
	/// 设置游戏的版本信息
	/// </summary>
	/// <param name="info">Info.</param>
	public virtual void SetGameVersionInformation(string info)
	{
		mGameVersionInformation = info;
	}

	/// <summary>
	/// 获取游戏的版本信息
	/// </summary>
	/// <returns>The game version information.</returns>
	public virtual string GetGameVersionInformation()
	{
		return mGameVersionInformation;
	}

	/// <summary>
	/// 获取游戏类型
	/// </summary>
	/// <returns>The game type.</returns>
	public virtual PublicClass.PUBLICGAMETYPE GetGameType()
	{
		return mGameType;
	}

	/// <summary>
	/// 设置游戏类型
	/// </summary>
	/// <param name="gameType">Game type.</param>
	public virtual void SetGameType(PublicClass.PUBLICGAMETYPE gameType)
	{
		mGameType = gameType;
	}

	/// <summary>
	/// 获取游戏id
	/// </summary>
	/// <returns>The game identifier.</returns>
	public virtual int GetGameId()
	{
		int gameId = (int)mGameType;
		return gameId;
	}

	/// <summary>
	/// 得到游戏的名字
	/// </summary>
	/// <returns>The game name string.</returns>
	public string GetGameNameString()
	{
		string gameName = "mfns";
		switch(mGameType)
		{
		case PublicClass.PUBLICGAMETYPE.FangKaiNaYaoJing:
			gameName = "fknyj";
			break;
		default:
			gameName = "mfns";
			break;
		}
		return gameName;
	}

	/// <summary>
	/// 得到游戏的包名
	/// </summary>
	public virtual string GetPackageName()
	{
		string tmpPackageName = "com.cyrirel3.mfns";
		return tmpPackageName;
	}

	/// <summary>
	/// 得到虚拟SD卡的路径
	/// </summary>
	/// <returns>SDC卡的路径</returns>
	public virtual string GetSDCardPath()
	{
		string sdPath = "/sdcard";
		return sdPath;
	}

	/// <summary>
	/// 安装APK
	/// </summary>
	/// <param name="apkPath">apk文件的路径.</param>
	public virtual void InstallApk(string url)
	{
	}

	/// <summary> 
	/// 开始录音．
	/// </summary> 
	public virtual void StartRecord(string savePath)
	{
	}

	/// <summary>
	/// 结束录音
	/// </summary>
	public virtual void StopRecord()
	{
	}

	/// <summary>
	/// 开始播放录音
	/// </summary>
	public virtual void PlayRecord()
	{
	}

	/// <summary>
	/// 设置初始化回掉函数
	/// </summary>
	/// <param name="function">Function.</param>
	public void SetCallBackInitFunctionName(string function)
	{
		mCallBackInitFunctionName = function;
	}

	/// <summary>
	/// sdk初始化回调
	/// </summary>
	/// <param name="data">Data.</param>
	protected void InitCallBack(string data)
	{
		LogManager.Log(this,string.Format("InitCallBack maccount={0}", mAccount));
		NotificationCenter.DefaultCenter().PostNotification(this,
		                                                    mCallBackInitFunctionName,
		                                                    data);
	}

	/// <summary>
	/// 设置登陆回掉函数
	/// </summary>
	/// <param name="function">Function.</param>
	public void SetCallBackLoginFunctionName(string function)
	{
		mCallBackLoginFunctionName = function;
	}

	/// <summary>
	/// sdk登陆回调  
	/// 用于游戏客户端登陆状态管理  
	/// </summary>
	/// <param name="id">Identifier.</param>
	protected void LoginCallBack(string id)
	{
		mAccount = id;
		bool isLogin = true;
		if(string.IsNullOrEmpty(id))
			isLogin = false;
		
		LogManager.Log(this,string.Format("LoginCallBack maccount={0}", mAccount));
		NotificationCenter.DefaultCenter().PostNotification(this,
		                                                    mCallBackLoginFunctionName,
		                                                    isLogin);
	}

	/// <summary>
	/// 设置退出游戏回掉函数
	/// </summary>
	/// <param name="function">Function.</param>
	public void SetCallBackLoginOutFunctionName(string function)
	{
		mCallBackLoginOutFunctionName = function;
	}

	/// <summary>
	/// 退出游戏
	/// </summary>
	/// <param name="str">String.</param>
	protected void GameLogout(string str)
	{
		mAccount = string.Empty;
		LogManager.Log(this,string.Format("GameLogout maccount={0}", mAccount));
		NotificationCenter.DefaultCenter().PostNotification(this,
		                                                    mCallBackLoginOutFunctionName,
		                                                    str);
	}

	/// <summary>
	/// 支付回调函数设置，一般在初始化时设置
	/// </summary>
	/// <param name="function">Function.</param>
	public void SetCallBackPayFunctionName(string function)
	{
		mCallBackPayFunctionName = function;
	}

	/// <summary>
	/// 得到待发送的支付消息队列
	/// </summary>
	/// <returns>The list pay call back string.</returns>
	public List<string> GetListPayCallBackString()
	{
		return mListPayCallBackString;
	}

	/// <summary>
	/// 支付回调
	/// </summary>
	/// <param name="str">String.</param>
	protected void PayCallBack(string str)
	{
		//检查重复的订单消息，上各队列
		if(!string.IsNullOrEmpty(str))
		{
			if(!mListPayCallBackString.Contains(str))
				mListPayCallBackString.Add(str);
			LogManager.Log(this,string.Format("PayCallBack={0}//ListCount={1}", str,
			                                  mListPayCallBackString.Count.ToString()));
		}


		if(!string.IsNullOrEmpty(mCallBackPayFunctionName))
		{
			NotificationCenter.DefaultCenter().PostNotification(this,
			                                                    mCallBackPayFunctionName,
			                                                    str);
		}
	}

	/// <summary>
	/// 加载相关URL
	/// </summary>
	/// <returns><c>true</c> if this instance is load run web view url the specified url; otherwise, <c>false</c>.</returns>
	public virtual bool LoadWebViewUrl(string url, Rect rc)
	{
		return false;
	}
	
	/// <summary>
	/// 关闭URL
	/// </summary>
	/// <returns><c>true</c> if this instance is close web view url the specified url; otherwise, <c>false</c>.</returns>
	public virtual bool CloseWebView()
	{
		return false;
	}


	/// <summary>
	/// 得到语音文件保存路径
	/// </summary>
	public virtual string GetRecordFilePath()
	{
		return string.Format("{0}/", Application.dataPath);
	}

	/// <summary>
	/// 分享App
	/// </summary>
	/// <param name="title"></param>
	/// <param name="description"></param>
	/// <param name="url"></param>
	/// <param name="CallBackObj"></param>
	/// <param name="method"></param>
	public virtual void ShearApp(string title, string description, string url, string CallBackObj, string method)
	{
		GameObject CallBack = GameObject.Find(CallBackObj);
		if (CallBack != null)
		{
			CallBack.SendMessage(method, "0");
		}
	}

	/// <summary>
	/// 分享截图
	/// </summary>
	/// <param name="CallBackObj"></param>
	/// <param name="method"></param>
	public virtual void SharImage(string CallBackObj, string method)
	{
		Application.CaptureScreenshot("TmpScreenshot.png");
	}

	/// <summary>
	/// 清除推送消息
	/// </summary>
	/// <param name="flag"></param>
	/// <returns></returns>
	public virtual int ClearLocalPushMessage(int flag)
	{
		return 0;
	}

	/// <summary>
	/// 添加推送消息
	/// </summary>
	/// <param name="hour"></param>
	/// <param name="day"></param>
	/// <param name="mou"></param>
	/// <param name="year"></param>
	/// <param name="state"></param>
	/// <param name="content"></param>
	/// <returns></returns>
    public virtual int AddLocalPushMessage(int min, int hour, int day, int mou, int year, string content, int state)
	{
		return 0;
	}
}

using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Android平台的SDK通讯管理类
/// </summary>
public class AndroidSdkInformation: GTSdkInformation
{
	/// <summary>
	/// Android的系统组件
	/// </summary>
	private static AndroidJavaObject m_AndroidUnityActivity;

	public AndroidSdkInformation()
		:base()
	{

	}

	public void Awake()
	{
#if UNITY_ANDROID
		if(Application.platform == RuntimePlatform.Android)
		{
			// 获取Android的系统组件
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			m_AndroidUnityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
		else
		{
			Debug.LogError(" get com.unity3d.player.UnityPlayer error");
		}
#endif
	}

	public override void onCancelBtnClick ()
	{
		m_AndroidUnityActivity.Call("onCancelBtnClick");
	}

	/// <summary>
	/// 平台初始化
	/// </summary>
	/// <returns>The init.</returns>
	public override int Init(int flag)
	{
		int result = m_AndroidUnityActivity.Call<int>("Init", flag);
		return result;
	}

	/// <summary>
	/// 强制网络监测
	/// </summary>
	/// <returns><c>true</c> if this instance is get net. <c>false</c> otherwise.</returns>
	public override bool GetNetWorkState()
	{
		return true;
	}

	/// <summary>
	/// 平台登陆
	/// </summary>
	/// <returns>Hello android sdk login.</returns>
	/// <param name="flag">1 登录 2 切账号</param>
	public override int Login(int flag, string tokenUrl)
	{
		int result = m_AndroidUnityActivity.Call<int>("Login", flag, tokenUrl);
		return result;
	}

	/// <summary>
	/// 平台注销
	/// </summary>
	public override int logout(int flag)
	{
		int result = m_AndroidUnityActivity.Call<int>("logout", flag);
		return result;
	}

	/// <summary>
	/// //进入平台或者游戏的个人中心
	/// </summary>
	public override int EnterGameCenter()
	{
		int result = m_AndroidUnityActivity.Call<int>("EnterGameCenter");
		return result;
	}

	/// <summary>
	/// 平台支付
	/// </summary>
	/// <returns>Hello android sdk pay.</returns>
	public override int Payment(int money, string orderid,
			string callBackUrl, string isTest, string name)
	{
		int result = m_AndroidUnityActivity.Call<int>("Payment",
				money, orderid, callBackUrl, isTest, name);
		return result;
	}

	/// <summary>
	/// //结束支付过程 
	/// </summary>
	/// <returns>Hello android sdk finish pay.</returns>
	/// <param name="result">1 成功 2 失败 </param>
	/// <param name="order">Order.</param>
	public override int ClosePayment(int result, string order)
	{
		base.ClosePayment(result,order);
		return m_AndroidUnityActivity.Call<int>("ClosePayment", result, order);
	}

	/// <summary>
	/// 平台角色信息上传
	/// </summary>
	/// <returns>Hello android upload role info.</returns>
	public override int UploadRoleInfo(string roleInfo, string serverInfo)
	{
		int result = m_AndroidUnityActivity.Call<int>
				("UploadRoleInfo", roleInfo, serverInfo);
		return result;
	}

	/// <summary>
	/// 获取设备硬件信息
	/// </summary>
	/// <returns>The device information.</returns>
	public override string GetDeviceInformation()
	{
		return base.GetDeviceInformation();
	}

	/// <summary>
	/// 获取设备唯一标识
	/// </summary>
	/// <returns>The get device idfa.</returns>
	public override string GetDeviceIdfa()
	{
		return base.GetDeviceIdfa();
	}

	/// <summary>
	/// Android平台macid为mac地址 IOS为macid为运营id
	/// </summary>
	public override string GetDeviceMacId()
	{
#if UNITY_ANDROID
		string macId =
				m_AndroidUnityActivity.Call<string>("GetMacAddress");
		if(macId.Contains(":")){
			macId = macId.Replace(":",string.Empty);
		}
		return macId;
#else
		string macId = string.Empty;
		return macId;
#endif
	}

	/// <summary>
	/// 得到游戏的包名
	/// </summary>
	public override string GetPackageName()
	{
		string packageName =
				m_AndroidUnityActivity.Call<string>("GetPackageName");
		return packageName;
	}

	/// <summary>
	/// 得到虚拟SD卡的路径
	/// </summary>
	/// <returns>SDC卡的路径</returns>
	public override string GetSDCardPath()
	{
		string path = m_AndroidUnityActivity.Call<String>("GetSDCardPath");
		return path;
	}

	/// <summary>
	/// 安装APK
	/// </summary>
	/// <param name="apkPath">apk文件的路径.</param>
	public override void InstallApk(string url)
	{
#if UNITY_ANDROID
		m_AndroidUnityActivity.Call("InstallApk",url);
#endif
	}

	/// <summary> 
	/// 开始录音。 
	/// </summary> 
	public override void StartRecord(string savePath)
	{
		savePath = string.Format("{0}/",ABResource.GetExternalAssetPath());

		LogManager.Log(this,string.Format("AndroidApplication StartRecord={0}",
						savePath));
		m_AndroidUnityActivity.Call("StartRecord",savePath);
	}

	/// <summary> 
	/// 结束录音。 
	/// </summary> 
	public override void StopRecord()
	{
		LogManager.Log(this,"AndroidApplication StopRecord");
		m_AndroidUnityActivity.Call("StopRecord");
	}

	/// <summary> 
	/// 开始播放录音。 
	/// </summary> 
	public override void PlayRecord()
	{
		LogManager.Log(this,"AndroidApplication PlayRecord");
		m_AndroidUnityActivity.Call("PlayRecord");
	}

	/// <summary>
	/// 加载相关URL
	/// </summary>
	/// <returns><c>true</c> if this instance is load run web view url the specified url; otherwise, <c>false</c>.</returns>
	public override bool LoadWebViewUrl(string url, Rect rc)
	{
		m_AndroidUnityActivity.Call("LoadWebViewUrl",
			url, rc.x, rc.y, rc.width, rc.height);
		return true;
	}

	/// <summary>
	/// 关闭URL
	/// </summary>
	/// <returns><c>true</c> if this instance is close web view url the specified url; otherwise, <c>false</c>.</returns>
	public override bool CloseWebView()
	{
		m_AndroidUnityActivity.Call("CloseWebView");
		return true;
	}

	public override string GetRecordFilePath()
	{
		return m_AndroidUnityActivity.Call<string>("GetRecordFilePath");
	}

	/// <summary>
	/// 分享App
	/// </summary>
	/// <param name="title"></param>
	/// <param name="description"></param>
	/// <param name="url"></param>
	/// <param name="CallBackObj"></param>
	/// <param name="method"></param>
	public override void ShearApp(string title, string description, string url, string CallBackObj, string method)
	{
		m_AndroidUnityActivity.Call("ShearApp", title, description, url, CallBackObj, method);
	}

	/// <summary>
	/// 分享截图
	/// </summary>
	/// <param name="CallBackObj"></param>
	/// <param name="method"></param>
	public override void SharImage(string CallBackObj, string method)
	{
		base.SharImage(CallBackObj, method);
		string fileName = Application.persistentDataPath + "/TmpScreenshot.png";
		System.IO.File.Delete(fileName);
		StartCoroutine(DelaySharImage(fileName, CallBackObj, method));
	}

	/// <summary>
	/// 截图在帧末才写出: 等到文件写出后再分享
	/// </summary>
	private IEnumerator DelaySharImage(string fileName, string CallBackObj, string method)
	{
		while(!System.IO.File.Exists(fileName)){
			yield return null;
		}
		m_AndroidUnityActivity.Call("SharImage", fileName
		                            , CallBackObj, method);
	}

	/// <summary>
	/// 清除推送消息
	/// </summary>
	/// <param name="flag"></param>
	/// <returns></returns>
	public override int ClearLocalPushMessage(int flag)
	{
		base.ClearLocalPushMessage(flag);
		return m_AndroidUnityActivity.Call<int>("ClearLocalPushMessage", flag);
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
	public override int AddLocalPushMessage(int min , int hour, int day, int mou, int year, string content, int state)
	{
		base.AddLocalPushMessage(min,hour, day, mou, year, content, state);
		return m_AndroidUnityActivity.Call<int>("AddLocalPushMessage", min, hour, day, mou, year, content, state);
	}
}

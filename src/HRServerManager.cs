/*
 * Relays game messages to the server over HTTP and turns each answer into notifications. Awake
 * loads the Settings text asset and then listens for "SendPhpMessage"; each such notification
 * starts a coroutine that posts the form and sends the first reply line to the caller's callback
 * name. Every later reply line whose message name was registered through AddMessageToDic is posted
 * again under its registered notification, and mDicMessage is the map both sides share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//**************************		HRServerManager		***********************
//与游戏服务器的通讯; 设置文件 Assets/Resources/Settings.txt (每行 key=value)
//请求: POST {ServerUrl}msg, 表单 m=消息名 d=内容 s=会话; 回复: 第一行为回复, 其后每行 "消息名 推送内容"

public class HRServerManager : MonoBehaviour {

	private static HRServerManager mInstance;

	public string mServerUrl="http://127.0.0.1:8917/";
	public bool mSetActiveCode=false;
	public bool SwitchAntiAddiction=false;
	public bool mGameTestMode=false;
	public string mPayServerUrl="http://127.0.0.1:8917/pay";
	public string mSession=string.Empty;

	private Dictionary<string,string> mDicMessage=new Dictionary<string,string>();

	/// <summary>
	/// A GameObject is created only when no instance exists yet; AddComponent runs Awake at once on
	/// a new active object, so the settings are loaded and the observer is added before this
	/// returns.
	/// </summary>
	public static HRServerManager GetInstance(){
		if(mInstance==null){
			GameObject go=new GameObject("HRServerManager");
			mInstance=go.AddComponent<HRServerManager>();
		}
		return mInstance;
	}

	void Awake(){
		LoadSettings();
		NotificationCenter.DefaultCenter().AddObserver(this,"SendPhpMessage");
	}

	//服务器推送的消息以notificationName转发
	public void AddMessageToDic(string messageKey,string notificationName,bool flag){
		// Registering a key again replaces the earlier notification name.
		mDicMessage[messageKey]=notificationName;
	}

	private void SendPhpMessage(Notification ev){
		MessageData data=ev.data as MessageData;
		if(data!=null){
			StartCoroutine(DelaySendPhpMessage(data));
		}
	}

	private IEnumerator DelaySendPhpMessage(MessageData data){
		WWWForm form=new WWWForm();
		form.AddField("m",data.mMessage.ToString());
		form.AddField("d",data.mJson);
		form.AddField("s",mSession);
		WWW www=new WWW(mServerUrl+"msg",form);
		yield return www;

		// After a transport error no lines are parsed, so the callback gets Result -100 with the
		// error text and no pushed lines are forwarded.
		string[] lines=www.error==null?www.text.Split('\n'):new string[0];
		NotificationCenter.DefaultCenter().PostNotification(this,data.mCallBackName,CreateResultData(www.error,lines.Length>0?lines[0]:string.Empty));
		// The reply text is already split into lines here, so disposing the request before walking
		// the pushes is harmless.
		www.Dispose();
		for(int i=1;i<lines.Length;i++){
			// The split stops at the first space, so the content may itself hold spaces: "G_X a b"
			// gives the name "G_X" and the content "a b". Lines with no space, or with an
			// unregistered name, are dropped.
			string[] push=lines[i].Split(new char[]{' '},2);
			string name;
			if(push.Length==2 && mDicMessage.TryGetValue(push[0],out name)){
				NotificationCenter.DefaultCenter().PostNotification(this,name,CreateResultData(null,push[1]));
			}
		}
	}

	private ResultData CreateResultData(string error,string json){
		ResultData result=new ResultData();
		if(error!=null){
			result.Result=-100;
			result.Detail=error;
			result.JsonData=string.Empty;
		}else{
			result.Result=PublicFunction.JudgeDataResultAndDetail(PublicFunction.DecodeJsonResult(json),out result.Detail);
			result.JsonData=json;
		}
		return result;
	}

	private void LoadSettings(){
		TextAsset text=Resources.Load("Settings",typeof(TextAsset)) as TextAsset;
		if(text==null){
			Debug.LogWarning("Settings.txt Not Exist");
			return;
		}
		foreach(string line in text.text.Split('\n')){
			// Trim strips a trailing '\r' from CRLF files, and only the first '=' splits, so a URL
			// keeps any later '='. A boolean is true only for the exact text "true".
			string[] pair=line.Trim().Split(new char[]{'='},2);
			if(pair.Length<2 || pair[0].StartsWith("#")){
				continue;
			}
			if(pair[0]=="ServerUrl"){
				mServerUrl=pair[1];
			}else if(pair[0]=="SetActiveCode"){
				mSetActiveCode=pair[1]=="true";
			}else if(pair[0]=="SwitchAntiAddiction"){
				SwitchAntiAddiction=pair[1]=="true";
			}else if(pair[0]=="GameTestMode"){
				mGameTestMode=pair[1]=="true";
			}else if(pair[0]=="PayServerUrl"){
				mPayServerUrl=pair[1];
			}
		}
	}
}

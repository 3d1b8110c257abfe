//**************************		MessageData		***********************
//发往服务器的消息: 消息名, 回调名, 内容(json)

public class MessageData {

	public SERVERMESSAGE mMessage;
	public string mCallBackName;
	public string mJson;
	/// <summary>
	/// The three-argument constructor leaves this true; the four-argument one sets it from its flag
	/// argument.
	/// </summary>
	public bool mFlag=true;

	public MessageData(SERVERMESSAGE message,string callBackName,string json){
		mMessage=message;
		mCallBackName=callBackName;
		mJson=json;
	}

	/// <summary>
	/// Chains to the three-argument constructor so the other fields are assigned in one place.
	/// </summary>
	public MessageData(SERVERMESSAGE message,string callBackName,string json,bool flag):this(message,callBackName,json){
		mFlag=flag;
	}
}

//**************************		ResultData		***********************
//服务器的回复: Result=cd(0成功, -100网络错误), Detail=dt, JsonData=回复全文

public class ResultData {

	public int Result;
	public string Detail;
	public string JsonData;
}

/*
 * Fetches one player's details for the player info popup. OpenFriendInfo stores the player id,
 * clears mChatInfoType and opens HRSceneFriendInfo. SendFriendInfo later posts a G_FRIEND_INFO
 * request carrying that stored id on "SendPhpMessage", and names ProcessFriendInfo as the handler
 * for the reply. ProcessFriendInfo decodes the reply with HRLogicFriend.DecodeFriend and re-posts
 * it under the caller's notification name. OpenFriendInfo therefore has to run before
 * SendFriendInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalveFen;
using PublicClass;

//**************************		HRLogicChat		***********************
//聊天: 玩家信息弹框(HRSceneFriendInfo)

public class HRLogicChat : GTLogic {

	private static HRLogicChat mInstance;

	/// <summary>
	/// OpenFriendInfo resets this to 0, so any other value has to be set after that call.
	/// </summary>
	public int mChatInfoType;//1 从我的好友打开(可删除好友)

	private long mFriendInfoId;
	private FriendData mFriendInfo;
	private string mFriendInfoFunction;

	public static HRLogicChat GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicChat>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessFriendInfo");
	}

	//打开玩家信息弹框
	public void OpenFriendInfo(long friendId){
		mFriendInfoId=friendId;
		mChatInfoType=0;
		GTSceneManager.GetInstance().ShowScene(typeof(HRSceneFriendInfo),PANELTYPE.PanelBox);
	}

	public FriendData GetFriendInfo(){
		return mFriendInfo;
	}

	public void SendFriendInfo(string returnFunction){
		mFriendInfoFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",mFriendInfoId.ToString());
		MessageData msgData=new MessageData(SERVERMESSAGE.G_FRIEND_INFO,"ProcessFriendInfo",PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}

	private void ProcessFriendInfo(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		// On failure mFriendInfo keeps the previous player's data, so callers should check Result
		// before reading GetFriendInfo.
		if(resultData.Result==0){
			Dictionary<string,string> temp=new Dictionary<string,string>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			mFriendInfo=HRLogicFriend.DecodeFriend(temp);
		}
		// The reply is forwarded whatever its result.
		NotificationCenter.DefaultCenter().PostNotification(this,mFriendInfoFunction,resultData);
	}
}

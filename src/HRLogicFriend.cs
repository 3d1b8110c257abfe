/*
 * Holds the friend lists and runs every friend request. Each public Send method first stores the
 * caller's notification name in its own field. It then posts the request through Send on
 * "SendPhpMessage", naming one of the Process handlers registered in OnRegesterNotification. That
 * handler updates state from the reply, then re-posts the ResultData under the stored name whether
 * the request succeeded or not. Each kind of request keeps only one stored name, so a second
 * request of the same kind sent before the first reply comes back redirects where that first reply
 * is forwarded. Recommend and search share one result list, and answering an invitation rewrites
 * the matching mail in HRLogicMail.
 */
using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicFriend		***********************
//好友: 我的好友, 推荐与搜索的玩家, 邀请, 同意/拒绝, 赠送体力, 删除

public class HRLogicFriend : GTLogic {

	private static HRLogicFriend mInstance;

	/// <summary>
	/// Set to true when a delete is sent and back to false when its reply arrives, whatever the
	/// result.
	/// </summary>
	public bool mInTheDelete;//正在删除好友

	private List<FriendData> mListFriends=new List<FriendData>();//我的好友
	/// <summary>
	/// Replaced as a whole by each successful recommend or search reply, and kept as it was on
	/// failure.
	/// </summary>
	private List<FriendData> mListFriends2=new List<FriendData>();//推荐或搜索到的玩家
	/// <summary>
	/// RecommendedFriendInit and every list reply reset this to 0. The empty-result warning
	/// therefore only shows if SetSearchTag(1) is called after sending a search and before its
	/// reply arrives.
	/// </summary>
	private int mSearchTag;//1 搜索: 没有结果时提示
	/// <summary>
	/// Set through SetDownFriendData before GivingFriendGoods, so that a successful reply can mark
	/// this friend as already given.
	/// </summary>
	private FriendData mDownFriendData;//当前赠送体力的好友

	private string mFriendsInitFunction;
	private string mFriendsListFunction;
	private string mInvitationFunction;
	private string mGivingGoodsFunction;
	private string mAgreeFunction;
	private string mRefusedFunction;
	private string mDeleteFunction;
	/// <summary>
	/// Only one answer is tracked at a time: agree and refuse share this field, and a second answer
	/// sent before the first reply overwrites it.
	/// </summary>
	private int mAnswerMailId;//正在同意/拒绝的邮件

	public static HRLogicFriend GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicFriend>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessFriendsInit");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessFriendsList");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessFriendInvitation");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessGivingFriendGoods");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessFriendAgreeToInvite");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessFriendRefusedToRequests");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessDeleteFriend");
	}

	/// <summary>
	/// Returns the live list. A successful init replaces it with a new list rather than clearing
	/// it, so references taken earlier keep the old contents.
	/// </summary>
	public List<FriendData> GetListFriends(){
		return mListFriends;
	}

	public List<FriendData> GetListFriends2(){
		return mListFriends2;
	}

	public void SetSearchTag(int tag){
		mSearchTag=tag;
	}

	public void SetDownFriendData(FriendData data){
		mDownFriendData=data;
	}

	//头像: 按性别
	public void SetHeadSprite(UISprite sprite,ROLESEXTYPE sex){
		// Any sex other than Boy gets the girl head.
		HRSceneManager.GetInstance().SetUISpriteName(sprite,sex==ROLESEXTYPE.Boy?"head_boy":"head_girl");
	}

	private void Send(SERVERMESSAGE message,string processFunction,Dictionary<string,string> dic){
		MessageData msgData=new MessageData(message,processFunction,PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}

	//回复的行: 好友数据
	private List<FriendData> DecodeFriends(ResultData resultData){
		List<FriendData> list=new List<FriendData>();
		Dictionary<int,Dictionary<string,string>> rows;
		// Each value in the reply's integer-keyed map is one player row. A reply with no rows
		// gives an empty list.
		PublicFunction.DecodeJson(resultData.JsonData,out rows);
		foreach(Dictionary<string,string> row in rows.Values){
			list.Add(DecodeFriend(row));
		}
		return list;
	}

	/// <summary>
	/// Public and static so that HRLogicChat decodes a single player with the same row layout.
	/// </summary>
	public static FriendData DecodeFriend(Dictionary<string,string> row){
		FriendData data=new FriendData();
		data.FriendId=PublicFunction.GetLongFromDic(row,"a");
		data.FriendName=PublicFunction.GetStringFromDic(row,"b");
		data.Quality=PublicFunction.GetIntFromDic(row,"c");
		data.Damage=PublicFunction.GetLongFromDic(row,"d");
		data.Sex=PublicFunction.GetIntFromDic(row,"e");
		data.Online=PublicFunction.GetIntFromDic(row,"f");
		data.IsEndurance=PublicFunction.GetIntFromDic(row,"g");
		return data;
	}

	//失败时显示服务器的说明
	private void ShowDetail(ResultData resultData){
		// Result -100 and an empty detail text both skip the warning.
		if(resultData.Result!=0 && resultData.Result!=-100 && !string.IsNullOrEmpty(resultData.Detail)){
			HRSceneManager.GetInstance().AddDisplayWarmingText(resultData.Detail);
		}
	}

	//****************************			推荐与搜索			*************************************

	public void RecommendedFriendInit(string returnFunction){
		mFriendsListFunction=returnFunction;
		// Clearing the tag means a recommend result never triggers the empty-search warning.
		mSearchTag=0;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		Send(SERVERMESSAGE.G_FRIEND_RECOMMEND,"ProcessFriendsList",dic);
	}

	public void SendFriendsSendFriendSearch(string returnFunction,string nickname){
		mFriendsListFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",nickname);
		Send(SERVERMESSAGE.G_FRIEND_SEARCH,"ProcessFriendsList",dic);
	}

	private void ProcessFriendsList(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			mListFriends2=DecodeFriends(resultData);
			// For example, a search that returns zero rows while the tag is 1 shows the localized
			// "UIFriendError" text. A recommend that returns zero rows shows nothing.
			if(mSearchTag==1 && mListFriends2.Count==0){
				HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIFriendError"));
			}
		}
		// The tag is reset even when the request failed.
		mSearchTag=0;
		NotificationCenter.DefaultCenter().PostNotification(this,mFriendsListFunction,resultData);
	}

	//****************************			我的好友			*************************************

	public void SendFriendsInit(string returnFunction,bool b){
		mFriendsInitFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		Send(SERVERMESSAGE.G_FRIEND_INIT,"ProcessFriendsInit",dic);
	}

	private void ProcessFriendsInit(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			// A failed init keeps the previous friend list.
			mListFriends=DecodeFriends(resultData);
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mFriendsInitFunction,resultData);
	}

	//****************************			邀请			*************************************

	public void SendFriendsSendFriendInvitation(string returnFunction,int type,long friendId,string message){
		mInvitationFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		// Type, friend id and message go into the request as a, b and c, in that order.
		dic.Add("a",type.ToString());
		dic.Add("b",friendId.ToString());
		dic.Add("c",message);
		Send(SERVERMESSAGE.G_FRIEND_INVITE,"ProcessFriendInvitation",dic);
	}

	private void ProcessFriendInvitation(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		ShowDetail(resultData);
		NotificationCenter.DefaultCenter().PostNotification(this,mInvitationFunction,resultData);
	}

	//****************************			赠送体力			*************************************

	public void GivingFriendGoods(long friendId,long roleId,int index,string returnFunction){
		mGivingGoodsFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",friendId.ToString());
		dic.Add("b",roleId.ToString());
		Send(SERVERMESSAGE.G_FRIEND_GIVE,"ProcessGivingFriendGoods",dic);
	}

	private void ProcessGivingFriendGoods(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		// The null check covers a give that is sent without SetDownFriendData being called first.
		if(resultData.Result==0 && mDownFriendData!=null){
			mDownFriendData.IsEndurance=1;
		}
		ShowDetail(resultData);
		NotificationCenter.DefaultCenter().PostNotification(this,mGivingGoodsFunction,resultData);
	}

	//****************************			同意与拒绝			*************************************

	public void SendFriendAgreeToInvite(long roleId,long otherId,string returnFunction,int mailId){
		mAgreeFunction=returnFunction;
		Send(SERVERMESSAGE.G_FRIEND_AGREE,"ProcessFriendAgreeToInvite",AnswerDic(roleId,otherId,mailId));
	}

	public void SendFriendRefusedToRequests(long roleId,long otherId,string returnFunction,int mailId){
		mRefusedFunction=returnFunction;
		Send(SERVERMESSAGE.G_FRIEND_REFUSE,"ProcessFriendRefusedToRequests",AnswerDic(roleId,otherId,mailId));
	}

	private Dictionary<string,string> AnswerDic(long roleId,long otherId,int mailId){
		// Storing the mail id here, while the request is built, lets ProcessAnswer find the mail
		// once the reply arrives.
		mAnswerMailId=mailId;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",roleId.ToString());
		dic.Add("b",otherId.ToString());
		dic.Add("c",mailId.ToString());
		return dic;
	}

	private void ProcessFriendAgreeToInvite(Notification ev){
		ProcessAnswer((ResultData)ev.data,21,mAgreeFunction);
	}

	private void ProcessFriendRefusedToRequests(Notification ev){
		ProcessAnswer((ResultData)ev.data,22,mRefusedFunction);
	}

	//邮件变为已添加(21)/已拒绝(22), 重新取邮件时服务器已删除
	private void ProcessAnswer(ResultData resultData,int mailType,string returnFunction){
		// The mail is looked up by id in HRLogicMail's current list. If it is no longer there, for
		// example because the list was fetched again, nothing changes; the reply is still
		// forwarded.
		if(resultData.Result==0){
			LogicMailData mail=HRLogicMail.GetInstance().GetListMailData().Find(m=>m.MailId==mAnswerMailId);
			if(mail!=null){
				mail.MailTypeId=mailType;
			}
		}
		NotificationCenter.DefaultCenter().PostNotification(this,returnFunction,resultData);
	}

	//****************************			删除			*************************************

	public void SendDeleteFriend(string returnFunction,long friendId){
		mDeleteFunction=returnFunction;
		// Callers can read this flag to tell that a delete is still in flight.
		mInTheDelete=true;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",friendId.ToString());
		Send(SERVERMESSAGE.G_FRIEND_DELETE,"ProcessDeleteFriend",dic);
	}

	private void ProcessDeleteFriend(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		mInTheDelete=false;
		ShowDetail(resultData);
		NotificationCenter.DefaultCenter().PostNotification(this,mDeleteFunction,resultData);
	}
}

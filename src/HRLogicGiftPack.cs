/*
 * Keeps the client-side state for several reward packs (level, server opening, daily online, VIP
 * daily, month card) and for the team rosters of the army-corps duplicate, and exchanges that
 * state with the server through NotificationCenter. Each Send method stores the caller's
 * return-notification name, turns a small string dictionary into JSON, and posts it as
 * "SendPhpMessage" with a SERVERMESSAGE and the name of the handler for the reply. The matching
 * handler casts the notification data to ResultData and updates dictionaries, counters and red-dot
 * flags only when Result is 0. It then posts the same ResultData to the stored return name.
 * Messages the server pushes unasked are registered with HRServerManager and go to separate
 * handlers that patch the same team dictionaries and post fixed notification names. A one-second
 * timer started in Start counts down the wait before the next online reward.
 */
using UnityEngine;
using System.Collections.Generic;
using PublicClass;
 /// <summary>
/// 礼包兑%lt码相关逻辑处理
/// </summary>
public class HRLogicGiftPack : GTLogic
{
    /// <summary>
    /// Single shared instance, created lazily by GetInstance, so every caller reads and writes the
    /// same dictionaries, counters and flags.
    /// </summary>
    private static HRLogicGiftPack mInstance = null;
    /// <summary>
    /// Index of the next daily online reward. It is loaded from init reply key "a", set by
    /// SendRewardDraw and raised by one after each successful draw; GetRewardGiftBol treats 7 or
    /// more as everything claimed, and OnClearData resets it to 0.
    /// </summary>
    protected int mGetGiftPackNum = 0;

	//玩家兑换标记
	private int mGiftPackType =0;
	//玩家开服、升级礼包兑换认证返回角色编码
	private long mDisid =0;
	//玩家开服、升级兑换认证返回军团编号
	private int  RankID=0;
	//玩家提出军团认证用到的编号
	private int mKiceout=0;
	//月卡
	private int mMothGiftType;
	/// <summary>
	/// Only the latest caller's return name is kept for each request type, so a second request sent
	/// before the first reply redirects that first reply to the newer name; the same holds for
	/// every return-name field in this class.
	/// </summary>
	private string mInitMonthGiftFunction;
	private string mGetMonthGiftFunction;

	private int mTrooRank = 0;//0为没有军团，1为创建了军团，2为加入了军团。
	private bool mSiverBol = false;
	/// <summary>
	/// Both red-dot flags follow one rule: 0 while the matching pending count is above zero, -1
	/// otherwise. They are recomputed on init replies and on pushed count updates, and a successful
	/// claim that brings the count to zero sets them back to -1.
	/// </summary>
	private int mOpenGiftBol = -1;//显示开服在线红点状态
	private int mLevelGiftBol = -1;//显示升级红点图片状态
	/// <summary>
	/// Pending-claim counts come from push key "b" and drop by one for each successful claim reply,
	/// so they track what the server last announced minus what was claimed since.
	/// </summary>
	private int mOpenGiftNum = 0;//开服在线礼包是否完成
	private int mLevelGiftNum = 0;//升级礼包是否完成
	/// <summary>
	/// GetRewardGiftBol combines three of the -1/0 flags below (registration, daily online and VIP)
	/// and reports -1 only when all three are -1.
	/// </summary>
	private int mRegistrationNum = -1;//未注册直接跳过
	private int mRewardGiftBol =-1;//显示日常在线状态
	private int mRewardGiftNum = -1;//日常礼包是否完成
	private int mVipNum = -1;//vip每日礼包是否完成
	private int mSetRewardNum = 1;//领奖图标状态，1只是两个领奖，0只是一个领奖
	/// <summary>
	///  服务器公告礼包
	/// </summary>
	/// 
    protected Dictionary<int, GiftRankData> mDicRankGift = new Dictionary<int, GiftRankData>();
    /// <summary>
    /// mDicRankGift above maps a pack level to its GiftRankData and is rebuilt from scratch on
    /// every level-pack init reply.
    /// </summary>
    protected List<GiftRankData> mListRankGift = new List<GiftRankData>();
    /// <summary>
    /// Registering in the constructor means the observers exist as soon as InstanceLogic creates
    /// the singleton, before any Send method can post a request.
    /// </summary>
    public HRLogicGiftPack()
    {
        DebugLogSwitch = true;
        RegisterMessage();
    }

    /// <summary>
    /// Callers must go through this accessor; InstanceLogic builds the object on the first call and
    /// later calls return the cached one.
    /// </summary>
    public static HRLogicGiftPack GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = InstanceLogic<HRLogicGiftPack>();
        }

        return mInstance;
    }

    /// <summary>
    /// Resets only the level and server-opening pack collections, the online countdown and the
    /// online reward index. Team rosters, invitations, month-card state and red-dot flags keep
    /// their values.
    /// </summary>
    protected override void OnClearData()
    {
        base.OnClearData();
        mDicRankGift.Clear();
        mListRankGift.Clear();
        mDicOpenGift.Clear();
        mListOpenGift.Clear();
        mLessTime = 0;
        mGetGiftPackNum = 0;
        if (DebugLogSwitch)
        {
            
        }
    }
	/// <summary>
	///注册获取到的数据
	/// </summary>
    private void RegisterMessage()
    {
        // Each name is both a notification this object observes and the name of a handler method
        // in this class; the Send methods below put the matching name into each MessageData they
        // post.
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcesInitserverOpen");
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcessInitLevelGift");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesInitOnlineReward");


		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesRewardDraw");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessLevelGiftGet");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesServerDraw");
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcesVipWelfareInitFunctions");
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcesVipWelfareGetFunctions");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesInitArmyCorpDuplicate");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesInitTroops");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesCreatRank");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesAddRank");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesDismiss");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesKickedou");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesGoaway");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesskiceOutData");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesInvitedPlayers");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesInvitedPlayersId");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesChangePlayerSecquence");
		// ReturnInvitedData is posted by ProcessInvitedData in this same class, so this observer
		// turns a pushed invitation into the main-UI invitation button.
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnInvitedData");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessInitMonthGift");//初始化月卡
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessGetMonthGift");//月卡点击领取
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesRefashRankData");

        // Server-push handlers are registered last, each one both with the notification center and
        // with HRServerManager under its SERVERMESSAGE name.
        RegisterOnlyReceiveMessage();
    }

    /// <summary>
    /// //监听服务器消息
    /// </summary>
    public void RegisterOnlyReceiveMessage()
    {
		// Every push registration here passes true as the third argument, and every push handler
		// reads ev.data as ResultData, just like the request replies.
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessGiftPackUpData");
		HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_GIFTPACK_UPDATE.ToString(), "ProcessGiftPackUpData", true);
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessCreatRankData");
		HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_ARMYCORPDUPLICATE_CREATETEAM_UPDATE.ToString(),"ProcessCreatRankData",true);
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessAddRankData");
		HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_ARMYCORPDUPLICATE_JOINTEAM_UPDATE.ToString(),"ProcessAddRankData",true);
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessOutRankData");
		HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_ARMYCORPDUPLICATE_KICK_UPDATE.ToString(),"ProcessOutRankData",true);
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessDISRankData");
		HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_ARMYCORPDUPLICATE_LEAVETEAM_UPDATE.ToString(),"ProcessDISRankData",true);
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcesskiceOutData");
		// The disband-team push is routed to ProcesskiceOutData, while the leave-team push is
		// routed to ProcessDISRankData.
		HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_ARMYCORPDUPLICATE_DISBANDTEAM_UPDATE.ToString(),"ProcesskiceOutData",true);
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessInvitedData");
		HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_ARMYCORPDUPLICATE_INVITE_UPDATE.ToString(),"ProcessInvitedData",true);
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessSequencePlayerData");
		HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_ARMYCORPDUPLICATE_CHANGEPOSITION_UPDATE.ToString(),"ProcessSequencePlayerData",true);
    }
//服务器监听消息
	/// <summary>
	/// 更改军团成员顺序
	/// </summary>
	/// <param name="ev"></param>
	private void ProcessSequencePlayerData(Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string,Dictionary<string, Dictionary<string, string>>> temp=new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			Dictionary<string,Dictionary<string,string>> tempdic=PublicFunction.GetDicFromDic(temp,"a");
			// The list is cleared only after a successful decode, so a failed push leaves the
			// previous order in place.
			mNewSequenceRankList.Clear();

			foreach (Dictionary<string,string> subDic in tempdic.Values)
			
			{
			ArmyCorpDuplicateData armyCorpDuplicateData=new ArmyCorpDuplicateData();
			armyCorpDuplicateData.RoleID=PublicFunction.GetLongFromDic(subDic,"RoleID");
			armyCorpDuplicateData.RankName=PublicFunction.GetStringFromDic(subDic,"RoleName");
			armyCorpDuplicateData.RoleLevel=PublicFunction.GetIntFromDic(subDic,"RoleLev");
			armyCorpDuplicateData.CombatNum=PublicFunction.GetIntFromDic(subDic,"Fight");
			armyCorpDuplicateData.ArmyId=PublicFunction.GetIntFromDic(subDic,"ArmyID");
			armyCorpDuplicateData.RankDuplicaName=PublicFunction.GetStringFromDic(subDic,"ArmyName");
			armyCorpDuplicateData.TeamId=PublicFunction.GetIntFromDic(subDic,"TeamID");
			armyCorpDuplicateData.Isleader=PublicFunction.GetIntFromDic(subDic,"IsLeader");
				// Only the leader row gets RoleCreatID; for the other rows it stays at the default
				// of the new object.
				if (armyCorpDuplicateData.Isleader==1)//队长
				{
				armyCorpDuplicateData.RoleCreatID=armyCorpDuplicateData.RoleID;
				}
				armyCorpDuplicateData.Sex=PublicFunction.GetIntFromDic(subDic,"Sex");
				armyCorpDuplicateData.Stars=PublicFunction.GetIntFromDic(subDic,"Star");
				mNewSequenceRankList.Add(armyCorpDuplicateData);

			}

		}
		
		NotificationCenter.DefaultCenter().PostNotification(this,"ReturnChangeSequence", resultData);
	}

	//月卡
	public int GetMothGift()
	{
		return mMothGiftType;
	}
	/// <summary>
	/// The request carries only the main role id under key "a", so HRLogicRole must already hold
	/// main role data when this is called.
	/// </summary>
	public void SendInitMonthGift(string returnFunction)
	{
		mInitMonthGiftFunction = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		string roleId=HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString();
		dic.Add("a",roleId);
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_REQUEST_CARD_INIT,"ProcessInitMonthGift",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);

	}
	private void ProcessInitMonthGift (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string, string> temp = new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData, out temp);
			mMothGiftType =PublicFunction.GetIntFromDic(temp,"a");
		}
		// Posted even on failure, so the caller's handler must check Result itself; every Proces
		// handler in this class posts its return name this way.
		NotificationCenter.DefaultCenter().PostNotification(this, mInitMonthGiftFunction,resultData );
	}
	/// <summary>
	/// Same request shape as the init call: role id under "a", with the reply routed to
	/// ProcessGetMonthGift.
	/// </summary>
	public void SendGetMonthGift(string returnFunction)
	{
		mGetMonthGiftFunction = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		string roleId=HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString();
		dic.Add("a",roleId);
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_REQUEST_CARD_CLICK,"ProcessGetMonthGift",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
		
	}
	private void ProcessGetMonthGift (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			// Set locally without reading the reply body, so GetMothGift returns 1 right after a
			// successful claim.
			mMothGiftType = 1;
		}
		else
		{

		}
		NotificationCenter.DefaultCenter().PostNotification(this, mGetMonthGiftFunction,resultData );
	}
//军团用到的数据
	public int GetTrooRank()
	{
		return mTrooRank;
	}
	public bool GetSiveBol()
	{
		return mSiverBol;
	}
	public int GetOpenGiftBol()
	{
		return mOpenGiftBol;
	}
	
	public int GetOpenGiftNum()
	{
		return mOpenGiftNum;
	}
	
	public int GetLevelGiftBol()
	{
		return mLevelGiftBol;
	}
	
	public int GetLevelGift()
	{
		return mLevelGiftNum;
	}
	
	/// <summary>
	/// Has side effects: it can overwrite the online and registration flags before combining them.
	/// Example: with mGetGiftPackNum 7, role level 10 and mVipNum 0, the first two checks set both
	/// of those flags to -1, and the method still returns 0 because of the VIP flag.
	/// </summary>
	public int GetRewardGiftBol()
	{
		if (mGetGiftPackNum>=7)
		{
			mRewardGiftBol = -1;

		}
		// Below level 13 the registration flag is forced to -1 and the value stored by
		// SetRegistrationNum is lost.
		if (HRLogicRole.GetInstance().GetMainRoleData().Level<13)
		{
			mRegistrationNum = -1;
		}
		if (mRewardGiftBol==-1&& mVipNum==-1&&mRegistrationNum==-1)
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}
	/// <summary>
	/// Holds the VIP daily flag. The VIP init reply sets it to 0 when the welfare type is 2 and to
	/// -1 otherwise, and a successful VIP claim sets it to -1.
	/// </summary>
	public void VipGiftBol(int num)
	{
		mVipNum = num;
	}
	/// <summary>
	/// Only this setter and the level check in GetRewardGiftBol write the registration flag.
	/// </summary>
	public void SetRegistrationNum(int num)
	{
		mRegistrationNum = num;
	}
	
	public int GetRewardGiftNum()
	{
		return mRewardGiftNum;
	}
////礼包接口

	#region 等级礼包

	private string mInitLevelGiftFunction;
	private string mLevelGiftGetFunction;

	/// <summary>
	/// Indexes the dictionary directly, so asking for a level that the last init reply did not list
	/// throws KeyNotFoundException.
	/// </summary>
	public List<GiftPackData> GetListRankGift(int Level)
	{
	  return mDicRankGift[Level].GiftList;
	}
	/// <summary>
	/// Returns a new list on each call in the dictionary's enumeration order; adding or removing
	/// items in it leaves mDicRankGift unchanged.
	/// </summary>
	public List<GiftRankData> GetGiftRankDataList()
	{

		List<GiftRankData> tempList = new List<GiftRankData>();
		foreach (GiftRankData gift in mDicRankGift.Values)
		{
			tempList.Add(gift);
		}

		return new List<GiftRankData>(tempList);
	}
    /// <summary>
    /// 注册初始化升级礼包消息
    /// </summary>
    public void RegisterSendInitLevelGiftMessage()
    {
        mInitLevelGiftFunction = string.Empty;
        HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_GIFTPACK_DJ_INIT.ToString(), "ProcessInitLevelGift", true);
    }


	/// <summary>
	/// Sends only the main role id under "a"; the reply handler rebuilds the level dictionary.
	/// </summary>
	public void SendInitLevelGift(string returnFunction)
	{
		mInitLevelGiftFunction = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		string roleId=HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString();
		dic.Add("a",roleId);
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_GIFTPACK_DJ_INIT,"ProcessInitLevelGift",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	}
	/// <summary>
	/// 收到初始化升级礼包消息
	/// </summary>
	/// <param name="ev"></param>
	private void ProcessInitLevelGift(Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string, string> temp = new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData, out temp);
			string giftStates = PublicFunction.GetStringFromDic(temp, "a");
			string[] arryString = giftStates.Split('-');
			// Rebuilt from scratch, so levels missing from this reply disappear; a level repeated
			// within one reply keeps its last value.
			mDicRankGift.Clear();
			for (int i = 0; i < arryString.Length; i++)
			{
				int level = 0;
				int.TryParse(arryString[i].Split('_')[0], out level);
				int value = 0;
				int.TryParse(arryString[i].Split('_')[1], out value);
				if (mDicRankGift.ContainsKey(level))
				{
					mDicRankGift[level].GetGift = value;
					mDicRankGift[level].Levels =level;
					
				}
				else
				{
					GiftRankData rankData = new GiftRankData();
					rankData.Levels = level;
					rankData.GetGift = value;
					// mLevelGiftGetLevel ends up as the last level in the string whose value is 1;
					// in the example above it becomes 5.
					if (rankData.GetGift==1)
					{
						mLevelGiftGetLevel = rankData.Levels;
					}
					mDicRankGift.Add(rankData.Levels, rankData);
				}
			}
			// Every pass makes the same check, independent of i. The level-reward icon is switched
			// on when mLevelGiftGetLevel names a stored level whose GetGift is not 1, which can
			// only happen when no level in this reply had value 1 and the field kept an earlier
			// value. Nothing here switches the icon off.
			for (int i = 0; i < mDicRankGift.Count; i++)
			{
				if (mDicRankGift.ContainsKey(mLevelGiftGetLevel))
				{
					if (mDicRankGift[mLevelGiftGetLevel].GetGift != 1)
					{
						HRLogicRole.GetInstance().SetRoleIconStateByType(ROLEICONTYPE.LevelReward, true);
					}
				}
			}
			
			// mLevelGiftNum comes from the G_GIFTPACK_UPDATE push, not from this reply, so the red
			// dot reflects the last pushed count.
			if (mLevelGiftNum > 0)
			{
				mLevelGiftBol = 0;
			}
			else
			{
				mLevelGiftBol = -1;
			}
			MAINUISUPERSCRIPT mainuisuperscriptType = MAINUISUPERSCRIPT.LEVELREWARD;

			NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript", mainuisuperscriptType);
		}

		NotificationCenter.DefaultCenter().PostNotification(this, mInitLevelGiftFunction, resultData);
	}
	
	/// <summary>
	/// Shared by three paths: SendLevelGiftGet stores the requested level, the init reply
	/// overwrites it with the last claimed level, and a successful claim overwrites it with reply
	/// key "a".
	/// </summary>
	private int mLevelGiftGetLevel = 0;
	/// <summary>
	/// Unlike the other gift requests, this one sends only the level under key "b" and no role id.
	/// </summary>
	public void SendLevelGiftGet(string returnFunction,int level)
	{
		mLevelGiftGetLevel=level;
		mLevelGiftGetFunction = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("b",level.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_GIFTPACK_DJ_RECEIVE,"ProcessLevelGiftGet",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	}
//获取等级礼包当前等级
	public int GetLevelGiftGetLevel()
	{
		return mLevelGiftGetLevel;
	}
	/// <summary>
	/// Example: with mLevelGiftNum at 2, two successful claims take it to 1 and then 0, and only
	/// the second clears the red dot. The count is lowered before the reply body is read.
	/// </summary>
	private void ProcessLevelGiftGet (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			mLevelGiftNum--;
			if (mLevelGiftNum==0)
			{
				mLevelGiftBol = -1;
			}

			Dictionary<string,string> temp=new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			mLevelGiftGetLevel = PublicFunction.GetIntFromDic(temp,"a");
			// The claimed level is marked as taken only when it is present; an unknown level in
			// the reply leaves the dictionary unchanged.
			if (mDicRankGift.ContainsKey(mLevelGiftGetLevel))
			{
				mDicRankGift[mLevelGiftGetLevel].GetGift = 1;
			}

			// After a claim, the superscript refresh is posted with type REWARD rather than
			// LEVELREWARD.
			MAINUISUPERSCRIPT mainuisuperscriptType = MAINUISUPERSCRIPT.REWARD;
			
			NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript",mainuisuperscriptType );
		
		
		}
		else
		{
			
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mLevelGiftGetFunction, resultData);
	}
	#endregion
	#region 开服礼包

	private string mReturnInitServerOpenFunctions;
	private string mReturnServerDrawFunctions;

	/// <summary>
	/// Indexes directly like the level accessor, so a day missing from mDicOpenGift throws
	/// KeyNotFoundException.
	/// </summary>
	public List<GiftPackData> GetListOpenGift(int day)
	{
		return mDicOpenGift[day].GiftList;
	}
	public List<GiftRankData> GetGiftOpenDataList()
	{

		List<GiftRankData> tempList = new List<GiftRankData>();
		foreach (GiftRankData gift in mDicOpenGift.Values)
		{
			tempList.Add(gift);
		}
		return new List<GiftRankData>(tempList);
	}
	/// <summary>
	/// Keyed by day. Unlike the level dictionary, it is not cleared on init replies, so days
	/// persist and are updated in place until OnClearData.
	/// </summary>
	protected Dictionary<int, GiftRankData> mDicOpenGift = new Dictionary<int, GiftRankData>();
	protected List<GiftRankData> mListOpenGift = new List<GiftRankData>();
	/// <summary>
	/// Returns the live dictionary rather than a copy, so changes made by the caller show up in
	/// this object.
	/// </summary>
	public Dictionary<int, GiftRankData> GetListOpenGift()
    {

        return mDicOpenGift;

    }

	/// <summary>
	/// The request body is an empty JSON object; the server identifies the player without a role id
	/// here.
	/// </summary>
	public void SendInitServerOpen(string returnFunction)
	{
		mReturnInitServerOpenFunctions = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_GIFTPACK_KF_INIT,"ProcesInitserverOpen",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	
	
	}
	/// <summary>
	/// 获取开服礼包数据
	/// </summary>
	/// <param name="ev"></param>
	private void ProcesInitserverOpen (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string, string> temp = new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData, out temp);
			string giftStates = PublicFunction.GetStringFromDic(temp, "a");
			string[] arryString = giftStates.Split('-');
			for (int i = 0; i < arryString.Length; i++)
			{
				int day = 0;
				int.TryParse(arryString[i].Split('_')[0], out day);
				int value = 0;
				int.TryParse(arryString[i].Split('_')[1], out value);
				if (mDicOpenGift.ContainsKey(day))
				{
					mDicOpenGift[day].GetGift = value;
					mDicOpenGift[day].Days =day;
					// For an existing day as well as a new one, mDayss follows the last day in the
					// string whose value is 1.
					if (mDicOpenGift[day].GetGift==1)
					{
						mDayss = mDicOpenGift[day].Days;
					}
					
				}
				else
				{
					GiftRankData rankData = new GiftRankData();
					rankData.Days= day;
					rankData.GetGift = value;
					if (rankData.GetGift==1)
					{
						mDayss= rankData.Days;
					}
					mDicOpenGift.Add(rankData.Days, rankData);
				}
			}
			// The same repeated check as in the level pack: the server-reward icon is switched on
			// when the day held in mDayss is stored with a GetGift other than 1.
			for (int i = 0; i < mDicOpenGift.Count; i++)
			{
				if (mDicOpenGift.ContainsKey(mDayss))
				{
					if (mDicOpenGift[mDayss].GetGift != 1)
					{
						HRLogicRole.GetInstance().SetRoleIconStateByType(ROLEICONTYPE.ServerReward, true); 
					}
				}
			}
		
			// mOpenGiftNum is taken from the last G_GIFTPACK_UPDATE push, not from this reply.
			if (mOpenGiftNum==0)
			{
				mOpenGiftBol = -1;
			}
			else
			{
				mOpenGiftBol = 0;
			}
			MAINUISUPERSCRIPT mainuisuperscriptType = MAINUISUPERSCRIPT.SERVERREWARD;
			
			NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript",mainuisuperscriptType );
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnInitServerOpenFunctions, resultData);
	}
	
	/// <summary>
	/// Day pointer shared by the draw request, the init reply and the draw reply; GetCurrentDay
	/// returns whichever of them wrote last.
	/// </summary>
	private int mDayss = 0;
	/// <summary>
	/// Sends the role id under "a" and the day under "b", and records the day before any reply
	/// arrives.
	/// </summary>
	public void SendServerDraw(string returnFunction,int day)
	{
		mReturnServerDrawFunctions = returnFunction;
          mDayss = day;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		string roleId=HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString();
		dic.Add("a",roleId);
		dic.Add("b",day.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_GIFTPACK_KF_RECEIVE,"ProcesServerDraw",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	}
//获取服务区当前一天
	public int GetCurrentDay()
	{
		return mDayss;
	}
	/// <summary>
	/// On success, lowers the pending count and reads the claimed day from reply key "a". That day
	/// is indexed directly, so it must already exist in mDicOpenGift from an earlier init reply, or
	/// the indexer throws.
	/// </summary>
	private void ProcesServerDraw (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			mOpenGiftNum--;
			if (mOpenGiftNum==0)
			{
				mOpenGiftBol = -1;
			}
			
			Dictionary<string,string> temp=new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			mDayss = PublicFunction.GetIntFromDic(temp,"a");
			mDicOpenGift[mDayss].GetGift =1;
			MAINUISUPERSCRIPT mainuisuperscriptType = MAINUISUPERSCRIPT.REWARD;
			
			NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript",mainuisuperscriptType );
		
		}
		else
		{
			
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnServerDrawFunctions, resultData);
	}

	#endregion

	#region 日常礼包

	private string mReturnInitOnlineRewardFunctions;
	private string mReturnRewardDrawFunctions;

    /// <summary>
    /// 在线奖励
    /// </summary>
	public int GetGiftPackNum()//日常在线领奖用到
	{
		return mGetGiftPackNum;
	}

    /// <summary>
    /// 注册初始化在线奖励消息
    /// </summary>
    public void RegisterSendInitOnlineRewardMessage()
    {
        mReturnInitOnlineRewardFunctions = string.Empty;
        HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_GIFTPACK_ZX_INIT.ToString(), "ProcesInitOnlineReward", true);
    }


	
	/// <summary>
	/// Sends an empty body; the reply carries both the reward index and the remaining seconds.
	/// </summary>
	public void SendInitOnlineReward(string returnFunction)
	{

		mReturnInitOnlineRewardFunctions = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_GIFTPACK_ZX_INIT,"ProcesInitOnlineReward",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
		
	
		
	}
	/// <summary>
	/// Reads the remaining seconds from "b" into mLessTime and the reward index from "a". A
	/// remaining time of 0 means the reward is ready now, so the flag, red dot and home button are
	/// refreshed here, because OnSecondFunction only reacts when it counts down from a value above
	/// 0.
	/// </summary>
	private void ProcesInitOnlineReward (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string, string> temp = new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData, out temp);
			mLessTime  = PublicFunction.GetIntFromDic(temp,"b");
			mGetGiftPackNum = PublicFunction.GetIntFromDic(temp,"a");
			if (mLessTime==0)
			{
				mRewardGiftBol = 0;

				MAINUISUPERSCRIPT mainuisuperscriptType = MAINUISUPERSCRIPT.REWARD;
				
				NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript",mainuisuperscriptType );
				NotificationCenter.DefaultCenter().PostNotification(this, "ReturnUIHomeButtonShow");
			}
		}

		NotificationCenter.DefaultCenter().PostNotification(this, mReturnInitOnlineRewardFunctions, resultData);
	}
	/// <summary>
	/// Stores num as the current index before the reply arrives; a successful ProcesRewardDraw then
	/// raises it by one.
	/// </summary>
	public void SendRewardDraw(string returnFunction,int num)
	{
		mReturnRewardDrawFunctions = returnFunction;
              mGetGiftPackNum = num;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("b",num.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_GIFTPACK_ZX_RECEIVE,"ProcesRewardDraw",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	}
	/// <summary>
	/// Example: SendRewardDraw(f, 3) followed by a successful reply gives index 4, and mLessTime
	/// becomes the Time of entry 4 from HRXmlGiftPack. Once the index passes 7, the timer is set to
	/// 0 and no further wait is loaded.
	/// </summary>
	private void ProcesRewardDraw (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			// The flag is cleared before the next wait starts; OnSecondFunction sets it to 0 again
			// when mLessTime reaches zero.
			mRewardGiftBol = -1;
			mGetGiftPackNum++;
			if (mGetGiftPackNum <= 7)
			{
				mLessTime=HRXmlGiftPack.GetInstance().GetRwardDataeDicnums(mGetGiftPackNum).Time;//领奖结束直接通知显示下一个时间

			}
			else
			{
				mLessTime = 0;
			}
			MAINUISUPERSCRIPT mainuisuperscriptType = MAINUISUPERSCRIPT.REWARD;

			NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript",mainuisuperscriptType );

			NotificationCenter.DefaultCenter().PostNotification(this, "ReturnUIHomeButtonShow");
		}
		else
		{
			
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnRewardDrawFunctions, resultData);
    }
	#endregion

	#region vip每日礼包
	/// <summary>
	/// Welfare type from VIP init reply key "a"; only the value 2 turns the VIP daily flag on.
	/// </summary>
	private int mWelfaretype = 0;//福利状态
	private string mReturnVipWelfareInitFunctions;
	private string mReturnVipWelfareGetFunctions;
	public int GetWelfaretype()
	{
		return mWelfaretype;
	}
	public void SetWelFareType(int num)
	{
		mWelfaretype = num;
	}
	public void SendVipWelfareInit(string returnFunction)
	{
		mReturnVipWelfareInitFunctions = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_VIPDAILYWELFARE_INIT,"ProcesVipWelfareInitFunctions",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	}
	/// <summary>
	/// On success, sets the welfare type and derives the VIP flag from it. A failed reply leaves
	/// both unchanged but still reaches the caller.
	/// </summary>
	private void ProcesVipWelfareInitFunctions (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string, string> temp = new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData, out temp);
			mWelfaretype = PublicFunction.GetIntFromDic(temp,"a");
            if (mWelfaretype == 2)
            {
                VipGiftBol(0);
            }
            else
            {
                VipGiftBol(-1);
            }
		}
		else
		{
			
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnVipWelfareInitFunctions, resultData);
	
	
	}
	public void SendVipWelfareGet(string returnFunction)
	{
		mReturnVipWelfareGetFunctions = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_VIPDAILYWELFARE_CLICK,"ProcesVipWelfareGetFunctions",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	}
	/// <summary>
	/// A successful claim only clears the VIP flag; mWelfaretype keeps the value from the last init
	/// reply until SetWelFareType or another init changes it.
	/// </summary>
	private void ProcesVipWelfareGetFunctions (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
           VipGiftBol(-1);
		}
		else
		{
			
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnVipWelfareGetFunctions, resultData);
		
		
	}
	#endregion

	#region 军团副本
	
	/// <summary>
	/// Duplicate list filled by the init reply from key "c"; the getter returns this live list, not
	/// a copy.
	/// </summary>
	private List<PublicClass.ArmyCorpDuplicateData> mArmyCorpDuplicateData = new List<PublicClass.ArmyCorpDuplicateData>();
	/// <summary>
	/// Both counters come from keys "a" and "b" of a successful init reply and keep their old
	/// values when a reply fails.
	/// </summary>
	private int mArmyCorpDuplicateNum =0;//扫荡数据
	private int mHelpNum =0;//帮助军团数量
	private string mReturnInitArmyCorpDuplicateFunctions;
	public List<PublicClass.ArmyCorpDuplicateData> GetArmyCorpDuplicateData()
	{
		
		return mArmyCorpDuplicateData;
	}
	public int GetArmyCorpDuplicateNum()
	{
		return mArmyCorpDuplicateNum;
	}
	public int GetHelpNum()
	{
		return mHelpNum;
	}
	/// <summary>
	/// Sends the copy id under key "a".
	/// </summary>
	public void SendInitArmyCorpDuplicate(string returnFunction,int Copyid)
	{
		mReturnInitArmyCorpDuplicateFunctions = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",Copyid.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_INIT,"ProcesInitArmyCorpDuplicate",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	}
	/// <summary>
	/// Decodes and clears the list before checking Result, so a failed reply leaves the duplicate
	/// list empty while the two counters keep their previous values.
	/// </summary>
	private void ProcesInitArmyCorpDuplicate (Notification ev)
	{   
		ResultData resultData = (ResultData)ev.data;
		Dictionary<string,Dictionary<string, Dictionary<string, string>>> temp=new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
		PublicFunction.DecodeJson(resultData.JsonData,out temp);
		mArmyCorpDuplicateData.Clear();   
		if (resultData.Result == 0)
		{ 
			mArmyCorpDuplicateNum =PublicFunction.GetIntFromDic(temp,"a");//扫荡结果
			mHelpNum =PublicFunction.GetIntFromDic(temp,"b");//帮助军团
			Dictionary<string,Dictionary<string,string>> tempdic=PublicFunction.GetDicFromDic(temp,"c");
			// Each entry under "c" becomes one item that carries only CopyID, State and TeamNum.
			foreach (Dictionary<string,string> subDic in tempdic.Values)
			
			{
				ArmyCorpDuplicateData armyCorpDuplicateData=new ArmyCorpDuplicateData();
				armyCorpDuplicateData.CopyId=PublicFunction.GetIntFromDic(subDic,"CopyID");
				armyCorpDuplicateData.State=PublicFunction.GetIntFromDic(subDic,"State");
				armyCorpDuplicateData.TeamNum=PublicFunction.GetIntFromDic(subDic,"TeamNum");
				mArmyCorpDuplicateData.Add(armyCorpDuplicateData);
				
			}
			
		}
		else
		{
			
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnInitArmyCorpDuplicateFunctions, resultData);
		
		
	}
	#endregion

	#region 邀请中心
	/// <summary>
	/// Candidates for an invitation, rebuilt on each reply; the getter hands out this live list.
	/// </summary>
	private List<PublicClass.ArmyCorpDuplicateData> mInvitedPlayersList = new List<PublicClass.ArmyCorpDuplicateData>();
	private string mReturnSendInvitedPlayersFunctions;
	private string mReturnSendInvitedPlayersIdFunctions;
	public List<PublicClass.ArmyCorpDuplicateData> GetInvitedPlayersList()
	{
		return mInvitedPlayersList;
	}
	
	/// <summary>
	/// Uses mCopyid (set by SetCopyID) and mRanksid (set only by a successful create-team reply)
	/// rather than parameters, so both must be set first or 0 is sent.
	/// </summary>
	public void SendInvitedPlayers (string returnFunction)
	{
		mReturnSendInvitedPlayersFunctions = returnFunction;	
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",mCopyid.ToString());
		dic.Add("b",mRanksid.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_INVITEINIT,"ProcesInvitedPlayers",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	}
	/// <summary>
	/// Builds one candidate per entry under key "a" and skips the main role. A failed reply empties
	/// the list, so callers never see stale candidates after an error.
	/// </summary>
	private void ProcesInvitedPlayers (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;

		if (resultData.Result == 0)
		{
			LogManager.Log(this, "ProcesInvitedPlayers");
			Dictionary<string,Dictionary<string, Dictionary<string, string>>> temp=new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			Dictionary<string,Dictionary<string,string>> tempdic=PublicFunction.GetDicFromDic(temp,"a");
			mInvitedPlayersList.Clear();
			foreach (Dictionary<string,string> subDic in tempdic.Values)
			{
			ArmyCorpDuplicateData	rankTemp = new ArmyCorpDuplicateData();
				rankTemp.RoleID=PublicFunction.GetLongFromDic(subDic,"RoleID");
                rankTemp.RankName = PublicFunction.GetStringFromDic(subDic, "RoleName");
                rankTemp.RoleLevel = PublicFunction.GetIntFromDic(subDic, "RoleLev");
                rankTemp.CombatNum = PublicFunction.GetIntFromDic(subDic, "Fight");
				rankTemp.ArmyId=PublicFunction.GetIntFromDic(subDic,"ArmyID");
                rankTemp.RankDuplicaName = PublicFunction.GetStringFromDic(subDic, "ArmyName");
				
				// Sex and Stars are not part of this reply, so every candidate gets Sex 0 and
				// Stars 4.
				rankTemp.Sex = 0;
				rankTemp.Stars = 4;
				if (rankTemp.RoleID!=HRLogicRole.GetInstance().GetMainRoleData().RoleId)//排除自己
				{
				mInvitedPlayersList.Add(rankTemp);
				}
			}
		}
		else
		{
			mInvitedPlayersList.Clear();
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnSendInvitedPlayersFunctions, resultData);
		
	}
	/// <summary>
	/// Sends the team id (mRanksid) as "a", the invitee as "b" and the copy id (mCopyid) as "c".
	/// </summary>
	public void SendInvitedPlayersId (string returnFunction,long roleid)
	{
		mReturnSendInvitedPlayersIdFunctions = returnFunction;	
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",mRanksid.ToString());
		dic.Add("b",roleid.ToString());
		dic.Add("c",mCopyid.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_INVITE,"ProcesInvitedPlayersId",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);	
	}
	/// <summary>
	/// Keeps no state for this reply; it only forwards the result to the stored return name.
	/// </summary>
	private void ProcesInvitedPlayersId (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
		}
		else
		{
			
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnSendInvitedPlayersIdFunctions, resultData);
		
	}
	#endregion

	#region 军团部队
	/// <summary>
	/// Team list for the current duplicate, keyed by team id (Rankid). It is filled by the
	/// enter-instance reply and patched by the create, join, disband and refresh replies and by the
	/// push handlers.
	/// </summary>
	protected Dictionary<int,PublicClass.ArmyCorpDuplicateData>	mDicArmyCorpDuplicateData= new Dictionary<int, PublicClass.ArmyCorpDuplicateData>();
	private List<PublicClass.ArmyCorpDuplicateData> mNewSequenceRankList = new List<PublicClass.ArmyCorpDuplicateData>();
	private string mReturnInitTroopsFunctions;
	private string mReturnChangePlayerSecquenceFunctions;
	private string mReturnCreatRankFunctions;
	private string mReturnAddRankFunctions;
	private string mReturnDissMissFunctions;
	private string mReturnRefashRankDataFunctions;
	private string mReturnKickedouFunctions;
	/// <summary>
	/// Copies the team values into a new list, so the caller can reorder or trim it without
	/// touching the dictionary.
	/// </summary>
	public List<PublicClass.ArmyCorpDuplicateData> GetTroopList()
	{
		
		List<PublicClass.ArmyCorpDuplicateData> tempList = new List<PublicClass.ArmyCorpDuplicateData>();
		foreach (PublicClass.ArmyCorpDuplicateData Rank in mDicArmyCorpDuplicateData.Values)
		{
			tempList.Add(Rank);
		}
		
		return new List<PublicClass.ArmyCorpDuplicateData>(tempList);
	}
	
	/// <summary>
	/// Requests the team list of one duplicate, with its id sent under "a".
	/// </summary>
	public void SendInitTroops(string returnFunction,int dupliid)            //返回军团列表界面
	{
		mReturnInitTroopsFunctions = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",dupliid.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_ENTERINSTANCE,"ProcesInitTroops",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	}
	

	/// <summary>
	/// Clears the team dictionary before checking Result, so a failed reply empties the list. When
	/// two rows share a TeamID, the first one is kept.
	/// </summary>
	private void ProcesInitTroops (Notification ev)                  //返回军团列表界面
	{
		ResultData resultData = (ResultData)ev.data;
		Dictionary<string,Dictionary<string, Dictionary<string, string>>> temp=new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
		PublicFunction.DecodeJson(resultData.JsonData,out temp);
		mDicArmyCorpDuplicateData.Clear();
		if (resultData.Result == 0)
		{
			Dictionary<string,Dictionary<string,string>> tempdic=PublicFunction.GetDicFromDic(temp,"a");
			foreach (Dictionary<string,string> subDic in tempdic.Values)
			{
				ArmyCorpDuplicateData rankTemp = new ArmyCorpDuplicateData();
				rankTemp.Rankid=PublicFunction.GetIntFromDic(subDic,"TeamID");
                rankTemp.RankName = PublicFunction.GetStringFromDic(subDic, "CreaterName");
				rankTemp.RankTime=PublicFunction.GetStringFromDic(subDic,"CreateTime");
				rankTemp.RankNum=PublicFunction.GetIntFromDic(subDic,"TeamerNum");
				rankTemp.Sex=PublicFunction.GetIntFromDic(subDic,"Sex");
                rankTemp.RankDuplicaName = PublicFunction.GetStringFromDic(subDic, "ArmyName");
				if (!mDicArmyCorpDuplicateData.ContainsKey(rankTemp.Rankid))
				{
					mDicArmyCorpDuplicateData.Add(rankTemp.Rankid, rankTemp);
				}
			}
		}
		else
		{
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnInitTroopsFunctions, resultData);
	}
	/// <summary>
	/// str is passed unchanged under key "b", and the team is taken from mRanksid.
	/// </summary>
	public void SendChangePlayerSecquence(string returnFunction,string str)
	{
	mReturnChangePlayerSecquenceFunctions = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
	dic.Add("a",mRanksid.ToString());
	dic.Add("b",str);
	string  sendJsonData=PublicFunction.TransToJson(dic);
	MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_CHANGEPOSITION,"ProcesChangePlayerSecquence",sendJsonData);
	NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
	
	}
	/// <summary>
	/// On success no state changes here; mNewSequenceRankList is replaced only by the
	/// change-position push handler. On failure the waiting scene is hidden before the result is
	/// forwarded.
	/// </summary>
	private void ProcesChangePlayerSecquence (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;

		if (resultData.Result == 0)
		{

		}
		else
		{
			HRSceneManager.GetInstance().ShowWaitingScene(false);
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnChangePlayerSecquenceFunctions, resultData);
		
	}
	public List<ArmyCorpDuplicateData> GetNewSequenceRankList()
	{
		return mNewSequenceRankList;
	}
	/// <summary>
	/// Members of the team the player created or joined, keyed by RoleID; GetRankList returns a
	/// copy of its values.
	/// </summary>
	protected Dictionary<long,PublicClass.ArmyCorpDuplicateData>	mDicArmyRankDat= new Dictionary<long, PublicClass.ArmyCorpDuplicateData>();
	public List<PublicClass.ArmyCorpDuplicateData> GetRankList()
	{
		
		List<PublicClass.ArmyCorpDuplicateData> tempList = new List<PublicClass.ArmyCorpDuplicateData>();
		foreach (PublicClass.ArmyCorpDuplicateData rank in mDicArmyRankDat.Values)
		{
			tempList.Add(rank);
		}
		
		return new List<PublicClass.ArmyCorpDuplicateData>(tempList);
	}
	/// <summary>
	/// Sends the copy under "a" and the duplicate id under "b".
	/// </summary>
	public void SendCreatRank(string returnFunction,int copy ,int dupliid)  //创建军团
	{
		mReturnCreatRankFunctions = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",copy.ToString());
		dic.Add("b",dupliid.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_CREATETEAM,"ProcesCreatRank",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
		
		
	}
	
	/// <summary>
	/// Empties the member dictionary before checking Result, so even a failed create leaves no
	/// members listed. On success, the new team id from "e" becomes both mRanksid, used by invite
	/// and reorder requests, and mAddUpdataRankid, which the push handlers compare against.
	/// </summary>
	private void ProcesCreatRank (Notification ev)          //创建军团
	{
		ResultData resultData = (ResultData)ev.data;
		mDicArmyRankDat.Clear();       
		if (resultData.Result == 0)
		{
			Dictionary<string, string> temp = new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData, out temp);
			ArmyCorpDuplicateData rankTemp = new ArmyCorpDuplicateData();
			rankTemp.Rankid=PublicFunction.GetIntFromDic(temp,"e");
			mRanksid =  rankTemp.Rankid;
			mAddUpdataRankid = rankTemp.Rankid;
            rankTemp.RankNum = PublicFunction.GetIntFromDic(temp, "f");
            rankTemp.RankDuplicaName = PublicFunction.GetStringFromDic(temp, "g");//军团地点
            rankTemp.RankName = rankTemp.RankCreatName = PublicFunction.GetStringFromDic(temp, "d");
			rankTemp.RoleCreatID=PublicFunction.GetLongFromDic(temp,"c");
			// Fight and level are filled from the local main role data, not from the reply.
			rankTemp.CombatNum = HRLogicRole.GetInstance().GetMainRoleData().Fight;
			rankTemp.RoleLevel = HRLogicRole.GetInstance().GetMainRoleData().Level;
			rankTemp.CopyId=PublicFunction.GetIntFromDic(temp,"b");
			rankTemp.Isleader=PublicFunction.GetIntFromDic(temp,"i");
			rankTemp.Sex=PublicFunction.GetIntFromDic(temp,"j");
			rankTemp.Stars=PublicFunction.GetIntFromDic(temp,"k");
			// The same object goes into the team dictionary under its team id and into the member
			// dictionary under the creator id; an existing entry under either key is replaced.
			if (!mDicArmyCorpDuplicateData.ContainsKey(rankTemp.Rankid))
			{
				mDicArmyCorpDuplicateData.Add(rankTemp.Rankid, rankTemp);
			}
			else
			{
				mDicArmyCorpDuplicateData[rankTemp.Rankid]=rankTemp;
			}
			if (!mDicArmyRankDat.ContainsKey(rankTemp.RoleCreatID))
			{
				mDicArmyRankDat.Add(rankTemp.RoleCreatID, rankTemp);
			}
			else
			{
				mDicArmyRankDat[rankTemp.RoleCreatID]=rankTemp;
			}
			mTrooRank = 1;
		}
		else
		{
		}
		NotificationCenter.DefaultCenter().PostNotification(this,  mReturnCreatRankFunctions, resultData );

	}
	/// <summary>
	/// Team the player last asked to join, or created. Push handlers add members only when the
	/// pushed team id equals it, and ProcesskiceOutData uses it to tell whether the disbanded team
	/// was the player's own.
	/// </summary>
	private int mAddUpdataRankid = 0;
	/// <summary>
	/// Records rankid before the reply arrives, so pushes for that team are already accepted while
	/// the join is pending.
	/// </summary>
	public void SendAddRank(string returnFunction,int dupliid ,int rankid,int num  )      //加入军团
	{
		mReturnAddRankFunctions = returnFunction;
		mAddUpdataRankid  = rankid;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",dupliid.ToString());
		dic.Add("b",rankid.ToString());
		dic.Add("c",num.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_JOINTEAM,"ProcesAddRank",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
		
		
	}
	public int GetAddUpdataRankid()
	{
		return mAddUpdataRankid;
	}
	/// <summary>
	/// Rebuilds the member dictionary from key "a", one row per RoleID, with later duplicates
	/// replacing earlier ones. It then adds the team-list entry for mAddUpdataRankid under that
	/// entry's RoleID, if the RoleID is nonzero and not already present.
	/// </summary>
	private void ProcesAddRank (Notification ev)     //加入军团
	{
		ResultData resultData = (ResultData)ev.data;
		Dictionary<string,Dictionary<string, Dictionary<string, string>>> temp=new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
		PublicFunction.DecodeJson(resultData.JsonData,out temp);
		mDicArmyRankDat.Clear();
		if (resultData.Result == 0)
		{
			Dictionary<string,Dictionary<string,string>> tempdic=PublicFunction.GetDicFromDic(temp,"a");
			foreach (Dictionary<string,string> subDic in tempdic.Values)
		{
			ArmyCorpDuplicateData rankTemp = new ArmyCorpDuplicateData();
			rankTemp.Rankid=PublicFunction.GetIntFromDic(subDic,"TeamID");
			rankTemp.RankName=PublicFunction.GetStringFromDic(subDic,"RoleName");
			rankTemp.RoleID=PublicFunction.GetLongFromDic(subDic,"RoleID");
            rankTemp.RankDuplicaName = PublicFunction.GetStringFromDic(subDic, "ArmyName");
			rankTemp.Isleader=PublicFunction.GetIntFromDic(subDic,"IsLeader");
			rankTemp.RoleLevel=PublicFunction.GetIntFromDic(subDic,"RoleLev");
            rankTemp.CombatNum = PublicFunction.GetIntFromDic(subDic, "Fight");
			rankTemp.Sex=PublicFunction.GetIntFromDic(subDic,"Sex");
				if (!mDicArmyRankDat.ContainsKey(rankTemp.RoleID))
				{
					mDicArmyRankDat.Add(rankTemp.RoleID, rankTemp);
				}
			    else
				{
					mDicArmyRankDat[rankTemp.RoleID]=rankTemp;
				}
			}
			foreach (PublicClass.ArmyCorpDuplicateData Rank in mDicArmyCorpDuplicateData.Values)
			{
				if (mAddUpdataRankid==Rank.Rankid)
				{
					if (Rank.RoleID!=0&&!mDicArmyRankDat.ContainsKey(Rank.RoleID))
					{
						UnityEngine.Debug.LogError("role"+Rank.RoleID);
						mDicArmyRankDat.Add(Rank.RoleID, Rank);
					}

				}
			}
			// Every member then gets RankNum equal to the member count; for example, three roles
			// in the reply and none added gives RankNum 3 on each.
			foreach (PublicClass.ArmyCorpDuplicateData rank in mDicArmyRankDat.Values)
			{
				rank.RankNum = mDicArmyRankDat.Count;
			}
			
			mTrooRank = 2;
		}
		else
		{
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnAddRankFunctions, resultData);
		
	}
	/// <summary>
	/// Team id from the last disband request, used by ProcesDismiss to drop the team locally.
	/// </summary>
	private int mRankid = 0;
	public  void  SendDissMiss(string returnFunction,int rankid, int duplild)//解散
	{	
		mReturnDissMissFunctions = returnFunction;
		mRankid = rankid;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",rankid.ToString());
		dic.Add("b",duplild.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_DISBANDTEAM,"ProcesDismiss",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);

		
	}
	
	/// <summary>
	/// Result 0 and Result 1 both end the team locally: mTrooRank returns to 0 and the requested
	/// team id is removed from the team list. Other codes change nothing, and the member dictionary
	/// is not cleared here.
	/// </summary>
	private void ProcesDismiss (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			mTrooRank = 0;
			if (mDicArmyCorpDuplicateData.ContainsKey(mRankid))
			{
				mDicArmyCorpDuplicateData.Remove(mRankid);
			}
		}
		else if (resultData.Result == 1)
		{
            mTrooRank = 0;
            if (mDicArmyCorpDuplicateData.ContainsKey(mRankid))
            {
                mDicArmyCorpDuplicateData.Remove(mRankid);
            }
		}
		else
		{
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnDissMissFunctions, resultData);
	}
	/// <summary>
	/// Team id of the last refresh request; ProcesRefashRankData drops it from the team list when
	/// the team comes back empty or the request fails.
	/// </summary>
	private int mUpdataid = 0;
	public void SendRefashRankData(string returnFunction,int rankid)                                     //刷新列表
	{
		mReturnRefashRankDataFunctions = returnFunction;
		mUpdataid = rankid;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",rankid.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_TEAMEREFRESH,"ProcesRefashRankData",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
		
		
	}
	
	/// <summary>
	/// Decodes the reply into an int-keyed dictionary of member rows and rebuilds mDicArmyRankDat
	/// from it, giving leaders RoleCreatID equal to their own RoleID.
	/// </summary>
	private void ProcesRefashRankData (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
			
		{
			Dictionary<int,Dictionary<string, string>> temp=new Dictionary<int, Dictionary<string, string>>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			mDicArmyRankDat.Clear();
			foreach (Dictionary<string,string> subDic in temp.Values)
		{

			ArmyCorpDuplicateData rankTemp = new ArmyCorpDuplicateData();
			rankTemp.Rankid=PublicFunction.GetIntFromDic(subDic,"TeamID");
			rankTemp.RankName=PublicFunction.GetStringFromDic(subDic,"RoleName");
			rankTemp.RoleID=PublicFunction.GetLongFromDic(subDic,"RoleID");
			rankTemp.RankDuplicaName = PublicFunction.GetStringFromDic(subDic, "ArmyName");
			rankTemp.Isleader=PublicFunction.GetIntFromDic(subDic,"IsLeader");
			rankTemp.RoleLevel=PublicFunction.GetIntFromDic(subDic,"RoleLev");
            rankTemp.CombatNum = PublicFunction.GetIntFromDic(subDic, "Fight");
			rankTemp.Sex=PublicFunction.GetIntFromDic(subDic,"Sex");
			if (rankTemp.Isleader==1)
			{
                rankTemp.RoleCreatID = rankTemp.RoleID;
			}
			if (!mDicArmyRankDat.ContainsKey(rankTemp.RoleID))
			{
				mDicArmyRankDat.Add(rankTemp.RoleID, rankTemp);
			}
			else
			{
				mDicArmyRankDat[rankTemp.RoleID]=rankTemp;
			}
			}
			foreach (PublicClass.ArmyCorpDuplicateData rank in mDicArmyRankDat.Values)
			{
				rank.RankNum = mDicArmyRankDat.Count;
			}
			// An empty member list drops the requested team id from the team list. A failed reply
			// drops it too, while leaving the members as they were.
			if (mDicArmyRankDat.Count==0)
			{
				if (mDicArmyCorpDuplicateData.ContainsKey(mUpdataid))
				{
					mDicArmyCorpDuplicateData.Remove(mUpdataid);
				}
			}
			
		}
		else if(resultData.Result != 0)
		{
			if (mDicArmyCorpDuplicateData.ContainsKey(mUpdataid))
			{
				mDicArmyCorpDuplicateData.Remove(mUpdataid);
			}
		}
		
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnRefashRankDataFunctions, resultData);
		
	}
	
	/// <summary>
	/// Role recorded by SendKickedout and removed from the members when the kick reply succeeds.
	/// </summary>
	private long mOtherid =0;
	public void SendKickedout(string returnFunction,int rankid, long roleid,int num)      //提出军团
	{
		mReturnKickedouFunctions = returnFunction;
		mOtherid = roleid;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",rankid.ToString());
		dic.Add("b",roleid.ToString());
		dic.Add("c",num.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_KICK,"ProcesKickedou",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
		
	}
	/// <summary>
	/// Dictionary.Remove returns false without throwing when the role is already gone, for example
	/// after a kick push removed it first.
	/// </summary>
	private void ProcesKickedou (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
			
		{
            mDicArmyRankDat.Remove(mOtherid);
		}
		else 
		{
			
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnKickedouFunctions, resultData);
		
	}
	/// <summary>
	/// Invitation context written only by OpenRankScene and read back by the troop scene's callers
	/// through the getters below.
	/// </summary>
	private int mInviteRankid = 0;//邀请军团编号
	private int mInvitecopyID = 0;//邀请副本id
	private bool mInviteBol =false;
	public int GetInviteRankid()
	{
		return mInviteRankid;
	}
	public bool GetInviteBol()
	{
		return mInviteBol;
	}
	public void SetInviteBol(bool bol)
	{
		mInviteBol = bol;
	}
	public int GetInvitecopyID()
	{
		return mInvitecopyID;
	}
	/// <summary>
	/// 跳转注册界面
	/// </summary>
	public void OpenRankScene(int Rankid,GameObject obj,int copyid)
	{
		if (obj!=null)
		{
			Destroy(obj);
		}
		
	mInvitecopyID = copyid;
	mInviteRankid = Rankid;
		SetCopyID(copyid);
		SetArmyDupli(1);
	ArmyCorpDuplicateData temp = HRXmlVip.GetInstance().GetArmyCorpDuplicatedataForid(copyid);
	GTScene tempInstance = HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneTroops), ZalveFen.PANELTYPE.PanelBoxNoEffect, true);
	HRSceneTroops tempScene = tempInstance.GetComponent<HRSceneTroops>();
		// mArmyNum was set to 1 by SetArmyDupli just above, so the scene always receives 1 here.
		tempScene.mDulipID = mArmyNum;
	tempScene.mIconID = temp.Iconid;//军团图片
		tempScene.mIconName = temp.IconName;
		tempScene.mSiverNum = temp.Siver;//邀请银币数量
	// SetInviteBol is the only other writer of this flag.
	mInviteBol = true;
	}
	#region 战队标记数
	
	/// <summary>
	/// 获取首页军团是否有邀请标记数
	/// </summary>
	/// <returns>The rank gift prompt number.</returns>
	public int GetRankGiftPromptNum()
	{
		if (mDicRankGift != null && mDicRankGift.Count > 0)
		{
			foreach (GiftRankData rank in mDicRankGift.Values)
			{
				if (rank.GetGift == 2)
				{
					
					return 0;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// 获取第五等级判断是否有加入军团
	/// </summary>
	/// <returns></returns>
	public bool GetRankGiftBol()
	{
		if (mDicRankGift[5].GetGift == 1)
		{
			return false;
		}
		else if (mDicRankGift[5].GetGift == 2)
		{
			return true;
		}
	
		return true;
	}

	#endregion
	#region 各军团情况
	
	/// <summary>
	/// Set by SetArmyDupli and read by OpenRankScene and GetArmyNum.
	/// </summary>
	private int mArmyNum = 1;
	public void  SetRewardNum(int num)
	{
		mSetRewardNum = num;
	}
	
	public int GetReward(  )
	{
		return mSetRewardNum;
	}
	public void SetArmyDupli(int num)
	{
		mArmyNum = num;
	}
	public int GetArmyNum()
	{
		return mArmyNum;
	}
	/// <summary>
	/// mCopyid is set from outside through SetCopyID; mRanksid is set only by a successful
	/// create-team reply and is sent by the invite and reorder requests.
	/// </summary>
	private int mCopyid = 0;
	private int mRanksid = 0;
	public void SetCopyID(int num)
	{
		mCopyid = num;
	}
         public int GetCopyID()
	{
		return mCopyid;
	}
		public int GetRankID()
		{
			return mRanksid;
		}
	
	
	
	#endregion

	#region 退出军团
	
	private string mReturnGoawayFunctions;
	/// <summary>
	/// Sends the team under "a" and the duplicate under "b".
	/// </summary>
	public void SendGoaway(string returnFunction,int rankid,int dupliid)     
	{
		mReturnGoawayFunctions = returnFunction;
		Dictionary<string,string> dic=new Dictionary<string, string>();
		dic.Add("a",rankid.ToString());
		dic.Add("b",dupliid.ToString());
		string  sendJsonData=PublicFunction.TransToJson(dic);
		MessageData msgData=new MessageData(SERVERMESSAGE.G_ARMYCORPDUPLICATE_LEAVETEAM,"ProcesGoaway",sendJsonData);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", msgData);
		
	}
	/// <summary>
	/// On success, the main role leaves the member dictionary and mTrooRank returns to 0; the team
	/// list is left as it is.
	/// </summary>
	private void ProcesGoaway (Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			mTrooRank = 0;
			mDicArmyRankDat.Remove(HRLogicRole.GetInstance().GetMainRoleData().RoleId);
		}
		else 
		{
			
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnGoawayFunctions, resultData);
		
	}

	/// <summary>
	/// Clears only the member dictionary; the team list and mTrooRank keep their values.
	/// </summary>
	public void Clean()
	{
		mDicArmyRankDat.Clear();
	}
	
	#endregion

	#endregion
	
	#region 军团认证
	/// <summary>
	/// Handles a push carrying a pack type in "a" and a pending count in "b". Type 1 sets the
	/// level-pack count and type 2 the server-opening count, and each recomputes its red-dot flag
	/// and posts the matching superscript. Nothing is posted when Result is nonzero or the type is
	/// another value.
	/// </summary>
	private void ProcessGiftPackUpData(Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string,string> temp=new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			mGiftPackType=PublicFunction.GetIntFromDic(temp,"a");
			if (mGiftPackType==1)//升级
			{
				
				mLevelGiftNum = PublicFunction.GetIntFromDic(temp,"b");
				if (mLevelGiftNum > 0)
				{
					mLevelGiftBol = 0;
					
				}
				else
				{
					mLevelGiftBol = -1;
				}
					MAINUISUPERSCRIPT mainuisuperscriptType = MAINUISUPERSCRIPT.LEVELREWARD;
					NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript",mainuisuperscriptType );
			}
			if (mGiftPackType==2)//开服
			{
				mOpenGiftNum =PublicFunction.GetIntFromDic(temp,"b");
				if (mOpenGiftNum==0)
				{
					mOpenGiftBol = -1;
				}
				else
				{
					mOpenGiftBol = 0;
				}
					MAINUISUPERSCRIPT mainuisuperscriptType = MAINUISUPERSCRIPT.SERVERREWARD;
					NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript",mainuisuperscriptType );
			}
		
		}
	}
	//创建军团
	private void ProcessCreatRankData(Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string,string> temp=new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			ArmyCorpDuplicateData rankTemp = new ArmyCorpDuplicateData();
			rankTemp.ArmyId=PublicFunction.GetIntFromDic(temp,"a");
			rankTemp.CopyId=PublicFunction.GetIntFromDic(temp,"b");
			rankTemp.RoleCreatID=PublicFunction.GetLongFromDic(temp,"c");
			rankTemp.RankName=rankTemp.RankCreatName=PublicFunction.GetStringFromDic(temp,"d");
			rankTemp.Rankid=PublicFunction.GetIntFromDic(temp,"e");
			rankTemp.RankNum=PublicFunction.GetIntFromDic(temp,"f");
			rankTemp.RankDuplicaName=PublicFunction.GetStringFromDic(temp,"g");
			rankTemp.CombatNum=PublicFunction.GetIntFromDic(temp,"h");
			rankTemp.Isleader=PublicFunction.GetIntFromDic(temp,"i");
			rankTemp.Sex=PublicFunction.GetIntFromDic(temp,"j");
			if (!mDicArmyCorpDuplicateData.ContainsKey(rankTemp.Rankid))
			{
				mDicArmyCorpDuplicateData.Add(rankTemp.Rankid,rankTemp);
			}
		}
	NotificationCenter.DefaultCenter().PostNotification(this, "ReturnGreatRankUpadata", resultData);
	}

	//加入军团
	private void ProcessAddRankData(Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string,string> temp=new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			ArmyCorpDuplicateData addrank = new ArmyCorpDuplicateData();
			addrank.Rankid=PublicFunction.GetIntFromDic(temp,"b");
			addrank.RankName=PublicFunction.GetStringFromDic(temp,"i");
			addrank.RoleID=PublicFunction.GetLongFromDic(temp,"c");
			addrank.RankDuplicaName=PublicFunction.GetStringFromDic(temp,"h");
			addrank.Isleader=PublicFunction.GetIntFromDic(temp,"d");
			addrank.RoleLevel=PublicFunction.GetIntFromDic(temp,"f");
			addrank.CombatNum=PublicFunction.GetIntFromDic(temp,"g");
			addrank.RankNum=PublicFunction.GetIntFromDic(temp,"j");
			addrank.Sex=PublicFunction.GetIntFromDic(temp,"k");
			addrank.RoleCreatID=PublicFunction.GetLongFromDic(temp,"m");
            UnityEngine.Debug.LogError("bbbbbb" + addrank.Rankid);
            UnityEngine.Debug.LogError("cccccccc" + addrank.RoleID);
			if (!mDicArmyCorpDuplicateData.ContainsKey(addrank.Rankid))
			{
				mDicArmyCorpDuplicateData.Add(addrank.Rankid,addrank);
			}
			else
			{
				mDicArmyCorpDuplicateData[addrank.Rankid].RankNum=addrank.RankNum;
			}
           
			if (mAddUpdataRankid ==addrank.Rankid)
			{
					if (!mDicArmyRankDat.ContainsKey(addrank.RoleID))
				{
					mDicArmyRankDat.Add(addrank.RoleID, addrank);
				}
					else
				{
					mDicArmyRankDat[addrank.RoleID]=addrank;
				}
			}
		}
		
		NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAddRankUpadata", resultData);
		NotificationCenter.DefaultCenter().PostNotification(this, "ReturnSequencePlayerListChange", resultData);
	}
	//提出军团
	private void ProcessOutRankData(Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string,string> temp=new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			long roleid=PublicFunction.GetLongFromDic(temp,"a");
			int teamid=PublicFunction.GetIntFromDic(temp,"b");
			int  num=PublicFunction.GetIntFromDic(temp,"c");
			if (mDicArmyRankDat.ContainsKey(roleid))
			{
				mDicArmyRankDat[roleid].RankNum=num;
				mDicArmyRankDat.Remove(roleid);
			}
			if (mDicArmyCorpDuplicateData.ContainsKey(teamid))
			{
				mDicArmyCorpDuplicateData[teamid].RankNum=num;
			}
			if (roleid==HRLogicRole.GetInstance().GetMainRoleData().RoleId)
			{
				mTrooRank = 0;
			}
		}
		
		NotificationCenter.DefaultCenter().PostNotification(this, "ReturnOutRankdata", resultData);
		NotificationCenter.DefaultCenter().PostNotification(this, "ReturnSequencePlayerListChange", resultData);
	}
	
	//解散军团
	private void ProcessDISRankData(Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string,string> temp=new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			mDisid = PublicFunction.GetLongFromDic(temp,"a");
			RankID = PublicFunction.GetIntFromDic(temp,"b");
			int num=PublicFunction.GetIntFromDic(temp,"c");
			mDicArmyRankDat.Remove(mDisid);
			if (mDicArmyCorpDuplicateData.ContainsKey(RankID))
			{
				mDicArmyCorpDuplicateData[RankID].RankNum=num;
			}
		}
		
		NotificationCenter.DefaultCenter().PostNotification(this, "ReturnDisRank", resultData);
	}
	//邀请军团
	private List<PublicClass.ArmyCorpDuplicateData> mInvitedDataList = new List<PublicClass.ArmyCorpDuplicateData>();
	/// <summary>
	/// Invite push. It builds one invitation from keys "a" to "i" and, unless the main role sent
	/// it, replaces any earlier invitation for the same TeamId, so the list holds at most one
	/// invitation per team. It then posts ReturnInvitedData, which this class observes to show the
	/// invitation button.
	/// </summary>
	private void ProcessInvitedData(Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			Dictionary<string,string> temp=new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			ArmyCorpDuplicateData addrank = new ArmyCorpDuplicateData();
			addrank.RoleCreatID=PublicFunction.GetLongFromDic(temp,"a");
			addrank.RankCreatName=PublicFunction.GetStringFromDic(temp,"b");
			addrank.RoleLevel=PublicFunction.GetIntFromDic(temp,"c");
			addrank.CombatNum=PublicFunction.GetIntFromDic(temp,"d");
			addrank.ArmyId=PublicFunction.GetIntFromDic(temp,"e");
			addrank.RankDuplicaName=PublicFunction.GetStringFromDic(temp,"f");
			addrank.CopyId=PublicFunction.GetIntFromDic(temp,"g");
			addrank.TeamId=PublicFunction.GetIntFromDic(temp,"h");
			addrank.RankNum=PublicFunction.GetIntFromDic(temp,"i");
			if (addrank.RoleCreatID != HRLogicRole.GetInstance().GetMainRoleData().RoleId)
			{
				LogManager.Log(this, "mInvitedDataList 增加 ----");
				mInvitedDataList.RemoveAll(invited => invited.TeamId == addrank.TeamId);
				mInvitedDataList.Add(addrank);
			}
		}
		
		NotificationCenter.DefaultCenter().PostNotification(this, "ReturnInvitedData", resultData);
	}
	/// <summary>
	/// Shows the button on every successful push, including one that was skipped because the main
	/// role sent it.
	/// </summary>
	private void ReturnInvitedData(Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		if (resultData.Result == 0)
		{
			HRLogicMainUI.GetInstance().SetBtnInvitation(true, ClickInvited);
		}
		
	}
	/// <summary>
	/// Opens the invitation scene; the scene reads the pending invitations through
	/// GetInvitedDataList.
	/// </summary>
	private void ClickInvited (GameObject click)
	{
		HRLogicMainUI.GetInstance().MainShowScene(typeof (HRSceneAcceptInvitation), ZalveFen.PANELTYPE.PanelBox, false);
	}
	public List<ArmyCorpDuplicateData> GetInvitedDataList()
	{
		return mInvitedDataList;
	}
	/// <summary>
	/// Clears all invitations and hides the main-UI button by passing a null callback.
	/// </summary>
	public void ClearInvitedDataList()
	{
		mInvitedDataList.Clear();
		HRLogicMainUI.GetInstance().SetBtnInvitation(false, null);
	}
	//解散军团
	private void ProcesskiceOutData(Notification ev)
	{
		ResultData resultData = (ResultData)ev.data;
		bool isMyRank = false;
		if (resultData.Result == 0)
		{
			Dictionary<string,string> temp=new Dictionary<string, string>();
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			mKiceout=PublicFunction.GetIntFromDic(temp,"a");
			if (mAddUpdataRankid==mKiceout)
			{
				isMyRank= true;
			}
			mDicArmyCorpDuplicateData.Remove(mKiceout);
		}
		if (mTrooRank!=0&&!isMyRank)
		{
			
		}
		else
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "ReturnKiceRankdata", resultData);
		}
		NotificationCenter.DefaultCenter().PostNotification(this, "ReturnSequencePlayerListChange", resultData);
	}
	#endregion
	#region 公告礼包显示时间

	/// <summary>
	/// Seconds left before the next online reward. The init and draw replies set it, OnClearData
	/// zeroes it, and OnSecondFunction counts it down.
	/// </summary>
	private int mLessTime = 0;

	/// <summary>
	/// 获取公告礼包时间
	/// </summary>
	/// <returns></returns>
	public int GetLessTime()
	{
		return mLessTime;
	}

	/// <summary>
	/// Unity calls Start once on the component; the repeat fires OnSecondFunction with no initial
	/// delay and then once per second.
	/// </summary>
	void Start()
	{
		InvokeRepeating("OnSecondFunction", 0, 1);
	}

	/// <summary>
	/// Counts down only from positive values. On the tick that reaches 0, the online flag becomes 0
	/// and the REWARD superscript refresh is posted once; for example, a value of 2 reaches 0 on
	/// the second tick after it is set.
	/// </summary>
	private void OnSecondFunction()
	{
		if (mLessTime > 0)
		{
			mLessTime--;
			if (mLessTime == 0)
			{
				mRewardGiftBol = 0;
				MAINUISUPERSCRIPT mainuisuperscriptType = MAINUISUPERSCRIPT.REWARD;
				NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript", mainuisuperscriptType);
			}
		}
	}

	#endregion
}

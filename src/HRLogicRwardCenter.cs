/*
 * Keeps client-side state for a daily sign-in calendar and a reward-center list, and exchanges
 * requests and replies for both with the server through the notification center. Each Send method
 * stores the caller's callback notification name and posts "SendPhpMessage" with a MessageData
 * that names a server message and a handler. RegisterMessage subscribes this object under those
 * handler names. Each handler parses the ResultData, updates the dictionaries, then reposts the
 * ResultData to the stored callback name. mDay and mRwardid carry a request's day or id over to
 * its reply, and the per-second update counts down each reward entry's LastTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class HRLogicRwardCenter : GTLogic
{
    /// <summary>
    /// Singleton cache, filled lazily by GetInstance through GTLogic.InstanceLogic.
    /// </summary>
    protected static HRLogicRwardCenter mInstance = null;
    /// <summary>
    /// Sign-in entries keyed by day number and rebuilt by each successful init reply; a GetGift
    /// value of 1 marks a claimed day.
    /// </summary>
    protected Dictionary<int, PublicClass.GiftRankData> mDicRegistration = new Dictionary<int, PublicClass.GiftRankData>();
    protected List<PublicClass.GiftRankData> mListRegistration = new List<PublicClass.GiftRankData>();
    /// <summary>
    /// Reward-center entries keyed by RwardId. Claim-all and OnClearData empty the whole
    /// dictionary, a single claim removes one entry, and each tick decrements LastTime.
    /// </summary>
    protected Dictionary<int, PublicClass.RwardCeter> mDicRward = new Dictionary<int, PublicClass.RwardCeter>();
    protected List<PublicClass.RwardCeter> mListRward = new List<PublicClass.RwardCeter>();
    /// <summary>
    /// Callback names like this one are stored when a request is sent and used when its reply is
    /// handled, so a second send before the reply overwrites the first caller's callback.
    /// </summary>
    private string mReturnInitRegistrationFunctions = "";
    private string mReturnRegistrationDrawFunctions = "";
    /// <summary>
    /// Holds the last day whose GetGift is 1 in the init reply (a later entry wins), or the day
    /// passed to SendRegistrationDraw; ProcesRegistrationDraw marks this day as claimed.
    /// </summary>
    private int mDay = 0;
    /// <summary>
    /// Set to 0 after a successful G_REGISTRATION_CAN reply, and to -1 after a failed one or after
    /// a successful sign-in.
    /// </summary>
    public int mRegistrationTypeBol = 0;
    private string mReturnRegistrationTypeFunctions = "";
    public static HRLogicRwardCenter GetInstance()
    {
        // Created on first use with no locking, so the first call is expected on one thread.
        if (null == mInstance)
        {
            mInstance = GTLogic.InstanceLogic<HRLogicRwardCenter>();
        }
        return mInstance;
    }

    protected override void OnClearData()
    {
        base.OnClearData();
        // Only reward-center entries are cleared here; sign-in entries stay until the next init
        // reply replaces them.
        mDicRward.Clear();
        if (DebugLogSwitch)
        {

        }
    }

    protected override void OnRegesterNotification()
    {
        base.OnRegesterNotification();
        // The names subscribed here must match the handler names passed in each MessageData, or
        // replies never reach their Process method.
        RegisterMessage();
    }
    protected override void OnDeltaUpdate(int sec)
    {
        base.OnDeltaUpdate(sec);
        // Each call decrements LastTime by exactly one, whatever the value of sec.
        OnSecondFunction();
    }
    private void RegisterMessage()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcesInitRegistration");
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcessInitRwardCenter");
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcessRwardCenterGet");
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcesRegistrationDraw");
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcessRwardCenterGetAll");
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcesRegistrationTypeFunctions");
    }

    //奖励表
    public List<PublicClass.GiftPackData> GetListRegistration(int day)
    {
        // Throws KeyNotFoundException when the day has no entry, so init must have delivered that
        // day first.
        return mDicRegistration[day].GiftList;
    }

    public List<PublicClass.GiftRankData> GetGiftRegistrationDataList()
    {
        List<PublicClass.GiftRankData> listData = new List<PublicClass.GiftRankData>();
        foreach (var data in mDicRegistration.Values)
        {
            listData.Add(data);
        }
        // Returns a new list, so callers can reorder or trim it without touching the dictionary,
        // though the entry objects are shared.
        return new List<PublicClass.GiftRankData>(listData);
    }

    public Dictionary<int, PublicClass.GiftRankData> GetListRegistration()
    {
        // Returns the live dictionary, so changes made by callers alter this object's state.
        return mDicRegistration;
    }

  //初始化登记式
    private int mRwardid = 0;
    public void RegisterSendInitRegistrationMessage()
    {
        mReturnInitRegistrationFunctions = string.Empty;
        HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_REGISTRATION_INIT.ToString(), "ProcesInitRegistration", true);
    }

    public void SendInitRegistration(string returnFunction)
    {
        mReturnInitRegistrationFunctions = returnFunction;
        Dictionary<string, string> dicJson = new Dictionary<string, string>();
        string roleid = HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString();
        // Key "a" carries the main role's id.
        dicJson.Add("a", roleid);
        string jsonData = PublicFunction.TransToJson(dicJson);
        MessageData messageData = new MessageData(SERVERMESSAGE.G_REGISTRATION_INIT, "ProcesInitRegistration", jsonData, false);
        NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", messageData);

    }
    private void ProcesInitRegistration(Notification ev)
    {
        ResultData retData = (ResultData)ev.data;
        if (retData.Result == 0)
        {
            // Field "a" holds entries separated by '_', each "day-flag"; for example "1-1_2-0"
            // yields day 1 claimed, day 2 unclaimed, and mDay 1.
            Dictionary<string, string> dictRegistration = PublicFunction.DecodeJson(retData.JsonData);
            string listReward = PublicFunction.GetStringFromDic(dictRegistration, "a");
            // Index 1 after Split('-') is read without a length check, so every entry must contain
            // a '-' or an IndexOutOfRangeException is raised.
            string[] listRewardArr = listReward.Split('_');
            mDicRegistration.Clear();
            foreach (string reward in listRewardArr)
            {
                // A part that fails to parse leaves the value at 0, so it becomes day 0 or
                // unclaimed.
                int day = 0; int.TryParse(reward.Split('-')[0], out day);
                int getgift = 0; int.TryParse(reward.Split('-')[1], out getgift);
                // A repeated day updates the existing entry instead of calling Add, which would
                // throw on a duplicate key.
                if (mDicRegistration.ContainsKey(day))
                {
                    mDicRegistration[day].GetGift = getgift;
                    mDicRegistration[day].Days = day;
                    if (mDicRegistration[day].GetGift == 1)
                    {
                        mDay = mDicRegistration[day].Days;
                    }
                }
                else
                {
                    PublicClass.GiftRankData giftData = new PublicClass.GiftRankData();
                    giftData.Days = day;
                    giftData.GetGift = getgift;
                    if (giftData.GetGift == 1)
                    {
                        mDay = giftData.Days;
                    }
                    mDicRegistration.Add(giftData.Days, giftData);
                }

            }

        }
        // The callback is posted on success and on failure alike, so receivers must check Result.
        NotificationCenter.DefaultCenter().PostNotification(this, mReturnInitRegistrationFunctions, retData);
    }

    //签到
    public void SendRegistrationDraw(string returnFunction, int day)
    {
        mReturnRegistrationDrawFunctions = returnFunction;
        // Stored before the reply arrives so ProcesRegistrationDraw knows which day to mark as
        // claimed.
        mDay = day;
        Dictionary<string, string> dicJson = new Dictionary<string, string>();
        dicJson.Add("a", day.ToString());
        string jsonData = PublicFunction.TransToJson(dicJson);
        MessageData messageData = new MessageData(SERVERMESSAGE.G_REGISTRATION_CLICK, "ProcesRegistrationDraw", jsonData, false);
        NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", messageData);
    }
    //签到按钮时控制
    public int GetRegistrationDay()
    {
        return mDay;
    }

    private void ProcesRegistrationDraw(Notification ev)
    {
        ResultData retData = (ResultData)ev.data;
        if (retData.Result == 0)
        {
            // After a successful sign-in the state becomes "cannot sign in", and the gift pack
            // counter is set to -1 to match.
            mRegistrationTypeBol = -1;
            HRLogicGiftPack.GetInstance().SetRegistrationNum(-1);
            // The indexer throws if mDay has no entry, so the init reply must have listed that
            // day.
            mDicRegistration[mDay].GetGift = 1;

        }
        else
        {

        }
        NotificationCenter.DefaultCenter().PostNotification(this, mReturnRegistrationDrawFunctions, retData);
    }

    //判断是否能签到
    public int GetRegistrationTypeBol()
    {
        return mRegistrationTypeBol;
    }
    public void SendRegistrationType(string returnFunction)
    {
        mReturnRegistrationTypeFunctions = returnFunction;
        Dictionary<string, string> dicJson = new Dictionary<string, string>();
        // The request carries an empty payload.
        string jsonData = PublicFunction.TransToJson(dicJson);
        MessageData messageData = new MessageData(SERVERMESSAGE.G_REGISTRATION_CAN, "ProcesRegistrationTypeFunctions", jsonData, false);
        NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", messageData);
    }
    private void ProcesRegistrationTypeFunctions(Notification ev)
    {
        ResultData retData = (ResultData)ev.data;
        if (retData.Result == 0)
        {
            mRegistrationTypeBol = 0;
            // The gift pack counter is reset to 0 only at level 13 or above; below that it keeps
            // its previous value.
            if (HRLogicRole.GetInstance().GetMainRoleData().Level >= 13)
            {
                HRLogicGiftPack.GetInstance().SetRegistrationNum(0);
            }

        }
        else
        {
            mRegistrationTypeBol = -1;
            HRLogicGiftPack.GetInstance().SetRegistrationNum(-1);
        }
        NotificationCenter.DefaultCenter().PostNotification(this, mReturnRegistrationTypeFunctions, retData);
    }

    public List<PublicClass.GiftPackData> GetListRward(int rwardid)
    {
        return mDicRward[rwardid].GiftList;
    }

    public List<PublicClass.RwardCeter> GetGiftRwardDataList()
    {
        List<PublicClass.RwardCeter> listData = new List<PublicClass.RwardCeter>();
        foreach (var data in mDicRward.Values)
        {
            listData.Add(data);
        }
        return new List<PublicClass.RwardCeter>(listData);
    }

    private string mReturnInitRwardCenterFunction = "";
    private string mRwardCenterGetFunction = "";
    //奖励领取奖励
    public void SendInitRwardCenter(string returnFunction)
    {
        mReturnInitRwardCenterFunction = returnFunction;
        Dictionary<string, string> dicJson = new Dictionary<string, string>();
        string roleid = HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString();
        dicJson.Add("a", roleid);
        string jsonData = PublicFunction.TransToJson(dicJson);
        MessageData messageData = new MessageData(SERVERMESSAGE.G_AWARD_CENTER_INIT, "ProcessInitRwardCenter", jsonData, false);
        NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", messageData);
    }
    private void ProcessInitRwardCenter(Notification ev)
    {
        ResultData retData = (ResultData)ev.data;
        if (retData.Result == 0)
        {
            // The reply decodes into a map of entries, each read by the field keys "a" to "f".
            Dictionary<int, Dictionary<string, string>> dictReward = new Dictionary<int, Dictionary<string, string>>();
            PublicFunction.DecodeJson(retData.JsonData, out dictReward);
            mDicRward.Clear();
            foreach (var reward in dictReward.Values)
            {
                PublicClass.RwardCeter rwardCenter = new PublicClass.RwardCeter();
                rwardCenter.RwardId = PublicFunction.GetIntFromDic(reward, "a");
                rwardCenter.Type = PublicFunction.GetStringFromDic(reward, "b");
                rwardCenter.Des = PublicFunction.GetStringFromDic(reward, "c");
                // Field "d" lists goods as "id-count" pairs separated by '_'; for example
                // "1001-2_1002-5" adds two GiftPackData items.
                string strgood = PublicFunction.GetStringFromDic(reward, "d");
                string[] strgoodArr = strgood.Split('_');
                for (int i = 0; i < strgoodArr.Length; i++)
                {
                    PublicClass.GiftPackData giftPark = new PublicClass.GiftPackData();
                    string strreward = strgoodArr[i];
                    string[] strRewardArr = strreward.Split('-');
                    // The first piece without a '-' stops parsing of the rest of the goods list,
                    // so an empty "d" gives an empty GiftList.
                    if (strRewardArr.Length < 2) break;
                    int.TryParse(strRewardArr[0], out giftPark.GoodsId);
                    int.TryParse(strRewardArr[1], out giftPark.GoodsNum);
                    rwardCenter.GiftList.Add(giftPark);
                }
                string Time = PublicFunction.GetStringFromDic(reward, "e");
                // Field "e" must split into at least three '-' parts; fewer parts throw
                // IndexOutOfRangeException at the unchecked indexes below.
                string[] timeArr = Time.Split('-');
                int.TryParse(timeArr[0], out rwardCenter.FirstTime);
                int.TryParse(timeArr[1], out rwardCenter.FirstTime1);
                int.TryParse(timeArr[2], out rwardCenter.FirstTime2);
                // Field "f" is the remaining count that OnSecondFunction lowers by one per tick.
                rwardCenter.LastTime = PublicFunction.GetIntFromDic(reward, "f");
                // On a repeated RwardId the first entry is kept and later ones are dropped.
                if (!mDicRward.ContainsKey(rwardCenter.RwardId))
                {
                    mDicRward.Add(rwardCenter.RwardId, rwardCenter);
                }

            }
        }
        else
        {

        }
        NotificationCenter.DefaultCenter().PostNotification(this, mReturnInitRwardCenterFunction, retData);
    }

    public void SendRwardCenterGet(string returnFunction, int id)
    {
        mRwardCenterGetFunction = returnFunction;
        // Kept so ProcessRwardCenterGet can remove the claimed entry from the dictionary.
        mRwardid = id;
        Dictionary<string, string> dicJson = new Dictionary<string, string>();
        string roleid = HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString();
        dicJson.Add("a", roleid);
        dicJson.Add("b", id.ToString());
        string jsonData = PublicFunction.TransToJson(dicJson);
        MessageData messageData = new MessageData(SERVERMESSAGE.G_AWARD_CENTER_RECEIVE, "ProcessRwardCenterGet", jsonData, false);
        NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", messageData);

    }

    public int GetRwardid()
    {
        return mRwardid;
    }
    private void ProcessRwardCenterGet(Notification ev)
    {
        ResultData retData = (ResultData)ev.data;
        if (retData.Result == 0)
        {

            // Remove returns false instead of throwing when the id is already gone.
            mDicRward.Remove(mRwardid);

            // Tells the home screen to refresh its button after a successful claim.
            NotificationCenter.DefaultCenter().PostNotification(this, "ReturnUIHomeButtonShow");

        }
        else
        {

        }
        NotificationCenter.DefaultCenter().PostNotification(this, mRwardCenterGetFunction, retData);


    }
    private string mRwardCenterGetAllFunction = "";
    public void SendRwardCenterGetAll(string returnFunction)
    {
        mRwardCenterGetAllFunction = returnFunction;
        Dictionary<string, string> dicJson = new Dictionary<string, string>();
        string roleid = HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString();
        dicJson.Add("a", roleid);
        string jsonData = PublicFunction.TransToJson(dicJson);
        MessageData messageData = new MessageData(SERVERMESSAGE.G_AWARD_CENTER_RECEIVE_ALL, "ProcessRwardCenterGetAll", jsonData, false);
        NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", messageData);
    }
    private void ProcessRwardCenterGetAll(Notification ev)
    {
        ResultData retData = (ResultData)ev.data;
        if (retData.Result == 0)
        {
            // A successful claim-all empties every local entry without waiting for a fresh init
            // reply.
            mDicRward.Clear();
            NotificationCenter.DefaultCenter().PostNotification(this, "ReturnUIHomeButtonShow");
        }
        else
        {

        }
        NotificationCenter.DefaultCenter().PostNotification(this, mRwardCenterGetAllFunction, retData);


    }
    public int GetLastTimeById(int id)
    {
        PublicClass.RwardCeter rceter = null;
        // A missing id is logged only when DebugLogSwitch is on, and the method returns 0, the
        // same value an expired entry gives.
        if (!mDicRward.TryGetValue(id, out rceter) && DebugLogSwitch)
        {
            Debug.LogError("当前ID不存在字典中Id：" + id);
        }
        if (rceter != null)
        {
            return rceter.LastTime;
        }
        else
        {
            return 0;
        }
    }

    private void OnSecondFunction()
    {
        // Entries are reference objects, since GetLastTimeById compares them with null, so
        // changing LastTime updates the stored entry without altering the dictionary during
        // enumeration.
        foreach (var data in mDicRward.Values)
        {
            // The count stops at 0; for example, an entry with LastTime 3 reaches 0 after three
            // ticks and stays there.
            if (data.LastTime > 0)
            {
                data.LastTime -= 1;
            }

        }
    }
}

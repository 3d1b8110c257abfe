/*
 * Keeps the role's soul (rule) list sent by the server, together with the selection state used by
 * the upgrade screen. Requests go out by posting "SendPhpMessage" with a MessageData that names
 * the reply handler. The reply comes back as a notification to ProcessInitSoulSystem or
 * ProcessSoulSystemUpLevel, both registered in OnRegesterNotification. On success each reply
 * replaces the whole list through SetListSoulSystemData, and then the stored return name is posted
 * with the ResultData. Only one return name is kept per request kind, so a second request sent
 * before the first reply sends both replies to the newer name.
 */
using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicSoulSystem		***********************
//法则(魂)系统: 角色拥有的法则(登录后由服务器填入), 正在升级的法则, 升级时选中的法则

public class HRLogicSoulSystem : GTLogic {

	/// <summary>
	/// Created lazily by GetInstance through InstanceLogic, so every screen that calls GetInstance
	/// shares the same lists.
	/// </summary>
	private static HRLogicSoulSystem mInstance;
	private OPENSOULINFOWAY mOpenSoulInfoWay;
	private List<SoulSystemData> mListSoulSystemData=new List<SoulSystemData>();
	/// <summary>
	/// Instance ids ticked for devouring; AddHitRuleId keeps each id at most once.
	/// </summary>
	private List<int> mListHitRuleId=new List<int>();			//选中的法则
	/// <summary>
	/// Star values chosen in HRSceneChoseSoul, which edits this list directly through
	/// GetListHitRuleStars.
	/// </summary>
	private List<int> mListHitRuleStars=new List<int>();		//自动选择选中的星级
	/// <summary>
	/// Names of the notifications to post when the matching reply arrives; each Send call
	/// overwrites its own field.
	/// </summary>
	private string mInitSoulSystemFunction;
	private string mSoulSystemUpLevelFunction;

	//正在升级的法则(实例id), 由打开升级界面的界面设置
	public int GetIdOnly{get;set;}
	//升级时选中的要吞噬的法则
	public List<SoulSystemData> GetSelectedRulesList{get;set;}

	public static HRLogicSoulSystem GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicSoulSystem>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		// The selected-rules property gets its first empty list here.
		GetSelectedRulesList=new List<SoulSystemData>();
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessInitSoulSystem");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessSoulSystemUpLevel");
	}

	//法则信息界面从哪里打开
	public void SetOpenSoulInfoWay(OPENSOULINFOWAY way){
		mOpenSoulInfoWay=way;
	}

	//角色的所有法则, 每次一个新列表; sortByStars: 星级高的在前
	public List<SoulSystemData> GetAllListSoulSystemData(bool sortByStars){
		// The list is copied first, so sorting it or a caller's edits leave the stored order
		// alone. Example: stars 2, 5, 3 with sortByStars give 5, 3, 2. List.Sort is not stable, so
		// entries with equal stars may come back in any order.
		List<SoulSystemData> list=new List<SoulSystemData>(mListSoulSystemData);
		if(sortByStars){
			list.Sort((a,b)=>b.Stars.CompareTo(a.Stars));
		}
		return list;
	}

	public SoulSystemData GetSoulSystemDataById(int id){
		// Linear search by instance id; returns null when no entry matches.
		return mListSoulSystemData.Find(data=>data.Id==id);
	}

	public void AddHitRuleId(int id){
		if(!mListHitRuleId.Contains(id)){
			mListHitRuleId.Add(id);
		}
	}

	public void RemoveHitRuleId(int id){
		// Removing an id that is not present does nothing.
		mListHitRuleId.Remove(id);
	}

	public void ClearListHitRuleId(){
		mListHitRuleId.Clear();
	}

	public List<int> GetListHitRuleStars(){
		// Returns the live list, not a copy, so a caller's edits change the stored selection.
		return mListHitRuleStars;
	}

	public void ClearListHitRuleStars(){
		mListHitRuleStars.Clear();
	}

	//****************************			服务器消息			*************************************

	//角色的法则
	public void SendInitSoulSystem(string returnFunction){
		mInitSoulSystemFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		// Field a carries the main role's id, and the reply is routed by name to
		// ProcessInitSoulSystem.
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		MessageData msgData=new MessageData(SERVERMESSAGE.G_SOUL_INIT,"ProcessInitSoulSystem",PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}

	private void ProcessInitSoulSystem(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		// Result 0 means success. On failure the current list is kept, and the caller still
		// receives the ResultData.
		if(resultData.Result==0){
			SetListSoulSystemData(resultData.JsonData);
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mInitSoulSystemFunction,resultData);
	}

	//升级: 吞噬devour里的法则
	public void SendSoulSystemUpLevel(int idOnly,List<SoulSystemData> devour,string returnFunction){
		mSoulSystemUpLevelFunction=returnFunction;
		List<string> ids=new List<string>();
		foreach(SoulSystemData data in devour){
			ids.Add(data.Id.ToString());
		}
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",idOnly.ToString());
		// Devoured instance ids are joined with underscores: ids 12, 40 and 7 become "12_40_7". An
		// empty list sends an empty string.
		dic.Add("b",string.Join("_",ids.ToArray()));
		MessageData msgData=new MessageData(SERVERMESSAGE.G_SOUL_UPLEVEL,"ProcessSoulSystemUpLevel",PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}

	private void ProcessSoulSystemUpLevel(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		// A successful upgrade returns the full list again and replaces the old one. On failure
		// the server's Detail text is shown as a warning.
		if(resultData.Result==0){
			SetListSoulSystemData(resultData.JsonData);
		}
		else{
			HRSceneManager.GetInstance().AddDisplayWarmingText(resultData.Detail);
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mSoulSystemUpLevelFunction,resultData);
	}

	//回复: 角色的所有法则, 每行 a实例id b法则id c类型 d星级 e等级 f当前等级的经验 g总经验
	private void SetListSoulSystemData(string json){
		Dictionary<int,Dictionary<string,string>> rows;
		PublicFunction.DecodeJson(json,out rows);
		// The list is cleared before it is refilled, so the reply must hold every soul the role
		// owns. The row keys of the decoded dictionary are ignored; only the row contents are
		// read.
		mListSoulSystemData.Clear();
		foreach(Dictionary<string,string> row in rows.Values){
			SoulSystemData data=new SoulSystemData();
			data.Id=PublicFunction.GetIntFromDic(row,"a");
			data.SoulId=PublicFunction.GetIntFromDic(row,"b");
			data.Type=PublicFunction.GetIntFromDic(row,"c");
			data.Stars=PublicFunction.GetIntFromDic(row,"d");
			data.Level=PublicFunction.GetIntFromDic(row,"e");
			data.ExpNow=PublicFunction.GetIntFromDic(row,"f");
			data.AllExp=PublicFunction.GetIntFromDic(row,"g");
			mListSoulSystemData.Add(data);
		}
	}
}

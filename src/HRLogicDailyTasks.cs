/*
 * Holds daily tasks, the earned points and the point reward boxes. SendInitDailyTasks requests
 * them; on success ProcessInitDailyTasks stores the points, rebuilds the task list and rebuilds
 * the box map keyed by its points threshold. A screen picks a box with SetIntegration and reads it
 * with GetTaskRward, while SendGetTaskRward claims a box and the reply marks it as claimed. Every
 * reply is forwarded to the caller's return name whether or not it succeeded.
 */
using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicDailyTasks		***********************
//每日任务: 任务列表与积分(满分100), 积分宝箱(30/60/100)

public class HRLogicDailyTasks : GTLogic {

	private static HRLogicDailyTasks mInstance;
	private List<DailyTasks> mListDailyTasks=new List<DailyTasks>();
	private Dictionary<int,GiftRankData> mDicTaskRward=new Dictionary<int,GiftRankData>();	//积分宝箱: 物品与领取状态(1已领取 2可领取 3未达到)
	private int mGottaPoints;
	private int mIntegration;
	private string mInitDailyTasksFunction;
	private string mGetTaskRwardFunction;

	public static HRLogicDailyTasks GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicDailyTasks>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessInitDailyTasks");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessGetTaskRward");
	}

	public List<DailyTasks> GetDask(){
		// Returns the live list, which ProcessInitDailyTasks clears and refills in place.
		return mListDailyTasks;
	}

	public int GetGottaPoints(){
		return mGottaPoints;
	}

	//打开的积分宝箱: 30/60/100
	public void SetIntegration(int integration){
		mIntegration=integration;
	}

	public int GetIntegration(){
		return mIntegration;
	}

	//打开的积分宝箱
	public GiftRankData GetTaskRward(){
		// Indexes by the chosen threshold, so a value not loaded by ProcessInitDailyTasks makes
		// the dictionary indexer throw.
		return mDicTaskRward[mIntegration];
	}

	public void SendInitDailyTasks(string returnFunction){
		mInitDailyTasksFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		MessageData msgData=new MessageData(SERVERMESSAGE.G_DAILYTASKS_INIT,"ProcessInitDailyTasks",PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}

	private void ProcessInitDailyTasks(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			Dictionary<string,Dictionary<string,Dictionary<string,string>>> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			mGottaPoints=PublicFunction.GetIntFromDic(temp,"a");
			mListDailyTasks.Clear();
			// Task rows map a to DailyTasksId, b TaskTitle, c Integration, d TaskTypes, e
			// TaskProgress, f TaskNum and g Spriteid.
			foreach(Dictionary<string,string> subDic in PublicFunction.GetDicFromDic(temp,"b").Values){
				DailyTasks task=new DailyTasks();
				task.DailyTasksId=PublicFunction.GetIntFromDic(subDic,"a");
				task.TaskTitle=PublicFunction.GetStringFromDic(subDic,"b");
				task.Integration=PublicFunction.GetIntFromDic(subDic,"c");
				task.TaskTypes=PublicFunction.GetStringFromDic(subDic,"d");
				task.TaskProgress=PublicFunction.GetIntFromDic(subDic,"e");
				task.TaskNum=PublicFunction.GetIntFromDic(subDic,"f");
				task.Spriteid=PublicFunction.GetIntFromDic(subDic,"g");
				mListDailyTasks.Add(task);
			}
			mDicTaskRward.Clear();
			foreach(Dictionary<string,string> subDic in PublicFunction.GetDicFromDic(temp,"c").Values){
				GiftRankData box=new GiftRankData();
				box.GetGift=PublicFunction.GetIntFromDic(subDic,"c");
				// Goods are '_'-separated id-count pairs: "101-5_102-1" gives two packs, 101 with
				// count 5 and 102 with count 1.
				foreach(string goods in PublicFunction.GetStringFromDic(subDic,"b").Split('_')){
					GiftPackData pack=new GiftPackData();
					// TryParse leaves 0 in the field when a part is not a number.
					int.TryParse(goods.Split('-')[0],out pack.GoodsId);
					int.TryParse(goods.Split('-')[1],out pack.GoodsNum);
					box.GiftList.Add(pack);
				}
				// Keyed by row a; a repeated key keeps the later box.
				mDicTaskRward[PublicFunction.GetIntFromDic(subDic,"a")]=box;
			}
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mInitDailyTasksFunction,resultData);
	}

	//领取积分宝箱
	public void SendGetTaskRward(string returnFunction,int integration){
		mGetTaskRwardFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		dic.Add("b",integration.ToString());
		MessageData msgData=new MessageData(SERVERMESSAGE.G_DAILYTASKS_RECEIVE,"ProcessGetTaskRward",PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}

	private void ProcessGetTaskRward(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			Dictionary<string,string> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			// Only the claimed box's status changes to 1; other boxes keep the states from the
			// last init.
			mDicTaskRward[PublicFunction.GetIntFromDic(temp,"a")].GetGift=1;
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mGetTaskRwardFunction,resultData);
	}
}

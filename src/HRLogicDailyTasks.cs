using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicDailyTasks		***********************
//每日任务: 任务列表与积分(满分100), 积分宝箱(30/60/100)

public class HRLogicDailyTasks : GTLogic {

	private static HRLogicDailyTasks mInstance;
	private List<DailyTasks> mListDailyTasks=new List<DailyTasks>();
	private int mGottaPoints;
	private int mIntegration;
	private string mInitDailyTasksFunction;

	public static HRLogicDailyTasks GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicDailyTasks>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessInitDailyTasks");
	}

	public List<DailyTasks> GetDask(){
		return mListDailyTasks;
	}

	public int GetGottaPoints(){
		return mGottaPoints;
	}

	//打开的积分宝箱: 30/60/100
	public void SetIntegration(int integration){
		mIntegration=integration;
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
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mInitDailyTasksFunction,resultData);
	}
}

using UnityEngine;

//**************************		HRSceneTaskRward		***********************
//每日任务的积分宝箱奖励(宝箱由HRLogicDailyTasks.GetIntegration给出)

public class HRSceneTaskRward : GTScene {

}

using UnityEngine;

//**************************		HRSceneTaskRward		***********************
//每日任务的积分宝箱奖励

public class HRSceneTaskRward : GTScene {

}

using UnityEngine;

//**************************		HRSceneArena		***********************
//竞技场

public class HRSceneArena : GTScene {

	//从每日任务(活动)打开
	public bool IsFromActivity;
}

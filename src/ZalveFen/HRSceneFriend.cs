using UnityEngine;

namespace ZalveFen
{
	//**************************		HRSceneFriend (占位)		***********************
	//好友界面由issue 7补全(src/HRSceneFriend.cs); 在那之前HRSceneDailyTasks的typeof(HRSceneFriend)找到这个占位.
	//全局的HRSceneFriend编译进来后, 名字先找到全局的那个, 这个文件便可删除.
	public class HRSceneFriend : GTScene
	{
	}
}

/*
 * Reward list panel that keeps its base class's behaviour and, on BtnEnter, also posts the
 * notification named by mCloseName after the base click handling.
 */
using UnityEngine;

//**************************		HRSceneGetRewardList		***********************
//获得奖励列表: 物品列表界面, 关闭时发出mCloseName

public class HRSceneGetRewardList : HRSceneGetOpenGift {

	public string mCloseName;

	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		if(click.name.Equals("BtnEnter")){
			NotificationCenter.DefaultCenter().PostNotification(this,mCloseName);
		}
	}
}

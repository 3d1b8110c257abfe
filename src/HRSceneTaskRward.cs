/*
 * Daily-task chest panel. For the chest at the current integration value it builds a
 * PublicRewardData list from the chest's goods, shows the threshold and progress, and lets the
 * user claim. Each goods id is typed by HRLogicTips, and its name and quality are read from the
 * matching table. A claim checks the bag first and then sends the request. On success the built
 * list is shown as rewards and the claim marker is redrawn.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalveFen;
using PublicClass;

//**************************		HRSceneTaskRward		***********************
//每日任务的积分宝箱奖励: 宝箱的积分(HRLogicDailyTasks.SetIntegration), 当前积分, 宝箱的物品; BtnEnter领取

public class HRSceneTaskRward : GTScene {

	/// <summary>
	/// Filled once in OnInitSceneData and used both for the rows and for the reward popup after a
	/// claim.
	/// </summary>
	protected List<PublicRewardData> mList=new List<PublicRewardData>();

	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/GiftPack/PanelTaskRward.prefab");
	}

	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		NotificationCenter.DefaultCenter().AddObserver(this,"ReturnGetTaskRward");
		SetMsgOverFlag(true);
	}

	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		int integration=HRLogicDailyTasks.GetInstance().GetIntegration();
		foreach(GiftPackData goods in HRLogicDailyTasks.GetInstance().GetTaskRward().GiftList){
			PublicRewardData reward=new PublicRewardData();
			TIPSTYPE type=HRLogicTips.GetInstance().GetTipsTypeforID(goods.GoodsId);
			// Treasure and Equipment both fall to the last branch, since both are read from the
			// equipment table.
			if(type==TIPSTYPE.Generals){
				MilitaryGeneralData general=HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(goods.GoodsId);
				reward.Name=general.Name;
				reward.Level=general.Quality;
			}else if(type==TIPSTYPE.Props){
				PropsData props=HRXmlProps.GetInstance().GetPropsDataForID(goods.GoodsId);
				reward.Name=props.Name;
				reward.Level=props.Quality;
			}else{
				EquipmentData equipment=HRXmlEquipment.GetInstance().GetEquipmentDataforID(goods.GoodsId);
				reward.Name=equipment.EquipName;
				reward.Level=equipment.Quality;
			}
			// The icon id comes from HRLogicTips, so a treasure uses the table's IconID and
			// equipment uses its ImageID.
			reward.ImageId=HRLogicTips.GetInstance().GetPropsImageIDForID(goods.GoodsId,2);
			reward.Id=goods.GoodsId;
			reward.Num=goods.GoodsNum;
			mList.Add(reward);
		}
		PublicFunction.GetComponentByLocalPath<UILabel>(mUI,"LabelTitle").text=PLocalization.Localize("UIDailyTasksLable40").Replace("{0}",integration.ToString());
		// Progress is gotten points over the chest threshold: 60 and 100 give "60/100" in place of
		// {0}.
		PublicFunction.GetComponentByLocalPath<UILabel>(mUI,"LabelText").text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",HRLogicDailyTasks.GetInstance().GetGottaPoints()+"/"+integration);
		PUIWrapContent wrap=PublicFunction.GetComponentByLocalPath<PUIWrapContent>(mUI,"PanelMove/Items");
		wrap.maxNum=mList.Count;
		wrap.updateItemCallback=InitItemDatas;
		wrap.Reset(false);
		InitGetState();
	}

	private void InitItemDatas(GameObject item,int index){
		PublicFunction.GetComponentByLocalPath<UILabel>(item,"LabelName").text=mList[index].Name;
		PublicFunction.GetComponentByLocalPath<UILabel>(item,"LabelNum").text=mList[index].Num.ToString();
		HRSceneManager.GetInstance().SetPublicIconImage(mList[index].Id,PublicFunction.GetComponentByLocalPath<UISprite>(item,"TexIcon"),mList[index].ImageId,PublicFunction.GetComponentByLocalPath<UISprite>(item,"TexLevel"),mList[index].Level,true);
	}

	//领取状态: label_138_1 可领取, label_138_2 已领取, 未达到不显示
	private void InitGetState(){
		UISprite sepritGet=PublicFunction.GetComponentByLocalPath<UISprite>(mUI,"SepritGet");
		int getGift=HRLogicDailyTasks.GetInstance().GetTaskRward().GetGift;
		// A GetGift of 3 hides the marker. A value of 1 shows the claimed sprite, and any other
		// value shows the claimable one.
		sepritGet.enabled=getGift!=3;
		HRSceneManager.GetInstance().SetUISpriteName(sepritGet,getGift==1?"label_138_2":"label_138_1");
	}

	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		if(click.name.Equals("BtnClose")){
			GTSceneManager.GetInstance().DestoryScene(this);
		}else if(click.name.Equals("BtnEnter")){
			// When the bag check reports full, no request is sent.
			if(HRSceneManager.GetInstance().JudgeBagIfFullByData()){
				return;
			}
			HRSceneManager.GetInstance().ShowWaitingScene(true);
			HRLogicDailyTasks.GetInstance().SendGetTaskRward("ReturnGetTaskRward",HRLogicDailyTasks.GetInstance().GetIntegration());
		}
	}

	//领取成功: 奖励列表; 失败: 服务器的说明
	private void ReturnGetTaskRward(Notification ev){
		HRSceneManager.GetInstance().ShowWaitingScene(false);
		ResultData result=(ResultData)ev.data;
		if(result.Result!=0){
			HRSceneManager.GetInstance().AddDisplayWarmingText(result.Detail);
			return;
		}
		HRSceneManager.GetInstance().ShowSceneGetRewardList(mList,string.Empty);
		// Reads GetGift again to redraw the marker.
		InitGetState();
	}
}

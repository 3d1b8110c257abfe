/*
 * Picker that lists EquipmentList, or BagList when EquipmentList is null; in that case BagList
 * must be set. Each row fills a SelfEquipment button and shows the item's level and the name of
 * the on-field general whose GeneralBattle equals the row's location value. A click sends a
 * one-key equip for equipment, or a treasure change for bag items, to position Location. The reply
 * handler returns to HRSceneTeamEquip on success.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalveFen;
using PublicClass;

//**************************		HRSceneSelectEquip		***********************
//选择装备: 一个装备格可穿的物品(装备或宝物之一), 打开者设置; 一行一件: 图标/品质/名字, 等级, 穿戴的武将
//选中的穿到阵容位置Location上(装备走一键装备, 宝物走宝物变更); 成功或关闭回到装备界面

public class HRSceneSelectEquip : GTScene {

	public List<BagData> BagList;
	public List<EquipmentData> EquipmentList;
	/// <summary>
	/// The lineup slot the chosen item goes to; it is sent with either request.
	/// </summary>
	public int Location;
	public string GeneralName;

	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/Array/PanelSelectEquip.prefab");
	}

	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		NotificationCenter.DefaultCenter().AddObserver(this,"ReturnSelectEquip");
		SetMsgOverFlag(true);
	}

	//列表在Start之后取: 打开者在MainShowScene之后才设置
	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		PUIWrapContent wrap=PublicFunction.GetComponentByLocalPath<PUIWrapContent>(mUI,"Items");
		// EquipmentList takes priority when both lists are set.
		wrap.maxNum=EquipmentList!=null?EquipmentList.Count:BagList.Count;
		wrap.updateItemCallback=UpdateItem;
		wrap.Reset(false);
	}

	private void UpdateItem(GameObject item,int index){
		SelfEquipment self=PublicFunction.GetComponentByLocalPath<SelfEquipment>(item,"BtnSelect");
		int lv,location;
		if(EquipmentList!=null){
			self.PrivateID=EquipmentList[index].EquipID;
			self.EquipmentID=EquipmentList[index].EquipMainId;
			lv=EquipmentList[index].GoodsLv;
			location=EquipmentList[index].EquipmentID;
		}else{
			self.PrivateID=BagList[index].Id;
			self.EquipmentID=BagList[index].GoodsId;
			lv=BagList[index].GoodsLv;
			// WhereId plays the same part here that EquipmentID plays for equipment: it is matched
			// against GeneralBattle to find the wearer.
			location=BagList[index].WhereId;
		}
		self.InitDataNew();
		PublicFunction.GetComponentByLocalPath<UILabel>(item,"BtnSelect/LabelLevel").text=string.Format(PLocalization.Localize("UIPublicStringLevelText"),lv);
		MilitaryGeneralData wearer=HRLogicMilitaryGeneral.GetHRLogicMilitaryGeneral().GetGeneralsAreBattle(true).Find(delegate(MilitaryGeneralData data){ return data.GeneralBattle==location; });
		// When no general matches, such as for an unworn item, the label is left empty.
		PublicFunction.GetComponentByLocalPath<UILabel>(item,"BtnSelect/LabelWearer").text=wearer==null?string.Empty:wearer.Name;
	}

	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		if(click.name.Equals("BtnClose")){
			HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneTeamEquip),PANELTYPE.PanelBoxNoEffect,true);
		}else if(click.name.Equals("BtnSelect")){
			int id=click.GetComponent<SelfEquipment>().PrivateID;
			if(EquipmentList!=null){
				// One-key equip takes the id as a string; treasure change takes it as an int, with
				// the arguments in the other order.
				HRLogicArray.GetInstance().SendOneKeyEquip(id.ToString(),Location,"ReturnSelectEquip");
			}else{
				HRLogicArray.GetInstance().SendTreasureChange(Location,id,"ReturnSelectEquip");
			}
		}
	}

	private void ReturnSelectEquip(Notification ev){
		ResultData result=(ResultData)ev.data;
		// The server's Detail is shown on success and on failure; only success leaves the picker.
		HRSceneManager.GetInstance().AddDisplayWarmingText(result.Detail);
		if(result.Result==0){
			HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneTeamEquip),PANELTYPE.PanelBoxNoEffect,true);
		}
	}
}

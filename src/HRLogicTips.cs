/*
 * Sorts a goods id into a type by looking in the equipment table, then the general table, and
 * otherwise treating it as props. That type is then used to pick an icon id or to build a short
 * prompt text. GetTipsTypeforID is the shared step: both GetPropsImageIDForID and OpenTips branch
 * on its result.
 */
using UnityEngine;
using ZalveFen;
using PublicClass;

//**************************		HRLogicTips		***********************
//物品的种类与图标, 物品与积分的提示框

public class HRLogicTips : GTLogic {

	private static HRLogicTips mInstance;

	public static HRLogicTips GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicTips>();
		}
		return mInstance;
	}

	//装备表中部位1-4为装备, 5-6为宝物; 武将表中的为武将; 其他为道具
	public TIPSTYPE GetTipsTypeforID(int goodsId){
		EquipmentData equipment=HRXmlEquipment.GetInstance().GetEquipmentDataforID(goodsId);
		if(equipment!=null){
			// A Place above 4 counts as treasure, so Place 5 gives Treasure and Place 3 gives
			// Equipment.
			return equipment.Place>4?TIPSTYPE.Treasure:TIPSTYPE.Equipment;
		}
		if(HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(goodsId)!=null){
			return TIPSTYPE.Generals;
		}
		return TIPSTYPE.Props;
	}

	public int GetPropsImageIDForID(int id,int kind){
		TIPSTYPE type=GetTipsTypeforID(id);
		if(type==TIPSTYPE.Equipment){
			return HRXmlEquipment.GetInstance().GetEquipmentDataforID(id).ImageID;
		}else if(type==TIPSTYPE.Treasure){
			// Treasures use IconID, while equipment reads ImageID from the same table row.
			return HRXmlEquipment.GetInstance().GetEquipmentDataforID(id).IconID;
		}else if(type==TIPSTYPE.Generals){
			return HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(id).IconImageID;
		}
		PropsData props=HRXmlProps.GetInstance().GetPropsDataForID(id);
		// An id found in no table gives image id 0.
		return props==null?0:props.ImageID;
	}

	//id: 玩家自己的武将/装备/宝物的实例id; 名字取自表(主角取主角名)
	public void OpenTips(MAINUITYPE from,int id,TIPSTYPE type){
		// The id itself is the text used for types with no name lookup, such as Props.
		string name=id.ToString();
		if(type==TIPSTYPE.Generals){
			name=HRLogicMilitaryGeneral.GetHRLogicMilitaryGeneral().GetGeneralsAreBattle(false).Find(delegate(MilitaryGeneralData data){ return data.Id==id; }).Name;
		}else if(type==TIPSTYPE.Equipment){
			name=HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1,1).Find(delegate(EquipmentData data){ return data.EquipID==id; }).EquipName;
		}else if(type==TIPSTYPE.Treasure){
			name=HRXmlEquipment.GetInstance().GetEquipmentDataforID(HRLogicBag.GetHRLogicBag().GetListBag2Data().Find(delegate(BagData data){ return data.Id==id; }).GoodsId).EquipName;
		}
		// The text is the enum name of the type, then the item name, for example "Equipment: "
		// followed by the name.
		HRSceneManager.GetInstance().ShowScenePromptText(string.Format("{0}: {1}",type,name),string.Empty);
	}

	public void OpenTips(MAINUITYPE from,int current,int all){
		// Shows progress as current/all, so 3 and 10 give "3/10".
		HRSceneManager.GetInstance().ShowScenePromptText(string.Format("{0}/{1}",current,all),string.Empty);
	}
}

/*
 * A MonoBehaviour for one equipment slot on the equipment screen. InitDataNew looks EquipmentID up
 * through HRXmlEquipment and redraws the child icon, quality frame and name label, falling back to
 * an add icon and an empty name when the slot is empty. Set the ids before calling it.
 */
using UnityEngine;
using PublicClass;

//**************************		SelfEquipment		***********************
//装备界面的一个装备格(节点名BtnEquipment): 部位, 穿着的物品(实例id与装备/宝物id), 显示

public class SelfEquipment : MonoBehaviour {

	public EQUIPTYPE EquipType;
	/// <summary>
	/// InitDataNew does not read this field; it is left for callers.
	/// </summary>
	public int PrivateID;						//实例id, 0 = 没有
	public int EquipmentID;						//装备/宝物id, 0 = 空格

	//按两个id重画: 图标, 品质框, 名字; 空格显示加号
	public void InitDataNew(){
		UISprite icon=PublicFunction.GetComponentByLocalPath<UISprite>(gameObject,"SpriteIcon");
		UISprite quality=PublicFunction.GetComponentByLocalPath<UISprite>(gameObject,"SpriteQuality");
		UILabel name=PublicFunction.GetComponentByLocalPath<UILabel>(gameObject,"LabelName");
		// An id of 0 skips the lookup, and an id the table does not know falls through to the same
		// empty-slot display.
		EquipmentData data=EquipmentID==0?null:HRXmlEquipment.GetInstance().GetEquipmentDataforID(EquipmentID);
		if(data==null){
			HRSceneManager.GetInstance().SetUISpriteName(icon,"icon_add");
			HRSceneManager.GetInstance().SetUISpriteName(quality,"quality_0");
			name.text=string.Empty;
		}else{
			HRSceneManager.GetInstance().SetPublicIconImage(EquipmentID,icon,data.IconID,quality,data.Quality,true);
			name.text=data.EquipName;
		}
	}
}

using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRSceneSelectEquip		***********************
//选择装备: 一个装备格可穿的物品(装备或宝物之一), 打开者设置

public class HRSceneSelectEquip : GTScene {

	public List<BagData> BagList;
	public List<EquipmentData> EquipmentList;
	public int Location;
	public string GeneralName;
}

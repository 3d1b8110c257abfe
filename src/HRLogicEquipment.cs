using UnityEngine;

//**************************		HRLogicEquipment		***********************
//装备

public class HRLogicEquipment : GTLogic {

	private static HRLogicEquipment mInstance;
	private int mEquipmentType1;

	public static HRLogicEquipment GetHRLogicEquipment(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicEquipment>();
		}
		return mInstance;
	}

	//装备界面打开时的分页
	public void SetEquipmentType1(int type){
		mEquipmentType1=type;
	}

	public int GetEquipmentType1(){
		return mEquipmentType1;
	}
}

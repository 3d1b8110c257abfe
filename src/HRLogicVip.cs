using UnityEngine;

//**************************		HRLogicVip		***********************
//VIP: 等级与经验

public class HRLogicVip : GTLogic {

	private static HRLogicVip mInstance;

	public static HRLogicVip GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicVip>();
		}
		return mInstance;
	}

	public int GetVIPLevel(){
		return HRLogicRole.GetInstance().GetMainRoleData().VipLevel;
	}
}

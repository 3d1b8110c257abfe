using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicRole		***********************
//主角数据, 登录时由服务器填入

public class HRLogicRole : GTLogic {

	private static HRLogicRole mInstance;
	private RoleData mMainRoleData=new RoleData();

	public static HRLogicRole GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicRole>();
		}
		return mInstance;
	}

	public RoleData GetMainRoleData(){
		return mMainRoleData;
	}

	public void SetMainRoleData(Dictionary<string,string> dic){
		mMainRoleData.RoleId=PublicFunction.GetLongFromDic(dic,"b");
		mMainRoleData.Name=PublicFunction.GetStringFromDic(dic,"c");
		mMainRoleData.Level=PublicFunction.GetIntFromDic(dic,"d");
		mMainRoleData.Sex=PublicFunction.GetIntFromDic(dic,"e");
		mMainRoleData.VipLevel=PublicFunction.GetIntFromDic(dic,"f");
		mMainRoleData.VipExp=PublicFunction.GetIntFromDic(dic,"g");
		mMainRoleData.Fight=PublicFunction.GetIntFromDic(dic,"h");
	}
}

/*
 * Holds the main role's data and icon red-dot flags; SetMainRoleData copies login fields into one
 * RoleData that other logic reads through GetMainRoleData, such as the RoleId sent in requests.
 */
using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicRole		***********************
//主角数据, 登录时由服务器填入

public class HRLogicRole : GTLogic {

	private static HRLogicRole mInstance;
	private RoleData mMainRoleData=new RoleData();
	private Dictionary<ROLEICONTYPE,bool> mDicRoleIconState=new Dictionary<ROLEICONTYPE,bool>();

	public static HRLogicRole GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicRole>();
		}
		return mInstance;
	}

	public RoleData GetMainRoleData(){
		return mMainRoleData;
	}

	//主角头像上的红点
	public void SetRoleIconStateByType(ROLEICONTYPE type,bool show){
		mDicRoleIconState[type]=show;
	}

	//主角的卡牌与头像: 按性别与星级
	public int GetRoleCardImageId(int sex,int star){
		// sex 1 and star 3 give 990103; the icon id for the same pair is 991103.
		return 990000+sex*100+star;
	}

	public int GetRoleIconImageId(int sex,int star){
		return 991000+sex*100+star;
	}

	public void SetMainRoleData(Dictionary<string,string> dic){
		// Key a is not read; RoleId is parsed as a long, and missing keys take whatever the
		// PublicFunction getters return.
		mMainRoleData.RoleId=PublicFunction.GetLongFromDic(dic,"b");
		mMainRoleData.Name=PublicFunction.GetStringFromDic(dic,"c");
		mMainRoleData.Level=PublicFunction.GetIntFromDic(dic,"d");
		mMainRoleData.Sex=PublicFunction.GetIntFromDic(dic,"e");
		mMainRoleData.VipLevel=PublicFunction.GetIntFromDic(dic,"f");
		mMainRoleData.VipExp=PublicFunction.GetIntFromDic(dic,"g");
		mMainRoleData.Fight=PublicFunction.GetIntFromDic(dic,"h");
	}
}

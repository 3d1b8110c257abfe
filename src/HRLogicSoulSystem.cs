using UnityEngine;
using PublicClass;

//**************************		HRLogicSoulSystem		***********************
//法则(魂)系统

public class HRLogicSoulSystem : GTLogic {

	private static HRLogicSoulSystem mInstance;
	private OPENSOULINFOWAY mOpenSoulInfoWay;

	public static HRLogicSoulSystem GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicSoulSystem>();
		}
		return mInstance;
	}

	//法则信息界面从哪里打开
	public void SetOpenSoulInfoWay(OPENSOULINFOWAY way){
		mOpenSoulInfoWay=way;
	}

	public OPENSOULINFOWAY GetOpenSoulInfoWay(){
		return mOpenSoulInfoWay;
	}
}

using UnityEngine;
using System.Collections.Generic;

//**************************		HRLogicBag		***********************
//背包: 物品数与容量, 登录后由服务器填入

public class HRLogicBag : GTLogic {

	private static HRLogicBag mInstance;
	private int mBagNum;
	private int mBagMax;
	private string mInitBagFunction;

	public static HRLogicBag GetHRLogicBag(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicBag>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessInitBag");
	}

	public bool GetBagIsFull(){
		return mBagMax>0 && mBagNum>=mBagMax;
	}

	public void SendInitBag(string returnFunction){
		mInitBagFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		MessageData msgData=new MessageData(SERVERMESSAGE.G_BAG_INIT,"ProcessInitBag",PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}

	private void ProcessInitBag(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			Dictionary<string,string> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			mBagNum=PublicFunction.GetIntFromDic(temp,"a");
			mBagMax=PublicFunction.GetIntFromDic(temp,"b");
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mInitBagFunction,resultData);
	}
}

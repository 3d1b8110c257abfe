/*
 * Tracks the roast-chicken state through two requests: SendRoastChickenInit fetches the state and
 * SendRoastChicken eats. Each Send stores the caller's return name, and the Process handler
 * updates mCanEat on success before forwarding the ResultData there.
 */
using UnityEngine;
using System.Collections.Generic;

//**************************		HRLogicMysteryShop		***********************
//神秘商店: 烤鸡 (每个开饭时段可吃一次)

public class HRLogicMysteryShop : GTLogic {

	private static HRLogicMysteryShop mInstance;
	private int mCanEat=0;//0 未到时间, 1 可以吃, 2 已吃
	private string mRoastChickenInitFunction;
	private string mRoastChickenFunction;

	public static HRLogicMysteryShop GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicMysteryShop>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessRoastChickenInit");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessRoastChicken");
	}

	public int GetCanEat(){
		return mCanEat;
	}

	public void SendRoastChickenInit(string returnFunction){
		mRoastChickenInitFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		// No fields are sent; the payload is the JSON of an empty dictionary.
		MessageData msgData=new MessageData(SERVERMESSAGE.G_MYSTERYSHOP_ROASTCHICKEN_INIT,"ProcessRoastChickenInit",PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}

	private void ProcessRoastChickenInit(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			Dictionary<string,string> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			// Stored as given, so its meaning follows the codes beside mCanEat.
			mCanEat=PublicFunction.GetIntFromDic(temp,"a");
		}
		// Forwarded on failure too, leaving mCanEat unchanged.
		NotificationCenter.DefaultCenter().PostNotification(this,mRoastChickenInitFunction,resultData);
	}

	public void SendRoastChicken(string returnFunction){
		mRoastChickenFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		MessageData msgData=new MessageData(SERVERMESSAGE.G_MYSTERYSHOP_ROASTCHICKEN_EAT,"ProcessRoastChicken",PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}

	private void ProcessRoastChicken(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			// Set to eaten from the result code alone; the reply body is not read.
			mCanEat=2;
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mRoastChickenFunction,resultData);
	}
}

/*
 * Handles VIP data and payment requests. VIP level and exp are stored on the main role's RoleData
 * rather than here, and are written there after a successful init or payment check. Every request
 * builds a string dictionary with short keys, serializes it and posts it through SendVipMessage.
 * Replies come back to the Process methods registered in OnRegesterNotification. Each of these
 * updates state only when Result is 0, then always posts the caller's return name with the
 * ResultData.
 */
using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicVip		***********************
//VIP: 等级与经验(存于主角数据), 充值项, 充值订单(由平台SDK支付)

public class HRLogicVip : GTLogic {

	private static HRLogicVip mInstance;
	/// <summary>
	/// Recharge options from the last successful init; the list is replaced whole, never merged.
	/// </summary>
	private List<Recharge> mListRecharge=new List<Recharge>();
	/// <summary>
	/// Empty until a fast-pay reply succeeds; a failed reply keeps the previous id.
	/// </summary>
	private string mCurrentOrderId=string.Empty;

	/// <summary>
	/// One return notification name per request kind; a newer request of the same kind overwrites
	/// it.
	/// </summary>
	private string mInitVipFunction;
	private string mVipFastPayFunction;
	private string mPaymentLoginFunction;

	public static HRLogicVip GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicVip>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessInitVip");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessVipFastPay");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessPaymentLogin");
	}

	public int GetVIPLevel(){
		// Read from the main role on each call, so it shows the last value written to RoleData.
		return HRLogicRole.GetInstance().GetMainRoleData().VipLevel;
	}

	public int GetVIPExp(){
		return HRLogicRole.GetInstance().GetMainRoleData().VipExp;
	}

	public List<Recharge> GetListRecharge(){
		// Returns the stored list itself. ProcessInitVip swaps in a new list instead of editing
		// this one, so a reference a screen holds stays on the old list after a re-init.
		return mListRecharge;
	}

	//最近一次SendVipFastPay得到的订单号
	public string GetCurrentOrderId(){
		return mCurrentOrderId;
	}

	//****************************			VIP初始化			*************************************

	public void SendInitVip(string returnFunction){
		mInitVipFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		SendVipMessage(SERVERMESSAGE.G_VIP_INIT,"ProcessInitVip",dic);
	}

	//a VIP等级, b VIP经验, c 充值项
	private void ProcessInitVip(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			Dictionary<string,Dictionary<string,Dictionary<string,string>>> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			// Top-level keys a and b hold level and exp; c holds the recharge rows.
			SetVipLevelAndExp(PublicFunction.GetIntFromDic(temp,"a"),PublicFunction.GetIntFromDic(temp,"b"));
			List<Recharge> list=new List<Recharge>();
			Dictionary<string,Dictionary<string,string>> rows=PublicFunction.GetDicFromDic(temp,"c");
			// A reply without c leaves an empty recharge list rather than keeping the old one.
			if(rows!=null){
				foreach(Dictionary<string,string> row in rows.Values){
					Recharge data=new Recharge();
					data.IconId=PublicFunction.GetIntFromDic(row,"a");
					data.Name=PublicFunction.GetStringFromDic(row,"b");
					data.Description=PublicFunction.GetStringFromDic(row,"c");
					data.Money=PublicFunction.GetStringFromDic(row,"d");
					data.State=PublicFunction.GetIntFromDic(row,"e");
					data.Gold=PublicFunction.GetIntFromDic(row,"f");
					data.Type=PublicFunction.GetStringFromDic(row,"g");
					list.Add(data);
				}
			}
			// The list is built locally and assigned at the end, so readers never see a
			// half-filled list.
			mListRecharge=list;
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mInitVipFunction,resultData);
	}

	//****************************			充值			*************************************

	//gold=0,type="0": 只取一个订单号(补交未完成的订单)
	public void SendVipFastPay(string returnFunction,int gold,string type,bool testMode){
		mVipFastPayFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		dic.Add("b",gold.ToString());
		dic.Add("c",type);
		// Field d is "1" in test mode and "0" otherwise.
		dic.Add("d",testMode?"1":"0");
		SendVipMessage(SERVERMESSAGE.G_VIP_FASTPAY,"ProcessVipFastPay",dic);
	}

	private void ProcessVipFastPay(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			Dictionary<string,string> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			// Field a of the reply is the order id that GetCurrentOrderId returns.
			mCurrentOrderId=PublicFunction.GetStringFromDic(temp,"a");
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mVipFastPayFunction,resultData);
	}

	//App Store的支付凭证交服务器验证: 0 成功, 1 凭证已失效, 其他 失败
	public void SendPaymentLogin(string orderId,string receipt,string returnFunction,bool isApp){
		mPaymentLoginFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		dic.Add("b",orderId);
		dic.Add("c",receipt);
		// Field d is "1" when isApp is true, otherwise "0".
		dic.Add("d",isApp?"1":"0");
		SendVipMessage(SERVERMESSAGE.G_VIP_PAYMENTLOGIN,"ProcessPaymentLogin",dic);
	}

	private void ProcessPaymentLogin(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		// Only Result 0 updates VIP level and exp. Other codes, such as 1 for an expired receipt,
		// go straight to the caller.
		if(resultData.Result==0){
			Dictionary<string,string> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			SetVipLevelAndExp(PublicFunction.GetIntFromDic(temp,"a"),PublicFunction.GetIntFromDic(temp,"b"));
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mPaymentLoginFunction,resultData);
	}

	private void SetVipLevelAndExp(int level,int exp){
		RoleData role=HRLogicRole.GetInstance().GetMainRoleData();
		// Writes into the shared RoleData, so GetVIPLevel and every other reader of the main role
		// see the new values at once.
		role.VipLevel=level;
		role.VipExp=exp;
	}

	private void SendVipMessage(SERVERMESSAGE message,string processFunction,Dictionary<string,string> dic){
		MessageData msgData=new MessageData(message,processFunction,PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}
}

/*
 * Drives the line-up requests: each Send method remembers the caller's return notification name,
 * posts a JSON request through SendPhpMessage, and the matching Process handler applies a
 * successful reply to the general, equipment or bag singletons before forwarding the ResultData to
 * that name. The initial load splits one reply into three row tables, while treasure change and
 * one-key equip update wear locations in place. HRLogicBag's init reply triggers SendInitArray, so
 * on that path line-up data arrives after the bag counts.
 */
using UnityEngine;
using System.Collections.Generic;

//**************************		HRLogicArray		***********************
//阵容: 上阵武将与其装备/宝物(登录取背包之后由服务器填入), 宝物变更, 一键装备

public class HRLogicArray : GTLogic {

	private static HRLogicArray mInstance;
	private float mCardFirst;
	private string mInitArrayFunction;
	private string mTreasureChangeFunction;
	private string mOneKeyEquipFunction;

	public static HRLogicArray GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicArray>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		// The observer names match both the handler method names below and the process names
		// passed in MessageData, so renaming one side alone breaks reply delivery.
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessInitArray");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessTreasureChange");
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessOneKeyEquip");
	}

	//装备界面卡片列表的位置
	public void setCardFirst(float first){
		mCardFirst=first;
	}

	public float getCardFirst(){
		return mCardFirst;
	}

	//****************************			阵容数据			*************************************

	//回复 da: a 上阵武将, b 装备, c 宝物 (各为行的数组)
	public void SendInitArray(string returnFunction){
		// One pending return name per request kind: a second call before the reply overwrites it,
		// and both replies then go to the latest name.
		mInitArrayFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		SendArrayMessage(SERVERMESSAGE.G_ARRAY_INIT,"ProcessInitArray",dic);
	}

	private void ProcessInitArray(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		// Result 0 is success; the reply is forwarded to the return name even on failure, with the
		// stored lists left untouched.
		if(resultData.Result==0){
			Dictionary<string,Dictionary<string,Dictionary<string,string>>> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			// Each setter clears its list first and leaves it empty when given null, so a reply
			// without a table wipes that list.
			HRLogicMilitaryGeneral.GetHRLogicMilitaryGeneral().SetListGeneralData(PublicFunction.GetDicFromDic(temp,"a"));
			HRLogicEquipment.GetHRLogicEquipment().SetListEquipmentData(PublicFunction.GetDicFromDic(temp,"b"));
			HRLogicBag.GetHRLogicBag().SetListBagData(PublicFunction.GetDicFromDic(temp,"c"));
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mInitArrayFunction,resultData);
	}

	//****************************			宝物变更			*************************************

	//把宝物bagId穿到阵容位置location上(同类的旧宝物卸下)
	public void SendTreasureChange(int location,int bagId,string returnFunction){
		mTreasureChangeFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",location.ToString());
		dic.Add("b",bagId.ToString());
		SendArrayMessage(SERVERMESSAGE.G_ARRAY_TREASURECHANGE,"ProcessTreasureChange",dic);
	}

	//回复 da: a 位置, b 宝物id
	private void ProcessTreasureChange(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			Dictionary<string,string> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			// Uses the ids echoed by the server rather than the request arguments, so the local
			// state matches what the server applied.
			HRLogicBag.GetHRLogicBag().SetBag2DataUseByIDAndLocation(PublicFunction.GetIntFromDic(temp,"b"),PublicFunction.GetIntFromDic(temp,"a"),string.Empty);
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mTreasureChangeFunction,resultData);
	}

	//****************************			一键装备			*************************************

	//equipIds: 装备实例id以_连接, 依次穿到location上(每件替换同部位的旧装备)
	public void SendOneKeyEquip(string equipIds,int location,string returnFunction){
		mOneKeyEquipFunction=returnFunction;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",location.ToString());
		dic.Add("b",equipIds);
		SendArrayMessage(SERVERMESSAGE.G_ARRAY_ONEKEYEQUIP,"ProcessOneKeyEquip",dic);
	}

	//回复 da: a 位置, b 穿上的装备id(_连接)
	private void ProcessOneKeyEquip(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		if(resultData.Result==0){
			Dictionary<string,string> temp;
			PublicFunction.DecodeJson(resultData.JsonData,out temp);
			int location=PublicFunction.GetIntFromDic(temp,"a");
			// The b field splits on '_': "12_15" places item 12 and then item 15 at location, each
			// unequipping the item of the same part already there.
			foreach(int equipId in PublicFunction.GetListIntBySplitString(PublicFunction.GetStringFromDic(temp,"b"),'_')){
				HRLogicEquipment.GetHRLogicEquipment().SetEquipmentUseByIDAndLocation(equipId,location,string.Empty);
			}
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mOneKeyEquipFunction,resultData);
	}

	/// <summary>
	/// Wraps dic as JSON; processFunction names the handler the reply is posted to, which must also
	/// be registered in OnRegesterNotification.
	/// </summary>
	private void SendArrayMessage(SERVERMESSAGE message,string processFunction,Dictionary<string,string> dic){
		MessageData msgData=new MessageData(message,processFunction,PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}
}

/*
 * Keeps the bag's item count and capacity and the treasure rows. SendInitBag asks for the counts;
 * on success ProcessInitBag stores them and then requests the line-up, whose reply calls
 * SetListBagData with the treasure rows. GetListBagData fills type and quality from the equipment
 * table and returns a sorted copy, and SetBag2DataUseByIDAndLocation moves a treasure onto a
 * line-up slot.
 */
using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicBag		***********************
//背包: 物品数与容量, 登录后由服务器填入; 宝物(兵书/战马, 穿戴的在内)由HRLogicArray的阵容数据填入

public class HRLogicBag : GTLogic {

	private static HRLogicBag mInstance;
	private int mBagNum;
	private int mBagMax;
	private string mInitBagFunction;
	private List<BagData> mListBagData=new List<BagData>();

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
		// Capacity 0 means counts not loaded yet, so the bag is never full then; with a capacity
		// of 100, a count of 100 or more is full.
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
			//背包之后取阵容(武将, 装备, 宝物)
			HRLogicArray.GetInstance().SendInitArray(string.Empty);
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mInitBagFunction,resultData);
	}

	//****************************			宝物			*************************************

	//宝物(穿戴的在内), 好的在前: 品质高的在前, 同品质等级高的在前; 种类(3 兵书, 4 战马)与品质取自装备表
	public List<BagData> GetListBagData(int table,int type){
		foreach(BagData data in mListBagData){
			EquipmentData xml=HRXmlEquipment.GetInstance().GetEquipmentDataforID(data.GoodsId);
			if(xml!=null){
				// Place 5 gives GoodsType 3 and Place 6 gives 4; items missing from the table keep
				// their earlier type and quality.
				data.GoodsType=xml.Place-2;
				data.GoodsQuality=xml.Quality;
			}
		}
		// Sorting a new list keeps mListBagData's order, but the BagData objects are shared, so
		// the refreshed fields show through both.
		List<BagData> list=new List<BagData>(mListBagData);
		// Quality descending, then level descending, then instance id ascending: quality 5 at
		// level 1 precedes quality 4 at level 9, and two quality 5 level 3 items order by Id.
		list.Sort(delegate(BagData a,BagData b){
			if(a.GoodsQuality!=b.GoodsQuality){
				return b.GoodsQuality.CompareTo(a.GoodsQuality);
			}
			return a.GoodsLv!=b.GoodsLv?b.GoodsLv.CompareTo(a.GoodsLv):a.Id.CompareTo(b.Id);
		});
		return list;
	}

	public List<BagData> GetListBag2Data(){
		return GetListBagData(2,1);
	}

	//宝物bagId穿到阵容位置location上: 一个位置的兵书/战马各只有一件, 原来的卸下
	public void SetBag2DataUseByIDAndLocation(int bagId,int location,string generalName){
		BagData bag=mListBagData.Find(delegate(BagData data){ return data.Id==bagId; });
		if(bag==null){
			return;
		}
		// Clears WhereId on any item at location with the same Place, then places bag; with
		// location 0 every match is already idle, so the call just unequips bag.
		int place=HRXmlEquipment.GetInstance().GetEquipmentDataforID(bag.GoodsId).Place;
		foreach(BagData data in mListBagData){
			if(data.WhereId==location && HRXmlEquipment.GetInstance().GetEquipmentDataforID(data.GoodsId).Place==place){
				data.WhereId=0;
			}
		}
		bag.WhereId=location;
	}

	//行: a 实例id, b 宝物id, c 穿戴者的阵容位置(0 = 空闲), d 等级
	public void SetListBagData(Dictionary<string,Dictionary<string,string>> rows){
		// Replaced wholesale; null rows leave the list empty. Row keys are ignored and only the
		// values are read.
		mListBagData.Clear();
		if(rows==null){
			return;
		}
		foreach(Dictionary<string,string> row in rows.Values){
			BagData data=new BagData();
			data.Id=PublicFunction.GetIntFromDic(row,"a");
			data.GoodsId=PublicFunction.GetIntFromDic(row,"b");
			data.WhereId=PublicFunction.GetIntFromDic(row,"c");
			data.GoodsLv=PublicFunction.GetIntFromDic(row,"d");
			mListBagData.Add(data);
		}
	}
}

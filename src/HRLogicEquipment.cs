/*
 * Holds owned equipment rows, worn ones included, loaded from the line-up reply.
 * SetListEquipmentData rebuilds the list, GetListEquipmentData fills table fields into the stored
 * items and returns a sorted copy, and SetEquipmentUseByIDAndLocation moves one item onto a
 * line-up slot while unequipping whatever occupied the same part there.
 */
using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicEquipment		***********************
//装备: 拥有的装备(穿戴的在内), 由HRLogicArray的阵容数据填入

public class HRLogicEquipment : GTLogic {

	private static HRLogicEquipment mInstance;
	private int mEquipmentType1;
	private int mRootNum;
	private List<EquipmentData> mListEquipmentData=new List<EquipmentData>();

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

	//装备界面上次选中的阵容位置, 0 = 没有
	public void setRootNum(int location){
		mRootNum=location;
	}

	public int getRootNum(){
		return mRootNum;
	}

	//全部装备(穿戴的在内), 好的在前: 品阶高的在前, 同品阶等级高的在前; 部位/品质/名字/图片取自装备表
	public List<EquipmentData> GetListEquipmentData(int table,int type){
		foreach(EquipmentData data in mListEquipmentData){
			EquipmentData xml=HRXmlEquipment.GetInstance().GetEquipmentDataforID(data.EquipMainId);
			if(xml!=null){
				data.Place=xml.Place;
				data.Quality=xml.Quality;
				data.EquipQuaLevel=xml.EquipQuaLevel;
				data.EquipName=xml.EquipName;
				data.ImageID=xml.ImageID;
				data.IconID=xml.IconID;
			}
		}
		// A new list is sorted, so stored order is kept, but the filled table fields live on the
		// shared objects.
		List<EquipmentData> list=new List<EquipmentData>(mListEquipmentData);
		// Grade descending, then level descending, then instance id ascending, so a higher
		// EquipQuaLevel always comes first regardless of level.
		list.Sort(delegate(EquipmentData a,EquipmentData b){
			if(a.EquipQuaLevel!=b.EquipQuaLevel){
				return b.EquipQuaLevel.CompareTo(a.EquipQuaLevel);
			}
			return a.GoodsLv!=b.GoodsLv?b.GoodsLv.CompareTo(a.GoodsLv):a.EquipID.CompareTo(b.EquipID);
		});
		return list;
	}

	//装备equipId穿到阵容位置location上: 一个位置的一个部位只有一件, 原来的卸下
	public void SetEquipmentUseByIDAndLocation(int equipId,int location,string generalName){
		EquipmentData equip=mListEquipmentData.Find(delegate(EquipmentData data){ return data.EquipID==equipId; });
		if(equip==null){
			return;
		}
		int place=HRXmlEquipment.GetInstance().GetEquipmentDataforID(equip.EquipMainId).Place;
		foreach(EquipmentData data in mListEquipmentData){
			// EquipmentID holds the wearer's line-up slot, 0 when unworn; the item itself may
			// match too and is reset before being placed.
			if(data.EquipmentID==location && HRXmlEquipment.GetInstance().GetEquipmentDataforID(data.EquipMainId).Place==place){
				data.EquipmentID=0;
			}
		}
		// With location 0 every match is already 0, so the call just leaves equip unworn.
		equip.EquipmentID=location;
	}

	//行: a 实例id, b 装备id, c 穿戴者的阵容位置(0 = 未穿戴), d 等级
	public void SetListEquipmentData(Dictionary<string,Dictionary<string,string>> rows){
		// Cleared first, so null rows leave the list empty.
		mListEquipmentData.Clear();
		if(rows==null){
			return;
		}
		foreach(Dictionary<string,string> row in rows.Values){
			EquipmentData data=new EquipmentData();
			data.EquipID=PublicFunction.GetIntFromDic(row,"a");
			data.EquipMainId=PublicFunction.GetIntFromDic(row,"b");
			data.EquipmentID=PublicFunction.GetIntFromDic(row,"c");
			data.GoodsLv=PublicFunction.GetIntFromDic(row,"d");
			mListEquipmentData.Add(data);
		}
	}
}

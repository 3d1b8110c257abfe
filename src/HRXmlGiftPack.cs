/*
 * Loads one XML gift table into four integer-keyed lookups and answers reads from them.
 * LoadXmlData empties all four dictionaries and then walks the top-level elements. Each element
 * first has its Goods children read by ReadGift, and its tag name then picks the dictionary and
 * the attribute used as the key. The four public getters share Find, which turns a missing key
 * into null. GetInstance creates the single object on first use, and GetXmlPath and LoadXmlData
 * override members of the HRXmlData base.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using PublicClass;

//**************************		HRXmlGiftPack		***********************
//礼包表: 在线奖励(0..7)、签到(第1..7天)、开服礼包(第1..7天)、等级礼包(10..50级)

public class HRXmlGiftPack : HRXmlData {

	private static HRXmlGiftPack mInstance;
	/// <summary>
	/// Keyed by the row's N attribute, not by Time, so the wait in seconds is only carried inside
	/// the stored data.
	/// </summary>
	private Dictionary<int,GiftRankData> mDicOnline=new Dictionary<int,GiftRankData>();
	private Dictionary<int,GiftRankData> mDicRegistration=new Dictionary<int,GiftRankData>();
	private Dictionary<int,GiftRankData> mDicOpenServer=new Dictionary<int,GiftRankData>();
	private Dictionary<int,GiftRankData> mDicLevel=new Dictionary<int,GiftRankData>();

	public static HRXmlGiftPack GetInstance(){
		if(mInstance==null){
			mInstance=new HRXmlGiftPack();
		}
		return mInstance;
	}

	protected override string GetXmlPath(){
		return "Xml/HRXmlGiftPack.xml";
	}

	protected override void LoadXmlData(XmlElement root){
		// Emptying first makes a reload replace the tables rather than merge into them; without
		// it, rows deleted from the XML would stay readable.
		mDicOnline.Clear();
		mDicRegistration.Clear();
		mDicOpenServer.Clear();
		mDicLevel.Clear();
		foreach(XmlNode node in root.ChildNodes){
			XmlElement element=node as XmlElement;
			if(element==null){
				continue;
			}
			// ReadGift runs before the tag test, so an element with an unknown name is still
			// parsed and then dropped.
			GiftRankData data=ReadGift(element);
			if(element.Name=="Online"){
				data.Time=ReadInt(element,"Time");
				// The indexer is used instead of Add, so a repeated N keeps the later row rather
				// than throwing.
				mDicOnline[ReadInt(element,"N")]=data;
			}
			else if(element.Name=="Registration"){
				data.Days=ReadInt(element,"Day");
				mDicRegistration[data.Days]=data;
			}
			else if(element.Name=="OpenServer"){
				data.Days=ReadInt(element,"Day");
				mDicOpenServer[data.Days]=data;
			}
			else if(element.Name=="LevelGift"){
				data.Levels=ReadInt(element,"Level");
				mDicLevel[data.Levels]=data;
			}
		}
	}

	//在线奖励: 第n个(0..7)
	public GiftRankData GetRwardDataeDicnums(int n){
		return Find(mDicOnline,n);
	}

	//签到: 第day天
	public GiftRankData GetRegistrationDataforDay(int day){
		return Find(mDicRegistration,day);
	}

	//开服礼包: 第day天
	public GiftRankData GetGiftPackDataforDays(int day){
		return Find(mDicOpenServer,day);
	}

	//等级礼包: level级
	public GiftRankData GetGiftPackDataforLevels(int level){
		return Find(mDicLevel,level);
	}

	/// <summary>
	/// TryGetValue avoids a KeyNotFoundException, so callers must null-check the result instead of
	/// catching.
	/// </summary>
	private static GiftRankData Find(Dictionary<int,GiftRankData> dic,int key){
		GiftRankData data;
		if(dic.TryGetValue(key,out data)){
			return data;
		}
		return null;
	}

	//一行礼包: 子元素 <Goods Id="" Num=""/>
	private static GiftRankData ReadGift(XmlElement element){
		GiftRankData data=new GiftRankData();
		foreach(XmlNode child in element.ChildNodes){
			XmlElement goods=child as XmlElement;
			// Text and comment nodes and any tag other than Goods are skipped; a row with no Goods
			// yields an empty GiftList, not null.
			if(goods==null || goods.Name!="Goods"){
				continue;
			}
			GiftPackData pack=new GiftPackData();
			pack.GoodsId=ReadInt(goods,"Id");
			pack.GoodsNum=ReadInt(goods,"Num");
			data.GiftList.Add(pack);
		}
		return data;
	}
}

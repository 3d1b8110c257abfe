/*
 * Reads Vip rows and ArmyCorpDuplicate rows from one XML file. Each Vip row yields a welfare gift
 * keyed by its level, a privilege page made of its Line texts and, if it has Exp, a threshold
 * entry for the next level. Pages and thresholds are collected in sorted dictionaries during the
 * pass and copied into lists at the end, so list order follows level whatever the row order in the
 * file. The list getters hand out the internal lists themselves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using PublicClass;

//**************************		HRXmlVip		***********************
//VIP表: 每级福利、升级经验、特权说明页、军团副本图标

public class HRXmlVip : HRXmlData {

	private static HRXmlVip mInstance;
	private Dictionary<int,GiftRankData> mDicWelfare=new Dictionary<int,GiftRankData>();
	/// <summary>
	/// Ascending by level, holding only the Vip rows that have an Exp attribute.
	/// </summary>
	private List<VipDic> mListVipDic=new List<VipDic>();
	/// <summary>
	/// One page per Vip row, in ascending level; a page's index equals its VIP level only when the
	/// levels run 0, 1, 2 and so on without gaps.
	/// </summary>
	private List<VipDic> mListReachargeLable=new List<VipDic>();
	private Dictionary<int,ArmyCorpDuplicateData> mDicArmyCorpDuplicate=new Dictionary<int,ArmyCorpDuplicateData>();

	public static HRXmlVip GetInstance(){
		if(mInstance==null){
			mInstance=new HRXmlVip();
		}
		return mInstance;
	}

	protected override string GetXmlPath(){
		return "Xml/HRXmlVip.xml";
	}

	protected override void LoadXmlData(XmlElement root){
		mDicWelfare.Clear();
		mListVipDic.Clear();
		mListReachargeLable.Clear();
		mDicArmyCorpDuplicate.Clear();
		// Sorted by level key; a repeated level overwrites the earlier entry.
		SortedDictionary<int,VipDic> levels=new SortedDictionary<int,VipDic>();
		SortedDictionary<int,VipDic> pages=new SortedDictionary<int,VipDic>();
		foreach(XmlNode node in root.ChildNodes){
			XmlElement element=node as XmlElement;
			if(element==null){
				continue;
			}
			if(element.Name=="Vip"){
				//<Vip Level="0" Exp="10"> 达到下一级的经验; 子元素 Goods(福利) 与 Line(特权说明)
				int level=ReadInt(element,"Level");
				GiftRankData welfare=new GiftRankData();
				welfare.Levels=level;
				VipDic page=new VipDic();
				page.LevelsNum=level;
				foreach(XmlNode child in element.ChildNodes){
					XmlElement item=child as XmlElement;
					if(item==null){
						continue;
					}
					if(item.Name=="Goods"){
						GiftPackData pack=new GiftPackData();
						pack.GoodsId=ReadInt(item,"Id");
						pack.GoodsNum=ReadInt(item,"Num");
						welfare.GiftList.Add(pack);
					}
					else if(item.Name=="Line"){
						page.Vipdic.Add(item.InnerText);
					}
				}
				mDicWelfare[level]=welfare;
				pages[level]=page;
				if(element.HasAttribute("Exp")){
					VipDic dic=new VipDic();
					// LevelsNum is level+1 because Exp is the amount needed to reach the next
					// level: Level 0 with Exp 10 gives LevelsNum 1 and LevelsExp 10.
					dic.LevelsNum=level+1;
					dic.LevelsExp=ReadInt(element,"Exp");
					levels[level]=dic;
				}
			}
			else if(element.Name=="ArmyCorpDuplicate"){
				ArmyCorpDuplicateData data=new ArmyCorpDuplicateData();
				data.CopyId=ReadInt(element,"CopyId");
				data.Iconid=ReadInt(element,"Iconid");
				data.IconName=element.GetAttribute("IconName");
				data.Siver=ReadInt(element,"Siver");
				mDicArmyCorpDuplicate[data.CopyId]=data;
			}
		}
		// The copy happens after the loop so every row is already sorted into place.
		mListVipDic.AddRange(levels.Values);
		mListReachargeLable.AddRange(pages.Values);
	}

	//VIP等级的福利礼包
	public GiftRankData GetVipWelfareForLevel(int vipLevel){
		GiftRankData data;
		if(mDicWelfare.TryGetValue(vipLevel,out data)){
			return data;
		}
		return null;
	}

	//第i项: LevelsNum=i+1, LevelsExp=升到VIP i+1 的经验
	public List<VipDic> GetVipDic(){
		// The stored list is returned, so a caller's changes show in later reads and a reload
		// clears it.
		return mListVipDic;
	}

	//特权说明页, 下标 = VIP等级
	public List<VipDic> GetReachargeLable(){
		return mListReachargeLable;
	}

	//军团副本的图标/名字/银两
	public ArmyCorpDuplicateData GetArmyCorpDuplicatedataForid(int copyId){
		ArmyCorpDuplicateData data;
		if(mDicArmyCorpDuplicate.TryGetValue(copyId,out data)){
			return data;
		}
		return null;
	}
}

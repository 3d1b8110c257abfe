/*
 * Loads the soul table (type names, attribute descriptions, soul templates with their devour exp
 * and name/image, and per-level exp curves) and computes levels from it. LevelExp rows are
 * expanded at load time into MAXLEVEL-long arrays keyed by LevelExpKey. GetCurrentLevelExp reads
 * one entry, falling back to the type-0 curve, and GetSoulLevelByEXP spends exp against it level
 * by level. GetRuleAttriDataByIdOnly merges an owned instance from HRLogicSoulSystem with its
 * template into a new object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using PublicClass;

//**************************		HRXmlSoulSystem		***********************
//命格表: 类型名(1..9, 9 = 无属性)、命格(50001..)、属性说明、每级经验

public class HRXmlSoulSystem : HRXmlData {

	/// <summary>
	/// Sets both the length of each exp array (indexes 0..49) and the level cap in
	/// GetSoulLevelByEXP.
	/// </summary>
	public const int MAXLEVEL=50;

	private static HRXmlSoulSystem mInstance;
	private Dictionary<int,string> mDicTypeName=new Dictionary<int,string>();
	private Dictionary<int,string> mDicAttriDescription=new Dictionary<int,string>();
	private Dictionary<int,SoulSystemData> mDicSoul=new Dictionary<int,SoulSystemData>();		//命格模板, 键 = SoulId
	private Dictionary<int,int> mDicSoulExp=new Dictionary<int,int>();						//吞噬给的经验
	private Dictionary<int,XmlRuleAttributeData> mDicSoulAttribute=new Dictionary<int,XmlRuleAttributeData>();
	/// <summary>
	/// Example: type 3 with 2 stars gives key 302. Keys stay distinct only while stars is 0..99.
	/// </summary>
	private Dictionary<int,int[]> mDicLevelExp=new Dictionary<int,int[]>();					//键 = type*100+stars, type 0 = 所有类型

	public static HRXmlSoulSystem GetInstance(){
		if(mInstance==null){
			mInstance=new HRXmlSoulSystem();
		}
		return mInstance;
	}

	protected override string GetXmlPath(){
		return "Xml/HRXmlSoulSystem.xml";
	}

	protected override void LoadXmlData(XmlElement root){
		mDicTypeName.Clear();
		mDicAttriDescription.Clear();
		mDicSoul.Clear();
		mDicSoulExp.Clear();
		mDicSoulAttribute.Clear();
		mDicLevelExp.Clear();
		foreach(XmlNode node in root.ChildNodes){
			XmlElement element=node as XmlElement;
			if(element==null){
				continue;
			}
			if(element.Name=="Type"){
				mDicTypeName[ReadInt(element,"Id")]=element.GetAttribute("Name");
			}
			else if(element.Name=="Attri"){
				mDicAttriDescription[ReadInt(element,"Id")]=element.GetAttribute("Description");
			}
			else if(element.Name=="Soul"){
				SoulSystemData data=new SoulSystemData();
				data.SoulId=ReadInt(element,"Id");
				data.Type=ReadInt(element,"Type");
				data.Stars=ReadInt(element,"Stars");
				data.Name=element.GetAttribute("Name");
				data.ImageId=ReadInt(element,"ImageId");
				data.AttriId=ReadInt(element,"AttriId");
				data.AttriValue=ReadInt(element,"AttriValue");
				mDicSoul[data.SoulId]=data;
				// Devour exp and the name/image pair go into their own dictionaries under the same
				// SoulId, so all three lookups share one key.
				mDicSoulExp[data.SoulId]=ReadInt(element,"Exp");
				XmlRuleAttributeData attribute=new XmlRuleAttributeData();
				attribute.Name=data.Name;
				attribute.ImageId=data.ImageId;
				mDicSoulAttribute[data.SoulId]=attribute;
			}
			else if(element.Name=="LevelExp"){
				//第level级升到level+1级的经验 = Base + Step * level
				int baseExp=ReadInt(element,"Base");
				int step=ReadInt(element,"Step");
				int[] exps=new int[MAXLEVEL];
				for(int i=0;i<MAXLEVEL;i++){
					// Worked example: Base 100, Step 20 gives exps[0]=100, exps[1]=120 and
					// exps[49]=1080.
					exps[i]=baseExp+step*i;
				}
				// A repeated Type/Stars pair replaces the earlier curve.
				mDicLevelExp[LevelExpKey(ReadInt(element,"Type"),ReadInt(element,"Stars"))]=exps;
			}
		}
	}

	//吞噬该命格得到的经验
	public int GetRuleExpBuyRuleId(int soulId){
		int exp;
		if(mDicSoulExp.TryGetValue(soulId,out exp)){
			return exp;
		}
		return 0;
	}

	//类型名
	public string GetRuleTypeNameByTypeId(int type){
		string name;
		if(mDicTypeName.TryGetValue(type,out name)){
			return name;
		}
		return "";
	}

	//属性说明
	public string GetRuleAttriDescriptionByAttriId(int attriId){
		string description;
		if(mDicAttriDescription.TryGetValue(attriId,out description)){
			return description;
		}
		return "";
	}

	//从level级加上exp经验后到达的等级(最高50)
	public int GetSoulLevelByEXP(int type,int exp,int stars,int level){
		// Trace with Base 100, Step 20, level 0 and exp 250: pay 100 to reach level 1 (150 left),
		// pay 120 to reach level 2 (30 left), then 140 is more than 30, so it returns 2. The
		// leftover exp is not returned.
		while(level<MAXLEVEL){
			int need=GetCurrentLevelExp(type,level,stars);
			// need<=0 stops the loop when no curve exists; without it a zero cost would raise the
			// level straight to MAXLEVEL.
			if(need<=0 || exp<need){
				break;
			}
			exp=exp-need;
			level++;
		}
		return level;
	}

	//从level级升到level+1级需要的经验
	public int GetCurrentLevelExp(int type,int level,int stars){
		// Levels outside 0..49, including the cap of 50, give 0 instead of indexing past the
		// array.
		if(level<0 || level>=MAXLEVEL){
			return 0;
		}
		int[] exps;
		// The curve for the exact type is tried first, then the type-0 curve shared by all types;
		// if neither exists the result is 0.
		if(mDicLevelExp.TryGetValue(LevelExpKey(type,stars),out exps) || mDicLevelExp.TryGetValue(LevelExpKey(0,stars),out exps)){
			return exps[level];
		}
		return 0;
	}

	//命格的名字和图片
	public XmlRuleAttributeData GetRuleAttributeValueByRuleId(int soulId){
		XmlRuleAttributeData data;
		if(mDicSoulAttribute.TryGetValue(soulId,out data)){
			return data;
		}
		return null;
	}

	//角色拥有的法则(实例id)的全部数据: 表里的名字、图片、属性, 加上等级与经验
	public SoulSystemData GetRuleAttriDataByIdOnly(int idOnly){
		// Returns null when HRLogicSoulSystem has no such instance or when its SoulId is not in
		// the loaded table.
		SoulSystemData owned=HRLogicSoulSystem.GetInstance().GetSoulSystemDataById(idOnly);
		SoulSystemData template;
		if(owned==null || !mDicSoul.TryGetValue(owned.SoulId,out template)){
			return null;
		}
		// A fresh object is built so that neither the owned instance nor the template is changed.
		SoulSystemData data=new SoulSystemData();
		data.Id=owned.Id;
		data.SoulId=owned.SoulId;
		data.Type=owned.Type;
		data.Stars=owned.Stars;
		data.Level=owned.Level;
		data.ExpNow=owned.ExpNow;
		data.AllExp=owned.AllExp;
		data.Name=template.Name;
		data.ImageId=template.ImageId;
		data.AttriId=template.AttriId;
		// Scales linearly with level: a template value of 10 at Level 3 gives 40.
		data.AttriValue=template.AttriValue*(owned.Level+1);
		//满级时用最后一级的经验, 不为0
		data.ExpTotal=GetCurrentLevelExp(owned.Type,System.Math.Min(owned.Level,MAXLEVEL-1),owned.Stars);
		return data;
	}

	/// <summary>
	/// Combines type and stars into one dictionary key for the level-exp curves.
	/// </summary>
	private static int LevelExpKey(int type,int stars){
		return type*100+stars;
	}
}

/*
 * Reads General rows and Correlation rows from one XML file into two dictionaries and serves
 * lookups by id. Each General row copies its Id into both Id and GeneralId and stores six
 * correlation ids, which callers can turn into names through GetCorrelationNameForID. A missing
 * general gives null, while a missing correlation name gives an empty string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using PublicClass;

//**************************		HRXmlMilitaryGeneral		***********************
//武将表(1001..) 与羁绊名(Correlation 1..6)

public class HRXmlMilitaryGeneral : HRXmlData {

	private static HRXmlMilitaryGeneral mInstance;
	private Dictionary<int,MilitaryGeneralData> mDicGeneral=new Dictionary<int,MilitaryGeneralData>();
	private Dictionary<int,string> mDicCorrelation=new Dictionary<int,string>();

	public static HRXmlMilitaryGeneral GetInstance(){
		if(mInstance==null){
			mInstance=new HRXmlMilitaryGeneral();
		}
		return mInstance;
	}

	protected override string GetXmlPath(){
		return "Xml/HRXmlMilitaryGeneral.xml";
	}

	protected override void LoadXmlData(XmlElement root){
		// Both tables are emptied so a reload does not keep rows removed from the file.
		mDicGeneral.Clear();
		mDicCorrelation.Clear();
		foreach(XmlNode node in root.ChildNodes){
			XmlElement element=node as XmlElement;
			if(element==null){
				continue;
			}
			if(element.Name=="General"){
				MilitaryGeneralData data=new MilitaryGeneralData();
				data.Id=ReadInt(element,"Id");
				// Only the table fields are set here; Star, Lv, Camp, HP and the other stats stay
				// 0 until other code fills them.
				data.GeneralId=data.Id;
				data.Name=element.GetAttribute("Name");
				data.Quality=ReadInt(element,"Quality");
				data.IconImageID=ReadInt(element,"IconImageID");
				data.COR1ID=ReadInt(element,"COR1ID");
				data.COR2ID=ReadInt(element,"COR2ID");
				data.COR3ID=ReadInt(element,"COR3ID");
				data.COR4ID=ReadInt(element,"COR4ID");
				data.COR5ID=ReadInt(element,"COR5ID");
				data.COR6ID=ReadInt(element,"COR6ID");
				// A repeated Id replaces the earlier general instead of throwing.
				mDicGeneral[data.Id]=data;
			}
			else if(element.Name=="Correlation"){
				mDicCorrelation[ReadInt(element,"Id")]=element.GetAttribute("Name");
			}
		}
	}

	//按id取武将, 没有返回null
	public MilitaryGeneralData GetGeneralDataForID(int id){
		MilitaryGeneralData data;
		if(mDicGeneral.TryGetValue(id,out data)){
			return data;
		}
		return null;
	}

	//羁绊名, 没有(0)返回""
	public string GetCorrelationNameForID(int corId){
		string name;
		if(mDicCorrelation.TryGetValue(corId,out name)){
			return name;
		}
		// Returning an empty string lets a label be assigned directly, without a null check.
		return "";
	}
}

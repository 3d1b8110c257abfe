/*
 * Equipment and treasure table loaded through HRXmlData; each Equipment element becomes an
 * EquipmentData keyed by its Id. A lookup returns null when the id is absent, and HRLogicTips
 * relies on that to tell equipment from other goods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using PublicClass;

//**************************		HRXmlEquipment		***********************
//装备表(装备 20001.. 与宝物 30001..)

public class HRXmlEquipment : HRXmlData {

	private static HRXmlEquipment mInstance;
	private Dictionary<int,EquipmentData> mDicEquipment=new Dictionary<int,EquipmentData>();

	public static HRXmlEquipment GetInstance(){
		if(mInstance==null){
			mInstance=new HRXmlEquipment();
		}
		return mInstance;
	}

	protected override string GetXmlPath(){
		return "Xml/HRXmlEquipment.xml";
	}

	protected override void LoadXmlData(XmlElement root){
		// Cleared first, so a reload keeps only the rows from the new file.
		mDicEquipment.Clear();
		foreach(XmlNode node in root.ChildNodes){
			XmlElement element=node as XmlElement;
			// Elements with other names, and nodes that are not elements, such as comments, are
			// skipped.
			if(element==null || element.Name!="Equipment"){
				continue;
			}
			EquipmentData data=new EquipmentData();
			int id=ReadInt(element,"Id");
			data.EquipMainId=id;
			data.EquipName=element.GetAttribute("EquipName");
			data.Place=ReadInt(element,"Place");
			data.Quality=ReadInt(element,"Quality");
			data.EquipQuaLevel=ReadInt(element,"EquipQuaLevel");
			data.ImageID=ReadInt(element,"ImageID");
			data.IconID=ReadInt(element,"IconID");
			// Indexer assignment, so a duplicate Id keeps the last row instead of throwing.
			mDicEquipment[id]=data;
		}
	}

	//按id取装备/宝物, 没有返回null
	public EquipmentData GetEquipmentDataforID(int id){
		EquipmentData data;
		if(mDicEquipment.TryGetValue(id,out data)){
			return data;
		}
		return null;
	}
}

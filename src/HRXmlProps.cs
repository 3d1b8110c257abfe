/*
 * Loads Props rows from one XML file into a dictionary keyed by item id and returns them by id, or
 * null when the id is absent. Elements with any other tag are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using PublicClass;

//**************************		HRXmlProps		***********************
//道具表(40001..)

public class HRXmlProps : HRXmlData {

	private static HRXmlProps mInstance;
	private Dictionary<int,PropsData> mDicProps=new Dictionary<int,PropsData>();

	public static HRXmlProps GetInstance(){
		if(mInstance==null){
			mInstance=new HRXmlProps();
		}
		return mInstance;
	}

	protected override string GetXmlPath(){
		return "Xml/HRXmlProps.xml";
	}

	protected override void LoadXmlData(XmlElement root){
		// Emptied first so a reload replaces the table.
		mDicProps.Clear();
		foreach(XmlNode node in root.ChildNodes){
			XmlElement element=node as XmlElement;
			if(element==null || element.Name!="Props"){
				continue;
			}
			PropsData data=new PropsData();
			data.ItemID=ReadInt(element,"Id");
			data.Name=element.GetAttribute("Name");
			data.Quality=ReadInt(element,"Quality");
			data.ImageID=ReadInt(element,"ImageID");
			// A later row with the same Id replaces the earlier one.
			mDicProps[data.ItemID]=data;
		}
	}

	//按id取道具, 没有返回null
	public PropsData GetPropsDataForID(int id){
		PropsData data;
		if(mDicProps.TryGetValue(id,out data)){
			return data;
		}
		return null;
	}
}

/*
 * Base class for table loaders. DelayLoadXmlData loads the subclass's path as a TextAsset in a
 * coroutine run on HRSceneManager, parses it, and passes the root element to LoadXmlData. If the
 * asset does not load, LoadXmlData is not called and the table keeps its previous contents.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using ZalveFen;

//**************************		HRXmlData		***********************
//数据表的基类: 从 Assets/AssetBundle/Res/Xml/ 读取XML

public abstract class HRXmlData {

	protected abstract string GetXmlPath();
	protected abstract void LoadXmlData(XmlElement root);

	public IEnumerator DelayLoadXmlData(){
		GTResourceManager.ObjectHolder holder=new GTResourceManager.ObjectHolder();
		yield return HRSceneManager.GetInstance().StartCoroutine(GTResourceManager.ResourcesLoadAsync(holder,GetXmlPath(),typeof(TextAsset)));
		TextAsset text=holder.obj as TextAsset;
		if(text!=null){
			XmlDocument doc=new XmlDocument();
			doc.LoadXml(text.text);
			LoadXmlData(doc.DocumentElement);
		}
	}

	protected static int ReadInt(XmlElement element,string name){
		int value;
		// A missing or non-numeric attribute reads as 0, because TryParse sets the value to 0 when
		// it fails.
		int.TryParse(element.GetAttribute(name),out value);
		return value;
	}
}

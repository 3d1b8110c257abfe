using UnityEngine;
using System.Xml.Serialization;
using ZalveFen;
using ZalveFen.NetWork;
using PublicClass;
using PublicGameData;
using PublicData;

//**************************		HRSceneLoading		***********************
public class HRSceneLoading : GTScene {
	
}

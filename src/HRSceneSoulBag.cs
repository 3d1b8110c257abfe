using UnityEngine;

//**************************		HRSceneSoulBag		***********************
//法则背包

public class HRSceneSoulBag : GTScene {

}

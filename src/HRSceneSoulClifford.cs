using UnityEngine;

//**************************		HRSceneSoulClifford		***********************
//法则(魂)列表

public class HRSceneSoulClifford : GTScene {

}

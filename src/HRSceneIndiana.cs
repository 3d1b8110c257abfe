using UnityEngine;

//**************************		HRSceneIndiana		***********************
//夺宝

public class HRSceneIndiana : GTScene {

}

using UnityEngine;

//**************************		HRSceneHome		***********************
//主城界面

public class HRSceneHome : GTScene {

}

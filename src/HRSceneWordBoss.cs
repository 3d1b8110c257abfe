using UnityEngine;

//**************************		HRSceneWordBoss		***********************
//世界BOSS

public class HRSceneWordBoss : GTScene {

}

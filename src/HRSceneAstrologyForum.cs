using UnityEngine;

//**************************		HRSceneAstrologyForum		***********************
//观星台

public class HRSceneAstrologyForum : GTScene {

}

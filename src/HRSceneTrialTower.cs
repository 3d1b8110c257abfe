using UnityEngine;

//**************************		HRSceneTrialTower		***********************
//试炼塔

public class HRSceneTrialTower : GTScene {

}

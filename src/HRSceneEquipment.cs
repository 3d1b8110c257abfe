using UnityEngine;

//**************************		HRSceneEquipment		***********************
//装备

public class HRSceneEquipment : GTScene {

}

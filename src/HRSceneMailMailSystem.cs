using UnityEngine;

//**************************		HRSceneMailMailSystem		***********************

public class HRSceneMailMailSystem : GTScene {

}

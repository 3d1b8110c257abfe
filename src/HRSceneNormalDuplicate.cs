using UnityEngine;

//**************************		HRSceneNormalDuplicate		***********************
//普通副本

public class HRSceneNormalDuplicate : GTScene {

}

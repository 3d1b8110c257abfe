using UnityEngine;

//**************************		HRSceneEliteDuplicate		***********************
//精英副本

public class HRSceneEliteDuplicate : GTScene {

}

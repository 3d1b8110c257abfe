using UnityEngine;

//**************************		HRSceneLoginMain		***********************
//登录主界面(服务器列表)

public class HRSceneLoginMain : GTScene {

}

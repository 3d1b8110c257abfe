using UnityEngine;

//**************************		HRSceneTeam		***********************
//阵容界面

public class HRSceneTeam : GTScene {

}

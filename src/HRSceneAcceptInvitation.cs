using UnityEngine;

//**************************		HRSceneAcceptInvitation		***********************

public class HRSceneAcceptInvitation : GTScene {

}

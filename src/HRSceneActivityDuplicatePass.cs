using UnityEngine;

//**************************		HRSceneActivityDuplicatePass		***********************
//活动副本

public class HRSceneActivityDuplicatePass : GTScene {

}

using UnityEngine;

//**************************		HRSceneFamousGeneral		***********************
//名将

public class HRSceneFamousGeneral : GTScene {

}

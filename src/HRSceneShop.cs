using UnityEngine;

//**************************		HRSceneShop		***********************
//商城界面(页签: HRLogicShop.GetShopShowScenc)

public class HRSceneShop : GTScene {

}

using UnityEngine;

//**************************		HRSceneShop		***********************
//商城界面(页签: HRLogicShop.SetShopShowScenc)

public class HRSceneShop : GTScene {

}

/*
 * Remembers the shop tab to show on next opening; it starts at 1 until SetShopShowScenc changes
 * it.
 */
using UnityEngine;

//**************************		HRLogicShop		***********************
//商城: 下次打开商城(HRSceneShop)时显示的页签

public class HRLogicShop : GTLogic {

	private static HRLogicShop mInstance;
	private int mShopShowScenc=1;

	public static HRLogicShop GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicShop>();
		}
		return mInstance;
	}

	public void SetShopShowScenc(int tab){
		mShopShowScenc=tab;
	}
}

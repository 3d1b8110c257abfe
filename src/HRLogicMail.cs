using UnityEngine;

//**************************		HRLogicMail		***********************
//邮件

public class HRLogicMail : GTLogic {

	private static HRLogicMail mInstance;
	private int mMailMenuType=1;

	public GTScene mNowGTScene;

	public static HRLogicMail GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicMail>();
		}
		return mInstance;
	}

	//邮件界面回到默认的分页
	public void SetMailMenuTypeDefaultVale(){
		mMailMenuType=1;
	}
}

using UnityEngine;

//**************************		HRLogicNoviceGuide		***********************
//新手引导

public class HRLogicNoviceGuide : GTLogic {

	private static HRLogicNoviceGuide mInstance;
	private int mCurrentGuideId;

	public static HRLogicNoviceGuide GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicNoviceGuide>();
		}
		return mInstance;
	}

	public void CloseNoviceGuide(bool flag){
		mCurrentGuideId=0;
	}
}

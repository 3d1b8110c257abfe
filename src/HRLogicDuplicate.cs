/*
 * Keeps a singleton that records where to return after combat, starting at DUPLICATE until
 * SetCurrentbackType changes it.
 */
using UnityEngine;

//**************************		HRLogicDuplicate		***********************
//副本: 战斗结束后返回哪里

public class HRLogicDuplicate : GTLogic {

	public enum BACKCOMBATTYPE{
		ELITS,
		DUPLICATE,
		ACTIVE,
	}

	private static HRLogicDuplicate mInstance;
	private BACKCOMBATTYPE mCurrentbackType=BACKCOMBATTYPE.DUPLICATE;

	public static HRLogicDuplicate GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicDuplicate>();
		}
		return mInstance;
	}

	public void SetCurrentbackType(BACKCOMBATTYPE type){
		mCurrentbackType=type;
	}
}

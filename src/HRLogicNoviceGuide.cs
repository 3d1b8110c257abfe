/*
 * Tracks unfinished guide ids: ShowNoviceGuide checks an id against the list and, with a target,
 * marks it current; CloseNoviceGuide removes the current id so it will not show again.
 */
using UnityEngine;
using System.Collections.Generic;

//**************************		HRLogicNoviceGuide		***********************
//新手引导: 服务器在登录时给出未完成的引导; 显示一个引导, 关闭即完成

public class HRLogicNoviceGuide : GTLogic {

	private static HRLogicNoviceGuide mInstance;
	private int mCurrentGuideId;
	private List<int> mListGuide=new List<int>();

	public static HRLogicNoviceGuide GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicNoviceGuide>();
		}
		return mInstance;
	}

	public void SetListGuide(List<int> list){
		// Stores the caller's list itself, so closing a guide also removes the id from that list.
		mListGuide=list;
	}

	//target为空时只判断引导是否未完成
	public bool ShowNoviceGuide(int guideId,Transform target,Vector2 size,bool flag1,bool flag2){
		if(!mListGuide.Contains(guideId)){
			return false;
		}
		if(target!=null){
			mCurrentGuideId=guideId;
			Debug.Log(string.Format("ShowNoviceGuide={0}/Target={1}",guideId,target.name));
		}
		return true;
	}

	public bool CloseNoviceGuide(){
		// 0 means no guide is current, so an id of 0 can never be removed here.
		if(mCurrentGuideId==0){
			return false;
		}
		mListGuide.Remove(mCurrentGuideId);
		mCurrentGuideId=0;
		return true;
	}

	public void CloseNoviceGuide(bool flag){
		CloseNoviceGuide();
	}
}

/*
 * Base for logic singletons: InstanceLogic keeps one component per type in a static map, creating
 * a named GameObject and registering its notifications on first request, and Update turns frame
 * time into whole-second ticks for subclasses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//**************************		GTLogic		***********************
//所有逻辑单例的基类

public class GTLogic : MonoBehaviour {

	public bool DebugLogSwitch{get;set;}

	private static Dictionary<Type,GTLogic> mDicLogic=new Dictionary<Type,GTLogic>();
	private float mSecondCount;

	protected static T InstanceLogic<T>() where T : GTLogic {
		GTLogic logic;
		// A destroyed component compares equal to null in Unity, so a destroyed singleton is
		// rebuilt here instead of being returned.
		if(mDicLogic.TryGetValue(typeof(T),out logic) && logic!=null){
			return (T)logic;
		}
		GameObject go=new GameObject(typeof(T).Name);
		T instance=go.AddComponent<T>();
		mDicLogic[typeof(T)]=instance;
		instance.OnRegesterNotification();
		return instance;
	}

	void Update(){
		mSecondCount+=Time.deltaTime;
		// Whole seconds only: a 2.5 s gap gives two OnDeltaUpdate(1) calls and carries 0.5 s into
		// the next frame.
		while(mSecondCount>=1){
			mSecondCount-=1;
			OnDeltaUpdate(1);
		}
	}

	protected virtual void OnRegesterNotification(){}
	protected virtual void OnDeltaUpdate(int sec){}
	protected virtual void OnClearData(){}
}

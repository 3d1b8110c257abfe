/*
 * Delivers named notifications by reflection. AddObserver records a component under a name, and
 * PostNotification looks up the method with that same name on each recorded component, searching
 * up through its base classes, and invokes it. A one-parameter method gets the Notification when
 * its parameter type is Notification and the raw data otherwise; a parameterless method gets no
 * arguments. Destroyed components are pruned on each post.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

//**************************		Notification		***********************
public class Notification {
	public Component sender;
	public string name;
	public object data;

	public Notification(Component sender,string name,object data){
		this.sender=sender;
		this.name=name;
		this.data=data;
	}
}

//**************************		NotificationCenter		***********************
//按名字把消息发给观察者的同名函数(含私有函数)

public class NotificationCenter {

	private static NotificationCenter mDefaultCenter;
	private Dictionary<string,List<Component>> mDicObserver=new Dictionary<string,List<Component>>();

	public static NotificationCenter DefaultCenter(){
		if(mDefaultCenter==null){
			mDefaultCenter=new NotificationCenter();
		}
		return mDefaultCenter;
	}

	public void AddObserver(Component observer,string name){
		// A null or empty name is ignored, matching PostNotification, which also returns for it.
		if(string.IsNullOrEmpty(name)){
			return;
		}
		List<Component> list;
		if(!mDicObserver.TryGetValue(name,out list)){
			list=new List<Component>();
			mDicObserver.Add(name,list);
		}
		// The Contains check keeps a component from being called twice in one post.
		if(!list.Contains(observer)){
			list.Add(observer);
		}
	}

	public void PostNotification(Component sender,string name){
		PostNotification(sender,name,null);
	}

	public void PostNotification(Component sender,string name,object data){
		List<Component> list;
		if(string.IsNullOrEmpty(name) || !mDicObserver.TryGetValue(name,out list)){
			return;
		}
		// Unity's overloaded == makes destroyed components equal null, so this drops them from the
		// stored list.
		list.RemoveAll(o=>o==null);
		Notification ev=new Notification(sender,name,data);
		// The ToArray snapshot lets an observer register under this name during delivery without
		// breaking the enumeration.
		foreach(Component observer in list.ToArray()){
			if(observer==null){
				continue;
			}
			MethodInfo method=FindMethod(observer.GetType(),name);
			if(method==null){
				continue;
			}
			ParameterInfo[] parameters=method.GetParameters();
			// A null args array is what Invoke expects for a parameterless method.
			object[] args=null;
			if(parameters.Length==1){
				args=new object[]{parameters[0].ParameterType==typeof(Notification)?ev:data};
			}
			try{
				method.Invoke(observer,args);
			}catch(TargetInvocationException e){
				Debug.LogError(string.Format("PostNotification {0} Error={1}",name,e.InnerException));
			}
		}
	}

	private static MethodInfo FindMethod(Type type,string name){
		// Searching with DeclaredOnly while walking up the base types also finds private methods
		// declared in base classes, which GetMethods on the derived type alone would miss. The
		// most derived match is used first.
		for(;type!=null;type=type.BaseType){
			foreach(MethodInfo method in type.GetMethods(BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly)){
				// Overloads with two or more parameters are passed over.
				if(method.Name==name && method.GetParameters().Length<=1){
					return method;
				}
			}
		}
		return null;
	}
}

/*
 * Opens a panel by creating a new GameObject named after the given type and adding that type to it
 * as a component. Closing destroys the whole GameObject.
 */
using UnityEngine;
using System;

namespace ZalveFen
{
	//**************************		界面类型		***********************
	public enum PANELTYPE
	{
		PanelScene,
		PanelBox,
		PanelBoxNoEffect,
	}

	//**************************		GTSceneManager		***********************
	//界面的打开与关闭
	public class GTSceneManager
	{
		private static GTSceneManager mInstance;

		public static GTSceneManager GetInstance()
		{
			if(mInstance==null){
				mInstance=new GTSceneManager();
			}
			return mInstance;
		}

		/// <summary>
		/// sceneType must derive from GTScene; for any other component type the as cast returns
		/// null.
		/// </summary>
		public GTScene ShowScene(Type sceneType,PANELTYPE type)
		{
			GameObject go=new GameObject(sceneType.Name);
			GTScene scene=go.AddComponent(sceneType) as GTScene;
			return scene;
		}

		public void DestoryScene(GTScene scene)
		{
			if(scene!=null){
				// Unity performs Destroy at the end of the frame, so the object still exists for
				// the rest of this frame.
				GameObject.Destroy(scene.gameObject);
			}
		}
	}
}

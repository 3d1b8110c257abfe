/*
 * Records which background music was last requested and logs play and unload calls; no audio is
 * played. The singleton is a plain class, not a Unity component. mCurrentMusic holds the enum
 * default, Login, until PlayMusic runs.
 */
using UnityEngine;
using PublicData;

namespace PublicData
{
	//**************************		音乐类型		***********************
	public enum MUSICTYPE
	{
		Login,
	}
}

//**************************		HRMusicManager		***********************
//音乐管理: 记录当前的背景音乐(此处没有声音设备)

public class HRMusicManager {

	private static HRMusicManager mInstance;
	private MUSICTYPE mCurrentMusic;

	public static HRMusicManager GetInstance(){
		if(mInstance==null){
			mInstance=new HRMusicManager();
		}
		return mInstance;
	}

	public void PlayMusic(MUSICTYPE type){
		mCurrentMusic=type;
		Debug.Log(string.Format("PlayMusic={0}",type));
	}

	public void UnloadTempVoiceAsset(){
		Debug.Log(string.Format("UnloadTempVoiceAsset Music={0}",mCurrentMusic));
	}
}

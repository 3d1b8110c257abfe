/*
 * Writes Unity debug lines prefixed with the sender's type name, or with nothing when sender is
 * null.
 */
using UnityEngine;

//**************************		LogManager		***********************
public static class LogManager {

	public static void Log(object sender,string message){
		Debug.Log(string.Format("{0}:{1}",sender==null?"":sender.GetType().Name,message));
	}
}

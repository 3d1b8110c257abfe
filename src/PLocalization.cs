/*
 * Returns localized text for a key, reading the key=value resource into a static dictionary on the
 * first call only. An unknown key returns the key itself, and a null key returns an empty string.
 */
using UnityEngine;
using System.Collections.Generic;

//**************************		PLocalization		***********************
//本地化文本: Res/Local/Localization.txt, 每行 key=value

public static class PLocalization {

	private static Dictionary<string,string> mDicText;

	public static string Localize(string key){
		if(mDicText==null){
			mDicText=new Dictionary<string,string>();
			TextAsset text=Resources.Load("Res/Local/Localization",typeof(TextAsset)) as TextAsset;
			if(text!=null){
				foreach(string line in text.text.Split('\n')){
					int index=line.IndexOf('=');
					// index>0 skips lines without '=' and lines that start with it, and '#' marks
					// comment lines. Only the first '=' splits, so "a=b=c" gives the value "b=c",
					// and a repeated key keeps the later value.
					if(index>0 && !line.StartsWith("#")){
						mDicText[line.Substring(0,index).Trim()]=line.Substring(index+1).TrimEnd('\r');
					}
				}
			}
		}
		string value;
		if(key!=null && mDicText.TryGetValue(key,out value)){
			return value;
		}
		return key==null?string.Empty:key;
	}
}

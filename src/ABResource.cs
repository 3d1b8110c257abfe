/*
 * Builds paths for downloaded asset bundles under the persistent data folder, creating the folder
 * on demand and giving a file URL only for files that exist.
 */
using UnityEngine;
using System.IO;

//**************************		ABResource		***********************
//下载资源的外部路径

public static class ABResource {

	public static string GetExternalAssetPath(){
		string path=Application.persistentDataPath+"/AssetBundle";
		if(!Directory.Exists(path)){
			Directory.CreateDirectory(path);
		}
		return path;
	}

	public static string GetWWWLoadPathByRelativePath(string relativePath){
		string path=GetExternalAssetPath()+relativePath;
		if(File.Exists(path)){
			return "file://"+path;
		}
		return null;
	}
}

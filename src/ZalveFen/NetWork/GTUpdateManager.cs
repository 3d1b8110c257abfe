/*
 * Checks local resources against the server's list and downloads what is missing before moving on
 * to the login background. StartInitData keeps the loading scene and starts DelayCheckResource,
 * which compares each listed file's size with the file under the external asset path. If anything
 * differs, a prompt shows the total size and waits for ClickEnterDownload, which fetches the files
 * one after another. FinishCheck closes the loading scene and opens HRSceneLoginBg when the list
 * request fails, when nothing needs fetching, and after the download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace ZalveFen.NetWork
{
	//**************************		GTUpdateManager		***********************
	//资源更新: 从服务器取资源列表, 与外部资源路径比较, 下载缺少的文件
	public class GTUpdateManager : MonoBehaviour
	{
		public delegate void CallBackDelegate();

		private HRSceneLoadResource mScene;
		private List<string> mListDownload=new List<string>();

		public void StartInitData(HRSceneLoadResource scene)
		{
			mScene=scene;
			StartCoroutine(DelayCheckResource());
		}

		private IEnumerator DelayCheckResource()
		{
			WWW www=new WWW(HRServerManager.GetInstance().mServerUrl+"res/list");
			yield return www;
			// If the list cannot be fetched, the check ends and the game goes on to login with the
			// files it has.
			if(www.error!=null){
				Debug.LogError(string.Format("CheckResource Error={0}",www.error));
				FinishCheck();
				yield break;
			}

			long downloadSize=0;
			Dictionary<int,Dictionary<string,string>> dicData;
			PublicFunction.DecodeJson(www.text,out dicData);
			foreach(Dictionary<string,string> dic in dicData.Values){
				string name=PublicFunction.GetStringFromDic(dic,"n");
				long size=PublicFunction.GetLongFromDic(dic,"s");
				FileInfo file=new FileInfo(ABResource.GetExternalAssetPath()+"/"+name);
				// A file is fetched when it is absent or its length differs from the listed size.
				if(!file.Exists || file.Length!=size){
					mListDownload.Add(name);
					// Sums the listed sizes of the queued files for the prompt.
					downloadSize+=size;
				}
			}

			if(mListDownload.Count>0){
				mScene.CloseSecondEffect();
				HRSceneLoadPrompt prompt=GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoadPrompt),PANELTYPE.PanelBox) as HRSceneLoadPrompt;
				prompt.SetDownloadSize(downloadSize,ClickEnterDownload);
			}else{
				FinishCheck();
			}
		}

		private void ClickEnterDownload()
		{
			mScene.ResetSecondEffect();
			StartCoroutine(DelayDownloadResource());
		}

		private IEnumerator DelayDownloadResource()
		{
			foreach(string name in mListDownload){
				// EscapeURL makes the file name safe to place in the request URL.
				WWW www=new WWW(HRServerManager.GetInstance().mServerUrl+"res/"+WWW.EscapeURL(name));
				yield return www;
				if(www.error!=null){
					Debug.LogError(string.Format("Download {0} Error={1}",name,www.error));
					// A failed file is logged and skipped; the remaining files still download and
					// FinishCheck still runs.
					continue;
				}
				// Writes over any existing file of the same name.
				File.WriteAllBytes(ABResource.GetExternalAssetPath()+"/"+name,www.bytes);
			}
			// Emptying the queue lets a later check start with nothing pending.
			mListDownload.Clear();
			FinishCheck();
		}

		private void FinishCheck()
		{
			LogManager.Log(this,"CheckResource Finish");
			GTSceneManager.GetInstance().DestoryScene(mScene);
			GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoginBg),PANELTYPE.PanelScene);
		}
	}
}

using UnityEngine;

//**************************		HRServerManager		***********************
//与游戏服务器的通讯; 设置文件 Assets/Settings.txt (每行 key=value)

public class HRServerManager : MonoBehaviour {

	private static HRServerManager mInstance;

	public string mServerUrl="http://127.0.0.1:8917/";
	public bool mSetActiveCode=false;
	public bool SwitchAntiAddiction=false;

	public static HRServerManager GetInstance(){
		if(mInstance==null){
			GameObject go=new GameObject("HRServerManager");
			mInstance=go.AddComponent<HRServerManager>();
		}
		return mInstance;
	}

	void Awake(){
		LoadSettings();
	}

	private void LoadSettings(){
		TextAsset text=Resources.LoadAssetAtPath("Assets/Settings.txt",typeof(TextAsset)) as TextAsset;
		if(text==null){
			Debug.LogWarning("Settings.txt Not Exist");
			return;
		}
		foreach(string line in text.text.Split('\n')){
			string[] pair=line.Trim().Split(new char[]{'='},2);
			if(pair.Length<2 || pair[0].StartsWith("#")){
				continue;
			}
			if(pair[0]=="ServerUrl"){
				mServerUrl=pair[1];
			}else if(pair[0]=="SetActiveCode"){
				mSetActiveCode=pair[1]=="true";
			}else if(pair[0]=="SwitchAntiAddiction"){
				SwitchAntiAddiction=pair[1]=="true";
			}
		}
	}
}

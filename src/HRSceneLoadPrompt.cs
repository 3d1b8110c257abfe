/*
 * Shows a prompt with the size of a pending download and lets the player either quit or continue.
 * A caller passes the byte count and a continue callback to SetDownloadSize. InitData later writes
 * the stored megabyte value into the LabelSize label, and a BtnEnter click runs the callback and
 * then destroys the scene.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using ZalveFen;
using ZalveFen.NetWork;
using PublicClass;
using PublicGameData;

//*******************************	只更新详细资源信息场景	***************************

public class HRSceneLoadPrompt : GTScene {

	/// <summary>
	/// Megabytes rounded to two places. It stays 0 until SetDownloadSize runs, so the label reads
	/// 0.00 if scene data is initialised first.
	/// </summary>
	private double mDownloadSize;
	private GTUpdateManager.CallBackDelegate mClickEnterCallBack;

	protected override void OnStart(){			//startFuncion
		base.OnStart();
		RegisterMessage();
	}
	
	protected override void OnOnDestroy(){
		base.OnOnDestroy();
		this.StopAllCoroutines();
	}	
	protected override void OnUpdate(){
		base.OnUpdate();
	}
	protected override void OnLateUpdate(){
		base.OnLateUpdate();
	}
	protected override void OnSecondUpdate(){
		base.OnSecondUpdate();
	}
		
	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton (click);
		DealClickUIButton(click);
	}	
		
	protected override void OnRefreshData(){
		base.OnRefreshData ();
	}
		
	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("Local/PanelLoadPrompt.prefab",false);
	}
	
	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		// No notifications are registered here, so the message-over flag is set at once.
		this.SetMsgOverFlag(true);
	}
		
	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		if(mUI!=null){
			InitData(mUI);
		}
	}
		
	//****************************			Message Func			*************************************
	
	private void RegisterMessage(){
		
	}	
		
	public void SetDownloadSize(long size,GTUpdateManager.CallBackDelegate clickEnterCallBack){
		mClickEnterCallBack=clickEnterCallBack;
		// Divides bytes by 1,048,576 after casting to double, so 1,000,000 bytes gives 0.9537...
		// and rounds to 0.95 rather than truncating to 0.
		double tempSize=(double)size / (1024 * 1024);
		mDownloadSize=Math.Round(tempSize,2);
		LogManager.Log(this,string.Format("Need DownloadSize={0}/{1}MB",mDownloadSize.ToString(),tempSize.ToString()));
	}
	
	private void InitData(GameObject ui){
		if(ui!=null){
			UILabel tempLabelSize=PublicFunction.GetComponentByLocalPath<UILabel>(ui,"LabelSize");
		
			if(tempLabelSize!=null){
				// N2 uses the current culture's separators, so 1234.5 shows as 1,234.50 in an
				// en-US style culture.
				tempLabelSize.text=string.Format("{0:N2}",mDownloadSize);
			}
		}
	}
	
	private void DealClickUIButton(GameObject click){
		if(DebugLogSwitch)Debug.Log("Click="+click.name);
		
		if(click.name.Equals("BtnCancel")){
			Application.Quit();
		}else if(click.name.Equals("BtnEnter")){
			if(mClickEnterCallBack!=null){
				mClickEnterCallBack();
			}else{
				Debug.LogError("mClickEnterCallBack Is Null");
			}
			// Runs whether or not a callback was set, so the prompt closes on every BtnEnter
			// click.
			GTSceneManager.GetInstance().DestoryScene(this);
		}
	}	
}

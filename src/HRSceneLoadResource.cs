/*
 * Shows the resource-checking screen while an update manager attached to its UI does its work,
 * with a moving dot as a busy indicator. Message setup is reported finished only after the public
 * font asset has loaded. Scene data then sets fonts and localized text on the labels, hides the
 * download button, fills an empty background texture from the logo, and adds a GTUpdateManager
 * that is handed this scene. On each late update the logo keeps being copied into an empty
 * background, and the flash panel is closed once both textures exist.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalveFen;
using ZalveFen.NetWork;
using PublicClass;
using PublicGameData;

//**************************		HRSceneLoadResource		***********************

public class HRSceneLoadResource : GTScene {

	/// <summary>
	/// Ensures ClosePanelFlash is called only once, on the first late update where both textures
	/// are present.
	/// </summary>
	private bool mClosePanelFlashFlag;
	
	private UITexture mTexLogo;
	private UITexture mTexBg;
	
	private Transform mTranEffect;
	/// <summary>
	/// Step counter for the moving dot. It cycles from 0 to 5 and scales the dot's x offset.
	/// </summary>
	private float mSecondCount;

	protected override void OnStart(){			//startFuncion
		base.OnStart();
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
		// The logo texture may arrive after InitData ran, so copying it into an empty background
		// is repeated on every late update.
		if(mTexBg!=null && mTexLogo!=null){
			if(mTexBg.mainTexture==null && mTexLogo.mainTexture!=null){
				mTexBg.mainTexture=mTexLogo.mainTexture;
			}
		}
		
		if(!mClosePanelFlashFlag && (mTexBg!=null && mTexLogo!=null)){
			if(mTexBg.mainTexture!=null && mTexLogo.mainTexture!=null){
				mClosePanelFlashFlag=true;
				HRSceneManager.GetInstance().ClosePanelFlash(false,0.5f);
			}
		}
	}
	protected override void OnSecondUpdate(){
		base.OnSecondUpdate();
		UpdateSecondEffect();
	}
		
	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton (click);
	}	
		
	protected override void OnRefreshData(){
		base.OnRefreshData ();
	}
		
	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		
		// Game type FangKaiNaYaoJing gets its own panel prefab, and every other type uses the
		// default one.
		if(GTSdkInformation.GetInstance().GetGameType() == PUBLICGAMETYPE.FangKaiNaYaoJing){
			SetScenePath("Local/PanelLoadResource3.prefab",false);
		}else{
			SetScenePath("Local/PanelLoadResource.prefab",false);
		}
	}
	
	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		this.StartCoroutine(DelayLoadPublicFontAsset());
	}
		
	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		if(mUI!=null){
			InitData(mUI);
		}
	}
		
	//****************************			Message Func			*************************************
	
	private IEnumerator DelayLoadPublicFontAsset(){
		yield return this.StartCoroutine(GTResourceManager.DelayLoadLocalPublicFontAsset());
		// Anything waiting on the message-over flag therefore waits until the public font asset
		// has loaded.
		this.SetMsgOverFlag(true);
	}
	
	private void InitData(GameObject ui){
		if(ui!=null){
			UILabel tempLabelText=PublicFunction.GetComponentByLocalPath<UILabel>(ui,"GroupText/LabelText");
			// The prefab must contain each path looked up here, since the results are used
			// directly.
			tempLabelText.trueTypeFont=GTResourceManager.GetDynamicFontTTF();
			tempLabelText.text=PLocalization.Localize("UILoginLabelUpdateResourceCheckingResourceFile");
			
			UILabel tempLabelBtnEnter=PublicFunction.GetComponentByLocalPath<UILabel>(ui,"GroupText/BtnEnter/Label");
			tempLabelBtnEnter.trueTypeFont=GTResourceManager.GetDynamicFontTTF();
			tempLabelBtnEnter.text=PLocalization.Localize("UILoginBtnDownloadResource");
			// Hides the whole download button by deactivating the label's parent object.
			tempLabelBtnEnter.transform.parent.gameObject.SetActive(false);
			
			UILabel tempLabelEffect=PublicFunction.GetComponentByLocalPath<UILabel>(ui,"GroupText/GroupEffect");
			UILabel tempLabelEffectSymbol=PublicFunction.GetComponentByLocalPath<UILabel>(ui,"GroupText/GroupEffect/LabelEffect");
			
			tempLabelEffect.trueTypeFont=GTResourceManager.GetDynamicFontTTF();
			tempLabelEffectSymbol.trueTypeFont=GTResourceManager.GetDynamicFontTTF();
			
			tempLabelEffect.text="......";
			tempLabelEffectSymbol.text=".";
			
			// Only the single-dot child label moves. Its parent group holds the fixed six-dot
			// text.
			mTranEffect=tempLabelEffectSymbol.transform;
			mTranEffect.localPosition=Vector3.zero;
			
			mTexLogo=PublicFunction.GetComponentByLocalPath<UITexture>(ui,"TextureLogo");
			mTexBg=PublicFunction.GetComponentByLocalPath<UITexture>(ui,"TextureBg");
			
			if(mTexBg!=null && mTexLogo!=null){
				if(mTexBg.mainTexture==null && mTexLogo.mainTexture!=null){
					mTexBg.mainTexture=mTexLogo.mainTexture;
				}
			}
			
			GTUpdateManager tempUpdateManger=ui.AddComponent<GTUpdateManager>();
			// The update manager is given this scene, so it can reach the public ResetSecondEffect
			// and CloseSecondEffect.
			tempUpdateManger.StartInitData(this);
		}
	}
	
	private void UpdateSecondEffect(){
		if(mTranEffect!=null){
			mSecondCount++;
			// The count goes 1, 2, 3, 4, 5, then 6 reaches 5.5 and resets to 0, so x runs 23, 46,
			// 69, 92, 115, 0 in a six-step loop.
			if(mSecondCount>=5.5f){
				mSecondCount=0;
			}
			mTranEffect.localPosition=new Vector3(23*mSecondCount,0,0);
		}
	}
	
	/// <summary>
	/// Requires InitData to have set mTranEffect. Restarts the dot at x 0 and shows the effect
	/// group again if CloseSecondEffect hid it.
	/// </summary>
	public void ResetSecondEffect(){
		mSecondCount=0;
		mTranEffect.localPosition=Vector3.zero;
		if(mTranEffect.transform.parent.gameObject.activeSelf==false){
			mTranEffect.transform.parent.gameObject.SetActive(true);
		}
	}
	
	public void CloseSecondEffect(){
		mTranEffect.transform.parent.gameObject.SetActive(false);
		mSecondCount=0;
		mTranEffect.localPosition=Vector3.zero;
	}
}

/*
 * Generic prompt that shows mText and closes on either button, posting mCallBackName with
 * mEnterData or mCancelData. The cancel button appears only when mCancelData is not null, so a
 * caller that wants a cancel option must give it a non-null value.
 */
using UnityEngine;
using ZalveFen;

//**************************		HRScenePromptText		***********************
//提示框: 文本, 确定按钮, 可选的取消按钮; 关闭时以按钮的数据发出回调

public class HRScenePromptText : GTScene {

	public string mText;
	public string mCallBackName;
	public object mEnterData;
	public object mCancelData;

	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		if(click.name.Equals("BtnEnter")){
			ClosePrompt(mEnterData);
		}else if(click.name.Equals("BtnCancel")){
			ClosePrompt(mCancelData);
		}
	}

	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/Public/PanelPrompt.prefab");
	}

	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		this.SetMsgOverFlag(true);
	}

	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		if(mUI!=null){
			PublicFunction.GetComponentByLocalPath<UILabel>(mUI,"LabelText").text=mText;
			PublicFunction.GetComponentByLocalPath<Transform>(mUI,"BtnCancel").gameObject.SetActive(mCancelData!=null);
		}
	}

	private void ClosePrompt(object data){
		// The scene is destroyed first, and then the callback is posted with the chosen button's
		// data.
		GTSceneManager.GetInstance().DestoryScene(this);
		NotificationCenter.DefaultCenter().PostNotification(this,mCallBackName,data);
	}
}

using UnityEngine;
using ZalveFen;

//**************************		HRScenesTips		***********************
//月卡提示: 没有月卡时说明月卡的获得方式, 任一按钮关闭

public class HRScenesTips : GTScene {

	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		GTSceneManager.GetInstance().DestoryScene(this);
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
			PublicFunction.GetComponentByLocalPath<UILabel>(mUI,"LabelText").text=PLocalization.Localize("UIScenesTipsMonthCard");
			PublicFunction.GetComponentByLocalPath<Transform>(mUI,"BtnCancel").gameObject.SetActive(false);
		}
	}
}

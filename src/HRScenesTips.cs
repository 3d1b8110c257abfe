/*
 * Prompt that sets its text to the month-card message before the base sets the panel path, and
 * keeps the prompt's buttons and callback.
 */
using UnityEngine;

//**************************		HRScenesTips		***********************
//月卡提示: 没有月卡时说明月卡的获得方式

public class HRScenesTips : HRScenePromptText {

	protected override void OnInitScenePath(){
		mText=PLocalization.Localize("UIScenesTipsMonthCard");
		base.OnInitScenePath();
	}
}

/*
 * Auto-select panel with one row per distinct star value found in SoulSystemDataList, lowest
 * first, where the user toggles stars. The selection lives in HRLogicSoulSystem's shared star
 * list, so choices survive closing the panel. BtnEnter posts a copy of that list; BtnClose leaves
 * the list as edited.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalveFen;
using PublicClass;

//**************************		HRSceneChoseSoul		***********************
//自动选择: 列出给定法则的星级, 选中的星级以"ReturnSceneChoseRuleNoticeData"发回升级界面

public class HRSceneChoseSoul : GTScene {

	/// <summary>
	/// Set by the opener before OnInitSceneData runs; only each entry's Stars is read.
	/// </summary>
	public List<SoulSystemData> SoulSystemDataList=new List<SoulSystemData>();
	private List<int> mListStars=new List<int>();
	private PUIWrapContent mPUIWrapContent;

	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		List<int> listHitStars=HRLogicSoulSystem.GetInstance().GetListHitRuleStars();
		if(click.name.Equals("BtnStar")){
			// Each row's parent object is named by its index, so parent "2" maps to the third
			// distinct star.
			int star=mListStars[int.Parse(click.transform.parent.name)];
			if(listHitStars.Contains(star)){
				listHitStars.Remove(star);
			}else{
				listHitStars.Add(star);
			}
			// Redraws the rows so the selected marker follows the toggle.
			mPUIWrapContent.RefreshList();
		}else if(click.name.Equals("BtnEnter")){
			GTSceneManager.GetInstance().DestoryScene(this);
			// A copy is sent so that later edits to the shared list do not change what the
			// receiver got.
			NotificationCenter.DefaultCenter().PostNotification(this,"ReturnSceneChoseRuleNoticeData",new List<int>(listHitStars));
		}else if(click.name.Equals("BtnClose")){
			GTSceneManager.GetInstance().DestoryScene(this);
		}
	}

	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/SoulSystem/PanelChoseSoul.prefab");
	}

	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		SetMsgOverFlag(true);
	}

	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		if(mUI!=null){
			foreach(SoulSystemData data in SoulSystemDataList){
				if(!mListStars.Contains(data.Stars)){
					mListStars.Add(data.Stars);
				}
			}
			// Example: stars 3, 1, 3, 5 give rows 1, 3, 5.
			mListStars.Sort();
			mPUIWrapContent=PublicFunction.GetComponentByLocalPath<PUIWrapContent>(mUI,"PanelMove/Items");
			mPUIWrapContent.maxNum=mListStars.Count;
			mPUIWrapContent.updateItemCallback=UpdateItem;
			mPUIWrapContent.Reset(false);
		}
	}

	private void UpdateItem(GameObject item,int index){
		int star=mListStars[index];
		PublicFunction.GetComponentByLocalPath<UILabel>(item,"BtnStar/LabelStar").text=string.Format(PLocalization.Localize("UISoulChoseSoulLabelStar"),star);
		PublicFunction.GetComponentByLocalPath<Transform>(item,"BtnStar/SpriteSelected").gameObject.SetActive(HRLogicSoulSystem.GetInstance().GetListHitRuleStars().Contains(star));
	}
}

/*
 * Draws one cell of the soul-upgrade grid from mSoulSystemData. UpdateRule paints the name and its
 * colour, the level, the stars and the icon, then calls UpdateState to show or hide the selection
 * mark. Assign mSoulSystemData before calling UpdateRule; while it is null the cell is left
 * unchanged.
 */
using UnityEngine;
using PublicClass;

//**************************		SelfSoulUpLevel		***********************
//法则升级界面的一个格子: 图标、名字、等级、星级, 选中标记

public class SelfSoulUpLevel : MonoBehaviour {

	public SoulSystemData mSoulSystemData;
	public bool IsSelected;

	//画选中标记
	public void UpdateState(){
		PublicFunction.GetComponentByLocalPath<Transform>(gameObject,"SpriteSelected").gameObject.SetActive(IsSelected);
	}

	//画格子
	public void UpdateRule(){
		if(mSoulSystemData==null){
			return;
		}
		UILabel labelName=PublicFunction.GetComponentByLocalPath<UILabel>(gameObject,"LabelName");
		labelName.text=mSoulSystemData.Name;
		// The colour index is Stars-1, so a 1-star soul maps to 0.
		HRSceneManager.GetInstance().SetPublicLabelColor(labelName,(mSoulSystemData.Stars-1).StarConditions());
		PublicFunction.GetComponentByLocalPath<UILabel>(gameObject,"LabelLevel").text="Lv."+mSoulSystemData.Level;
		// The star sprite widens by 32 per star: 3 stars give a width of 96.
		PublicFunction.GetComponentByLocalPath<UISprite>(gameObject,"SpriteStar").width=mSoulSystemData.Stars*32;
		HRSceneManager.GetInstance().SetPublicIconImage(mSoulSystemData.ImageId,PublicFunction.GetComponentByLocalPath<UISprite>(gameObject,"BtnSelect"),mSoulSystemData.ImageId,null,mSoulSystemData.Stars,true);
		UpdateState();
	}
}

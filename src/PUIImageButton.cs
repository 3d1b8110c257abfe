/*
 * Setting currentType swaps the sprite name of the UISprite on the same object. On the first set,
 * the current image becomes normalSprite if none was given, and a state whose sprite name is empty
 * leaves the image unchanged.
 */
using UnityEngine;

//**************************		PUIImageButton		***********************
//三态图片按钮: 普通/按下/不可用, 切换同节点UISprite的图片

public class PUIImageButton : MonoBehaviour {

	public enum BTNTYPE{
		Normal,
		Downed,
		Disabled,
	}

	public string normalSprite;
	public string downedSprite;
	public string disabledSprite;

	private BTNTYPE mCurrentType;

	public BTNTYPE currentType{
		get{ return mCurrentType; }
		set{
			mCurrentType=value;
			UISprite sprite=GetComponent<UISprite>();
			if(sprite==null){
				return;
			}
			if(string.IsNullOrEmpty(normalSprite)){
				normalSprite=sprite.spriteName;
			}
			string spriteName=value==BTNTYPE.Downed?downedSprite:(value==BTNTYPE.Disabled?disabledSprite:normalSprite);
			if(!string.IsNullOrEmpty(spriteName)){
				sprite.spriteName=spriteName;
			}
		}
	}
}

/*
 * Player info popup. On open it requests the player's data, and it sets SetMsgOverFlag only after
 * a successful reply, whereas most scenes set it at once in OnInitMsgData. A failed reply destroys
 * the popup instead. Labels are then filled from HRLogicChat's friend info. An mChatInfoType of 1
 * shows the delete button, and the field is reset to 0 when the popup is destroyed.
 */
using UnityEngine;
using ZalveFen;
using PublicClass;

//**************************		HRSceneFriendInfo		***********************
//玩家信息弹框(HRLogicChat.OpenFriendInfo): 头像, 名字, 等级, 战斗力, 在线; 从我的好友打开时可删除好友

public class HRSceneFriendInfo : GTScene {

	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/Friend/PanelFriendInfo.prefab");
	}

	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		NotificationCenter.DefaultCenter().AddObserver(this,"ReturnFriendInfoData");
		NotificationCenter.DefaultCenter().AddObserver(this,"ReturnDeleteFriendData");
		HRSceneManager.GetInstance().ShowWaitingScene(true);
		HRLogicChat.GetInstance().SendFriendInfo("ReturnFriendInfoData");
	}

	private void ReturnFriendInfoData(Notification ev){
		HRSceneManager.GetInstance().ShowWaitingScene(false);
		if(((ResultData)ev.data).Result!=0){
			GTSceneManager.GetInstance().DestoryScene(this);
			return;
		}
		SetMsgOverFlag(true);
	}

	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		FriendData data=HRLogicChat.GetInstance().GetFriendInfo();
		// Sex 1 picks the boy head; any other value picks the girl head.
		HRLogicFriend.GetInstance().SetHeadSprite(PublicFunction.GetComponentByLocalPath<UISprite>(mUI,"SpriteIcon"),data.Sex==1?ROLESEXTYPE.Boy:ROLESEXTYPE.Girl);
		PublicFunction.GetComponentByLocalPath<UILabel>(mUI,"LabelName").text=data.FriendName;
		// The level label shows the Quality field.
		PublicFunction.GetComponentByLocalPath<UILabel>(mUI,"LabelLv").text=data.Quality.ToString();
		PublicFunction.GetComponentByLocalPath<UILabel>(mUI,"LabelCombat").text=PLocalization.Localize("UIFriendCombat")+": "+data.Damage;
		PublicFunction.GetComponentByLocalPath<UILabel>(mUI,"LabelOnline").text=PLocalization.Localize(data.Online==1?"UIFriendLabelOnline1":"UIFriendLabelOnline2");
		PublicFunction.GetComponentByLocalPath<Transform>(mUI,"BtnDelete").gameObject.SetActive(HRLogicChat.GetInstance().mChatInfoType==1);
	}

	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		if(click.name.Equals("BtnClose")){
			GTSceneManager.GetInstance().DestoryScene(this);
		}else if(click.name.Equals("BtnDelete") && !HRLogicFriend.GetInstance().mInTheDelete){
			HRSceneManager.GetInstance().ShowWaitingScene(true);
			HRLogicFriend.GetInstance().SendDeleteFriend("ReturnDeleteFriendData",HRLogicChat.GetInstance().GetFriendInfo().FriendId);
		}
	}

	//删除后关闭, 好友界面重新取好友列表
	private void ReturnDeleteFriendData(Notification ev){
		HRSceneManager.GetInstance().ShowWaitingScene(false);
		if(((ResultData)ev.data).Result==0){
			// Requests the friend list again under the reply name RetrunFriendListInitData, then
			// closes. On failure the popup stays open.
			HRLogicFriend.GetInstance().SendFriendsInit("RetrunFriendListInitData",true);
			GTSceneManager.GetInstance().DestoryScene(this);
		}
	}

	protected override void OnOnDestroy(){
		base.OnOnDestroy();
		// Reset so that a popup opened later hides the delete button unless its opener sets the
		// type again.
		HRLogicChat.GetInstance().mChatInfoType=0;
	}
}

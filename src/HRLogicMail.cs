/*
 * Holds the mail list. SendGetMailInitData stores the return name and lastAmount, then posts
 * G_MAIL_INIT with the role id, the type and lastAmount. For type 13 it first sets the main UI's
 * title and bottom buttons and shows the public scene. ProcessGetMailInitData empties the list
 * when the request asked for a refetch, appends the decoded rows on success and forwards the
 * result. HRLogicFriend edits entries' MailTypeId in place after answering an invitation.
 */
using UnityEngine;
using System.Collections.Generic;
using PublicClass;

//**************************		HRLogicMail		***********************
//邮件

public class HRLogicMail : GTLogic {

	private static HRLogicMail mInstance;
	private int mMailMenuType=1;

	public GTScene mNowGTScene;
	public int mFriendCampTupe=-1;

	private List<LogicMailData> mListMailData=new List<LogicMailData>();
	private string mGetMailInitFunction;
	/// <summary>
	/// Read by the reply handler to decide between refetch and append; a second request sent before
	/// the reply overwrites it.
	/// </summary>
	private int mGetMailInitLastAmount;

	public static HRLogicMail GetInstance(){
		if(mInstance==null){
			mInstance=InstanceLogic<HRLogicMail>();
		}
		return mInstance;
	}

	protected override void OnRegesterNotification(){
		NotificationCenter.DefaultCenter().AddObserver(this,"ProcessGetMailInitData");
	}

	//邮件界面回到默认的分页
	public void SetMailMenuTypeDefaultVale(){
		mMailMenuType=1;
	}

	public List<LogicMailData> GetListMailData(){
		return mListMailData;
	}

	//好友邮件: type 13 打开好友界面(同时显示邮件外框), 2 好友邮件分页; lastAmount 已有的邮件数, 0 重新取
	public void SendGetMailInitData(string returnFunction,int type,int lastAmount){
		mGetMailInitFunction=returnFunction;
		if(type==13){
			HRLogicMainUI.GetInstance().SetTopTitleState(PLocalization.Localize("UIMailBtnFriendMail"));
			HRLogicMainUI.GetInstance().SetBottomBtnState(true);
			HRLogicMainUI.GetInstance().ShowPublicScene();
		}
		mGetMailInitLastAmount=lastAmount;
		Dictionary<string,string> dic=new Dictionary<string,string>();
		dic.Add("a",HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		dic.Add("b",type.ToString());
		dic.Add("c",lastAmount.ToString());
		MessageData msgData=new MessageData(SERVERMESSAGE.G_MAIL_INIT,"ProcessGetMailInitData",PublicFunction.TransToJson(dic));
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",msgData);
	}

	private void ProcessGetMailInitData(Notification ev){
		ResultData resultData=(ResultData)ev.data;
		// The list is cleared before the result is checked, so a failed refetch leaves it empty.
		// For example, a call with 0 that gets 10 rows leaves 10 mails; a later call with 10 adds
		// the next rows after them.
		if(mGetMailInitLastAmount==0){
			mListMailData.Clear();
		}
		if(resultData.Result==0){
			Dictionary<int,Dictionary<string,string>> rows;
			PublicFunction.DecodeJson(resultData.JsonData,out rows);
			foreach(Dictionary<string,string> row in rows.Values){
				LogicMailData mail=new LogicMailData();
				mail.MailId=PublicFunction.GetIntFromDic(row,"a");
				mail.MailTypeId=PublicFunction.GetIntFromDic(row,"b");
				mail.PlayerOrCombatOrUnionId=PublicFunction.GetLongFromDic(row,"c");
				// Only field "d" of each row goes into the new mail's content parameters.
				mail.ListContentParam.Add(PublicFunction.GetStringFromDic(row,"d"));
				mail.Lv=PublicFunction.GetIntFromDic(row,"e");
				mail.Sex=PublicFunction.GetIntFromDic(row,"f");
				mListMailData.Add(mail);
			}
		}
		NotificationCenter.DefaultCenter().PostNotification(this,mGetMailInitFunction,resultData);
	}
}

/// <summary>
/// 新手活动
/// </summary>

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives a gift panel whose scrolling rows show reward entries and let the player claim or preview
/// them. OnInitMsgData registers observers, shows a waiting overlay and sends four init requests;
/// each reply sets one of bo1, bo2, bo6 or bo7, and BulidPrefab ends the wait once all four are
/// set. OnInitSceneData hooks up clicks and configures the shared main UI frame, then InitData
/// attaches InitItemDatas, DealClickUIButton and ItemMoveFinishBack to a PUIWrapContent. Rows are
/// told apart by the integer in their GameObject name: 0, 1 and 2 are fixed entries, 3 to 9 map to
/// registration entries at index minus 3, and 10 is a timed entry refreshed every second.
/// </summary>
public class HRSceneRegistration : GTScene {
	/// <summary>
	/// Set by ReturnInitRegistration; BulidPrefab waits for this flag together with bo2, bo6 and
	/// bo7.
	/// </summary>
	private bool bo1 = false;//连续登陆
	/// <summary>
	/// Set by ReturnRoastChickenInit.
	/// </summary>
	private bool bo2 = false;//烤鸡
	private bool bo3 = false;//等级礼包
	private bool bo4 = false;//其他
	private bool bo5 = false;//其他
	/// <summary>
	/// Set by ReturnWelfare.
	/// </summary>
	private bool bo6 = false;//vip福利
	/// <summary>
	/// Set by ReturnInitMonthGift.
	/// </summary>
	private bool bo7 = false;//月卡

	/// <summary>
	/// The collider object named Item, found in OnInitSceneData; if several colliders carry that
	/// name, the last one visited wins.
	/// </summary>
	protected GameObject mItem;
	/// <summary>
	/// Parent of the list rows; it carries the PUIWrapContent that InitData and every reply handler
	/// reach through GetComponent.
	/// </summary>
	protected GameObject mItems;

	protected GameObject mBtnClose;		//关闭按钮
	
	/// <summary>
	/// Copied from GetCanEat when the init reply arrives; row 1 and its click call GetCanEat again
	/// rather than reading this field.
	/// </summary>
	protected int mAllowBtn = 0; //烤鸡是否能吃
	/// <summary>
	/// Gift pack number from GetGiftPackNum. InitData picks the row count from it, InitItemDatas
	/// and InitItemDatass clamp it to 7 before looking up reward data, and the row 10 click
	/// overwrites it just before sending the claim. Locals with the same name in DealClickUIButton
	/// shadow it, so only this.mNums means the field there.
	/// </summary>
	protected int mNums = 0;
	/// <summary>
	/// Seconds left from GetLessTime, re-read on every fill of row 10 and every second. A positive
	/// value shows LabelRmb, zero shows the claim sprite, and a negative value changes neither.
	/// </summary>
	protected int mEndTime=0;
	/// <summary>
	/// Handed to the main UI frame as its scroll bar target.
	/// </summary>
	protected UIScrollView mUIScrollView;
    /// <summary>
    /// InitData and InitItemDatass do nothing unless this is true; nothing in this class sets it,
    /// so whoever opens the scene must set it.
    /// </summary>
    public bool mIsRegustration=false;
    public bool mIsLevelGift=false;
	public bool mIsOpenGift=false;
	private List<int> mOpenActivityList=new List<int>();
    /// <summary>
    /// False until the first InitData pass, which makes wrap.Reset get true; every later pass gets
    /// false. Claim replies also set it.
    /// </summary>
    private bool panelbol = false;
	private bool panelbol2 = false;
	private bool panelbol3 = false;

	/// <summary>
	/// Row objects whose countdown text OnSecondUpdate rewrites each second. Every fill of row 10
	/// appends one entry, and nothing in this class removes entries.
	/// </summary>
	protected List<PublicClass.Rwards> mlist=new List<PublicClass.Rwards>();

	 

	#region 重写父类方法
	protected override void OnStart()
	{
		base.OnStart();
		if( DebugLogSwitch ) {}
	}
	
	protected override void OnOnDestroy()
	{
		base.OnOnDestroy();
		// Stops any coroutines still running on this component once the scene is torn down.
		StopAllCoroutines();
	}
	
	protected override void OnUpdate()
	{
		base.OnUpdate();
	}
	
	protected override void OnLateUpdate()
	{
		base.OnLateUpdate();
	}
	
	protected override void OnSecondUpdate()
	{
		base.OnSecondUpdate();
		// Passes each stored row 10 object through InitItemDatass, so its countdown text follows
		// GetLessTime once per second.
		for(int i=0;i<mlist.Count;i++)
		{
			InitItemDatass(mlist[i].Rwardobj,mlist[i].RwardId);
		}
	}
	
	protected override void OnClickUIButton(GameObject click)
	{
		base.OnClickUIButton(click);
		// Clicks that reach the base handler go through the same name-based dispatch that the wrap
		// content's clickCallback uses.
		DealClickUIButton(click);
	}
	
	protected override void OnRefreshData()
	{
		base.OnRefreshData();
	}
	#endregion
	
	/// <summary>
	/// 初始化数据
	/// </summary>
	protected override void OnInitScenePath()
	{
		base.OnInitScenePath();	
		SetScenePath( "UI/GiftPack/PanelRegistration.prefab" );
	}
	
	/// <summary>
	/// 初始化消息数据
	/// </summary>
	protected override void OnInitMsgData()
	{
		base.OnInitMsgData();		
		// Observers are registered before the requests go out because each request names the
		// notification its reply is posted under.
		RegisterMessage();	
		// The overlay stays up until BulidPrefab sees all four replies.
		HRSceneManager.GetInstance().ShowWaitingScene(true);
		// The four replies may arrive in any order; each handler sets only its own flag and then
		// rechecks the set.
		HRLogicRwardCenter.GetInstance().SendInitRegistration("ReturnInitRegistration");//连续登陆
		HRLogicMysteryShop.GetInstance().SendRoastChickenInit("ReturnRoastChickenInit");
		HRLogicGiftPack.GetInstance().SendVipWelfareInit("ReturnWelfare");
		HRLogicGiftPack.GetInstance().SendInitMonthGift("ReturnInitMonthGift");
	}
	
	/// <summary>
	/// 初始化场景数据
	/// </summary>
	protected override void OnInitSceneData()
	{
		base.OnInitSceneData();
		if(mUI!=null){
			// The true argument includes inactive children, so hidden buttons get listeners too.
			BoxCollider[] mObjArray = mUI.GetComponentsInChildren<BoxCollider>(true);
			foreach(BoxCollider obj in mObjArray){
				UIEventListener listener = UIEventListener.Get(obj.gameObject);
				// Every collider under the panel, not only buttons, routes its clicks to
				// ClickUIButton, which ends in DealClickUIButton.
				listener.onClick=this.ClickUIButton;
				if(obj.gameObject.name=="Item")
				{
					mItem=obj.gameObject;
				}
				else if(obj.gameObject.name == "BtnClose")
				{
					mBtnClose = obj.gameObject;
				}
			}
			mItems=PublicFunction.GetComponentByLocalPath<Transform>(gameObject,"PanelRegistration/PanelList/Items").gameObject;
			mUIScrollView=mUI.GetComponentInChildren<UIScrollView>();


			// Configures the shared main UI frame around this panel: chat and mail off, bottom bar
			// and dark backdrop on, arrows off, and the title taken from UIGiftPackBtnGet3.
			HRLogicMainUI.GetInstance().SetHomeChatSceneState(false);
			HRLogicMainUI.GetInstance().SetHomeMailSceneState(false);
			HRLogicMainUI.GetInstance().SetBottomBtnState(true);
			HRLogicMainUI.GetInstance().SetSpriteBlackState(true);
			HRLogicMainUI.GetInstance().SetSceneIsBigPanel(false);
			HRLogicMainUI.GetInstance().SetLeftRightArrowState(false);
			HRLogicMainUI.GetInstance().SetScrollBarState(mUIScrollView);
			HRLogicMainUI.GetInstance().SetTopLineState(true);
			HRLogicMainUI.GetInstance().SetTopTitleState(PLocalization.Localize("UIGiftPackBtnGet3"));
			HRLogicMainUI.GetInstance().SetBottomTextState(null);
			HRLogicMainUI.GetInstance().SetTopButtonState(null);
			HRLogicMainUI.GetInstance().SetBottomBtnLeftState(false, true,"btn_130_n",null);
			HRLogicMainUI.GetInstance().SetBottomBtnRightState(false, true,"btn_131_n",null);
			HRLogicMainUI.GetInstance().SetBottomBtnCenterState(false, string.Empty, null);
			HRLogicMainUI.GetInstance().ShowPublicScene();
			
		}
		// Builds the list once the frame is set up; it acts only when mIsRegustration is true.
		InitData();

	}
	#region 消息注册
	private void RegisterMessage()
	{
		// Each name here matches a reply name passed to a send call in this class, and the handler
		// methods below carry the same names.
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnInitRegistration");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneRankGiftOpenNoviceGuide");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnRoastChickenInit");
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnNetworkErrorRoastChickenInit");
		NotificationCenter.DefaultCenter().AddObserver(this, "RerurnRwardDrawBack"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnGetRegistration"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnWelfare"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnVipWelfareGet"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnInitMonthGift"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnGetMonthGift"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnRegistrationEnterGetRewardListBack"); 
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnMotnBack"); 
	}
	#endregion

	#region 处理消息
	private void ReturnInitRegistration(Notification ev)
	{
		bo1=true;
		BulidPrefab();
	}
	private void ReturnMotnBack()
	{
	}
	private void ReturnWelfare(Notification ev)
	{
		bo6=true;
		BulidPrefab();
	}
	private void ReturnInitMonthGift(Notification ev)
	{
		bo7=true;
		BulidPrefab();
	}
	private void BulidPrefab()
	{
		// All four init replies must have arrived; bo3, bo4 and bo5 play no part in this check.
		// Only then is the overlay hidden and SetMsgOverFlag(true) called, so anything waiting on
		// that flag starts after the last reply.
		if(bo1&&bo2&&bo6&&bo7)
		{
			HRSceneManager.GetInstance().ShowWaitingScene(false);
			SetMsgOverFlag(true);
		}
		else
		{
			if( DebugLogSwitch ) Debug.LogError("ssssss"+11111);
		}
	}
	/// <summary>
	/// 领取签到奖励成功
	/// </summary>
	/// <param name="ev">Ev.</param>
	private void ReturnGetRegistration(Notification ev)
	{
		// The overlay is hidden before the result check, so a failed claim still clears the
		// overlay that the click raised.
		HRSceneManager.GetInstance().ShowWaitingScene(false);
		ResultData result = (ResultData)ev.data;
		
		// Any nonzero result stops here, with no reward shown and no list refresh.
		if(result.Result!=0)
		{
			return;
		}
		HRLogicNoviceGuide.GetInstance().CloseNoviceGuide();
		// The registration day is 1-based: a day of 4 reads list entry 3, and that entry's Days
		// selects the XML reward data.
		int index = HRLogicRwardCenter.GetInstance().GetRegistrationDay();
		List<PublicClass.GiftRankData> mListregistrations = HRLogicRwardCenter.GetInstance().GetGiftRegistrationDataList();
		PublicClass.GiftRankData mItemDatas = HRXmlGiftPack.GetInstance().GetRegistrationDataforDay(mListregistrations[index-1].Days);
		
		// Each gift item is mapped by its tips type to a name, a quality level and an image. An
		// item of any other type keeps those fields unset but still gets its Id and Num.
		List<PublicClass.PublicRewardData>rewardList=new List<PublicClass.PublicRewardData>();
		rewardList.Clear();
		if(mItemDatas==null)
		{
			Debug.LogError("mListGoodss=NULL");
			return;
		}
		for(int j=0;j<mItemDatas.GiftList.Count;j++)
		{
			PublicClass.PublicRewardData reward=new PublicClass.PublicRewardData();
			PublicClass.TIPSTYPE mType=HRLogicTips.GetInstance().GetTipsTypeforID(mItemDatas.GiftList[j].GoodsId);
			if(mType==PublicClass.TIPSTYPE.Equipment)
			{
				PublicClass.EquipmentData mEquipment=HRXmlEquipment.GetInstance().GetEquipmentDataforID(mItemDatas.GiftList[j].GoodsId);
				reward.Level=mEquipment.Quality;
				reward.ImageId =mEquipment.ImageID;
				reward.Name=mEquipment.EquipName;
			}
			else if(mType == PublicClass.TIPSTYPE.Generals)
			{
				PublicClass.MilitaryGeneralData mMilitaryGeneralData = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(mItemDatas.GiftList[j].GoodsId);
				
				reward.Name=mMilitaryGeneralData.Name;
				reward.Level=mMilitaryGeneralData.Quality;
				reward.ImageId =mMilitaryGeneralData.IconImageID;
				
			}
			else if(mType == PublicClass.TIPSTYPE.Props)
			{
				PublicClass.PropsData mPropsData = HRXmlProps.GetInstance().GetPropsDataForID(mItemDatas.GiftList[j].GoodsId);
				reward.Level=mPropsData.Quality;
				reward.ImageId =HRLogicTips.GetInstance().GetPropsImageIDForID(mPropsData.ItemID,2);
				reward.Name=mPropsData.Name;
			}
			else if(mType == PublicClass.TIPSTYPE.Treasure)
			{
				PublicClass.EquipmentData mTreasureData = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mItemDatas.GiftList[j].GoodsId);
				reward.Name=mTreasureData.EquipName;
				reward.Level=mTreasureData.Quality;
				reward.ImageId =mTreasureData.IconID;
			}
			reward.Id=mItemDatas.GiftList[j].GoodsId;
			reward.Num = mItemDatas.GiftList[j].GoodsNum;
			rewardList.Add(reward);
		}
		// The reward popup gets the name of an observer registered above,
		// ReturnRegistrationEnterGetRewardListBack.
		HRSceneManager.GetInstance().ShowSceneGetRewardList(rewardList, "ReturnRegistrationEnterGetRewardListBack");
		// Refreshes the list so the rows are redrawn from the updated claim state.
		PUIWrapContent wrap = mItems.GetComponent<PUIWrapContent> ();
		wrap.RefreshList();
        panelbol = true;
	}

	/// <summary>
	/// 领取开服礼包奖励成功
	/// </summary>
	/// <param name="ev">Ev.</param>
	private void RerurnRwardDrawBack(Notification ev)
	{
		HRSceneManager.GetInstance().ShowWaitingScene(false);
		ResultData result = (ResultData)ev.data;
		
		if(result.Result!=0)
		{
			return;
		}
		// Reward data comes from entry GetGiftPackNum() minus 1, so a count of 4 reads entry 3.
		// Row 10 instead reads entry mNums directly.
		int num = HRLogicGiftPack.GetInstance().GetGiftPackNum();
		
		PublicClass.GiftRankData mData=HRXmlGiftPack.GetInstance().GetRwardDataeDicnums(num-1);
		List<PublicClass.PublicRewardData>rewardList=new List<PublicClass.PublicRewardData>();
		rewardList.Clear();
		if(mData==null)
		{
			Debug.LogError("mListGoodss=NULL");
			return;
		}
		for(int j=0;j<mData.GiftList.Count;j++)
		{
			PublicClass.PublicRewardData reward=new PublicClass.PublicRewardData();
			PublicClass.TIPSTYPE mType=HRLogicTips.GetInstance().GetTipsTypeforID(mData.GiftList[j].GoodsId);
			if(mType==PublicClass.TIPSTYPE.Equipment)
			{
				PublicClass.EquipmentData mEquipment=HRXmlEquipment.GetInstance().GetEquipmentDataforID(mData.GiftList[j].GoodsId);
				// Here the equipment level comes from EquipQuaLevel, whereas the other reward
				// builders take Quality.
				reward.Level=mEquipment.EquipQuaLevel;
				reward.ImageId =mEquipment.ImageID;
				reward.Name=mEquipment.EquipName;
			}
			else if(mType == PublicClass.TIPSTYPE.Generals)
			{
				PublicClass.MilitaryGeneralData mMilitaryGeneralData = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(mData.GiftList[j].GoodsId);
				
				reward.Name=mMilitaryGeneralData.Name;
				reward.Level=mMilitaryGeneralData.Quality;
				reward.ImageId =mMilitaryGeneralData.IconImageID;
				
			}
			else if(mType == PublicClass.TIPSTYPE.Props)
			{
				PublicClass.PropsData mPropsData = HRXmlProps.GetInstance().GetPropsDataForID(mData.GiftList[j].GoodsId);
				reward.Level=mPropsData.Quality;
				reward.ImageId =HRLogicTips.GetInstance().GetPropsImageIDForID(mPropsData.ItemID,2);
				reward.Name=mPropsData.Name;
			}
			else if(mType == PublicClass.TIPSTYPE.Treasure)
			{
				PublicClass.EquipmentData mTreasureData = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mData.GiftList[j].GoodsId);
				reward.Name=mTreasureData.EquipName;
				reward.Level=mTreasureData.Quality;
				reward.ImageId =mTreasureData.IconID;
			}
			reward.Id=mData.GiftList[j].GoodsId;
			reward.Num = mData.GiftList[j].GoodsNum;
			rewardList.Add(reward);
		}
		HRSceneManager.GetInstance().ShowSceneGetRewardList(rewardList, "ReturnRegistrationEnterGetRewardListBack");
		// Rebuilds the list, which re-reads the gift pack number and with it the row count.
		InitData();
        panelbol = true;
	}

	private void ReturnRoastChickenInit(Notification ev)
	{
		bo2=true;
		mAllowBtn=HRLogicMysteryShop.GetInstance().GetCanEat();
		BulidPrefab();
	}
	private void ReturnNetworkErrorRoastChickenInit(Notification ev)
	{
		// This is also the reply name given to SendRoastChicken by the row 1 click, so it handles
		// both a failed init and a chicken claim. It only hides the overlay and redraws the list.
		HRSceneManager.GetInstance().ShowWaitingScene(false);
		PUIWrapContent wrap = mItems.GetComponent<PUIWrapContent> ();
		wrap.RefreshList();
        panelbol = true;
		
	}
	/// <summary>
	/// 领取VIP福利
	/// </summary>
	private void ReturnVipWelfareGet(Notification ev)
	{
		// The VIP welfare click raises no overlay, so this handler hides none.
		ResultData result=(ResultData)ev.data;
		if(result.Result!=0)
		{
			return;
		}
		// Rewards come from the VIP welfare entry for the player's current VIP level.
		PublicClass.GiftRankData mData=HRXmlVip.GetInstance().GetVipWelfareForLevel(HRLogicVip.GetInstance().GetVIPLevel());
		List<PublicClass.PublicRewardData>rewardList=new List<PublicClass.PublicRewardData>();
		rewardList.Clear();
		if(mData==null)
		{
			Debug.LogError("mListGoodss=NULL");
			return;
		}
		for(int j=0;j<mData.GiftList.Count;j++)
		{
			PublicClass.PublicRewardData reward=new PublicClass.PublicRewardData();
			PublicClass.TIPSTYPE mType=HRLogicTips.GetInstance().GetTipsTypeforID(mData.GiftList[j].GoodsId);
			if(mType==PublicClass.TIPSTYPE.Equipment)
			{
				PublicClass.EquipmentData mEquipment=HRXmlEquipment.GetInstance().GetEquipmentDataforID(mData.GiftList[j].GoodsId);
				reward.Level=mEquipment.Quality;
				reward.ImageId =mEquipment.ImageID;
				reward.Name=mEquipment.EquipName;
			}
			else if(mType == PublicClass.TIPSTYPE.Generals)
			{
				PublicClass.MilitaryGeneralData mMilitaryGeneralData = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(mData.GiftList[j].GoodsId);
				
				reward.Name=mMilitaryGeneralData.Name;
				reward.Level=mMilitaryGeneralData.Quality;
				reward.ImageId =mMilitaryGeneralData.IconImageID;
				
			}
			else if(mType == PublicClass.TIPSTYPE.Props)
			{
				PublicClass.PropsData mPropsData = HRXmlProps.GetInstance().GetPropsDataForID(mData.GiftList[j].GoodsId);
				reward.Level=mPropsData.Quality;
				reward.ImageId =HRLogicTips.GetInstance().GetPropsImageIDForID(mPropsData.ItemID,2);
				reward.Name=mPropsData.Name;
			}
			else if(mType == PublicClass.TIPSTYPE.Treasure)
			{
				PublicClass.EquipmentData mTreasureData = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mData.GiftList[j].GoodsId);
				reward.Name=mTreasureData.EquipName;
				reward.Level=mTreasureData.Quality;
				reward.ImageId =mTreasureData.IconID;
			}
			reward.Id=mData.GiftList[j].GoodsId;
			reward.Num = mData.GiftList[j].GoodsNum;
			rewardList.Add(reward);
		}
		// Passes no callback name, unlike the registration and gift pack claims.
		HRSceneManager.GetInstance().ShowSceneGetRewardList(rewardList, string.Empty);
		// Marks welfare as type 1, so row 0 shows 1/1 with label_138_2 and a further click warns
		// with UIArmyCorpDuplicate30 instead of sending again.
		HRLogicGiftPack.GetInstance().SetWelFareType(1);
        panelbol = true;

		PUIWrapContent wrap = mItems.GetComponent<PUIWrapContent> ();
		wrap.RefreshList();
		return;
	}
	
	private void ReturnRegistrationEnterGetRewardListBack(Notification ev)
	{
		// Runs when the reward popup opened by a registration or gift pack claim reports back
		// under this name.
		HRLogicNoviceGuide.GetInstance().CloseNoviceGuide(true);
	}
	private void ReturnGetMonthGift(Notification ev)
	{
		// A nonzero result leaves the list as it is; on success the list is only redrawn, since
		// row 2 reads its state from GetMothGift.
		ResultData result=(ResultData)ev.data;
		if(result.Result!=0)
		{
			return;
		}
		PUIWrapContent wrap = mItems.GetComponent<PUIWrapContent>();
		wrap.RefreshList();
	}
	#endregion
	
	

	
	/// <summary>
	/// 初始化场景数据
	/// </summary>
	private void InitData()
	{
		// Only registration mode builds anything; with mIsRegustration false this method leaves
		// the list untouched.
		if(mIsRegustration)
		{
			PUIWrapContent wrap = mItems.GetComponent<PUIWrapContent> ();
			mNums=HRLogicGiftPack.GetInstance().GetGiftPackNum();
			// The row count is the number of registration entries plus 3 once the gift pack number
			// passes 7, and plus 4 otherwise. With 7 entries, mNums 8 gives 10 and mNums 5 gives
			// 11.
			if(mNums>7)
			{
				wrap.maxNum =HRLogicRwardCenter.GetInstance().GetGiftRegistrationDataList().Count+3;
			}else{
				wrap.maxNum =HRLogicRwardCenter.GetInstance().GetGiftRegistrationDataList().Count+4;
			}
			
			
			
			// When the registration guide applies, the overlay is raised and wrap.first becomes 3,
			// the same row that ItemMoveFinishBack waits for before it anchors the guide and hides
			// the overlay again.
			if(HRLogicNoviceGuide.GetInstance().ShowNoviceGuide((int)NoviceGuideType.USETYPE_REGISTRATION_GUIDE, null,Vector2.zero,false,false))
			{
				HRSceneManager.GetInstance().ShowWaitingScene(true, false);
				wrap.first=3f;
				
			}else{
				wrap.first=0f;
				
			}

			
			// The fill, click and move-finish callbacks are assigned before Reset is called below.
			wrap.updateItemCallback =InitItemDatas;
			wrap.clickCallback =DealClickUIButton;
			wrap.moveEffectFinishCallback = ItemMoveFinishBack;
			
			// The first build resets with true and every later rebuild with false.
			if(panelbol)
			{
				wrap.Reset(false);
			}else{
				wrap.Reset(true);
			}
            panelbol = true;
			return;
		}
	}


	
	
	/// <summary>
	/// 物体定位结束时回调
	/// </summary>
	void ItemMoveFinishOpen(GameObject item, int index)
	{
	}

	/// <summary>
	/// OVER
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="index">Index.</param>
	void InitItemDatas(GameObject item, int index)
	{
		if(item == null)
		{
			return;
		}
		
		mEndTime=HRLogicGiftPack.GetInstance().GetLessTime();
		// This clamps the shared field, not a copy: once above 7, mNums stays 7 until InitData or
		// the row 10 click reads GetGiftPackNum again.
		if(mNums>7)
		{
			mNums = 7;
		}
		// Of all the rows, only row 10 uses this data, and only its Time value.
		PublicClass.GiftRankData mItemData=HRXmlGiftPack.GetInstance().GetRwardDataeDicnums(mNums);
		GameObject goodsBgs= PublicFunction.GetComponentByLocalPath<Transform>(item.gameObject,"BtnSpritePanel").gameObject;
		UILabel LabelName = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject,"BtnSpritePanel/LabelName");
		UILabel LabelText = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject,"BtnSpritePanel/LabelText");
		GameObject LabelRmb = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject,"BtnSpritePanel/LabelRmb").gameObject;
		UILabel LabelText1 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject,"BtnSpritePanel/LabelText1");
		UISprite SepritGet = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject,"BtnSpritePanel/SepritGet");
		UISprite SpriteIcon = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject,"BtnSpritePanel/SpriteIcon");
		UISprite SpriteIconQulity = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject,"BtnSpritePanel/SpriteIcon/SpriteIconQulity");
		
		// Every fill starts with all widgets shown, the collider on and the panel_list_1
		// background, so each branch below only hides what it does not show.
		LabelName.enabled=true;
		LabelText.enabled=true;
		LabelRmb.SetActive(true);
		LabelText1.enabled=true;
		SepritGet.enabled=true;
		SpriteIconQulity.enabled=true;
		SpriteIcon.enabled=true;
		
		goodsBgs.GetComponent<BoxCollider>().enabled=true;
		UISprite Back = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject,"BtnSpritePanel");
		HRSceneManager.GetInstance().SetUISpriteName(Back, "panel_list_1");
		if(index==0)//连续登录
		{
			
			LabelName.text=string.Format(PLocalization.Localize("UIDailyTasksLable38"));
			LabelText1.text=PLocalization.Localize("UIDailyTasksLable39");
			// Row 0 state comes from GetWelfaretype. A value of 1 shows 1/1 with label_138_2, 2
			// shows 0/1 with label_138_1, and any other value shows LabelRmb and hides the sprite.
			if(HRLogicGiftPack.GetInstance().GetWelfaretype()==1)
			{
				LabelRmb.SetActive(false);
				SepritGet.enabled=true;
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",1+"/"+1);
				HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_2");
			}else if(HRLogicGiftPack.GetInstance().GetWelfaretype()==2)
			{
				
				LabelRmb.SetActive(false);
				SepritGet.enabled=true;
				HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_1");
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",0+"/"+1);
			}else{
				LabelRmb.SetActive(true);
				SepritGet.enabled=false;
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",0+"/"+1);
			}
			HRSceneManager.GetInstance().SetPublicIconImage(0, SpriteIcon, 203020, SpriteIconQulity, (int)QUALITY_ID.EQUIPMENT, true);
			
		}else if(index==1){
			LabelName.text=PLocalization.Localize("UIMySteryShopLabel1Eat");
			LabelText1.text=PLocalization.Localize("UIGiftPackBtn8");
			

			// Row 1 state comes from GetCanEat. A value of 0 shows LabelRmb, 1 shows 0/1 with
			// label_138_1, and any other value shows 1/1 with label_138_2.
			if(HRLogicMysteryShop.GetInstance().GetCanEat()==0)
			{
				LabelRmb.SetActive(true);
				SepritGet.enabled=false;
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",0+"/"+1);
			}else if(HRLogicMysteryShop.GetInstance().GetCanEat()==1){
				
				LabelRmb.SetActive(false);
				SepritGet.enabled=true;
				HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_1");
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",0+"/"+1);
			}else
			{
				LabelRmb.SetActive(false);
				SepritGet.enabled=true;
				HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_2");
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",1+"/"+1);
			}
			HRSceneManager.GetInstance().SetPublicIconImage(0, SpriteIcon, 201, SpriteIconQulity, (int)QUALITY_ID.EQUIPMENT, true);
		}else if(index==2){
			LabelName.text=PLocalization.Localize("UIArmyCorpDuplicate42");
			LabelText1.text=PLocalization.Localize("UIArmyCorpDuplicate41");
			// Row 2 state comes from GetMothGift. A value of 1 shows 1/1 with label_138_2, 2 shows
			// 0/1 with label_138_1, and anything else, including the 3 that the click handles
			// separately, shows LabelRmb.
			if(HRLogicGiftPack.GetInstance().GetMothGift()==1)
			{
				
				LabelRmb.SetActive(false);
				SepritGet.enabled=true;
				HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_2");
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",1+"/"+1);
			
			}else if(HRLogicGiftPack.GetInstance().GetMothGift()==2)
			{
				LabelRmb.SetActive(false);
				SepritGet.enabled=true;
				HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_1");
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",0+"/"+1);
			}else{

				LabelRmb.SetActive(true);
				SepritGet.enabled=false;
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",0+"/"+1);
				

			}
			HRSceneManager.GetInstance().SetPublicIconImage(0, SpriteIcon, 202, SpriteIconQulity, (int)QUALITY_ID.EQUIPMENT, true);
		}else if(index==10)//在线奖励宝箱
		{
			// The row object is queued for OnSecondUpdate so its countdown keeps updating after
			// this fill.
			PublicClass.Rwards rward=new PublicClass.Rwards();
			rward.RwardId=index;
			rward.Rwardobj=item;
			mlist.Add(rward);
			LabelName.text=PLocalization.Localize("UIGiftPackLabelOnlineRward");
			
			// The countdown text is mEndTime converted by TransTimeSecondIntToString.
			LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",PublicFunction.TransTimeSecondIntToString(mEndTime));
			// Minutes come from integer division, so a Time of 90 shows 1.
			LabelText1.text=PLocalization.Localize("UIGiftPackBtn9").Replace("{0}",(mItemData.Time/60).ToString());
			// A negative mEndTime matches neither branch and keeps the all-shown state set above.
			if(mEndTime>0)
			{
				LabelRmb.SetActive(true);
				SepritGet.enabled=false;
			}else if(mEndTime==0){
				LabelRmb.SetActive(false);
				SepritGet.enabled=true;
				HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_1");
			}
			HRSceneManager.GetInstance().SetPublicIconImage(0, SpriteIcon, 203020, SpriteIconQulity, (int)QUALITY_ID.EQUIPMENT, true);
			
		}else{
			// Rows 3 and up read registration entry index minus 3 and display the number index
			// minus 2, so row 3 shows 1 and reads entry 0.
			List<PublicClass.GiftRankData> mData = HRLogicRwardCenter.GetInstance().GetGiftRegistrationDataList();
			LabelName.text=PLocalization.Localize("UIShopLableTianJia8").Replace("{0}",(index-2).ToString());
			LabelText1.text=PLocalization.Localize("UIShopLableTianJia9").Replace("{0}",(index-2).ToString());
			// GetGift 1 renders as claimed with the collider off. GetGift 2 shows the claim sprite
			// at role level 13 or above and LabelRmb below that level. GetGift 3 shows LabelRmb,
			// and any other value keeps the defaults set above.
			if(mData[index - 3].GetGift == 1)
			{
				
				LabelRmb.SetActive(false);
				SepritGet.enabled=true;
				SepritGet.transform.localPosition=new Vector3(260,0,0);
				HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_2");
				
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",1+"/"+1);
				goodsBgs.GetComponent<BoxCollider>().enabled=false;
			}else if(mData[index - 3].GetGift == 2){
				if(HRLogicRole.GetInstance().GetMainRoleData().Level<13)
				{
					LabelRmb.SetActive(true);
					SepritGet.enabled=false;
					HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_1");
					LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",0+"/"+1);
					goodsBgs.GetComponent<BoxCollider>().enabled=true;
				}else{
					LabelRmb.SetActive(false);
					SepritGet.enabled=true;
					HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_1");
					LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",0+"/"+1);
					goodsBgs.GetComponent<BoxCollider>().enabled=true;
				}
			}else if(mData[index - 3].GetGift == 3){
				LabelRmb.SetActive(true);
				SepritGet.enabled=false;
				LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",0+"/"+1);
				goodsBgs.GetComponent<BoxCollider>().enabled=true;
			}
			HRSceneManager.GetInstance().SetPublicIconImage(0, SpriteIcon, 203019, SpriteIconQulity, (int)QUALITY_ID.EQUIPMENT, true);
		}
	}
	
	/// <summary>
	/// Per-second refresh for the rows queued in mlist; it rewrites only the countdown texts of row
	/// 10 and returns for anything else.
	/// </summary>
	void InitItemDatass(GameObject item, int index)
	{
		if(item == null)
		{
			return;
		}
		if(mIsRegustration)
		{
			mEndTime=HRLogicGiftPack.GetInstance().GetLessTime();
			
			if(mNums>7)
			{
				mNums = 7;
			}
			PublicClass.GiftRankData mItemData=HRXmlGiftPack.GetInstance().GetRwardDataeDicnums(mNums);
			UILabel LabelText = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject,"BtnSpritePanel/LabelText");
			GameObject LabelRmb = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject,"BtnSpritePanel/LabelRmb").gameObject;
			UILabel LabelText1 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject,"BtnSpritePanel/LabelText1");
			UISprite SepritGet = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject,"BtnSpritePanel/SepritGet");
			UILabel LabelName = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject,"BtnSpritePanel/LabelName");
			// Checks the object's current name, the same name that clicks parse as the row index,
			// so an object no longer named 10 is left alone even though it sits in mlist.
			if(item.transform.name == "10")
			{
				if( index == 10 )
				{
					LabelName.text=PLocalization.Localize("UIGiftPackLabelOnlineRward");
					LabelText.text=PLocalization.Localize("UIGiftPackBtn3").Replace("{0}",PublicFunction.TransTimeSecondIntToString(mEndTime));
					LabelText1.text=PLocalization.Localize("UIGiftPackBtn9").Replace("{0}",(mItemData.Time/60).ToString());
					// Follows the same mEndTime rules as the full fill in InitItemDatas.
					if(mEndTime>0)
					{
						LabelRmb.SetActive(true);
						SepritGet.enabled=false;
					}else if(mEndTime==0){
						LabelRmb.SetActive(false);
						SepritGet.enabled=true;
						HRSceneManager.GetInstance().SetUISpriteName(SepritGet, "label_138_1");
					}
				}
				else
				{
					return;
				}
			}
			else
			{
				return;
			}
		}
	}
	
	void ItemMoveFinishBack(GameObject item, int index)
	{
		// Only row 3 is considered; the guide is anchored to its BtnSpritePanel and passed that
		// button's collider size.
		if(index==3)
		{
			UISprite mSprite = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject,"BtnSpritePanel");
			GameObject btn = mSprite.gameObject;
			Vector2 mSize = btn.GetComponent<BoxCollider>().size;
			
			if(HRLogicNoviceGuide.GetInstance().ShowNoviceGuide((int)NoviceGuideType.USETYPE_REGISTRATION_GUIDE, btn.transform, mSize, false, true))
			{
				// Hides the overlay that InitData raised when the guide applied, and turns off
				// drag scrolling on that button.
				HRSceneManager.GetInstance().ShowWaitingScene(false);
				UIDragScrollView mUIDragScrollView = btn.GetComponent<BoxCollider>().GetComponent<UIDragScrollView>();
				if(mUIDragScrollView!=null)
				{
					mUIDragScrollView.enabled=false;
				}
			}
		}
	}

	//处理点击一些button的事件
	void DealClickUIButton(GameObject clickBtn)
	{
		// These are three independent name checks, not an else-if chain, and string Equals matches
		// the names exactly and case-sensitively.
		if( clickBtn.name.Equals("BtnClose") )	//关闭
		{

			// Destroys the scene first, then closes the guide and posts StartMainUINoviceTask to
			// its observers.
			ZalveFen.GTSceneManager.GetInstance().DestoryScene(this);
			HRLogicNoviceGuide.GetInstance().CloseNoviceGuide();
            NotificationCenter.DefaultCenter().PostNotification(this, "StartMainUINoviceTask");
		}
		if( clickBtn.name.Equals("SpriteIcon") )	//图标
		{
			// This local mNums shadows the field. The row index is the name of the icon's
			// grandparent, the row object; a non-numeric name parses as 0, which previews the VIP
			// welfare rewards.
			int mNums=0;
			int.TryParse(clickBtn.transform.parent.parent.name, out mNums);
			if( DebugLogSwitch ) Debug.Log("使用的物体ID = "+mNums+"物体名字叫"+mNums);
			
			// Rows 3 to 9 preview the registration entry at index minus 3. Rows 1 and 2 have no
			// preview, and an index that matches no branch does nothing.
			if(mNums>2&&mNums<10)
			{
				List<PublicClass.GiftRankData> mListregistration = HRLogicRwardCenter.GetInstance().GetGiftRegistrationDataList();
				PublicClass.GiftRankData mItemData = HRXmlGiftPack.GetInstance().GetRegistrationDataforDay(mListregistration[mNums-3].Days);
				
				List<PublicClass.PublicRewardData>rewardList=new List<PublicClass.PublicRewardData>();
				rewardList.Clear();
				if(mItemData==null)
				{
					Debug.LogError("mListGoodss=NULL");
					return;
				}
				for(int j=0;j<mItemData.GiftList.Count;j++)
				{
					PublicClass.PublicRewardData reward=new PublicClass.PublicRewardData();
					PublicClass.TIPSTYPE mType=HRLogicTips.GetInstance().GetTipsTypeforID(mItemData.GiftList[j].GoodsId);
					if(mType==PublicClass.TIPSTYPE.Equipment)
					{
						PublicClass.EquipmentData mEquipment=HRXmlEquipment.GetInstance().GetEquipmentDataforID(mItemData.GiftList[j].GoodsId);
						reward.Level=mEquipment.Quality;
						reward.ImageId =mEquipment.ImageID;
						reward.Name=mEquipment.EquipName;
					}
					else if(mType == PublicClass.TIPSTYPE.Generals)
					{
						PublicClass.MilitaryGeneralData mMilitaryGeneralData = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(mItemData.GiftList[j].GoodsId);
						
						reward.Name=mMilitaryGeneralData.Name;
						reward.Level=mMilitaryGeneralData.Quality;
						reward.ImageId =mMilitaryGeneralData.IconImageID;
						
					}
					else if(mType == PublicClass.TIPSTYPE.Props)
					{
						PublicClass.PropsData mPropsData = HRXmlProps.GetInstance().GetPropsDataForID(mItemData.GiftList[j].GoodsId);
						reward.Level=mPropsData.Quality;
						reward.ImageId =HRLogicTips.GetInstance().GetPropsImageIDForID(mPropsData.ItemID,2);
						reward.Name=mPropsData.Name;
					}
					else if(mType == PublicClass.TIPSTYPE.Treasure)
					{
						PublicClass.EquipmentData mTreasureData = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mItemData.GiftList[j].GoodsId);
						reward.Name=mTreasureData.EquipName;
						reward.Level=mTreasureData.Quality;
						reward.ImageId =mTreasureData.IconID;
					}
					reward.Id=mItemData.GiftList[j].GoodsId;
					reward.Num = mItemData.GiftList[j].GoodsNum;
					rewardList.Add(reward);
				}
				
				// Opens the preview panel and hands it the reward list, its count and mLablebol 2.
				GTScene scene = ZalveFen.GTSceneManager.GetInstance().ShowScene(typeof(HRSceneGetOpenGift), ZalveFen.PANELTYPE.PanelBox);
				HRSceneGetOpenGift mhRSceneGetOpenGift = scene.GetComponent<HRSceneGetOpenGift>();
				mhRSceneGetOpenGift.mNum=mItemData.GiftList.Count;
				mhRSceneGetOpenGift.mList=rewardList;
				mhRSceneGetOpenGift.mLablebol = 2;
			}else if(mNums==0){
				// Index 0 previews the welfare entry for the current VIP level, the same data that
				// ReturnVipWelfareGet grants.
				PublicClass.GiftRankData mData=HRXmlVip.GetInstance().GetVipWelfareForLevel(HRLogicVip.GetInstance().GetVIPLevel());
				List<PublicClass.PublicRewardData>rewardList=new List<PublicClass.PublicRewardData>();
				rewardList.Clear();
				if(mData==null)
				{
					Debug.LogError("mListGoodss=NULL");
					return;
				}
				for(int j=0;j<mData.GiftList.Count;j++)
				{
					PublicClass.PublicRewardData reward=new PublicClass.PublicRewardData();
					PublicClass.TIPSTYPE mType=HRLogicTips.GetInstance().GetTipsTypeforID(mData.GiftList[j].GoodsId);
					if(mType==PublicClass.TIPSTYPE.Equipment)
					{
						PublicClass.EquipmentData mEquipment=HRXmlEquipment.GetInstance().GetEquipmentDataforID(mData.GiftList[j].GoodsId);
						reward.Level=mEquipment.Quality;
						reward.ImageId =mEquipment.ImageID;
						reward.Name=mEquipment.EquipName;
					}
					else if(mType == PublicClass.TIPSTYPE.Generals)
					{
						PublicClass.MilitaryGeneralData mMilitaryGeneralData = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(mData.GiftList[j].GoodsId);
						
						reward.Name=mMilitaryGeneralData.Name;
						reward.Level=mMilitaryGeneralData.Quality;
						reward.ImageId =mMilitaryGeneralData.IconImageID;
						
					}
					else if(mType == PublicClass.TIPSTYPE.Props)
					{
						PublicClass.PropsData mPropsData = HRXmlProps.GetInstance().GetPropsDataForID(mData.GiftList[j].GoodsId);
						reward.Level=mPropsData.Quality;
						reward.ImageId =HRLogicTips.GetInstance().GetPropsImageIDForID(mPropsData.ItemID,2);
						reward.Name=mPropsData.Name;
					}
					else if(mType == PublicClass.TIPSTYPE.Treasure)
					{
						PublicClass.EquipmentData mTreasureData = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mData.GiftList[j].GoodsId);
						reward.Name=mTreasureData.EquipName;
						reward.Level=mTreasureData.Quality;
						reward.ImageId =mTreasureData.IconID;
					}
					reward.Id=mData.GiftList[j].GoodsId;
					reward.Num = mData.GiftList[j].GoodsNum;
					rewardList.Add(reward);
				}
				
				GTScene scene = ZalveFen.GTSceneManager.GetInstance().ShowScene(typeof(HRSceneGetOpenGift), ZalveFen.PANELTYPE.PanelBox);
				HRSceneGetOpenGift mhRSceneGetOpenGift = scene.GetComponent<HRSceneGetOpenGift>();
				mhRSceneGetOpenGift.mNum=mData.GiftList.Count;
				mhRSceneGetOpenGift.mList=rewardList;
				mhRSceneGetOpenGift.mLablebol = 2;
			}else if(mNums==10){
				// this.mNums is the field, either clamped to 7 by row fills or overwritten by the
				// last row 10 click; it is not the parsed row index.
				PublicClass.GiftRankData mItemData=HRXmlGiftPack.GetInstance().GetRwardDataeDicnums(this.mNums);
				List<PublicClass.PublicRewardData>rewardList=new List<PublicClass.PublicRewardData>();
				rewardList.Clear();
				if(mItemData==null)
				{
					Debug.LogError("mListGoodss=NULL");
					return;
				}
				for(int j=0;j<mItemData.GiftList.Count;j++)
				{
					PublicClass.PublicRewardData reward=new PublicClass.PublicRewardData();
					PublicClass.TIPSTYPE mType=HRLogicTips.GetInstance().GetTipsTypeforID(mItemData.GiftList[j].GoodsId);
					if(mType==PublicClass.TIPSTYPE.Equipment)
					{
						PublicClass.EquipmentData mEquipment=HRXmlEquipment.GetInstance().GetEquipmentDataforID(mItemData.GiftList[j].GoodsId);
						reward.Level=mEquipment.Quality;
						reward.ImageId =mEquipment.ImageID;
						reward.Name=mEquipment.EquipName;
					}
					else if(mType == PublicClass.TIPSTYPE.Generals)
					{
						PublicClass.MilitaryGeneralData mMilitaryGeneralData = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(mItemData.GiftList[j].GoodsId);
						
						reward.Name=mMilitaryGeneralData.Name;
						reward.Level=mMilitaryGeneralData.Quality;
						reward.ImageId =mMilitaryGeneralData.IconImageID;
						
					}
					else if(mType == PublicClass.TIPSTYPE.Props)
					{
						PublicClass.PropsData mPropsData = HRXmlProps.GetInstance().GetPropsDataForID(mItemData.GiftList[j].GoodsId);
						reward.Level=mPropsData.Quality;
						reward.ImageId =HRLogicTips.GetInstance().GetPropsImageIDForID(mPropsData.ItemID,2);
						reward.Name=mPropsData.Name;
					}
					else if(mType == PublicClass.TIPSTYPE.Treasure)
					{
						PublicClass.EquipmentData mTreasureData = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mItemData.GiftList[j].GoodsId);
						reward.Name=mTreasureData.EquipName;
						reward.Level=mTreasureData.Quality;
						reward.ImageId =mTreasureData.IconID;
					}
					reward.Id=mItemData.GiftList[j].GoodsId;
					reward.Num = mItemData.GiftList[j].GoodsNum;
					rewardList.Add(reward);
				}
				
				GTScene scene = ZalveFen.GTSceneManager.GetInstance().ShowScene(typeof(HRSceneGetOpenGift), ZalveFen.PANELTYPE.PanelBox);
				HRSceneGetOpenGift mhRSceneGetOpenGift = scene.GetComponent<HRSceneGetOpenGift>();
				mhRSceneGetOpenGift.mNum=mItemData.GiftList.Count;
				mhRSceneGetOpenGift.mList=rewardList;
				mhRSceneGetOpenGift.mLablebol = 2;
			}
		}
		if( clickBtn.name.Equals("BtnSpritePanel") )	//图标
		{
			// Any row click closes the novice guide first.
			HRLogicNoviceGuide.GetInstance().CloseNoviceGuide();
			int mNums=0;
			// The row index is the name of the panel's parent; a non-numeric name parses as 0 and
			// falls to the VIP welfare branch at the end.
			int.TryParse(clickBtn.transform.parent.name, out mNums);
			if( DebugLogSwitch ) Debug.Log("使用的物体ID = "+mNums+"物体名字叫"+mNums);
			if(mNums==1)//登录礼包烤鸡领取
			{
				// Only a GetCanEat of 1 sends the claim, and its reply arrives as
				// ReturnNetworkErrorRoastChickenInit.
				if(HRLogicMysteryShop.GetInstance().GetCanEat()==1)
				{
					
					HRLogicMysteryShop.GetInstance().SendRoastChicken("ReturnNetworkErrorRoastChickenInit");
				}else{
					
					HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIGiftPackBtn11"));
				}
			}else if(mNums==2)//登录礼包vip礼包领取
			{
				// In this branch and in every branch below that grants items, the bag-full check
				// returns before any request is sent.
				if(HRSceneManager.GetInstance().JudgeBagIfFullByData())
				{
					return;
				}
				// A GetMothGift of 3 opens the tips panel instead of sending the claim.
				if(HRLogicGiftPack.GetInstance().GetMothGift()==3)
				{
					ZalveFen.GTSceneManager.GetInstance().ShowScene(typeof(HRScenesTips),ZalveFen.PANELTYPE.PanelBox);
					
				}else{
					HRLogicGiftPack.GetInstance().SendGetMonthGift("ReturnGetMonthGift");
				}
			}else if(mNums>2&&mNums<10)//登录礼包领取
			{
				
				
				HRLogicNoviceGuide.GetInstance().CloseNoviceGuide();
				// Needs role level 13 and an entry whose GetGift is 2, the only state rendered as
				// claimable. A lower level shows UIDailyTasksLable11, and any other GetGift shows
				// UIDailyTasksLable14.
				if(HRLogicRole.GetInstance().GetMainRoleData().Level>=13)
				{
					PublicClass.GiftRankData mData=HRLogicRwardCenter.GetInstance().GetGiftRegistrationDataList()[mNums-3];
					if(mData.GetGift==2)
					{
						if(HRSceneManager.GetInstance().JudgeBagIfFullByData())
						{
							return;
						}
						// The reply arrives as ReturnGetRegistration, which hides this overlay.
						HRLogicRwardCenter.GetInstance().SendRegistrationDraw("ReturnGetRegistration",mData.Days);
						HRSceneManager.GetInstance().ShowWaitingScene(true);
					}else{
						HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIDailyTasksLable14"));
					}
				}else{
					HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIDailyTasksLable11"));
				}
			}else if(mNums==10)
			{
				if(HRSceneManager.GetInstance().JudgeBagIfFullByData())
					return;
				// The field is refreshed from GetGiftPackNum and sent as the pack to draw; the
				// reply arrives as RerurnRwardDrawBack.
				this.mNums=HRLogicGiftPack.GetInstance().GetGiftPackNum();
				HRLogicGiftPack.GetInstance().SendRewardDraw("RerurnRwardDrawBack",this.mNums);
				HRSceneManager.GetInstance().ShowWaitingScene(true);
			}else 
			{
				// Every other index, 0 included, is treated as the VIP welfare row. After the bag
				// check, VIP level 0 and welfare type 1 each show a warning, and only otherwise is
				// SendVipWelfareGet sent.
				if(HRSceneManager.GetInstance().JudgeBagIfFullByData())
				{
					return;
				}
				if(HRLogicVip.GetInstance().GetVIPLevel()==0)
				{
					HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArmyCorpDuplicate69"));
					
				}else{
					if(HRLogicGiftPack.GetInstance().GetWelfaretype()==1)
					{
						HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArmyCorpDuplicate30"));							
					}else{	
						HRLogicGiftPack.GetInstance().SendVipWelfareGet("ReturnVipWelfareGet");
					}
				}
				
			}
		}

	}


}

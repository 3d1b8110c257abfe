/*
 * Shows a scrolling list of daily opening-gift entries where the player can claim a day's gift or
 * preview its rewards. OnInitMsgData registers three notification observers and sends the init
 * request. OnInitSceneData wires a click listener onto every collider, finds the list container
 * and scroll view, sets up the shared main UI and calls InitData. InitData sorts the entries,
 * picks the first unclaimed row and configures the PUIWrapContent, which calls InitItemOpenDatas
 * for each visible row and routes row clicks to DealClickUIButtonOpenGift. A successful claim
 * reply shows the reward list and rebuilds the rows, while an icon click opens HRSceneGetOpenGift
 * with that day's rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using PublicClass;
using ZalveFen;
public class HRSceneOpenGift : GTScene {
	
	/// <summary>
	/// Set in OnInitSceneData to a collider object named "Item"; if several share that name, the
	/// last one found wins.
	/// </summary>
	protected GameObject mItem;
	/// <summary>
	/// The "PanelRegistration/PanelList/Items" child that carries the PUIWrapContent configured by
	/// InitData; it must be assigned before InitData runs.
	/// </summary>
	protected GameObject mItems;
	protected UIScrollView mUIScrollView;
	protected int mNum = 0;
	/// <summary>
	/// Stays false until a claim succeeds; InitData uses it to choose between Reset(true) and
	/// Reset(false) on the wrap content.
	/// </summary>
	protected bool mPanelBol = false;
	
	// 使用以下方法替换MonoBehaviour里的方法
	// 重载的方法请在新方法执行之前添加base.OnStart();
	// 如果需要在重载的方法执行之前添加代码，请在base方法执行之后添加代码
	protected override void OnStart()  {
		base.OnStart();
		if(DebugLogSwitch) {
		}
	}
	
	
	protected override void OnOnDestroy() { //只有场景被销毁了Destory才会发送过来（Destory作用下销毁场景）
		base.OnOnDestroy();
		// Stops any coroutines still running on this component when the scene is torn down.
		StopAllCoroutines();
	}
	
	protected override void OnUpdate()  {
		base.OnUpdate();
	}
	
	protected override void OnLateUpdate()  {
		base.OnLateUpdate();
	}
	
	protected override void OnSecondUpdate()  {
		base.OnSecondUpdate();
	}
	
	//只处理UI的点击（含UIButton）
	protected override void OnClickUIButton(GameObject click)  {
		base.OnClickUIButton(click);
		// Clicks from scene colliders arrive here, and the wrap content also calls
		// DealClickUIButtonOpenGift directly through clickCallback, so both paths share one
		// dispatcher.
		DealClickUIButtonOpenGift(click);
	}
	
	// ！！供内部调用
	//刷新数据(必须被调用才可以刷新)
	//（在需要刷新数据的地方this.RefreshData();）
	protected override void OnRefreshData()  {
		base.OnRefreshData();
		
	}
	
	//设置场景对应的预置物体
	//这个预置物体必须是可实例化的
	// ！！供内部调用
	protected override void OnInitScenePath()  {
		base.OnInitScenePath();
		SetScenePath("UI/GiftPack/PanelRegistration.prefab");
	}
	
	// ！！供内部调用
	protected override void OnInitMsgData() {
		base.OnInitMsgData();
		// Observers are registered before the request is sent, and each message name matches a
		// handler method below, so the reply named "ReturnInitOpenGift" can reach
		// ReturnInitOpenGift.
		RegisterMessage();
		HRLogicGiftPack.GetInstance().SendInitServerOpen("ReturnInitOpenGift");
	}
	
	// ！！供内部调用
	protected override void OnInitSceneData()  {
		base.OnInitSceneData();
		
		if(mUI != null) {
			
			// Passing true also collects colliders under inactive children, so each of them gets
			// ClickUIButton as its click handler.
			BoxCollider[] tBoxCollider = mUI.GetComponentsInChildren<BoxCollider>(true);
			foreach( BoxCollider tBC in tBoxCollider ) {
				UIEventListener bd = UIEventListener.Get(tBC.gameObject );
				bd.onClick = ClickUIButton;
				
				if( tBC.gameObject.name == "Item") {
					mItem = tBC.gameObject;
				}
			}
			
            mItems = PublicFunction.GetComponentByLocalPath<Transform>(this.gameObject, "PanelRegistration/PanelList/Items").gameObject;
			mUIScrollView = mUI.GetComponentInChildren<UIScrollView>();
			
			// Sets up the shared main UI: hides chat and mail, shows the bottom buttons, black
			// backdrop and top line, sets the localized title, binds the scroll bar to this
			// scene's scroll view, then shows the public scene.
			HRLogicMainUI.GetInstance().SetHomeChatSceneState(false);
			HRLogicMainUI.GetInstance().SetHomeMailSceneState(false);
			HRLogicMainUI.GetInstance().SetBottomBtnState(true);
			HRLogicMainUI.GetInstance().SetSpriteBlackState(true);
			HRLogicMainUI.GetInstance().SetSceneIsBigPanel(false);
			HRLogicMainUI.GetInstance().SetLeftRightArrowState(false);
			HRLogicMainUI.GetInstance().SetScrollBarState(mUIScrollView);
			HRLogicMainUI.GetInstance().SetTopLineState(true);
			HRLogicMainUI.GetInstance().SetTopTitleState(PLocalization.Localize("UIGiftPackLabelOpenGift"));
			HRLogicMainUI.GetInstance().SetBottomTextState(null);
			HRLogicMainUI.GetInstance().SetTopButtonState(null);
			HRLogicMainUI.GetInstance().SetBottomBtnLeftState(false, true, "btn_130_n", null);
			HRLogicMainUI.GetInstance().SetBottomBtnRightState(false, true, "btn_131_n", null);
			HRLogicMainUI.GetInstance().SetBottomBtnCenterState(false, string.Empty, null);
			HRLogicMainUI.GetInstance().ShowPublicScene();
			
		}
		// Runs even when mUI is null, and it relies on mItems having been found in the block
		// above.
		InitData();
		
	}
	
	//注册事件
	private void RegisterMessage() {
		NotificationCenter.DefaultCenter().AddObserver(this,"ReturnInitOpenGift");
		NotificationCenter.DefaultCenter().AddObserver(this,"ReturnOnClickOpenGift");
		NotificationCenter.DefaultCenter().AddObserver(this,"ReturnGetOpenGift");
	}
	
	private void ReturnInitOpenGift(Notification ev) {
        // Hides the waiting overlay and marks the message phase finished; nothing is read from the
        // reply.
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        SetMsgOverFlag(true);
    }

    private void ReturnGetOpenGift(Notification ev)
    {
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        // A non-zero Result returns early, so no rewards are shown and the rows are not rebuilt.
        ResultData msg = (ResultData)ev.data;
        if (msg.Result != 0)
        {
            return;
        }
        // The current day is treated as 1-based, so day 1 reads element 0; the gift data is then
        // looked up by that entry's Days, not by the day number itself.
        int mDayNum = HRLogicGiftPack.GetInstance().GetCurrentDay();
        List<GiftRankData> tGiftRankDatas = HRLogicGiftPack.GetInstance().GetGiftOpenDataList();
        GiftRankData mData = HRXmlGiftPack.GetInstance().GetGiftPackDataforDays(tGiftRankDatas[mDayNum - 1].Days);

        List<PublicRewardData> list = new List<PublicRewardData>();
        list.Clear();
        if (mData == null)
        {
            Debug.LogError("mListGoodss=NULL");
            return;
        }
        // Each goods id is resolved to a name, quality and icon by its tips type; Equipment and
        // Treasure both read the equipment table, and any other type keeps the defaults but still
        // gets its Id and Num.
        for (int i = 0; i < mData.GiftList.Count; i++)
        {
            PublicRewardData reward = new PublicRewardData();
            TIPSTYPE tt = HRLogicTips.GetInstance().GetTipsTypeforID(mData.GiftList[i].GoodsId);
            if (tt == TIPSTYPE.Equipment)
            {
                EquipmentData edata = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mData.GiftList[i].GoodsId);
                reward.Level = edata.Quality;
                reward.ImageId = edata.IconID;
                reward.Name = edata.EquipName;
            }
            else if (tt == TIPSTYPE.Generals)
            {
                MilitaryGeneralData gdata = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(mData.GiftList[i].GoodsId);
                reward.Name = gdata.Name;
                reward.Level = gdata.Quality;
                reward.ImageId = gdata.IconImageID;
            }
            else if (tt == TIPSTYPE.Props)
            {
                PropsData pdata = HRXmlProps.GetInstance().GetPropsDataForID(mData.GiftList[i].GoodsId);
                reward.Level = pdata.Quality;
                reward.ImageId = HRLogicTips.GetInstance().GetPropsImageIDForID(pdata.ItemID, 2);
                reward.Name = pdata.Name;
            }
            else if (tt == TIPSTYPE.Treasure)
            {
                EquipmentData edata = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mData.GiftList[i].GoodsId);
                reward.Name = edata.EquipName;
                reward.Level = edata.Quality;
                reward.ImageId = edata.IconID;
            }
            reward.Id = mData.GiftList[i].GoodsId;
            reward.Num = mData.GiftList[i].GoodsNum;
            list.Add(reward);
        }
        HRSceneManager.GetInstance().ShowSceneGetRewardList(list, string.Empty);
		// Setting the flag before InitData makes the rebuild call Reset(false) instead of
		// Reset(true).
		mPanelBol = true;
		InitData();
    }
	
	private void ReturnOnClickOpenGift(Notification ev) {
	}
	
	private void InitData()
    {
        //数据处理一下,找到第一个为领取的
        List<GiftRankData> datas = HRLogicGiftPack.GetInstance().GetGiftOpenDataList();
        // Sorts the returned list in place by Days ascending; for example, entries with Days 3, 1,
        // 2 become 1, 2, 3.
        datas.Sort(delegate(GiftRankData x, GiftRankData y) {
            return x.Days.CompareTo(y.Days);
        });

        // Picks the first non-null entry whose GetGift is not 1, and stays 0 if every entry has
        // GetGift 1; for example, GetGift values 1, 1, 3 give index 2.
        int index = 0;
        for (int i = 0; i < datas.Count; i++ )
        {
            if (datas[i] != null && datas[i].GetGift != 1)
            {
                index = i;
                break;
            }
        }

        // maxNum is the full entry count and first is the row chosen above; rows are filled by
        // InitItemOpenDatas and their clicks go to DealClickUIButtonOpenGift.
        PUIWrapContent wrap = mItems.GetComponent<PUIWrapContent>();
        wrap.maxNum = HRLogicGiftPack.GetInstance().GetGiftOpenDataList().Count;
        wrap.first = index;
        wrap.updateItemCallback = InitItemOpenDatas;
        wrap.clickCallback = DealClickUIButtonOpenGift;
		if(mPanelBol){
			wrap.Reset(false);
		}else{
			wrap.Reset(true);
		}
    }
	
    /// <summary>
    /// Fills one row for the entry at index; a null item is ignored.
    /// </summary>
    void InitItemOpenDatas(GameObject item, int index)
    {
        if (item == null)
        {
            return;
        }

        List<GiftRankData> mListGiftOpenData = HRLogicGiftPack.GetInstance().GetGiftOpenDataList();

        GameObject mBtn = PublicFunction.GetComponentByLocalPath<Transform>(item.gameObject, "BtnSpritePanel").gameObject;
        UILabel mName = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelName");
        UILabel mTexta = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelText");
        GameObject mLabelRmb = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelRmb").gameObject;
        UILabel mTextb = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelText1");
        UISprite mSepritGet = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel/SepritGet");
        UISprite mSpriteItems = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel/SpriteIcon");
        UISprite mSpriteItemsSpritIL = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel/SpriteIcon/SpriteIconQulity");
        UISprite mSprite = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel");

		
		// Every part is enabled and the background and a fixed icon with an equipment quality
		// frame are set first, then the status sprite is hidden, so the GetGift branches below
		// start from the same baseline.
		mName.enabled = true;
		mTexta.enabled = true;
		mLabelRmb.SetActive(true);
		mTextb.enabled = true;
		mSepritGet.enabled = true;
		mSpriteItemsSpritIL.enabled = true;
		mSpriteItems.enabled = true;
        HRSceneManager.GetInstance().SetUISpriteName(mSprite, "panel_list_1");
        HRSceneManager.GetInstance().SetPublicIconImage(0, mSpriteItems, 203022, mSpriteItemsSpritIL, (int)QUALITY_ID.EQUIPMENT, true);
        mSepritGet.enabled = false;
		
		
        mName.text = PLocalization.Localize("UIGiftPackLabel2").Replace("{0}", mListGiftOpenData[index].Days.ToString());
        // The counter uses index + 1 over a fixed 30; for example, index 4 shows "5/30".
        mTexta.text = PLocalization.Localize("UIGiftPackBtn3").Replace("{0}", (index + 1) + "/" + 30);
        mTextb.text = PLocalization.Localize("UIGiftPackBtn4").Replace("{0}", mListGiftOpenData[index].Days.ToString());
        // GetGift 1 shows the label_138_2 sprite at x 260 and disables the row button's collider,
        // 2 shows label_138_1 with the button clickable, and 3 shows the RMB label with the sprite
        // hidden. Any other value keeps the baseline set above.
        if (mListGiftOpenData[index].GetGift == 1)
        {
            mLabelRmb.SetActive(false);
            mSepritGet.enabled = true;
            mSepritGet.transform.localPosition = new Vector3(260, 0, 0);
            HRSceneManager.GetInstance().SetUISpriteName(mSepritGet, "label_138_2");
            mBtn.GetComponent<BoxCollider>().enabled = false;
        }
        else if (mListGiftOpenData[index].GetGift == 2)
        {
            mLabelRmb.SetActive(false);
            mSepritGet.enabled = true;
            HRSceneManager.GetInstance().SetUISpriteName(mSepritGet, "label_138_1");
            mBtn.GetComponent<BoxCollider>().enabled = true;
        }
        else if (mListGiftOpenData[index].GetGift == 3)
        {
            mLabelRmb.SetActive(true);
            mSepritGet.enabled = false;
            mBtn.GetComponent<BoxCollider>().enabled = true;
        }

    }

	/// <summary>
	/// Picks the action from the clicked object's name.
	/// </summary>
	private void DealClickUIButtonOpenGift(GameObject clickBtn) {
        if (DebugLogSwitch) {
            Debug.Log("Click=" + clickBtn.name);
        }
		//关闭
        if (clickBtn.name.Equals("BtnClose"))
        {
			// Destroying the scene also triggers OnOnDestroy, which stops its coroutines.
			GTSceneManager.GetInstance().DestoryScene(this);
		} else if (clickBtn.name.Equals("BtnGet") ) {
			return;
		}else if(clickBtn.name.Equals("BtnSpritePanel")){
			int id = 0;
			// The row index comes from the parent object's name, so each wrap item must be named
			// by its list index; if parsing fails, id stays 0.
			int.TryParse(clickBtn.transform.parent.name, out id);
			if (DebugLogSwitch)
			{
				Debug.Log("使用的物体ID = " + id + "物体名字叫" + id);
			}
			GiftRankData data =HRLogicGiftPack.GetInstance().GetGiftOpenDataList()[id] ;
			// If the bag is full, nothing is sent and no waiting overlay appears.
			if (HRSceneManager.GetInstance().JudgeBagIfFullByData()) {
				return;
			}
			// The claim request uses the entry's Days, and the waiting overlay stays up until
			// ReturnGetOpenGift hides it.
			HRLogicGiftPack.GetInstance().SendServerDraw("ReturnGetOpenGift",data.Days);
			HRSceneManager.GetInstance().ShowWaitingScene(true);
		}else if(clickBtn.name.Equals("SpriteIcon")){
            int id = 0;
            // For the icon, the index comes from the grandparent's name, and the preview looks up
            // day id + 1; for example, row 0 shows the day 1 data, while the claim path uses the
            // entry's Days.
            int.TryParse(clickBtn.transform.parent.parent.name, out id);
            if (DebugLogSwitch)
            {
                Debug.Log("使用的物体ID = " + id + "物体名字叫" + id);
            }
            GiftRankData tdata = HRXmlGiftPack.GetInstance().GetGiftPackDataforDays(id+1);

            // If either the day data or its gift list is null, an error is logged and no preview
            // opens.
            List<GiftPackData> mListGoodss = tdata == null ? null : tdata.GiftList;
            List<PublicRewardData> list = new List<PublicRewardData>();
            list.Clear();
            if (mListGoodss == null)
            {
                Debug.LogError("mListGoodss=NULL");
                return;
            }
            for (int i = 0; i < tdata.GiftList.Count; i++)
            {
                PublicRewardData reward = new PublicRewardData();
                TIPSTYPE tt = HRLogicTips.GetInstance().GetTipsTypeforID(tdata.GiftList[i].GoodsId);
				if (tt == TIPSTYPE.Equipment)
                {
					EquipmentData edata = HRXmlEquipment.GetInstance().GetEquipmentDataforID(tdata.GiftList[i].GoodsId);
                    reward.Level = edata.Quality;
                    reward.ImageId = edata.IconID;
                    reward.Name = edata.EquipName;
                }
                else if (tt == TIPSTYPE.Generals)
                {
                    MilitaryGeneralData gdata = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(tdata.GiftList[i].GoodsId);
                    reward.Name = gdata.Name;
                    reward.Level = gdata.Quality;
                    reward.ImageId = gdata.IconImageID;
                }
                else if (tt == TIPSTYPE.Props)
                {
                    PropsData pdata = HRXmlProps.GetInstance().GetPropsDataForID(tdata.GiftList[i].GoodsId);
                    reward.Level = pdata.Quality;
                    reward.ImageId = HRLogicTips.GetInstance().GetPropsImageIDForID(pdata.ItemID, 2);
                    reward.Name = pdata.Name;
                }
                else if (tt == TIPSTYPE.Treasure)
                {
                    EquipmentData edata = HRXmlEquipment.GetInstance().GetEquipmentDataforID(tdata.GiftList[i].GoodsId);
                    reward.Name = edata.EquipName;
                    reward.Level = edata.Quality;
                    reward.ImageId = edata.IconID;
                }
				reward.Id = tdata.GiftList[i].GoodsId;
                reward.Num = tdata.GiftList[i].GoodsNum;
                list.Add(reward);
            }

            // Opens the preview scene and hands it the reward count, the reward list and a label
            // mode of 2.
            GTScene panel = GTSceneManager.GetInstance().ShowScene(typeof(HRSceneGetOpenGift), PANELTYPE.PanelBoxNoEffect);
            HRSceneGetOpenGift scripts = panel.GetComponent<HRSceneGetOpenGift>();
            scripts.mNum = tdata.GiftList.Count;
            scripts.mList = list;
            scripts.mLablebol = 2;
        }
	}
		
}

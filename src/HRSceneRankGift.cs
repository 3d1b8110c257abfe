/*
 * Builds a scrolling list of level gift packs in which the player can view each pack's contents
 * and claim it. OnInitScenePath picks the prefab, OnInitMsgData registers observers and asks for
 * the gift data, and ReturnInitRankGift either closes the scene or marks the messages done.
 * OnInitSceneData sets up the shared main UI and calls FindGameObject, which gives the wrap list
 * its row count, first row and callbacks. Clicks from the scene and from list rows both go to
 * DealClickUIButtonLevel, and a successful claim returns through ReturnGetRankGift, which shows
 * the rewards and rebuilds the list. Every method indexes rows by position in the gift rank list
 * that FindGameObject sorts by level.
 */
using ZalveFen;
using System;
using System.Collections.Generic;
using UnityEngine;
using PublicClass;

public class HRSceneRankGift : GTScene
{
    /// <summary>
    /// The "PanelList/Items" object whose PUIWrapContent component renders the gift rows.
    /// </summary>
    protected GameObject mItems;
    /// <summary>
    /// Set to true after a successful claim, so FindGameObject calls wrap.Reset(false) instead of
    /// Reset(true) when it rebuilds the list.
    /// </summary>
    protected bool mRankbol;
    protected GameObject mBtnClose;
    /// <summary>
    /// The "PanelList" scroll view, passed to the main UI so it can attach its scroll bar.
    /// </summary>
    protected UIScrollView mUIScrollView;

    public HRSceneRankGift()
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        if (DebugLogSwitch)
        {
        }
    }

    protected override void OnOnDestroy()
    {
        base.OnOnDestroy();
        // Stops every coroutine on this scene after the base teardown.
        base.StopAllCoroutines();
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
    }

    protected override void OnClickUIButton(GameObject click)
    {
        base.OnClickUIButton(click);
        // Scene button clicks use the same handler that FindGameObject gives the wrap list as its
        // click callback.
        DealClickUIButtonLevel(click);
    }

    protected override void OnRefreshData()
    {
        base.OnRefreshData();
    }

    protected override void OnInitScenePath()
    {
        base.OnInitScenePath();
        base.SetScenePath("UI/GiftPack/PanelRegistration.prefab");
    }

    protected override void OnInitMsgData()
    {
        base.OnInitMsgData();
        // Observers are registered before the request goes out, so the "ReturnInitRankGift" reply
        // has a handler when it arrives.
        this.RegisterMessage();
        // The string is the notification the reply is posted under, and it matches the observer
        // and handler of the same name.
        HRLogicGiftPack.GetInstance().SendInitLevelGift("ReturnInitRankGift");
    }

    protected override void OnInitSceneData()
    {
        base.OnInitSceneData();
        this.mItems = PublicFunction.GetComponentByLocalPath<Transform>(this.mUI, "PanelList/Items").gameObject;
        this.mUIScrollView = PublicFunction.GetComponentByLocalPath<UIScrollView>(this.mUI, "PanelList");
        HRLogicMainUI.GetInstance().SetHomeChatSceneState(false);
        HRLogicMainUI.GetInstance().SetHomeMailSceneState(false);
        HRLogicMainUI.GetInstance().SetBottomBtnState(true);
        HRLogicMainUI.GetInstance().SetSpriteBlackState(true);
        HRLogicMainUI.GetInstance().SetSceneIsBigPanel(false);
        HRLogicMainUI.GetInstance().SetLeftRightArrowState(false);
        HRLogicMainUI.GetInstance().SetScrollBarState(this.mUIScrollView);
        HRLogicMainUI.GetInstance().SetTopLineState(true);
        HRLogicMainUI.GetInstance().SetTopTitleState(PLocalization.Localize("UIGiftPackLabelLevelGift"));
        HRLogicMainUI.GetInstance().SetBottomTextState(null);
        HRLogicMainUI.GetInstance().SetTopButtonState(null);
        HRLogicMainUI.GetInstance().SetBottomBtnLeftState(false, true, "btn_130_n", null);
        HRLogicMainUI.GetInstance().SetBottomBtnRightState(false, true, "btn_131_n", null);
        HRLogicMainUI.GetInstance().SetBottomBtnCenterState(false, string.Empty, null);
        HRLogicMainUI.GetInstance().ShowPublicScene();
        this.FindGameObject();
    }

    private void RegisterMessage()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnInitRankGift");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnOnclickBtnGet");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneRankGiftOpenNoviceGuide");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnGetRankGift");
    }

    private void ReturnInitRankGift(Notification ev)
    {
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        ResultData resultData = (ResultData)ev.data;
        // A nonzero Result closes the scene at once; zero marks the message data as received.
        if (resultData.Result != 0)
        {
            GTSceneManager.GetInstance().DestoryScene(this);
        }
        else
        {
            this.SetMsgOverFlag(true);
        }
    }

    private void ReturnGetRankGift(Notification ev)
    {
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        ResultData resultData = (ResultData)ev.data;
        // Anything other than Result 0 leaves the list and the waiting indicator state as they
        // are, apart from hiding the indicator above.
        if (resultData.Result == 0)
        {
            // Finds the row whose Levels equals the level just claimed. Without a break the last
            // match wins, and with no match the index stays 0, so row 0's level is used. Example:
            // Levels 10, 20, 30 with a claimed level of 20 gives index 1. The list must not be
            // empty when it is indexed below.
            int levelGiftGetLevel = HRLogicGiftPack.GetInstance().GetLevelGiftGetLevel();
            List<GiftRankData> giftRankDataList = HRLogicGiftPack.GetInstance().GetGiftRankDataList();
            int getLevelIndex = 0;
            for (int index = 0; index < giftRankDataList.Count; ++index)
            {
                if (giftRankDataList[index].Levels == levelGiftGetLevel)
                {
                    getLevelIndex = index;
                }
            }
            GiftRankData giftPackDataforLevels = HRXmlGiftPack.GetInstance().GetGiftPackDataforLevels(giftRankDataList[getLevelIndex].Levels);
            List<PublicRewardData> publicRewardDataList = new List<PublicRewardData>();
            publicRewardDataList.Clear();
            // With no pack data for that level the handler returns before the list is refreshed,
            // so mRankbol stays unchanged.
            if (giftPackDataforLevels == null)
            {
                Debug.LogError("mListGoodss=NULL");
                return;
            }
            // Each gift becomes a PublicRewardData whose name, quality and image come from the
            // table for its type. Types other than the four handled leave those fields at their
            // defaults, but Id and Num are always set.
            for (int index = 0; index < giftPackDataforLevels.GiftList.Count; ++index)
            {
                PublicRewardData publicRewardData = new PublicRewardData();
                TIPSTYPE tipsType = HRLogicTips.GetInstance().GetTipsTypeforID(giftPackDataforLevels.GiftList[index].GoodsId);
                if (tipsType == TIPSTYPE.Equipment)
                {
                    EquipmentData equipmentDataforId = HRXmlEquipment.GetInstance().GetEquipmentDataforID(giftPackDataforLevels.GiftList[index].GoodsId);
                    publicRewardData.Level = equipmentDataforId.Quality;
                    publicRewardData.ImageId = equipmentDataforId.ImageID;
                    publicRewardData.Name = equipmentDataforId.EquipName;
                }
                else if (tipsType == TIPSTYPE.Generals)
                {
                    MilitaryGeneralData generalDataForId = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(giftPackDataforLevels.GiftList[index].GoodsId);
                    publicRewardData.Name = generalDataForId.Name;
                    publicRewardData.Level = generalDataForId.Quality;
                    publicRewardData.ImageId = generalDataForId.IconImageID;
                }
                else if (tipsType == TIPSTYPE.Props)
                {
                    PropsData propsDataForId = HRXmlProps.GetInstance().GetPropsDataForID(giftPackDataforLevels.GiftList[index].GoodsId);
                    publicRewardData.Level = propsDataForId.Quality;
                    // Prop images come from a separate lookup by ItemID with argument 2, not from
                    // a field of the prop record.
                    publicRewardData.ImageId = HRLogicTips.GetInstance().GetPropsImageIDForID(propsDataForId.ItemID, 2);
                    publicRewardData.Name = propsDataForId.Name;
                }
                else if (tipsType == TIPSTYPE.Treasure)
                {
                    EquipmentData equipmentDataforId = HRXmlEquipment.GetInstance().GetEquipmentDataforID(giftPackDataforLevels.GiftList[index].GoodsId);
                    publicRewardData.Name = equipmentDataforId.EquipName;
                    publicRewardData.Level = equipmentDataforId.Quality;
                    // Treasure uses the equipment table like Equipment, but it takes IconID
                    // instead of ImageID.
                    publicRewardData.ImageId = equipmentDataforId.IconID;
                }
                publicRewardData.Id = giftPackDataforLevels.GiftList[index].GoodsId;
                publicRewardData.Num = giftPackDataforLevels.GiftList[index].GoodsNum;
                publicRewardDataList.Add(publicRewardData);
            }
            // The reward popup appears only when CloseNoviceGuide returns false.
            if (!HRLogicNoviceGuide.GetInstance().CloseNoviceGuide())
                HRSceneManager.GetInstance().ShowSceneGetRewardList(publicRewardDataList, string.Empty);
            // Setting the flag before the rebuild makes FindGameObject reset the wrap list with
            // false, and the rows are redrawn with the new claim state.
            this.mRankbol = true;
            this.FindGameObject();
        }
    }

    private void ReturnOnclickBtnGet()
    {
    }

    private void FindGameObject()
    {
        List<GiftRankData> giftRankDataList = HRLogicGiftPack.GetInstance().GetGiftRankDataList();
        // Sorts the shared list in place by ascending Levels, so row index N in the other methods
        // means the Nth lowest level.
        giftRankDataList.Sort((a, b) => a.Levels.CompareTo(b.Levels));
        int firstIndex = 0;
        // firstIndex becomes the first non-null row whose GetGift is not 1. For GetGift values 1,
        // 1, 2, 3 it is 2. If every row is 1, or the list is empty, it stays 0.
        for (int index = 0; index < giftRankDataList.Count; ++index)
        {
            GiftRankData giftRankData = giftRankDataList[index];
            if (giftRankData != null && giftRankData.GetGift != 1)
            {
                firstIndex = index;
                break;
            }
        }
        // When guide step 1026 is shown, the waiting screen stays up until LevelItemMoveFinishBack
        // anchors the guide to row 0 and hides it.
        if (HRLogicNoviceGuide.GetInstance().ShowNoviceGuide(1026, null, Vector2.zero, false, false))
            HRSceneManager.GetInstance().ShowWaitingScene(true, false);
        PUIWrapContent wrap = this.mItems.GetComponent<PUIWrapContent>();
        // The row count is read again from the logic singleton rather than from the local list.
        wrap.maxNum = HRLogicGiftPack.GetInstance().GetGiftRankDataList().Count;
        wrap.first = firstIndex;
        // The wrap list calls InitLevelItemDatas to fill a row, DealClickUIButtonLevel on a click,
        // and LevelItemMoveFinishBack once a row's move effect ends.
        wrap.updateItemCallback = new PUIWrapContent.Callback(this.InitLevelItemDatas);
        wrap.clickCallback = new UIEventListener.VoidDelegate(DealClickUIButtonLevel);
        wrap.moveEffectFinishCallback = new PUIWrapContent.Callback(LevelItemMoveFinishBack);
        // Reset(true) on the first build and Reset(false) after a claim.
        if (this.mRankbol)
            wrap.Reset(false);
        else
            wrap.Reset(true);
    }

    private void InitLevelItemDatas(GameObject item, int index)
    {
        // Returns early on a null item, so the lookups below never run against a missing row.
        if (item == null)
            return;
        List<GiftRankData> giftRankDataList = HRLogicGiftPack.GetInstance().GetGiftRankDataList();
        UILabel labelName = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelName");
        UILabel labelText = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelText");
        GameObject labelRmb = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelRmb").gameObject;
        UILabel labelText1 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelText1");
        UISprite spriteGet = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel/SepritGet");
        UISprite spriteIcon = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel/SpriteIcon");
        GameObject btnSpritePanel = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel").gameObject;
        UISprite spriteIconQuality = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel/SpriteIcon/SpriteIconQulity");
        UISprite btnSpritePanelSprite = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel");
        // Every part is enabled first, so state left on this item object by an earlier call does
        // not carry over.
        labelName.enabled = true;
        labelText.enabled = true;
        labelRmb.SetActive(true);
        labelText1.enabled = true;
        spriteGet.enabled = true;
        spriteIconQuality.enabled = true;
        spriteIcon.enabled = true;
        HRSceneManager.GetInstance().SetUISpriteName(btnSpritePanelSprite, "panel_list_1");
        // Every row gets the same icon id, shown with the equipment quality frame.
        HRSceneManager.GetInstance().SetPublicIconImage(0, spriteIcon, 203021, spriteIconQuality, (int)QUALITY_ID.EQUIPMENT, true);
        // The claim-state sprite starts hidden, and only GetGift 1 and 2 show it again.
        spriteGet.enabled = false;
        labelName.text = PLocalization.Localize("UIGiftPackBtn6").Replace("{0}", giftRankDataList[index].Levels.ToString());
        // The row's level is shown against a fixed 80. For example, level 30 fills {0} with
        // "30/80".
        labelText.text = PLocalization.Localize("UIGiftPackBtn3").Replace("{0}", giftRankDataList[index].Levels + "/" + 80);
        labelText1.text = PLocalization.Localize("UIGiftPackBtn7").Replace("{0}", giftRankDataList[index].Levels.ToString());
        // With GetGift 1 the price is hidden, sprite "label_138_2" is shown and moved to x = 260,
        // and the row collider is turned off so the row cannot be clicked.
        if (giftRankDataList[index].GetGift == 1)
        {
            labelRmb.SetActive(false);
            spriteGet.enabled = true;
            spriteGet.transform.localPosition = new Vector3(260f, 0.0f, 0.0f);
            HRSceneManager.GetInstance().SetUISpriteName(spriteGet, "label_138_2");
            btnSpritePanel.GetComponent<BoxCollider>().enabled = false;
        }
        else if (giftRankDataList[index].GetGift == 2)
        {
            labelRmb.SetActive(false);
            spriteGet.enabled = true;
            HRSceneManager.GetInstance().SetUISpriteName(spriteGet, "label_138_1");
            btnSpritePanel.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            // Values other than 1, 2 and 3 return here, which leaves the price shown, the sprite
            // hidden and the collider as the item last had it.
            if (giftRankDataList[index].GetGift != 3)
                return;
            labelRmb.SetActive(true);
            spriteGet.enabled = false;
            btnSpritePanel.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void LevelItemMoveFinishBack(GameObject item, int index)
    {
        // Only row 0 can host the guide, so every other row is ignored.
        if (index != 0)
            return;
        BoxCollider btnSpritePanel = PublicFunction.GetComponentByLocalPath<BoxCollider>(item.gameObject, "BtnSpritePanel");
        BoxCollider spriteIcon = PublicFunction.GetComponentByLocalPath<BoxCollider>(item.gameObject, "BtnSpritePanel/SpriteIcon");
        // Guide step 1026 is anchored to row 0's panel and sized to its collider.
        if (HRLogicNoviceGuide.GetInstance().ShowNoviceGuide(1026, btnSpritePanel.transform, btnSpritePanel.size, false, true))
        {
            HRSceneManager.GetInstance().ShowWaitingScene(false);
            // While the guide is shown, the icon collider is off so a tap reaches the panel and
            // claims the gift instead of opening the contents view. Dragging is also turned off so
            // the list cannot scroll away from the guide.
            spriteIcon.enabled = false;
            UIDragScrollView dragScrollView = btnSpritePanel.GetComponent<UIDragScrollView>();
            if (dragScrollView == null)
                return;
            dragScrollView.enabled = false;
        }
        else
            spriteIcon.enabled = true;
    }

    private void DealClickUIButtonLevel(GameObject clickBtn)
    {
        if (DebugLogSwitch)
            Debug.Log("Click=" + clickBtn.name);
        // The three name checks are separate ifs, not else-ifs, but a button has only one name, so
        // at most one branch runs.
        if (clickBtn.name.Equals("BtnClose"))
        {
            // Closing also closes any open guide and posts "StartMainUINoviceTask" after the scene
            // is destroyed.
            HRLogicNoviceGuide.GetInstance().CloseNoviceGuide();
            GTSceneManager.GetInstance().DestoryScene(this);
            NotificationCenter.DefaultCenter().PostNotification(this, "StartMainUINoviceTask");
        }
        if (clickBtn.name.Equals("SpriteIcon"))
        {
            int iconItemIndex = 0;
            // The row index comes from the name of the icon's grandparent (SpriteIcon, then
            // BtnSpritePanel, then the row). If the parse fails the index stays 0, so row 0's pack
            // is shown.
            int.TryParse(clickBtn.transform.parent.parent.name, out iconItemIndex);
            if (this.DebugLogSwitch)
                Debug.Log("使用的物体ID = " + iconItemIndex.ToString() + "物体名字叫" + iconItemIndex.ToString());
            List<GiftRankData> giftRankDataList = HRLogicGiftPack.GetInstance().GetGiftRankDataList();
            GiftRankData giftPackDataforLevels = HRXmlGiftPack.GetInstance().GetGiftPackDataforLevels(giftRankDataList[iconItemIndex].Levels);
            List<PublicRewardData> publicRewardDataList = new List<PublicRewardData>();
            publicRewardDataList.Clear();
            if (giftPackDataforLevels == null)
            {
                Debug.LogError("mListGoodss=NULL");
                return;
            }
            // Builds the reward list with the same per-type rules as ReturnGetRankGift.
            for (int index = 0; index < giftPackDataforLevels.GiftList.Count; ++index)
            {
                PublicRewardData publicRewardData = new PublicRewardData();
                TIPSTYPE tipsType = HRLogicTips.GetInstance().GetTipsTypeforID(giftPackDataforLevels.GiftList[index].GoodsId);
                if (tipsType == TIPSTYPE.Equipment)
                {
                    EquipmentData equipmentDataforId = HRXmlEquipment.GetInstance().GetEquipmentDataforID(giftPackDataforLevels.GiftList[index].GoodsId);
                    publicRewardData.Level = equipmentDataforId.Quality;
                    publicRewardData.ImageId = equipmentDataforId.ImageID;
                    publicRewardData.Name = equipmentDataforId.EquipName;
                }
                else if (tipsType == TIPSTYPE.Generals)
                {
                    MilitaryGeneralData generalDataForId = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(giftPackDataforLevels.GiftList[index].GoodsId);
                    publicRewardData.Name = generalDataForId.Name;
                    publicRewardData.Level = generalDataForId.Quality;
                    publicRewardData.ImageId = generalDataForId.IconImageID;
                }
                else if (tipsType == TIPSTYPE.Props)
                {
                    PropsData propsDataForId = HRXmlProps.GetInstance().GetPropsDataForID(giftPackDataforLevels.GiftList[index].GoodsId);
                    publicRewardData.Level = propsDataForId.Quality;
                    publicRewardData.ImageId = HRLogicTips.GetInstance().GetPropsImageIDForID(propsDataForId.ItemID, 2);
                    publicRewardData.Name = propsDataForId.Name;
                }
                else if (tipsType == TIPSTYPE.Treasure)
                {
                    EquipmentData equipmentDataforId = HRXmlEquipment.GetInstance().GetEquipmentDataforID(giftPackDataforLevels.GiftList[index].GoodsId);
                    publicRewardData.Name = equipmentDataforId.EquipName;
                    publicRewardData.Level = equipmentDataforId.Quality;
                    publicRewardData.ImageId = equipmentDataforId.IconID;
                }
                publicRewardData.Id = giftPackDataforLevels.GiftList[index].GoodsId;
                publicRewardData.Num = giftPackDataforLevels.GiftList[index].GoodsNum;
                publicRewardDataList.Add(publicRewardData);
            }
            // Opens the contents box as a PanelBox scene and passes it the gift count, the reward
            // list and mLablebol 2.
            HRSceneGetOpenGift getOpenGift = GTSceneManager.GetInstance().ShowScene(typeof (HRSceneGetOpenGift), PANELTYPE.PanelBox).GetComponent<HRSceneGetOpenGift>();
            getOpenGift.mNum = giftPackDataforLevels.GiftList.Count;
            getOpenGift.mList = publicRewardDataList;
            getOpenGift.mLablebol = 2;
        }
        if (!clickBtn.name.Equals("BtnSpritePanel"))
            return;
        int itemIndex = 0;
        // A panel's parent is the row, so its name gives the index. A failed parse selects row 0.
        int.TryParse(clickBtn.transform.parent.name, out itemIndex);
        if (this.DebugLogSwitch)
            Debug.Log("使用的物体ID = " + itemIndex.ToString() + "物体名字叫" + itemIndex.ToString());
        List<GiftRankData> giftRankDataList1 = HRLogicGiftPack.GetInstance().GetGiftRankDataList();
        PublicClass.GiftRankData data = giftRankDataList1[itemIndex];
        // When JudgeBagIfFullByData returns true, no claim request is sent.
        if (HRSceneManager.GetInstance().JudgeBagIfFullByData())
            return;
        // Both branches send the same claim request for the row's level and show the waiting
        // screen. The reply arrives in ReturnGetRankGift, which hides the waiting screen.
        if (itemIndex == 0)
        {
            HRLogicGiftPack.GetInstance().SendLevelGiftGet("ReturnGetRankGift", data.Levels);
            HRSceneManager.GetInstance().ShowWaitingScene(true);
        }
        else
        {
            HRLogicGiftPack.GetInstance().SendLevelGiftGet("ReturnGetRankGift", data.Levels);
            HRSceneManager.GetInstance().ShowWaitingScene(true);
        }
    }
}

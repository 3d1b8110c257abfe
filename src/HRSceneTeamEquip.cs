/*
 * Drives an equipment panel for the generals placed in up to six battle slots. It shows them as a
 * row of avatar buttons and a scrolling card strip, and for the chosen slot it fills the helmet,
 * jewelry, weapon, armor, book and horse slots, the fetter labels and the stat labels.
 * RefreshData() rebuilds the cached general, bag and equipment lists from the logic singletons.
 * RefreshData(int) then reads those lists to find what is worn at one slot number and writes it
 * into the SelfEquipment components. InitData must call RefreshData() before CreatingAvatar and
 * the wrap setup, because CreatingAvatar fills the Select and SelectCardIndex maps that later slot
 * lookups index into. Clicks, one-key equip requests and the notification replies all come back to
 * these same methods.
 */
using System;
using System.Collections.Generic;
using PublicClass;
using ZalveFen;
using UnityEngine;

public class HRSceneTeamEquip : GTScene
{
    #region public variables
    /// <summary>
    /// Slot number shown first when no slot was remembered from an earlier visit, that is when
    /// getRootNum() returns 0.
    /// </summary>
    public int Location = 1;                                                    //当前位置
    #endregion

    #region private variables

    /// <summary>
    /// Slot number currently on screen. Only RefreshData(int) sets it; it is sent with equip
    /// requests and handed to the selection scene.
    /// </summary>
    private int mLocation;                                                      //当前位置
    /// <summary>
    /// Name of the general found at mLocation by the last RefreshData(int). It is passed along with
    /// the local "mark as used" calls and to the selection scene.
    /// </summary>
    private string mGeneralName;                                                
    /// <summary>
    /// Looked up in InitData only so that novice guide 1053 can point at it.
    /// </summary>
    private BoxCollider mBtnEquip;                                              //装备按钮
    /// <summary>
    /// Collider of the weapon slot, captured in the Weapon case of RefreshData(int).
    /// ReturnOneKeyEquip uses it to point novice guide 1054 at that slot.
    /// </summary>
    private BoxCollider mWeapon;                                                //武器按钮
    private MilitaryGeneralData mGeneralData;                                   //武将信息
    /// <summary>
    /// Card strip. InitData assigns it after RefreshData() and CreatingAvatar have run; OnOnDestroy
    /// reads its first index back out, so the scene must not be destroyed before InitData ran.
    /// </summary>
    private PUIWrapContent mWrap;                                                //wrap
    /// <summary>
    /// Time of the last accepted one-key equip click, used with the flag below to drop clicks that
    /// come within 500 ms of it.
    /// </summary>
    private DateTime time;                                                      //点击时间
    /// <summary>
    /// False until the first one-key equip click. That first click is always accepted and seeds the
    /// time field above.
    /// </summary>
    private bool mInitDateTimeFlag = false;                                     //时间是否初始化标记
    //普通法宝列表
    private List<BagData> mBookList = new List<BagData>();                      //书籍列表
    /// <summary>
    /// Bag items with GoodsType 4, next to mBookList for GoodsType 3. The sort does not look at
    /// WhereId, so both lists hold worn and unworn items alike.
    /// </summary>
    private List<BagData> mHorseList = new List<BagData>();                     //坐骑列表
    //整体法宝列表
    private List<BagData> mBagList = new List<BagData>();                       //整体背包表法宝
    //整体已穿装备列表
    private List<BagData> mUsedTreasureDataList = new List<BagData>();          //整体已有法宝
    //普通装备列表
    private List<EquipmentData> mHelmetList = new List<EquipmentData>();        //头盔列表
    /// <summary>
    /// Place 3 items. Together with the helmet (Place 1), jewelry (Place 2) and armor (Place 4)
    /// lists, it is cleared and refilled from mEquipmentDataList by each of the three rebuild
    /// blocks in this class.
    /// </summary>
    private List<EquipmentData> mWeaponList = new List<EquipmentData>();        //武器列表
    /// <summary>
    /// Place 2 items from the equipment list, worn or not.
    /// </summary>
    private List<EquipmentData> mJewelryList = new List<EquipmentData>();       //首饰列表
    /// <summary>
    /// Place 4 items from the equipment list, worn or not.
    /// </summary>
    private List<EquipmentData> mArmorList = new List<EquipmentData>();         //防具列表
    //整体已穿装备列表
    private List<EquipmentData> mUsedEquipmentDataList = new List<EquipmentData>(); //整体已有装备
    //整体背包表装备
    private List<EquipmentData> mEquipmentDataList = new List<EquipmentData>(); //整体背包表装备
    //整个路线武将列表
    private List<MilitaryGeneralData> mGeneralDataList = new List<MilitaryGeneralData>();   //整体武将表

    //武将对应的选中按键的序列
    private Dictionary<int,int> SelectCardIndex = new Dictionary<int, int>();
    //武将槽对应的选中的UI标记
    private Dictionary<int, UISprite> Select = new Dictionary<int, UISprite>();
    //自定义设备
    private SelfEquipment mSelfEquipment;
    //界面上的自定义装备集合
    private List<SelfEquipment> mSelfEquipmentList = new List<SelfEquipment>();

    #endregion

    #region 生命周期 && override functions

    protected override void OnStart()
    {
        base.OnStart();
    }

    protected override void OnOnDestroy()
    {
        base.OnOnDestroy();
        // Saves the strip's current first index so that the next InitData can restore the same
        // scroll position when a root slot number is stored.
        HRLogicArray.GetInstance().setCardFirst(mWrap.GetCurrentFirst());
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
    }

    protected override void OnClickUIButton(GameObject click)
    {
        base.OnClickUIButton(click);
        // Scene buttons go through the same handler as the bottom bar buttons and the cloned
        // avatar buttons, which all dispatch on the clicked object's name.
        DealClickUIButton(click);
    }

    protected override void OnRefreshData()
    {
        base.OnRefreshData();
    }

    protected override void OnInitScenePath()
    {
        base.OnInitScenePath();
        // Prefab that supplies mUI and every child path looked up below.
        SetScenePath("UI/Array/PanelTeamEquip.prefab");
    }

    protected override void OnInitMsgData()
    {
        // Observers are added before the base initialisation runs. Each message name matches a
        // handler method of the same name in this class.
        RegisterMessage();
        base.OnInitMsgData();
        SetMsgOverFlag(true);
    }

    protected override void OnInitSceneData()
    {
        base.OnInitSceneData();
        // InitData walks many child paths under mUI, so it is skipped entirely when the prefab did
        // not load.
        if (mUI != null)
        {
            InitData();
        }
    }

    #endregion


    #region message functions

    /// <summary>
    /// 注册消息
    /// </summary>
    private void RegisterMessage()
    {
        // Reply to a single book or horse change that FilterEquip sends.
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnTreasureChange");
        // Reply to the batched helmet, jewelry, weapon and armor request that FilterEquip sends.
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnOneKeyEquip");
        // Reopens the selection scene for the slot last clicked in ClickEquipment.
        NotificationCenter.DefaultCenter().AddObserver(this, "OpenEquipmentList");
        // Rebuilds the cached lists when another scene asks for it.
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnRefreshData");
    }

    private void ReturnRefreshData(Notification ev)
    {
        // Only the lists are rebuilt here. The slot widgets keep their state until
        // RefreshData(int) runs again.
        RefreshData();
    }

    /// <summary>
    /// 监听消息:装备李法宝变更接口
    /// </summary>
    private void ReturnTreasureChange(Notification ev)
    {
        // Result 0 is the only case treated as success and followed by a refresh. The server's
        // Detail text is shown in every case, whether or not the change succeeded.
        ResultData result = (ResultData)ev.data;
        if (result != null)
        {
            if (result.Result == 0)
            {
                RefreshData();
            }
            HRSceneManager.GetInstance().AddDisplayWarmingText(result.Detail);
        }
    }

    /// <summary>
    /// 监听消息：一键装备变更接口
    /// </summary>
    private void ReturnOneKeyEquip(Notification ev)
    {
        // On success the equipment list is reloaded, each slot that FilterEquip picked is marked
        // as used at mLocation and redrawn, and the current slot is drawn again. The Detail text
        // is shown for any result.
        ResultData result = (ResultData)ev.data;
        if (result != null)
        {
            if (result.Result == 0)
            {
                mEquipmentDataList = HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1, 1);
                for (int i = 0; i < mSelfEquipmentList.Count; i++)
                {
                    // Marks the item by the slot's PrivateID as worn by this slot and general in
                    // the local cache, so the rebuild below already sees it as worn.
                    HRLogicEquipment.GetHRLogicEquipment().SetEquipmentUseByIDAndLocation(mSelfEquipmentList[i].PrivateID, mLocation, mGeneralName);
                    mSelfEquipmentList[i].InitDataNew();
                    // Sits inside the loop, so it is called once for every slot that FilterEquip
                    // picked.
                    HRLogicNoviceGuide.GetInstance().ShowNoviceGuide(1054, mWeapon.transform, mWeapon.size, false, true);
                }
                LogManager.Log(this, "RefreshData");
                RefreshData();
                // Order matters: the lists from RefreshData() must be current before
                // RefreshData(int) searches them for what is worn at mLocation.
                RefreshData(mLocation);
                HRLogicEquipment.GetHRLogicEquipment().setRootNum(mLocation);
                // Scrolls the strip to the card of the current slot. mLocation must be a key that
                // CreatingAvatar put into SelectCardIndex.
                mWrap.SpringList(SelectCardIndex[mLocation],10f);
            }
            HRSceneManager.GetInstance().AddDisplayWarmingText(result.Detail);
        }
    }

    #endregion


    #region Internal functions

    #region init information

    /// <summary>
    /// 初始化赋值
    /// </summary>
    private void InitData()
    {
        #region init 基本公共组件 + 动画
        // Sets up the shared main UI frame for this panel: chat, mail and the bottom bar are
        // hidden, the big-panel background is shown, and the bold title label is set.
        HRLogicMainUI.GetInstance().SetHomeChatSceneState(false);
        HRLogicMainUI.GetInstance().SetHomeMailSceneState(false);
        HRLogicMainUI.GetInstance().SetBottomBtnState(false);
        HRLogicMainUI.GetInstance().SetSpriteBlackState(true);
        HRLogicMainUI.GetInstance().SetSceneIsBigPanel(true);
        HRLogicMainUI.GetInstance().SetLeftRightArrowState(false);
        HRLogicMainUI.GetInstance().SetScrollBarState(null);
        HRLogicMainUI.GetInstance().SetTopLineState(true);
        HRLogicMainUI.GetInstance().SetTopTitleState("[b]装备");
        HRLogicMainUI.GetInstance().SetTopButtonState(null);
        HRLogicMainUI.GetInstance().SetBottomTextState(null);
        // The left and right bottom buttons route to DealClickUIButton, which handles them by the
        // names BottomBtnLeft and BottomBtnRight.
        HRLogicMainUI.GetInstance().SetBottomBtnLeftState(true, true, "btn_130_n", DealClickUIButton);
        HRLogicMainUI.GetInstance().SetBottomBtnRightState(true, true, "btn_131_n", DealClickUIButton);
        HRLogicMainUI.GetInstance().SetBottomBtnCenterState(false, "确定", DealClickUIButton);
        HRLogicMainUI.GetInstance().ShowPublicScene();
        #endregion

        //刷新数据
        RefreshData();
        //角色界面上方头像生成排布
        CreatingAvatar();
        //获得上方卡片组合
        mWrap = PublicFunction.GetComponentByLocalPath<PUIWrapContent>(mUI, "GroupCard/CardView/Items");

        // A nonzero root number means a slot was chosen earlier, because every selection calls
        // setRootNum. In that case the strip's saved first index and that slot are restored;
        // otherwise the strip starts at 0 and shows Location. Both branches size the strip by
        // mGeneralDataList, which is why RefreshData() has to run first, and both set the
        // callbacks before Reset(true).
        if (HRLogicEquipment.GetHRLogicEquipment().getRootNum() != 0)
        {
            mWrap.maxNum = mGeneralDataList.Count;
            mWrap.first = HRLogicArray.GetInstance().getCardFirst();
            mWrap.updateItemCallback = OnInitMoveItemData;
            mWrap.clickCallback = OnClickPanelButton;
            mWrap.centerCallback = OnCenter;
            mWrap.Reset(true);
            // Runs after CreatingAvatar, so Select is already filled and the selection highlight
            // can be set.
            RefreshData(HRLogicEquipment.GetHRLogicEquipment().getRootNum());
        }
        else
        {
            mWrap.maxNum = mGeneralDataList.Count;
            mWrap.first = 0;
            mWrap.updateItemCallback = OnInitMoveItemData;
            mWrap.clickCallback = OnClickPanelButton;
            mWrap.centerCallback = OnCenter;
            mWrap.Reset(true);
            RefreshData(Location);
        }
        

        mBtnEquip = PublicFunction.GetComponentByLocalPath<BoxCollider>(mUI, "AnchorCenterBottom/GroupBottom/BtnEquip");
        // ShowNoviceGuide returns false when guide 1053 is not shown. Only then is the first Horse
        // slot under GroupButtons looked for and offered guide 1130; the loop breaks after that
        // first match.
        if (!HRLogicNoviceGuide.GetInstance().ShowNoviceGuide(1053, mBtnEquip.transform, mBtnEquip.size, false, true))
        {
            Transform groupButtons = PublicFunction.GetComponentByLocalPath<Transform>(mUI, "GroupButtons");
            if (groupButtons != null)
            {
                SelfEquipment[] list = groupButtons.GetComponentsInChildren<SelfEquipment>(true);
                if (list != null && list.Length > 0)
                {
                    for (int i = 0; i < list.Length; i++)
                    {
                        SelfEquipment item = list[i];
                        if (item != null)
                        {
                            if (item.EquipType == EQUIPTYPE.Horse)
                            {
                                BoxCollider box = item.GetComponent<BoxCollider>();
                                HRLogicNoviceGuide.GetInstance().ShowNoviceGuide(1130, box.transform, box.size, false, true);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    //设置卡片信息
    private void OnInitMoveItemData(GameObject item, int index)
    {
        //具体数据
        MilitaryGeneralData data = new MilitaryGeneralData();
        //数据赋值
        data = mGeneralDataList[index];
        // The item name is set to the slot number, and OnCenter parses it back with int.Parse.
        // index stays below mGeneralDataList.Count because maxNum was set to that count.
        item.name = data.GeneralBattle.ToString();
        if (data == null)
            return;

        UISprite mbtnSpriteCard = PublicFunction.GetComponentByLocalPath<UISprite>(item, "BtnCard");
        if (mbtnSpriteCard != null)
        {
            // Sets the card frame from the general's quality.
            HRSceneManager.GetInstance().SetEquipCardPanel(mbtnSpriteCard, data.Quality);

            UISprite mSpriteCamp = PublicFunction.GetComponentByLocalPath<UISprite>(mbtnSpriteCard.gameObject, "SpriteCamp");
            UISprite mSpriteStar = PublicFunction.GetComponentByLocalPath<UISprite>(mbtnSpriteCard.gameObject, "SpriteStar");
            UILabel mLabelName = PublicFunction.GetComponentByLocalPath<UILabel>(mbtnSpriteCard.gameObject, "LabelName");
            UILabel mLabelLv = PublicFunction.GetComponentByLocalPath<UILabel>(mbtnSpriteCard.gameObject, "LabelLevel");
            UITexture mTextureCard = PublicFunction.GetComponentByLocalPath<UITexture>(mbtnSpriteCard.gameObject, "TextureCard");
            //设置卡片资源
            if (mTextureCard != null)
            {
                //名将资源
                if(data.GeneralId >= 99996)
                {
                    // Generals with GeneralId 99996 or higher take their card art from the main
                    // role's sex and the general's star count, not from CardImageID.
                    int imageid = HRLogicRole.GetInstance().GetRoleCardImageId(HRLogicRole.GetInstance().GetMainRoleData().Sex, data.Star);
                    HRSceneManager.GetInstance().SetPublicCardImage(mTextureCard, imageid, 1f);
                }
                else
                {
                    HRSceneManager.GetInstance().SetPublicCardImage(mTextureCard, data.CardImageID, 1f);
                }
            }
            if (mSpriteCamp != null)
            {
                HRSceneManager.GetInstance().SetPublicCampType(mSpriteCamp, data.Camp);
            }
            if (mSpriteStar != null)
            {
                // The star strip is 16 pixels tall per star, so a 3-star general gets a height of
                // 48.
                mSpriteStar.height = 16 * data.Star;
            }
            if (mLabelName != null)
            {
                mLabelName.text = data.Name;
            }
            if (mLabelLv != null)
            {
                // The localized level format is filled with Lv and prefixed with bold markup.
                mLabelLv.text = "[b]" + string.Format(PLocalization.Localize("UIPublicStringLevelText"), data.Lv);
            }
        }
    }


    #endregion
    #region other event listener

    /// <summary>
    /// 手指上下滑动时,中间位置发生改变时
    /// </summary>
    /// <param name="item"></param>
    void OnCenter(GameObject item)
    {
        // The centered item was named with its slot number in OnInitMoveItemData, so parsing the
        // name gives the slot back. The slot is then drawn and stored as the root number.
        int location = int.Parse(item.name);
        RefreshData(location);
        HRLogicEquipment.GetHRLogicEquipment().setRootNum(location);
    }

    /// <summary>
    /// 响应warp按钮上卡片的点击-查看详情
    /// </summary>
    /// <param name="go"></param>
    void OnClickPanelButton(GameObject go)
    {
        // Only the card's BtnCard child opens the detail tips; clicks on any other child are
        // ignored.
        if (go.name.Equals("BtnCard"))
        {
            OnClickCard();
        }
    }

    //按钮点击初始化位置
    void DealClickUIButton(GameObject click)
    {
        //新手引导关闭
        HRLogicNoviceGuide.GetInstance().CloseNoviceGuide();
        // DebugLogSwitch comes from the base scene and only controls this trace.
        if (DebugLogSwitch)
        {
            Debug.Log("Click=" + click.name);
        }
        //卡面板上的按钮
        int location = 0;
        // Filled avatar buttons are renamed to their slot number in CreatingAvatar. Empty ones
        // keep the cloned template name, which Unity gives a "(Clone)" suffix, so they fail the
        // parse, match none of the names below and do nothing.
        if (int.TryParse(click.name, out location))
        {
            // Slot numbers above 6 are ignored, since the avatar row has six places.
            if(location > 6)
            {
                return;
            }
            RefreshData();          //刷新数据
            RefreshData(location);     //刷新武将数据
            HRLogicEquipment.GetHRLogicEquipment().setRootNum(location);
            // location comes from a filled avatar's name, so SelectCardIndex holds it and gives
            // that general's card index to spring to.
            mWrap.SpringList(SelectCardIndex[location],10f);
        }
        //一键装备
        else if (click.name.Equals("BtnEquip"))
        {
            // Debounce: the first press always runs FilterEquip. Later presses run only if more
            // than 500 ms have passed since the last accepted one. For example, presses at 0, 300
            // and 700 ms run at 0 and 700; the press at 300 is dropped and does not reset the
            // clock.
            if (!mInitDateTimeFlag)
            {
                mInitDateTimeFlag = true;
                time = DateTime.Now;  
                FilterEquip();
            }
            else
            {
                // Duration() makes the gap positive whatever the order of the two times.
                TimeSpan ts = time.Subtract(DateTime.Now).Duration();
                if (ts.TotalMilliseconds > 500)
                {
                    time = DateTime.Now;
                    FilterEquip();
                    return;
                }
            }
        }
        //卡面板上的按钮
        else if (click.name.Equals("BtnCard"))
        {
            OnClickCard();
        }
        else if (click.name.Equals("BtnEquipment"))
        {
            // Slot buttons carry the SelfEquipment component that ClickEquipment needs.
            ClickEquipment(click.GetComponent<SelfEquipment>());
        }
        else if (click.name.Equals("BottomBtnLeft"))
        {
            // The left bottom button goes back to the team scene.
            HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneTeam), PANELTYPE.PanelBoxNoEffect, true);
        }
        else if (click.name.Equals("BottomBtnRight"))
        {
            // The right bottom button goes home, and the notification tells the home scene to
            // refresh itself.
            HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneHome), PANELTYPE.PanelScene, true);
            NotificationCenter.DefaultCenter().PostNotification(this, "ReturnRefreshHomeScene");
        }
    }
    #endregion


    /// <summary>
    /// 刷新数据
    /// </summary>
    private void RefreshData()
    {
        // mBagList and mEquipmentDataList are not cleared here because they are replaced below.
        mGeneralDataList.Clear(); mBookList.Clear(); mHorseList.Clear(); mUsedTreasureDataList.Clear();
        mHelmetList.Clear(); mJewelryList.Clear(); mWeaponList.Clear(); mArmorList.Clear(); mUsedEquipmentDataList.Clear();
        // Battle generals are keyed by slot number. Generals with GeneralBattle 0 or less are left
        // out, and Dictionary.Add throws if two generals share a slot.
        Dictionary<int, MilitaryGeneralData> battleGenerals = new Dictionary<int, MilitaryGeneralData>();
        List<MilitaryGeneralData> miliList = HRLogicMilitaryGeneral.GetHRLogicMilitaryGeneral().GetGeneralsAreBattle(true);
        foreach (MilitaryGeneralData item in miliList)
        {
            if (item.GeneralBattle > 0)
            {
                battleGenerals.Add(item.GeneralBattle,item);
            }
        }
        // Reads slots 1 to n, so mGeneralDataList ends up ordered by slot and index i holds slot
        // i+1. The indexer throws KeyNotFoundException if a number in that range is missing; for
        // example slots 1, 2 and 4 give Count 3, and slot 3 is not there.
        for (int i = 1; i < battleGenerals.Count + 1; i++)
        {
            mGeneralDataList.Add(battleGenerals[i]);
        }
        //获得背包E1和E2表数据
        mBagList = HRLogicBag.GetHRLogicBag().GetListBagData(2, 1);
        mEquipmentDataList = HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1, 1);

        // BookList：页面左区大背景装备的书籍数据集 ==》 SpecaiBook Prefab 展示武将装备
        // ( 1.把 1.E1表身上装备的书包含進來，2。背包表獲得的書也包含進去)
        // 把n多法宝通过类型存储起来，其中有一半是装备在伙伴身上的
        foreach (BagData bag in mBagList)
        {
            // GoodsType 3 is treated as a book and 4 as a horse, as the matching EQUIPTYPE cases
            // show elsewhere in this class.
            if (bag.GoodsType == 3)
            {
                mBookList.Add(bag);
            }
            else if (bag.GoodsType == 4)
            {
                mHorseList.Add(bag);
            }
            //整体已有法宝
            if (bag.WhereId != 0)
            {
                mUsedTreasureDataList.Add(bag);
            }
        }
        //把大多数装备通过类型存储起来，其中有一半是装备在伙伴身上的
        foreach (EquipmentData equipment in mEquipmentDataList)
        {
            //装备类型（1头盔，2首饰，3武器，4铠甲）
            if (equipment.Place == 1)
            {
                mHelmetList.Add(equipment);
            }
            else if (equipment.Place == 2)
            {
                mJewelryList.Add(equipment);
            }
            else if (equipment.Place == 3)
            {
                mWeaponList.Add(equipment);
            }
            else if (equipment.Place == 4)
            {
                mArmorList.Add(equipment);
            }
            //整体已有装备
            if (equipment.EquipmentID != 0)
            {
                mUsedEquipmentDataList.Add(equipment);
            }
        }
    }

    /// <summary>
    /// 刷新武将数据
    /// </summary>
    private void RefreshData(int location)
    {
        // Draws one slot: it marks the avatar, finds the general and the items worn at that slot
        // number, fills the six slot widgets, and sets the fetter and stat labels.
        mLocation = location;
        // Relies on Select having one entry per general in the same order as mGeneralDataList,
        // which CreatingAvatar sets up. Before CreatingAvatar has run, Select is empty and the
        // loop does nothing.
        for (int i = 0; i < Select.Count; i++)
        {
            if (mGeneralDataList[i].GeneralBattle == location)
            {
                Select[mGeneralDataList[i].GeneralBattle].gameObject.SetActive(true);
            }
            else
            {
                Select[mGeneralDataList[i].GeneralBattle].gameObject.SetActive(false);
            }
        }
        // Fresh instances stand in for slot types with nothing worn, so each case below still has
        // an object to read its ids from.
        EquipmentData useHelmet = new EquipmentData();      //头盔
        EquipmentData useArmor = new EquipmentData();       //护甲
        EquipmentData useJewelry = new EquipmentData();     //饰品
        EquipmentData useWeapon = new EquipmentData();      //武器
        BagData useBagData = new BagData();                 //书籍
        BagData useHorse = new BagData();                   //坐骑
        MilitaryGeneralData miliataryGeneral = new MilitaryGeneralData();

        //查找当前所需的武将
        for (int i = 0; i < mGeneralDataList.Count; i++)
        {
            if (mGeneralDataList[i].GeneralBattle == location)
            {
                mGeneralData = miliataryGeneral = mGeneralDataList[i];
            }
        }
        //查找当前所需的法宝
        for (int i = 0; i < mUsedTreasureDataList.Count; i++)
        {
            if (mUsedTreasureDataList[i].WhereId == location)
            {
                if (mUsedTreasureDataList[i].GoodsType == 3)
                {
                    useBagData = mUsedTreasureDataList[i];
                }
                else if (mUsedTreasureDataList[i].GoodsType == 4)
                {
                    useHorse = mUsedTreasureDataList[i];
                }
            }
        }
        //循环获取当前需要的装备
        for (int i = 0; i < mUsedEquipmentDataList.Count; i++)
        {
            if (mUsedEquipmentDataList[i].EquipmentID == location)
            {
                if (mUsedEquipmentDataList[i].Place == 1)
                {
                    useHelmet = mUsedEquipmentDataList[i];
                }
                else if (mUsedEquipmentDataList[i].Place == 2)
                {
                    useJewelry = mUsedEquipmentDataList[i];
                }
                else if (mUsedEquipmentDataList[i].Place == 3)
                {
                    useWeapon = mUsedEquipmentDataList[i];
                }
                else if (mUsedEquipmentDataList[i].Place == 4)
                {
                    useArmor = mUsedEquipmentDataList[i];
                }
            }
        }

        // Each slot is first reset to ids 0 and redrawn, then filled from the item found for its
        // type.
        SelfEquipment[] mSelfEquipments = mUI.GetComponentsInChildren<SelfEquipment>(true);
        {
            foreach (SelfEquipment self in mSelfEquipments)
            {
                self.PrivateID = 0;
                self.EquipmentID = 0;
                self.InitDataNew();
                switch (self.EquipType)
                {
                    case EQUIPTYPE.Armor:

                        self.PrivateID = useArmor.EquipID;
                        self.EquipmentID = useArmor.EquipMainId;
                        self.InitDataNew();
                        break;
                    case EQUIPTYPE.Book:
                        self.PrivateID = useBagData.Id;
                        self.EquipmentID = useBagData.GoodsId;
                        self.InitDataNew();
                        break;
					case EQUIPTYPE.Helmet:
                        self.PrivateID = useHelmet.EquipID;
                        self.EquipmentID = useHelmet.EquipMainId;
                        self.InitDataNew();
                        break;
                    case EQUIPTYPE.Horse:
                        self.PrivateID = useHorse.Id;
                        self.EquipmentID = useHorse.GoodsId;
                        self.InitDataNew();
                        break;
                    case EQUIPTYPE.Jewelry:
                        self.PrivateID = useJewelry.EquipID;
                        self.EquipmentID = useJewelry.EquipMainId;
                        self.InitDataNew();
                        break;
                    case EQUIPTYPE.Weapon:
                        self.PrivateID = useWeapon.EquipID;
                        self.EquipmentID = useWeapon.EquipMainId;
                        self.InitDataNew();
                        // The weapon slot's collider is saved for the guide shown after one-key
                        // equip.
                        mWeapon = self.GetComponent<BoxCollider>();
                        break;
                }
            }
        }
        mGeneralName = miliataryGeneral.Name;
        {
            //羁绊
            UILabel labelFetters1 = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "AnchorCenterBottom/GroupBottom/GroupLabels/LabelFetters1");
            UILabel labelFetters2 = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "AnchorCenterBottom/GroupBottom/GroupLabels/LabelFetters2");
            UILabel labelFetters3 = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "AnchorCenterBottom/GroupBottom/GroupLabels/LabelFetters3");
            UILabel labelFetters4 = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "AnchorCenterBottom/GroupBottom/GroupLabels/LabelFetters4");
            UILabel labelFetters5 = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "AnchorCenterBottom/GroupBottom/GroupLabels/LabelFetters5");
            UILabel labelFetters6 = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "AnchorCenterBottom/GroupBottom/GroupLabels/LabelFetters6");
            // The general's six correlation ids come from static data by GeneralId. All six labels
            // get the correlation names in gray (160,160,160), then each id in FettersList that
            // matches one turns that label green (84,196,101).
            MilitaryGeneralData data = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(miliataryGeneral.GeneralId);
            if(data != null)
            {
                labelFetters1.text = HRXmlMilitaryGeneral.GetInstance().GetCorrelationNameForID(data.COR1ID);
                labelFetters2.text = HRXmlMilitaryGeneral.GetInstance().GetCorrelationNameForID(data.COR2ID);
                labelFetters3.text = HRXmlMilitaryGeneral.GetInstance().GetCorrelationNameForID(data.COR3ID);
                labelFetters4.text = HRXmlMilitaryGeneral.GetInstance().GetCorrelationNameForID(data.COR4ID);
                labelFetters5.text = HRXmlMilitaryGeneral.GetInstance().GetCorrelationNameForID(data.COR5ID);
                labelFetters6.text = HRXmlMilitaryGeneral.GetInstance().GetCorrelationNameForID(data.COR6ID);
                labelFetters1.color = new Color(160 / 255f, 160 / 255f, 160 / 255f);
                labelFetters2.color = new Color(160 / 255f, 160 / 255f, 160 / 255f);
                labelFetters3.color = new Color(160 / 255f, 160 / 255f, 160 / 255f);
                labelFetters4.color = new Color(160 / 255f, 160 / 255f, 160 / 255f);
                labelFetters5.color = new Color(160 / 255f, 160 / 255f, 160 / 255f);
                labelFetters6.color = new Color(160 / 255f, 160 / 255f, 160 / 255f);
            }
            for (int i = 0; i < miliataryGeneral.FettersList.Count; i++)
            {
                // The else-if chain colors only the first CORn field equal to the fetter id.
                if(miliataryGeneral.FettersList[i] == data.COR1ID)
                {
                    labelFetters1.color = new Color(84 / 255f, 196 / 255f, 101 / 255f);
                }
                else if(miliataryGeneral.FettersList[i] == data.COR2ID)
                {
                    labelFetters2.color = new Color(84 / 255f, 196 / 255f, 101 / 255f);
                }
                else if (miliataryGeneral.FettersList[i] == data.COR3ID)
                {
                    labelFetters3.color = new Color(84 / 255f, 196 / 255f, 101 / 255f);
                }
                else if (miliataryGeneral.FettersList[i] == data.COR4ID)
                {
                    labelFetters4.color = new Color(84 / 255f, 196 / 255f, 101 / 255f);
                }
                else if (miliataryGeneral.FettersList[i] == data.COR5ID)
                {
                    labelFetters5.color = new Color(84 / 255f, 196 / 255f, 101 / 255f);
                }
                else if (miliataryGeneral.FettersList[i] == data.COR6ID)
                {
                    labelFetters6.color = new Color(84 / 255f, 196 / 255f, 101 / 255f);
                }
            }

            UILabel mLabelLife = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "AnchorCenterBottom/GroupBottom/GroupLabels/LabelLife");
            UILabel mLabelPhysical = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "AnchorCenterBottom/GroupBottom/GroupLabels/LabelAttack");         //物攻
            UILabel mLabelPhysicalDefence = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "AnchorCenterBottom/GroupBottom/GroupLabels/LabelPhy");   //物防
            UILabel mLabelSpellDefence = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "AnchorCenterBottom/GroupBottom/GroupLabels/LabelSpel");       //法防
            if (mLabelLife != null)
            {
                // The localized template's "{0}" is replaced with the stat value. Each label is
                // written only if it was found under mUI.
                mLabelLife.text = PLocalization.Localize("UIArrayLabelLife").Replace("{0}", miliataryGeneral.HP.ToString());
            }
            if (mLabelPhysical != null)
            {
                mLabelPhysical.text = PLocalization.Localize("UIArrayLabelAttack").Replace("{0}", miliataryGeneral.Atk.ToString());
            }
            if (mLabelPhysicalDefence != null)
            {
                mLabelPhysicalDefence.text = PLocalization.Localize("UIArrayLabelPhy").Replace("{0}", miliataryGeneral.Def.ToString());
            }
            if (mLabelSpellDefence != null)
            {
                mLabelSpellDefence.text = PLocalization.Localize("UIArrayLabelSpell").Replace("{0}", miliataryGeneral.MagDef.ToString());
            }
        }
    }


    /// <summary>
    /// 创建头像组合
    /// </summary>
    private void CreatingAvatar()
    {
        // Builds six avatar buttons from the template and wires them to DealClickUIButton. Filled
        // ones are registered in Select and SelectCardIndex; empty ones show the role level that
        // unlocks them.
        Transform mbtnSpriteAvatar = PublicFunction.GetComponentByLocalPath<Transform>(mUI, "AnchorCenterTop/GroupTop/GroupAvatar/BtnSpriteAvatar");
        if (mbtnSpriteAvatar == null)
        {
            return;
        }
        //设置mBtnSpriteAvatar父类的位置
        mbtnSpriteAvatar.parent.localPosition = new Vector2(-275, 180);
        //创建六个头像按钮
        for (int i = 0; i < 6; i++)
        {
            GameObject avatar = Instantiate(mbtnSpriteAvatar.gameObject) as GameObject;
            avatar.transform.parent = mbtnSpriteAvatar.parent;
            avatar.transform.localScale = Vector3.one;
            // The clones are spaced 110 units apart: index 3 sits at x = 330, and the sixth at
            // 550.
            avatar.transform.localPosition = new Vector2(i * 110, 0);
            avatar.GetComponent<UIEventListener>().onClick = DealClickUIButton;
            UISprite mbtnSprite = avatar.GetComponent<UISprite>();
            UISprite mSpriteQuality = PublicFunction.GetComponentByLocalPath<UISprite>(avatar, "SpriteQuality");
            UISprite mSpriteCamp = PublicFunction.GetComponentByLocalPath<UISprite>(avatar, "SpriteCamp");
            UISprite mSprite = PublicFunction.GetComponentByLocalPath<UISprite>(avatar, "Sprite");
            UILabel mLabelLevel = PublicFunction.GetComponentByLocalPath<UILabel>(avatar, "LabelLv");
            UISprite mSelect = PublicFunction.GetComponentByLocalPath<UISprite>(avatar, "SpriteSelect");
            //武将存在
            if (i <= mGeneralDataList.Count - 1)
            {
                if (mbtnSprite != null && mSpriteQuality != null)
                {
                    // Generals with GeneralId 99996 or higher use the main role's icon for their
                    // sex and star count instead of this id.
                    int imageID = HRLogicTips.GetInstance().GetPropsImageIDForID(mGeneralDataList[i].GeneralId, 2);
                    //名将资源
                    if (mGeneralDataList[i].GeneralId >= 99996)
                    {
                        int imageid = HRLogicRole.GetInstance().GetRoleIconImageId(HRLogicRole.GetInstance().GetMainRoleData().Sex, mGeneralDataList[i].Star);
                        HRSceneManager.GetInstance().SetPublicIconImage(mGeneralDataList[i].GeneralId, mbtnSprite, imageid, mSpriteQuality, mGeneralDataList[i].Quality, true, true);
                    }
                    else
                    {
                        HRSceneManager.GetInstance().SetPublicIconImage(mGeneralDataList[i].GeneralId, mbtnSprite, imageID, mSpriteQuality, mGeneralDataList[i].Quality, true, true);
                    }
                }
                if (mSpriteCamp != null)
                {
                    HRSceneManager.GetInstance().SetPublicCampType(mSpriteCamp, mGeneralDataList[i].Camp);
                }
                if (mLabelLevel != null)
                {
                    mLabelLevel.text = string.Format(PLocalization.Localize("UIPublicStringLevelText"), mGeneralDataList[i].Lv);
                    mLabelLevel.transform.localPosition = new Vector2(-15, -35);
                }
                
                // The slot-number name is what DealClickUIButton parses. Select.Add and
                // SelectCardIndex.Add throw on a repeated key, and InitData is the only caller
                // shown.
                avatar.name = mGeneralDataList[i].GeneralBattle.ToString();
                Select.Add(mGeneralDataList[i].GeneralBattle, mSelect);
                SelectCardIndex.Add(mGeneralDataList[i].GeneralBattle, i);
            }
            //武将不存在
            else
            {
                mSelect.gameObject.SetActive(false);
                int minCardLevel = 0;
                //获取英雄等级：在身份原始表中控制
                int nowRoleLevel = HRLogicRole.GetInstance().GetMainRoleData().Level;
                bool isMinLevelState = false;
                // Unlock levels by index: 1 needs level 2, 2 needs 5, 3 needs 12, 4 needs 16, and
                // 5 needs 22; index 0 has no lock. For example, at index 3 with role level 10 the
                // label reads the "UIArrayLabelOpen2" text with 12. At level 12 or above the level
                // label is simply hidden.
                if (i == 1 && nowRoleLevel < 2)
                {
                    minCardLevel = 2;
                    isMinLevelState = true;
                }
                else if (i == 2 && nowRoleLevel < 5)
                {
                    minCardLevel = 5;
                    isMinLevelState = true;
                }
                else if (i == 3 && nowRoleLevel < 12)
                {
                    minCardLevel = 12;
                    isMinLevelState = true;
                }
                else if (i == 4 && nowRoleLevel < 16)
                {
                    minCardLevel = 16;
                    isMinLevelState = true;
                }
                else if (i == 5 && nowRoleLevel < 22)
                {
                    minCardLevel = 22;
                    isMinLevelState = true;
                }
                if (mLabelLevel != null)
                {
                    if (isMinLevelState)
                    {
                        mLabelLevel.text = string.Format(PLocalization.Localize("UIArrayLabelOpen2"), minCardLevel);
                        mLabelLevel.transform.localPosition = new Vector2(0, -35);
                    }
                    else
                    {
                        mLabelLevel.enabled = false;
                    }
                }
                if (mSpriteQuality != null && isMinLevelState)
                {
                    // Only locked places get the lock frame, resized to its native size and
                    // centered.
                    HRSceneManager.GetInstance().SetUISpriteName(mSpriteQuality, "label_107_1");
                    mSpriteQuality.MakePixelPerfect();
                    mSpriteQuality.transform.localPosition = Vector2.zero;
                }
                if (mSpriteCamp != null && mSprite != null)
                {
                    mSpriteCamp.enabled = false;
                    mSprite.enabled = false;
                }
            }
        }
        // The template is hidden so that only the six clones show.
        mbtnSpriteAvatar.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击自定义装备按钮
    /// </summary>
    private void ClickEquipment(SelfEquipment self)
    {
        //新手引导关闭
        HRLogicNoviceGuide.GetInstance().CloseNoviceGuide(false);
        // Remembered so that OpenEquipmentList can reopen the picker for the same slot.
        mSelfEquipment = self;
        // An empty slot (EquipmentID 0) rebuilds the type lists and opens the selection scene as a
        // PanelBox. A filled slot opens tips for its PrivateID: books and horses as treasure, the
        // rest as equipment.
        if (self.EquipmentID == 0)
        {
            mHelmetList.Clear();
            mJewelryList.Clear();
            mWeaponList.Clear();
            mArmorList.Clear();
            mBookList.Clear();
            mHorseList.Clear();
            mUsedEquipmentDataList.Clear();
            mUsedTreasureDataList.Clear();
            //获得背包E1和E2表数据
            mBagList = HRLogicBag.GetHRLogicBag().GetListBagData(2, 1);
            mEquipmentDataList = HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1, 1);
            //把大多数装备通过类型存储起来，其中有一半是装备在伙伴身上的
            foreach (EquipmentData equipment in mEquipmentDataList)
            {
                //装备类型（1头盔，2首饰，3武器，4铠甲）
                if (equipment.Place == 1)
                {
                    mHelmetList.Add(equipment);
                }
                else if (equipment.Place == 2)
                {
                    mJewelryList.Add(equipment);
                }
                else if (equipment.Place == 3)
                {
                    mWeaponList.Add(equipment);
                }
                else if (equipment.Place == 4)
                {
                    mArmorList.Add(equipment);
                }
                //整体已有装备
                if (equipment.EquipmentID != 0)
                {
                    mUsedEquipmentDataList.Add(equipment);
                }
            }
            // BookList：页面左区大背景装备的书籍数据集 ==》 SpecaiBook Prefab 展示武将装备
            // ( 1.把 1.E1表身上装备的书包含進來，2。背包表獲得的書也包含進去)
            // 把n多法宝通过类型存储起来，其中有一半是装备在伙伴身上的
            foreach (BagData bag in mBagList)
            {
                if (bag.GoodsType == 3)
                {
                    mBookList.Add(bag);
                }
                else if (bag.GoodsType == 4)
                {
                    mHorseList.Add(bag);
                }
                //整体已有法宝
                if (bag.WhereId != 0)
                {
                    mUsedTreasureDataList.Add(bag);
                }
            }

            GTScene scene = HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneSelectEquip), PANELTYPE.PanelBox, true);
            HRSceneSelectEquip selectEquip = scene.GetComponent<HRSceneSelectEquip>();
            // Location and GeneralName tell the picker which slot and general to equip. The switch
            // then keeps only the list for this slot's type and sets the other list to null.
            selectEquip.BagList = mBagList;
            selectEquip.Location = mLocation;
            selectEquip.GeneralName = mGeneralName;
            switch (self.EquipType)
            {
                case EQUIPTYPE.Helmet:
                    selectEquip.EquipmentList = mHelmetList;
                    selectEquip.BagList = null;
                    break;
                case EQUIPTYPE.Jewelry:
                    selectEquip.EquipmentList = mJewelryList;
                    selectEquip.BagList = null;
                    break;
                case EQUIPTYPE.Weapon:
                    selectEquip.EquipmentList = mWeaponList;
                    selectEquip.BagList = null;
                    break;
                case EQUIPTYPE.Armor:
                    selectEquip.EquipmentList = mArmorList;
                    selectEquip.BagList = null;
                    break;
                case EQUIPTYPE.Book:
                    selectEquip.BagList = mBookList;
                    selectEquip.EquipmentList = null;
                    break;
                case EQUIPTYPE.Horse:
                    selectEquip.BagList = mHorseList;
                    selectEquip.EquipmentList = null;
                    break;
            }
        }
        else
        {
            if (self.EquipType == EQUIPTYPE.Horse || self.EquipType == EQUIPTYPE.Book)
            {
                HRLogicTips.GetInstance().OpenTips(MAINUITYPE.LineUp, self.PrivateID, TIPSTYPE.Treasure);
            }
            else
            {
                HRLogicTips.GetInstance().OpenTips(MAINUITYPE.LineUp, self.PrivateID, TIPSTYPE.Equipment);
            }
        }
    }

    /// <summary>
    /// 一键装备
    /// </summary>
    private void FilterEquip()
    {
        // One-key equip. For each slot it walks every unused item, and when the slot is empty, or
        // the item has higher quality (or the same quality and a higher level) than what the slot
        // now holds, a matching item is assigned. Books and horses are requested one by one right
        // away; the other four types are collected and sent as one batch.
        HRSceneManager.GetInstance().ShowWaitingScene(true);
        List<EquipmentData> equipmentDataList = HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1, 1);
        // Reads the bag through GetListBag2Data, the same cache that SetBag2DataUseByIDAndLocation
        // writes to below.
        List<BagData> bagListData = HRLogicBag.GetHRLogicBag().GetListBag2Data();
        List<int> mIDlist = new List<int>(); //目标装备
        // Set when an unused item is examined while a slot is empty, whatever its type. It only
        // picks which warning to show when nothing was chosen.
        bool unhaveEquipFlag = false;//所有位置是否都有装备
        // Filled with the slots picked in this pass, for ReturnOneKeyEquip to mark as used and
        // redraw.
        mSelfEquipmentList.Clear();
        //遍历所有空位
        foreach (SelfEquipment self in mUI.GetComponentsInChildren<SelfEquipment>(true))
        {
            //法宝
            if (self.EquipType == EQUIPTYPE.Horse || self.EquipType == EQUIPTYPE.Book)
            {
                //遍历背包物品
                foreach (BagData bag in bagListData)
                {
                    // Compared with the item the slot holds now: higher GoodsQuality wins, and at
                    // equal quality a higher GoodsLv wins. For example, quality 3 level 12 beats a
                    // worn quality 3 level 10.
                    bool isMoreLevel = false;   //标志：优先级
                    //当前没有被使用
                    if (bag.WhereId == 0)
                    {
                        if (self.EquipmentID == 0)
                            unhaveEquipFlag = true;
                        //如果当前格子已有装备，判断是否需要替换
                        if (self.EquipmentID != 0)
                        {
                            //找出正在装备的信息
                            BagData tempBag = bagListData.Find(delegate(BagData item)
                            {
                                return item.Id == self.PrivateID;
                            });
                            if (tempBag.GoodsQuality < bag.GoodsQuality)
                            {
                                isMoreLevel = true;
                            }
                            else if (tempBag.GoodsQuality == bag.GoodsQuality)
                            {
                                if (tempBag.GoodsLv < bag.GoodsLv)
                                {
                                    isMoreLevel = true;
                                }
                            }
                        }

                        if (self.EquipmentID == 0 || isMoreLevel == true)
                        {

                            //书籍
                            if (bag.GoodsType == 3 && self.EquipType == EQUIPTYPE.Book)
                            {
                                self.EquipmentID = bag.GoodsId;
                                self.PrivateID = bag.Id;
                                //法宝需要网络请求

                                HRLogicArray.GetInstance().SendTreasureChange(mLocation, bag.Id, "ReturnTreasureChange");
                                self.InitDataNew();
                                HRLogicBag.GetHRLogicBag().SetBag2DataUseByIDAndLocation(bag.Id, mLocation, mGeneralName);
                            }
                            //坐骑
                            else if (bag.GoodsType == 4 && self.EquipType == EQUIPTYPE.Horse)
                            {
                                self.EquipmentID = bag.GoodsId;
                                self.PrivateID = bag.Id;
                                //法宝需要网络请求

                                HRLogicArray.GetInstance().SendTreasureChange(mLocation, bag.Id, "ReturnTreasureChange");
                                self.InitDataNew();
                                HRLogicBag.GetHRLogicBag().SetBag2DataUseByIDAndLocation(bag.Id, mLocation, mGeneralName);
                            }
                        }
                    }
                }
            }
            // 武器、防具等
            else
            {
                //遍历背包物品
                foreach (EquipmentData equipment in equipmentDataList)
                {
                    // Same rule as for treasures, using EquipQuaLevel and then GoodsLv. Here
                    // EquipmentID 0 on the data side means the item is not worn.
                    bool isMoreLevel = false;   //标志：优先级
                    //当前没有被使用
                    if (equipment.EquipmentID == 0)
                    {
                        if (self.EquipmentID == 0)
                            unhaveEquipFlag = true;
                        //如果当前格子已有装备，判断是否需要替换
                        if (self.EquipmentID != 0)
                        {
                            //找出正在装备的信息
                            EquipmentData tempEquip = equipmentDataList.Find(delegate(EquipmentData item)
                            {
                                return item.EquipID == self.PrivateID;
                            });
                            if (tempEquip.EquipQuaLevel < equipment.EquipQuaLevel)
                            {
                                isMoreLevel = true;
                            }
                            else if (tempEquip.EquipQuaLevel == equipment.EquipQuaLevel)
                            {
                                if (tempEquip.GoodsLv < equipment.GoodsLv)
                                {
                                    isMoreLevel = true;
                                }
                            }
                        }

                        if (self.EquipmentID == 0 || isMoreLevel == true)
                        {

                            if (equipment.Place == 1 && self.EquipType == EQUIPTYPE.Helmet)
                            {
                                // Nothing is sent yet. The id joins the batch and the slot is
                                // queued; a slot upgraded twice appears twice in both.
                                mIDlist.Add(equipment.EquipID);//发送装备数据
                                self.EquipmentID = equipment.EquipMainId;
                                self.PrivateID = equipment.EquipID;
                                mSelfEquipmentList.Add(self);
                            }
                            //首饰
                            else if (equipment.Place == 2 && self.EquipType == EQUIPTYPE.Jewelry)
                            {
                                mIDlist.Add(equipment.EquipID);//发送装备数据
                                self.EquipmentID = equipment.EquipMainId;
                                self.PrivateID = equipment.EquipID;
                                mSelfEquipmentList.Add(self);
                            }
                            //武器
                            else if (equipment.Place == 3 && self.EquipType == EQUIPTYPE.Weapon)
                            {
                                mIDlist.Add(equipment.EquipID);//发送装备数据
                                self.EquipmentID = equipment.EquipMainId;
                                self.PrivateID = equipment.EquipID;
                                mSelfEquipmentList.Add(self);
                            }
                            //胸甲
                            else if (equipment.Place == 4 && self.EquipType == EQUIPTYPE.Armor)
                            {
                                mIDlist.Add(equipment.EquipID);//发送装备数据
                                self.EquipmentID = equipment.EquipMainId;
                                self.PrivateID = equipment.EquipID;
                                mSelfEquipmentList.Add(self);
                            }
                        }
                    }
                }
            }
        }
        // Joins the ids with underscores: [12, 34, 56] becomes "12_34_56", and a single id has no
        // separator.
        string mEquipments = string.Empty;
        if (mIDlist.Count > 0 && mIDlist != null)
        {
            for (int i = 0; i < mIDlist.Count; i++)
            {
                if (i < mIDlist.Count - 1)
                {
                    mEquipments = mEquipments + mIDlist[i] + "_";
                }
                else
                {
                    mEquipments += mIDlist[i];
                }
            }
        }
        else
        {
            // With nothing picked for the batch, no request is sent. The flag chooses between the
            // two warnings, and the waiting scene is closed before returning.
            if (unhaveEquipFlag == true)
            {
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArrayWarningOneKeyEquip"));
            }
            else
            {
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArrayWarningOneKeyEquip1"));
            }

            HRSceneManager.GetInstance().ShowWaitingScene(false);
            return;
        }

        HRSceneManager.GetInstance().ShowWaitingScene(false);
        // The waiting scene is closed before the request goes out; the reply arrives in
        // ReturnOneKeyEquip.
        HRLogicArray.GetInstance().SendOneKeyEquip(mEquipments, mLocation, "ReturnOneKeyEquip");
    }

    /// <summary>
    /// Handler for the OpenEquipmentList message. It repeats the empty-slot branch of
    /// ClickEquipment for mSelfEquipment, so ClickEquipment must have run at least once before it.
    /// It opens the picker as PanelBoxNoEffect.
    /// </summary>
    private void OpenEquipmentList()
    {
        mHelmetList.Clear();
        mJewelryList.Clear();
        mWeaponList.Clear();
        mArmorList.Clear();
        mBookList.Clear();
        mHorseList.Clear();
        mUsedEquipmentDataList.Clear();
        mUsedTreasureDataList.Clear();
        //获得背包E1和E2表数据
        mBagList = HRLogicBag.GetHRLogicBag().GetListBagData(2, 1);
        mEquipmentDataList = HRLogicEquipment.GetHRLogicEquipment().GetListEquipmentData(1, 1);
        //把大多数装备通过类型存储起来，其中有一半是装备在伙伴身上的
        foreach (EquipmentData equipment in mEquipmentDataList)
        {
            //装备类型（1头盔，2首饰，3武器，4铠甲）
            if (equipment.Place == 1)
            {
                mHelmetList.Add(equipment);
            }
            else if (equipment.Place == 2)
            {
                mJewelryList.Add(equipment);
            }
            else if (equipment.Place == 3)
            {
                mWeaponList.Add(equipment);
            }
            else if (equipment.Place == 4)
            {
                mArmorList.Add(equipment);
            }
            //整体已有装备
            if (equipment.EquipmentID != 0)
            {
                mUsedEquipmentDataList.Add(equipment);
            }
        }
        // BookList：页面左区大背景装备的书籍数据集 ==》 SpecaiBook Prefab 展示武将装备
        // ( 1.把 1.E1表身上装备的书包含進來，2。背包表獲得的書也包含進去)
        // 把n多法宝通过类型存储起来，其中有一半是装备在伙伴身上的
        foreach (BagData bag in mBagList)
        {
            if (bag.GoodsType == 3)
            {
                mBookList.Add(bag);
            }
            else if (bag.GoodsType == 4)
            {
                mHorseList.Add(bag);
            }
            //整体已有法宝
            if (bag.WhereId != 0)
            {
                mUsedTreasureDataList.Add(bag);
            }
        }

        GTScene scene = HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneSelectEquip), PANELTYPE.PanelBoxNoEffect, true);
        HRSceneSelectEquip selectEquip = scene.GetComponent<HRSceneSelectEquip>();
        selectEquip.BagList = mBagList;
        selectEquip.Location = mLocation;
        selectEquip.GeneralName = mGeneralName;
        // Same per-type choice as in ClickEquipment: one list is passed and the other is set to
        // null.
        switch (mSelfEquipment.EquipType)
        {
            case EQUIPTYPE.Helmet:
                selectEquip.EquipmentList = mHelmetList;
                selectEquip.BagList = null;
                break;
            case EQUIPTYPE.Jewelry:
                selectEquip.EquipmentList = mJewelryList;
                selectEquip.BagList = null;
                break;
            case EQUIPTYPE.Weapon:
                selectEquip.EquipmentList = mWeaponList;
                selectEquip.BagList = null;
                break;
            case EQUIPTYPE.Armor:
                selectEquip.EquipmentList = mArmorList;
                selectEquip.BagList = null;
                break;
            case EQUIPTYPE.Book:
                selectEquip.BagList = mBookList;
                selectEquip.EquipmentList = null;
                break;
            case EQUIPTYPE.Horse:
                selectEquip.BagList = mHorseList;
                selectEquip.EquipmentList = null;
                break;
        }
    }

    
    /// <summary>
    /// 查看名将详情
    /// </summary>
    private void OnClickCard()
    {
        // Uses the general found by the last RefreshData(int). An id above 99990 opens the
        // protagonist tips; any other id opens the line-up tips.
        if (mGeneralData.GeneralId > 99990)
        {
            HRLogicTips.GetInstance().OpenTips(MAINUITYPE.Protagonist, mGeneralData.Id, TIPSTYPE.Generals);
        }
        else
        {
            HRLogicTips.GetInstance().OpenTips(MAINUITYPE.LineUp, mGeneralData.Id, TIPSTYPE.Generals);
        }
    }
    #endregion
}

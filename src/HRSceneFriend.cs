/*
 * Drives the friend screen, which loads its prefab, asks the server for mail data and shows one of
 * three tabs: mail (mType 1), recommended players (2) or my friends (3). Each tab button sends a
 * request through HRLogicMail or HRLogicFriend along with a notification name. The handler of the
 * same name copies the returned list into a field and calls InitItem. InitItem sets up a
 * PUIWrapContent whose InitItemData callback fills each row from that list by mType and index.
 * Scene clicks and row clicks both go to DealClickUIButton, which gets the row index back by
 * parsing the row's name and keeps the clicked object until the reply arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 游戏的好友界面，该界面用来体现好友的所有操作功能。
/// </summary>
public class HRSceneFriend : GTScene
{
    /// <summary>
    /// Points at the same "PanelMove/Items" object as mItems. DeleteItem destroys its children, and
    /// its PUIWrapContent draws the mail and friend rows.
    /// </summary>
    private GameObject mGameObjectItems;//循环批量的对象
    /// <summary>
    /// Template row that CloneItem copies into mItems when that parent is empty.
    /// </summary>
    private GameObject mItem;//随着的对象
    private GameObject mItems;//随着的对象的父窗口
    private PUIImageButton mBtnFriend1;//（我的）互动按钮
    /// <summary>
    /// Kept so SetMenuTypeStytle can set the previously selected menu button back to Normal before
    /// pressing the new one.
    /// </summary>
    private PUIImageButton mNowDownMenuBtn;//当前选中的菜单按钮
    /// <summary>
    /// Sent as the last argument of the first mail request, so it is 0 on that call. A successful
    /// init reply sets it to 10, and the BtnFriend1 click sets it back to 0.
    /// </summary>
    private int mLastMailAmount;//邮件的当前数量
    private GameObject mErrorSprite;//错误提示面板
    private UILabel mErrorSpriteLabel;//错误提示文字
    private GameObject mInfo;//提示信息消息面版
    private GameObject mSearch;//搜索面板

    private UIInput mInputMessage;//输入对象
    /// <summary>
    /// Reloaded from HRLogicMail in SetType and AddItemReturn. InitItemData indexes it by row index
    /// when mType is 1, so it must be loaded before the wrap content asks for rows.
    /// </summary>
    private List<PublicClass.LogicMailData> mListMailData;//邮件对象

    /// <summary>
    /// Changed only by SetMenuTypeStytle and only to 1, 2 or 3. It picks the list and row layout in
    /// InitItemData and limits which clicks in DealClickUIButton take effect. It starts at 1,
    /// matching the mail tab that InitData presses.
    /// </summary>
    private int mType = 1; //1,2,3大按钮组的类型

    /// <summary>
    /// Filled by RetrunFriendListInitData. Rows read it when mType is 3, and BtnAll and BtnMessage
    /// clicks index it by the parsed row number.
    /// </summary>
    private List<PublicClass.FriendData> mListFriendData = new List<PublicClass.FriendData>();//保存好友数据列表	

    /// <summary>
    /// Filled by RecommendedSceneInit, both for recommendations and for search results. Rows read
    /// it when mType is 2, and the BtnSmall3 and BtnMessage clicks index it.
    /// </summary>
    private List<PublicClass.FriendData> mListFriendTuan = new List<PublicClass.FriendData>();//保存推荐的玩家数据列表


    /// <summary>
    /// 友方界面类型：1（好友邮件）2（推荐）3（我的好友）
    /// </summary>
    public int mFriendType = 1;//友方界面类型

    /// <summary>
    /// Set on a BtnSmall3 click before the invitation is sent, so ReturnFriendInvitation knows
    /// which button to disable.
    /// </summary>
    private GameObject mNowDownBtnSmall3;//当前按下的小3按钮
    /// <summary>
    /// Set only by a BtnAll click. InitItemData declares a local with the same name, so filling
    /// rows never changes this field.
    /// </summary>
    private GameObject mBtnAll;//当前点击的赠送体力按钮

    /// <summary>
    /// Shown only on the recommended tab and holds the mPanelListItems wrap content. The mail and
    /// friend tabs show mGameObjectPanel instead.
    /// </summary>
    private GameObject mPanelList;//弹出的好友聊天框大板子

    private GameObject mGameObjectPanel;//邮件板子

    private GameObject mPanelListItems;//弹出库循环列表

    private GameObject mPanelListItem;//弹出框克隆对象

    /// <summary>
    /// The row whose agree or refuse button was clicked last. The reply handlers rewrite its
    /// children.
    /// </summary>
    private GameObject mNowBtnObj;//当前操作的条目对象
    /// <summary>
    /// btnSmall1 to btnSmall3 are overwritten on every InitItemData call, so they hold the buttons
    /// of whichever row was filled last.
    /// </summary>
    private PUIImageButton btnSmall1;
    private PUIImageButton btnSmall2;
    private PUIImageButton btnSmall3;
    #region 基础设置
    protected override void OnStart()
    {
        base.OnStart();
        if (DebugLogSwitch)
        {
        }
    }
    /// <summary>
    /// Stops this scene's coroutines, including any pending DeleteItem, and clears the mInTheDelete
    /// flag on HRLogicFriend.
    /// </summary>
    protected override void OnOnDestroy()
    {
        base.OnOnDestroy();
        StopAllCoroutines();
        HRLogicFriend.GetInstance().mInTheDelete = false;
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
    /// <summary>
    /// Scene clicks go to the same DealClickUIButton that both wrap contents call through
    /// clickCallback, so one name-based dispatcher serves every button.
    /// </summary>
    protected override void OnClickUIButton(GameObject click)
    {
        base.OnClickUIButton(click);
        DealClickUIButton(click);
    }
    protected override void OnRefreshData()
    {
        base.OnRefreshData();
    }
    protected override void OnInitScenePath()
    {
        base.OnInitScenePath();
        SetScenePath("UI/Friend/PanelFriendList.prefab");
    }
    protected override void OnInitMsgData()
    {
        base.OnInitMsgData();
        // Observers are registered before the request goes out so that its reply can reach
        // RetrunFriendInitData.
        RegisterMessage();
        // The waiting overlay stays up until RetrunFriendInitData hides it, whether or not the
        // result succeeded.
        HRSceneManager.GetInstance().ShowWaitingScene(true);
        // Requests mail data with the notification name, 13 and mLastMailAmount, which is still 0
        // at this point.
        HRLogicMail.GetInstance().SendGetMailInitData("RetrunFriendInitData", 13, mLastMailAmount);
        HRLogicMail.GetInstance().mFriendCampTupe = -1;
        HRLogicMainUI.GetInstance().SetTopButtonPointState(1, -1);//设置按钮上的红点
    }
    protected override void OnInitSceneData()
    {
        base.OnInitSceneData();
        // InitData runs only once mUI exists, because every lookup it makes is a path under that
        // object.
        if (mUI != null)
        {
            InitData(mUI);
        }
    }
    /// <summary>
    /// Each string matches a handler method of the same name in this class, which receives the
    /// ResultData for that reply.
    /// </summary>
    void RegisterMessage()//成功消息注册
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunFriendInitData");//初始化数据返回
        NotificationCenter.DefaultCenter().AddObserver(this, "AddItemReturn");//初始化数据返回
        NotificationCenter.DefaultCenter().AddObserver(this, "RecommendedSceneInit");//推荐数据返回
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnFriendInvitation");//邀请返回
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunFriendListInitData");//获取好友数据返回
        NotificationCenter.DefaultCenter().AddObserver(this, "GivingFriendGoodsReturn");//赠送体力返回
        NotificationCenter.DefaultCenter().AddObserver(this, "AddItemRetuanFor");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneAgreedAleadlyData");//好友的同意返回
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneRefusedAleadlyData");//友方的拒绝返回
    }
    /// <summary>
    /// 消息机制--初始化界面数据
    /// </summary>
    /// <param name="ev"></param>
    private void RetrunFriendInitData(Notification ev)
    {
        // Result 0 is treated as success by every handler here. Any other value leaves the screen
        // as it was, apart from hiding the overlay.
        ResultData mResultData = (ResultData)ev.data;
        if (DebugLogSwitch)
        {
            Debug.Log(mResultData.JsonData);
        }
        if (mResultData.Result == 0)
        {
            //初始化成功
            mLastMailAmount = 10;//这里接受邮件个数
        }

        // Runs on failure too, so the overlay is removed and SetMsgOverFlag(true) is called
        // whatever the result.
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        SetMsgOverFlag(true);
    }
    /// <summary>
    /// 消息机制初始化--item数据线
    /// </summary>
    /// <param name="ev"></param>
    private void AddItemReturn(Notification ev)
    {
        // Reply to the BtnFriend1 mail request. On success it reloads mListMailData and writes a
        // bottom text of the form "label:count/100", for example "label:7/100" for seven mails.
        ResultData mResultData = (ResultData)ev.data;
        if (mResultData.Result == 0)
        {
            //添加数量
            mListMailData = HRLogicMail.GetInstance().GetListMailData();
            StringBuilder mStringBuilder = new StringBuilder(PLocalization.Localize("UIMailBtnFriendMail"));
            mStringBuilder.Append(":");
            mStringBuilder.Append(mListMailData.Count.ToString());
            mStringBuilder.Append("/");
            mStringBuilder.Append(100.ToString());
            HRLogicMainUI.GetInstance().SetBottomTextState(mStringBuilder.ToString());//绑定到底部文字显示
        }
        // Clears and rebuilds the row template, then redraws the mail tab. This also happens on
        // failure, using whatever mListMailData already held.
        StartCoroutine(DeleteItem());
        InitItem(1);
        HRSceneManager.GetInstance().ShowWaitingScene(false);
    }
    /// <summary>
    /// 消息机制初始化推荐
    /// </summary>
    /// <param name="ev"></param>
    private void RecommendedSceneInit(Notification ev)
    {
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        ResultData mResultData = (ResultData)ev.data;
        if (mResultData.Result == 0)
        {
            // InitItem(2) reads GetListFriends2 again for maxNum, so the row count and the list in
            // mListFriendTuan come from the same source.
            mListFriendTuan = HRLogicFriend.GetInstance().GetListFriends2();
            HRLogicMainUI.GetInstance().SetBottomTextState("");
            InitItem(2);
        }
    }
    /// <summary>
    /// 消息机制添加好友返回
    /// </summary>
    /// <param name="ev"></param>
    private void ReturnFriendInvitation(Notification ev)
    {
        ResultData mResultData = (ResultData)ev.data;
        if (mResultData.Result == 0)
        {
            // mNowDownBtnSmall3 is set by the BtnSmall3 click before the invitation is sent. After
            // success that button becomes Disabled, so it cannot send a second invitation.
            PUIImageButton mPUIImageBtn = mNowDownBtnSmall3.GetComponent<PUIImageButton>();
            mPUIImageBtn.currentType = PUIImageButton.BTNTYPE.Disabled;//改变按钮状态
        }
    }
    /// <summary>
    /// 消息机制获取初始化数据
    /// </summary>
    /// <param name="ev"></param>
    private void RetrunFriendListInitData(Notification ev)
    {
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        ResultData mResultData = (ResultData)ev.data;
        if (mResultData.Result == 0)
        {
            // Replaces the friend list before InitItem(3) so that InitItemData indexes the new
            // data.
            mListFriendData = HRLogicFriend.GetInstance().GetListFriends();
            HRLogicMainUI.GetInstance().SetBottomTextState("");
            StartCoroutine(DeleteItem());
            InitItem(3);
            // The count is read again from HRLogicFriend. For example, 12 friends gives
            // "label:12/100", which replaces the empty text set just above.
            StringBuilder mStringBuilder = new StringBuilder(PLocalization.Localize("UIMailBtnFriendNum"));
            mStringBuilder.Append(":");
            mStringBuilder.Append(HRLogicFriend.GetInstance().GetListFriends().Count.ToString());
            mStringBuilder.Append("/");
            mStringBuilder.Append(100.ToString());
            HRLogicMainUI.GetInstance().SetBottomTextState(mStringBuilder.ToString());//绑定到底部文字显示
        }
    }
    /// <summary>
    /// 消息机制赠送体力返回
    /// </summary>
    /// <param name="ev"></param>
    private void GivingFriendGoodsReturn(Notification ev)
    {
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        ResultData mResultData = (ResultData)ev.data;

        if (mResultData.Result == 0)
        {
            // mBtnAll is null until a gift button has been clicked on the friends tab.
            if (mBtnAll != null)//改变按钮状态
            {
                PUIImageButton mPUIImageButton = mBtnAll.GetComponent<PUIImageButton>();
                // Uses the same disabled sprite and hides the same endurance child as the
                // IsEndurance == 1 branch of InitItemData, so a successful gift looks the same as
                // a later redraw of that row.
                mPUIImageButton.disabledSprite = "label_130_4";
                GameObject mEndurance = PublicFunction.GetComponentByLocalPath<Transform>(mPUIImageButton.gameObject, "endurance").gameObject;
                mPUIImageButton.currentType = PUIImageButton.BTNTYPE.Disabled;//改变按钮状态
                if (mEndurance != null)
                {
                    mEndurance.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 接收同意返回的数据
    /// </summary>
    /// <param name="ev"></param>
    private void ReturnSceneAgreedAleadlyData(Notification ev)
    {
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        ResultData mResultData = (ResultData)ev.data;
        if (mResultData.Result == 0)
        {
            PUIImageButton BtnAgree = null;
            PUIImageButton BtnRefuse = null;
            PUIImageButton BtnSmall3 = null;

            // The labels are found by fixed paths under mNowBtnObj, the row saved when agree was
            // clicked.
            UILabel mRoldInfoInfo = PublicFunction.GetComponentByLocalPath<UILabel>(mNowBtnObj, "RoldInfo/Info");
            UILabel mBtnSmall3Label = PublicFunction.GetComponentByLocalPath<UILabel>(mNowBtnObj, "BtnSmall3/Label");

            // Searches inactive children too and matches by name prefix, because InitItemData
            // renamed BtnSmall1 and BtnSmall2 to "BtnAgree<id>" and "BtnRefuse<id>".
            Transform[] allChild = mNowBtnObj.GetComponentsInChildren<Transform>(true);
            for (int i = 0, max = allChild.Length; i < max; ++i)
            {
                Transform item = allChild[i];
                if (item.gameObject.name.StartsWith("BtnAgree"))
                {
                    BtnAgree = item.gameObject.GetComponent<PUIImageButton>();
                }
                else if (item.gameObject.name.StartsWith("BtnRefuse"))
                {
                    BtnRefuse = item.gameObject.GetComponent<PUIImageButton>();
                }
                else if (item.gameObject.name.StartsWith("BtnSmall3"))
                {
                    BtnSmall3 = item.gameObject.GetComponent<PUIImageButton>();
                }
            }
            if (BtnSmall3 == null)
            {
                Debug.LogError("你所寻找的按钮为空" + 10086);
            }
            // Swaps the agree and refuse pair for a single disabled BtnSmall3, with the same texts
            // a type 21 mail row shows.
            BtnAgree.gameObject.SetActive(false);
            BtnRefuse.gameObject.SetActive(false);
            BtnSmall3.gameObject.SetActive(true);
            DeleteItem();
            mRoldInfoInfo.text = PLocalization.Localize("UIBottonContent1");
            mBtnSmall3Label.text = PLocalization.Localize("UIBottonContent5");
            BtnSmall3.currentType = PUIImageButton.BTNTYPE.Disabled;//改变按钮状态
        }
    }

    /// <summary>
    /// 接收拒绝返回的数据
    /// </summary>
    /// <param name="ev"></param>
    private void ReturnSceneRefusedAleadlyData(Notification ev)
    {
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        ResultData mResultData = (ResultData)ev.data;
        if (mResultData.Result == 0)
        {
            PUIImageButton BtnAgree = null;
            PUIImageButton BtnRefuse = null;
            // Starts with the path lookup. The loop below replaces it if a child whose name starts
            // with "BtnSmall3" is found.
            PUIImageButton BtnSmall3 = PublicFunction.GetComponentByLocalPath<PUIImageButton>(mNowBtnObj, "BtnSmall3");


            UILabel mRoldInfoInfo = PublicFunction.GetComponentByLocalPath<UILabel>(mNowBtnObj, "RoldInfo/Info");
            UILabel mBtnSmall3Label = PublicFunction.GetComponentByLocalPath<UILabel>(mNowBtnObj, "BtnSmall3/Label");

            Transform[] allChild = mNowBtnObj.GetComponentsInChildren<Transform>(true);
            for (int i = 0, max = allChild.Length; i < max; ++i)
            {
                Transform item = allChild[i];
                if (item.gameObject.name.StartsWith("BtnAgree"))
                {
                    BtnAgree = item.gameObject.GetComponent<PUIImageButton>();
                }
                else if (item.gameObject.name.StartsWith("BtnRefuse"))
                {
                    BtnRefuse = item.gameObject.GetComponent<PUIImageButton>();
                }
                else if (item.gameObject.name.StartsWith("BtnSmall3"))
                {
                    BtnSmall3 = item.gameObject.GetComponent<PUIImageButton>();
                }
            }

            // Same swap as the agree reply, but the label uses UIBottonContent6, as a type 22 mail
            // row does.
            BtnAgree.gameObject.SetActive(false);
            BtnRefuse.gameObject.SetActive(false);
            BtnSmall3.gameObject.SetActive(true);
            mRoldInfoInfo.text = PLocalization.Localize("UIBottonContent1");
            mBtnSmall3Label.text = PLocalization.Localize("UIBottonContent6");
            BtnSmall3.currentType = PUIImageButton.BTNTYPE.Disabled;//改变按钮状态
        }
    }

    #endregion
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="ui"></param>
    private void InitData(GameObject ui)
    {
        // Every reference is resolved by a fixed path under the prefab root. mGameObjectItems and
        // mItems resolve to the same object.
        mGameObjectPanel = PublicFunction.GetComponentByLocalPath<Transform>(ui, "PanelMove").gameObject;
        mPanelListItem = PublicFunction.GetComponentByLocalPath<Transform>(ui, "PanelList/Item").gameObject;
        mPanelListItems = PublicFunction.GetComponentByLocalPath<Transform>(ui, "PanelList/Items").gameObject;
        mPanelList = PublicFunction.GetComponentByLocalPath<Transform>(ui, "PanelList").gameObject;
        mGameObjectItems = PublicFunction.GetComponentByLocalPath<Transform>(ui, "PanelMove/Items").gameObject;
        mItem = PublicFunction.GetComponentByLocalPath<Transform>(ui, "PanelMove/Item").gameObject;
        mItems = PublicFunction.GetComponentByLocalPath<Transform>(ui, "PanelMove/Items").gameObject;
        mBtnFriend1 = PublicFunction.GetComponentByLocalPath<PUIImageButton>(ui, "PanelMenu/AnchorTop/BtnFriend1");
        mErrorSprite = PublicFunction.GetComponentByLocalPath<Transform>(ui, "PanelMenu/AnchorTop/ErrorSprite").gameObject;
        mErrorSpriteLabel = PublicFunction.GetComponentByLocalPath<UILabel>(ui, "PanelMenu/AnchorTop/ErrorSprite/Label");
        mInfo = PublicFunction.GetComponentByLocalPath<Transform>(ui, "PanelMenu/AnchorButtom/Info").gameObject;
        mSearch = PublicFunction.GetComponentByLocalPath<Transform>(ui, "PanelMenu/AnchorTop/Search").gameObject;
        mInputMessage = PublicFunction.GetComponentByLocalPath<UIInput>(ui, "PanelMenu/AnchorTop/Search/InputMessage");
        // The recommended panel starts hidden. InitItem(2) is the only place that shows it again.
        mPanelList.SetActive(false);
        // Puts one template clone under each list parent, so the wrap contents have a row to lay
        // out.
        ClonePanelListItem();//克隆listitem
        CloneItem();//克隆item
        if (mSearch != null)
        {
            mSearch.SetActive(false);
        }
        // Presses the mail tab button first so that the menu matches the default mType of 1.
        if (mBtnFriend1 != null)
        {
            //设置菜单状态
            mBtnFriend1.currentType = PUIImageButton.BTNTYPE.Downed;
            mNowDownMenuBtn = mBtnFriend1;
        }
        SetType();
    }
    /// <summary>
    /// 设置显示类型
    /// </summary>
    private void SetType()
    {
        // Loads the mail list and bottom count, then draws the tab in mFriendType, which is 1
        // unless it was changed from outside.
        mListMailData = HRLogicMail.GetInstance().GetListMailData();
        StringBuilder mStringBuilder = new StringBuilder(PLocalization.Localize("UIMailBtnFriendMail"));
        mStringBuilder.Append(":");
        mStringBuilder.Append(mListMailData.Count.ToString());
        mStringBuilder.Append("/");
        mStringBuilder.Append(100.ToString());
        HRLogicMainUI.GetInstance().SetBottomTextState(mStringBuilder.ToString());//绑定到底部文字显示
        InitItem(mFriendType);
    }

    /// <summary>
    /// 设置菜单显示类型
    /// </summary>
    /// <param name="type"></param>
    void SetMenuTypeStytle(int type, GameObject click)
    {
        DeleteItem();
        // Sets the old tab back to Normal before pressing the clicked one, so only one menu button
        // looks pressed.
        if (mNowDownMenuBtn != null)
        {
            mNowDownMenuBtn.currentType = PUIImageButton.BTNTYPE.Normal;
        }
        if (click != null)
        {
            var mClickPui = click.GetComponent<PUIImageButton>();
            if (mClickPui != null)
            {
                mClickPui.currentType = PUIImageButton.BTNTYPE.Downed;
                mNowDownMenuBtn = mClickPui;
            }
            else
            {
                Debug.LogError("Pui Null");
            }
        }

        // Only 1, 2 and 3 change mType. Any other value leaves the previous tab type in place.
        if (type == 1)
        {
            mType = 1;
        }
        else if (type == 2)
        {
            mType = 2;
        }
        else if (type == 3)
        {
            mType = 3;
        }
        // The recommended tab shows the search box. Every other type shows the info panel and
        // hides search.
        if (type == 2)
        {
            mInfo.SetActive(false);
            mSearch.SetActive(true);
        }
        else
        {
            mInfo.SetActive(true);
            mSearch.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化Item对象
    /// </summary>
    /// <param name="type"></param>
    private void InitItem(int type)
    {
        // Stays 0 for type 2, because recommended rows use their own wrap content configured
        // inside that branch.
        int mNumItem = 0;
        // Type 1 shows the mail list and type 2 the recommended panel. Any other value takes the
        // friend-list branch.
        if (type == 1)
        {
            mPanelList.SetActive(false);
            mGameObjectPanel.SetActive(true);
            mNumItem = HRLogicMail.GetInstance().GetListMailData().Count;
        }
        else if (type == 2)
        {
            mPanelList.SetActive(true);
            mGameObjectPanel.SetActive(false);
            mErrorSprite.SetActive(false);
            // maxNum sets the number of rows, first = 0 starts at the top, and Reset(false) makes
            // the wrap content lay out rows through updateItemCallback.
            PUIWrapContent mPuiWrapContent = mPanelListItems.GetComponent<PUIWrapContent>();
            mPuiWrapContent.maxNum = HRLogicFriend.GetInstance().GetListFriends2().Count;
            mPuiWrapContent.first = 0;
            mPuiWrapContent.updateItemCallback = InitItemData;
            mPuiWrapContent.clickCallback = DealClickUIButton;
            mPuiWrapContent.Reset(false);
        }
        else
        {
            mPanelList.SetActive(false);
            mGameObjectPanel.SetActive(true);
            mNumItem = mListFriendData.Count;
        }
        // With no rows, only the error label text changes. Whether mErrorSprite is shown is left
        // as it was.
        if (mNumItem > 0)
        {
            mErrorSprite.SetActive(false);
            PUIWrapContent mPuiWrapContent = mGameObjectItems.GetComponent<PUIWrapContent>();
            // Starts clearing the old children before the wrap content is reset with the new
            // count.
            StartCoroutine(DeleteItem());
            mPuiWrapContent.maxNum = mNumItem;
            mPuiWrapContent.first = 0;
            mPuiWrapContent.updateItemCallback = InitItemData;
            mPuiWrapContent.clickCallback = DealClickUIButton;
            mPuiWrapContent.Reset(false);
        }
        else
        {
            mErrorSpriteLabel.text = PLocalization.Localize("UIFriendError");
        }
    }

    /// <summary>
    /// 初始化条目数据
    /// </summary>
    /// <param name="item"></param>
    /// <param name="index"></param>
    private void InitItemData(GameObject item, int index)
    {
        // Searches all descendants, including inactive ones, for the exact names BtnSmall1,
        // BtnSmall2 and BtnSmall3.
        Transform[] allChild = item.GetComponentsInChildren<Transform>(true);
        foreach (Transform itemChild in allChild)
        {
            if (itemChild.name == "BtnSmall1")
            {
                btnSmall1 = itemChild.GetComponent<PUIImageButton>();
            }
            else if (itemChild.name == "BtnSmall2")
            {
                btnSmall2 = itemChild.GetComponent<PUIImageButton>();
            }
            else if (itemChild.name == "BtnSmall3")
            {
                btnSmall3 = itemChild.GetComponent<PUIImageButton>();
            }
        }
        // This local hides the mBtnAll field, so filling rows never changes the button that
        // GivingFriendGoodsReturn updates.
        GameObject mBtnAll = PublicFunction.GetComponentByLocalPath<Transform>(item, "BtnAll").gameObject;
        UISprite mSpriteIcon = PublicFunction.GetComponentByLocalPath<UISprite>(item, "SpriteIcon");
        UILabel mRoldInfoLv = PublicFunction.GetComponentByLocalPath<UILabel>(item, "RoldInfo/Lv");
        UILabel mRoldInfoName = PublicFunction.GetComponentByLocalPath<UILabel>(item, "RoldInfo/Name");
        UILabel mRoldInfoInfo = PublicFunction.GetComponentByLocalPath<UILabel>(item, "RoldInfo/Info");
        UILabel mCombat = PublicFunction.GetComponentByLocalPath<UILabel>(item, "Combat");
        GameObject mEndurance = PublicFunction.GetComponentByLocalPath<Transform>(item, "BtnAll/endurance").gameObject;//体力
        UILabel mBtnSmall3Label = PublicFunction.GetComponentByLocalPath<UILabel>(item, "BtnSmall3/Label");
        // Combat and endurance start hidden on every row. The recommended and friend branches turn
        // them back on.
        mCombat.gameObject.SetActive(false);
        mEndurance.gameObject.SetActive(false);
        // index is the wrap content row number and is used directly as an index into the list for
        // the current mType.
        if (mType == 1)
        {
            PublicClass.LogicMailData mLogicMailData = mListMailData[index];
            btnSmall1.gameObject.SetActive(false);
            btnSmall2.gameObject.SetActive(false);
            btnSmall3.gameObject.SetActive(false);
            // Type 20 shows the agree and refuse pair, with the player id added to their names.
            // For example, "BtnAgree1234" is turned back into 1234 by Substring(8) in
            // DealClickUIButton.
            if (mLogicMailData.MailTypeId == 20)//同意拒绝
            {
                btnSmall1.gameObject.SetActive(true);
                btnSmall2.gameObject.SetActive(true);
                btnSmall1.name = "BtnAgree" + mLogicMailData.PlayerOrCombatOrUnionId;
                btnSmall2.name = "BtnRefuse" + mLogicMailData.PlayerOrCombatOrUnionId;
                mRoldInfoInfo.text = PLocalization.Localize("UIBottonContent1");
            }
            else if (mLogicMailData.MailTypeId == 21)//添加
            {
                mRoldInfoInfo.text = PLocalization.Localize("UIBottonContent1");
                mBtnSmall3Label.text = PLocalization.Localize("UIBottonContent5");
                btnSmall3.gameObject.SetActive(true);
                btnSmall3.currentType = PUIImageButton.BTNTYPE.Disabled;//改变按钮状态
            }
            else if (mLogicMailData.MailTypeId == 22)//拒绝
            {
                mRoldInfoInfo.text = PLocalization.Localize("UIBottonContent1");
                mBtnSmall3Label.text = PLocalization.Localize("UIBottonContent6");
                btnSmall3.currentType = PUIImageButton.BTNTYPE.Disabled;//改变按钮状态
            }
            else if (mLogicMailData.MailTypeId == 23)//体力赠送
            {
                string mText = PLocalization.Localize("UIBottonContent2");
                // Uses the first content parameter. GetContentParamFromList returns null when it
                // is missing, and string.Format turns a null argument into an empty string.
                mRoldInfoInfo.text = string.Format(mText, GetContentParamFromList(mLogicMailData.ListContentParam, 0));
            }
            else if (mLogicMailData.MailTypeId == 25)//PK数据
            {
                string mText = PLocalization.Localize("UIBottonContent3");
                mRoldInfoInfo.text = string.Format(mText, GetContentParamFromList(mLogicMailData.ListContentParam, 0));
            }
            else if (mLogicMailData.MailTypeId == 26)//排名数据
            {
                string mText = PLocalization.Localize("UIBottonContent4");
                mRoldInfoInfo.text = string.Format(mText, GetContentParamFromList(mLogicMailData.ListContentParam, 0));
            }
            mBtnAll.SetActive(false);
            // Only types 21 and 22 keep BtnSmall3 visible. This overrides the activation state set
            // by the type branches above.
            if (mLogicMailData.MailTypeId >= 21 && mLogicMailData.MailTypeId <= 22)
            {
                btnSmall3.gameObject.SetActive(true);
            }
            else
            {
                btnSmall3.gameObject.SetActive(false);
            }
            // "[b]" is NGUI bold markup, and the name comes from the same first content parameter
            // used in the info text.
            mRoldInfoName.text = "[b]" + GetContentParamFromList(mLogicMailData.ListContentParam, 0);
            mRoldInfoLv.text = "[b]" + mLogicMailData.Lv;
            // Mail rows are named by MailId rather than by index. Agree and refuse clicks parse
            // this name and send it as mClickId.
            item.name = mLogicMailData.MailId.ToString();
            // Sets the boy head first and switches to girl when Sex is not 1.
            HRLogicFriend.GetInstance().SetHeadSprite(mSpriteIcon, PublicClass.ROLESEXTYPE.Boy);
            if (mLogicMailData.Sex != 1)
            {
                HRLogicFriend.GetInstance().SetHeadSprite(mSpriteIcon, PublicClass.ROLESEXTYPE.Girl);
            }
        }
        else if (mType == 2)
        {
            PublicClass.FriendData mFriendData = mListFriendTuan[index];
            mBtnAll.SetActive(false);
            btnSmall1.gameObject.SetActive(false);
            btnSmall2.gameObject.SetActive(false);
            btnSmall3.gameObject.SetActive(true);
            mCombat.gameObject.SetActive(true);
            mCombat.text = PLocalization.Localize("UIFriendCombat");
            mRoldInfoName.text = mFriendData.FriendName;
            mRoldInfoLv.text = mFriendData.Quality.ToString();
            mRoldInfoInfo.text = "     :" + mFriendData.Damage.ToString();
            // Recommended rows are named by their index so clicks can find the entry again. For
            // example, row 4 is named "4", which later reads mListFriendTuan[4].
            item.name = index.ToString();
            if (mFriendData.Sex == 1)
            {
                HRLogicFriend.GetInstance().SetHeadSprite(mSpriteIcon, PublicClass.ROLESEXTYPE.Boy);
            }
            else
            {
                HRLogicFriend.GetInstance().SetHeadSprite(mSpriteIcon, PublicClass.ROLESEXTYPE.Girl);
            }
            // Sets the add button back to Normal on each redraw, so this row can be clicked again
            // after an earlier invitation disabled it.
            btnSmall3.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;//改变按钮状态
        }
        else if (mType == 3)
        {
            mBtnAll.SetActive(true);
            btnSmall3.gameObject.SetActive(false);
            btnSmall1.gameObject.SetActive(false);
            btnSmall2.gameObject.SetActive(false);
            mEndurance.SetActive(true);
            PublicClass.FriendData mFriendData = mListFriendData[index];
            mRoldInfoName.text = mFriendData.FriendName;
            mRoldInfoLv.text = mFriendData.Quality.ToString();
            // Online == 1 selects the first online label. Any other value selects the second.
            if (mFriendData.Online == 1)
            {
                mRoldInfoInfo.text = PLocalization.Localize("UIFriendLabelOnline1");
            }
            else
            {
                mRoldInfoInfo.text = PLocalization.Localize("UIFriendLabelOnline2");
            }
            // Named by index so BtnAll and BtnMessage clicks can parse it back into
            // mListFriendData.
            item.name = index.ToString();
            if (mFriendData.Sex == 1)
            {
                HRLogicFriend.GetInstance().SetHeadSprite(mSpriteIcon, PublicClass.ROLESEXTYPE.Boy);
            }
            else
            {
                HRLogicFriend.GetInstance().SetHeadSprite(mSpriteIcon, PublicClass.ROLESEXTYPE.Girl);
            }
            // IsEndurance == 1 draws the button as already sent: disabled sprite, disabled state
            // and hidden endurance icon. Otherwise it is Normal with the icon shown.
            if (mFriendData.IsEndurance == 1)
            {
                PUIImageButton mPUIImageButton = mBtnAll.GetComponent<PUIImageButton>();
                mPUIImageButton.disabledSprite = "label_130_4";
                GameObject mEnduranceGameObject = PublicFunction.GetComponentByLocalPath<Transform>(mPUIImageButton.gameObject, "endurance").gameObject;
                mPUIImageButton.currentType = PUIImageButton.BTNTYPE.Disabled;//改变按钮状态
                if (mEnduranceGameObject != null)
                {
                    mEnduranceGameObject.SetActive(false);
                }
            }
            else
            {
                //设置按钮数据
                PUIImageButton mPUIImageButton = mBtnAll.GetComponent<PUIImageButton>();
                mPUIImageButton.currentType = PUIImageButton.BTNTYPE.Normal;//改变按钮状态
                GameObject mEnduranceGameObject = PublicFunction.GetComponentByLocalPath<Transform>(mPUIImageButton.gameObject, "endurance").gameObject;
                if (mEnduranceGameObject != null)
                {
                    mEnduranceGameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// 协程删除对象
    /// </summary>
    /// <returns></returns>
    private IEnumerator DeleteItem()
    {
        // Removes every child under the rows parent, then waits one frame before CloneItem.
        // CloneItem only clones into a parent with no children, and a frame gives the destroy time
        // to take effect.
        PublicFunction.DestoryTargeAllChildren(mGameObjectItems);
        yield return 1;
        CloneItem();
    }
    /// <summary>
    /// 克隆item
    /// </summary>
    private void CloneItem()
    {
        // Clones only into an empty parent, so repeated calls still leave at most one template
        // clone.
        if (mItem != null && mItems.transform.childCount == 0)
        {
            GameObject mItemClone = Instantiate(mItem) as GameObject;
            // Setting transform.parent keeps the world pose, so the template's local position,
            // scale and rotation are copied again afterwards.
            mItemClone.transform.parent = mItems.transform;
            mItemClone.transform.localPosition = mItem.transform.localPosition;
            mItemClone.transform.localScale = mItem.transform.localScale;
            mItemClone.transform.localEulerAngles = mItem.transform.localEulerAngles;
        }
    }

    /// <summary>
    /// 克隆第二个ListItem
    /// </summary>
    private void ClonePanelListItem()
    {
        // Does not check the child count, so each call adds one more clone. InitData calls it
        // once.
        if (mPanelListItem != null)
        {
            GameObject mItemClone = Instantiate(mPanelListItem) as GameObject;
            mItemClone.transform.parent = mPanelListItems.transform;
            mItemClone.transform.localPosition = mPanelListItem.transform.localPosition;
            mItemClone.transform.localScale = mPanelListItem.transform.localScale;
            mItemClone.transform.localEulerAngles = mPanelListItem.transform.localEulerAngles;
        }
    }

    /// <summary>
    /// 帮助函数取参数信息
    /// </summary>
    /// <param name="listContentParam"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    private string GetContentParamFromList(List<string> listContentParam, int key)
    {
        // Returns null for a null list or an out-of-range key. For example, key 0 on an empty list
        // gives null.
        if (listContentParam == null)
        {
            return null;
        }
        if (key >= 0 && key < listContentParam.Count)
        {
            return listContentParam[key];
        }
        return null;
    }
    /// <summary>
    /// 处理点击事件
    /// </summary>
    /// <param name="click"></param>
    void DealClickUIButton(GameObject click)
    {
        if (click.name.Equals("BtnFriend2"))//推荐
        {
            // Clicking the recommended tab while it is already selected does nothing, so no second
            // request goes out.
            if (mType == 2)
            {
                return;
            }
            SetMenuTypeStytle(2, click);
            HRLogicFriend.GetInstance().RecommendedFriendInit("RecommendedSceneInit");
        }
        else if (click.name.Equals("BtnFriend1"))//邀请
        {
            // Clears the rows before the mail request goes out. AddItemReturn redraws them when
            // the reply arrives.
            StartCoroutine(DeleteItem());
            SetMenuTypeStytle(1, click);
            mLastMailAmount = 0;
            // Requests mail with "AddItemReturn", 2 and 0 as arguments.
            HRLogicMail.GetInstance().SendGetMailInitData("AddItemReturn", 2, 0);
        }
        else if (click.name.Equals("BtnFriend3"))//我的好友
        {
            StartCoroutine(DeleteItem());
            SetMenuTypeStytle(3, click);
            // The reply arrives at RetrunFriendListInitData, which reloads mListFriendData and
            // draws the tab.
            HRLogicFriend.GetInstance().SendFriendsInit("RetrunFriendListInitData", true);
        }
        else if (click.name.Equals("BtnSmall3"))//添加好友
        {
            int mClickId = 0;
            // TryParse leaves 0 when the parent name is not a number, so such a click uses the
            // first recommended entry.
            int.TryParse(click.transform.parent.name, out mClickId);
            mNowDownBtnSmall3 = click;//当前按下的按钮
            HRLogicFriend.GetInstance().SendFriendsSendFriendInvitation("ReturnFriendInvitation", 0, mListFriendTuan[mClickId].FriendId, "");
        }
        else if (click.name.Equals("BtnSearch"))//搜索
        {
            var mInputLabel = mInputMessage.label;
            if (mInputLabel != null)
            {
                // If the input still shows the placeholder nickname text, a warning is shown and
                // nothing is searched.
                if (mInputLabel.text == PLocalization.Localize("UIFriendLabelNicknames1"))
                {
                    HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIFriendLabelNicknames2"));
                }
                else
                {
                    HRLogicFriend.GetInstance().SetSearchTag(1);
                    DeleteItem();
                    // The search reply reuses RecommendedSceneInit, so the results replace
                    // mListFriendTuan and are drawn as recommended rows.
                    HRLogicFriend.GetInstance().SendFriendsSendFriendSearch("RecommendedSceneInit", mInputLabel.text);
                }
            }
        }
        else if (click.name.Equals("BtnAll"))//体力赠送
        {
            // Gifts are handled only on the friends tab, where row names are indexes into
            // mListFriendData.
            if (mType == 3)
            {
                int mClickId = 0;
                int.TryParse(click.transform.parent.name, out mClickId);
                mBtnAll = click.transform.gameObject;
                if (mListFriendData[mClickId] != null)
                {
                    HRLogicFriend.GetInstance().SetDownFriendData(mListFriendData[mClickId]);
                    HRLogicFriend.GetInstance().GivingFriendGoods(mListFriendData[mClickId].FriendId, HRLogicRole.GetInstance().GetMainRoleData().RoleId, mClickId, "GivingFriendGoodsReturn");
                }
            }
        }
        else if (click.name.StartsWith("BtnAgree"))//同意 ，拒绝添加好友
        {
            // mClickId comes from the row name, which is the MailId for mail rows. The player id
            // comes from the button name after the 8-character "BtnAgree" prefix.
            int mClickId = 0;
            HRSceneManager.GetInstance().ShowWaitingScene(true);
            int.TryParse(click.transform.parent.name, out mClickId);
            long mLongActionId = 0;
            long.TryParse(click.name.Substring(8), out mLongActionId);
            HRLogicFriend.GetInstance().SendFriendAgreeToInvite(HRLogicRole.GetInstance().GetMainRoleData().RoleId,
                mLongActionId,
                "ReturnSceneAgreedAleadlyData", mClickId);
            // Saved so ReturnSceneAgreedAleadlyData can rewrite this row's buttons and labels when
            // the reply arrives.
            mNowBtnObj = click.transform.parent.gameObject;
        }
        else if (click.name.StartsWith("BtnRefuse"))
        {
            int mClickId = 0;
            HRSceneManager.GetInstance().ShowWaitingScene(true);
            int.TryParse(click.transform.parent.name, out mClickId);
            long mLongActionId = 0;
            // Cuts the 9-character "BtnRefuse" prefix to get the player id that InitItemData added
            // to the name.
            long.TryParse(click.name.Substring(9), out mLongActionId);
            HRLogicFriend.GetInstance().SendFriendRefusedToRequests(HRLogicRole.GetInstance().GetMainRoleData().RoleId,
                mLongActionId,
                "ReturnSceneRefusedAleadlyData", mClickId);
            // Saved so ReturnSceneRefusedAleadlyData can rewrite this row when the reply arrives.
            mNowBtnObj = click.transform.parent.gameObject;
        }
        else if (click.name.Equals("BtnMessage"))//小一 打开相应好友的信息
        {
            int mClickId = 0;
            int.TryParse(click.transform.parent.name, out mClickId);
            // Mail rows do not open friend info. Recommended and friend rows look the entry up by
            // the parsed index in their own list.
            if (mType == 1)
            {
                return;
            }
            if (mType == 2)//推荐
            {
                HRLogicChat.GetInstance().OpenFriendInfo(mListFriendTuan[mClickId].FriendId);
            }
            else
            {//我的好友
                HRLogicChat.GetInstance().OpenFriendInfo(mListFriendData[mClickId].FriendId);
                HRLogicChat.GetInstance().mChatInfoType = 1;
            }
        }
    }
}

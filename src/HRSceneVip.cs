/*
 * Runs the VIP purchase scene: it shows the player's VIP level and experience, lists the recharge
 * items and drives a purchase through the server and the payment SDK. An init request is sent
 * during initialization, and only its reply marks messages done. Scene setup then configures the
 * shared main-UI frame and fills the list through a PUIWrapContent. A purchase passes from item
 * click to fast-pay request, SDK payment, an iOS app receipt check and a final init whose reply
 * refreshes the panel. Each request names the message for its reply, and the waiting overlay stays
 * up until a failure branch or that refresh hides it.
 */
using ZalveFen;
using PublicClass;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// HRSceneVip
/// </summary>
public class HRSceneVip : GTScene
{
    #region 成员属性

    #endregion 成员属性

    #region 构造释放
    /// <summary>
    /// Wrap content that lays out the recharge list; null until InitData runs, which
    /// RefreshListData checks.
    /// </summary>
    private PUIWrapContent mPUIWrapContent;

    /// <summary>
    /// Recharge items in the same order as the list rows; reloaded from HRLogicVip on every list
    /// refresh.
    /// </summary>
    private List<Recharge> mListRecharge = new List<Recharge>();

    /// <summary>
    /// Gold amount of the item being bought, kept from the click until ReturnVipPayBack hands it to
    /// the SDK.
    /// </summary>
    private int mCurrentPayGold;

    /// <summary>
    /// Receipt string of the iOS app payment being verified; passed to ClosePayment once the server
    /// answers 0 or 1.
    /// </summary>
    private string mCurrentPayOrderString;

    /// <summary>
    /// Display name of the item being bought, sent to the SDK together with the gold amount.
    /// </summary>
    private string mCurrentPayName = string.Empty;

    #endregion //构造释放

    #region 系统函数

    /// <summary>
    /// 启动事件
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
    }

    /// <summary>
    /// 销毁事件
    /// </summary>
    protected override void OnOnDestroy()
    {
        base.OnOnDestroy();
        StopAllCoroutines();
    }

    /// <summary>
    /// 刷新事件
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();

    }

    /// <summary>
    /// 延时刷新事件
    /// </summary>
    protected override void OnLateUpdate()
    {
        base.OnLateUpdate();

    }

    /// <summary>
    /// 一秒刷新事件
    /// </summary>
    protected override void OnSecondUpdate()
    {
        base.OnSecondUpdate();
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    protected override void OnClickUIButton(GameObject click)
    {
        base.OnClickUIButton(click);

        DealClickUIButton(click);
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    protected override void OnRefreshData()
    {
        base.OnRefreshData();
    }

    #endregion //系统函数

    #region 场景初始化函数

    /// <summary>
    /// 场景初始化,加载场景资源
    /// </summary>
    protected override void OnInitScenePath()
    {
        base.OnInitScenePath();
        //<-- 以ResName为键存放资源的路径，方便加载
        SetScenePath("UI/VIP/PanelVip.prefab");
    }

    /// <summary>
    /// 场景初始化,加载消息数据
    /// </summary>
    protected override void OnInitMsgData()
    {
        base.OnInitMsgData();

        // Registers the handlers before sending the init request so the reply has an observer; the
        // reply handler ReturnInitVip is what sets the message flag, so scene data setup waits for
        // the server.
        RegisterMessage();

        //发送初始化VIP消息
        HRLogicVip.GetInstance().SendInitVip("ReturnInitVip");
    }

    /// <summary>
    /// 场景初始化数据内容
    /// </summary>
    protected override void OnInitSceneData()
    {
        base.OnInitSceneData();

        // Everything below, including InitData, is skipped when mUI is null.
        if (mUI != null)
        {
            //初始化chat和mail界面
            HRLogicMainUI.GetInstance().SetHomeChatSceneState(false);
            HRLogicMainUI.GetInstance().SetHomeMailSceneState(false);

            // 显示底部按钮
            HRLogicMainUI.GetInstance().SetBottomBtnState(true);

            //黑条
            HRLogicMainUI.GetInstance().SetSpriteBlackState(true);

            //背景大小
            HRLogicMainUI.GetInstance().SetSceneIsBigPanel(false);

            //左右箭头
            HRLogicMainUI.GetInstance().SetLeftRightArrowState(false);

            //滚动条
            UIScrollView scroll = PublicFunction.GetComponentByLocalPath<UIScrollView>(mUI, "PanelList");
            // Binds the shared scroll bar to this scene's list view.
            HRLogicMainUI.GetInstance().SetScrollBarState(scroll);

            //显示顶部线
            HRLogicMainUI.GetInstance().SetTopLineState(true);
            HRLogicMainUI.GetInstance().SetTopTitleState(null);

            //顶Btn
            List<LabButtonData> topButtons = new List<LabButtonData>();

            // The first three top tabs open the shop on page 1, 2 or 3; the fourth is drawn
            // pressed as the current page, and its handler does nothing.
            LabButtonData btn1 = new LabButtonData();
            btn1.BtnName = PLocalization.Localize("UIShopBtnTavern");
            btn1.BtnType = PUIImageButton.BTNTYPE.Normal;
            btn1.ClickCallback = new UIEventListener.VoidDelegate(OnClickBtn1);
            topButtons.Add(btn1);

            LabButtonData btn2 = new LabButtonData();
            btn2.BtnName = PLocalization.Localize("UIShopBtnTavern1");
            btn2.BtnType = PUIImageButton.BTNTYPE.Normal;
            btn2.ClickCallback = new UIEventListener.VoidDelegate(OnClickBtn2);
            topButtons.Add(btn2);

            LabButtonData btn3 = new LabButtonData();
            btn3.BtnName = PLocalization.Localize("UIShopBtnPacks");
            btn3.BtnType = PUIImageButton.BTNTYPE.Normal;
            btn3.ClickCallback = new UIEventListener.VoidDelegate(OnClickBtn3);
            topButtons.Add(btn3);

            LabButtonData btn4 = new LabButtonData();
            btn4.BtnName = PLocalization.Localize("UIShopBtnTavern2");
            btn4.BtnType = PUIImageButton.BTNTYPE.Downed;
            btn4.ClickCallback = new UIEventListener.VoidDelegate(OnClickBtn4);
            topButtons.Add(btn4);

            //底部文字
            HRLogicMainUI.GetInstance().SetBottomTextState(null);

            HRLogicMainUI.GetInstance().SetTopButtonState(topButtons);

            //底部按钮
            HRLogicMainUI.GetInstance().SetBottomBtnLeftState(false, true, "btn_130_n", null);
            HRLogicMainUI.GetInstance().SetBottomBtnRightState(false, true, "btn_131_n", null);
            HRLogicMainUI.GetInstance().SetBottomBtnCenterState(false, string.Empty, null);

            // Shows the shared frame only after all its parts above are configured.
            HRLogicMainUI.GetInstance().ShowPublicScene();

            InitData();
        }
    }

    #endregion 场景初始化

    #region 逻辑函数

    /// <summary>
    /// 消息注册
    /// </summary>
    private void RegisterMessage()
    {
        //初始化
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnInitVip");

        //充值成功消息
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnVipPayBack");

        //刷新VIP数据消息
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnVipRefresh");

        //充值成功后刷新VIP消息
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnRechargeBack");

        //充值SDK成功消息
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnGameSDKRechargeCallBack");

        //充值正版SDK成功消息
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnAPPRechargeBack");

        //APP充值检查未完成订单获取消息
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnAPPNoFinishOrderGetServerOrderIdBack");

        //APP提示用户是否重新购买按钮消息
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnAPPNoFinishOrderPromptButtonBack");
    }

    //场景初始化数据消息消息
    private void ReturnInitVip(Notification ev)
    {
        //初始化一些消息(挡板,此处为场景没有消息可以初始化话可以默认成功否则需要调用相应消息并在消息返回中设置为true,一始化成功开始初始化SceneData)
        SetMsgOverFlag(true);
    }

    //初始化数据
    private void InitData()
    {
        // Header first, then the list; the list count becomes the wrap's maxNum, and Reset(true)
        // builds the rows through InitItemData.
        RefreshVIPData();

        mListRecharge = HRLogicVip.GetInstance().GetListRecharge();

        mPUIWrapContent = PublicFunction.GetComponentByLocalPath<PUIWrapContent>(mUI, "PanelList/Items");
        mPUIWrapContent.maxNum = mListRecharge.Count;
        mPUIWrapContent.first = 0.0f;
        mPUIWrapContent.updateItemCallback = InitItemData;
        mPUIWrapContent.clickCallback = OnClickItem;
        mPUIWrapContent.Reset(true);
    }

    //刷新VIP面板数据
    private void RefreshVIPData()
    {
        //初始化一些UI组件
        UILabel mLabelText = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "PanelBack/Item0/LabelText");
        UILabel mLabelVIPExp = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "PanelBack/Item0/LabelVIPExp");
        UILabel mLabelVIP = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "PanelBack/Item0/LabelVIPLevel");
        UISprite mSpriteAmount = PublicFunction.GetComponentByLocalPath<UISprite>(mUI, "PanelBack/Item0/SpriteAmount");

        //获取玩家当前VIP等级
        int curLevel = HRLogicVip.GetInstance().GetVIPLevel();

        //获取玩家当前经验值
        int curExp = HRLogicVip.GetInstance().GetVIPExp();

        //获取玩家下一级要升级的经验
        int playerLevelExp = 0;
        // Finds the next level's entry by LevelsNum rather than by index; a matching entry whose
        // LevelsExp is 0 is handled like no entry at all.
        List<VipDic> vipDicList = HRXmlVip.GetInstance().GetVipDic();
        for (int i = 0; i < vipDicList.Count; ++i)
        {
            if (curLevel + 1 == vipDicList[i].LevelsNum)
            {
                playerLevelExp = vipDicList[i].LevelsExp;
                break;
            }
        }

        // No next-level threshold switches the text to UIRechargeLable27, and below, the threshold
        // becomes the current experience so the bar shows full. Example: level 3 with 1500
        // experience and a level 4 entry of 2000 gives 500 to go, a 0.75 fill and "1500/2000".
        if (playerLevelExp == 0)
        {
            mLabelText.text = PLocalization.Localize("UIRechargeLable27");
        }
        else
        {
            mLabelText.text = string.Format(PLocalization.Localize("UIRechargeLable22"), (playerLevelExp - curExp).ToString(), (curLevel + 1).ToString());
        }

        //如果的等级大于了史上最大值
        if (playerLevelExp == 0)
        {
            playerLevelExp = curExp;
        }

        // The cast to float keeps the division from truncating to 0 or 1.
        mSpriteAmount.fillAmount = (float)curExp / playerLevelExp;

        mLabelVIPExp.text = string.Format("{0}/{1}", curExp.ToString(), playerLevelExp.ToString());
        mLabelVIP.text = string.Format(PLocalization.Localize("UIRechargeLable3"), curLevel.ToString());
    }

    //刷新垂直mUIItems List信息
    private void RefreshListData()
    {
        mListRecharge = HRLogicVip.GetInstance().GetListRecharge();

        // Skips the list when it has not been built yet, for example when a refresh reply arrives
        // before InitData.
        if (mPUIWrapContent != null)
        {
            mPUIWrapContent.maxNum = mListRecharge.Count;
            // maxNum is updated before RefreshList so the list length matches the reloaded items.
            mPUIWrapContent.RefreshList();
        }
    }

    /// <summary>
    /// 初始化内容Item数据信息
    /// </summary>
    private void InitItemData(GameObject item, int index)
    {
        if (item != null)
        {
            // Indexes outside the current list leave the row as it is.
            if (index >= 0  && index < mListRecharge.Count)
            {
                #region 获取相应组件，赋值数据信息

                //初始化一些UI组件
                UISprite spriteIcon = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "SpriteIcon");
                UISprite spriteQulity = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "SpriteIcon/SpriteQulity");
                UISprite spriteLabel = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "SpriteLabel");
                UISprite spriteBlack = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "SpriteBlack");
                UILabel labelName = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelName");
                UILabel labelText = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelText");
                UILabel labelCanBuy = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelCanBuy");
                UILabel labelRmb = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelRmb");
                // The row's collider is enabled in every state below, so every row reaches
                // OnClickItem.
                UnityEngine.BoxCollider boxcollider = item.GetComponent<UnityEngine.BoxCollider>();
                //充值数据
                PublicClass.Recharge data = mListRecharge[index];

                HRSceneManager.GetInstance().SetPublicIconImage(data.IconId, spriteIcon, data.IconId, spriteQulity, (int)QUALITY_ID.EQUIPMENT, true);

                labelName.text = data.Name;
                labelText.text = data.Description;
                labelRmb.text = data.Money;

                // State 1 shows the corner sprite, and state 3 shows LabelCanBuy. All other
                // states, including 2, 4 and negative ones, hide both. Rows stay clickable and the
                // dark cover stays hidden, so states 4 and below 0 are refused only in
                // OnClickItem.
                if (data.State == 1)
                {
                    spriteLabel.gameObject.SetActive(true);
                    labelCanBuy.gameObject.SetActive(false);
                    spriteBlack.gameObject.SetActive(false);
                    boxcollider.enabled = true;
                }
                else if (data.State == 2)
                {
                    spriteLabel.gameObject.SetActive(false);
                    labelCanBuy.gameObject.SetActive(false);
                    spriteBlack.gameObject.SetActive(false);
                    boxcollider.enabled = true;
                }
                else if (data.State == 3)
                {
                    spriteLabel.gameObject.SetActive(false);
                    labelCanBuy.gameObject.SetActive(true);
                    spriteBlack.gameObject.SetActive(false);
                    boxcollider.enabled = true;
                }
                else
                {
                    spriteLabel.gameObject.SetActive(false);
                    labelCanBuy.gameObject.SetActive(false);
                    spriteBlack.gameObject.SetActive(false);
                    boxcollider.enabled = true;
                }

                #endregion
            }
        }
    }

    #endregion //逻辑函数

    /// <summary>
    /// 处理Item点击相应
    /// </summary>
    /// <param name="click"></param>
    private void OnClickItem(GameObject click)
    {
        #region 判断是否可以购买

        // Accounts not allowed to pay are stopped before anything else; the waiting overlay is
        // hidden here in case it is showing.
        if (!HRLogicLogin.GetInstance().GetCurrentAccountAllowPaymentFlag())
        {
            HRSceneManager.GetInstance().ShowWaitingScene(false);
            HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIPropsLabelTextErrorMain"));
            return;
        }

        #endregion

        #region IOS_APP充值判断

        // On the iOS app a pending SDK payment must be settled first: the click is dropped, and
        // the prompt's answer returns through ReturnAPPNoFinishOrderPromptButtonBack.
        if (GTSdkInformation.GetInstance().GetPlatformType() == PLATFORMTYPE.IOS_APP)
        {
            List<string> listPayCallBackString = GTSdkInformation.GetInstance().GetListPayCallBackString();
            if (listPayCallBackString.Count > 0)
            {
                HRSceneManager.GetInstance().ShowScenePromptText(PLocalization.Localize("UIRechargeHaveNoFinishOrderPrompt"), "ReturnAPPNoFinishOrderPromptButtonBack");
                return;
            }
        }

        #endregion

        #region 充值购买

        int index = -1;

        // The row's object name is read as its index into mListRecharge.
        int.TryParse(click.name, out index);

        if (index >= 0 && index < mListRecharge.Count)
        {
            //充值数据
            PublicClass.Recharge data = mListRecharge[index];

            #region 已购买月卡提示

            // A negative state holds the days left on a month card already bought, e.g. -12 gives
            // 12 days.
            if (data.State < 0)
            {
                int restDays = -1 * data.State;
                string warning = string.Format(PLocalization.Localize("UIPublicWarmingHaveBuyMonthCard"), restDays.ToString());
                HRSceneManager.GetInstance().AddDisplayWarmingText(warning);
                return;
            }

            // State 4 gets a separate refusal text and no purchase.
            if (data.State == 4)
            {
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIPublicWarmingHaveBuyMonthCard2"));
                return;
            }

            #endregion

            // Amount and name are stored because ReturnVipPayBack needs them after the server
            // reply.
            mCurrentPayGold = data.Gold;

            mCurrentPayName = data.Name;

            // The overlay stays up through the whole purchase chain until a failure branch or
            // ReturnVipRefresh hides it.
            HRSceneManager.GetInstance().ShowWaitingScene(true);

            // Asks the server for an order; the reply goes to ReturnVipPayBack, which starts the
            // SDK payment.
            HRLogicVip.GetInstance().SendVipFastPay("ReturnVipPayBack", mCurrentPayGold, data.Type, HRLogicLogin.GetInstance().GetCurrentGameTestMode());
        }

        #endregion
    }

    #region 按钮回调函数

    private void OnClickBtn1(GameObject go)
    {
        HRLogicShop.GetInstance().SetShopShowScenc(1);
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneShop), PANELTYPE.PanelBoxNoEffect, true, null, true);
    }

    private void OnClickBtn2(GameObject go)
    {
        HRLogicShop.GetInstance().SetShopShowScenc(2);
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneShop), PANELTYPE.PanelBoxNoEffect, true, null, true);
    }

    private void OnClickBtn3(GameObject go)
    {
        HRLogicShop.GetInstance().SetShopShowScenc(3);
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneShop), PANELTYPE.PanelBoxNoEffect, true, null, true);
    }

    /// <summary>
    /// This tab stands for this scene itself, so its click does nothing.
    /// </summary>
    private void OnClickBtn4(GameObject go)
    {
    }

    #endregion

    /// <summary>
    /// 按钮点击相应
    /// </summary>
    private void DealClickUIButton(GameObject clickBtn)
    {
        if (clickBtn.name.Equals("BtnPrivilege"))
        {
            // Opens the privilege pages scene, whose recharge button leads back here.
            GTSceneManager.GetInstance().ShowScene(typeof(HRSceneRecharge), PANELTYPE.PanelBox);
        }
    }

    //充值成功后刷新VIP消息
    private void ReturnVipRefresh(Notification ev)
    {
        ResultData result = ev.data as ResultData;

        // A non-zero result leaves the panel as it was; the overlay is hidden either way, which
        // ends the purchase chain.
        if (result.Result == 0)
        {
            //刷新按钮和排序
            RefreshVIPData();

            RefreshListData();
        }

        HRSceneManager.GetInstance().ShowWaitingScene(false);
    }

    //充值后刷新
    private void ReturnRechargeBack(Notification ev)
    {
        ResultData result = ev.data as ResultData;

        if (result.Result == 0)
        {
            // A successful recharge notice sends a fresh init whose reply, ReturnVipRefresh,
            // redraws the panel.
            HRLogicVip.GetInstance().SendInitVip("ReturnVipRefresh");
        }
        else
        {
            HRSceneManager.GetInstance().ShowWaitingScene(false);
        }
    }

    //充值成功消息
    private void ReturnVipPayBack(Notification ev)
    {
        ResultData result = ev.data as ResultData;

        // Result 0 means the server made an order; its id is read from HRLogicVip and passed to
        // the SDK with the stored amount and name.
        if (result.Result == 0)
        {
            LogManager.Log(this, string.Format("PayServerUrl={0}", HRLogicLogin.GetInstance().GetPublicPayServerUrl()));

            string orderId = HRLogicVip.GetInstance().GetCurrentOrderId();

            // The SDK takes the test flag as the string "1" or "0".
            string isTest = "0";

            if (HRLogicLogin.GetInstance().GetCurrentGameTestMode())
            {
                isTest = "1";
            }

            // The callback name is set before Payment so the SDK result arrives at
            // ReturnGameSDKRechargeCallBack.
            GTSdkInformation.GetInstance().SetCallBackPayFunctionName("ReturnGameSDKRechargeCallBack");

            GTSdkInformation.GetInstance().Payment(mCurrentPayGold, orderId, HRLogicLogin.GetInstance().GetPublicPayServerUrl(), isTest, mCurrentPayName);
        }
        else
        {
            HRSceneManager.GetInstance().ShowWaitingScene(false);
        }
    }

    /// <summary>
    /// 充值SDK成功回调消息
    /// </summary>
    private void ReturnGameSDKRechargeCallBack(Notification ev)
    {
        // Unlike the server replies, this message carries a plain string.
        string data = (string)ev.data;

        // Empty data counts as a failed payment. "Close" only hides the overlay. On the iOS app
        // the data is a receipt sent to the server for checking, and on other platforms a fresh
        // init refreshes the panel.
        if (!string.IsNullOrEmpty(data))
        {
            if (data.Equals("Close"))
            {
                HRSceneManager.GetInstance().ShowWaitingScene(false);
            }
            else if (GTSdkInformation.GetInstance().GetPlatformType() == PLATFORMTYPE.IOS_APP)
            {
                // Kept so ReturnAPPRechargeBack can close this payment in the SDK after the server
                // has answered.
                mCurrentPayOrderString = data;

                HRLogicVip.GetInstance().SendPaymentLogin(HRLogicVip.GetInstance().GetCurrentOrderId(), data, "ReturnAPPRechargeBack", true);
            }
            else
            {
                HRLogicVip.GetInstance().SendInitVip("ReturnVipRefresh");
            }
        }
        else
        {
            HRSceneManager.GetInstance().ShowWaitingScene(false);

            HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIRechargeResultFail"));
        }
    }

    /// <summary>
    /// APP提示用户按钮回调
    /// </summary>
    private void ReturnAPPNoFinishOrderPromptButtonBack(Notification ev)
    {
        // This prompt reply carries an int, and only 1 resumes the pending order; any other answer
        // does nothing.
        int result = (int)ev.data;

        if (result == 1)
        {
            HRSceneManager.GetInstance().ShowWaitingScene(true);

            // Gold 0 and type "0" only fetch a new server order id, which is used to re-check the
            // pending receipt instead of buying again.
            HRLogicVip.GetInstance().SendVipFastPay("ReturnAPPNoFinishOrderGetServerOrderIdBack", 0, "0", HRLogicLogin.GetInstance().GetCurrentGameTestMode());
        }
    }

    /// <summary>
    /// APP重新获取服务器订单号回调
    /// </summary>
    private void ReturnAPPNoFinishOrderGetServerOrderIdBack(Notification ev)
    {
        ResultData result = ev.data as ResultData;

        if (result.Result == 0)
        {
            string orderId = HRLogicVip.GetInstance().GetCurrentOrderId();

            List<string> listPayCallBackString = GTSdkInformation.GetInstance().GetListPayCallBackString();
            // Takes the first pending receipt; with none left this ends in the failure message.
            if (listPayCallBackString.Count > 0)
            {
                mCurrentPayOrderString = listPayCallBackString[0];

                LogManager.Log(this, string.Format("PayServerUrl={0}", HRLogicLogin.GetInstance().GetPublicPayServerUrl()));

                HRLogicVip.GetInstance().SendPaymentLogin(orderId, mCurrentPayOrderString, "ReturnAPPRechargeBack", true);
            }
            else
            {
                HRSceneManager.GetInstance().ShowWaitingScene(false);

                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIRechargeResultFail"));
            }
        }
        else
        {
            HRSceneManager.GetInstance().ShowWaitingScene(false);
        }
    }

    /// <summary>
    /// APP充值成功回调消息
    /// </summary>
    private void ReturnAPPRechargeBack(Notification ev)
    {
        ResultData result = ev.data as ResultData;

        // Result 0 closes the SDK payment, shows success and refreshes through a new init, leaving
        // the overlay for ReturnVipRefresh to hide.
        if (result.Result == 0)
        {
            GTSdkInformation.GetInstance().ClosePayment(0, mCurrentPayOrderString);

            HRLogicVip.GetInstance().SendInitVip("ReturnVipRefresh");

            HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIRechargeResultSuccess"));
        }
        else if (result.Result == 1)
        {
            // Result 1 also closes the SDK payment but shows the server's detail text; any other
            // result shows the detail without calling ClosePayment.
            GTSdkInformation.GetInstance().ClosePayment(0, mCurrentPayOrderString);

            HRSceneManager.GetInstance().ShowWaitingScene(false);

            HRSceneManager.GetInstance().AddDisplayWarmingText(result.Detail);
        }
        else
        {
            HRSceneManager.GetInstance().ShowWaitingScene(false);

            HRSceneManager.GetInstance().AddDisplayWarmingText(result.Detail);
        }
    }
}

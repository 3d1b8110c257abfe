/*
 * Shows the VIP privilege pages with a bar and labels for the player's VIP experience toward a
 * threshold. It has a centered list with one page per recharge-label entry, plus a row of point
 * sprites that marks the centered page. Initialization binds every collider's click and press
 * handlers, looks up widgets by path, then calls InitData. InitData fills the bar, clones one
 * point per page and hands the list to a PUIWrapContent, whose callback InitItemData fills each
 * page. Pages and points are both named by index, which is how OnDragFinished and WhenFish match
 * the centered page to its point.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalveFen;

/// <summary>
/// HRSceneRecharge
/// </summary>
public class HRSceneRecharge : GTScene
{
    #region 成员属性
    /// <summary>
    /// Shows experience as "current/threshold" beside the progress bar.
    /// </summary>
    protected UILabel mLableMoney;  //升级123
    /// <summary>
    /// Text built from UIRechargeLable22 with the experience still missing and the next level.
    /// </summary>
    protected UILabel mLableRechargeNum;  //升级123
    /// <summary>
    /// Progress bar sprite; InitData sets its fillAmount to experience over threshold.
    /// </summary>
    protected UISprite mSpriteCharge;//充值
    /// <summary>
    /// Template point sprite, cloned once per page in InitData and then hidden.
    /// </summary>
    protected UISprite mSpritePanel;//小方块
    /// <summary>
    /// Template page inside the wrapped list; only its parent is used, as the object that gets the
    /// centering component.
    /// </summary>
    protected GameObject mItem;//一个格子
    /// <summary>
    /// Parent of the point sprites; WhenFish recolors its direct children, the hidden template
    /// included.
    /// </summary>
    protected GameObject mGroup;//三个小方块
    public int mPointss;
    /// <summary>
    /// One entry per privilege page; its count sets both the number of cloned points and the wrap
    /// content's item count.
    /// </summary>
    protected List<PublicClass.VipDic> mList = new List<PublicClass.VipDic>();
    #endregion //成员属性
    #region 构造释放
    /// <summary>
    /// VIP level read in InitData; 10 is handled there as the top level.
    /// </summary>
    protected int mLeve;
    protected UILabel mLableVIP;
    /// <summary>
    /// 动作
    /// </summary>
    protected UICenterOnChild mCenter;
    protected GameObject mCenterGameobj;

    /// <summary>
    /// Parent of the list pages, carrying the PUIWrapContent that InitData configures.
    /// </summary>
    private GameObject mItems;
    /// <summary>
    /// Experience threshold picked from the VIP table in InitData and shown as the bar's
    /// denominator.
    /// </summary>
    protected int mLevelExp;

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

        // Routes button clicks to the name-based handler below, which is also the wrap content's
        // item click callback.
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
        SetScenePath("UI/VIP/PanelRecharge.prefab");
    }

    /// <summary>
    /// 场景初始化,加载消息数据
    /// </summary>
    protected override void OnInitMsgData()
    {
        base.OnInitMsgData();

        RegisterMessage();
        //初始化一些消息(挡板,此处为场景没有消息可以初始化话可以默认成功否则需要调用相应消息并在消息返回中设置为true,一始化成功开始初始化SceneData)
        SetMsgOverFlag(true);
    }

    /// <summary>
    /// 场景初始化数据内容
    /// </summary>
    protected override void OnInitSceneData()
    {
        base.OnInitSceneData();

        if (mUI != null)
        {
            //通过层级查找绑定按钮消息
            BoxCollider[] boxChild = mUI.GetComponentsInChildren<BoxCollider>(true);
            foreach (BoxCollider b in boxChild)
            {
                UIEventListener listener = UIEventListener.Get(b.gameObject);
                // Every collider gets both handlers; OnDragFinished ignores all but the one named
                // SpriteBack, so the press handler only matters for dragging the pages.
                listener.onClick = ClickUIButton;
                listener.onPress = OnDragFinished;
            }
            //初始化一些UI组件
            mLableMoney = PublicFunction.GetComponentByLocalPath<UILabel>(gameObject, "PanelRecharge/PanelBack/LabelMoney");
            mLableVIP = PublicFunction.GetComponentByLocalPath<UILabel>(gameObject, "PanelRecharge/PanelBack/LabelViPLevel");
            mLableRechargeNum = PublicFunction.GetComponentByLocalPath<UILabel>(gameObject, "PanelRecharge/PanelBack/LabelRechargeNum");
            mSpriteCharge = PublicFunction.GetComponentByLocalPath<UISprite>(gameObject, "PanelRecharge/PanelBack/SpriteChange");
            mSpritePanel = PublicFunction.GetComponentByLocalPath<UISprite>(gameObject, "PanelRecharge/PanelBack/Group/SpritePoint");
            mItem = PublicFunction.GetComponentByLocalPath<Transform>(gameObject, "PanelRecharge/PanelShow/Items/Item").gameObject;
            mGroup = PublicFunction.GetComponentByLocalPath<Transform>(gameObject, "PanelRecharge/PanelBack/Group").gameObject;
            mItems = PublicFunction.GetComponentByLocalPath<Transform>(gameObject, "PanelRecharge/PanelShow/Items").gameObject;
        }

        InitData();
    }

    #endregion 场景初始化

    #region 逻辑函数

    /// <summary>
    /// 消息注册
    /// </summary>
    private void RegisterMessage()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnRechargeCharge");
    }

    //初始化数据
    private void InitData()
    {
        // Loads the privilege pages first, because the number of points and list items below comes
        // from this list.
        mList = HRXmlVip.GetInstance().GetReachargeLable();
        // Adds the centering component to the pages' parent at runtime; OnDragFinished toggles it
        // to snap a page to the center and then reads which page is centered.
        mCenter = mItem.transform.parent.gameObject.AddComponent<UICenterOnChild>();

        //充值
        //VIP经验
        int vExp = 0;
        vExp = HRLogicVip.GetInstance().GetVIPExp();
        //VIP等级
        mLeve = HRLogicVip.GetInstance().GetVIPLevel();
        List<PublicClass.VipDic> list = new List<PublicClass.VipDic>();
        list = HRXmlVip.GetInstance().GetVipDic();
        // For levels other than 10 the threshold is the entry at index mLeve; at level 10 every
        // iteration overwrites it, so it ends as the last entry's LevelsExp. Example: level 3
        // takes entry 3, and level 10 with 11 entries takes entry 10. If mLeve is not 10 and is at
        // or past the list's count, mLevelExp keeps its earlier value.
        for (int i = 0; i < list.Count; i++)
        {
            if (mLeve == i)
            {
                mLevelExp = list[i].LevelsExp;
            }
            else if (mLeve == 10)
            {
                mLevelExp = list[i].LevelsExp;
            }
        }
        // Zero experience goes straight to an empty bar and the text "0/threshold".
        if (vExp == 0)
        {
            mSpriteCharge.fillAmount = 0;
            mLableMoney.text = string.Format("{0}{1}{2}", 0, "/", mLevelExp);
        }
        else
        {
            // Caps displayed experience at 200000, which also caps the remaining amount computed
            // below.
            if (vExp > 200000)
            {
                vExp = 200000;
            }
            // The 0.001 added to both sides keeps the denominator non-zero when the threshold is
            // 0; otherwise the ratio is practically vExp/mLevelExp, e.g. 500 of 2000 gives about
            // 0.25.
            mSpriteCharge.fillAmount = (vExp + 0.001f) / (mLevelExp + 0.001f);
            mLableMoney.text = string.Format("{0}{1}{2}", vExp.ToString(), "/", mLevelExp.ToString());
        }
        mLableVIP.text = PLocalization.Localize("UIRechargeLable3").Replace("{0}", mLeve.ToString());
        // Placeholder {0} gets the experience still missing, and {1} and {2} get the next level;
        // e.g. level 3 with 1500 of 2000 gives 500 and 4.
        mLableRechargeNum.text = PLocalization.Localize("UIRechargeLable22").Replace("{0}", (mLevelExp - vExp).ToString()).Replace("{1}", (mLeve + 1).ToString()).Replace("{2}", (mLeve + 1).ToString());

        //满级特权显示
        if (mLeve == 10)
        {
            //满级特权显示
            if (mLevelExp - vExp < 0)
            {
                // At level 10 the level shown stays 10 instead of 11, and a negative remainder is
                // shown as 0.
                mLableRechargeNum.text = PLocalization.Localize("UIRechargeLable22").Replace("{0}", 0.ToString()).Replace("{1}", 10.ToString());
            }
            else
            {
                mLableRechargeNum.text = PLocalization.Localize("UIRechargeLable22").Replace("{0}", (mLevelExp - vExp).ToString()).Replace("{1}", 10.ToString()).Replace("{2}", 10.ToString());
            }
        }
        #region
        // Clones one point per page, named "0", "1" and so on, so a point's name equals its page's
        // index.
        for (int i = 0; i < mList.Count; i++)
        {
            ClongSpritePoint(mSpritePanel.gameObject, i);
        }
        // Hides the template only after cloning, because Instantiate copies the active state and
        // hiding it first would make every clone start hidden.
        mSpritePanel.gameObject.SetActive(false);
        // Highlights the first point to match the list starting at page 0.
        WhenFish("0");

        PUIWrapContent wrap = mItems.GetComponent<PUIWrapContent>();
        wrap.maxNum = mList.Count;
        wrap.first = 0.0f;
        wrap.updateItemCallback = InitItemData;
        wrap.clickCallback = new UIEventListener.VoidDelegate(DealClickUIButton);
        // maxNum tells the wrap content how many pages exist, and InitItemData fills and names
        // each page by its index.
        wrap.Reset(false);
        #endregion
    }

    //拖动
    private void OnDragFinished(GameObject clickBtn, bool isPressed)
    {
        // Only the release of the collider named SpriteBack leads to recentering; presses and
        // every other collider have no effect.
        if (clickBtn.name.Equals("SpriteBack"))
        {
            if (isPressed == false)
            {
                // Turning the centering component off and on runs its enable handling again, so
                // the list recenters on the nearest page before that page's name is read.
                mCenter.enabled = false;
                mCenter.enabled = true;
                // centeredObject's name is the page index set in InitItemData, which matches the
                // name of one cloned point.
                WhenFish(mCenter.centeredObject.name);
            }
            else
            {
                return;
            }
        }
    }

    //克隆小方块
    private void ClongSpritePoint(GameObject game, int num)
    {
        GameObject obj = null;
        obj = Instantiate(game) as GameObject;
        // Setting transform.parent keeps the world transform, so the local scale is copied back
        // from the template below.
        obj.transform.parent = game.transform.parent;
        // Points sit 20 units apart from x = -103 on a fixed row at y = -274; e.g. index 0 is at
        // -103 and index 5 at -3.
        obj.transform.localPosition = new Vector3(num * 20 - 103, -274, 0);
        obj.transform.localEulerAngles = obj.transform.localEulerAngles;
        obj.transform.localScale = game.transform.localScale;
        // This index name is what WhenFish compares against the centered page's name.
        obj.name = num.ToString();
    }

    //充值条小方块变化
    private void WhenFish(string point)
    {
        // GetComponentInChildren finds the group's own Transform first, so the loop walks the
        // group's direct children, the hidden template among them.
        Transform pointGroup = mGroup.GetComponentInChildren<Transform>();
        foreach (Transform it in pointGroup)
        {
            if (it.name == point)
            {
                // Yellow marks the centered page's point; every other child, including the
                // template whose name is not an index, is reset to white.
                it.GetComponent<UISprite>().color = new Color(1, 1, 0, 1f);
            }
            else
            {
                it.GetComponent<UISprite>().color = new Color(1, 1, 1, 1f);
            }
        }
    }

    /// <summary>
    /// 刷新垂直mUIItems List信息
    /// </summary>
    private void InitItemData(GameObject item, int index)
    {
        if (item == null)
        {
            return;
        }

        //获取当前等级
        int Level = HRLogicVip.GetInstance().GetVIPLevel();
        //获取VIP等级
        List<PublicClass.VipDic> Listvip = new List<PublicClass.VipDic>();
        Listvip = HRXmlVip.GetInstance().GetVipDic();
        // Naming the page by its index lets OnDragFinished pass the centered page's name straight
        // to WhenFish.
        item.name = index.ToString();

        #region
        // Page text comes from the recharge-label list at this index, while the thresholds below
        // come from the VIP table.
        List<PublicClass.VipDic> list = HRXmlVip.GetInstance().GetReachargeLable();

        UILabel mLableDes1 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes1");
        UILabel mLableDes2 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes2");
        UILabel mLableDes3 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes3");
        UILabel mLableDes4 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes4");
        UILabel mLableDes5 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes5");
        UILabel mLableDes6 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes6");
        UILabel mLableDes7 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes7");
        UILabel mLableDes8 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes8");
        UILabel mLableDes9 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes9");
        UILabel mLableDes10 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes10");
        UILabel mLableDes11 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes11");
        UILabel mLableDes12 = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelDes12");
        UILabel mLablePrivilege = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelPrivilege");
        // Pages at or below the player's current VIP level use UIRechargeLable26, and higher pages
        // use UIRechargeLable25; both get the page index as {0}.
        if (Level >= index)
        {
            mLablePrivilege.text = PLocalization.Localize("UIRechargeLable26").Replace("{0}", index.ToString());
        }
        else
        {
            mLablePrivilege.text = PLocalization.Localize("UIRechargeLable25").Replace("{0}", index.ToString());
        }
        // Twelve fixed description slots; a page's Vipdic list must hold at most twelve entries,
        // since the fill loop below indexes this list directly.
        List<UILabel> listLableDe = new List<UILabel>();
        listLableDe.Add(mLableDes1);
        listLableDe.Add(mLableDes2);
        listLableDe.Add(mLableDes3);
        listLableDe.Add(mLableDes4);
        listLableDe.Add(mLableDes5);
        listLableDe.Add(mLableDes6);
        listLableDe.Add(mLableDes7);
        listLableDe.Add(mLableDes8);
        listLableDe.Add(mLableDes9);
        listLableDe.Add(mLableDes10);
        listLableDe.Add(mLableDes11);
        listLableDe.Add(mLableDes12);

        UILabel mLableRecharge = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelRecharge");
        // Page n shows the threshold of VIP table entry n-1, e.g. page 3 uses entry 2's LevelsExp;
        // page 0 has no earlier entry and shows zeros.
        if (index > 0)
        {
            mLableRecharge.text = PLocalization.Localize("UIRechargeLable22").Replace("{0}", Listvip[index - 1].LevelsExp.ToString()).Replace("{1}", index.ToString());
        }
        else
        {
            mLableRecharge.text = PLocalization.Localize("UIRechargeLable22").Replace("{0}", 0.ToString()).Replace("{1}", 0.ToString());
        }
        UnityEngine.Debug.LogError("index:" + index);
        List<string> ListSt = new List<string>();
        ListSt = list[index].Vipdic;
        for (int i = 0; i < ListSt.Count; i++)
        {
            listLableDe[i].text = ListSt[i];
            UnityEngine.Debug.LogError("data" + ListSt[i]);
        }
        // Clears the slots past this page's entries, so that no text from an earlier fill of the
        // same item object remains.
        for (int i = ListSt.Count; i < listLableDe.Count; i++)
        {
            listLableDe[i].text = string.Empty;
        }
        #endregion
    }

    #endregion //逻辑函数

    #region 按钮回调函数

    /// <summary>
    /// 按钮点击相应
    /// </summary>
    private void DealClickUIButton(GameObject clickBtn)
    {
        if (clickBtn.name.Equals("BtnClose"))
        {
            // Closes this scene by destroying it through the scene manager.
            GTSceneManager.GetInstance().DestoryScene(this); //关闭当前界面
        }
        else if (clickBtn.name.Equals("BtnRecharge"))
        {
            // Opens the VIP purchase scene, whose privilege button in turn opens this scene.
            HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneVip), PANELTYPE.PanelBoxNoEffect, true, null, true);
        }
    }

    #endregion //按钮回调函数
}

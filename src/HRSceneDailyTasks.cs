/*
 * Runs the daily tasks panel. OnInitMsgData registers notification names and asks
 * HRLogicDailyTasks for task data, naming the notification the reply should come back as. InitData
 * binds the logic's task list to a PUIWrapContent, which calls InitItemDatas for each visible row.
 * Clicks from the panel's colliders and from the wrap content both reach DealClickUIButton; for a
 * row's BtnGet it posts one of twelve RetrunDestoryThis notifications chosen by task id, and the
 * matching handler opens another scene through HRLogicMainUI. A refresh re-requests the data under
 * a second notification name, whose handler rebuilds the list without the move effect.
 */
using ZalveFen;
using PublicClass;
using System;
using System.Collections.Generic;
using UnityEngine;
public class HRSceneDailyTasks : GTScene
{
    /// <summary>
    /// Holds the last collider GameObject named Item found under mUI during OnInitSceneData.
    /// </summary>
    protected GameObject mItem;
    /// <summary>
    /// Object under PanelDailyTasks/PanelList/Items that carries the PUIWrapContent InitData
    /// configures.
    /// </summary>
    protected GameObject mItems;
    protected int mNum;
    protected UIScrollView mUIScrollView;
    /// <summary>
    /// Overwritten by each InitItemDatas call, so after a list pass it refers to the button label
    /// of whichever row was filled last.
    /// </summary>
    protected UILabel mLabelBtnTextGet;
    /// <summary>
    /// Passed to wrap.Reset in InitData. It starts true for the first build and is set false once
    /// ReturnOnClickDalilyTaskGift arrives, so every later rebuild calls Reset(false).
    /// </summary>
    protected bool mMoveEffect = true;
    /// <summary>
    /// Reassigned from HRLogicDailyTasks.GetDask on every InitItemDatas call, so each row reads
    /// what GetDask returns at that moment.
    /// </summary>
    protected List<DailyTasks> mList = new List<DailyTasks>();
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
        // Stops any coroutines still running on this scene once the base teardown has run.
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
    protected override void OnClickUIButton(UnityEngine.GameObject click)
    {
        base.OnClickUIButton(click);
        // Sends every collider click to the same dispatcher the wrap content uses, so panel
        // buttons and buttons inside list rows share one handler.
        DealClickUIButton(click);
    }
    protected override void OnRefreshData()
    {
        base.OnRefreshData();
        // Shows the waiting overlay; ReturnOnClickDalilyTaskGift hides it again when the reply
        // named below is posted.
        HRSceneManager.GetInstance().ShowWaitingScene(true);
        // Names the reply ReturnOnClickDalilyTaskGift rather than ReturnInitDailyTasks, so
        // refreshed data leads to a list rebuild instead of only setting the message flag.
        HRLogicDailyTasks.GetInstance().SendInitDailyTasks("ReturnOnClickDalilyTaskGift");
        mNum = 0;
    }
    protected override void OnInitScenePath()
    {
        base.OnInitScenePath();
        SetScenePath("UI/GiftPack/PanelDailyTasks.prefab");
    }
    protected override void OnInitMsgData()
    {
        base.OnInitMsgData();
        // Observers are added before the request is sent, so the reply notification named in it
        // already has a registered receiver.
        RegisterMessage();
        // The reply comes back as ReturnInitDailyTasks, whose handler only sets the message-over
        // flag.
        HRLogicDailyTasks.GetInstance().SendInitDailyTasks("ReturnInitDailyTasks");

    }
    protected override void OnInitSceneData()
    {
        base.OnInitSceneData();
        if (mUI != null)
        {
            // Passing true includes inactive children, so buttons that are hidden when the panel
            // loads still get the click hook.
            BoxCollider[] allBoxCollider = mUI.GetComponentsInChildren<BoxCollider>(true);

            foreach (BoxCollider box in allBoxCollider)
            {
                UIEventListener.Get(box.gameObject).onClick = ClickUIButton;
                if (box.gameObject.name == "Item")
                {
                    mItem = box.gameObject;
                }
            }
        }
        // The scroll view found here is handed to the shared main UI through SetScrollBarState
        // below.
        mUIScrollView = mUI.GetComponentInChildren<UIScrollView>();
        mItems = PublicFunction.GetComponentByLocalPath<Transform>(this.gameObject, "PanelDailyTasks/PanelList/Items").gameObject;
        // Configures the shared main UI frame around this panel. Chat and mail are hidden, the
        // bottom bar and black backdrop are shown, and the title comes from the UIWordBossBtn13
        // key. The three bottom buttons are set up, and ShowPublicScene then displays the frame.
        HRLogicMainUI.GetInstance().SetHomeChatSceneState(false);
        HRLogicMainUI.GetInstance().SetHomeMailSceneState(false);
        HRLogicMainUI.GetInstance().SetBottomBtnState(true);
        HRLogicMainUI.GetInstance().SetSpriteBlackState(true);
        HRLogicMainUI.GetInstance().SetSceneIsBigPanel(false);
        HRLogicMainUI.GetInstance().SetLeftRightArrowState(false);
        HRLogicMainUI.GetInstance().SetScrollBarState(mUIScrollView);
        HRLogicMainUI.GetInstance().SetTopLineState(true);
        HRLogicMainUI.GetInstance().SetTopTitleState(PLocalization.Localize("UIWordBossBtn13"));
        HRLogicMainUI.GetInstance().SetBottomTextState(null);
        HRLogicMainUI.GetInstance().SetTopButtonState(null);
        HRLogicMainUI.GetInstance().SetBottomBtnLeftState(false, true, "btn_130_n", null);
        HRLogicMainUI.GetInstance().SetBottomBtnRightState(false, true, "btn_131_n", null);
        HRLogicMainUI.GetInstance().SetBottomBtnCenterState(false, string.Empty, null);
        HRLogicMainUI.GetInstance().ShowPublicScene();
        // Builds the list straight away from the task list HRLogicDailyTasks holds at this point.
        InitData();

    }
    /// <summary>
    /// Each name registered here matches a handler method of the same name in this class.
    /// DealClickUIButton posts the twelve RetrunDestoryThis names to this scene itself.
    /// </summary>
    private void RegisterMessage()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnInitDailyTasks");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnOnClickDalilyTaskGift");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis1");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis2");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis3");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis4");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis5");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis6");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis7");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis8");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis9");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis10");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis11");
    }
    /// <summary>
    /// Reply to the request sent in OnInitMsgData; it only marks this scene's message stage as
    /// finished.
    /// </summary>
    private void ReturnInitDailyTasks(Notification ev)
    {
        SetMsgOverFlag(true);
    }
    /// <summary>
    /// Reply to the refresh request. It hides the waiting overlay, turns off the move effect and
    /// rebuilds the list, so InitData calls Reset(false).
    /// </summary>
    private void ReturnOnClickDalilyTaskGift(Notification ev)
    {
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        mMoveEffect = false;
        InitData();
    }
    /// <summary>
    /// Task id 1: records ELITS as the back type in HRLogicDuplicate before opening the elite
    /// duplicate scene.
    /// </summary>
    private void RetrunDestoryThis()
    {
        HRLogicDuplicate.GetInstance().SetCurrentbackType(HRLogicDuplicate.BACKCOMBATTYPE.ELITS);
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneEliteDuplicate), PANELTYPE.PanelBoxNoEffect, true, null, true);
    }
    /// <summary>
    /// Task id 2: records DUPLICATE as the back type before opening the normal duplicate scene.
    /// </summary>
    private void RetrunDestoryThis1()
    {
        HRLogicDuplicate.GetInstance().SetCurrentbackType(HRLogicDuplicate.BACKCOMBATTYPE.DUPLICATE);
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneNormalDuplicate), PANELTYPE.PanelBoxNoEffect, true, null, true);

    }
    /// <summary>
    /// Task id 3: opens HRSceneIndiana with no extra setup.
    /// </summary>
    private void RetrunDestoryThis2()
    {
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneIndiana), PANELTYPE.PanelBoxNoEffect, true, null, true);

    }
    /// <summary>
    /// Task id 4: opens the arena scene.
    /// </summary>
    private void RetrunDestoryThis3()
    {
        GTScene mNewScene = HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneArena), PANELTYPE.PanelBoxNoEffect, true, null, true);
        // MainShowScene returns the opened scene, so the flag is set on the new arena instance
        // after it has been shown.
        mNewScene.GetComponent<HRSceneArena>().IsFromActivity = true;

        
    }
    /// <summary>
    /// Task id 5: records ACTIVE as the back type before opening the activity duplicate scene.
    /// </summary>
    private void RetrunDestoryThis4()
    {
        HRLogicDuplicate.GetInstance().SetCurrentbackType(HRLogicDuplicate.BACKCOMBATTYPE.ACTIVE);
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneActivityDuplicatePass), PANELTYPE.PanelBoxNoEffect, true, null, true);

    }
    /// <summary>
    /// Task id 6, reached only after the level check in DealClickUIButton: opens
    /// HRSceneAstrologyForum.
    /// </summary>
    private void RetrunDestoryThis5()
    {
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneAstrologyForum), PANELTYPE.PanelBoxNoEffect, true, null, true);

    }
    /// <summary>
    /// Task id 7, also level-gated: sets the soul info open way to FromSoulList before opening
    /// HRSceneSoulClifford.
    /// </summary>
    private void RetrunDestoryThis6()
    {
        HRLogicSoulSystem.GetInstance().SetOpenSoulInfoWay(PublicClass.OPENSOULINFOWAY.FromSoulList);
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneSoulClifford), PANELTYPE.PanelBoxNoEffect, true, null, true);
    }
    /// <summary>
    /// Task id 8: sets the equipment type on the equipment logic before opening the equipment
    /// scene.
    /// </summary>
    private void RetrunDestoryThis7()
    {
        HRLogicEquipment.GetHRLogicEquipment().SetEquipmentType1(1);
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneEquipment), PANELTYPE.PanelBoxNoEffect, true, null, true);

    }
    /// <summary>
    /// Task id 9: opens the trial tower scene.
    /// </summary>
    private void RetrunDestoryThis8()
    {
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneTrialTower), PANELTYPE.PanelBoxNoEffect, true, null, true);

    }
    /// <summary>
    /// Task id 10: opens HRSceneWordBoss.
    /// </summary>
    private void RetrunDestoryThis9()
    {
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneWordBoss), PANELTYPE.PanelBoxNoEffect, true, null, true);

    }
    /// <summary>
    /// Task id 11: opens the friend scene.
    /// </summary>
    private void RetrunDestoryThis10()
    {
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneFriend), PANELTYPE.PanelBoxNoEffect, true, null, true);

    }
    /// <summary>
    /// Task id 12: opens HRSceneFamousGeneral.
    /// </summary>
    private void RetrunDestoryThis11()
    {
        HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneFamousGeneral), PANELTYPE.PanelBoxNoEffect, true, null, true);
    }
    /// <summary>
    /// Binds the wrap content to the task list. maxNum is the task count, rows are filled by
    /// InitItemDatas and row clicks go to DealClickUIButton. Reset receives mMoveEffect, which is
    /// true for the first build and false after a refresh.
    /// </summary>
    void InitData()
    {
        
        UILabel mLabelCurrentCredit = PublicFunction.GetComponentByLocalPath<UILabel>(this.gameObject, "PanelDailyTasks/PanelBack/AchorTop/LabelCurrentCredit");
        List<DailyTasks> mTanks = HRLogicDailyTasks.GetInstance().GetDask();

        PUIWrapContent wrap = mItems.GetComponent<PUIWrapContent>();

        wrap.first = 0; //控制初始时第一个item的位置
        wrap.maxNum = mTanks.Count; //根据自己的滚动数据控制总量
        wrap.updateItemCallback = InitItemDatas;
        wrap.clickCallback = DealClickUIButton;
        if (mMoveEffect)
        {
           wrap.Reset(true);
        }
        else
        {
            wrap.Reset(false);

        }
        // Shows the points from GetGottaPoints over a fixed 100 using NGUI color tags. With 45
        // points the text is [00FF00]45/[-][FFFF00]100[-], so the count and slash are green and
        // 100 is yellow.
        mLabelCurrentCredit.text = string.Format("[00FF00]{0}{1}[-][FFFF00]{2}[-]", HRLogicDailyTasks.GetInstance().GetGottaPoints().ToString(), "/", "100");
        
    }
    /// <summary>
    /// Called by the wrap content for each row it shows, with index pointing into the task list; a
    /// null item is skipped. The button state depends on the task's DailyTasksId and on whether its
    /// progress has reached its target.
    /// </summary>
    void InitItemDatas(GameObject item, int index)
    {
        if (item == null)
        {
            return;
        }
        UILabel mLabelSchedule = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelSchedule");
        UILabel mLabelIntegration = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelIntegration");
        UILabel mLabelTarget = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelTarget");
        UILabel mLabelDuplicate = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/LabelDuplicate");
        UISprite mIconTex = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel/SpriteIcon");
        UISprite mIconTexQuaility = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "BtnSpritePanel/SpriteIcon/SpriteIconQulity");
        PUIImageButton mBtnGet = PublicFunction.GetComponentByLocalPath<PUIImageButton>(item.gameObject, "BtnSpritePanel/BtnGet");
        mLabelBtnTextGet = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnSpritePanel/BtnGet/LabelBtnTextGet");
        // Default text is set first and the branches below set it again. A task id outside 1 to 12
        // keeps this text, and its button keeps whatever currentType it already had.
        mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
        mList=HRLogicDailyTasks.GetInstance().GetDask();
        // Every branch for ids 1 to 12 does the same thing, and only exact equality of
        // TaskProgress and TaskNum counts as done. With 5/5 the button is Disabled and labelled
        // UIDailyTasksLable8; with 3/5 it is Normal with UIDailyTasksBtn.
        if (mList[index].DailyTasksId == 1)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
              mBtnGet.GetComponent<PUIImageButton>().currentType=PUIImageButton.BTNTYPE.Disabled;
              mLabelBtnTextGet.text=PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
           
        }
        else if (mList[index].DailyTasksId == 2)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        else if (mList[index].DailyTasksId == 3)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        else if (mList[index].DailyTasksId == 4)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        else if (mList[index].DailyTasksId == 5)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        else if (mList[index].DailyTasksId == 6)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        else if (mList[index].DailyTasksId == 7)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        else if (mList[index].DailyTasksId == 8)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        else if (mList[index].DailyTasksId == 9)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        else if (mList[index].DailyTasksId == 10)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        else if (mList[index].DailyTasksId == 11)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        else if (mList[index].DailyTasksId == 12)
        {
            if (mList[index].TaskProgress == mList[index].TaskNum)
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Disabled;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksLable8");
            }
            else
            {
                mBtnGet.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Normal;
                mLabelBtnTextGet.text = PLocalization.Localize("UIDailyTasksBtn");
            }
        }
        mLabelDuplicate.text = mList[index].TaskTitle;
        mLabelIntegration.text = mList[index].Integration.ToString();
        mLabelTarget.text = mList[index].TaskTypes;
        // Fills the {0} placeholder in the localized template with progress/target; a progress of
        // 3 and a target of 5 give 3/5.
        mLabelSchedule.text=PLocalization.Localize("UIDailyTasksLable4").Replace("{0}",mList[index].TaskProgress.ToString()+"/"+mList[index].TaskNum.ToString());
        // Spriteid supplies both the icon and the quality image ids, and the quality level is the
        // equipment value from QUALITY_ID.
        HRSceneManager.GetInstance().SetPublicIconImage(mList[index].Spriteid, mIconTex, mList[index].Spriteid, mIconTexQuaility, (int)QUALITY_ID.EQUIPMENT, true);
   
    }
    /// <summary>
    /// Single dispatcher for panel buttons and row buttons, chosen by the clicked object's name.
    /// </summary>
    private void DealClickUIButton(GameObject clickBtn)
    {
        if (DebugLogSwitch)
        {
            Debug.Log("Click=" + clickBtn.name);
        }
        if (clickBtn.name.Equals("BtnClose"))
        {
            // BtnClose removes this scene through the scene manager.
            ZalveFen.GTSceneManager.GetInstance().DestoryScene(this);
        }
        else if (clickBtn.name.Equals("BtnPointsReceived"))
        {
            // Each points button opens the reward popup and then passes its tier to
            // SetIntegration: 30, 60 or 100. The last tier equals the 100 shown in the credit
            // label.
            ZalveFen.GTSceneManager.GetInstance().ShowScene(typeof(HRSceneTaskRward), PANELTYPE.PanelBox);
            HRLogicDailyTasks.GetInstance().SetIntegration(30);
        }
        else if (clickBtn.name.Equals("BtnPointsReceived1"))
        {
            ZalveFen.GTSceneManager.GetInstance().ShowScene(typeof(HRSceneTaskRward), PANELTYPE.PanelBox);
            HRLogicDailyTasks.GetInstance().SetIntegration(60);
        }
        else if (clickBtn.name.Equals("BtnPointsReceived2"))
        {
            ZalveFen.GTSceneManager.GetInstance().ShowScene(typeof(HRSceneTaskRward), PANELTYPE.PanelBox);
            HRLogicDailyTasks.GetInstance().SetIntegration(100);
        }
        else if (clickBtn.name.Equals("BtnGet"))
        {
            int mIndex = 0;
            // The row index is taken from the name of the button's grandparent. If that name is
            // not a number, TryParse leaves mIndex at 0, so the first task is used.
            int.TryParse (clickBtn.transform.parent.parent.name,out mIndex);
            if (DebugLogSwitch)
            {
                Debug.Log("使用的物体ID = " + mIndex + "物体名字叫" + mIndex);

            }
            List<DailyTasks> mTanks = HRLogicDailyTasks.GetInstance().GetDask();
            // Task id 1 posts RetrunDestoryThis, and ids 2 to 12 post RetrunDestoryThis with id
            // minus one appended (id 8 posts RetrunDestoryThis7). The matching handler above then
            // opens the scene; an id outside 1 to 12 does nothing.
            if (mTanks[mIndex].DailyTasksId == 1)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis");
            }
            else if (mTanks[mIndex].DailyTasksId == 2)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis1");
            }
            else if (mTanks[mIndex].DailyTasksId == 3)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis2");
            }
            else if (mTanks[mIndex].DailyTasksId == 4)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis3");
            }
            else if(mTanks[mIndex].DailyTasksId ==5)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis4");
            }
            else if (mTanks[mIndex].DailyTasksId == 6)
            {
                // Ids 6 and 7 go ahead only when the main role's level is at least 35. Below that,
                // a warning text is shown and no scene opens, with a different message key for
                // each id.
                if (HRLogicRole.GetInstance().GetMainRoleData().Level >= 35)
                {
                    NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis5");
                }
                else
                {
                    HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIHomeLabelClickTreasureHunt"));
                }
            }
            else if (mTanks[mIndex].DailyTasksId == 7)
            {
                if (HRLogicRole.GetInstance().GetMainRoleData().Level >= 35)
                {
                    NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis6");
                }
                else
                {
                    HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIDailyTasksLable10"));
                }
              
            }
            else if (mTanks[mIndex].DailyTasksId == 8)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis7");
            }
            else if (mTanks[mIndex].DailyTasksId == 9)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis8");
            }
            else if (mTanks[mIndex].DailyTasksId == 10)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis9");
            }
            else if (mTanks[mIndex].DailyTasksId == 11)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis10");
            }
            else if (mTanks[mIndex].DailyTasksId == 12)
            {
                Debug.LogError("dadwa " + 0);
                NotificationCenter.DefaultCenter().PostNotification(this, "RetrunDestoryThis11");
            }
        }
        else if (clickBtn.name.Equals("BtnGroup"))
        {
            int mIndex = 0;
            int.TryParse(clickBtn.transform.parent.name, out mIndex);
            int mCurrent = 0;
            int mAll = 0;
            // The parent's name is split on '-' into a current and a total value, so 2-5 gives 2
            // and 5 for the Home tips. The name needs a '-' for s[1] to exist.
            string[] s = clickBtn.transform.parent.name.Split('-');
            int.TryParse(s[0], out mCurrent);
            int.TryParse(s[1], out mAll);
            HRLogicTips.GetInstance().OpenTips(MAINUITYPE.Home, mCurrent, mAll);
        
        }
    }
}

/*
 * Runs the screen for levelling up one soul rule by choosing other owned rules to feed into it.
 * OnInitSceneData loads the target rule and the candidate list. SearchForGameObject takes the
 * target out of that list, sets up the shared main-UI frame, binds the widgets and sizes the
 * scrolling grid. InitUpgradeData then fills the labels and both experience bars. Selection
 * changes go through DealClickUIButton and EXPGrowth into mSelectedRulesList, which is copied into
 * HRLogicSoulSystem.GetSelectedRulesList. Confirming may raise prompts whose answers come back as
 * notifications before the upgrade request is sent, and the result handler reloads and rebuilds
 * the screen.
 */
using System;
using System.Collections.Generic;
using ZalveFen;
using UnityEngine;

public class HRSceneSoulUpLevel : GTScene
{
    private UISprite mSpriteMyRule;
    private UISprite mSpriteEXP;
    private UISprite mSpriteVirtualEXP;
    private UISprite mSpriteStar;
    private UILabel mLabelpExp;
    private UILabel mLabelRuleName;
    private UILabel mLabelAttriDesAddValue;
    private UILabel mLabelAttriDescriptionValue;
    private UILabel mLabelRuleLevel;
    private UILabel mLabelRuleAddLevel;
    private UILabel mLabelRuleType;
    private PUIWrapContent mPUIWrapContent;
    /// <summary>
    /// The rule being upgraded. It is reloaded from HRXmlSoulSystem by HRLogicSoulSystem's
    /// GetIdOnly each time the screen rebuilds.
    /// </summary>
    private PublicClass.SoulSystemData mDataMySelf = new PublicClass.SoulSystemData();
    private TweenAlpha[] mArraryTweenAlpha = new TweenAlpha[0];
    /// <summary>
    /// Rules chosen to be fed into mDataMySelf. Each change is written back to
    /// HRLogicSoulSystem.GetSelectedRulesList, which the confirm and prompt-reply paths read.
    /// </summary>
    private List<PublicClass.SoulSystemData> mSelectedRulesList = new List<PublicClass.SoulSystemData>();
    /// <summary>
    /// Candidate rules shown in the grid. The target rule is removed and the order is reversed by
    /// SearchForGameObject before display.
    /// </summary>
    private List<PublicClass.SoulSystemData> mSoulSystemDataList = new List<PublicClass.SoulSystemData>();
    /// <summary>
    /// Projected experience: ExpNow plus the rule experience of every selected rule. It drives the
    /// virtual bar and the "+N" level label.
    /// </summary>
    private int mIncreaseEXP;
    /// <summary>
    /// Sum of the experience for every level of this rule's type and star count, compared with
    /// AllExp to decide whether to warn before feeding.
    /// </summary>
    private int mExpTotalThisRule;

    #region HRSceneSoulUpLevel的 MonoBehaviour 类初始化阶段的方法
    protected override void OnStart()
    {
        base.OnStart();
    }

    protected override void OnOnDestroy()
    {
        base.OnOnDestroy();
        // Clears the hit-rule tracking kept in HRLogicSoulSystem so the next visit to this screen
        // does not start with stale selections.
        HRLogicSoulSystem.GetInstance().ClearListHitRuleStars();
        HRLogicSoulSystem.GetInstance().ClearListHitRuleId();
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
    #endregion

    #region HRSceneSoulUpLevel的 UI 事件处理方法
    /// <summary>
    /// 收到UI被按下的消息，找到按下按钮的位置。
    /// </summary>
    /// <param name="click">Click.</param>
    protected override void OnClickUIButton(GameObject click)
    {
        base.OnClickUIButton(click);
        DealClickUIButton(click);
    }
    #endregion

    #region HRSceneSoulUpLevel的 初始化
    protected override void OnRefreshData()
    {
        base.OnRefreshData();
        // Resets the local selection together with the shared hit lists, so a refreshed screen
        // shows nothing selected.
        mSelectedRulesList.Clear();
        HRLogicSoulSystem.GetInstance().ClearListHitRuleStars();
        HRLogicSoulSystem.GetInstance().ClearListHitRuleId();
    }
    
    /// <summary>
    /// 初始化UILayer和scene的UI的path
    /// </summary>
    protected override void OnInitScenePath()
    {
        base.OnInitScenePath();
        SetMsgOverFlag(true);
        SetScenePath("UI/SoulSystem/PanelSoulUpLevel.prefab");
    }
    
    /// <summary>
    /// 初始化UILayer和scene消息
    /// </summary>
    protected override void OnInitMsgData()
    {
        base.OnInitMsgData();
        RegisterMessage();
    }
    
    /// <summary>
    /// 初始化UILayer和scene的数据
    /// </summary>
    protected override void OnInitSceneData()
    {
        base.OnInitSceneData();

        // Every widget lookup in SearchForGameObject goes through mUI, so the build is skipped and
        // only logged when it is missing.
        if (mUI != null)
        {
            mSoulSystemDataList = HRLogicSoulSystem.GetInstance().GetAllListSoulSystemData(false);
            mDataMySelf = HRXmlSoulSystem.GetInstance().GetRuleAttriDataByIdOnly(HRLogicSoulSystem.GetInstance().GetIdOnly);
            SearchForGameObject();
            InitUpgradeData();
        }
        else
        {
            if (DebugLogSwitch.Equals(true))
            {
                Debug.LogError("mUI is null");
            }
        }
    }
    
    /// <summary>
    /// 注册消息
    /// </summary>
    private void RegisterMessage()
    {
        // Each registered name matches a handler method in this class. Two of them are also passed
        // as reply names to ShowScenePromptText and SendSoulSystemUpLevel.
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneInitSoulUpLevelData");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneSoulUpLevelResultData");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneChoseRuleNoticeData");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneIsOrDevourRuleResultData");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnSceneDevourRuleExpHighThanTotalExpResultData");
    }

    /// <summary>
    /// Reply to the prompt shown when AllExp exceeds mExpTotalThisRule. Only a result of 1 sends
    /// the upgrade, using the list held by HRLogicSoulSystem rather than the local one.
    /// </summary>
    private void ReturnSceneDevourRuleExpHighThanTotalExpResultData(Notification ev)
    {
        int result = (int)ev.data;

        if (result == 1)
        {
            HRSceneManager.GetInstance().ShowWaitingScene(true);
            HRLogicSoulSystem.GetInstance().SendSoulSystemUpLevel(HRLogicSoulSystem.GetInstance().GetIdOnly, HRLogicSoulSystem.GetInstance().GetSelectedRulesList, "ReturnSceneSoulUpLevelResultData");
        }
    }

    /// <summary>
    /// Reply to the high-star warning. Confirming here still runs the excess-experience check, so
    /// the player can see a second prompt before anything is sent.
    /// </summary>
    private void ReturnSceneIsOrDevourRuleResultData(Notification ev)
    {
        int result = (int)ev.data;

        if (result == 1)
        {
            if (mDataMySelf.AllExp > mExpTotalThisRule)
            {
                HRSceneManager.GetInstance().ShowScenePromptText(PLocalization.Localize("UISoulUpLevelLabelDevourRulePrompt0"), "ReturnSceneDevourRuleExpHighThanTotalExpResultData");
                return;
            }
            HRSceneManager.GetInstance().ShowWaitingScene(true);
            HRLogicSoulSystem.GetInstance().SendSoulSystemUpLevel(HRLogicSoulSystem.GetInstance().GetIdOnly, HRLogicSoulSystem.GetInstance().GetSelectedRulesList, "ReturnSceneSoulUpLevelResultData");
        }
    }

    /// <summary>
    /// Server reply to the upgrade request. The selection is emptied first, so the list handed back
    /// to HRLogicSoulSystem is empty before the screen rebuilds with fresh target data.
    /// </summary>
    private void ReturnSceneSoulUpLevelResultData(Notification ev)
    {
        mSelectedRulesList.Clear();
        mDataMySelf = HRXmlSoulSystem.GetInstance().GetRuleAttriDataByIdOnly(HRLogicSoulSystem.GetInstance().GetIdOnly);
        HRLogicSoulSystem.GetInstance().GetSelectedRulesList = mSelectedRulesList;
        mSoulSystemDataList = HRLogicSoulSystem.GetInstance().GetAllListSoulSystemData(false);

        foreach (PublicClass.SoulSystemData rule in mSoulSystemDataList)
        {
            if (HRLogicSoulSystem.GetInstance().GetIdOnly == rule.Id)
            {
                // The break is needed because removing from a List while a foreach enumerates it
                // would throw on the next step.
                mSoulSystemDataList.Remove(rule);
                break;
            }
        }

        SearchForGameObject();
        InitUpgradeData();
        // Hides the waiting overlay shown when the request was sent. Hit lists are cleared only
        // when the result code is 0.
        HRSceneManager.GetInstance().ShowWaitingScene(false);
        ResultData result = (ResultData)ev.data;

        if (result.Result == 0)
        {
            HRLogicSoulSystem.GetInstance().ClearListHitRuleStars();
            HRLogicSoulSystem.GetInstance().ClearListHitRuleId();
        }
    }

    /// <summary>
    /// Selects every candidate whose Stars equals one of the given star values; for example, {1, 2}
    /// picks all one- and two-star candidates. An empty list keeps the current selection. A
    /// repeated value adds the same rules twice.
    /// </summary>
    public void ReturnSceneChoseRuleNoticeData(List<int> list)
    {
        mSoulSystemDataList = HRLogicSoulSystem.GetInstance().GetAllListSoulSystemData(false);
        mDataMySelf = HRXmlSoulSystem.GetInstance().GetRuleAttriDataByIdOnly(HRLogicSoulSystem.GetInstance().GetIdOnly);

        foreach (PublicClass.SoulSystemData rule in mSoulSystemDataList)
        {
            if (HRLogicSoulSystem.GetInstance().GetIdOnly == rule.Id)
            {
                mSoulSystemDataList.Remove(rule);
                break;
            }
        }

        if (list.Count > 0)
        {
            mSelectedRulesList.Clear();
        }

        foreach (int star in list)
        {
            foreach (PublicClass.SoulSystemData rule in mSoulSystemDataList)
            {
                if (rule.Stars.Equals(star))
                {
                    mSelectedRulesList.Add(rule);
                }
            }
        }

        HRLogicSoulSystem.GetInstance().GetSelectedRulesList = mSelectedRulesList;
        // InitUpgradeData below resets the bars. The loop after it then re-adds each selected
        // rule's experience, so the virtual bar ends at the full projection. For example, ExpNow
        // 50, ExpTotal 200 and two rules worth 30 each give 110/200 = 0.55.
        mIncreaseEXP = mDataMySelf.ExpNow;
        SearchForGameObject();
        InitUpgradeData();

        foreach (PublicClass.SoulSystemData rule in HRLogicSoulSystem.GetInstance().GetSelectedRulesList)
        {
            int ruleExp = HRXmlSoulSystem.GetInstance().GetRuleExpBuyRuleId(rule.SoulId);
            mIncreaseEXP = mIncreaseEXP + ruleExp;
            mSpriteVirtualEXP.fillAmount = (float)mIncreaseEXP / mDataMySelf.ExpTotal;
        }
    }

    /// <summary>
    /// Each call reverses mSoulSystemDataList. Every caller reloads the list before calling, so the
    /// shown order is the reverse of the loaded order.
    /// </summary>
    private void SearchForGameObject()
    {
        foreach (PublicClass.SoulSystemData rule in mSoulSystemDataList)
        {
            if (HRLogicSoulSystem.GetInstance().GetIdOnly == rule.Id)
            {
                mSoulSystemDataList.Remove(rule);
                break;
            }
        }

        mSoulSystemDataList.Reverse();
        HRLogicMainUI.GetInstance().SetHomeChatSceneState(false);
        HRLogicMainUI.GetInstance().SetHomeMailSceneState(false);
        HRLogicMainUI.GetInstance().SetBottomBtnState(false);
        HRLogicMainUI.GetInstance().SetSpriteBlackState(true);
        HRLogicMainUI.GetInstance().SetSceneIsBigPanel(false);
        HRLogicMainUI.GetInstance().SetLeftRightArrowState(false);
        HRLogicMainUI.GetInstance().SetScrollBarState(null);
        HRLogicMainUI.GetInstance().SetTopLineState(true);
        HRLogicMainUI.GetInstance().SetTopTitleState("升级祝福");
        HRLogicMainUI.GetInstance().SetTopButtonState(null);
        HRLogicMainUI.GetInstance().SetBottomTextState(null);
        // The bottom bar's left, right and centre buttons all route back into DealClickUIButton,
        // which tells them apart by GameObject name.
        HRLogicMainUI.GetInstance().SetBottomBtnLeftState(true, true, "btn_130_n", DealClickUIButton);
        HRLogicMainUI.GetInstance().SetBottomBtnRightState(true, true, "btn_131_n", DealClickUIButton);
        HRLogicMainUI.GetInstance().SetBottomBtnCenterState(true, "确定", DealClickUIButton);
        HRLogicMainUI.GetInstance().ShowPublicScene();
        mSpriteMyRule = mUI.GetComponentByLocalPath<UISprite>("AnchorCenterTop/GroupTop/PanelShow/GroupRule/SpriteMyRule");
        mSpriteEXP = mUI.GetComponentByLocalPath<UISprite>("AnchorCenterTop/GroupTop/PanelShow/AnchorCenter/SpriteEXP");
        mSpriteVirtualEXP = mUI.GetComponentByLocalPath<UISprite>("AnchorCenterTop/GroupTop/PanelShow/AnchorCenter/SpriteVirtualEXP");
        mSpriteStar = mUI.GetComponentByLocalPath<UISprite>("AnchorCenterTop/GroupTop/PanelShow/AnchorCenter/SpriteStar");
        mLabelpExp = mUI.GetComponentByLocalPath<UILabel>("AnchorCenterTop/GroupTop/PanelShow/AnchorCenter/LabelpExp");
        mLabelRuleName = mUI.GetComponentByLocalPath<UILabel>("AnchorCenterTop/GroupTop/PanelShow/AnchorCenter/LabelRuleName");
        mLabelAttriDesAddValue = mUI.GetComponentByLocalPath<UILabel>("AnchorCenterTop/GroupTop/PanelShow/Group/LabelAttriDesAddValue");
        mLabelAttriDescriptionValue = mUI.GetComponentByLocalPath<UILabel>("AnchorCenterTop/GroupTop/PanelShow/Group/LabelAttriDescriptionValue");
        mLabelRuleLevel = mUI.GetComponentByLocalPath<UILabel>("AnchorCenterTop/GroupTop/PanelShow/Group/LabelRuleLevel");
        mLabelRuleAddLevel = mUI.GetComponentByLocalPath<UILabel>("AnchorCenterTop/GroupTop/PanelShow/Group/LabelRuleAddLevel");
        mLabelRuleType = mUI.GetComponentByLocalPath<UILabel>("AnchorCenterTop/GroupTop/PanelShow/Group/LabelRuleType");
        mPUIWrapContent = mUI.GetComponentByLocalPath<PUIWrapContent>("AnchorCenterTop/GroupTop/PanelMove/Items");
        int count = 0;

        // Each grid item holds three rules, so the row count is rounded up. For example, 7 rules
        // give 7/3 = 2 plus 1 = 3 rows, while 6 rules give 2 rows and 0 rules give 0.
        if (mSoulSystemDataList.Count % 3 == 0)
        {
            count = mSoulSystemDataList.Count / 3;
        }
        else
        {
            count = mSoulSystemDataList.Count / 3 + 1;
        }

        mPUIWrapContent.maxNum = count;
        mPUIWrapContent.clickCallback = DealClickUIButton;
        mPUIWrapContent.updateItemCallback = UpdateItem;
        mPUIWrapContent.Reset(true);
    }

    /// <summary>
    /// Fills the detail panel for mDataMySelf. It resets mIncreaseEXP to ExpNow, so both bars show
    /// the same fill and any projection from earlier selections is dropped.
    /// </summary>
    private void InitUpgradeData()
    {
        if (mDataMySelf != null)
        {
            mExpTotalThisRule = CalculateTheRuleExpTotal(mDataMySelf.Type, mDataMySelf.Stars);
            mIncreaseEXP = mDataMySelf.ExpNow;
            mSpriteVirtualEXP.fillAmount = 0;
            mSpriteEXP.fillAmount = 0;
            mSpriteEXP.fillAmount = (float)mDataMySelf.ExpNow / mDataMySelf.ExpTotal;
            mSpriteVirtualEXP.fillAmount = (float)mIncreaseEXP / mDataMySelf.ExpTotal;
            mLabelRuleName.text = mDataMySelf.Name;
            int star = mDataMySelf.Stars - 1;
            star = star.StarConditions();
            HRSceneManager.GetInstance().SetPublicLabelColor(mLabelRuleName, star);
            mLabelRuleType.text = HRXmlSoulSystem.GetInstance().GetRuleTypeNameByTypeId(mDataMySelf.Type);
            mLabelpExp.text = string.Format(PLocalization.Localize("UISoulUpLevelLabelExp"), mDataMySelf.ExpNow, mDataMySelf.ExpTotal);

            if (mLabelRuleLevel != null)
            {
                // The bracketed hex codes are NGUI colour tags, and "[-]" ends the current colour.
                mLabelRuleLevel.text = "[FFC800]" + PLocalization.Localize("UISoulInformationLabelRuleLevelName") +"[-]"+ "[E3DACE]" + "Lv." + mDataMySelf.Level + "[-]";
            }

            if (mLabelAttriDescriptionValue != null)
            {
                // Type 9 rules show no attribute line; every other type shows its attribute name
                // and value.
                if (mDataMySelf.Type == 9)
                {
                    mLabelAttriDescriptionValue.text = string.Empty;
                }
                else
                {
                    mLabelAttriDescriptionValue.text = "[FFC800]" + HRXmlSoulSystem.GetInstance().GetRuleAttriDescriptionByAttriId(mDataMySelf.AttriId) + "：" + "[-]" + "[E3DACE]" + mDataMySelf.AttriValue + "[-]";
                }
            }

            mLabelAttriDesAddValue.enabled = false;
            int upLevel = HRXmlSoulSystem.GetInstance().GetSoulLevelByEXP(mDataMySelf.Type, mIncreaseEXP, mDataMySelf.Stars, mDataMySelf.Level);

            if (upLevel > mDataMySelf.Level)
            {
                mLabelRuleAddLevel.enabled = true;
                mLabelRuleAddLevel.text = "+" + (upLevel - mDataMySelf.Level);
            }
            else
            {
                mLabelRuleAddLevel.enabled = false;
            }

            // Places the "+N" label 5 units to the right of the end of the level label's text
            // width.
            mLabelRuleAddLevel.transform.localPosition = new Vector2(mLabelRuleLevel.transform.localPosition.x + mLabelRuleLevel.width + 5, mLabelRuleAddLevel.transform.localPosition.y);
            // Rules with one star would give 0 here, so the star value passed to the icon is
            // raised to at least 1.
            int newStar = mDataMySelf.Stars - 1;

            if (newStar < 1)
            {
                newStar = 1;
            }

            HRSceneManager.GetInstance().SetPublicIconImage(mDataMySelf.ImageId, mSpriteMyRule, mDataMySelf.ImageId, null, newStar, true);
            // The star sprite is 32 units per star, so a three-star rule gets a width of 96.
            mSpriteStar.width = mDataMySelf.Stars * 32;
        }
    }

    /// <summary>
    /// For each tween in mArraryTweenAlpha, plays it in the direction given by active when its
    /// value differs, and sets its enabled flag to match.
    /// </summary>
    private void SetArraryTweenAlphaActive(bool active)
    {
        for (int i = 0; i < mArraryTweenAlpha.Length; i++)
        {
            TweenAlpha tweenAlpha = mArraryTweenAlpha[i];

            if (!tweenAlpha.value.Equals(active))
            {
                tweenAlpha.Play(active);
            }

            if (!tweenAlpha.enabled.Equals(active))
            {
                tweenAlpha.enabled = active;
            }
        }
    }
    
    /// <summary>
    /// Adds GetCurrentLevelExp for levels 0 up to MAXLEVEL - 1. If three levels cost 10, 20 and 30,
    /// the result is 60. Returns 0 when there is no target rule.
    /// </summary>
    private int CalculateTheRuleExpTotal(int type, int stars)
    {
        if (mDataMySelf == null)
        {
            return 0;
        }

        int expTotal = 0;

        for (int i = 0; i < HRXmlSoulSystem.MAXLEVEL; i++)
        {
            expTotal = expTotal + HRXmlSoulSystem.GetInstance().GetCurrentLevelExp(type, i, stars);
        }

        return expTotal;
    }
    #endregion

    #region HRSceneSoulUpLevel的 本地方法
    /// <summary>
    /// Handles every click on this screen, whether from the bottom bar, the grid's click callback
    /// or each item's BtnSelect listener, by matching the clicked object's name.
    /// </summary>
    private void DealClickUIButton(GameObject btn)
    {
        if (btn.name.Equals("BottomBtnCenter"))
        {
            // Reads the selection from HRLogicSoulSystem rather than the local field, so a
            // selection made elsewhere and stored there is included.
            mSelectedRulesList = HRLogicSoulSystem.GetInstance().GetSelectedRulesList;

            if (mSelectedRulesList.Count < 1)
            {
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UISoulUpLevelLabelSurePrompt"));
                return;
            }

            if (mDataMySelf != null)
            {
                LogManager.Log(this, "mDataMySelf.AllExp ==" + mDataMySelf.AllExp + "--------mExpTotalThisRule ==" + mExpTotalThisRule);

                for (int i = 0; i < mSelectedRulesList.Count; i++)
                {
                    PublicClass.SoulSystemData rule = mSelectedRulesList[i];

                    // Any selected rule with four or more stars needs confirmation first. The
                    // return stops the send, and the prompt's answer goes to
                    // ReturnSceneIsOrDevourRuleResultData.
                    if (rule.Stars >= 4)
                    {
                        HRSceneManager.GetInstance().ShowScenePromptText(PLocalization.Localize("UISoulUpLevelLabelDevourHighQualityRulePrompt"), "ReturnSceneIsOrDevourRuleResultData");
                        return;
                    }
                }

                if (mDataMySelf.AllExp > mExpTotalThisRule)
                {
                    HRSceneManager.GetInstance().ShowScenePromptText(PLocalization.Localize("UISoulUpLevelLabelDevourRulePrompt0"), "ReturnSceneDevourRuleExpHighThanTotalExpResultData");
                    return;
                }

                // The waiting overlay stays up until ReturnSceneSoulUpLevelResultData hides it.
                HRSceneManager.GetInstance().ShowWaitingScene(true);
                HRLogicSoulSystem.GetInstance().SendSoulSystemUpLevel(HRLogicSoulSystem.GetInstance().GetIdOnly, mSelectedRulesList, "ReturnSceneSoulUpLevelResultData");
            }
        }
        else if (btn.name.Equals("BtnAutoChoose"))
        {
            // Opens the auto-choose panel and hands it the candidate list, which already excludes
            // the target rule.
            var sceneChoseSoul = (HRSceneChoseSoul)HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneChoseSoul), PANELTYPE.PanelBox, false, null, true);

            if (sceneChoseSoul != null)
            {
                sceneChoseSoul.SoulSystemDataList = mSoulSystemDataList;
            }
        }
        else if (btn.name.Equals("BtnSelect"))
        {
            // The SelfSoulUpLevel component sits on the button's parent. Deselecting is always
            // allowed, but a rule can be selected only if its Stars do not exceed the target's.
            SelfSoulUpLevel selfSoulUpLevel = btn.transform.parent.GetComponent<SelfSoulUpLevel>();

            if (selfSoulUpLevel.IsSelected)
            {
                selfSoulUpLevel.IsSelected = false;
                selfSoulUpLevel.UpdateState();
                // Keeps the local list, the shared hit-id list and the projected experience in
                // step for this single toggle.
                mSelectedRulesList.Remove(selfSoulUpLevel.mSoulSystemData);
                HRLogicSoulSystem.GetInstance().RemoveHitRuleId(selfSoulUpLevel.mSoulSystemData.Id);
                EXPGrowth(selfSoulUpLevel.mSoulSystemData.SoulId, selfSoulUpLevel.IsSelected);
            }
            else if (selfSoulUpLevel.mSoulSystemData.Stars <= mDataMySelf.Stars)
            {
                selfSoulUpLevel.IsSelected = true;
                selfSoulUpLevel.UpdateState();
                mSelectedRulesList.Add(selfSoulUpLevel.mSoulSystemData);
                HRLogicSoulSystem.GetInstance().AddHitRuleId(selfSoulUpLevel.mSoulSystemData.Id);
                EXPGrowth(selfSoulUpLevel.mSoulSystemData.SoulId, selfSoulUpLevel.IsSelected);
            }
            else
            {
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UISoulSystemError2"));
            }
        }
        else if (btn.name.Equals("BtnCancelChoose"))
        {
            // Cancel needs a non-empty shared selection. It then resets the panel, removes every
            // hit id and clears the shared list.
            if (HRLogicSoulSystem.GetInstance().GetSelectedRulesList.Count < 1)
            {
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UISoulUpLevelLabelSurePrompt2"));
            }
            else
            {
                InitUpgradeData();

                foreach (PublicClass.SoulSystemData rule in HRLogicSoulSystem.GetInstance().GetSelectedRulesList)
                {
                    HRLogicSoulSystem.GetInstance().RemoveHitRuleId(rule.Id);
                }

                HRLogicSoulSystem.GetInstance().GetSelectedRulesList.Clear();
                // Passing true also includes inactive items, so rows scrolled out of view are
                // unmarked too.
                SelfSoulUpLevel[] selfSoulUpLevels = mUI.GetComponentsInChildren<SelfSoulUpLevel>(true);

                for (int i = 0; i < selfSoulUpLevels.Length; i++)
                {
                    SelfSoulUpLevel selfSoulUpLevel = selfSoulUpLevels[i];
                    selfSoulUpLevel.IsSelected = false;
                    selfSoulUpLevel.UpdateState();
                }

                mIncreaseEXP = mDataMySelf.ExpNow;
                mSpriteVirtualEXP.fillAmount = (float)mIncreaseEXP / mDataMySelf.ExpTotal;
            }

            HRLogicSoulSystem.GetInstance().GetSelectedRulesList = mSelectedRulesList;
        }
        else if (btn.name.Equals("BottomBtnLeft"))
        {
            HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneSoulBag), PANELTYPE.PanelBoxNoEffect, true, null, true);
        }
        else if (btn.name.Equals("BottomBtnRight"))
        {
            HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneHome), PANELTYPE.PanelBoxNoEffect, true, null, true);
            // After switching to the home scene, posts ReturnRefreshHomeScene so observers of that
            // name can update.
            NotificationCenter.DefaultCenter().PostNotification(this, "ReturnRefreshHomeScene");
        }
    }
    
    /// <summary>
    /// Updates the item.
    /// </summary>
    /// <param name="item">Item.</param>
    /// <param name="index">Index.</param>
    private void UpdateItem(GameObject item, int index)
    {
        GameObject old = item.GetComponentByLocalPath<Transform>("0").gameObject;
        old.SetActive(false);
        PublicFunction.DestoryTargeAllChildren(item, old);
        int endItem = (index + 1) * 3;
        int startItem = endItem - 3;

        for (int i = startItem; i < endItem; i++)
        {
            GameObject ob = null;

            if (i > mSoulSystemDataList.Count - 1)
            {
                break;
            }

            PublicClass.SoulSystemData rule = mSoulSystemDataList[i];
            PublicClass.XmlRuleAttributeData attributeData = HRXmlSoulSystem.GetInstance().GetRuleAttributeValueByRuleId(rule.SoulId);
            rule.Name = attributeData.Name;
            rule.ImageId = attributeData.ImageId;
            ob = Instantiate(old) as GameObject;
            ob.transform.parent = item.transform;
            ob.transform.localScale = Vector2.one;
            // Column 1 to 3 within the row. For example, i = 3 gives column 1 at x = -130, and i =
            // 5 gives (6 % 3 = 0) column 3 at x = 130.
            int coefficient = (i + 1) % 3;

            if ((i + 1) % 3 == 0)
            {
                coefficient = 3;
            }

            float posXStart = -130 + (coefficient - 1) * 130;
            ob.transform.localPosition = new Vector2(posXStart, old.transform.localPosition.y);
            ob.SetActive(true);
            SelfSoulUpLevel selfSoulUpLevel = ob.GetComponent<SelfSoulUpLevel>();
            selfSoulUpLevel.mSoulSystemData = rule;

            // Recycled rows are rebuilt from scratch, so selection is restored by matching Id
            // against mSelectedRulesList.
            foreach (PublicClass.SoulSystemData selectedRule in mSelectedRulesList)
            {
                if (selectedRule.Id.Equals(rule.Id))
                {
                    selfSoulUpLevel.IsSelected = true;
                }
            }

            selfSoulUpLevel.UpdateRule();
            UIEventListener uiEventListener = ob.GetComponentByLocalPath<UIEventListener>("BtnSelect");
            uiEventListener.onClick = DealClickUIButton;
            ob.name = i.ToString();
        }
    }
    
    /// <summary>
    /// 增加/减少经验
    /// </summary>
    /// <param name="id">Identifier.</param>
    private void EXPGrowth(int id, bool growth)
    {
        int ruleExp = HRXmlSoulSystem.GetInstance().GetRuleExpBuyRuleId(id);

        if (growth)
        {
            mIncreaseEXP = mIncreaseEXP + ruleExp;
        }
        else
        {
            mIncreaseEXP = mIncreaseEXP - ruleExp;
        }

        mSpriteVirtualEXP.fillAmount = (float)mIncreaseEXP / mDataMySelf.ExpTotal;
        int upLevel = HRXmlSoulSystem.GetInstance().GetSoulLevelByEXP(mDataMySelf.Type, mIncreaseEXP, mDataMySelf.Stars, mDataMySelf.Level);

        if (upLevel > mDataMySelf.Level)
        {
            mLabelRuleAddLevel.enabled = true;
            mLabelRuleAddLevel.text = "+" + (upLevel - mDataMySelf.Level);
        }
        else
        {
            mLabelRuleAddLevel.enabled = false;
        }

        // Writes the updated selection into HRLogicSoulSystem, where the confirm button and the
        // prompt-reply handlers read it.
        HRLogicSoulSystem.GetInstance().GetSelectedRulesList = mSelectedRulesList;
    }
    #endregion
}

/*
 * Shows a popup list of reward entries that its opener supplies through the public fields.
 * InitData titles the panel from mLablebol and binds a PUIWrapContent of mNum rows, each filled by
 * InitItemDatas from mList. The message stage is marked finished at once, with no request sent.
 * BtnEnter closes the popup, or opens the mail system scene when mBackScene is not 1.
 */
using ZalveFen;
using PublicClass;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HRSceneGetOpenGift : GTScene
{
    protected GameObject mItem;
    protected GameObject mItems;
    protected UILabel mLabletitle;
    /// <summary>
    /// Selects the title key: 1 and 2 each pick their own daily-task label, and any other value
    /// picks the generic reward list title.
    /// </summary>
    public int mLablebol;
    /// <summary>
    /// Row count given to the wrap content. InitItemDatas indexes mList with each row index, so
    /// this should not exceed mList.Count. OnRefreshData sets it back to 0.
    /// </summary>
    public int  mNum;
    /// <summary>
    /// With 1, the default, BtnEnter closes this popup; any other value sends the player to the
    /// mail system instead.
    /// </summary>
    public int mBackScene=1;
    public List<PublicRewardData> mList = new List<PublicRewardData>();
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
        DealClickUIButton(click);
    }
    protected override void OnRefreshData()
    {
        base.OnRefreshData();
        mNum = 0;
    }
    protected override void OnInitScenePath()
    {
        base.OnInitScenePath();
        SetScenePath("UI/GiftPack/PanelGetOpenGift.prefab");
    }
    protected override void OnInitMsgData()
    {
        base.OnInitMsgData();
        RegisterMessage();
        // Nothing is requested here, so the message stage is marked finished immediately.
        SetMsgOverFlag(true);
    }
    protected override void OnInitSceneData()
    {
        base.OnInitSceneData();
        if (mUI != null)
        {
            BoxCollider[] allBoxCollider = mUI.GetComponentsInChildren<BoxCollider>(true);
            
            foreach (BoxCollider box in allBoxCollider)
            {
                UIEventListener theListener;

                theListener = UIEventListener.Get(box.gameObject);
                theListener.onClick = ClickUIButton;
                if (box.gameObject.name == "Item")
                {
                    mItem = box.gameObject;
                }
            }
            
        }
        mItems = PublicFunction.GetComponentByLocalPath<Transform>(this.gameObject, "PanelGetOpenGift/PanelMove/Items").gameObject;
        mLabletitle = PublicFunction.GetComponentByLocalPath<UILabel>(this.gameObject, "PanelGetOpenGift/PanelBg/LabelText/LabelTitle");
        // InitData reads mLablebol, mNum and mList, so they need their values before this runs.
        InitData();
        
    }
    private void RegisterMessage()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnInitDailyTasks");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnTaskGift");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnTaskGift1");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnTaskGift2");
    }
    private void ReturnInitDailyTasks(Notification ev)
    {
        
    }
    void InitData()
    {
        if (mLablebol==1)
        {
            mLabletitle.text = PLocalization.Localize("UIDailyTasksLable37");
        }
        else if (mLablebol==2)
        {
            mLabletitle.text = PLocalization.Localize("UIDailyTasksLable21");
        }
        else
        {
            mLabletitle.text = PLocalization.Localize("UIPublicLabelGetRewardListTitle");
        }
        PUIWrapContent wrap = mItems.GetComponent<PUIWrapContent>();

        wrap.first = 0; //控制初始时第一个item的位置
        wrap.maxNum = mNum; //根据自己的滚动数据控制总量
        wrap.updateItemCallback = InitItemDatas;
        wrap.clickCallback = DealClickUIButton;

        wrap.Reset(false);
    }
    void InitItemDatas(GameObject item, int index)
    {
        if (item == null)
        {
            return;
        }
        UILabel mNumLable = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelNum");
        UILabel mName = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelName");
        UISprite mExpType = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "TexLevel");
        UISprite mIconTex = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "TexIcon");
        mNumLable.text = mList[index].Num.ToString();
        // The name and its level-based color are set only when the row has a LabelName child. The
        // icon is set only when both TexIcon and TexLevel exist.
        if (mName != null)
        {
             mName.text = mList[index].Name;
            HRSceneManager.GetInstance().SetPublicLabelColor(mName, mList[index].Level);
          

        }
        if (mIconTex != null && mExpType != null)
        {
            HRSceneManager.GetInstance().SetPublicIconImage(mList[index].Id, mIconTex, mList[index].ImageId, mExpType, mList[index].Level, true);
        }


    }
    private void DealClickUIButton(GameObject clickBtn)
    {
        if (DebugLogSwitch)
        {
            Debug.Log("Click=" + clickBtn.name);
        }
        if (clickBtn.name.Equals("BtnEnter"))
        {
            if (mBackScene == 1)
            {
                ZalveFen.GTSceneManager.GetInstance().DestoryScene(this);
            }
            else   //返回邮件界面
            {
                // Resets the mail menu type, opens the mail system scene and stores the returned
                // scene in HRLogicMail.mNowGTScene.
                HRLogicMail.GetInstance().SetMailMenuTypeDefaultVale();
                GTScene mNowGTScene=HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneMailMailSystem), PANELTYPE.PanelBoxNoEffect, true, null, true);
                HRLogicMail.GetInstance().mNowGTScene = mNowGTScene;
            }
         
        }
       else if (clickBtn.name.Equals("BtnGetTask"))
        {
        }
       else if (clickBtn.name.Equals("BtnGroup"))
        {
        
        }
    }
   
}

/*
 * Drives a character-selection screen: the player browses up to six forms by index, sees the
 * selected 3D model, and can rotate it, unlock it, level it up, buy it to full level, or equip it.
 * Start picks the starting index from GodBLL.formType_NSNS and calls Init, which moves the icon
 * strip and refreshes the model. DrawAttr rebuilds every label, button and effect from GodBLL
 * data, PlayerPrefs unlock keys and Active_Data_Static, and it is re-run after each purchase
 * callback. Payment results arrive later through callbacks, so fields such as iForm,
 * ID_SomeCode_Diamond and iDiamondNum hold the state those callbacks read. Update turns the drag
 * and press flags into a held rotation or a slowing spin of the model.
 */
using UnityEngine;
using System.Collections;
using dradevan.Tools;
using System.Collections.Generic;
using dradevan.Item;
using System;
using EventType = UnityEngine.EventType;

public class HuaZhuangJianRoot : MonoBehaviour
{
    /// <summary>
    /// One-shot hook for ClickBack: ActiveClickBack arms it, and ClickBack invokes it once and then
    /// clears it, so only the next back press is redirected.
    /// </summary>
    [HideInInspector]
    public static Callback_Void ClickBack_Teach = null;
    public delegate void Callback_Void(HuaZhuangJianRoot root);

    public GameObject objOtherParent;
    public GameObject objParent_LT, objParent_RT, objTop;
    public GameObject objParent;
    public UILabel labelName;
    public UILabel labelJinBi;
    public UILabel labelGet;
    public UILabel labelBaseSpeed, labelSkillSpeed;
    public UILabel labelName2;
    public UILabel labelSpecialTitle;
    public UISprite spriteLine1, spriteLine2;
    public UISprite spriteSelecet;
    public GameObject objParent_1;
    public UISprite sprite_LV;

    /// <summary>
    /// Index of the form being browsed, kept between 0 and 5 by ClickArrow_1 and ClickArrow_2, and
    /// cast to RoleData.NSNS_FormType wherever data is read.
    /// </summary>
    int iForm;
    /// <summary>
    /// Accumulated model angle passed to RotateTheRole; Init resets it to 0 whenever a form is
    /// shown.
    /// </summary>
    float fRotateCur;
    /// <summary>
    /// The two Rotate flags are true while an arrow is held; the two Rotating flags are true for
    /// the coasting spin after release.
    /// </summary>
    bool bLeftRotate, bRightRotate, bLeftRotating, bRightRotating;
    float fTimeCur;
    public float fBaseRotateRate = 72;
    /// <summary>
    /// Length in seconds of the coasting spin after a rotate button is released.
    /// </summary>
    float fContinousTime = 1.5f;
    /// <summary>
    /// PlayerPrefs key name under which Click_XZ and Click_OneKey_Buy_Success store the equipped
    /// form index.
    /// </summary>
    string keyForm = Enum_PlayerPrefsKey.KeyUseForm.ToString();
    public Role3D the3D_Root;
    /// <summary>
    /// Target local positions of objIcons, one per form index; Start fills it so that entry i is
    /// (-90*i, 0, 0).
    /// </summary>
    private Vector3[] arrPosition;
    public int[] arrRoleId;
    public GameObject objIcons;
    public GameObject objInfo;
    public GameObject objPanel_Over3D;
    public GameObject obj3D_Eff;
    /// <summary>
    /// Resting and off-screen positions of objInfo, used by the slide-out and slide-in tweens.
    /// </summary>
    Vector3 posInfoShow, posInfoOut;
    public GameObject[] objStar_1, objStar_2;
    public GameObject objIcon_jinbi;
    public GameObject obj_xz, obj_yxz_1, obj_yxz_2;

    public GameObject obj_yijiesuo;
    public GameObject obj_weijiesuo;

    public UILabel label_jinbi, label_Drop, labelType;
    public UISprite sprite_Drop;
    public GameObject objJinBi;
    public GameObject objChengJiu;
    public UILabel labelOneKeyFull_rmb;
    public UILabel labelOneKeyFull_text;

    public Camera camera3D, camera2D_over3D;
    public UILabel label_XiaoGuo;
    public UISprite sprite_XiaoGuo;
    public GameObject objAfterBuy, objBeforeBuy;
    private Transform transEff;
    public Transform transBackEffectParent;
    public GameObject objFirstStep_TeachUnlock;
    public UISprite spriteTextBack;
    public GameObject bnLevelUp;
    public GameObject bnLevelUp_Gray;
    public GameObject objLevelMax;


    /// <summary>
    /// 新UI的相关绑定数据
    /// </summary>
    int sprite_H = 30;
    /// <summary>
    /// Full width of a bar in SetNewUI_Data; a green value equal to it counts as full and leaves
    /// the yellow bar unchanged.
    /// </summary>
    int sprite_W = 250;
    int spWAddi = 30;

    public GameObject objTest;
    public UILabel labelTestNum;

    public UISprite[] spriteLine_Green;
    public UISprite[] spriteLine_Yellow;

    public GameObject objLB_1;
    public Button_LB_CS oneKeyBuy;
    string strPoolName;
    /// <summary>
    /// Prefix of the PlayerPrefs unlock keys: the key for a form is this prefix plus the form enum
    /// name, and only the key's presence is checked.
    /// </summary>
    string strUnlock = "Unlock_";
    public UISprite spriteLevelup_GoldOrDiamond;
    public UILabel labelLevelup_GoldOrDiamond;
    /// <summary>
    /// Filled by Click_Get_ZuanShi_ID_SomeCode in ClickLevelUp and read later by BuyTheDiamond and
    /// CallBack_GetDiamond, so they must stay intact until the payment callback runs.
    /// </summary>
    SomeCode.Enum_PayCodeType ID_SomeCode_Diamond;
    int iDiamondNum;
    /// <summary>
    /// Set by OnDrag to record the drag direction, and cleared by OnPress when the press ends.
    /// </summary>
    bool isLeft = false;
    bool isRight = false;
    public GameObject objXZ_atTeach;

    /// <summary>
    /// Voice clip of the last form shown; PlayRoleSound pauses it before playing the next one.
    /// </summary>
    private AudioSource soundRole;
    public GameObject obj_PingJia;
    public UISprite sprite_pingjia;


    /// <summary>
    /// Loads the pool that PlayRoleSound plays from; Awake runs before Start, so the pool exists
    /// before the first voice is played.
    /// </summary>
    void Awake()
    {
        strPoolName = Enum_PoolName.SoundRoleTalk.ToString();
        ObjectManager.LoadPrefab(Enum_PoolName.God.ToString(), "Pool_SoundRoleTalk", this.transform);
    }
    void Start()
    {
        // Entry i is 90 units further left per index, e.g. index 3 gives (-270, 0, 0), so moving
        // objIcons there brings icon 3 to the centre.
        arrPosition = new Vector3[6];
        for (int i = 0; i < arrPosition.Length; i++)
        {
            arrPosition[i] = Vector3.zero - 90 * i * Vector3.right;
        }
        posInfoShow = objInfo.transform.localPosition;
        // The off-screen point keeps the panel's y and uses x = 600.
        posInfoOut = new Vector3(600, objInfo.transform.localPosition.y, 0);

        //当前的冲客索引-------------

        GodBLL.CheckFormType();
        // EnumLength means no form is equipped yet, so browsing starts at index 0 instead.
        iForm = (int)GodBLL.formType_NSNS;
        if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength)
        {
            iForm = 0;
        }
        LoadTop_LR();
        PlayRoleSound();
        Init(true);

        // DrawAttr is registered to run once when the shop window is destroyed, so the currency
        // shown is refreshed after shopping.
        ShangCheng_Small_UIRoot_CS.OnCallBack_OnDestroy_Once = new ShangCheng_Small_UIRoot_CS.CallBackShangCheng(DrawAttr);
    }
    /// <summary>
    /// Shows the current iForm. On first show the model and data are drawn at once; on later calls
    /// the info panel slides out, and DrawAttr runs only when RightText_ComeIn brings it back.
    /// </summary>
    void Init(bool bFirstShow)
    {
        fRotateCur = 0;
        IconCircle(bFirstShow);
        
        if (bFirstShow)
        {
            the3D_Root.ShowCharacter();
            DrawAttr();
        }
        else
        {
            the3D_Root.ShowCharacter(iForm);
            RightText_GoOut();
        }
    }

    /// <summary>
    /// 设置购买和已选装的按钮显示
    /// </summary>
    /// <param name="isSelected"></param>
    void SetShow_XZ_YXZ(bool isSelected)
    {
        // The equip button and the two "equipped" markers are always shown in opposite states.
        obj_xz.SetActive(!isSelected);
        obj_yxz_1.SetActive(isSelected);
        obj_yxz_2.SetActive(isSelected);
    }

    /// <summary>
    /// Activates the first num stars and hides the rest; num 0 hides all, and a num above the array
    /// length shows all.
    /// </summary>
    void DrawStar_1(int num)
    {
        for (int i = 0; i < objStar_1.Length; i++)
        {
            if (i < num)
            {
                objStar_1[i].SetActive(true);
            }
            else
            {
                objStar_1[i].SetActive(false);
            }
        }
    }
    void DrawStar_2(int num)
    {
        for (int i = 0; i < objStar_2.Length; i++)
        {
            if (i < num)
            {
                objStar_2[i].SetActive(true);
            }
            else
            {
                objStar_2[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Checks in priority order: a held left arrow, then a held right arrow, then the left coast,
    /// then the right coast, so at most one rotation step runs each frame.
    /// </summary>
    void Update()
    {
        if (bLeftRotate)
        {
            // Holding turns the model at a constant fBaseRotateRate, 72 per second by default.
            fRotateCur -= fBaseRotateRate * Time.deltaTime;
            the3D_Root.RotateTheRole(fRotateCur);
        }
        else if (bRightRotate)
        {
            fRotateCur += fBaseRotateRate * Time.deltaTime;
            the3D_Root.RotateTheRole(fRotateCur);
        }
        else if (bLeftRotating)
        {
            fTimeCur += Time.deltaTime;
            if (fTimeCur > fContinousTime)
            {
                bLeftRotating = false;
            }
            else
            {
                // Speed falls off linearly to zero over fContinousTime, e.g. at 0.75 s of 1.5 s it
                // is 72 * 0.5 = 36; the full coast adds half of rate times duration, 54.
                float fSpeed = fBaseRotateRate * (1 - fTimeCur / fContinousTime);
                fRotateCur -= fSpeed * Time.deltaTime;
                the3D_Root.RotateTheRole(fRotateCur);
            }
        }
        else if (bRightRotating)
        {
            fTimeCur += Time.deltaTime;
            if (fTimeCur > fContinousTime)
            {
                bRightRotating = false;
            }
            else
            {
                float fSpeed = fBaseRotateRate * (1 - fTimeCur / fContinousTime);
                fRotateCur += fSpeed * Time.deltaTime;
                the3D_Root.RotateTheRole(fRotateCur);
            }
        }
    }
    void LoadTop_LR()
    {
        GodBLL.ins.LoadTop_LR(null, AnchorLT2.Enum_LT_TYPE.None, objParent_RT.transform, AnchorRT2.Enum_RT_TYPE.JinBi_GouYu);
    }
    void Eff_LevelUp()
    {
        // Projects the model position to the screen with the 3D camera, then back into the world
        // through the overlay UI camera, so the effect sits over the model.
        Vector3 retularPos = camera3D.WorldToScreenPoint(the3D_Root.GetCharacterPos());
        Vector3 uiPos = camera2D_over3D.ScreenToWorldPoint(retularPos);
        obj3D_Eff.transform.position = uiPos;
        //这里进行一个保持正常角度的设置---
        Vector3 vecRotate = obj3D_Eff.transform.localPosition;
        // The local y is mirrored after placement.
        vecRotate.y = -vecRotate.y;
        obj3D_Eff.transform.localPosition = vecRotate;

        // Turning the effect off and then on makes it go through enable again, so it replays even
        // if it was already active.
        obj3D_Eff.SetActive(false);
        obj3D_Eff.SetActive(true);
    }

    /// <summary>
    /// 点击一键满级购买按钮
    /// </summary>
    public void ClickOneKeyFull()
    {
        RoleData.NSNS_FormType eForm = (RoleData.NSNS_FormType)iForm;
        string keyUnlock = strUnlock + eForm.ToString();
        // The purchase is the same in both branches; only the success callback differs, depending
        // on whether this form's unlock key exists.
        bool bUnlock = PlayerPrefs.HasKey(keyUnlock);
        //如果已经解锁，则走原来的晋级接口
        if (bUnlock)
        {
            PayALL.Pay_New(SomeCode.Enum_PayCodeType.冲客满级, ClickOneKeyFull_Success, null);
        }
        else //如果没有未解锁，则走新的接口
        {
            PayALL.Pay_New(SomeCode.Enum_PayCodeType.冲客满级, ClickOneKeyFull_Success_WithUnlock, null);
        }


    }

    private void ClickOneKeyFull_Success(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            int iFormtmp = iForm;
            // Sets the stored level straight to levelMax and saves it, then redraws and shows the
            // level-up popup for the new level.
            GodBLL.NSNS_formData[iFormtmp].level = GodBLL.NSNS_formData[iFormtmp].levelMax;
            GodBLL.NSNS_formData[iFormtmp].Save();
            DrawAttr();
            Eff_LevelUp();
            //-------做一个提示界面--------------------
            Transform levelShowObj = ConstTools.NewPrefab(Enum_PrefabName.LevelUp_ViewUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
            LevelUp_ViewUiRoot_33 script = levelShowObj.GetComponent<LevelUp_ViewUiRoot_33>();
            int levelTmp = GodBLL.NSNS_formData[iFormtmp].level;
            script.Set_LevelupShow((RoleData.NSNS_FormType)iForm, levelTmp);
        }
        else
        {
            dradevan.Tools.Debug.Log("---------------- 一键满级失败");
        }
    }

    /// <summary>
    /// Runs the unlock callback first, which writes the unlock key and re-runs Init, and then the
    /// full-level callback; each one checks result itself.
    /// </summary>
    private void ClickOneKeyFull_Success_WithUnlock(List<object> nothing, Enum_PayResult result)
    {
        Click_OneKey_Buy_Success(nothing, result);
        //-----------------------------
        ClickOneKeyFull_Success(nothing , result);
    }

    public void ClickLevelUp ()
	{
        RoleData.NSNS_FormType eForm = (RoleData.NSNS_FormType)iForm;

        // Prices are indexed by level - 1, so a level 1 form reads the price at index 0.
        int level = GodBLL.NSNS_formData[iForm].level;
        string strPrice = GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.Price_LevelUp, level - 1);
        int iPrice = int.Parse(strPrice);

        //判断teach----------
        if (TeachBLL.ins != null && level == 1)
        {
            int iFormTmp = iForm;

            GodBLL.NSNS_formData[iFormTmp].level++;
            GodBLL.NSNS_formData[iFormTmp].Save();
            DrawAttr();
            Eff_LevelUp();
            //-------做一个提示界面--------------------
            Transform levelShowObj = ConstTools.NewPrefab(Enum_PrefabName.LevelUp_ViewUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
            LevelUp_ViewUiRoot_33 script = levelShowObj.GetComponent<LevelUp_ViewUiRoot_33>();
            int levelTmp = GodBLL.NSNS_formData[iFormTmp].level;
            script.Set_LevelupShow((RoleData.NSNS_FormType)iForm, levelTmp);
            script.OnCallBack_HuaZhuangJian = DrawAttr;
            SetTransEff_active(false);
            TeachBLL.ins.NextStep();
            return;
        }
        //----------------------

        bool bCanBuy = false;
        PublicData.Enum_GoldOrDiamond ePayType = GodBLL.publicData.GetLevelUpPayType(eForm);
        if (ePayType == PublicData.Enum_GoldOrDiamond.Gold)
        {
            // JinBi_Cut's return value decides whether the purchase goes ahead.
            bCanBuy = GodBLL.publicData.JinBi_Cut(iPrice);
        }
        else if (ePayType == PublicData.Enum_GoldOrDiamond.Diamond)
        {
            int iGouYu = GodBLL.publicData.attrGouYu;
            // The diamond balance is checked here and deducted only when it covers the price.
            if (iGouYu < iPrice)
            {
                bCanBuy = false;
            }
            else
            {
                bCanBuy = true;
                GodBLL.publicData.Change_Num_XiaoZuanShi(-iPrice);
            }
        }

        if (bCanBuy)
        {
            //Buy----------
            CountTools.UM_Buy(CountTools.Enum_BuyType.升级冲客, 1, iPrice);

            int iFormTmp = iForm;
            GodBLL.NSNS_formData[iFormTmp].level++;
            GodBLL.NSNS_formData[iFormTmp].Save();
            DrawAttr();
            Eff_LevelUp();
            //-------做一个提示界面--------------------
            Transform levelShowObj = ConstTools.NewPrefab(Enum_PrefabName.LevelUp_ViewUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
            LevelUp_ViewUiRoot_33 script = levelShowObj.GetComponent<LevelUp_ViewUiRoot_33>();
            int levelTmp = GodBLL.NSNS_formData[iFormTmp].level;
            script.Set_LevelupShow((RoleData.NSNS_FormType)iForm, levelTmp);
            script.OnCallBack_HuaZhuangJian = DrawAttr;
            SetTransEff_active(false);
        }
        else if (ePayType == PublicData.Enum_GoldOrDiamond.Gold)
        {
            Transform objWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "您的金钱不足\n是否通过礼包购买", null, TuiSongLiBao);
            MessageBox.SetMessageBox_2(objWindow , MessageBox.Enum_Word_Type.否_灰色 , MessageBox.Enum_Word_Type.是 , MessageBox.Enum_Word_Type.左键背景_2 , MessageBox.Enum_Word_Type.右键背景_1);
        }
        //没有通过礼包购买，获取不了，通过钻石购买
        else
        {
            // Any other shortfall asks for diamond top-up. The shortfall is price minus balance,
            // e.g. 50 - 20 = 30, and the call fills the pay code, description and amount used by
            // BuyTheDiamond.
            int iNeedCount = iPrice - GodBLL.publicData.attrGouYu;

            string strPayDesc = string.Empty;
            GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(iNeedCount, ref ID_SomeCode_Diamond, ref strPayDesc, ref iDiamondNum);
            Transform objWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, strPayDesc, BuyTheDiamond, null);
            MessageBox.SetMessageBox_2(objWindow, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
        }
        // Except on the tutorial shortcut above, the tutorial is advanced after every attempt,
        // whether it succeeded or not.
        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }

    void BuyTheDiamond()
    {
        GodBLL.publicData.Click_Push_ZuanShi(ID_SomeCode_Diamond, CallBack_GetDiamond);
    }

    void CallBack_GetDiamond(List<object> list, Enum_PayResult result)
    {
        dradevan.Tools.Debug.Log("回调------------------");

        if (result == Enum_PayResult.Success)
        {
            // On success the amount prepared in ClickLevelUp is added, and the screen is redrawn
            // so the new balance and colours show.
            GodBLL.publicData.Change_Num_XiaoZuanShi(iDiamondNum);
            DrawAttr();
        }
        else
        {
            dradevan.Tools.Debug.Log("购买失败------------------");
        }
    }
    
    public void ClickBack()
    {
        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
        // A redirect armed through ActiveClickBack is used once instead of the main menu;
        // otherwise the main menu loads and this screen's parent object is destroyed at once.
        if (ClickBack_Teach != null)
        {
            ClickBack_Teach(this);
            ClickBack_Teach = null;
        }
        else
        {
            GodBLL.ins.LoadMainMenu();
            DestroyImmediate(transform.parent.gameObject);
        }
    }
    public void ClickArrow_1()
    {
        // Steps one index down. Below 0 it shows a notice and restores iForm, so the index never
        // leaves the range.
        iForm--;
        if (iForm < 0)
        {
            Transform objWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "尚未开放哟\n请期待", null);
            MessageBox.SetMessageBox(objWindow, MessageBox.Enum_ButtonFlash.None, "返回" , string.Empty , "UI_anniu_05" , "UI_anniu_05_2" , string.Empty , string.Empty);
            iForm++;
        }
        else
        {
            PlayRoleSound();
            Init(false);
        }
    }
    public void ClickArrow_2()
    {
        iForm++;
        // The upper limit of 6 matches the six entries of arrPosition; going past it shows a
        // notice and restores iForm.
        if (iForm >= 6)
        {
            Transform objWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "尚未开放哟\n请期待", null);
            MessageBox.SetMessageBox(objWindow, MessageBox.Enum_ButtonFlash.None, "返回", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
            iForm--;
        }
        else
        {
            PlayRoleSound();
            Init(false);
        }
    }
    public void ClickRole (GameObject objRole)
    {
        // The clicked icon's object name is its form index, the same naming IconBigger relies on;
        // a name that is not a number makes int.Parse throw.
        int index = int.Parse(objRole.name);
        if (index != iForm)
        {
            iForm = index;
            PlayRoleSound();
            Init(false);
        }
    }
    
    void DrawAttr ()
    {
        // Unity objects compare equal to null after being destroyed; this guard matters because
        // DrawAttr is also called from shop, gift-pack and level-up callbacks that may fire after
        // the screen is gone.
        if (this == null)
        {
            return;
        }

        int iForms = iForm;
        RoleData.NSNS_FormType eForm = (RoleData.NSNS_FormType)iForm;

        objTest.SetActive(false);

        // 判断是否已经解锁
        string keyUnlock = strUnlock + eForm.ToString();
        bool bUnlock = PlayerPrefs.HasKey(keyUnlock);
        int iLeft = 0;
        int iMax = 3;
        // iMax and iLeft are passed by ref with 3 and 0 as starting values; iLeft above 0 means an
        // activity currently grants this form.
        Active_Data_Static.ins.GetActive_JiangLi_FormType(eForm, ref iMax, ref iLeft);
        int level = GodBLL.NSNS_formData[iForms].level;
        // A form that is not unlocked but granted by an activity is displayed at level iMax, e.g.
        // stored level 1 with iMax 3 displays 3.
        if (bUnlock == false && iLeft > 0)
        {
            level = iMax;
        }

        // 设置 黄条/绿条是否显示
        bool b1 = bUnlock || iLeft > 0;
        if (level == 5)
        {
            b1 = false;
        }

        int iGreenLevel = level;
        if (bUnlock == false && iLeft <= 0)
        {
            iGreenLevel = 5;
        }

        SetData_OnTheBar(eForm, iGreenLevel, b1);

        //----------
        string strName = GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.Name, 0);
        labelName.text = strName;
        labelName2.text = strName;

        if (sprite_LV != null)
        {
            // The level badge sprite name is the level followed by "_e", e.g. "3_e".
            sprite_LV.spriteName = level + "_e";
        }
        //-----------------评价------
        Set_Sprite_PingJia(GodBLL.publicData.GetGradeLimit(eForm).ToString());

        string strGetJinBiTimeUpNew = "0";
        string strGetItemNumUp = "0";
        int iGetItemNumUp = int.Parse(strGetItemNumUp);
        int iGetItemNum = GodBLL.publicData.Get_JiangLi_DaoJu_Num(int.Parse(strGetJinBiTimeUpNew));


        PublicData.Enum_GoldOrDiamond ePayBuyType = GodBLL.publicData.GetBuyRolePayType(eForm);
        string strPriceBuy = GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.Price_Buy, 0);
        int iPriceBuy = int.Parse(strPriceBuy);
        int iPlayerJinBi = GodBLL.publicData.attrJinBi;
        int iPlayerGouYu = GodBLL.publicData.attrGouYu;
        if (ePayBuyType == PublicData.Enum_GoldOrDiamond.Diamond)
        {
            labelType.text = "消耗钻石：";

            // The balance is coloured red when it is below the buy price and green otherwise,
            // giving text such as "[ff0000]20[-]/50".
            string strRed = string.Empty;
            if (iPlayerGouYu < iPriceBuy)
            {
                strRed = Red(iPlayerGouYu.ToString());
            }
            else
            {
                strRed = Green(iPlayerGouYu.ToString());
            }

            label_jinbi.text = strRed + "/" + iPriceBuy;

            objJinBi.GetComponent<UISprite>().spriteName = "xiaozuanshi";
            objJinBi.SetActive(true);
            objChengJiu.SetActive(false);
        }
        else if (ePayBuyType == PublicData.Enum_GoldOrDiamond.Gold)
        {
            labelType.text = "消耗金币：";

            string strRed = string.Empty;
            if (iPlayerJinBi < iPriceBuy)
            {
                strRed = Red(iPlayerJinBi.ToString());
            }
            else
            {
                strRed = Green(iPlayerJinBi.ToString());
            }


            label_jinbi.text = strRed + "/" + iPriceBuy;

            objJinBi.GetComponent<UISprite>().spriteName = "XiaoJinBi";
            objJinBi.SetActive(true);
            objChengJiu.SetActive(false);
        }
        else
        {
            ConstTools.LogError("Big wrong!");
        }



        //---------------
        label_Drop.text = Red(iGetItemNum.ToString()) + "/" + iGetItemNumUp;
        if (iGetItemNum >= iGetItemNumUp)
        {
            label_Drop.text = Green(iGetItemNumUp.ToString()) + "/" + iGetItemNumUp;
        }
        sprite_Drop.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName(int.Parse(strGetItemNumUp));
        //--------------




        labelOneKeyFull_rmb.text = SomeCode.GetPrice(SomeCode.Enum_PayCodeType.冲客满级).ToString();
        labelOneKeyFull_text.text = SomeCode.Enum_PayCodeType.冲客满级.ToString();


        //----------------------
        PublicData.Enum_GoldOrDiamond ePayLevelUpType = GodBLL.publicData.GetLevelUpPayType(eForm);

        // At level 5 the level-up buttons are hidden and the max-level marker is shown; otherwise
        // the level-up price line and button are drawn.
        if (level == 5)
        {
            labelJinBi.text = "   [00ff00]冲客等级已满[-]";
            objIcon_jinbi.SetActive(false);
            objParent_1.SetActive(false);
            bnLevelUp.SetActive(false);
            bnLevelUp_Gray.SetActive(false);
            objLevelMax.SetActive(true);

            if (ePayLevelUpType == PublicData.Enum_GoldOrDiamond.Diamond)
            {
                labelLevelup_GoldOrDiamond.text = "消耗钻石：";
            }
            else
            {
                labelLevelup_GoldOrDiamond.text = "消耗金币：";
            }

        }
        else
        {
            objIcon_jinbi.SetActive(true);
            if (ePayLevelUpType == PublicData.Enum_GoldOrDiamond.Diamond)
            {
                // For diamond level-ups, iPlayerJinBi is reused to hold the diamond balance, so
                // the comparison and label below use the right currency.
                iPlayerJinBi = iPlayerGouYu;
                spriteLevelup_GoldOrDiamond.spriteName = "xiaozuanshi";
                labelLevelup_GoldOrDiamond.text = "消耗钻石：";

            }
            else
            {
                spriteLevelup_GoldOrDiamond.spriteName = "XiaoJinBi";
                labelLevelup_GoldOrDiamond.text = "消耗金币：";
            }

            string strRed = string.Empty;
            if (iPlayerJinBi < float.Parse(GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.Price_LevelUp, level - 1)))
            {
                strRed = Red(iPlayerJinBi.ToString());
            }
            else
            {
                strRed = Green(iPlayerJinBi.ToString());
            }


            labelJinBi.text = strRed + "/" + GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.Price_LevelUp, level - 1);


            objParent_1.SetActive(true);
            bnLevelUp.SetActive(true);
            objLevelMax.SetActive(false);

            SetTransEff_active(true);
        }

        oneKeyBuy.InitButtonData(eForm, Click_OneKey_Buy);

        GodBLL.ins.anchorRT.DrawGouYu();
        GodBLL.ins.anchorRT.DrawJinBi();
        //当前选中的冲客就是玩家正在使用的冲客时，显示已选装
        if (iForm == (int)GodBLL.formType_NSNS)
        {
            dradevan.Tools.Debug.Log("iForm =" + iForm + "，GodBLL.formType_NSNS =" + GodBLL.formType_NSNS);
            SetShow_XZ_YXZ(true);
        }
        else
        {
            SetShow_XZ_YXZ(false);
        }

        //条件：---如果解锁本身，或者活动解锁
        if ( bUnlock || iLeft > 0)
        {
            obj_yijiesuo.SetActive(true);

            //--------加载背景一二字---------------------
            string strEffName = "Eff_UI_YJMJ01";
            // The effect is looked up by name under objParent_1 and created only when it is
            // missing, so repeated redraws do not stack copies.
            transEff = objParent_1.transform.FindChild(strEffName);
            if (transEff == null)
            {
                GameObject objEff = ConstTools.NewPrefab_Effect(strEffName, objParent_1.transform);
                objEff.transform.localScale = new Vector3(1.6f, 1.5f, 1);
            }
            //--------------------------

            obj_weijiesuo.SetActive(false);

            // A form that is only activity-granted gets a grey level-up button, unless it is at
            // level 5, and shows the remaining grant count iLeft.
            if (bUnlock == false)
            {
                //正在冲客的等级是满级的时候就不显示染灰
                if (level != 5)
                {
                    bnLevelUp.SetActive(false);
                    bnLevelUp_Gray.SetActive(true);
                }

                objTest.SetActive(true);
                labelTestNum.text = iLeft.ToString();
            }
            else
            {
                bnLevelUp_Gray.SetActive(false);
            }
            
            objAfterBuy.SetActive(true);
            objBeforeBuy.SetActive(false);

            objLB_1.SetActive(true);
            oneKeyBuy.gameObject.SetActive(false);
        }
        else
        {
            obj_yijiesuo.SetActive(false);
            obj_weijiesuo.SetActive(true);
            objAfterBuy.SetActive(false);
            objBeforeBuy.SetActive(true);
            objLB_1.SetActive(false);
            oneKeyBuy.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only records the horizontal direction of the drag; the form changes when the press is
    /// released.
    /// </summary>
    void OnDrag(Vector2 v2)
    {
        if (v2.x < 0)
        {
            isLeft = true;
        }
        if (v2.x > 0)
        {
            isRight = true;
        }
    }

    void OnPress(bool isPressed)
    {
        // A leftward drag selects the next index and a rightward drag the previous one; both flags
        // are cleared after the first branch runs, so one release changes the form only once.
        if (isLeft)
        {
            if (!isPressed)
            {
                //键盘----左键方法
                ClickArrow_2();
                isLeft = false;
                isRight = false;
            }
        }
        if (isRight)
        {
            if (!isPressed)
            {
                //键盘----右键方法
                ClickArrow_1();
                isLeft = false;
                isRight = false;
            }
        }
    }
    public void OnLeftPress()
    {
        bLeftRotate = true;
        bLeftRotating = false;
        bRightRotating = false;
    }
    public void OnRightPress()
    {
        bRightRotate = true;
        bLeftRotating = false;
        bRightRotating = false;
    }
    public void OnLeftRelease()
    {
        // Releasing starts the coasting spin from time 0 in the same direction.
        bLeftRotate = false;
        bLeftRotating = true;
        fTimeCur = 0;
    }
    public void OnRightRelease()
    {
        bRightRotate = false;
        bRightRotating = true;
        fTimeCur = 0;
    }
    /// <summary>
    /// Shows the enlarged head sprite for iForm and hides the strip icon whose name equals the
    /// index, so the two are not shown together.
    /// </summary>
    void IconBigger()
    {
        int i = iForm;
        spriteSelecet.spriteName = GodBLL.publicData.GetRoleAttr((RoleData.NSNS_FormType)iForm, PublicData.Enum_RoleAttrIndex.HeadSprite, 0);
        spriteSelecet.gameObject.SetActive(true);

        for (int j = 0; j < objIcons.transform.childCount; j++)
        {
            Transform transChild = objIcons.transform.GetChild(j);
            if (transChild.name.Equals(i.ToString()))
            {
                transChild.gameObject.SetActive(false);
                break;
            }
        }
    }
    void IconSmaller()
    {
        spriteSelecet.gameObject.SetActive(false);
    }
    /// <summary>
    /// On first show the strip jumps to its target; otherwise the big sprite is hidden if the strip
    /// must move, every icon is reactivated, and a 0.5 s move is started that names IconBigger as
    /// its end callback.
    /// </summary>
    void IconCircle(bool bFirstShow)
    {
        int i = iForm;
        if (bFirstShow)
        {
            objIcons.transform.localPosition = arrPosition[i];
            IconBigger();
        }
        else
        {
            if ((arrPosition[i] - objIcons.transform.localPosition).magnitude > 0.01f)
            {
                IconSmaller();
            }

            for (int j = 0; j < objIcons.transform.childCount; j++)
            {
                objIcons.transform.GetChild(j).gameObject.SetActive(true);
            }
            iTween_Move.Method_EndCall3(arrPosition[i], 0.5f, objIcons, this.gameObject, "IconBigger");
        }
    }
    /// <summary>
    /// Slides the info panel out over 0.5 s; its end callback RightText_ComeIn redraws the data
    /// while hidden and slides it back.
    /// </summary>
    void RightText_GoOut()
    {
        iTween_Move.Method_EndCall3(posInfoOut, 0.5f, objInfo, this.gameObject, "RightText_ComeIn");
    }
    void RightText_ComeIn()
    {
        DrawAttr();
        iTween_Move.Method_EndCall3(posInfoShow, 0.5f, objInfo, this.gameObject);
    }
    public void Click_XZ()
    {
        RoleData.NSNS_FormType eForm = (RoleData.NSNS_FormType)iForm;

        // 判断是否已经解锁
        string keyUnlock = strUnlock + eForm.ToString();
        bool bUnlock = PlayerPrefs.HasKey(keyUnlock);
        //------------------------
        int iLeft = 0;
        int iMax = 3;
        Active_Data_Static.ins.GetActive_JiangLi_FormType(eForm, ref iMax, ref iLeft);
        //------看看是不是解锁了
        bool bLock = !PlayerPrefs.HasKey(keyUnlock);

        if (bLock == true && iLeft <= 0)
        {
            Transform objWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "您没有解锁这个冲客\n是否进行一键解锁", null, Click_OneKey_Buy);


            // The form's ChongKeType attribute picks the pay code shown on the buy button; an
            // unknown type logs an error and keeps the default.
            int iFormTmp = int.Parse(GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.ChongKeType, 0));

            SomeCode.Enum_PayCodeType oneKeyBuy_iapID = SomeCode.Enum_PayCodeType.终极冲客;
            switch ((Enum_ChongKeType)iFormTmp)
            {
                    //-----------------------
                case Enum_ChongKeType.ZhongJiChongKe:
                    oneKeyBuy_iapID = SomeCode.Enum_PayCodeType.终极冲客;
                    break;
                    //-----------------------
                case Enum_ChongKeType.GuanJunChongKe:
                    oneKeyBuy_iapID = SomeCode.Enum_PayCodeType.冠军冲客;
                    break;
                    //-----------------------
                default:
                    dradevan.Tools.Debug.LogError("严重错误");
                    break;
            }
            MessageBox.SetMessageBox_2(objWindow, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.元购买, MessageBox.Enum_Word_Type.左键背景_2, MessageBox.Enum_Word_Type.右键背景_1, oneKeyBuy_iapID);
        }
        else
        {
            // Equipping stores the index both in GodBLL and in PlayerPrefs under keyForm, then
            // redraws so the equipped markers move.
            GodBLL.formType_NSNS = (RoleData.NSNS_FormType)iForm;
            ConstTools.SetPlayerPrefsState(keyForm, iForm);
            DrawAttr();
            if (TeachBLL.ins != null)
            {
                TeachBLL.ins.NextStep();
            }
        }
    }
    public void Click_Help()
    {
        Transform objMessageBox_cs = ConstTools.LoadNewPrefab("V2_Message_Label", Enum_PrefabType.UI_V2, GodBLL.ins.transform);

        if (objMessageBox_cs != null)
        {
            string[] strArr = {
                                  "冲客共有三类属性：" + "\n" + "[00ffff]冲客共有属性[-]" + "\n" +  "（不同冲客的相同属性）" + "\n" +"[00ffff]冲客特殊属性[-]" + "\n" +  "（每个冲客都有一个特殊属性）" + "\n" + "[00ffff]冲客满级属性[-]" + "\n" +  "（冲客满级后的特有属性）",
                                  "[00ffff]技能持续时间：[-]" + "\n" + "增加该项可以增加技能持续时间" + "\n" + "[00ffff]金币加成：[-]" + "\n" + "增加该项可以增加获得金币加成",
                                  "[00ffff]金币双倍时间延长:[-]" + "\n" + "增加该项可以增加双倍金币道具持续时间" + "\n" + "[00ffff]磁铁时间延长:[-]" + "\n" + "增加该项可以增加磁铁道具持续时间" + "\n" + "[00ffff]技能cd减少:[-]" + "\n" + "增加该项可以减少技能CD时间" + "\n" + "[00ffff]无尽积分加成:[-]" + "\n" + "增加该项可以增加无尽积分加成" + "\n" + "[00ffff]基础速度提升:[-]" + "\n" + "增加该项可以增加提升冲客基础速度"
                              };

            objMessageBox_cs.GetComponent<Message_Label_CS>().InitLabels(strArr);
        }

    }

    public void Click_OneKey_Buy()
    {
        SomeCode.Enum_PayCodeType oneKeyBuyType;
        RoleData.NSNS_FormType eForm = (RoleData.NSNS_FormType)iForm;
        // Maps the ChongKeType attribute to a pay code; any other type logs an error and returns
        // without starting a payment.
        int iFormTmp = int.Parse(GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.ChongKeType, 0));
        switch ((Enum_ChongKeType)iFormTmp)
        {
            //-----------------------
            case Enum_ChongKeType.ZhongJiChongKe:
                oneKeyBuyType = SomeCode.Enum_PayCodeType.终极冲客;
                break;
            //-----------------------
            case Enum_ChongKeType.GuanJunChongKe:
                oneKeyBuyType = SomeCode.Enum_PayCodeType.冠军冲客;
                break;
            //-----------------------
            default:
                dradevan.Tools.Debug.LogError("严重错误");
                return;
        }
        PayALL.Pay_New(oneKeyBuyType, Click_OneKey_Buy_Success);
    }
    void Click_OneKey_Buy_Success(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            string keyUnlock = strUnlock + ((RoleData.NSNS_FormType)iForm).ToString();
            // The stored value does not matter; HasKey checks elsewhere only test whether the key
            // exists.
            PlayerPrefs.SetString(keyUnlock, strUnlock);
            PlayerPrefs.Save();

            // If no form was equipped yet, the newly bought one becomes the equipped form.
            if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength)
            {
                GodBLL.formType_NSNS = (RoleData.NSNS_FormType)iForm;
                ConstTools.SetPlayerPrefsState(keyForm, iForm);
            }
            Init(false);

            the3D_Root.LoadUnlockRoleEffect();
            //加载解锁冲客的特效：
            GameObject objUnlock = ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_Unlocksuccess.ToString(), objPanel_Over3D.transform);
            objUnlock.transform.localPosition = new Vector3(0, 0, 0);

            // For form index 2 an extra PlayerPrefs int flag is also set and saved.
            if (iForm == 2)//增加冰凌的首购标记
            {
                string _buy = "_buy";
                PlayerPrefs.SetInt(30008 + _buy, 1);
                PlayerPrefs.Save();
            }
        }
        else
        {
            dradevan.Tools.Debug.Log("----------------购买冲客失败");
        }
    }
    public void Click_UnLock()
    {
        ///----------
        RoleData.NSNS_FormType eForm = (RoleData.NSNS_FormType)iForm;
        //----------


        string strUnLockItemNum = "0";
        string strUnLockItemCost = "0";
        int iUnLockItemCost = int.Parse(strUnLockItemCost);
        int iPlayerHasItemCount = GodBLL.publicData.Get_JiangLi_DaoJu_Num(int.Parse(strUnLockItemNum));

        PublicData.Enum_GoldOrDiamond ePayBuyType = GodBLL.publicData.GetBuyRolePayType(eForm);
        string strPriceBuy = GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.Price_Buy, 0);
        int iPriceBuy = int.Parse(strPriceBuy);
        int iPlayerJinBi = GodBLL.publicData.attrJinBi;
        // Starts as the buy price and is zeroed for gold purchases; for diamond purchases
        // iPriceBuy is zeroed instead, so only one currency is checked and charged.
        int iJinBiCost = iPriceBuy;
        int iPlayerGouYu = GodBLL.publicData.attrGouYu;

        //-----------------------判断解锁冲客的类型-------------------------
        if (ePayBuyType == PublicData.Enum_GoldOrDiamond.Gold)
        {
            iJinBiCost = 0;
        }
        else if (ePayBuyType == PublicData.Enum_GoldOrDiamond.Diamond)
        {
            iPriceBuy = 0;
        }

        // Example: a diamond price of 100 with a balance of 120 passes (0 <= gold, 100 <= 120),
        // and 100 is taken through Change_Num_XiaoZuanShi. The item cost is 0, so the item check
        // always passes.
        if (iPlayerJinBi >= iPriceBuy && iPlayerGouYu >= iJinBiCost && iPlayerHasItemCount >= iUnLockItemCost)
        {
            //-----------------------判断解锁冲客的扣费类型-------------------------
            if (iPriceBuy != 0)
            {
                GodBLL.publicData.JinBi_Cut(iPriceBuy);
                CountTools.UM_Buy(CountTools.Enum_BuyType.解锁冲客, 1, iPriceBuy);
            }
            if (iUnLockItemCost != 0)
            {
                GodBLL.publicData.ChangeItemNum(int.Parse(strUnLockItemNum), -iUnLockItemCost, true);
                Enum_ItemID myType = (Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(int.Parse(strUnLockItemNum));
                CountTools.UM_UseItem(myType, iUnLockItemCost, 0);
            }

            if (iJinBiCost != 0)
            {
                GodBLL.publicData.Change_Num_XiaoZuanShi(-iJinBiCost);
            }

            string keyUnlock = strUnlock + ((RoleData.NSNS_FormType)iForm).ToString();
            PlayerPrefs.SetString(keyUnlock, strUnlock);
            PlayerPrefs.Save();

            Init(false);

            the3D_Root.LoadUnlockRoleEffect();
        }
        else
        {
            #region 通用提示购买界面
            string strOut = "您没有达到解锁冲客的条件\n是否";

            // When the conditions are not met, the box offers the form's paid purchase, with its
            // price and pay code in the text; yes calls Click_OneKey_Buy.
            SomeCode.Enum_PayCodeType eharenCodeType = GodBLL.publicData.GetRoleBuyType(eForm);//--------------------------------------------------------------
            strOut += "[ff0000]" + SomeCode.GetPrice(eharenCodeType) + "元[-]" + "购买[FF0000]" + eharenCodeType + "[-]";

            Transform objWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strOut , null, Click_OneKey_Buy);
            MessageBox.SetMessageBox_2(objWindow, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.购买 , MessageBox.Enum_Word_Type.左键背景_2, MessageBox.Enum_Word_Type.右键背景_1);
            #endregion
        }

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
		
	}
    public static void ActiveClickBack()
    {
        // After this call, the next ClickBack opens the stage selection instead of the main menu.
        ClickBack_Teach = ComeBackToSelectStage;
    }
    public static void ComeBackToSelectStage(HuaZhuangJianRoot root)
    {
        Transform objSelectStage = ConstTools.NewPrefab(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        // The select-stage prefab is created before this screen's parent is destroyed.
        DestroyImmediate(root.transform.parent.gameObject);
    }
    IEnumerator TeachStart()
    {
        // Yielding a plain value makes the coroutine wait one frame before showing the tutorial
        // group.
        yield return 1;

        TeachBLL.ShowTeach(Enum_TeachGroup.UnlockFensi);
    }
    void BuyLiBao()
    {
        PayALL.Pay_New_Give_LiBao(SomeCode.Enum_PayCodeType.挑战大礼包, CallBack_GetLiBao ,true);
    }
    void CallBack_GetLiBao(List<object> list, Enum_PayResult result)
    {
        dradevan.Tools.Debug.Log("回调------------------");

        if (result == Enum_PayResult.Success)
        {
            DrawAttr();
        }
        else
        {
            dradevan.Tools.Debug.Log("购买失败------------------");
        }
    }
    //---调用礼包UI---
    void TuiSongLiBao ()
    {
        Transform objLiBao = ConstTools.NewPrefab(Enum_PrefabName.LiBaoViewUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());

        if (objLiBao)
        {
            // The window is placed at a far-off position; its right-key event then runs DrawAttr
            // so the balances refresh after the pack is handled.
            objLiBao.localPosition = new Vector3(-6000, 6000, 0);
            new_LiBaoView_CS script = objLiBao.GetComponent<new_LiBaoView_CS>();
            script.InitLiBaoView(30006);

            script.event_Key_Right = DrawAttr;
        }
    }

    #region 关于新UI的相关展示
    void SetData_OnTheBar(RoleData.NSNS_FormType eForm, int iLevel, bool bShowYellow)
    {
        // Reads the SpeedUp_Time attribute at index iLevel - 1, e.g. index 4 for level 5, and
        // parses it as a float; a non-numeric value throws.
        string strSpeed = GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.SpeedUp_Time, iLevel - 1);

        float fBaseSpeed = float.Parse(strSpeed);

    }

    void SetNewUI_Data(int iValue_1, int iValue_2, int iValue_3, int iYellow_1, int iYellow_2, int iYellow_3)
    {

        // Only the first value is range-checked against 0 to sprite_W; an out-of-range first value
        // logs an error and leaves all bars unchanged.
        if (iValue_1 < 0 || iValue_1 > sprite_W)
        {
            dradevan.Tools.Debug.LogError("新版UI的一些基础数据---错误---------------");
            return;
        }
        dradevan.Tools.Debug.Log("preW------------" + 1);
        spriteLine_Green[0].width = iValue_1;
        spriteLine_Green[0].height = sprite_H;

        // A yellow bar is resized only when its green bar is below the full width of 250; a full
        // green bar leaves its yellow bar as it was.
        if (iValue_1 < sprite_W)
        {
            spriteLine_Yellow[0].width = iYellow_1;
            spriteLine_Yellow[0].height = sprite_H;
        }
        

        spriteLine_Green[1].width = iValue_2;
        spriteLine_Green[1].height = sprite_H;
        if (iValue_2 < sprite_W)
        {
            spriteLine_Yellow[1].width = iYellow_2;
            spriteLine_Yellow[1].height = sprite_H;
        }
        
        spriteLine_Green[2].width = iValue_3;
        spriteLine_Green[2].height = sprite_H;
        if(iValue_3 < sprite_W)
        {
            spriteLine_Yellow[2].width = iYellow_3;
            spriteLine_Yellow[2].height = sprite_H;
        }
    }

    void JudgeLock (bool isOk)
    {
        // Shows the same two opposite states that DrawAttr sets at its end: the unlocked-form
        // group, or the one-key buy button.
        if (isOk == true)
        {
            objLB_1.SetActive(true);
            oneKeyBuy.gameObject.SetActive(false);
        }
        else
        {
            objLB_1.SetActive(false);
            oneKeyBuy.gameObject.SetActive(true);
        }
    }


    #endregion

    /// <summary>
    /// 设置升级按钮（+加急动画）是否显示
    /// </summary>
    /// <param name="b"></param>
    public void SetTransEff_active(bool b)
    {
        // Does nothing until the effect has been found; DrawAttr is where transEff is looked up.
        if (transEff != null)
        {
            transEff.gameObject.SetActive(b);
        }
    }
    /// <summary>
    /// 玩家的冲客在切换
    /// 播放选择冲客的角色语音
    /// </summary>
    private void PlayRoleSound()
    {
        // Pauses the previous voice only while its object and component are active, so clips do
        // not overlap when switching quickly.
        if (soundRole != null && soundRole.gameObject.activeSelf && soundRole.enabled)
        {
            soundRole.Pause();
        }
        Enum_SoundEffect mySound = PublicData.GetRoleSound((RoleData.NSNS_FormType)iForm);
        // Forms without a voice return here, leaving soundRole pointing at the paused previous
        // clip.
        if (mySound == Enum_SoundEffect.None)
        {
            return;
        }
        soundRole = SoundManager.PlayerSoundEffect(strPoolName, mySound);
    }
    string Green(string str)
    {
        // Wraps text in the colour tags used by these UILabels; "[-]" ends the colour.
        return "[00ff00]" + str + "[-]";
    }
    string Red(string str)
    {
        return "[ff0000]" + str + "[-]";
    }

    /// <summary>
    /// 设置评价
    /// </summary>
    /// <param name="str"></param>
    void Set_Sprite_PingJia(string str)
    {
        obj_PingJia.SetActive(true);
        sprite_pingjia.spriteName = str;
        // MakePixelPerfect resizes the sprite to its native pixel size, because its name, and so
        // its size, changes with the form.
        sprite_pingjia.MakePixelPerfect();
    }
}

/*
 * Lets the player page through character forms and see, for the shown form, its lock state, name,
 * unlock or upgrade cost, speed grade and up to two skill descriptions, and lets them select,
 * unlock, level up or buy it. The shared state is iForm: the arrow clicks and drag gestures move
 * it, Init re-renders the 3D character for it, and DrawAttr redraws every panel by calling
 * SetLabel_JinBi_Key, Init_Data_JiNeng and ShowMiniTeach. A form counts as unlocked when a
 * PlayerPrefs key made of "Unlock_" plus the form name exists. A positive trial value from
 * Active_Data_Static makes a locked form usable at a fixed level. Awake must run InitTeach before
 * Start, because Start reads the saved form only when the tutorial did not take over. Paid actions
 * go through PayALL callbacks, which write PlayerPrefs or form data and then redraw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class V2_UIRoot_ChongKeView_CS : MonoBehaviour {
    public GameObject obj_RT;   // 渲染脚本的物体
    public Role3D the3D_Root;          // 渲染的脚本
    /// <summary>
    /// Index of the form on screen. It is cast to RoleData.NSNS_FormType and used to index
    /// GodBLL.NSNS_formData and arrRolePoint, so it must stay in range; the arrow handlers keep it
    /// within 0 to 5.
    /// </summary>
    int iForm = 0;
    public GameObject objPanel_Over3D;
    public GameObject objSelectGou;
    public GameObject obj_Lock;
    public UILabel labelName;
    public GameObject[] arrRolePoint;
    public UISprite sprSpeedGrade;
    public GameObject objHandBack;
    public GameObject objHandRightArraw;
    /// <summary>
    /// Pool name that PlayRoleSound passes to SoundManager; it is set in Awake, before Start plays
    /// the first voice line.
    /// </summary>
    private string strPoolName;
    public Transform transEffectParent;

    public GameObject objDescribe;
    public UILabel labelDescribe;

    /// <summary>
    /// Set by InitTeach when the fan-unlock tutorial takes over, so that Start keeps iForm at 0
    /// instead of loading the saved selection.
    /// </summary>
    bool bInitTeach = false;
    private void Awake() {
        strPoolName = Enum_PoolName.SoundRoleTalk.ToString();
        ObjectManager.LoadPrefab(Enum_PoolName.God.ToString(), "Pool_SoundRoleTalk", transform);
        GodBLL.SetRenderSetting(Enum_RenderSetting.SelectHero);

        // Called in Awake so that bInitTeach is already decided when Start checks it.
        InitTeach();
    }

    void Start() {

        if (!bInitTeach) {
            // The currently selected form becomes the first page shown; EnumLength means no form
            // is selected, so the view falls back to page 0.
            GodBLL.CheckFormType();
            iForm = (int)GodBLL.formType_NSNS;
            if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength) {
                iForm = 0;
            }
        }
        GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.我的冲客);

        // The voice line is started before the first draw, and both use the iForm chosen above.
        PlayRoleSound();
        Init_V2_UIRoot_ChongKeView();
    }

    public void Init_V2_UIRoot_ChongKeView() {
        Init(true);
    }

    #region 初始化
    /// <summary>
    /// On the first show ShowCharacter gets no index, so Role3D picks the model itself; later calls
    /// pass iForm so the model follows the page. Both paths then redraw the panels.
    /// </summary>
    private void Init(bool bFirstShow) {

        if (bFirstShow) {
            the3D_Root.ShowCharacter();
            DrawAttr();
        } else {
            the3D_Root.ShowCharacter(this.iForm);
            DrawAttr();
        }
    }

    /// <summary>
    /// Runs only when the tutorial PlayerPrefs state is not 1 and
    /// ConstValue.prefab_StageStar_fenjie[1] is not 9. It forces page 0 and clears the selection to
    /// EnumLength. If the player does not own Nvchongke, the tutorial panel is shown. Otherwise the
    /// tutorial is marked done and jumps to step 1 of UnlockFensi.
    /// </summary>
    private void InitTeach() {
        string strKeyShowTeachFenSi = Enum_PlayerPrefsKey.KeyTeachOpenFenSi.ToString();
        int open = dradevan.Tools.ConstValue.prefab_StageStar_fenjie[1];
        if (ConstTools.GetPlayerPrefsState(strKeyShowTeachFenSi) != 1 && open != 9) {
            bInitTeach = true;
            iForm = 0;
            GodBLL.formType_NSNS = RoleData.NSNS_FormType.EnumLength;

            if (!GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Nvchongke)) {
                GodBLL.ins.ShowTeach_SpanPanel(Enum_TeachGroup.UnlockFensi);
                return;
            } else {
                ConstTools.SetPlayerPrefsState(strKeyShowTeachFenSi, 1);
                TeachBLL.ShowTeach_AtStep(Enum_TeachGroup.UnlockFensi, 1);
                return;
            }
        }
    }

    /// <summary>
    /// Key prefix for unlock flags. Only the existence of "Unlock_"+form name is checked;
    /// Click_UnLock and Click_OneKey_Buy_Success write it with the prefix itself as the value.
    /// </summary>
    private string strUnlock = "Unlock_";
    /// <summary>
    /// PlayerPrefs state key that stores the selected form index, written on selection and on the
    /// first purchase.
    /// </summary>
    string keyForm = Enum_PlayerPrefsKey.KeyUseForm.ToString();
    private void DrawAttr() {
        // Unity's overloaded equality reports a destroyed component as null, so a pay callback
        // arriving after DestroyMyself returns here instead of touching destroyed widgets.
        if (this == null) {
            return;
        }
        int iForm_int = this.iForm;
        RoleData.NSNS_FormType theType = (RoleData.NSNS_FormType)this.iForm;
        string str = strUnlock + theType.ToString();
        bool bYiJing = PlayerPrefs.HasKey(str);
        int hasActive = 0;
        // These defaults stay in place unless GetActive_JiangLi_FormType overwrites them through
        // ref; hasActive > 0 marks a trial.
        int restLevel = 3;// 剩余等级
        Active_Data_Static.ins.GetActive_JiangLi_FormType(theType, ref restLevel, ref hasActive);
        int theLevel = GodBLL.NSNS_formData[iForm_int].level;
        // A trial on a locked form shows the trial level instead of the stored level. For example,
        // a locked form with hasActive 1 and restLevel 3 displays level 3 whatever NSNS_formData
        // holds.
        if (!bYiJing && hasActive > 0) {
            theLevel = restLevel;
        }
        // The maximum level comes from the attribute table as text and is parsed, so a non-numeric
        // entry throws FormatException.
        int iMaxLevel = int.Parse(GodBLL.publicData.GetRoleAttr(theType, PublicData.Enum_RoleAttrIndex.MaxLevel));
        // 显示当前选择的勾
        if (GodBLL.formType_NSNS == theType) {
            objSelectGou.SetActive(true);
        } else {
            objSelectGou.SetActive(false);
        }

        // The lock is hidden for unlocked and trial forms. GetDescribeOfSkill reads
        // obj_Lock.activeSelf later, so this state must be set before Init_Data_JiNeng runs.
        if (bYiJing || hasActive > 0) {
            obj_Lock.SetActive(false);
        } else {
            obj_Lock.SetActive(true);
        }

        // 名字
        string theName = GodBLL.publicData.GetRoleAttr(theType, PublicData.Enum_RoleAttrIndex.Name);
        // A trial form gets the "试用." prefix before its name; an owned form shows the plain name.
        if (hasActive > 0 && !bYiJing) {
            labelName.text = "试用." + theName;
        } else {
            labelName.text = theName;
        }
        // 下面的点
        foreach (var one in arrRolePoint) {
            one.SetActive(false);
        }
        arrRolePoint[iForm_int].SetActive(true);

        // 金币和解锁
        SetLabel_JinBi_Key(theType, bYiJing, theLevel, iMaxLevel);

        // 设置速度等级
        Enum_SpeedGrade speed = GodBLL.publicData.GetSpeedLimit(theType);
        sprSpeedGrade.spriteName = speed.ToString();
        labelDescribe.text = GodBLL.publicData.GetRoleAttr(theType, PublicData.Enum_RoleAttrIndex.ChongkeDescribe_Main);


        //如果当前解锁了 则改变技能描述
        Init_Data_JiNeng(theType, bYiJing, theLevel, iMaxLevel);
        //### 小手
        ShowMiniTeach();
    }

    [HideInInspector]
    public int iJiNeng_DengJi_1 = 1;   // 限制技能描述字符串长度 的 等级 初始大小
    [HideInInspector]
    public int iJiNeng_DengJi_2 = 1;   // 限制技能描述字符串长度 的 等级 初始大小
    public UILabel label_JinBi;      // 金币 数字文本
    public UILabel label_not_JinBi;  // 本冲客 无法用金钱购买 是 什么文本
    public UISprite payIcon;              // 金钱还是钻石
    public GameObject bnLevelUp;      // 升级按键
    public GameObject bnUnlockRole;  // 点击解锁冲客
    public GameObject bnLevelMax;   // 满级
    /// <summary>
    /// Cost computed in SetLabel_JinBi_Key and kept in a field so the second switch can compare it
    /// with i_jinbi_my.
    /// </summary>
    private int i_jinbi_xiaohao;    // 金币消耗
    private int i_jinbi_my;         // 自己拥有的金币

    public GameObject[] obj_JiNeng;            // 技能 无技能时 描述文本替换

    public GameObject[] obj_JiNeng_DengJi_1;   // 技能等级 黄 
    public GameObject[] obj_JiNeng_DengJi_2;   // 技能等级 黄
    public GameObject[] obj_JiNeng_DengJiBack_1;   // 技能等级 红 
    public GameObject[] obj_JiNeng_DengJiBack_2;   // 技能等级 红
    public UISprite[] sprite_JiNeng_Icon;     // 技能的图片
    public UILabel[] label_JiNeng_Name;      // 技能的名字
    public UILabel[] label_JiNeng_Text;      // 技能的描述文本

    public GameObject obj_PingJia;           // 速度评价
    public UISprite  sprite_pingjia;         // 评价图片

    public void SetTransEff_active(bool b)
    {
    }

    // 初始化金币 显示的值 和 解锁 
    private void SetLabel_JinBi_Key(RoleData.NSNS_FormType theFormType, bool bUnlock, int iLevel, int iLevelMax) {
        // theGOD starts at None and is set only in the branches that reach the switches. An
        // unlocked form at max level returns early, and the switches then use it to pick a balance
        // and a label.
        PublicData.Enum_GoldOrDiamond theGOD = PublicData.Enum_GoldOrDiamond.None;
        label_JinBi.gameObject.SetActive(true);
        payIcon.gameObject.SetActive(true);
        label_not_JinBi.gameObject.SetActive(false);
        // For an unlocked form, the upgrade buttons are shown and the unlock button is hidden.
        if (bUnlock) {
            bnLevelUp.SetActive(true);      // 升级按键
            bnLevelMax.SetActive(true);     // 已经满级
            bnUnlockRole.SetActive(false);  // 点击解锁的按键
            // At max level (for example level 5 of 5) the buttons, price and icon are all hidden,
            // and the method returns before either switch.
            if (iLevel == iLevelMax) {
                bnLevelUp.SetActive(false);
                bnLevelMax.SetActive(false);
                label_JinBi.gameObject.SetActive(false);
                payIcon.gameObject.SetActive(false);
                return;
            } else {
                // 获取 下一级 所要的金额  得到的字符串
                i_jinbi_xiaohao = int.Parse(GodBLL.publicData.GetRoleAttr(theFormType, PublicData.Enum_RoleAttrIndex.Price_LevelUp, iLevel - 1));
                // 获取当前要消耗的金币类型
                int type = int.Parse(GodBLL.publicData.GetRoleAttr(theFormType, PublicData.Enum_RoleAttrIndex.Type_LevelUp));
                // The next-level price is read at index iLevel-1, so a form at level 1 reads entry
                // 0, which is the price of going from level 1 to level 2.
                theGOD = (PublicData.Enum_GoldOrDiamond)type;  // 金币 还是钻石
            }
        } else {
            // A locked form (trial included) shows only the unlock button and is priced from
            // Price_Buy entry 0.
            bnLevelUp.SetActive(false);
            bnLevelMax.SetActive(false);
            bnUnlockRole.SetActive(true);
            // 获取解锁角色 消耗的金币   得到的字符串
            i_jinbi_xiaohao = int.Parse(GodBLL.publicData.GetRoleAttr(theFormType, PublicData.Enum_RoleAttrIndex.Price_Buy, 0));
            // 获取要消耗的金币类型
            int type = int.Parse(GodBLL.publicData.GetRoleAttr(theFormType, PublicData.Enum_RoleAttrIndex.Type_Buy, 0));
            theGOD = (PublicData.Enum_GoldOrDiamond)type;  // 金币 还是钻石
        }

        // 金钱图标
        payIcon.gameObject.SetActive(true);
        // 已经拥有的金币
        switch (theGOD) {
            // This switch picks the balance to compare and the icon to show. LoginGet and
            // StarUnlock swap the price for a text label. A type that no case covers keeps
            // i_jinbi_my from the previous draw.
            case PublicData.Enum_GoldOrDiamond.Gold: {
                    i_jinbi_my = GodBLL.publicData.attrJinBi;
                    payIcon.spriteName = "jinbi";
                }
                break;
            case PublicData.Enum_GoldOrDiamond.Diamond: {
                    i_jinbi_my = GodBLL.publicData.attrGouYu;
                    payIcon.spriteName = "TB_baoshi";
                }
                break;
            case PublicData.Enum_GoldOrDiamond.RolePiece: {
                    i_jinbi_my = GodBLL.publicData.GetItemNum(Enum_ItemID.FenSiSuiPian);
                    payIcon.spriteName = "RolePiece";
                }
                break;
            case PublicData.Enum_GoldOrDiamond.LoginGet: {
                    payIcon.gameObject.SetActive(false);
                    label_not_JinBi.gameObject.SetActive(true);
                    label_JinBi.gameObject.SetActive(false);
                }
                break;
            case PublicData.Enum_GoldOrDiamond.StarUnlock:
            {
                payIcon.gameObject.SetActive(false);
                label_not_JinBi.gameObject.SetActive(true);
                label_JinBi.gameObject.SetActive(false);
                }
                break;
        }
        // 显示在界面上的值 要消耗的金币
        switch (theGOD) {
            case PublicData.Enum_GoldOrDiamond.Gold:
            case PublicData.Enum_GoldOrDiamond.Diamond:
            case PublicData.Enum_GoldOrDiamond.RolePiece:
                // The label uses NGUI colour markup. Owning 300 against a cost of 500 gives
                // "[ff0000]300[-]/500", with the balance in red; owning enough gives green.
                if (i_jinbi_my >= i_jinbi_xiaohao) {
                    label_JinBi.text = "[00ff00]" + i_jinbi_my + "[-]" + "/" + i_jinbi_xiaohao;
                } else {
                    label_JinBi.text = "[ff0000]" + i_jinbi_my + "[-]" + "/" + i_jinbi_xiaohao;
                }
                break;
            case PublicData.Enum_GoldOrDiamond.LoginGet:
                label_not_JinBi.text = "第二日登陆赠送";
                break;
            case PublicData.Enum_GoldOrDiamond.StarUnlock:
                label_not_JinBi.text = "星级解锁";
                break;
        }
    }
    // 初始化 技能部分    技能不能都加载 需要根据当前等级 截取 字符串
    private void Init_Data_JiNeng(
        RoleData.NSNS_FormType theFormType, bool bUnlock, int iLevel, int iLevelMax) {

        // Background slots for both skill rows are lit up to the max level. The loop is bounded by
        // obj_JiNeng_DengJi_1.Length, so both Back arrays must be at least that long.
        for (int i = 0; i < obj_JiNeng_DengJi_1.Length; i++) {
            if (i < iLevelMax) {
                obj_JiNeng_DengJiBack_1[i].SetActive(true);
                obj_JiNeng_DengJiBack_2[i].SetActive(true);
            } else {
                obj_JiNeng_DengJiBack_1[i].SetActive(false);
                obj_JiNeng_DengJiBack_2[i].SetActive(false);
            }
        }
        // Filled pips for skill 1 are lit up to the current level. At level 2 of 4, slots 0–1 are
        // filled and slots 0–3 show backgrounds.
        for (int i = 0; i < obj_JiNeng_DengJi_1.Length; i++) {
            if (i < iLevel) {
                obj_JiNeng_DengJi_1[i].SetActive(true);
            } else {
                obj_JiNeng_DengJi_1[i].SetActive(false);
            }
        }

        string skillStr_1 = GodBLL.publicData.GetRoleAttr(theFormType, PublicData.Enum_RoleAttrIndex.Skill_ID_1);
        // With no first skill, every pip lit by the loop above is turned off again, and a "无" name
        // with a placeholder icon is shown.
        if (string.IsNullOrEmpty(skillStr_1)) {
            // 如果为空
            for (int i = 0; i < obj_JiNeng_DengJi_1.Length; i++) {
                obj_JiNeng_DengJi_1[i].SetActive(false);
            }
            label_JiNeng_Name[0].text = "无";
            label_JiNeng_Text[0].text = string.Empty;
            sprite_JiNeng_Icon[0].spriteName = "icon_bg_3";
        } else {
            // The skill ID is parsed as an index into List_Skill_Data. In its fields, [1] is the
            // name and [7] the icon sprite; GetDescribeOfSkill reads [2] through [6].
            string[] strSkillData = GodBLL.publicData.List_Skill_Data[int.Parse(skillStr_1)].strStageStarData;
            label_JiNeng_Name[0].text = strSkillData[1];
            label_JiNeng_Text[0].text = GetDescribeOfSkill(strSkillData, theFormType, bUnlock, iLevel, iLevelMax);
            sprite_JiNeng_Icon[0].spriteName = strSkillData[7];
        }


        string skillStr_2 = GodBLL.publicData.GetRoleAttr(theFormType, PublicData.Enum_RoleAttrIndex.Skill_ID_2);
        // With no second skill, its row is hidden and the form's general description shows in its
        // place; otherwise the description is hidden.
        if (string.IsNullOrEmpty(skillStr_2)) {
            // 如果为空 激活上面的物体
            obj_JiNeng[1].SetActive(false);
            objDescribe.SetActive(true);
        } else {
            obj_JiNeng[1].SetActive(true);
            objDescribe.SetActive(false);

            for (int i = 0; i < obj_JiNeng_DengJi_2.Length; i++) {
                if (i < iLevel) {
                    obj_JiNeng_DengJi_2[i].SetActive(true);
                } else {
                    obj_JiNeng_DengJi_2[i].SetActive(false);
                }
            }

            string[] strSkillData = GodBLL.publicData.List_Skill_Data[int.Parse(skillStr_2)].strStageStarData;
            label_JiNeng_Name[1].text = strSkillData[1];
            label_JiNeng_Text[1].text = GetDescribeOfSkill(strSkillData, theFormType, bUnlock, iLevel, iLevelMax);
            sprite_JiNeng_Icon[1].spriteName = strSkillData[7];
        }

    }
    // 根据当前等级 获取 技能描述Str
    private string GetDescribeOfSkill(string[] strData_, RoleData.NSNS_FormType theFormType,
        bool bUnlock, int iLevel, int iLevelMax) {
        // A locked form with no trial shows the static text in field [3] and skips the level
        // formula entirely.
        if (obj_Lock.activeSelf) {
            return strData_[3];
        }
        int level = iLevel;
        // Reaching here while not unlocked means the lock is hidden by a trial, so the trial level
        // replaces iLevel. A missing trial is only logged, and restLevel's default of 3 is then
        // used.
        if (!bUnlock) {
            int hasActive = 0;
            int restLevel = 3;// 剩余等级
            Active_Data_Static.ins.GetActive_JiangLi_FormType(theFormType, ref restLevel, ref hasActive);
            if (hasActive <= 0) {
                ConstTools.LogError("严重错误");
            }
            level = restLevel;
        }
        // Field [2] is a template with a single 'X' placeholder. For example, "Speed +X%" splits
        // into "Speed +" and "%", and the number goes between the two parts.
        string pattern = strData_[2];          // 获取 公式
        string[] reArr = pattern.Split('X');
        if (reArr.Length != 2) {
            ConstTools.LogError("严重错误");
        }
        string number1 = string.Empty;


        // At max level, field [6] gives a fixed display value. An empty value or "k" falls through
        // to the formula below.
        if (level == iLevelMax) {
            number1 = strData_[6]; // 满级显示 满级 数值
        }
        // The linear formula is a + b*(level-1), with a and b from fields [4] and [5]. With a=10,
        // b=5 and level 3 this gives 20, so the text reads "Speed +20%".
        if (string.IsNullOrEmpty(number1) || number1 == "k") {
            int a = int.Parse(strData_[4]);
            int b = int.Parse(strData_[5]);
            number1 = (a + b * (level - 1)).ToString();
        }
        string strfull_ = reArr[0] + number1 + reArr[1];
        return strfull_;

    }

    /// <summary>
    /// Shows the rating sprite. MakePixelPerfect resizes the sprite to its native pixel size, so
    /// sprites of different sizes display correctly.
    /// </summary>
    private void Set_Sprite_PingJia(string str) {
        obj_PingJia.SetActive(true);
        sprite_pingjia.spriteName = str;
        //设置下尺寸
        sprite_pingjia.MakePixelPerfect();
    }

    //##### 显示 或 关闭  小手
    private void ShowMiniTeach() {
        // The hand hint is driven by a PlayerPrefs state. Below 1 it shows nothing, 1 shows the
        // back-button hand and 2 shows the right-arrow hint. Click_Select_Gou sets 1, Click_Back
        // moves 1 to 2, and Click_Right_Arrow moves 2 to 3.
        objHandRightArraw.SetActive(false);
        string strHandKey = Enum_PlayerPrefsKey.KeyMiniTeachChongkeView.ToString();
        int iHandState = ConstTools.GetPlayerPrefsState(strHandKey);
        if (iHandState < 1) {
            return;
        }
        if (iHandState == 1) {
            objHandBack.SetActive(true);
        } else if (iHandState == 2) {
            objHandRightArraw.SetActive(true);
        }
    }
    #endregion

    #region 点击事件
    // 前往菲涅物语 切换角色
    public void Click_Select_Gou() {
        Debug.Log("点击 选择当前 冲客----是否勾:");

        RoleData.NSNS_FormType nsnsForm = (RoleData.NSNS_FormType)iForm;
        string ss = strUnlock + nsnsForm.ToString();
        bool bYiJing = PlayerPrefs.HasKey(ss);
        int hasActive = 0;
        int restLevel = 3;// 剩余等级
        Active_Data_Static.ins.GetActive_JiangLi_FormType(nsnsForm, ref restLevel, ref hasActive);
        // A form that is neither unlocked nor on trial cannot be selected, so the click is sent to
        // the unlock flow instead.
        if (!PlayerPrefs.HasKey(ss)) {
            if (hasActive <= 0) {
            // 该角色尚未解锁  点击 选择角色装饰框  调用解锁
                Click_UnLock();
                return;
            }
        }

        // The selection is stored both in GodBLL and in PlayerPrefs under keyForm, then redrawn so
        // the check mark moves.
        GodBLL.formType_NSNS = (RoleData.NSNS_FormType)iForm;
        ConstTools.SetPlayerPrefsState(keyForm, iForm);
        DrawAttr();
        // 教学
        if (TeachBLL.ins != null) {
            //##### 若 今日之后打开 则将 状态设置为点击状态
            string strHandKey = Enum_PlayerPrefsKey.KeyMiniTeachChongkeView.ToString();
            int iHandState = ConstTools.GetPlayerPrefsState(strHandKey);
            // The first selection while a tutorial is active starts the hand hint at state 1 and
            // redraws, so ShowMiniTeach shows it at once.
            if (iHandState < 1) {
                ConstTools.SetPlayerPrefsState(strHandKey, 1);
                DrawAttr();
            }
            //#####
            TeachBLL.ins.NextStep();
        }
    }

    //上一个
    public void Click_Left_Arrow() {
        Debug.Log("点击 左箭头");
        // At page 0 the decrement is undone and the method returns, so no sound plays and nothing
        // is redrawn.
        iForm = iForm - 1;
        if (iForm < 0) { iForm++; return; }
        PlayRoleSound();
        Init(false);
    }
    //下一个
    public void Click_Right_Arrow() {
        // The hand hint advances from 2 to 3 before the bounds check, so this happens even when
        // already on the last page.
        string strHandKey = Enum_PlayerPrefsKey.KeyMiniTeachChongkeView.ToString();
        int iHandState = ConstTools.GetPlayerPrefsState(strHandKey);
        if (iHandState == 2) {
            ConstTools.SetPlayerPrefsState(strHandKey, 3);
        }
        Debug.Log("点击 右箭头");
        iForm = iForm + 1;
        // Pages run from 0 to 5. From page 5 the increment gives 6, which is undone, and the
        // method returns without redrawing.
        if (iForm >= 6) { iForm--; return; }
        PlayRoleSound();
        Init(false);
    }
    // 属性界面
    public void Click_ShuXing() {
        Debug.Log("加载属性界面");
        Transform trans = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_ShuXingView.ToString(), Enum_PrefabType.UI_V2, null);
        // The new view's transform is placed at x = -5000 right after it is created.
        trans.localPosition = new Vector3(-5000, 0, 0);
    }

    // 解锁 或 升级 按键
    public void Click_JieSuo_ShengJi() {
        Debug.Log("解锁或者升级的按键  自己判断吧");
    }

    // 帮助按钮
    public void Click_Help() {
        Transform t = ChangeView.ShowView("V2_Message_Label", Enum_PrefabType.UI_V2);
        if (t != null) {
            // The help text is passed as a one-element array to Message_Label_CS.InitLabels.
            string[] thestr = { "属性共有9种，每个冲客都有1或2个属性：\n[00ffff]磁铁冲刺:[-]\n冲刺时触发磁铁效果\n[00ffff]自动记录仪:[-]\n游戏中自动使用记录仪（免费）\n[00ffff]贪婪冲刺:[-]\n冲刺时触发金币双倍效果\n[00ffff]护盾冲刺:[-]\n冲刺触发护盾效果\n[00ffff]长时冲刺:[-]\n冲刺时间更长\n[00ffff]多重加速:[-]\n拥有更多的冲刺次数\n[00ffff]自动高级冲刺:[-]\n无尽模式自动使用高级冲刺（免费）\n[00ffff]补时冲刺:[-]\n冲刺时会增加时间\n[00ffff]增加道具时间:[-]\n延长道具持续时间" };
            Message_Label_CS com = t.GetComponent<Message_Label_CS>();
            if (com != null) {
                com.InitLabels(thestr);
            }
        }


    }

    // 返回按键
    public void Click_Back() {
        string strHandKey = Enum_PlayerPrefsKey.KeyMiniTeachChongkeView.ToString();
        int iHandState = ConstTools.GetPlayerPrefsState(strHandKey);
        // Leaving with the hand hint at state 1 moves it to 2, so the next visit shows the
        // right-arrow hint.
        if (iHandState == 1) {
            ConstTools.SetPlayerPrefsState(strHandKey, 2);
        }
        // The main menu is requested first, and then this view is destroyed immediately.
        GodBLL.ins.LoadMainMenu();
        DestroyMyself();
    }
    void DestroyMyself() {
        // Unity's bool conversion is false for a destroyed object, so a second call does nothing.
        if (this.gameObject) {
            DestroyImmediate(gameObject);
        }
    }

    #endregion

    /// <summary>
    /// Set by OnDrag and used on release to decide the page direction.
    /// </summary>
    bool isLeft = false;
    bool isRight = false;
    /// <summary>
    /// Called by the UI event system with the drag delta. Only the sign of x matters, and a pure
    /// vertical drag sets neither flag.
    /// </summary>
    void OnDrag(Vector2 v2) {
        if (v2.x < 0) {
            isLeft = true;
        } else if (v2.x > 0) {
            isRight = true;
        }
    }

    /// <summary>
    /// On release, a leftward drag goes to the next form and a rightward drag to the previous one.
    /// isLeft is checked first if both flags were set, and both flags are cleared. A press with no
    /// drag does nothing.
    /// </summary>
    void OnPress(bool isPressed) {
        if (isLeft) {
            if (isPressed == false) {
                Click_Right_Arrow();
                isLeft = false;
                isRight = false;
            }
        } else if (isRight) {
            if (isPressed == false) {
                Click_Left_Arrow();
                isLeft = false;
                isRight = false;
            }
        }
    }


    #region   购买解锁升级

    public void ClickOneKeyFull() {
        string str = "是否花费[ff0000]" +  "12元[-]" + "购买" + "[ff0000]" + "冲客满级" + "[-]";
        // The confirmation's yes button leads to ClickOneKeyFull_, which starts the payment.
        Transform boxT = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, str, new MessageBox.ButtonYesEvent1(ClickOneKeyFull_),null );
        MessageBox.SetMessageBox_2(boxT, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
    }
    /// <summary>
    /// The success handler is chosen by unlock state, so buying max level for a locked form also
    /// unlocks it.
    /// </summary>
    public void ClickOneKeyFull_() {
        RoleData.NSNS_FormType nsnsForm = (RoleData.NSNS_FormType)iForm;
        string ss = strUnlock + nsnsForm.ToString();
        bool bYiJing = PlayerPrefs.HasKey(ss);
        if (bYiJing) {
            PayALL.Pay_New(SomeCode.Enum_PayCodeType.冲客满级, new PayALL.CallBack(ClickOneKeyFull_Success));
        } else {
            PayALL.Pay_New(SomeCode.Enum_PayCodeType.冲客满级, new PayALL.CallBack(ClickOneKeyFull_Success_WithUnlock));
        }
    }
    void ClickOneKeyFull_Success(List<object> nothing, Enum_PayResult result) {
        if (result == Enum_PayResult.Success) {
            int theIndex = iForm;
            // The form jumps straight to levelMax and is saved before the redraw and effects.
            GodBLL.NSNS_formData[theIndex].level = GodBLL.NSNS_formData[theIndex].levelMax;
            GodBLL.NSNS_formData[theIndex].Save();
            DrawAttr();

            Eff_LevelUp();

            ShowEffect_LevelUp();
        } else {
            Debug.Log("---------------- 一键满级失败");
        }
    }
    /// <summary>
    /// The unlock handler runs first, then the max-level handler; each checks result on its own.
    /// </summary>
    void ClickOneKeyFull_Success_WithUnlock(List<object> nothing, Enum_PayResult result) {
        Click_OneKey_Buy_Success(nothing,result);
        ClickOneKeyFull_Success(nothing, result);
    }

    // 点击 升级按键
    public void ClickLevelUp() {
        // The price is read at index level-1, the same entry SetLabel_JinBi_Key shows, and it is
        // parsed before the tutorial check.
        RoleData.NSNS_FormType theFormType = (RoleData.NSNS_FormType)iForm;
        int iThisLevel = GodBLL.NSNS_formData[iForm].level;
        string strPriceLevelUp = GodBLL.publicData.GetRoleAttr(theFormType, PublicData.Enum_RoleAttrIndex.Price_LevelUp, iThisLevel - 1);// 金额
        int theJinBi = int.Parse(strPriceLevelUp);

        if (TeachBLL.ins != null) {  // 教学升级 特殊处理
            // During the tutorial the upgrade from level 1 is free, and the method returns before
            // the currency refresh at the end.
            if (iThisLevel == 1) {
                int theIndex = iForm;
                GodBLL.NSNS_formData[theIndex].level++;
                GodBLL.NSNS_formData[theIndex].Save();
                DrawAttr();
                Eff_LevelUp();
                SetTransEff_active(false);
                TeachBLL.ins.NextStep();
                return;
            }
        }
        bool bChangeSucceed = false;
        // Gold goes through JinBi_Cut, which reports success. Diamonds are checked against
        // attrGouYu and then deducted. Any other type leaves bChangeSucceed false and leads to the
        // diamond prompt below.
        PublicData.Enum_GoldOrDiamond type = GodBLL.publicData.GetLevelUpPayType(theFormType);
        if (type == PublicData.Enum_GoldOrDiamond.Gold) {
            bChangeSucceed = GodBLL.publicData.JinBi_Cut(theJinBi);
        } else if (type == PublicData.Enum_GoldOrDiamond.Diamond) {

            int iHas = GodBLL.publicData.attrGouYu;
            if (iHas < theJinBi) {
                bChangeSucceed = false;
            } else {
                bChangeSucceed = true;
                GodBLL.publicData.Change_Num_XiaoZuanShi(-theJinBi);
            }
        }
        if (bChangeSucceed) {
            CountTools.UM_Buy(CountTools.Enum_BuyType.升级冲客, 1, theJinBi);
            int theIndex = iForm;
            GodBLL.NSNS_formData[theIndex].level++;
            GodBLL.NSNS_formData[theIndex].Save();
            DrawAttr();
            Eff_LevelUp();
            SetTransEff_active(false);

            ShowEffect_LevelUp();
        } else {
            if (type == PublicData.Enum_GoldOrDiamond.Gold) {   // 如果没有钱 弹出窗口显示购买金币礼包
                // A gold shortage opens a yes/no box; its second event starts TuiSongLiBao, the
                // gold package purchase.
                Transform t = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "是否[00ff00]2元[-]购买[00ff00]5000金币[-]", null, new MessageBox.ButtonNoEvent1(TuiSongLiBao));
                MessageBox.SetMessageBox_2(t, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.是, MessageBox.Enum_Word_Type.左键背景_2, MessageBox.Enum_Word_Type.右键背景_1);
            } else {
                // chaJia is the diamond shortfall: a cost of 50 with 20 owned gives 30. The call
                // fills the pay code, prompt text and amount used by BuyTheDiamond and
                // CallBack_GetDiamond.
                int chaJia = theJinBi - GodBLL.publicData.attrGouYu;
                string theStr = string.Empty;
                // 将获取钻石ID 获取出来
                GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(chaJia, ref ID_SomeCode_Diamond, ref theStr, ref iDiamondNum);
                Transform t = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, theStr, new MessageBox.ButtonYesEvent1(BuyTheDiamond), null);
                MessageBox.SetMessageBox_2(t, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
            }
        }
        // 刷新钻石 和 金币
        if (GodBLL.ins.anchorRT != null) {
            GodBLL.ins.anchorRT.DrawGouYu();
            GodBLL.ins.anchorRT.DrawJinBi();
        }
        if (TeachBLL.ins != null) {
            TeachBLL.ins.NextStep();
        }
    }
    /// <summary>
    /// The level-up effect is spawned under transEffectParent with its position and scale reset, so
    /// it shows at the parent's origin.
    /// </summary>
    void ShowEffect_LevelUp() {
        Transform t = ChangeView.ShowView("Eff_DanMu_sjcg2",
            Enum_PrefabType.NSNS_Effect, transEffectParent);
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_LevelUp);
    }

    /// <summary>
    /// Filled through ref in ClickLevelUp and read later when the diamond purchase is confirmed and
    /// completed.
    /// </summary>
    SomeCode.Enum_PayCodeType ID_SomeCode_Diamond;
    int iDiamondNum;
    void BuyTheDiamond() {
        GodBLL.publicData.Click_Push_ZuanShi(ID_SomeCode_Diamond, new PayALL.CallBack(CallBack_GetDiamond));
    }
    void CallBack_GetDiamond(List<object> list, Enum_PayResult result) {
        Debug.Log("回调------------------");
        if (result == Enum_PayResult.Success) {
            // On success the amount chosen earlier is credited, and DrawAttr recolours the price
            // label.
            GodBLL.publicData.Change_Num_XiaoZuanShi(iDiamondNum);
            DrawAttr();
        } else {
            Debug.Log("购买失败------------------");
        }
    }

    //一键购买
    public void Click_OneKey_Buy() {
        RoleData.NSNS_FormType theFormType = (RoleData.NSNS_FormType)iForm;
        // The form's ChongKeType attribute picks the pay code. Any type other than the two handled
        // ones logs an error and returns without charging.
        int i_form_type = int.Parse(GodBLL.publicData.GetRoleAttr(theFormType, PublicData.Enum_RoleAttrIndex.ChongKeType));
        SomeCode.Enum_PayCodeType theCode;
        switch ((Enum_ChongKeType)i_form_type) {
            case Enum_ChongKeType.ZhongJiChongKe:    // 终极冲客
                theCode = SomeCode.Enum_PayCodeType.终极冲客;
                break;
            case Enum_ChongKeType.GuanJunChongKe:    // 冠军冲客
                theCode = SomeCode.Enum_PayCodeType.冠军冲客;
                break;
            default:
                Debug.LogError("严重错误");
                return;
        }
        PayALL.Pay_New(theCode, new PayALL.CallBack(Click_OneKey_Buy_Success));
    }

    void Click_OneKey_Buy_Success(List<object> nothing, Enum_PayResult result) {
        if (result == Enum_PayResult.Success) {
            // Writing the unlock key is what makes DrawAttr and the click handlers treat the form
            // as owned.
            string str = strUnlock + ((RoleData.NSNS_FormType)iForm).ToString();
            UnityEngine.PlayerPrefs.SetString(str, strUnlock);
            UnityEngine.PlayerPrefs.Save();
            //####  若游记中 没有选择的 便 选择 该冲客
            if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength) {
                GodBLL.formType_NSNS = (RoleData.NSNS_FormType)iForm;
                ConstTools.SetPlayerPrefsState(keyForm, iForm);
            }

            // Init(false) redraws the model for iForm before the unlock effects play.
            Init(false);
            the3D_Root.LoadUnlockRoleEffect();

            GameObject go = ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_Unlocksuccess.ToString(), objPanel_Over3D.transform);
            go.transform.localPosition = new Vector3(0, 0, 0);

            // Only form index 2 also sets the integer flag under the key "30008_buy" to 1.
            if (iForm == 2)
            {
                string str_buy = "_buy";
                UnityEngine.PlayerPrefs.SetInt(30008 + str_buy, 1);
                UnityEngine.PlayerPrefs.Save();
            }
        } else {
            Debug.Log("----------------购买冲客失败");
        }
    }
    // 点击 解锁
    public void Click_UnLock() {
        // LoginGet and StarUnlock forms only show an info box; every other type tries to pay the
        // Price_Buy cost.
        RoleData.NSNS_FormType theFormType = (RoleData.NSNS_FormType)iForm;
        PublicData.Enum_GoldOrDiamond type = GodBLL.publicData.GetBuyRolePayType(theFormType);
        
        if (type == PublicData.Enum_GoldOrDiamond.LoginGet)
        {
            // 登陆赠送
            Transform t =  MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "每日登陆游戏将免费获得该角色");
        }
        else if (type == PublicData.Enum_GoldOrDiamond.StarUnlock)
        {
            // 星级解锁
            Transform t = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "获取更多星星来解锁角色");
            
        }
        else
        {
            // Only the counter for the form's pay type gets the cost; the others stay 0, so their
            // balance checks always pass. For example, a gold cost of 2000 with 1500 owned fails
            // and leads to the paid offer.
            int i_gold = 0;     // 界面显示金币
            int i_goyu = 0;     // 界面显示钻石
            int i_piece = 0;    // 界面碎片
            int theJinBi = int.Parse(GodBLL.publicData.GetRoleAttr(theFormType, PublicData.Enum_RoleAttrIndex.Price_Buy));   // 金额   
            int jinBiHas = GodBLL.publicData.attrJinBi;
            int goYuHas = GodBLL.publicData.attrGouYu;
            int pieceHas = GodBLL.publicData.GetItemNum(Enum_ItemID.FenSiSuiPian);

            if (type == PublicData.Enum_GoldOrDiamond.Gold) {
                i_gold = theJinBi;
            } else if (type == PublicData.Enum_GoldOrDiamond.Diamond) {
                i_goyu = theJinBi;
            } else if (type == PublicData.Enum_GoldOrDiamond.RolePiece) {
                i_piece = theJinBi;
            }
            // 如果金额 足够
            if ((jinBiHas >= i_gold) && (goYuHas >= i_goyu) && (pieceHas >= i_piece)) {
                // Only non-zero costs are deducted and recorded, so exactly one currency is
                // charged.
                if (i_gold != 0) {
                    GodBLL.publicData.JinBi_Cut(i_gold);
                    CountTools.UM_Buy(CountTools.Enum_BuyType.解锁冲客, 1, i_gold);
                }
                if (i_piece != 0) {
                    GodBLL.publicData.ChangeItemNum_ShowPopupLabel(Enum_ItemID.FenSiSuiPian, -i_piece);
                    CountTools.UM_UseItem(dradevan.Item.Enum_ItemID.FenSiSuiPian, i_piece, 0);
                }
                if (i_goyu != 0) {
                    GodBLL.publicData.Change_Num_XiaoZuanShi(-i_goyu);
                }

                string str = strUnlock + ((RoleData.NSNS_FormType)iForm).ToString();
                UnityEngine.PlayerPrefs.SetString(str, strUnlock);
                UnityEngine.PlayerPrefs.Save();

                Init(false);
                the3D_Root.LoadUnlockRoleEffect();

            } else {    // 锻造部分  购买部分
                // The shortfall prompt shows the price from SomeCode.GetPrice; its second event
                // starts Click_OneKey_Buy.
                string theStr = "您没有达到解锁冲客的条件\n是否";
                SomeCode.Enum_PayCodeType theBuyEnum = GodBLL.publicData.GetRoleBuyType(theFormType);
                int payMoney_ = SomeCode.GetPrice(theBuyEnum);
                string str_ = payMoney_.ToString();
                theStr = theStr + "[ff0000]" + str_ + "元[-]" + "购买" + "[FF0000]" + theBuyEnum.ToString() + "[-]";
                Transform t = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, theStr, null, new MessageBox.ButtonNoEvent1(Click_OneKey_Buy));

                MessageBox.SetMessageBox_2(t, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.左键背景_2, MessageBox.Enum_Word_Type.右键背景_1);
            }
        }



        // 教学解锁后
        if (TeachBLL.ins != null) {
            // On every branch during the tutorial, the fan-unlock flag is set to 1 and the
            // tutorial moves on a step, even when nothing was unlocked.
            string strTeachKey = Enum_PlayerPrefsKey.KeyTeachOpenFenSi.ToString();
            if (ConstTools.GetPlayerPrefsState(strTeachKey) != 1) {
                ConstTools.SetPlayerPrefsState(strTeachKey, 1);
            }
            TeachBLL.ins.NextStep();
        }
    }

    //### 主页面 点击 粉丝交流
    public static void ActiveClickBack() {
        
    }
    #endregion



    /// <summary>
    /// Creates the stage-select UI, then immediately destroys the parent object of the given root.
    /// </summary>
    public static void ComeBackToSelectStage(HuaZhuangJianRoot root) {
        Transform t = ConstTools.NewPrefab(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        GameObject go = root.transform.parent.gameObject;
        DestroyImmediate(go);
    }


    #region 付款回调相关   
    void BuyLiBao() {
        // Starts the package payment; on success, CallBack_GetLiBao only redraws.
        PayALL.Pay_New_Give_LiBao(SomeCode.Enum_PayCodeType.挑战大礼包, new PayALL.CallBack(CallBack_GetLiBao), true);
    }
    void CallBack_GetLiBao(List<object> list, Enum_PayResult result) {
        Debug.Log("回调------------------");
        if (result == Enum_PayResult.Success) {
            DrawAttr();
        } else {
            Debug.Log("购买失败------------------");
        }
    }

    //购买  5000 金币
    void CallPayCallBack_JinBi(List<object> list, Enum_PayResult result) {
        if (result == Enum_PayResult.Success) {
            // is_popupLabel is set before the item change so the change is flagged for a popup;
            // the HUD gold counter and the price colours are then redrawn.
            GodBLL.publicData.is_popupLabel = true;
            GodBLL.publicData.ChangeItemNum(Enum_ItemID.XiaoJinBi, 5000);
            GodBLL.ins.anchorRT.DrawJinBi();

            DrawAttr();

        }
    }
    void TuiSongLiBao() {
        // Starts the gold package payment; CallPayCallBack_JinBi credits 5000 gold on success.
        GodBLL.publicData.Click_Push_JinBi(SomeCode.Enum_PayCodeType.金币5000, new PayALL.CallBack(CallPayCallBack_JinBi));
    }
    #endregion

    void Eff_LevelUp() {
    }

    //#################### 播放资料片  wav
    private AudioSource soundRole;
    /// <summary>
    /// Any voice line that is still playing is paused before the new form's line starts. A form
    /// with no sound returns early, so nothing plays after the pause.
    /// </summary>
    private void PlayRoleSound() {
        if (soundRole != null && soundRole.gameObject.activeSelf && soundRole.enabled == true) {
            soundRole.Pause();
        }
        Enum_SoundEffect sound = PublicData.GetRoleSound((RoleData.NSNS_FormType)iForm);
        if (sound == Enum_SoundEffect.None) {
            return;
        }
        soundRole = SoundManager.PlayerSoundEffect(strPoolName, sound);
    }
}

/*
 * Drives a hero's equipment screen. It builds three WeaponIconNode rows for the current role,
 * switches between a list view (view1) and a detail view (view2), and handles gold-paid or
 * purchased level-ups for both equipment and the hero. Awake derives the role index; Start builds
 * item IDs from it, spawns the rows and takes over the gold-change hooks, which then refresh the
 * notice markers. Equipment upgrades spend gold through GodBLL.publicData, raise the matching
 * level in roleData, redraw the node and reopen the detail view. Hero upgrades go through
 * MessageBox dialogs whose buttons call back into LevelUpHero or LevelMaxHero, and the latter pays
 * through PayALL.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan;
using Tools = dradevan.Tools;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class WeaponRoot : MonoBehaviour {

    public GameObject view1;//4个卡槽式 显示
    public GameObject view2;//升级窗口

    /// <summary>
    /// Entry of GodBLL.roleData for the current role, taken in LoadArrData. Equipment levels are
    /// changed here and then assigned back into GodBLL.roleData after each upgrade.
    /// </summary>
    public RoleData roleData;

    public GameObject objParent;
    /// <summary>
    /// Role index from GodBLL.GetTypeName, set in Awake; Start uses it as the leading part of every
    /// item ID.
    /// </summary>
    public int index;
    /// <summary>
    /// One node per id_Data entry, in the same order; filled in LoadArrData, and null until then.
    /// </summary>
    WeaponIconNode[] iconNode;

    /// <summary>
    /// Three item IDs built in Start from index; each is passed to the node at the same position.
    /// </summary>
    public int[] id_Data;

    public UILabel v2Name;
    public UILabel v2Level;
    public UILabel v2Money;
    public UILabel v2Curr;
    public UILabel v2XiaoGuo;
    public UISprite v2Sprite;
    //按钮对象
    public GameObject objKey1;
    public GameObject objKey2;
    //升级回调用的
    WeaponIconNode nodeCurr;
    /// <summary>
    /// Node level just before a full upgrade; AddLevelArrFull sets it, and Act_Success and the
    /// mission counter read it.
    /// </summary>
    int level_old;


    #region---------------------------------------装备升级界面-----------------候选方案暂时隐藏--------------
    public UILabel strLabel1;
    public UILabel strLabel2;
    public UILabel strLabel3;
    public GameObject objLevelupButton;
    public GameObject objLevelupTanHao;
    public GameObject objMaxLevelHide;
    public GameObject objMaxLevelShow;
    public Camera cCamera;

    #endregion

    SomeCode.Enum_PayCodeType ID_SomeCode = SomeCode.Enum_PayCodeType.能量瓶;
    SomeCode.Enum_PayCodeType ID_androidPay = SomeCode.Enum_PayCodeType.能量瓶;


    private void Awake()
    {

        // Set in Awake so that index is ready before Start builds IDs from it.
        index = GodBLL.GetTypeName(GodBLL.roleType);
    }
    void Start()
    {

        int iLenth = 3;
        id_Data = new int[iLenth];
        for (int i = 0; i < iLenth; i++)
        {
            // ID is (index+1), then "0", then the slot number. For example, index 0 gives 101,
            // 102, 103, and index 2 gives 301, 302, 303.
            string str = (index + 1) + "0" + (i + 1);
            id_Data[i] = int.Parse(str);
        }

        // Order matters: LoadArrData needs id_Data, and the marker refreshes after it need
        // iconNode and the loaded roleData.
        LoadArrData();
        InitView_new();
        //初始化显示
        ShowRightText();
        Set_LevelupTanHao();

        // These are plain assignments, not subscriptions, so the WeaponRoot started most recently
        // replaces any earlier handler and alone receives gold changes.
        GodBLL.publicData.On_JinBi_Add = On_JinBi_Add;
        GodBLL.publicData.On_JinBi_Cut = On_JinBi_Cut;


    }
    public void On_JinBi_Add()
    {
        Set_TanHao();
        Set_LevelupTanHao();
    }
    public void On_JinBi_Cut()
    {
        Set_TanHao();
        Set_LevelupTanHao();
    }
    private void Set_TanHao()
    {
        // The loop runs over id_Data but indexes iconNode; LoadArrData gives both the same length,
        // and before it runs iconNode is null and every step is skipped.
        for (int i = 0; i < id_Data.Length; i++)
        {
            if (iconNode != null && iconNode[i] != null)
            {
                // No marker at level 5. Levels 3 and 4 always show it, whatever the gold; lower
                // levels show it only when money fits within current gold. For example, at level 2
                // with money 500 and gold 400, it is hidden.
                if (iconNode[i].level == 5)
                {
                    iconNode[i].objTanhao.SetActive(false);
                }
                else
                {
                    if (iconNode[i].money <= GodBLL.publicData.attrJinBi || iconNode[i].level == 3
                        || iconNode[i].level == 4)
                    {
                        iconNode[i].objTanhao.SetActive(true);
                    }
                    else
                    {
                        iconNode[i].objTanhao.SetActive(false);
                    }
                }

            }
        }

    }
    void LoadArrData()
    {
        // roleType cast to int indexes GodBLL.roleData, whereas index comes from GetTypeName; the
        // two may differ.
        int index_z = (int)GodBLL.roleType;

        roleData = GodBLL.roleData[index_z];
        iconNode = new WeaponIconNode[id_Data.Length];
        for (int i = 0; i < id_Data.Length; i++)
        {
            Transform objPrb = ConstTools.LoadNewPrefab("weapon Icon", Enum_PrefabType.UI, objParent.transform);
            // Rows are stacked 120 units apart starting at y = 170, giving 170, 50 and -70 for the
            // three slots.
            objPrb.localPosition = new Vector3(0, 170 - i * 120, 0);
            WeaponIconNode script = objPrb.GetComponent<WeaponIconNode>();
            // Each node receives its ID, its 1-based row number and a reference back to this
            // screen, which it later passes to OpenView2.
            script.InitNode(id_Data[i], i + 1, transform.GetComponent<WeaponRoot>());
            iconNode[i] = script;
        }
    }
    public void ClickEnterRole()
    {
        ConstValue.iSelectRoleState = 4;
    }
    //新版 只有一个界面
    void InitView_new()
    {
        view1.SetActive(true);
        view2.SetActive(false);
        // Redraws the last opened node so its list row reflects an upgrade done in the detail
        // view.
        if (nodeCurr != null)
        {
            nodeCurr.DrawName_Level();
        }

    }

    public void Click_Open2()
    {
        view1.SetActive(false);
        view2.SetActive(true);

    }
    public void OpenView2(WeaponIconNode node)
    {
        nodeCurr = node;
        v2Name.text = ConstValue.strColor_yellow + node.strName + "[-]";
        v2Level.text = "等级:" + node.level + "级";
        v2Sprite.spriteName = node.spriteIcon.spriteName;
        v2Sprite.MakePixelPerfect();
        v2Curr.text = "当前属性:" + ConstValue.strColor_green + node.shuxing_curr + "[-]";
        // Below level 5 the upgrade effect and both buttons are shown, and the gold cost appears
        // only below level 3: green when affordable, red otherwise. At level 5 the money label is
        // reused for the max-level message and both buttons are hidden.
        if (node.level < 5)
        {

            v2XiaoGuo.gameObject.SetActive(true);
            v2XiaoGuo.text = "升级效果:" + node.shuxing_xiaoguo;
            if (node.level < 3)
            {
                v2Money.gameObject.SetActive(true);
                if (node.money <= GodBLL.publicData.attrJinBi)
                    v2Money.text = "升级消耗金币:" + ConstValue.strColor_green + node.money + "[-]/" + GodBLL.publicData.attrJinBi;
                else
                    v2Money.text = "升级消耗金币:" + ConstValue.strColor_red + node.money + "[-]/" + GodBLL.publicData.attrJinBi;
            }
            else
            {
                v2Money.gameObject.SetActive(false);
            }


            objKey1.SetActive(true);
            objKey2.SetActive(true);

        }
        else
        {
            v2XiaoGuo.gameObject.SetActive(false);

            v2Money.gameObject.SetActive(true);//倒是此处 显示金币 是满级时 显示提示信息
            v2Money.text = "该装备已经满级";
            objKey1.SetActive(false);
            objKey2.SetActive(false);
        }

        // The view switches last, after every label has been filled.
        Click_Open2();
    }
    public void ClickXX()
    {
        InitView_new();
    }
    public void Click_OneKeyFull_hero()
    {
        ClickLevelMax();
    }
    public void Click_LevelUp_hero()
    {
        ClickLevelUp();
    }
    private bool JudgeBuyHero(int index)
    {
        // Role index 0 always counts as owned; any other role needs a non-empty PlayerPrefs string
        // under SelectRoleUiRoot.strKey at the team index.
        if (index == 0)
        {
            return true;
        }
        int teamIndex = (int)GodBLL.roleType;
        string isBuy = PlayerPrefs.GetString(SelectRoleUiRoot.strKey[teamIndex]);
        if (!string.IsNullOrEmpty(isBuy))
        {
            return true;
        }
        return false;
    }
    private bool JudgeCanBuyHero(int index, ref string strHowMuchBuy)
    {
        // Builds the unlock prompt text for a role index. It returns true only for index 1 once
        // PlayerPrefs keyStage is at least 3; indexes 0, 4 and unknown values fall through to the
        // default text and false.
        int howMuchSaved = GodBLL.publicData.attrGouYu;

        switch (index)
        {
            case 0:
                Debug.Log("严重错误");
                break;
            case 1:
                int stage = PlayerPrefs.GetInt("keyStage");
                if (stage >= 3)
                {
                    strHowMuchBuy = "解锁<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                    return true;
                }
                else
                {
                    strHowMuchBuy = "顺利通过第3关，光辉神自动解锁";
                    return false;
                }
            case 2:
                strHowMuchBuy = "解锁<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                strHowMuchBuy = strHowMuchBuy + "需要花费6元\n是否解锁";
                return false;
            case 3:
                strHowMuchBuy = "解锁<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                strHowMuchBuy = strHowMuchBuy + "需要花费8元\n是否解锁";
                return false;
            case 4:
                break;
            default:
                Debug.Log("严重错误");
                break;
        }
        strHowMuchBuy = "尚未开放";
        return false;

    }
    public void ClickLevelUp()
    {
        // In teaching mode the level-up is applied directly, without cost checks or dialogs, and
        // the tutorial then advances.
        if (ConstValue.isUITeachModel)
        {
            ClickLevelUp_Teach();
            return;
        }

        int index = GodBLL.GetTypeName(GodBLL.roleType);
        bool isBuy = JudgeBuyHero(index);
        if (isBuy)
        {
            Debug.Log("已经购买 " + index + "号 斗士");
            int iTeamIndex = (int)GodBLL.roleType;
            int iLevel = GodBLL.roleData[iTeamIndex].level;
            int jinbi_need = 0;
            // Three cases for an owned hero: at levelMax, an OK message only; at level 5 or above,
            // a purchase prompt; otherwise a gold cost from LvevlUpJinBi, where -1 also means
            // maximum level.
            if (iLevel >= GodBLL.roleData[iTeamIndex].levelMax)
            {
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "斗士已经最高等级", null, null);
                MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
            }
            else if (iLevel >= 5)//购买满级
            {
                string what = "斗士升级需2元\n是否购买升级";
                List<object> some = new List<object>();
                some.Add("BUY");
                // The list is tagged "BUY" so that LevelUpHero(List), which branches on the first
                // element, can tell which dialog was confirmed.
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, what, null, LevelUpHero, null, some);
                MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonRight, "取消", "购买", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
            }
            else//正常升级
            {
                jinbi_need = GodBLL.publicData.LvevlUpJinBi(index, iLevel);
                if (jinbi_need == -1)
                {
                    Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "斗士已经最高等级", null, null);
                    MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
                }
                else if (jinbi_need <= GodBLL.publicData.attrJinBi)
                {
                    // When gold is enough, the dialog offers both the paid one-key max
                    // (LevelMaxHero) and the gold level-up tagged "SUC".
                    string what = "斗士升级需" + ConstValue.strColor_red + jinbi_need + "[-]金币\n是否消耗金币升级";
                    List<object> some = new List<object>();
                    some.Add("SUC");
                    Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo_Close,
                        what, LevelMaxHero, LevelUpHero, null, some);
                    MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonRight, "一键满级", "升级", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");

                }
                else
                {

                    // When gold is short, only the paid max-level route is offered.
                    string what = "您的金币不足，斗士升级需要" + jinbi_need + "金币，立即一键满级吧！";

                    Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, what, LevelMaxHero, null, null, null);
                    MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonLeft, "一键满级", string.Empty, "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
                }
            }
        }
        else
        {
            // An unowned hero whose index is neither 1 nor 4 gets no message at all.
            if (index == 4)
            {
                SHow_OneKey("尚未开放");



            }
            else if (index == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第三关后将自动解锁");
            }

        }
    }
    //教学专用
    public void ClickLevelUp_Teach()
    {
        LevelUpHero("SUC");
        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }

    }
    public void ClickLevelMax()
    {

        int index = GodBLL.GetTypeName(GodBLL.roleType);
        bool isBuy = JudgeBuyHero(index);
        if (isBuy)
        {
            int iTeamIndex = (int)GodBLL.roleType;
            int iLevel = GodBLL.roleData[iTeamIndex].level;
            if (iLevel >= GodBLL.roleData[iTeamIndex].levelMax)
            {
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "斗士已经最高等级", null, null);
                MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
            }
            else
            {
                // Goes straight to payment, without a confirmation dialog.
                LevelMaxHero(null);
            }
        }
        else
        {
            if (index == 4)
            {

                SHow_OneKey("尚未开放");
            }
            else if (index == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第三关后将自动解锁");
            }
        }

    }

    private void SHow_OneKey(string str)
    {

        Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, str, null, null);
        MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
    }
    private void LevelUpHero(List<object> something)
    {
        // The first element must be a string; an empty list or another type throws before any
        // branch runs.
        string after = (string)something[0];
        if (after == "BUY")
        {
            Debug.LogError("严重错误，赶紧查bug");
        }
        else if (after == "SUC")
        {
            LevelUpHero(after);
        }
        else
        {
            Debug.LogError("角色升级时发现意外参数");
        }
    }
    private void PayForLevelUp(List<object> something, Enum_PayResult result)
    {
        // Level-up runs only on a successful purchase, using the tag stored in the list's first
        // element.
        if (result == Enum_PayResult.Success)
        {
            string str = (string)something[0];

            LevelUpHero(str);

        }
    }
    private void LevelUpHero(string str)
    {
    }
    private void LevelMaxHero(List<object> nothing)
    {
       
          // Sets PayALL's shared handler directly rather than through Pay_New, so PayALL's isGived
          // keeps whatever value the previous request left.
          PayALL.OnCallBack = PayForLevelMax;
          PayALL.Pay(SomeCode.Enum_PayCodeType.冲客满级);
    }
    private void PayForLevelMax(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            LevelMaxHero();
        }
    }
    private void LevelMaxHero()
    {
        int iTeamIndex = (int)GodBLL.roleType;
        // Hero level is set straight to 5, the level at which ClickLevelUp and Set_LevelupTanHao
        // stop offering gold upgrades, and then saved.
        GodBLL.roleData[iTeamIndex].level = 5;
        GodBLL.roleData[iTeamIndex].Save();
        ShowRightText();
        Tools.ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_DanMu_sjcg.ToString(), this.transform);
    }
    private void ShowRightText()
    {
    }
    public void Set_LevelupTanHao()
    {
        int index = (int)GodBLL.roleType;
        int typeName = GodBLL.GetTypeName(GodBLL.roleType);

        int iLevel = GodBLL.roleData[index].level;
        if (objLevelupTanHao != null)
        {
            // The marker shows only below level 5 and when current gold is at least the cost
            // returned by LvevlUpJinBi.
            if (iLevel < 5)
            {
                int jinbi_need = GodBLL.publicData.LvevlUpJinBi(typeName, iLevel);
                if (GodBLL.publicData.attrJinBi >= jinbi_need)
                {
                    objLevelupTanHao.SetActive(true);
                }
                else
                {
                    objLevelupTanHao.SetActive(false);
                }
            }
            else
            {
                objLevelupTanHao.SetActive(false);
            }
        }

    }
    private void JumpHero_UP()
    {
        // Used as the right-hand dialog button when equipment would outrank the hero, returning to
        // the list view.
        view1.SetActive(true);
        view2.SetActive(false);

    }
    private void OnDestroy()
    {
    }

    /// <summary>
    /// 装备一键满级
    /// </summary>
    public void Click_OneKeyFull()
    {
        ClickLevelUpMax();
    }
    public void Click_LevelUp()
    {
        // The tutorial step advances before any check, even if the upgrade is then refused.
        if (TeachBLL.ins != null)
        {

            TeachBLL.ins.NextStep();
        }


        // Requires nodeCurr to be set. When JudgeLevel fails, the equipment cannot go above the
        // hero's level, and the dialog offers one-key max or a return to the list.
        if (!nodeCurr.JudgeLevel())
        {
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo_Close,
                "装备等级不能高过该斗士等级\n是否前去升级角色", ClickLevelUpMax, JumpHero_UP);//升级角色
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "一键满级", "升级角色", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
            return;
        }
        else
        {
            int jinbi_curr = GodBLL.publicData.attrJinBi;
            // When gold is short, the full upgrade path is offered instead.
            if (jinbi_curr < nodeCurr.money)
            {
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, Text.textPublic[7] + "是否直接升到满级",
                    ClickLevelUpMax, null);//升满级
                MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
            }
            else
            {
                // Markers, the gold display and the level change are applied only when JinBi_Cut
                // reports that the gold was taken.
                if (GodBLL.publicData.JinBi_Cut(nodeCurr.money))
                {

                    Set_TanHao();
                    GodBLL.ins.anchorRT.DrawJinBi();
                    Act_Success(false);
                }
            }
        }

    }
    private void Act_Success(bool isFull)
    {
        ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_DanMu_sjcg.ToString(), this.transform);
        if (isFull)
        {
            AddLevelArrFull(nodeCurr.typeLine);
            str_ShuXing_Add = "获取数据失败";
            // Shows one popup per level gained. For example, with level_old 2 the loop runs i = 2,
            // 3, 4 and reads GetWeaponData at 1, 2, 3.
            for (int i = level_old;i< 5;i++)
            {
                str_ShuXing_Add = GodBLL.publicData.GetWeaponData(nodeCurr.ID, i-1, 6);
                PopupLabelBLL.ShowLabel(Vector3.zero, str_ShuXing_Add, Color.green);
            }
           
        }
        else
        {
            AddLevelArr(nodeCurr.typeLine);
            str_ShuXing_Add = "获取数据失败";
            // nodeCurr.level is already the new level here, so upgrading from 2 to 3 reads data
            // entry 2.
            str_ShuXing_Add = GodBLL.publicData.GetWeaponData(nodeCurr.ID, nodeCurr.level - 1, 6);
            PopupLabelBLL.ShowLabel(Vector3.zero, str_ShuXing_Add, Color.green);
        }
        Set_TanHao();
        InitView_new();
    }
    /// <summary>
    /// Popup text shared by the single-step and full upgrade paths; Act_Success overwrites it each
    /// time.
    /// </summary>
    string str_ShuXing_Add = string.Empty;
    /// <summary>
    /// 满级
    /// </summary>
    public void ClickLevelUpMax()
    {
    }
    // 单个 升级时 购买
    private void CallPayCallBack_Up_1(List<object> list, Enum_PayResult result)
    {
        // Result handler for a purchased single step; on failure nothing changes apart from the
        // log.
        if (result == Enum_PayResult.Success)
        {
            Act_Success(false);
        }
        else
        {
            Debug.Log("----------------购买失败");
        }
    }

    /// <summary>
    /// 一键满级 时 购买
    /// </summary>
    /// <param name="list"></param>
    /// <param name="result"></param>
    private void CallPayCallBack_Up(List<object> list, Enum_PayResult result)
    {

        // Result handler for a purchased full upgrade; only success raises the level.
        if (result == Enum_PayResult.Success)
        {
            Act_Success(true);

        }
        else
        {
            Debug.Log("----------------购买失败");
        }
    }
    private void AddLevelArr(int typeLine)
    {
        // typeLine 1, 2 and 3 select the weapon, camail and shoes levels. Any other value changes
        // no level but still counts one equipment upgrade below.
        switch (typeLine)
        {
            case 1:
                roleData.levelWeapon++;
                if (nodeCurr != null)
                {
                    nodeCurr.level = roleData.levelWeapon;
                    nodeCurr.DrawShuXing_Money();
                    // Reopening refreshes the detail view with the new level, cost and buttons.
                    OpenView2(nodeCurr);
                }
                break;
            case 2:
                roleData.levelCamail++;
                if (nodeCurr != null)
                {
                    nodeCurr.level = roleData.levelCamail;
                    nodeCurr.DrawShuXing_Money();
                    OpenView2(nodeCurr);
                }
                break;
            case 3:
                roleData.levelShoes++;
                if (nodeCurr != null)
                {
                    nodeCurr.level = roleData.levelShoes;
                    nodeCurr.DrawShuXing_Money();
                    OpenView2(nodeCurr);
                }
                break;

        }
        GodBLL.missionData.AddOtherCount(CollectData.Enum_CountType.EquipmentUpdateTime, 1);
        // Writes the local entry back so the change is visible through GodBLL.roleData.
        GodBLL.roleData[(int)GodBLL.roleType] = roleData;
    }
    private void AddLevelArrFull(int typeLine)
    {
        switch (typeLine)
        {
            case 1:
                // Jumps to the per-slot maximum from roleData; level_old is captured before the
                // node's level is replaced.
                roleData.levelWeapon = roleData.iLevelWeaponMax;
                level_old = nodeCurr.level;
                nodeCurr.level = roleData.levelWeapon;
                nodeCurr.DrawShuXing_Money();
                OpenView2(nodeCurr);
                break;
            case 2:
                roleData.levelCamail = roleData.iLevelCamailMax;
                level_old = nodeCurr.level;
                nodeCurr.level = roleData.levelCamail;
                nodeCurr.DrawShuXing_Money();
                OpenView2(nodeCurr);
                break;
            case 3:
                roleData.levelShoes = roleData.iLevelShoesMax;
                level_old = nodeCurr.level;
                nodeCurr.level = roleData.levelShoes;
                nodeCurr.DrawShuXing_Money();
                OpenView2(nodeCurr);
                break;

        }

        // Counts 5 minus the old level as upgrades, so 2 counts as 3. For a typeLine outside 1–3,
        // level_old keeps its earlier value.
        GodBLL.missionData.AddOtherCount(CollectData.Enum_CountType.EquipmentUpdateTime, 5-level_old);
        GodBLL.roleData[(int)GodBLL.roleType] = roleData;
    }
}

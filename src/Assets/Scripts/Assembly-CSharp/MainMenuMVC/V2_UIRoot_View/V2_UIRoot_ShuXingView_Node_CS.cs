/*
 * Shows one property row driven by its table columns. Column 0 is the id, 1 the name, 2 the
 * description template, 3 the stars needed to unlock, 4 the icon, 7 the max level, 8 the coin
 * costs per level joined by '*', 9 the one-click-max pay type and 10 its price. Level changes come
 * from three paths: coin level-up, one-click max with diamonds (with a top-up payment when short),
 * and a direct payment. Each path ends in LevelUp_Max, which saves the level through
 * CommonPropertyManager and redraws the level and description. The parent calls
 * Init_V2_UIRoot_ShuXingView_Node once and later Set_XiaLa_Box and ShowHideBorder. Clicks on the
 * row go back to the parent's SetXiaLa.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dradevan.Tools;
public class V2_UIRoot_ShuXingView_Node_CS : MonoBehaviour
{
    #region 变量

    #region UI

    //索引
    [HideInInspector]
    public int i_Index_Node;
    //父类脚本
    private V2_UIRoot_ShuXingView_CS v2_UIRoot_ShuXingView_CS;

    public GameObject obj_XiaLa;
    public GameObject obj_jinbi;
    public GameObject obj_xingxing;
    //下拉框里面的文本描述
    public UILabel label_text_xiala;
    //图标
    public UISprite sprite_icon;

    public BoxCollider box;

    public GameObject obj_Key_level;
    public GameObject obj_Key_max;

    public UILabel[] label_text;
    //等级
    private int iLevel;
    //满级
    private int iLevel_max;
    //是否解锁
    private bool isShengJi = false;
    //教程
    public TeachInfo teachInfo_Click;

    #endregion

    [HideInInspector]
    public bool isOpened = false;

    //索引的ID
    private int ID;




    //升级需要的 金币
    private int ShengJi_JinBi;
    //解锁所需要的星星数
    private int iNeedStar;

    //当前配表数据
    private Read_Data_Node read_Data_Node;

    //表示升级提示的Key图片
    public GameObject obj_New_Key;

    //一键满级的钻石
    public UILabel label_xiaohao_zuanshi;
    //需要的钻石
    private int i_xiaohao_zuanshi;

    public GameObject objBorder01;    //描绘光圈

    public Transform transEffectParent;

    public GameObject objMaxLevelRMB;//满级显示的GameObejct
    public GameObject objMaxLevelGem;//满级显示的GameObejct

    public UILabel labelRMBPrice;//一键满级显示的价格
    /// <summary>
    /// Column 9. Value 2 shows the diamond button, 3 shows the money button with the column 10
    /// price, and 1 or 4 leave both objects as the prefab has them.
    /// </summary>
    private int iPayType = 2;

    /// <summary>
    /// The open collider spans y -175..85 against -87.5..87.5 when closed. It adds about 87 below
    /// the row, close to the 90 the parent shifts lower rows.
    /// </summary>
    private Vector3 v3_box_open_center = new Vector3(0, -45, 0);
    private Vector3 v3_box_open_size = new Vector3(635, 260, 0);
    private Vector3 v3_box_close_center = new Vector3(0, 0, 0);
    private Vector3 v3_box_close_size = new Vector3(635, 175, 0);
    [HideInInspector]
    public Vector3 v3_pos = Vector3.zero;
    [HideInInspector]
    public Vector3 v3_pos_2 = Vector3.zero;

    //一键满级选中的取钱方式
    private SomeCode.Enum_PayCodeType someCode = SomeCode.Enum_PayCodeType.None;
    int iValue_ZuanShi = 0;
    #endregion

    #region 属性

    /// <summary>
    /// The parent compares this with an Enum_CommonProperty value cast to int to decide where the
    /// border goes.
    /// </summary>
    public int attrID { get { return ID; } }

    #endregion

    #region Mono
    // Use this for initialization
    void Start()
    {

    }
    #endregion

    #region 加载数据-----
    //---------
    //加载数据表  是否升级  能否升级  下拉框显示描述

    public void Init_V2_UIRoot_ShuXingView_Node(V2_UIRoot_ShuXingView_CS v2_UIRoot_ShuXingView_CS, int index, Read_Data_Node read_Data_Node)
    {
        this.v2_UIRoot_ShuXingView_CS = v2_UIRoot_ShuXingView_CS;//父节点脚本----
        i_Index_Node = index;//当前条的码数
        this.read_Data_Node = read_Data_Node;//读取条 数据

        //一键满级按钮显示
        iPayType = int.Parse(read_Data_Node.strStageStarData[9]);

        // The id must be parsed before ReaderString_MiaoShu, which loads the level and the
        // property value by this id.
        ID = int.Parse(read_Data_Node.strStageStarData[0]);
        //条框的名字显示
        label_text[0].text = read_Data_Node.strStageStarData[1];
        //最大等级
        iLevel_max = int.Parse(read_Data_Node.strStageStarData[7]);
        label_text[1].text = "满级:LV" + iLevel_max;

        //图标
        sprite_icon.spriteName = read_Data_Node.strStageStarData[4];


        //初始化下拉数据 : 描述
        ReaderString_MiaoShu();

        //是否升级  能否升级
        iNeedStar = int.Parse(read_Data_Node.strStageStarData[3]);//升级需要的星星数量
        int st = ConstValue.starGetAll;
        // For example, 30 stars collected against 45 needed leaves the row locked.
        isShengJi = st >= iNeedStar ? true : false;//是否已解锁
        //一键满级按钮
        i_xiaohao_zuanshi = int.Parse(read_Data_Node.strStageStarData[10]);
        label_xiaohao_zuanshi.text = i_xiaohao_zuanshi.ToString();

        dradevan.Tools.Debug.Log(isShengJi + "  iLevel: " + iLevel + "  iLevel_max: " + iLevel_max + "  消耗钻石: "
            + i_xiaohao_zuanshi);
        if (isShengJi)
        {//启用
            // iLevel was loaded by ReaderString_MiaoShu above, so this check and the cost lookup
            // use the saved level.
            if (iLevel < iLevel_max)
            {//小于满级
                obj_Key_level.SetActive(isShengJi);
                obj_jinbi.SetActive(isShengJi);
                obj_xingxing.SetActive(!isShengJi);
                obj_Key_max.SetActive(!isShengJi);

                //金币消耗
                string str = read_Data_Node.strStageStarData[8];
                // Costs are indexed by current level. With "0*100*200" and level 1 the next
                // upgrade costs 100, and a cost of 0 shows the free-upgrade text.
                string[] arr = str.Split('*');
                if (arr != null)
                {
                    ShengJi_JinBi = int.Parse(arr[iLevel]);
                    if (ShengJi_JinBi == 0)
                    {
                        label_text[3].text = "免费升级";
                    }
                    else
                    {
                        label_text[3].text = ShengJi_JinBi.ToString();
                    }
                }
            }
            else
            {//满级 
                LevelUp_Max();
            }
        }
        else
        {//未启用
            // A locked row hides the upgrade hint and shows the star requirement.
            obj_New_Key.SetActive(false);
            obj_xingxing.SetActive(true);
            label_text[4].text = iNeedStar + "开启";
        }

        //一键满级
        switch (iPayType)
        {
            case 1:
                break;
            case 2:
                objMaxLevelGem.SetActive(true);
                objMaxLevelRMB.SetActive(false);
                break;
            case 3:
                objMaxLevelGem.SetActive(false);
                objMaxLevelRMB.SetActive(true);
                labelRMBPrice.text = i_xiaohao_zuanshi.ToString();
                break;
            case 4:
                break;
        }

    }


    //----------
    //描述显示   读取字符串   显示下拉框和等级
    private void ReaderString_MiaoShu()
    {
        // A level of 0 hides the level label.
        iLevel = CommonPropertyManager.Get_Level_ShuXing(ID);//实时等级
        if (iLevel == 0)
        {
            label_text[2].gameObject.SetActive(false);
        }
        else
        {
            label_text[2].gameObject.SetActive(true);
            label_text[2].text = "LV:" + iLevel;
        }

        

        string str = read_Data_Node.strStageStarData[2];
        // Removes every lowercase letter n from the template.
        str = str.Replace("n", string.Empty);

        Enum_CommonProperty enumType = (Enum_CommonProperty)ID;
        float f = CommonPropertyManager.GetCommonProperty(enumType);
        // Only the first placeholder kind found, checked in the order X, Y, Z, is filled. X is
        // filled with the value times 100 (0.15 becomes 15); Y and Z get the raw value. Every
        // occurrence of that letter is replaced.
        if (str.IndexOf("X") >= 0)
        {
            f = f * 100;
            str = str.Replace("X", f.ToString());
        }
        else if (str.IndexOf("Y") >= 0)
        {
            str = str.Replace("Y", f.ToString());
        }
        else if (str.IndexOf("Z") >= 0)
        {
            str = str.Replace("Z", f.ToString());
        }
        label_text_xiala.text = str;//初始化 下拉面板的描述
    }
    #endregion

    #region 按钮事件--

    //下拉框
    public void Click_XiaLa()
    {
        v2_UIRoot_ShuXingView_CS.SetXiaLa(i_Index_Node);
    }

    //升级
    public void Click_ShengJi()
    {
        dradevan.Tools.Debug.Log("升级---" + i_Index_Node + " " + isShengJi);
        // The row must be unlocked, coins must cover the cost and the level must be below max. If
        // coins cover the cost at max level, nothing happens. If coins are short, the player is
        // offered the 5000-coin purchase.
        if (isShengJi)
        {//启用
            if (ShengJi_JinBi <= GodBLL.publicData.attrJinBi)
            {//直接扣除金币可以升级
                if (iLevel < iLevel_max)
                {//小于满级
                    GodBLL.publicData.JinBi_Cut(ShengJi_JinBi);
                    GodBLL.ins.anchorRT.DrawJinBi();
                    //调取游戏中的属性等级
                    LevelUp_Ok();

                    ShowEffect_LevelUp();
                }
            }
            else
            {
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, "是否[00ff00]2元[-]购买[00ff00]5000金币[-]", PushView, null);
                MessageBox.SetMessageBox_2(trans, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
            }
        }
        else
        {//未启用
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "获得足够的星星\n自动开启", null, null);
            MessageBox.SetMessageBox_2(trans, MessageBox.Enum_Word_Type.确定, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
        }

        // The tutorial is advanced on every click, whatever the outcome.
        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }


    }

    private void ShowEffect_LevelUp()
    {
        // The level-up effect is spawned under transEffectParent and reset to its origin.
        Transform transEffect = ChangeView.ShowView("Eff_DanMu_sjcg1", Enum_PrefabType.NSNS_Effect, transEffectParent, null, null);
        transEffect.localPosition = Vector3.zero;
        transEffect.localScale = Vector3.one;
        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_LevelUp);
    }

    void PushView()
    {
        GodBLL.publicData.Click_Push_JinBi(SomeCode.Enum_PayCodeType.金币5000, CallBack_JinBi);
    }
    void CallBack_JinBi(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            // Adds 5000 coins only on Success; the level is not raised, so the player must click
            // upgrade again.
            GodBLL.publicData.JinBi_Add(5000);
            GodBLL.ins.anchorRT.DrawJinBi();
        }
    }


    //等级提升
    void LevelUp_Ok()
    {
        // Increments the level and loads the cost of the next level only while below max. It then
        // refreshes the label and calls LevelUp_Max, which saves the new level.
        iLevel++;
        string str = read_Data_Node.strStageStarData[8];

        string[] arr = str.Split('*');
        if (arr != null)
        {
            if (iLevel < iLevel_max)
            {//刷新下一级的消耗
                ShengJi_JinBi = int.Parse(arr[iLevel]);
                if (ShengJi_JinBi == 0)
                {
                    label_text[3].text = "免费升级";
                }
                else
                {
                    label_text[3].text = ShengJi_JinBi.ToString();
                }
            }
            label_text[2].text = "LV:" + iLevel;
            LevelUp_Max();
        }


    }

    //满级显示
    void LevelUp_Max()
    {
        // Saves on every call, not only at max. The description re-read then picks up the saved
        // level and the new property value.
        CommonPropertyManager.Save_Level_ShuXing(ID, iLevel);//实时保存数据

        ReaderString_MiaoShu();//刷新下拉条 的描述数据

        if (iLevel >= iLevel_max)
        {//满级判定
            // Clamps the level and swaps the upgrade key for the max-level key.
            iLevel = iLevel_max;
            obj_Key_max.SetActive(true);
            obj_Key_level.SetActive(false);
            obj_New_Key.SetActive(false);
        }

    }


    //设置下拉框 是否显示隐藏
    public void Set_XiaLa_Box(bool b)
    {
        // Toggles the description panel and resizes the collider to cover it.
        obj_XiaLa.SetActive(b);
        isOpened = b;
        if (b)
        {
            box.center = v3_box_open_center;
            box.size = v3_box_open_size;
        }
        else
        {
            box.center = v3_box_close_center;
            box.size = v3_box_close_size;
        }
    }

    //一键满级
    public void Click_OneKeyFull()
    {
        dradevan.Tools.Debug.Log("一键满级 需要钻石: " + i_xiaohao_zuanshi);
        // With enough diamonds, the price is deducted and the level jumps straight to max and is
        // saved. Otherwise the top-up prompt appears, and its confirm leads to Push_ZuanShi_View.
        if (GodBLL.publicData.attrGouYu >= i_xiaohao_zuanshi)
        {//大于所需的钻石 直接扣除
            GodBLL.publicData.Change_Num_XiaoZuanShi(-i_xiaohao_zuanshi, true);

            iLevel = iLevel_max;

            LevelUp_Max();

            ShowEffect_LevelUp();
        }
        else
        {//充值 后扣除
            string str = string.Empty;
            // Reset so that only the amount filled by this lookup is credited on success.
            iValue_ZuanShi = 0;
            GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(i_xiaohao_zuanshi,ref someCode ,ref str ,ref iValue_ZuanShi);
            Transform trans_View = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, str
               , Push_ZuanShi_View, null);
            MessageBox.SetMessageBox_2(trans_View, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
        }
        // Both balance displays are redrawn after either branch.
        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.DrawGouYu();
            GodBLL.ins.anchorRT.DrawJinBi();
        }
    }


    /// <summary>
    /// 一键满级？购买表里3或4
    /// </summary>
    public void Click_OneKeyFull_RMB()
    {
        PayALL.Pay_New(SomeCode.Enum_PayCodeType.属性满级, CallBack_ShuXing_Full, null);
    }

    void CallBack_ShuXing_Full(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {

            // Saves max here, and LevelUp_Max saves the same level again.
            CommonPropertyManager.Save_Level_ShuXing(ID, iLevel_max); //这个函数包含数量多项属性的满级
            iLevel = iLevel_max;
            LevelUp_Max();

            ShowEffect_LevelUp();
        }
    }


    void Push_ZuanShi_View()
    {
        GodBLL.publicData.Click_Push_ZuanShi(someCode, CallPayCallBack_ZuanShi);
    }
    //钻石取钱 回调  
    private void CallPayCallBack_ZuanShi(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            GodBLL.publicData.Change_Num_XiaoZuanShi(iValue_ZuanShi, true);//改变钻石
            // Runs the one-click max again with the credited balance; if diamonds are still short,
            // the prompt is shown again.
            Click_OneKeyFull();
        }
    }
    #endregion

    /// <summary>
    /// 设置是否显示光圈
    /// </summary>
    /// <param name="show"></param>
    public void ShowHideBorder(bool show)
    {
        // Driven by the parent's ShowHideBorder.
        objBorder01.SetActive(show);
    }
}

/*
 * Builds and switches the three tabbed shop lists (道具, 钻石, 金币) under one clipped NGUI panel, and
 * handles the gift-pack and bonus diamond purchases. RefreshStart reads the discount state and
 * rebuilds every list from GodBLL data through LoadData. It then asks buttonControllerUpDown to
 * select the tab named by EnumShowType, and ReceiveButtonEvent shows one parent and reclips the
 * panel. Row positions depend on offsets that Refresh_QuanMingXing and RefreshPanel set, so those
 * must run before the matching Init_*_Node builder. Purchase callbacks re-run the same refresh and
 * rebuild steps after a successful payment.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;
using dradevan;
using Item = dradevan.Item;
using System;
using GameRanking.Pack;
using Debug = dradevan.Tools.Debug;

public class ShangCheng_Big_UIRoot_CS : MonoBehaviour
{
    public GameObject objParent1;
    public GameObject objParent2;
    public GameObject objParent3;
    public GameObject objTittle1;
    public GameObject objTittle11;
    public GameObject objTittle2;
    public GameObject objTittle_zhongji;
    public UIPanel panel_Middle;
    public ShangCheng_Big_UIRoot_CS shangcheng_cs;

    //-------------------------------------初始化相关变量---------------------------------------------
    [HideInInspector]
    public bool isFirst_ShouChong; //记录初始化首冲状态
    /// <summary>
    /// Set in Start, so it stays null until the shop has started and then points at the last
    /// instance that started.
    /// </summary>
    public static ShangCheng_Big_UIRoot_CS ins = null;
    public Transform transRT;
    private bool isOnly_Show_GouMai; //只显示购买 回馈的面板
    public UILabel labe_rmb;
    public UILabel labe_zuanshi;
    /// <summary>
    /// Amount of xiaozuanshi the bonus purchase grants; it is read from row 0, column 3 of
    /// ShangCheng_ZuanShi_Data only while isOnly_Show_GouMai is true.
    /// </summary>
    private int iValue_num;
    private int iValue_rmb;

    [HideInInspector]
    public bool isGouMai_QuanMingXing; //是否已经购买过 全明星

    //-------------------------------------左右移动滑轮相关变量---------------------------------------------
    public ButtonControllerUpDown buttonControllerUpDown;
    [HideInInspector]
    public Enum_ShowType EnumShowType;

    //-------------------------------------商城界面节点相关相关变量---------------------------------------------
    //----道具 相关 ----
    [HideInInspector]
    public List<DaoJu_Node_33> List_Data_ShangCheng_DaoJu = new List<DaoJu_Node_33>();

    //----钻石 相关 ----
    [HideInInspector]
    public static List<string[]> List_Data_ShangCheng = new List<string[]>();
    private List<ShangCheng_Node> List_node_cs = new List<ShangCheng_Node>(); //保存购买钻石-级别的node脚本
    private List<ShangCheng_DaoJu_Node> List_node_daoju_cs = new List<ShangCheng_DaoJu_Node>(); //保存购买道具-级别的node脚本
    /// <summary>
    /// Top y of the diamond rows, chosen by RefreshPanel: 320 for 正常的clip, 120 for 显示回馈的clip, and
    /// left unchanged for 显示全明星的clip.
    /// </summary>
    private int off_y;
    public GameObject obj_zhekou;
    public UISprite sprite_biaozhi;
    private bool isHave_ZheKou;


    //----金币 相关 ----
    [HideInInspector]
    public List<string[]> List_Data_ShangCheng_JinBi = new List<string[]>();

    //-------------------------------------面板 相关变量---------------------------------------------
    private int off_y_1 = -68;
    private int off_y_2 = -324;

    /// <summary>
    /// One row per Enum_Type_Clip value in declaration order: clip offset x and y, then region
    /// width and height. RefreshPanel indexes rows by the enum's integer value, so the enum order
    /// and the row order must match.
    /// </summary>
    private int[,] clip_rect = new int[,]{
        {0,-15,1080,880 },
        {0,-210,1080,480},
        {0,-115,1080,680}
    };

    public enum Enum_Type_Clip
    {
        正常的clip,
        显示全明星的clip,
        显示回馈的clip,
    }

    //-------------------------------------左右移动滑轮相关函数---------------------------------------------
    void Start()
    {
        ins = this;
        RefreshStart();
        // Loads the top bar with the right anchor in JinBi_GouYu mode, then hides its add button.
        GodBLL.ins.LoadTop_LR(null, AnchorLT2.Enum_LT_TYPE.None, transRT, AnchorRT2.Enum_RT_TYPE.JinBi_GouYu);
        GodBLL.ins.anchorRT.SetAdd_Show(false);

        //推送礼包
        GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.商店);
    }

    public void RefreshStart()
    {
        Debug.Log("------------商城界面----RefreshStart");
        // Sets the discount badge first, then rebuilds all three lists from current data before
        // any tab is selected.
        Load_ZheKou();
        LoadData();
        // A fresh instance has EnumShowType at its default 道具界面; any value other than 钻石界面 and
        // 道具界面 selects 金币界面.
        if (EnumShowType == Enum_ShowType.钻石界面)
        {
            buttonControllerUpDown.Button_Down(ButtonControllerUpDown.EnumShangChengViewIndex.钻石界面);
        }
        else if (EnumShowType == Enum_ShowType.道具界面)
        {
            buttonControllerUpDown.Button_Down(ButtonControllerUpDown.EnumShangChengViewIndex.道具界面);
        }
        else
        {
            buttonControllerUpDown.Button_Down(ButtonControllerUpDown.EnumShangChengViewIndex.金币界面);
        }
    }

    private void Init_DaoJu()
    {
        objParent1.SetActive(true);
        objParent2.SetActive(false);
        objParent3.SetActive(false);

        objTittle2.SetActive(false);
        // Refresh_QuanMingXing sets this flag to false, so after LoadData this branch takes
        // 正常的clip.
        if (isGouMai_QuanMingXing) //首次插入 全明星
        {
            RefreshPanel(Enum_Type_Clip.显示全明星的clip);
        }
        else
        {
            RefreshPanel(Enum_Type_Clip.正常的clip);
        }
    }

    private void Init_ZuanShi()
    {
        objParent1.SetActive(false);
        objParent2.SetActive(true);
        objParent3.SetActive(false);
        // The bonus title shows only on the 钻石 tab, and only while the first-bonus offer is open.
        objTittle2.SetActive(isOnly_Show_GouMai);
        if (isOnly_Show_GouMai)
        {
            RefreshPanel(Enum_Type_Clip.显示回馈的clip);
        }
        else
        {
            RefreshPanel(Enum_Type_Clip.正常的clip);
        }
    }

    private void Init_JinBi()
    {
        objParent1.SetActive(false);
        objParent2.SetActive(false);
        objParent3.SetActive(true);
        objTittle2.SetActive(false);
        RefreshPanel(Enum_Type_Clip.正常的clip);
    }

    private void LoadData()
    {
        //-------------------------道具----------------------------
        List_Data_ShangCheng_DaoJu.Clear();
        Debug.Log("len:" + GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB.Count);
        for (int i = 0; i < GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB.Count; i++)
        {
            // Keeps only entries whose third field is "1". Field 0 holds the item id and must
            // parse as an int, or int.Parse throws.
            if (GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB[i].strStageStarData[2].Equals("1"))
            {
                int itemID = int.Parse(GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB[i].strStageStarData[0]);
                DaoJu_Node_33 node = GodBLL.publicData.Get_DaoJu_Node(itemID);
                if (node != null){
                    List_Data_ShangCheng_DaoJu.Add(node);
                }
            }
        }

        // With no 道具 entries the method stops here, so the 钻石 and 金币 lists keep their previous
        // content and nodes.
        if (List_Data_ShangCheng_DaoJu.Count == 0)
        {
            Debug.LogError("商城数据读取btb错误");
            return;
        }

        // Refresh_QuanMingXing sets off_y_1 and off_y_2, which Init_DaoJu_Node uses for positions,
        // so it must run first.
        Refresh_QuanMingXing();
        Init_DaoJu_Node();

        //-------------------------钻石----------------------------
        List_Data_ShangCheng.Clear();
        // Starts at row 1 because row 0 holds the bonus offer's price and amount, which
        // Refresh_Show_HuiKui reads. Each kept row is copied whole into a new array.
        for (int i = 1; i < GodBLL.ins.ShangCheng_ZuanShi_Data.GetLength(0); i++)
        {
            if (GodBLL.ins.ShangCheng_ZuanShi_Data[i, 5].Equals("1")) //必须显示的
            {
                string[] s_temp = new string[GodBLL.ins.ShangCheng_ZuanShi_Data.GetLength(1)];
                for (int j = 0; j < GodBLL.ins.ShangCheng_ZuanShi_Data.GetLength(1); j++)
                {
                    s_temp[j] = GodBLL.ins.ShangCheng_ZuanShi_Data[i, j];
                }
                List_Data_ShangCheng.Add(s_temp);
            }
        }
        // Refresh_Show_HuiKui fixes off_y through RefreshPanel before the diamond rows are placed.
        Refresh_Show_HuiKui();
        Init_Show_Node_ZuanShi();


        //-------------------------金币----------------------------
        List_Data_ShangCheng_JinBi.Clear();
        // Every 金币 row, including row 0, is copied without a filter.
        for (int i = 0; i < GodBLL.ins.ShangCheng_JinBi_Data.GetLength(0); i++)
        {
            string[] s_temp = new string[GodBLL.ins.ShangCheng_JinBi_Data.GetLength(1)];
            for (int j = 0; j < GodBLL.ins.ShangCheng_JinBi_Data.GetLength(1); j++)
            {
                s_temp[j] = GodBLL.ins.ShangCheng_JinBi_Data[i, j];
            }
            List_Data_ShangCheng_JinBi.Add(s_temp);
        }

        // Destroys from the last child backwards so indices stay valid during removal;
        // DestroyImmediate removes them before new rows are added in the same frame.
        for (int i = objParent3.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(objParent3.transform.GetChild(i).gameObject);
        }

        string prefabName_2 = "DaoJuLine new 6 jinbi"; //金币 分布位置
        int len_cs_2 = List_Data_ShangCheng_JinBi.Count;
        for (int i = 0; i < len_cs_2; i++)
        {
            Transform tf_g3 = ConstTools.LoadNewPrefab(prefabName_2, Enum_PrefabType.UI, objParent3.transform);
            // Rows step down 200 units from y 327: row 0 sits at 327 and row 2 at -73.
            tf_g3.localPosition = new Vector3(0, 327 - i * 200, 0);

            tf_g3.localScale = Vector3.one;
            tf_g3.name = "shangcheng_jinbi_" + i;
            ShangCheng_JinBi_Node cs_g2 = tf_g3.GetComponent<ShangCheng_JinBi_Node>();
            cs_g2.index = i;
            cs_g2.InitShangChengNode(shangcheng_cs);
        }
    }

    private void ReceiveButtonEvent(ButtonControllerUpDown.EnumShangChengViewIndex viewIndex)
    {
        // Resets the scroll position and disables any SpringPanel, so the new tab starts at its
        // top instead of springing toward the old scroll target.
        panel_Middle.transform.localPosition = new Vector3(0, -35, 0);
        panel_Middle.clipSoftness = new Vector2(10, 10);

        SpringPanel sp = panel_Middle.GetComponent<SpringPanel>();
        Debug.Log("接收按键的事件: " + viewIndex + "   sp = " + sp);
        if (sp != null)
        {
            sp.enabled = false;
        }

        SoundManager.PlayerSoundEffect(Enum_SoundEffect.UI_ButtonClick);//播放按钮点击声音
        switch (viewIndex)
        {
            case ButtonControllerUpDown.EnumShangChengViewIndex.道具界面:
                Init_DaoJu();
                break;
            case ButtonControllerUpDown.EnumShangChengViewIndex.钻石界面:
                Init_ZuanShi();
                break;
            case ButtonControllerUpDown.EnumShangChengViewIndex.金币界面:
                Init_JinBi();
                break;
        }
    }

    //【全明星】按钮   按响
    public void Click_QuanMingXing_GouMai()
    {
        // ID5_Pay is set before the pay call so PayALL carries this pack's id;
        // Refresh_QuanMingXing_ALL is registered as the refresh callback for this purchase.
        PayALL.ID5_Pay = 30001; //30001 全明星  30006 超值礼包  30056 终极大礼包
        PayALL.OnCallBack_Refresh = new PayALL.CallBack_Refresh(Refresh_QuanMingXing_ALL);
        PayALL.Pay_New_Give_LiBao(SomeCode.Enum_PayCodeType.全明星冲客, CallPayCallBack_QMX, true);
    }

    //【超值大礼包】按钮   按响
    public void Click_ChaoZhi_GouMai()
    {
        PayALL.ID5_Pay = 30006; //30001 全明星  30006 超值礼包  30056 终极大礼包
        PayALL.Pay_New_Give_LiBao(SomeCode.Enum_PayCodeType.超值大礼包, CallPayCallBack_CZ, true);
    }

    //【终极大礼包】按钮   按响
    public void Click_ZhongJi_GouMai()
    {
        PayALL.ID5_Pay = 30056; //30001 全明星  30006 超值礼包  30056 终极大礼包
        PayALL.Pay_New_Give_LiBao(SomeCode.Enum_PayCodeType.终极大礼包, CallPayCallBack_CZ, true);
    }

    /// <summary>
    /// Re-reads the pack flag and offsets before rebuilding the 道具 rows, in the same order LoadData
    /// uses.
    /// </summary>
    private void Refresh_QuanMingXing_ALL()
    {
        Refresh_QuanMingXing();
        Init_DaoJu_Node();
    }

    private void CallPayCallBack_QMX(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
        }
        else
        {
            Debug.Log("---------------全明星 回调函数-购买失败");
        }
    }

    private void CallPayCallBack_CZ(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            // Only the count labels are redrawn; the 道具 rows themselves are kept.
            RefreshLableNum_DaoJu();
        }
        else
        {
            Debug.Log("-------------终极大礼包--超值大礼包 回调函数-购买失败");
        }
    }

    public void RefreshLableNum_DaoJu()
    {
        for (int i = 0; i < List_node_daoju_cs.Count; i++)
        {
            List_node_daoju_cs[i].RefreshLableNum();
        }
    }

    //【美分支付】按钮   按响
    public void Click_HuiKui_GouMai()
    {
        PayALL.Pay_New_ZuanShi(SomeCode.Enum_PayCodeType.钻石500, CallPayCallBack);
    }
    /// <summary>
    /// iValue_num comes from the last Refresh_Show_HuiKui call that found the bonus open. On
    /// success it credits that amount, saves the bonus as taken and redraws the diamond display.
    /// With activity 107 active the whole shop is rebuilt; the bonus panel and diamond rows are
    /// rebuilt in either case.
    /// </summary>
    private void CallPayCallBack(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            int iLelveId = 0;
            GodBLL.publicData.Change_Num_ZuanShi(Item.Enum_ItemID.xiaozuanshi, iValue_num, true, ref iLelveId);

            GodBLL.ins.SaveOnce_HuiKui();
            if (GodBLL.ins.anchorRT != null)
            {
                GodBLL.ins.anchorRT.DrawGouYu();
            }

            if (Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_107))
            {
                RefreshStart();
            }
            Refresh_Show_HuiKui();
            Init_Show_Node_ZuanShi();

        }
        else
        {
            Debug.Log("---------------钻石-购买失败");
        }
    }

    /// <summary>
    /// Rebuilds the diamond tab only when the bonus offer is no longer open.
    /// </summary>
    public void OnCallBack_small_shangcheng()
    {
        if (GodBLL.ins.isFirst_HuiKui())
        {
        }
        else
        {
            Refresh_Show_HuiKui();
            Init_Show_Node_ZuanShi();
        }
    }

    //【返回】按钮
    public void Click_Back()
    {
        GodBLL.ins.LoadMainMenu();
        DestroyMyself();
    }

    public void DestroyMyself()
    {
        // The static diamond list is cleared here because it would otherwise keep the old rows
        // after this object is gone.
        if (gameObject)
        {
            DestroyImmediate(gameObject);
            List_Data_ShangCheng.Clear();
        }
    }

    //---------------------------------道具----------------------------
    //刷新添加购买全明星
    private void Refresh_QuanMingXing()
    {
        // The value read here is then overridden with false, which keeps objTittle1 hidden and the
        // panel at 正常的clip.
        isGouMai_QuanMingXing = GodBLL.ins.isFirst_JieSuo_QMX();
        isGouMai_QuanMingXing = false; //屏蔽商城中的全明星
        Debug.LogError("isGouMai_QuanMingXing: " + isGouMai_QuanMingXing);

        objTittle1.SetActive(false);
        RefreshPanel(Enum_Type_Clip.正常的clip);

        // With off_y_1 at 322, the 终极 title sits at 322 and the 超值 title at 54 (322 - 268). 道具 row
        // i sits at -202 - i*175, so row 2 is at -552.
        off_y_1 = 322;
        off_y_2 = -202;
    }

    private void Init_DaoJu_Node()
    {
        for (int i = objParent1.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(objParent1.transform.GetChild(i).gameObject);
        }

        // Both titles are instantiated from the inspector templates on each rebuild and parented
        // under objParent1, so the child clear above also removes the previous copies.
        GameObject g1 = (GameObject)Instantiate(objTittle_zhongji, Vector3.zero, Quaternion.identity);
        g1.transform.parent = objParent1.transform;
        g1.transform.name = "shangcheng_daoju_zhongji";
        g1.transform.localPosition = new Vector3(0, off_y_1, 0);
        g1.transform.localScale = Vector3.one;
        g1.SetActive(true);

        GameObject g2 = (GameObject)Instantiate(objTittle11, Vector3.zero, Quaternion.identity);
        g2.transform.parent = objParent1.transform;
        g2.transform.name = "shangcheng_daoju_chaozhi";
        g2.transform.localPosition = new Vector3(0, off_y_1 - 268, 0);
        g2.transform.localScale = Vector3.one;
        g2.SetActive(true);

        // Refilled in row order so RefreshLableNum_DaoJu reaches every current row.
        List_node_daoju_cs.Clear();
        string prefabName_1 = "DaoJuLine new 7 daoju"; //道具 分布位置
        int len_cs_1 = List_Data_ShangCheng_DaoJu.Count;
        for (int i = 0; i < len_cs_1; i++)
        {
            Transform tf_g1 = ConstTools.LoadNewPrefab(prefabName_1, Enum_PrefabType.UI, objParent1.transform);
            tf_g1.localPosition = new Vector3(0, off_y_2 - i * 175, 0);

            tf_g1.localScale = Vector3.one;
            tf_g1.name = "shangcheng_daoju_" + i;
            ShangCheng_DaoJu_Node cs_g1 = tf_g1.GetComponent<ShangCheng_DaoJu_Node>();
            cs_g1.index = i;
            cs_g1.InitShangChengNode(shangcheng_cs, this.List_Data_ShangCheng_DaoJu[i]);
            List_node_daoju_cs.Add(cs_g1);
        }
    }

    //---------------------------------钻石----------------------------
    public void Refresh_Show_HuiKui()
    {
        isOnly_Show_GouMai = GodBLL.ins.isFirst_HuiKui();

        objTittle2.SetActive(isOnly_Show_GouMai);
        if (isOnly_Show_GouMai)
        {
            // Row 0 of the diamond table supplies the bonus amount from column 3 and the price
            // from column 2; both must be integer strings.
            iValue_num = int.Parse(GodBLL.ins.ShangCheng_ZuanShi_Data[0, 3]);
            labe_zuanshi.text = iValue_num.ToString();
            iValue_rmb = int.Parse(GodBLL.ins.ShangCheng_ZuanShi_Data[0, 2]);
            labe_rmb.text = iValue_rmb.ToString();

            // This clip also moves off_y to 120, so the diamond rows start higher under the bonus
            // title.
            RefreshPanel(Enum_Type_Clip.显示回馈的clip);
        }
        else
        {
            RefreshPanel(Enum_Type_Clip.正常的clip);
        }

        Debug.LogError("  激情回馈: " + isOnly_Show_GouMai);
    }

    private void RefreshPanel(Enum_Type_Clip type_Clip)
    {
        switch (type_Clip)
        {
            case Enum_Type_Clip.正常的clip:
                off_y = 320;
                break;
            // This case leaves off_y at whatever an earlier call set.
            case Enum_Type_Clip.显示全明星的clip:
                break;
            case Enum_Type_Clip.显示回馈的clip:
                off_y = 120;
                break;
        }
        // For 显示回馈的clip (index 2) this gives offset (0, -115) and a 1080 x 680 region.
        panel_Middle.clipOffset = new Vector2(clip_rect[(int)type_Clip, 0], clip_rect[(int)type_Clip, 1]);
        panel_Middle.baseClipRegion = new Vector4(0, 0, clip_rect[(int)type_Clip, 2], clip_rect[(int)type_Clip, 3]);
        panel_Middle.Refresh();
    }

    //鑽石
    private void Init_Show_Node_ZuanShi()
    {
        for (int i = objParent2.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(objParent2.transform.GetChild(i).gameObject);
        }
        isFirst_ShouChong = GodBLL.ins.isFirst_ShouChong();
        Debug.LogError("是否首次充值: " + isFirst_ShouChong);

        string prefabName_2 = "DaoJuLine new 5 zuanshi"; //钻石 分布位置
        int len_cs_2 = List_Data_ShangCheng.Count;

        // Keeps the new rows so Refresh_IsFirst_ShouChong can update them without a rebuild.
        List_node_cs.Clear();
        for (int i = 0; i < len_cs_2; i++)
        {
            Transform tf_g2 = ConstTools.LoadNewPrefab(prefabName_2, Enum_PrefabType.UI, objParent2.transform);
            // off_y comes from the last RefreshPanel call: with 320, row 1 sits at 120; with 120,
            // row 1 sits at -80.
            tf_g2.localPosition = new Vector3(0, off_y - i * 200, 0);
            tf_g2.localScale = Vector3.one;
            tf_g2.name = "shangcheng_" + i;
            ShangCheng_Node cs_g2 = tf_g2.GetComponent<ShangCheng_Node>();
            cs_g2.index = i;
            cs_g2.InitShangChengNode(shangcheng_cs);
            List_node_cs.Add(cs_g2);
        }
    }

    //首次充值后 刷新
    public void Refresh_IsFirst_ShouChong()
    {
        isFirst_ShouChong = GodBLL.ins.isFirst_ShouChong();
        Debug.LogError("首次充值: " + isFirst_ShouChong);

        // Each kept diamond row redraws its amount through ZuanShi_Num_big after the flag is
        // re-read.
        for (int i = 0; i < List_node_cs.Count; i++)
        {
            List_node_cs[i].ZuanShi_Num_big();
        }
    }


    //--------------------打折相关
    public enum Enum_ShowType
    {
        道具界面,
        钻石界面,
        金币界面,
    }

    private void Load_ZheKou()
    {
        // 八折活动 and 五折活动 each set a different badge sprite; any other value hides the badge.
        if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.八折活动)
        {
            isHave_ZheKou = true;
            sprite_biaozhi.spriteName = "zhekou_1";
        }
        else if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.五折活动)
        {
            isHave_ZheKou = true;
            sprite_biaozhi.spriteName = "zhekou_3";
        }
        else
        {
            isHave_ZheKou = false;
        }

        obj_zhekou.SetActive(isHave_ZheKou);
    }
}

/*
 * Builds a three-column grid of shop item tiles from the enabled rows of the shop table. Clicking
 * a tile opens a detail popup with the discounted diamond price, and the player can then buy the
 * item. The flow runs Start → Init_Data_V2_UIRoot_Shop_View → each tile's Click_Select → SelectOne
 * → Click_GouMai_Cnter. If the balance covers the price, GouMai_OK runs at once; otherwise a
 * message box starts a diamond payment whose success callback credits diamonds and then runs
 * GouMai_OK. SelectOne stores the price and item id in fields that the buy path reads, so a tile
 * must be selected before buying.
 */
using UnityEngine;
using System.Collections.Generic;

//V2商店界面脚本
public class V2_UIRoot_Shop_View_CS : MonoBehaviour
{

    public GameObject obj_Window;

    public GameObject obj_RT;//RT

    public GameObject obj_Center;

    public UIScrollBar bar;//横向滚动条

    private V2_UIRoot_BeiJing_CS beijing_1;//背景

    /// <summary>
    /// Keys are tile positions 0..n-1 in the order the tiles were created, equal to the index each
    /// node receives. SelectOne and GouMai_OK walk keys 0..Count-1 and depend on that.
    /// </summary>
    private Dictionary<int, V2_UIRoot_Shop_View_Node_CS> dic;

    /// <summary>
    /// Taken from this same object in Start and passed to every tile, so a tile click can call
    /// SelectOne.
    /// </summary>
    private V2_UIRoot_Shop_View_CS shop_cs;

    #region 弹出框  商品详情  和 购买 -------------------

    public ViewAnimation scriptViewAnim;

    public GameObject obj_zhekou;
    public UILabel label_name;//商品名称
    public UILabel label_xiaohao;//消耗钻石数量
    public UILabel lable_miaoshu;//商品描述

    public UILabel label_zhekou;//折扣
    public UISprite sprite_icon;//商品图标
    public UISprite sprite_icon_bg;//商品图标背景
    /// <summary>
    /// Filled by Click_Get_ZuanShi_ID_SomeCode when the balance is short. On a successful payment
    /// it is credited before the item price is deducted.
    /// </summary>
    private int iValue_ZuanShi;//购买的钻石值
    /// <summary>
    /// Price after discount, set in SelectOne. Click_GouMai_Cnter compares it with the balance and
    /// GouMai_OK deducts it.
    /// </summary>
    private int temp_iZuanShi_XiaoHao;//购买需要的钻石
    private SomeCode.Enum_PayCodeType ID_SomeCode;//购买的code
    /// <summary>
    /// Set in SelectOne. GouMai_OK passes it by ref to the gift-box conversion, so after such a
    /// purchase it may hold the converted item's id until the next selection.
    /// </summary>
    private int ID_5;//当前购买的道具ID
    /// <summary>
    /// Filtered shop rows; entry i feeds tile i and dic key i.
    /// </summary>
    private List<DaoJu_Node_33> List_Data_ShangCheng_DaoJu = new List<DaoJu_Node_33>();//商城的数据

    public delegate void CallBackDestroy();
    /// <summary>
    /// DestroyMyself invokes it at most once and then clears it.
    /// </summary>
    public CallBackDestroy OnCallBackDestroy;
    #endregion

    // Use this for initialization
    void Start()
    {

        // Hides the add button on the top-right anchor while the shop is open; DestroyMyself shows
        // it again.
        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.SetAdd_Show(false);
        }

        shop_cs = transform.GetComponent<V2_UIRoot_Shop_View_CS>();

        // The detail popup stays hidden until SelectOne fills it.
        obj_Center.SetActive(false);

        beijing_1 = GodBLL.ins.Load_Public_BackGround(1, transform);
        // The background's close button is the only shown route to DestroyMyself.
        beijing_1.Set_Button_X(DestroyMyself);
        beijing_1.SetButtonXVisible(true);
        beijing_1.Set_BeiJingGuang(false);
        beijing_1.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.主题界面, true);

        Init_Data_V2_UIRoot_Shop_View();

        // Resets the scroll bar to its start position with a full-size handle.
        bar.value = 0;
        bar.barSize = 1;
    }


    #region 初始化--------------


    //--------------------
    //初始化 数据
    private void Init_Data_V2_UIRoot_Shop_View()
    {

        dic = new Dictionary<int, V2_UIRoot_Shop_View_Node_CS>();
        dic.Clear();
        List_Data_ShangCheng_DaoJu.Clear();

        // Column 2 of each row holds "1" for enabled (other values hide the row). Column 0 holds
        // the item id to look up.
        int max = GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB.Count;
        string loadName = "V2_UIRoot_Shop_View_Node";
        int pox_x = 200;//条与条的宽度
        int pox_y = 235;
        for (int i = 0; i < max; i++)
        {
            // 1代表  开启   2代表屏蔽


            if (GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB[i].strStageStarData[2].Equals("1"))
            {
                // int.Parse throws if column 0 is not a whole number.
                int index_Node = int.Parse(GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB[i].strStageStarData[0]);
                DaoJu_Node_33 temp_Node_33 = GodBLL.publicData.Get_DaoJu_Node(index_Node);
                // Rows whose id returns no item node are skipped, so there can be fewer tiles than
                // enabled rows.
                if (temp_Node_33 != null)
                {
                    List_Data_ShangCheng_DaoJu.Add(temp_Node_33);
                }
            }
        }
        //判断
        if (List_Data_ShangCheng_DaoJu.Count == 0)
        {
            // With no items the method returns before creating tiles, which leaves dic empty.
            dradevan.Tools.Debug.LogError("商城数据读取btb错误");
            return;
        }

        //加载预制体  到条框位置
        for (int i = 0; i < List_Data_ShangCheng_DaoJu.Count; i++)
        {
            Transform trans = dradevan.Tools.ConstTools.LoadNewPrefab(loadName, Enum_PrefabType.UI_V2, obj_Window.transform);//条框的预制体
            // Three tiles per row, 200 apart horizontally and 235 vertically. For example, i = 4
            // gives column 1, row 1, so x = -200 + 200 = 0 and y = 205 - 235 = -30.
            trans.localPosition = new Vector3(-200 + ((i % 3) * pox_x), 205 - ((i / 3) * pox_y), 0);
            trans.localScale = Vector3.one;
            trans.name = loadName + "_" + i;

            V2_UIRoot_Shop_View_Node_CS node_cs = trans.GetComponent<V2_UIRoot_Shop_View_Node_CS>();
            node_cs.Init_V2_UIRoot_Shop_View_Node(shop_cs, i, List_Data_ShangCheng_DaoJu[i]);//赋值数据
            dic.Add(i, node_cs);
        }
    }
    #endregion

    #region 选择某个商品--------------

    //--------------------------
    //选择 某个商品
    public void SelectOne(int index, DaoJu_Node_33 node)
    {

        //判断
        for (int i = 0; i < dic.Count; i++)
        {
            // Only the clicked tile keeps its highlight frame; every other tile's frame is turned
            // off.
            if (i == index)
            {//打开
                dic[i].Set_Select_Kuang(true);
            }
            else
            {//关闭
                dic[i].Set_Select_Kuang(false);
            }
        }
        //刷新界面--------

        temp_iZuanShi_XiaoHao = node.iZuanShi_Sell;

        // Get_Data_ZheKou receives the base price by ref and may lower it. It also returns the
        // badge flag, the badge text and the price label styling. Tile nodes make the same call in
        // Load_ZheKou.
        bool b = false;
        string str = string.Empty;
        Color color = Color.black;
        UILabel.Effect effect = UILabel.Effect.None;
        Color effectColor = Color.black;
        GodBLL.ins.Get_Data_ZheKou(ref b, ref str, ref temp_iZuanShi_XiaoHao, ref color, ref effect, ref effectColor);

        // The discount text is only written when a discount applies; the badge object follows the
        // same flag.
        if (b)
        {
            label_zhekou.text = str;
        }
        obj_zhekou.SetActive(b);

        label_xiaohao.effectStyle = effect;
        label_xiaohao.effectColor = effectColor;
        label_xiaohao.color = color;
        label_xiaohao.text = temp_iZuanShi_XiaoHao.ToString();

        sprite_icon.spriteName = node.iconName;
        sprite_icon_bg.spriteName = node.iconName_bg;

        label_name.text = node.textName;

        ID_5 = node.itemId;
        // Removes the two-character sequence backslash-n from the description, not real line
        // breaks.
        lable_miaoshu.text = node.text_miaoShu.Replace("\\n", string.Empty);



        obj_Center.SetActive(true);
        // Plays the popup's opening animation with no completion callback.
        scriptViewAnim.RunWithCallback(null);
    }
    #endregion

    #region 按钮事件--
    //-------------
    //按钮事件_关闭弹出框
    public void Click_Close_Cnter()
    {
        obj_Center.SetActive(false);
    }

    //----------
    //按钮事件 购买
    public void Click_GouMai_Cnter()
    {
        dradevan.Tools.Debug.Log("需要钻石:" + temp_iZuanShi_XiaoHao);
        // An equal balance is enough to buy directly.
        if (temp_iZuanShi_XiaoHao <= GodBLL.publicData.attrGouYu)
        {//直接扣除商品的价格


            GouMai_OK();
        }
        else
        {//充值该消耗的钻石
            string str = string.Empty;
            // From the missing price this fills the payment code, the prompt text and the diamond
            // amount the payment would grant.
            GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(temp_iZuanShi_XiaoHao, ref ID_SomeCode, ref str, ref iValue_ZuanShi);
            dradevan.Tools.Debug.Log("钻石不足  购买的钻石>>>>>>>>>>>>>>>>> " + iValue_ZuanShi);
            // Confirming calls TiShi_GouMai; closing leaves everything unchanged.
            Transform trans_View = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, str
               , TiShi_GouMai, null);
            MessageBox.SetMessageBox_2(trans_View, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
        }


    }


    //钻石提示购买  确定购买
    void TiShi_GouMai()
    {
        // The payment result arrives in CallPayCallBack_ZuanShi.
        GodBLL.publicData.Click_Push_ZuanShi(ID_SomeCode, CallPayCallBack_ZuanShi);
    }

    //商店界面  钻石购买  回调
    private void CallPayCallBack_ZuanShi(List<object> list, Enum_PayResult result)
    {
        // Any result other than Success changes nothing, and the popup stays open.
        if (result == Enum_PayResult.Success)
        {
            // Credits the purchased diamonds first so GouMai_OK's deduction is covered. For
            // example, with price 120, balance 50 and a 200-diamond pack, the balance goes to 250
            // and then to 130.
            GodBLL.publicData.Change_Num_XiaoZuanShi(iValue_ZuanShi, true);//改变钻石
            if (GodBLL.ins.anchorRT != null)
            {
                GodBLL.ins.anchorRT.DrawGouYu();
            }
            GouMai_OK();
        }
    }

    //购买 确定
    void GouMai_OK()
    {
        // Deducts the price by passing it as a negative change.
        GodBLL.publicData.Change_Num_XiaoZuanShi(-temp_iZuanShi_XiaoHao, true);//改变钻石
        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.DrawGouYu();
        }

        // A non-positive id only costs diamonds and grants no item.
        if (ID_5 > 0)
        {
            if (GodBLL.publicData.Is_In_LiHe_ID_5(ID_5))
            {//礼盒
                int num = 0;
                // A gift-box id is converted to a real item id and count. A count of 0 adds
                // nothing.
                GodBLL.publicData.From_NewItemGroup_To_Item(GodBLL.publicData.Get_DaoJu_Node(ID_5), ref ID_5, ref num);
                if (num != 0)
                {
                    GodBLL.publicData.ChangeItemNum(ID_5, num, true);
                }
            }
            else
            {
                GodBLL.publicData.ChangeItemNum(ID_5, 1, true);
            }
        }

        // Refreshes the owned count on every tile, not just the selected one.
        for (int i = 0; i < dic.Count; i++)
        {
            dic[i].RenderLabelNum();
        }

        obj_Center.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Shows the anchor's add button again, fires the destroy callback once, then destroys this
    /// view.
    /// </summary>
    private void DestroyMyself()
    {

        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.SetAdd_Show(true);
        }

        if (OnCallBackDestroy != null)
        {
            OnCallBackDestroy();
            OnCallBackDestroy = null;
        }

        if (gameObject)
        {
            Destroy(gameObject);
        }
    }



}

/*
 * Draws one shop tile with the item's icon, owned count and discounted diamond price. It forwards
 * clicks to the parent view with the tile's index. The parent calls Init_V2_UIRoot_Shop_View_Node
 * once after creating the tile, and later calls Set_Select_Kuang to move the highlight and
 * RenderLabelNum to refresh counts after a purchase. A separate flow buys 5000 coins through a
 * payment callback.
 */
using UnityEngine;
using System.Collections.Generic;

//V2商店界面   单个 条框
public class V2_UIRoot_Shop_View_Node_CS : MonoBehaviour
{
    //索引
    [HideInInspector]
    public int i_Index_Node;
    //父类脚本
    private V2_UIRoot_Shop_View_CS v2_UIRoot_Shop_View_CS;

    #region 主界面-----

    public GameObject obj_Kuang;//框

    public UILabel label_num;//数量
    public UILabel label_xiaohao;//消耗的钻石数量
    public UISprite sprite_icon;//图标
    public UISprite sprite_icon_bg;//图标背景
    public UISprite sprite_icon_bg2;//数量的背景
    public UISprite sprite_xiaohao;
    #endregion

    [HideInInspector]
    public bool isOpened = false;
    //数据
    private DaoJu_Node_33 node;
    private int ID_5;//当前购买的道具ID

    public GameObject obj_YouHui;
    public UILabel label_zhekou;//折扣

    // Use this for initialization
    void Start()
    {

    }

    #region 初始化 -------------------



    //------------------
    //初始化单个条框的数据
    public void Init_V2_UIRoot_Shop_View_Node(V2_UIRoot_Shop_View_CS v2_UIRoot_Shop_View_CS, int index, DaoJu_Node_33 node)
    {
        this.v2_UIRoot_Shop_View_CS = v2_UIRoot_Shop_View_CS;

        i_Index_Node = index;
        this.node = node;
        this.ID_5 = node.itemId;//道具的ID

        sprite_icon.spriteName = node.iconName;

        sprite_icon_bg.spriteName = node.iconName_bg;
        // The count badge's background sprite is derived from the icon background name.
        sprite_icon_bg2.spriteName = GodBLL.ins.LoadIconBg(node.iconName_bg);

        // Tiles start without the selection frame.
        Set_Select_Kuang(false);

        // Counts and prices are drawn only here and when the parent calls RenderLabelNum again.
        RenderLabelNum();

        Load_ZheKou();

    }

    //----------------
    //刷新数量
    public void RenderLabelNum()
    {
        // The count is looked up by casting the node's enumIndex to the item enum.
        int iNum = GodBLL.publicData.GetItemNum((dradevan.Item.Enum_ItemID)node.enumIndex);
        if (iNum > 0)
        {
            label_num.gameObject.SetActive(true);
            sprite_icon_bg2.gameObject.SetActive(true);//动态的对世纪的图片进行隐藏
            // Display is capped at 999, so 1500 owned shows "999". Zero or fewer hides both the
            // label and its background.
            if (iNum > 999)
            {
                iNum = 999;
            }
            label_num.text = iNum.ToString();
        }
        else
        {
            label_num.gameObject.SetActive(false);
            sprite_icon_bg2.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 按钮事件--------
    //按钮事件---
    //设置框的显示与否------
    public void Set_Select_Kuang(bool b)
    {
        obj_Kuang.SetActive(b);
    }

    //选中
    public void Click_Select()
    {
        // The parent then resets the frames on all tiles and opens the detail popup.
        v2_UIRoot_Shop_View_CS.SelectOne(i_Index_Node, node);
    }

    //按钮事件--


    void PushView()
    {
        GodBLL.publicData.Click_Push_JinBi(SomeCode.Enum_PayCodeType.金币5000, CallBack_JinBi);
    }
    void CallBack_JinBi(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            // Exactly 5000 coins are added, and only on Success.
            GodBLL.publicData.JinBi_Add(5000);
            GodBLL.ins.anchorRT.DrawJinBi();
        }
    }
    #endregion

    #region 享受购买折扣

    void Load_ZheKou()
    {
        bool b = false;
        string str = string.Empty;
        // Same discount call as the parent's SelectOne with the same base price, so the tile and
        // the popup format the price the same way.
        int zuanshi = node.iZuanShi_Sell;
        Color color = Color.black;
        UILabel.Effect effect = UILabel.Effect.None;
        Color effectColor = Color.black;

        GodBLL.ins.Get_Data_ZheKou(ref b, ref str, ref zuanshi, ref color, ref effect, ref effectColor);

        // The discount badge text is only written when a discount applies.
        obj_YouHui.SetActive(b);
        if (b)
        {
            label_zhekou.text = str;
        }

        label_xiaohao.effectStyle = effect;
        label_xiaohao.effectColor = effectColor;
        label_xiaohao.color = color;
        label_xiaohao.text = zuanshi.ToString();
    }

    #endregion
}

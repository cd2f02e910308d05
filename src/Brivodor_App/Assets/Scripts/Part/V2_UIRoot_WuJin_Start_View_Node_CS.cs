/*
 * Controls one purchasable item row. InitGameStartNode stores the item data, fills the icon, name,
 * description and base price, then shows the owned count. Click_GouMai charges diamonds at the
 * full or discounted price and grants the item. When diamonds are short, it opens a diamond
 * purchase prompt, and the payment callback credits the diamonds. After a change, OnDrawNum lets
 * the owning screen refresh all rows.
 */
using UnityEngine;
using dradevan.Item;
using Debug = dradevan.Tools.Debug;

/// <summary>
/// 道具预制
/// </summary>
public class V2_UIRoot_WuJin_Start_View_Node_CS : MonoBehaviour
{
    public UISprite spriteIcon;
    public UISprite spriteIconBg;
    public UISprite spriteIconBg2;
    public UILabel label_JiaGe;
    public UILabel label_Name;
    public UILabel label_Text;
    public UILabel label_Num;
    [HideInInspector]
    public int index;
    /// <summary>
    /// Base diamond price, copied from the item data in InitGameStartNode; the discount price is
    /// derived from it.
    /// </summary>
    private int iZuanShi_XiaoHao;
    private DaoJu_Node_33 node;

    [HideInInspector]
    public delegate void CallBack();
    [HideInInspector]
    public CallBack OnCallBack;
    public CallBack OnGameRun;
    public CallBack OnDrawNum;


    public Enum_EnterType enumEnterType = Enum_EnterType.商城界面;
    public enum Enum_EnterType
    {
        商城界面,
        无尽开局,
        游戏运行
    }
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Drops all callbacks so a destroyed row no longer holds references to its owner's methods.
	/// </summary>
	void OnDestroy()
    {
        OnCallBack = null;
        OnGameRun = null;
        OnDrawNum = null;
    }

    /// <summary>
    /// Needs InitGameStartNode to have run, since it reads node. Gift-pack items and items with a
    /// zero count hide both the count label and its badge; otherwise the badge sprite is derived
    /// from the icon background name.
    /// </summary>
    public void RefreshLableNum()
    {
        int num = GodBLL.publicData.GetItemNum((Enum_ItemID)node.enumIndex);
        if (GodBLL.publicData.Is_In_LiHe_ID_5(node.itemId) || num == 0)
        {
            label_Num.gameObject.SetActive(false);
            spriteIconBg2.gameObject.SetActive(false);
        }
        else
        {
            label_Num.gameObject.SetActive(true);
            spriteIconBg2.gameObject.SetActive(true);
            label_Num.text = num.ToString();
            spriteIconBg2.spriteName = GodBLL.ins.LoadIconBg(spriteIconBg.spriteName);
        }
    }

    /// <summary>
    /// Filled by Click_Get_ZuanShi_ID_SomeCode when diamonds are short; the payment callback later
    /// credits this amount.
    /// </summary>
    int iValue_ZuanShi;
    public void Click_GouMai()
    {
        int iZuanShi_Sell = 0; 
        Debug.LogError(enumEnterType + "   编号:" + index + "  消耗钻石数量:" + iZuanShi_Sell + "  购买的道具: " + node.textName + " " + node.itemId);
        // With no discount active the base price applies; otherwise iZuanShi_ZheKou supplies the
        // reduced price.
        if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.None)
        {
            iZuanShi_Sell = iZuanShi_XiaoHao;
        }
        else
        {
            iZuanShi_Sell = iZuanShi_ZheKou;
        }
        // A balance exactly equal to the price is enough to buy.
        if (GodBLL.publicData.attrGouYu >= iZuanShi_Sell)
        {
            int itemId_From_Dic = 0;
            int itemNum_From_Dic = 0;
            if (GodBLL.publicData.Is_In_LiHe_ID_5(node.itemId))
            {//---如果是特权礼包ID5
                // A gift pack resolves to the single item id and amount it grants, written back
                // through the two ref variables.
                GodBLL.publicData.From_NewItemGroup_To_Item(node, ref itemId_From_Dic, ref itemNum_From_Dic);
            }
            else
            {
                itemId_From_Dic = node.itemId;
                itemNum_From_Dic = 1;
            }
            // If the resolved id or amount is zero, nothing is charged or granted. Otherwise
            // diamonds are deducted before the item is added.
            if (itemId_From_Dic != 0 && itemNum_From_Dic != 0)
            {
                GodBLL.publicData.Change_Num_XiaoZuanShi(-iZuanShi_Sell, true);
                GodBLL.publicData.ChangeItemNum(itemId_From_Dic, itemNum_From_Dic);
                // Only the endless-start mode notifies the owner; the shop-mode rows refresh just
                // the currency anchor.
                if (enumEnterType == Enum_EnterType.无尽开局)
                {
                    if (OnDrawNum != null)
                    {
                        OnDrawNum();
                    }
                }
                if(GodBLL.ins.anchorRT != null)
                {
                    GodBLL.ins.anchorRT.DrawJinBi();
                    GodBLL.ins.anchorRT.DrawGouYu();
                }
            }
        }
        else
        {
            string str = "";
            // Fills the pay code, the prompt text and the diamond amount through ref, based on the
            // price still owed.
            GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(iZuanShi_Sell, ref someCode, ref str, ref iValue_ZuanShi);
            Transform uiRootTrans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, str, ChangeView);
            MessageBox.SetMessageBox_2(uiRootTrans, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
        }
       
    }
    private void ChangeView()
    {
        // The payment starts only in endless-start mode, using the pay code chosen in
        // Click_GouMai.
        if(enumEnterType == Enum_EnterType.无尽开局)
        {
            GodBLL.publicData.Click_Push_ZuanShi(someCode,CallPayCallBack_ZuanShi);
        }
    }
    void CallPayCallBack_ZuanShi(System.Collections.Generic.List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            int endInt = 0;
            // On success, iValue_ZuanShi small diamonds are credited; the resulting total written
            // to endInt is not read.
            GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, iValue_ZuanShi, true, ref endInt);
            if (OnDrawNum != null)
            {
                OnDrawNum();
            }
            if (GodBLL.ins.anchorRT != null)
            {
                GodBLL.ins.anchorRT.DrawGouYu();
            }
            Debug.Log(enumEnterType + "   >>>>>>>>>");
        }
    }

    public UILabel label_JiaGe_zhekou;
    public UILabel label_JiaGe_old;
    public GameObject obj_old;
    public GameObject obj_zhekou;
    /// <summary>
    /// 初始化节点
    /// </summary>
    public void InitGameStartNode(DaoJu_Node_33 node)
    {
        this.node = node;
        spriteIcon.spriteName = node.iconName;
        spriteIconBg.spriteName = node.iconName_bg;
        label_Name.text = node.textName;
        // Strips the literal two-character sequence backslash-n from the description text.
        string str = node.text_miaoShu.Replace("\\n", string.Empty);
        label_Text.text = str;
        iZuanShi_XiaoHao = node.iZuanShi_Sell;
        // The price label always shows the base price, even when a discount applies at purchase.
        label_JiaGe.text = (iZuanShi_XiaoHao).ToString();

        RefreshLableNum();
    }
    private SomeCode.Enum_PayCodeType someCode = SomeCode.Enum_PayCodeType.None;
    /// <summary>
    /// Integer math rounds down: a base price of 15 costs 7 during 五折活动 and 15*8/10 = 12 under any
    /// other discount.
    /// </summary>
    private int iZuanShi_ZheKou { get { return GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.五折活动 ? iZuanShi_XiaoHao / 2 : iZuanShi_XiaoHao * 8 / 10; } }
    void ZheKou()
    {
        obj_old.SetActive(true);
    }
}

/*
 * Shows one purchasable 道具 row, priced in GouYu with an optional discount, and buys it. The owner
 * calls InitShangChengNode from the shop or InitGameStartNode elsewhere; either fills the labels
 * and computes the discounted price. Click_GouMai then spends the price and grants the item, or
 * offers a diamond top-up whose result arrives in CallPayCallBack_ZuanShi. enumEnterType decides
 * whether follow-up refreshes go to the shop root or to the OnGameRun, OnDrawNum and OnCallBack
 * delegates the owner assigns.
 */
using UnityEngine;
using dradevan.Tools;
using dradevan;
using Item = dradevan.Item;
using Debug = dradevan.Tools.Debug;

public class ShangCheng_DaoJu_Node : MonoBehaviour
{
    private ShangCheng_Big_UIRoot_CS shangCheng_Big_cs;
    public UISprite spriteIcon;
    public UISprite spriteIconBg;
    public UILabel label_JiaGe;
    public UILabel label_Name;
    public UILabel label_Text;
    public UILabel label_Num;
    [HideInInspector]
    public int index; //编号

    private int iZuanShi_XiaoHao; //本节点购买所需要的钻石数量
    private DaoJu_Node_33 node;
    public delegate void CallBack();
    [HideInInspector]
    public CallBack OnCallBack;
    public CallBack OnGameRun;
    public CallBack OnDrawNum;
    public Enum_EnterType enumEnterType;
    public enum Enum_EnterType
    {
        商城界面,
        无尽开局,
        游戏运行,
    }
    /// <summary>
    /// Filled, together with someCode, by Click_Get_ZuanShi_ID_SomeCode when the player lacks
    /// GouYu. The top-up payment uses someCode, and the success callback credits this amount.
    /// </summary>
    private int iValue_ZuanShi; //用于回调函数进的数据，购买几个礼包 全明星
    public UILabel label_JiaGe_zhekou;
    public UILabel label_JiaGe_old;
    public UnityEngine.GameObject obj_old;
    public UnityEngine.GameObject obj_zhekou;
    /// <summary>
    /// Discounted price set by ZheKou; Click_GouMai uses it whenever a discount is active.
    /// </summary>
    private int iZuanShi_ZheKou;
    private SomeCode.Enum_PayCodeType someCode = SomeCode.Enum_PayCodeType.None;

    void Start()
    {

    }

    private void OnDestroy()
    {
        // Clears the delegates the owner assigned when this row is destroyed.
        OnCallBack = null;
        OnGameRun = null;
        OnDrawNum = null;
    }

    public void InitShangChengNode(ShangCheng_Big_UIRoot_CS shangCheng_Big_cs, DaoJu_Node_33 node) {
        this.shangCheng_Big_cs = shangCheng_Big_cs;
        this.node = node;
        spriteIcon.spriteName = node.iconName;
        spriteIconBg.spriteName = node.iconName_bg;
        label_Name.text = node.textName;
        // The pattern "\\n" is the two characters backslash and n, so only that literal sequence
        // is removed, not real line breaks.
        string text_temp = node.text_miaoShu.Replace("\\n", string.Empty);
        label_Text.text = text_temp;
        iZuanShi_XiaoHao = node.iZuanShi_Sell;
        label_JiaGe.text = iZuanShi_XiaoHao.ToString();
        RefreshLableNum();
        // ZheKou reads iZuanShi_XiaoHao, so it must follow the price assignment.
        ZheKou();
    }

    public void RefreshLableNum()
    {
        // Items that are gift groups show no count; others show the held count, looked up through
        // enumIndex.
        if (GodBLL.publicData.Is_In_LiHe_ID_5(node.itemId))
        {
            label_Num.gameObject.SetActive(false);
        }
        else
        {
            label_Num.gameObject.SetActive(true);
            label_Num.text = GodBLL.publicData.GetItemNum((Item.Enum_ItemID)node.enumIndex).ToString();
        }
    }

    public void Click_GouMai()
    {
        int iZuanShi_XiaoHao = 0; //本节点购买所需要的钻石数量
        Debug.LogError(enumEnterType + "   编号:" + index + "  消耗钻石数量:" + iZuanShi_XiaoHao + "  购买的道具: " + node.textName + " " + node.itemId);
        // Uses the base price when there is no discount; otherwise it uses the value ZheKou stored
        // when the row was initialised.
        if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.None)
        {
            iZuanShi_XiaoHao = this.iZuanShi_XiaoHao;
        }
        else
        {
            iZuanShi_XiaoHao = iZuanShi_ZheKou;
        }
        if (GodBLL.publicData.attrGouYu >= iZuanShi_XiaoHao)
        {
            int itemID = 0;
            int num = 0;
            // Gift-group items are expanded into one item id and count; other items grant one of
            // node.itemId. Nothing is spent unless both end up non-zero.
            if (GodBLL.publicData.Is_In_LiHe_ID_5(node.itemId))
            {
                GodBLL.publicData.From_NewItemGroup_To_Item(node, ref itemID, ref num);
            }
            else
            {
                itemID = node.itemId;
                num = 1;
            }
            if (itemID != 0 && num != 0)
            {
                GodBLL.publicData.Change_Num_XiaoZuanShi(-iZuanShi_XiaoHao, true);
                GodBLL.publicData.ChangeItemNum(itemID, num);
                // Only the matching refresh runs: the shop root relabels all rows, while 游戏运行 and
                // 无尽开局 call the owner's delegate if it is set.
                if (enumEnterType == Enum_EnterType.商城界面)
                {
                    if (shangCheng_Big_cs != null)
                    {
                        shangCheng_Big_cs.RefreshLableNum_DaoJu();
                    }
                }
                else if (enumEnterType == Enum_EnterType.游戏运行)
                {
                    if (OnGameRun != null)
                    {
                        OnGameRun();
                    }
                }
                else if (enumEnterType == Enum_EnterType.无尽开局)
                {
                    if (OnDrawNum != null)
                    {
                        OnDrawNum();
                    }
                }

                if (GodBLL.ins.anchorRT != null)
                {
                    GodBLL.ins.anchorRT.DrawJinBi();
                    GodBLL.ins.anchorRT.DrawGouYu();
                }
            }
        }
        else
        {
            string message = string.Empty;
            // Not enough GouYu: this call fills the message, someCode and iValue_ZuanShi, and
            // confirming the box runs ChangeView.
            GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(iZuanShi_XiaoHao, ref someCode, ref message, ref iValue_ZuanShi);
            Transform tf = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, message, ChangeView);
            MessageBox.SetMessageBox_2(
                tf,
                MessageBox.Enum_Word_Type.购买,
                MessageBox.Enum_Word_Type.None,
                MessageBox.Enum_Word_Type.中键背景,
                MessageBox.Enum_Word_Type.None
            );
        }
    }

    private void ChangeView()
    {
        // 商城界面 and 无尽开局 start a diamond payment with the stored someCode; 游戏运行 hands control back
        // through OnCallBack instead.
        if (enumEnterType == Enum_EnterType.商城界面)
        {
            GodBLL.publicData.Click_Push_ZuanShi(someCode, CallPayCallBack_ZuanShi);
        }
        else if (enumEnterType == Enum_EnterType.无尽开局)
        {
            GodBLL.publicData.Click_Push_ZuanShi(someCode, CallPayCallBack_ZuanShi);
        }
        else if (enumEnterType == Enum_EnterType.游戏运行)
        {
            if (OnCallBack != null)
            {
                OnCallBack();
            }
        }
    }

    void CallPayCallBack_ZuanShi(System.Collections.Generic.List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            int iLelveId = 0;
            // Credits the amount stored when the purchase fell short.
            GodBLL.publicData.Change_Num_ZuanShi(Item.Enum_ItemID.xiaozuanshi, iValue_ZuanShi, true, ref iLelveId);
            if (OnDrawNum != null)
            {
                OnDrawNum();
            }

            if (GodBLL.ins.anchorRT != null)
            {
                GodBLL.ins.anchorRT.DrawGouYu();
            }

            Debug.Log(enumEnterType + "   >>>>>>>>>");
            if (enumEnterType == Enum_EnterType.商城界面)
            {
                // shangCheng_Big_cs is set only by InitShangChengNode, so this rebuild relies on
                // the row having come from the shop.
                if (Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_107))
                {
                    shangCheng_Big_cs.RefreshStart();
                }
            }

        }
    }
    //------------------------------------------------游戏内 购买道具--------------------------------
    public void InitGameStartNode(DaoJu_Node_33 node)
    {
        this.node = node;
        spriteIcon.spriteName = node.iconName;
        this.spriteIconBg.spriteName = node.iconName_bg;
        this.label_Name.text = node.textName;
        string text_temp = node.text_miaoShu.Replace("\\n", string.Empty);
        label_Text.text = text_temp;
        iZuanShi_XiaoHao = node.iZuanShi_Sell;
        label_JiaGe.text = iZuanShi_XiaoHao.ToString();
        RefreshLableNum();
        ZheKou();
    }

    private void ZheKou()
    {
        if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.None)
        {
            obj_old.SetActive(true);
            obj_zhekou.SetActive(false);
        }
        else
        {
            obj_old.SetActive(false);
            obj_zhekou.SetActive(true);

            label_JiaGe_old.text = iZuanShi_XiaoHao.ToString();
            if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.八折活动)
            {
                // Integer arithmetic truncates: a price of 33 gives 264 / 10 = 26 at 八折, and 33 /
                // 2 = 16 at 五折.
                iZuanShi_ZheKou = iZuanShi_XiaoHao * 8 / 10;
            }
            else if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.五折活动)
            {
                iZuanShi_ZheKou = iZuanShi_XiaoHao / 2;
            }
            label_JiaGe_zhekou.text = iZuanShi_ZheKou.ToString();
        }
    }
}

/*
 * Builds and runs a purchase popup that can show one of three panels: a role-unlock offer, a gift
 * pack or a gift box. InitData_ShenMiView chooses a random id from ID_Ran and fills the panel.
 * Click_GouMai sends the purchase to a different path for each panel. The gift-box path pays with
 * in-game diamonds and, when the balance is short, first starts a diamond top-up, whose success
 * callback tries the purchase again. Click_X runs the before-destroy callback once and destroys
 * the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;
using dradevan.Item;
using Debug = dradevan.Tools.Debug;

public class ShenMi_View_UIRoot_CS : MonoBehaviour
{
    public delegate void CallBackBeforeDestroy();
    private enum EnumType_View { None = -1, 界面_礼包 = 0, 界面_礼盒 = 1, 界面_冲客 = 2 };

    public GameObject obj_libao, obj_lihe, obj_zhekou, obj_chongke;
    public UISprite sprite_icon, sprite_bg;
    public UILabel[] label_text;
    /// <summary>
    /// iZuanShi_xiaohao holds the diamond cost after any discount, as set by RefreshZuanShi.
    /// iValue_ZuanShi is filled by the top-up lookup and added to the balance once a top-up
    /// succeeds.
    /// </summary>
    int iZuanShi_xiaohao, iValue_ZuanShi;
    int indexArray;
    public CallBackBeforeDestroy OnCallBackBeforeDestroy = null;

    public Role3D theForm3D;///女主播 3d
    int ButtonID = 1;

    DaoJu_Node_33 node;
    SomeCode.Enum_PayCodeType ID_SomeCode = SomeCode.Enum_PayCodeType.None;
    EnumType_View enumType_View = EnumType_View.None;
    /// <summary>
    /// ID_5 is the random pick from ID_Ran that every panel reads afterwards.
    /// </summary>
    int[] ID_Ran = new int[] { 30056, 30002, 30006, 30054, 30037, 30038, 30039, }; int ID_5;///随机礼包 和 礼盒

    void Start()
    {

    }
    public void InitData_ShenMiView(int ButtonID)
    {
        this.ButtonID = ButtonID;
        enumType_View = EnumType_View.None;

        bool isHaveChongke = GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Newgirl);
        isHaveChongke = true; //手动加载  女主播屏蔽了---
        Debug.Log(ButtonID + " 是否有新买的 女主播--" + isHaveChongke + "  手动加载  女主播屏蔽了---");

        obj_zhekou.SetActive(false);
        if (this.ButtonID == 1 && !isHaveChongke)
        {
            Debug.Log("弹出女主播界面--");
            theForm3D.SetForm(RoleData.NSNS_FormType.Newgirl);
            enumType_View = EnumType_View.界面_冲客;
        }
        else
        {
            theForm3D.objParentHero.SetActive(false);

            // The index chosen here decides the panel: 0 to 2 means a gift pack, which also sets
            // ID_SomeCode; any other index means a gift box.
            int id_Index = ConstTools.RandomInRange(3, ID_Ran.Length - 1);
            ID_5 = ID_Ran[id_Index];

            Read_Data_33.Enum_ID_LiBao libao_Enum = Read_Data_33.Enum_ID_LiBao.None;
            if (id_Index >= 0 && id_Index <= 2)
            {
                libao_Enum = (Read_Data_33.Enum_ID_LiBao)ID_5;///得到礼包 ID_5
                switch (libao_Enum)
                {
                    case Read_Data_33.Enum_ID_LiBao.终极大礼包: ID_SomeCode = SomeCode.Enum_PayCodeType.终极大礼包; break;
                    case Read_Data_33.Enum_ID_LiBao.复活大礼包: ID_SomeCode = SomeCode.Enum_PayCodeType.复活大礼包; break;
                    case Read_Data_33.Enum_ID_LiBao.超值大礼包: ID_SomeCode = SomeCode.Enum_PayCodeType.超值大礼包; break;
                }
                enumType_View = EnumType_View.界面_礼包;
            }
            else
            {
                enumType_View = EnumType_View.界面_礼盒;
            }
            Debug.Log("随机 神秘礼包--" + id_Index + "   " + libao_Enum + "   " + ID_5 + "   enumType_View: " + enumType_View);
        }

        // This assignment comes after both branches, so the switch below always takes the gift-box
        // case, whatever the branches chose.
        enumType_View = EnumType_View.界面_礼盒;
        switch (enumType_View)
        {
            case EnumType_View.界面_冲客: obj_chongke.SetActive(true); obj_libao.SetActive(false); obj_lihe.SetActive(false); break;
            case EnumType_View.界面_礼包:
                obj_chongke.SetActive(false); obj_libao.SetActive(true); obj_lihe.SetActive(false);
                obj_libao.transform.FindChild(ID_5.ToString()).gameObject.SetActive(true);
                break;
            case EnumType_View.界面_礼盒:
                obj_chongke.SetActive(false); obj_libao.SetActive(false); obj_lihe.SetActive(true);

                // The discount badge is shown whenever enum_ZheKou is not its zero value.
                if ((int)GodBLL.ins.enum_ZheKou == 0) { obj_zhekou.SetActive(false); }
                else { obj_zhekou.SetActive(true); }

                node = GodBLL.publicData.Get_DaoJu_Node(ID_5);
                label_text[0].text = node.textName;

                // text_piaoZi has the form "itemId*count"; for example "123*2" gives item 123 with
                // count 2. int.Parse throws if either part is missing or not numeric.
                string[] text_piaoZi = node.text_piaoZi.Split('*');
                int daoju_id_5 = int.Parse(text_piaoZi[0]);
                int num = int.Parse(text_piaoZi[1]);

                //////计费点
                indexArray = GetIndexArray(node.enumIndex);
                // Only the four item kinds handled in GetIndexArray have a price row; any other
                // kind stops the setup with the icon and count left unfilled.
                if (indexArray == -1)
                {
                    Debug.LogError("数据错误2----:" + indexArray);
                    return;
                }
                // From here on, node refers to the contained item rather than the box, so the
                // icon, background and name show what the box contains.
                node = null;
                node = GodBLL.publicData.Get_DaoJu_Node(daoju_id_5);
                if (node == null)
                {
                    Debug.LogError("数据错误1----:" + daoju_id_5 + " x " + num);
                    return;
                }
                sprite_icon.spriteName = node.iconName;
                sprite_bg.spriteName = node.iconName_bg;
                label_text[1].text = node.textName + "x" + num;///数量
                RefreshZuanShi();
                break;
        }
    }

    /// <summary>
    /// Reads the price row for indexArray, where column 0 is the original price and column 1 the
    /// normal price. It then applies the active discount using integer arithmetic.
    /// </summary>
    void RefreshZuanShi()
    {
        label_text[2].text = "原价[ffff00]" + GodBLL.ins.i_ZuanShi_XiaoHao[indexArray, 0] + "[-]钻石";
        iZuanShi_xiaohao = GodBLL.ins.i_ZuanShi_XiaoHao[indexArray, 1];
        label_text[3].text = iZuanShi_xiaohao.ToString();

        // For example, a price of 15 becomes 15*8/10 = 12 under the 80% offer and 15/2 = 7 under
        // the half-price offer; label 3 still shows the undiscounted 15.
        if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.八折活动) ///特惠活动buff
        {
            iZuanShi_xiaohao = GodBLL.ins.i_ZuanShi_XiaoHao[indexArray, 1] * 8 / 10;
        }
        else if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.五折活动) ///特惠活动buff
        {
            iZuanShi_xiaohao = GodBLL.ins.i_ZuanShi_XiaoHao[indexArray, 1] / 2;
        }
        label_text[4].text = "现在只需[a4f97f]" + iZuanShi_xiaohao + "[-]钻石";
        ConstTools.RefreshMoney(true);
    }

    /// <summary>
    /// Maps an item enum value to a row 0 to 3 of i_ZuanShi_XiaoHao, or to -1 when there is no row.
    /// </summary>
    int GetIndexArray(int enumID)
    {
        Enum_ItemID itemEnum = (Enum_ItemID)enumID;

        Debug.Log(">>>>>>>>>>>: " + itemEnum);
        switch (itemEnum)
        {
            case Enum_ItemID.Revive_2_6: return 0;
            case Enum_ItemID.gaojichognci_3: return 1;
            case Enum_ItemID.jiluyi_10: return 2;
            case Enum_ItemID.fuhuo_6: return 3;
            default: return -1;
        }
    }

    /// <summary>
    /// Buys the gift box with diamonds: grant the contents, subtract the cost, refresh the labels,
    /// then close the popup.
    /// </summary>
    void LiHe_GouMai()
    {
        if (GodBLL.publicData.attrGouYu >= iZuanShi_xiaohao) ///钻石足够
        {
            Save_LiHe(ID_5);
            GodBLL.publicData.Change_Num_XiaoZuanShi(-iZuanShi_xiaohao, true);
            RefreshZuanShi();

            Click_X();
        }
        else
        {
            // The top-up is sized to the shortfall, so a cost of 80 with a balance of 30 asks for
            // 50. The lookup fills ID_SomeCode, the dialog text and iValue_ZuanShi.
            Debug.Log("守护不足界面-----钻石不足----弹出计费点--" + iZuanShi_xiaohao + "  需要判断 要购买的 钻石数量 是 二者之差:" + (iZuanShi_xiaohao - GodBLL.publicData.attrGouYu));
            string wordBoxString = string.Empty;
            GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(iZuanShi_xiaohao - GodBLL.publicData.attrGouYu, ref ID_SomeCode, ref wordBoxString, ref iValue_ZuanShi);

            // Pressing OK in the dialog calls TuiSong_ZuanShi, which starts the payment for the
            // chosen code.
            Transform transform = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, wordBoxString, TuiSong_ZuanShi, null);
            MessageBox.SetMessageBox_2(transform, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
        }
    }
    void TuiSong_ZuanShi()
    {
        GodBLL.publicData.Click_Push_ZuanShi(ID_SomeCode, CallPayCallBack_ZuanShi);
    }
    /// <summary>
    /// On a successful top-up, credits iValue_ZuanShi diamonds and calls Click_GouMai, which runs
    /// the diamond purchase again with the new balance; any other result does nothing.
    /// </summary>
    void CallPayCallBack_ZuanShi(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            GodBLL.publicData.Change_Num_XiaoZuanShi(iValue_ZuanShi, true);
            Click_GouMai();

            RefreshZuanShi();
        }
    }

    /// <summary>
    /// Entry point for the buy button. Each panel uses its own payment: the role offer and gift
    /// pack use PayALL with CallBack_ShenMi, and the gift box uses diamonds.
    /// </summary>
    public void Click_GouMai()
    {
        switch (enumType_View)
        {
            case EnumType_View.界面_冲客:
                PayALL.Pay_New(SomeCode.Enum_PayCodeType.优惠冲客, CallBack_ShenMi, null);
                break;
            case EnumType_View.界面_礼包:
                PayALL.ID5_Pay = ID_5;
                PayALL.Pay_New_Give_LiBao(ID_SomeCode, CallBack_ShenMi, true);
                break;
            case EnumType_View.界面_礼盒:
                LiHe_GouMai();
                break;
        }
    }
    /// <summary>
    /// Invokes the before-destroy callback at most once, clearing it first in line, then destroys
    /// the popup at once.
    /// </summary>
    public void Click_X()
    {
        if (gameObject)
        {
            if (OnCallBackBeforeDestroy != null)
            {
                OnCallBackBeforeDestroy();///之前绑定的回调
                OnCallBackBeforeDestroy = null;
            }
            GameObject.DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// Only a successful role-unlock purchase acts here: it unlocks the role and opens the
    /// follow-up screen. Successful gift-pack or gift-box results change nothing.
    /// </summary>
    void CallBack_ShenMi(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            switch (enumType_View)
            {
                case EnumType_View.界面_冲客:
                    GodBLL.ins.UnlockTheRole(RoleData.NSNS_FormType.Newgirl);

                    // The popup closes only if the follow-up prefab was created; otherwise it
                    // stays open.
                    Transform trans = ConstTools.NewPrefab(Enum_PrefabName.HuaZhuangJianRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
                    if (trans)
                    {
                        GodBLL.ins.ClearUI_NoAll(Enum_PrefabName.HuaZhuangJianRoot_33.ToString());
                        Click_X();
                    }
                    break;
                case EnumType_View.界面_礼包:
                    break;
                case EnumType_View.界面_礼盒:
                    break;
            }
        }
    }

    /// <summary>
    /// Grants the box only when id_5_send is in the gift-box set. The lookup fills two counts
    /// passed by reference.
    /// </summary>
    void Save_LiHe(int id_5_send)
    {
        int outNumSuiPian = 0, outNumNormal = 0;
        if (GodBLL.publicData.Is_In_LiHe_ID_5(id_5_send))
        {
            GodBLL.publicData.From_NewItemGroup_To_Item(GodBLL.publicData.Get_DaoJu_Node(id_5_send), ref outNumSuiPian, ref outNumNormal);///key----id 值 ---数量

            // Both values must be non-zero. The first is converted through From_ID5_To_EnumIndex
            // into an item id, and the second is added as the amount, after which the gold and
            // diamond displays are redrawn.
            if (outNumSuiPian != 0 && outNumNormal != 0)
            {
                GodBLL.publicData.ChangeItemNum_ShowPopupLabel((Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(outNumSuiPian), outNumNormal, true);
                if (GodBLL.ins.anchorRT != null) { GodBLL.ins.anchorRT.DrawJinBi(); GodBLL.ins.anchorRT.DrawGouYu(); }///刷新界面..
            }
        }
    }
}

/*
 * Shows one gold-coin offer in the shop and lets the player buy it with diamonds.
 * InitShangChengNode reads row `index` of the big shop's gold table, fills the labels and icons,
 * then calls ZheKou to set a discounted price when a discount event is active. Click_GouMai picks
 * the plain or discounted price. If attrGouYu covers that price, it deducts the price and adds the
 * gold. Otherwise it opens a message box whose confirm runs ChangeView to start a diamond payment,
 * and CallPayCallBack_ZuanShi credits the diamonds on success. `index` must be set before
 * InitShangChengNode.
 */
using UnityEngine;
using System.Collections.Generic;
using static SomeCode;

public class ShangCheng_JinBi_Node : MonoBehaviour {
    
    ShangCheng_Big_UIRoot_CS shangCheng_Big_cs;

    public UISprite spriteIcon;
    public UISprite spriteIconBg;


    public UILabel label_JinBi;
    public UILabel label_JiaGe;
    public UILabel label_ZengSong;

    //显示数据
    [HideInInspector]
    public  int index;

    int iZuanShi_XiaoHao = 0;
    int iValue_jinbi = 0;
    /// <summary>
    /// Gold actually granted on purchase, from column 3. Column 0 is only displayed on label_JinBi.
    /// </summary>
    int iValue_jinbi_fact = 0;
    /// <summary>
    /// Price used by the latest purchase attempt, chosen in Click_GouMai.
    /// </summary>
    int iZuanShi_XiaoHao_temp; 
     //计费点类型
    int iValue_ZuanShi;

    /// <summary>
    /// Filled together with iValue_ZuanShi by Click_Get_ZuanShi_ID_SomeCode when diamonds run
    /// short. ChangeView and CallPayCallBack_ZuanShi then use the values from the latest shortfall.
    /// </summary>
    SomeCode.Enum_PayCodeType someCode = Enum_PayCodeType.None;

    void Start () {
	
	}

    public UILabel label_JiaGe_zhekou;

    public UILabel label_JiaGe_old;

    public GameObject obj_old;
    public GameObject obj_zhekou;

    /// <summary>
    /// Discounted price, written only by ZheKou. It keeps its previous value (0 at first) for any
    /// discount kind other than the two handled there.
    /// </summary>
    int iZuanShi_ZheKou;

    public void InitShangChengNode(ShangCheng_Big_UIRoot_CS shangCheng_Big_cs) {

        this.shangCheng_Big_cs = shangCheng_Big_cs;

        // Row columns: 0 is the displayed gold, 1 is the text for label_ZengSong, 2 is the diamond
        // price and 3 is the gold granted. int.Parse throws on a non-numeric cell.
        iValue_jinbi_fact = int.Parse(this.shangCheng_Big_cs.List_Data_ShangCheng_JinBi[index][3]);
        iValue_jinbi = int.Parse(this.shangCheng_Big_cs.List_Data_ShangCheng_JinBi[index][0]);
        label_JinBi.text = iValue_jinbi + " 金币";

        iZuanShi_XiaoHao = int.Parse(this.shangCheng_Big_cs.List_Data_ShangCheng_JinBi[index][2]);
        label_JiaGe.text = iZuanShi_XiaoHao.ToString();

        label_ZengSong.text = this.shangCheng_Big_cs.List_Data_ShangCheng_JinBi[index][1] + " 金币";

        spriteIcon.spriteName = GodBLL.ins.strIconName_jinbi[index];
        spriteIconBg.spriteName = GodBLL.ins.strIconNameBg_jinbi[index];

        ZheKou();
    }

    public void Click_GouMai() {

        // Uses the same check as ZheKou, so the price charged matches the price shown.
        if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.None) {
            iZuanShi_XiaoHao_temp = iZuanShi_XiaoHao;
        } else {
            iZuanShi_XiaoHao_temp = iZuanShi_ZheKou;
        }
        dradevan.Tools.Debug.Log("编号:" + index + "  消耗钻石数量:" + iZuanShi_XiaoHao_temp + "   实际获得金币: " + iValue_jinbi_fact);
        //足够钻石
        if (GodBLL.publicData.attrGouYu >= iZuanShi_XiaoHao_temp) {
            GodBLL.publicData.Change_Num_XiaoZuanShi(-iZuanShi_XiaoHao_temp, true);
            GodBLL.publicData.JinBi_Add(iValue_jinbi_fact);
            if (GodBLL.ins.anchorRT != null) {
                GodBLL.ins.anchorRT.DrawJinBi();
                GodBLL.ins.anchorRT.DrawGouYu();
            }
        } else {
            //不够钻石时，提示购买
            string text = string.Empty;
            // For the shortfall amount, this fills someCode, the message text and iValue_ZuanShi
            // by ref.
            GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(iZuanShi_XiaoHao_temp, ref someCode, ref text, ref iValue_ZuanShi);
            Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, text, ChangeView, null);
            MessageBox.SetMessageBox_2(obj, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
        }
    }

    void ChangeView() {
        GodBLL.publicData.Click_Push_ZuanShi(someCode, CallPayCallBack_ZuanShi);
    }
    void CallPayCallBack_ZuanShi(List<object> list, Enum_PayResult result) {
        if (result == Enum_PayResult.Success) {
            int back = 0;
            GodBLL.publicData.Change_Num_ZuanShi(dradevan.Item.Enum_ItemID.xiaozuanshi, iValue_ZuanShi, true, ref back);
            if (GodBLL.ins.anchorRT != null) {
                GodBLL.ins.anchorRT.DrawGouYu();
            }
        }

    }

    void ZheKou() {
        if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.None) {
            obj_old.SetActive(true);
            obj_zhekou.SetActive(false);
        } else {
            obj_old.SetActive(false);
            obj_zhekou.SetActive(true);
            label_JiaGe_old.text = iZuanShi_XiaoHao.ToString();
            //打折
            if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.八折活动) {
                // Integer maths truncates: a price of 25 gives 25*8/10 = 20, and a price of 13
                // gives 104/10 = 10.
                iZuanShi_ZheKou = (iZuanShi_XiaoHao * 8 / 10);
            } else if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.五折活动) {
                // Also truncates: a price of 13 becomes 6.
                iZuanShi_ZheKou = (iZuanShi_XiaoHao / 2);
            }

            label_JiaGe_zhekou.text = iZuanShi_ZheKou.ToString();
        }

    }

}

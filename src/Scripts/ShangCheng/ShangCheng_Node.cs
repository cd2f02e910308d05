/*
 * Shows one diamond top-up offer and handles its real-money payment. Each InitShangChengNode
 * overload stores the owning shop, small or big. It then reads row `index` of
 * ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng for price, base diamonds and bonus, and maps the
 * base amount to a pay code. Click_GouMai sends that code to PayALL. On success GiveGem credits
 * the diamonds, saves the first top-up state and asks whichever owning shop is set to refresh,
 * re-running ZuanShi_Num for the small shop's nodes.
 */
using UnityEngine;
using System.Collections.Generic;
using static ActivityData;
using dradevan.Item;
using static SomeCode;
using dradevan.Tools;

public class ShangCheng_Node : MonoBehaviour {
    //显示数据
    [HideInInspector]
    public int index;
    [HideInInspector]
    public ShangCheng_Small_UIRoot_CS shangcheng_cs;
    [HideInInspector]
    public ShangCheng_Big_UIRoot_CS shangcheng_big_cs;

    public UISprite spriteIcon;
    public UISprite spriteIconBg;


    public UILabel label_JiaGe;
    public UILabel label_ZengSong;
    public UILabel label_4;

    public UILabel label_zuanshi;

    public GameObject obj_ShouChong;
    public GameObject obj_ZengSong;

    /// <summary>
    /// Total diamonds to credit: base plus bonus, doubled while the owner's first-top-up flag is
    /// set.
    /// </summary>
    int iValue_ZuanShi;
    int iValue_rmb;
    int iValue_ZengSong;
    int iValue_ZuanShi_Base;
    //计费点类型
    Enum_PayCodeType ID_SomeCode = Enum_PayCodeType.None;

	void Start () {
	
	}

    void ToSomeCode() {
        // The code is looked up by the base amount only, so the bonus and the doubling never
        // change which code is charged.
        ID_SomeCode = SomeCode.StringCN_To_Enum("钻石" + iValue_ZuanShi_Base);
        label_4.text = iValue_ZuanShi_Base + "钻石";
    }

    public void InitShangChengNode(ShangCheng_Small_UIRoot_CS shangcheng_cs) {
        this.shangcheng_cs = shangcheng_cs;
        // Column 2 is the price shown as is; column 0 holds the base diamonds and column 1 the
        // bonus.
        iValue_rmb = int.Parse(ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng[index][2]);
        label_JiaGe.text  = iValue_rmb.ToString();  

        ZuanShi_Num();
        ToSomeCode();
        spriteIcon.spriteName = GodBLL.ins.strIconName[index];
        spriteIconBg.spriteName = GodBLL.ins.strIconNameBg[index];
    }

    public void ZuanShi_Num() {
        iValue_ZuanShi_Base = int.Parse(ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng[index][0]);
        Show_ZengSong();
        // Needs shangcheng_cs to be set; the big-shop path uses ZuanShi_Num_big instead. Example:
        // base 60 and bonus 6 give (60+6)*2 = 132 on a first top-up, otherwise 66. Only the base
        // is shown on label_zuanshi.
        if (shangcheng_cs.isFirst_ShouChong) {
            obj_ShouChong.SetActive(true);
            iValue_ZuanShi = (iValue_ZuanShi_Base + iValue_ZengSong) * 2;
        } else {
            obj_ShouChong.SetActive(false);
            iValue_ZuanShi = iValue_ZuanShi_Base + iValue_ZengSong;
        }
        label_zuanshi.text = iValue_ZuanShi_Base.ToString();
    }

    void Show_ZengSong() {
        // When isSerData_ShangCheng is true, the bonus is not read from the table and keeps
        // whatever value it already holds.
        if (GodBLL.isSerData_ShangCheng) {
        } else {
            iValue_ZengSong = int.Parse(ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng[index][1]);
        }



        // With bonuses switched off, the bonus is zeroed, so the total becomes the base or base*2,
        // and both bonus views are hidden.
        if (ConstValue.isHave_ZengSong) {
            label_ZengSong.text = iValue_ZengSong.ToString() + "钻石";
        } else {
            iValue_ZengSong = 0;
        }
        label_ZengSong.gameObject.SetActive(ConstValue.isHave_ZengSong);
        obj_ZengSong.SetActive(ConstValue.isHave_ZengSong);
    }

    public void Click_GouMai() {
        dradevan.Tools.Debug.Log("编号:" + index + "基础钻石数量:" + iValue_ZuanShi_Base + "   iValue_ZengSong: " + iValue_ZengSong + "   实际支付钻石数量:" + iValue_ZuanShi + " 计费点:" + ID_SomeCode);
        // Only ID_SomeCode is sent to the payment; the amounts credited afterwards come from this
        // node's fields.
        PayALL.Pay_New_ZuanShi(ID_SomeCode, CallPayCallBack, null);

         
    }
    void CallPayCallBack(List<object> list, Enum_PayResult result) {
        if (result == Enum_PayResult.Success) {
            GiveGem();
        } else {
            dradevan.Tools.Debug.Log("---------------钻石-购买失败");
        }

    }
    /// <summary>
    /// 给钻石
    /// </summary>
    void GiveGem() {
        int back = 0;
        // Credits the base first, then the remainder (bonus plus any first-top-up doubling) as a
        // second change. For example, a total of 132 with base 60 credits 60, then 72.
        GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, iValue_ZuanShi_Base, true, ref back);
        GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, iValue_ZuanShi - iValue_ZuanShi_Base, true, ref back);
        if (GodBLL.ins.anchorRT != null) {
            GodBLL.ins.anchorRT.DrawGouYu();
        }


        // Saved before the shops refresh, so the small shop's Refresh_IsFirst_ShouChong, which
        // re-reads GodBLL.ins.isFirst_ShouChong(), sees the new state.
        GodBLL.ins.SaveFirst_ShouChong();
        if (shangcheng_cs != null) {
            if (shangcheng_cs.isFirst_ShouChong) {
                shangcheng_cs.isFirst_ShouChong = false;
            }
            shangcheng_cs.Refresh_IsFirst_ShouChong();
        }
        if (shangcheng_big_cs != null) {
            if (shangcheng_big_cs.isFirst_ShouChong) {
                shangcheng_big_cs.isFirst_ShouChong = false;
            }
            shangcheng_big_cs.Refresh_IsFirst_ShouChong();
            if (Active_Data_Static.ins.IsHaveActivity_Data(EActivityID.E_ACTIVITY_ID_107)) {//是否开启了购买钻石有半价的活动
                shangcheng_big_cs.RefreshStart();
            }


        }

    }


	//==========================================大--------------------------------------


    public void InitShangChengNode(ShangCheng_Big_UIRoot_CS shangcheng_big_cs) {
        this.shangcheng_big_cs = shangcheng_big_cs;
        iValue_rmb = int.Parse(ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng[index][2]);
        label_JiaGe.text = iValue_rmb.ToString();

        ZuanShi_Num_big();
        ToSomeCode();
        spriteIcon.spriteName = GodBLL.ins.strIconName[index];
        spriteIconBg.spriteName = GodBLL.ins.strIconNameBg[index];
    }

    public void ZuanShi_Num_big() {
        iValue_ZuanShi_Base = int.Parse(ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng[index][0]);
        Show_ZengSong();
        if (shangcheng_big_cs.isFirst_ShouChong) {
            obj_ShouChong.SetActive(true);
            iValue_ZuanShi = (iValue_ZuanShi_Base + iValue_ZengSong) * 2;
        } else {
            obj_ShouChong.SetActive(false);
            iValue_ZuanShi = iValue_ZuanShi_Base + iValue_ZengSong;
        }
        label_zuanshi.text = iValue_ZuanShi_Base.ToString();
    }

}

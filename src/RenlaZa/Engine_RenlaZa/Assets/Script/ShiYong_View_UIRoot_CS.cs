/*
 * Runs the try-out and purchase panel for a chongke form. InitData_ShiYongView must be called
 * first. It stores the form type and pay code, chooses diamond purchase for Xihanan and RMB
 * purchase for every other form, sets up the claim or close buttons and fills the labels.
 * Click_GouMai then either starts an RMB payment or spends diamonds. When diamonds are short, it
 * first sells a diamond pack through a message box and a push payment. Every successful purchase
 * path invokes OnCallBack_TurnView and then destroys the panel.
 */
using UnityEngine;

using System.Collections.Generic;
using dradevan.Tools;
/// <summary>
/// 冲客试用界面
/// </summary>
public class ShiYong_View_UIRoot_CS : MonoBehaviour
{
    /// <summary>
    /// Invoked after a successful RMB or diamond purchase, just before the panel destroys itself;
    /// OnDestroy clears it.
    /// </summary>
    public delegate void CallBack_TurnView();
    public CallBack_TurnView OnCallBack_TurnView;
    public GameObject obj_LingQu, obj_X;
    public UISprite sprite_S;
    public UILabel label_name, label_shuoming;
    public UILabel label_curr;
    public UILabel label_zuanshi, label_jinbi;   //代表 钻石 和 金币


    #region 针对 西哈南 的变量
    /// <summary>
    /// Filled by Click_Get_ZuanShi_ID_SomeCode with the size of the diamond pack chosen to cover
    /// the shortfall, and credited in CallPayCallBack_ZuanShi after that pack is paid for.
    /// </summary>
    private int iValue_ZuanShi = 0;    //充值的钻石数量
    public UILabel labelYuanJia, labelXianJia;   //钻石原价 和 现价
    public GameObject objZuanShiParent; //讲这几个Label显示 和 隐藏用
    public Role3D theForm3D;        //要升级的主题
    public GameObject objSound;
    /// <summary>
    /// Set by InitData_ShiYongView and read by Refresh, the button layout and Click_GouMai; None
    /// matches no case in Click_GouMai, so buying does nothing.
    /// </summary>
    public Enum_Type_GouMai enum_Type_GouMai;

    public enum Enum_Type_GouMai   //购买类型
    {
        None,
        RMB购买,
        钻石购买,
    }

    #endregion

    private bool is_XiHa = false;  //是试用西哈南，将不会显示RMB消费
    private RoleData.NSNS_FormType formType;  //冲客类型
    private SomeCode.Enum_PayCodeType someCode = SomeCode.Enum_PayCodeType.None;   //计费点
    /// <summary>
    /// Pay code of the diamond pack, kept separate from someCode; Click_GouMai writes it by ref and
    /// TuiSong_ZuanShi later pushes it.
    /// </summary>
    private SomeCode.Enum_PayCodeType someCode_zuanshi = SomeCode.Enum_PayCodeType.None;   //钻石计费点

    private string strName = string.Empty, strPingJi = string.Empty;
    /// <summary>
    /// zuanshi_curr is the price actually charged; zuanshi_old is only displayed as the original
    /// price.
    /// </summary>
    private int zuanshi_old = 3000, zuanshi_curr = 1500;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    #region 冲客试用界面
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData_ShiYongView(RoleData.NSNS_FormType formType, SomeCode.Enum_PayCodeType someCode)
    {
        this.formType = formType;
        this.someCode = someCode;

        is_XiHa = false;

        #region 对 西哈南的特殊处理
        if (formType == RoleData.NSNS_FormType.Xihanan)   //如果是西哈南
        {
            enum_Type_GouMai = Enum_Type_GouMai.钻石购买;
            // When IsHaveChongKe(false) is true, only the close button is shown and no claim is
            // offered.
            if (GodBLL.IsHaveChongKe(false))   //根据充客的状态，确定可以直接解锁西哈南 鲨鱼
            {
                obj_LingQu.SetActive(false);
                obj_X.SetActive(true);
            }
            else 
            {
                string strHaveThirdRole = Enum_PlayerPrefsKey.KeyTeach_BuyRole1000.ToString();
                // The key works as a once-only flag: the first visit without it writes it and
                // grants 1000 gold, the same amount Click_LingQu deducts; later visits skip the
                // grant.
                if (!PlayerPrefs.HasKey(strHaveThirdRole))//首次发放1000金币
                {
                    ConstTools.SetPlayerPrefsState(strHaveThirdRole, 0);//非今日获得标志
                    GodBLL.publicData.is_popupLabel = true;
                    GodBLL.publicData.JinBi_Add(1000);
                }
                //否则显示领取按钮
                obj_LingQu.SetActive(true);
                obj_X.SetActive(false);	  //关闭相关界面

                objSound.SetActive(true);
            }
        }
        else
        {
            enum_Type_GouMai = Enum_Type_GouMai.RMB购买;
            obj_LingQu.SetActive(false);
            obj_X.SetActive(true);	  //关闭相关界面
        }
        #endregion

        dradevan.Tools.Debug.LogError("关卡类型: " + ConstValue.attrStageMode + "   冲客类型: " + formType + "   计费点: " + someCode + "  enum_Type_GouMai: " + enum_Type_GouMai);

        theForm3D.SetForm(this.formType);
        #region 初始化 ID
        strName = GodBLL.publicData.GetRoleAttr(this.formType, PublicData.Enum_RoleAttrIndex.Name);
        label_name.text = strName;
        sprite_S.spriteName = strPingJi;
        #endregion



        // Refresh branches on enum_Type_GouMai, so it has to run after the purchase type is chosen
        // above.
        Refresh();

        #region 按钮
        // Diamond mode hides the RMB price line and shows the original and current diamond prices
        // instead.
        if (enum_Type_GouMai == Enum_Type_GouMai.钻石购买)
        {
            label_curr.gameObject.SetActive(false);
            objZuanShiParent.SetActive(true);
            labelYuanJia.text = zuanshi_old.ToString();    //钻石原价 
            labelXianJia.text = zuanshi_curr.ToString();   //钻石现价
        }
        else
        {
            label_curr.gameObject.SetActive(true);
            objZuanShiParent.SetActive(false);
            // [00ff00]…[-] are NGUI color tags that draw the price and the pay code in green.
            label_curr.text = "[00ff00]" + SomeCode.GetPrice(someCode) + "[-]元即可购买[00ff00]" + someCode + "[-]";
        }
        #endregion

        label_shuoming.text = "S级冲客能获得更好的通关评价";
    }

    /// <summary>
    /// 刷新需要查看的信息
    /// </summary>
    private void Refresh()
    {

        // Diamond and gold balances are shown only in diamond mode; the anchorRT top bar is
        // redrawn whenever it exists.
        if (enum_Type_GouMai == Enum_Type_GouMai.钻石购买)
        {
            label_zuanshi.gameObject.SetActive(true);
            label_jinbi.gameObject.SetActive(true);
            label_zuanshi.text = GodBLL.publicData.attrGouYu.ToString();
            label_jinbi.text = GodBLL.publicData.attrJinBi.ToString();
        }
        else
        {
            label_zuanshi.gameObject.SetActive(false);
            label_jinbi.gameObject.SetActive(false);
        }
        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.DrawGouYu();
            GodBLL.ins.anchorRT.DrawJinBi();
        }
    }

    /// <summary>
    /// 点击领取
    /// </summary>
    public void Click_LingQu()
    {
        //扣除金币
        GodBLL.publicData.is_popupLabel = true;
        // If JinBi_Cut reports failure, nothing is unlocked and the view does not change.
        if (!GodBLL.publicData.JinBi_Cut(1000)) return;

        // Persists the key "Unlock_Nvchongke" and calls Save so the unlock is written to disk at
        // once.
        string strKey = "Unlock_" + RoleData.NSNS_FormType.Nvchongke.ToString(), strValue = "Unlock_";
        PlayerPrefs.SetString(strKey, strValue);
        PlayerPrefs.Save();

        #region 让玩家 直接 跳转到女冲客
        // Makes Nvchongke the current form, resets the KeyUseForm state to 0, and opens
        // HuaZhuangJianRoot_33 while removing other views.
        GodBLL.formType_NSNS = RoleData.NSNS_FormType.Nvchongke;
        ConstTools.SetPlayerPrefsState(Enum_PlayerPrefsKey.KeyUseForm.ToString(), 0);
        GodBLL.publicData.EnterOneView_DelOther(Enum_PrefabName.HuaZhuangJianRoot_33.ToString());
        #endregion
    }

    /// <summary>
    /// 点击X
    /// </summary>
    public void Click_X()
    {
        DestroyMyself();
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    public void Click_GouMai()
    {
        switch (enum_Type_GouMai)
        {
            case Enum_Type_GouMai.RMB购买:
                dradevan.Tools.Debug.Log("----RMB购买----弹出计费点--" + someCode + "  冲客类型:" + formType);
                PayALL.Pay_New(someCode, CallPayCallBack_RMB);
                break;
            case Enum_Type_GouMai.钻石购买:
                // Example: with 2000 diamonds the 1500 price is paid directly; with 1000, a
                // shortfall of 500 is passed on to pick a pack.
                if (GodBLL.publicData.attrGouYu >= zuanshi_curr)
                {
                    GouMai_XiHaNan_ZuanShi();
                }
                else
                {
                    dradevan.Tools.Debug.Log("-----钻石不足----弹出计费点--" + zuanshi_curr + "  需要判断 要购买的 钻石数量 是 二者之差:" + (zuanshi_curr - GodBLL.publicData.attrGouYu));
                    string str_name = string.Empty;

                    GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(zuanshi_curr - GodBLL.publicData.attrGouYu, ref someCode_zuanshi, ref str_name, ref iValue_ZuanShi);

                    // The message box's OK button calls TuiSong_ZuanShi to start the pack payment.
                    Transform transBox = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, str_name, TuiSong_ZuanShi);
                    MessageBox.SetMessageBox_2(transBox, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
                }
                break;
        }
    }

    private void OnDestroy()
    {
        OnCallBack_TurnView = null;
    }

    /// <summary>
    /// 直接出生界面 和 购买西哈楠(使用钻石购买)
    /// </summary>
    private void GouMai_XiHaNan_ZuanShi()
    {
        // A negative change spends the price. Refresh comes next so the labels show the new
        // balance before the callback runs and the panel is destroyed.
        GodBLL.publicData.Change_Num_XiaoZuanShi(-zuanshi_curr, false);
        PopupLabelBLL.ShowLabel(Vector3.zero, "钻石 -" + zuanshi_curr, Color.red);
        Refresh();   //刷新数据

        if (OnCallBack_TurnView != null)
        {
            OnCallBack_TurnView();
        }
        DestroyMyself();
    }

    /// <summary>
    /// 推送钻石
    /// </summary>
    private void TuiSong_ZuanShi()
    {
        // Pushes the pack pay code chosen in Click_GouMai; the result arrives in
        // CallPayCallBack_ZuanShi.
        GodBLL.publicData.Click_Push_ZuanShi(someCode_zuanshi, CallPayCallBack_ZuanShi);
    }

    /// <summary>
    /// 钻石回调
    /// </summary>
    /// <param name="list"></param>
    private void CallPayCallBack_ZuanShi(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            // The pack is credited first, and then GouMai_XiHaNan_ZuanShi takes the price.
            // Example: 1000 held plus a 600 pack gives 1600, and buying leaves 100. A failed
            // payment changes nothing and leaves the panel open.
            GodBLL.publicData.Change_Num_XiaoZuanShi(iValue_ZuanShi, true);
            Refresh();

            //直接账务...然后消费
            GouMai_XiHaNan_ZuanShi();
        }
    }

    /// <summary>
    /// An RMB success changes no currency here; it only fires the callback and closes. A failure
    /// keeps the panel open.
    /// </summary>
    private void CallPayCallBack_RMB(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            if (OnCallBack_TurnView != null)
            {
                OnCallBack_TurnView();
            }
            DestroyMyself();
        }
    }
    #endregion

    private void DestroyMyself()
    {
        // Uses Unity's destroyed-object check. DestroyImmediate triggers OnDestroy, which clears
        // OnCallBack_TurnView, so callers invoke the callback before this.
        if (gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }
}

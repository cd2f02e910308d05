/*
 * Runs the revive menu for happy endless mode, where revives are counted by attrHappyReviveNum on
 * the shared player data rather than by an item. InitData_HuanLe shows the multiplier, points and
 * remaining revives. Spending or buying a revive sends a use-revive request whose callback revives
 * the player, restarts the game timer, refreshes happy-endless data and destroys this menu.
 * Closing instead opens the happy account view with the run's multiplier, points and count and
 * destroys the game root.
 */
using UnityEngine;
using static SomeCode;
using dradevan.Item;
using dradevan.Tools;
using GameRanking.Pack;
using System.Collections.Generic;
public class GameFailUiRoot_HuanLe_CS : MonoBehaviour
{
    #region 预设合集
    public GameObject obj_Key_1;
    public GameObject obj_Key_2;

    public UILabel label_beishu;
    public UILabel label_dian;
    public UILabel label_fuhuo_num;

    #endregion

    #region 控件合集


    #endregion
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 初始化数据_欢乐
    /// </summary>
    public void InitData_HuanLe(float fBeiShu, float fDian)
    {
        label_beishu.text = "*" + fBeiShu.ToString();
        label_dian.text = fDian.ToString();
        // A positive happy-revive count shows the first key, and zero or less shows the second;
        // both cases print the count.
        if (GodBLL.publicData.attrHappyReviveNum>0)
        {
            obj_Key_1.SetActive(true);
            obj_Key_2.SetActive(false);
        }
        else
        {
            obj_Key_1.SetActive(false);
            obj_Key_2.SetActive(true);
        }
        
        label_fuhuo_num.text = "*"+GodBLL.publicData.attrHappyReviveNum;
    }

    /// <summary>
    /// 停止加载关卡_复活失败
    /// </summary>
    public void Click_X()
    {
        // The account view is spawned first; if it fails to load, nothing else happens and this
        // menu stays open.
        Transform trans_obj = ConstTools.NewPrefab("GameAccountUiRoot_HuanLe", Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (trans_obj != null)
        {
            if (GameMainBLL.ins != null && PlayerManager.ins != null)
            {
                int iDian = 0;
                float fBeiShu = 0f;
                int iCount = 0;
                // Multiplier, points and count start at zero and are filled through ref
                // parameters.
                GameMainBLL.ins.uiRootBLL.GetHuanLe_BeiShu_Point(ref fBeiShu, ref iDian, ref iCount);
                trans_obj.GetComponent<GameAccountUiRoot_HuanLe_CS>().InitData_AccountHuanLe(iDian, fBeiShu, iCount);
                // The game root is destroyed only when both singletons exist, while this menu is
                // destroyed in either case once the view loaded.
                Destroy(GameRootBLL.ins.transform.gameObject);
            }
            if (this.gameObject != null)
            {
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// 点击 - 欢乐 - 立即复活
    /// </summary>
    public void Click_GouMai()
    {
        // Spending an owned revive skips payment; otherwise a purchase runs first and its success
        // path issues the same use request.
        if (GodBLL.publicData.attrHappyReviveNum>0)
        {
            Net_UseHappyRevive();
        }
        else
        {
            AndroidManager.Pay(Enum_PayCodeType.欢乐复活, string.Empty, 
            PayForHappyRevive, null, true,true);
        }
    }

    /// <summary>
    /// 使用欢乐复活次数
    /// </summary>
    private void Net_UseHappyRevive()
    {
        // CallBack_Ok is passed as the use-item delegate, so the revive happens only when that
        // delegate is invoked.
        NetEvent.Action1010_HappyEndless_UseItem(GameRanking.Pack.Request1010Pack.EnumOptType.Enum_Revive,
            new NetEvent.DeleUseItem(CallBack_Ok));
    }

    /// <summary>
    /// 支付复活花费
    /// </summary>
    /// <param name="nothing"></param>
    /// <param name="result"></param>
    private void PayForHappyRevive(List<object> nothing, Enum_PayResult result)
    {
        switch (result)
        {
            case Enum_PayResult.Success:
                Net_UseHappyRevive();
                // Refreshes right after sending the use request; CallBack_Ok refreshes again when
                // it is invoked, so a bought revive issues two refresh requests.
                RefreshData();
                break;
            case Enum_PayResult.Lose:
                break;
        }
    }

    /// <summary>
    /// 支付复活花费
    /// </summary>
    /// <param name="nothing"></param>
    /// <param name="result"></param>
    private void PayForHappyReviveLiBao(List<object> nothing, Enum_PayResult result)
    {
        switch (result)
        {
            case Enum_PayResult.Success:
                Net_UseHappyRevive();
                RefreshData();
                break;
            case Enum_PayResult.Lose:
                break;
        }
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    private void RefreshData()
    {
        NetEvent.Action1007_HappyEndlessData(false, true);
        // Registers OnRefreshData, whose body is empty, on every call.
        NetEvent.AddDelegate_RefreshData(OnRefreshData);
    }

    /// <summary>
    /// 刷新数据回调
    /// </summary>
    public void OnRefreshData()
    {

    }

    /// <summary>
    /// 点击 - 立即复活_礼包
    /// </summary>
    public void Click_GouMai_LiBao()
    {
        new_LiBaoView_CS newLiBao_Cs= GodBLL.publicData.Click_LiBao_Push_2(Read_Data_33.Enum_ID_LiBao.欢乐复活礼包);
        // Hooks the gift-pack view's result to PayForHappyReviveLiBao, so a successful purchase
        // follows the same use-and-refresh path as Click_GouMai.
        newLiBao_Cs.OnCallback_NetSdk = PayForHappyReviveLiBao;
    }

    /// <summary>
    /// 回调通过
    /// </summary>
    private void CallBack_Ok()
    {
        FuHuo_YuanDi();

        RefreshData();
    }

    /// <summary>
    /// 执行复活
    /// </summary>
    /// <param name="nothing"></param>
    /// <param name="result"></param>
    private void CallBack(System.Collections.Generic.List<object> nothing, Enum_PayResult result)
    {
        switch (result)
        {
            case Enum_PayResult.Success:
                CallBack_Ok();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 执行复活操作
    /// </summary>
    private void FuHuo_YuanDi()
    {
        GameMainBLL.ins.uiRootBLL.Close_View_JLY();
        // Sets the revive flag, revives, clears game over and restarts game time; the menu goes
        // last, and Destroy only takes effect at frame end.
        GameMainBLL.ins.isRevive = true;
        PlayerManager.ins.DoRevive();
        GameMainBLL.ins.isGameOver = false;
        Times_CS.ins.ReviveGameTime_New();

        if (this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }

}

/*
 * Runs a revive menu backed by the shared revive item count. Start sets the count label and key
 * icons. A revive spends one item or buys an energy bottle, and a gift-pack purchase polls until
 * an item arrives and then spends it. Each successful revive destroys the menu, resumes play and
 * restarts the game timer, while giving up opens the ShouShi settlement view with a distance ratio
 * and destroys the game root.
 */
using UnityEngine;
using static SomeCode;
using dradevan.Item;
using dradevan.Tools;

/// <summary>
/// UI根节点 - 游戏失败_信号一位
/// </summary>
public class GameFailUiRoot_Sign_CS : MonoBehaviour
{
    #region 预设合集


    #endregion

    #region 控件合集

    public UILabel label_RMB;
    public UILabel label_fuhuo_num;

    /// <summary>
    /// 提示内容
    /// </summary>
    public UILabel label_tishi;

    /// <summary>
    /// 钥匙上的复活数量
    /// </summary>
    private int iFuHuoNum;

    public GameObject obj_Key_1;
    public GameObject obj_Key_2;
    public GameObject obj_zhedang; //复活的遮挡
    #endregion
    // Use this for initialization
    void Start()
    {
        iFuHuoNum = GodBLL.publicData.GetItemNum(Enum_ItemID.Revive);
        dradevan.Tools.Debug.Log("复活道具的数量: " + iFuHuoNum);

        label_fuhuo_num.text = iFuHuoNum.ToString();

        // A count of zero shows the second key and the cover object, and any positive count shows
        // the first key.
        if (iFuHuoNum == 0)
        {
            obj_Key_2.SetActive(true);
            obj_Key_1.SetActive(false);
            obj_zhedang.SetActive(true);
        }
        else
        {
            obj_Key_2.SetActive(false);
            obj_Key_1.SetActive(true);
            obj_zhedang.SetActive(false);
        }
    }

    /// <summary>
    /// 点击 - 复活按钮_礼包
    /// </summary>
    public void Click_FuHuo_LiBao()
    {
        PayALL.Pay_New_Give_LiBao(Enum_PayCodeType.复活大礼包, FuHuoLiBao_CallBack, true);
    }

    public void FuHuoLiBao_CallBack(System.Collections.Generic.List<object> list, Enum_PayResult result)
    {
        switch (result)
        {
            case Enum_PayResult.Success: //成功时候
                StartCoroutine(DelayClickFuHuo());
                break;
            case Enum_PayResult.Lose:
                break;
        }
    }

    /// <summary>
    /// Waits two frames, then polls each frame until a revive item exists and spends it through
    /// Click_FuHuo. The coroutine stops with this object if no item ever arrives.
    /// </summary>
    private System.Collections.IEnumerator DelayClickFuHuo()
    {
        yield return 1;
        yield return 1;
        while (true)
        {
            if (GodBLL.publicData.GetItemNum(Enum_ItemID.Revive) > 0)
            {
                Click_FuHuo();
                break;
            }
            yield return 1;
        }
    }

    /// <summary>
    /// 事件 - 左边按键 - 以前!!!
    /// </summary>
    private void Event_Key_Left_front()
    {
        if (Footprint_CS.isOpenFoot)
        {
            Footprint_CS.Popup().obj.SetActive(true);
            Footprint_CS.Clear();
        }
    }
    /// <summary>
    /// 事件 - 右边按键
    /// </summary>
    private void Event_Key_Right()
    {
        // Removes the item first, then queues the menu's destruction; Destroy waits for frame end,
        // so FuHuo_YuanDi still runs.
        GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive, -1);
        DestroyMenu();
        FuHuo_YuanDi();
    }

    /// <summary>
    /// 点击 - 复活按钮
    /// </summary> 
    public void Click_FuHuo()
    {
        iFuHuoNum = GodBLL.publicData.GetItemNum(Enum_ItemID.Revive);
        if (iFuHuoNum > 0)
        {
            // Only the label is lowered here; the stored count drops in Event_Key_Right.
            iFuHuoNum--;
            label_fuhuo_num.text = iFuHuoNum.ToString();
            Event_Key_Right();
        }
        else
        {
            // On the purchase path, success destroys the menu and revives the player without
            // changing the item count.
            PayALL.Pay_New(Enum_PayCodeType.能量瓶, CallBack, null);
        }
    }

    private void CallBack(System.Collections.Generic.List<object> nothing, Enum_PayResult result)
    {
        switch (result)
        {
            case Enum_PayResult.Success: //成功时候
                DestroyMenu();
                FuHuo_YuanDi();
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

        GameMainBLL.ins.isRevive = true;
        PlayerManager.ins.DoRevive();
        GameMainBLL.ins.isGameOver = false;
        Times_CS.ins.ReviveGameTime_New();
    }

    /// <summary>
    /// 点击 - 放弃
    /// </summary>
    public void ClickGiveUp()
    {
        Transform trans_obj = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_ShouShi.ToString(),
            Enum_PrefabType.UI_V2, null, null, null);
        if (trans_obj != null)
        {
            if (GameMainBLL.ins != null && PlayerManager.ins != null)
            {
                // Progress is the float ratio of run distance to stage distance; for example, 300
                // of 1200 gives 0.25. A zero stage distance yields infinity or NaN instead of
                // throwing.
                trans_obj.GetComponent<V2_UIRoot_JieSuan_ShouShi_CS>().InitData_Sign_Account(
            GameMainBLL.ins.uiRootBLL.sign_BiaoJi_Node_ToAccount, GameMainBLL.ins.iStageMoney.attrValue,
            GameMainBLL.ins.iStageGem.attrValue, (float)PlayerManager.ins.attrSumStraightDis / (float)GameMainBLL.ins.stageDistance);

                // The game root is destroyed only when both singletons exist, and the menu is
                // destroyed whenever the view loaded.
                GameObject.Destroy(GameRootBLL.ins.transform.gameObject);
            }

            DestroyMenu();
        }
    }

    /// <summary>
    /// 删除菜单
    /// </summary>
    private void DestroyMenu()
    {
        if (this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 点击 - 再来一次
    /// </summary>
    public void ClickAgain()
    {
    }
}

/*
 * Shows the endless-mode death screen with the current score and revive count. It switches between
 * the revive key and the buy key plus cover object. Reviving spends a Revive item or starts a
 * payment, and on success closes this screen and revives in place. Click_X goes to the endless
 * settlement view and destroys the game root. A gift purchase polls until a Revive item appears
 * and then revives.
 */
using UnityEngine;
using static SomeCode;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

/// <summary>
/// 无尽死亡判断
/// </summary>
public class GameFailBLL_Endless : MonoBehaviour
{
    public UILabel label_RMB;
    public UILabel label_fuhuo_num;
    public UILabel label_tishi;
    private int iFuHuoNum;

    public GameObject obj_Key_1; //充值get
    public GameObject obj_Key_2; //充值get
    public GameObject obj_zhedang;

    void Start()
    {
        iFuHuoNum = GodBLL.publicData.GetItemNum(Enum_ItemID.Revive);

        StringBuilder sb = new StringBuilder();

        sb.Append("当前积分:");
        sb.Append(GameMainBLL.ins.attrEndlessScore);
        label_tishi.text = sb.ToString();

        label_fuhuo_num.text = iFuHuoNum.ToString();

        // With no revive items, the second key and the cover object are shown instead of the first
        // key.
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

        InitTips();
    }

    #region 原地复活
    private void FuHuo_YuanDi()
    {
        // Clears isGameOver and restarts game time after the player revives.
        GameMainBLL.ins.uiRootBLL.Close_View_JLY();
        GameMainBLL.ins.isRevive = true;
        PlayerManager.ins.DoRevive();
        GameMainBLL.ins.isGameOver = false;
        Times_CS.ins.ReviveGameTime_New();
    }
    #endregion

    #region 复活按键
    public void Click_FuHuo()
    {
        V2_PromptRoot.ClearTip();
        // Reads the item count again instead of using iFuHuoNum, because it may have changed since
        // Start, for example after the gift pack.
        if (GodBLL.publicData.GetItemNum(Enum_ItemID.Revive) > 0)
        {
            CountTools.UM_UseItem(Enum_ItemID.Revive, 1, 0);
            GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive, -1);

            // Spending an owned item takes the same success path as a completed payment, with a
            // null list.
            CallBack(null, Enum_PayResult.Success);
        }
        else
        {
            PayALL.Pay_New(Enum_PayCodeType.能量瓶, CallBack, null);
        }
    }
    #endregion

    private void CallBack(List<object> nothing, Enum_PayResult result)
    {
        // Any non-success result leaves this screen open and the player dead.
        if (result == Enum_PayResult.Success)
        {
            DestroyMenu();
            FuHuo_YuanDi();
        }
    }

    #region 点击结算页按键
    /// <summary>
    /// 点击结算页按键
    /// </summary>
    public void Click_X()
    {
        V2_PromptRoot.ClearTip();

        Transform trans = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_WuJin.ToString(), Enum_PrefabType.UI_V2, null, null, null);
        Debug.Log("跳转到 ================无尽结算trans: " + trans + "    >>>> " + GameRootBLL.ins.gameObject);
        // The score, money and gems are read from GameMainBLL before the game root is destroyed
        // below.
        trans.GetComponent<V2_UIRoot_JieSuan_WuJin_CS>().initData_JieSuan_WuJin(GameMainBLL.ins.attrEndlessScore, GameMainBLL.ins.iStageMoney.attrValue, GameMainBLL.ins.iStageGem.attrValue);

        if (GameMainBLL.ins != null)
        {
            GameMainBLL.ins.CheckEndlessTime();
        }

        if (GameRootBLL.ins.gameObject)
        {
            Destroy(GameRootBLL.ins.gameObject);
        }
        DestroyMenu();
    }
    #endregion

    #region 删除自身
    private void DestroyMenu()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }
    #endregion

    #region 点击界面继续按键
    /// <summary>
    /// 点击界面继续按键
    /// </summary>
    public void ClickAgain()
    {
        V2_PromptRoot.ClearTip();
    }
    #endregion

    #region 初始化死亡提示语
    void InitTips()
    {
        // Only the ColliderItem and TimeOut death reasons set a tip, and only in the two endless
        // modes. 手势模式 sets none, and any other mode logs an error.
        switch (ConstValue.attrStageMode)
        {
            case Enum_StageMode.无尽模式:
            case Enum_StageMode.欢乐无尽:
                {
                    if (PlayerManager.ins.enumDeadReason == Enum_DeadReason.ColliderItem)
                    {
                        V2_PromptRoot.SetPrompt(Enum_TipsType.无尽死亡障碍);
                    }
                    else if (PlayerManager.ins.enumDeadReason == Enum_DeadReason.TimeOut)
                    {
                        V2_PromptRoot.SetPrompt(Enum_TipsType.无尽死亡时间);
                    }
                }
                break;
            case Enum_StageMode.手势模式:
                {

                }
                break;
            default:
                ConstTools.LogError("严重错误");
                break;
        }

    }
    #endregion

    #region 点击 [复活大礼]按钮
    /// <summary>
    /// 点击 [复活大礼]按钮
    /// </summary>
    public void Click_FuHuo_LiBao()
    {
        V2_PromptRoot.ClearTip();
        PayALL.Pay_New_Give_LiBao(Enum_PayCodeType.复活大礼包, FuHuoLiBao_CallBack, true);
    }


    private void FuHuoLiBao_CallBack(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            StartCoroutine(DelayClickFuHuo());
        }
    }

    private IEnumerator DelayClickFuHuo()
    {
        // Each yield of 1 waits one frame. After two frames it checks every frame until a Revive
        // item exists. The coroutine ends with this object.
        yield return 1;
        yield return 1;

        while (true)
        {
            if (GodBLL.publicData.GetItemNum(Enum_ItemID.Revive) > 0)
            {
                Click_FuHuo();
                yield break;
            }

            yield return 1;
        }
    }
    #endregion
}

/*
 * Runs the dialog shown when a stage run fails, offering revive, give-up and restart. Awake pauses
 * the game state, and Start reads the Revive item count to choose the key visuals and a tip for
 * the stage mode. Reviving spends one Revive item, or starts a purchase when there are none; a
 * successful purchase also ends in FuHuoOk. The bundle purchase waits until the Revive count rises
 * and then retries the revive click. The revive, give-up and restart paths each destroy this
 * dialog.
 */
using UnityEngine;
using static SomeCode;
using dradevan.Item;
using dradevan.Tools;
using GameRanking.Pack;
using dradevan;

public class GameFailBLL : MonoBehaviour
{
    #region 预设合集

    #endregion

    #region 控件合集

    public UILabel label_RMB;
    public UILabel label_fuhuo_num;

    /// <summary>
    /// 提示, 根据模式的不同, 提示不同的内容
    /// </summary>
    public UILabel label_tishi;

    /// <summary>
    /// 钥匙上的复活数量
    /// </summary>
    private int iFuHuoNum;

    /// <summary>
    /// obj_Key_1 and obj_Key_2 are alternatives: Start shows obj_Key_1 when at least one Revive
    /// item is held, and shows obj_Key_2 plus obj_zhedang when the count is zero.
    /// </summary>
    public GameObject obj_Key_1;
    public GameObject obj_Key_2;
    public GameObject obj_zhedang; //复活的遮挡
    #endregion

    private void Awake()
    {
        // Set in Awake so the state is already Game_UI_Pause before Start runs; FuHuoOk is the
        // only place here that sets it back to Game_Running.
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;
    }

    // Use this for initialization
    private void Start()
    {
        // This count is read once for display; Click_FuHuo reads it again because a purchase can
        // change it while the dialog is open.
        iFuHuoNum = GodBLL.publicData.GetItemNum(Enum_ItemID.Revive);
        label_fuhuo_num.text = iFuHuoNum.ToString();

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

        // 无尽模式 and 欢乐无尽 show the distance run, 手势模式 shows a fixed line, and every other mode hides
        // the label.
        switch (ConstValue.attrStageMode)
        {
            case Enum_StageMode.无尽模式:
            case Enum_StageMode.欢乐无尽:
                label_tishi.gameObject.SetActive(true);
                if (PlayerManager.ins!=null)
                {
                    // If PlayerManager.ins is null the label is still activated but keeps whatever
                    // text it already had.
                    label_tishi.text = " 已奔跑的距离:" + PlayerManager.ins.attrSumStraightDis + "米";
                }
                break;
            case Enum_StageMode.手势模式:
                label_tishi.gameObject.SetActive(true);
                label_tishi.text = " 复活增加10秒时间哦";
                break;
            default:
                label_tishi.gameObject.SetActive(false);
                break;
        }
        InitTips();
    }

    private void OnDestroy()
    {
        // Drops whatever handler is held in OnEvent_Laod_Fail_LiBao once this dialog is destroyed.
        GodBLL.publicData.liBaoPushBLL.OnEvent_Laod_Fail_LiBao = null;
    }

    /// <summary>
    /// 执行复活操作
    /// </summary>
    private void FuHuo_YuanDi()
    {
        // Time scale is set back to 1 before the player revives, and isGameOver is cleared.
        GameRootBLL.SetTimeScale(1);
        PlayerManager.ins.DoRevive();
        GameMainBLL.ins.isGameOver = false;
    }

    /// <summary>
    /// 点击 - 复活按钮
    /// </summary>
    public void Click_FuHuo()
    {
        V2_PromptRoot.ClearTip();
        iFuHuoNum = GodBLL.publicData.GetItemNum(Enum_ItemID.Revive);
        if (iFuHuoNum == 0)
        {
            // With no Revive items the purchase path runs instead; FuHuo_RMB receives the result,
            // and only Success goes on to revive.
            PayALL.Pay_New(Enum_PayCodeType.能量瓶, new PayALL.CallBack(FuHuo_RMB), null);
        }
        else
        {
            // The use is recorded first, then the stored count drops by one, so a count of 3
            // becomes 2 before FuHuoOk runs.
            CountTools.UM_UseItem(Enum_ItemID.Revive, 1, 0);
            GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive, -1);
            FuHuoOk();
        }
    }
    private void FuHuoOk()
    {
        // When uiRootBLL is null the view and countdown calls are skipped, but the revive itself
        // still happens.
        if (GameMainBLL.ins.uiRootBLL != null)
        {
            GameMainBLL.ins.uiRootBLL.Close_View_JLY();
            GameMainBLL.ins.uiRootBLL.SetShow_Time_DaoJiShi(true, true);
        }

        // State goes to Game_Running before the revive, and the dialog is destroyed last.
        GodBLL.gameState = Enum_GameState.Game_Running;
        FuHuo_YuanDi();
        DestroyMenu();
    }
    private void FuHuo_RMB(System.Collections.Generic.List<object> nothing, Enum_PayResult result)
    {
        switch (result)
        {
            case Enum_PayResult.Success: //成功时候
                FuHuoOk();
                break;
            // On Lose nothing happens and the dialog stays open, so the player can choose again.
            case Enum_PayResult.Lose:
                break;
        }
    }

    /// <summary>
    /// 点击 - 放弃
    /// </summary>
    public void ClickGiveUp()
    {
        V2_PromptRoot.ClearTip();
        // Clears isYuanDiFuHuo before the settlement view is loaded.
        ConstValue.isYuanDiFuHuo = false;
        LoadOverView();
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

    private void LoadOverView()
    {
        ConstValue.isWinOrFail = false;

        Transform trans_obj = null;
        GameRootBLL.SetTimeScale(1);
        // Each listed mode opens its own settlement prefab under GameRootBLL.ins and initialises
        // it; the default case opens nothing, but the dialog is still destroyed.
        switch (ConstValue.attrStageMode)
        {
            case Enum_StageMode.普通关卡:
            case Enum_StageMode.教学模式:
            case Enum_StageMode.倒计时模式:
                //加载结算UI  普通结算
                trans_obj = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_PuTong.ToString(),
                Enum_PrefabType.UI_V2, null, GameRootBLL.ins.gameObject);
                trans_obj.GetComponent<V2_UIRoot_JieSuan_CS>().InitData_JieSuan_Fail();
                break;
            case Enum_StageMode.寻宝模式:
                //加载结算UI  寻宝结算
                trans_obj = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_XunBao.ToString(),
                Enum_PrefabType.UI_V2, null, GameRootBLL.ins.gameObject);
                trans_obj.GetComponent<V2_UIRoot_JieSuan_CS>().InitData_JieSuan_Fail();
                break;
            case Enum_StageMode.答题模式:
                //加载结算UI  答题结算
                trans_obj = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_DaTi.ToString(),
                Enum_PrefabType.UI_V2, null, GameRootBLL.ins.gameObject);
                trans_obj.GetComponent<V2_UIRoot_JieSuan_CS>().InitData_JieSuan_Fail();
                break;
            case Enum_StageMode.无尽模式:
            case Enum_StageMode.欢乐无尽:
                //加载结算UI  无尽
                trans_obj = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_WuJin.ToString(),
                Enum_PrefabType.UI_V2, null, GameRootBLL.ins.gameObject);
                // The endless settlement receives this run's score, money and gem values.
                trans_obj.GetComponent<V2_UIRoot_JieSuan_WuJin_CS>().
                initData_JieSuan_WuJin(GameMainBLL.ins.iStageScore.attrValue,
                GameMainBLL.ins.iStageMoney.attrValue, GameMainBLL.ins.iStageGem.attrValue);
                break;

            case Enum_StageMode.手势模式:
                //加载结算UI  手势结算
                trans_obj = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_ShouShi.ToString(),
                Enum_PrefabType.UI_V2, null, GameRootBLL.ins.gameObject);
                // The last value is progress as a fraction, for example 300 metres run on a
                // 1200-metre stage gives 0.25.
                trans_obj.GetComponent<V2_UIRoot_JieSuan_ShouShi_CS>().InitData_Sign_Account(GameMainBLL.ins.uiRootBLL.sign_BiaoJi_Node_ToAccount,
                GameMainBLL.ins.iStageMoney.attrValue, GameMainBLL.ins.iStageGem.attrValue, (float)PlayerManager.ins.attrSumStraightDis / (float)GameMainBLL.ins.stageDistance);
                break;
            default:
                break;
        }
        DestroyMenu();
    }

    /// <summary>
    /// 点击 - 再来一次
    /// </summary>
    public void ClickAgain()
    {
        V2_PromptRoot.ClearTip();
        // Three analytics events are sent before the stage is reset through GameRootBLL.
        CountTools.UM_Event_QuitStage(CountTools.Enum_UM_EventID.Event_RestartStage);
        CountTools.UM_StageFail(ConstValue.iStageIndex);
        CountTools.UM_Event_UseSkill(GameMainBLL.iSkillCount, 2);
        GodBLL.isGameStartView = false;
        GameRootBLL.ins.OnResetClick();
        Destroy(this.gameObject);
    }
    //新增复活礼包
    public void Click_FuHuo_LiBao()
    {
        V2_PromptRoot.ClearTip();
        // On success the callback does not revive at once; it hands off to DelayClickFuHuo.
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
    private System.Collections.IEnumerator DelayClickFuHuo()
    {
        // It waits two frames, then checks every frame until the Revive count is above zero. It
        // then calls Click_FuHuo, which takes the item-use branch.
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
    /// 初始化提示（要放在初始化之后，否则提示会变成默认值）
    /// </summary>
    private void InitTips()
    {
        switch (ConstValue.attrStageMode)
        {
            case Enum_StageMode.无尽模式:
            case Enum_StageMode.欢乐无尽:
                ConstTools.LogError("严重错误");
                break;
            case Enum_StageMode.手势模式:
                break;
            default:
                // For modes other than the endless and gesture ones, the prompt depends on the
                // death reason; a reason other than ColliderItem or TimeOut sets no prompt.
                if (PlayerManager.ins.enumDeadReason == Enum_DeadReason.ColliderItem)
                {
                    V2_PromptRoot.SetPrompt(Enum_TipsType.关卡死亡障碍);
                }
                else if (PlayerManager.ins.enumDeadReason == Enum_DeadReason.TimeOut)
                {
                    V2_PromptRoot.SetPrompt(Enum_TipsType.关卡死亡时间);
                }
                break;
        }
    }
}

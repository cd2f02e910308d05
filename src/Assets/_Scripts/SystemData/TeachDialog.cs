/*
 * Shows an in-game tutorial popup. For each known kind, SetDialog fills in the text, turns on a
 * voice object, switches panels, sets time scale to 0, pauses timers, and puts the game in a
 * UI-pause state with the UI hidden. The popup closes through the public handlers: ContinueRun for
 * plain dialogs, UseSkill and UseXingYunShouHu for the two that need an action, and
 * ContinueRun_Revive for the revive border. DestroySelf undoes the pause and returns the object to
 * the Teach pool. The portrait shown depends on the current role.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan;
using dradevan.Tools;

/// <summary>
/// Each value picks a case in SetDialog; values with no case fall to its default branch, which
/// leaves the game running.
/// </summary>
public enum Enum_TeachDialogType
{
    None,
    EatEnergy,
    UseSkill,
    Archer,
    AllowInput,
    Boss,
    Revive,
    EndlessInGame,
    AfterJieli,
    DirectReverse,
    DirectReverse_Left,
    DirectReverse_Right,
    AllowInput_Brain,
    Brain_Disturb_Turn_Last,
    Brain_Disturb_Jump_Last,
    Brain_Disturb_DownSlide_Last,
    Brain_Disturb_Combo_Last,
    Brain_Disturb_NetRubber_Last,
    Brain_Disturb_DownJump_Last,
    Brain_Remeber_SkillChuanTou_Last,
    Brain_Remeber_SkillWave_Lat,
    Brain_Remeber_SkillZhanShi_Last,
    FirstXingyun,
    UseXingYunShouHu,

    GestureShiJian,
    GestureQiqiu
}

public class TeachDialog : MonoBehaviour
{
    private Enum_TeachDialogType type;
    public UILabel labelText;
    public UILabel labelControlInfo;

    public GameObject objUseSkill;
    public GameObject objUserInputDialog;
    public GameObject objArrowWarning;

    /// <summary>
    /// Makes Init fill list only once; ShowDialogType also calls Init in case SetDialog runs before
    /// Start.
    /// </summary>
    private bool isInit = false;

    public GameObject objOtherBorder;
    public GameObject objReviveBorder;
    public GameObject objUseXingYunShouHu;

    public UILabel labelTouchInfo;
    public GameObject objBoy;
    public GameObject objGirl;

    /// <summary>
    /// Records that StopTimeCounter ran, so DestroySelf resumes the game timer only when this popup
    /// paused it.
    /// </summary>
    private bool isPauseTimeCounter = false;

    public GameObject objSound19XingXing;
    public GameObject objSound20JiNengLengQue;
    public GameObject objSound21JiaShiDaoJu;
    public GameObject objSound22MeiLiZhiShu;
    public GameObject objSound23ShiFangJiNeng;

    /// <summary>
    /// Makes UseSkillStep1 run only once per popup.
    /// </summary>
    private bool bClicked = false;

    public GameObject objArraw;
    public GameObject objHand;

    public GameObject objLeftArraw;


    void Start()
    {
        Init();

        // One role value shows the girl portrait; every other role shows the boy.
        if (GodBLL.roleType_NSNS == RoleData.NSNS_RoleType.Wanglele)
        {
            objBoy.SetActive(false);
            objGirl.SetActive(true);
        }
        else
        {
            objBoy.SetActive(true);
            objGirl.SetActive(false);
        }
    }

    private void Init()
    {
        if (!isInit)
        {
            isInit = true;

            list.Add(objArrowWarning);
            list.Add(objUserInputDialog);
        }
    }
    /// <summary>
    /// Panels that ShowDialogType switches between; only the selected one stays active, and null
    /// entries are skipped.
    /// </summary>
    private List<GameObject> list = new List<GameObject>();

    public void SetDialog(Enum_TeachDialogType type)
    {
        // Starts from the normal border; the Revive case switches to the revive border.
        ShowBackBorder(false, true);

        ShowHideInfo(true);


        this.type = type;

        // The pause state and hidden UI are set before the switch; the default branch puts them
        // back for kinds with no case.
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        ConstValue.isHideUI = true;
        switch (type)
        {
            case Enum_TeachDialogType.EatEnergy:
                SetLabel("收集星星获得[ff0000]魅力值[-]，\n当左侧魅力指数达到峰值，\n会有[ff0000]冲客[-]出现接替您进行比赛", 0, 20);
                objSound19XingXing.SetActive(true);
                ShowDialogType(objUserInputDialog);
                // Time scale 0 freezes gameplay until DestroySelf sets it back to 1.
                GameRootBLL.SetTimeScale(0f);

                SetControlInfo("点击屏幕继续");
                labelTouchInfo.text = "点击屏幕继续";

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.UseSkill:
                SetLabel("技能冷却已结束，\n点击[00ffff]技能[-]即可产生爆发速度", 0, 20);
                objSound20JiNengLengQue.SetActive(true);
                ShowDialogType(objUserInputDialog);
                ShowHideSkillObject(true);

                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击右下角技能按钮");
                labelTouchInfo.text = "点击屏幕继续";

                if (PlayerManager.ins != null)
                {
                    PlayerManager.ins.KeepRoleSafe();
                }

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.Archer:
                SetLabel("弓兵的[ff0000]箭支[-]虽然强大，        但却可以通过\n[00ff00]跳跃[-]或[00ff00]下滑[-]进行闪避", 0, 20);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.AllowInput:
                SetLabel("恭喜你！\n已经完成了[00ffff]基础操作[-]教学。\n后面会有更多的[ff0000]惊喜[-]等着你！", 0, 20);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                labelTouchInfo.text = "点击屏幕继续";

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.Boss:
                SetLabel("注意躲避Boss的技能攻击，[FF0000]释放技能[-]才可以给Boss造成[FF0000]伤害[-]", 0, 20);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.Revive:
                // objReviveBorder is not in list, so the following ShowDialogType call switches
                // off both listed panels.
                ShowBackBorder(true, false);
                ShowDialogType(objReviveBorder);
                GameRootBLL.SetTimeScale(0f);

                ShowHideInfo(false);

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.EndlessInGame:
                SetLabel("请注意路上的[00ff00]加时道具[-]，\n[ff0000]计时结束[-]，本次比赛也将结束\n坚持的时间越长，奖励越丰厚", 0, 20);
                objSound21JiaShiDaoJu.SetActive(true);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                labelTouchInfo.text = "点击屏幕继续";

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.AfterJieli:
                SetLabel("请维持您的[00ffff]魅力指数[-]，\n当魅力指数[ff0000]归零[-]时，\n您的冲客就会离开", 0, 20);
                objSound22MeiLiZhiShu.SetActive(true);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                labelTouchInfo.text = "点击屏幕继续";

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.DirectReverse:
                SetLabel("挑战失败后,进入反向惩罚。\n上下、左右操作对调。", 0, 20);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                labelTouchInfo.text = "点击屏幕继续";

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.AllowInput_Brain:
                SetLabel("恭喜你！\n已经完成了[00ffff]最强大脑[-]教学。\n操作解锁，更多[ff0000]惊喜[-]等着你！", 0, 20);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                labelTouchInfo.text = "点击屏幕继续";

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.FirstXingyun:
                SetLabel("[FF0000]幸运守护[-]\n可以抵挡一次碰撞伤害\n（不包括落水）", 0, 20);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                labelTouchInfo.text = "点击屏幕继续";

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.UseXingYunShouHu:
                SetLabel("点击使用[FF0000]幸运守护[-]\n清除附近的障碍物", 0, 20);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                labelTouchInfo.text = "点击使用幸运守护";

                StopTimeCounter();

                // Shows the guard button that UseXingYunShouHu handles.
                ShowHideXingYunObject(true);
                break;
            case Enum_TeachDialogType.GestureShiJian:
                SetLabel("本关为倒计时关卡\n您可以在沿途获取闹钟补充时间，倒计时结束未到达终点，游戏失败", 0, 20);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                labelTouchInfo.text = "点击屏幕继续";

                StopTimeCounter();
                break;
            case Enum_TeachDialogType.GestureQiqiu:
                SetLabel("气球可以让你速度减慢，在危急的时候使用气球效果更佳", 0, 20);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                labelTouchInfo.text = "点击屏幕继续";

                StopTimeCounter();
                break;
            default:
                GodBLL.gameState = Enum_GameState.Game_Running;
                ConstValue.isHideUI = false;
                break;
        }
    }

    /// <summary>
    /// Pauses the shared TimeCounter and, when the main game exists, the current timed game, then
    /// records that a pause happened.
    /// </summary>
    private void StopTimeCounter()
    {
        TimeCounter.PauseSomeCounter();

        if (GameMainBLL.ins != null)
        {
            GameMainBLL.ins.uiRootBLL.Pause_TimeGame_Curr();
        }

        isPauseTimeCounter = true;
    }

    private void ShowBackBorder(bool showRevive, bool showOther)
    {
        if (objReviveBorder != null)
        {
            objReviveBorder.SetActive(showRevive);
        }

        if (objOtherBorder != null)
        {
            objOtherBorder.SetActive(showOther);
        }
    }

    private void ShowHideXingYunObject(bool show)
    {
        if (objUseXingYunShouHu != null)
        {
            objUseXingYunShouHu.SetActive(show);
        }
    }

    private void ShowHideInfo(bool show)
    {
        if (labelControlInfo != null)
        {
        }
    }

    private void SetControlInfo(string text)
    {
        if (labelControlInfo != null)
        {
        }
    }

    /// <summary>
    /// Equals compares by reference here, so only the panel passed in stays active.
    /// </summary>
    private void ShowDialogType(GameObject showObj)
    {
        Init();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].SetActive(list[i].Equals(showObj));
            }
        }
    }

    /// <summary>
    /// Every SetDialog case uses line spacing 20; the double-tap prompt in UseSkillStep1 uses 0.
    /// </summary>
    private void SetLabel(string text, int spacingX, int spacingY)
    {
        if (labelText != null)
        {
            labelText.text = text;
            labelText.spacingX = spacingX;
            labelText.spacingY = spacingY;
        }
    }

    /// <summary>
    /// The arrow is toggled together with the skill panel, but only when objUseSkill is assigned.
    /// </summary>
    private void ShowHideSkillObject(bool show)
    {
        if (objUseSkill != null)
        {
            objUseSkill.SetActive(show);
            objArraw.SetActive(show);
        }
    }

    /// <summary>
    /// Sets time scale back to 1, returns this transform to the Teach pool, restores the running
    /// state and UI, and resumes the timed game when StopTimeCounter paused it.
    /// </summary>
    private void DestroySelf()
    {
        TimeCounter.ResumeSomeCounter();
        GameRootBLL.SetTimeScale(1f);
        ObjectManager.Destroy(Enum_PoolName.Teach.ToString(), transform);
        GodBLL.gameState = Enum_GameState.Game_Running;
        ConstValue.isHideUI = false;

        if (isPauseTimeCounter)
        {
            if (GameMainBLL.ins != null)
            {
                GameMainBLL.ins.uiRootBLL.Resume_TimeGame_Curr();
            }
            TimeCounter.ResumeSomeCounter();
        }
    }

    /// <summary>
    /// Tap-to-continue handler. UseSkill, Revive and UseXingYunShouHu ignore it, so a tap cannot
    /// close them; EndlessInGame calls InitChongCi before closing.
    /// </summary>
    public void ContinueRun()
    {
        switch (type)
        {
            case Enum_TeachDialogType.UseSkill:
            case Enum_TeachDialogType.Revive:
            case Enum_TeachDialogType.UseXingYunShouHu:
                return;
            case Enum_TeachDialogType.EndlessInGame:
                GameMainBLL.ins.uiRootBLL.InitChongCi();
                break;
        }
        DestroySelf();
    }

    /// <summary>
    /// Fires the skill, hides the skill prompt, and closes the popup.
    /// </summary>
    public void UseSkill()
    {
        if (PlayerManager.ins != null)
        {
            PlayerManager.ins.UseSkill(false);
        }

        ShowHideSkillObject(false);
        DestroySelf();
    }

    /// <summary>
    /// The guard panel is hidden only when PlayerManager exists, but the popup closes in both
    /// cases.
    /// </summary>
    public void UseXingYunShouHu()
    {
        if (PlayerManager.ins != null)
        {
            PlayerManager.ins.Use_XingYunShouHu(false);
            ShowHideXingYunObject(false);
        }
        DestroySelf();
    }

    /// <summary>
    /// Second stage of the skill lesson: switches to the double-tap text and voice and replaces the
    /// arrow with the hand. The popup stays open, and bClicked stops this from running again.
    /// </summary>
    public void UseSkillStep1()
    {
        if (bClicked == true)
        {
            return;
        }
        bClicked = true;

        SetLabel("[00ffff]双击屏幕[-]也可以快速释放技能\n现在请尝试用[ff0000]双击[-]来放技能吧", 0, 0);

        objSound20JiNengLengQue.SetActive(false);
        objSound23ShiFangJiNeng.SetActive(true);

        labelTouchInfo.text = "双击屏幕释放技能";

        objArraw.SetActive(false);
        objHand.SetActive(true);
    }

    /// <summary>
    /// Closes the popup only when it was opened as Revive; other kinds ignore this call.
    /// </summary>
    public void ContinueRun_Revive()
    {
        if (type == Enum_TeachDialogType.Revive)
        {
            DestroySelf();
        }
    }
}

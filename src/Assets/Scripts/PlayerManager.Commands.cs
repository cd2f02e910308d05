/*
 * Turns the player's swipes into moves: each command checks the view mode, then whether an attack
 * is running, then eMoveState, and either acts at once or parks the direction in one of two
 * single-slot buffers to be replayed when a move or an attack ends. Hearts and energy change
 * through ChangeHeart and through ReduceEnergy, a TimeCounter timer that schedules itself again
 * while the armor is on. Both ways of putting the armor on end in StartArmor. The first is
 * ChangeModel_New. The second is the relay: EquipArmor_NSNS, then WaitJieLi, then JieLiEnd. A
 * timer key of -1 means no timer is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = dradevan.Tools.Debug;

/// <summary>
/// 玩家的输入指令 (经 AddCommand 排队执行), 心数与能量, 变身(钢铁)与接力
/// </summary>
public partial class PlayerManager : MonoBehaviour
{
    #region 输入指令
    /// <summary> 上: 起跳 </summary>
    public void CommandUp()
    {
        // In HuanJing view mode, up and down are ignored, while left and right go to their own
        // handlers.
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
            return;
        }
        // During an attack the swipe waits for the attack to end. Only the first waiting direction
        // is kept.
        if (bAttack)
        {
            SaveCommand_AttackEnd(SwipeDir.Up);
            return;
        }
        // idle, jump and jumpDown ignore up. A crouch is cut short so the jump can start at once.
        switch (eMoveState)
        {
            case Enum_PlayerMoveState.sprint:
                DoJump();
                break;
            case Enum_PlayerMoveState.crouch:
                CrouchInterrupt();
                DoJump();
                break;
            // During a lane change the jump waits until the change ends.
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.right:
                SaveCommand_MoveEnd(SwipeDir.Up);
                break;
        }
    }

    /// <summary> 下: 下滑 </summary>
    public void CommandDown()
    {
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
            return;
        }
        // Down during an attack is handled by CommandDown_Attacking, not buffered.
        if (bAttack)
        {
            CommandDown_Attacking();
            return;
        }
        switch (eMoveState)
        {
            case Enum_PlayerMoveState.sprint:
                DoCrouch();
                break;
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.jump:
            case Enum_PlayerMoveState.jumpDown:
                SaveCommand_MoveEnd(SwipeDir.Down);//落地或换道结束后下滑
                break;
        }
    }

    public void CommandLeft()
    {
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
            CommandLeft_Huanjing();
            return;
        }
        if (bAttack)
        {
            SaveCommand_AttackEnd(SwipeDir.Left);
            return;
        }
        // An idle player does not change lane.
        if (eMoveState == Enum_PlayerMoveState.idle)
        {
            return;
        }
        // A second left swipe during a left move is buffered for the move's end instead of
        // stacking a further move.
        if (eMoveState == Enum_PlayerMoveState.left)
        {
            SaveCommand_MoveEnd(SwipeDir.Left);
            return;
        }
        // If CanLeftMove refuses, the swipe is dropped, not buffered.
        if (!CanLeftMove())
        {
            return;
        }
        DoLeftMove();
        SetMoveLeg(Enum_PlayerMoveState.left, Enum_LegOnlyLayerState.left);
    }

    /// <summary>
    /// Mirrors CommandLeft, except that right during an attack goes to CommandRight_Attacking.
    /// </summary>
    public void CommandRight()
    {
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
            CommandRight_Huanjing();
            return;
        }
        if (bAttack)
        {
            CommandRight_Attacking();
            return;
        }
        if (eMoveState == Enum_PlayerMoveState.idle)
        {
            return;
        }
        if (eMoveState == Enum_PlayerMoveState.right)
        {
            SaveCommand_MoveEnd(SwipeDir.Right);
            return;
        }
        if (!CanRightMove())
        {
            return;
        }
        DoRightMove();
        SetMoveLeg(Enum_PlayerMoveState.right, Enum_LegOnlyLayerState.right);
    }

    /// <summary> 攻击 (穿着钢铁时) </summary>
    public void CommandAttack()
    {
        if (bAttack)
        {
            CommandAttack_Attacking();
            return;
        }
        // An attack needs the armor, and idle or crouch ignores it.
        if (!bArmor || eMoveState == Enum_PlayerMoveState.idle || eMoveState == Enum_PlayerMoveState.crouch)
        {
            return;
        }
        // The state is set to attack1 and the start position saved before the blade is drawn and
        // the animator is told.
        bAttack = true;
        eAttackState = Enum_AttackState.attack1;
        attackManager.SaveAttackStartPos();
        DrawBlade();
        eAnimatorState = Enum_PlayerAnimatorState.attackBegin;
        playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
    }

    /// <summary>
    /// None marks an empty slot, so a later swipe never overwrites the first one kept.
    /// </summary>
    private void SaveCommand_MoveEnd(SwipeDir dir)
    {
        if (eSavedAnimatorCommond_moveEnd == SwipeDir.None)
        {
            eSavedAnimatorCommond_moveEnd = dir;
        }
    }

    private void SaveCommand_AttackEnd(SwipeDir dir)
    {
        if (eSavedAnimatorCommond_attackEnd == SwipeDir.None)
        {
            eSavedAnimatorCommond_attackEnd = dir;
        }
    }

    /// <summary> 换道: 下滑中保持下滑动作, 地面上只改腿部动作 </summary>
    private void SetMoveLeg(Enum_PlayerMoveState eMove, Enum_LegOnlyLayerState eLeg)
    {
        // eMoveState is read before it is overwritten: only a move that starts from sprint changes
        // the leg layer, and from crouch the crouch pose stays.
        bool bOnGround = eMoveState == Enum_PlayerMoveState.sprint;
        eMoveState = eMove;
        if (bOnGround)
        {
            eLegState = eLeg;
            playerAnimator.SetInteger("iLegOnlyLayerState", (int)eLegState);
        }
    }

    /// <summary> 起跳: 分段重力由 FixedUpdate 的 UpdateJump 推进, 动画事件 JumpEnd 转下落 </summary>
    private void DoJump()
    {
        playerCount.AddPlayerActionTime(Enum_PlayerAction.Jump);
        eMoveState = Enum_PlayerMoveState.jump;
        // eJumpSection is reset so that JumpSection1 starts the section sequence afresh.
        eJumpSection = Enum_JumpSection.eNone;
        ShortTheCapsule();
        eAnimatorState = Enum_PlayerAnimatorState.jump;
        playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        JumpSection1();
        eLegState = Enum_LegOnlyLayerState.jump;
        playerAnimator.SetInteger("iLegOnlyLayerState", (int)eLegState);
    }

    /// <summary> 下滑 fCrouchTime 秒 </summary>
    private void DoCrouch()
    {
        playerCount.AddPlayerActionTime(Enum_PlayerAction.Slide);
        eMoveState = Enum_PlayerMoveState.crouch;
        ShortTheCapsule();
        eAnimatorState = Enum_PlayerAnimatorState.crouchWalk;
        playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        // iCrouchKey holds the pending timer, and CrouchTimeOut sets it back to -1 when it fires.
        iCrouchKey = TimeCounter.AddTimeData(fCrouchTime, CrouchTimeOut, null, true);
    }

    private void CrouchTimeOut(List<object> nothing)
    {
        iCrouchKey = -1;
        CrouchEnd();
        // After the crouch ends by time, a down swipe buffered earlier is replayed.
        DoSavedAnimator_moveEnd();
    }
    #endregion

    #region 心与能量
    /// <summary> 扣心 (负数加心), 受伤或心数有变化返回 true, 扣完 (心数为 0 时受伤) 死亡 </summary>
    public bool ChangeHeart(int iHurt)
    {
        // A dead player or a zero change gives false and no event.
        if (bDead || iHurt == 0)
        {
            return false;
        }
        int iOld = iHeart;
        // Example: iHeart 3, iMaxHeart 5, iHurt -4 gives Clamp(7, 0, 5) = 5, and the event reports
        // +2.
        iHeart = Mathf.Clamp(iHeart - iHurt, 0, iMaxHeart);
        // Healing at full hearts gives false with no event, but damage taken at 0 hearts still
        // gives true and reaches DoDead.
        if (iHeart == iOld && iHurt < 0)
        {
            return false;
        }
        if (OnHeartChange != null)
        {
            OnHeartChange(iHeart, iMaxHeart, iHeart - iOld);
        }
        if (iHeart <= 0)
        {
            DoDead();
        }
        return true;
    }

    /// <summary> 钢铁状态下每 fSubEnergyDeltaTime 秒减 iSubEnergyNum 能量, 耗尽则脱下钢铁 </summary>
    private void ReduceEnergy(List<object> nothing)
    {
        // The key is cleared first because this call is the timer that fired; it is set again only
        // if the timer is rescheduled.
        iReduceEnergyKey = -1;
        // !this is Unity's check for a destroyed component.
        if (bDead || !bArmor || !this)
        {
            return;
        }
        // Example: iEnergy 10 with iSubEnergyNum 4 goes 6, 2, 0, and the third tick takes the
        // armor off.
        iEnergy = Mathf.Max(0f, iEnergy - iSubEnergyNum);
        if (OnNengLiangChange != null)
        {
            OnNengLiangChange(iEnergy, iMaxEnergy, 0);
        }
        if (iEnergy > 0f)
        {
            iReduceEnergyKey = TimeCounter.AddTimeData(fSubEnergyDeltaTime, ReduceEnergy, null, true);
            return;
        }
        ChangePlayerModel(false);
        if (OnHeroEquipArmor != null)
        {
            OnHeroEquipArmor(false);
        }
    }
    #endregion

    #region 变身与接力
    /// <summary> EquipArmor 关门缓动结束: 换上钢铁继续奔跑 </summary>
    private void ChangeModel_New(List<object> nothing)
    {
        iKeyEquip = -1;
        bArmoring = false;
        playerBuff.bImmunity_tmp = false;
        ChangePlayerModel(true);
        AnimatorSprint();
        StartArmor();
    }

    /// <summary> 钢铁开始: 技能界面, 怒气计时, 能量消耗 </summary>
    private void StartArmor()
    {
        if (OnHeroEquipArmor != null)
        {
            OnHeroEquipArmor(true);
            StartCountAnger();
        }
        // The -1 check keeps a second energy timer chain from starting.
        if (iReduceEnergyKey == -1)
        {
            iReduceEnergyKey = TimeCounter.AddTimeData(fSubEnergyDeltaTime, ReduceEnergy, null, true);
        }
    }

    /// <summary> 接力变身: 前方生成接力者, 跑到 fStartJieLiDis 内开始接力动画 (动画事件 JieLiEnd 结束) </summary>
    private void EquipArmor_NSNS()
    {
        angerValue = 0;
        bArmoring = true;
        bJieliProcessing = true;
        playerBuff.bImmunity_tmp = true;
        GameMainBLL.ins.CreateTheRoleInGame();
        StartCoroutine(WaitJieLi());
    }

    private IEnumerator WaitJieLi()
    {
        // Checks once a frame until the relay partner is within fStartJieLiDis ahead, or until the
        // relay is cancelled or the player dies.
        while (bJieliProcessing && !bDead && GameMainBLL.ins.CalcJieLiDis_OnForward() > GameMainBLL.ins.fStartJieLiDis)
        {
            yield return null;
        }
        // Checked again because the loop also ends on a cancel or a death.
        if (bJieliProcessing && !bDead)
        {
            GameMainBLL.ins.Animator_JieLi();
        }
    }

    /// <summary> 接力动画结束 (两个角色的动画都会通知, 只处理一次) </summary>
    public void JieLiEnd()
    {
        // bJieliProcessing is cleared on the first call, so the second animation's call returns
        // here.
        if (!bJieliProcessing || bDead)
        {
            return;
        }
        bJieliProcessing = false;
        bArmoring = false;
        playerBuff.bImmunity_tmp = false;
        GameMainBLL.ins.ChangePlayerManager();
        GameMainBLL.ins.PlayerJieli_End();
        StartArmor();
    }

    /// <summary> 接力动画中的变身特效 </summary>
    public void LoadJieliEffect()
    {
        // The effect sits on the heart mount point, 0.65 below it.
        EffectManager.LoadEffect("Eff_Role_bianshen", GetGuadian_Heart(), new Vector3(0, -0.65f, 0), Quaternion.identity);
    }
    #endregion
}

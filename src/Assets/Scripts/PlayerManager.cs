/*
 * Turns swipe commands into lane changes, crouches, jumps and attacks for a runner with Left,
 * Middle and Right lanes, and also handles death, revive and the skill show. Each command handler
 * first maps the current eMoveState to a kind of change. The change is then dropped, applied at
 * once, or saved in one of two one-slot buffers: the move-end slot or the attack-end slot. The end
 * handlers (LeftEnd, RightEnd, JumpEnd, CrouchEnd) set eMoveState from bOnSurface and bAttack and
 * then replay the saved move through AddCommand, and CommandUpdate runs that queue one command per
 * call. DoDead and DoRevive pause and resume the road and time counters as a pair, as do
 * StartSkillCamera and EndSkillShow, while SetPlayerInput gates input for all of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dradevan.Tools;
using dradevan.Road;
using dradevan.Item;
using Tools = dradevan.Tools;

public partial class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Handles a right swipe while an attack is running. Sprint or left moves at once and changes
    /// only the leg layer, unless the legs are in the jump pose. Right or crouch stores the swipe
    /// for the end of the current move. Jump or jumpDown moves without any animation change. Idle
    /// drops the swipe.
    /// </summary>
    public void CommandRight_Attacking()
    {
        // The default is forbidden, so any state the first switch does not list (it only logs
        // there) leaves this value unchanged and the second switch returns.
        Enum_PlayerStateChange enumPlayerStateChange = Enum_PlayerStateChange.forbidden;

        switch (eMoveState)
        {
            /// sprint与left都只允许改变腿部动作
            case Enum_PlayerMoveState.sprint:
            case Enum_PlayerMoveState.left:
                enumPlayerStateChange = Enum_PlayerStateChange.actionOnlyLeg;
                break;
            /// 禁止切换状态
            case Enum_PlayerMoveState.idle:
                enumPlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            /// right与crouch只允许保存指令
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.crouch:
                enumPlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            /// 允许无动作的转向
            case Enum_PlayerMoveState.jump:
            case Enum_PlayerMoveState.jumpDown:
                enumPlayerStateChange = Enum_PlayerStateChange.moveWithNoAction;
                break;
            default:
                Tools.Debug.Log("不存在的动作状态");
                break;
        }

        switch (enumPlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                return;

            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                // The slot is written only when empty, so the first saved swipe wins. If Left was
                // saved earlier, it stays Left and this Right is lost.
                if (eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    eSavedAnimatorCommond_moveEnd = SwipeDir.Right;
                }
                break;

            case Enum_PlayerStateChange.actionOnlyLeg:
                // CanRightMove is false in the Right lane or while turning on a T-shaped road, and
                // then the swipe is dropped rather than saved.
                if (CanRightMove() == false)
                {
                    return;
                }
                DoRightMove();
                // From here on, further right swipes find eMoveState right and are saved rather
                // than applied, until RightEnd sets a new state.
                eMoveState = Enum_PlayerMoveState.right;
                /// 跳跃中的左右移除外，判断一下移动方向来切换腿部动作
                if (eLegState != Enum_LegOnlyLayerState.jump)
                {
                    eLegState = Enum_LegOnlyLayerState.right;
                    playerAnimator.SetInteger("iLegOnlyLayerState", (int)eLegState);
                }
                break;

            case Enum_PlayerStateChange.moveWithNoAction:
                if (CanRightMove() == false)
                {
                    return;
                }
                DoRightMove();
                eMoveState = Enum_PlayerMoveState.right;
                break;

            default:
                Tools.Debug.Log("不存在的动作改变类型");
                break;
        }
            
    }

    /// <summary>
    /// Handles a down swipe while attacking. In sprint, jump or jumpDown the attack is cut short in
    /// favour of Down. Left and right only save the swipe, and idle and crouch drop it.
    /// </summary>
    public void CommandDown_Attacking()
    {
        Enum_PlayerStateChange enumPlayerStateChange = Enum_PlayerStateChange.forbidden;

        switch (eMoveState)
        {
            /// sprint、jump、jumpDown只允许动作切换
            case Enum_PlayerMoveState.sprint:
            case Enum_PlayerMoveState.jump:
            case Enum_PlayerMoveState.jumpDown:
                enumPlayerStateChange = Enum_PlayerStateChange.changeImmediately;
                break;
            /// 禁止切换状态
            case Enum_PlayerMoveState.idle:
                enumPlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            /// left、right只允许保存指令
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.right:
                enumPlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            /// 禁止转向
            case Enum_PlayerMoveState.crouch:
                enumPlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            default:
                Tools.Debug.Log("不存在的动作状态");
                break;
        }
        

        switch (enumPlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                return;

            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    eSavedAnimatorCommond_moveEnd = SwipeDir.Down;
                }
                break;

            // Unlike the other cases, this overwrites the attack-end slot, so a pending Attack is
            // replaced by Down. AttackEnd is then called at once instead of waiting for the attack
            // animation.
            case Enum_PlayerStateChange.changeImmediately:
                /// 覆盖保存的Attack指令
                eSavedAnimatorCommond_attackEnd = SwipeDir.Down;
                AttackEnd();
                break;
            default:
                Tools.Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Attack swipes during an attack never start a new attack directly. In sprint, idle or
    /// jumpDown they only fill an empty attack-end slot, which DoSavedAnimator_attackEnd later
    /// turns into CommandAttack. Every other listed state drops them.
    /// </summary>
    public void CommandAttack_Attacking()
    {
        Enum_PlayerStateChange enumPlayerStateChange = Enum_PlayerStateChange.forbidden;

        switch (eMoveState)
        {
            /// sprint、idle、jumpDown 可以保存攻击指令
            case Enum_PlayerMoveState.sprint:
            case Enum_PlayerMoveState.idle:
            case Enum_PlayerMoveState.jumpDown:
                enumPlayerStateChange = Enum_PlayerStateChange.saveForwhile_attackEnd;
                break;

            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.crouch:
            case Enum_PlayerMoveState.jump:
                enumPlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            default:
                Tools.Debug.Log("不存在的动作状态");
                break;
        }


        switch (enumPlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                return;

            case Enum_PlayerStateChange.saveForwhile_attackEnd:
                if (eSavedAnimatorCommond_attackEnd == SwipeDir.None)
                {
                    eSavedAnimatorCommond_attackEnd = SwipeDir.Attack;
                }
                break;
            default:
                Tools.Debug.Log("不存在的动作改变类型");
                break;
        }
    }
    
    /// <summary>
    /// Advances the combo in the cycle attack1 → attack2 → attack3 → attack4 → attack1. Each step
    /// records a new start position through attackManager and draws the blade. The bAttack check
    /// only logs, so the switch still runs when it fails.
    /// </summary>
    public void ContinueAttack()
    {
        if (bAttack == false)
        {
            Tools.Debug.Log("卧槽，ContinueAttack里竟然不处于攻击状态");
        }
        switch (eAttackState)
        {
            case Enum_AttackState.attack1:
                eAttackState = Enum_AttackState.attack2;
                attackManager.SaveAttackStartPos();
                DrawBlade();
                break;
            case Enum_AttackState.attack2:
                eAttackState = Enum_AttackState.attack3;
                attackManager.SaveAttackStartPos();
                DrawBlade();
                break;
            case Enum_AttackState.attack3:
                eAttackState = Enum_AttackState.attack4;
                attackManager.SaveAttackStartPos();
                DrawBlade();
                break;
            case Enum_AttackState.attack4:
                eAttackState = Enum_AttackState.attack1;
                attackManager.SaveAttackStartPos();
                DrawBlade();
                break;
            // A crouch attack does not chain, so the state is left as it is.
            case Enum_AttackState.crouchAttack:
                break;
            case Enum_AttackState.attack5:
                Tools.Debug.Log("卧槽，ContinueAttack里出现重大错误，attack5");
                break;
            default:
                Tools.Debug.Log("卧槽，ContinueAttack里出现重大错误");
                break;
        }
    }

    /// <summary>
    /// Left swipe for the Huanjing variant. Sprint or right moves at once with no animation change,
    /// left saves the swipe, and idle drops it. Any other state, including crouch and jump, reaches
    /// the default, which logs and leaves the change forbidden, so the swipe is dropped.
    /// </summary>
    void CommandLeft_Huanjing()
    {
        Enum_PlayerStateChange enumPlayerStateChange = Enum_PlayerStateChange.forbidden;

        switch (eMoveState)
        {
            /// sprint、right 允许直接变换状态
            case Enum_PlayerMoveState.sprint:
            case Enum_PlayerMoveState.right:
                enumPlayerStateChange = Enum_PlayerStateChange.moveWithNoAction;
                break;
            /// 禁止切换状态
            case Enum_PlayerMoveState.idle:
                enumPlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            /// left只允许保存指令
            case Enum_PlayerMoveState.left:
                enumPlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            default:
                Tools.Debug.Log("不存在的动作状态");
                break;
        }


        switch (enumPlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                return;

            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    eSavedAnimatorCommond_moveEnd = SwipeDir.Left;
                }
                break;

            case Enum_PlayerStateChange.moveWithNoAction:
                if (CanLeftMove() == false)
                {
                    return;
                }
                DoLeftMove();
                eMoveState = Enum_PlayerMoveState.left;
                break;

            default:
                Tools.Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Mirror of CommandLeft_Huanjing. Sprint or left moves right at once, right saves the swipe in
    /// the move-end slot if it is empty, and every other state drops it.
    /// </summary>
    void CommandRight_Huanjing()
    {
        Enum_PlayerStateChange enumPlayerStateChange = Enum_PlayerStateChange.forbidden;

        switch (eMoveState)
        {
            /// sprint、left 允许直接转向
            case Enum_PlayerMoveState.sprint:
            case Enum_PlayerMoveState.left:
                enumPlayerStateChange = Enum_PlayerStateChange.moveWithNoAction;
                break;
            /// 禁止切换状态
            case Enum_PlayerMoveState.idle:
                enumPlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            /// right只允许保存指令
            case Enum_PlayerMoveState.right:
                enumPlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            default:
                Tools.Debug.Log("不存在的动作状态");
                break;
        }


        switch (enumPlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                return;

            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    eSavedAnimatorCommond_moveEnd = SwipeDir.Right;
                }
                break;

            case Enum_PlayerStateChange.moveWithNoAction:
                if (CanRightMove() == false)
                {
                    return;
                }
                DoRightMove();
                eMoveState = Enum_PlayerMoveState.right;
                break;

            default:
                Tools.Debug.Log("不存在的动作改变类型");
                break;
        }
    }
       
    /// <summary>
    /// Starts a lane change one lane to the left. The caller must check CanLeftMove first: the
    /// cases below expect the decrement to go from Middle to Left, or from Right to Middle. The
    /// action counter is bumped before any of this.
    /// </summary>
    public void DoLeftMove()
    {
        playerCount.AddPlayerActionTime(Enum_PlayerAction.MoveLeft);
        // The lane enum is stepped by one. Middle becomes Left, whose target is +fMaxDis, and
        // Right becomes Middle, whose target is 0. moveHorizon then moves toward fCurAim while in
        // the LeftMoving state.
        playerCurrentRoad--;
        moveHorizon.eMoveState = Enum_HorizonMoveState.LeftMoving;
        switch (playerCurrentRoad)
        {
            /// 从右往左到达左边
            case Enum_PlayerCurrentRoad.Left:
                moveHorizon.fCurAim = moveHorizon.fMaxDis;
                break;

            /// 从右往左到达中间
            case Enum_PlayerCurrentRoad.Middle:

                moveHorizon.fCurAim = 0f;
                break;
            default:
                Tools.Debug.Log("在CommondLeft中出现错误，无效的playerCurrentRoad");
                break;
        }
        // Clears the move-end slot so that a saved swipe cannot replay on top of a move that has
        // already happened.
        eSavedAnimatorCommond_moveEnd = SwipeDir.None;
    }

    public void DoRightMove()
    {
        playerCount.AddPlayerActionTime(Enum_PlayerAction.MoveRight);
        // Moving right uses the opposite sign: Left becomes Middle with target 0, and Middle
        // becomes Right with target −fMaxDis.
        playerCurrentRoad++;
        moveHorizon.eMoveState = Enum_HorizonMoveState.RightMoving;
        switch (playerCurrentRoad)
        {
            /// 从左往右到达右边
            case Enum_PlayerCurrentRoad.Right:
                moveHorizon.fCurAim = -moveHorizon.fMaxDis;
                break;

            /// 从左往右到达中间
            case Enum_PlayerCurrentRoad.Middle:
                moveHorizon.fCurAim = 0f;
                break;
            default:
                Tools.Debug.Log("在CommondRight中出现错误，无效的playerCurrentRoad");
                break;
        }
        eSavedAnimatorCommond_moveEnd = SwipeDir.None;
    }

    /// <summary>
    /// Runs the death sequence once. It reports the death event, then clears commands, buffs,
    /// callbacks and special timers, and disables input. It also pauses the boss, roads and some
    /// counters, which DoRevive resumes. Finally it plays the dead animation and drops an item
    /// group ahead of the player.
    /// </summary>
    public void DoDead()
    {
        // The countdown is hidden before the guards, so it is hidden even when the win or
        // already-dead check returns early.
        GameMainBLL.ins.uiRootBLL.ShowHideCountDownTime(false);
        if (isWin)
        {
            ConstTools.LogError("严重错误，在胜利之后死亡");
            return;
        }

        Tools.Debug.Log("进入DoDead函数，当前死亡状态bDead为" + bDead);
        if (bDead == true)
        {
            return;
        }
        
        // A death during jieli clears that flag and logs, but the death still goes ahead.
        if (bJieliProcessing == true)
        {
            bJieliProcessing = false;
            ConstTools.LogError("严重错误，在接力过程中死亡");
        }

        string strDeadReason = string.Empty;
        // For a death by collision with an item, the reported reason is the item name in
        // strDeadItemName. For any other cause it is the enum name of enumDeadReason.
        if (enumDeadReason == Enum_DeadReason.ColliderItem)
        {
            strDeadReason = strDeadItemName;
        }
        else
        {
            strDeadReason = enumDeadReason.ToString();
        }

        // 英雄死亡事件
        CountTools.UM_Event_HeroDead(
            bArmor,
            GodBLL.formType_NSNS.ToString(),
            GodBLL.GetChongkeLevel(),
            playerBuff.bSkillBuff,
            playerBuff.bSpeedUp,
            bTimeLimited,
            strDeadReason
            );
        int roleDataLevel = GodBLL.roleData[(int)GodBLL.roleType].level;
        int roleDataWeapon = GodBLL.roleData[(int)GodBLL.roleType].levelWeapon;
        int roleDataCamail = GodBLL.roleData[(int)GodBLL.roleType].levelCamail;
        int roleDataShoes = GodBLL.roleData[(int)GodBLL.roleType].levelShoes;
        posDead = transform.position;
        dead = true;
        playerCount.PlayerDead();

        tag = "PlayerDead";
        // The crouch timer under iCrouchKey is cleared only when dying in the crouch state.
        if (eMoveState == Enum_PlayerMoveState.crouch) 
        {
            TimeCounter.ClearTimeData(iCrouchKey);
        }
        ClearCommand();
        ClearBuffs();
        ClearCallback();
        ClearSpecialTimeCounter();
        
        // SetPlayerInput's guards only block enabling, so this disable always takes effect and
        // CommandUpdate will empty the queue.
        SetPlayerInput(false);
        bForbiddenXingyun = false;

        BasicBoss.Pause();

        // ActionAfterDead is scheduled 0.5 seconds later through TimeCounter, while the UI pause
        // state and the game-over coroutine start right away.
        TimeCounter.AddTimeData(0.5f, new TimeData.TimeOut(ActionAfterDead));
        
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;        /// UI暂停

        StartCoroutine(GameOverEvent(false));
        /// 角色动作
        eAnimatorState = Enum_PlayerAnimatorState.dead;
        playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        
        JumpSection4();
        
        // In endless mode, a boss that is still alive and active is re-initialized for endless
        // play.
        if (ConstValue.isEndless && BasicBoss.AliveAndActive())
        {
            BasicBoss.ins.InitBoss_ForEndless();
        }

        /// 道路完全暂停
        RoadManager.ins.PauseAllDeleteCounter();
        TimeCounter.PauseSomeCounter();

        playerView.ActionAfterDead();
        SetPlayerBorder(false);//另蛋碎玻璃层
        SoundManager.PlaySoundBack(Enum_SoundBack.Back_Lost);
        // The drop group keeps its own height but is placed on the lane-centre x, 10 units further
        // along z than the player's lane-centre position. If no node comes back, the placement is
        // skipped.
        ItemNode tmpItemNode = ItemManager.CreateSingleItem("Item_DropGroup", true);
        if (tmpItemNode != null)
        {
            Vector3 pos = new Vector3(posRoleInMiddle.x, tmpItemNode.transform.position.y, posRoleInMiddle.z + 10.0f);
            tmpItemNode.transform.position = pos;
        }

        HuaDongJinBi_CS.OnPlayerDead();
    }

    /// <summary>
    /// Brings the player back after death. bReviving stays true for the whole body and is cleared
    /// only at the end. Hearts are refilled, input is restored where SetPlayerInput allows it, and
    /// the road and counters that DoDead paused are resumed.
    /// </summary>
    public void DoRevive()
    {
        bReviving = true;
        GameMainBLL.ins.uiRootBLL.Resume_TimeGame_Curr();
        SoundManager.PlaySoundBack(Enum_SoundBack.Back_City);
        playerCount.PlayerRevive();
        GodBLL.iRevive_InStage++;
        // dead is cleared before IncompleteReset and the position resets, and the tag is switched
        // back to Player only after them.
        dead = false;
        /// 设置回原神
        eReviveType = Enum_PlayerReviveType.NoumenonRevive;
        if (objPlayerShadow != null)
        {
            objPlayerShadow.SetActive(true);
        }
        
        IncompleteReset();
        ResetFormSpeed();
        ResetPlayerPos_V();
        tag = "Player";

        /// 恢复位置时得先跑道设置位置再BOSS设置位置
        BasicBoss.Resume();

        // Hearts are refilled to the new maximum, and listeners get (iHeart, iMaxHeart, 0).
        SetPlayerMaxHeart();
        iHeart = iMaxHeart;
        if (OnHeartChange != null)
        {
            OnHeartChange(iHeart, iMaxHeart, 0);
        }
        /// 输入控制
        SetPlayerInput(true);
        EffectManager.LoadEffect("Player_Revive", transform, Vector3.zero, Quaternion.identity);
        currentRoadNode.ShowHideWuDiGround(true);
        currentRoadNode.ShowNextRoadWuDiGround();

        /// 武神复活给无敌BUFF
        if (GodBLL.formType_NSNS != RoleData.NSNS_FormType.EnumLength)
        {
            // Reached only when formType_NSNS is not EnumLength. The 答题模式 and 手势模式 modes revive
            // with armor but no skill, 寻宝模式 adds nothing, and every other mode calls
            // StartWithArmor.
            if (ConstValue.attrStageMode == Enum_StageMode.答题模式 ||
                ConstValue.attrStageMode == Enum_StageMode.手势模式)
            {
                StartWithArmor_NoSkill();
            }
            else if (ConstValue.attrStageMode == Enum_StageMode.寻宝模式)
            {

            }
            else
            {
                StartWithArmor();
            }
        }

        // 手势模式 uses the gestureNormal camera; every other mode returns to the normal camera. Both
        // blends use 0.5.
        if (ConstValue.attrStageMode != Enum_StageMode.手势模式)
        {
            playerCamera.SetChangeNormalCamera(Enum_NormalCameraState.normal, 0.5f);
        }
        else
        {
            playerCamera.SetChangeNormalCamera(Enum_NormalCameraState.gestureNormal, 0.5f);
        }

        ActiveImmunityRevive();

        RoadManager.ins.ResumeAllDeleteCounter();
        TimeCounter.ResumeSomeCounter();

        /// 复活蓄能
        if (ConstValue.attrStageMode != Enum_StageMode.手势模式)
        {
            // The charge of 200 is given on revive in every mode except 手势模式.
            BuffManager.ins.ChargeRunning_StartGame(200);
        }

        ///QTE复活
        GameMainBLL.ins.uiRootBLL.QTE_ForceWin();
        GameMainBLL.ins.uiRootBLL.QTE_ClearArrows();
        // Any QTE in progress has already been forced to a win and its arrows cleared, so it
        // cannot fire against the revived player.
        bReviving = false;
    }

    /// <summary>
    /// Spawns the skill effect at the player. It also records how long the skill took to start,
    /// from fTimeStartSkill to now. The weapon level sets how many extra copies appear one lane
    /// width (fMaxDis) to the side.
    /// </summary>
    public void DoSkill()
    {
        
        fTimeSkillDelay = Time.time - fTimeStartSkill;

        int roleLevelWeapon = GetRoleLevelWeapon();
        
        Transform effSkill = EffectManager.LoadEffect(GetSkillPrebName());
        effSkill.position = transform.position;
        effSkill.parent = transform.parent;
        effSkill.position = transform.position;
        effSkill.rotation = transform.rotation;
        // Weapon level 3 or 4 adds one side copy, level 5 or more adds two, and level 2 or below
        // gives only the centre effect.
        if (roleLevelWeapon > 2 && roleLevelWeapon < 5)
        {
            // With integer arguments, Random.Range(0, 2) returns 0 or 1. In the Middle lane, 0 is
            // turned into −1, so the side is chosen at random. The Left lane always gives −1 and
            // the Right lane always gives 1.
            int direction = UnityEngine.Random.Range(0, 2);
            if (playerCurrentRoad == Enum_PlayerCurrentRoad.Middle)
            {
                if (direction != 1)
                {
                    direction = -1;
                }
            }
            else if (playerCurrentRoad == Enum_PlayerCurrentRoad.Left)
            {
                direction = -1;
            }
            else
            {
                direction = 1;
            }

            Transform effSkill2 = EffectManager.LoadEffect(GetSkillPrebName());
            effSkill2.transform.position = transform.position;
            effSkill2.parent = transform.parent;
            effSkill2.transform.position = transform.position;
            effSkill2.transform.rotation = transform.rotation;
            // Translate works in the effect's local space. A direction of 1 shifts it fMaxDis
            // along local left, and −1 shifts it the same distance along local right.
            effSkill2.Translate(direction * Vector3.left * moveHorizon.fMaxDis);
        }
        else if (roleLevelWeapon >= 5)
        {
            Transform effSkill2 = EffectManager.LoadEffect(GetSkillPrebName());
            effSkill2.position = transform.position;
            effSkill2.parent = transform.parent;
            effSkill2.position = transform.position;
            effSkill2.rotation = transform.rotation;
            effSkill2.Translate(Vector3.left * moveHorizon.fMaxDis);


            // The third copy is shifted by −Vector3.left, so the two extra copies sit one fMaxDis
            // to each side.
            Transform effSkill3 = EffectManager.LoadEffect(GetSkillPrebName());
            effSkill3.position = transform.position;
            effSkill3.parent = transform.parent;
            effSkill3.position = transform.position;
            effSkill3.rotation = transform.rotation;
            effSkill3.Translate(-Vector3.left * moveHorizon.fMaxDis);
        }
    }

    /// <summary>
    /// Plays the skill's visual and game-side effects. The shine effect is added only when not
    /// speeding up. The skill counters are updated: the global count goes up and the UI's current
    /// count goes down. The skill buff is applied last.
    /// </summary>
    public void DoSkillShow()
    {
        if (eSpeedState != Enum_PlayerSpeedState.speedUp)
        {
            Transform transEffectSkillShine_2 = EffectManager.LoadEffect("Eff_Role_fenlixiangqian1", transform);
            transEffectSkillShine_2.localPosition = Vector3.zero;
            transEffectSkillShine_2.localRotation = Quaternion.identity;
            transEffectSkillShine_2.localScale = Vector3.one;
        }
        SkillManager.ActiveSkillSpecial();

        GameMainBLL.iSkillCount++;
        GameMainBLL.ins.uiRootBLL.iNum_SkillCountCur--;

        SetPlayerBorder(false);//另蛋碎玻璃层

        BuffManager.ins.Buff_DaoJuEffect(Enum_ItemSingleEffect.SkillBuff);
    }

    /// <summary>
    /// Starts the full-screen skill show. It first clears every end callback and CommonCount_Core,
    /// so a pending LeftEnd or RightEnd handler cannot take over during the show. It then pauses
    /// the game for the show, lowers the background volume, forces the skillShow animation and
    /// hides the main camera. It always returns true.
    /// </summary>
    public bool StartSkillCamera()
    {
        AttackEnd_Callback = null;
        LeftEnd_Callback = null;
        RightEnd_Callback = null;
        EnterSurface_Callback = null;
        CommonCount_Core = null;

        DrawBlade();
        PauseGame_ForShow(Enum_PauseTypeForShow.PlayerShow);
        SoundManager.SubSoundBackVolume();
        eAnimatorState = Enum_PlayerAnimatorState.skillShow;
        playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        playerAnimator.Play("Skill");
        // EndSkillCamera destroys this object, and Unity reports a destroyed object as equal to
        // null. So after each show this check loads the root again; it only reactivates an object
        // that has not been destroyed.
        if (null == transSkillShow)
        {
            transSkillShow = EffectManager.LoadEffect(GodBLL.roleTypeInGame + "_0_SkillRoot");
            transSkillShow.parent = transform;
            transSkillShow.localPosition = Vector3.zero;
            transSkillShow.localRotation = Quaternion.identity;
            transSkillShow.localScale = Vector3.one;
        }
        else
        {
            transSkillShow.gameObject.SetActive(true);
        }
        // A new skill-text effect is loaded under the root's Camera child on every call.
        Transform tran = EffectManager.LoadEffect("SkillText_" + GodBLL.roleTypeInGame + "_0", transSkillShow.FindChild("Camera"));
        tran.localPosition = Vector3.zero;
        tran.localRotation = Quaternion.identity;

        GameRootBLL.ins.currentBLL.ShowHideCamera(false);

        return true;
    }

    /// <summary>
    /// Needs transSkillShow set by StartSkillCamera. It destroys the show root and shows the main
    /// camera again.
    /// </summary>
    public void EndSkillCamera()
    {
        /// 释放技能显示摧毁
        GameObject.Destroy(transSkillShow.gameObject);
        GameRootBLL.ins.currentBLL.ShowHideCamera(true);
    }

    /// <summary>
    /// Undoes StartSkillCamera's pause and volume drop. It also clears the temporary immunity and
    /// bCastSkill and sheathes the blade. Input is turned back on only if SetPlayerInput's guards
    /// allow it.
    /// </summary>
    public void EndSkillShow()
    {
        playerBuff.bImmunity_tmp = false;
        bCastSkill = false;
        IncompleteReset();
        SheathBlade();
        ResumeGame_ForShow(Enum_PauseTypeForShow.PlayerShow);
        SoundManager.AddSoundBackVolume();
        SetPlayerInput(true);
    }
    /// <summary>
    /// 获得技能资源名
    /// </summary>
    /// <returns></returns>
    private string GetSkillPrebName()
    {
        // Each of the four role types maps to its own skill prefab name. Any other role logs and
        // returns string.Empty.
        switch (GodBLL.roleTypeInGame)
        {
            case RoleData.RoleType.HuoYanShen:
                return "ShuangYanZan";
            case RoleData.RoleType.GuangHuiShen:
                return "LeiGuangZhan";
            case RoleData.RoleType.TuoShen:
                return "YanTieSui";
            case RoleData.RoleType.ShuiShen:
                return "ChaoLiuPo";
            default:
                Tools.Debug.Log("奇怪的错误");
                return string.Empty;
                
        }
    }
    /// <summary>
    /// 怎么判断是否到达了道路最左端
    /// 如果是T型路，转向至拐点后则不允许向左移动
    /// </summary>
    /// <returns></returns>
    public bool CanLeftMove()
    {
        /// 在最左方
        if (playerCurrentRoad == Enum_PlayerCurrentRoad.Left)
        {
            return false;
        }
        /// 在T型路的拐弯处
        if (turnData.bTurning == true && currentRoadNode.roadShape == Enum_RoadShape.TShape)
        {
            // DoLeftMove and every left-move command check this first. turnData.bTurning is set by
            // Turn, so on a T-shaped road no lane change is allowed once a turn has begun.
            return false;
        }
        return true;
    }
    /// <summary>
    /// 怎么判断是否到达了道路最右端
    /// 如果是T型路，转向至拐点后则不允许向右移动
    /// </summary>
    /// <returns></returns>
    public bool CanRightMove()
    {
        /// 在最右方
        if (playerCurrentRoad == Enum_PlayerCurrentRoad.Right)
        {
            return false;
        }
        /// 在T型路的拐弯处
        if (turnData.bTurning == true && currentRoadNode.roadShape == Enum_RoadShape.TShape)
        {
            // Same rule as CanLeftMove, with the Right lane as the outer edge.
            return false;
        }
        return true;
    }
    /// <summary>
    /// 转弯所用到的函数
    /// </summary>
    /// <param name="angle">angle是与x的正方向的夹角，所以是0，90，180,270四种情况</param>
    public void Turn(float angle)
    {
        /// 转弯相关的计算
        turnData.bTurning = true;
        /// 转弯角度
        turnData.turnAngle = angle;
        
        /// 计算转弯圆心、起点与半径
        Vector3 posRole = posRoleInMiddle;
        // The turn geometry comes from the circle centre on the current road node.
        // straightRemained is how far to run straight before the arc. fRadius is the sideways
        // distance to the centre, since forward has unit length. Example: a centre 5 units ahead
        // and 3 to the side gives straightRemained 5 and fRadius 3.
        turnData.poCircleCenter = currentRoadNode.GetYuanXin().position;
        Vector3 vetCenterToPoint = turnData.poCircleCenter - posRole;
        // The vector is flattened so that a height difference changes neither the straight
        // distance nor the radius.
        vetCenterToPoint.y = 0;
                
        turnData.straightRemained = Vector3.Dot(transform.forward,vetCenterToPoint);
        turnData.poStart = posRole + transform.forward * turnData.straightRemained;
        // The clamp comes after poStart is computed, so poStart can still lie behind the player.
        // For example, a centre 2 units behind gives poStart 2 units back while straightRemained
        // is stored as 0.
        if (turnData.straightRemained < 0)
        {
            turnData.straightRemained = 0;
        }

        turnData.fRadius = Vector3.Magnitude(Vector3.Cross(transform.forward, vetCenterToPoint));

        turnData.angleAccumulated = 0.0f;

        /// 采用在Update中旋转。原来采用的在这里旋转有转向bug
        turnData.rotationStart = transform.localRotation;
    }

    public void TurnOver()
    {
    }
    /// <summary>
    /// 转向之后调整位置，将由于转弯造成的递推误差修改为正确值
    /// </summary>
    private void AdjustPositionAfterTurn()
    {
        // Corrects drift after a turn by snapping one axis of the lane-centre position to the road
        // node's adjustment object. If either the node or that object is missing, it does nothing.
        if (currentRoadNode == null || currentRoadNode.objPlayerPositionAdjust == null)
        {
            return;
        }
        // The yaw is rounded to a whole degree first, so 89.6 counts as 90. Unity returns
        // localEulerAngles in the range 0 to 360, so 359.6 rounds to 360 and takes the x branch.
        int radY = Mathf.RoundToInt(transform.localEulerAngles.y);
        radY = Mathf.Abs(radY);
        Vector3 pos = posRoleInMiddle;
        Vector3 norMoveHorizon = Vector3.zero;
        switch (playerCurrentRoad)
        {
            case Enum_PlayerCurrentRoad.Left:
                norMoveHorizon = Vector3.left;
                break;
            case Enum_PlayerCurrentRoad.Middle:
                norMoveHorizon = Vector3.zero;
                break;
            case Enum_PlayerCurrentRoad.Right:
                norMoveHorizon = Vector3.right;
                break;
        }
        // A yaw of 90 or 270 takes z from the adjustment object; any other yaw takes x. Only
        // posRoleInMiddle is changed here.
        if (radY == 90 || radY == 270)
        {
            /// 到达x轴的正方向上
            pos.z = currentRoadNode.objPlayerPositionAdjust.transform.position.z;
        }
        else
        {
            /// 到达x轴负方向上
            pos.x = currentRoadNode.objPlayerPositionAdjust.transform.position.x;
        }
        posRoleInMiddle = pos;
    }
    /// <summary>
    /// Disabling input always goes through. Enabling is refused in teach mode, while bLarger is
    /// set, and in 手势模式; in those cases both the input component and bAllowInput keep their
    /// previous values.
    /// </summary>
    public void SetPlayerInput(bool enable)
    {
        if (isTeachModel && enable)
        {
            return;
        }

        if (playerBuff.bLarger && enable)
        {
            return;
        }

        if (ConstValue.attrStageMode == Enum_StageMode.手势模式 && enable)
        {
            return;
        }
        playerInput.SetPlayerInput(enable);
        bAllowInput = enable;
    }
    public bool GetPlayerInput()
    {
        return bAllowInput;
    }
    /// <summary>
    /// 进入短胶囊状态
    /// </summary>
    public void ShortTheCapsule()
    {
        // Shrinks the collider for crouching while keeping its bottom fixed. With fDownCenter 0.3,
        // the centre becomes 0.66 and the height 1.2. The bottom stays at 0.06, the same as 0.96 −
        // 0.9, and the top drops from 1.86 to 1.26.
        Vector3 netCenter = new Vector3(0, 0.96f, 0);
        playerCollider.center = netCenter + fDownCenter * (Vector3.down);
        playerCollider.height = 1.8f - 2.0f * fDownCenter;
    }
    /// <summary>
    /// 进入长胶囊状态
    /// </summary>
    public void LongTheCapsule()
    {
        // The long centre is 0.96 and the short centre is 0.96 − fDownCenter, so the 0.9 test
        // tells the two shapes apart only when fDownCenter is at least 0.06. The check only logs,
        // and the long shape is restored anyway.
        if (playerCollider.center.y > 0.9)
        {
            Tools.Debug.Log("一次意外的LongTheCapsule，当前已经是长胶囊时触发了");
        }
        Vector3 netCenter = new Vector3(0, 0.96f, 0);
        playerCollider.center = netCenter;
        playerCollider.height = 1.8f;
    }
    /// <summary>
    /// 设置命令
    /// </summary>
    /// <param name="cmd"></param>
    public void AddCommand(CommandFunc cmd)
    {
        // Appends to the queue that CommandUpdate empties from the front, one command per call.
        arrCommand.Add(cmd);
    }
    /// <summary>
    /// 命令更新
    /// </summary>
    private void CommandUpdate()
    {
        // Nothing runs while dead. When input is off and this is not teach mode, the whole queue
        // is thrown away rather than kept for later. Otherwise the oldest command runs.
        if (arrCommand.Count > 0 && dead == false)
        {
            if (bAllowInput == false && !isTeachModel)
            {
                arrCommand.Clear();
                return;
            }
            ((CommandFunc)arrCommand[0])();
            // The head is removed only after it runs, so any command it queues goes in behind it
            // and runs on a later call.
            arrCommand.RemoveAt(0);
        }
    }
    /// <summary>
    /// 当结束移动后的动作时，执行相应操作
    /// 当结束攻击时，优先执行攻击指令，若无，则执行移动指令
    /// </summary>
    private void DoSavedAnimator_moveEnd()
    {
        // Replays the saved move swipe once. Up, Down, Left or Right is queued as the matching
        // command, so it runs on a later CommandUpdate, not here. Any other value is only logged.
        // The slot is cleared either way, so a saved swipe can never replay twice.
        if (bDead)
        {
            return;
        }
        if (eSavedAnimatorCommond_moveEnd == SwipeDir.None)
        {
            return;
        }
        switch (eSavedAnimatorCommond_moveEnd)
        {
            case SwipeDir.Up:
                AddCommand(CommandUp);
                break;
            case SwipeDir.Down:
                AddCommand(CommandDown);
                break;
            case SwipeDir.Left:
                AddCommand(CommandLeft);
                break;
            case SwipeDir.Right:
                AddCommand(CommandRight);
                break;
            case SwipeDir.None:
                break;
            default:
                Tools.Debug.Log("DoSavedAnimator_moveEnd中错误的命令……" + eSavedAnimatorCommond_moveEnd.ToString());
                break;
        }
        eSavedAnimatorCommond_moveEnd = SwipeDir.None;
    }

    /// <summary>
    /// Same as the move-end replay, but for the attack-end slot, which can also hold Attack; that
    /// value is queued as CommandAttack.
    /// </summary>
    private void DoSavedAnimator_attackEnd()
    {
        if (bDead)
        {
            return;
        }
        if (eSavedAnimatorCommond_attackEnd == SwipeDir.None)
        {
            return;
        }

        switch (eSavedAnimatorCommond_attackEnd)
        {
            case SwipeDir.Up:
                AddCommand(CommandUp);
                break;
            case SwipeDir.Down:
                AddCommand(CommandDown);
                break;
            case SwipeDir.Left:
                AddCommand(CommandLeft);
                break;
            case SwipeDir.Right:
                AddCommand(CommandRight);
                break;
            case SwipeDir.Attack:
                AddCommand(CommandAttack);
                break;
            case SwipeDir.None:
                break;
            default:
                Tools.Debug.Log("DoSavedAnimator中错误的命令……" + eSavedAnimatorCommond_attackEnd.ToString());
                break;
        }
        eSavedAnimatorCommond_attackEnd = SwipeDir.None;
    }
    
    /// <summary>
    /// Runs when a left lane change finishes. A LeftEnd_Callback that returns true takes over
    /// completely, which also skips the saved-command replay and leaves the slot as it is. Crouch
    /// animations keep the crouch state. Otherwise the state becomes sprint when on the surface, or
    /// jumpDown when in the air.
    /// </summary>
    private void LeftEnd()
    {
        if (bDead || isWin)
        {
            return;
        }
        if (LeftEnd_Callback != null && LeftEnd_Callback())
        {
            return;
        }

        /// 保持与墙壁碰撞时的动作
        if (eAnimatorState == Enum_PlayerAnimatorState.crouchWalk || eAnimatorState == Enum_PlayerAnimatorState.crouchJumping)
        {
            // While crouching, only the state is restored. The crouch animation is left running
            // and the saved swipe is still replayed.
            eMoveState = Enum_PlayerMoveState.crouch;
            DoSavedAnimator_moveEnd();
            return;
        }

        #region 移动结束后设为某个动作
        Vector3 velocity = rigidbody.velocity;
        // Sprint animation is not forced while attacking or in attackEnd, so the attack's own
        // animation is not cut off. The legs are always reset to idle.
        if (bOnSurface)
        {
            eMoveState = Enum_PlayerMoveState.sprint;
/// 修改于0310
// BUG  ： 露娜在按住技能按钮时会有闪现
            if (!bAttack && eAnimatorState != Enum_PlayerAnimatorState.attackEnd)
            {
                AnimatorSprint();
            }
            eLegState = Enum_LegOnlyLayerState.idle;
            playerAnimator.SetInteger("iLegOnlyLayerState", (int)eLegState);

        }
        else
        {
            eMoveState = Enum_PlayerMoveState.jumpDown;
            if (!bAttack)
            {
                eAnimatorState = Enum_PlayerAnimatorState.jumpDown;
                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            }
            else
            {
                /// 在这种情况下只改变腿部的动作
                eLegState = Enum_LegOnlyLayerState.jump;
                playerAnimator.SetInteger("iLegOnlyLayerState", (int)eLegState);
            }
        }
        #endregion

        /// 处理保存的移动指令
        DoSavedAnimator_moveEnd();
    }

    /// <summary>
    /// Mirror of LeftEnd for a right lane change, with RightEnd_Callback taking over when it
    /// returns true.
    /// </summary>
    private void RightEnd()
    {
        if (bDead || isWin)
        {
            return;
        }
        if (RightEnd_Callback != null && RightEnd_Callback())
        {
            return;
        }

        /// 保持与墙壁碰撞时的动作
        if (eAnimatorState == Enum_PlayerAnimatorState.crouchWalk || eAnimatorState == Enum_PlayerAnimatorState.crouchJumping)
        {
            eMoveState = Enum_PlayerMoveState.crouch;
            DoSavedAnimator_moveEnd();
            return;
        }

        #region 移动结束后设为某个动作
        Vector3 velocity = rigidbody.velocity;
        if (bOnSurface)
        {
            eMoveState = Enum_PlayerMoveState.sprint;
            if (!bAttack && eAnimatorState != Enum_PlayerAnimatorState.attackEnd)
            {
                AnimatorSprint();
            }
            eLegState = Enum_LegOnlyLayerState.idle;
            playerAnimator.SetInteger("iLegOnlyLayerState", (int)eLegState);
        }
        else
        {
            eMoveState = Enum_PlayerMoveState.jumpDown;
            if (!bAttack)
            {
                eAnimatorState = Enum_PlayerAnimatorState.jumpDown;
                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            }
            else
            {
                /// 在这种情况下只改变腿部的动作
                eLegState = Enum_LegOnlyLayerState.jump;
                playerAnimator.SetInteger("iLegOnlyLayerState", (int)eLegState);
            }
        }
        #endregion

        /// 处理保存的移动指令
        DoSavedAnimator_moveEnd();
    }
    /// <summary>
    /// 再起跳上升动作结束
    /// 这个函数一共在DoJump中调用过三次，所以必须加入结束动画的条件判断（是否接触地面），即如果此时已经接触地面，本次调用DoJumpEnd不发生任何作用
    /// </summary>
    public void JumpEnd()
    {
        // Guards return early on death, during the skill show, and while crouching.
        if (bDead)
        {
            return;
        }
        if (eAnimatorState == Enum_PlayerAnimatorState.skillShow)
        {
            Tools.Debug.LogError("在技能展示动作中，发生了意外操作");
            return;
        }
        if (eMoveState == Enum_PlayerMoveState.crouch)
        {
            return;
        }
        if (dead)
        {
            return;
        }

        /// 如果这时校正执行后已经站在跑道上了，则跳过下落动作
        if (bOnSurface)
        {
            // FloatEnd handles landing here, and the early return skips both the downward push and
            // the saved-command replay below.
            FloatEnd();
            return;
        }

        eMoveState = Enum_PlayerMoveState.jumpDown;
        // While bForceAtHighPt is set, no extra downward force is applied.
        if (!bForceAtHighPt)
        {
            rigidbody.AddForce(0, fJumpDownForce, 0);
        }
        
        // While attacking, the body animation is left alone and only eMoveState changes to
        // jumpDown.
        if (!bAttack)
        {
            eAnimatorState = Enum_PlayerAnimatorState.jumpDown;
            if (playerAnimator != null)
            {
                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            }
        }

        DoSavedAnimator_moveEnd();
    }

    /// <summary>
    /// 蹲下动作结束
    /// </summary>

    private void CrouchEnd(List<object> nothing)
    {

        // Takes a List<object> argument, which it ignores, and forwards to the parameterless
        // CrouchEnd. Unity reports a destroyed component as equal to null, so this check only logs
        // that case and still forwards.
        if (this == null)
        {
            Tools.Debug.LogError("this == null，请通知程序员");
        }
        CrouchEnd();
    
    }
    /// <summary>
    /// Ends a crouch. It returns to sprint, restores the long collider that ShortTheCapsule shrank,
    /// and then replays the saved move swipe. Death and the skill show stop it early.
    /// </summary>
    private void CrouchEnd()
    {
        if (dead)
        {
            return;
        }
        if (eAnimatorState == Enum_PlayerAnimatorState.skillShow)
        {
            Tools.Debug.LogError("在技能展示动作中，发生了意外操作");
            return;
        }

        eMoveState = Enum_PlayerMoveState.sprint;
        LongTheCapsule();
        if (!bAttack)
        {
            AnimatorSprint();
        }
        else
        {
            // A crouch attack ends together with the crouch, so bAttack is cleared before the
            // sprint animation, unlike LeftEnd and RightEnd, which keep the attack animation.
            bAttack = false;
            AnimatorSprint();
        }
        DoSavedAnimator_moveEnd();
    }
}

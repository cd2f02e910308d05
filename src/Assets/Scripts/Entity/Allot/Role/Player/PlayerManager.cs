/*
 * Handles the player's reactions to animation events, collisions and pickups in this part of the
 * partial PlayerManager. Animation callbacks (float end, attack end, sheath end) decide the next
 * movement or animator state from eMoveState, bAttack and the saved commands. OnItemCollider is
 * the main collision entry: it first sorts by item type (obstacle, enemy, coin, prop and others),
 * then applies reward bit flags from trigger.iEffect, then may recycle the item. Energy, money and
 * gem helpers update counters that depend on ConstValue.attrStageMode. The win path freezes
 * movement, records clear statistics and starts the game-over coroutine.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using dradevan.Item;
using dradevan.Tools;
using Object = UnityEngine.Object;
using Debug = dradevan.Tools.Debug;

public partial class PlayerManager : MonoBehaviour
{

    #region EquipArmor的下滑状态打断协程
    private void CrouchInterrupt()
    {
        // A key of -1 means no crouch timer is pending; it is logged but the clear below still
        // runs.
        if (iCrouchKey == -1)
        {
            Debug.LogError("已经脱离下滑状态了，却仍然触发了下滑的中断操作");
        }
        // The key is reset to -1 after clearing, so later code sees the crouch timer as gone and
        // does not clear a reused key.
        TimeCounter.ClearTimeData(iCrouchKey);
        iCrouchKey = -1;
    }
    #endregion

    #region 浮空状态

    /// <summary>结束浮空状态</summary>
    private void FloatEnd()
    {
        // A dead player keeps its current pose; no movement state is restored.
        if (dead)
        {
            return;
        }

        // The skill-show animation owns the animator, so the float end is dropped rather than
        // switching to sprint mid-show.
        if (eAnimatorState == Enum_PlayerAnimatorState.skillShow)
        {
            Debug.LogError("在技能展示动作中，发生了意外操作");
            return;
        }

        eMoveState = Enum_PlayerMoveState.sprint;
        // The capsule is restored to full height before the sprint animation, so collisions match
        // the standing pose again.
        LongTheCapsule();
        // While attacking, the attack animation keeps control; AttackEnd or SheathEnd moves back
        // to sprint later.
        if (!bAttack)
        {
            AnimatorSprint();
        }
        eLegState = Enum_LegOnlyLayerState.idle;
        playerAnimator.SetInteger("iLegOnlyLayerState", (int)eLegState);
        // Any move command saved while floating is replayed only after the state is back to sprint
        // and the leg layer is idle.
        DoSavedAnimator_moveEnd();
    }
    #endregion
    #region 攻击动画指令

    #region 单独的攻击结束和收刀结束
    /// <summary>攻击动画结束</summary>
    public void AttackEnd()
    {
        if (bDead)
        {
            return;
        }
        if (!bAttack)
        {
            return;
        }

        // A crouch attack is ended along its own path, so this general handler ignores it.
        if (eAttackState == Enum_AttackState.crouchAttack)
        {
            return;
        }
        // A registered callback that returns true takes over the end of the attack, and all the
        // logic below is skipped.
        if (AttackEnd_Callback != null && AttackEnd_Callback())
        {
            return;
        }

        SheathBlade();
 
        // The saved command picks what follows the attack: None goes back to movement, Attack
        // chains the combo, and any other saved swipe is replayed.
        if (eSavedAnimatorCommond_attackEnd == SwipeDir.None)
        {
            bAttack = false;

            // Only ground lanes play the attackEnd animation; in a jump the state waits for the
            // sheath to finish before the jump pose takes over.
            switch (eMoveState)
            {
                case Enum_PlayerMoveState.sprint:
                case Enum_PlayerMoveState.left:
                case Enum_PlayerMoveState.right:
                    DrawBlade();
                    eAnimatorState = Enum_PlayerAnimatorState.attackEnd;
                    playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
                    break;

                case Enum_PlayerMoveState.jump:
                case Enum_PlayerMoveState.jumpDown://等收刀后转跳跃状态
                    Debug.Log("AttackEnd中发现已起跳……" + eMoveState);
                    break;

                default:
                    Debug.Log("AttackEnd中错误的状态……" + eMoveState);
                    break;
            }
        }
        else if (eSavedAnimatorCommond_attackEnd == SwipeDir.Attack)
        {
            // The saved Attack is cleared before chaining, so one buffered input triggers only one
            // follow-up; bAttack stays true.
            eSavedAnimatorCommond_attackEnd = SwipeDir.None;
            ContinueAttack();
        }
        else
        {
            // bAttack is cleared first so the replayed command runs as a normal non-attack action.
            bAttack = false;
            DoSavedAnimator_attackEnd();
        }

    }
    /// <summary>收刀动画结束</summary>
    public void SheathEnd()
    {
        if (bDead)
        {
            return;
        }

        if (eAnimatorState == Enum_PlayerAnimatorState.skillShow)
        {
            Debug.LogError("在技能展示动作中，发生了意外操作");
            return;
        }

        SheathBlade();
        // If a new attack began before the sheath animation ended, that attack keeps the animator
        // and sprint is not forced.
        if (bAttack)
        {
            Debug.Log("SheathEnd中处于攻击状态……" + eMoveState);
            return;
        }
        else
        {
            switch (eMoveState)
            {
                case Enum_PlayerMoveState.sprint:
                case Enum_PlayerMoveState.left:
                case Enum_PlayerMoveState.right:
                    AnimatorSprint();
                    break;

                case Enum_PlayerMoveState.jump:
                case Enum_PlayerMoveState.jumpDown:
                    Debug.Log("SheathEnd中发现已起跳……" + eMoveState);
                    break;

                default:
                    Debug.Log("SheathEnd中错误的状态……" + eMoveState);
                    break;
            }
        }
    }
    #endregion
    #endregion

    public void HeroShowEnd()
    {
        AnimatorIdle();
    }

    #region 角色击杀处理函数

    public void KillEnemy_Callback(Enum_EnemyType enemyType)
    {
        // Every kill is counted; anger is added only in armor, and combat and score are added only
        // in endless mode.
        playerCount.KillEnemy(enemyType);
        if (bArmor)
        {
            AddAnger(iKillEnemyAddAnger, true);
        }
        //无尽模式
        if (ConstValue.isEndless)
        {
            AddCombat();
            AddScore(enemyType);
        }
    }
    #endregion
    #region 角色清除障碍信息

    public void ClearZhangai(bool clearEnemy)
    {
        playerView.Revive(clearEnemy);
    }

    #endregion
    #region 死亡之后

    public void ActionAfterDead(List<object> nothing)
    {
        // Unity overloads == for destroyed objects, so this reports a callback that reaches a
        // destroyed manager.
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
    }

    /// <summary>
    /// Unlike ActionAfterDead, this variant also tells the view to run its after-death handling,
    /// passing false.
    /// </summary>
    public void ActionAfterDead_noWave(List<object> nothing)
    {
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
        playerView.ActionAfterDead(false);
    }

    #endregion
    #region 外界模型加载

    public void LoadAttackEffect(int iAttack)
    {
        // Effects load only during an attack, so an animation event that fires late after the
        // attack has ended spawns nothing.
        if (!bAttack)
        {
            return;
        }
        Transform tranEffect;
        // The effect name is the role prefix plus the attack index plus "_1"; for example TuoShen
        // with iAttack 2 loads "tuoshen2_1". Any role that is not one of the first three uses the
        // shuishen prefix.
        if (GodBLL.roleTypeInGame == RoleData.RoleType.HuoYanShen)
        {
            tranEffect = EffectManager.LoadEffect("huoshen" + iAttack.ToString() + "_1", transform);
        }
        else if (GodBLL.roleTypeInGame == RoleData.RoleType.GuangHuiShen)
        {
            tranEffect = EffectManager.LoadEffect("guanghui" + iAttack.ToString() + "_1", transform);
        }
        else if (GodBLL.roleTypeInGame == RoleData.RoleType.TuoShen)
        {
            tranEffect = EffectManager.LoadEffect("tuoshen" + iAttack.ToString() + "_1", transform);
        }
        else
        {
            tranEffect = EffectManager.LoadEffect("shuishen" + iAttack.ToString() + "_1", transform);
        }
        // The effect is parented to the player and its local transform is reset, so it follows the
        // player, faces along the player's forward axis and has unit scale.
        tranEffect.localPosition = Vector3.zero;
        tranEffect.localRotation = Quaternion.LookRotation(Vector3.forward);
        tranEffect.localScale = Vector3.one;
    }

    public void LoadDeadShockWaveEffect()
    {
        // The shock wave is parented to the player's parent rather than the player, so it stays
        // where the death happened.
        Transform effTran = EffectManager.LoadEffect("DeadShockWave", transform.parent);
        Vector3 effV3Pos = transform.localPosition;
        // The height is kept at 0.1 or more; for example y 0 becomes 0.1, while y 0.5 is kept.
        if (effV3Pos.y <= 0.1f)
        {
            effV3Pos.y = 0.1f;
        }
        effTran.localPosition = effV3Pos;
        effTran.localRotation = Quaternion.identity;
    }
    #endregion


    #region 物品碰撞
    #region 角色碰撞
    /// <summary>心本体减少1滴血，心方块，心碎片</summary>
    /// <param name="HitHeart"></param>
    public void BeHit(int HitHeart)
    {
        // Damage is subtracted with no lower bound; for example iHeart 1 hit by 2 gives -1, which
        // still goes to DoDead.
        iHeart -= HitHeart;
        if (iHeart <= 0)
        {
            DoDead();
        }
    }
    #endregion
    #region 碰撞的响应
    /// <summary>玩家碰撞响应</summary>
    public void OnItemCollider(ItemNode item, ItemTrigger trigger)
    {
        // This flag starts true and is checked with isDestroyAfterTrigger at the end of the
        // method.
        bool bDestroy = true;

        #region 道具数量统计
        // Every item with a real ID is counted, before any type-specific handling and whether or
        // not it later hurts the player.
        if (item.itemID != Enum_ItemID.None)
        {
            playerCount.AddItemNum(item.itemID);
        }
        #endregion

        switch (item.type)
        {
            case Enum_ItemType.ZhangAi:
            case Enum_ItemType.Other:
            case Enum_ItemType.ZhangAi_Gesture:
                {
                    // In HuanJing view, touching an obstacle leaves that view instead of doing
                    // damage. The break only leaves the switch, so the reward flags below still
                    // apply.
                    if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
                    {
                        GameRootBLL.ins.QuitHuanJing();
                        break;
                    }
                    bool beHurt = false;
                    // Bit 0x1 of iEffect marks the obstacle as harmful; when it is clear, a
                    // contact can still change lanes but takes no heart.
                    if ((trigger.iEffect & 0x1) != 0)
                    {
                        beHurt = true;
                    }
                    //直接伤害
                    if (trigger.type == Enum_ItemTriggerType.Hurt || trigger.type == Enum_ItemTriggerType.HurtOrDisappear)
                    {
                        // This is stored before the damage checks, so the revive logic can read
                        // whether the lane should change for this hit.
                        isChangeRoadAfterRevive = trigger.isChangeRoadAfterRevive;
                        #region 碰撞检测 和 处理
                        // A directly hurting obstacle skips the side-entry geometry: immunity only
                        // sends the item flying, otherwise damage is applied at once.
                        if (trigger.isDirectlyHurt)//端刀、掷石、伊吹
                        {
                            if (IsImmunity())
                            {
                                AfterCollider(item, trigger);
                                break;
                            }
                            if (beHurt)
                            {
                                enumDeadReason = Enum_DeadReason.ColliderItem;
                                strDeadItemName = item.strPrefabName;
                                bool bChange = ChangeHeart(item.iHurtNum);
                                // AfterCollider runs only when ChangeHeart reports a change, so a
                                // hit that deals no damage leaves the item's triggers active.
                                if (bChange)
                                {
                                    AfterCollider(item, trigger);
                                }
                            }
                            break;
                        }
                        #region 需要判断侧入（角色体验）的情况
                        //判定与碰撞方向的相对位置
                        Vector3 wallCenter = trigger.collider.bounds.center;
                        Vector3 wallExtents = trigger.collider.bounds.extents;

                        //相对于碰撞体朝向的坐标轴，计算其它碰撞体的位置
                        Vector3 dir = wallCenter - transform.position;
                        // dir is projected onto the player's own forward and right axes:
                        // relativePosForward above 0 means the obstacle center is ahead, and
                        // relativePosRight above 0 means it is to the right.
                        float relativePosForward = Vector3.Dot(dir, transform.forward.normalized);
                        float relativePosRight = Vector3.Dot(dir, transform.right.normalized);

                        bool bUnderFoot = false;
                        // A center level with or behind the player counts as under foot, which
                        // never causes a frontal hit.
                        if (relativePosForward <= 0)
                        {
                            bUnderFoot = true;
                        }

                        // A frontal hit is possible when the player is not changing lanes, or is
                        // changing lanes away from the obstacle's side (moving left with the
                        // obstacle on the right, or moving right with it on the left).
                        if ((eMoveState != Enum_PlayerMoveState.left && eMoveState != Enum_PlayerMoveState.right) ||
                            (eMoveState == Enum_PlayerMoveState.left && relativePosRight > 0) ||
                            (eMoveState == Enum_PlayerMoveState.right && relativePosRight < 0))
                        {
                            if (!bUnderFoot)
                            {
                                if (beHurt)
                                {
                                    if (IsImmunity())
                                    {
                                        AfterCollider(item, trigger);
                                        break;
                                    }
                                    enumDeadReason = Enum_DeadReason.ColliderItem;
                                    strDeadItemName = item.strPrefabName;
                                    bool bChange = ChangeHeart(item.iHurtNum);
                                    if (bChange)
                                    {
                                        AfterCollider(item, trigger);
                                    }
                                }
                            }
                        }
                        else //此处必然是left或right
                        {
                            // Here the player is moving toward the obstacle's side, so the code
                            // decides whether the contact came from the front or the side.
                            bool bChangeRoad = true;
                            // The dot of world forward with the player's forward tells which world
                            // axis the player faces: about 0 means facing along x, about 1 in size
                            // means facing along z. x1 becomes the obstacle's half depth along the
                            // player's forward axis, and x2 its half width across it.
                            float value = Vector3.Dot(Vector3.forward, transform.forward.normalized);
                            float x1 = 0f, x2 = 0f;
                            if (Mathf.Abs(value) < 0.01)
                            {
                                x1 = wallExtents.x;
                                x2 = wallExtents.z;
                            }
                            else if (Mathf.Abs(value) > 0.99)
                            {
                                x1 = wallExtents.z;
                                x2 = wallExtents.x;
                            }
                            else
                            {
                                // For a diagonal facing, x1 and x2 stay 0, so the raw center
                                // distances are compared.
                                Debug.Log("Error，非标准的角度，角色的朝向不在x方向或者y方向上");
                            }
                            // The edge gaps are compared: for example forward 2 minus x1 0.5 gives
                            // 1.5 and |right| 1 minus x2 0.5 gives 0.5, so 1.5 > 0.5 counts as a
                            // frontal hit; with forward 0.6 the gap 0.1 is smaller and the player
                            // bounces back a lane.
                            if (!bUnderFoot && ((relativePosForward - x1) > (Mathf.Abs(relativePosRight) - x2)))
                            {
                                bChangeRoad = false;
                            }
                            if (bChangeRoad)
                            {
                                // A side clip pushes the player back the other way: moving left
                                // adds a right command, and moving right adds a left command.
                                if (eMoveState == Enum_PlayerMoveState.left)
                                {
                                    AddCommand(CommandRight);
                                }
                                else if (eMoveState == Enum_PlayerMoveState.right)
                                {
                                    AddCommand(CommandLeft);
                                }
                                else
                                {
                                    Debug.Log("OnItemCollider中的逻辑错误");
                                }
                            }
                            else
                            {
                                if (IsImmunity())
                                {
                                    AfterCollider(item, trigger);
                                    break;
                                }
                                if (beHurt)
                                {
                                    enumDeadReason = Enum_DeadReason.ColliderItem;
                                    strDeadItemName = item.strPrefabName;
                                    bool bChange = ChangeHeart(item.iHurtNum);
                                    if (bChange)
                                    {
                                        AfterCollider(item, trigger);
                                    }
                                }
                            }
                        }
                        #endregion
                        #endregion
                    }
                }
                break;
            case Enum_ItemType.Enemy:
                switch (trigger.type)
                {
                    case Enum_ItemTriggerType.Attack://普通攻击
                        // Only an armored player auto-attacks. The enemy is registered with
                        // attackManager first so CanAttack can judge it, and an active power-up
                        // stops the extra attack command.
                        if (bArmor)
                        {
                            attackManager.AddEnemy(item);
                            if (attackManager.CanAttack(item))
                            {
                                if (!playerBuff.bPowerUp)
                                {
                                    AddCommand(CommandAttack);
                                }
                            }
                        }
                        break;

                    case Enum_ItemTriggerType.DestroyEnemy://当角色没穿上铠甲时也要检测敌人撞击角色——killColider
                        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
                        {
                            GameRootBLL.ins.QuitHuanJing();
                            break;
                        }
                        // Armor or immunity turns the contact into a strike on the enemy;
                        // otherwise the enemy's iHurtNum is taken from the player's hearts.
                        if (bArmor || IsImmunity())
                        {
                            attackManager.ExecuteStrike(item);
                        }
                        else
                        {
                            bool bChange = ChangeHeart(item.iHurtNum);
                        }
                        break;
                    case Enum_ItemTriggerType.BossActive:
                        if (BasicBoss.ins != null)
                        {
                            BasicBoss.ins.ActiveBoss();
                        }
                        break;
                    case Enum_ItemTriggerType.JumpOut://伏兵-跃出
                        // An ambush appears when it has no condition, or when its condition
                        // matches the armor state (QingJia needs no armor, ZhongJia needs armor).
                        if ((item.enemyShowCondition == Enum_EnemyShowCondition.None) ||
                            (item.enemyShowCondition == Enum_EnemyShowCondition.QingJia && !bArmor) ||
                            (item.enemyShowCondition == Enum_EnemyShowCondition.ZhongJia && bArmor))
                        {
                            item.scriptEnemyAction.OnAppear();
                        }
                        else
                        {
                            // A hidden ambush is recycled, and the method returns at once, so the
                            // reward flags, the destroy step and CheckDaoJuEffect below are all
                            // skipped.
                            item.AddToBuffer();
                            return;
                        }
                        break;
                }
                break;
            case Enum_ItemType.Collider:
                ColliderEvent(item, trigger);
                break;
            case Enum_ItemType.JinBi:
                switch (item.itemID)
                {
                    case Enum_ItemID.XiaoJinBi:
                    case Enum_ItemID.ZhongJinBi:
                    case Enum_ItemID.DaJinBi:
                        // Coin, energy and gem pickups only play an effect at the heart anchor and
                        // a sound here; the actual amounts come from the iEffect bits below.
                        EffectManager.LoadEffect("Eff_Role_Eatglod", GetGuadian_Heart(), new Vector3(0, 0, 0), Quaternion.identity, Vector3.one);
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_EatCoin);
                        break;
                    case Enum_ItemID.XiaoNengLiangDou:
                    case Enum_ItemID.ZhongNengLiangDou:
                    case Enum_ItemID.DaNengLiangDou:
                        EffectManager.LoadEffect("Eff_Role_EatEnergy", GetGuadian_Heart(), new Vector3(0, 0.3f, 0), Quaternion.identity, Vector3.one);
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_EatEnergy);
                        break;
                    case Enum_ItemID.xiaozuanshi://特殊道具
                    case Enum_ItemID.zuanshi_5:
                    case Enum_ItemID.zuanshi_100:
                        EffectManager.LoadEffect("Eff_Role_Eatglod", GetGuadian_Heart(), new Vector3(0, 0, 0), Quaternion.identity, Vector3.one);
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_EatCoin);
                        // xiaozuanshi shows the single-gem banner, and both other gem IDs show the
                        // zuanshi_5 banner.
                        if (item.itemID == Enum_ItemID.xiaozuanshi)
                        {
                            GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor(Enum_Effect_DanMu_UI.Eff_DanMu_Center_zuanshi_1.ToString(),
                                new Vector3(0, 0, 0), new Vector3(1, 1, 1), UIAnchor.Side.Center);
                        }
                        else
                        {
                            GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor(Enum_Effect_DanMu_UI.Eff_DanMu_Center_zuanshi_5.ToString(),
                                new Vector3(0, 0, 0), new Vector3(1, 1, 1), UIAnchor.Side.Center);
                        }

                        break;
                    case Enum_ItemID.huanledian:
                        EffectManager.LoadEffect("Eff_Role_Eatglod", GetGuadian_Heart(), new Vector3(0, 0, 0), Quaternion.identity, Vector3.one);
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_EatCoin);
                        GameMainBLL.ins.uiRootBLL.HuanLe_Draw_XueGao(1);
                        break;
                }
                break;
            case Enum_ItemType.DaoJu:
                switch (item.itemID)
                {
                    case Enum_ItemID.TouZi:
                        EffectManager.LoadEffect("Eff_Role_EatEnergy", GetGuadian_Heart(), new Vector3(0, 0.3f, 0), Quaternion.identity, Vector3.one);
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_EatEnergy);
                        // Each die picked up adds one draw to ChouJiangBLL.
                        ChouJiangBLL.iChouJiangTime++;
                        break;
                    case Enum_ItemID.huanle05bei:
                        GameMainBLL.ins.uiRootBLL.HuanLe_AddBeiShu(0.5f);
                        break;
                    case Enum_ItemID.yincangjiangli:
                        GameMainBLL.ins.isEatLiBao = true;
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EatItem);
                        break;
                    case Enum_ItemID.shoushilibao:
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EatItem);
                        if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null)
                        {
                            GameMainBLL.ins.uiRootBLL.Gesture_GetLiBao(item.iItemValue);
                        }
                        break;
                }
                break;
            case Enum_ItemType.Activity_Word:
                // The item's iItemValue, turned into a string, is the key of the activity word
                // whose count goes up by one.
                GodBLL.publicData.Activity_ChangeWordNum(item.iItemValue.ToString(), 1);
                EffectManager.LoadEffect("Eff_Role_EatEnergy", GetGuadian_Heart(), new Vector3(0, 0.3f, 0), Quaternion.identity, Vector3.one);
                GameMainBLL.ins.uiRootBLL.ActiveCharacterShow();
                break;
            case Enum_ItemType.Arrow:
                GameMainBLL.ins.uiRootBLL.QTE_EatArrow(item);
                break;

        }

        // Bit 16 adds energy and starts the energy fly animation; bits 64 and 128 add money and
        // gems; bit 4 adds the item's endless score, but only in endless mode. Several bits can be
        // set on one trigger.
        if ((trigger.iEffect & 16) != 0)
        {
            AddEnergy(item);
            item.EnergyFly();
        }

        if ((trigger.iEffect & 64) != 0)
        {
            AddMoney(item);
        }

        if ((trigger.iEffect & 128) != 0)
        {
            AddGem(item);
        }

        if ((trigger.iEffect & 4) != 0 && ConstValue.isEndless)
        {
            GodBLL.curEndlessData.iScore += item.iEndlessScore;
        }

        // The item goes back to the buffer only when its trigger asks for it.
        if (trigger.isDestroyAfterTrigger && bDestroy)
        {
            item.AddToBuffer();
        }
        // Prop effects are checked after all other handling; OnItemColliderExit removes them
        // through CheckAndRemoveDaoJuEffect.
        CheckDaoJuEffect(item, trigger);
    }
    #endregion
    #region 碰撞结束的退出
    /// <summary>玩家碰撞响应结束</summary>
    public void OnItemColliderExit(ItemNode item, ItemTrigger trigger)
    {
        CheckAndRemoveDaoJuEffect(item, trigger);
    }
    #endregion
    #endregion

    #region 吃到各种东西的响应

    /// <summary>当点击刚form确认的时候……取消打断和打断协程</summary>
    public void ClickNengliangOK()
    {
        // -1 means no unequip timer; a pending one is cancelled and bArmoring is cleared, so the
        // full energy below can equip the armor again.
        if (iKeyUnEquip != -1)
        {
            TimeCounter.ClearTimeData(iKeyUnEquip);
            iKeyUnEquip = -1;
            bArmoring = false;
        }

        // Adding iMaxEnergy always fills the bar through the clamp, whatever the current value.
        AddEnergy(iMaxEnergy);
    }
    public void AddEnergy(float delta)
    {
        // This counter goes up once per call, whatever the size of delta.
        ConstValue.i_NengLiangDou_Num++;
        iEnergy += delta;
        // The value is clamped to 0..iMaxEnergy; for example 90 + 20 with a maximum of 100 gives
        // 100, which reaches the equip check.
        iEnergy = Mathf.Clamp(iEnergy, 0, iMaxEnergy);

        // Armor is equipped only when the bar is exactly full and no armor is worn or being put
        // on, so it is not triggered twice.
        if (iEnergy == iMaxEnergy && !bArmor && !bArmoring)
        {
            EquipArmor_Root();
        }
        // After the clamp the bound check passes, so subscribers get the new value on each call;
        // the last argument is 0.
        if (iEnergy <= iMaxEnergy && OnNengLiangChange != null)
        {
            OnNengLiangChange(iEnergy, iMaxEnergy, 0);
        }
    }

    private void AddMoney(ItemNode item)
    {
        // The double-coin buff doubles the item value before any mode handling, so in endless mode
        // both totals get the doubled amount.
        int iMoney = item.iItemValue;
        if (playerBuff.bDoubleCoin)
        {
            iMoney *= 2;
        }
        int iMul = 1;
        // Stage modes add money only to the stage total. The two endless modes add it to the saved
        // public coins as well as the stage total, and use the endless score multiple. Any other
        // mode adds no money but still gains the score below.
        switch (ConstValue.attrStageMode)
        {
            case Enum_StageMode.普通关卡:
            case Enum_StageMode.寻宝模式:
            case Enum_StageMode.答题模式:
            case Enum_StageMode.教学模式:
            case Enum_StageMode.手势模式:
                {
                    GameMainBLL.ins.iStageMoney.attrValue += iMoney;

                    GodBLL.ins.anchorRT.DrawJinBi();
                    break;
                }
            case Enum_StageMode.无尽模式:
            case Enum_StageMode.欢乐无尽:
                {
                    GodBLL.publicData.attrJinBi += iMoney;
                    GodBLL.ins.anchorRT.DrawJinBi();


                    GameMainBLL.ins.iStageMoney.attrValue += iMoney;
                    GodBLL.ins.anchorRT.DrawJinBi();

                    iMul = ConstValue.attrEndlessScoreMultiple;
                    break;
                }
        }

        // The score gain is the fixed iNSNS_MoneySocre times the multiple, not the coin value; for
        // example a constant of 10 with a multiple of 3 adds 30.
        GameMainBLL.ins.iStageScore.attrValue += iNSNS_MoneySocre * iMul;
    }

    private void AddGem(ItemNode item)
    {
        int iGem = item.iItemValue;
        // Stage modes add gems only to the stage total; the endless modes also add them to the
        // saved public GouYu. Any other mode adds nothing.
        switch (ConstValue.attrStageMode)
        {
            case Enum_StageMode.普通关卡:
            case Enum_StageMode.寻宝模式:
            case Enum_StageMode.答题模式:
            case Enum_StageMode.教学模式:
            case Enum_StageMode.手势模式:
                {
                    GameMainBLL.ins.iStageGem.attrValue += iGem;

                    GodBLL.ins.anchorRT.DrawGouYu();
                    break;
                }
            case Enum_StageMode.无尽模式:
            case Enum_StageMode.欢乐无尽:
                {
                    GodBLL.publicData.attrGouYu += iGem;
                    GodBLL.ins.anchorRT.DrawJinBi();

                    GameMainBLL.ins.iStageGem.attrValue += iGem;
                    GodBLL.ins.anchorRT.DrawGouYu();
                    break;
                }
        }
    }

    private void AddEnergy(ItemNode item)
    {
        // An armored player takes the item's iItemValueZ, and an unarmored one takes iItemValue.
        int iEnergy = bArmor ? item.iItemValueZ : item.iItemValue;
        // The shift doubles the value when the double-energy buff is on; for example 5 becomes 10.
        int iTempEnergy = playerBuff.bDoubleEnergy ? iEnergy << 1 : iEnergy;
        AddEnergy(iTempEnergy);

        int iMul = 1;
        // Only 无尽模式 uses the endless score multiple here; 欢乐无尽 keeps a multiple of 1, unlike in
        // AddMoney.
        switch (ConstValue.attrStageMode)
        {
            case Enum_StageMode.无尽模式:
                {
                    iMul = ConstValue.attrEndlessScoreMultiple;
                    break;
                }
        }

        GameMainBLL.ins.iStageScore.attrValue += iNSNS_EnergyScore * iMul;
    }

    private void AfterCollider(ItemNode item, ItemTrigger trigger)
    {
        // Triggers are hidden first, so one item cannot hit the player again while it flies or
        // stays in the scene.
        item.HideTriggers();

        // The bLarger buff makes a struck item burst into money.
        if (playerBuff.bLarger)
        {
            item.BurstMoneyBySkill();
        }

        // Hurt triggers always send the item flying; any other trigger type flies only when bit 32
        // of iEffect is set.
        switch (trigger.type)
        {
            case Enum_ItemTriggerType.Hurt:
                trigger.ItemFly();
                break;
            default:
                if ((trigger.iEffect & 32) != 0)
                {
                    trigger.ItemFly();
                }
                break;
        }
    }
    #endregion


    #region  角色碰撞
    /// <summary>角色与敌方物体的碰撞（需要角色的完整性）</summary>
    public void SufferMelee(int iHurt)
    {
        // Immunity blocks melee damage fully; the result of ChangeHeart is not used here.
        if (IsImmunity())
        {
            return;
        }
        bool bChange = false;

        bChange = ChangeHeart(iHurt);
    }
    #endregion
    #region 角色胜利之后

    /// <summary>关闭移动输入、镜头</summary>
    private void StopCamera()
    {
        // The camera component is checked first because it may be unset; movement input is
        // disabled either way.
        if (playerCamera)
        {
            playerCamera.enabled = false;
        }
        SetPlayerInput(false);
    }

    /// <summary>玩家通关，且播放通关表演</summary>
    public void ShowWin(float delayTime)
    {
        // Movement stops and statistics are recorded before the win flags and coroutine, while
        // iHeart and the stage timer still hold their final values.
        ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove);
        SetCollectDataAfterWin();

        isWin = true;
        // Revive(true) is the same call used to clear obstacles, passing true, before the victory
        // animation plays.
        playerView.Revive(true);
        StopCamera();
        StartCoroutine(GameOverEvent(true, delayTime));

        // The animator state is set to VictoryShow before playing "win", so animation callbacks
        // that check the state see the victory show.
        this.eAnimatorState = Enum_PlayerAnimatorState.VictoryShow;
        playerAnimator.Play("win");
    }

    /// <summary>设置 赢的时候统计的数据</summary>
    private void SetCollectDataAfterWin()
    {
        // Hearts lost decide the counts: for example iMaxHeart 3 and iHeart 3 adds both the
        // full-HP and the lose-one-HP counts, while iHeart 2 adds only the lose-one-HP count.
        int iLoseHp = iMaxHeart - iHeart;
        if (iLoseHp <= 0)
        {
            this.playerCount.AddOtherCount(CollectData.Enum_CountType.FullHpClearStageTime, 1);
        }
        if (iLoseHp <= 1)
        {
            this.playerCount.AddOtherCount(CollectData.Enum_CountType.LoseOneHpClearStageTime, 1);
        }

        // The stage time is read, truncated to whole units, before the stage timer is stopped.
        this.playerCount.AddOtherCount(CollectData.Enum_CountType.StageClearTime, (int)(GameMainBLL.ins.uiRootBLL.fTimeGame_stage));
        GameMainBLL.ins.StopStageTimeCounter();
    }

    #endregion

}

/*
 * Partial PlayerManager logic for a runner character. AdjustBaseData copies tuning values from a
 * scene AdjustData object into this class, BuffManager.ins and GameMainBLL.ins, and derives the
 * item-jump force and gravity from them. The other methods cover the role's equipment levels after
 * a revive, endless-mode distance and combo counting, the grow/shrink power-up, QTE pause and
 * resume, and the four-section jump that sets Physics.gravity per section. Mushroom jumps and lane
 * shifts register end callbacks that undo their own speed and input changes. The last methods run
 * the victory sequence through to OnGameOver.
 */
using UnityEngine;
using dradevan.Tools;
using GameRanking;
using System.Collections.Generic;
using Debug = dradevan.Tools.Debug;

public partial class PlayerManager : MonoBehaviour {
    // 数据调整
    private void AdjustBaseData() {
        // Reads the first AdjustData component found in the scene. If there is none, every field
        // below keeps its current value.
        AdjustData adj = FindObjectOfType<AdjustData>();
        if(adj != null) {
            fSubEnergyDeltaTime = adj.fSubEnergyDeltaTime;
            iSubEnergyNum = adj.iSubEnergyNum;
            iMaxEnergy = adj.iMaxEnergy;

            fAddSpeedDeltaTime = adj.fAddSpeedDeltaTime;
            // AddRange appends rather than replaces, so each call adds the adjusted speeds after
            // whatever listAddSpeed already holds.
            listAddSpeed.AddRange(adj.listAddSpeed);

            BuffManager.ins.fItemSpeedUpTime = adj.fSpeedUpTime;
            BuffManager.ins.fItemWuDiTime = adj.fWuDiTime;
            BuffManager.ins.fItemDoubleEnergyTime = adj.fDoubleEnergyTime;
            BuffManager.ins.fItemCiTieTime = adj.fCiTieTime;
            fStateTimeAfterBianShen = adj.fStateTimeAfterBianShen;
            BuffManager.ins.fGradually_PowerUp = adj.fGradually_PowerUp;

            iItemAddAnger = adj.iItemAddAnger;
            iKillEnemyAddAnger = adj.iKillEnemyAddAnger;
            BuffManager.ins.fItemWuDiEndTime = adj.fWuDiEndTime;
            iAngerItemAddEnergy = adj.iAngerItemAddEnergy;
            fEndlessModelStartTime = adj.fTimeGame_Endless_Final;

            int iIndex = ConstValue.iStageIndex;
            // The stage speed defaults to 30 and is capped at 30. With listStageMaxSpeed = [20,
            // 45] and stage index 1, the result is Min(45, 30) = 30. Index 0 gives 20, and an
            // index past the list end leaves 30.
            iStageMaxSpeed = 30;
            if(iIndex < adj.listStageMaxSpeed.Count) {
                iStageMaxSpeed = adj.listStageMaxSpeed[iIndex];
                iStageMaxSpeed = Mathf.Min(iStageMaxSpeed, 30);
            }

            lstBurstMoney = new MoneyMinMax[adj.listBurstMoney.Count];
            for(int i = 0; i < adj.listBurstMoney.Count; i++) {
                string strMoney = adj.listBurstMoney[i];
                // Each entry is a "min,max" pair split on the comma. int.Parse throws on
                // non-numeric text, and an entry with no comma has no array[1], so the indexing
                // throws.
                string[] array = strMoney.Split(',');
                lstBurstMoney[i].iMinMoney = int.Parse(array[0]);
                lstBurstMoney[i].iMaxMoney = int.Parse(array[1]);
            }

            fCombatInterval_A = adj.fCombatInterval_A;
            fCombatInterval_B = adj.fCombatInterval_B;

            for(int i = 0; i < adj.listEnemyScore.Count; i++) {
                // The list position is cast to the adjust enum and translated to the runtime enemy
                // type, so the order of listEnemyScore must follow Enum_EnemyTypeInAdjust.
                lstEnemyScore[TranslateType((dradevan.Item.Enum_EnemyTypeInAdjust)i)] = adj.listEnemyScore[i];
            }

            iCombat_Max = adj.iCombat_Max;
            fDis_ItemJump = adj.fDis_ItemJump;
            fHeight_ItemJump = adj.fHeight_ItemJump;
            fTime_ItemJump = adj.fTime_ItemJump;
            fSpeedH_ItemHMove = adj.fSpeedH_ItemHMove;
            //计算蘑菇弹跳高度为fHeight_ItemJump时的重力
            float fSpeed = fHeight_ItemJump / fTime_ItemJump * 2f;
            fForce_ItemJump = fSpeed * 1f / 0.02f;//计算这个力需要注意一点，经过fTime_ItemJump时间后，角色到达最高点，速度为0，则在前0.02s中，速度由initV=fSpeed_ItemJump逐渐变化为0
            // The item jump climbs fHeight_ItemJump in fTime_ItemJump under constant deceleration,
            // so the launch speed is twice the average speed. For height 2 and time 0.5: fSpeed =
            // 8, force = 8 / 0.02 = 400 and gravity = -8 / 0.5 = -16, which brings the speed to 0
            // at the top after 0.5 s.
            fGrav_ItemJump = -fSpeed / fTime_ItemJump;

            iEndlessReviveTime = adj.iEndlessReviveTime;
            fJieLi_PreTime = adj.fJieLi_PreTime;
            GameMainBLL.ins.fJieLi_CreateRoleDis = adj.fJieLi_CreateRoleDis;
            GameMainBLL.ins.fStartJieLiDis = adj.fJieLi_AnimatorJieLiDis;
            fJieLi_TimeScale = adj.fJieLi_TimeScale;
            fJieLi_CameraTime_StartJieLi = adj.fJieLi_CameraTime_StartJieLi;
            fJieLi_CameraStop_AfterStart = adj.fJieLi_CameraStop_AfterStart;
            fJieLi_CameraTime_ForJiZhang = adj.fJieLi_CameraTime_ForJiZhang;
            fJieLi_CameraTime_EndJieLi = adj.fJieLi_CameraTime_EndJieLi;

            BuffManager.ins.fSpeedQTE = adj.fSpeedQTE;
            BuffManager.ins.fTimeBeStunned = adj.fTimeBeStunned;

            BuffManager.ins.fSpeedGestureBase = adj.fSpeedGestureBase;
            fGestureTotalTime = adj.fGestureTotalTime;

            BuffManager.ins.fSpeedLow = adj.fSpeedLow;
            BuffManager.ins.fTimeReduceSpeed = adj.fTimeReduceSpeed;

            iNSNS_MoneySocre = adj.iNSNS_MoneySocre;
            iNSNS_EnergyScore = adj.iNSNS_EnergyScore;
        }
    }

    /// <summary>
    /// Maps the tuning-table enemy enum to the runtime one. Only Human1 and Human2 are mapped; any
    /// other value logs an error and returns None.
    /// </summary>
    private static dradevan.Item.Enum_EnemyType TranslateType(dradevan.Item.Enum_EnemyTypeInAdjust eType) {
        switch(eType) {
            case dradevan.Item.Enum_EnemyTypeInAdjust.Human1:
                return dradevan.Item.Enum_EnemyType.Human1;
            case dradevan.Item.Enum_EnemyTypeInAdjust.Human2:
                return dradevan.Item.Enum_EnemyType.Human2;
            default:
            Debug.LogError("未赋值的敌人类型");
                return dradevan.Item.Enum_EnemyType.None;
        }
    }

    // 与角色相关=================================================================
    private void SetPlayerMaxHeart() {
        // Reads max hearts from the weapon table. A role name value of 0 gives row type (0 + 1) *
        // 100 + 2 = 102. The camail level is shifted to a zero-based index and column 7 is parsed
        // as an int.
        int iLevel = GetRoleLevelCamail();
        int roleNameValue = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
        int roleType = (roleNameValue + 1) * 100 + 2;//铠甲在3系
        string HeartString = GodBLL.publicData.GetWeaponData(roleType, iLevel - 1, 7);
        iMaxHeart = int.Parse(HeartString);
    }
    /// <summary>
    /// The level depends on how the player came back. Primeval reads the saved role data,
    /// NoumenonRevive uses bestRoleData as is, and ChangeRevive grants one extra level capped at
    /// the maximum (level 4 of max 5 returns 5, level 5 returns 5). Any other revive type logs an
    /// error and returns -1.
    /// </summary>
    public int GetRoleLevel() {
        switch(eReviveType) {
            case Enum_PlayerReviveType.Primeval:
            return GodBLL.roleData[(int)GodBLL.roleTypeInGame].level;
            case Enum_PlayerReviveType.NoumenonRevive:
            return bestRoleData.iLevel;
            case Enum_PlayerReviveType.ChangeRevive:
            if(bestRoleData.iLevel < bestRoleData.iLevelMax) {
                return bestRoleData.iLevel + 1;
            } else {
                return bestRoleData.iLevel;
            }
        }
        Debug.LogError("严重bug，请通知程序员");
        return -1;
    }
    /// <summary>
    /// Same revive-type rules as GetRoleLevel, applied to the weapon level and its maximum.
    /// </summary>
    public int GetRoleLevelWeapon() {
        switch(eReviveType) {
            case Enum_PlayerReviveType.Primeval:
            return GodBLL.roleData[(int)GodBLL.roleTypeInGame].levelWeapon;
            case Enum_PlayerReviveType.NoumenonRevive:
            return bestRoleData.iLevelWeapon;
            case Enum_PlayerReviveType.ChangeRevive:
            if(bestRoleData.iLevelWeapon < bestRoleData.iLevelWeaponMax) {
                return bestRoleData.iLevelWeapon + 1;
            } else {
                return bestRoleData.iLevelWeapon;
            }
        }
        Debug.LogError("严重bug，请通知程序员");
        return -1;
    }
    /// <summary>
    /// Same revive-type rules as GetRoleLevel, applied to the camail level. SetPlayerMaxHeart uses
    /// this value to pick the heart value.
    /// </summary>
    public int GetRoleLevelCamail() {
        switch(eReviveType) {
            case Enum_PlayerReviveType.Primeval:
            return GodBLL.roleData[(int)GodBLL.roleTypeInGame].levelCamail;
            case Enum_PlayerReviveType.NoumenonRevive:
            return bestRoleData.iLevelCamail;
            case Enum_PlayerReviveType.ChangeRevive:
            if(bestRoleData.iLevelCamail < bestRoleData.iLevelCamailMax) {
                return bestRoleData.iLevelCamail + 1;
            } else {
                return bestRoleData.iLevelCamail;
            }
        }
        Debug.LogError("严重bug，请通知程序员");
        return -1;
    }
    /// <summary>
    /// Same revive-type rules as GetRoleLevel, applied to the shoes level and its maximum.
    /// </summary>
    public int GetRoleLevelShoes() {
        switch(eReviveType) {
            case Enum_PlayerReviveType.Primeval:
            return GodBLL.roleData[(int)GodBLL.roleTypeInGame].levelShoes;
            case Enum_PlayerReviveType.NoumenonRevive:
            return bestRoleData.iLevelShoes;
            case Enum_PlayerReviveType.ChangeRevive:
            if(bestRoleData.iLevelShoes < bestRoleData.iLevelShoesMax) {
                return bestRoleData.iLevelShoes + 1;
            } else {
                return bestRoleData.iLevelShoes;
            }
        }
        Debug.LogError("严重bug，请通知程序员");
        return -1;
    }
    private void Draw_attrSumDis() {
        // Redraws the distance display only when both the game main instance and its UI root
        // exist.
        if(GameMainBLL.ins != null) {
            if(GameMainBLL.ins.uiRootBLL != null) {
                GameMainBLL.ins.uiRootBLL.Draw_LuCheng();
            }
        }
    }

    private void UpdateSumDis_Endless(float fStraightDis_thisUpdate) {
        // While an active boss is present, the straight distance of this update is dropped
        // entirely: it is added neither to the total nor to the section total.
        if(BasicBoss.ins != null && BasicBoss.ins.bActive) {//boss出现当前段距离就不计了
            return;
        }
        attrSumStraightDis_F += fStraightDis_thisUpdate;
        Draw_attrSumDis();
        fSectionSumEndless += fStraightDis_thisUpdate;
    }

    /// <summary>
    /// Counts consecutive kills in endless mode only. The first hit starts the count at 1 and
    /// discards any pending skill delay.
    /// </summary>
    private void AddCombat() {
        if(!ConstValue.isEndless) {
            return;
        }
        if(iCombat == 0) {
            iCombat++;
            fLastCombatTime = Time.time;
            Debug.Log("连击数为" + iCombat);
            if(fTimeSkillDelay > 0) {
                fTimeSkillDelay = 0;
            }
            return;
        }
        // The allowed gap between hits is fCombatInterval_A while the combo is below iCombat_Show,
        // then fCombatInterval_B. Any pending fTimeSkillDelay extends this one window and is then
        // consumed.
        float fTime = fCombatInterval_B;
        if(iCombat < iCombat_Show) {
            fTime = fCombatInterval_A;
        }

        if(fTimeSkillDelay > 0) {
            fTime += fTimeSkillDelay;
            fTimeSkillDelay = 0;
        }

        // With iCombat_Show = 3 and interval A = 1, hits at 0, 0.5 and 0.9 s give a combo of 3 and
        // trigger ShowCombat(3, false). A hit arriving more than the window later restarts the
        // count at 1 instead.
        if(Time.time - fLastCombatTime > fTime) {
            iCombat = 1;
            fLastCombatTime = Time.time;
            return;
        } else {
            iCombat++;
            fLastCombatTime = Time.time;
            //当前连击数大于等于iCombat_Show时，连击显示
            if(iCombat >= iCombat_Show) {
                if(ShowCombat != null) {
                    bool _bEnd = false;
                    // Reaching exactly iCombat_Max marks the combo as finished. After the display
                    // call the count returns to 0 and the completed max-combo total in the endless
                    // data is incremented.
                    if(iCombat == iCombat_Max) {
                        _bEnd = true;
                    } else if(iCombat > iCombat_Max) {
                        Debug.LogError("连击数超过了上限");
                    }
                    ShowCombat(iCombat, _bEnd);
                    if(_bEnd) {//重置连击统计
                        iCombat = 0;
                        FinishMaxCombat();
                    }
                } else {
                    Debug.LogError("ShowCombat为空");
                }
            }
        }
    }



    /// <summary>
    /// Despite the name, this counts kills per enemy type in the current endless data, creating the
    /// entry at 1 on the first kill.
    /// </summary>
    private void AddScore(dradevan.Item.Enum_EnemyType enemyType) {
        if(GodBLL.curEndlessData.lstNumKillEnemy.ContainsKey(enemyType)) {
            GodBLL.curEndlessData.lstNumKillEnemy[enemyType]++;
        } else {
            GodBLL.curEndlessData.lstNumKillEnemy[enemyType] = 1;
        }
    }

    private void FinishMaxCombat() {
        GodBLL.curEndlessData.iMaxCombat++;
    }



    // 变大变小
    public void BeginDoLarger() {
        // A second grow item while already large is ignored. Otherwise the UI is reduced, any
        // running attack is ended, growth starts, and the shrink timer is scheduled for
        // fTimeToChange seconds.
        if(playerBuff.bLarger) {
            Debug.LogError("连续吃到变大");
            return;
        }
        // 只能留下能量条之类的小UI
        GameMainBLL.ins.uiRootBLL.HideShow_All_UI_Not_LB(false);
        // 如果在行走攻击中就中断攻击
        if(bAttack) {
            eSavedAnimatorCommond_attackEnd = SwipeDir.None;
            AttackEnd();
        }
        DoLarger();
        // iKeyEndLarger stays -1 until a shrink timer is registered, and DoSmaller resets it to
        // -1. This keeps a single pending shrink at a time.
        if(iKeyEndLarger == -1) {
            iKeyEndLarger = TimeCounter.AddTimeData(fTimeToChange, DoSmaller_, null, true);
        }
    }
    /// <summary>
    /// Growth does not start while a shrink is in progress. Otherwise it swaps the player collider
    /// for the larger box, sets the immunity flag, blocks input, switches the camera and lets
    /// UpdateLarger animate from time 0.
    /// </summary>
    public void DoLarger() {
        if(bSmallProcess) {
            return;
        }
        // 开画刚体怪碰撞
        boxLarger.enabled = true;
        // 关画人物碰撞
        playerCollider.enabled = false;
        // 免疫伤害
        playerBuff.bLarger = true;
        fBodyTimeCur = 0;
        bLargeProcess = true;
        SetPlayerInput(false);
        playerCamera.SetCameraState(Enum_PlayerCameraState.Larger);
    }
    public void CompletelyLarge() {
        // Called by UpdateLarger once growth reaches fTimeToLarge; it ends the growth phase and
        // turns the sound flag on.
        bLargeProcess = false;
        bSoundJiao = true;
    }
    /// <summary>
    /// Adapter with the callback signature TimeCounter expects; the argument list is ignored.
    /// </summary>
    public void DoSmaller_(List<object> nothing) {
        DoSmaller();
    }
    public void DoSmaller() {
        iKeyEndLarger = -1;
        bSoundJiao = false;
        // When shrinking interrupts growth, the elapsed growth time is mapped onto the shrink
        // timeline so the scale does not jump. With grow time 2, elapsed 0.5 and shrink time 1,
        // the result is (2 - 0.5) / 2 * 1 = 0.75. At that point the shrink lerp gives the same
        // scale the growth had reached at 25%.
        if(bLargeProcess) {
            // 保障变化是一个完整的周期，不可能在中途中断切换到小状态
            fBodyTimeCur = (fTimeToLarge - fBodyTimeCur) / fTimeToLarge * fTimeToSmall;
            bLargeProcess = false;
        } else {
            fBodyTimeCur = 0;
        }
        bSmallProcess = true;
    }
    /// <summary>
    /// Runs when the shrink finishes. It restores the colliders, scale, animator speed, input, UI
    /// and camera, and keeps a separate immunity flag set for one more second.
    /// </summary>
    private void EndSmaller() {
        // 停止缩小
        bSmallProcess = false;
        // 停止免疫伤害
        playerBuff.bLarger = false;
        // 关画刚体怪碰撞
        boxLarger.enabled = false;
        // 开画人物碰撞
        playerCollider.enabled = true;
        // 初始化角色大小
        transform.localScale = new Vector3(1, 1, 1);
        playerAnimator.SetSpeed(1);
        SetPlayerInput(true);
        // 变大变成恢复为大图标显示
        GameMainBLL.ins.uiRootBLL.HideShow_All_UI_Not_LB(true);

        //变小结束以后还有1s的免疫时间
        playerBuff.bLarger_delay = true;
        // Invoke looks the method up by its name string, so renaming EndSmaller_EndImmunity
        // silently breaks the delayed reset.
        Invoke("EndSmaller_EndImmunity", 1f);
        playerCamera.SetCameraState(Enum_PlayerCameraState.normal);
    }
    private void EndSmaller_EndImmunity() {
        playerBuff.bLarger_delay = false;
    }
    /// <summary>
    /// Called per frame to animate size. Growth lerps scale from 1 to fMaxLarger and slows the
    /// animator by 1 / scale; with fMaxLarger = 2 at half time the scale is 1.5 and the animator
    /// speed about 0.67. The box width is lerped along with the scale.
    /// </summary>
    public void UpdateLarger() {
        if(bLargeProcess) {
            // 绘制身体的大小
            fBodyTimeCur += Time.deltaTime;
            if(fBodyTimeCur >= fTimeToLarge) {// 变大完成到最大值
                fBodyTimeCur = fTimeToLarge;
                CompletelyLarge();
            }
            float fRate = Mathf.Lerp(1, fMaxLarger, fBodyTimeCur / fTimeToLarge);
            transform.localScale = new Vector3(fRate, fRate, fRate);
            playerAnimator.SetSpeed(1 / fRate);
            // 绘制碰撞盒子的大小
            float fBox_X_New = Mathf.Lerp(fBox_X_Start, fBox_X_End, fBodyTimeCur / fTimeToLarge);
            Vector3 vecBoxExtents_New = vecBoxExtents;
            vecBoxExtents_New.x = fBox_X_New;
            boxLarger.size = vecBoxExtents_New;
        } else if(bSmallProcess) {
            // 绘制身体的大小
            fBodyTimeCur += Time.deltaTime;
            // The last shrink frame calls EndSmaller, which sets the scale back to exactly 1
            // rather than interpolating it.
            if(fBodyTimeCur >= fTimeToSmall) {// 变小完成可以复原了
                EndSmaller();
            } else {
                float fRate = Mathf.Lerp(fMaxLarger, 1, fBodyTimeCur / fTimeToSmall);
                transform.localScale = new Vector3(fRate, fRate, fRate);
                playerAnimator.SetSpeed(1 / fRate);
                // 绘制碰撞盒子的大小
                float fBox_X_New = Mathf.Lerp(fBox_X_End, fBox_X_Start, fBodyTimeCur / fTimeToSmall);
                Vector3 vecBoxExtents_New = vecBoxExtents;
                vecBoxExtents_New.x = fBox_X_New;
                boxLarger.size = vecBoxExtents_New;
            }
        }
    }
    public void SoundJiaoBu() {
    }

    /// <summary>
    /// EnumLength serves as the "no form selected" value, and the method then changes nothing.
    /// Otherwise it sets energy to 100 and reads skill duration (level-based row) and post-skill
    /// speed (row 0) from the role table. It also resets the UI skill counters.
    /// </summary>
    private void SetFormBase_ByRoleAttr() {
        if(GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength) {//表明可以是-1
            return;
        }
        RoleData.NSNS_FormType _eFormType = GodBLL.formType_NSNS;
        int iFormType = (int)_eFormType;

        int _iCurLv = GodBLL.NSNS_formData[iFormType].level;

        iMaxEnergy = 100;

        // 变身持续时间（秒）
        BuffManager.ins.fSkillBuff_Continous = float.Parse(GodBLL.publicData.GetRoleAttr(_eFormType, PublicData.Enum_RoleAttrIndex.SpeedUp_Time, _iCurLv - 1));
        // 初始技能CD
        iMaxAnger = CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_SkillCD);
        // 技能状态结束后的速度
        BuffManager.ins.fSpeedAfterSkill = float.Parse(GodBLL.publicData.GetRoleAttr(_eFormType, PublicData.Enum_RoleAttrIndex.SkillSpeed, 0));
        // 记忆
        GameMainBLL.ins.uiRootBLL.iNum_AutoJiLuYi = 0;
        // 连续技能次数
        GameMainBLL.ins.uiRootBLL.iNum_SkillCount = 1;
        GameMainBLL.ins.uiRootBLL.iNum_SkillCountCur = 1;
        // 无限次跑酷
        GameMainBLL.ins.uiRootBLL.iNum_Auto_ChargeRunning = 0;
    }

    // 触屏滑动触发的处理在基于手指或鼠标的InputManager中
    #region 键盘按键触发的各个状态
    public void AddCommandLeft() {
        AddCommand(CommandLeft);
    }

    public void AddCommandRight() {
        AddCommand(CommandRight);
    }

    public void AddCommandUp() {
        AddCommand(CommandUp);
    }

    public void AddCommandDown() {
        AddCommand(CommandDown);
    }
    #endregion

    // 还原时间
    public void TimeRestore() {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Enters a QTE. Timers are paused only when their key is not -1, which marks them as
    /// registered. Slowdown buffs are cleared before the QTE speed state is applied.
    /// </summary>
    void QTEStart() {
        // 只能留下能量条之类的小UI
        GameMainBLL.ins.uiRootBLL.HideShow_All_UI_Not_LB(false);
        // 能量消耗时间暂停
        if(iReduceEnergyKey != -1) {
            TimeCounter.PauseTimeData(iReduceEnergyKey);
        }
        // 角色怒气恢复计时器暂停
        if(iKeyAutoAddAnger != -1) {
            TimeCounter.PauseTimeData(iKeyAutoAddAnger);
        }
        bQTE_Process = true;
        //吃到减速类道具，再触发QTE，则要清除道具效果
        ClearBuffs();
        ChangePlayerSpeedType(Enum_PlayerSpeedState.processQTE);
        playerCamera.SetChangeNormalCamera(Enum_NormalCameraState.processQTE_NCS, 0.5f);
    }

    /// <summary>
    /// Reverses QTEStart: it restores the UI, resumes the registered timers, returns speed and
    /// camera to normal, and clears the skill ban. bQTE_Process is cleared last.
    /// </summary>
    public void QTEFinish() {
        // 显示所有UI界面
        GameMainBLL.ins.uiRootBLL.HideShow_All_UI_Not_LB(true);
        // qte结束后就取消禁止技能
        bJinZhiJieLi = false;
        // 能量消耗时间恢复
        if(iReduceEnergyKey != -1) {
            TimeCounter.ResumeTimeData(iReduceEnergyKey);
        }
        // 角色怒气恢复计时器恢复
        if(iKeyAutoAddAnger != -1) {
            TimeCounter.ResumeTimeData(iKeyAutoAddAnger);
        }
        ChangePlayerSpeedType(Enum_PlayerSpeedState.normal);
        playerCamera.SetChangeNormalCamera(Enum_NormalCameraState.normal, 0.5f);
        bQTE_Process = false;
    }

    /// <summary>
    /// Starts a jump only in the jump or jumpDown states. CalcAllThings must run first because it
    /// applies the launch force and fills fGrav1 to fGrav4 for this and the later sections.
    /// </summary>
    void JumpSection1() {
        if(eMoveState != Enum_PlayerMoveState.jump && eMoveState != Enum_PlayerMoveState.jumpDown) {
            return;
        }
        CalcAllThings();
        eJumpSection = Enum_JumpSection.eSection1;
        // A section with near-zero duration has no rising phase, so the scaled base gravity is
        // used instead of the computed value.
        if(fTime1 > 0.0001f) {//上升的过程中，重力必须要负数
            Physics.gravity = Vector3.up * fGrav1;
        } else {//fGrav1小于0，则表示整个角色做下落运动，则要用系统重力
            Physics.gravity = baseGravity * fJumpHeightRate;
        }
    }
    /// <summary>
    /// Second jump section, with the list-argument callback signature. It applies fGrav2 unless
    /// fTime2 is near zero.
    /// </summary>
    void JumpSection2(List<object> nothing) {
        eJumpSection = Enum_JumpSection.eSection2;
        if(fTime2 > 0.0001f) {//上升的过程中，重力必须要负数
            Physics.gravity = Vector3.up * fGrav2;
        } else {//fGrav2小于0，则表示整个角色做下落运动，则要用系统重力
            Physics.gravity = baseGravity * fJumpHeightRate;
        }
    }

    /// <summary>
    /// Third jump section, with the list-argument callback signature. It applies fGrav3 unless
    /// fTime3 is near zero.
    /// </summary>
    void JumpSection3(List<object> nothing) {
        eJumpSection = Enum_JumpSection.eSection3;
        if(fTime3 > 0.0001f) {//上升的过程中，重力必须要负数
            Physics.gravity = Vector3.up * fGrav3;
        } else {//fGrav3小于0，则表示整个角色做下落运动，则要用系统重力
            Physics.gravity = baseGravity * fJumpHeightRate;
        }
    }

    /// <summary>
    /// Adapter so JumpSection4 can be used as a list-argument callback; the list is ignored.
    /// </summary>
    void JumpSection4(List<object> nothing) {
        JumpSection4();
    }
    /// <summary>
    /// Sets the final jump section. It does nothing when fGrav4 is not negative or a mushroom jump
    /// is active. In sections None and 2 it only proceeds while crouching; otherwise it logs the
    /// state, position and velocity and returns.
    /// </summary>
    void JumpSection4() {
        if(fGrav4 > -0.0001f) {
            return;
        }
        if(bItemJump) {
            // 被蘑菇弹跳碰到时，要屏蔽掉这句，否则就会直接设置为自由落体
            return;
        }
        if(eMoveState == Enum_PlayerMoveState.jump || eMoveState == Enum_PlayerMoveState.jumpDown) {
            if((eJumpSection == Enum_JumpSection.eNone) || eJumpSection == Enum_JumpSection.eSection2) {
                Debug.LogError("跳跃时遇到意外，应该是刚刚起跳，却因为未知原因触发了JumpSection4");
                Debug.LogError("运动状态eMoveState =" + eMoveState.ToString() + "，跳跃阶段eJumpSection =" + eJumpSection.ToString() + "，当前重力值" + Physics.gravity.y);
                Debug.LogError("当前位置pos.y =" + transform.position.y + "，当前速度值vec.y =" + rigidbody.velocity.y);
                return;
            }
        }
        if((eJumpSection == Enum_JumpSection.eNone) || eJumpSection == Enum_JumpSection.eSection2) {
            if(eMoveState != Enum_PlayerMoveState.crouch) {
                Debug.LogError("跳跃时遇到意外，应该是刚刚起跳，却因为未知原因触发了JumpSection4");
                Debug.LogError("运动状态eMoveState =" + eMoveState.ToString() + "，跳跃阶段eJumpSection =" + eJumpSection.ToString() + "，当前重力值" + Physics.gravity.y);
                Debug.LogError("当前位置pos.y =" + transform.position.y + "，当前速度值vec.y =" + rigidbody.velocity.y);
                return;
            }
        }

        eJumpSection = Enum_JumpSection.eSection4;
        if(fTime4 > 0.0001f) {//上升的过程中，重力必须要负数
            Physics.gravity = Vector3.up * fGrav4;
        } else {//fGrav4小于0，则表示整个角色做下落运动，则要用系统重力
            Physics.gravity = baseGravity * fJumpHeightRate;
        }
    }

    /// <summary>
    /// Section 1 must rise fFirstHeight in fTime1 and end at fSpeed1, so the start speed is 2 *
    /// height / time - fSpeed1. Half of one 0.02 s step's speed change is added, and the result is
    /// turned into a force over one 0.02 s step. With height 2, time 0.5 and fSpeed1 = 0: start
    /// speed 8, adjusted speed 8 + 8 / 25 / 2 = 8.16, force 408, fGrav1 = -16. Each later gravity
    /// is that section's speed change divided by its time.
    /// </summary>
    void CalcAllThings() {
        float curSpeed = fFirstHeight / fTime1;
        curSpeed = curSpeed * 2 - fSpeed1;
        float fChangeSpeed_in1 = curSpeed + (curSpeed - fSpeed1) / (fTime1 / 0.02f) / 2;
        fJumpForce = fChangeSpeed_in1 * 1f / 0.02f;
        rigidbody.AddForce(0, fJumpForce, 0);
        fGrav1 = (fSpeed1 - curSpeed) / fTime1;
        fGrav2 = (fSpeed2 - fSpeed1) / fTime2;
        fGrav3 = (fSpeed3 - fSpeed2) / fTime3;
        fGrav4 = (fSpeed4 - fSpeed3) / fTime4;
    }

    // 触发蘑菇弹跳
    public void StartItemJump(Transform transTrigger) {
        // bItemJump makes JumpSection4 ignore its calls until ItemJumpEnd clears the flag.
        bItemJump = true;
        // 攻击动作结束后要做的事
        eSavedAnimatorCommond_moveEnd = SwipeDir.None;

        // 如果滑行中必须打断滑行
        if(eMoveState == Enum_PlayerMoveState.crouch) {
            CrouchInterrupt();
        }

        // 计算速度
        CalcSpeed_ItemJump(transTrigger);
        // 更新速度状态
        ChangePlayerSpeedType(Enum_PlayerSpeedState.speedItemJump);
        #region 设置向上速度为0，之前的可能有残留速度
        // Vertical velocity is zeroed so the fixed force always produces the same launch speed,
        // whatever velocity was left over.
        Vector3 vecSpeed = rigidbody.velocity;
        vecSpeed.y = 0;
        rigidbody.velocity = vecSpeed;
        #endregion

        Physics.gravity = Vector3.up * fGrav_ItemJump;
        rigidbody.AddForce(0, fForce_ItemJump, 0);
        eJumpSection = Enum_JumpSection.eNone;
        eMoveState = Enum_PlayerMoveState.jump;
        ShortTheCapsule();
        // 盘旋跳跃动作
        eAnimatorState = Enum_PlayerAnimatorState.jump;
        if(playerAnimator != null) {
            playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        }
        // 记录刚开始的时间
        EnterSurface_Callback = ItemJumpEnd;
        CrouchStart_Callback = ItemJumpEnd;
        fStartTime_fixed = Time.fixedTime;
    }

    // 蘑菇弹跳结束
    private bool ItemJumpEnd() {
        // 前0.1不能结束弹跳
        if(Time.fixedTime - fStartTime_fixed < 0.1f && eMoveState != Enum_PlayerMoveState.crouch) {
            // Within 0.1 s of launch, landing callbacks are ignored unless the player is
            // crouching, and the callbacks stay registered.
            return true;
        }
        // Clears both callbacks and the flag before JumpSection4, so that call is no longer
        // blocked by bItemJump.
        EnterSurface_Callback = null;
        CrouchStart_Callback = null;
        bItemJump = false;
        RecoverPlayerSpeed();
        JumpSection4();
        return true;
    }

    /// <summary>
    /// The forward distance to the mushroom is added to the configured jump distance and covered
    /// over the full up-and-down time minus one step. For distance 10, offset 2 and time 0.5: 12 /
    /// (1 - 0.02) ≈ 12.24. A non-positive total falls back to the configured distance.
    /// </summary>
    void CalcSpeed_ItemJump(Transform transTrigger) {
        float fDis = Vector3.Dot(transTrigger.position - transform.position, transform.forward);
        float newDis = fDis_ItemJump + fDis;
        if(newDis <= 0) {//表明蘑菇被角色甩到背后了，这种情况只有蘑菇的位置与角色位置差了fDis_ItemJump的情况下才会发生，可能性极小，此处只做补救算法
            Debug.LogError("严重错误，蘑菇弹跳严重错误");
            newDis = fDis_ItemJump;
        }
        fSpeed_ItemJump = newDis / (fTime_ItemJump * 2 - 0.02f);
    }

    // 触发蘑菇平移
    public void StartItemHMove() {
        #region 排除已经在最左边和最右边的情况
        // Only works from a side lane; it sends the player across to the opposite side. fCurAim
        // uses +fMaxDis for left, -fMaxDis for right and 0 for the middle.
        if(playerCurrentRoad == Enum_PlayerCurrentRoad.Middle) {
            Debug.LogError("奇怪，明明不在边道上");
            return;
        }
        #endregion
        bItemHMove = true;
        moveHorizon.fSpeedH = fSpeedH_ItemHMove;
        SetPlayerInput(false);
        if(playerCurrentRoad == Enum_PlayerCurrentRoad.Left) {
            #region 从左翻到右
            moveHorizon.eMoveState = Enum_HorizonMoveState.RightMoving;
            moveHorizon.fCurAim = -moveHorizon.fMaxDis;
            playerCurrentRoad = Enum_PlayerCurrentRoad.Right;
            // 为了解决动画与移动不协调的问题
            eMoveState = Enum_PlayerMoveState.right;
            // 如果在地面上就翻滚
            if((eAnimatorState != Enum_PlayerAnimatorState.jump) && (eAnimatorState != Enum_PlayerAnimatorState.jumpDown)) {
                eAnimatorState = Enum_PlayerAnimatorState.crouchRight;
                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            }
            RightEnd_Callback = ItemHMoveEnd;
            #endregion
        } else {
            #region 从右翻到左边
            moveHorizon.eMoveState = Enum_HorizonMoveState.LeftMoving;
            moveHorizon.fCurAim = moveHorizon.fMaxDis;
            playerCurrentRoad = Enum_PlayerCurrentRoad.Left;
            // 为了解决动画与移动不协调的问题
            eMoveState = Enum_PlayerMoveState.left;
            // 如果在地面上就翻滚
            if((eAnimatorState != Enum_PlayerAnimatorState.jump) && (eAnimatorState != Enum_PlayerAnimatorState.jumpDown)) {
                eAnimatorState = Enum_PlayerAnimatorState.crouchLeft;
                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            }
            LeftEnd_Callback = ItemHMoveEnd;
            #endregion
        }
        eSavedAnimatorCommond_moveEnd = SwipeDir.None;
    }

    // 蘑菇平移结束
    private bool ItemHMoveEnd() {
        // End callback for all mushroom lane moves. It restores the normal horizontal speed and
        // input and clears both end callbacks.
        bItemHMove = false;
        moveHorizon.fSpeedH = fSpeedH;
        SetPlayerInput(true);
        LeftEnd_Callback = null;
        RightEnd_Callback = null;
        return false;
    }

    // 触发蘑菇平移< 向前
    public void StartItemHMove_L1() {
        // Shifts one lane left (Right to Middle, or Middle to Left) at the mushroom speed. It
        // refuses when already in the left lane.
        if(playerCurrentRoad == Enum_PlayerCurrentRoad.Left) {
            Debug.LogError("奇怪，明明不在最左边");
            return;
        }
        bItemHMove = true;
        moveHorizon.fSpeedH = fSpeedH_ItemHMove;
        SetPlayerInput(false);
        if(playerCurrentRoad == Enum_PlayerCurrentRoad.Right) {
            playerCurrentRoad = Enum_PlayerCurrentRoad.Middle;
            moveHorizon.fCurAim = 0;
        } else {
            playerCurrentRoad = Enum_PlayerCurrentRoad.Left;
            moveHorizon.fCurAim = moveHorizon.fMaxDis;
        }
        moveHorizon.eMoveState = Enum_HorizonMoveState.LeftMoving;
        // 为了解决动画与移动不协调的问题
        eMoveState = Enum_PlayerMoveState.left;
        // 如果在地面上就翻滚
        if((eAnimatorState != Enum_PlayerAnimatorState.jump) && (eAnimatorState != Enum_PlayerAnimatorState.jumpDown)) {
            eAnimatorState = Enum_PlayerAnimatorState.crouchLeft;
            playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        }
        LeftEnd_Callback = ItemHMoveEnd;
        eSavedAnimatorCommond_moveEnd = SwipeDir.None;
    }

    /// <summary>
    /// Mirror of StartItemHMove_L1: it shifts one lane right and refuses when already in the right
    /// lane.
    /// </summary>
    public void StartItemHMove_R1() {
        if(playerCurrentRoad == Enum_PlayerCurrentRoad.Right) {
            Debug.LogError("奇怪，明明不在最右");
            return;
        }
        bItemHMove = true;
        moveHorizon.fSpeedH = fSpeedH_ItemHMove;
        SetPlayerInput(false);
        if(playerCurrentRoad == Enum_PlayerCurrentRoad.Left) {
            playerCurrentRoad = Enum_PlayerCurrentRoad.Middle;
            moveHorizon.fCurAim = 0;
        } else {
            playerCurrentRoad = Enum_PlayerCurrentRoad.Right;
            moveHorizon.fCurAim = -moveHorizon.fMaxDis;
        }
        moveHorizon.eMoveState = Enum_HorizonMoveState.RightMoving;
        // 为了解决动画与移动不协调的问题
        eMoveState = Enum_PlayerMoveState.right;
        // 如果在地面上就翻滚
        if((eAnimatorState != Enum_PlayerAnimatorState.jump) && (eAnimatorState != Enum_PlayerAnimatorState.jumpDown)) {
            eAnimatorState = Enum_PlayerAnimatorState.crouchRight;
            playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        }
        RightEnd_Callback = ItemHMoveEnd;
        eSavedAnimatorCommond_moveEnd = SwipeDir.None;
    }

    // 武士道庆功动画结束
    public void SGShowEnd() {
        AnimatorIdle();
    }

    /// <summary>
    /// If the animator reference is still empty, it is found on a named child before the state is
    /// set.
    /// </summary>
    public void AnimatorSGShow() {
        eAnimatorState = Enum_PlayerAnimatorState.SGShow;
        if(playerAnimator == null) {
            playerAnimator = transform.FindChild("qingjia").GetComponent<ThePlayerAnimator>();
        }
        playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
    }

    public Enum_NormalCameraState GetCameraNormalType() {
        return playerCamera.eNormalState;
    }

    /// <summary>
    /// bRealWin lets only the first call go through. With the reward flag set, the reward view is
    /// shown and both of its buttons lead to GameOver_Final; otherwise the game ends at once.
    /// </summary>
    public void VictoryShowEnd() {
        #region 此函数可能会被故事剧情系统反复调用，此处加个判断
        if(!bRealWin) {//只有初次调用的时候才会执行后面的语句
            bRealWin = true;
        } else {//否则，后面的再也不理了
            return;
        }
        #endregion

        // 通关战斗界面结束后的清算界面
        if(GameMainBLL.ins.isEatLiBao) {
            #region 展示奖励
            GameEnd_View_UIRoot_CS gView_UIRoot = GodBLL.publicData.Click_LiBao_End_Push_2(GameEnd_View_UIRoot_CS.EnumViewType.隐藏奖励);
            gView_UIRoot.OnCallBack_Event_Get = GameOver_Final;
            gView_UIRoot.OnCallBack_Event_X = GameOver_Final;
            #endregion
        } else {
            GameOver_Final();
        }
    }

    /// <summary>
    /// Raises OnGameOver with the win flag only when something has subscribed.
    /// </summary>
    private void GameOver_Final() {
        if(OnGameOver != null) {
            OnGameOver(isWin);
        }
    }

    /// <summary>
    /// Both effects need transSceneEnd to be present. Each is parented and given an identity local
    /// transform so it sits exactly at its parent's origin.
    /// </summary>
    public void VictoryEffect_OnZhuzi_3D() {
        if(transSceneEnd != null) {
            #region 柱子底部的光圈特效
            Transform transEffect_DitDiao = EffectManager.LoadEffect("Eff_Scene_GanBing", transSceneEnd);
            transEffect_DitDiao.localPosition = Vector3.zero;
            transEffect_DitDiao.localRotation = Quaternion.identity;
            transEffect_DitDiao.localScale = Vector3.one;
            #endregion

            #region 武器"按钮"下按特效
            Transform transEffect_Button = EffectManager.LoadEffect("Eff_Scene_AnNiu", transZhuzi);
            transEffect_Button.localPosition = Vector3.zero;
            transEffect_Button.localRotation = Quaternion.identity;
            transEffect_Button.localScale = Vector3.one;
            #endregion
        }
    }
    public void VictoryEffect_OnZhuzi_2D() {
        GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor(Enum_Effect_DanMu_UI.Eff_DanMu_Center_SceneEnd.ToString(), Vector3.zero, new Vector3(1, 1, 1), UIAnchor.Side.Center);
    }

    /// <summary>
    /// Steers a side-lane player toward the middle lane at a fixed horizontal speed of 1.25 before
    /// the victory show; a player already in the middle is left alone.
    /// </summary>
    public void MovetoMiddleBeforeVectory() {
        if(playerCurrentRoad == Enum_PlayerCurrentRoad.Middle) {
            return;
        }

        if(playerCurrentRoad == Enum_PlayerCurrentRoad.Left) {
            moveHorizon.eMoveState = Enum_HorizonMoveState.RightMoving;
        } else {
            moveHorizon.eMoveState = Enum_HorizonMoveState.LeftMoving;
        }
        moveHorizon.fCurAim = 0.0f;
        moveHorizon.fSpeedH = 1.25f;
    }

    /// <summary>
    /// Once the player passes posZhuzi along the forward direction (negative dot product), it snaps
    /// the position there, clears Distance_CallBack and starts the win show, returning true.
    /// Otherwise it returns false.
    /// </summary>
    private bool Update_Win() {
        Vector3 vecDir = transform.forward;
        float _disCurStraightForward= Vector3.Dot(posZhuzi - transform.position, vecDir);
        if(_disCurStraightForward < 0) {
            transform.position = posZhuzi;
            Distance_CallBack = null;
            NSNSShowWin();
            return true;
        }
        return false;
    }
}

/*
 * Handles what happens when the player runs into level trigger items, and runs several player
 * subsystems: the anger meter and skill use, tutorial prompts stored in PlayerPrefs, animator
 * states, the ground shadow, per-hero bonus times and the HuanJing mode. ColliderEvent switches
 * off the trigger's collider and then acts on item.triggerEffectType, calling helpers further down
 * such as ShowSkillTeach, TeachFinish, AddAnger and AnimatorSprint. Anger is kept in iAngerValue
 * and changed through the angerValue setter, which clamps it and raises OnAngerChange. A
 * TimeCounter entry whose key is held in iKeyAutoAddAnger feeds the meter and is set again after
 * each tick. Every timer key here uses -1 to mean "not running", and a tutorial counts as done
 * when its PlayerPrefs int is nonzero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

    public partial class PlayerManager : MonoBehaviour
    {
        // 碰撞到丹炉后
        private void ColliderEvent(ItemNode item, ItemTrigger trigger)
        {
            // The trigger's collider is switched off before anything else, so this trigger reports
            // no further contact while it stays off and its effect runs once per entry.
            trigger.collider.enabled = false;
            switch (item.triggerEffectType)
            {
                // CameraStop marks the win and freezes the camera without the scripted end path
                // that ShowWin uses.
                case Enum_ItemTriggerEffectType.CameraStop:
                    isWin = true;
                    StopCamera();
                    ConstValue.isHideUI = true;
                    GodBLL.gameState = Enum_GameState.Game_Action_Pause;
                    break;

                case Enum_ItemTriggerEffectType.ShowWin:
                    // Before the victory sequence, everything that could still act on the player
                    // is torn down: input, buffs, pending move, land and attack callbacks, and the
                    // anger and armor timers. Only then is the QTE speed state set.
                    SetPlayerInput(false);
                    ClearBuffs();
                    ClearCallback();
                    ClearSpecialTimeCounter();
                    ChangePlayerSpeedType(Enum_PlayerSpeedState.processQTE);
                    GameMainBLL.ins.uiRootBLL.HideShow_All_UI(false);
                    AnimatorSprint();
                    isWin = true;
                    MovetoMiddleBeforeVectory();
                    SetPlayerBorder(false);
                    GameMainBLL.ins.uiRootBLL.Pause_TimeGame_Curr();
                    GodBLL.DaojuNum_InStage(playerCount.data);
                    //regui:据说场景中只有一个CinmachineController
                    CameraPathControlPoint point1 = null;
                    // The end camera path is placed at the player's middle-lane position,
                    // flattened to ground height y = 0.
                    Vector3 vec = posRoleInMiddle;
                    vec.y = 0;
                    // LoadCameraPath returns the path controller and hands back its first control
                    // point through the ref argument.
                    var controller = CameraPathBLL.LoadCameraPath("CameraPathEnd", GameMainBLL.ins.transform, vec, transform.rotation, false, ref point1);
                    //rigui:开头换成控制点，还蛮巧妙。
                    if (point1 != null)
                    {
                        // The first control point is moved onto the live camera's position and
                        // facing, so the scripted end path starts exactly where the player camera
                        // is and the hand-off does not jump.
                        point1.worldPosition = playerCamera.cameraObject.transform.position;
                        point1.trackDirection = playerCamera.cameraObject.transform.forward;
                    }
                    else
                    {
                        Debug.LogError("卧槽，严重错误");
                    }

                    // The player camera is switched off before the path animation plays, so the
                    // two do not both drive the camera object.
                    playerCamera.enabled = false;
                    controller.scriptCameraAnimator.Play();
                    HideXingyun_Always();
                    ConstValue.isTeachModel = false;
                    ConstValue.isHideUI = true;
                    GameMainBLL.ins.uiRootBLL.ShowHideCountDownTime(false);
                    SoundManager.PlaySoundBack(Enum_SoundBack.Account_Win);
                    break;

                case Enum_ItemTriggerEffectType.SetTimeScaleWhenWin:
                    // iTriggerEffectIndex holds the time scale as a percentage. For example, 50
                    // gives SetTimeScale(0.5f) and 100 gives normal speed.
                    GameRootBLL.SetTimeScale(item.iTriggerEffectIndex / 100.0f);

                    if (currentRoadNode == null)
                    {
                        ConstTools.LogError("胜利时，当前路段为null了");
                    }
                    if (currentRoadNode.transTarget == null)
                    {
                        ConstTools.LogError("胜利时，柱子点为null了");
                    }

                    // The win targets are found from the current road node's target transform:
                    // Scene_End is a child of its grandparent and Scene_End_zhuzi is a child of
                    // its parent.
                    posZhuzi = currentRoadNode.transTarget.position;
                    transSceneEnd = currentRoadNode.transTarget.parent.parent.FindChild("Scene_End");
                    transZhuzi = currentRoadNode.transTarget.parent.FindChild("Scene_End_zhuzi");
                    // Update_Win is installed as the distance callback, and it drives the rest of
                    // the approach to the win point.
                    Distance_CallBack = new CommonBoolCallback(Update_Win);
                    break;

                case Enum_ItemTriggerEffectType.Boss:
                    break;

                case Enum_ItemTriggerEffectType.Condition:
                    // A Condition trigger records its index on playerCount.
                    playerCount.AddColliderIndex(item.iTriggerEffectIndex);
                    break;

                case Enum_ItemTriggerEffectType.QuitHuanJing:
                    GameRootBLL.ins.QuitHuanJing();
                    break;

                case Enum_ItemTriggerEffectType.TeachOperation:
                    //A.第一次进入游戏跳过提示
                    if (IsFinishTeachStage() && ConstValue.iStageIndex == 1)
                    {
                        break;
                    }

                    //B.脑训第一关跳过此提示
                    if (IsFinishBrainTeach() && ConstValue.iStageIndex == 101)
                    {
                        break;
                    }

                    // waitForInput is raised before the index is checked. TeachSuccess clears it
                    // together with the loaded tutorial object.
                    waitForInput = true;
                    

                    Enum_PlayerAction eKey = (Enum_PlayerAction)item.iTriggerEffectIndex;
                    // IsDefined guards the cast, so an index that matches no Enum_PlayerAction
                    // member loads nothing. A member named X loads the object "Teach_X".
                    if (Enum.IsDefined(typeof(Enum_PlayerAction), eKey))
                    {
                        GameMainBLL.ins.iOperateSoundTime++;
                        if (teach != null) teach.AimAction = eKey;
                        StringBuilder tmpStr = new StringBuilder();
                        tmpStr.Append("Teach_");
                        tmpStr.Append(eKey.ToString());
                        GameMainBLL.ins.LoadOperationTeachObject(tmpStr.ToString());
                    }
                    break;
                   

                case Enum_ItemTriggerEffectType.TeachSetTimeScale0:
                    //A.第一次进入游戏跳过提示
                    if (IsFinishTeachStage() && ConstValue.iStageIndex == 1)
                    {
                        break;
                    }

                    //B.脑训第一关不要定住
                    if (IsFinishBrainTeach() && ConstValue.iStageIndex == 3)
                    {
                        break;
                    }
                    // Time is frozen only if an earlier trigger has already slowed it below 1, so
                    // a trigger reached at normal speed never stops the game.
                    if (Time.timeScale < 1)
                    {
                        GameRootBLL.SetTimeScale(0);
                    }
                    break;

                case Enum_ItemTriggerEffectType.AllowOperation:
                    // The drag tutorial is ended first, then control goes back to the player.
                    TeachFinish();
                    SetPlayerInput(true);
                    break;

                case Enum_ItemTriggerEffectType.AddAnger:
                    // showInfo is true here, so listeners get the gain with the flag set for
                    // showing it.
                    AddAnger(item.iTriggerEffectIndex, true);
                    break;

                case Enum_ItemTriggerEffectType.ShowDialog:
                    Enum_TeachDialogType eTeachDialogType = (Enum_TeachDialogType)item.iTriggerEffectIndex;
                    // IsDefined guards the cast. Each dialog type has its own rule for showing
                    // once, and a shown dialog usually pauses some counters through
                    // TimeCounter.PauseSomeCounter.
                    if (Enum.IsDefined(typeof(Enum_TeachDialogType), eTeachDialogType))
                    {
                        switch (eTeachDialogType)
                        {
                            case Enum_TeachDialogType.Boss:
                                // The boss dialog shows only while the TeachOfBossFight key is
                                // absent. Any stored value counts as seen, and Save runs at once
                                // so the flag persists.
                                string strKey = Enum_PlayerPrefsKey.TeachOfBossFight.ToString();
                                if (!PlayerPrefs.HasKey(strKey))
                                {
                                    GameMainBLL.ins.LoadTeachDialog(eTeachDialogType);
                                    PlayerPrefs.SetInt(strKey, 1);
                                    PlayerPrefs.Save();
                                    TimeCounter.PauseSomeCounter();
                                }
                                break;
                            case Enum_TeachDialogType.EatEnergy:
                                // The energy dialog repeats on each trigger until the skill
                                // tutorial flag is set, which ShowSkillTeach does.
                                if (IsFinishSkillTeach())
                                {
                                    break;
                                }
                                GameMainBLL.ins.LoadTeachDialog(eTeachDialogType);
                                TimeCounter.PauseSomeCounter();
                                break;
                            case Enum_TeachDialogType.UseXingYunShouHu:
                                // This dialog has no seen check and appears on every trigger.
                                GameMainBLL.ins.LoadTeachDialog(eTeachDialogType);
                                TimeCounter.PauseSomeCounter();
                                break;
                            case Enum_TeachDialogType.AllowInput:
                                // AllowInput keeps showing until KeyFinishTeach is set. This case
                                // never sets it; the TeachFinish trigger does.
                                if (!IsFinishTeachStage())
                                {
                                    GameMainBLL.ins.LoadTeachDialog(eTeachDialogType);
                                    TimeCounter.PauseSomeCounter();
                                }

                                break;
                            case Enum_TeachDialogType.UseSkill:
                                if (IsFinishSkillTeach())
                                {
                                    break;
                                }

                                // While airborne, the skill prompt is put off: ShowSkillTeach is
                                // added to EnterSurface_Callback and runs on landing.
                                // ClearCallback drops it if the win starts first.
                                if (eMoveState == Enum_PlayerMoveState.jump || eMoveState == Enum_PlayerMoveState.jumpDown)//跳跃中
                                {
                                    EnterSurface_Callback += new CommonBoolCallback(ShowSkillTeach);
                                }
                                else//地面上
                                {
                                    // On the ground the prompt is tried at once, and counters
                                    // pause only if ShowSkillTeach actually showed it.
                                    if (ShowSkillTeach())
                                        TimeCounter.PauseSomeCounter();
                                }

                                break;
                            case Enum_TeachDialogType.AllowInput_Brain:
                                //A.第一次进入游戏跳过提示
                                if (!IsFinishBrainTeach())
                                {
                                    // The brain-tutorial dialog writes its own done flag, unlike
                                    // AllowInput.
                                    GameMainBLL.ins.LoadTeachDialog(eTeachDialogType);
                                    //标记脑训引导播放过
                                    PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyFinishBrainTeach.ToString(), 1);
                                    PlayerPrefs.Save();
                                    TimeCounter.PauseSomeCounter();
                                }
                                break;
                        }
                    }
                    break;

                case Enum_ItemTriggerEffectType.TeachFinish:
                    // This sets KeyFinishTeach to 1, the value that IsFinishTeachStage reads as
                    // finished.
                    PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyFinishTeach.ToString(), 1);
                    PlayerPrefs.Save();
                    break;

                case Enum_ItemTriggerEffectType.SetTimeScale:
                    // Uses the same percent encoding as SetTimeScaleWhenWin.
                    GameRootBLL.SetTimeScale(item.iTriggerEffectIndex / 100.0f);
                    break;

                case Enum_ItemTriggerEffectType.SetTimeScale0:
                    // Freezes only when time is already slowed, with none of the tutorial skips
                    // used by TeachSetTimeScale0.
                    if (Time.timeScale < 1)
                    {
                        GameRootBLL.SetTimeScale(0);
                    }
                    break;

                case Enum_ItemTriggerEffectType.ShowTanMu:
                    // The index picks an overlay. BossWarning and QTEWarning are UI effects placed
                    // by anchor and scale, while StageClear is a world effect under GameMainBLL at
                    // its origin.
                    Enum_TanMuType eTanMu = (Enum_TanMuType)item.iTriggerEffectIndex;
                    Vector3 v3Anchor = Vector3.zero;                                                                                
                    Vector3 v3EffScale = Vector3.one;
                    Transform transEffectParent = null;
                    bool usingUI = false;
                    bool isJiYiXunLian = false;
                    if (Enum.IsDefined(typeof(Enum_TanMuType), eTanMu))
                    {
                        string strUIEffectName = null;
                        switch (eTanMu)
                        {
                            case Enum_TanMuType.BossWarning:
                                strUIEffectName = "TanMu_BossWaring";
                                v3Anchor = new Vector3(0, -260f, 0);
                                v3EffScale = new Vector3(120f, 120f, 1f);
                                usingUI = true;
                                break;

                            case Enum_TanMuType.StageClear:
                                strUIEffectName = "TanMu_TongGuan";
                                transEffectParent = GameMainBLL.ins.transform;
                                v3Anchor = Vector3.zero;
                                usingUI = false;
                                break;

                            case Enum_TanMuType.QTEWarning:
                                strUIEffectName = Enum_Effect_DanMu_UI.Eff_DanMu_Center_JiYiXunLian.ToString();
                                v3Anchor = new Vector3(0, 0, 0);
                                v3EffScale = new Vector3(1f, 1f, 1f);
                                usingUI = true;
                                isJiYiXunLian = true;
                                break;

                        }

                        if (usingUI)
                        {
                            Transform tmpTrans = GameMainBLL.ins.uiRootBLL.ShowUIEffect(strUIEffectName, v3Anchor, v3EffScale);
                            if (isJiYiXunLian)
                            {
                                // The QTE warning transform is kept so that the QTE case can
                                // remove it once the QTE starts.
                                transJiYiXunLian = tmpTrans;
                            }
                        }
                        else
                        {
                            EffectManager.LoadEffect(strUIEffectName, transEffectParent, v3Anchor, Quaternion.identity);
                        }

                    }
                    break;

                case Enum_ItemTriggerEffectType.QTE:
                    // A QTE warning that is still on screen goes back to the effect pool before
                    // the QTE view opens.
                    if (transJiYiXunLian != null && transJiYiXunLian.gameObject.activeSelf)
                    {
                        ObjectManager.Destroy(EffectManager.strPoolName, transJiYiXunLian);
                    }
                    //A. 如果已经通过引导了，地图中的QTE节点，就随机变化了
                    if (PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyFinishBrainTeach.ToString()) ||
                        ConstValue.attrStageMode == Enum_StageMode.欢乐无尽)
                    {
                        // Once the brain-tutorial key exists with any value, or the stage mode is
                        // 欢乐无尽, the view builds the QTE from the index alone.
                        GameMainBLL.ins.uiRootBLL.QTE_SetView(item.iTriggerEffectIndex, item.transform.position);
                    }
                    else//B. 如果没有进行QTE引导，则按地图中的显示出来
                    {
                        // Otherwise a fixed one-step sequence is passed in: the answer is Up, the
                        // left arrow shows Up and the right arrow shows Down.
                        List<QTEViewBLL.QTENode> lis = new List<QTEViewBLL.QTENode>();
                        QTEViewBLL.QTENode qn;

                        //第一次增加一个提示符
                        qn = new QTEViewBLL.QTENode();
                        qn.answer = Enum_Direction.Up;
                        qn.arrowLeft = Enum_Direction.Up;
                        qn.arrowRight = Enum_Direction.Down;
                        lis.Add(qn);
                        GameMainBLL.ins.uiRootBLL.QTE_SetView(item.iTriggerEffectIndex, item.transform.position, lis);
                    }

                    // QTEStart runs in both branches.
                    QTEStart();
                    break;

                case Enum_ItemTriggerEffectType.QTE_EatArrow:
                    // The eaten arrow is passed to the UI first, and then the item object is
                    // hidden.
                    GameMainBLL.ins.uiRootBLL.QTE_EatArrow(item);
                    if (item != null) item.gameObject.SetActive(false);
                    break;

                case Enum_ItemTriggerEffectType.QTE_Finish:
                    if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null)
                    {
                        // QTE_Finish closes all JLY views and hides the trigger item.
                        GameMainBLL.ins.uiRootBLL.Close_View_JLY_ALL();
                    }
                    if (item != null) item.gameObject.SetActive(false);
                    break;

                case Enum_ItemTriggerEffectType.CallGameRun:
                    if (GameMainBLL.ins != null)
                    {
                        // CallGameRun starts the stage timer on GameMainBLL.
                        GameMainBLL.ins.StartStageTimeCounter();
                    }
                    break;

                case Enum_ItemTriggerEffectType.JinZhiJieLi:
                    // bJinZhiJieLi is set by JinZhiJieLi and cleared by YunXuJieLi.
                    bJinZhiJieLi = true;
                    break;

                case Enum_ItemTriggerEffectType.YunXuJieLi:
                    bJinZhiJieLi = false;
                    break;

                case Enum_ItemTriggerEffectType.ShowAfterQteWin:
                    // The item's follow-up event runs only when the last QTE result was true.
                    if (GameMainBLL.ins.uiRootBLL.QTE_GetPrevResult())
                    {
                        item.EventRun_ShowAfterQTEWin();
                    }
                    break;

                case Enum_ItemTriggerEffectType.Teach_JiLuYi:
                    // Teach_JiLuYi sets a static flag on QTEViewBLL.
                    QTEViewBLL.bTeachJLY = true;
                    break;

                case Enum_ItemTriggerEffectType.GestureBegin:
                    GameMainBLL.ins.BeginGesture();
                    break;

                case Enum_ItemTriggerEffectType.GestureEnd:
                    GameMainBLL.ins.EndGesture();
                    break;

                case Enum_ItemTriggerEffectType.ForceShowAccount:
                    // ForceShowAccount goes straight to VictoryShowEnd.
                    VictoryShowEnd();
                    break;
            }


        }

        public static bool IsFinishTeachStage()
        {
            // A missing key counts as 0, so this returns false until a nonzero value is stored. It
            // is static, so callers need no PlayerManager instance.
            string strKeyValue = Enum_PlayerPrefsKey.KeyFinishTeach.ToString();
            int iKeyValue = 0;
            if (PlayerPrefs.HasKey(strKeyValue))
            {
                iKeyValue = PlayerPrefs.GetInt(strKeyValue);
            }
            return iKeyValue != 0;
        }

        public static bool IsFinishBrainTeach()
        {
            // Uses the same missing-key-as-zero rule, applied to the brain tutorial flag.
            string strKeyValue = Enum_PlayerPrefsKey.KeyFinishBrainTeach.ToString();
            int iKeyValue = 0;
            if (PlayerPrefs.HasKey(strKeyValue))
            {
                iKeyValue = PlayerPrefs.GetInt(strKeyValue);
            }
            return iKeyValue != 0;
        }

        bool IsFinishSkillTeach()
        {
            int iKeyValue = 0;
            // Uses the same pattern for the skill tutorial flag. This one is an instance method.
            string strKeyValue = Enum_PlayerPrefsKey.KeyFinishSkillTeach.ToString();
            if (PlayerPrefs.HasKey(strKeyValue))
            {
                iKeyValue = PlayerPrefs.GetInt(strKeyValue);
            }


            return iKeyValue != 0;
        }

        bool ShowSkillTeach()
        {
            //此引导无效
            if (IsFinishSkillTeach())
            {
                return false;
            }
            else
            {
                //非钢铁状态，或者非满怒气的情况下，不显示
                if (!bArmor || angerValue < iMaxAnger)
                {
                    return false;
                }

                //如果正在复活等状态，不显示任何提示
                if (bReviving)
                {
                    return false;
                }

                GameMainBLL.ins.LoadTeachDialog(Enum_TeachDialogType.UseSkill);
                string strKeyValue = Enum_PlayerPrefsKey.KeyFinishSkillTeach.ToString();
                // Writing the flag makes later calls return false, so the prompt appears at most
                // once per stored flag.
                PlayerPrefs.SetInt(strKeyValue, 1);
                return true;
            }
        }

        public void TeachSuccess()
        {
            // Undoes what TeachOperation set up: it clears waitForInput and removes the loaded
            // tutorial object.
            waitForInput = false;
            GameMainBLL.ins.DestroyOperationTeachObject();
        }
        /// <summary>
        /// 拖拽引导，但未完成前，离开了，点击“继续游戏”，选择了体力，此时没有back信息
        /// </summary>
        public void TeachFinish()
        {
            // When teach is already null nothing happens, so calling it a second time, as the
            // AllowOperation trigger may, changes nothing.
            if (teach != null)
            {
                isTeachModel = false;
                teach.enabled = false;
                teach = null;
            }
        }

        public void HurtPoint()
        {
            attackManager.ExecuteAttack();
        }

        IEnumerator GameOverEvent(bool isWin, float delaySecond = 0f)
        {
            // WaitForSeconds uses scaled time, so while timeScale is 0 the delay does not pass and
            // OnGameOver is not raised.
            yield return new WaitForSeconds(delaySecond);
            // 事件
            if (OnGameOver != null)
                OnGameOver(isWin);

        }

        /// <summary>
        /// 胜利的时候，负担钢铁的话，就无敌了
        /// </summary>
        public void AffordEquipArmor()
        {
            // Sets bForeverArmor, which keeps armor on for good.
            bForeverArmor = true;
        }

        void ClearCommand()
        {
            // Empties the queued commands and resets both saved swipe directions to None.
            arrCommand.Clear();
            eSavedAnimatorCommond_moveEnd = SwipeDir.None;
            eSavedAnimatorCommond_attackEnd = SwipeDir.None;
        }

        void ClearCallback()
        {
            // Nulls all four pending callbacks, including a skill prompt that was put off until
            // landing.
            LeftEnd_Callback = null;
            RightEnd_Callback = null;
            EnterSurface_Callback = null;
            AttackEnd_Callback = null;
        }

        void ClearBuffs()
        {
            BuffManager.ins.ClearBuffs();
        }

        void ClearSpecialTimeCounter()
        {
            //回复怒气已启动则取消
            if (iKeyAutoAddAnger != -1)
            {
                TimeCounter.ClearTimeData(iKeyAutoAddAnger);
                iKeyAutoAddAnger = -1;
            }
            // Anger is zeroed through the field rather than the setter, so no OnAngerChange is
            // raised and the border is not touched.
            iAngerValue = 0;

            //护盾已启动则取消
            if (iReduceEnergyKey != -1)
            {
                TimeCounter.ClearTimeData(iReduceEnergyKey);
                iReduceEnergyKey = -1;
            }

            //穿戴钢铁或恢复力量已启动则取消 
            if (iKeyUnEquip != -1)
            {
                TimeCounter.ClearTimeData(iKeyUnEquip);
                iKeyUnEquip = -1;
                // Cancelling an equip or unequip timer leaves that change unfinished, so bArmoring
                // is cleared as well.
                bArmoring = false;
            }
            if (iKeyEquip != -1)
            {
                TimeCounter.ClearTimeData(iKeyEquip);
                iKeyEquip = -1;
                bArmoring = false;
            }

            //启动收集时间已启动则取消
            if (iKeyEndLarger != -1)
            {
                // Unlike the other timers, this one is removed together with its callback.
                TimeCounter.ClearTimeDataAndCallback(iKeyEndLarger);
                iKeyEndLarger = -1;
            }
        }

        void CreateShadow()
        {
            // The shadow is taken from the God pool as a child of the player. ShowHideShadow and
            // LateUpdate depend on it being there.
            transPlayerShadow = ObjectManager.LoadPrefab(Enum_PoolName.God.ToString(), "Shadow", this.transform);
            objPlayerShadow = transPlayerShadow.gameObject;
        }

        void ShowHideShadow(bool show)
        {
            objPlayerShadow.SetActive(show);
        }

        void LateUpdate()
        {
            // Skipped while paused. Otherwise the shadow follows the player's x and z at ground
            // height y = 0, after Update has moved the player for this frame.
            if (Time.timeScale == 0)
            {
                return;
            }
            //1. 修改阴影
                if (objPlayerShadow != null && objPlayerShadow.activeSelf)
                {
                    v3ShadowPosition = transform.position;
                    v3ShadowPosition.y = 0;
                    if (transPlayerShadow)
                    {
                        transPlayerShadow.position = v3ShadowPosition;
                    }
                }
        }

        //////////
        private void CheckDaoJuEffect(ItemNode item, ItemTrigger trigger)
        {

            // Applies the trigger's single effect as a buff. CheckAndRemoveDaoJuEffect removes the
            // same effect.
            BuffManager.ins.Buff_DaoJuEffect(trigger.itemSingleEffect);

        }

        public void CheckAndRemoveDaoJuEffect(ItemNode item, ItemTrigger trigger)
        {
            BuffManager.ins.RemoveBuff(trigger.itemSingleEffect);
        }

        public float AdditionalCiTieTime_ByHero()
        {
            // The bonus comes from PublicData.fRoleAttribute, with the role type as the row and
            // level-1 as the column, and only for role type 1. For example, type 1 at level 3
            // reads [1,2]; any other type returns 0. The level must be at least 1.
            int iLevel = GetRoleLevel();
            int iRoleType = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
            if (iRoleType == 1)
            {
                return PublicData.fRoleAttribute[iRoleType, iLevel - 1];
            }
            return 0;
        }

        public float AdditionalHudunTime_ByHero()
        {
            int iLevel = GetRoleLevel();
            // Uses the same table lookup as AdditionalCiTieTime_ByHero, but applies only for role
            // type 2.
            int iRoleType = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
            if (iRoleType == 2)
            {
                return PublicData.fRoleAttribute[iRoleType, iLevel - 1];
            }
            return 0;
        }

        public float AdditionalEnergyKeep_ByHero()
        {
            int iLevel = GetRoleLevel();
            // Uses the same table lookup, applying only for role type 3.
            int iRoleType = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
            if (iRoleType == 3)
            {
                return PublicData.fRoleAttribute[iRoleType, iLevel - 1];
            }
            return 0;
        }

        public float AdditionalAngerAdd_ByHero()
        {
            int iLevel = GetRoleLevel();
            // Uses the same table lookup, applying only for role type 4.
            int iRoleType = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
            if (iRoleType == 4)
            {
                return PublicData.fRoleAttribute[iRoleType, iLevel - 1];
            }
            return 0;
        }


        public void Effect_XingYunShouHu()
        {
            // Plays the effect on the player, calls Action_EverythingFly(false) on the view and
            // plays the sprint-end sound.
            EffectManager.LoadEffect("Eff_Role_GodSpeedUp_1", transform, Vector3.zero, Quaternion.identity);
            playerView.Action_EverythingFly(false);
            SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_ChongCiEnd);
        }



        //所有定时器的暂停，回复，必须统一
        public void PauseAllCounter()
        {
            // The speed-up timer and every BuffManager timer are paused together here and resumed
            // together in ResumeAllCounter, so they stay in step.
            PauseSpeedUpCounter();
            BuffManager.ins.PauseAllCounter();
        }

        public void ResumeAllCounter()
        {
            ResumeSpeedUpCounter();
            BuffManager.ins.ResumeAllCounter();
        }

        #region 加速系统v2
        public float speedRatio
        {
            // A read-only view of fSpeedRatio, which InitSpeedVar resets to 1.
            get { return fSpeedRatio; }
        }

        public int iNormalSpeedUpKey
        {
            // Gives access to the speed-up timer key. -1 means no timer, and the pause and resume
            // methods skip it then.
            get { return iSpeedUpCounterIndex; }
            set { iSpeedUpCounterIndex = value; }
        }

        /// <summary>
        /// V3加速系统
        /// </summary>
        void InitSpeedVar()
        {
            //如果是复活阶段的情况下，速度会从0.2倍慢慢增加到1倍才对
            if (ConstValue.isReviveState)
            {
                // During a revive the speed state goes to nomove before normal, so the switch into
                // normal starts from a stopped state.
                ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove);
                ChangePlayerSpeedType(Enum_PlayerSpeedState.normal);
            }
            else
            {
                //给buffManager普通速度赋值
                BuffManager.ins.fNormalSpeed = CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_BaseSpeed);
                fSpeedRatio = 1;
            }
        }

        /// <summary>
        /// 此接口只留给GMtool调整速度用
        /// </summary>
        /// <param name="speed"></param>
        public void SetNormalSpeedAndLock(int speed)
        {
            // isLockSpeed is set along with the new base speed in BuffManager.
            isLockSpeed = true;
            BuffManager.ins.fNormalSpeed = speed;
        }

        void StartSpeedUpTimeCount()


        {

        }

        public static void SpeedUp(List<object> nothing)
        {
            // A static adapter with the List<object> timer-callback signature that forwards to the
            // instance on PlayerManager.ins.
            PlayerManager.ins.SpeedUp();
        }

        void SpeedUp()
        {
        }

        /// <summary>
        /// 加速器的暂停和恢复
        /// </summary>
        public void PauseSpeedUpCounter()
        {
            // Pauses only when a speed-up timer key is set. ResumeSpeedUpCounter mirrors this
            // check.
            if (iSpeedUpCounterIndex != -1)
                TimeCounter.PauseTimeData(iSpeedUpCounterIndex);

        }

        public void ResumeSpeedUpCounter()
        {
            if (iSpeedUpCounterIndex != -1)
                TimeCounter.ResumeTimeData(iSpeedUpCounterIndex);

        }
        #endregion

        #region //////怒气系统//////
        public float angerValue
        {
            get
            {
                return iAngerValue;
            }
            set
            {
                bool isPrevZero = false;
                // isPrevZero treats anything below 0.0001 as empty. It is recorded before the new
                // value is stored.
                if (iAngerValue < 0.0001f)
                {
                    isPrevZero = true;
                }
                iAngerValue = value;
                // Clamped to 0..iMaxAnger. With a max of 100, setting 130 stores 100 and setting
                // -5 stores 0.
                iAngerValue = Mathf.Clamp(iAngerValue, 0, iMaxAnger);
                if (IsAngerFull())//传递变化的数值
                {
                    SetPlayerBorder(true);
                    if (OnAngerChange != null)
                        OnAngerChange(angerValue, 0, false, true);

                    if (ShowSkillTeach())
                    {
                        return;
                    }
                    if (!bReviving)
                    {
                        GameMainBLL.ins.uiRootBLL.ShowUIEffect("UI_HeroBeInjured", Vector3.zero, Vector3.one);
                    }

                    //满怒气时，会出现提示文本
                    if (!isPrevZero)
                    {
                        //单独实现一个动画，略显特殊
                        GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor(
                            Enum_Effect_DanMu_UI.Eff_DanMu_Center_XuLiwancheng.ToString(),
                            new Vector3(0f, 0f, 0f),
                            new Vector3(1, 1, 1),
                            UIAnchor.Side.Center
                            );

                    }
                }
                else
                {
                    // Below full, listeners get the value with zero delta and the full flag false.
                    if (OnAngerChange != null)
                        OnAngerChange(angerValue, 0, false, false);
                }
            }
        }

        public void StartCountAnger()
        {
            // Schedules one AddAngerMethod call after fAddAngerDeltaTime and stores its key. If a
            // key is already held, only an error is logged and no second timer starts.
            if (iKeyAutoAddAnger == -1)
            {
                iKeyAutoAddAnger = TimeCounter.AddTimeData(fAddAngerDeltaTime, new TimeData.TimeOut(AddAngerMethod), null, true);
            }
            else
            {
                Debug.LogError("有可能多次启动AddAngerMethod函数");
            }
        }


        void AddAngerMethod(List<object> list)
        {
            if (this == null)
            {
                Debug.LogError("this == null，请通知程序员");
            }
            //答题模式有特殊的增加怒气方式
            if (ConstValue.attrStageMode == Enum_StageMode.答题模式)
            {
                return;
            }
            else if (ConstValue.attrStageMode == Enum_StageMode.手势模式)
            {
                return;
            }
            // The fired timer's key goes back to -1 so that AutoAddAnger can schedule the next
            // one. SetUniqueKey logs an error if it was already -1.
            SetUniqueKey(ref iKeyAutoAddAnger, -1);
            //这里如果正在QTE中就应该加成为0，但是不能停止计时器。two purpose
            float add = fAddAngerNum;
            // During a QTE the gain is 0, but AutoAddAnger still runs and can schedule the next
            // tick.
            if (bQTE_Process)
            {
                add = 0;
            }
            AutoAddAnger(add);
        }

        /// <summary>
        /// 无敌，大招加怒气，好像不会满
        /// </summary>
        /// <param name="delta"></param>
        void AddAnger(float delta, bool showInfo)
        {
            //停止增加
            if (delta > 0 && IsAngerFull())
                return;

            float prevValue = angerValue;
            angerValue += delta;

            // The reported delta is what was actually stored after clamping. With a max of 100,
            // going from 90 and adding 25 stores 100 and reports 10. Listeners also get the
            // setter's own notification.
            float deltaValue = angerValue - prevValue;
            if (OnAngerChange != null && deltaValue > 0)
            {
                OnAngerChange(angerValue, deltaValue, showInfo, false);
            }
        }

        public bool IsAngerFull()
        {
            // Full means at or above iMaxAnger. The setter's clamp makes this equal to iMaxAnger.
            return angerValue >= iMaxAnger;
        }

        /// <summary>
        /// 自动增加
        /// </summary>
        /// <param name="delta"></param>
        void AutoAddAnger(float delta)
        {
            //死亡状态不需要加怒气
            if (!dead)
            {
                //停止增加
                if (angerValue < iMaxAnger)
                    angerValue += delta;

                if (OnAngerChange != null)
                {
                    OnAngerChange(angerValue, 0, false, false);
                }
            }

            // The next tick is scheduled only while armored and not full, so the chain stops when
            // the meter fills or armor is lost.
            if (bArmor && !IsAngerFull())
            {
                StartCountAnger();
            }
        }

        public void ChangeAngerDirectly(float num)
        {
            // Goes through the setter, so the value is clamped, and then sends one more
            // notification with the full flag true whatever the value.
            angerValue = num;
            if (OnAngerChange != null)
                OnAngerChange(angerValue, 0, false, true);
        }

        private void SetUniqueKey(ref int iKey, int iValue)
        {
            // Assigns only when the value differs. Assigning the same value logs an error and
            // leaves the key as it was.
            if (iKey == iValue)
            {
                Debug.LogError("重要数据被重复赋值为" + iValue + "，请通知程序员");
                return;
            }
            iKey = iValue;
        }

        #endregion


        /// <summary>
        /// 怒气值击到100之后，由玩家手动开启技能
        /// </summary>
        public void UseSkill(bool isDaoju)
        {
            //已经进入获胜阶段
            if (isWin || bDead)
            {
                return;
            }

            if (BasicBoss.ins != null && BasicBoss.ins.bIndestructible)
            {
                return;
            }

            //QTE过程中不允许使用大招
            //或者大招没有显示的情况下不能使用技能
            if (bQTE_Process || !GameMainBLL.ins.uiRootBLL.gameRoot.objSkill_rb.activeSelf)
            {
                return;
            }

            if (isDaoju)
            {
                // The item path skips the anger check and leaves the meter alone.
                DoSkillShow();
                if (playerCount != null)
                {
                    playerCount.PlayerUseSkill();
                }
            }
            else
            {
                // The exact equality holds when full because the setter clamps to iMaxAnger.
                if (angerValue == iMaxAnger)
                {
                    DoSkillShow();

                    //不继续累计了
                    if (GameMainBLL.ins.uiRootBLL.iNum_SkillCountCur == 0)
                    {
                        angerValue = 0;
                    }
                    // The automatic fill timer is cancelled and its key reset, whatever happens to
                    // the meter.
                    if (iKeyAutoAddAnger != -1)
                    {
                        TimeCounter.ClearTimeData(iKeyAutoAddAnger);
                        iKeyAutoAddAnger = -1;
                    }
                    if (playerCount != null)
                    {
                        playerCount.PlayerUseSkill();
                    }
                    // This notification carries the full flag true even when the meter was just
                    // emptied.
                    if (OnAngerChange != null)
                        OnAngerChange(angerValue, 0, false, true);
                }
            }
        }
        #region//////动作动画//////
        /*动作动画*/
        public void AnimatorHeroShow()
        {
            // The state is mirrored to the animator's "iAnimatorState" integer. This method alone
            // skips the update when no animator is set instead of looking one up.
            eAnimatorState = Enum_PlayerAnimatorState.heroShow;
            if (playerAnimator != null)
            {
                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            }
        }

        public void AnimatorIdle()
        {
            eAnimatorState = Enum_PlayerAnimatorState.idle;
            // The animator is found lazily on the "qingjia" child when it has not been assigned
            // yet.
            if (playerAnimator == null)
                playerAnimator = transform.FindChild("qingjia").GetComponent<ThePlayerAnimator>();
            playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        }

        public void AnimatorIdle_Force()
        {
            eAnimatorState = Enum_PlayerAnimatorState.idle;
            if (playerAnimator == null)
                playerAnimator = transform.FindChild("qingjia").GetComponent<ThePlayerAnimator>();
            playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            // Besides setting the state, HeroShow.HeroIdle is played at once rather than left to
            // the animator's transitions.
            playerAnimator.Play("HeroShow.HeroIdle");
        }

        public void AnimatorJieLi()
        {
            eAnimatorState = Enum_PlayerAnimatorState.JieLi;
            if (playerAnimator == null)
                playerAnimator = transform.FindChild("qingjia").GetComponent<ThePlayerAnimator>();
            playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        }

        public void AnimatorIdleQing()
        {
            // The blade is sheathed before the light idle state is set. playerAnimator must
            // already be assigned.
            SheathBlade();
            eAnimatorState = Enum_PlayerAnimatorState.idle_qing;
            playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        }

        public void AnimatorSprint()
        {
            //这个状态下Sprint动画没有开始执行，技能释放动画将要播放
            if (eAnimatorState == Enum_PlayerAnimatorState.skillShow && bCastSkill)
            {
                Debug.LogError("极其诡异的错误，出现这种情况请务必通知程序员。");
            }

            // The clip is chosen in this order: HuanJing view, then armored with the skill buff,
            // then armored, then the light form. Each branch plays its state at once and sets the
            // matching integer.
            if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
            {
                //将欢乐模式的动画
                playerAnimator.Play("HuanjingAttack");
                eAnimatorState = Enum_PlayerAnimatorState.attack_Huanjing;
                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            }
            else if (bArmor && playerBuff.bSkillBuff)
            {
                playerAnimator.Play("sprint.sprint_speedup");
                eAnimatorState = Enum_PlayerAnimatorState.sprint_speedup;
                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            }
            else if (bArmor)
            {
                playerAnimator.Play("sprint.sprint");
                eAnimatorState = Enum_PlayerAnimatorState.sprint;
                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            }
            else
            {
                playerAnimator.Play("sprint.sprint_qingjia");
                eAnimatorState = Enum_PlayerAnimatorState.sprint_qing;
                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
            }
        }

        //进入死亡结算动画
        public void DeadToCircle()
        {
            // Only the state parameter is set; the animator controller decides the transition.
            eAnimatorState = Enum_PlayerAnimatorState.deadCircle;
            playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        }

        //进入失败结算动画
        public void FailToCircle()
        {
            eAnimatorState = Enum_PlayerAnimatorState.failCircle;
            playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        }

        //CC显示结束
        public void CCShowEnd()
        {
            // After a win or death this does nothing. Otherwise sprint is resumed only if the
            // player is still in the sprint move state.
            if (bDead || isWin)
            {
                return;
            }
            if (eMoveState == Enum_PlayerMoveState.sprint)
            {
                AnimatorSprint();
            }
        }

        public void ShengDongEnd()
        {
            // The call is ignored, with a log of both states, unless the current animator state is
            // sprint_ShengDong.
            if (this.eAnimatorState != Enum_PlayerAnimatorState.sprint_ShengDong)
            {
                Debug.Log("当前动作状态eAnimatorState=" + this.eAnimatorState+"，当前移动状态为"+this.eMoveState);
                return;
            }
            if (eMoveState == Enum_PlayerMoveState.sprint)
            {
                AnimatorSprint();
            }
        }

        public void ShowStart()
        {
            //0戒指
            InitialGuadian();
            //1.0 单个皮肤
            SheathBlade();
            // The guardian is set up and the blade sheathed before the player model is switched.
            ChangePlayerModel(true);
        }

        #endregion



        #region//////欢乐模式
        public void EnterHuanjing()
        {
            //开启地板开下
            StartCoroutine(HuanjingAttack());
            //关闭蝙蝠
            playerView.EnterHuanjing();

            //开启BOSS计数,不能奔跑
            eMoveState = Enum_PlayerMoveState.sprint;
            // The move state is set to sprint before AnimatorSprint, which plays the
            // HuanjingAttack clip while the view model is HuanJing.
            AnimatorSprint();
            //开启挂机
            HJ_Enemy_Eye.arrRoadOccupied[0] = false;
            HJ_Enemy_Eye.arrRoadOccupied[1] = false;
            HJ_Enemy_Eye.arrRoadOccupied[2] = false;

            //开启金币磁铁
            HJ_CoinCitie = EffectManager.LoadEffect("HuanjingCiTie", this.transform);
            HJ_CoinCitie.localPosition = Vector3.zero;
            HJ_CoinCitie.localScale = Vector3.one;
        }

        IEnumerator HuanjingAttack()
        {
            // Every 0.3 s of scaled time, an effect named after the role type plus "_HJ_BO" is
            // spawned. The loop ends by itself once the view model leaves HuanJing.
            float fInterval = 0.3f;
            while (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
            {
                //雷光
                Transform tmp = EffectManager.LoadEffect(GodBLL.roleTypeInGame.ToString() + "_HJ_BO", null);
                tmp.position = this.transform.position;
                // The effect is parented to the player's parent so it does not move with the
                // player. The position is set again after reparenting, together with the player's
                // rotation.
                tmp.parent = this.transform.parent;
                tmp.position = this.transform.position;
                tmp.rotation = this.transform.rotation;
                yield return new WaitForSeconds(fInterval);
            }
        }


        //出来走一遍和刚进入一样，等不及了
        public void QuitHuanjing()
        {
            //开启BOSS计数,不能奔跑
            playerView.QuitHuanjing();
            // Sprint is restarted as in EnterHuanjing, and the magnet effect goes back to the
            // effect pool.
            eMoveState = Enum_PlayerMoveState.sprint;
            AnimatorSprint();
            //开启挂机
            //开启金币磁铁
            ObjectManager.Destroy(EffectManager.strPoolName, HJ_CoinCitie, this.transform);
        }
        #endregion

    }

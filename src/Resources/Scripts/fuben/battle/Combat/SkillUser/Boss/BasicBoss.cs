/*
 * Runs one boss fight, with the static ins pointing at the boss now in play. ActiveBoss shows and
 * places the boss and starts the entrance, during which hits are ignored. EndBossShow is called by
 * BossAnimator when the show clip ends, or at once when there is no animator. It resets the AI,
 * starts the fight counter and health bar and, in endless mode, a once-a-second BossTimeTick.
 * SufferHit lowers fBossLife and calls either BossHurt, which interrupts the running skill until
 * BeijiEnd, or BossDead, which stops the timers, records the kill and leaves BossDisappear for the
 * end of the dead clip.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;

/// <summary>
/// Boss 的基类，挂在 Boss 物件的根节点上；同一时间只有一个 Boss（ins）。
/// 玩家碰到 BossActive 触发器时出场（ActiveBoss → BeginBossShow → EndBossShow），之后停在玩家前方由 BossAI 出招；
/// 受到伤害扣血（SufferHit），血量为 0 时死亡并记一次击杀。
/// </summary>
public class BasicBoss : MonoBehaviour
{
    /// <summary>
    /// Set by UniqueBoss and cleared by DetachIns; the static Pause, Resume and AliveAndActive act
    /// only on this instance, and BossAI reads it to find its boss.
    /// </summary>
    public static BasicBoss ins;

    public float fBossMaxLife = 100f;
    /// <summary>在玩家前方多远（面朝玩家）</summary>
    public float fDistanceToPlayer = 12f;
    /// <summary>出招时靠近、退开的速度</summary>
    public float fMoveSpeed = 20f;
    /// <summary>无尽模式：每个时间段的秒数</summary>
    public int iSectionTime = 30;
    /// <summary>Boss 移动的特效</summary>
    public GameObject effectBossMove;

    /// <summary>
    /// Current health, kept between 0 and fBossMaxLife by SufferHit; Start does not set it, and
    /// ActiveBoss refuses to run while it is 0 or below.
    /// </summary>
    [System.NonSerialized] public float fBossLife;
    [System.NonSerialized] public bool bActive;          //已出场，战斗中
    [System.NonSerialized] public bool bIndestructible;  //打不动（出场表演中、已死）
    [System.NonSerialized] public bool bShowInStory;     //剧情里展示，不战斗
    [System.NonSerialized] public bool bPaused;
    [System.NonSerialized] public GameObject bossObject;
    [System.NonSerialized] public BossAnimator animatorManager;
    [System.NonSerialized] public BossAI myAI;
    [System.NonSerialized] public BossCamera bossShow;
    [System.NonSerialized] public BossCamera bossDead;
    /// <summary>
    /// The skill arrays start empty so AllSkills and GetSkillsByType work before any skills are
    /// assigned.
    /// </summary>
    [System.NonSerialized] public FarStrikeSkill[] fsSkills = new FarStrikeSkill[0];
    [System.NonSerialized] public FarNormalSkill[] fnSkills = new FarNormalSkill[0];
    [System.NonSerialized] public MeleeStrikeSkill[] msSkills = new MeleeStrikeSkill[0];
    [System.NonSerialized] public MeleeNormalSkill[] mnSkills = new MeleeNormalSkill[0];
    /// <summary>正在施放的技能</summary>
    [System.NonSerialized] public Enum_BossSkillType eCurSkillType;
    /// <summary>
    /// -1 means no running skill; BossAI's TryCast sets it to -1 and counts a cast only when
    /// CastSkill writes a non-negative index.
    /// </summary>
    [System.NonSerialized] public int nSkillIndex = -1;

    /// <summary>
    /// Distance the boss keeps ahead of the player; 0 means not placed yet, so the next
    /// UpdateBossPosition jumps straight to the target instead of easing.
    /// </summary>
    private float fCurDistance;
    /// <summary>
    /// Whole seconds of fighting counted by BossTimeTick; reset to 0 when the show ends and in
    /// InitBoss_ForEndless.
    /// </summary>
    private int iFightTime;

    #region 出场

    protected void Start()
    {
        bActive = false;
        bIndestructible = false;
        bPaused = false;
        nSkillIndex = -1;
        fCurDistance = 0f;
        // Stops a repeating tick left from an earlier fight so it does not keep counting.
        CancelInvoke("BossTimeTick");
        // A story-only boss is turned away by ActiveBoss, so it is shown here instead.
        if (bShowInStory && bossObject != null)
        {
            bossObject.SetActive(true);
        }
    }

    /// <summary>
    /// 成为场上唯一的 Boss
    /// </summary>
    public void UniqueBoss()
    {
        ins = this;
    }

    public void DetachIns()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// 玩家到了 Boss 的触发区：Boss 现身并开始出场表演
    /// </summary>
    public void ActiveBoss()
    {
        // Bosses that are already fighting, story-only or dead ignore the trigger, so touching it
        // again does not restart the entrance.
        if (bActive || bShowInStory || fBossLife <= 0f)
        {
            return;
        }
        if (bossObject != null)
        {
            bossObject.SetActive(true);
        }
        EffectBossMove(true);
        // Placed before the show so the entrance plays at the fighting spot in front of the
        // player.
        UpdateBossPosition();
        BeginBossShow();
    }

    /// <summary>
    /// 出场表演：打不动，出场动画放完（BossAnimator）后 EndBossShow
    /// </summary>
    public virtual void BeginBossShow()
    {
        bActive = true;
        bIndestructible = true;
        LoadEffect_chuchang();
        ChangeAnimator(Enum_BossAnimatorState.bossShow);
        // Without an animator no show clip would ever end, so the fight starts at once.
        if (animatorManager == null)
        {
            EndBossShow();
        }
    }

    /// <summary>
    /// 表演结束，开始战斗：血条、打 Boss 计时、AI
    /// </summary>
    public virtual void EndBossShow()
    {
        bIndestructible = false;
        ChangeAnimator(Enum_BossAnimatorState.idle);
        if (myAI != null)
        {
            // IncompleteReset leaves the AI idle with a full common cooldown, so the first attack
            // comes fCommonCD seconds after the show.
            myAI.IncompleteReset();
        }
        iFightTime = 0;
        if (GameMainBLL.ins != null)
        {
            GameMainBLL.ins.StartFightBossCounter();
            if (GameMainBLL.ins.uiRootBLL != null)
            {
                GameMainBLL.ins.uiRootBLL.ShowHideBossBlood(true);
                GameMainBLL.ins.uiRootBLL.SetBossBlood(fBossLife, fBossMaxLife);
            }
        }
        if (ConstValue.isEndless)
        {
            // First tick after 1 s, then every second; BossDead and Start cancel it.
            InvokeRepeating("BossTimeTick", 1f, 1f);
        }
    }

    #endregion

    #region 状态

    public bool IsActive()
    {
        return bActive && fBossLife > 0f && !bShowInStory;
    }

    public static bool AliveAndActive()
    {
        return ins != null && ins.IsActive();
    }

    /// <summary>
    /// 停在玩家前方的中道上、面朝玩家；出招的技能要求的距离优先
    /// </summary>
    public void UpdateBossPosition()
    {
        if (PlayerManager.ins == null)
        {
            return;
        }
        BossSkill skill = GetCurSkill();
        // A running skill's positive fCastDistance overrides fDistanceToPlayer, so the boss closes
        // in or backs off for that skill.
        float fAim = (skill != null && skill.fCastDistance > 0f) ? skill.fCastDistance : fDistanceToPlayer;
        // Eases by at most fMoveSpeed × deltaTime per call: going from 12 toward 6 with speed 20
        // and a 0.05 s frame, it moves to 11.
        fCurDistance = fCurDistance <= 0f ? fAim : Mathf.MoveTowards(fCurDistance, fAim, fMoveSpeed * Time.deltaTime);
        Vector3 forward = PlayerManager.ins.transform.forward;
        transform.position = PlayerManager.ins.posRoleInMiddle + forward * fCurDistance;
        // Faces back along the player's forward direction, toward the player.
        transform.rotation = Quaternion.LookRotation(-forward);
    }

    public void EffectBossMove(bool bShow)
    {
        if (effectBossMove != null)
        {
            effectBossMove.SetActive(bShow);
        }
    }

    /// <summary>
    /// 玩家死亡、表演时 Boss 停住
    /// </summary>
    public static void Pause()
    {
        if (ins == null)
        {
            return;
        }
        ins.bPaused = true;
        // bPaused is read by BossTimeTick, BossAI and BossAnimator, and every skill in the four
        // arrays is paused as well.
        foreach (BossSkill skill in ins.AllSkills())
        {
            skill.PauseSkill();
        }
    }

    /// <summary>
    /// 恢复（复活时跑道先放好玩家，再放 Boss）
    /// </summary>
    public static void Resume()
    {
        if (ins == null)
        {
            return;
        }
        ins.bPaused = false;
        foreach (BossSkill skill in ins.AllSkills())
        {
            skill.ResumeSkill();
        }
        // Only a fighting boss is put back in front of the player; a dead boss or one not yet
        // shown stays where it is.
        if (ins.IsActive())
        {
            ins.UpdateBossPosition();
        }
    }

    /// <summary>
    /// 无尽模式玩家死时 Boss 还活着：Boss 回满血，重新计时
    /// </summary>
    public void InitBoss_ForEndless()
    {
        BossSkill skill = GetCurSkill();
        if (skill != null)
        {
            // The running skill is interrupted before life and AI are reset; bActive is left
            // unchanged, so the fight goes on at full health.
            skill.InterruptSkill();
        }
        fBossLife = fBossMaxLife;
        iFightTime = 0;
        ChangeAnimator(Enum_BossAnimatorState.idle);
        if (myAI != null)
        {
            myAI.IncompleteReset();
        }
        if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null)
        {
            GameMainBLL.ins.uiRootBLL.SetBossBlood(fBossLife, fBossMaxLife);
        }
    }

    void BossTimeTick()
    {
        if (!IsActive() || bPaused)
        {
            return;
        }
        iFightTime++;
        Enum_BossTimeSection eSection = GetTimeSection();
        // Seconds left in the current section: with iSectionTime 30 and iFightTime 45 the section
        // is 1, giving 2 × 30 − 45 = 15; past the end of the last section it stays at 0.
        int iRemain = Mathf.Max(0, ((int)eSection + 1) * iSectionTime - iFightTime);
        if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null)
        {
            GameMainBLL.ins.uiRootBLL.BossTimeRemain_delegate(iRemain, eSection);
        }
    }

    Enum_BossTimeSection GetTimeSection()
    {
        // Integer division gives the section; a non-positive iSectionTime gives 0 instead of
        // dividing by zero, and anything beyond Third is held at Third.
        int iSection = iSectionTime > 0 ? iFightTime / iSectionTime : 0;
        return (Enum_BossTimeSection)Mathf.Min(iSection, (int)Enum_BossTimeSection.Third);
    }

    #endregion

    #region 受伤、死亡

    /// <summary>
    /// 受到伤害
    /// </summary>
    public void SufferHit(float fDamage)
    {
        // Hits during the entrance, after death or outside a fight are dropped.
        if (!IsActive() || bIndestructible)
        {
            return;
        }
        // Life stops at 0, so the bar and the death check see exactly 0.
        fBossLife = Mathf.Max(0f, fBossLife - fDamage);
        if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null)
        {
            GameMainBLL.ins.uiRootBLL.SetBossBlood(fBossLife, fBossMaxLife);
        }
        if (fBossLife <= 0f)
        {
            BossDead();
        }
        else
        {
            BossHurt();
        }
    }

    /// <summary>
    /// 受击：打断技能，硬直到受击动画结束（BeijiEnd）
    /// </summary>
    public virtual void BossHurt()
    {
        BossSkill skill = GetCurSkill();
        if (skill != null)
        {
            skill.InterruptSkill();
        }
        // Clearing bIdle keeps the AI from choosing a new skill until the attacked clip ends and
        // BeijiEnd resets it.
        if (myAI != null)
        {
            myAI.bIdle = false;
        }
        ChangeAnimator(Enum_BossAnimatorState.attacked);
    }

    /// <summary>
    /// 死亡：记击杀，关血条和计时；死亡动画放完后 Boss 消失
    /// </summary>
    public virtual void BossDead()
    {
        BossSkill skill = GetCurSkill();
        if (skill != null)
        {
            skill.InterruptSkill();
        }
        // The flags change first, so any further hit and the AI already see a dead boss.
        bActive = false;
        bIndestructible = true;
        CancelInvoke("BossTimeTick");
        EffectBossMove(false);
        ChangeAnimator(Enum_BossAnimatorState.dead);
        if (GameMainBLL.ins != null)
        {
            GameMainBLL.ins.StopFightBossCounter();
            if (GameMainBLL.ins.uiRootBLL != null)
            {
                GameMainBLL.ins.uiRootBLL.ShowHideBossBlood(false);
            }
        }
        if (ConstValue.isEndless)
        {
            // In endless mode the kill is stored with the time section it happened in.
            GodBLL.curEndlessData.lstSectionKillBoss.Add(GetTimeSection());
        }
        // When the boss has an ItemNode, it is marked dead and its enemy type is reported as a
        // kill.
        ItemNode node = GetComponent<ItemNode>();
        if (node != null)
        {
            node.isBossDead = true;
            if (PlayerManager.ins != null)
            {
                PlayerManager.ins.KillEnemy_Callback(node.enemyType);
            }
        }
        // Without an animator the dead clip never runs, so the boss disappears at once; otherwise
        // BossAnimator's DeadEnd calls BossDisappear.
        if (animatorManager == null)
        {
            BossDisappear();
        }
    }

    /// <summary>
    /// 死亡动画结束，Boss 消失
    /// </summary>
    public void BossDisappear()
    {
        if (bossObject != null)
        {
            bossObject.SetActive(false);
        }
        DetachIns();
    }

    /// <summary>
    /// 受击（闪躲）结束
    /// </summary>
    public virtual void BeijiEnd()
    {
        // Back to idle with a fresh common cooldown, so the next attack waits fCommonCD after the
        // hit.
        ChangeAnimator(Enum_BossAnimatorState.idle);
        if (myAI != null)
        {
            myAI.IncompleteReset();
        }
    }

    /// <summary>
    /// 被打回的车撞到 Boss
    /// </summary>
    public virtual void DestroyCars()
    {
    }

    #endregion

    #region 技能

    public BossSkill[] GetSkillsByType(Enum_BossSkillType eType)
    {
        switch (eType)
        {
            case Enum_BossSkillType.farNormal:
                return fnSkills;
            case Enum_BossSkillType.farStrike:
                return fsSkills;
            case Enum_BossSkillType.meleeNormal:
                return mnSkills;
            // meleeStrike and any other value fall through to the melee strike array.
            default:
                return msSkills;
        }
    }

    /// <summary>
    /// 正在施放的技能（AI 不空闲时）
    /// </summary>
    public BossSkill GetCurSkill()
    {
        // While the AI is idle, or no index is set, there is no running skill.
        if (myAI == null || myAI.bIdle || nSkillIndex < 0)
        {
            return null;
        }
        BossSkill[] skills = GetSkillsByType(eCurSkillType);
        // An index past the end of its array gives null instead of throwing.
        return nSkillIndex < skills.Length ? skills[nSkillIndex] : null;
    }

    private IEnumerable<BossSkill> AllSkills()
    {
        foreach (BossSkill[] skills in new BossSkill[][] { fsSkills, fnSkills, msSkills, mnSkills })
        {
            foreach (BossSkill skill in skills)
            {
                yield return skill;
            }
        }
    }

    #endregion

    #region 动画、特效（各 Boss 换成自己的）

    /// <summary>
    /// 通用状态换成动画控制器里同名的状态（BossAnimator 按 Enum_ZhutianAnimatorState 排列）
    /// </summary>
    public virtual void ChangeAnimator(Enum_BossAnimatorState eState)
    {
        if (animatorManager != null)
        {
            // Maps by name: eState's name is parsed as an Enum_ZhutianAnimatorState and that value
            // is sent, so each state used must exist there under the same name or Enum.Parse
            // throws.
            animatorManager.ChangeAnimatorState((int)System.Enum.Parse(typeof(Enum_ZhutianAnimatorState), eState.ToString()));
        }
    }

    public virtual void ChangeAnimator_DoAttack(int iState)
    {
        if (animatorManager != null)
        {
            // Sends the raw state number; BossAnimator times any state above idle, other than
            // show, attacked and dead, as an attack clip.
            animatorManager.ChangeAnimatorState(iState);
        }
    }

    /// <summary>
    /// Empty hooks; a boss subclass can override these for its own effects and texts.
    /// </summary>
    public virtual void LoadEffect_chuchang()
    {
    }

    public virtual void LoadEffect_Ultimate()
    {
    }

    public virtual void LoadText_Ultimate()
    {
    }

    #endregion
}

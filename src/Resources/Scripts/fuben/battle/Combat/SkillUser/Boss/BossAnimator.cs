/*
 * Times boss clips with its own clock instead of animation events. ChangeAnimatorState writes
 * iAnimatorState and restarts the clock. Update advances the clock by deltaTime scaled by the
 * animator speed. When a clip's set length passes, Update clears the state so each end fires only
 * once, then calls the boss or the running skill. Attack clips fire HurtPoint at fAttackTime ×
 * fHurtPointRate and AttackEnd at fAttackTime. The boss is found up the parent chain and cached.
 */
using UnityEngine;

/// <summary>
/// Boss 模型（shudun）上的动画控制：切换 Animator 的 iAnimatorState，并发出各动画片段的事件：
/// 出招片段中途的出手点（HurtPoint）和结束（AttackEnd）交给正在施放的技能，出场、受击（BeijiEnd）、死亡的结束交给 Boss。
/// 状态值按 Enum_ZhutianAnimatorState 排列（三个朱天童子的状态相同）；片段时长在下面设定，按秒计时发出事件。
/// </summary>
public class BossAnimator : MonoBehaviour
{
    public Animator myAnimator;
    public float fShowTime = 3f;        //出场
    public float fAttackTime = 1.5f;    //出招
    public float fHurtPointRate = 0.5f; //出手点在出招片段中的位置
    public float fAttackedTime = 0.8f;  //受击
    public float fDeadTime = 2f;        //死亡

    private BasicBoss boss;
    /// <summary>
    /// -1 means no clip is being timed.
    /// </summary>
    private int iState = -1;
    private float fTime;
    private bool bHurtPoint;

    public void ChangeAnimatorState(int iNewState)
    {
        if (myAnimator == null)
        {
            myAnimator = GetComponent<Animator>();
        }
        if (myAnimator != null)
        {
            myAnimator.SetInteger("iAnimatorState", iNewState);
        }
        iState = iNewState;
        fTime = 0f;
        // Resetting here lets the same state, when set again, fire its events anew.
        bHurtPoint = false;
    }

    void Update()
    {
        // States at or below idle's value are not timed, and a paused boss stops the clock.
        if (iState <= (int)Enum_ZhutianAnimatorState.idle || GetBoss() == null || boss.bPaused)
        {
            return;
        }
        // At animator speed 2, the 0.8 s attacked clip ends after 0.4 s.
        fTime += Time.deltaTime * (myAnimator != null ? myAnimator.speed : 1f);
        switch ((Enum_ZhutianAnimatorState)iState)
        {
            case Enum_ZhutianAnimatorState.bossShow:
                // The state is cleared before the callback so that a new state set by the callback
                // is kept.
                if (fTime >= fShowTime) { iState = -1; ShowEnd(); }
                break;
            case Enum_ZhutianAnimatorState.attacked:
                if (fTime >= fAttackedTime) { iState = -1; BeijiEnd(); }
                break;
            case Enum_ZhutianAnimatorState.dead:
                if (fTime >= fDeadTime) { iState = -1; DeadEnd(); }
                break;
            default:
                // With 1.5 and 0.5, HurtPoint fires at 0.75 s and AttackEnd at 1.5 s; iState is
                // checked again because HurtPoint's handler may change it.
                if (!bHurtPoint && fTime >= fAttackTime * fHurtPointRate) { bHurtPoint = true; HurtPoint(); }
                if (iState >= 0 && fTime >= fAttackTime) { iState = -1; AttackEnd(); }
                break;
        }
    }

    BasicBoss GetBoss()
    {
        // Walks up from this object until a BasicBoss is found; once cached, the search is
        // skipped.
        for (Transform t = transform; boss == null && t != null; t = t.parent)
        {
            boss = t.GetComponent<BasicBoss>();
        }
        return boss;
    }

    #region 动画事件

    void ShowEnd()
    {
        // A story-only boss ends its show without starting a fight.
        if (!boss.bShowInStory)
        {
            boss.EndBossShow();
        }
    }

    void HurtPoint()
    {
        BossSkill skill = boss.GetCurSkill();
        if (skill != null)
        {
            skill.HurtPoint();
        }
    }

    void AttackEnd()
    {
        BossSkill skill = boss.GetCurSkill();
        if (skill != null)
        {
            skill.AttackEnd();
        }
    }

    void BeijiEnd()
    {
        if (boss.IsActive())
        {
            boss.BeijiEnd();
        }
    }

    void DeadEnd()
    {
        boss.BossDisappear();
    }

    #endregion
}

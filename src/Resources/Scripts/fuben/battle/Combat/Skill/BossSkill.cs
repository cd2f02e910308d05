/*
 * A base component for boss skills. Casting starts the cooldown, and then either the posture
 * object named by strPosture acts or the boss plays the configured attack animation. HurtPoint and
 * InterruptSkill forward to the posture when there is one, and AttackEnd also returns the boss to
 * idle and resets its AI's common cooldown. Update counts the cooldown down unless the skill is
 * paused or the game pauses everything except the hero.
 */
using UnityEngine;

/// <summary>
/// Boss 技能的基类（挂在 Boss 的 skill 节点上）：冷却、出招动画、出手点（HurtPoint）、收招（AttackEnd）。
/// 可带一个招式（BossPosture 的子类，类名写在 strPosture），出招、出手、收招、打断时由它行动。
/// </summary>
public class BossSkill : MonoBehaviour
{
    public float fCoolDown = 5f;
    /// <summary>出招动画（ChangeAnimator_DoAttack 的参数）</summary>
    public int iAttackAnimator = 1;
    /// <summary>出招时 Boss 离玩家的距离，0 则不动</summary>
    public float fCastDistance = 0f;
    public string strPosture = string.Empty;

    protected float fCoolDownRemain;
    protected bool bPause;
    protected BossPosture posture;

    public virtual bool IsInCoolDown()
    {
        return fCoolDownRemain > 0f;
    }

    public virtual void CastSkill()
    {
        fCoolDownRemain = fCoolDown;
        // The posture is created by type name on the first cast and reused afterwards; an empty
        // name keeps the animation path.
        if (posture == null && !string.IsNullOrEmpty(strPosture))
        {
            posture = (BossPosture)System.Activator.CreateInstance(System.Type.GetType(strPosture));
        }
        if (posture != null)
        {
            posture.DoAttack();
        }
        else
        {
            // Without a posture, the skill's own animation index is played.
            BasicBoss.ins.ChangeAnimator_DoAttack(iAttackAnimator);
        }
    }

    public virtual void HurtPoint()
    {
        if (posture != null)
        {
            posture.HurtPoint();
        }
    }

    /// <summary>
    /// 收招：Boss 回到待机，AI 空闲并重新走公共冷却
    /// </summary>
    public virtual void AttackEnd()
    {
        // The posture's own end runs before the boss is set back to idle.
        if (posture != null)
        {
            posture.AttackEnd();
        }
        BasicBoss.ins.ChangeAnimator(Enum_BossAnimatorState.idle);
        BasicBoss.ins.myAI.bIdle = true;
        BasicBoss.ins.myAI.ResetCommonCD();
    }

    public virtual void InterruptSkill()
    {
        if (posture != null)
        {
            posture.InterruptSkill();
        }
    }

    public virtual void PauseSkill()
    {
        bPause = true;
    }

    public virtual void ResumeSkill()
    {
        bPause = false;
    }

    public virtual void Update()
    {
        // Pausing stops the cooldown rather than resetting it, so ResumeSkill continues from the
        // remaining time.
        if (!bPause && !GameMainBLL.isPauseAllExceptHero && fCoolDownRemain > 0f)
        {
            fCoolDownRemain -= Time.deltaTime;
        }
    }
}

/*
 * Starts boss attacks. While the registered boss is fighting, the AI is idle and nothing is
 * paused, Update counts down the common cooldown. When it reaches zero, strike skills are tried
 * before normal ones, with a coin flip deciding whether melee or far comes first, and the AI turns
 * busy on the first cast. It stays busy until IncompleteReset, and a round where nothing can be
 * cast waits a full cooldown again.
 */
using UnityEngine;

/// <summary>
/// Boss 的出招 AI（挂在 Boss 的 skill 节点上）：空闲且公共冷却走完后出招，大招（Strike）优先，再出普通技能；
/// 出招交给 Boss 自己的 CastSkill(Enum_BossSkillType)，收招（AttackEnd）后回到空闲并重新走公共冷却。
/// </summary>
public class BossAI : MonoBehaviour
{
    /// <summary>两次出招之间的公共冷却</summary>
    public float fCommonCD = 2f;

    [System.NonSerialized] public bool bIdle = true;
    private float fCommonCDRemain;

    void Update()
    {
        BasicBoss boss = BasicBoss.ins;
        if (boss == null || !bIdle || !boss.IsActive() || boss.bIndestructible || boss.bPaused
            || GameMainBLL.isPauseAllExceptHero || Time.timeScale == 0f)
        {
            return;
        }
        fCommonCDRemain -= Time.deltaTime;
        if (fCommonCDRemain > 0f)
        {
            return;
        }
        // Random.Range with ints excludes the upper bound, so this gives 0 or 1, an even chance.
        bool bMeleeFirst = Random.Range(0, 2) == 0;
        // Stops at the first success: with melee first the order is meleeStrike, farStrike,
        // meleeNormal, farNormal.
        if (TryCast(boss, bMeleeFirst ? Enum_BossSkillType.meleeStrike : Enum_BossSkillType.farStrike)
            || TryCast(boss, bMeleeFirst ? Enum_BossSkillType.farStrike : Enum_BossSkillType.meleeStrike)
            || TryCast(boss, bMeleeFirst ? Enum_BossSkillType.meleeNormal : Enum_BossSkillType.farNormal)
            || TryCast(boss, bMeleeFirst ? Enum_BossSkillType.farNormal : Enum_BossSkillType.meleeNormal))
        {
            bIdle = false;
        }
        else
        {
            ResetCommonCD();
        }
    }

    /// <summary>
    /// 让 Boss 施放一个该类型、不在冷却中的技能；施放了则 Boss 记下它的序号
    /// </summary>
    bool TryCast(BasicBoss boss, Enum_BossSkillType eType)
    {
        // The boss reports success by writing nSkillIndex from its CastSkill; with
        // DontRequireReceiver, a boss that has no CastSkill simply fails.
        boss.nSkillIndex = -1;
        boss.SendMessage("CastSkill", eType, SendMessageOptions.DontRequireReceiver);
        return boss.nSkillIndex >= 0;
    }

    public void ResetCommonCD()
    {
        fCommonCDRemain = fCommonCD;
    }

    /// <summary>
    /// 不完全的重置：回到空闲，重新走公共冷却
    /// </summary>
    public void IncompleteReset()
    {
        bIdle = true;
        ResetCommonCD();
    }
}

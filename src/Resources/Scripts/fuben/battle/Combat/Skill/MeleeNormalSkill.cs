/// <summary>
/// Boss 的近身普通技能：靠近玩家，出手点按攻击范围判定玩家是否被砍中（MeleeAttackManager）
/// </summary>
public class MeleeNormalSkill : BossSkill
{
    public Enum_BossMeleeAttack eMeleeAttack = Enum_BossMeleeAttack.verticalCut;

    void Awake()
    {
        // A zero or negative inspector distance is replaced with 1.5, so this skill never casts
        // from where it stands.
        if (fCastDistance <= 0f)
        {
            fCastDistance = 1.5f;   //砍得到玩家的距离
        }
    }

    public override void HurtPoint()
    {
        base.HurtPoint();
        // The hit check runs after the posture's own hurt point.
        MeleeAttackManager.DoAttack((int)eMeleeAttack);
    }
}

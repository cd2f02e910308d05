/// <summary>
/// Boss 的近身大招：出招时加载大招特效和提示，出手点横砍（MeleeAttackManager）
/// </summary>
public class MeleeStrikeSkill : BossSkill
{
    public Enum_BossMeleeAttack eMeleeAttack = Enum_BossMeleeAttack.crossCut;

    void Awake()
    {
        if (fCastDistance <= 0f)
        {
            // As in the normal melee skill, a distance that is not positive becomes 1.5, so the
            // boss closes in before casting.
            fCastDistance = 1.5f;   //砍得到玩家的距离
        }
    }

    public override void CastSkill()
    {
        // The ultimate effect and text load after the base cast has started the cooldown and the
        // attack.
        base.CastSkill();
        BasicBoss.ins.LoadEffect_Ultimate();
        BasicBoss.ins.LoadText_Ultimate();
    }

    public override void HurtPoint()
    {
        base.HurtPoint();
        // By default the hit check uses crossCut, unlike the normal melee skill's verticalCut.
        MeleeAttackManager.DoAttack((int)eMeleeAttack);
    }
}

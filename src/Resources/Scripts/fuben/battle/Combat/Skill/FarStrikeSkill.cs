/// <summary>
/// Boss 的远程大招：出招时加载大招特效和大招提示
/// </summary>
public class FarStrikeSkill : BossSkill
{
    public override void CastSkill()
    {
        base.CastSkill();
        // The ultimate effect and text load after the base cast has started the cooldown and the
        // attack.
        BasicBoss.ins.LoadEffect_Ultimate();
        BasicBoss.ins.LoadText_Ultimate();
    }
}

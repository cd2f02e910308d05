/// <summary>
/// Boss 的远程普通技能（如 FarNormal1_Zhutian 扔车）
/// </summary>
public class FarNormalSkill : BossSkill
{
    [System.NonSerialized] public Enum_BossSkillStep eSkillStep = Enum_BossSkillStep.ending;

    public override void CastSkill()
    {
        // The step is set to attack before the base cast, so it is already current while the
        // posture's DoAttack runs.
        eSkillStep = Enum_BossSkillStep.attack;
        base.CastSkill();
    }

    public override void AttackEnd()
    {
        base.AttackEnd();
        // Both a normal end and an interruption leave the step at ending, which is also its
        // starting value.
        eSkillStep = Enum_BossSkillStep.ending;
    }

    public override void InterruptSkill()
    {
        base.InterruptSkill();
        eSkillStep = Enum_BossSkillStep.ending;
    }
}

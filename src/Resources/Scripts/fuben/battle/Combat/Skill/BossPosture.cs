/// <summary>
/// Boss 技能的一个招式（如 BusGo_Posture）：由技能按类名生成，出招、出手、收招、打断时行动
/// </summary>
public class BossPosture
{
    /// <summary>
    /// These four hooks do nothing by default; BossSkill calls them when a posture instance exists.
    /// </summary>
    public virtual void DoAttack()
    {
    }

    public virtual void HurtPoint()
    {
    }

    public virtual void AttackEnd()
    {
    }

    public virtual void InterruptSkill()
    {
    }
}

/// <summary>
/// Boss 通用的动画状态（各 Boss 再换成自己的状态，如 Enum_ZhutianAnimatorState）
/// </summary>
public enum Enum_BossAnimatorState
{
    idle,
    bossShow,
    attacked,
    dead,
}

/// <summary>
/// Boss 的横向状态（施放条件用，目前没有取值被用到）
/// </summary>
public enum Enum_BossHorizonState
{
}

/// <summary>
/// Boss 的近身攻击（MeleeAttackManager 的攻击范围）
/// </summary>
public enum Enum_BossMeleeAttack
{
    crossCut,       //横砍
    verticalCut,    //竖劈
}

/// <summary>
/// Boss 技能的步骤
/// </summary>
public enum Enum_BossSkillStep
{
    prepareWalk,    //走到合适的位置
    attack,         //出招
    ending,         //收招
}

/// <summary>
/// Boss 技能的分类：远程/近身，普通/大招
/// </summary>
public enum Enum_BossSkillType
{
    farNormal,
    farStrike,
    meleeNormal,
    meleeStrike,
}

/// <summary>
/// 无尽模式打 Boss 的时间段（越早打死得分越高）
/// </summary>
public enum Enum_BossTimeSection
{
    First,
    Second,
    Third,
}

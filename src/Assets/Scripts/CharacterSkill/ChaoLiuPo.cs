/*
 * On spawn, sets fDeleteDelay to 8 and zeroes travelled distance before the base spawn setup.
 */
using dradevan.Item;

/// <summary>
/// 潮流破（女角色专属）
/// </summary>
public class ChaoLiuPo:HeroSkill
{
    void OnSpawned()
    {
        fDeleteDelay = 8;
        fDistanceTotal = 0;

        base.OnSpawned();
    }
}

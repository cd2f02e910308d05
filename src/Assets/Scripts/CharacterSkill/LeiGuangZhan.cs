using dradevan.Item;

/// <summary>
/// 雷光斩 （男角色专属）
/// </summary>
public class LeiGuangZhan:HeroSkill
{
    void OnSpawned()
    {
        // Reset the travelled distance so each spawn measures its range from zero.
        fDeleteDelay = 8;
        fDistanceTotal = 0;

        base.OnSpawned();
    }
}

/*
 * Stores two one-time gift-pack flags in PlayerPrefs as 1 for done and reads them back. A missing
 * key counts as not done, and each setter saves at once.
 */
using UnityEngine;

/// <summary>
/// 礼包的一次性标记 (新手特惠是否已买, 教学礼包是否已领)
/// </summary>
public class PlayerPrefsManager
{
    public static bool LiBao_IsBuy_XinShouTeHui()
    {
        return PlayerPrefs.GetInt(Enum_PlayerPrefsKey.Key_Buy_XinShouTeHui.ToString(), 0) == 1;
    }

    public static void LiBao_Buy_XinShouTeHui()
    {
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.Key_Buy_XinShouTeHui.ToString(), 1);
        PlayerPrefs.Save();
    }

    public static bool LiBao_IsEarn_TeachLiBao()
    {
        return PlayerPrefs.GetInt(Enum_PlayerPrefsKey.Key_Earn_TeachLiBao.ToString(), 0) == 1;
    }

    public static void LiBao_Earn_TeachLiBao()
    {
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.Key_Earn_TeachLiBao.ToString(), 1);
        PlayerPrefs.Save();
    }
}

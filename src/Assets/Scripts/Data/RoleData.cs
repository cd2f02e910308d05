/*
 * Holds one hero's or chongke's level and gear levels. Each constructor picks the display name,
 * the max level where needed, and a PlayerPrefs key built from the enum name, then loads saved
 * levels over the defaults. Save writes the four levels as one '*'-separated string that Load
 * reads back.
 */
using UnityEngine;

/// <summary>
/// 一个斗士 (RoleType) 或冲客 (NSNS_FormType) 的等级数据, 存于 PlayerPrefs "KeyLevel_"+类型名
/// </summary>
public class RoleData
{
    /// <summary> 斗士: 火0 光1 土2 水3 天4 (同 Enum_PlayerPrefs_KeyEachHero), 辉煌帝5 </summary>
    public enum RoleType
    {
        HuoYanShen,
        GuangHuiShen,
        TuoShen,
        ShuiShen,
        TianShen,
        HuiHuangDi,
    }

    /// <summary> 第一次选择的一对男女 </summary>
    public enum NSNS_RoleType
    {
        Wanglele,
        Yusheng,
    }

    /// <summary> 冲客, 顺序同 PublicData.arrRoleAttr 的行 </summary>
    public enum NSNS_FormType
    {
        Nvchongke,
        Dama,
        Lgn,
        Dabai,
        Xihanan,
        Newgirl,
        EnumLength,
    }

    /// <summary>
    /// Indexed by RoleType, so the order must match that enum.
    /// </summary>
    private static readonly string[] arrRoleName = { "火焰神", "光辉神", "土神", "水神", "天神", "辉煌帝" };

    public string strName;
    public int level = 1;
    public int levelMax = 5;
    public int levelWeapon = 1;
    public int levelCamail = 1;
    public int levelShoes = 1;
    public int iLevelWeaponMax = 5;
    public int iLevelCamailMax = 5;
    public int iLevelShoesMax = 5;

    private readonly string strKey;

    public RoleData(RoleType type)
    {
        strName = arrRoleName[(int)type];
        strKey = "KeyLevel_" + type;
        Load();
    }

    public RoleData(NSNS_FormType form)
    {
        strName = PublicData.arrRoleAttr[(int)form, (int)PublicData.Enum_RoleAttrIndex.Name];
        // The max level comes from the same table row as the name; a non-numeric cell makes
        // int.Parse throw.
        levelMax = int.Parse(PublicData.arrRoleAttr[(int)form, (int)PublicData.Enum_RoleAttrIndex.MaxLevel]);
        strKey = "KeyLevel_" + form;
        Load();
    }

    /// <summary> 存档: 等级*武器*护甲*鞋子 </summary>
    public void Save()
    {
        // Level 3 with weapon 2, armor 1 and shoes 4 is stored as "3*2*1*4". The max levels are
        // not saved.
        PlayerPrefs.SetString(strKey, level + "*" + levelWeapon + "*" + levelCamail + "*" + levelShoes);
        PlayerPrefs.Save();
    }

    private void Load()
    {
        string[] arr = PlayerPrefs.GetString(strKey, string.Empty).Split('*');
        // An unsaved role reads as an empty string, which splits into one piece, so the defaults
        // of 1 stay. Any other piece count is ignored too, while a non-numeric piece makes
        // int.Parse throw.
        if (arr.Length == 4)
        {
            level = int.Parse(arr[0]);
            levelWeapon = int.Parse(arr[1]);
            levelCamail = int.Parse(arr[2]);
            levelShoes = int.Parse(arr[3]);
        }
    }
}

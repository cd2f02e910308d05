/*
 * Reads upgradeable common property values from the shared data table and keeps each property's
 * upgrade level in PlayerPrefs under "KeyCommonLevel_" plus its integer id. A property's value is
 * column 5 plus column 6 times the saved level; column 7 holds the final maximum and column 8 a
 * '*'-separated list of upgrade costs indexed by current level. A missing key counts as level 0,
 * and Save_Level_ShuXing writes and flushes the level at once.
 */
using UnityEngine;
using System;
using System.Globalization;


/// <summary>
/// 修改属性的东西 [比较容易]
/// </summary>
public static class CommonPropertyManager
{
    public static float GetCommonProperty(Enum_CommonProperty eCommon)
    {
        // 先拿到当前的等级
        string key = "KeyCommonLevel_" + (int)eCommon;
        int level = 0;
        if (PlayerPrefs.HasKey(key))
        {
            level = PlayerPrefs.GetInt(key);
        }

        //再拿到属性
        Read_Data_Node node = GodBLL.publicData.List_Common_Data[(int)eCommon];
        // Invariant culture makes "1.5" parse the same whatever the device locale.
        float fCommon = float.Parse(node.strStageStarData[5], CultureInfo.InvariantCulture);
        float fAdd = float.Parse(node.strStageStarData[6], CultureInfo.InvariantCulture);


        // Example: base 10, step 2 and level 3 give 10 + 2 × 3 = 16.
        return fCommon + fAdd * level;
    }

    public static int GetFinalMaxValue(Enum_CommonProperty eCommon)
    {
        Read_Data_Node node = GodBLL.publicData.List_Common_Data[(int)eCommon];
        return int.Parse(node.strStageStarData[7]);
    }

    public static float GetAddedCommonProperty(Enum_CommonProperty eCommon)
    {
        // 先拿到当前的等级
        string key = "KeyCommonLevel_" + (int)eCommon;
        int level = 0;
        if (PlayerPrefs.HasKey(key))
        {
            level = PlayerPrefs.GetInt(key);
        }

        //再拿到属性
        Read_Data_Node node = GodBLL.publicData.List_Common_Data[(int)eCommon];
        float fAdd = float.Parse(node.strStageStarData[6], CultureInfo.InvariantCulture);


        // Only the upgrade bonus is returned; level 0 gives 0.
        return fAdd * level;
    }

    /// <summary>
    /// 获得等级 [不同的属性 不同的等级]
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public static int Get_Level_ShuXing(int ID)
    {
        // Uses the same key scheme as the enum-based methods, so passing (int)eCommon reads the
        // same level.
        string key = "KeyCommonLevel_" + (int)ID;
        int level = 0;
        if (PlayerPrefs.HasKey(key))
        {
            level = PlayerPrefs.GetInt(key);
        }

        return level;
    }

    // 根据等级和属性，得到 升级费用
    public static int Get_Money_LevelUp(Enum_CommonProperty eCommon, int iLevelOld)
    {
        Read_Data_Node node = GodBLL.publicData.List_Common_Data[(int)eCommon];
        // 拿到用来剥离的string
        string str = node.strStageStarData[8];
        // For "100*200*400", level 0 costs 100 and level 2 costs 400; level 3 or higher returns -1
        // to mean max level.
        string[] strArrayTemp = str.Split('*');
        if (iLevelOld < strArrayTemp.Length)
        {
            return int.Parse(strArrayTemp[iLevelOld]);
        }
        else
        {
            return -1; // MAX LEVEL!!
        }
    }

    /// <summary>
    /// 保存等级 [多个属性的等级都一样读取，不好弄]
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="level"></param>
    public static void Save_Level_ShuXing(int ID, int level)
    {
        string key = "KeyCommonLevel_" + (int)ID;
        PlayerPrefs.SetInt(key, level);
        // Flushes to storage right away instead of waiting for the application to quit.
        PlayerPrefs.Save();

        dradevan.Tools.Debug.Log(key + "  " + level);
    }
}

/*
 * Keeps per-player counters in four ushort arrays: player actions, items, enemy kills and other
 * counts, each indexed by casting an enum to int. Each array has add, set, get and reset helpers,
 * plus a save string of '|'-separated numbers. GetAllSaveData joins the four save strings with '*'
 * in that order, and ParseSaveData splits them back in the same order. Two instances are equal
 * only if they share the sequence number the constructor hands out.
 */
using UnityEngine;
using System.Text;
using dradevan.Item;

/// <summary>
/// 统计数据
/// </summary>
public class CollectData
{
    #region 对象计时
    private int iIndex;
    /// <summary>
    /// Static and shared by all instances, so each new CollectData takes the next number counting
    /// up from 0; Equals relies on this.
    /// </summary>
    private static int iCounter = 0;

    public CollectData()
    {
        iIndex = iCounter;
        iCounter++;
    }
    #endregion

    public int ID_Star;
    #region 玩家动作数据
    /// <summary>
    /// Indexed by (int)Enum_PlayerAction; any value of 4 or more throws IndexOutOfRangeException.
    /// </summary>
    public ushort[] arrPlayerActionTime = new ushort[4];

    public void AddPlayerActionTime(Enum_PlayerAction actionType)
    {
        // Incrementing a ushort wraps, so 65535 plus one becomes 0.
        arrPlayerActionTime[(int)actionType]++;
    }

    public void SetPlayerActionTime(Enum_PlayerAction actionType, int num)
    {
        // The cast keeps only the low 16 bits, so 70000 stores 4464 and -1 stores 65535.
        arrPlayerActionTime[(int)actionType] = (ushort)num;
    }

    public int GetPlayerActionTime(Enum_PlayerAction actionType)
    {
        return arrPlayerActionTime[(int)actionType];
    }

    public int GetPlayerLeftRightActionTime()
    {
        int d = 0;
        // Sums slots 2 and 3 only.
        d = arrPlayerActionTime[2] +
            arrPlayerActionTime[3];
        return d;
    }

    public void ResetPlayerActionTime()
    {
        int length = arrPlayerActionTime.Length;
        for (int i = 0; i < length; i++)
        {
            arrPlayerActionTime[i] = 0;
        }
    }

    /// <summary>
    /// 获取玩家动作保存数据
    /// </summary>
    public string GetPlayerActionSaveData()
    {
        StringBuilder sb = new StringBuilder();
        int length = arrPlayerActionTime.Length;
        for (int i = 0; i < length; i++)
        {
            // Produces text such as "3|0|12|1" with no trailing separator; ParseSaveData splits on
            // the same character.
            sb.Append(arrPlayerActionTime[i]);
            if (i + 1 < length)
                sb.Append('|');
        }
        return sb.ToString();
    }

    /// <summary>
    /// 解析玩家动作数据
    /// </summary>
    public void ParsePlayerActionData(string data)
    {
        ParseSaveData(data, ref arrPlayerActionTime);
    }
    #endregion

    #region 道具数据
    /// <summary>
    /// Indexed by (int)Enum_ItemID. AddItemNum and GetItemNum reject None, but SetItemNum does not.
    /// </summary>
    public ushort[] arrItemNum = new ushort[143];

    public void AddItemNum(Enum_ItemID id)
    {
        if (id == Enum_ItemID.None) return;
        arrItemNum[(int)id]++;
    }

    public void SetItemNum(Enum_ItemID id, int num)
    {
        arrItemNum[(int)id] = (ushort)num;
    }

    public int GetItemNum(Enum_ItemID id)
    {
        if (id == Enum_ItemID.None) return 0;
        return arrItemNum[(int)id];
    }

    public int GetAllItemNum()
    {
        int d = 0;
        int length = arrItemNum.Length;
        Enum_ItemID id;
        for (int i = 0; i < length; i++)
        {
            id = (Enum_ItemID)i;
            // Sums only slot 0 and the DoubleEnergy, WuDi and JinBiShuangBei ids; all other items
            // are left out.
            if ((int)id == 0 || id == Enum_ItemID.DoubleEnergy || id == Enum_ItemID.WuDi || id == Enum_ItemID.JinBiShuangBei)
            {
                d += arrItemNum[i];
            }
        }
        return d;
    }

    public void ResetItemNum()
    {
        int length = arrItemNum.Length;
        for (int i = 0; i < length; i++)
        {
            arrItemNum[i] = 0;
        }
    }

    /// <summary>
    /// 获取道具保存数据
    /// </summary>
    public string GetItemSaveData()
    {
        StringBuilder sb = new StringBuilder();
        int length = arrItemNum.Length;
        for (int i = 0; i < length; i++)
        {
            sb.Append(arrItemNum[i]);
            if (i + 1 < length)
                sb.Append('|');
        }
        return sb.ToString();
    }

    /// <summary>
    /// 解析道具数据
    /// </summary>
    public void ParseItemData(string data)
    {
        ParseSaveData(data, ref arrItemNum);
    }
    #endregion

    #region 击杀记录
    /// <summary>
    /// Indexed by (int)Enum_EnemyType; KillEnemy and GetKillEnemyNum ignore None.
    /// </summary>
    public ushort[] arrKillEnemy = new ushort[16];

    public void KillEnemy(Enum_EnemyType type)
    {
        if (type == Enum_EnemyType.None) return;
        arrKillEnemy[(int)type]++;
    }

    public void SetKillEnemy(Enum_EnemyType type, int num)
    {
        arrKillEnemy[(int)type] = (ushort)num;
    }

    public int GetKillEnemyNum(Enum_EnemyType type)
    {
        if (type == Enum_EnemyType.None) return 0;
        return arrKillEnemy[(int)type];
    }

    public int GetTotalKillEnemyNum()
    {
        int totalNum = 0;
        // The total is an int, so it does not wrap even when all 16 slots hold 65535.
        foreach (int num in arrKillEnemy)
        {
            totalNum += num;
        }
        return totalNum;
    }

    public int GetKillBossNum()
    {
        string tname = "Boss_";
        string sname = null;
        int totalNum = 0;
        int length = arrKillEnemy.Length;
        for (int i = 0; i < length; i++)
        {
            // An index with no enum member turns into its digits, which never contain "Boss_", so
            // only named members containing that text are counted.
            sname = ((Enum_EnemyType)i).ToString();
            if (sname.IndexOf(tname) != -1)
            {
                totalNum += arrKillEnemy[i];
            }
        }
        return totalNum;
    }

    public void ResetKillEnemyNum()
    {
        int length = arrKillEnemy.Length;
        for (int i = 0; i < length; i++)
        {
            arrKillEnemy[i] = 0;
        }
    }

    /// <summary>
    /// 获取击杀记录保存数据
    /// </summary>
    public string GetKillEnemySaveData()
    {
        StringBuilder sb = new StringBuilder();
        int length = arrKillEnemy.Length;
        for (int i = 0; i < length; i++)
        {
            sb.Append(arrKillEnemy[i]);
            if (i + 1 < length)
                sb.Append('|');
        }
        return sb.ToString();
    }

    /// <summary>
    /// 解析击杀记录数据
    /// </summary>
    public void ParseKillEnemyData(string data)
    {
        ParseSaveData(data, ref arrKillEnemy);
    }
    #endregion

    #region 其他统计
    public enum Enum_CountType
    {
        PlayerDead,
        PlayerRevive,
        PlayerUseSkill,
        StageClearTime,
        FullHpClearStageTime,
        LoseOneHpClearStageTime,
        KillBossTime,
        KillBossNum,
        UnlockStageNum,
        SkillUpdateTime,
        ItemUpdateTime,
        EquipmentUpdateTime,
        RoleUpdateTime,
        SignInNum,
        EnumLength
    }
    /// <summary>
    /// Sized from EnumLength, so a member added before EnumLength grows both this array and its
    /// save string.
    /// </summary>
    public ushort[] arrOtherCount = new ushort[(int)Enum_CountType.EnumLength];

    public void AddOtherCount(Enum_CountType type, int delta)
    {
        int index = (int)type;
        switch (type)
        {
            case Enum_CountType.StageClearTime:
                // Zero means no clear time has been recorded yet; after that, only a smaller value
                // replaces the stored one. Example: stored 90, then 120 keeps 90, then 60 stores
                // 60.
                if (arrOtherCount[index] > 0)
                {
                    //通关时间只记录最快的一次
                    arrOtherCount[index] = (ushort)Mathf.Min(delta, arrOtherCount[index]);
                }
                else
                {
                    //得记录当前值
                    arrOtherCount[index] = (ushort)delta;
                }
                break;
            default:
                // Other counters accumulate. A negative delta is cast to ushort first, so adding
                // -1 to 5 gives 5 + 65535 = 65540, which wraps to 4.
                arrOtherCount[index] += (ushort)delta;
                break;
        }
        arrOtherCount[index] = (ushort)Mathf.Clamp(arrOtherCount[index], 0, ushort.MaxValue);
    }

    public ushort GetOtherCount(Enum_CountType type)
    {
        return arrOtherCount[(int)type];
    }

    public void SetOtherCount(Enum_CountType type, int num)
    {
        arrOtherCount[(int)type] = (ushort)num;
        arrOtherCount[(int)type] = (ushort)Mathf.Clamp(arrOtherCount[(int)type], 0, ushort.MaxValue);
    }

    public void ResetOtherCount(Enum_CountType type)
    {
        arrOtherCount[(int)type] = 0;
    }

    public void ResetOtherCount()
    {
        int length = arrOtherCount.Length;
        for (int i = 0; i < length; i++)
        {
            arrOtherCount[i] = 0;
        }
    }

    /// <summary>
    /// 获取其他统计保存数据
    /// </summary>
    public string GetOtherSaveData()
    {
        StringBuilder sb = new StringBuilder();
        int length = arrOtherCount.Length;
        for (int i = 0; i < length; i++)
        {
            sb.Append(arrOtherCount[i]);
            if (i + 1 < length)
                sb.Append('|');
        }
        return sb.ToString();
    }

    /// <summary>
    /// 解析其他统计数据
    /// </summary>
    public void ParseOtherData(string data)
    {
        ParseSaveData(data, ref arrOtherCount);
    }
    #endregion

    #region 总的记录存档数据
    public string GetAllSaveData()
    {
        string dataAction = GetPlayerActionSaveData();
        string dataItem = GetItemSaveData();
        string dataEnemy = GetKillEnemySaveData();
        string dataOther = GetOtherSaveData();
        StringBuilder sb = new StringBuilder();
        sb.Append(dataAction);
        sb.Append('*');
        sb.Append(dataItem);
        sb.Append('*');
        sb.Append(dataEnemy);
        sb.Append('*');
        sb.Append(dataOther);
        return sb.ToString();
    }

    public void ParseSaveData(string data)
    {
        // Null or empty input returns without touching any array.
        if (string.IsNullOrEmpty(data)) return;

        string[] dataArray = data.Split(new char[] { '*' });
        int length = dataArray.Length;
        for (int i = 0; i < length; i++)
        {
            // An empty section, such as the third in "1|2**3", leaves that array unchanged.
            // Sections after the fourth are ignored.
            if (string.IsNullOrEmpty(dataArray[i]))
            {
                continue;
            }
            switch (i)
            {
                case 0:
                    ParseSaveData(dataArray[i], ref arrPlayerActionTime);
                    break;
                case 1:
                    ParseSaveData(dataArray[i], ref arrItemNum);
                    break;
                case 2:
                    ParseSaveData(dataArray[i], ref arrKillEnemy);
                    break;
                case 3:
                    ParseSaveData(dataArray[i], ref arrOtherCount);
                    break;
            }
        }
    }

    public void ParseSaveData(string data, ref ushort[] array)
    {
        string[] strArray = data.Split(new char[] { '|' });
        // Parses only as many entries as both sides have: "3|0|5" read into a four-slot array sets
        // three slots and keeps the fourth. ushort.Parse throws on text that is not a number and
        // on values above 65535.
        int length = Mathf.Min(strArray.Length, array.Length);
        for (int i = 0; i < length; i++)
        {
            array[i] = ushort.Parse(strArray[i]);
        }
    }

    public void ResetAll()
    {
        // Clears all four arrays but keeps iIndex, so Equals still matches the same instances as
        // before.
        ResetPlayerActionTime();
        ResetItemNum();
        ResetKillEnemyNum();
        ResetOtherCount();
    }
    #endregion

    /// <summary>
    /// Ignores all counters and compares only the construction sequence number; an object of any
    /// other type is never equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        CollectData cd = obj as CollectData;
        if (cd == null) return false;
        bool equals = (this.iIndex == cd.iIndex);
        return equals;
    }
}

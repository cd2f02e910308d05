/*
 * Holds one mission or achievement row and checks it against collected stats. The constructor
 * reads the row's cells by the MissionData.Enum_StarCondition columns, turning bad numbers into 0.
 * IsMeetCondition picks the stat for its type from a CollectData, returns it through curValue and
 * compares it with iConditionNum. Best-time and rank types pass when a recorded value is at most
 * N, the skill-limit type passes when the count is below N, and the rest pass when the count
 * reaches N. GetMissionSaveData and ParseMissionSaveData store dataMission inside MissionData's
 * save string.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;

/// <summary>
/// 一条任务/成就: 由 MissionData 的表行构造, 按类型从统计数据 CollectData 里取当前值判断是否达成
/// </summary>
public class MissionCondition
{
    /// <summary>
    /// 任务类型 (表里第4列的数值)
    /// </summary>
    public enum missionType
    {
        TongGuanShiJian = 10,   //任意一关 N 秒内通关
        DuoGuoZhangAi = 11,     //移动闪避
        ManXueTongGuan = 12,    //满血通关
        SunXueYiDi = 13,        //只损一滴血通关
        JiShaBOSS_Time = 14,    //N 秒内击杀BOSS
        ShiFangJiNeng = 15,     //释放技能
        JiShaBOSS = 16,
        JiShaGuaiWu = 17,
        JieSuoGuanKa = 18,      //累积解锁关卡
        ChiNengLiangDou = 19,
        FuHuoCiShu = 20,
        ShiFangJiNeng_2 = 21,   //通关时释放技能少于 N 次
        ShengJiShuXing = 22,    //属性升级
        PaiHangBang_MingCi = 31,
        TiaoYue = 91,
        DiHua = 92,
        ChiJinBi = 93,
        ShouJiDaoJu = 95,
        DengLuTianShu = 97,
        JueSeSiWang = 98,
    }

    /// <summary>
    /// 成就状态 (排序时 可领取的在前)
    /// </summary>
    public enum Enum_ChengJiuState
    {
        Finished,
        Unfinished,
        YiLingQu,
    }

    public int iID;
    public string strName;
    public string strDescription;
    public string description { get { return strDescription; } }
    public missionType type;
    public int iConditionNum;
    public int iItemID;
    public int iActionID;
    public int iEnemyID;
    public int iAwardZuanShi;
    public int iAwardMoney;
    public bool isAddUp;        //累积(true) 或 单关卡
    public int iZuanShi_XiaoHao; //直接完成任务的花费
    public int iJinBi_XiaoHao;
    public ushort iPoint;       //成就点
    public bool attrFinish;
    public bool attrLingQu;
    public Enum_ChengJiuState enumChengJiuState = Enum_ChengJiuState.Unfinished;
    /// <summary>
    /// Per-mission stats; ParseMissionSaveData creates them on first load.
    /// </summary>
    public CollectData dataMission;

    public MissionCondition(string[,] data, int row)
    {
        // Each cell is looked up by its MissionData.Enum_StarCondition column, and ToInt turns
        // cells that are not numbers into 0.
        iID = ToInt(data[row, (int)MissionData.Enum_StarCondition.ID]);
        strName = data[row, (int)MissionData.Enum_StarCondition.Name];
        strDescription = data[row, (int)MissionData.Enum_StarCondition.Description];
        type = (missionType)ToInt(data[row, (int)MissionData.Enum_StarCondition.Type]);
        iConditionNum = ToInt(data[row, (int)MissionData.Enum_StarCondition.Num]);
        iItemID = ToInt(data[row, (int)MissionData.Enum_StarCondition.ItemID]);
        iActionID = ToInt(data[row, (int)MissionData.Enum_StarCondition.ActionID]);
        // An empty EnemyID cell gives -1, which JiShaGuaiWu treats as any enemy.
        iEnemyID = string.IsNullOrEmpty(data[row, (int)MissionData.Enum_StarCondition.EnemyID]) ? -1 : ToInt(data[row, (int)MissionData.Enum_StarCondition.EnemyID]);
        // iAwardZuanShi is read from the AwardExp column.
        iAwardZuanShi = ToInt(data[row, (int)MissionData.Enum_StarCondition.AwardExp]);
        iAwardMoney = ToInt(data[row, (int)MissionData.Enum_StarCondition.AwardMoney]);
        // Only the exact text "1" marks an accumulated mission; anything else is single-stage.
        isAddUp = data[row, (int)MissionData.Enum_StarCondition.SingleStageOrAddUp] == "1";
        //日常任务表的最后两列是直接完成的钻石/金币花费, 成就表的最后一列是成就点
        iZuanShi_XiaoHao = ToInt(data[row, (int)MissionData.Enum_StarCondition.RefreshTime]);
        // iPoint reuses the same cell as iJinBi_XiaoHao.
        iJinBi_XiaoHao = ToInt(data[row, (int)MissionData.Enum_StarCondition.AchievePoint]);
        iPoint = (ushort)iJinBi_XiaoHao;
    }

    static int ToInt(string s)
    {
        int v;
        // Null, empty or non-numeric text gives 0.
        return int.TryParse(s, out v) ? v : 0;
    }

    /// <summary>
    /// 是否达成, curValue 返回当前统计值
    /// </summary>
    public bool IsMeetCondition(CollectData data, ref int curValue)
    {
        // Types not handled below keep 0, which passes only when iConditionNum is 0 or less.
        curValue = 0;
        if (data == null)
        {
            return false;
        }
        switch (type)
        {
            case missionType.TongGuanShiJian:
                curValue = data.GetOtherCount(CollectData.Enum_CountType.StageClearTime);
                // 0 means no time has been recorded; a 45 s clear passes a 60 s limit.
                return curValue > 0 && curValue <= iConditionNum;
            case missionType.JiShaBOSS_Time:
                curValue = data.GetOtherCount(CollectData.Enum_CountType.KillBossTime);
                return curValue > 0 && curValue <= iConditionNum;
            case missionType.ShiFangJiNeng_2:
                curValue = data.GetOtherCount(CollectData.Enum_CountType.PlayerUseSkill);
                // Needs a cleared stage and fewer than N skill uses: with a limit of 3, 2 uses
                // pass and 3 fail.
                return data.GetOtherCount(CollectData.Enum_CountType.StageClearTime) > 0 && curValue < iConditionNum;
            case missionType.PaiHangBang_MingCi:
                //排行榜缓存: 名字,分数,名次,头像
                string[] arr = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyPaihangbang_Self.ToString(), string.Empty).Split(',');
                // The cached ranking text has four comma fields with the rank third; any other
                // shape gives -1, which fails.
                curValue = arr.Length == 4 ? ToInt(arr[2]) : -1;
                return curValue > 0 && curValue <= iConditionNum;
            case missionType.TiaoYue:
            case missionType.DiHua:
                // iActionID picks which player action is counted.
                curValue = data.GetPlayerActionTime((Enum_PlayerAction)iActionID);
                break;
            case missionType.DuoGuoZhangAi:
                curValue = data.GetPlayerLeftRightActionTime();
                break;
            case missionType.ChiJinBi:
            case missionType.ChiNengLiangDou:
                // iItemID picks which item is counted.
                curValue = data.GetItemNum((Enum_ItemID)iItemID);
                break;
            case missionType.ShouJiDaoJu:
                curValue = data.GetAllItemNum();
                break;
            case missionType.JiShaGuaiWu:
                // An EnemyID of -1 counts every kill.
                curValue = iEnemyID < 0 ? data.GetTotalKillEnemyNum() : data.GetKillEnemyNum((Enum_EnemyType)iEnemyID);
                break;
            case missionType.JiShaBOSS:
                curValue = data.GetKillBossNum();
                break;
            case missionType.ManXueTongGuan:
                curValue = data.GetOtherCount(CollectData.Enum_CountType.FullHpClearStageTime);
                break;
            case missionType.SunXueYiDi:
                curValue = data.GetOtherCount(CollectData.Enum_CountType.LoseOneHpClearStageTime);
                break;
            case missionType.ShiFangJiNeng:
                curValue = data.GetOtherCount(CollectData.Enum_CountType.PlayerUseSkill);
                break;
            case missionType.FuHuoCiShu:
                curValue = data.GetOtherCount(CollectData.Enum_CountType.PlayerRevive);
                break;
            case missionType.JueSeSiWang:
                curValue = data.GetOtherCount(CollectData.Enum_CountType.PlayerDead);
                break;
            case missionType.DengLuTianShu:
                curValue = data.GetOtherCount(CollectData.Enum_CountType.SignInNum);
                break;
            case missionType.ShengJiShuXing:
                curValue = data.GetOtherCount(CollectData.Enum_CountType.EquipmentUpdateTime);
                break;
            case missionType.JieSuoGuanKa:
                // Taken from the global highest stage index, not from the stats.
                curValue = ConstValue.iStageIndexMax;
                break;
        }
        // Count types pass at N or more, so 48 out of a target of 50 fails.
        return curValue >= iConditionNum;
    }

    /// <summary>
    /// 任务统计的存档 (MissionData 用 '*' 分隔各任务, 这里把 CollectData 内部的 '*' 换成 '#')
    /// </summary>
    public string GetMissionSaveData()
    {
        // '*' becomes '#' so the text does not split MissionData's '*'-separated list;
        // ParseMissionSaveData swaps it back. A null dataMission saves as an empty string.
        return dataMission == null ? string.Empty : dataMission.GetAllSaveData().Replace('*', '#');
    }

    public void ParseMissionSaveData(string str)
    {
        if (dataMission == null)
        {
            dataMission = new CollectData();
        }
        // str must not be null, since Replace is called on it.
        dataMission.ParseSaveData(str.Replace('#', '*'));
    }
}

/*
 * Holds the daily-mission and achievement tables, turns each row into a MissionCondition once at
 * construction, and keeps progress and states in PlayerPrefs. Daily missions fill three slots, and
 * each slot walks its own column of the order table. On a new day all three slots move to the row
 * after slot 0's current one, wrapping to row 0 past a column's last filled entry. Counts reach
 * missions and achievements through the CollectData trackers listed in listUpdate: AddOtherCount
 * feeds them, then CheckChengJiu and CheckMission mark met conditions. Slots, flags, order indices
 * and states are saved as '|' and '*' delimited strings and parsed back by LoadMissionData and
 * LoadChengJiuData. The source tables are set to null after loading, so each init method can run
 * only once per instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Umeng;
using Debug = dradevan.Tools.Debug;

/// <summary>
/// Plain class rather than a component. The constructor builds both tables and restores saved
/// state. AddOtherCount reaches the checks through GodBLL.missionData.
/// </summary>
public class MissionData
{
    /// <summary>
    /// 这里控制 每天随机出现任务的个数----目前是3个
    /// </summary>
    public const byte bDaliyMissionNum = 3;

    public MissonView missonView;//ui界面

    public string[,] Mission_Richang;
    //[
    //1.ID值
    //2.名字---任务
    //3.描述
    //4.类型
    //5.数量要求----
    //6.道具ID值---收集相关
    //7.动作ID值
    //8.敌人ID值
    //9.玩家等级限制
    //10.任务经验奖励
    //11.任务金币奖励
    //12.道具奖励
    //13.前置条件ID
    //14.单关卡或累积
    //15.充值难度1简单2困难3地狱
    //16.环时间刷新
    //17.成就点
    //]

    [HideInInspector]
    public bool isAddStar = false; //用于新手引导 四分之一概率 加入红色星星

    public string[,] Login_Reward;

    /// <summary>
    /// Every CollectData that should receive counts: the achievement tracker dataChengJiu plus the
    /// dataMission of each active daily mission. AddCollectDataToList keeps the list free of
    /// duplicates, and AddOtherCount forwards each delta to every entry.
    /// </summary>
    public List<CollectData> listUpdate;

    /// <summary>
    /// Set by InitMissionData to the number of MissionCondition objects built from the daily table.
    /// Rows with a repeated ID are counted too.
    /// </summary>
    public int iMissionNum;

    /// <summary>
    /// Filled by InitMissionData as the transpose of MISSION_RICHANG_ORDER, indexed [slot, row].
    /// For example, missionRichangOrder[1, 4] is the second-column ID of the fifth order row.
    /// </summary>
    public string[,] missionRichangOrder;//日常任务顺序表

    #region 日常任务
    /// <summary>
    /// 管理数据的链表
    /// </summary>
    private List<MissionCondition> listMissionData;

    /// <summary>
    /// The three active daily missions. Slot i is drawn from column i of the order table. Entries
    /// are the same objects held in listMissionData, not copies. A null slot is saved as "error"
    /// and is skipped by the check, reset and save loops.
    /// </summary>
    public MissionCondition[] arrCurrentMissionData;

    /// <summary>
    /// Per-slot row index into missionRichangOrder, persisted as "a|b|c" under KeyMissionID_Order.
    /// GetNewMission writes the wrapped index back here before using it.
    /// </summary>
    public int[] index_mission_order = new int[3];

    /// <summary>
    /// Count of non-empty IDs in each order column, computed by InitMissionData. GetNewMission
    /// wraps an index equal to or above this count back to 0.
    /// </summary>
    public int[] index_mission_num_max = new int[3];

    /// <summary>
    /// Per slot, true when CheckMission found the mission already finished at the start of that
    /// call. A mission that becomes finished during a call is flagged only on the next call.
    /// </summary>
    public bool[] index_mission_over_bool = new bool[3];

    /// <summary>
    /// Number of slots already finished when CheckMission began. It is reset to 0 on each call.
    /// </summary>
    public int missionFinshedNum = 0;

    /// <summary>
    /// Set to true only by InitCurrentMission when a new day's missions are created. Nothing in
    /// this class sets it back to false.
    /// </summary>
    [HideInInspector]
    public bool isNewMissonData = false;//判断是否是新的日常任务

    /// <summary>
    /// Mission types grouped by check category. CheckChengJiu picks one group per
    /// Enum_ChengJiuCheckType and looks up each type in tableChengJiu, skipping types that have no
    /// achievement rows.
    /// </summary>
    private MissionCondition.missionType[] arrPlayerControlGroup = new MissionCondition.missionType[3]{
        MissionCondition.missionType.TiaoYue,
        MissionCondition.missionType.DiHua,
        MissionCondition.missionType.DuoGuoZhangAi
    };

    private MissionCondition.missionType[] arrPlayerActionGroup = new MissionCondition.missionType[4]{
        MissionCondition.missionType.FuHuoCiShu,
        MissionCondition.missionType.ShiFangJiNeng,
        MissionCondition.missionType.JueSeSiWang,
        MissionCondition.missionType.ShiFangJiNeng_2
    };
    private MissionCondition.missionType[] arrEarnItemGroup = new MissionCondition.missionType[3]{
        MissionCondition.missionType.ChiJinBi,
        MissionCondition.missionType.ShouJiDaoJu,
        MissionCondition.missionType.ChiNengLiangDou
    };
    private MissionCondition.missionType[] arrKillEnemyGroup = new MissionCondition.missionType[2]{
        MissionCondition.missionType.JiShaGuaiWu,
        MissionCondition.missionType.JiShaBOSS
    };
    /// <summary>
    /// Empty group, so a CheckChengJiu call with OtherCount loops over nothing, changes no state
    /// and does not save.
    /// </summary>
    private MissionCondition.missionType[] arrOtherCountGroup = new MissionCondition.missionType[]{
    };

    /// <summary>
    /// Selects a group array in CheckChengJiu. EnumLength has no case there, so passing it leaves
    /// the group null and the call does nothing.
    /// </summary>
    public enum Enum_ChengJiuCheckType
    {
        PlayerControl = 0,
        PlayerAction = 1,
        EarnItem = 2,
        KillEnemy = 3,
        OtherCount = 4,
        EnumLength = 5
    }

    #endregion 日常任务

    #region 数据说明

    /// <summary>
    /// Zero-based column indices of a 17-entry table row. ID is column 0 and AchievePoint is column
    /// 16, the same order as the 1-based list written above Mission_Richang.
    /// </summary>
    public enum Enum_StarCondition
    {
        ID = 0,
        Name = 1,
        Description = 2,
        Type = 3,
        Num = 4,
        ItemID = 5,
        ActionID = 6,
        EnemyID = 7,
        PlayerLevel = 8,
        AwardExp = 9,
        AwardMoney = 10,
        AwardItem = 11,
        BeforeCondition = 12,
        SingleStageOrAddUp = 13,
        DifficultyLevel = 14,
        RefreshTime = 15,
        AchievePoint = 16,
    }

    #endregion 数据说明

    /// <summary>
    /// Daily mission source rows, 17 columns each in Enum_StarCondition order. IDs are not unique:
    /// 10001, 10002, 10003, 20001, 20002 and 20003 each appear on two rows, and both ID lookups
    /// (GetNewMission and LoadMissionData) take the earlier row. InitMissionData sets this field to
    /// null after building listMissionData.
    /// </summary>
    private string[,] MISSION_RICHANG = new string[,] { 
    { "10001","疯狂跳跃","跳跃10次","91","10",string.Empty,"0",string.Empty,"1-100","0","200","20001*1","0","1","1","100","2000"},
    { "10002","疯狂跳跃","跳跃20次","91","20",string.Empty,"0",string.Empty,"1-100","0","300","40019*2","0","1","1","150","2000"},
    { "20001","疯狂跳跃","跳跃30次","91","30",string.Empty,"0",string.Empty,"1-100","0","300","20001*1","0","1","1","100","2000"},
    { "20002","疯狂跳跃","跳跃100次","91","100",string.Empty,"0",string.Empty,"1-100","0","300","20005*1","0","1","1","150","2000"},
    { "30001","疯狂跳跃","跳跃200次","91","200",string.Empty,"0",string.Empty,"1-100","0","300","20002*1","0","1","1","200","4000"},
    { "30002","疯狂跳跃","跳跃300次","91","300",string.Empty,"0",string.Empty,"1-100","0","300","20002*1","0","1","1","200","4000"},
    { "10003","疯狂跳跃","单关跳跃10次","91","10",string.Empty,"0",string.Empty,"1-100","0","300","20001*1","0","0","1","100","6000"},
    { "10004","疯狂跳跃","单关跳跃20次","91","20",string.Empty,"0",string.Empty,"1-100","0","300","40019*1","0","0","2","100","6000"},
    { "20003","疯狂跳跃","单关跳跃40次","91","40",string.Empty,"0",string.Empty,"1-100","0","300","40019*2","0","0","2","150","6000"},
    { "30003","疯狂跳跃","单关跳跃100次","91","60",string.Empty,"0",string.Empty,"1-100","0","300","20005*1","0","0","3","150","6000"},

    { "10005","疯狂下滑","下滑过10次","92","10",string.Empty,"1",string.Empty,"1-100","0","200","20001*1","0","1","1","100","2000"},
    { "10006","疯狂下滑","下滑过20次","92","20",string.Empty,"1",string.Empty,"1-100","0","200","20001*1","0","1","1","100","2000"},
    { "20004","疯狂下滑","下滑过30次","92","30",string.Empty,"1",string.Empty,"1-100","0","200","40019*2","0","1","1","150","2000"},
    { "20005","疯狂下滑","下滑过100次","92","100",string.Empty,"1",string.Empty,"1-100","0","300","40019*2","0","1","1","150","2000"},
    { "30004","疯狂下滑","下滑过200次","92","200",string.Empty,"1",string.Empty,"1-100","0","400","20002*1","0","1","1","100","4000"},
    { "30005","疯狂下滑","下滑过300次","92","300",string.Empty,"1",string.Empty,"1-100","0","400","20005*1","0","1","1","150","4000"},
    { "10007","疯狂下滑","单关下滑5次","92","5",string.Empty,"1",string.Empty,"1-100","0","200","20001*1","0","0","1","100","6000"},
    { "10008","疯狂下滑","单关下滑10次","92","10",string.Empty,"1",string.Empty,"1-100","0","200","20001*1","0","0","2","100","6000"},
    { "20006","疯狂下滑","单关下滑20次","92","20",string.Empty,"1",string.Empty,"1-100","0","300","20001*1","0","0","2","100","6000"},
    { "30006","疯狂下滑","单关下滑30次","92","30",string.Empty,"1",string.Empty,"1-100","0","300","40019*2","0","0","3","150","6000"},

    { "10009","收集金币","单关收集20金币","93","20","19",string.Empty,string.Empty,"1-100","0","200","20001*1","0","0","1","100","2000"},
    { "10010","收集金币","单关收集50金币","93","50","19",string.Empty,string.Empty,"1-100","0","200","20001*1","0","0","1","100","2000"},
    { "20007","收集金币","单关收集100金币","93","100","19",string.Empty,string.Empty,"1-100","0","300","20002*1","0","0","1","200","2000"},
    { "30007","收集金币","单关收集120金币","93","120","19",string.Empty,string.Empty,"1-100","0","300","20003*1","0","0","2","300","2000"},
    { "10011","收集金币","收集20金币","93","20","19",string.Empty,string.Empty,"1-100","0","200","20001*1","0","1","1","100","2000"},
    { "10012","收集金币","收集50金币","93","50","19",string.Empty,string.Empty,"1-100","0","200","40019*2","0","1","1","150","2000"},
    { "20008","收集金币","收集100金币","93","100","19",string.Empty,string.Empty,"1-100","0","200","20002*1","0","1","1","100","2000"},
    { "20009","收集金币","收集200金币","93","200","19",string.Empty,string.Empty,"1-100","0","300","20002*1","0","1","1","100","4000"},
    { "30008","收集金币","收集300金币","93","300","19",string.Empty,string.Empty,"1-100","0","300","40019*4","0","1","2","500","4000"},
    { "30009","收集金币","收集500金币","93","500","19",string.Empty,string.Empty,"1-100","0","400","20003*1","0","1","3","300","4000"},

    { "10013","涅槃","死亡达到5次","98","5",string.Empty,string.Empty,string.Empty,"1-100","0","400","20005*1","0","1","1","150","2000"},
    { "20010","涅槃","死亡达到10次","98","10",string.Empty,string.Empty,string.Empty,"1-100","0","400","20005*1","0","1","2","150","2000"},
    { "30010","涅槃","死亡达到15次","98","15",string.Empty,string.Empty,string.Empty,"1-100","0","400","20005*1","0","1","2","150","4000"},

    { "10014","争分夺秒","任意一关60秒通关","10","60",string.Empty,string.Empty,string.Empty,"1-100","0","200","20001*1","0","0","1","100","4000"},
    { "20011","争分夺秒","任意一关40秒通关","10","40",string.Empty,string.Empty,string.Empty,"1-100","0","400","20003*1","0","0","1","300","4000"},
    { "30011","争分夺秒","任意一关30秒通关","10","30",string.Empty,string.Empty,string.Empty,"1-100","0","400","20002*1","0","0","2","200","4000"},

    { "10015","疯狂闪避","移动闪避100次","11","100",string.Empty,string.Empty,string.Empty,"1-100","0","200","20004*1","0","1","1","150","6000"},
    { "20012","疯狂闪避","移动闪避200次","11","200",string.Empty,string.Empty,string.Empty,"1-100","0","200","20004*1","0","1","1","150","6000"},
    { "30012","疯狂闪避","移动闪避500次","11","500",string.Empty,string.Empty,string.Empty,"1-100","0","500","20004*1","0","1","2","150","6000"},

    { "10016","冲刺加力","释放过10次技能","15","10",string.Empty,string.Empty,string.Empty,"1-100","0","200","20004*1","0","1","1","150","6000"},
    { "20013","冲刺加力","释放过20次技能","15","20",string.Empty,string.Empty,string.Empty,"1-100","0","200","20004*1","0","1","2","150","2000"},
    { "30013","冲刺加力","释放过50次技能","15","50",string.Empty,string.Empty,string.Empty,"1-100","0","300","20004*1","0","1","2","150","2000"},

    { "10017","能量应援","获得1000能量豆","19","1000","15",string.Empty,string.Empty,"1-100","0","200","20002*1","0","1","1","200","2000"},
    { "20014","能量应援","获得2000能量豆","19","2000","15",string.Empty,string.Empty,"1-100","0","400","20002*1","0","1","1","200","2000"},
    { "30014","能量应援","获得3000能量豆","19","3000","15",string.Empty,string.Empty,"1-100","0","250","20003*1","0","1","2","300","4000"},

    { "10018","重生","复活10次","20","10",string.Empty,string.Empty,string.Empty,"1-100","0","500","20005*5","0","1","2","750","10000"},
    { "20015","重生","复活30次","20","30",string.Empty,string.Empty,string.Empty,"1-100","0","500","20005*10","0","1","3","1500","15000"},
    { "30015","重生","复活50次","20","50",string.Empty,string.Empty,string.Empty,"1-100","0","500","20005*15","0","1","3","2250","25000"},

    { "91001","疯狂跳跃","跳跃2次","91","2",string.Empty,"0",string.Empty,"1-100","0","200","20001*1","0","1","1","100","2000"},
    { "91002","疯狂跳跃","跳跃10次","91","10",string.Empty,"0",string.Empty,"1-100","0","300","40019*2","0","1","1","150","2000"},
    { "91003","疯狂跳跃","跳跃20次","91","20",string.Empty,"0",string.Empty,"1-100","0","300","20001*1","0","1","1","100","2000"},
    { "91004","疯狂跳跃","跳跃100次","91","100",string.Empty,"0",string.Empty,"1-100","0","300","20005*1","0","1","1","150","2000"},
    { "91005","疯狂跳跃","跳跃200次","91","200",string.Empty,"0",string.Empty,"1-100","0","300","20002*1","0","1","1","200","4000"},
    { "91006","疯狂跳跃","跳跃300次","91","300",string.Empty,"0",string.Empty,"1-100","0","300","20002*1","0","1","1","200","4000"},
    { "91007","疯狂跳跃","单关跳跃5次","91","5",string.Empty,"0",string.Empty,"1-100","0","300","20001*1","0","0","1","100","6000"},
    { "91008","疯狂跳跃","单关跳跃10次","91","10",string.Empty,"0",string.Empty,"1-100","0","300","40019*1","0","0","2","100","6000"},
    { "91009","疯狂跳跃","单关跳跃20次","91","20",string.Empty,"0",string.Empty,"1-100","0","300","40019*2","0","0","2","150","6000"},
    { "91010","疯狂跳跃","单关跳跃50次","91","50",string.Empty,"0",string.Empty,"1-100","0","300","20005*1","0","0","3","150","6000"},

    { "92001","疯狂下滑","下滑过2次","92","2",string.Empty,"1",string.Empty,"1-100","0","200","20001*1","0","1","1","100","2000"},
    { "92002","疯狂下滑","下滑过5次","92","5",string.Empty,"1",string.Empty,"1-100","0","200","20001*1","0","1","1","100","2000"},
    { "92003","疯狂下滑","下滑过10次","92","10",string.Empty,"1",string.Empty,"1-100","0","200","40019*2","0","1","1","150","2000"},
    { "92004","疯狂下滑","下滑过30次","92","30",string.Empty,"1",string.Empty,"1-100","0","300","40019*2","0","1","1","150","2000"},
    { "92005","疯狂下滑","下滑过100次","92","100",string.Empty,"1",string.Empty,"1-100","0","400","20002*1","0","1","1","100","4000"},
    { "92006","疯狂下滑","下滑过200次","92","200",string.Empty,"1",string.Empty,"1-100","0","400","20005*1","0","1","1","150","4000"},
    { "92007","疯狂下滑","单关下滑5次","92","5",string.Empty,"1",string.Empty,"1-100","0","200","20001*1","0","0","1","100","6000"},
    { "92008","疯狂下滑","单关下滑10次","92","10",string.Empty,"1",string.Empty,"1-100","0","200","20001*1","0","0","2","100","6000"},
    { "92009","疯狂下滑","单关下滑20次","92","20",string.Empty,"1",string.Empty,"1-100","0","300","20001*1","0","0","2","100","6000"},
    { "92010","疯狂下滑","单关下滑30次","92","30",string.Empty,"1",string.Empty,"1-100","0","300","40019*2","0","0","3","150","6000"},

    { "93001","收集金币","单关收集2金币","93","2","19",string.Empty,string.Empty,"1-100","0","200","20001*1","0","0","1","100","2000"},
    { "93002","收集金币","单关收集5金币","93","5","19",string.Empty,string.Empty,"1-100","0","200","20001*1","0","0","1","100","2000"},
    { "93003","收集金币","单关收集10金币","93","10","19",string.Empty,string.Empty,"1-100","0","300","20002*1","0","0","1","200","2000"},
    { "93004","收集金币","单关收集20金币","93","20","19",string.Empty,string.Empty,"1-100","0","300","20003*1","0","0","2","300","2000"},
    { "93005","收集金币","收集20金币","93","20","19",string.Empty,string.Empty,"1-100","0","200","20001*1","0","1","1","100","2000"},
    { "93006","收集金币","收集50金币","93","50","19",string.Empty,string.Empty,"1-100","0","200","40019*2","0","1","1","150","2000"},
    { "93007","收集金币","收集100金币","93","100","19",string.Empty,string.Empty,"1-100","0","200","20002*1","0","1","1","100","2000"},
    { "93008","收集金币","收集200金币","93","200","19",string.Empty,string.Empty,"1-100","0","300","20002*1","0","1","1","100","4000"},
    { "93009","收集金币","收集300金币","93","300","19",string.Empty,string.Empty,"1-100","0","300","40019*4","0","1","2","500","4000"},
    { "93010","收集金币","收集500金币","93","500","19",string.Empty,string.Empty,"1-100","0","400","20003*1","0","1","3","300","4000"},

    { "98001","涅槃","死亡达到5次","98","5",string.Empty,string.Empty,string.Empty,"1-100","0","400","20005*1","0","1","1","150","2000"},
    { "98002","涅槃","死亡达到10次","98","10",string.Empty,string.Empty,string.Empty,"1-100","0","400","20005*1","0","1","2","150","2000"},
    { "98003","涅槃","死亡达到15次","98","15",string.Empty,string.Empty,string.Empty,"1-100","0","400","20005*1","0","1","2","150","4000"},

    { "10001","争分夺秒","任一关60秒通关","10","60",string.Empty,string.Empty,string.Empty,"1-100","0","200","20001*1","0","0","1","100","4000"},
    { "10002","争分夺秒","任一关20秒通关","10","20",string.Empty,string.Empty,string.Empty,"1-100","0","800","20003*1","0","0","1","300","4000"},
    { "10003","争分夺秒","任一关50秒通关","10","50",string.Empty,string.Empty,string.Empty,"1-100","0","400","20002*1","0","0","2","200","4000"},

    { "11001","疯狂闪避","移动闪避100次","11","100",string.Empty,string.Empty,string.Empty,"1-100","0","200","20004*1","0","1","1","150","6000"},
    { "11002","疯狂闪避","移动闪避200次","11","200",string.Empty,string.Empty,string.Empty,"1-100","0","200","20004*1","0","1","1","150","6000"},
    { "11003","疯狂闪避","移动闪避500次","11","500",string.Empty,string.Empty,string.Empty,"1-100","0","500","20004*1","0","1","2","150","6000"},

    { "15001","无双乱舞","释放过5次技能","15","5",string.Empty,string.Empty,string.Empty,"1-100","0","200","20004*1","0","1","1","150","6000"},
    { "15002","无双乱舞","释放过10次技能","15","10",string.Empty,string.Empty,string.Empty,"1-100","0","200","20004*1","0","1","2","150","2000"},
    { "15003","无双乱舞","释放过20次技能","15","20",string.Empty,string.Empty,string.Empty,"1-100","0","300","20004*1","0","1","2","150","2000"},

    { "19001","能量应援","获得1000能量豆","19","1000","15",string.Empty,string.Empty,"1-100","0","200","20002*1","0","1","1","200","2000"},
    { "19002","能量应援","获得2000能量豆","19","2000","15",string.Empty,string.Empty,"1-100","0","400","20002*1","0","1","1","200","2000"},
    { "19003","能量应援","获得3000能量豆","19","3000","15",string.Empty,string.Empty,"1-100","0","250","20003*1","0","1","2","300","4000"},

    { "20001","重生","复活10次","20","10",string.Empty,string.Empty,string.Empty,"1-100","0","500","20005*5","0","1","2","750","10000"},
    { "20002","重生","复活30次","20","30",string.Empty,string.Empty,string.Empty,"1-100","0","500","20005*10","0","1","3","1500","15000"},
    { "20003","重生","复活50次","20","50",string.Empty,string.Empty,string.Empty,"1-100","0","500","20005*15","0","1","3","2250","25000"}
     };

    //省去字段--每天任分配顺序表
    // 任务一|任务二|任务三
    public string[,] MISSION_RICHANG_ORDER = new string[,] { 
        { "10006", "20008", "30004" },
        { "10004", "20011", "30008" },
        { "10011", "20014", "30009" },
        { "10004", "20005", "30011" },
        { "10003", "20003", "30001" },
        { "10008", "20011", "30009" },
        { "10004", "20002", "30010" },
        { "10005", "20011", "30009" },
        { "10003", "20008", "30002" },
        { "10005", "20007", "30014" },
        { "10004", "20002", "30012" },
        { "10017", "20013", "30005" },
        { "10011", "20015", "30006" },
        { "10009", "20011", "30002" },
        { "10014", "20003", "30001" },
        { "10006", "20014", "30010" },
        { "10002", "20014", "30009" },
        { "10003", "20012", "30007" },
        { "10012", "20015", "30003" },
        { "10007", "20009", "30015" },
        { "10010", "20015", "30010" },
        { "10012", "20007", "30008" },
        { "10001", "20009", "30012" },
        { "10010", "20005", "30008" },
        { "10016", "20007", "30005" },
        { "10018", "20004", "30002" },
        { "10001", "20010", "30009" },
        { "10012", "20001", "30001" },
        { "10009", "20003", "30007" },
        { "10001", "20006", "30015" },
        { "10006", "20007", "30013" },
        { "10003", "20012", "30001" },
        { "10006", "20015", "30006" },
        { "10018", "20013", "30005" },
        { "10002", "20015", "30004" },
        { "10009", "20013", "30004" },
        { "10001", "20014", "30003" },
        { "10003", "20007", "30015" },
        { "10011", "20001", "30001" },
        { "10001", "20001", "30006" },
        { "10014", "20009", "30012" },
        { "10001", "20010", "30002" },
        { "10008", "20008", "30009" },
        { "10018", "20009", "30003" },
        { "10009", "20002", "30008" },
        { "10013", "20002", "30008" },
        { "10006", "20006", "30006" },
        { "10006", "20008", "30014" },
        { "10018", "20010", "30005" },
        { "10002", "20009", "30008" },
        { "10006", "20005", "30008" },
        { "10006", "20015", "30012" },
        { "10012", "20009", "30007" },
        { "10004", "20004", "30011" },
        { "10011", "20007", "30002" },
        { "10001", "20012", "30001" },
        { "10003", "20002", "30003" },
        { "10013", "20008", "30015" },
        { "10018", "20011", "30009" },
        { "10001", "20005", "30008" },
        { "10012", "20014", "30012" },
        { "10005", "20006", "30007" },
        { "10008", "20012", "30002" },
        { "10008", "20003", "30001" },
        { "10006", "20011", "30007" },
        { "10018", "20004", "30003" },
        { "10017", "20010", "30005" },
        { "10017", "20009", "30010" },
        { "10009", "20013", "30003" },
        { "10008", "20005", "30010" },
        { "10005", "20002", "30012" },
        { "10007", "20009", "30008" },
        { "10011", "20014", "30014" },
        { "10010", "20011", "30008" },
        { "10002", "20008", "30006" },
        { "10007", "20005", "30002" },
        { "10002", "20002", "30015" },
        { "10005", "20001", "30001" },
        { "10003", "20004", "30013" },
        { "10007", "20003", "30009" },
        { "10002", "20015", "30001" },
        { "10008", "20010", "30010" },
        { "10018", "20003", "30012" },
        { "10017", "20001", "30005" },
        { "10005", "20007", "30014" },
        { "10005", "20012", "30009" },
        { "10014", "20015", "30001" },
        { "10013", "20012", "30010" },
        { "10001", "20011", "30002" },
        { "10009", "20015", "30012" },
        { "10005", "20014", "30015" },
        { "10002", "20005", "30008" },
        { "10008", "20012", "30015" },
        { "10012", "20002", "30014" },
        { "10006", "20013", "30014" },
        { "10003", "20013", "30004" },
        { "10007", "20007", "30001" },
        { "10007", "20009", "30015" },
        { "10015", "20010", "30006" },
        { "10004", "20015", "30009" },
        { "10006", "20015", "30010" },
        { "10013", "20004", "30003" },
        { "10009", "20013", "30010" },
        { "10005", "20012", "30013" },
        { "10004", "20001", "30002" },
        { "10018", "20006", "30014" },
        { "10015", "20010", "30007" },
        { "10018", "20005", "30011" },
        { "10006", "20009", "30012" },
        { "10009", "20012", "30013" },
        { "10009", "20010", "30006" },
        { "10007", "20012", "30015" },
        { "10004", "20006", "30001" },
        { "10016", "20013", "30012" },
        { "10018", "20012", "30015" },
        { "10003", "20012", "30012" },
        { "10002", "20003", "30013" },
        { "10004", "20009", "30014" },
        { "10010", "20007", "30014" },
        { "10006", "20002", "30015" },
        { "10017", "20004", "30010" },
        { "10008", "20013", "30010" },
        { "10009", "20009", "30010" },
        { "10011", "20015", "30014" },
        { "10010", "20015", "30007" },
        { "10018", "20003", "30014" },
        { "10005", "20005", "30003" },
        { "10002", "20008", "30003" },
        { "10002", "20007", "30013" },
        { "10002", "20002", "30008" },
        { "10012", "20001", "30006" },
        { "10004", "20011", "30005" },
        { "10001", "20013", "30003" },
        { "10014", "20009", "30003" },
        { "10001", "20005", "30009" },
        { "10008", "20005", "30015" },
        { "10017", "20013", "30006" },
        { "10002", "20004", "30009" },
        { "10007", "20010", "30013" },
        { "10014", "20009", "30007" },
        { "10013", "20001", "30007" },
        { "10017", "20001", "30015" },
        { "10011", "20004", "30004" },
        { "10007", "20001", "30011" },
        { "10013", "20012", "30009" },
        { "10018", "20005", "30001" },
        { "10001", "20004", "30005" },
        { "10002", "20015", "30003" },
        { "10006", "20010", "30002" },
        { "10016", "20010", "30004" },
        { "10006", "20004", "30013" },
        { "10011", "20015", "30003" },
        { "10009", "20013", "30003" },
        { "10009", "20003", "30009" },
        { "10002", "20011", "30002" },
        { "10015", "20004", "30015" },
        { "10017", "20004", "30011" },
        { "10006", "20009", "30015" },
        { "10010", "20012", "30009" },
        { "10013", "20011", "30004" },
        { "10008", "20012", "30006" },
        { "10002", "20010", "30004" },
        { "10017", "20008", "30015" },
        { "10016", "20004", "30014" },
        { "10013", "20012", "30009" },
        { "10016", "20007", "30003" },
        { "10003", "20011", "30003" },
        { "10004", "20007", "30014" },
        { "10001", "20002", "30006" },
        { "10001", "20014", "30002" },
        { "10002", "20001", "30006" },
        { "10007", "20006", "30004" },
        { "10004", "20015", "30003" },
        { "10013", "20003", "30010" },
        { "10010", "20004", "30007" },
        { "10009", "20011", "30007" },
        { "10001", "20014", "30002" },
        { "10004", "20003", "30012" },
        { "10013", "20008", "30004" },
        { "10012", "20010", "30002" },
        { "10007", "20007", "30003" },
        { "10011", "20014", "30010" },
        { "10018", "20015", "30003" },
        { "10001", "20001", "30013" },
        { "10013", "20001", "30013" },
        { "10006", "20012", "30002" },
        { "10001", "20008", "30005" },
        { "10011", "20003", "30007" },
        { "10008", "20015", "30009" },
        { "10009", "20014", "30002" },
        { "10001", "20013", "30005" }
     };

    /// <summary>
    /// Entries use the same "number*number" shape as the item-reward column of the daily table.
    /// </summary>
    public string[] LOGIN_REWARD =
    {
        "20005*1",
        "999*4",
        "40019*9",
        "40005*999",
        "20009*5",
        "40005*2999",
        "40020*500",
    };

    /// <summary>
    /// 成就
    /// </summary>
    public string[,] arrChengJiuData = new string[,]{       
     {"91001","疯狂跳跃","跳跃达到200次","91","200",string.Empty,"0",string.Empty,"1-100","5","0","0","0","1","0","0","50"},
     {"91002","超级跳跃","跳跃达到500次","91","500",string.Empty,"0",string.Empty,"1-100","15","0","0","0","1","0","0","75"},
     {"91003","弹跳者","跳跃达到1000次","91","1000",string.Empty,"0",string.Empty,"1-100","30","0","0","0","1","0","0","100"},

     {"92001","疯狂下滑","下滑达到200次","92","200",string.Empty,"1",string.Empty,"1-100","5","0","0","0","1","0","0","50"},
     {"92002","超灵活","下滑达到600次","92","600",string.Empty,"1",string.Empty,"1-100","15","0","0","0","1","0","0","75"},
     {"92003","下滑达人","下滑达到1200次","92","1200",string.Empty,"1",string.Empty,"1-100","30","0","0","0","1","0","0","100"},

     {"93001","初入小康","累积获得200个金币","93","200","19",string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","50"},
     {"93002","金币狂人","累积获得800个金币","93","800","19",string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","75"},
     {"93003","视财如命","累积获得2500个金币","93","2500","19",string.Empty,string.Empty,"1-100","30","0","0","0","1","0","0","100"},

     {"95001","恋物癖","累积获得50个道具","95","50",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","25"},
     {"95002","收集达人","累积获得180个道具","95","180",string.Empty,string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","50"},
     {"95003","收集狂","累积获得500个道具","95","500",string.Empty,string.Empty,string.Empty,"1-100","30","0","0","0","1","0","0","100"},  

     {"97001","冲关高手","累积登录5天","97","5",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","25"},
     {"97002","我爱冲关","累积登录10天","97","10",string.Empty,string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","50"},
     {"97003","终身粉丝","累积登录15天","97","15",string.Empty,string.Empty,string.Empty,"1-100","30","0","0","0","1","0","0","100"},

     {"98001","冲关新人","累积死亡20次","98","20",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","25"},
     {"98002","再接再厉","累积死亡40次","98","40",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","50"},
     {"98003","涅槃重生","累积死亡60次","98","60",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","100"},
     
     {"11001","闪避达人","累积躲闪障碍物300次","11","300",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","25"},
     {"11002","金手指","累积躲闪障碍物800次","11","800",string.Empty,string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","50"},
     {"11003","骇客帝国","累积躲闪障碍物2000次","11","2000",string.Empty,string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","100"},

     {"18001","通关新人","累积解锁5个关卡","18","5",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","50"},
     {"18002","通关高手","累积解锁10个关卡","18","10",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","50"},
     {"18003","解锁达人","累积解锁15个关卡","18","15",string.Empty,string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","50"},
     {"18004","通关王","累积解锁20个关卡","18","20",string.Empty,string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","50"},

     {"19001","变身新人","累积获得800个能量豆","19","800","15",string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","25"},
     {"19002","变身达人","累积获得1500个能量豆","19","1500","15",string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","50"},
     {"19003","变形金刚","累积获得3000个能量豆","19","3000","15",string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","100"},
     {"19004","超级变身","累积获得5000个能量豆","19","5000","15",string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","200"},

     {"20001","不死鸟","累积复活过10次","20","10",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","100"},
     {"20002","无限复活","累积复活过20次","20","20",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","100"},
     {"20003","不死达人","累积复活过30次","20","30",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","100"},
     {"20004","终极土豪","累积复活过40次","20","40",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","100"},

     {"22001","能力者","任意属性累积升级3次","22","3",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","25"},
     {"22002","属性大师","任意属性累积升级6次","22","6",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","25"},
     {"22003","超能者","任意属性累积升级9次","22","9",string.Empty,string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","50"},

     {"31001","跑酷大师","排名达到第1名","31","1",string.Empty,string.Empty,string.Empty,"1-100","200","0","0","0","1","0","0","250"},
     {"31002","领航先锋","排名达到第2名","31","2",string.Empty,string.Empty,string.Empty,"1-100","150","0","0","0","1","0","0","100"},
     {"31003","领跑者","排名达到第3名","31","3",string.Empty,string.Empty,string.Empty,"1-100","100","0","0","0","1","0","0","50"},
     {"31004","距离大师","排名达到第10名","31","10",string.Empty,string.Empty,string.Empty,"1-100","50","0","0","0","1","0","0","25"},
     {"31005","超远达人","排名达到第20名","31","20",string.Empty,string.Empty,string.Empty,"1-100","25","0","0","0","1","0","0","25"},
     {"31006","距离达人","排名达到第50名","31","50",string.Empty,string.Empty,string.Empty,"1-100","20","0","0","0","1","0","0","25"},
     {"31007","马拉松","排名达到第100名","31","100",string.Empty,string.Empty,string.Empty,"1-100","15","0","0","0","1","0","0","25"},
     {"31008","领航者","排名达到第200名","31","200",string.Empty,string.Empty,string.Empty,"1-100","10","0","0","0","1","0","0","25"},
     {"31009","领先者","排名达到第300名","31","300",string.Empty,string.Empty,string.Empty,"1-100","5","0","0","0","1","0","0","25"}

     };




    /// <summary>
    /// Order matters. The achievement tracker is created and registered first. Next, daily missions
    /// are built and today's slots chosen. Last, achievements are built and their saved progress is
    /// parsed into that tracker.
    /// </summary>
    public MissionData()
    {
        // dataChengJiu must exist before InitChengJiuData runs, because LoadChengJiuData parses
        // saved progress into it.
        dataChengJiu = new CollectData();
        listUpdate = new List<CollectData>();
        // 添加到链表
        AddCollectDataToList(dataChengJiu);
        InitMissionData();
        InitChengJiuData();
        // Forces a collection after both init methods have set the large source tables to null.
        GC.Collect();
    }

    /// <summary>
    /// Null is ignored, and an object already in the list (by List.Contains) is not added again.
    /// Registering the same dataMission more than once, as LoadMissionData and CreateAllMission do,
    /// therefore leaves one entry.
    /// </summary>
    void AddCollectDataToList(CollectData data)
    {
        if (data == null)
        {
            return;
        }
        if (!listUpdate.Contains(data))
        {
            listUpdate.Add(data);
        }
    }

    /// <summary>
    /// Null or unlisted trackers are ignored. Removing a tracker only stops AddOtherCount from
    /// updating it; its counts are not reset here.
    /// </summary>
    public void RemoveCollectDataInList(CollectData data)
    {
        if (data == null)
        {
            return;
        }
        if (listUpdate.Contains(data))
        {
            listUpdate.Remove(data);
        }
    }

    #region 初始化日常任务数据

    /// <summary>
    /// 初始化所有任务
    /// </summary>
    public void InitMissionData()
    {
        // The list is rebuilt on each call, but both source tables are set to null further down.
        // This method can therefore run only once per instance: a second call throws
        // NullReferenceException at MISSION_RICHANG.GetLength.
        listMissionData = new List<MissionCondition>();
        // The load-mode flag on GodBLL.ins is switched to the daily value before the rows become
        // MissionCondition objects. InitChengJiuData switches it to the achievement value in the
        // same way.
        GodBLL.ins.enum_MissionType_Load = GodBLL.Enum_MissionType_Load.日常任务;
        MissionCondition mission = null;
        int length = MISSION_RICHANG.GetLength(0);
        for (int i = 0; i < length; i++)
        {
            // Each row index is passed with the whole table. Rows with a repeated ID still become
            // separate objects in the list.
            mission = new MissionCondition(MISSION_RICHANG, i);
            listMissionData.Add(mission);
        }
        iMissionNum = listMissionData.Count;
        MISSION_RICHANG = null;
        // The counts start from zero before the column scan below adds one per non-empty entry.
        index_mission_num_max[0] = 0;
        index_mission_num_max[1] = 0;
        index_mission_num_max[2] = 0;
        length = MISSION_RICHANG_ORDER.GetLength(0);
        // Transposes the order table: its rows are days and its three columns are slots, while the
        // copy is [slot, row]. With every cell filled, each of the three counts equals the number
        // of order rows.
        missionRichangOrder = new string[3, length];
        for (int i = 0; i < missionRichangOrder.GetLength(0); i++)
        {
            for (int j = 0; j < length; j++)
            {
                // Empty cells are neither copied nor counted.
                if (string.IsNullOrEmpty(MISSION_RICHANG_ORDER[j, i]) == false)
                {
                    index_mission_num_max[i]++;
                    missionRichangOrder[i, j] = MISSION_RICHANG_ORDER[j, i];
                }
            }
        }
        // The order table is dropped after the copy. From here on only missionRichangOrder is
        // read.
        MISSION_RICHANG_ORDER = null;
        // Slots are filled only after listMissionData and the order copy exist, because
        // GetNewMission reads both.
        InitCurrentMission();
    }

    public void InitCurrentMission()
    {
        // A fresh three-slot array, so CreateAllMission below finds every slot null and skips its
        // cleanup branch.
        arrCurrentMissionData = new MissionCondition[3];
        string lastUpdateKey = Enum_PlayerPrefsKey.Key_PerDay_Mission_Time.ToString();
        //判断是否是新的一天
        bool isCreat = ConstTools.isTodayBigger(lastUpdateKey);

        Debug.Log("是否创建新的每日任务-------新模式-------------OZ--------isCreat: " + isCreat);


        // New day: advance the order. For example, a stored order of "4|4|4" gives row 4 of each
        // column today, and "5|5|5" is saved for the next day. An index past a column's count
        // wraps to 0 inside GetNewMission before it is stored.
        if (isCreat)
        {
            isNewMissonData = true;
            //更新索引
            int index = GetMissionID_Order();
            CreateAllMission();
            // Today's date, without its time part, is saved under the key checked above, so a
            // second start on the same day takes the load branch.
            string lastUpdateData = DateTime.Now.Date.ToShortDateString();
            PlayerPrefs.SetString(lastUpdateKey, lastUpdateData);
            PlayerPrefs.Save();
            // The next row is taken from slot 0 after GetNewMission may have wrapped it, and all
            // three slots are set to that value.
            index = index_mission_order[0] + 1;
            SaveMissionID_Order(index);
        }
        else
        {
            // Same day: restore the saved slots. LoadMissionData returns false only when no
            // mission-ID key exists; then every slot starts from row 0 of its column.
            // isNewMissonData stays false on this path.
            if (LoadMissionData() == false)
            {
                ResetOrderMission();
                CreateAllMission();
            }
        }
    }

    /// <summary>
    /// Points every slot at row 0 in memory only. Nothing is written to PlayerPrefs.
    /// </summary>
    public void ResetOrderMission()
    {
        index_mission_order[0] = 0;
        index_mission_order[1] = 0;
        index_mission_order[2] = 0;
    }

    /// <summary>
    /// Replaces each slot with the mission at its current order index, saves the slot IDs and
    /// flags, then deletes the saved progress key. LoadMissionData therefore cannot parse old
    /// progress into the new missions.
    /// </summary>
    public void CreateAllMission()
    {
        for (int i = 0; i < arrCurrentMissionData.Length; i++)
        {
            // The outgoing mission's tracker is cleared and unregistered so AddOtherCount stops
            // counting for it. The MissionCondition itself stays in listMissionData for later
            // draws.
            if (arrCurrentMissionData[i] != null)
            {
                /* 移除链表中管理的数据 */
                arrCurrentMissionData[i].dataMission.ResetAll();
                RemoveCollectDataInList(arrCurrentMissionData[i].dataMission);
                arrCurrentMissionData[i].dataMission = null;
            }
            // GetNewMission already registers the tracker, so the AddCollectDataToList call below
            // finds it listed and adds nothing.
            arrCurrentMissionData[i] = GetNewMission(i, index_mission_order[i]);
            if (arrCurrentMissionData[i] != null)
            {
                AddCollectDataToList(arrCurrentMissionData[i].dataMission);
            }
        }
        // Passing false writes only the slot ID string. The progress key is removed right after
        // instead of being rewritten.
        SaveMissionData(false);
        string key = Enum_PlayerPrefsKey.KeyMissionData.ToString();
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Puts con into slot index after unregistering the old slot's tracker. It does not register
    /// con's tracker, reset its flags or save. index must be 0 to 2 or the array access throws.
    /// </summary>
    public void SetNewMission(MissionCondition con, int index)
    {
        if (arrCurrentMissionData[index] != null && arrCurrentMissionData[index].dataMission != null)
        {
            RemoveCollectDataInList(arrCurrentMissionData[index].dataMission);
        }
        arrCurrentMissionData[index] = con;
    }

    //只有在得到新的日常任务的时候用
    public MissionCondition GetNewMission(int missionLevel, int index)
    {
        // missionLevel is the slot number (0 to 2). Any other value returns null without touching
        // the order.
        if (missionLevel < 0 || missionLevel > 2)
        {
            return null;
        }
        // Wrap: if a column holds 5 IDs, index 5 becomes 0. The wrapped value is stored back so
        // the saved order stays in range.
        if (index >= index_mission_num_max[missionLevel])
        {
            index = 0;
        }
        index_mission_order[missionLevel] = index;
        //根据索引从任务顺序表里取出任务ID 
        int id = int.Parse(missionRichangOrder[missionLevel, index]);

        // Linear search by ID. When the daily table has two rows with the same ID, the earlier
        // row's object is returned.
        for (int i = 0; i < listMissionData.Count; i++)
        {
            //找到对应的ID 的任务
            if (listMissionData[i].iID == id)
            {
                MissionCondition mission = listMissionData[i];
                // The tracker is created once per MissionCondition and reset on reuse, so a
                // mission drawn again on a later day starts from zero counts.
                if (mission.dataMission == null)
                {
                    mission.dataMission = new CollectData();
                }
                else
                {
                    mission.dataMission.ResetAll();
                }
                AddCollectDataToList(mission.dataMission);
                // Both the completion flag and the claim flag are cleared, so a mission finished
                // on an earlier day can be completed and claimed again.
                mission.attrFinish = false;
                mission.attrLingQu = false;
                // The order is saved on every draw. After the three draws in CreateAllMission, the
                // stored string holds all three slot indices.
                string str = string.Empty + index_mission_order[0] + '|' + index_mission_order[1] + '|' + index_mission_order[2];
                PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyMissionID_Order.ToString(), str);
                PlayerPrefs.Save();
                return mission;
            }
        }
        // ID not found in listMissionData: the caller's slot is left null.
        return null;
    }

    /// <summary>
    /// Sets one index for all three slots and persists it in "n|n|n" form, so after this call the
    /// slots always share a row.
    /// </summary>
    public void SaveMissionID_Order(int index)
    {
        index_mission_order[0] = index;
        index_mission_order[1] = index;
        index_mission_order[2] = index;
        string str = string.Empty + index_mission_order[0] + '|' + index_mission_order[1] + '|' + index_mission_order[2];
        PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyMissionID_Order.ToString(), str);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads the stored "a|b|c" order into index_mission_order and returns slot 0's index. An empty
    /// or missing value gives zeros.
    /// </summary>
    public int GetMissionID_Order()
    {
        string misssionStr = null;
        misssionStr = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyMissionID_Order.ToString());
        if (string.IsNullOrEmpty(misssionStr))
        {
            ResetOrderMission();
        }
        else
        {
            string[] strs = misssionStr.Split('|');
            for (int i = 0; i < strs.Length; i++)
            {
                index_mission_order[i] = int.Parse(strs[i]);
            }
        }
        return index_mission_order[0];
    }

    /// <summary>
    /// 获取日常任务字符串
    /// </summary>
    /// <param name="con"></param>
    /// <param name="showAll">显示全部数值 无论是否达到任务要求</param>
    public string GetMissionRiChang(MissionCondition con, bool showAll)
    {
        // Null yields the literal "error" rather than an empty string.
        if (con == null)
        {
            return "error";
        }

        // With showAll false, the five types below show no counter at all. Every other type, and
        // every type when showAll is true, gets the coloured current/target text.
        if (showAll == false)
        {
            switch (con.type)
            {
                //针对没有发达到数目 只达到描述要求就可以拿到奖励的情况
                case MissionCondition.missionType.TongGuanShiJian:
                case MissionCondition.missionType.ManXueTongGuan:
                case MissionCondition.missionType.SunXueYiDi:
                case MissionCondition.missionType.JiShaBOSS:
                case MissionCondition.missionType.JiShaBOSS_Time:
                    return string.Empty;
            }
        }

        // ChangeColorStringBuilder evaluates the condition afresh against the mission's tracker,
        // so the text reflects the current counts.
        StringBuilder sb = ChangeColorStringBuilder(con);
        return sb.ToString();
    }

    /// <summary>
    /// 日常任务 -- 重置
    /// </summary>
    public void ResetNoAddUpMissionData()
    {
        // Only missions whose isAddUp is false have their counts cleared. Finished ones are
        // skipped, so their counts are kept as they were.
        int length = arrCurrentMissionData.Length;
        MissionCondition mission = null;
        for (int i = 0; i < length; i++)
        {
            mission = arrCurrentMissionData[i];
            if (mission != null && mission.isAddUp == false && mission.dataMission != null)
            {
                if (mission.attrFinish)
                { continue; }
                mission.dataMission.ResetAll();
            }
        }
        // Passing true also writes the progress key, so the cleared counts replace the saved ones.
        SaveMissionData(true);
    }

    /// <summary>
    /// 检查任务状态
    /// </summary>
    public void CheckMission()
    {
        // Finished missions are counted without being tested again. Unfinished ones are tested
        // against their trackers. A newly met one shows the popup and is marked finished, but it
        // is counted in missionFinshedNum only from the next call.
        missionFinshedNum = 0;
        MissionCondition mission = null;
        int length = arrCurrentMissionData.Length;
        // Receives the current value from IsMeetCondition. It is shared across slots and not read
        // here.
        int currentCount = 0;
        int finishedNum = 0;
        bool isSave = false;
        //返回达成任务的个数
        for (int i = 0; i < length; i++)
        {
            mission = arrCurrentMissionData[i];
            index_mission_over_bool[i] = false;
            if (mission != null && mission.attrFinish)
            {
                index_mission_over_bool[i] = true;
                finishedNum++;
                continue;
            }
            // A slot whose tracker is null is never tested, so it cannot become finished here.
            if (mission != null && mission.dataMission != null && mission.IsMeetCondition(mission.dataMission, ref currentCount))
            {
                UiShowView(mission);
                mission.attrFinish = true;
                isSave = true;
            }
        }
        missionFinshedNum = finishedNum;
        // Saves, with progress, only when some slot changed to finished in this call.
        if (isSave)
        {
            SaveMissionData(true);
        }
    }

    /// <summary>
    /// 保存任务信息
    /// </summary>
    /// <param name="saveAllData">是否保存累计数据</param>
    public void SaveMissionData(bool saveAllData)
    {
        // Nothing is written before the slots exist.
        if (arrCurrentMissionData == null)
        {
            return;
        }
        // Slot string format: "id|finished|claimed" per slot, joined by '*', for example
        // "10006|0|0*20008|1|0*30004|0|0". A null slot writes "error" into both strings so that
        // positions stay aligned between them.
        string missionKey = Enum_PlayerPrefsKey.KeyMissionID.ToString();
        StringBuilder sb = new StringBuilder();
        string dataKey = Enum_PlayerPrefsKey.KeyMissionData.ToString();
        string dataStr = null;
        StringBuilder sbData = new StringBuilder();
        int length = arrCurrentMissionData.Length;
        MissionCondition mission = null;
        for (int i = 0; i < length; i++)
        {
            mission = arrCurrentMissionData[i];
            if (mission == null)
            {
                sb.Append("error");
                sbData.Append("error");
            }
            else
            {
                sb.Append(mission.iID);
                sb.Append('|');
                sb.Append(mission.attrFinish ? 1 : 0);
                sb.Append('|');
                sb.Append(mission.attrLingQu ? 1 : 0);
                // The per-mission progress text comes from MissionCondition.GetMissionSaveData,
                // and ParseMissionSaveData reads the same text back.
                dataStr = mission.GetMissionSaveData();
                sbData.Append(dataStr);
            }
            // The separator goes only between slots, so three slots produce exactly two '*'
            // characters.
            if (i + 1 < length)
            {
                sb.Append('*');
                sbData.Append('*');
            }
        }
        PlayerPrefs.SetString(missionKey, sb.ToString());
        // With saveAllData false, the progress string is built but not stored.
        if (saveAllData)
        {
            PlayerPrefs.SetString(dataKey, sbData.ToString());
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 获取任务信息
    /// </summary>
    private bool LoadMissionData()
    {
        // Returns true whenever the slot key exists, even if every entry is "error" or an unknown
        // ID. Such slots keep what arrCurrentMissionData already holds, which is null when called
        // from InitCurrentMission.
        string missionKey = Enum_PlayerPrefsKey.KeyMissionID.ToString();
        if (PlayerPrefs.HasKey(missionKey))
        {
            string misssionStr = PlayerPrefs.GetString(missionKey);
            string[] arrMissionID = misssionStr.Split('*');
            MissionCondition mission = null;
            int id = 0;//ID编号
            int state = 0;//完成状态
            int state2 = 0;//领取状态
            string[] arrSplit = null;
            int length = arrMissionID.Length;
            for (int i = 0; i < length; i++)
            {
                if (!arrMissionID[i].Equals("error"))
                {
                    arrSplit = arrMissionID[i].Split('|');
                    // Entries with a single piece are skipped. Otherwise three pieces are read as
                    // ID, finished flag and claimed flag, where 1 means set.
                    if (arrSplit.Length > 1)
                    {
                        id = int.Parse(arrSplit[0]);
                        state = int.Parse(arrSplit[1]);
                        state2 = int.Parse(arrSplit[2]);
                        // The first object with that ID, the same choice GetNewMission makes.
                        mission = listMissionData.FirstOrDefault(node => node.iID == id);
                        if (mission != null)
                        {
                            mission.attrFinish = (state == 1);
                            mission.attrLingQu = (state2 == 1);
                            // A new empty tracker replaces any earlier one. Saved counts are
                            // applied from the progress key below.
                            mission.dataMission = new CollectData();
                            AddCollectDataToList(mission.dataMission);
                            // The slot position comes from the entry's position in the saved
                            // string.
                            arrCurrentMissionData[i] = mission;
                        }
                    }
                }
            }

            string dataKey = Enum_PlayerPrefsKey.KeyMissionData.ToString();
            if (PlayerPrefs.HasKey(dataKey))
            {
                misssionStr = PlayerPrefs.GetString(dataKey);
                arrMissionID = misssionStr.Split('*');
                // Only as many progress entries as there are slots are read, so extra entries are
                // ignored.
                length = Mathf.Min(arrMissionID.Length, arrCurrentMissionData.Length);
                for (int i = 0; i < length; i++)
                {
                    if (!arrMissionID[i].Equals("error"))
                    {
                        mission = arrCurrentMissionData[i];
                        if (mission != null)
                        {
                            Debug.Log("split[" + i + "] = " + arrMissionID[i] + "  type: " + mission.type);
                            // ParseMissionSaveData fills the slot mission from the saved text. The
                            // tracker is registered again afterwards, which AddCollectDataToList
                            // ignores when the object is already listed.
                            mission.ParseMissionSaveData(arrMissionID[i]);
                            AddCollectDataToList(mission.dataMission);
                        }
                    }
                }
            }
            misssionStr = null;
            // Order indices are restored too, so the next new day continues from the saved rows. A
            // missing key means zeros.
            misssionStr = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyMissionID_Order.ToString());
            if (string.IsNullOrEmpty(misssionStr))
            {
                ResetOrderMission();
            }
            else
            {
                arrSplit = misssionStr.Split('|');
                for (int i = 0; i < arrSplit.Length; i++)
                {
                    index_mission_order[i] = int.Parse(arrSplit[i]);
                }
            }
            return true;
        }
        // No slot key: the caller creates fresh missions.
        return false;
    }

    /// <summary>
    /// 任务完成 --奖励部分
    /// </summary>
    public StringBuilder MissionComplete_StringBuilder(MissionCondition con)
    {
        // IsMeetCondition's result and the value placed in just are not used. The text below is
        // built from the target alone.
        int just = 0;
        con.IsMeetCondition(con.dataMission, ref just);
        StringBuilder str = new StringBuilder();
        string zhishi = string.Empty;
        string beishi = string.Empty;


        // The completed text shows target/target, except for ShiFangJiNeng_2, which shows one less
        // than the target: with a target of 5 it reads "4/5".
        if (con.type == MissionCondition.missionType.TongGuanShiJian ||
            con.type == MissionCondition.missionType.JiShaBOSS_Time)
        {
            #region 针对关卡的时间设置
            Debug.Log("1111111111111con.iConditionNum: " + con.iConditionNum);
            zhishi = ConstValue.strColor_yellow + con.iConditionNum + "/" + con.iConditionNum + "[-]"; ;
            str.Append(zhishi);
            #endregion
        }
        else if (con.type == MissionCondition.missionType.ShiFangJiNeng_2)
        {
            Debug.Log("22222222222con.iConditionNum: " + con.iConditionNum);
            zhishi = ConstValue.strColor_yellow + (con.iConditionNum - 1) + "/" + con.iConditionNum + "[-]";
            str.Append(zhishi);

        }
        else
        {
            Debug.Log("33333333333con.iConditionNum: " + con.iConditionNum);
            zhishi = ConstValue.strColor_yellow + con.iConditionNum + "/" + con.iConditionNum + "[-]"; ;
            str.Append(zhishi);
        }
        return str;
    }

    /// <summary>
    /// 状态 没有奖励
    /// </summary>
    public string GetMissionState(MissionCondition con)
    {
        if (con == null)
        {
            return "error";
        }

        StringBuilder sb = ChangeColorStringBuilder(con);
        return sb.ToString();
    }

    /// <summary>
    /// Builds "current/target" text, all yellow when the type's rule is satisfied and with the
    /// current value in red otherwise. For the two time types a value at or below the target
    /// satisfies it, for ShiFangJiNeng_2 a value below it, and for every other type a value at or
    /// above it. Example for a count type with target 10: 12 gives yellow "12/10", while 3 gives
    /// red "3", then "/", then yellow "10".
    /// </summary>
    StringBuilder ChangeColorStringBuilder(MissionCondition con)
    {
        int curValue = 0;
        con.IsMeetCondition(con.dataMission, ref curValue);
        StringBuilder sb = new StringBuilder();
        string temp = string.Empty;
        string temp2 = string.Empty;
        if (con.type == MissionCondition.missionType.TongGuanShiJian ||
            con.type == MissionCondition.missionType.JiShaBOSS_Time)
        {
            // Time types: with target 60, a current value of 45 gives yellow "45/60", while 75
            // gives red "75", "/", yellow "60".
            if (curValue <= con.iConditionNum)
            {
                temp = ConstValue.strColor_yellow + curValue + "/" + con.iConditionNum + "[-]";
                sb.Append(temp);
            }
            else
            {
                temp = ConstValue.strColor_red + curValue + "[-]";
                temp2 = ConstValue.strColor_yellow + con.iConditionNum + "[-]";
                sb.Append(temp);
                sb.Append("/");
                sb.Append(temp2);
            }
        }
        else if (con.type == MissionCondition.missionType.ShiFangJiNeng_2)
        {
            // The reverse of the default rule: reaching the target turns the current value red.
            if (curValue < con.iConditionNum)
            {
                temp = ConstValue.strColor_yellow + curValue + "/" + con.iConditionNum + "[-]";
                sb.Append(temp);
            }
            else
            {
                temp = ConstValue.strColor_red + curValue + "[-]";
                temp2 = ConstValue.strColor_yellow + con.iConditionNum + "[-]";
                sb.Append(temp);
                sb.Append("/");
                sb.Append(temp2);
            }
        }
        else
        {
            if (curValue >= con.iConditionNum)
            {
                temp = ConstValue.strColor_yellow + curValue + "/" + con.iConditionNum + "[-]";
                sb.Append(temp);
            }
            else
            {
                temp = ConstValue.strColor_red + curValue + "[-]";
                temp2 = ConstValue.strColor_yellow + con.iConditionNum + "[-]";
                sb.Append(temp);
                sb.Append("/");
                sb.Append(temp2);
            }
        }
        return sb;
    }
    #endregion


    #region 成就相关
    /// <summary>
    /// The single tracker that every achievement is tested against. The constructor registers it in
    /// listUpdate, and SaveChengJiuData stores it under KeyChengJiuData.
    /// </summary>
    public CollectData dataChengJiu;//成就数据
    /// <summary>
    /// All achievement objects in table order. CheckAllChengJiu may replace this list with a
    /// reordered copy.
    /// </summary>
    public List<MissionCondition> listChengJiu;

    /// <summary>
    /// Maps a missionType to the List&lt;MissionCondition&gt; of achievements of that type.
    /// InitChengJiuData builds it from the same objects held in listChengJiu, and CheckChengJiu
    /// reads it.
    /// </summary>
    private Hashtable tableChengJiu;

    /// <summary>
    /// Builds one MissionCondition per achievement row, then loads saved progress and states.
    /// arrChengJiuData is set to null at the end, so a second call throws at GetLength.
    /// </summary>
    private void InitChengJiuData()
    {
        tableChengJiu = new Hashtable();
        listChengJiu = new List<MissionCondition>();
        // Switched before construction, as InitMissionData does for the daily value.
        GodBLL.ins.enum_MissionType_Load = GodBLL.Enum_MissionType_Load.成就相关;
        MissionCondition mission = null;
        int length = arrChengJiuData.GetLength(0);
        for (int i = 0; i < length; i++)
        {
            mission = new MissionCondition(arrChengJiuData, i);
            listChengJiu.Add(mission);
            //根据成就类型 进行分组
            MissionCondition.missionType type = mission.type;
            List<MissionCondition> temp = null;
            // The first row of a type creates that type's list, and later rows append to it, so
            // table order is kept within each group.
            if (tableChengJiu.ContainsKey(type))
            {
                temp = tableChengJiu[type] as List<MissionCondition>;
            }
            else
            {
                temp = new List<MissionCondition>();
                tableChengJiu.Add(type, temp);
            }
            temp.Add(mission);
        }
        //不需要再调用这个二维数组了
        arrChengJiuData = null;

        // Loading runs after both collections exist, because saved states are matched by ID
        // against listChengJiu.
        LoadChengJiuData();
    }

    /// <summary>
    /// Tests only achievements whose type is in the chosen group and whose state is still
    /// Unfinished. Newly met ones become Finished, and one save runs at the end if any changed.
    /// </summary>
    public void CheckChengJiu(Enum_ChengJiuCheckType type)
    {
        MissionCondition.missionType[] temp = null;
        switch (type)
        {
            case Enum_ChengJiuCheckType.PlayerControl:
                temp = arrPlayerControlGroup;
                break;
            case Enum_ChengJiuCheckType.PlayerAction:
                temp = arrPlayerActionGroup;
                break;
            case Enum_ChengJiuCheckType.EarnItem:
                temp = arrEarnItemGroup;
                break;
            case Enum_ChengJiuCheckType.KillEnemy:
                temp = arrKillEnemyGroup;
                break;
            case Enum_ChengJiuCheckType.OtherCount:
                temp = arrOtherCountGroup;
                break;
        }
        if (temp != null)
        {
            List<MissionCondition> list = null;
            int lengthGroup = temp.Length;
            int lengthCon = 0;

            MissionCondition.missionType t;
            MissionCondition missionCon = null;
            int value = 0;
            bool isChengjiuChange = false;
            for (int i = 0; i < lengthGroup; i++)
            {
                t = temp[i];
                // Group types with no achievement rows are skipped.
                if (tableChengJiu.ContainsKey(t))
                {
                    list = tableChengJiu[t] as List<MissionCondition>;
                    lengthCon = list.Count;
                    for (int j = 0; j < lengthCon; j++)
                    {
                        missionCon = list[j];
                        // Achievements are tested against the shared dataChengJiu, not against a
                        // mission's tracker.
                        if (missionCon.enumChengJiuState == MissionCondition.Enum_ChengJiuState.Unfinished &&
                            missionCon.IsMeetCondition(dataChengJiu, ref value))
                        {
                            missionCon.enumChengJiuState = MissionCondition.Enum_ChengJiuState.Finished;
                            isChengjiuChange = true;
                        }
                    }
                }
            }
            if (isChengjiuChange)
            {
                SaveChengJiuData();
            }
        }
    }

    /// <summary>
    /// Runs the same test as CheckChengJiu over every achievement. With sort true, listChengJiu is
    /// replaced by a new list ordered by the numeric value of enumChengJiuState. OrderBy is stable,
    /// so table order is kept within each state. Code holding the old list keeps the old order.
    /// </summary>
    public void CheckAllChengJiu(bool sort)
    {
        int length = listChengJiu.Count;
        MissionCondition mission = null;
        bool isChengjiuChange = false;
        int curValue = 0;
        for (int j = 0; j < length; j++)
        {
            mission = listChengJiu[j];
            if (mission.enumChengJiuState == MissionCondition.Enum_ChengJiuState.Unfinished && 
                mission.IsMeetCondition(dataChengJiu, ref curValue))
            {
                mission.enumChengJiuState = MissionCondition.Enum_ChengJiuState.Finished;
                isChengjiuChange = true;
            }
        }
        if (sort)
        {
            var list = listChengJiu.OrderBy(node => node.enumChengJiuState);
            //排序
            listChengJiu = list.ToList();
        }

        if (isChengjiuChange)
        {
            SaveChengJiuData();
        }
    }

    /// <summary>
    /// Marks con as claimed and grants its diamond award and achievement points. It does not save,
    /// so the claimed state reaches PlayerPrefs only at a later SaveChengJiuData or SaveAll.
    /// </summary>
    public bool LingQuChengJiu(MissionCondition con)
    {
        if (con == null)
        {
            return false;
        }

        #region
        con.enumChengJiuState = MissionCondition.Enum_ChengJiuState.YiLingQu;

        int money = 0;
        // Diamonds are added through publicData. The amount returned in money is not used here.
        GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, con.iAwardZuanShi,true, ref money);
        // The earning is reported through CountTools only when the award is positive.
        if (con.iAwardZuanShi > 0)
        {
            CountTools.UM_EarnCoin(con.iAwardZuanShi, GA.BonusSource.成就奖励);
        }
        // Points are added to the player's running total, and PopupLabelBLL shows the gain in
        // green at the zero position.
        GodBLL.publicData.attrChengJiu += con.iPoint;
        PopupLabelBLL.ShowLabel(Vector3.zero, "成就 +" + con.iPoint, Color.green);
        return true;
        #endregion
    }

    /// <summary>
    /// Writes two keys: the tracker's full save text, and the states as "id|state" pairs joined by
    /// '*'. The pairs are sorted by ID, so the string does not depend on the display order set by
    /// CheckAllChengJiu.
    /// </summary>
    public void SaveChengJiuData()
    {
        string key = Enum_PlayerPrefsKey.KeyChengJiuData.ToString();
        string str = dataChengJiu.GetAllSaveData();
        PlayerPrefs.SetString(key, str);

        int length = listChengJiu.Count;
        MissionCondition chengJiu = null;
        StringBuilder sb = new StringBuilder();
        key = Enum_PlayerPrefsKey.KeyChengJiuState.ToString();

        // A sorted copy; listChengJiu itself is not reordered here.
        var list = listChengJiu.OrderBy(node => node.iID);
        List<MissionCondition> listTemp = list.ToList();
        for (int i = 0; i < length; i++)
        {
            chengJiu = listTemp[i];
            if (chengJiu != null)
            {
                sb.Append(chengJiu.iID);
                sb.Append('|');
                sb.Append((int)chengJiu.enumChengJiuState);
                // With N achievements, N-1 separators are written, none after the last pair.
                if (i + 1 < length)
                {
                    sb.Append('*');
                }
            }
        }
        PlayerPrefs.SetString(key, sb.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Restores tracker progress first, then states by ID. Unknown IDs and entries without a '|'
    /// are ignored, and achievements missing from the string keep the state they were built with.
    /// </summary>
    private void LoadChengJiuData()
    {
        string key = Enum_PlayerPrefsKey.KeyChengJiuData.ToString();
        string str = null;
        if (PlayerPrefs.HasKey(key))
        {
            str = PlayerPrefs.GetString(key);
            dataChengJiu.ParseSaveData(str);
        }
        key = Enum_PlayerPrefsKey.KeyChengJiuState.ToString();
        if (PlayerPrefs.HasKey(key))
        {
            str = PlayerPrefs.GetString(key);
            if (!string.IsNullOrEmpty(str))
            {
                // Achievement IDs in the table are unique, so searching this sorted copy by ID
                // finds the same object as searching listChengJiu would.
                var list = listChengJiu.OrderBy(node => node.iID);
                List<MissionCondition> listTemp = list.ToList();

                string[] strArrData = str.Split('*');
                string[] strArr = null;
                MissionCondition con = null;
                int length = strArrData.Length;
                int id = 0;
                int value = 0;
                for (int i = 0; i < length; i++)
                {
                    strArr = strArrData[i].Split('|');
                    if (strArr.Length > 1)
                    {
                        id = int.Parse(strArr[0]);
                        value = int.Parse(strArr[1]);
                        con = listTemp.FirstOrDefault(node => node.iID == id);
                        if (con != null)
                        {
                            // The stored integer is cast back to the enum, so renumbering
                            // Enum_ChengJiuState would change what existing saves mean.
                            con.enumChengJiuState = (MissionCondition.Enum_ChengJiuState)value;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 成就状态
    /// </summary>
    public string GetChengJiuState(MissionCondition con)
    {
        if (con == null)
        {
            return "error";
        }

        // IsMeetCondition supplies the current value from the shared achievement tracker. Negative
        // values are shown as 0.
        int value = 0;
        con.IsMeetCondition(dataChengJiu, ref value);
        StringBuilder sb = new StringBuilder();
        if (value < 0)
        {
            value = 0;
        }
        // Rank type: a lower value is better, so a value at or below the target is green. With
        // target 10, rank 7 gives green "7/10", and rank 150000 gives red "10W+/10".
        if (con.type == MissionCondition.missionType.PaiHangBang_MingCi)
        {
            if (value <= con.iConditionNum)
            {
                sb.Append(ConstValue.strColor_green + value + "[-]");
            }
            else
            {
                if (value >= 100000)
                {
                    sb.Append(ConstValue.strColor_red + "10W+[-]");
                }
                else
                {
                    sb.Append(ConstValue.strColor_red + value + "[-]");
                }
            }
        }
        else
        {
            // Count types: with target 200, 250 gives green "250/200" and 120 gives red "120/200".
            // The target after '/' is never coloured.
            if (value >= con.iConditionNum)
            {
                sb.Append("[00ff00]" + value + "[-]");
            }
            else
            {
                sb.Append(ConstValue.strColor_red + value + "[-]");
            }
        }
        sb.Append("/");
        sb.Append(con.iConditionNum);
        return sb.ToString();
    }

    /// <summary>
    /// 成就点数
    /// </summary>
    public ushort GetChengJiuPoint(MissionCondition con)
    {
        // Null gives 0 points instead of throwing.
        if (con == null)
        {
            return 0;
        }
        return con.iPoint;
    }
    #endregion

    /// <summary>
    /// 其他类型统计 增加
    /// </summary>
    /// <param name="type"></param>
    /// <param name="delta"></param>
    public void AddOtherCount(CollectData.Enum_CountType type, int delta)
    {
        // Every registered tracker, achievement and active mission alike, gets the same delta for
        // this count type.
        int i = 0;
        int length = listUpdate.Count;
        for (; i < length; i++)
        {
            listUpdate[i].AddOtherCount(type, delta);
        }
        // The checks go through GodBLL.missionData rather than this instance. The OtherCount group
        // is empty, so that call changes nothing, and CheckMission then evaluates the daily slots.
        GodBLL.missionData.CheckChengJiu(Enum_ChengJiuCheckType.OtherCount);
        GodBLL.missionData.CheckMission();
    }

    public void UiShowView(MissionCondition con)
    {
        // Queues a completion popup with the mission's description. CheckMission calls it when a
        // slot becomes finished.
        GamePopupBLL.AddMissionFinishPopup("已完成", con.description);
    }

    public void SaveAll()
    {
        // Writes the daily slots with progress, then the achievement tracker and states. Each save
        // flushes with PlayerPrefs.Save.
        SaveMissionData(true);
        SaveChengJiuData();
    }
}

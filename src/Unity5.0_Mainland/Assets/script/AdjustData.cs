/*
 * Holds the run's tuning values as public fields that are edited on the component in the
 * inspector: energy drain, speed steps and caps, item durations, anger, combo, jump and side move,
 * timed modes, the split sequence, speeds, and score-to-coin rates. Nothing here computes
 * anything. The field initializers are only defaults, and values saved on the prefab replace them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数值调整: 策划在面板里调的跑酷参数 (预制体 AdjustData, 对象池 God).
/// PlayerManager.AdjustBaseData 开局时读入, EndlessData 用它算无尽模式的金币
/// </summary>
public class AdjustData : MonoBehaviour
{
    // 能量
    public float fSubEnergyDeltaTime = 0.5f;   //每隔多少秒扣一次能量
    /// <summary>
    /// With the defaults, losing 1 energy every 0.5 seconds drains a full 120 in 60 seconds.
    /// </summary>
    public float iSubEnergyNum = 1f;           //每次扣的能量
    public float iMaxEnergy = 120f;
    public int iAngerItemAddEnergy = 20;       //怒气道具加的能量
    // 加速: 每隔 fAddSpeedDeltaTime 秒依次加 listAddSpeed 的速度
    public float fAddSpeedDeltaTime = 10f;
    /// <summary>
    /// By the rule above, with the defaults the five steps add 1, 1, 2, 2 and 3 at 10-second
    /// intervals, 9 in total by the 50th second.
    /// </summary>
    public List<int> listAddSpeed = new List<int> { 1, 1, 2, 2, 3 };
    public List<int> listStageMaxSpeed = new List<int> { 20, 20, 22, 22, 24, 24, 26, 26, 28, 28, 30 };   //各关最高速度(最多30)
    // 道具时间(秒)
    public float fSpeedUpTime = 2f;
    /// <summary>
    /// All item durations are in seconds, so the default invincibility lasts 5 seconds and its end
    /// phase 1 more.
    /// </summary>
    public float fWuDiTime = 5f;
    public float fDoubleEnergyTime = 5f;
    public float fCiTieTime = 5f;
    public float fWuDiEndTime = 1f;
    public float fStateTimeAfterBianShen = 1f;
    public float fGradually_PowerUp = 0.6f;
    // 怒气
    public int iItemAddAnger = 5;
    public int iKillEnemyAddAnger = 10;
    // 被击打的障碍按受伤次数爆的金币 "最少,最多"
    public List<string> listBurstMoney = new List<string> { "1,3", "3,5", "5,8", "8,12" };
    // 连击
    public float fCombatInterval_A = 10;
    public float fCombatInterval_B = 10;
    public int iCombat_Max = -1;               //连击上限，没有上限 = -1
    public List<int> listEnemyScore = new List<int> { 100, 200 };   //Enum_EnemyTypeInAdjust: Human1, Human2
    // 蘑菇弹跳, 横移
    public float fDis_ItemJump = 20f;
    public float fHeight_ItemJump = 9f;
    public float fTime_ItemJump = 1.5f;
    public float fSpeedH_ItemHMove = 50f;
    // 无尽/手势模式时间(秒)
    public float fTimeGame_Endless_Final = 60f;
    public int iEndlessReviveTime = 20;
    public float fGestureTotalTime = 60f;
    // 解离
    public float fJieLi_PreTime = 1f;
    public float fJieLi_CreateRoleDis = 16f;
    public float fJieLi_AnimatorJieLiDis = 2f;
    public float fJieLi_TimeScale = 0.2f;
    public float fJieLi_CameraTime_StartJieLi = 1f;
    public float fJieLi_CameraStop_AfterStart = 0.3f;
    public float fJieLi_CameraTime_ForJiZhang = 0.5f;
    public float fJieLi_CameraTime_EndJieLi = 1f;
    // 速度
    public float fSpeedQTE = 16f;
    public float fTimeBeStunned = 10f;
    public float fSpeedGestureBase = 10f;
    public float fSpeedLow = 16f;
    public float fTimeReduceSpeed = 10f;
    // 得分, 金币换算
    public int iNSNS_MoneySocre = 10;
    public int iNSNS_EnergyScore = 20;
    public float fCoinRatio = 0.1f;            //无尽: 分数 -> 金币
    public float fLuCheng_CoinRatio = 0.5f;    //无尽: 路程 -> 金币
}

/*
 * Counts player events during a run. Each event goes to every CollectData in listUpdate, then
 * mission data rechecks missions and CheckChengJiu for the matching category, then OnAddTime
 * subscribers are notified. Awake creates this component's own CollectData and adds it to
 * listUpdate, which is the mission data's shared list unless the mode is endless; OnDestroy
 * removes it again. The getters read only this component's own data, so they count only since it
 * woke. AddOtherCount updates and checks but raises no callback.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;

/// <summary>
/// 玩家统计类
/// </summary>
public class PlayerCount : MonoBehaviour
{
    public CollectData data;
    public List<CollectData> listUpdate;
    /// <summary>
    /// Distinct collider indices already handled, used to tell whether a collider has been counted
    /// before.
    /// </summary>
    public List<int> listColliderIndex = new List<int>();
    //数据改变回调
    public delegate void AddTime(Enum_CountChangeType type, object changeTypeEnum);
    /// <summary>
    /// Receives the change category and the enum value or amount involved; it may be null.
    /// </summary>
    public AddTime OnAddTime;

    void Awake()
    {
        //endless特殊处理，这个不能删除
        if (ConstValue.isEndless)
        {
            // Endless mode uses a private list, so its counts never reach the shared mission
            // lists.
            listUpdate = new List<CollectData>();
        }
        else
        {
            listUpdate = GodBLL.missionData.listUpdate;
        }
        data = new CollectData();
        // Adding our own data to the list makes it receive every event alongside the other
        // trackers.
        listUpdate.Add(data);

    }

    void Start()
    {
    }
    void OnDestroy()
    {
        // Removing it stops a destroyed tracker from receiving further events.
        listUpdate.Remove(data);
    }

    #region 处理事件相关
    //角色动作次数相关
    public void AddPlayerActionTime(Enum_PlayerAction actionType)
    {
        // The count is read once, so trackers added during the loop are not updated for this
        // event.
        int countTemp = listUpdate.Count;
        for (int i = 0; i < countTemp; i++)
        {
            listUpdate[i].AddPlayerActionTime(actionType);
        }
        //检查任务和撣唬明是否已经达成
        GodBLL.missionData.CheckMission();
        // Missions are checked before CheckChengJiu here; the death, revive and skill counters
        // check in the reverse order.
        GodBLL.missionData.CheckChengJiu(MissionData.Enum_ChengJiuCheckType.PlayerControl);

        //数据改变回调
        if (OnAddTime != null)
        {
            OnAddTime(Enum_CountChangeType.PlayerAction, actionType);
        }
    }
    //获取角色动作次数
    public int GetPlayerActionTime(Enum_PlayerAction actionType)
    {
        // Returns only this component's own count, not the totals in other list entries.
        return data.GetPlayerActionTime(actionType);
    }

    //吃道具
    public void AddItemNum(Enum_ItemID id)
    {
        int countTemp = listUpdate.Count;
        for (int i = 0; i < countTemp; i++)
        {
            listUpdate[i].AddItemNum(id);
        }

        //检查任务和撣唬明是否已经达成
        GodBLL.missionData.CheckMission();
        GodBLL.missionData.CheckChengJiu(MissionData.Enum_ChengJiuCheckType.EarnItem);

        //数据改变回调
        if (OnAddTime != null)
        {
            OnAddTime(Enum_CountChangeType.EatItemNum, id);
        }
    }

    //吃道具
    public int GetItemNum(Enum_ItemID id)
    {
        return data.GetItemNum(id);
    }

    //杀敌人计数
    public void KillEnemy(Enum_EnemyType type)
    {
        int countTemp = listUpdate.Count;
        for (int i = 0; i < countTemp; i++)
        {
            listUpdate[i].KillEnemy(type);
        }

        //检查任务和撣唬明是否已经达成
        GodBLL.missionData.CheckMission();
        GodBLL.missionData.CheckChengJiu(MissionData.Enum_ChengJiuCheckType.KillEnemy);

        //数据改变回调
        if (OnAddTime != null)
        {
            OnAddTime(Enum_CountChangeType.KillEnemy, type);
        }
    }

    //获取杀敌数
    public int GetKillEnemyNum(Enum_EnemyType type)
    {
        return data.GetKillEnemyNum(type);
    }

    //获取当前场景杀敌计数
    public int GetTotalKillEnemyNum()
    {
        return data.GetTotalKillEnemyNum();
    }


    //增加碰撞器Index
    public void AddColliderIndex(int index)
    {
        // Duplicate indices are ignored, so each collider index is stored once.
        if (listColliderIndex.Contains(index) == false)
        {
            listColliderIndex.Add(index);
        }
    }
    //是否包含碰撞标识
    public bool IsContainsColliderIndex(int index)
    {
        return listColliderIndex.Contains(index);
    }

    #region 特殊计数(角色死亡，角色苏生，角色技能释放)
    //获取角色苏生次数
    public int attrPlayerRevive
    {
        get
        {
            // Reads the revive count that PlayerRevive adds to this component's own data.
            return data.GetOtherCount(CollectData.Enum_CountType.PlayerRevive);
        }
    }

    //角色死亡
    public void PlayerDead()
    {
        int countTemp = listUpdate.Count;
        for (int i = 0; i < countTemp; i++)
        {
            listUpdate[i].AddOtherCount(CollectData.Enum_CountType.PlayerDead, 1);
        }

        //检查任务和撣唬明是否已经达成
        GodBLL.missionData.CheckChengJiu(MissionData.Enum_ChengJiuCheckType.PlayerAction);
        GodBLL.missionData.CheckMission();

        //数据改变回调
        if (OnAddTime != null)
        {
            // The callback gets the amount 1 in place of an enum value.
            OnAddTime(Enum_CountChangeType.PlayerDead, 1);
        }
    }

    //角色苏生
    public void PlayerRevive()
    {
        int countTemp = listUpdate.Count;
        for (int i = 0; i < countTemp; i++)
        {
            listUpdate[i].AddOtherCount(CollectData.Enum_CountType.PlayerRevive, 1);
        }

        //检查任务和撣唬明是否已经达成
        GodBLL.missionData.CheckChengJiu(MissionData.Enum_ChengJiuCheckType.PlayerAction);
        GodBLL.missionData.CheckMission();

        //数据改变回调
        if (OnAddTime != null)
        {
            OnAddTime(Enum_CountChangeType.PlayerRevive, 1);
        }
    }

    //释放技能
    public void PlayerUseSkill()
    {
        int countTemp = listUpdate.Count;
        for (int i = 0; i < countTemp; i++)
        {
            listUpdate[i].AddOtherCount(CollectData.Enum_CountType.PlayerUseSkill, 1);
        }

        //检查任务和撣唬明是否已经达成
        GodBLL.missionData.CheckChengJiu(MissionData.Enum_ChengJiuCheckType.PlayerAction);
        GodBLL.missionData.CheckMission();

        //数据改变回调
        if (OnAddTime != null)
        {
            OnAddTime(Enum_CountChangeType.PlayerSkill, 1);
        }
    }
    #endregion

    //其它增加的地方
    public void AddOtherCount(CollectData.Enum_CountType type, int delta)
    {
        int countTemp = listUpdate.Count;
        for (int i = 0; i < countTemp; i++)
        {
            listUpdate[i].AddOtherCount(type, delta);
        }

        //检查任务和撣唬明是否已经达成
        GodBLL.missionData.CheckChengJiu(MissionData.Enum_ChengJiuCheckType.OtherCount);
        // Unlike the other counters, no OnAddTime callback is raised here.
        GodBLL.missionData.CheckMission();
    }

    #endregion
}

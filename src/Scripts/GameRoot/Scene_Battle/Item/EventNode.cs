/*
 * Holds one event from the level data: ParseStream reads its index, repeat flag, conditions and
 * actions from a binary stream and hands them to Set. Callers then ask CheckCondition, which
 * checks each condition against PlayerManager.ins and its PlayerCount. When it passes, DoAction
 * applies the action list to a visible-count passed by reference and to a GameObject. The isDone
 * flag, set by DoAction and cleared by Set, stops a non-repeatable event from passing again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using dradevan.Event;
using dradevan.Item;

/// <summary>
/// 地物上的一条事件：条件都满足时执行动作（加减显示的物件数、显示或隐藏物件）；不可重复的事件只执行一次
/// </summary>
public class EventNode : MonoBehaviour
{
    public EventNodeData eventData;
    public int iIndex;
    /// <summary>
    /// Cleared on every Set, so reparsing or reassigning data makes a one-shot event usable again.
    /// </summary>
    private bool isDone = false;

    public void Set(EventNodeData data)
    {
        eventData = data;
        iIndex = data.iIndex;
        isDone = false;
    }

    /// <summary>编号、可否重复、条件表、动作表（类型名与两个参数）</summary>
    public void ParseStream(BinaryReader r)
    {
        EventNodeData data = new EventNodeData();
        data.iIndex = r.ReadInt16();
        data.isRepeat = r.ReadBoolean();
        data.listCondition = new List<ConditionNodeData>();
        // Counts are read as signed bytes, so a list holds at most 127 entries, and a negative
        // count yields an empty list.
        int num = r.ReadSByte();
        for (int i = 0; i < num; i++)
        {
            ConditionNodeData c = new ConditionNodeData();
            // Types are stored as enum member names, so the text must match a member of
            // Enum_ConditionType exactly or Enum.Parse throws.
            c.conditionType = (Enum_ConditionType)Enum.Parse(typeof(Enum_ConditionType), r.ReadString());
            c.strParam1 = r.ReadString();
            c.strParam2 = r.ReadString();
            data.listCondition.Add(c);
        }
        data.listAction = new List<ActionNodeData>();
        num = r.ReadSByte();
        for (int i = 0; i < num; i++)
        {
            ActionNodeData a = new ActionNodeData();
            a.actionType = (Enum_ActionType)Enum.Parse(typeof(Enum_ActionType), r.ReadString());
            a.strParam1 = r.ReadString();
            a.strParam2 = r.ReadString();
            data.listAction.Add(a);
        }
        Set(data);
    }

    public bool CheckCondition()
    {
        // A non-repeatable event that has already run stays false for good; a repeatable one is
        // checked again every time.
        if (isDone && !eventData.isRepeat)
        {
            return false;
        }
        // All conditions must hold (logical AND); a null or empty list passes.
        if (eventData.listCondition != null)
        {
            for (int i = 0; i < eventData.listCondition.Count; i++)
            {
                if (!IsMet(eventData.listCondition[i]))
                {
                    return false;
                }
            }
        }
        return true;
    }

    static int Param(string s, Type enumType)
    {
        int value;
        // Numeric text wins, so "12" gives 12 for any enumType; otherwise the text is read as a
        // member name of enumType and its underlying value is returned.
        if (int.TryParse(s, out value))
        {
            return value;
        }
        return Convert.ToInt32(Enum.Parse(enumType, s));
    }

    static bool IsMet(ConditionNodeData c)
    {
        if (c.conditionType == Enum_ConditionType.None)
        {
            return true;
        }
        // Every condition except None needs the player; without a PlayerManager it fails.
        PlayerManager player = PlayerManager.ins;
        if (player == null)
        {
            return false;
        }
        PlayerCount count = player.playerCount;
        switch (c.conditionType)
        {
            case Enum_ConditionType.QingJiaState:
                return !player.armor;
            case Enum_ConditionType.ZhongJiaState:
                return player.armor;
            case Enum_ConditionType.RunDistance:
                // The first three types read the player directly, so they are decided before the
                // PlayerCount null check.
                return player.attrSumStraightDis >= Param(c.strParam1, typeof(int));
        }
        if (count == null)
        {
            return false;
        }
        switch (c.conditionType)
        {
            case Enum_ConditionType.TriggerCollider:
                return count.IsContainsColliderIndex(Param(c.strParam1, typeof(int)));
            case Enum_ConditionType.EatItem:
                // For EatItem, param1 picks the item and param2 is the threshold: with param2 "3",
                // a count of 3 or more passes.
                return count.GetItemNum((Enum_ItemID)Param(c.strParam1, typeof(Enum_ItemID))) >= Param(c.strParam2, typeof(int));
            case Enum_ConditionType.FinishAction:
                return count.GetPlayerActionTime((Enum_PlayerAction)Param(c.strParam1, typeof(Enum_PlayerAction))) >= Param(c.strParam2, typeof(int));
            case Enum_ConditionType.KillEnemy:
                return count.GetKillEnemyNum((Enum_EnemyType)Param(c.strParam1, typeof(Enum_EnemyType))) >= Param(c.strParam2, typeof(int));
            case Enum_ConditionType.TotalKillEnemyNum:
                return count.GetTotalKillEnemyNum() >= Param(c.strParam1, typeof(int));
            case Enum_ConditionType.ReviveTime:
                // Unlike the others, this one is strictly below: with "1", it holds only while the
                // revive count is 0.
                return count.attrPlayerRevive < Param(c.strParam1, typeof(int));
        }
        // Condition types not handled above never pass.
        return false;
    }

    /// <summary>
    /// 执行动作：num 为物件组要显示的数量（加减），obj 为事件所在的物件
    /// </summary>
    public void DoAction(ref int num, GameObject obj)
    {
        // Marked done before the list is checked, so an event with no actions still counts as
        // having run.
        isDone = true;
        if (eventData.listAction == null)
        {
            return;
        }
        for (int i = 0; i < eventData.listAction.Count; i++)
        {
            ActionNodeData a = eventData.listAction[i];
            switch (a.actionType)
            {
                case Enum_ActionType.AddItemNum:
                    num += Param(a.strParam1, typeof(int));
                    break;
                case Enum_ActionType.SubItemNum:
                    // Subtraction stops at zero: count 2 with "5" gives 0, not -3; addition has no
                    // upper bound.
                    num = Mathf.Max(0, num - Param(a.strParam1, typeof(int)));
                    break;
                case Enum_ActionType.ShowObject:
                    obj.SetActive(true);
                    break;
                case Enum_ActionType.HideObject:
                    obj.SetActive(false);
                    break;
            }
        }
    }
}

/*
 * Describes one straight stretch of road pieces that all use one prefab, and may be bound to an
 * ItemGroup. OnPlayerAt maps the player's z onto that group's item nodes and passes the node index
 * on only when it changes.
 */
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 一段直线路：在整条路上从第 iRoadStart 节起共 iRoadNum 节，用同一个路预制；可绑定一个物件整合（ItemGroup）
/// </summary>
public class StraightGroup : MonoBehaviour
{
    /// <summary>关卡配置表内的编号</summary>
    public int iIndex;
    public int iRoadStart;
    public int iRoadNum;
    public string strRoadPrefab;
    [HideInInspector]
    public ItemGroup scriptBoundItemGroup;
    /// <summary>已通知绑定整合的当前节点编号</summary>
    [HideInInspector]
    public int iItemNodeIndex = -1;

    public int GetIndex()
    {
        return iIndex;
    }

    public bool Contains(int roadIndex)
    {
        // Half-open range: start 6 with 10 pieces covers pieces 6 through 15.
        return roadIndex >= iRoadStart && roadIndex < iRoadStart + iRoadNum;
    }

    /// <summary>
    /// 主角到了 z 处：找出主角所在的物件节点，节点变化时通知绑定的整合往前加载
    /// </summary>
    public void OnPlayerAt(float z)
    {
        if (scriptBoundItemGroup == null || scriptBoundItemGroup.listItemGroupNode.Count == 0)
        {
            return;
        }
        int index = 0;
        // Takes the last node in list order whose z is at or before the player; if there is none,
        // node 0 is used.
        for (int i = 0; i < scriptBoundItemGroup.listItemGroupNode.Count; i++)
        {
            if (scriptBoundItemGroup.listItemGroupNode[i].transform.position.z <= z)
            {
                index = i;
            }
        }
        // Starting at -1 makes the first call notify; when RoadManager has preset 0, node 0 is not
        // announced again.
        if (index != iItemNodeIndex)
        {
            iItemNodeIndex = index;
            scriptBoundItemGroup.SetCurrentIndex(index);
        }
    }
}

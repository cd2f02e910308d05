/*
 * Keeps the level's straight road segments, each a StraightGroup component on its own child
 * object, in the order they were added, along with whether the run opens with a camera path and
 * which prefab the start road uses.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Road;

/// <summary>
/// 直线路段表：关卡里的各段直线路，以及开场运镜用的起始路段
/// </summary>
public class StraightManager : MonoBehaviour
{
    [HideInInspector]
    public bool isHaveCamearPath = false;
    /// <summary>开场运镜预制名（对象池 CameraPath）</summary>
    [HideInInspector]
    public string strCameraPathName = string.Empty;
    /// <summary>起始路段用的路预制，没有开场运镜时用第一段直线路的预制</summary>
    [HideInInspector]
    public string strStartRoadPrefab = string.Empty;

    private List<StraightGroup> listStraight = new List<StraightGroup>();

    public List<StraightGroup> GetStraightList()
    {
        // Returns the live list, not a copy.
        return listStraight;
    }

    /// <summary>
    /// 关卡带开场路：起始路段换成该类型的开场路，并在开跑前播放对应的运镜
    /// </summary>
    public void CreateCameraPathGroup(Enum_StartRoadType type)
    {
        isHaveCamearPath = true;
        // Gives "CameraPath_" plus the enum member's name, for example CameraPath_A for a member
        // named A.
        strCameraPathName = "CameraPath_" + type;
        strStartRoadPrefab = Enum_RoadPrefabName.Road_Start.ToString();
    }

    public StraightGroup AddStraight(int index, int roadStart, int roadNum, string prefab)
    {
        GameObject obj = new GameObject("Straight_" + index);
        obj.transform.parent = transform;
        StraightGroup group = obj.AddComponent<StraightGroup>();
        group.iIndex = index;
        group.iRoadStart = roadStart;
        group.iRoadNum = roadNum;
        group.strRoadPrefab = prefab;
        listStraight.Add(group);
        return group;
    }

    public StraightGroup GetStraightByRoad(int roadIndex)
    {
        for (int i = 0; i < listStraight.Count; i++)
        {
            // The earliest added group that holds the road wins. Null entries are skipped, and
            // null is returned if no group matches.
            if (listStraight[i] != null && listStraight[i].Contains(roadIndex))
            {
                return listStraight[i];
            }
        }
        return null;
    }

    public void RemoveStraight(StraightGroup group)
    {
        // A group that is not in the list is still destroyed.
        listStraight.Remove(group);
        Destroy(group.gameObject);
    }
}

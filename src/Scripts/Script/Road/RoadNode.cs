/*
 * Holds one road piece's shape, revive lane and attachment points, plus state RoadManager sets:
 * its index on the road and a delete timer. It can also switch its own extra ground object, or the
 * next piece's, on and off.
 */
using UnityEngine;
using dradevan.Road;

/// <summary>
/// 一节路（对象池 Road 里的路预制）：长度、形状，复活/无敌地面、终点柱子、观众位置等挂点
/// </summary>
public class RoadNode : MonoBehaviour
{
    public Enum_RoadShape roadShape = Enum_RoadShape.Straight;
    /// <summary>在本节路上复活时站的跑道</summary>
    public Enum_PlayerCurrentRoad enumPlayerRevive = Enum_PlayerCurrentRoad.Middle;
    public Transform transGround;
    public Transform transTarget;
    public Transform transYuanXin;
    public Transform transFenSi1;
    public Transform transFenSi2;
    public GameObject objPlayerPositionAdjust;
    /// <summary>复活后铺上的无敌地面</summary>
    public GameObject objWuDiGround;

    /// <summary>在整条路上的序号（RoadManager 设置）</summary>
    [HideInInspector]
    public int iRoadIndex;

    /// <summary>离开本节路后开始的删除计时，-1 为未计时</summary>
    [HideInInspector]
    public float fDeleteCounter = -1f;

    void OnSpawned()
    {
        // Each run clears the timer and hides the extra ground, so a reused piece starts untimed
        // with it hidden.
        fDeleteCounter = -1f;
        ShowHideWuDiGround(false);
    }

    /// <summary>转弯圆心</summary>
    public Transform GetYuanXin()
    {
        // Falls back to this piece's own transform when no centre point is assigned.
        return transYuanXin != null ? transYuanXin : transform;
    }

    public void ShowHideWuDiGround(bool show)
    {
        if (objWuDiGround != null)
        {
            objWuDiGround.SetActive(show);
        }
    }

    public void ShowNextRoadWuDiGround()
    {
        // The next piece is looked up by index; if it is not spawned or there is no manager,
        // nothing changes.
        RoadNode next = RoadManager.ins != null ? RoadManager.ins.GetRoadNode(iRoadIndex + 1) : null;
        if (next != null)
        {
            next.ShowHideWuDiGround(true);
        }
    }
}

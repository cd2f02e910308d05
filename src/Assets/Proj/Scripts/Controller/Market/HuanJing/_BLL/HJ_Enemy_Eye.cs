/*
 * Holds one static flag per road, so every eye enemy shares the same three slots.
 */
using UnityEngine;

/// <summary>
/// 幻境里的眼睛敌人：左中右三条跑道各自是否已被占用（进入幻境时清空）
/// </summary>
public class HJ_Enemy_Eye : MonoBehaviour
{
    public static bool[] arrRoadOccupied = new bool[3];
}

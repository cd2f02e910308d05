using UnityEngine;

/// <summary>
/// 选关地图上关卡的牌子: 标明是哪一关, 关卡解锁时由关卡节点隐藏
/// </summary>
public class StagePaizi : MonoBehaviour
{
    public int iStageIndex;
    public UILabel labelPaizi;
}

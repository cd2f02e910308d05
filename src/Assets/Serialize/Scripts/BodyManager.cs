using UnityEngine;

/// <summary>
/// 角色模型上的挂点（特效挂在这些点上）
/// </summary>
public class BodyManager : MonoBehaviour
{
    /// <summary>心口挂点</summary>
    public Transform transGuadian_Heart;
}

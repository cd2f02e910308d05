using UnityEngine;

/// <summary>
/// 游戏中弹出的 iOS 商店 (IosInnerShop 预制): 记下游戏是否由它暂停
/// </summary>
public class iosInnerShop : MonoBehaviour
{
    public bool gamePauseBySelf = false;
}

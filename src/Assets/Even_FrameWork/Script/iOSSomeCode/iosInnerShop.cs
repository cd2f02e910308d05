using UnityEngine;

/// <summary>
/// 游戏中弹出的 iOS 商店 (IosInnerShop 预制). 关闭时恢复打开前隐藏的界面, 是它暂停的游戏就继续
/// </summary>
public class iosInnerShop : MonoBehaviour
{
    public bool gamePauseBySelf = false;

    public void Click_Close()
    {
        ProductionsMoneyMgr.singleton().PopProcess();
        if (gamePauseBySelf)
        {
            gamePauseBySelf = false;
            GameMainBLL.ins.Resume();
            GameMainBLL.ins.uiRootBLL.Resume_TimeGame_Curr();
        }
        Destroy(gameObject);
    }
}

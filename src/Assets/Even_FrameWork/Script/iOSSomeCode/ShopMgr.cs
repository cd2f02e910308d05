using UnityEngine;

/// <summary>
/// iOS 商店 (IosShop_New 预制) 的根, 打开时 ins 指向它
/// </summary>
public class ShopMgr : MonoBehaviour
{
    public static ShopMgr ins = null;
    public TableViewMgr tableViewMgr;

    void OnEnable()
    {
        ins = this;
    }

    void OnDisable()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
}

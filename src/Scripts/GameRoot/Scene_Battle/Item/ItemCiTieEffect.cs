/*
 * Reacts to colliders entering this object's trigger. If the collider has an ItemTrigger bound to
 * an item node, and that node's itemID is one of the nine listed pickups, the node's ItemFly is
 * told to fly toward the player. Every other collider is ignored.
 */
using UnityEngine;
using dradevan.Road;
using dradevan.Tools;

namespace dradevan.Item
{
    public class ItemCiTieEffect : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        //--- 当脚本处于激活状态下，碰撞体碰撞时调用此方法 ---
        public void OnTriggerEnter(Collider colliderObj)
        {
            ItemTrigger trigger = colliderObj.GetComponent<ItemTrigger>();
            // The check uses Unity's object truth test, so a missing or destroyed ItemTrigger or
            // item node ends here without error.
            if (trigger && trigger.itemNode)
            {
                //-- 1、判断当前物品是否自身没有磁铁效果的动态物物品 --
                if (trigger.itemNode.itemID == Enum_ItemID.XiaoNengLiangDou || trigger.itemNode.itemID == Enum_ItemID.ZhongNengLiangDou ||
                    trigger.itemNode.itemID == Enum_ItemID.DaNengLiangDou || trigger.itemNode.itemID == Enum_ItemID.XiaoJinBi ||
                    trigger.itemNode.itemID == Enum_ItemID.ZhongJinBi || trigger.itemNode.itemID == Enum_ItemID.DaJinBi ||
                    trigger.itemNode.itemID == Enum_ItemID.xiaozuanshi || trigger.itemNode.itemID == Enum_ItemID.zuanshi_5 ||
                    trigger.itemNode.itemID == Enum_ItemID.huanledian)
                {
                    //-- 2、走到这里说明当前动态物为上述枚举定义的动态物品,下面开始飞向Player --
                    ItemFly scriptFly = trigger.itemNode.GetComponent<ItemFly>();
                    if (scriptFly)
                    {
                        // Items without an ItemFly component are left where they are.
                        scriptFly.Set(Enum_ItemFlyType.FlyToPlayer, trigger.itemNode);
                    }
                }
            }
        }
    }
}

/*
 * Tracks whether a road enemy counts as live. Reset hides an enemy that has a jump trigger until
 * OnAppear shows it. FlyOut works only on a live enemy: it turns it off, hides its triggers,
 * reports the kill, bursts money and starts its fly-away. CreateMoney spawns burst coins just
 * above a transform.
 */
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 路上敌人的行为（挂在敌人物件上）：伏兵藏着，玩家到了跃出（OnAppear）才算活的；
/// 被打飞（FlyOut）时记一次击杀、爆出金币，然后飞出视野。
/// </summary>
public class EnemyAction : MonoBehaviour
{
    [System.NonSerialized] public bool bActive;

    private ItemNode itemNode;

    void Awake()
    {
        Reset();
    }

    /// <summary>
    /// 生成时：普通敌人一出现就是活的，伏兵（有跃出触发器）先藏起来
    /// </summary>
    public void Reset()
    {
        itemNode = GetComponent<ItemNode>();
        // Live at once when there is no ItemNode or no jump trigger.
        bActive = itemNode == null || itemNode.objEnemyJumpTrigger == null;
        if (itemNode != null)
        {
            itemNode.ShowHideModel(bActive);
        }
    }

    /// <summary>
    /// 伏兵跃出
    /// </summary>
    public void OnAppear()
    {
        bActive = true;
        if (itemNode != null)
        {
            itemNode.ShowHideModel(true);
        }
    }

    /// <summary>
    /// 被打飞
    /// </summary>
    public void FlyOut()
    {
        // Ignoring hidden or already-hit enemies keeps one enemy from being counted twice.
        if (!bActive)
        {
            return;
        }
        bActive = false;
        if (itemNode == null)
        {
            return;
        }
        itemNode.HideTriggers();
        if (PlayerManager.ins != null)
        {
            PlayerManager.ins.KillEnemy_Callback(itemNode.enemyType);
        }
        // Money bursts only when PlayerManager.lstBurstMoney exists.
        if (PlayerManager.lstBurstMoney != null)
        {
            itemNode.BurstMoneyBySkill();
        }
        itemNode.ItemFly_Run();
    }

    /// <summary>
    /// 在 trans 处爆出 iNum 个金币（Item_Money_EnemyBurst）：fly 向四周弹开、落地后被吸向玩家，lieDown 直接飞向玩家
    /// </summary>
    public static void CreateMoney(int iNum, Enum_BurstMoneyType eType, Transform trans)
    {
        for (int i = 0; i < iNum; i++)
        {
            ItemNode node = ItemManager.CreateSingleItem("Item_Money_EnemyBurst");
            if (node == null)
            {
                // Stops at the first coin that cannot be created, so fewer than iNum coins may
                // appear.
                return;
            }
            node.transform.position = trans.position + Vector3.up;
            node.transform.rotation = trans.rotation;
            Money_EnemyBurst money = node.GetComponent<Money_EnemyBurst>();
            if (money != null)
            {
                money.enabled = true;
                if (eType == Enum_BurstMoneyType.lieDown)
                {
                    money.ActiveMove(eType);
                }
            }
            // Fly coins get a random launch velocity in world axes: x from −4 to 4, y from 6 to
            // 10, z from 0 to 6.
            if (eType == Enum_BurstMoneyType.fly && node.rigidbody != null)
            {
                node.rigidbody.velocity = new Vector3(Random.Range(-4f, 4f), Random.Range(6f, 10f), Random.Range(0f, 6f));
            }
        }
    }
}

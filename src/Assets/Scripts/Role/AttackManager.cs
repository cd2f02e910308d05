/*
 * Tracks enemies that entered the attack zone and resolves hits against them. AddEnemy collects
 * them, SaveAttackStartPos marks where a swing began, and ExecuteAttack hits every still-valid
 * listed enemy within fAttackRange ahead of that point. Start must run before any other call
 * because it creates the list. Hit routes to Boss damage, an enemy's fly-out or a plain item kill.
 * A hit on a non-boss during a live Boss fight also clears the Boss's cars.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 角色的近身攻击：进了攻击区的敌人先记下（AddEnemy），出刀的伤害点（ExecuteAttack）打飞刀前范围内的敌人；
/// 穿铠甲或无敌时撞上的敌人直接撞飞（ExecuteStrike）。打中的是 Boss 则 Boss 掉血。
/// </summary>
public class AttackManager
{
    /// <summary>一刀能砍到的前方距离（从出刀时的位置算）</summary>
    public float fAttackRange = 10f;
    /// <summary>每刀对 Boss 的伤害</summary>
    public float fBossDamage = 10f;

    private List<ItemNode> listEnemy;
    private Vector3 posAttackStart;
    private bool bSavedStartPos;

    public void Start()
    {
        listEnemy = new List<ItemNode>();
        bSavedStartPos = false;
    }

    public void Reset()
    {
        listEnemy.Clear();
        bSavedStartPos = false;
    }

    public void AddEnemy(ItemNode item)
    {
        if (item != null && !listEnemy.Contains(item))
        {
            listEnemy.Add(item);
        }
    }

    /// <summary>
    /// 敌人还活着（伏兵已跃出、Boss 在战斗中且打得动）才值得出刀
    /// </summary>
    public bool CanAttack(ItemNode item)
    {
        // Inactive objects and items already being deleted are never valid targets.
        if (item == null || !item.gameObject.activeInHierarchy || item.enumDeleteState != Enum_DeleteState.None)
        {
            return false;
        }
        BasicBoss boss = item.GetComponent<BasicBoss>();
        if (boss != null)
        {
            // A Boss counts only while it is active and not indestructible, whatever its
            // EnemyAction state.
            return boss.IsActive() && !boss.bIndestructible;
        }
        EnemyAction enemy = item.GetComponent<EnemyAction>();
        // Items without an EnemyAction count as attackable.
        return enemy == null || enemy.bActive;
    }

    /// <summary>
    /// 每一刀开始时记下角色位置
    /// </summary>
    public void SaveAttackStartPos()
    {
        posAttackStart = PlayerManager.ins.transform.position;
        bSavedStartPos = true;
    }

    /// <summary>
    /// 出刀的伤害点：刀前范围内、还没被甩到身后的敌人被打飞
    /// </summary>
    public void ExecuteAttack()
    {
        Transform player = PlayerManager.ins.transform;
        // Without a saved start, reach is measured from where the player stands now.
        Vector3 posStart = bSavedStartPos ? posAttackStart : player.position;
        // Walks backward so that RemoveAt does not skip the next entry.
        for (int i = listEnemy.Count - 1; i >= 0; i--)
        {
            ItemNode item = listEnemy[i];
            // Drops invalid targets, and those more than 1 unit behind the player along its
            // facing, without hitting them.
            if (!CanAttack(item) || Vector3.Dot(item.transform.position - player.position, player.forward) < -1f)
            {
                listEnemy.RemoveAt(i);
                continue;
            }
            // Distance is measured along the player's forward from the swing start. With range 10,
            // an enemy 8 units ahead is hit, and one 12 ahead stays listed for a later swing.
            if (Vector3.Dot(item.transform.position - posStart, player.forward) <= fAttackRange)
            {
                listEnemy.RemoveAt(i);
                Hit(item);
            }
        }
        // Each saved start applies to one swing only.
        bSavedStartPos = false;
    }

    /// <summary>
    /// 撞飞撞上的敌人
    /// </summary>
    public void ExecuteStrike(ItemNode item)
    {
        // Removed even when it cannot be hit, so a later swing does not strike it again.
        listEnemy.Remove(item);
        if (CanAttack(item))
        {
            Hit(item);
        }
    }

    private void Hit(ItemNode item)
    {
        BasicBoss boss = item.GetComponent<BasicBoss>();
        if (boss != null)
        {
            boss.SufferHit(fBossDamage);
            // Boss hits stop here, so the car clearing below runs only for ordinary enemies and
            // items.
            return;
        }
        EnemyAction enemy = item.GetComponent<EnemyAction>();
        if (enemy != null)
        {
            enemy.FlyOut();
        }
        else
        {
            item.HideTriggers();
            PlayerManager.ins.KillEnemy_Callback(item.enemyType);
            item.ItemFly_Run();
        }
        //Boss 战中被打回去的车撞到 Boss
        if (BasicBoss.AliveAndActive())
        {
            BasicBoss.ins.DestroyCars();
        }
    }
}

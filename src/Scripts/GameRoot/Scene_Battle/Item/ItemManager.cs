/*
 * Owns pooled items from the Item pool. It hands them out, queues items marked for removal, and
 * returns at most iDeletePerFrame of them per frame. Each ItemNode moves from None to Prepare
 * while queued and to Delete once returned, and that state decides whether later requests are
 * ignored. It also steps every registered ItemMove each frame unless the game is paused for
 * everything except the hero.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 管理道具：从对象池 Item 取物件；要删的物件先放进缓冲，每帧收回若干个；统一驱动移动中的物件
/// </summary>
public class ItemManager : MonoBehaviour
{
    public static ItemManager ins = null;
    public static string strPoolName = Enum_PoolName.Item.ToString();

    /// <summary>每帧最多收回的物件数</summary>
    public int iDeletePerFrame = 10;

    /// <summary>
    /// Queue of nodes in Prepare state, drained from the front in Update.
    /// </summary>
    private List<ItemNode> listBuffer = new List<ItemNode>();
    private List<ItemMove> listMoveItem = new List<ItemMove>();

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public static Transform GetItem(string name, Transform parent)
    {
        return ObjectManager.LoadPrefab(strPoolName, name, parent);
    }

    /// <summary>
    /// 单独生成一个物件（不属于关卡地物），放在道具管理器下
    /// </summary>
    public static ItemNode CreateSingleItem(string name, bool isHaveGroup = false)
    {
        Transform trans = GetItem(name, ins != null ? ins.transform : null);
        ItemNode node = trans != null ? trans.GetComponent<ItemNode>() : null;
        if (node != null)
        {
            node.Reset();
            node.isHaveGroup = isHaveGroup;
        }
        return node;
    }

    /// <summary>
    /// 物件要删除：关掉触发器免得再被碰到（isHide），放进缓冲等待收回；forceDelete 则立即收回
    /// </summary>
    public static void AddNode2Buff(ItemNode node, bool isHide, bool forceDelete)
    {
        // Items already returned are ignored, so repeated delete requests are harmless.
        if (node == null || node.enumDeleteState == Enum_DeleteState.Delete)
        {
            return;
        }
        if (isHide)
        {
            node.HideTriggers();
        }
        // Forced deletion, or having no manager to own a buffer, returns the item to the pool
        // immediately.
        if (forceDelete || ins == null)
        {
            Despawn(node);
            return;
        }
        // Only a None item is queued; a second request while it is in Prepare does not add it
        // twice.
        if (node.enumDeleteState == Enum_DeleteState.None)
        {
            node.enumDeleteState = Enum_DeleteState.Prepare;
            ins.listBuffer.Add(node);
        }
    }

    static void Despawn(ItemNode node)
    {
        ObjectManager.Destroy(strPoolName, node.transform);
        node.enumDeleteState = Enum_DeleteState.Delete;
    }

    public void AddMoveItem(ItemMove move)
    {
        if (!listMoveItem.Contains(move))
        {
            listMoveItem.Add(move);
            // Hands the item a callback so it can take itself off the list.
            move.OnRemoveMoveItem = RemoveMoveItem;
        }
    }

    void RemoveMoveItem(ItemMove move)
    {
        listMoveItem.Remove(move);
    }

    void Update()
    {
        if (!GameMainBLL.isPauseAllExceptHero)
        {
            // Iterates backward so RemoveAt on destroyed entries does not skip the next item;
            // inactive or disabled movers stay registered but are not stepped.
            for (int i = listMoveItem.Count - 1; i >= 0; i--)
            {
                ItemMove move = listMoveItem[i];
                if (move == null)
                {
                    listMoveItem.RemoveAt(i);
                }
                else if (move.enabled && move.gameObject.activeInHierarchy)
                {
                    move.UpdateMove(Time.deltaTime);
                }
            }
        }
        // At most iDeletePerFrame items leave the queue each frame: with 10 per frame, 25 queued
        // items take three frames.
        for (int i = 0; i < iDeletePerFrame && listBuffer.Count > 0; i++)
        {
            ItemNode node = listBuffer[0];
            listBuffer.RemoveAt(0);
            // Entries whose state changed since queuing, such as ones force-deleted meanwhile, are
            // dropped without a second return to the pool.
            if (node != null && node.enumDeleteState == Enum_DeleteState.Prepare)
            {
                Despawn(node);
            }
        }
    }
}

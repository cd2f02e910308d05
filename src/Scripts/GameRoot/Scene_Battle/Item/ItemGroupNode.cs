/*
 * Represents one stretch of placed items inside an item group. ParseStream reads an index and an
 * ItemGroupData, whose length becomes iLength. A LoadData overload places that data at this node's
 * position and rotation once it has finished loading. Update watches the player along the node's
 * forward axis. Once the player is far enough past the end, Recycle returns the items to the pool
 * and removes empty parents, and the isRecycled flag stops it from running again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 物件整合里的一个节点：一段长 iLength 的地物数据（父节点、物件、事件），
/// 主角接近时加载到场景里，主角跑过后把物件收回对象池
/// </summary>
public class ItemGroupNode : MonoBehaviour
{
    public int iIndex;
    public int iLength;
    [HideInInspector]
    public bool isLoadData = false;
    [HideInInspector]
    public ItemGroup scriptItemGroup;
    /// <summary>跑过节点末端多少米后收回物件</summary>
    public float fRecycleDistance = 20f;

    private ItemGroupData data;
    private Transform transEventParent;
    private bool isRecycled = false;

    /// <summary>
    /// 读一个节点：编号，然后是一份地物数据（与地物文件同格式）
    /// </summary>
    public void ParseStream(BinaryReader r)
    {
        isLoadData = false;
        isRecycled = false;
        iIndex = r.ReadInt16();
        // The data is named after this object plus its index, and it gets this transform as its
        // only parse parameter.
        data = new ItemGroupData(name + "_" + iIndex);
        List<object> listParam = new List<object>();
        listParam.Add(transform);
        data.ParseStreamDelegate(r, listParam);
        transEventParent = transform;
        // Provisional length from the data; LoadData later overwrites it with the length
        // LoadItemGroup reports.
        iLength = data.iMapLength;
    }

    /// <summary>
    /// 把地物摆到本节点处
    /// </summary>
    public void LoadData(Enum_ViewModel model)
    {
        // Nothing happens until the data exists and has finished loading, so callers may retry and
        // isLoadData stays false meanwhile.
        if (data == null || !data.isLoadOver)
        {
            return;
        }
        if (!data.isLoadInThisStage)
        {
            data.InitEvent(transEventParent);
        }
        int mapLength = 0;
        // The matrix places the data's items at this node's position and rotation with unit scale.
        data.LoadItemGroup(transform, ref mapLength, Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one), model);
        iLength = mapLength;
        isLoadData = true;
        isRecycled = false;
    }

    /// <summary>
    /// 用一份已读好的地物数据（无尽模式的随机路段）
    /// </summary>
    public void LoadData(ItemGroupData groupData, Transform eventParent, Enum_ViewModel model)
    {
        data = groupData;
        transEventParent = eventParent;
        LoadData(model);
    }

    void Update()
    {
        if (!isLoadData || isRecycled || PlayerManager.ins == null)
        {
            return;
        }
        // End is iLength units along forward. With the node at z=100 facing +z and iLength 60, the
        // end is z=160, and a player at z=181 gives 21 > 20, so the node recycles.
        Vector3 end = transform.position + transform.forward * iLength;
        if (Vector3.Dot(PlayerManager.ins.transform.position - end, transform.forward) > fRecycleDistance)
        {
            Recycle();
        }
    }

    /// <summary>
    /// 主角已跑过：物件收回对象池，空的父节点删除（节点仍算已加载，不会再次加载）
    /// </summary>
    public void Recycle()
    {
        isRecycled = true;
        foreach (ItemNode node in GetComponentsInChildren<ItemNode>(true))
        {
            // Only items not already queued or deleted are sent, and with forceDelete they go back
            // to the pool at once rather than through the buffer.
            if (node.enumDeleteState == Enum_DeleteState.None)
            {
                ItemManager.AddNode2Buff(node, false, true);
            }
        }
        // Walks children from the last one down and removes only those that hold no EventNode and
        // no ItemNode anywhere beneath them.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Transform child = transform.GetChild(i);
            if (child.GetComponent<EventNode>() == null && child.GetComponentInChildren<ItemNode>(true) == null)
            {
                Destroy(child.gameObject);
            }
        }
    }
}

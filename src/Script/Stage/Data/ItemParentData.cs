/*
 * Describes one group of child items read from the road stream and places those children one after
 * another. InitParentObject makes the empty root and sets how many children may show; for groups
 * other than Base-view enemy groups it also sets the fixed spacing. AddChild is called once per
 * created child, in order, and chains each child's position from the first. It uses that spacing
 * or, for enemy groups in the Base view model, a per-role spacing table. Clear must run before a
 * new root so the counters start from zero.
 */
using UnityEngine;
using dradevan.Road;
using dradevan.Enemy;
using dradevan.Event;
using dradevan.Data;
using System;
using System.IO;
using GameRanking;
using dradevan.Tools;
using System.Collections.Generic;

namespace dradevan.Item
{
    /// <summary>
    /// 一组物件的父节点数据
    /// </summary>
    public class ItemParentData
    {
        public short id;
        public short iGroupIndex;
        public string strPrefabName;
        /// <summary>
        /// 子物件之间的距离
        /// </summary>
        public float fChildNodeDistance;
        public sbyte bChildNum;
        public float fChildY;
        /// <summary>
        /// 开始时显示的数量，-1为全部显示
        /// </summary>
        public sbyte bStartNum;
        public Enum_ItemType type;
        public bool isStartHide;
        public short[] arrEventIndex;
        /// <summary>
        /// Upper bound on created children, set in InitParentObject and possibly changed there by
        /// ItemEvent.RunEvent.
        /// </summary>
        private int iShowNum;
        public int iCurrentNum;
        private int iEnemyIndex;
        private bool isShow;
        public GameObject objRoot;
        private Vector3 v3NextPosition;
        private Vector3 v3DeltaPosition;
        private int iTempIndex;

        public ItemParentData()
        {
        }

        public void Clear()
        {
            objRoot = null;
            iCurrentNum = 0;
            iEnemyIndex = 0;
            iTempIndex = 0;
        }

        /// <summary>
        /// 增加子物件，并计算下一个子物件的位置
        /// </summary>
        public void AddChild(ItemNode node, Matrix4x4 m, float heroSpeedRatio, int roleType, Enum_ViewModel model)
        {
            // The first child keeps its own stream position as the chain's start; later children
            // ignore theirs and take the accumulated position. With spacing 2 and the first child
            // at z 10, the next two sit at z 12 and 14 before m is applied.
            if (iTempIndex == 0)
            {
                v3NextPosition = node.transform.position;
            }
            else
            {
                node.transform.position = v3NextPosition;
            }
            node.transform.position = m.MultiplyPoint3x4(node.transform.position);
            if (type == Enum_ItemType.Enemy && model == Enum_ViewModel.Base)
            {
                // The index is raised before use and wraps to 0 at the row length. With 4 columns
                // the columns read are 1, 2, 3, 0, 1, so column 0 is used only after a wrap.
                iEnemyIndex++;
                int spaceCount = ConstValue.arrEnemySpace.GetLength(1);
                if (iEnemyIndex >= spaceCount)
                {
                    iEnemyIndex = 0;
                }
                // Spacing is the role's table entry times the hero speed ratio, along +z.
                v3DeltaPosition = Vector3.forward * (ConstValue.arrEnemySpace[roleType, iEnemyIndex] * heroSpeedRatio);
                node.InitStartPosition();
            }
            v3NextPosition += v3DeltaPosition;
            iTempIndex++;
        }

        public bool IsAbleAddChild()
        {
            // With iShowNum at 0 no child is ever added.
            if (iCurrentNum >= iShowNum)
            {
                return false;
            }
            return true;
        }

        public void ParseStream(BinaryReader r, float version)
        {
            // The id is present only from version 1.13 and otherwise stays 0.
            if (version >= 1.13f)
            {
                id = r.ReadInt16();
            }
            iGroupIndex = r.ReadInt16();
            strPrefabName = r.ReadString();
            fChildNodeDistance = r.ReadSingle();
            bChildNum = r.ReadSByte();
            fChildY = r.ReadSingle();
            bStartNum = r.ReadSByte();
            type = (Enum_ItemType)Enum.Parse(typeof(Enum_ItemType), r.ReadString());
            isStartHide = r.ReadBoolean();
            // A signed byte; a negative count makes the array allocation throw.
            int eventNum = r.ReadSByte();
            arrEventIndex = new short[eventNum];
            for (int i = 0; i < eventNum; i++)
            {
                arrEventIndex[i] = r.ReadInt16();
            }
        }

        /// <summary>
        /// 创建父节点
        /// </summary>
        public GameObject InitParentObject(Transform parent, List<EventNode> listEvent, Enum_ViewModel model)
        {
            GameObject root = new GameObject();
            root.transform.parent = parent;
            root.transform.localPosition = Vector3.zero;
            root.transform.localScale = Vector3.one;
            root.transform.localRotation = Quaternion.identity;
            // Named from the parent's child count after attaching, in three digits, so the first
            // root under an empty parent becomes 001.
            root.name = parent.childCount.ToString("000");
            root.SetActive(!isStartHide);
            iShowNum = bStartNum;
            if (iShowNum == -1)
            {
                iShowNum = bChildNum;
            }
            // Base-view enemy groups get an EnemyListManager and take their spacing per child in
            // AddChild; all other groups use the fixed child distance.
            if (type == Enum_ItemType.Enemy && model == Enum_ViewModel.Base)
            {
                root.AddComponent<EnemyListManager>();
            }
            else
            {
                v3DeltaPosition = Vector3.forward * fChildNodeDistance;
            }
            if (arrEventIndex != null && arrEventIndex.Length > 0)
            {
                ItemEvent itemEvent = root.GetComponent<ItemEvent>();
                if (!itemEvent)
                {
                    itemEvent = root.AddComponent<ItemEvent>();
                }
                itemEvent.SetEvent(arrEventIndex, listEvent);
                // RunEvent may change iShowNum through the ref argument.
                itemEvent.RunEvent(ref iShowNum);
            }
            isShow = root.activeSelf;
            objRoot = root;
            return root;
        }
    }
}

/*
 * Builds a chain of ItemGroupNode children from a binary stream and loads them lazily. ParseStream
 * reads the bound straight-group index and the node count, spawns and parses one node per entry,
 * then sorts the nodes by iIndex and lays them end to end. SetCurrentIndex or StartInit then
 * schedule delayed LoadData calls for unloaded nodes behind the given index and for enough nodes
 * ahead to cover 135 units of length. StartInit fixes viewModel; before that, each SetCurrentIndex
 * reads it from GameMainBLL.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using dradevan.Road;
using dradevan.Tools;
using System.IO;
using System.Collections.Generic;

namespace dradevan.Item
{
    public class ItemGroup : MonoBehaviour
    {
        public Vector3 v3StartPoint = new Vector3();
        public List<ItemGroupNode> listItemGroupNode = new List<ItemGroupNode>();

        /// <summary>
        /// 绑定的直线分段于分段配置表内的编号
        /// </summary>
        public int iBindingStraightIndex;

        /// <summary>
        /// 当前节点在绑定的直线群内的绝对索引编号
        /// </summary>
        public int iCurrentNodeIndex;

        /// <summary>
        /// 如果本整合状态与某一直线群绑定，则记录绑定的直线在游戏整体当中的编号
        /// </summary>
        [HideInInspector]
        public StraightGroup scriptBoundStraightGroup;
        /// <summary>
        /// -1 means unset; the first SetCurrentIndex stores its index here, and later calls leave
        /// it alone.
        /// </summary>
        public int iHeroStartIndex = -1;
        private float fLoadDelayTime = 0f;
        private const float fLoadDelayDelta = 0.2f;
        private bool isInit = false;

        private Enum_ViewModel viewModel;
        // Use this for initialization.Called before the first frame update
        void Start()
        {

        }
        //-- 把磁盘数据流信息读入当前方法 ---
        public void ParseStream(BinaryReader r, List<StraightGroup> listStraight)
        {
            // Reads a two-byte little-endian integer. The straight index comes first, then the
            // node count, then each node's own data.
            iBindingStraightIndex = r.ReadInt16();

            //--- 1、查询当前自定义碰撞整合是否定义了自定义地板的绑定，如果定义了 ---
            listItemGroupNode.Clear();
            scriptBoundStraightGroup = listStraight.FirstOrDefault(n => n.GetIndex() == iBindingStraightIndex);
            if (scriptBoundStraightGroup)
            {
                // Links both ways, so the straight group can reach this item group.
                scriptBoundStraightGroup.scriptBoundItemGroup = this;
            }

            //--- 2、取得建筑物自定义节点总数 ---
            int iCount = r.ReadInt16();
            Transform transChild = null;
            string strChild = "ItemGroupNode";
            for (int i = 0; i < iCount; i++)
            {
                transChild = ObjectManager.LoadPrefab(ItemManager.strPoolName, strChild, transform);
                if (!transChild)
                {
                    // Entries whose prefab can't be loaded are skipped.
                    continue;
                }

                ItemGroupNode scriptITNode = transChild.GetComponent<ItemGroupNode>();
                if (scriptITNode)
                {
                    scriptITNode.ParseStream(r);
                    scriptITNode.scriptItemGroup = this;
                    listItemGroupNode.Add(scriptITNode);
                }
            }
            UpdateItemGroupNodePosition();
        }

        private void UpdateItemGroupNodePosition()
        {
            Vector3 v3Position = new Vector3();
            Vector3 direction = Vector3.forward;
            var data = from node in listItemGroupNode orderby node.iIndex select node;
            this.listItemGroupNode = data.ToList();
            for (int i = 0; i < this.listItemGroupNode.Count; i++)
            {
                // Positions are in world space, starting at the world origin and running along
                // world forward. Worked example: lengths 10, 5 and 8 put the nodes at z 0, 10 and
                // 15.
                this.listItemGroupNode[i].transform.position = v3Position;
                v3Position += direction * this.listItemGroupNode[i].iLength;
            }
        }

        public void SetCurrentIndex(int index)
        {
            if (iHeroStartIndex == -1)
            {
                iHeroStartIndex = index;
            }
            this.iCurrentNodeIndex = index;

            if (!this.isInit) 
            {
                this.viewModel = GameMainBLL.viewModel;
            }

            LoadNextData(iCurrentNodeIndex, viewModel);
        }

        public void StartInit(Enum_ViewModel model) 
        {
            this.viewModel = model;
            isInit = true;
            LoadNextData(0, this.viewModel);
        }
        private void LoadPrevData(int startIndex, Enum_ViewModel model)
        {
            // Walks back from startIndex, scheduling each unloaded node with a delay 0.2 s longer
            // than the last, and stops at the first loaded one; startIndex must be a valid index.
            for (int i = startIndex; i >= 0; i--)
            {
                if (!listItemGroupNode[i].isLoadData)
                {
                    StartCoroutine(LoadNextDataCoroutine(listItemGroupNode[i], fLoadDelayTime, model));
                    fLoadDelayTime += fLoadDelayDelta;
                }
                else 
                {
                    return;
                }
            }
        }
        private void LoadNextData(int startIndex, Enum_ViewModel model)
        {
            this.fLoadDelayTime = 0f;
            LoadPrevData(startIndex, model);

            int iAcc = 0;
            int i = 0;
            int iStart = startIndex + 1;
            // Sums the lengths of the loaded nodes just ahead, stopping at the first unloaded one,
            // where scheduling picks up. Worked example: two loaded nodes of 30 give 60; unloaded
            // nodes of 40 and 40 raise this to 100 and 140, and scheduling stops after the second
            // because 140 reaches 135.
            for (i = iStart; i < this.listItemGroupNode.Count; i++)
            {
                if (this.listItemGroupNode[i].isLoadData)
                {
                    iAcc += this.listItemGroupNode[i].iLength;
                }
                else 
                {
                    break;
                }
            }

            if (iAcc < 15 * 9)
            {
                for (; i < this.listItemGroupNode.Count; i++)
                {
                    // Delays carry on from those LoadPrevData used, so loads stay spread 0.2 s
                    // apart across both passes.
                    StartCoroutine(LoadNextDataCoroutine(this.listItemGroupNode[i], fLoadDelayTime, model));
                    iAcc += this.listItemGroupNode[i].iLength;
                    fLoadDelayTime += fLoadDelayDelta;
                    if (iAcc >= 15 * 9)
                    {
                        break;
                    }
                }
            }
        }

        IEnumerator LoadNextDataCoroutine(ItemGroupNode node, float time, Enum_ViewModel model)
        {
            yield return new WaitForSeconds(time);
            // A node already flagged as loaded when its delay ends is skipped, which covers
            // repeated scheduling from overlapping calls.
            if (!node.isLoadData)
            {
                node.LoadData(model);
            }
        }
    }
}

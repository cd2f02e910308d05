/*
 * Holds one road's data read from a binary stream and rebuilds that road's objects in the scene.
 * LoadFromStream hands ParseStreamDelegate to DataReader, which reads the header, creates event
 * nodes, then calls ParseStream to fill the group and single-item arrays. LoadItemGroup must run
 * after parsing: it creates every group root, then starts one delayed coroutine per item on
 * GameRootBLL so objects appear in sequence. When any item carries event parameters, created
 * objects are kept in tableTemp keyed by their id string. Reset empties that table and clears the
 * per-stage flags.
 */
using UnityEngine;
using System.Collections;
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
    public class ItemGroupData {

        /// <summary>
        /// 两个物件的加载延迟
        /// </summary>
        public const float fLoadDelayDelta = 0.08f;

        /// <summary>
        /// 数据是否已经完全加载完成
        /// </summary>
        public bool isLoadOver = false;
        /// <summary>
        /// 加载时，相同的两个OBJECT的延迟时间
        /// </summary>
        float fLoadDelayTime;

        /// <summary>
        /// 是否是随机数据
        /// </summary>
        public bool isRandom;
        /// <summary>
        /// 随机路ID字典的KEY名称
        /// </summary>
        public string strKeyLevel;
        /// <summary>
        /// 数据的文件名
        /// </summary>
        public string strFileName;
        /// <summary>
        /// 是否加载过当前阶段的路
        /// </summary>
        public bool isLoadInThisStage = false;
        /// <summary>
        /// 当前路的长度
        /// </summary>
        public int iMapLength;

        public bool isBuffBoss;
        /// <summary>
        /// 储存Group对应的Ｅｖｅｎｔ
        /// </summary>
        public List<EventNode> listEvent = new List<EventNode>();
        /// <summary>
        /// 路的environment
        /// </summary>
        public Enum_RoadEnvironment roadEnvironment;
        /// <summary>
        /// 等级
        /// </summary>
        public int iLevel=1;
        /// <summary>
        /// 当前路是否需要哈希表储存
        /// </summary>
        public bool isNeedHashtable;
        /// <summary>
        /// 路属性
        /// </summary>
        public Enum_RoadTypeOfRandom roadType;
        /// <summary>
        /// 路的组名
        /// </summary>
        public Enum_RoadGroupName roadGroupName = Enum_RoadGroupName.City01;
        /// <summary>
        /// 下一条路要走多长的长度
        /// </summary>
        public int iNextRoadLength = 1;
        /// <summary>
        /// 有些Boss会带Event(触发一条自定义路，自定义路需要奖励路)
        /// </summary>
        public string strJiangLiRoadName = string.Empty;

        /// <summary>
        /// 奖励路的速度
        /// </summary>
        public int iPlayerSpeed = 20;

        /// <summary>
        /// 奖励路最小出现等级
        /// </summary>
        public sbyte bMinLevel=1;
        /// <summary>
        /// 奖励路最大出现等级
        /// </summary>
        public sbyte bMaxLevel=2;

        /// <summary>
        /// 奖励路回来需要实现的BossRoadName
        /// </summary>
        public string strNextBossRoadName = string.Empty;
        /// <summary>
        /// 当前路的所有事件记录在事件数据中
        /// </summary>
       public List<EventNodeData> listEventData = new List<EventNodeData>();
        /// <summary>
        /// 如果本条路是bosss路，很有可能这个属性被设置
        /// </summary>
        public Enum_EnemyType bossType = Enum_EnemyType.None;
        /// <summary>
        /// 如果这个路需要哈希表
        /// </summary>
        public Hashtable tableTemp = new Hashtable();

        /// <summary>
        /// Only the file name is stored here; both item arrays stay null until ParseStream runs, so
        /// LoadItemGroup cannot be used before parsing.
        /// </summary>
        public ItemGroupData(string fileName)
        {
            strFileName = fileName;
        }

        #region 重置

        /// <summary>
        /// 重置（每当一条路消亡时）
        /// </summary>
        public void Reset()
        {
            // Called when the road goes away: the stage flag is cleared so it can be set again by
            // InitEvent or a parse, and the id table is emptied so old objects are not found
            // through it.
            isLoadInThisStage = false;
            isBuffBoss = false;
            tableTemp.Clear();
        }
        #endregion

        #region 加载Group数据
        /// <summary>
        /// Both arrays are filled by ParseStream: group descriptors, indexed by each child record's
        /// iGroupIndex, and item records in file order.
        /// </summary>
        ItemParentData[] arrParentData;
        ItemSingleNodeData[] arrStreamItemData;

        /// <summary>
        /// 加载group
        /// </summary>
        public float LoadItemGroup(Transform parent, ref int mapLength, Matrix4x4 m, Enum_ViewModel model)
        {
            // The delay grows by fLoadDelayDelta for every item record. For 10 records the last
            // coroutine starts at 0.72 s, fLoadDelayTime ends at 0.8, and 1.04 is returned.
            fLoadDelayTime = 0.0f;
            LoadItemGroupByStream(parent, ref mapLength, m, ref fLoadDelayTime,model);
            return fLoadDelayTime + 0.24f;
        }
        #endregion

        #region 初始化事件

        /// <summary>
        /// 初始化事件
        /// </summary>
        /// <param name="parent"></param>
        public void InitEvent(Transform parent)
        {
            // Recreates EventNode objects from the records saved in listEventData during parsing,
            // so the events can be set up again without reading the file; old entries in listEvent
            // are dropped first.
            listEvent.Clear();
            EventNode eventNode = null;
            for (int i = 0; i < listEventData.Count; i++)
            {
                eventNode = EventManager.CreateEvent(parent);
                eventNode.Set(listEventData[i]);
                listEvent.Add(eventNode);
            }
            isLoadInThisStage = true;
        }

        #endregion

        /// <summary>
        /// 将物件加入哈希表
        /// </summary>
        void AddObjectToHash(int id, GameObject obj)
        {
            // Keys are the decimal string of the id; a repeated id replaces the earlier object
            // instead of throwing as Hashtable.Add would.
            string key = id.ToString();
            if (tableTemp.ContainsKey(key))
            {
                tableTemp[key] = obj;
            }
            else
            {
                tableTemp.Add(key, obj);
            }
        }


        /// <summary>
        /// 通过文件流数据加载物件
        /// </summary>
        private void LoadItemGroupByStream(Transform parent, ref int mapLength, Matrix4x4 m, ref float delayTime, Enum_ViewModel model)
        {
            mapLength = iMapLength;
            // Emptied before each load so ids from an earlier load never point at old objects.
            tableTemp.Clear();
            int i = 0;
            ItemParentData tempParent = null;
            int tempLength = arrParentData.Length;
            GameObject mainParent = null;
            for (i = 0; i < tempLength; i++)
            {
                tempParent = arrParentData[i];
                // Clear resets the group's counters and root before a new root is made, so a
                // reloaded group counts its children from zero.
                tempParent.Clear();
                mainParent = tempParent.InitParentObject(parent, listEvent, model);
                if (isNeedHashtable)
                {
                    AddObjectToHash(tempParent.id, mainParent);
                }
            }
            // Defaults to 1 when no PlayerManager exists; it scales enemy spacing in
            // ItemParentData.AddChild.
            float heroSpeedRatio = 1;
            if (PlayerManager.ins)
            {
                heroSpeedRatio = PlayerManager.ins.speedRatio;
            }
            int roleType = (int)GodBLL.roleTypeInGame;
            ItemSingleNodeData node = null;
            tempLength = arrStreamItemData.Length;
            for (i = 0; i < tempLength; i++)
            {
                
                node = arrStreamItemData[i];

                // A child goes under its group's root and counts toward the group's show limit.
                // Once IsAbleAddChild is false, the group's remaining children are skipped, though
                // delayTime still advances for them.
                if (node.isChild)
                {
                    tempParent = arrParentData[node.iGroupIndex];
                    if (tempParent.IsAbleAddChild())
                    {
                        // Counted here, before the coroutine runs, so the limit holds even though
                        // the objects are created later.
                        tempParent.iCurrentNum++;
                        // Coroutines run on GameRootBLL because this class is not a MonoBehaviour.
                        GameRootBLL.ins.StartCoroutine(LoadChildObject(tempParent.objRoot.transform, m, delayTime, node, tempParent, heroSpeedRatio, roleType, model));
                    }
                }
                else
                {
                    GameRootBLL.ins.StartCoroutine(LoadSingleObject(parent, m, delayTime, node));
                }
                // Every record, created or skipped, adds 0.08 s, so record k starts at k × 0.08 s.
                delayTime += ItemGroupData.fLoadDelayDelta;
            }
        }

        #region 通过文件流构造水平Group
        IEnumerator LoadChildObject(Transform parent, Matrix4x4 m, float delayTime, ItemSingleNodeData node, ItemParentData parentData, float heroSpeedRatio, int roleType, Enum_ViewModel model)
        {
            yield return new WaitForSeconds(delayTime);

                // A null result, such as a child dropped by the stage mode, skips AddChild, so the
                // group's position chain does not advance for it.
                ItemNode itemNode = node.InitChildObject(parent, parentData.strPrefabName);
                if (itemNode != null)
                {
                    parentData.AddChild(itemNode, m, heroSpeedRatio, roleType,model);
                }
        }
        #endregion


        #region 通过文件流构造单个物件
        IEnumerator LoadSingleObject(Transform parent, Matrix4x4 m, float delayTime, ItemSingleNodeData node)
        {
            yield return new WaitForSeconds(delayTime);

            // Single items get the road matrix inside InitSingleObject, while children get it in
            // AddChild.
            ItemNode itemNode = node.InitSingleObject(parent, listEvent, m);
            if (isNeedHashtable && itemNode != null)
            {
                #region 特殊处理

                // A collider with a ShowAfterQteWin trigger is given the table itself, not a copy,
                // so objects added to it later are visible through the item too.
                if (itemNode.type == Enum_ItemType.Collider)
                {
                    // 作用为：如果    物件是触发器 and （触发器需要显示boss）==true   
                    if (itemNode.triggerEffectType == Enum_ItemTriggerEffectType.ShowAfterQteWin)
                    {
                        itemNode.tableCache = tableTemp;
                    }
                }

                #endregion

                AddObjectToHash(node.id, itemNode.gameObject);
            }
        }

        #endregion

        #region 读取文件流数据

        /// <summary>
        /// 从文件加载路的数据
        /// </summary>
        public void LoadFromStream(string path, Transform eventParent, MonoBehaviour mono)
        {
            // The event parent travels through the untyped parameter list and is read back as
            // listParam[0] in ParseStreamDelegate.
            List<object> listParam = new List<object>();
            listParam.Add(eventParent);
            DataReader.Load(path, mono, new DataReader.LoadData(ParseStreamDelegate), listParam);
        }

        /// <summary>
        /// 解析路的头信息、事件以及物件
        /// </summary>
        public void ParseStreamDelegate(BinaryReader reader, List<object> listParam)
        {
            // The version is parsed with the invariant culture so a decimal point reads the same
            // under any device locale. It then decides which fields are present, so the read order
            // below must match the file layout exactly.
            string strVersion = reader.ReadString();
            float version = float.Parse(strVersion, System.Globalization.CultureInfo.InvariantCulture);
            iMapLength = reader.ReadInt16();
            string strText = null;
            // Files older than 1.06 have no environment name and leave roadEnvironment unchanged.
            if (version >= 1.06f)
            {
                strText = reader.ReadString();
                roadEnvironment = (Enum_RoadEnvironment)Enum.Parse(typeof(Enum_RoadEnvironment), strText);
            }
            isRandom = reader.ReadBoolean();
            // Pre-1.06 files always store a level. Newer files store level, road type and group
            // only when the road is random. For example, a 1.10 file with isRandom false reads no
            // level, so iLevel stays 1 and strKeyLevel stays null.
            if (version < 1.06f)
            {
                iLevel = reader.ReadSByte();
                strKeyLevel = iLevel.ToString();
            }
            else if (isRandom)
            {
                iLevel = reader.ReadSByte();
                strKeyLevel = iLevel.ToString();
                strText = reader.ReadString();
                roadType = (Enum_RoadTypeOfRandom)Enum.Parse(typeof(Enum_RoadTypeOfRandom), strText);
                strText = reader.ReadString();
                roadGroupName = (Enum_RoadGroupName)Enum.Parse(typeof(Enum_RoadGroupName), strText);
                // Boss roads add the reward-road settings, each read as a signed byte and so
                // limited to -128..127.
                if (roadType == Enum_RoadTypeOfRandom.Boss)
                {
                    iNextRoadLength = reader.ReadSByte();
                    strJiangLiRoadName = reader.ReadString();
                    iPlayerSpeed = reader.ReadSByte();
                    bMinLevel = reader.ReadSByte();
                    bMaxLevel = reader.ReadSByte();
                    strNextBossRoadName = reader.ReadString();
                }
            }
            Transform eventParent = listParam[0] as Transform;
            // A signed byte, so at most 127 events; a negative count reads none.
            int eventNum = reader.ReadSByte();
            listEvent.Clear();
            EventNode eventNode = null;
            for (int i = 0; i < eventNum; i++)
            {
                eventNode = EventManager.CreateEvent(eventParent);
                eventNode.ParseStream(reader);
                listEvent.Add(eventNode);
                // listEventData is appended to without clearing, unlike listEvent, so each parse
                // adds its records to any already present.
                listEventData.Add(eventNode.eventData);
            }
            ParseStream(reader, version);
            // Set only after ParseStream returns, so when it is true both item arrays are filled.
            isLoadInThisStage = true;
            isLoadOver = true;
        }

        /// <summary>
        /// 解析父节点数据和单个物件数据
        /// </summary>
        public void ParseStream(BinaryReader r, float version)
        {
            int i = 0;
            ItemParentData parentData = null;
            int num = r.ReadInt16();
            arrParentData = new ItemParentData[num];
            for (i = 0; i < num; i++)
            {
                parentData = new ItemParentData();
                parentData.ParseStream(r, version);
                arrParentData[i] = parentData;
            }
            ItemSingleNodeData node = null;
            num = r.ReadInt16();
            arrStreamItemData = new ItemSingleNodeData[num];
            // Turns true as soon as any single item reports event parameters and stays true for
            // the rest of the loop.
            bool needHashtable = false;
            bool hasEventParam = false;
            for (i = 0; i < num; i++)
            {
                node = new ItemSingleNodeData();
                hasEventParam = node.ParseStream(r, version);
                if (!needHashtable)
                {
                    needHashtable = hasEventParam;
                }
                arrStreamItemData[i] = node;
            }
            isNeedHashtable = needHashtable;
        }

        #endregion
    }
}

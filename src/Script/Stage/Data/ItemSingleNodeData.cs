/*
 * Holds one item record from a road stream and creates its scene object. ParseStream reads either
 * a child record or a standalone record with trigger, event, gesture and prefab-specific extras,
 * gating fields by file version. It returns true only for ShowAfterQteWin triggers, which carry
 * event parameters. InitChildObject builds a group member and leaves road-space placement to
 * ItemParentData.AddChild. InitSingleObject first applies stage-mode and random filters, then
 * configures the object and applies the road matrix itself. Both return null when nothing was
 * created.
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
using System.Text;

namespace dradevan.Item
{
    /// <summary>
    /// 单个物件的数据
    /// </summary>
    public class ItemSingleNodeData
    {
        public bool isChild;
        private float fVersion;
        /// <summary>
        /// Stays false for child records older than 1.05, which carry no enemy flag.
        /// </summary>
        private bool isEnemy;
        public short id;
        public short iGroupIndex;
        public Vector3 position;
        public Quaternion rotation;
        public byte bEnemyShowCondition;
        public byte bEnemyJumpOutDistance;
        public string strPrefabName;
        public bool isAbleMove;
        public float fMoveSpeed;
        public short iTriggerEffectIndex;
        public Enum_ItemTriggerEffectType triggerType;
        private Enum_ColliderExpandParam enumColliderExpandParam;
        public List<int> listEventParam;
        public Vector3 v3TriggerPosition;
        public Vector3 v3TriggerSize;
        public bool isStartHide;
        public short[] arrEventIndex;
        private ME_MoneyList.Type enumHuXiangType;
        private byte bHuXingNodeNum;
        private float fBaseLength;
        private float fHeight;
        private float fPtControl2;
        private float fPtControl3;
        private float fHorizonMove;
        /// <summary>
        /// Bytes are copied from the stream as they are and later passed to the gesture manager of
        /// ZhangAi_Gesture items. The array stays null when the count is 0 or the file is older
        /// than 1.14.
        /// </summary>
        private byte[] arrGestureData;
        private bool isItem0Point5;
        private bool isLiBao;
        private ME_MoneyList.Enum_ListType eListType = ME_MoneyList.Enum_ListType.Bridge;

        public ItemSingleNodeData()
        {
        }

        /// <summary>
        /// 解析物件数据，返回物件是否带有事件参数（需要哈希表）
        /// </summary>
        public bool ParseStream(BinaryReader r, float version)
        {
            bool hasEventParam = false;
            fVersion = version;
            // This flag chooses between the two record layouts; every later read depends on it.
            isChild = r.ReadBoolean();
            if (isChild)
            {
                if (fVersion >= 1.05f)
                {
                    isEnemy = r.ReadBoolean();
                }
                // Enemy children carry their own prefab name, which replaces the group's prefab in
                // InitChildObject.
                if (isEnemy)
                {
                    strPrefabName = r.ReadString();
                    bEnemyShowCondition = r.ReadByte();
                    bEnemyJumpOutDistance = r.ReadByte();
                }
                iGroupIndex = r.ReadInt16();
                // Position and rotation are read as raw floats; the rotation is stored as given,
                // with no normalization.
                ParseVector3(r, ref position);
                ParseRotation(r);
            }
            else
            {
                if (version >= 1.13f)
                {
                    id = r.ReadInt16();
                }
                strPrefabName = r.ReadString();
                isAbleMove = r.ReadBoolean();
                fMoveSpeed = r.ReadSingle();
                ParseVector3(r, ref position);
                ParseRotation(r);
                // The count is an unsigned byte, 0..255; zero leaves arrGestureData null.
                if (version >= 1.14f)
                {
                    int gestureNum = r.ReadByte();
                    if (gestureNum > 0)
                    {
                        arrGestureData = new byte[gestureNum];
                        for (int i = 0; i < gestureNum; i++)
                        {
                            arrGestureData[i] = r.ReadByte();
                        }
                    }
                }
                bool hasTrigger = r.ReadBoolean();
                if (hasTrigger)
                {
                    iTriggerEffectIndex = r.ReadInt16();
                    string strTriggerType = r.ReadString();
                    triggerType = (Enum_ItemTriggerEffectType)Enum.Parse(typeof(Enum_ItemTriggerEffectType), strTriggerType);
                    ParseVector3(r, ref v3TriggerPosition);
                    ParseVector3(r, ref v3TriggerSize);
                    // The expansion byte exists from 1.13. The parameter list is read, and true
                    // returned, only for ShowAfterQteWin, so older files never make the road need
                    // its id table.
                    if (version >= 1.13f)
                    {
                        enumColliderExpandParam = (Enum_ColliderExpandParam)r.ReadByte();
                        if (triggerType == Enum_ItemTriggerEffectType.ShowAfterQteWin)
                        {
                            // Parameters are stored as 16-bit values but kept as ints.
                            int paramNum = r.ReadInt16();
                            listEventParam = new List<int>();
                            for (int i = 0; i < paramNum; i++)
                            {
                                listEventParam.Add(r.ReadInt16());
                            }
                            hasEventParam = true;
                        }
                    }
                }
                isStartHide = r.ReadBoolean();
                int eventNum = r.ReadSByte();
                arrEventIndex = new short[eventNum];
                for (int i = 0; i < eventNum; i++)
                {
                    arrEventIndex[i] = r.ReadInt16();
                }
                // Item_Group records carry extra shape settings for ME_MoneyList. The horizontal
                // move value exists only from 1.12 and otherwise stays 0.
                if (strPrefabName.Equals("Item_Group"))
                {
                    enumHuXiangType = (ME_MoneyList.Type)r.ReadByte();
                    bHuXingNodeNum = r.ReadByte();
                    fBaseLength = r.ReadSingle();
                    fHeight = r.ReadSingle();
                    eListType = (ME_MoneyList.Enum_ListType)r.ReadByte();
                    fPtControl2 = r.ReadSingle();
                    fPtControl3 = r.ReadSingle();
                    if (version >= 1.12f)
                    {
                        fHorizonMove = r.ReadSingle();
                    }
                }
                // These name checks only set flags read later by InitSingleObject's filters.
                if (strPrefabName.Equals("DaoJu_LiBao"))
                {
                    isLiBao = true;
                }
                if (strPrefabName.Equals("ZDaoJu_Fall_0P5") || strPrefabName.Equals("DaoJu_0P5"))
                {
                    isItem0Point5 = true;
                }
            }
            return hasEventParam;
        }

        /// <summary>
        /// Both helpers read components in x, y, z order (then w for rotation); the rotation helper
        /// writes straight into the rotation field.
        /// </summary>
        private void ParseVector3(BinaryReader r, ref Vector3 v3)
        {
            v3.x = r.ReadSingle();
            v3.y = r.ReadSingle();
            v3.z = r.ReadSingle();
        }

        private void ParseRotation(BinaryReader r)
        {
            rotation.x = r.ReadSingle();
            rotation.y = r.ReadSingle();
            rotation.z = r.ReadSingle();
            rotation.w = r.ReadSingle();
        }

        /// <summary>
        /// 创建Group中的子物件
        /// </summary>
        public ItemNode InitChildObject(Transform parent, string prefabName)
        {
            ItemNode itemNode = null;
            // In stage mode 欢乐无尽, Item_Money children become Item_Score and Item_MoneyFall
            // children are not created; the null return makes LoadChildObject skip AddChild.
            if (ConstValue.attrStageMode == Enum_StageMode.欢乐无尽)
            {
                if (prefabName.Equals("Item_Money"))
                {
                    prefabName = "Item_Score";
                }
                else if (prefabName.Equals("Item_MoneyFall"))
                {
                    return null;
                }
            }
            // Enemy children override the name after the mode check, so an enemy record still
            // returns null when its group prefab is Item_MoneyFall in that mode.
            if (isEnemy)
            {
                prefabName = strPrefabName;
            }
            Transform trans = ItemManager.GetItem(prefabName, parent);
            if (trans)
            {
                itemNode = trans.GetComponent<ItemNode>();
            }
            if (itemNode)
            {
                // XiaoJinBi and XiaoNengLiangDou children are counted into per-stage totals on
                // GodBLL as they are created.
                if (itemNode.itemID == Enum_ItemID.XiaoJinBi)
                {
                    GodBLL.iJinBi_InStage++;
                }
                else if (itemNode.itemID == Enum_ItemID.XiaoNengLiangDou)
                {
                    GodBLL.iNengLiang_InStage++;
                }
                itemNode.Reset();
                // The world position from the stream is set here. ItemParentData.AddChild then
                // replaces it for every child but the first and applies the road matrix.
                itemNode.transform.position = position;
                itemNode.transform.name = parent.childCount.ToString("000");
                itemNode.transform.localRotation = rotation;
                if (isEnemy)
                {
                    itemNode.enemyShowCondition = (Enum_EnemyShowCondition)bEnemyShowCondition;
                    itemNode.InitEnemyJumpTrigger(bEnemyJumpOutDistance);
                }
                // In endless play, flagged items get their trigger box stretched along z by the
                // player speed ratio, with its front face kept at z 0.5. Base size 10 at ratio 1.5
                // gives size 15 and center -7.0, spanning -14.5 to 0.5.
                if (ConstValue.isEndless && itemNode.isNeedScaleTrigger && itemNode.triggerNeedScaleAfterSpeedUp != null)
                {
                    // The cast yields null for non-box colliders, which are left unchanged.
                    BoxCollider boxCollider = itemNode.triggerNeedScaleAfterSpeedUp.collider as BoxCollider;
                    if (boxCollider != null)
                    {
                        float speedRatio = 1f;
                        if (PlayerManager.ins)
                        {
                            speedRatio = PlayerManager.ins.speedRatio;
                        }
                        float sizeZ = itemNode.fScaleTriggerBaseSize * speedRatio;
                        float centerZ = sizeZ / -2f + 0.5f;
                        Vector3 size = boxCollider.size;
                        Vector3 center = boxCollider.center;
                        size.z = sizeZ;
                        center.z = centerZ;
                        boxCollider.size = size;
                        boxCollider.center = center;
                    }
                }
            }
            return itemNode;
        }

        /// <summary>
        /// 创建单个物件
        /// </summary>
        public ItemNode InitSingleObject(Transform parent, List<EventNode> listEvent, Matrix4x4 m)
        {
            // In stage mode 无尽模式, records flagged with isItem0Point5 are not created.
            if (ConstValue.attrStageMode == Enum_StageMode.无尽模式)
            {
                if (isItem0Point5)
                {
                    return null;
                }
            }
            else if (ConstValue.attrStageMode == Enum_StageMode.手势模式 && strPrefabName.IndexOf("DaoJu_Gesture_LiBao") != -1)
            {
                // The digits after the prefix pick a row of sign_BiaoJi_Node_ToAccount, made
                // zero-based and clamped to the table, so DaoJu_Gesture_LiBao3 reads row 2. The
                // item is dropped when that row's column 2 is nonzero; a non-numeric suffix skips
                // the check.
                string strText = strPrefabName.Replace("DaoJu_Gesture_LiBao", string.Empty);
                int index = 0;
                if (int.TryParse(strText, out index))
                {
                    index--;
                    index = index >= 0 ? index : 0;
                    index = Mathf.Min(index, GameMainBLL.ins.uiRootBLL.sign_BiaoJi_Node_ToAccount.GetLength(0) - 1);
                    if (GameMainBLL.ins.uiRootBLL.sign_BiaoJi_Node_ToAccount[index, 2] != 0)
                    {
                        return null;
                    }
                }
            }
            // isLiBao items pass through IsLoadLiBao, which can drop them at random.
            if (isLiBao && !IsLoadLiBao())
            {
                return null;
            }
            ItemNode itemNode = null;
            Transform trans = ItemManager.GetItem(strPrefabName, parent);
            if (trans)
            {
                itemNode = trans.GetComponent<ItemNode>();
            }
            if (itemNode)
            {
                itemNode.Reset();
                itemNode.transform.name = parent.childCount.ToString("000");
                itemNode.transform.position = position;
                itemNode.transform.localRotation = rotation;
                // Start-hidden items are created inactive.
                itemNode.gameObject.SetActive(!isStartHide);
                // Only collider items copy the trigger settings; event parameters are appended to
                // the item's existing list rather than replacing it.
                if (itemNode.type == Enum_ItemType.Collider)
                {
                    itemNode.iTriggerEffectIndex = iTriggerEffectIndex;
                    itemNode.triggerEffectType = triggerType;
                    itemNode.SetCollider(v3TriggerPosition, v3TriggerSize);
                    itemNode.enumColliderExpandParam = enumColliderExpandParam;
                    if (listEventParam != null)
                    {
                        itemNode.listEventParam.AddRange(listEventParam);
                    }
                }
                // Moving items start with their model hidden; fixed items get speed 0 explicitly.
                if (isAbleMove)
                {
                    itemNode.fMoveSpeed = fMoveSpeed;
                    itemNode.ShowHideModel(false);
                }
                else
                {
                    itemNode.fMoveSpeed = 0f;
                }
                if (arrEventIndex != null && arrEventIndex.Length > 0)
                {
                    GameObject obj = itemNode.gameObject;
                    ItemEvent itemEvent = obj.GetComponent<ItemEvent>();
                    if (!itemEvent)
                    {
                        itemEvent = obj.AddComponent<ItemEvent>();
                    }
                    itemEvent.SetEvent(arrEventIndex, listEvent);
                    // The show count written by RunEvent is not used for single items.
                    int showNum = 0;
                    itemEvent.RunEvent(ref showNum);
                }
                if (strPrefabName.Equals("Item_Group"))
                {
                    // Shape settings are copied before UpdateInGame, which runs before the road
                    // matrix is applied below.
                    ME_MoneyList moneyList = trans.GetComponent<ME_MoneyList>();
                    if (moneyList != null)
                    {
                        moneyList.type = enumHuXiangType;
                        moneyList.iNum = bHuXingNodeNum;
                        moneyList.fBaseLength = fBaseLength;
                        moneyList.fHeight = fHeight;
                        moneyList.eListType = eListType;
                        moneyList.fPtControl2 = fPtControl2;
                        moneyList.fPtControl3 = fPtControl3;
                        moneyList.fHorizonMove = fHorizonMove;
                        moneyList.UpdateInGame();
                    }
                }
                // The road matrix is applied after all local setup and before InitItemRoad.
                itemNode.transform.position = m.MultiplyPoint3x4(itemNode.transform.position);
                itemNode.InitItemRoad();
                // One builder serves both drop branches and is emptied after each use.
                StringBuilder builder = new StringBuilder();
                string strDropName = string.Empty;
                // While activity E_ACTIVITY_ID_103 is open, a Tool_RefreshPoint item spawns an
                // Item_Word_ item named by the drop ID, at the same local pose under the same
                // parent; a drop ID of 0 spawns nothing.
                if (ActivityData.Singleton().isOpen(ActivityData.EActivityID.E_ACTIVITY_ID_103) && itemNode.type == Enum_ItemType.RefreshPoint && strPrefabName.Equals("Tool_RefreshPoint"))
                {
                    Active_Data_Node activeData = GodBLL.publicData.Get_Active_Drop_Data(ConstValue.attrStageMode);
                    if (activeData != null)
                    {
                        int dropID = activeData.GetActivityDropID();
                        if (dropID != 0)
                        {
                            builder.Append("Item_Word_");
                            builder.Append(dropID);
                            strDropName = builder.ToString();
                            builder.Remove(0, builder.Length);
                            ItemNode dropNode = ItemManager.CreateSingleItem(strDropName, false);
                            dropNode.transform.parent = itemNode.transform.parent;
                            dropNode.transform.localPosition = itemNode.transform.localPosition;
                            dropNode.transform.localRotation = itemNode.transform.localRotation;
                            dropNode.transform.localScale = Vector3.one;
                        }
                    }
                }
                // RefreshPointZS items do the same with an Item_Gem_ name taken from the gem drop
                // data.
                if (itemNode.type == Enum_ItemType.RefreshPointZS)
                {
                    Read_Data_Node gemData = GodBLL.publicData.Get_Gem_Drop_Data(ConstValue.attrStageMode);
                    if (gemData != null)
                    {
                        int gemID = gemData.GetGemDropID();
                        if (gemID != 0)
                        {
                            builder.Append("Item_Gem_");
                            builder.Append(gemID);
                            strDropName = builder.ToString();
                            builder.Remove(0, builder.Length);
                            ItemNode gemNode = ItemManager.CreateSingleItem(strDropName, false);
                            gemNode.transform.parent = itemNode.transform.parent;
                            gemNode.transform.localPosition = itemNode.transform.localPosition;
                            gemNode.transform.localRotation = itemNode.transform.localRotation;
                            gemNode.transform.localScale = Vector3.one;
                        }
                    }
                }
                if (itemNode.type == Enum_ItemType.ZhangAi_Gesture)
                {
                    itemNode.gestureManager.SetData_Stream(arrGestureData);
                }
            }
            return itemNode;
        }

        /// <summary>
        /// Stage indexes 1 and 2 always load the item; other stages load it only when the roll from
        /// RandomInRange(0, 100) is below 50.
        /// </summary>
        private bool IsLoadLiBao()
        {
            if(ConstValue.iStageIndex == 2 || ConstValue.iStageIndex == 1)
            {
                return true;
            }

            int iRst = ConstTools.RandomInRange(0, 100);
            if(iRst < 50)
            {
                return true;
            }
            return false;
        }
    }
}

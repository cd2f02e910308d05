/*
 * Holds the per-use state of a placed road object (pickup, obstacle, enemy and the like) and
 * resets it each time the instance is reused. OnSpawned stops coroutines, finds the "Triggers"
 * child if needed, assigns a fresh index and re-activates triggers that ItemTrigger hid.
 * OnDespawned cancels the pending timer, removes any ItemMove component, and fires each one-shot
 * callback before clearing it. Moving, falling and flying start by reusing or adding ItemMove and
 * ItemFly components and registering with ItemManager. Removal goes through AddToBuffer, which
 * hands the node to ItemManager only while enumDeleteState is still None.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using dradevan.Road;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

namespace dradevan.Item
{
    public class ItemNode : MonoBehaviour
    {
        /// <summary>
        /// Set from the shared static counter in OnSpawned; Equals compares nodes by this value
        /// alone.
        /// </summary>
        public int iIndex;
        [HideInInspector]
        public int iGroup;
        /// <summary>
        /// Decides whether GetEnemyScript and Reset look for an EnemyAction, and whether the
        /// collider trigger is re-enabled on spawn.
        /// </summary>
        public Enum_ItemType type;
        public Enum_Direction direction;
        /// <summary>
        /// BurstMoneyBySkill uses it as an index into PlayerManager.lstBurstMoney; a negative value
        /// skips the money burst entirely.
        /// </summary>
        public int iHurtNum;
        public int iItemValue;
        public int iItemValueZ;
        public int iEndlessScore;

        public Transform transBottomPoint;
        public GameObject objTriggerParent;
        public string strPrefabName;

        public bool isNeedScaleTrigger;
        /// <summary>
        /// Awake captures the depth of its BoxCollider into fScaleTriggerBaseSize before any
        /// scaling changes it.
        /// </summary>
        public ItemTrigger triggerNeedScaleAfterSpeedUp;
        [HideInInspector]
        public float fScaleTriggerBaseSize;

        public ItemNode.DeleItemInViewBuffer OnDeleItemInViewBuffer;
        public ItemNode.DeleItemHuXing OnDeleItemHuXing;

        public bool isStartMove;
        public float fMoveSpeed;
        public GameObject objShadow; 

        public Enum_ItemID itemID = Enum_ItemID.None;
        public Enum_EnemyType enemyType = Enum_EnemyType.None;
        public GameObject objColliderTirgger;
        public Money_EnemyBurst scriptBurstItem;
        public GameObject objEnemyJumpTrigger;

        [HideInInspector]
        public Enum_EnemyShowCondition enemyShowCondition;
        public int iEnemyJumpOutDistance;
        public bool isPlaySoundBusMove;

        public Enum_ItemTriggerEffectType triggerEffectType;
        public int iTriggerEffectIndex;
        public Enum_ColliderExpandParam enumColliderExpandParam = Enum_ColliderExpandParam.None;
        [HideInInspector]
        public List<ItemTrigger> listTriggerHide = new List<ItemTrigger>();

        public List<int> listEventParam;
        /// <summary>
        /// EventRun_ShowAfterQTEWin looks entries up by the string form of each listEventParam
        /// value; the table is dropped on despawn.
        /// </summary>
        public Hashtable tableCache;

        public bool isShowInEditor = true;
        public List<GameObject> listMaterialObj = new List<GameObject>();

        public ItemNode.DeleRemoveQTEArrow onDeleRemoveQTEArrow;//移除QTE的箭头

        [HideInInspector]
        public EnemyAction scriptEnemyAction;
        [HideInInspector]
        public bool isHaveGroup = true;

        [HideInInspector]
        public bool isBossDead;

        [HideInInspector]
        public ItemMove scriptItemMove;
        [HideInInspector]
        public Vector3 v3StartLocalPosition;
        [HideInInspector]
        public bool isFallItem;
        /// <summary>
        /// None while the node is live and Delete once despawned; AddToBuffer only buffers the node
        /// in the None state, so a despawned node is not handed to ItemManager a second time.
        /// </summary>
        [HideInInspector]
        public Enum_DeleteState enumDeleteState;
        public ItemNode.DestroySelf OnDestroySelf;
        /// <summary>
        /// Set by InitItemRoad from the local x position and the prefab name; read through GetRoad.
        /// </summary>
        private Enum_ItemRoad itemRoad = Enum_ItemRoad.Middle;
        [HideInInspector]
        public int iParentGroupIndex = -1;
        public bool isNeedHideTriggers = true;

        [HideInInspector]
        public float fDistance2Player = 0;
        public ItemArraw itemArraw;

        public delegate void DestroySelf();
        public delegate void DeleItemInViewBuffer(ItemNode node);
        public delegate void DeleItemHuXing(ItemNode node);
        public delegate void DeleRemoveQTEArrow(ItemNode node);
        public ItemGestureManager gestureManager;
        /// <summary>
        /// Shared by all nodes; InitIndex takes the current value and wraps the counter to 0 when
        /// it reaches 1000000.
        /// </summary>
        public static int iCounter = 0;

        /// <summary>
        /// Set by the first Hurt trigger and by ItemFly_Run, so later Hurt triggers on this node
        /// return early; cleared on spawn.
        /// </summary>
        public bool isLockHurt = false;
        [HideInInspector]
        public int iDelayMoveKey = -1;

        /// <summary>
        /// Resets per-use state so a reused instance starts clean; StopAllCoroutines also cancels a
        /// BombDelay still pending from the previous use.
        /// </summary>
        private void OnSpawned()
        {
            //停止所有协议--防止销毁被销毁对象的时候没有取消协议
            this.StopAllCoroutines();

            // If no trigger parent is assigned, falls back to a child named "Triggers". If that
            // lookup also fails while triggers must be hideable, an error is logged.
            if (objTriggerParent == null && isNeedHideTriggers)
            {
                Transform transform = this.transform.FindChild("Triggers");
                if (transform != null)
                {
                    objTriggerParent = transform.gameObject;
                }
            }

            if (objTriggerParent == null && isNeedHideTriggers)
            {
                ConstTools.LogError("严重错误，" + this.strPrefabName + "的objTriggerParent为null");
            }

            InitIndex();
            enumDeleteState = Enum_DeleteState.None;

            // The EnemyAction is cached before moving starts; items flagged isStartMove begin
            // moving at once, subject to StartMove's speed check.
            GetEnemyScript();
            if (isStartMove)
            {
                StartMove();
            }

            if (type == Enum_ItemType.Collider)
            {
                if (objColliderTirgger != null)
                {
                    this.objColliderTirgger.collider.enabled = true;
                }
            }

            // Re-activates triggers hidden during the previous use, then clears the list so the
            // same triggers are not handled again next time.
            for (int i = 0, len = listTriggerHide.Count; i < len; i++)
            {
                listTriggerHide[i].gameObject.SetActive(true);
            }
            listTriggerHide.Clear();

            fDistance2Player = 0;
            iGroup = 0;

            // Unlocks Hurt triggers for the new use.
            this.isLockHurt = false;
        }

        /// <summary>
        /// Tears down per-use state. Each callback is invoked at most once and then nulled, so
        /// listeners tied to the previous use are not called after reuse.
        /// </summary>
        private void OnDespawned()
        {
            //停止所有协议--防止销毁被销毁对象的时候没有取消协议
            this.StopAllCoroutines();

            //取消定时器
            if (-1 != iDelayMoveKey)
            {
                TimeCounter.ClearTimeData(iDelayMoveKey);
                iDelayMoveKey = -1;
            }

            enumDeleteState = Enum_DeleteState.Delete;
            this.isBossDead = false;
            isStartMove = false;
            // ItemManager drops the mover through its removal callback before the ItemMove
            // component is destroyed, so the next StartMove finds or adds a fresh one.
            if (scriptItemMove != null)
            {
                if (scriptItemMove.OnRemoveMoveItem != null)
                {
                    scriptItemMove.OnRemoveMoveItem(scriptItemMove);
                    scriptItemMove.OnRemoveMoveItem = null;
                }

                Destroy(scriptItemMove);
                scriptItemMove = null;
            }

            // Re-activates a trigger parent that HideTriggers disabled.
            this.ShowTriggers();
            // Fall items get their model hidden and their physics switched off again, undoing
            // StartFall_Money.
            if (isFallItem)
            {
                this.ShowHideModel(false);
                this.collider.enabled = false;
                this.rigidbody.useGravity = false;
                this.rigidbody.isKinematic = true;
            }

            if (OnDestroySelf != null)
            {
                OnDestroySelf();
                OnDestroySelf = null;
            }

            if (this.OnDeleItemInViewBuffer != null)
            {
                this.OnDeleItemInViewBuffer(this);
                this.OnDeleItemInViewBuffer = null;
            }

            if (OnDeleItemHuXing != null)
            {
                this.OnDeleItemHuXing(this);
                this.OnDeleItemHuXing = null;
            }

            if (scriptBurstItem != null)
            {
                scriptBurstItem.enabled = false;
            }

            if (onDeleRemoveQTEArrow != null)
            {
                onDeleRemoveQTEArrow(this);
                onDeleRemoveQTEArrow = null;
            }

            if (null != this.tableCache)
            {
                this.tableCache = null;
            }
        }

        void Awake()
        {
            // Records the unscaled depth of the speed-up trigger's box once, at load, as the
            // reference size.
            if (isNeedScaleTrigger && triggerNeedScaleAfterSpeedUp != null)
            {
                BoxCollider collider = triggerNeedScaleAfterSpeedUp.collider as BoxCollider;
                if (collider != null)
                {
                    fScaleTriggerBaseSize = collider.size.z;
                }
            }
        }

        void Start()
        {
        }

        /// <summary>
        /// Each event parameter becomes a string key, so a value of 3 activates the GameObject
        /// cached under "3". Keys missing from tableCache are skipped, and nothing runs unless both
        /// the list and the table are set.
        /// </summary>
        public void EventRun_ShowAfterQTEWin()
        {
            if (null != listEventParam && null != tableCache)
            {
                string strTemp = string.Empty;
                GameObject obj = null;
                for (int i = 0; i < listEventParam.Count; i++)
                {
                    strTemp = listEventParam[i].ToString();
                    if (tableCache.ContainsKey(strTemp))
                    {
                        obj = tableCache[strTemp] as GameObject;
                        obj.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Sizes the jump trigger's box to the given depth and centers it at minus half that depth,
        /// so the box reaches back from the item's origin. A distance of 10 gives size 10 and
        /// center -5, spanning z -10 to 0. The half comes from an integer shift, so 7 gives center
        /// -3.
        /// </summary>
        public void InitEnemyJumpTrigger(int iJumpOutDistance)
        {
            iEnemyJumpOutDistance = iJumpOutDistance;
            if (objEnemyJumpTrigger != null)
            {
                BoxCollider boxCollider = objEnemyJumpTrigger.collider as BoxCollider;
                Vector3 v3Temp = boxCollider.size;
                v3Temp.z = iJumpOutDistance;
                boxCollider.size = v3Temp;
                v3Temp = boxCollider.center;
                v3Temp.z = -(iJumpOutDistance >> 1);
                boxCollider.center = v3Temp;
            }
        }

        /// <summary>
        /// A local x within 1e-5 of zero counts as Middle, a negative x as Left and a positive x as
        /// Right. The prefab name then overrides: a name containing "Left" yields Left, and one
        /// containing "Right" yields Right, which wins if both appear.
        /// </summary>
        public void InitItemRoad()
        {
            float localPosX = transform.localPosition.x;
            if (localPosX < 1e-05f && localPosX > -1e-05f)
            {
                itemRoad = Enum_ItemRoad.Middle;
            }
            else if (localPosX < 0)
            {
                itemRoad = Enum_ItemRoad.Left;
            }
            else
            {
                itemRoad = Enum_ItemRoad.Right;
            }

            int iFound = strPrefabName.IndexOf("Left");

            if (iFound != -1)
            {
                itemRoad = Enum_ItemRoad.Left;
            }

            iFound = strPrefabName.IndexOf("Right");

            if (iFound != -1)
            {
                itemRoad = Enum_ItemRoad.Right;
            }
        }

        /// <summary>
        /// Hides every trigger under the trigger parent at once; does nothing when the parent is
        /// missing.
        /// </summary>
        public void HideTriggers()
        {
            if (objTriggerParent != null)
            {
                objTriggerParent.SetActive(false);
            }
        }

        private void ShowTriggers()
        {
            if (objTriggerParent != null)
            {
                objTriggerParent.SetActive(true);
            }
        }

        /// <summary>
        /// Example: with the counter at 999999 this node gets 999999 and the counter wraps to 0;
        /// otherwise the counter just advances by one.
        /// </summary>
        private void InitIndex()
        {
            this.iIndex = ItemNode.iCounter;
            ItemNode.iCounter = (++ItemNode.iCounter) < 1000000 ? ItemNode.iCounter : 0;
        }

        public void InitStartPosition()
        {
            v3StartLocalPosition = transform.localPosition;
        }

        /// <summary>
        /// Null entries in listMaterialObj are skipped.
        /// </summary>
        public void ShowHideModel(bool isShow)
        {
            for (int i = 0; i < listMaterialObj.Count; i++)
            {
                if (listMaterialObj[i] != null)
                {
                    listMaterialObj[i].SetActive(isShow);
                }
            }
        }

        /// <summary>
        /// Reuses an existing ItemMove or adds one, points it back at this node and registers it
        /// with ItemManager. An accelerate near zero keeps the component's current acceleration;
        /// direct and fMoveTime go to InitWithDirect.
        /// </summary>
        public void StartMove(float accelerate, Vector3 direct, float fMoveTime)
        {
            scriptItemMove = transform.GetComponent<ItemMove>();
            if (!scriptItemMove)
            {
                scriptItemMove = gameObject.AddComponent<ItemMove>();
            }

            scriptItemMove.itemNode = this;
            if (Mathf.Abs(accelerate) > 1e-05f)
            {
                scriptItemMove.accelerate = accelerate;
            }
            scriptItemMove.InitWithDirect(direct, fMoveTime);
            isStartMove = true;
            this.ShowHideModel(true);
            ItemManager.ins.AddMoveItem(scriptItemMove);
        }

        /// <summary>
        /// Stores the squared distance on the ground plane and ignores height: a player at (0,0,0)
        /// and an item at (3,y,4) give 25, not 5.
        /// </summary>
        public void CounterDistance()
        {
            Vector2 playerPos;
            playerPos.x = PlayerManager.ins.transform.position.x;
            playerPos.y = PlayerManager.ins.transform.position.z;

            Vector2 selfPos;
            selfPos.x = transform.position.x;
            selfPos.y = transform.position.z;

            float xDis = playerPos.x - selfPos.x;
            float yDis = playerPos.y - selfPos.y;

            fDistance2Player = xDis * xDis + yDis * yDis;
        }

        //爆炸扔币
        public void StartBomb(float delay)
        {
            // Inactive objects can't run coroutines, so the call is skipped for them.
            if (!gameObject.activeSelf)
            {
                return;
            }
            this.StartCoroutine(this.BombDelay(delay));
        }

        /// <summary>
        /// After the delay, money is created at this transform and the node is sent back through
        /// AddToBuffer.
        /// </summary>
        IEnumerator BombDelay(float time)
        {
            yield return new WaitForSeconds(time);
            EnemyAction.CreateMoney(8, Enum_BurstMoneyType.fly, this.transform);
            this.AddToBuffer();
        }

        /// <summary>
        /// Random.Range with int arguments excludes its maximum, so adding 1 makes the configured
        /// maximum reachable: min 2 and max 5 yield 2 to 5 coins.
        /// </summary>
        public void BurstMoneyBySkill()
        {
            if (iHurtNum >= 0)
            {
                if (gameObject.activeSelf)
                {
                    int iMoneyNumber = UnityEngine.Random.Range(PlayerManager.lstBurstMoney[iHurtNum].iMinMoney, PlayerManager.lstBurstMoney[iHurtNum].iMaxMoney + 1);
                    EnemyAction.CreateMoney(iMoneyNumber, Enum_BurstMoneyType.fly, this.transform);
                    this.BurstDaoju_FromZhangAi();
                }
            }
        }

        /// <summary>
        /// The drop distance is the player's accumulated straight distance plus the item's offset
        /// projected onto the player's forward. An item 10 units ahead adds 10, and one behind the
        /// player subtracts.
        /// </summary>
        public void BurstDaoju_FromZhangAi()
        {
            float dis = PlayerManager.ins.attrSumStraightDis;
            dis += Vector3.Dot(PlayerManager.ins.transform.forward, this.transform.position - PlayerManager.ins.transform.position);
            Enum_ItemID eDaoJu = RoadManager.ins.OnRoadDrop(dis, Enum_DropFrom.障碍);
            this.BurstDaoJu(eDaoJu);
        }

        //发射道具
        private void BurstDaoJu(Enum_ItemID eDaoJu)
        {
            if (eDaoJu == Enum_ItemID.None)
            {
                return;
            }
            Debug.LogError("NSNS not support");
        } 
        
        /// <summary>
        /// Same as the three-argument form, but the component is set up through Init instead of
        /// InitWithDirect.
        /// </summary>
        public void StartMove(float accelerate)
        {
            scriptItemMove = transform.GetComponent<ItemMove>();
            if (!scriptItemMove)
            {
                scriptItemMove = gameObject.AddComponent<ItemMove>();
            }

            scriptItemMove.itemNode = this;
            if (Mathf.Abs(accelerate) > 1e-05f)
            {
                scriptItemMove.accelerate = accelerate;
            }
            scriptItemMove.Init();
            isStartMove = true;
            this.ShowHideModel(true);
            ItemManager.ins.AddMoveItem(scriptItemMove);
        }

        /// <summary>
        /// Maps the world position through the main camera to the screen and back through the UI
        /// camera, so the item sits at the same on-screen spot in UI space before flying to its
        /// target.
        /// </summary>
        public void EnergyFly()
        {
            ItemFly itemFly = transform.GetComponent<ItemFly>();
            if (itemFly == null)
            {
                itemFly = gameObject.AddComponent<ItemFly>();
            }
            Vector3 posScene = Camera.main.WorldToScreenPoint(this.transform.position);
            Vector3 posUI = GameMainBLL.ins.cameraUI.ScreenToWorldPoint(posScene);
            this.transform.position = posUI;
            itemFly.Set(Enum_ItemFlyType.FlyToTarget, this);
        }

        /// <summary>
        /// Items whose fMoveSpeed is at most 1e-5 never start moving. Unlike the overloads, this
        /// form leaves the component's acceleration untouched.
        /// </summary>
        public void StartMove()
        {
            //没有移动速度的道具不会启动移动
            if (fMoveSpeed <= 1e-05f)
            {
                return;
            }
            scriptItemMove = transform.GetComponent<ItemMove>();
            if (!scriptItemMove)
            {
                scriptItemMove = gameObject.AddComponent<ItemMove>();
            }

            scriptItemMove.itemNode = this;
            scriptItemMove.Init();

            isStartMove = true;
            this.ShowHideModel(true);
            ItemManager.ins.AddMoveItem(scriptItemMove);
        }

        /// <summary>
        /// Shows the model and hands the item to the physics engine; OnDespawned reverses each of
        /// these settings because isFallItem is set.
        /// </summary>
        public void StartFall_Money()
        {
            this.ShowHideModel(true);
            this.collider.enabled = true;
            this.rigidbody.useGravity = true;
            this.rigidbody.isKinematic = false;
            this.isFallItem = true;
        }

        /// <summary>
        /// Caches the EnemyAction once; later spawns reuse the cached reference.
        /// </summary>
        private void GetEnemyScript()
        {
            //优化点，地上的敌人不经常掉落，这里可以优化
            if (type == Enum_ItemType.Enemy && !scriptEnemyAction)
            {
                scriptEnemyAction = transform.GetComponent<EnemyAction>();
            }
        }

        /// <summary>
        /// Looks the EnemyAction up afresh rather than using the cached field.
        /// </summary>
        public void Reset()
        {
            if (type == Enum_ItemType.Enemy)
            {
                EnemyAction scriptEnemyAction = transform.GetComponent<EnemyAction>();
                if (scriptEnemyAction)
                {
                    scriptEnemyAction.Reset();
                }
            }
        }

        /// <summary>
        /// Locks damage and clears the move flag first. A fly-out starts only if the fly component
        /// isn't already moving, so repeated calls don't restart it.
        /// </summary>
        public void ItemFly_Run()
        {
            this.isLockHurt = true;
            this.isStartMove = false;
            ItemFly itemFly = this.GetComponent<ItemFly>();
            if (!itemFly)
            {
                itemFly = gameObject.AddComponent<ItemFly>();
            }
            if (!itemFly.isMove)
            {
                itemFly.Set(Enum_ItemFlyType.FlyOutOfView, this);
            }
        }

        /// <summary>
        /// Notifies both listeners once and clears them, then buffers the node unless it has
        /// already been despawned; forceDelete is passed through to ItemManager.
        /// </summary>
        public void AddToBuffer(bool forceDelete)
        {
            if (this.OnDeleItemInViewBuffer != null)
            {
                this.OnDeleItemInViewBuffer(this);
                this.OnDeleItemInViewBuffer = null;
            }

            if (this.OnDeleItemHuXing != null)
            {
                this.OnDeleItemHuXing(this);
                this.OnDeleItemHuXing = null;
            }

            if (this.enumDeleteState == Enum_DeleteState.None)
            {
                ItemManager.AddNode2Buff(this, true, forceDelete);
            }
        }

        /// <summary>
        /// Same as AddToBuffer(bool) with forceDelete false.
        /// </summary>
        public void AddToBuffer()
        {
            if (this.OnDeleItemInViewBuffer != null)
            {
                this.OnDeleItemInViewBuffer(this);
                this.OnDeleItemInViewBuffer = null;
            }

            if (this.OnDeleItemHuXing != null)
            {
                this.OnDeleItemHuXing(this);
                this.OnDeleItemHuXing = null;
            }

            if (this.enumDeleteState == Enum_DeleteState.None)
            {
                ItemManager.AddNode2Buff(this, true, false);
            }
        }

        /// <summary>
        /// Resizes the box on the first child of the "Triggers" child; returns unchanged if that
        /// child or its box collider is missing.
        /// </summary>
        public void SetCollider(Vector3 pos, Vector3 size)
        {
            Transform obj = this.transform.FindChild("Triggers");
            if (!obj)
            {
                return;
            }
            Transform chr = obj.GetChild(0);
            if (!chr)
            {
                return;
            }
            BoxCollider boxCollider = chr.collider as BoxCollider;
            if (boxCollider != null)
            {
                boxCollider.center = pos;
                boxCollider.size = size;
            }
        }

        public Enum_ItemRoad GetRoad()
        {
            return itemRoad;
        }

        /// <summary>
        /// Two nodes are equal when their iIndex values match.
        /// </summary>
        public override bool Equals(object o)
        {
            ItemNode node = o as ItemNode;
            return this.iIndex == node.iIndex;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

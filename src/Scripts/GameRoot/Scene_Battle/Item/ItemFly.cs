/*
 * Moves an item node in one of three modes. Set fills in the mode's target, timing or speed,
 * stores the node and enables the component. LateUpdate then runs the matching step each frame
 * while bMoving holds, unless time scale is zero or the hero-only pause is on. FlyOutOfView hands
 * the move to an iTween tween that returns the node to its buffer on completion. FlyToPlayer
 * chases the player with rising speed, and FlyToTarget curves toward an energy target and then
 * passes the node to ItemManager. The pool spawn and despawn callbacks disable the component
 * between uses.
 */
using UnityEngine;
using dradevan.Tools;

namespace dradevan.Item
{
    public class ItemFly : MonoBehaviour
    {
        /// <summary>
        /// 飞出可视范围默认飞行时间
        /// </summary>
        private const float fBaseFlyTime = 0.5f;

        /// <summary>
        /// 飞出可视范围默认飞行距离
        /// </summary>
        private const float fBaseFlyDistance = 20.0f;

        /// <summary>
        /// 飞行每帧步进增量
        /// </summary>
        private const float fFlyStepDelta = 0.05f;

        /// <summary>
        /// 飞行类型(指定动态物飞行的类型)
        /// </summary>
        public Enum_ItemFlyType flyType;

        /// <summary>
        /// 是否正在飞行
        /// </summary>
        private bool bMoving = false;

        /// <summary>
        /// 飞行初始速度
        /// </summary>
        public float fPrimaryMoveSpeed;

        /// <summary>
        /// 实时速度
        /// </summary>
        private float fSpeed = 0.0f;

        /// <summary>
        /// 飞行速度增量
        /// </summary>
        public float fAcceleration = 10.0f;

        /// <summary>
        /// 被飞行节点
        /// </summary>
        private ItemNode itemNode = null;

        /// <summary>
        /// 飞行目标位置
        /// </summary>
        private Vector3 v3Target;

        /// <summary>
        /// 到达飞行目标时间
        /// </summary>
        private float fFlyTime = 0.0f;
        /// <summary>
        /// Tween component added by FlyOutOfView; it is kept so OnDespawned can destroy it before
        /// the object is reused.
        /// </summary>
        private iTween scriptITween = null;

        /// <summary>
        /// Interpolation parameter for FlyToTarget, running from 0 to 1 and advanced by
        /// fFlyStepDelta each frame rather than by elapsed time.
        /// </summary>
        private float fFlyStep = 0f;
        /// <summary>
        /// 飞行起始位置
        /// </summary>
        private Vector3 v3StartPosition;

        /// <summary>
        /// 指示是否处于飞行状态
        /// </summary>
        public bool isMove
        {
            // For FlyOutOfView this turns false as soon as the tween is started, not when it
            // finishes. For FlyToPlayer nothing in this class clears it before despawn.
            get { return bMoving; }
        }

        //--- Use this for initialization.Called before the first frame update ---
        void Start()
        {

        }
        //--------------------------------------------------------

        #region 重生结束回调函数-OnSpawned()
        //--- 在对象调用Spawn后回调此方法 ---
        //------------------------------------------------------
        private void OnSpawned()
        {
            //--- 默认为非激活状态 ---
            this.enabled = false;
        }
        #endregion

        #region 卸载回调函数-OnDespawned()
        /// <summary>
        /// 在对象调用Despawn后回调此方法
        /// ----------------------------------------
        /// </summary>
        private void OnDespawned()
        {
            this.enabled = false;

            bMoving = false;
            this.itemNode = null;

            if (scriptITween != null)
            {
                // The tween is destroyed so that a pooled object reused mid-flight doesn't keep
                // moving toward an old target.
                Destroy(scriptITween);
                scriptITween = null;
            }

            // Undoes the 1/16 scale that Set applies for FlyToTarget.
            transform.localScale = Vector3.one;
        }
        #endregion

        #region LateUpdate()回调函数
        //-- 在每帧更新所有组件update方法后调用该方法 ---
        //--------------------------------------------
        private void LateUpdate()
        {
            if (Time.timeScale == 0 || GameMainBLL.isPauseAllExceptHero)
            {
                return;
            }

            //--- 1、如果当前正在飞行，则根据飞行类型绑定对应的飞行方法 ---
            if (bMoving)
            {
                switch (flyType)
                {
                    //--- 1.1、当物品飞向Player头顶 ---                    
                    case Enum_ItemFlyType.FlyToPlayer:
                        FlyToPlayer();
                        break;
                    //--- 1.2、在道路上飞出可视范围 ---                    
                    case Enum_ItemFlyType.FlyOutOfView:
                        FlyOutOfView();
                        break;
                    case Enum_ItemFlyType.FlyToTarget:
                        FlyToTarget();
                        break;
                }
            }
        }
        #endregion

        #region 内部功能函数-飞出可视范围
        //--- 飞出可视范围(以后可以扩展为各种运动，目前只是左右飞行，飞出屏幕) ---
        // ------------------------------
        private void FlyOutOfView()
        {
            // Cleared first so the tween is started only once; on later frames bMoving is false
            // and nothing runs.
            bMoving = false;

            // With no oncomplete target given, iTween calls MoveOverEvent on this same game object
            // when the fFlyTime-second move ends.
            iTween.MoveTo(gameObject, iTween.Hash("position", v3Target, "islocal", false,
                                                "easeType", iTween.EaseType.easeOutBounce,
                                                "time", fFlyTime,
                                                "oncomplete", "MoveOverEvent"));

            scriptITween = transform.GetComponent<iTween>();
        }
        #endregion

        #region 内部功能函数-飞至背包
        private void FlyToTarget()
        {
            // Vector3.Slerp treats both points as vectors from the world origin, so the path bends
            // around the origin instead of running straight. With a step of 0.05 the curve is
            // sampled at 0, 0.05, 0.10 and so on, over about twenty frames, so its pace depends on
            // frame rate.
            Vector3 v3 = Vector3.Slerp(v3StartPosition, v3Target, fFlyStep);
            fFlyStep += fFlyStepDelta;
            transform.position = v3;
            if (fFlyStep >= 1f)
            {
                GameMainBLL.ins.uiRootBLL.EffectFlash();
                // bMoving is cleared before the node is handed on, so LateUpdate doesn't step it
                // again on later frames.
                bMoving = false;
                ItemManager.AddNode2Buff(this.itemNode, true, false);
            }
        }

        /// <summary>
        /// 当移动完成后计入系统池内
        /// </summary>
        private void MoveOverEvent()
        {
            // Called by name from the iTween oncomplete set up in FlyOutOfView.
            itemNode.AddToBuffer(false);
        }
        #endregion

        #region 内部功能函数-飞至Player头顶
        //--- 飞向玩家 ---
        //----------------
        private void FlyToPlayer()
        {
            //--- 1、根据加速度公式获得当前的运行速度 ---
            fSpeed = fSpeed + fAcceleration * Time.smoothDeltaTime;

            //--- 2、当前需要飞行的距离 ---
            float fDistance = fSpeed * Time.smoothDeltaTime;

            //--- 3、当前位置和目标位置的差向量(为了让漂浮物定位在player的头顶上方) ---
            Vector3 v3 = PlayerManager.ins.transform.position + Vector3.up * 0.9f - transform.position;

            //--- 4、如果已经可以收纳到身上(距离小于每帧的运动距离) ---
            if (v3.magnitude < fDistance)
            {
                // Worked example: with a primary speed of 5, an acceleration of 10 and a 0.02 s
                // frame, the speed becomes 5.2 and the step 0.104. Once the point 0.9 above the
                // player is nearer than that step, the item snaps onto the player's own position,
                // not the raised point.
                transform.position = PlayerManager.ins.transform.position;
            }
            //--- 5、否则继续向player靠拢 ---
            else
            {
                transform.position += v3.normalized * fDistance;
            }
        }
        #endregion

        #region 继续-公共方法
        //--- 设置飞行动作及目标 ---
        //----------------------------
        public void Set(Enum_ItemFlyType flyType, ItemNode itemNode)
        {
            // The parameters shadow the fields; the switch reads the parameters, and the fields
            // are written only after it.
            switch (flyType)
            {
                #region 飞出可视范围
                case Enum_ItemFlyType.FlyOutOfView:
                    if (itemNode)
                    {
                        // Targets are offset in the node's own frame through its rotation, so left
                        // and right follow the road's heading. A road value outside the three
                        // cases leaves v3Target and fFlyTime as the previous flight left them.
                        Enum_ItemRoad itemRoad = itemNode.GetRoad();
                        switch (itemRoad)
                        {
                            //--- 1、如果在左路丢失，则向左飞出 ---                            
                            case Enum_ItemRoad.Left:
                                v3Target = itemNode.transform.position + itemNode.transform.rotation * Vector3.left * fBaseFlyDistance;
                                fFlyTime = fBaseFlyTime;
                                break;
                            //--- 2、如果在中路丢失，则任意丢失 ---                            
                            case Enum_ItemRoad.Middle:
                                Vector3 v3 = Vector3.left;
                                // The middle road picks a side at random and flies twice as far
                                // (40) in half the time (0.25 s) as the side roads, which fly 20
                                // in 0.5 s.
                                int iRnd = ConstTools.RandomInRange(0, 100);
                                if (iRnd < 50)
                                {
                                    v3 = Vector3.right;
                                }
                                v3Target = itemNode.transform.position + itemNode.transform.rotation * v3 * fBaseFlyDistance * 2;
                                fFlyTime = fBaseFlyTime / 2;
                                break;
                            //--- 3、如果在右路丢失，则向右飞出 ---
                            case Enum_ItemRoad.Right:
                                v3Target = itemNode.transform.position + itemNode.transform.rotation * Vector3.right * fBaseFlyDistance;
                                fFlyTime = fBaseFlyTime;
                                break;
                        }
                    }
                    break;
                #endregion

                #region 飞至玩家
                case Enum_ItemFlyType.FlyToPlayer:
                    // Speed is reset on every Set, so a repeated FlyToPlayer call restarts the
                    // acceleration. Worked example: a primary speed of 4 becomes 10 while any of
                    // the three player buffs is on.
                    fSpeed = fPrimaryMoveSpeed;

                    if (PlayerManager.ins)
                    {
                        if (PlayerManager.ins.playerBuff.bSpeedUp ||
                            PlayerManager.ins.playerBuff.bSkillBuff ||
                            PlayerManager.ins.playerBuff.bChargeRunning)
                        {
                            fSpeed *= 2.5f;
                        }
                    }
                    break;
                #endregion
                case Enum_ItemFlyType.FlyToTarget:
                    v3Target = GameMainBLL.ins.transEnergyTarget.position;
                    v3StartPosition = transform.position;
                    v3StartPosition.z = v3Target.z;
                    fFlyStep = 0f;
                    // The node shrinks to 1/16 of its size for the flight; OnDespawned restores
                    // scale 1.
                    transform.localScale = Vector3.one * 0.0625f;
                    break;
            }

            this.itemNode = itemNode;
            this.flyType = flyType;
            this.enabled = true;
            bMoving = true;
        }
        #endregion
    }
}

/*
 * Holds the run-time state of the player character in a lane runner: lane offset, speeds, jump
 * phases and gravity, hearts, energy and anger, buffs, and the events reported to the UI. Awake
 * caches the camera and derives four jump-phase accelerations from the tuning fields. Start then
 * builds the visible model, sometimes swapping in a prefab loaded from Resources. When
 * isLoadInGame is set it also publishes the static ins and BuffManager.ins and sets up hearts,
 * input, horizontal movement, global gravity, colliders, blades, armor, timers and buffs, taking a
 * revive or a new-game path from ConstValue.isReviveState, which it clears at the end.
 * Start_RoleRun later sets the run going, and the reset methods return movement, lane and speed to
 * a known state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dradevan.Item;
using dradevan.Tools;
using dradevan.Road;


public partial class PlayerManager : MonoBehaviour
{
    public float fRunSpeed_Cur = 4f;
    public float fRunSpeed_Huanjing = 10f;
    public float fCrouchTime = 0.65f;

    /// <summary>
    /// ResetFormSpeed runs its nomove-then-normal speed switch only while this still holds
    /// fristAdd.
    /// </summary>
    private Enum_PlayerSpeedState eSpeedState = Enum_PlayerSpeedState.fristAdd;
    public bool bForceAtHighPt = false;
    public float fJumpForce = 300;
    public float fJumpDownForce = 50;
    public float fGravityRate = 2;
    public bool bAddGravityAtHighPt = true;
    public float fBackForceDieing = 1500;
    public ThePlayerAnimator playerAnimator;//动画器

    /// <summary>
    /// In Start this rate multiplies fJumpForce once and also scales Physics.gravity. With the
    /// defaults 1 and (0, -20, 0), global gravity becomes -20 on Y. A rate of 2 doubles both the
    /// jump force and gravity.
    /// </summary>
    public float fJumpHeightRate = 1f;
    /// <summary>
    /// Physics.gravity is global, so Start and IncompleteReset both write baseGravity *
    /// fJumpHeightRate back into it.
    /// </summary>
    public Vector3 baseGravity = new Vector3(0f, -20f, 0f);
    /// <summary>
    /// Start assigns this instance to BuffManager.ins when the player is loaded in game, so every
    /// BuffManager.ins call in this class reaches this object.
    /// </summary>
    [HideInInspector]
    public BuffManager buffManager = new BuffManager();

    public Enum_PlayerAnimationName currentAnim = Enum_PlayerAnimationName.None;   //当前动作
    public RoadNode currentRoadNode;//当前道路节点
    public Enum_PlayerCurrentRoad playerCurrentRoad = Enum_PlayerCurrentRoad.Middle;   //当前跑道
    private PlayerInput playerInput;    //输入类
    private Transform transJiYiXunLian;

    /// <summary>
    /// In game, Start calls SetPlayerMaxHeart and then copies iMaxHeart into iHeart, so the
    /// inspector value of iHeart is overwritten.
    /// </summary>
    public int iMaxHeart = 3;
    public int iHeart = 3;

    public bool bForeverArmor = true;

    //新移动部分变量
    private Enum_PlayerMoveState eMoveState_ = Enum_PlayerMoveState.sprint;//当前移动状态
    public Enum_PlayerMoveState eMoveState
    {
        get { return eMoveState_; }
        set { eMoveState_ = value; }
    }

    private bool bAttack = false;	//攻击状态
    private Enum_AttackState eAttackState = Enum_AttackState.None;	//空中攻击状态

    private Enum_LegOnlyLayerState eLegState = Enum_LegOnlyLayerState.None;	//攻击时的腿部状态

    private TurnData turnData;	//转向携程用数据
    public Vector3 posRoleInMiddle = Vector3.zero;	//人物在中道时的坐标

    //处理左右移动
    public HorizonMoveData moveHorizon;

    /// <summary>
    /// On a new game Start sets this to idle and writes it as an int to the animator parameter
    /// "iAnimatorState".
    /// </summary>
    private Enum_PlayerAnimatorState eAnimatorState_ = Enum_PlayerAnimatorState.sprint_qing;//玩家的状态机状态
    private Enum_PlayerAnimatorState eAnimatorState
    {
        get { return eAnimatorState_; }
        set { eAnimatorState_ = value; }
    }
    private SwipeDir eSavedAnimatorCommond_moveEnd = SwipeDir.None;//需要保存的命令，进入平放时候候使用
    private SwipeDir eSavedAnimatorCommond_attackEnd = SwipeDir.None;//需要保存的命令，进入平放时候候使用

    private float fSumStraightDis = 0;//总计笔直跑动距离
    public  float fDownCenter = 0.7f;//下蹲中心偏移

    /// <summary>
    /// The integer view truncates the stored distance: 12.9 reads as 12. Its setter stores the
    /// value without raising GameMainBLL.attrDrawScore, while the float setter below does raise it.
    /// </summary>
    public int attrSumStraightDis
    {
        get { return (int)fSumStraightDis; }
        set { fSumStraightDis = value; }
    }
    public float attrSumStraightDis_F
    {
        get { return fSumStraightDis; }
        set
        {
            fSumStraightDis = value;
            GameMainBLL.attrDrawScore = true;
        }
    }

    private float fSectionSumEndless = 0;
    /// <summary>
    /// Same truncating integer view as attrSumStraightDis, over fSectionSumEndless, and no redraw
    /// flag is set.
    /// </summary>
    public int attrSectionSumDis
    {
        get { return (int)fSectionSumEndless; }
        set { fSectionSumEndless = value; }
    }

    private bool bDead = false;	//死亡标记
    private bool bItemJump = false;	//被吸向上
    private bool bItemHMove = false;//被吸过来
    private Vector3 posDead = Vector3.zero;	//死亡坐标
    /// <summary>
    /// Start sets this back to false on both the game and the display path.
    /// </summary>
    public bool dead
    {
        get { return bDead; }
        set { bDead = value; }
    }

    //runtime加载的 等待动态加载
    private CapsuleCollider playerCollider;
    /// <summary>
    /// InitialGuadian fills these blade arrays by tag and sets to null any entry that is not under
    /// this transform, so they can contain null slots.
    /// </summary>
    private GameObject[] bladeInHand;
    private GameObject[] bladeOnBack;
    [HideInInspector]
    private string strDeadItemName = string.Empty;//致死的道具名字（通过名字obj的层次转换）

    [HideInInspector]
    public GameObject[] locatePt;//剑气位置点（runtime加载）
    private GameObject[] bladeCombine;//合体用的剑

    public bool isChangeRoadAfterRevive = false;//在复活后转动过镜头

    [HideInInspector]
    public bool isLoadInGame = true;

    //起手的时候，前后判定
    private Enum_VerticalMoveState eLastVMove = Enum_VerticalMoveState.noMove;
    private MiniTimer crouchTimer = null;
    private AttackManager attackManager = null;
    private PlayerCamera playerCamera = null;
    /// <summary>
    /// Read-only access to the PlayerCamera cached in Awake.
    /// </summary>
    public PlayerCamera attrPlayerCamera
    {
        get { return playerCamera; }
    }
    [HideInInspector]
    public PlayerView playerView = null;
    [HideInInspector]
    public Enum_DeadReason enumDeadReason = Enum_DeadReason.None;
    /// <summary>
    /// Holds a fractional energy value despite the prefix. StartWithArmor fills it to iMaxEnergy
    /// and reports (iEnergy, iMaxEnergy, 0) through OnNengLiangChange.
    /// </summary>
    private float iEnergy = 0;
    private bool isWin = false;
    [HideInInspector]
    public bool isLoadZhongjia = false;//金币领取界面，是否加载终极装备

    private bool bArmor = false;
    private bool bArmoring = false;
    public bool armor
    {
        get { return bArmor; }
        set { bArmor = value; }
    }
    public PlayerCount playerCount = null;
    public PlayerBuff playerBuff;
    public SkillCameraData scData = null;
    private float fAccelerate_Gradually = 0;

    [HideInInspector]
    public bool isTeachModel = false;
    /// <summary>
    /// Start takes a snapshot of isTeachModel here. teachModel exposes only this copy, so later
    /// writes to isTeachModel do not change what teachModel returns.
    /// </summary>
    private bool isTeachModelBak = false;

    public bool teachModel
    {
        get { return isTeachModelBak; }
    }
    [HideInInspector]
    public bool isWaitForInput = false;
    /// <summary>
    /// Setting true slows the global time scale to 0.05 and setting false restores it to 1. Each
    /// write calls GameRootBLL.SetTimeScale, even when the value is unchanged.
    /// </summary>
    [HideInInspector]
    public bool waitForInput
    {
        get { return isWaitForInput; }
        set
        {
            isWaitForInput = value;
            if (isWaitForInput == true)
            {
                GameRootBLL.SetTimeScale(0.05f);
            }
            else
            {
                GameRootBLL.SetTimeScale(1f);
            }
        }
    }

    private TeachInput teach = null;

    //碰撞回调
    private CommonBoolCallback LeftEnd_Callback = null;
    private CommonBoolCallback RightEnd_Callback = null;
    private CommonBoolCallback EnterSurface_Callback = null;
    private CommonBoolCallback AttackEnd_Callback = null;
    private CommonBoolCallback CrouchStart_Callback = null;
    /// <summary>
    /// CommonCount_Core and nCallbackCount are shared by every slot that AddCommonBoolCallback
    /// fills. Each slot points at CommonCount_Callback, and the count records how many slots must
    /// fire before the core runs.
    /// </summary>
    private CommonBoolCallback CommonCount_Core = null;
    private int nCallbackCount = 0;
    #region 通用委托，解决一个时间多个回调的问题
    /// <summary>
    /// While the count is above 1, each call only decrements it and returns false. At 1 it runs the
    /// core: on true it drops the count to 0, clears the core and returns true; on false it leaves
    /// the count at 1 so a later call can try again. With no core or a count of 0 it returns false.
    /// Example: three slots registered give a count of 3, the first two calls take it 3→2→1, and
    /// the third call runs the core.
    /// </summary>
    private bool CommonCount_Callback()
    {
        if (CommonCount_Core == null)
        {
            return false;
        }

        if (nCallbackCount <= 0)
        {
            return false;
        }
        else if (nCallbackCount > 1)
        {
            nCallbackCount--;
            return false;
        }
        else
        {
            if (CommonCount_Core())
            {
                nCallbackCount--;
                CommonCount_Core = null;
                return true;
            }
            else
            {
                return false;
            }
        }
    }//计数型回调，多个输入共用一个委托用

    /// <summary>
    /// A null beCalled is ignored and aim is left as it was. Registering a delegate that differs
    /// from the current core resets the count to 0 and replaces the core, so slots still pointing
    /// at CommonCount_Callback now count toward the new core. Registering the same delegate again
    /// only adds one. aim is passed by ref so the callback field itself is assigned.
    /// </summary>
    private void AddCommonBoolCallback(ref CommonBoolCallback aim, CommonBoolCallback beCalled)
    {
        if (beCalled == null)
        {
            return;
        }
        if (CommonCount_Core == null || CommonCount_Core != beCalled)
        {
            nCallbackCount = 0;
            CommonCount_Core = beCalled;
        }
        aim = CommonCount_Callback;
        nCallbackCount++;
    }//将家一个计数型回调
    #endregion

    #region 规则变量

    #region 总
    /// <summary>
    /// Set only in Start, and only when isLoadInGame is true; display-only instances never assign
    /// it.
    /// </summary>
    public static PlayerManager ins = null;

    [HideInInspector]
    public static Enum_PlayerReviveType eReviveType;
    /// <summary>
    /// Filled by InitReviveState on a new game and left as it is on a revive.
    /// </summary>
    [HideInInspector]
    public static PartRoleData bestRoleData;

    //打击奖励有效性计数
    private float fLastCombatTime = 0;
    [HideInInspector]
    private int iCombat = 0;
    [HideInInspector]
    public static float iMaxAnger = 20f;
    [HideInInspector]
    public static MoneyMinMax[] lstBurstMoney = null;
    [HideInInspector]
    public static SortedList<Enum_EnemyType, int> lstEnemyScore = new SortedList<Enum_EnemyType, int>();

    public ShowCombat_delegate ShowCombat = null;


    private float fCombatInterval_A = 10;
    private float fCombatInterval_B = 10;
    private int iCombat_Show = 4;
    private int iCombat_Max = -1;//连击上限，没有上限 = -1

    [HideInInspector]
    public Enum_PlayerInputTranslateType eInputTrans = Enum_PlayerInputTranslateType.Normal;

    #endregion

    #region 跑动有关

    private bool bStartFirst = true;

    /// <summary>
    /// The trailing comment says this state decides whether gravity is added.
    /// </summary>
    private bool bOnSurface = true;//加gravity
    private float fTime_noVmove = -1f;//没有净竖直移动的累计时间

    public int iPixel_Click = 3;//点击的上限像素
    public float fTime_MinMove = 0.08f;//每秒速度

    //处理左右走位
    public float fSpeedH = 10;//实际左右走的速度

    //VWatch加码
    public float fVWatchContinous = 0.2f;

    #endregion

    //----------技能相关---------
    #region 冲刺模式ai
    private float fTime_Action = 8f;//限时
    private int iInXXX;//正在进行的操作，向前，后，头顶，Crouch
    private float fTimeDelay = 0;
    private bool bChangeV = false;//是否能转换
    private float fTime_ActionCur = 0f;
    private float fTime_AI_Accumu = 0f;
    private float fTime_AI_Interval = 5f;//采集数据时间
    #endregion

    //---------攻击相关-------
    #region 攻击有关
    public float fAttackTimeScale = 0.05f;//攻击时候整体减速
    public float fAttackTime_Slowing = 0.1f;//攻击时候的减速时间

    #endregion

    #region 转场相关
    private bool bForbiddenXingyun = false;//是否禁止幸运一击
    #endregion

    #region 解离
    private int nCountJieLi = 0;
    private int nMaxJieLi = 2;
    private bool bJinZhiJieLi;//连续解离

    public float fCloseDoorDelay = 2f;
    public float fOpenDoorDelay = 3.5f;
    public float fUnequipDelay = 2f;//大剑关门

    private int iKeyEquip = -1;
    private int iKeyUnEquip = -1;

    public HeroEquipArmor OnHeroEquipArmor = null;

    private float fJieLi_PreTime = 1f;//解离预备时间，解离后，换装后，技能条收回时间
    private float fJieLi_TimeScale = 0.2f;//解离预备时间减速
    private float fJieLi_CameraTime_StartJieLi = 1f;
    private float fJieLi_CameraStop_AfterStart = 0.3f;
    private float fJieLi_CameraTime_ForJiZhang = 0.5f;
    private float fJieLi_CameraTime_EndJieLi = 1f;

    [HideInInspector]
    public bool bJieliProcessing = false;//解离动作处理中
    #endregion

    #region 下蹲
    public float fCrouchForce = 600f;
    #endregion

    #region 碰撞有关
    private CommonBoolCallback Distance_CallBack = null;
    #endregion

    //----------双刀相关------------
    #region 双刀技能特殊需要的变量
    private int iCrouchKey = -1;
    #endregion
    //--------------------------------
    #region 失败逻辑相关
    private int iKeyAutoAddAnger = -1;

    private bool bAllowInput = true;
    #endregion

    #region 技能显示小框
    private bool bCastSkill = false;
    private bool bReviving = false;
    private Transform transSkillShow;
    private float fTimeStartSkill = 0;
    private float fTimeSkillDelay = 0;
    #endregion

    #region 消息队列指令
    private ArrayList arrCommand;
    #endregion
    #endregion


    #region 委托
    //暴走条相关
    public FloatChange OnNengLiangChange = null;
    public NumberChange OnHeartChange = null;
    public GameOver OnGameOver = null;
    public RoleLost OnRoleLost = null;
    #endregion

    #region 影子
    private Transform transPlayerShadow = null;
    private GameObject objPlayerShadow = null;
    private Vector3 v3ShadowPosition = Vector3.zero;
    #endregion

    //---------------------------------国战----------------------------
    public funcBeginBuff BeginBuff = null;
    //----------------------------强行减速--------------------
    #region 强行减速
    public bool isLockSpeed = false;
    #endregion

    //---------------------------------暴走---------------------------
    #region 暴走
    private float iAngerValue = 0;

    public AngerChange OnAngerChange = null;

    private Transform HJ_CoinCitie = null;
    #endregion
    //----------------------------------END---------------------------

    #region 加速与能量
    private float fSpeedRatio = 1f;
    private int iSpeedUpCounterIndex = -1;
    /// <summary>
    /// -1 means no energy-drain timer is registered. StartWithArmor and the Change_HeavyArmor
    /// endless case register ReduceEnergy only while this is -1 and log an error otherwise, so the
    /// drain cannot be started twice.
    /// </summary>
    private int iReduceEnergyKey = -1;
    /// <summary>
    /// Interval in seconds passed to TimeCounter.AddTimeData for the repeating ReduceEnergy call.
    /// </summary>
    private float fSubEnergyDeltaTime = 0.5f;
    private float iSubEnergyNum = 1f;
    [HideInInspector]
    public float iMaxEnergy = 120f;
    private float fAddAngerDeltaTime = 0.5f;
    private float fAddAngerNum = 0.5f;
    private List<int> listAddSpeed = new List<int>();
    private float fAddSpeedDeltaTime;
    private int iAddSpeedStep;
    private int iItemAddAnger;
    private int iKillEnemyAddAnger;
    private int iAngerItemAddEnergy;
    #endregion

    #region 模式统计
    [HideInInspector]
    public int iStageMaxSpeed;
    [HideInInspector]
    public float fEndlessModelStartTime;
    [HideInInspector]
    public int iEndlessReviveTime;
    [HideInInspector]
    public float fGestureTotalTime;
    [HideInInspector]
    public int iNSNS_MoneySocre;
    [HideInInspector]
    public int iNSNS_EnergyScore;
    #endregion

    #region 变大变小
    [HideInInspector]
    public float fBodyTimeCur;
    [HideInInspector]
    public bool bLargeProcess;
    [HideInInspector]
    public bool bSmallProcess;
    /// <summary>
    /// Start disables this box collider, and it stays off until other code turns it on.
    /// </summary>
    private BoxCollider boxLarger;
    private float fBox_X_Start;
    private bool bSoundJiao;
    private float fStateTimeAfterBianShen = 1f;
    [HideInInspector]
    public float fTimeToLarge = 2f;
    [HideInInspector]
    public float fTimeToSmall = 1f;
    private float fMaxLarger = 3f;
    private float fBox_X_End = 4.6f;
    private Vector3 vecBoxExtents = new Vector3(0f, 1.8f, 0.46f);
    private float fTimeToChange = 4f;
    #endregion

    //贪吃蛇
    private Enum_JumpSection eJumpSection = Enum_JumpSection.eNone;
    private Enum_JumpSection eOldJumpSection = Enum_JumpSection.eNone;

    /// <summary>
    /// Height reached by the end of the first jump phase. Awake uses it together with fTime1 and
    /// fSpeed1 to find the phase's start speed.
    /// </summary>
    public float fFirstHeight = 4.5f;
    //阶段1：加速
    public float fTime1 = 0.3f;
    public float fSpeed1 = 3;
    //阶段2：匀减速
    public float fTime2 = 0.2f;

    //阶段3：匀减速
    public float fTime3 = 0.1f;
    public float fSpeed3 = -3;

    //阶段4：匀加速
    public float fTime4 = 0.3f;
    public float fSpeed4 = -15;

    /// <summary>
    /// These four are per-phase accelerations derived in Awake from the phase speeds and times.
    /// They are computed once, so later changes to the speed or time fields are not reflected.
    /// </summary>
    private float fGrav1 = 0;
    private float fGrav2 = 0;
    public float fSpeed2 = 3;
    private float fGrav3 = 0;
    private float fGrav4 = 0;

    public GameObject objEffect_Benpao = null; //奔跑时的特效

    //道具跳跃相关
    private float fForce_ItemJump = 0f;//初速度
    private float fGrav_ItemJump = 0f;//初速度

    //道具控制跳跃相关变量
    private float fStartTime_fixed = -1;//固定点时候的运动回调

    private float fDis_ItemJump = 20f;
    private float fHeight_ItemJump = 9f;
    private float fTime_ItemJump = 1.5f;
    private float fSpeedH_ItemHMove = 50f;

    private float fSpeed_ItemJump = 32f;

    //终点的判定==================
    private Transform transSceneEnd = null;
    private Transform transZhuzi = null;
    private Vector3 posZhuzi = Vector3.zero;
    private bool bRealWin = false;

    //时间计分==================
    private bool bTimeLimited = false;//时间限制模式

    //受击特效
    private bool bFlicking = false;
    public List<GameObject> materials = null;

    //幸运一击
    private Transform transXingyunEffect = null;
    /// <summary>
    /// The start speed follows from the average speed over phase 1, (v0 + v1) / 2 = h / t, so v0 =
    /// 2h/t − v1. With the defaults that gives 2·4.5/0.3 − 3 = 27. Each later gravity is (end speed
    /// − start speed) / phase time: g1 = (3 − 27)/0.3 = −80, g2 = (3 − 3)/0.2 = 0, g3 = (−3 −
    /// 3)/0.1 = −60 and g4 = (−15 + 3)/0.3 = −40. A phase time of 0 would give an infinite float.
    /// </summary>
    private void Awake()
    {
        playerCamera = transform.GetComponent<PlayerCamera>();
        float fSpeed0 = fFirstHeight / fTime1;
        fSpeed0 = fSpeed0 * 2 - fSpeed1;
        fGrav1 = (fSpeed1 - fSpeed0) / fTime1;

        fGrav2 = (fSpeed2 - fSpeed1) / fTime2;


        fGrav3 = (fSpeed3 - fSpeed2) / fTime3;

        fGrav4 = (fSpeed4 - fSpeed3) / fTime4;
    }

    /// <summary>
    /// The first OnEnable comes before Start and is skipped through bStartFirst. Only later
    /// re-enables of a display instance, where isLoadInGame is false, replay the hero show
    /// animation.
    /// </summary>
    private void OnEnable()
    {
        //创建
        if (bStartFirst)
        {
            bStartFirst = false;
            return;
        }

        if (!isLoadInGame)
        {
            AnimatorHeroShow();
        }
    }

    //角色开始设定======================== START
    private void Start()
    {

        if (playerAnimator == null)
        {
            // This block runs only when no animator was assigned in the inspector. It first takes
            // the "qingjia" child's animator, which must exist or GetComponent throws.
            playerAnimator = transform.FindChild("qingjia").GetComponent<ThePlayerAnimator>();
            if (isLoadInGame || isLoadZhongjia)
            {
                // For a form type other than EnumLength, any existing "zhongjia" child is
                // destroyed first. A prefab named "Prefabs/Hero/Role_" plus the enum name is then
                // loaded and instantiated.
                if (GodBLL.formType_NSNS != RoleData.NSNS_FormType.EnumLength)
                {
                    Transform transTempHeroNow = transform.FindChild("zhongjia");
                    if (transTempHeroNow != null)
                    {
                        GameObject.DestroyImmediate(transTempHeroNow.gameObject);
                    }

                    GameObject objTemp = Resources.Load("Prefabs/Hero/Role_" + GodBLL.formType_NSNS.ToString()) as GameObject;

                    GameObject objInstantiate = Instantiate(objTemp,
                        new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

                    // The animator child is taken out of the instance before the instance root is
                    // destroyed. Reparenting it under this transform keeps it alive when
                    // DestroyImmediate removes the leftover root.
                    GameObject objZhongjia = objInstantiate.transform.GetComponentInChildren<ThePlayerAnimator>().gameObject;

                    PlayerMaterial playermaterial = objInstantiate.transform.GetComponent<PlayerMaterial>();

                    materials = new List<GameObject>();
                    for (int aa = 0; aa < playermaterial.materials.Count; aa++)
                    {
                        materials.Add(playermaterial.materials[aa]);
                    }
                    if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength)
                    {
                        List<GameObject> lstObj = GetComponent<PlayerMaterial>().materials;
                        for (int aa = 0; aa < lstObj.Count; aa++)
                        {
                            materials.Add(lstObj[aa]);
                        }
                    }


                    objZhongjia.name = "zhongjia";
                    objZhongjia.transform.parent = transform;
                    objZhongjia.transform.localPosition = Vector3.zero;
                    objZhongjia.transform.localRotation = Quaternion.identity;
                    // The swapped-in model is placed at the local origin with no rotation and
                    // scaled to 1.2 on every axis.
                    objZhongjia.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    GameObject.DestroyImmediate(objInstantiate);
                }
            }
            else
            {
                // A display-only instance copies its material objects from its own PlayerMaterial
                // component, if one is present.
                materials = new List<GameObject>();
                if (GetComponent<PlayerMaterial>() != null)
                {
                    List<GameObject> lstObj = GetComponent<PlayerMaterial>().materials;
                    for (int i = 0; i < lstObj.Count; i++)
                    {
                        materials.Add(lstObj[i]);
                    }
                }
            }

            // Used for the equipment-reward screen: the player is tagged "PlayerJieLi" and put
            // straight into the ReadyToJieLi animator state. The collider is cached before
            // ChangePlayerModel runs.
            if (isLoadZhongjia)
            {
                if (playerCollider == null)
                {
                    playerCollider = GetComponent<CapsuleCollider>();
                }
                transform.tag = "PlayerJieLi";
                ChangePlayerModel(true);
                eMoveState = Enum_PlayerMoveState.sprint;
                eAnimatorState = Enum_PlayerAnimatorState.ReadyToJieLi;
                playerAnimator.Play("JieLi.ReadyToJieLi");
            }
            SetPlayerBorder(false);
        }

        if (isLoadInGame)
        {
            ins = this;

            #region 文件
            BuffManager.ins = buffManager;
            if (GetComponent<PlayerMaterial>() != null)
            {
                GetComponent<PlayerMaterial>().enabled = false;
            }
            // InitReviveState runs only on a new game, so the best role data gathered before a
            // revive is kept.
            if (dradevan.Tools.ConstValue.isReviveState == false)
            {
                InitReviveState();
            }
            SetPlayerMaxHeart();
            iHeart = iMaxHeart;


            // The heart event gets (current, max, 0), which with the defaults is (3, 3, 0).
            if (OnHeartChange != null)
            {
                OnHeartChange(iHeart, iMaxHeart, 0);
            }

            #region 或者去创建root节点，等待行为执行
            // Input is created only once, so a second Start on the same object reuses it.
            if (playerInput == null)
            {
                playerInput = new PlayerInput();
                playerInput.Start();
            }
            #endregion

            #endregion

            InitSpeedVar();

            AdjustBaseData();
            #region 起始化doublejump

            SetFormBase_ByRoleAttr();

            #endregion

            //初始化跑到前进速度
            iAddSpeedStep = 0;

            turnData = new TurnData();
            turnData.bTurning = false;

            //左右偏移初始化

            moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
            // The lane offset is 2.55 units. ResetPlayerPos_H puts the player at +fMaxDis for the
            // Left lane and at −fMaxDis for the Right lane, with 0 as the middle.
            moveHorizon.fSpeedH = fSpeedH;
            moveHorizon.fMaxDis = 2.55f;
            moveHorizon.fCurPos = 0f;
            moveHorizon.fCurAim = 0f;




            //控制上升
            fJumpForce *= fJumpHeightRate;


            //控制重力
            UnityEngine.Physics.gravity = baseGravity * fJumpHeightRate;


            // Colliders are looked up only if they were not assigned earlier, for example by the
            // isLoadZhongjia branch above.
            if (playerCollider == null)
            {
                playerCollider = GetComponent<CapsuleCollider>();
            }
            if (boxLarger == null)
            {
                boxLarger = GetComponent<BoxCollider>();
            }
            if (boxLarger != null)
            {
                boxLarger.enabled = false;
            }
            if (scData == null)
            {
                scData = GetComponent<SkillCameraData>();
            }

            // Blade lookup uses tags across the scene, so it must run after the model children
            // have been built above.
            InitialGuadian();

            //初始化跑酷幸运一击相关

            InitXingyun_Always();
            SheathBlade();

            // bForeverArmor defaults to true, so by default every in-game Start begins armored
            // through StartWithArmor, which also starts the energy-drain timer.
            if (bForeverArmor)
            {
                StartWithArmor();
            }
            else
            {
                ChangePlayerModel(false);
            }

          
            
            //控制下沉
            crouchTimer = new MiniTimer();


            //运动指令
            arrCommand = new ArrayList();


            //attack相关
            attackManager = new AttackManager();
            // AttackManager is created here, and IncompleteReset later calls its Reset, so that
            // reset must not run before Start.
            attackManager.Start();

            // A child named "PlayerView" is required; FindChild returning null would make
            // GetComponent throw.
            playerView = transform.FindChild("PlayerView").GetComponent<PlayerView>();

            // Every buff flag starts cleared, whether this is a revive or a new game.
            playerBuff = new PlayerBuff();
            playerBuff.bHudun = false;
            playerBuff.bSpeedUp = false;
            playerBuff.bDoubleEnergy = false;
            playerBuff.bCiTie = false;

            playerBuff.bImmunity_tmp = false;
            playerBuff.bImmunity_revive = false;
            playerBuff.bPowerUp = false;
            playerBuff.bSkillBuff = false;
            playerBuff.bChargeRunning = false;

           
            //复活和新游玩模式区分
            if (dradevan.Tools.ConstValue.isReviveState == false)
            {
                // The speed-up time count starts only on a new game; a revive does not start it
                // here.
                StartSpeedUpTimeCount();//游戏时间计算开始
            }



            SkillManager.SetSpecial_InitGame();



            if (dradevan.Tools.ConstValue.isReviveState)
            {
                // On a revive the existing isTeachModel value is kept rather than re-read. The
                // player goes straight into sprint and is given the WuDi item effect.
                isTeachModelBak = isTeachModel;
                if (isTeachModel)
                {
                    teach = transform.gameObject.AddComponent<TeachInput>();
                }

                eMoveState = Enum_PlayerMoveState.sprint;
                AnimatorSprint();

                BuffManager.ins.Buff_DaoJuEffect(Enum_ItemSingleEffect.WuDi);
            }
            else
            {
                //新游戏
                isTeachModel = dradevan.Tools.ConstValue.isTeachModel;
                isTeachModelBak = isTeachModel;

                // On a new game input is switched off on both branches, and the teach-mode branch
                // also adds TeachInput. The animator waits in idle, and all timers are paused
                // until Start_RoleRun begins the run.
                if (isTeachModel)
                {
                    SetPlayerInput(false);
                    teach = transform.gameObject.AddComponent<TeachInput>();
                }
                else
                {
                    SetPlayerInput(false);
                }
                //角色输入
                eAnimatorState = Enum_PlayerAnimatorState.idle;

                playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);

                if (dradevan.Tools.ConstValue.isEndless)
                {
                    InitEndlessModel();
                }

                //计时器的初始化
                TimeCounter.PauseAllCounter();
            }
        }

        // These steps run for both game and display instances.
        dead = false;
        CreateShadow();

        if (GodBLL.isForcePause && GameMainBLL.ins != null)
        {
            GameMainBLL.ins.PauseForced(false);
        }

        // The revive flag is cleared once it has been used, so the next Start is treated as a new
        // game unless the flag is set again.
        dradevan.Tools.ConstValue.isReviveState = false;
    }
    /// <summary>
    /// Entry point that begins the run after the idle wait: it zeroes the skill count, sprints and
    /// switches to normal speed. The start-game effect is applied only in 无尽模式 when an effect is
    /// set; 手势模式 instead sets up the gesture camera and speed.
    /// </summary>
    public void Start_RoleRun()
    {
        GameMainBLL.iSkillCount = 0;
        eMoveState = Enum_PlayerMoveState.sprint;
        AnimatorSprint();
        ChangePlayerSpeedType(Enum_PlayerSpeedState.normal);
        ConstTools.LogError("模式为：" + dradevan.Tools.ConstValue.attrStageMode + "，那啥类型：" + GodBLL.publicData.enumStartGameEffect);
        if (dradevan.Tools.ConstValue.attrStageMode == Enum_StageMode.无尽模式 && GodBLL.publicData.enumStartGameEffect != Enum_StartGame_Effect.None)

        {
            ConstTools.LogError("模式为：" + dradevan.Tools.ConstValue.attrStageMode + "，那啥类型：" + GodBLL.publicData.enumStartGameEffect);
            StartBuff();
        }
        else if (dradevan.Tools.ConstValue.attrStageMode == Enum_StageMode.手势模式)
        {
            InitGestureModel();
        }

        InitChongkeSpecial_RoleRun();
    }
    /// <summary>
    /// Logs an error when the stage mode is neither 答题模式 nor 手势模式. It fills energy, zeroes anger
    /// and reports equip as false, but unlike StartWithArmor it registers no energy-drain timer.
    /// </summary>
    public void StartWithArmor_NoSkill()
    {
        if (dradevan.Tools.ConstValue.attrStageMode != Enum_StageMode.答题模式
           && dradevan.Tools.ConstValue.attrStageMode != Enum_StageMode.手势模式)
        {
            dradevan.Tools.Debug.LogError("在非答题模式的情况下，进入了能量永不减少，技能CD永不增加的状况");
        }

        iEnergy = iMaxEnergy;
        if (OnNengLiangChange != null)
        {
            OnNengLiangChange(iEnergy, iMaxEnergy, 0);
        }
        angerValue = 0;
        if (OnHeroEquipArmor != null)
        {
            OnHeroEquipArmor(false);
        }
        ChangePlayerModel(true);
    }
    /// <summary>
    /// The order matters. AddAnger receives angerValue as it stands before the line that sets it to
    /// iMaxAnger (20 by default). The anger count and AddAnger run only when an OnHeroEquipArmor
    /// handler is attached. The repeating ReduceEnergy timer is registered once, at
    /// fSubEnergyDeltaTime intervals.
    /// </summary>
    public void StartWithArmor()
    {
        iEnergy = iMaxEnergy;
        if (OnNengLiangChange != null)
        {
            OnNengLiangChange(iEnergy, iMaxEnergy, 0);
        }
        if (OnHeroEquipArmor != null)
        {
            OnHeroEquipArmor(true);
            StartCountAnger();
            AddAnger(angerValue, false);
        }
        angerValue = PlayerManager.iMaxAnger;
        ChangePlayerModel(true);

        if (iReduceEnergyKey == -1)
        {
            iReduceEnergyKey = TimeCounter.AddTimeData(fSubEnergyDeltaTime, ReduceEnergy, null, true);
        }
        else
        {
            dradevan.Tools.Debug.LogError("重复的能量豆减少");
        }
    }
    #region 游戏开始道具效果
    private void InitChongkeSpecial_RoleRun()
    {
    }
    /// <summary>
    /// Maps the chosen start effect to one buff. The three charge cases pass 100, 200 or 500 to
    /// ChargeRunning_StartGame, and the default case does nothing.
    /// </summary>
    private void StartBuff()
    {
        switch (GodBLL.publicData.enumStartGameEffect)
        {
            case Enum_StartGame_Effect.开局冲刺100米:
                ConstTools.LogError("执行100");
                BuffManager.ins.ChargeRunning_StartGame(100);
                break;
            case Enum_StartGame_Effect.开局冲刺200米:
                ConstTools.LogError("执行200");
                BuffManager.ins.ChargeRunning_StartGame(200);
                break;
            case Enum_StartGame_Effect.开局冲刺500米:
                ConstTools.LogError("执行500");
                BuffManager.ins.ChargeRunning_StartGame(500);
                break;
            case Enum_StartGame_Effect.金币双倍:
                ConstTools.LogError("双金");
                BuffManager.ins.Buff_DaoJuEffect_Strong(Enum_ItemSingleEffect.JinBiShuangBei);
                break;
            case Enum_StartGame_Effect.能量双倍:
                ConstTools.LogError("能双");
                BuffManager.ins.Buff_DaoJuEffect_Strong(Enum_ItemSingleEffect.DoubleEnergy);
                break;
            case Enum_StartGame_Effect.冲客开局:
                ConstTools.LogError("冲开");
                StartWithArmor();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Change_HeavyArmor repeats the StartWithArmor steps but leaves anger at 0 instead of setting
    /// it to the maximum.
    /// </summary>
    private void InitEndlessModel()
    {
        switch (SelectStageRoot.ID_Endless)
        {
            case Enum_ItemID_Endless.None:
                break;
            case Enum_ItemID_Endless.Change_FullSkill:
                StartWithArmor();
                break;
            case Enum_ItemID_Endless.WuDi:
                BuffManager.ins.Buff_DaoJuEffect(Enum_ItemSingleEffect.WuDi);
                break;
            case Enum_ItemID_Endless.Change_HeavyArmor:
                iEnergy = iMaxEnergy;
                if (OnNengLiangChange != null)
                {
                    OnNengLiangChange(iEnergy, iMaxEnergy, 0);
                }
                angerValue = 0;
                if (OnHeroEquipArmor != null)
                {
                    OnHeroEquipArmor(true);
                    StartCountAnger();
                    AddAnger(angerValue, false);
                }
                ChangePlayerModel(true);

                if (iReduceEnergyKey == -1)
                {
                    iReduceEnergyKey = TimeCounter.AddTimeData(fSubEnergyDeltaTime, ReduceEnergy, null, true);
                }
                else
                {
                    dradevan.Tools.Debug.LogError("重复的能量豆减少");
                }
                break;
            case Enum_ItemID_Endless.Add_Hp1:
                ChangeHeart(-1);
                break;
            default:
                break;
        }
    }
    #endregion
    /// <summary>
    /// The result starts from roleData[0] and then keeps, field by field, the highest level,
    /// weapon, camail and shoes value found in roles 1 to 5. The max fields are copied from role 0
    /// only. This needs at least six entries in GodBLL.roleData. Example: role levels 3, 7, 5, 2,
    /// 1, 4 give an iLevel of 7.
    /// </summary>
    private void InitReviveState()
    {
        eReviveType = Enum_PlayerReviveType.Primeval;
        bestRoleData.iLevel = GodBLL.roleData[0].level;
        bestRoleData.iLevelMax = GodBLL.roleData[0].levelMax;
        bestRoleData.iLevelWeapon = GodBLL.roleData[0].levelWeapon;
        bestRoleData.iLevelCamail = GodBLL.roleData[0].levelCamail;
        bestRoleData.iLevelShoes = GodBLL.roleData[0].levelShoes;

        bestRoleData.iLevelWeaponMax = GodBLL.roleData[0].iLevelWeaponMax;
        bestRoleData.iLevelCamailMax = GodBLL.roleData[0].iLevelCamailMax;
        bestRoleData.iLevelShoesMax = GodBLL.roleData[0].iLevelShoesMax;
        for (int i = 1; i < 6; i++)
        {
            if (bestRoleData.iLevel < GodBLL.roleData[i].level)
            {
                bestRoleData.iLevel = GodBLL.roleData[i].level;
            }

            if (bestRoleData.iLevelWeapon < GodBLL.roleData[i].levelWeapon)
            {
                bestRoleData.iLevelWeapon = GodBLL.roleData[i].levelWeapon;
            }

            if (bestRoleData.iLevelCamail < GodBLL.roleData[i].levelCamail)
            {
                bestRoleData.iLevelCamail = GodBLL.roleData[i].levelCamail;
            }

            if (bestRoleData.iLevelShoes < GodBLL.roleData[i].levelShoes)
            {
                bestRoleData.iLevelShoes = GodBLL.roleData[i].levelShoes;
            }


        }


    }
    /// <summary>
    /// Switches to the gesture camera over 0.5 and uses the gesture base speed. The speed state is
    /// toggled nomove then normal, the same pair ResetFormSpeed uses, before the gesture begins.
    /// </summary>
    private void InitGestureModel()
    {
        //开始手势和镜头的角度
        playerCamera.SetChangeNormalCamera(Enum_NormalCameraState.gestureNormal, 0.5f);
        BuffManager.ins.fNormalSpeed = BuffManager.ins.fSpeedGestureBase;
        ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove);
        ChangePlayerSpeedType(Enum_PlayerSpeedState.normal);
        GameMainBLL.ins.BeginGesture();
    }
    public void SetNormalSpeed_ByRoad(float fSpeedByRoad)
    {
    }
    /// <summary>
    /// FindGameObjectsWithTag returns only active objects from the whole scene. Entries that are
    /// not this transform or under it become null, leaving gaps instead of shrinking the arrays.
    /// </summary>
    private void InitialGuadian()
    {
        int i = 0;
        bladeInHand = GameObject.FindGameObjectsWithTag("bladeInHand");
        for (i = 0; i < bladeInHand.Length; i++)
        {
            if (bladeInHand[i].transform.IsChildOf(transform) == false)
            {
                bladeInHand[i] = null;
            }
        }
        bladeOnBack = GameObject.FindGameObjectsWithTag("bladeOnBack");
        for (i = 0; i < bladeOnBack.Length; i++)
        {
            if (bladeOnBack[i].transform.IsChildOf(transform) == false)
            {
                bladeOnBack[i] = null;
            }
        }
        bladeCombine = GameObject.FindGameObjectsWithTag("bladeCombine");
        for (i = 0; i < bladeCombine.Length; i++)
        {
            if (bladeCombine[i].transform.IsChildOf(transform) == false)
            {
                bladeCombine[i] = null;
            }
        }
    }
    #region 解离部分
    /// <summary>
    /// -1 marks that no timer key is stored.
    /// </summary>
    int iKeyEndLarger = -1;

    [HideInInspector]
    public bool bQTE_Process = false;
    #endregion
    //角色开始设定======================== END

    #region 游戏实行========

    private void IncompleteReset()
    {
        //不完全的Reset
        LongTheCapsule();

        // Returns the player to a plain sprint. It clears queued commands and attack state,
        // forgets the last vertical move, rewrites global gravity and resets the attack manager.
        // Lane, hearts and buffs are not touched here.
        ClearCommand();
        eMoveState = Enum_PlayerMoveState.sprint;
        bAttack = false;
        eAttackState = Enum_AttackState.None;

        AnimatorSprint();
        eLastVMove = Enum_VerticalMoveState.noMove;

        UnityEngine.Physics.gravity = baseGravity * fJumpHeightRate;


        attackManager.Reset();
    }
    private void ResetPlayerPos_H()
    {
        // The default is the middle lane at offset 0. The current road node's revive lane then
        // overrides it, setting fCurPos directly without changing fCurAim.
        playerCurrentRoad = Enum_PlayerCurrentRoad.Middle;
        moveHorizon.fCurPos = 0f;
        moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;

        //调整复活之前的位置
        if (currentRoadNode != null)
        {
            switch (currentRoadNode.enumPlayerRevive)
            {
                case Enum_PlayerCurrentRoad.Left:
                    moveHorizon.fCurPos = moveHorizon.fMaxDis;
                    playerCurrentRoad = Enum_PlayerCurrentRoad.Left;
                    break;
                case Enum_PlayerCurrentRoad.Right:
                    moveHorizon.fCurPos = -moveHorizon.fMaxDis;
                    playerCurrentRoad = Enum_PlayerCurrentRoad.Right;
                    break;
                default:
                    break;
            }
        }
    }
    private void ResetFormSpeed()
    {
        //+base基础速度
        BuffManager.ins.fNormalSpeed = CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_BaseSpeed);

        // 手势模式 replaces the common base speed with the gesture base speed.
        if (dradevan.Tools.ConstValue.attrStageMode == Enum_StageMode.手势模式)
        {
            BuffManager.ins.fNormalSpeed = BuffManager.ins.fSpeedGestureBase;
        }



        // The switch through nomove to normal happens only while the speed state is still
        // fristAdd; in any other state the new base speed is stored but no state change is
        // requested.
        if (eSpeedState == Enum_PlayerSpeedState.fristAdd)
        {
            ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove);
            ChangePlayerSpeedType(Enum_PlayerSpeedState.normal);
        }
    }
    #endregion
}

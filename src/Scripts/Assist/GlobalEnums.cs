/*
 * Declares shared value types with no behaviour: enums, plain data structs, a few interfaces and
 * one delegate, spread over the global namespace and several named ones. Most enums take implicit
 * values counted from 0 in declaration order, so the position of a member fixes its number.
 * Inserting or reordering members renumbers every later member. Some enums end in a Length or
 * EnumLength member whose value equals the count of members before it. The dradevan.Item namespace
 * is opened in several separate blocks, and the compiler merges them into one namespace.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values run from Index_Id = 0 to Index_GouYu = 14 in declaration order. Moving a member changes
/// the number of every member after it.
/// </summary>
public enum Enum_IndexWeaponData
{
    Index_Id,
    Index_Name,
    Index_Level,
    Index_Icon,
    Index_SkillName,
    Index_Describe,
    Index_Effect,
    Index_Hp,
    Index_Angery,
    Index_Act,
    Index_Def,
    Index_Speed,
    Index_ActLength,
    Index_JinBi,
    Index_GouYu,
}

/// <summary>
/// None is last (value 7), so a field left at default(Enum_PlayerMoveState) holds sprint, not None.
/// </summary>
public enum Enum_PlayerMoveState
{
    sprint,
    idle,
    left,
    right,
    crouch,
    jump,
    jumpDown,
    None,
}

public enum Enum_PlayerCurrentRoad
{
    Left,
    Middle,
    Right,
}

public enum Enum_PlayerCameraState
{
    normal,
    RunAfter,
    Larger,
    Stay,
}

/// <summary>
/// The default value 0 is normal; fristAdd is last, at 10.
/// </summary>
public enum Enum_PlayerSpeedState
{
    normal,
    nomove,
    speedUp,
    huanjing,
    powerUp,
    speedDowning,
    speedItemJump,
    processQTE,
    speedLow,
    lowSpeed_InMud,
    fristAdd,//初始: 第一次设置速度之前
}

/// <summary>
/// The attack members sit on one line and take consecutive values, attackBegin = 7 up to attackEnd
/// = 11, with attack2 to attack4 at 8 to 10. None is last at 30, so the enum's default value is
/// sprint. The trailing semicolon after the closing brace is legal C#.
/// </summary>
public enum Enum_PlayerAnimatorState
{
    sprint,
    idle,
    crouchLeft,
    crouchRight,
    crouchWalk,
    jump,
    jumpDown,
    attackBegin, attack2, attack3, attack4, attackEnd,
    crouchJumping,
    crouchAttacking,
    dead,
    skillShow,
    heroShow,
    sprint_qing,
    attack_Huanjing,
    idle_qing,
    deadCircle,
    CCShow,
    sprint_speedup,
    ReadyToJieLi, JieLi,
    SGShow,
    VictoryShow,
    fail,
    failCircle,
    sprint_ShengDong,
    None,
};

public enum Enum_PlayerAnimationName
{
    sprint,
    idle,
    strafeLeft, strafeRight,
    crouchRun,
    jump,
    None,
};

public enum Enum_PlayerStateChange
{
    changeImmediately,
    saveForwhile_moveEnd,
    saveForwhile_attackEnd,
    forbidden,
    moveWithNoAction,
    actionOnlyLeg,
}

/// <summary>
/// Length is 4, the number of actions above it, so it can size an array or bound a loop over the
/// actions. New actions must be added above it to keep that count right.
/// </summary>
public enum Enum_PlayerAction
{
    Jump,
    Slide,
    MoveLeft,
    MoveRight,

    Length,
}

public enum Enum_PlayerInputTranslateType
{
    Normal,
    AllReverse,
    AllRandom,
}

/// <summary>
/// Length is 8, counting normal through gestureNormal. CCShow_firstStep and CCShow_secondStep share
/// a line but are separate values, 3 and 4.
/// </summary>
public enum Enum_NormalCameraState
{
    normal,
    speedup,
    fallInWater,
    CCShow_firstStep, CCShow_secondStep,
    processQTE_NCS,
    ItemJump_NCS,
    gestureNormal,
    Length,
}

public enum Enum_LegOnlyLayerState
{
    idle,
    jump,
    left,
    right,
    None,
}

/// <summary>
/// The default value 0 is None, so a zeroed field reads as neither started nor ended.
/// </summary>
public enum Enum_PlayerWuDiState
{
    None,
    Start,
    End,
}

public enum Enum_PlayerReviveType
{
    Primeval,
    ChangeRevive,
    NoumenonRevive,
}

public enum Enum_StageJointModel
{
    Fixed,
    Random,
}

/// <summary>
/// UI and Achieve share a line but are two members, 6 and 7. The last member, UI_V2, is 10.
/// </summary>
public enum Enum_PrefabType
{
    Base,
    NSNS_Effect,
    Hero,
    NSNS_Item,
    Other,
    NSNS_Road,
    UI,Achieve,
    Skybox,
    Sound,
    UI_V2,
}

/// <summary>
/// Every key takes its number from its position alone. Adding a key anywhere but the end shifts all
/// later keys by one. Any integer form of a key already stored would then name a different member.
/// </summary>
public enum Enum_PlayerPrefsKey
{
    keyStage,
    keyStageMax,
    TeachOfBossFight,
    keyArrStageState,
    keyStarSave,
    KeyMissionID,
    KeyMissionData,
    KeyQuality,
    KeyVersion,
    KeyFinishTeach,
    KeyFinishBrainTeach,
    KeyChengJiuData,
    KeyChengJiuState,
    KeyMoneyNum,
    KeyGouYuNum,
    KeyItemNum,
    KeyPublicDataKeyIndex,
    KeyAccountLevel, KeyAccountExp,
    KeyChengJiuNum,
    KeyReviveToday,
    KeyWeaponLevel,
    KeySavedLogin,
    KeyCamailLevel,
    KeyShoesLevel,
    KeyHeroLevel,
    KeyStoryIndex,
    KeyStoryMaxStageIndex,
    KeyMissionID_Order,
    KeyUseHero, KeyUseForm,
    KeyLoginDays,
    KeyRoleDataKeyIndex,
    KeyAccountFirst,
    KeyAccountFirst_2,
    KeyAccountFirst_3,
    KeyGameFailFirst,
    KeySelectStageFirst,
    Key360OrderID,
    KeyPaihangbang_Self,
    KeyPaihangbang_1,
    KeyPaihangbang_2,
    KeyPaihangbang_3,
    KeyPaihangbang_4,
    KeyPaihangbang_5,
    KeyPaihangbang_6,
    KeyPaihangbang_7,
    KeyPaihangbang_8,
    KeyPaihangbang_9,
    KeyPaihangbang_10,
    KeyPaihangbang_11,
    KeyPaihangbang_12,
    KeyPaihangbang_13,
    KeyPaihangbang_14,
    KeyPaihangbang_15,
    KeyPaihangbang_16,
    KeyPaihangbang_17,
    KeyPaihangbang_18,
    KeyTotolPayRMB,
    KeyLoginDaysTotal,
    KeyEndlessHighScore,
    KeyEndlessState,
    KeyXunbaoState,
    KeyPlayerName,
    KeyLiBaoTiYan,
    KeyPaiHangSendSuccess,
    keyPerscentInTotal,
	KeyStageStarSave,
	KeyStagePingJiSave,
	KeyFirstPassStageJiangLi,
    KeyOtherMissionStage,
    KeySelectRoleFirst,
    KeyUserID,
    KeyNetErrorType,
    KeyFinishSkillTeach,
    KeyTeachOpenFenSi,
    KeyMiniTeachChongkeView,
    KeyTeachUpgradeFensi,
    KeyTeachUpgradeProperty,
    KeyTeachEndlessInGame,
    KeyTeachHuaDongJinBi,
    KeyTeachAfterJieli,
    KeyTeachBrain,
    KeyTeachStage2nd,
    KeyTeachEnterGameForStage2,
    KeyTeachBrainFail_Reverse,
    KeyStageRevive,
    KeyTeachQTE,
    KeyFirstRevive,
    KeyConfigNet,
    KeyFirstBuyIos,
    Key_XunBao_Model_Times,
    KeyTeach_RENWU,
    KeyPaiHangBangTimes,
	/// <summary>
	/// These are three separate members on one line, each one greater than the one before it.
	/// </summary>
	XunBao_,XunBao_Time_CD_,XunBao_Times_,
    Key_Activity_WordID, //活动活码
    Key_Activity_Word_,
    Key_PayChannel_CMCC,
    Key_PayChannel_CUCC,
    Key_PayChannel_CTCC,
    KeyTeach_JinRuYouXi,
    KeyTeach_Xingyun,
    KeyTeach_BuyRole1000,
    KeyTeach_OpenGesture,
    KeyTeach_Gesture_ShiJian,
    KeyTeach_GestureFirst,
    KeyTeach_Gesture_QiQiu,
    KeyCommonLevel_0,
    KeyCommonLevel_1,
    KeyCommonLevel_2,
    KeyCommonLevel_3,
    KeyCommonLevel_4,
    KeyCommonLevel_5,
    KeyCommonLevel_6,
    KeyStageUnlock_,
    KeyGuideChongke,
    KeyPaihangbang_SelfTotal, //排行榜玩家自己 大斗士的etern Key
    KeyRan_GameEndlessStart,
    KeySavedLogin_Overed_7, //重新登录的时间
    KeySavedLoginDayAdd, //重新登录加上的跨天数
    Key_WuJin_Model_Times,
    Key_PerDay_Mission_Time,
    Key_PerDay_Sign_DaoJu,
    Key_PerDay_Sign_Time,
    Key_StarOpen_,
    Key_Buy_XinShouTeHui,
    Key_Earn_TeachLiBao,
};

/// <summary>
/// Five members numbered 0 to 4, in the order of their declaration.
/// </summary>
public enum Enum_PlayerPrefs_KeyEachHero
{
    KeyLevel_HuoYanShen,
    KeyLevel_GuangHuiShen,
    KeyLevel_TuoShen,
    KeyLevel_ShuiShen,
    KeyLevel_TianShen,
}

public enum Enum_RenderSetting
{
    SelectHero,
    CityCloudy,
    VillageCloudy,
    HuanJing,
    SelectStage,
    CitySunny,
    NSNS_Sunny,
};

/// <summary>
/// C# accepts Unicode identifiers, so these names are valid member names. They take values 0 to 7
/// in order, and the first member is the default.
/// </summary>
public enum Enum_StageMode
{
    普通关卡,
    寻宝模式,
    答题模式,
    无尽模式,
    教学模式,
    欢乐无尽,
    手势模式,
    倒计时模式,
}
/// <summary>
/// Because None is -1, the first effect gets 0 and Length gets 6, the count of effects between None
/// and Length. A zero-initialised field therefore holds the first effect, not None.
/// </summary>
public enum Enum_StartGame_Effect
{
    None = -1,
    开局冲刺100米,
    /// <summary>
    /// The trailing space after the comma has no effect; numbering carries on to 1.
    /// </summary>
    开局冲刺200米, 
    开局冲刺500米,
    金币双倍,
    能量双倍,
    冲客开局,
    Length,
}

public enum Enum_StageState
{
    NoNeeding,//不需要开启条件
    Lock,// 没解锁
    Open,//解锁了但没打完
}

/// <summary>
/// Values ascend from C = 0 to SSS = 5, so the &lt; and &gt; operators compare grades in this
/// order. For example, A (2) &lt; S (3).
/// </summary>
public enum Enum_StageScoreGrade
{
    C, B, A, S, SS, SSS
}

/// <summary>
/// C is set to 0 explicitly; B, A and S follow as 1, 2 and 3.
/// </summary>
public enum Enum_SpeedGrade
{
    C = 0, B, A, S,
}

public enum Enum_PoolName
{
    /// <summary>
    /// Sixteen members on one line, from God = 0 to UI_3 = 15.
    /// </summary>
    God, Game, Item, Road, UI, Achieve, Effect, Event, Sound, Teach,SelectStage,SelectHero,CameraPath,SoundRoleTalk,UI_2,UI_3
}

public enum Enum_Quality
{
    Low,
    Medium,
    High,
}

public enum Enum_ViewModel
{
    Base,
    HuanJing
}

public enum Enum_Sky
{
    CityCloudy,
    VillageCloudy,
    CitySunny,
}

public enum Enum_WinType
{
    Base,
    Distance,
    KillEnemyNum,
    EarnItem,
    TotalKillEnemy,
}

public enum Enum_VerticalMoveState
{
    noMove, up, down
}

/// <summary>
/// None is -1, so Back_Menu is 0 and Back_HurryUp is 4.
/// </summary>
public enum Enum_SoundBack
{
    None = -1,
    Back_Menu,
    Back_City,
    Account_Win,
    Back_Lost,
    Back_HurryUp,
}

/// <summary>
/// Values are assigned explicitly and sparsely. Numbers in the gaps, such as 2 to 8, 12, 13, 15 and
/// 17 to 30, have no member. Casting such an int to this enum gives an unnamed value, and
/// Enum.IsDefined returns false for it.
/// </summary>
public enum Enum_SoundEffect
{
	None 						 = -1,
    Account_StageLost            = 1,
    Game_EatCoin                 = 9,
    Game_EatEnergy               = 10,
    Game_HuDun                   = 11,
    Player_Collider              = 14,
    UI_ButtonClick               = 16,
    Sound_Eff_MoGuJump		   		= 31,
    Sound_Eff_QuanTaoKit			= 32,
    Sound_Eff_SpeedUp				= 33,
    Sound_Eff_CiTie					= 34,
    Sound_Eff_QTEWin				= 35,
    Sound_Eff_QTELost				= 36,
    Sound_Eff_QTERight				= 37,
    Sound_Eff_QTEWrong				= 38,
    Sound_Eff_CountDown				= 39,
    Sound_Eff_RoleSlide				= 40,
    Sound_Eff_FallInWater			= 41,
    Sound_Eff_StartCountDown		= 42,
    Sound_Eff_HuanHu				= 43,
    Sound_Eff_YanHua				= 44,
    Sound_Eff_PenQi					= 45,
    Sound_Eff_Pa					= 46,
    Sound_Eff_Star					= 47,
    Sound_Eff_LevelUp				= 48,
    Sound_Eff_JYXLCountDown			= 49,
    Sound_Eff_BanZi					= 50,
    Sound_Eff_Ball					= 51,
    Sound_Eff_QuanTaoShenChu		= 52,
    Sound_Eff_RoleJump				= 53,
    Sound_Eff_RoleLuoDi				= 54,
    Sound_Eff_RoleXiaHua			= 55,
    Sound_Eff_XuanYun				= 56,
    Sound_Eff_EatItem			= 57,
    Sound_Eff_EarnItem			= 58,
    Sound_Teach_09DoWell		= 59,
    Sound_Teach_10WellDone		= 60,
    /// <summary>
    /// From here numbering is implicit, continuing from 60. This member is 61 and the last member,
    /// Sound_Gesture_ZhuanLunRotate, is 74.
    /// </summary>
    Sound_Role_01LiJiaoLian,
    Sound_Role_02GuangChangWu,
    Sound_Role_03LiGongNan,
    Sound_Role_04DaBai,
    Sound_Eff_Xingyunshouhu,
    Sound_Eff_ChongCiEnd,
    Sound_Role_05XiHaNanHai,
    Sound_Eff_SpeedDown,
	Sound_Gesture_BallSpeedDown,
	Sound_Gesture_BridgeMove,
	Sound_Gesture_DoorOpen,
	Sound_Gesture_FengCheStop,
	Sound_Gesture_ShouShiBoss,
	Sound_Gesture_ZhuanLunRotate,
};

namespace dradevan.Item
{
    public enum Enum_ItemFlyType
    {
        FlyOutOfView,
        FlyToPlayer,
        FlyToTarget,
    }
    /// <summary>
    /// Each value is a distinct power of two, so effects can be combined with | and tested with
    /// &amp;. For example, AddScore | AddMoney is 4 + 64 = 68. The enum has no Flags attribute, so
    /// calling ToString on such a combination prints the number 68 rather than member names.
    /// </summary>
    public enum Enum_ItemEffect
    {
        /// <summary>
        /// 没有效果
        /// </summary>
        None = 0,
        /// <summary>
        /// 减少玩家生命
        /// </summary>
        SubHp = 1,
        /// <summary>
        /// 增加玩家生命
        /// </summary>
        AddHp = 2,
        /// <summary>
        /// 增加玩家的分数
        /// </summary>
        AddScore = 4,
        /// <summary>
        /// 增加玩家的怒气
        /// </summary>
        AddAnger = 8,
        /// <summary>
        /// 增加玩家的能力
        /// </summary>
        AddNengLiang = 16,
        /// <summary>
        /// 碰到之后被撞飞
        /// </summary>
        CollideFly = 32,
        /// <summary>
        /// 增加金钱
        /// </summary>
        AddMoney = 64,
        /// <summary>
        /// 增加宝石
        /// </summary>
        AddGem = 128
    }

    /// <summary>
    /// None is 0 explicitly and BoundItemID follows as 1.
    /// </summary>
    public enum Enum_ColliderExpandParam
    {
        None = 0,
        BoundItemID,
    }
    /// <summary>
    /// ZhongCaiBuDai and zuanshi_100 both equal 100, so they compare equal. They cannot both appear
    /// as case labels in one switch, and formatting the value 100 may give either name. The members
    /// are not in ascending order of value.
    /// </summary>
    public enum Enum_ItemCaiBuJun
    {
        XiaoCaiBuDai = 50,
        ZhongCaiBuDai = 100,
        DaCaiBuDai = 300,
        zuanshi_5 = 5,
        zuanshi_100 = 100,
    }
    /// <summary>
    /// Explicit values 0 and 1 pin these members against any reordering.
    /// </summary>
    public enum Enum_ItemFlyAfterTrigger
    {
        None = 0,
        Landscape = 1,
    }
    public enum Enmu_MoveType
    {
        Forward,
        FallDown
    }

    /// <summary>
    /// None is -1 and the first six members are pinned to 0 through 5. The rest continue
    /// implicitly: Boss_ZhutianTongzi2 = 6 through Endless_Boss_DuMoJiang3 = 15. EnumLength is
    /// therefore 16, the count of the values 0 to 15, not counting None.
    /// </summary>
    public enum Enum_EnemyType
    {
        None = -1,
        Human1 = 0,
        
        Boss_ZhutianTongzi = 1,

        Human2 = 2,

        HJ_Eye = 3,
        HJ_LaoShu = 4,

        Boss_DuMoJiang = 5,

        Boss_ZhutianTongzi2,
        Boss_ZhutianTongzi3,
        Boss_DuMoJiang2,
        Boss_DuMoJiang3,

        Endless_Boss_ZhutianTongzi,
        Endless_Boss_ZhutianTongzi2,
        Endless_Boss_ZhutianTongzi3,
        Endless_Boss_DuMoJiang,
        Endless_Boss_DuMoJiang2,
        Endless_Boss_DuMoJiang3,

        EnumLength,
    }

    /// <summary>
    /// EnemySize is 2, the number of enemy members declared before it.
    /// </summary>
    public enum Enum_EnemyTypeInAdjust
    {
    	Human1,
    	Human2,
    	EnemySize,
    }
    /// <summary>
    /// The default value 0 is None.
    /// </summary>
    public enum Enum_EnemyShowCondition
    {
        None,

        //在玩家清甲时出现
        QingJia,

        //在玩家中甲时出现
        ZhongJia,
    }
}

/// <summary>
/// These three animator enums declare the same ten members in the same order, idle = 0 to skill_6 =
/// 9. Casting a value of one to another by its integer keeps the same member name.
/// </summary>
public enum Enum_ZhutianAnimatorState
{ 
    idle,
    skill_1,
    bossShow,
    skill_2,
    attacked,
    skill_3,
    skill_4,
    skill_5,
    dead,
    skill_6
}

public enum Enum_Zhutian2AnimatorState
{
    idle,
    skill_1,
    bossShow,
    skill_2,
    attacked,
    skill_3,
    skill_4,
    skill_5,
    dead,
    skill_6
}
public enum Enum_Zhutian3AnimatorState
{
    idle,
    skill_1,
    bossShow,
    skill_2,
    attacked,
    skill_3,
    skill_4,
    skill_5,
    dead,
    skill_6
}

namespace dradevan.Item
{
    /// <summary>
    /// This block reopens dradevan.Item, so Enum_DeleteState lives in the same namespace as the
    /// item enums above it.
    /// </summary>
    public enum Enum_DeleteState
    {
        None,
        Prepare,
        Delete
    }
}

/// <summary>
/// Names take consecutive values from BigLoadingRoot = 0. The blank line inside the list does not
/// affect numbering, so inserting a name shifts the value of every later name.
/// </summary>
public enum Enum_PrefabName
{
    BigLoadingRoot,
    GameMainRoot,
    GamePauseUiRoot,
    MainMenuRoot_33,
    SelectStageRoot,
    WeaponRoot,
    ShowViewRoot,
    GameFailUiRoot,
    GameAccountUiRoot,
    SettingUiRoot,
    ChengJiuUiRoot,
    ChouJiangRoot,
    DaoJuUiRoot,
    HuoDongUiRoot,
    DaoJuUiRoot_LiBao,
    SelectRoleUiRoot,
    PaiHangUiRoot,
    SelectHeroRoot,
    OneDayUiRoot,
    SelectHeroRootNew,
    GameMissionRoot,
    ReviveSelectHeroRoot,
    StoryRoot,
    GameFailUiRoot_Endless,
    GameStartPauseUiRoot,
    DaoJuUiRoot_GameStart,
    WeaponRoot_New,
    DaoJuUiRoot_new,
    TeachRoot,
    MissionView_New,
    EndLess_GameStart,
    GamePauseUiRoot_Endless,
    GameAccountUiRoot_Endless,
    EndlessMessageBox,
    WeaponRoot_New_2,
    DaoJuUiRoot_new_2,
    LiBaoUiRoot_new_2,
    UI_Button_Group,
    PopupLabelRoot,
    AccountBackRoot,
    PayPause,
    IosInnerShop,
    IosShop_New,
    SelectRoleRoot_33,
    ChengJiuUiRoot_33,
    DaoJuUiRoot_33,
    V2_OneDayUiRoot_33,
    MissionView_33,
    SelectStageRoot_33,
    NSNS109_SelectStageRoot,
    HuaZhuangJianRoot_33,
    GameFailUiRoot_Endless_33,
    DaoJuUiRoot_LiBao_33,
    AccountBackRoot_33,
    GameAccountUiRoot_Endless_33,
    GameFailUiRoot_33,
    GameAccountUiRoot_33,
    QTE_View,
    FirstRevive,
    MoveLabel_prefab,
    HuaDongJinBi,
    DaoJuUiRoot_33_LieBiao,
    LiBaoViewUiRoot_33,
    Unlock_Laodaye,
    Unlock_Laodaniang,
    Unlock_Dama,
    Unlock_Lgn,
    StartLoadingRoot,
    LevelUp_ViewUiRoot_33,
    BaoXiangModel,
    V2_ActiveModel,
    GestureView,
    ShaderChange,
    DaoJu_ShangCheng_Game,

    ShangCheng_Small_UIRoot,
    ShangCheng_Big_UIRoot,
    GameAccountUiRoot_33_Sign,
    GameFailUiRoot_Sign,
    Good_FiveStars,
    V2_UIRoot_BeiJing_1,
    V2_UIRoot_JieSuan_PuTong,
    V2_UIRoot_JieSuan_DaTi,
    V2_UIRoot_JieSuan_XunBao,
    V2_UIRoot_JieSuan_HuanLe,
    V2_UIRoot_JieSuan_ShouShi,
    V2_UIRoot_JieSuan_ShouShi_Win,
    V2_UIRoot_JieSuan_WuJin,
    V2_UIRoot_JieSuan_JiaoXue,
    V2_UIRoot_JieSuan_DaoJiShi,
    V2_UIRoot_BeiJing_2,
    V2_UIRoot_BeiJing_3,
    V2_UIRoot_BeiJing_4,
    V2_UIRoot_BeiJing_5,
    V2_UIRoot_MissionView,
    V2_UIRoot_MainMenuView,
    V2_UIRoot_ChongKeView,
    V2_UIRoot_ShuXingView,
    V2_UIRoot_Shop_View,
    V2_UIRoot_PaiHangBang_View,
    V2_UIRoot_JiFen_View,
    V2_UIRoot_OneDay_View,
    V2_UIRoot_SelectStage_View,
    V2_UIRoot_StageStart_View,
    V2_UIRoot_WuJin_Start_View,
    V2_UIRoot_StarOpen_View,
    V2_UIRoot_ShangCheng_RMB_View,
    V2_UIRoot_GamePause_View_PuTong,
    V2_UIRoot_GamePause_View_WuJin,
    V2_UIRoot_ChengJiu_View,
    V2_UIRoot_XingJi_View,
    V2_UIRoot_GameFail_View,
    V2_UIRoot_GameFail_View_WuJin,
    V2_UIRoot_GameFail_View_ShouShi,
    V2_UIRoot_FirstRevive_View,
    V2_UIRoot_ZhuanPan_View,
    V2_UIRoot_LiBao_View,
    V2_PromptRoot,
    V2_UIRoot_JieSuan_Failed,
}

public enum Enum_SkillStep
{
    moveHori,//左右移动
    wait,//摆姿势
    posture,//姿势
    moveVert,//上下移动

}

public enum Enum_TeachGroup
{
    UpgradeHero,//强化角色
    UpgradeEquipment,//强化道具
    ChangeHero,//更换角色
    Revive,//复活
    SelectStage,//选择关卡
    SelectEndless,//进入无尽模式
    UnlockFensi_Account,//解锁粉丝结算页面
    UnlockFensi,//解锁粉丝页面
    UnlockFensi_Main,//解锁粉丝 主页面
    UpgradeFensi,//强化粉丝
    PassStage,//通过关卡的教学
    UnlockBrain,//答题模式
    SelectXunbao,//寻宝模式
    SelectStage_2nd,
    SystemRENWU,//系统任务教学
    JinRuYouXi,//进入游戏
    UpgradeProperty,//提升等级
    UpgradeFreeRevive,//提升免费复活
    EnterShoushi,
    Nothing,
}

/// <summary>
/// None is -1, and the next members follow as 0, 1 and 2. Teach_OpenXunbao is pinned to 4, so no
/// member has the value 3, and Teach_RENWU follows as 5.
/// </summary>
public enum Enum_TeachType
{
    None = -1,
    Teach_OpenFenSi,
    Teach_OpenEndless,
    Teach_UpgradeFensi,
    Teach_OpenXunbao = 4,
    Teach_RENWU,
}

public enum Enum_TeachDialogSprite
{
    DJJX, zi1, DJJYXL, SFJN, SYXYSH
}

/// <summary>
/// Length is 9, the number of tip members above it. The blank lines between groups do not affect
/// numbering.
/// </summary>
public enum Enum_TipsType
{
    关卡死亡障碍,
    关卡死亡时间,

    关卡结算3星,
    关卡结算2星,
    关卡结算1星,

    无尽死亡障碍,
    无尽死亡时间,

    无尽结算新纪录,
    无尽结算通常,

    Length,
};

public enum Enum_PauseTypeForShow
{
    PlayerShow,
    BossShow,
}
/// <summary>
/// NGUI里面的常用按钮
/// </summary>
public enum Enum_viewButtom
{
    DaoJu, Mission, SelectStage, ShuXing,DouShi, Setting, ChengJiu, LiBao,LiBao_TiYan,LiBao_YuanDan,PaiHangBang
}

public enum Enum_PayResult
{
    Success, Lose
}

public enum Enum_TanMuType
{
    BossWarning, StageClear, QTEWarning
}
                                
/// <summary>
/// E_ROLE is 0 and E_FORM is 1.
/// </summary>
public enum Enum_Role3D_Type
{
    E_ROLE,E_FORM
}

/// <summary>
/// The member names follow Unity's TouchPhase but there is no Stationary member, and None is added
/// at the end. Ended is 2 here but 3 in TouchPhase, so converting between the two enums by integer
/// gives the wrong phase.
/// </summary>
public enum MouseTouchPhase
{
	/// <summary>
	///   <para>A finger touched the screen.</para>
	/// </summary>
	Began,
	/// <summary>
	///   <para>A finger moved on the screen.</para>
	/// </summary>
	Moved,
	/// <summary>
	///   <para>A finger was lifted from the screen. This is the final phase of a touch.</para>
	/// </summary>
	Ended,
	/// <summary>
	///   <para>The system cancelled tracking for the touch, as when (for example) the user puts the device to her face.</para>
	/// </summary>
	Canceled,
    None
}

/// <summary>
/// None is last at 6, so the default value is Up.
/// </summary>
public enum SwipeDir
{
    Up,
    Down,
    Left,
    Right, 
    Attack,
    Tap,
    None
}

namespace dradevan.Item
{
    public enum Enum_Gesture_TurnOK
    {
        E_TOK_nothing,
        E_TOK_DropMoreMoney,
    }


    public enum Enum_Gesture_AllTurnOK
    {
        E_ATOK_normal,
        E_ATOK_Lianjie,
        E_ATOK_Qiqiu,
        E_ATOK_ActiveSomething,
        E_ATOK_Gunqiu,
    }

    public enum Enum_GestureRank
    {
        E_GestureRank1,
        E_GestureRank2,
        E_GestureRank3,
    }
}

/// <summary>
/// As a struct this is copied on assignment, so changing a copy does not change the original.
/// </summary>
public struct HorizonMoveData
{
    public Enum_HorizonMoveState eMoveState;
    public float fSpeedH;
    public float fMaxDis;//目标点的- 当前点
    public float fCurPos;//当前点位置
    public float fCurAim;//目标点的X
}

/// <summary>
/// A zeroed TurnData has bTurning false and a rotationStart of all zeros. That is not
/// Quaternion.identity, so rotationStart must be assigned before it is used as a rotation.
/// </summary>
public struct TurnData
{
    public bool bTurning;//过弯中
    public Vector3 poCircleCenter;//当前转弯的圆心
    public Vector3 poStart;//WayPointDir开始的位置
    public Quaternion rotationStart;//WayPointDir开始的四元数
    public float fRadius;//当前转弯的半径
    public float turnAngle;//转弯的总角度
    public float angleAccumulated;//目前已转角度
    public float straightRemained;//直行剩余的距离
}

/// <summary>
/// Each level field has a matching Max field, but nothing in the struct keeps a level at or below
/// its maximum.
/// </summary>
public struct PartRoleData
{
    public int iLevel;
    public int iLevelMax;
    public int iLevelWeapon;
    public int iLevelCamail;
    public int iLevelShoes;
    public int iLevelWeaponMax;
    public int iLevelCamailMax;
    public int iLevelShoesMax;
}

/// <summary>
/// Nothing here keeps iMinMoney at or below iMaxMoney.
/// </summary>
public struct MoneyMinMax
{
    public int iMinMoney;
    public int iMaxMoney;
}

public enum NetworkType
{
	Http,
	Socket,
}

/// <summary>
/// Values are pinned to 0, 1 and 2, so the default is UNKNOW.
/// </summary>
public enum Gender {
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}

/// <summary>
/// Every field is a bool, so a new or default PlayerBuff has every buff off. Being a struct, it is
/// copied on assignment.
/// </summary>
public struct PlayerBuff
{
    /// <summary>
    /// 护盾
    /// </summary>
    public bool bHudun;
    /// <summary>
    /// 双倍能量玉
    /// </summary>
    public bool bDoubleEnergy;
    /// <summary>
    /// 加速
    /// </summary>
    public bool bSpeedUp;
    /// <summary>
    /// 磁铁
    /// </summary>
    public bool bCiTie;
    /// <summary>
    /// 双倍金币
    /// </summary>
    public bool bDoubleCoin;
    /// <summary>
    /// 复活戒指
    /// </summary>
    public bool bImmunity_tmp;
    /// <summary>
    /// 免死金牌(gameView上的buff)
    /// </summary>
    public bool bImmunity_revive;
    /// <summary>
    /// 爆发
    /// </summary>
    public bool bPowerUp;
    /// <summary>
    /// 中毒，速度渐慢
    /// </summary>
    public bool bGradually;
    /// <summary>
    /// 大招被打中，暂时变大
    /// </summary>
    public bool bLarger;
    /// <summary>
    /// 大招被打中，之后变大延长
    /// </summary>
    public bool bLarger_delay;
    /// <summary>
    /// 技能
    /// </summary>
	public bool bSkillBuff;
    /// <summary>
    /// 过弯道时速度很快，冲向终点
    /// </summary>
    public bool bChargeRunning;
    /// <summary>
    /// 受到怪物技能影响，眩晕
    /// </summary>
    public bool bStunned;
    /// <summary>
    /// 受到怪物技能影响，速度减慢
    /// </summary>
    public bool bReduceSpeed;
    /// <summary>
    /// 陷在泥里
    /// </summary>
    public bool bLowSpeedInMud;
}

namespace LostPolygon.DynamicWaterSystem
{
    /// <summary>
    /// This interface and IDynamicWaterSolverFieldState are distinct types with the same method
    /// signature. One public GetWaterLevel method on a class can implement both.
    /// </summary>
    public interface IDynamicWaterFieldState
    {
        float GetWaterLevel(float x, float z);
    }

    public interface IDynamicWaterSolverFieldState
    {
        float GetWaterLevel(float x, float z);
    }

    /// <summary>
    /// IDynamicWaterFieldState is inherited both directly and through
    /// IDynamicWaterFluidVolumeSettings. An implementing type still provides a single
    /// GetWaterLevel.
    /// </summary>
    public interface IDynamicWaterSettings : IDynamicWaterFieldState, IDynamicWaterFluidVolumeSettings
    {
        Vector2Int GridSize { get; }
        float NodeSize { get; }
        DynamicWaterSolver Solver { get; }
        bool CalculateNormals { get; }
        bool UseFakeNormals { get; }
        bool NormalizeFakeNormals { get; }
        bool SetTangents { get; }
        bool UseObstructions { get; }

        int MaxResolution();
        float MaxSpeed();
    }

    public interface IDynamicWaterFluidVolumeSettings : IDynamicWaterFieldState
    {
        /// <summary>
        /// Size is the only property here with a setter; the others are read-only through these
        /// interfaces.
        /// </summary>
        Vector2 Size { get; set; }
        float Density { get; }
        BoxCollider Collider { get; }

        void CreateSplash(Vector3 center, float radius, float force);
    }

    /// <summary>
    /// Without an access modifier this struct is internal, visible only inside its assembly. Its
    /// arrays are references, so a copy of the struct shares the same arrays.
    /// </summary>
    struct MeshStruct
    {
        public int[] Triangles;
        public Vector3[] Vertices;
        public Vector3[] Normals;
        public Vector4[] Tangents;
        public Vector2[] UV;
        public Color32[] Colors32;
    }
}

public interface IHttpCallback
{
    void OnHttpRespond(HttpPackage package, object ud);
}

/// <summary>
/// As with any out parameters, head and bodyBytes must be assigned on every return path, including
/// the one that returns false.
/// </summary>
public interface IHeadFormater
{
    bool TryParse(byte[] data, out PackageHead head, out byte[] bodyBytes);
}

/// <summary>
/// Delegates are multicast, so several handlers can be combined with += and are invoked in order.
/// </summary>
public delegate void NetPushCallback(SocketPackage package);
#region namespace_通用事件组件
namespace dradevan.Event {
    public enum Enum_ConditionType
    {
        None,
        /// <summary>
        /// 玩家清甲状态
        /// </summary>
        QingJiaState,
        /// <summary>
        /// 玩家中甲状态
        /// </summary>
        ZhongJiaState,
        /// <summary>
        /// 触碰碰撞器
        /// </summary>
        TriggerCollider,
        /// <summary>
        /// 吃到道具
        /// </summary>
        EatItem,
        /// <summary>
        /// 结束某动作
        /// </summary>
        FinishAction,
        /// <summary>
        /// 杀死敌人
        /// </summary>
        KillEnemy,
        /// <summary>
        /// 杀死的敌人的总数
        /// </summary>
        TotalKillEnemyNum,
        /// <summary>
        /// 跑的距离
        /// </summary>
        RunDistance,
        /// <summary>
        /// 复活时间短于多少秒
        /// </summary>
        ReviveTime
    }
    public enum Enum_ActionType
    {
        None,
        AddItemNum,
        SubItemNum,
        ShowObject,
        HideObject,
    }

    /// <summary>
    /// In a default value the condition type is None and both string parameters are null.
    /// </summary>
    public struct ConditionNodeData
    {
        public Enum_ConditionType conditionType;
        public string strParam1;
        public string strParam2;
    }

    public struct ActionNodeData
    {
        public Enum_ActionType actionType;
        public string strParam1;
        public string strParam2;
    }

    /// <summary>
    /// The lists are references. A default EventNodeData has both lists null, and copying the
    /// struct shares the same list objects rather than duplicating them.
    /// </summary>
    public struct EventNodeData
    {
        public List<ConditionNodeData> listCondition;
        public List<ActionNodeData> listAction;
        public int iIndex;
        public bool isRepeat;
    }
}

namespace AnimationOrTween
{
    /// <summary>
    /// Direction that the tween will be playing at.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// The sign gives the direction: -1 reverse, 1 forward, and 0 toggle.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
    /// <summary>
    /// Action to take when the tween reaches the end of the sequence.
    /// </summary>
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
    /// <summary>
    /// These values match the signs in Direction: -1 disables after a reverse play, 1 after a
    /// forward play, and 0 never disables.
    /// </summary>
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// Source of notification
    /// </summary>
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
#endregion

#region namespace_道具专用脚本
namespace dradevan.Item
{
    /// <summary>
    /// Length is 3, the number of sources declared above it.
    /// </summary>
    public enum Enum_DropFrom
    {
        刀兵,
        弓兵,
        障碍,
        Length
    }

}
#endregion

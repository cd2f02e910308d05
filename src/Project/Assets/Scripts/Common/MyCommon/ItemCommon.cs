/*
 * Defines the integer codes shared by the item code: item IDs for the main and endless modes, lane
 * positions, single effects, trigger causes and trigger effects, entity categories, animation
 * kinds and boss kinds. Every type here is a plain enum with no behavior, so the meaning lies in
 * the numbers. Explicitly numbered members keep their values when lines are moved. Implicitly
 * numbered ones shift whenever a member is inserted above them. Two enums end with a length member
 * that equals the count of real members before it, so it can size an array or bound a loop.
 */
namespace dradevan.Item
{
    /// <summary>
    /// Each ID is numbered explicitly, and the values run without gaps from 0 to 142. None at -1
    /// therefore falls outside any 0-based array indexed by ID. Because the numbers are written
    /// out, they stay fixed if lines are reordered. A new ID needs the next free number and a
    /// matching increase of EnumLength.
    /// </summary>
    public enum Enum_ItemID : int
    {
        None = -1,
        CiTie = 0,
        WuDi = 1,
        DoubleEnergy = 2,
        JinBiShuangBei = 3,
        ChaoJiBianShen = 4,
        KaiJu100 = 5,
        KaiJu200 = 6,
        KaiJu500 = 7,
        JiLuYi = 8,
        Revive = 9,
        LiBao_TuHao = 10,
        LiBao_NengLiangPing = 11,
        LiBao_JiHuoMa = 12,
        LiBao_TiYan = 13,
        LiBao_XinNian = 14,
        XiaoNengLiangDou = 15,
        ZhongNengLiangDou = 16,
        DaNengLiangDou = 17,
        NengLiangQiu = 18,
        XiaoJinBi = 19,
        ZhongJinBi = 20,
        DaJinBi = 21,
        AddSpeed = 22,
        XiaoCaiBuDai = 23,
        ZhongCaiBuDai = 24,
        DaCaiBuDai = 25,
        TouZi = 26,
        HPItem = 27,
        EnergyItem = 28,
        Skill = 29,
        StageItem_KuangNu = 30,
        YeYeSuiPian = 31,
        NaNaSuiPian = 32,
        LiGongNanSuiPian = 33,
        DaMaSuiPian = 34,
        GuanQianPingZheng = 35,

        LiBao_TiaoZhan = 36,
        FenSiSuiPian = 37,
        LiBao_ChongKe = 38,
        LiBao_LiGongNan = 39,
        LiBao_360 = 40,
        LiBao_xinshou2 = 41,
        LiBao_anhui = 42,

        ShiYong_DaBai_2 = 43,
        ShiYong_DaBai_5 = 44,
        ShiYong_ligong_3 = 45,

        Active_liu = 46,
        Active_yi = 47,
        Active_kuai = 48,
        Active_le = 49,
        //特定关卡触发 时间关闭
        ShiJian = 50,

        ShiYong_DaBai = 51,
        ShiYong_ligong = 52,

        LiBao_BuChangA = 53,
        LiBao_BuChangB = 54,
        LiBao_BuChangC = 55,
        LiBao_BuChangD = 56,
        LiBao_BuChangE = 57,

        LiBao_360Zhi = 58,
        LiBao_ChaoZhi = 59,

        LiBao_TuHao2=60,
        LiBao_TeQuan=61,
        LiBao_ShuangKuai=62,
        LiBao_KuaiGan=63,
        LiBao_360new=64,
        LiBao_360only=65,
        LiBao_ErTong=66,
        LiBao_DuanWu=67,
        LiBao_kaiju=68,

        LiBao_binfen=69,
        LiBao_xiari=70,
        LiBao_kaixin=71,
        LiBao_huanle=72,
        LiBao_huanxiang = 73,
        LiBao_jisu = 74,
        LiBao_chognci = 75,
        LiBao_kuangbiao = 76,
        LiBao_juesebuchang = 77,
        //钻石
        xiaozuanshi = 78,
        zuanshi_5 = 79,
        zuanshi_100 = 80,
        suijizuanshi = 81,
        dasuijizuanshi = 82,
        //复活
        fuhuo_6 = 83,
        //寄露一
        jiluyi_10 = 84,
        //人物累积
        Active_nan = 85,
        Active_sheng = 86,
        Active_nv = 87,
        Active_xiang = 88,
        Active_qian = 89,
        Active_chong = 90,
        // 图6吃道具
        ShiYong_DaMa = 91,
        ShiYong_XiHa = 92,
        //力工男
        ShiYong_ligong5 = 93,
        //复活2
        Revive_2 = 94,


        Revive_2_6 = 95,
        LiBao_xiaojuesebuchang = 96,
        LiBao_BuChangF = 97,
        LiBao_BuChangG = 98,
        LiBao_BuChangH = 99,
        LiBao_BuChangI = 100,

        huanledian = 101,
        huanle05bei = 102,

        //专属
        LiBao_zhuanshu = 103,
        LiBao_zhuanxiang = 104,
        //定制
        LiBao_dingzhi = 105,
        LiBao_wifi = 106,
        LiBao_jiari = 107,
        LiBao_chaohang = 108,
        LiBao_tucao = 109,
        //欢乐罗盘 -复活
        Revive_huanle = 110,
        huanlefuhuo_6 = 111,

        //隐藏奖励(欢乐罗盘暂时也启用这个)
        yincangjiangli = 112,
        //有连闪加强取消5后果的技能包加速20秒*3(欢乐罗盘没有，依旧如此)
        gaojichognci_3 = 113,
        //三星套餐
        sanxingtequan = 114,

        LiBao_zhongji = 115,
        shoushilibao = 116,

        wuzheka = 117,
        DownSpeed=118,

        //双旦礼包
        LiBao_t1 = 119,
        LiBao_t2 = 120,
        LiBao_t3 = 121,
        LiBao_t4 = 122,
        LiBao_t5 = 123,
        LiBao_t6 = 124,
        LiBao_t7 = 125,
        LiBao_t8 = 126,
        LiBao_t9 = 127,
        LiBao_t10 = 128,
        LiBao_t11 = 129,
        LiBao_t12 = 130,
        LiBao_t13 = 131,
        LiBao_t14  = 132,
        LiBao_t15= 133,
        LiBao_t16= 134,
        LiBao_t17 = 135,
        LiBao_t18 = 136,
        LiBao_t19 = 137,
        LiBao_t20 = 138,
        LiBao_t21 = 139,
        LiBao_t22 = 140,

        //特惠价格
        LiBao_youhui15 = 141,
        //福利价格
        LiBao_fuli29 = 142,
        /// <summary>
        /// Equals the count of real IDs: 0 through 142 is 143 values. It is not an item itself. It
        /// must rise by one for every ID added above it, or a loop or array bounded by it will miss
        /// the newest ID.
        /// </summary>
        EnumLength = 143,
    }

    /// <summary>
    /// Numbered separately from Enum_ItemID. WuDi is 1 in both, but Change_FullSkill is 0 where
    /// Enum_ItemID has CiTie, so a cast between the two enums keeps the number and not the meaning.
    /// </summary>
    public enum Enum_ItemID_Endless
    {
        None = -1,

        /// <summary>
        /// 变身全技能
        /// </summary>
        Change_FullSkill = 0,
        /// <summary>
        /// 无敌
        /// </summary>
        WuDi = 1,
        /// <summary>
        /// 变身塞车车废柴
        /// </summary>
        Change_HeavyArmor = 2,

        /// <summary>
        /// 回血道具
        /// </summary>
        Add_Hp1 = 3
    }

    /// <summary>
    /// 当前环境能通过的道路类型
    /// </summary>
    public enum Enum_ItemRoad
    {
        /// <summary>
        /// Implicitly numbered 0, 1, 2 from Left to Right, so the order of these lines is also the
        /// numeric order.
        /// </summary>
        Left,
        Middle,
        Right
    }

    /// <summary>
    /// 目前有的单独的技能效果兼容 记得配置enemytype的时候拖进去就可以了
    /// </summary>
    public enum Enum_ItemSingleEffect
    {
        /// <summary>
        /// None is 0, which makes it the value of any field of this type that was never assigned.
        /// Names shared with Enum_ItemID carry different numbers here: DoubleEnergy is 1 here and 2
        /// there, and WuDi is 4 here and 1 there. A cast between the enums therefore does not carry
        /// the name across.
        /// </summary>
        None = 0,
        DoubleEnergy = 1,
        AddSpeed = 2,
        CiTie = 3,
        WuDi = 4,
        EnterHuanJing = 5,
        PowerUp = 6,
        StageItem_KuangNu = 7,
        SkillBuff = 8,
        ChargeRunning = 9,
        ShiJian = 10,
        JinBiShuangBei = 11,
        KaiJu100 = 12,
        KaiJu200 = 13,
        KaiJu500 = 14,
        XuanYun = 15,
        //因为多个伤害源的原因 普通速度下降
        ReduceSpeed = 16,
        //因为泥泞程度 产生的慢速
        LowSpeed_InMud = 17
    }

    /// <summary>
    /// Explicit values run from 0 through 26, with None at 0 as the default of an unset field.
    /// </summary>
    public enum Enum_ItemTriggerEffectType
    {
        None = 0,
        CameraStop = 1,
        ShowWin = 2,
        Boss = 3,
        Condition = 4,
        QuitHuanJing = 5,
        TeachOperation = 6,
        AllowOperation = 7,
        AddAnger = 8,
        ShowDialog = 9,
        TeachFinish = 10,
        SetTimeScale = 11,
        SetTimeScale0 = 12,
        ShowTanMu = 13,
        QTE = 14,
        QTE_EatArrow = 15,
        JinZhiJieLi = 16,
        YunXuJieLi = 17,
        SetTimeScaleWhenWin = 18,
        TeachSetTimeScale0 = 19,
        ShowAfterQteWin = 20,
        Teach_JiLuYi = 21,

        GestureBegin = 22,
        GestureEnd = 23,

        ForceShowAccount = 24,

        QTE_Finish = 25,

        CallGameRun = 26,

    }

    public enum Enum_ItemTriggerType
    {
        /// <summary>
        /// Eat is 0, so a field of this type that is never assigned reads as Eat rather than as an
        /// empty trigger. There is no None member.
        /// </summary>
        Eat = 0,
        Hurt = 1,
        Attack = 2,
        Collider = 3,
        DestroyEnemy = 4,
        BossActive = 5,
        Move = 6,
        Trigger = 7,
        HitBoss = 8,
        JumpOut = 9,
        EnemyAttack = 10,
        HurtOrDisappear = 11,
        Fall = 12,
        StartTween = 13,
        Item_Jump = 14,
        Item_HMove = 15,
        PlayAnimation = 16,
        InitGesture = 17,
        InvalidGesture = 18,
        Item_HMove_L1 = 19,
        Item_HMove_R1 = 20
    }
    /// <summary>
    /// 实体的分类
    /// </summary>
    public enum Enum_ItemType
    {
        /// <summary>
        /// ZhangAi is 0 and is therefore the category an unassigned field of this type reports.
        /// </summary>
        ZhangAi = 0,
        Enemy = 1,
        DaoJu = 2,
        JinBi = 3,
        Collider = 4,
        //别的物件的容器
        ItemGroup = 5,
        //其他类型
        Other = 6,

        //箭头
        Arrow = 7,
        //生成器
        RefreshPoint=8,
        //活动专用词条 因为需要实体生成 所以加了个词条在这里
        Activity_Word=9,
        //生成器 (指定造紫色气球那个)
        RefreshPointZS=10,

        ZhangAi_Gesture = 11,

        //相机折线
        CameraPath = 12
    }
    /// <summary>
    /// 传递动画播放的类型
    /// </summary>
    public enum Enum_TriggerAnimatorType
    {
        None = 0,
        QuanTaoShort = 1,
        QuanTaoLong = 2,
        QuanTaoGesture = 3
    }

	/// <summary>
	/// Members are numbered implicitly, so Length comes out as 2, the count of boss kinds before
	/// it. A boss kind added above Length raises it automatically.
	/// </summary>
	public enum Enum_VoidBoss_Type
	{
		E_VB_GestureFirst,	//第一关手势boss
		E_VB_GestureQiqiu,	//气球boss

		Length
	}
}

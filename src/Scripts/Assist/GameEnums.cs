// 游戏用到而 GlobalEnums.cs 里没有的枚举

/// <summary> 全局游戏状态 (GodBLL.gameState) </summary>
public enum Enum_GameState
{
    /// <summary>
    /// MainMenu is value 0, so an Enum_GameState field that was never assigned reads as MainMenu.
    /// </summary>
    MainMenu,
    BigLoading,
    Game_Running,
    Game_UI_Pause,
    Game_Action_Pause,
    Account,
}

/// <summary> 兑换码类型, 值 = 兑换码前缀里的类型号 (ActivationSequenceData: (int)类型 == 大数/基数 + 1) </summary>
public enum Enum_ActivationSequenceType
{
    /// <summary>
    /// None takes 0, so XinShou is type 1 and each later member's value is its position in this
    /// list. Since the summary ties these values to the type number in a code's prefix, inserting
    /// or reordering members would change which prefix maps to which type, so new types belong at
    /// the end.
    /// </summary>
    None,
    ASType_NSNSDuiHuan_XinShou_30000,
    ASType_NSNSDuiHuan_AnHuiTai_1,
    ASType_NSNSDuiHuan_360_50000,
    ASType_NSNSDuiHuan_BuChang_A_100,
    ASType_NSNSDuiHuan_BuChang_B_100,
    ASType_NSNSDuiHuan_BuChang_C_100,
    ASType_NSNSDuiHuan_BuChang_D_100,
    ASType_NSNSDuiHuan_BuChang_E_100,
    ASType_NSNSDuiHuan_Super360_10000,
    ASType_NSNSDuiHuan_ChaoZhi_30000,
    ASType_NSNSDuiHuan_TuHao_30000,
    ASType_NSNSDuiHuan_TeQuan_30000,
    ASType_NSNSDuiHuan_ShuangKuai_30000,
    ASType_NSNSDuiHuan_KuaiGan_30000,
    ASType_NSNSDuiHuan_360NewPlayer_50000,
    ASType_NSNSDuiHuan_360Only_50000,
    ASType_NSNSDuiHuan_ErTongJie_50000,
    ASType_NSNSDuiHuan_DuanWuJie_50000,
    ASType_NSNSDuiHuan_KaiJu_50000,
    ASType_NSNSDuiHuan_BinFen_50000,
    ASType_NSNSDuiHuan_XiaRi_50000,
    ASType_NSNSDuiHuan_KaiXin_50000,
    ASType_NSNSDuiHuan_HuanLe_50000,
    ASType_NSNSDuiHuan_HuanXiang_50000,
    ASType_NSNSDuiHuan_JiSu_50000,
    ASType_NSNSDuiHuan_ChongCi_50000,
    ASType_NSNSDuiHuan_KuangBiao_50000,
    ASType_NSNSDuiHuan_BuChang_Role_30000,
    ASType_NSNSDuiHuan_BuChang_LittleRole_30000,
    ASType_NSNSDuiHuan_BuChang_F_30000,
    ASType_NSNSDuiHuan_BuChang_G_30000,
    ASType_NSNSDuiHuan_BuChang_H_30000,
    ASType_NSNSDuiHuan_BuChang_I_30000,
    ASType_NSNSDuiHuan_ZhuanShu_30000,
    ASType_NSNSDuiHuan_ZhuanXiang_30000,
    ASType_NSNSDuiHuan_DingZhi_30000,
    ASType_NSNSDuiHuan_wifi_30000,
    ASType_NSNSDuiHuan_JiaRi_1,
    ASType_NSNSDuiHuan_ChaoHang_10000,
    ASType_NSNSDuiHuan_TuCao_10000,
    ASType_NSNSDuiHuan_TeQuan2_5w,
    ASType_NSNSDuiHuan_TeQuan3_5w,
    ASType_NSNSDuiHuan_ShuangKuai2_5w,
    ASType_NSNSDuiHuan_ShuangKuai3_5w,
    ASType_NSNSDuiHuan_KuaiGan2_5w,
    ASType_NSNSDuiHuan_KuaiGan3_5w,
    ASType_NSNSDuiHuan_BuChang_Gold,
    ASType_NSNSDuiHuan_BuChang_ShuxingLevelMax,
    ASType_NSNSDuiHuan_BuChang_RoleLevelMax,
    ASType_NSNSDuiHuan_BuChang_Diamond6,
    ASType_NSNSDuiHuan_BuChang_Diamond12,
    ASType_NSNSDuiHuan_BuChang_Diamond18,
    ASType_NSNSDuiHuan_BuChang_Diamond30,
    ASType_NSNSDuiHuan_BuChang_Diamond60,
    ASType_NSNSDuiHuan_BuChang_Diamond120,
    ASType_NSNSDuiHuan_Unlock_Nvchongke,
    ASType_NSNSDuiHuan_Unlock_Dama,
    ASType_NSNSDuiHuan_Unlock_Lgn,
    ASType_NSNSDuiHuan_Unlock_Dabai,
    ASType_NSNSDuiHuan_Unlock_Xihanan,
    ASType_NSNSDuiHuan_Unlock_Newgirl,
    ASType_NSNSDuiHuan_Unlock_Tu,
}

/// <summary> 通用属性, 值 = DataCommon 表编号 = "KeyCommonLevel_"+值 </summary>
public enum Enum_CommonProperty
{
    /// <summary>
    /// Each value is both the DataCommon number and the key suffix: eCommon_ClockTime is 1, so its
    /// key is "KeyCommonLevel_1".
    /// </summary>
    eCommon_FreeRevive,//GameMainBLL.LoadNextView 与 FirstRevive_CS 读写 0 号属性
    eCommon_ClockTime,
    eCommon_ScoreBonus,
    eCommon_GoldBonus,
    eCommon_SkillCD,
    eCommon_BaseSpeed,
    eCommon_SomeBuffTimeAdd,
    /// <summary>
    /// Length is 7, the count of the members above it, and it stays that count only while it
    /// remains the last member.
    /// </summary>
    Length,
}

public enum Enum_CountChangeType
{
    PlayerAction,
    EatItemNum,
    KillEnemy,
    PlayerDead,
    PlayerRevive,
    PlayerSkill,
}

/// <summary> 特效/弹幕预制名 (Prefabs/NSNS_Effect) </summary>
public enum Enum_Effect_DanMu_UI
{
    /// <summary>
    /// Members are numbered from 0 in this order, and the summary makes their names the prefab
    /// names, so a member's spelling has to match its prefab.
    /// </summary>
    Eff_DanMu_hudun,
    Eff_DanMu_jinbi,
    Eff_DanMu_nengliang,
    Eff_DanMu_xifu,
    Eff_DanMu_sjcg,
    Eff_DanMu_Timelitle,
    Eff_DanMu_TimesOut,
    Eff_DanMu_Center_JiYiXunLian,
    Eff_DanMu_Center_SceneEnd,
    Eff_DanMu_Center_UpdateSuccessful,
    Eff_DanMu_Center_XuLiwancheng,
    Eff_DanMu_Center_jiansu,
    Eff_DanMu_Center_xingyunshouhu,
    Eff_DanMu_Center_zuanshi_1,
    Eff_DanMu_Center_zuanshi_5,
    Eff_UI_FirstRevive,
    Eff_UI_GameBegining,
    Eff_UI_PublicBiankuang,
    Eff_UI_Unlocksuccess,
    Eff_UI_libao,
    Eff_UI_wujin,
}

public enum Enum_Direction
{
    Up,
    Down,
    /// <summary>
    /// Length is 2, the number of directions before it, and it holds only while it stays last.
    /// </summary>
    Length,
}

public enum Enum_ChongKeType
{
    /// <summary>
    /// ZhongJiChongKe is 0 and GuanJunChongKe is 1.
    /// </summary>
    ZhongJiChongKe,//终极冲客
    GuanJunChongKe,//冠军冲客
}

public enum Enum_Item
{
    /// <summary>
    /// Item_Money_EnemyBurst is the only member, so it has the value 0.
    /// </summary>
    Item_Money_EnemyBurst,
}

/// <summary> GodBLL.is_StarOpen_Show 的结果: 1 已开启 </summary>
public enum Enum_ShowOpen
{
    /// <summary>
    /// Only 1 has a name. The default 0, or any other result cast to this type, is a legal value
    /// that matches no member.
    /// </summary>
    showAndisOpen = 1,
}

/// <summary> 武器表的列 </summary>
public enum Enum_WeaponNodeInfo
{
    /// <summary>
    /// As the only member it is 0, the first column of the weapon table.
    /// </summary>
    SkillAndArrowDamage,
}

/// <summary> 技能镜头换注视点的方式 (SkillCameraData 的 AimChangeType 序号) </summary>
public enum Enum_AimChangeType
{
    /// <summary>
    /// AimMyself is 0 and GuaDian is 1, matching the AimChangeType numbers read from
    /// SkillCameraData.
    /// </summary>
    AimMyself,
    GuaDian,
}

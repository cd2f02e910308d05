/// <summary>
/// Holds the game's display strings as constants and static arrays, so callers use them by name or
/// by index instead of inline literals. Several strings contain \n line breaks and colour markup of
/// the form [rrggbb]…[-], which are left for the label that shows them. The arrays are read by
/// position, so their order is part of their meaning.
/// </summary>
public class Text
{
    public const string Text_UnlockStage = "你拥有的星数足够解锁本关卡，是否现在解锁？";
    /// <summary>
    /// The X is stored as a literal letter; nothing in this class replaces it.
    /// </summary>
    public const string Text_PayForUnlock = "解锁本关卡需要关卡星级X颗，是否前去获得？";
    public const string Text_HasFinished = "已完成";

    public const string Text_TouchScreen = "点击屏幕继续";
    public const string Text_TouchSkillButton = "点击右下角技能按钮";


    public const string Text_FunctionNotOpen = "功能未开启,敬请期待.";

    public const string Text_EarnItem = "获得道具:";
    public const string Text_EarnNonItem = "未中奖.";

    /// 短信扣费提示文本
    public const string Text_Message = "短信扣费文本信息界面";


    public const string Text_OverMission = "该等级任务已经全部完成";
    public const string Text_ErrorData = "error";

    public const string Text_Money = "金钱";

    /// 去解锁
    public const string Text_UnlockRole = "去解锁";
    /// 新宝贝儿
    public const string Text_BaseName = "新宝贝儿";
    /// 钻石
    public const string Text_ZuanShi = "钻石";
    /// 你的钻石数量不足
    public const string Text_ZuanShiNotEnough = "您的钻石不足\n是否进入商城购买";
    /// 兑换码需要在线才能使用
    public const string Text_DuiHuanMaNet = "兑换码需要在联网状态使用";
    /// 兑换码已使用过
    public const string Text_DuiHuanMaHasUsed = "兑换码已使用";

    public const string Text_Earn = "获得:";
    public const string Text_Confirm = "确定";
    public const string Text_Cancel = "取消";

    public const string Text_Message_Weapon_FullLevel = "是否直接升到满级";

    public const string Text_Message_BuyRole = "您没有达到解锁冲客的条件\n是否直接购买";
    /// <summary>
    /// [ff0000] starts red text and [-] ends it, so only the price is coloured.
    /// </summary>
    public const string Text_Message_DaoJu_Once = "需[ff0000]2元[-]确定购买?";
    public const string Text_Message_MissionOk = "跳过本任务需[ff0000]2元[-]\n确定购买?";
    /// <summary>
    /// Uses the same markup with 00ff00, opened and closed twice so that both the price and the
    /// amount are green.
    /// </summary>
    public const string Text_JinBi_5000 = "是否[00ff00]2元[-]购买[00ff00]5000金币[-]";
    public const string Text_QuitGame = "是否退出游戏？";
    public const string Text_QuitToMenu = "是否返回主页？";

    public const string Text_LoginFailed = "登陆失败,请重新登陆";
    public const string Text_GetPayInfoFailed = "无法获取支付信息，请稍后再试";
    public const string Text_PayFailed = "支付失败";
    public const string Text_PayNeedLogin = "登陆后才能进行支付";
    public const string Text_GetUserInfoError = "获取用户数据失败";
    public const string Text_HappyEndlessNeedLogin = "登陆后才能进入欢乐无尽模式，是否登陆？";
    public const string Text_ConnectTimeOut = "连接服务器超时，请稍后再试";
    public const string Text_PayYanZhengFailed = "支付结果验证失败";
    public const string Text_GetDataFailed = "获取数据失败，请稍后再试";
    public const string Text_CannotConnectServer = "无法连接服务器，请稍后再试";

    public const string Text_InputAllInfo = "请填写完整信息";
    public const string Text_UploadSuccess = "数据上传成功";
    public const string Text_UploadFailed = "数据上传失败";
    public const string Text_UploadAgain = "数据上传失败\n是否重新上传？";

    /// "兑换失败欢乐点不足"
    public const string Text_DuiHuanFailed_NotEnought = "兑换失败\n欢乐点不足";
    /// 兑换失败 未到刷新时间
    public const string Text_DuiHuanFailed_WaitTime = "兑换失败\n未到刷新时间";
    /// 兑换失败该物品只能兑换一次已经兑换过了
    public const string Text_DuiHuanFailed_HaveItem = "兑换失败\n该物品只能兑换一次\n您已经兑换过了";
    /// 兑换失败
    public const string Text_DuiHuanFailed = "兑换失败";
    /// 兑换失败物品已售罄请等待刷新
    public const string Text_DuiHuanFailed_NumNotEnought = "兑换失败\n物品已售罄，请等待刷新";
    public const string Text_EnterNumNotEnought = "今日次数已用完";
    public const string Text_ItemNumNotEnought = "道具数量不足";
    public const string Text_DataHasUpload = "数据已上传";
    public const string Text_HuoDongNotOpen = "活动已关闭";

    public const string Text_EndlessDataWrong = "您的游戏速度异常\n无法上传数据！";
    public const string Text_LostEndlessData = "是否返回主页？\n退出将[ff0000]丢失本局数据";

    /// <summary>
    /// Entry 0 is empty so that indices 1 to 3 can be used directly; index 2 gives the armour text.
    /// </summary>
    public static string[] Text_Weapon_MiaoShu = { "", "升级武器可以提高技能的威力", "升级铠甲可以提高斗士的初始血量", "升级战靴可以提高斗士的怒气恢复" };
    /// <summary>
    /// Read by position: index 0 is 金币 and 1 is 钻石, while entries 7 and 8 end in \n so more text
    /// can follow on a new line. Reordering the array changes the text every caller gets.
    /// </summary>
    public static string[] textPublic = new string[] { "金币", "钻石", "人民币", "购买", "需要花费", "是否确定购买", "获得道具: ", "您的金币不足\n", "您的钻石不足\n" };





    /// <summary>
    /// Has the same value as Text_TouchScreen, but the two are separate constants, so changing one
    /// leaves the other as it is.
    /// </summary>
    public const string Text_Teach_DJJX = "点击屏幕继续";
    public const string Text_Teach_SYXYSH = "点击使用幸运守护";
    public const string Text_Teach_SFJN = "双击屏幕释放技能";

    /// 跑马灯上的公告文本
    public static string[] arrGongGao = new string[] 

    {
       "[00ffff]全新[FF0000]手势模式[-]，打造跑酷新纪元[-]",               
       "[00ffff]新增分支关卡[-]",                   
       "[00ffff]新增7关主线关卡，12关分支关卡[-]",      
       "[00ffff]新增属性系统，升级属性，全部角色有效[-]",   
       "[00ffff]新增关卡计时模式，需要在限定时间内到达终点[-]",   
       "[00ffff]新增星级奖励系统[-]",                   
       "[00ffff]排行榜由距离排行调整为积分排行[-]",     
       "[00ffff]全面调整游戏画面，畅享非凡的style！[-]",  
       "[00ffff]调整登陆奖励，[FF0000]次日登陆送嘻哈男孩[-][-]",          
       "[00ffff]调整教学流程[-]",
       "[00ffff]增加寻宝模式奖励[-]",     
    };
    //**************************************** 数字转换
    public static string[] arrNumName_a = new string[] { "0_a", "1_a", "2_a", "3_a", "4_a", "5_a", "6_a", "7_a", "8_a", "9_a" };

    #region 加载情况提示
    /// <summary>
    /// Every entry is one standalone tip sentence; entries do not depend on each other's order.
    /// </summary>
    public static string[] arrLoadingInfo = new string[] { "使用技能可以增加游戏人物速度", "一键满级不受任何限制干嘛不点", "想要跑得更快，就要升级速度属性", "升级角色用一键满级比较值"   
    ,"合理使用技能可以增加游戏乐趣", "当发觉速度不足时可以给升级技能冷却", "偷偷告诉你，没有最强的冲客", "寻宝模式通关可以直接获得付费道具", "无尽模式可以获得大量金钱奖励",
      "可以通过双击屏幕释放技能", "关卡内游戏时间越短评星越高", "点击感叹号可以查看人物属性", "无尽模式排行榜会定期发放奖励", "乐小白非常适合无尽模式","记忆模式有了理工男，妈妈再也不用担心我的学习", 
      "冒死告诉你们：下一个新冲客拥有多段冲刺"};
    #endregion

    public const string Text_Info_NoPayChannel = "暂时无法支付,请稍后再试.";

    /// <summary>
    /// 寻宝关卡--关卡名称索引
    /// </summary>
    public const string Text_XunBaoStage_Start = "Xunbao_";


    /// <summary>
    /// 寻宝关卡--手势模式
    /// </summary>
    public const string Text_GestureStage = "Stage_Gesture";

    // **************************** 无尽模式显示道具名称

    public static string[,] arrItemText_Endless;

}

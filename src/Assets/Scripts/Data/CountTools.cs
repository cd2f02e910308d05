/*
 * Static wrappers that turn game events into Umeng GA analytics calls. Stage numbers become
 * "Stage_"+number level names, enum values are sent by their names, and multi-field events are
 * packed into string dictionaries. Nothing is stored, and each method makes one GA call except
 * UM_Pay, which makes two.
 */
using System.Collections.Generic;
using dradevan.Item;
using Umeng;

/// <summary>
/// 友盟统计的封装: 关卡, 购买, 使用道具, 奖励, 支付与事件都交给 Umeng.GA
/// </summary>
public class CountTools
{
    public enum Enum_BuyType
    {
        升级冲客,
        解锁冲客,
        跳过任务,
    }

    public enum Enum_UM_EventID
    {
        Event_QuitStage,
        Event_RestartStage,
    }

    #region 关卡 (-1 为离开关卡回到菜单)
    public static void UM_StageStart(int stage)
    {
        // Stage 3 becomes "Stage_3" and leaving to the menu (-1) becomes "Stage_-1". Start, Finish
        // and Fail must pass the same number to pair up.
        GA.StartLevel("Stage_" + stage);
    }

    public static void UM_StageFinish(int stage)
    {
        GA.FinishLevel("Stage_" + stage);
    }

    public static void UM_StageFail(int stage)
    {
        GA.FailLevel("Stage_" + stage);
    }
    #endregion

    #region 虚拟币与道具
    public static void UM_Buy(Enum_BuyType type, int amount, int price)
    {
        // The enum member's name, such as 升级冲客, is the item name sent to GA.
        GA.Buy(type.ToString(), amount, price);
    }

    public static void UM_UseItem(Enum_ItemID id, int amount, int price = 0)
    {
        // price defaults to 0 for items used at no cost.
        GA.Use(id.ToString(), amount, price);
    }

    /// <summary> 获得钻石/金币奖励 </summary>
    public static void UM_EarnCoin(int coin, GA.BonusSource source)
    {
        GA.Bonus(coin, source);
    }

    public static void UM_OtherJiangLi(Enum_ItemID id, int amount, int price, GA.BonusSource source)
    {
        GA.Bonus(id.ToString(), amount, price, source);
    }

    /// <summary> 真实支付: 计费点, 人民币, 支付渠道(GA.PaySource), 得到的虚拟币 </summary>
    public static void UM_Pay(SomeCode.Enum_PayCodeType payCode, int rmb, int source, int coin)
    {
        // source is cast straight to GA.PaySource, so it must be one of that enum's values. The
        // pay code name is then sent as a separate "Pay" event.
        GA.Pay(rmb, (GA.PaySource)source, coin);
        GA.Event("Pay", payCode.ToString());
    }
    #endregion

    #region 事件
    public static void UM_Event_QuitStage(Enum_UM_EventID eventID)
    {
        // Reads ConstValue.iStageIndex at call time rather than taking a parameter, so it must run
        // before the stage index changes.
        GA.Event(eventID.ToString(), "Stage_" + dradevan.Tools.ConstValue.iStageIndex);
    }

    public static void UM_Event_Revive(bool isRevive, int chongkeLevel)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // Bool values are sent as "True" or "False".
        dic["revive"] = isRevive.ToString();
        dic["level"] = chongkeLevel.ToString();
        GA.Event("Event_Revive", dic);
    }

    public static void UM_Event_UseSkill(int count, int type)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["count"] = count.ToString();
        dic["type"] = type.ToString();
        GA.Event("Event_UseSkill", dic);
    }

    public static void UM_Event_HeroDead(bool isArmor, string form, int level, bool isSkillBuff, bool isSpeedUp, bool isTimeLimited, string reason)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic["armor"] = isArmor.ToString();
        dic["form"] = form;
        dic["level"] = level.ToString();
        dic["skill"] = isSkillBuff.ToString();
        dic["speedUp"] = isSpeedUp.ToString();
        dic["timeLimited"] = isTimeLimited.ToString();
        // form and reason are sent as given; the other values are converted with ToString.
        dic["reason"] = reason;
        GA.Event("Event_HeroDead", dic);
    }
    #endregion
}

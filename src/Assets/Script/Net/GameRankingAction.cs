/*
 * Defines one GameAction subclass per ranking or happy-endless request. Each SendParameter writes
 * named fields to a NetWriter. Some values come from PlayerPrefs and game state, and the rest come
 * from the caller's param list in a fixed positional order. Each DecodePackage reads the reply
 * body into the matching type from GameRanking.Pack. The stored UserID links the requests:
 * Action1000 saves the id the reply carries, and Action1000, 1001 and 1004 send it back, with -1
 * sent before any id has been saved.
 */
using System;
using System.Collections.Generic;
using GameRanking;
using GameRanking.Pack;
using UnityEngine;

// 协议：按调用方填入 getParamLst() 的顺序写出请求参数，并把返回体读成对应的 Response 包

// 提交名字和无尽最高成绩；服务器分配的 UserID 存到本地
public class Action1000 : GameAction
{
    protected override void SendParameter(NetWriter writer, List<object> param)
    {
        // Ignores param entirely. The name and the endless high score come from game state.
        writer.writeInt32("UserID", PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyUserID.ToString(), -1));
        writer.writeString("UserName", dradevan.Tools.ConstValue.strPlayerName);
        writer.writeInt32("Score", GodBLL.HighMeter);
    }

    protected override object DecodePackage(NetReader reader)
    {
        ResponsePack pack = reader.Read<ResponsePack>();
        // The error text arrives in the package head, not the body, so it is copied onto the pack
        // here.
        pack.ErrorInfo = reader.Head.ErrorInfo;
        // Overwrites the stored id with whatever the reply carries. It saves at once so that later
        // requests in this run send the new id.
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyUserID.ToString(), pack.UserID);
        PlayerPrefs.Save();
        return pack;
    }
}

// 排行榜
public class Action1001 : GameAction
{
    protected override void SendParameter(NetWriter writer, List<object> param)
    {
        writer.writeInt32("UserID", PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyUserID.ToString(), -1));
    }

    protected override object DecodePackage(NetReader reader) { return reader.Read<Response1001Pack>(); }
}

// 活动配置（configNet）
public class Action1002 : GameAction
{
    protected override void SendParameter(NetWriter writer, List<object> param) { }

    /// <summary>
    /// The body is read as a plain list of config entries rather than a response pack.
    /// </summary>
    protected override object DecodePackage(NetReader reader) { return reader.Read<List<configNet.ConfigData>>(); }
}

// 排行奖励 (类型 0) / 补偿 (类型 2)：参数 类型或上次的 actionID, 状态
public class Action1004 : GameAction
{
    protected override void SendParameter(NetWriter writer, List<object> param)
    {
        writer.writeInt32("UserID", PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyUserID.ToString(), -1));
        // param needs at least two entries. Convert.ToInt32 accepts boxed numbers or numeric
        // strings and throws on values it cannot convert.
        writer.writeInt32("Type", Convert.ToInt32(param[0]));
        writer.writeInt32("Status", Convert.ToInt32(param[1]));
    }

    protected override object DecodePackage(NetReader reader) { return reader.Read<Response1004Pack>(); }
}

// 欢乐无尽数据：UserID, 是否要拥有物品, 渠道, 字符串UserID
public class Action1007 : GameAction
{
    protected override void SendParameter(NetWriter writer, List<object> param)
    {
        HappyUser(writer, param, 2);
        // The second entry is the has-items flag; a bool converts to 1 or 0.
        writer.writeInt32("HaveItems", Convert.ToInt32(param[1]));
    }

    protected override object DecodePackage(NetReader reader) { return reader.Read<Response1007Pack>(); }

    // 欢乐无尽各协议共有的参数：第一个是 UserID，最后两个是渠道和字符串 UserID
    public static void HappyUser(NetWriter writer, List<object> param, int channelIndex)
    {
        // channelIndex is where the channel sits in param, and the string UserID sits right after
        // it. For Action1008 the list is UserID, point, rate, distance, index, channel, string id,
        // so channelIndex is 5 and index 6 is the last entry read.
        writer.writeString("UserID", Convert.ToString(param[0]));
        writer.writeString("Channel", Convert.ToString(param[channelIndex]));
        writer.writeString("StrUserID", Convert.ToString(param[channelIndex + 1]));
    }
}

// 上传欢乐点：UserID, 欢乐点, 倍数*100, 距离, 验证序号, 渠道, 字符串UserID
public class Action1008 : GameAction
{
    protected override void SendParameter(NetWriter writer, List<object> param)
    {
        Action1007.HappyUser(writer, param, 5);
        writer.writeInt32("Point", Convert.ToInt32(param[1]));
        // Rate is the multiplier times 100, so a 1.5 multiplier is sent as 150.
        writer.writeInt32("Rate", Convert.ToInt32(param[2]));
        writer.writeInt32("Distance", Convert.ToInt32(param[3]));
        writer.writeInt32("Index", Convert.ToInt32(param[4]));
    }

    protected override object DecodePackage(NetReader reader) { return reader.Read<Response1008Pack>(); }
}

// 兑换奖品：UserID, 物品ID, 渠道, 字符串UserID
public class Action1009 : GameAction
{
    protected override void SendParameter(NetWriter writer, List<object> param)
    {
        Action1007.HappyUser(writer, param, 2);
        // The item id comes second, between UserID and the channel.
        writer.writeInt32("ItemID", Convert.ToInt32(param[1]));
    }

    protected override object DecodePackage(NetReader reader) { return reader.Read<Response1009Pack>(); }
}

// 使用物品/次数：UserID, 类型, 渠道, 字符串UserID
public class Action1010 : GameAction
{
    protected override void SendParameter(NetWriter writer, List<object> param)
    {
        Action1007.HappyUser(writer, param, 2);
        writer.writeInt32("OptType", Convert.ToInt32(param[1]));
    }

    protected override object DecodePackage(NetReader reader) { return reader.Read<Response1010Pack>(); }
}

// 领奖联系信息：UserID, 操作, 姓名, 电话, 地址, 渠道, 字符串UserID
public class Action1011 : GameAction
{
    protected override void SendParameter(NetWriter writer, List<object> param)
    {
        Action1007.HappyUser(writer, param, 5);
        writer.writeInt32("OptType", Convert.ToInt32(param[1]));
        writer.writeString("RealName", Convert.ToString(param[2]));
        writer.writeString("PhoneNum", Convert.ToString(param[3]));
        writer.writeString("Address", Convert.ToString(param[4]));
    }

    protected override object DecodePackage(NetReader reader) { return reader.Read<Response1011Pack>(); }
}

// 奖品列表：UserID, 渠道, 字符串UserID
public class Action1012 : GameAction
{
    /// <summary>
    /// Sends only the shared fields, so channelIndex is 1 and param holds UserID, channel and
    /// string id.
    /// </summary>
    protected override void SendParameter(NetWriter writer, List<object> param) { Action1007.HappyUser(writer, param, 1); }

    protected override object DecodePackage(NetReader reader) { return reader.Read<Response1012Pack>(); }
}

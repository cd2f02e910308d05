using System;

/// <summary>
/// 计费点: 每个计费点的名字(中文, 也是礼包表里的名字)和价格(元). 支付走 PayALL → AndroidManager.Pay
/// </summary>
public static class SomeCode
{
    public enum Enum_PayCodeType
    {
        None,
        冲客满级, 道具满级, 能量瓶, 复活大礼包, 冲关大礼包, 购买道具, 终极冲客, 冠军冲客,
        体验礼包, 理工男礼包, 挑战大礼包, 碎片礼包, 钻石500, 钻石600, 钻石1800, 钻石3000,
        新手礼包, 全明星冲客, 超值大礼包, 欢乐点7000, 欢乐复活, 欢乐复活礼包,
        优惠冲客, 优惠礼包, 属性满级, 新手特惠, 福利礼包, 终极大礼包, 金币5000,
    }

    /// <summary>
    /// 价格(元), 按 Enum_PayCodeType 的顺序. 界面上写明的: 冲客满级12, 终极冲客6/冠军冲客8 (解锁6元/8元), 购买道具2,
    /// 钻石500/600/1800/3000 = 2/6/18/30 (GodBLL.ShangCheng_ZuanShi_Data), 欢乐点7000 25, 金币5000 2, 体验礼包1 (非电信显示0.1);
    /// 其余的礼包价格文件里没有写, 按同类定的.
    /// </summary>
    public static readonly int[] arrRMB = {
        0,
        12, 10, 2, 6, 10, 2, 6, 8,
        1, 6, 10, 6, 2, 6, 18, 30,
        1, 20, 20, 25, 2, 6,
        10, 10, 12, 1, 10, 30, 2,
    };

    /// <summary> 能用 PayALL.Pay_New_Give_LiBao 付钱并发放礼包的计费点 </summary>
    static readonly Enum_PayCodeType[] arrLiBao = {
        Enum_PayCodeType.复活大礼包, Enum_PayCodeType.冲关大礼包, Enum_PayCodeType.体验礼包, Enum_PayCodeType.理工男礼包,
        Enum_PayCodeType.挑战大礼包, Enum_PayCodeType.碎片礼包, Enum_PayCodeType.新手礼包, Enum_PayCodeType.全明星冲客,
        Enum_PayCodeType.超值大礼包, Enum_PayCodeType.欢乐复活礼包, Enum_PayCodeType.优惠礼包, Enum_PayCodeType.新手特惠,
        Enum_PayCodeType.福利礼包, Enum_PayCodeType.终极大礼包,
    };

    public static int GetPrice(Enum_PayCodeType code)
    {
        return arrRMB[(int)code];
    }

    /// <summary> 中文名 → 计费点, 不是计费点的名字(别的礼包)得到 None </summary>
    public static Enum_PayCodeType StringCN_To_Enum(string strCN)
    {
        Enum_PayCodeType code;
        if (!string.IsNullOrEmpty(strCN) && Enum.IsDefined(typeof(Enum_PayCodeType), strCN) && Enum.TryParse(strCN, out code))
        {
            return code;
        }
        return Enum_PayCodeType.None;
    }

    public static bool is_SomeCode_in_LiBao(Enum_PayCodeType code)
    {
        return Array.IndexOf(arrLiBao, code) >= 0;
    }
}

/*
 * Lists payment identifiers in a single enum split into three numeric bands. The named entries
 * count up implicitly from 0 to 21, a second group starts at 100, and a third starts at 1000.
 * Inserting an entry inside the first band shifts every later entry of that band, while the
 * explicitly numbered bands keep their values.
 */
namespace dradevan.productions
{
    public enum Enum_PayID
    {
        冲客满级,
        道具满级,
        能量瓶,
        复活大礼包,
        冲关大礼包,
        购买道具,
        终极冲客,
        冠军冲客,
        体验礼包,
        理工男礼包,
        挑战大礼包,
        碎片礼包,
        钻石500,
        钻石600,
        钻石1800,
        钻石3000,
        新手礼包,
        全明星冲客,
        超值大礼包,
        欢乐点7000,
        欢乐复活,
        欢乐复活礼包,

        #region 计费点A 小额
        /// <summary>
        /// 主要计费点（A计费点）
        /// </summary>
        appstore_id = 100,

        com_dradevan_nsns_60 = 101,
        com_dradevan_nsns_180 = 102,
        com_dradevan_nsns_360 = 103,
        com_dradevan_nsns_600 = 104,
        com_dradevan_nsns_1280 = 105,

        /// <summary>
        /// 紧急计费点，该计费点主要用于应对当前计费点不可用情况下的紧急切换。
        /// </summary>
        item_guard = 1000,

        com_dradevan_qmzj_jb_10 = 1001,
        com_dradevan_qmzj_jb_20 = 1002,
        com_dradevan_qmzj_jb_40 = 1003,
        com_dradevan_qmzj_jb_100 = 1004,
        com_dradevan_qmzj_jb_400 = 1005,
        #endregion
    }
}

/*
 * Hands out random names from a fixed pool, each index at most once, for filling leaderboard rows.
 * Init must run first because it sizes bSelected to the pool. GetName then turns the index picked
 * by GetNewName into a name.
 */
using System;

using UnityEngine;
using dradevan.Tools;

public class PaiHangName
{
    public string[] strPlayerName = { "SPED米", "Np猫眼", "Doren雪", "追风", "RMB双舞", "小宝", "步风云", "LOT夜枫", "De胖子", "Fun碎紫"
                           , "噬U夜", "凌迟", "yang颖o", "雨之吻", "唐朝熊猫", "飞雪", "弥纳娜亚", "Doreen", "圣帝蓝毒", "灵U法师"
                           , "唐朝S"
                           , "Sexy", "AT肆虐", "炽火晴天", "灵US姬", "永毅叶红", "En孤傲", "Dor星辰", "SPD豆豆", "阿尔卡多", "Do初雪"
                           , "狂狂"
                           , "楼罗", "Dor佲", "团子", "舞小俊", "樂容容", "情e依依", "S媚D", "随心狂", "琪琪GL", "炽火眼泪", "SPE圣诞"
                           , "踏雪随风"
                           , "十字军", "冰净", "Rank碎月", "Fun约瑟", "决战坏ki", "天下", "虎妹K", "Sa月II", "熙诺", "表哥", "CY红月", "寨根"
                           , "炽黑炭"
                           , "众男爵", "吉安娜", "hhke", "OKJ", "小猫崽子", "完美z", "灵U舞动", "疾风", "adw", "战士", "葬礼", "飞机射箭"
                           , "眯雷睨亚"
                           , "九州残疯", "众MJ", "冰羽龙", "文森特", "哈了哈", "U无风", "芝麻乃", "火王", "LO月夜", "小猪OP", "鬼冢刃"
                           , "蓝颜祸水"
                           , "白梅", "蔚蓝凰琊", "YS刀Y", "军ren", "风中舞", "DG战歌", "唐朝新星", "决战凡猪", "左手皇牌", "DG零七"
                           , "tgnds"
                           , "灵U潇牛", "通无影", "COLAN", "暗颖", "AYUKIMI", "名字够帅", "Den狂风", "泛海心", "挂挂", "glas嘉嘉"
                           , "星之翼"
                           , "D帝零五", "若之尘", "战烈焰", "众阿龙", "梦子佩", "帝国火烈", "Dn啊飞", "天籁De", "Ko绝杀", "希伊斯"
                           , "天使烧香"
                           , "众子夜", "小白", "opyb", "大能猫", "目舜", "打老虎", "baodaw", "ci暴风雪", "Np炫耀", "Yaakov"
                           , "LOT萧宣"
                           , "艾丫丫", "九州少辉", "狂贼X", "lost曦曜", "鲁鲁修", "喜悦", "炽火死命", "大力士", "天阙天使", "TEEM"
                           , "灵U米米"
                           , "許仙", "门徒", "天心", "jkjkjk", "asasa", "右手佛陀", "冰焱", "asdfg", "蝶舞淡啦", "DK殇", "深蓝伯爵"
                           , "子弹"
                           , "风过无痕", "DH瞬间", "asasas", "苹果", "Loc泪印", "天V绝恋", "胖哥哥", "FYHN", "dsaxz", "mjhui"
                           , "靡靡WO"
                           , "更健康", "嫣雨尘絮", "钉子户", "筱唧", "SPED小", "布衣", "生命光辉", "飘荡KI", "守护KOK", "黑小猪"
                           , "蔚蓝Da"
                           , "幻月爱娜", "拉拉密", "宝丫", "AT琉萤", "oafhe", "麦克斯", "xhte", "njkm", "rtop", "伴我同行", "STONE"
                           , "九州化身"
                           , "DOD奔奔", "永恒霸刀", "偑褚", "珈蓝孤寂", "樱桃", "悠久之翼", "影子", "颓废kok", "唐朝寻卡", "yhnkol"
                           , "仙度俪娜"
                           , "DoD流胭", "DG清凨", "LOVE科", "天阙幻境", "吞吞王", "沐风" };

    /// <summary>
    /// Allocated only by Init, so GetNewName before Init dereferences a null array.
    /// </summary>
    public bool[] bSelected;    // 神奇,默认为false. 

    /// <summary>
    /// Pool size set by Init; -1 before.
    /// </summary>
    private int iSize = -1;
    public void Init()
    {
        iSize = strPlayerName.Length;
        bSelected = new bool[iSize];
    }

    /// <summary>
    /// 获得一个随机玩家名字
    /// </summary>
    /// <returns></returns>
    public string GetName()
    {
        return strPlayerName[GetNewName()];
    }

    public int GetNewName()
    {
        // Unity's integer Range excludes the upper bound, so the first pick lies from 1 to iSize -
        // 1 and is never index 0.
        int iRand = UnityEngine.Random.Range(1, iSize);
        // An untaken first pick is used as is, even if it equals the player's name. A taken one is
        // replaced by walking toward the middle: from the upper half downward, from the lower half
        // upward, skipping taken names and the player's own name. With 200 names, a taken 150
        // tries 149, then 148, and so on.
        if (bSelected[iRand])
        {
            if (iRand > iSize / 2)      // high
            {
                iRand--;
                for (; (bSelected[iRand]) || (strPlayerName[iRand] == ConstValue.strPlayerName); iRand--)
                {
                    ;
                }
            }
            else      // low
            {
                iRand++;
                for (; (bSelected[iRand]) || (strPlayerName[iRand] == ConstValue.strPlayerName); iRand++)
                {
                    ;
                }
            }
        }

        // Marks the chosen index so later calls skip it.
        bSelected[iRand] = true;
        return iRand;
    }
}

/*
 * Holds one activity's configuration as a row of strings and resolves random item drops for
 * activity stages. The enums name the column positions inside strStageStarData for the different
 * table layouts. ParseActivityData must run before GetActivityDropID; it reads the stage mode and
 * splits the '*'-separated drop IDs and chances into arrActivityDrop. GetActivityDropID then draws
 * a weighted random item, but only when the current stage mode matches this activity.
 */
using UnityEngine;
using dradevan.Tools;
/// <summary>
/// 页面为 2 列
/// 第1列 配置表 中获取到 文字描述 及领取情况
/// 第2列 后台获取 打开页面----两列，已经全部领取过了的活动不显示----
/// </summary>
public class Active_Data_Node
{
    public Enum_Active_Finished enum_Active_Finished;

    /// <summary>
    /// 第一点： 0 活动ID 1 活动类型  2 类型说明 3 活动期限 4 活动名称 5 图标ICON 
    /// 第二点： 6 完成内容说明  7完成需求UI显示 8 需求数量 
    ///          9 奖励道具 图标数量 10 奖励金币 11 是否有金币---本活动 用到的  45-78
    /// </summary>
    public string[] strStageStarData;

	public int TypeActive;

    //原来模式 掉落的活动道具
    private int[,] arrActivityDrop;
	//活动 关卡 范围 枚举值 2 3 
	public Enum_StageMode enumActivityDropMode;

    public Active_Data_Node()
	{ 

	}

    /// <summary>
    /// 解析活动关卡道具掉落表格
    /// </summary>
    public void ParseActivityData()
    {
        // Enum.Parse throws if the 关卡模式 column is not an Enum_StageMode name.
        this.enumActivityDropMode = (Enum_StageMode)System.Enum.Parse(typeof(Enum_StageMode),
                                                                        this.strStageStarData[(int)Enum_Active_Data_Index_Drop.关卡模式]);
        string[] arrDropID = this.strStageStarData[(int)Enum_Active_Data_Index_Drop.掉落道具].Split('*');
        string[] arrDropProb = this.strStageStarData[(int)Enum_Active_Data_Index_Drop.掉落几率].Split('*');
        // The size comes from the ID list. The chance list must have at least as many entries, or
        // the loop reads past its end, and each entry must parse as an integer.
        this.arrActivityDrop = new int[2, arrDropID.Length];
        int i = 0;
        for (i = 0; i < arrDropID.Length; i++)
        {
            this.arrActivityDrop[0, i] = int.Parse(arrDropProb[i]);
            this.arrActivityDrop[1, i] = int.Parse(arrDropID[i]);
        }

    }

    public int GetActivityDropID()
    {
        // A mismatched stage mode skips the draw, and the method returns 0.
        if (ConstValue.attrStageMode == this.enumActivityDropMode)
        {
            // 生成打乱 索引列表
            int forLength = this.arrActivityDrop.GetLength(1);
            int i = 0, t = 0, k = 0;
            int[] arrIndex = new int[forLength];
            for (i = 0; i < arrIndex.Length; i++)
            {
                arrIndex[i] = i;
            }
            // A Fisher–Yates-style shuffle that swaps each position, from the end, with an index
            // picked by ConstTools.RandomExceptMax(0, i), so ties between items do not always
            // favour the same column.
            for (i = arrIndex.Length - 1; i > 0; i--)
            {
                t = ConstTools.RandomExceptMax(0, i);
                k = arrIndex[t];
                arrIndex[t] = arrIndex[i];
                arrIndex[i] = k;
            }
            string s = string.Empty;
            for (i = 0; i < arrIndex.Length; i++)
            {
                s = s + arrIndex[i] + " ";
            }
            // 生成随机数
            int num = ConstTools.RandomInRange(0, 100);
            ConstTools.LogError("random num " + num);
            int temp = 0;
            // 遍历道具表 看落在哪个范围内
            for (i = 0; i < forLength; i++)
            {
                // Example: chances 30 and 50 in shuffled order [1, 0] with a roll of 40. Column 1
                // adds 50, 40 <= 50, so column 1's item is returned. A roll above the total of all
                // chances falls through and returns 0.
                temp += this.arrActivityDrop[0, arrIndex[i]];
                if (num <= temp)
                {
                    return this.arrActivityDrop[1, arrIndex[i]];
                }
            }
        }
        return 0;
    }
    #region 枚举

    /// <summary>
    /// 活动类型
    /// </summary>
    public enum Enum_Active_Data_Index
    {
        活动ID = 0, 活动类型 = 1, 类型说明 = 2, 活动期限 = 3, 活动名称 = 4, 图标ICON = 5,
        完成内容说明 = 6, 完成需求UI显示 = 7, 需求数量 = 8, 奖励道具 = 9, 奖励金币 = 10,
        长度数量 = 11
    }
    /// <summary>
    /// 活动掉落
    /// </summary>
    public enum Enum_Active_Data_Index_Drop
    {
        起始时间=0,截至时间 = 1, 关卡模式 = 2, 掉落道具 = 3, 掉落几率 = 4,
        长度数量 = 5
    }

    public enum Enum_Active_Data_ZhuanPan
    {
        转盘宝箱ID = 0, 对应宝箱特效等级 = 1, 抽选宝箱概率 = 2, 宝箱内道具组 = 3, 对应权重 = 4,道具枚举=5,
        长度数量 = 6
    }

    public enum Enum_Active_Finished
    {
        None,进行中, 完成未领取, 已领取,已经过期,
        长度数量
    }
    #endregion
}

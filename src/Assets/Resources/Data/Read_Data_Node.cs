/*
 * Holds one row of table text and turns its stage mode, item list and weight list into a weighted
 * random drop. ParseGemData must run before GetGemDropID, because GetGemDropID reads the grid that
 * ParseGemData builds, and it rolls only when the current stage mode matches this row's mode. The
 * nested enums name column positions, and each ends with a member whose value equals the number of
 * members before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dradevan.Tools;

public class Read_Data_Node
{
  /// <summary>
  /// Raw fields as ParseGemData reads them: index 0 is an Enum_StageMode name, and indexes 1 and 2
  /// are '*'-separated lists of drop IDs and their matching weights.
  /// </summary>
  public string[] strStageStarData;

  public object[] arrObject;

  public Enum_StageMode enumGemDropMode;

  /// <summary>
  /// Row 0 holds the weights and row 1 holds the drop ID in the same column.
  /// </summary>
  private int[,] arrGemDrop;

  public DaoJu_Node_33 daoJu_Node_33;

  public void InitObjectArray(int len)
  {
    this.arrObject = new object[len];
  }

  public void ParseGemData()
  {
    // Enum.Parse throws if the text is neither a member name nor a number of Enum_StageMode.
    this.enumGemDropMode = (Enum_StageMode) Enum.Parse(typeof (Enum_StageMode), this.strStageStarData[0]);
    string[] strArray1 = this.strStageStarData[1].Split('*');
    string[] strArray2 = this.strStageStarData[2].Split('*');
    // The ID list sets the column count, so the weight list must have at least as many entries,
    // and int.Parse throws on any entry that is not a number.
    this.arrGemDrop = new int[2, ((IEnumerable<string>) strArray1).Count<string>()];
    for (int index = 0; index < ((IEnumerable<string>) strArray1).Count<string>(); ++index)
    {
      this.arrGemDrop[0, index] = int.Parse(strArray2[index]);
      this.arrGemDrop[1, index] = int.Parse(strArray1[index]);
    }
  }

  public int GetGemDropID()
  {
    // A row built for another stage mode gives no drop.
    if (ConstValue.attrStageMode != this.enumGemDropMode)
      return 0;
    int num1 = ConstTools.RandomInRange(0, 100);
    ConstTools.LogError("random num " + (object) num1);
    // Running total of weights, e.g. with weights 30*50 and IDs 7*9 a roll of 20 returns 7, a roll
    // of 60 returns 9 because 30+50=80, and a roll of 90 passes both.
    int num2 = 0;
    int length = this.arrGemDrop.GetLength(1);
    for (int index = 0; index < length; ++index)
    {
      num2 += this.arrGemDrop[0, index];
      if (num1 <= num2)
        return this.arrGemDrop[1, index];
    }
    // 0 also stands for "no drop" when the roll exceeds the weight total.
    return 0;
  }

  /// <summary>
  /// Column order of the drop fields, matching the three indexes ParseGemData reads.
  /// </summary>
  public enum Enum_Active_Data_Index_Drop
  {
    关卡模式,
    掉落道具,
    掉落几率,
    长度数量,
  }

  public enum Enum_Common_Type
  {
    ID,
    属性名称,
    属性描述,
    解锁星级,
    图标,
    初始,
    每级增加,
    总等级,
    升级价格,
    货币类型,
    一键满级钻石价格,
    长度数量,
  }

  public enum Enum_HappyEndlessExpand_Data
  {
    剩余数量,
    刷新时间,
    UI状态,
    Length,
  }

  public enum Enum_HuanLeShangCheng_Data
  {
    物品ID,
    道具名称,
    图标背景,
    游戏中说明,
    游戏内飘字,
    枚举名称,
    道具兑换点数,
    道具限制类型,
    道具限制,
    是否售卖,
    是否重复购买,
    长度数量,
  }

  public enum Enum_JiFenGuiZe_Data
  {
    积分名次,
    钻石奖励,
    积分奖励,
    长度数量,
  }

  public enum Enum_ShangCheng_Data_Index
  {
    道具ID,
    道具中文名字,
    是否出售,
    长度数量,
  }

  public enum Enum_ShangCheng_RMB_Data
  {
    道具名称,
    优先级索引,
    道具ID,
    道具数量,
    优惠加成,
    货币类型,
    道具价格,
    是否售卖,
    长度数量,
  }

  public enum Enum_Shop_Game_Data_Index
  {
    道具名称,
    优先级索引,
    道具ID,
    道具数量,
    优惠图标,
    货币类型,
    道具价格,
    出售不出售,
    长度数量,
  }

  public enum Enum_Skill_Type
  {
    id,
    技能名称,
    数值描述,
    效果描述,
    技能初始数值,
    技能升级效果,
    技能满级效果,
    技能图标,
    长度数量,
  }

  public enum Enum_StarOpen_Type
  {
    ID,
    开启提示星级,
    完成星级,
    功能,
    功能介绍,
    功能图标,
    奖励道具,
    数量,
    长度数量,
  }

  public enum Enum_TipsContent_Type
  {
    内容ID,
    文字内容,
    后续关联属性,
    长度数量,
  }

  public enum Enum_Tips_Type
  {
    ID,
    触发类型,
    触发条件,
    提示内容,
    相应出现概率,
    提示总次数,
    提示锚点,
    相对位置,
    长度数量,
  }
}

/*
 * Turns string tables from TableReader into game data stored on GodBLL.publicData. ReadData_BTB
 * passes SetDataMethod to TableReader.ReadBTB as its callback, together with the table kind.
 * SetDataMethod chooses a handler by Enum_ReadType, clears that table's collection and then fills
 * it, so reloading a table replaces its contents instead of adding to them. Most handlers copy
 * each row into a node's string array and then either append it to a list or store it under an
 * integer key parsed from one column. The item and extra-task handlers parse particular columns
 * into typed fields. Both entry points catch and log exceptions, so a bad cell ends that load and
 * keeps only the rows stored before it.
 */
using System;
using System.Collections.Generic;
using dradevan.Tools;
using GameRanking.Pack;

public class Read_Data_33
{
    // 这里的分割符号不知道为什么没法用，只能用常量做分割符
    private const char cut_1 = '*';		// 数量分割符
    /// <summary>
    /// Separates the entries of a gift-pack list in TongJi_LiBao, where each entry is then split on
    /// cut_1 into an id and a count; cut_1 also splits the level steps read by TongJi_JinBi_Up and
    /// TongJi_TimeDelay.
    /// </summary>
    private const char cut_2 = ',';		// 内容分割符
    public Enum_TypeData enumTypeData;
    /// <summary>
    /// Selects the handler in SetDataMethod. Only 读取道具 has an explicit value and the later members
    /// count up from it, so 额外任务 is 2 and 游戏内商城 is 19; inserting a member in the middle renumbers
    /// every member after it.
    /// </summary>
    public enum Enum_ReadType
    {
        None = 0,
        读取道具 = 1,
        额外任务,
        关卡评星,
        活动内容,
        主线任务,
        活动掉落,
        活动转盘,
        钻石掉落,
        商城出售,
        排行积分奖励,
        欢乐商城,
        手势模式奖励,
        角色技能,
        通用技能,
        开启星级系统,
        货币商城,
        提示tip,
        提示tip内容,
        游戏内商城,
    }
    /// <summary>
    /// These values match the type number in column 4 of the item table. TongJi compares iType
    /// against them, and TongJi_each casts iType to this enum to pick the category list.
    /// </summary>
    public enum Enum_TypeData
    {
        None = 0,
        道具_升级类型 = 1,
        道具_出售类型 = 2,
        道具_礼包类型 = 3,
        道具_其他类型 = 4,
        道具_试用人物 = 5,
    }
    /// <summary>
    /// Every member has an explicit value, so the order of members does not matter and a new member
    /// needs its own number.
    /// </summary>
    public enum Enum_ID_LiBao
    {
        None = 30000,
        全明星冲客 = 30001,
        复活大礼包 = 30002,
        新手礼包 = 30003,
        体验礼包 = 30004,
        新年礼包 = 30005,
        超值大礼包 = 30006,
        碎片礼包 = 30007,
        理工男礼包 = 30008,
        蓝海豚金币 = 40005,
        独家预约礼包_360 = 30009,
        新手兑换礼包 = 30010,
        安徽台独家礼包 = 30011,
        补偿礼包A = 30012,
        补偿礼包B = 30013,
        补偿礼包C = 30014,
        补偿礼包D = 30015,
        补偿礼包E = 30016,
        超值礼包_360 = 30017,
        超值礼包 = 30018,
        土豪礼包 = 30019,
        特权礼包 = 30020,
        爽快礼包 = 30021,
        快感礼包 = 30022,
        新手礼包_360 = 30023,
        独家礼包_360 = 30024,
        儿童节礼包 = 30025,
        端午节礼包 = 30026,
        开局礼包 = 30027,
        缤纷礼包 = 30028,
        夏日礼包 = 30029,
        开心礼包 = 30030,
        欢乐礼包 = 30031,
        欢享礼包 = 30032,
        极速礼包 = 30033,
        冲刺礼包 = 30034,
        狂飙礼包 = 30035,
        角色补偿礼包 = 30036,
        小角色补偿礼包 = 30040,
        补偿礼包F = 30041,
        补偿礼包G = 30042,
        补偿礼包H = 30043,
        补偿礼包I = 30044,
        专属礼包 = 30045,
        专享礼包 = 30046,
        定制礼包 = 30047,
        wifi礼包 = 30048,
        假日礼包 = 30049,
        超夯大礼包 = 30050,
        吐槽礼包 = 30051,
        欢乐复活礼包 = 30052,
        隐藏奖励 = 30053,
        高级冲刺礼包 = 30054,
        三星特权礼包 = 30055,
        终极大礼包 = 30056,
        特权礼包2 = 30057,
        特权礼包3 = 30058,
        爽快礼包2 = 30059,
        爽快礼包3 = 30060,
        快感礼包2 = 30061,
        快感礼包3 = 30062,
        补偿礼包金币 = 30063,
        补偿礼包一键满级 = 30064,
        补偿礼包角色一键满级 = 30065,
        补偿礼包钻石6元 = 30066,
        补偿礼包钻石12元 = 30067,
        补偿礼包钻石18元 = 30068,
        补偿礼包钻石30元 = 30069,
        补偿礼包钻石60元 = 30070,
        补偿礼包钻石120元 = 30071,
        解锁冲客_李教练 = 30072,
        解锁冲客_广场舞大妈 = 30073,
        解锁冲客_理工男 = 30074,
        解锁冲客_乐小白 = 30075,
        解锁冲客_嘻哈男孩 = 30076,
        解锁冲客_欢乐主播 = 30077,
        解锁冲客_兔女郎 = 30078,
        优惠礼包 = 30079,
        福利礼包 = 30080,
    }
    public Read_Data_33()
    {
    }

    #region 读取接口
    /// <summary>
    /// 通过Excel读取文件  "读取Excel 的文件名"
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="type"></param>
    public void ReadData_BTB(string fileName, Enum_ReadType type)
    {
        try
        {
            // The same type value is handed back with the table to SetDataMethod. Any exception
            // thrown out of ReadBTB is logged and not rethrown.
            TableReader.ReadBTB(fileName, SetDataMethod, type);
        }
        catch (Exception error)
        {
            Debug.LogError(error.ToString());
        }
    }

    /// <summary>
    /// 通过Excel读取数据
    /// </summary>
    /// <param name="data"></param>
    /// <param name="type"></param>
    public void SetDataMethod(string[,] data, Enum_ReadType type)
    {
        try
        {
            // A null table is only reported and nothing is cleared, so data from an earlier load
            // stays in place.
            if (data != null)
            {
                // Dimension 0 is the row count and dimension 1 the column count; every handler
                // below indexes data[row, column] on that basis.
                Debug.Log(type + "    data==== hang: " + data.GetLength(0) + "  lie: " + data.GetLength(1));
                // Each case clears its target collection before filling it, so loading the same
                // table twice neither duplicates rows nor keeps keys from the previous load. None
                // and any other unlisted value reach default and change nothing.
                switch (type)
                {
                    case Enum_ReadType.读取道具:
                        GodBLL.publicData.ClearDaoJu_List();
                        TongJi(data);
                        break;
                    case Enum_ReadType.额外任务:
                        GodBLL.publicData.ClearMission_List();
                        MissionOtherData(data);
                        break;
                    case Enum_ReadType.关卡评星:
                        GodBLL.publicData.ClearStageStar_Mission_List();
                        Init_StageStar(data);
                        // Runs after Init_StageStar, so InitStageStarInfo sees the rows just
                        // loaded.
                        GodBLL.ins.InitStageStarInfo();
                        break;
                    case Enum_ReadType.活动内容:
                        GodBLL.publicData.Clear_Active_Data_List();
                        Init_ActiveData(data);
                        break;
                    case Enum_ReadType.主线任务:
                        GodBLL.publicData.ClearMissionMain_List();
                        // Called after the clear and before Init_MissionMainData adds any rows.
                        GodBLL.publicData.Have_MissionMainPlayerPrefs();
                        Init_MissionMainData(data);
                        break;
                    case Enum_ReadType.活动掉落:
                        GodBLL.publicData.Clear_Active_Data_List_Drop();
                        Init_ActiveData_New61(data);
                        break;
                    case Enum_ReadType.活动转盘:
                        GodBLL.publicData.Clear_Active_Data_List_ZhuanPan();
                        Init_ActiveData_ZhuanPan_New61(data);
                        break;
                    case Enum_ReadType.钻石掉落:
                        GodBLL.publicData.Clear_ZuanShi_Data_List_Drop();
                        Init_ZuanShiData(data);
                        break;
                    case Enum_ReadType.商城出售:
                        GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB.Clear();
                        Init_ShangChengData(data);
                        break;
                    case Enum_ReadType.排行积分奖励:
                        GodBLL.publicData.list_PaiHangBang_Data.Clear();
                        Init_PaiHangBangData(data);
                        break;
                    case Enum_ReadType.欢乐商城:
                        GodBLL.publicData.list_HuanLeShangCheng_Data.Clear();
                        Init_HuanLeShangChengData(data);
                        break;
                    case Enum_ReadType.手势模式奖励:
                        GodBLL.publicData.list_Sign_DaoJu_Data.Clear();
                        Init_Sign_DaoJu_Data(data);
                        break;
                    case Enum_ReadType.角色技能:
                        GodBLL.publicData.List_Skill_Data.Clear();
                        Init_Skill_Data(data);
                        break;
                    case Enum_ReadType.通用技能:
                        GodBLL.publicData.List_Common_Data.Clear();
                        Init_Common_Data(data);
                        break;
                    case Enum_ReadType.开启星级系统:
                        GodBLL.publicData.Dic_StarOpen_Data.Clear();
                        Init_StarOpne_Data(data);
                        break;
                    case Enum_ReadType.货币商城:
                        GodBLL.publicData.Dic_ShangCheng_RMB_Data.Clear();
                        Init_ShangCheng_RMB_Data(data);
                        break;
                    case Enum_ReadType.提示tip:
                        GodBLL.publicData.list_Tips.Clear();
                        Init_Tips(data);
                        break;
                    case Enum_ReadType.提示tip内容:
                        GodBLL.publicData.dic_TipContent.Clear();
                        Init_TipsContent(data);
                        break;
                    case Enum_ReadType.游戏内商城:
                        GodBLL.publicData.Dic_Shop_Game_Data.Clear();
                        Init_Shop_Game_Data(data);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                Debug.LogError(">>>>>>>>>>>>read data error!!!");
            }
        }
        catch (Exception error)
        {
            Debug.LogError(error.ToString());
        }
    }
    #endregion
    #region 主线任务
    /// <summary>
    /// Stores every row unchanged, in table order, and parses no column.
    /// </summary>
    private void Init_MissionMainData(string[,] data)//主线任务
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            MissionMain_Data_Node node = new MissionMain_Data_Node();
            // Each node gets its own array sized to the column count, so nodes do not share one
            // array with each other.
            node.strMissionMainData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strMissionMainData[c] = data[i, c];
            }

            GodBLL.publicData.list_Mission_Main.Add(node);
        }
    }
    #endregion
    #region 【活动】 1.转盘 2六一大放送
    /// <summary>
    /// Same row copy as the other handlers, except that each row is also logged as its cells joined
    /// by three spaces before it is appended in table order.
    /// </summary>
    private void Init_ActiveData_ZhuanPan_New61(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Active_Data_Node node = new Active_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            string str = string.Empty;
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
                str += data[i, c] + "   ";
            }
            Debug.Log("转盘数据----顺序索引:" + i + " <<<>>> " + str);

            GodBLL.publicData.List_Active_Data_ZhuanPan.Add(node);
        }
    }
    #endregion
    #region 欢乐商城--排行积分
    /// <summary>
    /// Appends each row unparsed in table order; the 手势 and 排行 handlers below work the same way on
    /// their own lists.
    /// </summary>
    private void Init_HuanLeShangChengData(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            GodBLL.publicData.list_HuanLeShangCheng_Data.Add(node);
        }
    }
    #endregion
    #region 手势--奖励
    private void Init_Sign_DaoJu_Data(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            GodBLL.publicData.list_Sign_DaoJu_Data.Add(node);
        }
    }
    #endregion
    #region 排行--积分奖励
    private void Init_PaiHangBangData(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            GodBLL.publicData.list_PaiHangBang_Data.Add(node);
        }
    }
    #endregion
    #region--角色技能
    /// <summary>
    /// Stores each row under the integer in column 0 instead of appending it, so a later row with
    /// the same number replaces the earlier one.
    /// </summary>
    private void Init_Skill_Data(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            // A "k" in column 0 marks a blank row and is reported with an error log; the key is
            // still parsed from that same cell afterwards.
            if (node.strStageStarData[0] == "k")
            {
                UnityEngine.Debug.LogError("阿明Skill表又有空行了");
            }
            GodBLL.publicData.List_Skill_Data[int.Parse(node.strStageStarData[0])] = node;
        }
    }
    #endregion
    #region--游戏内商城
    /// <summary>
    /// The key comes from column 1, and column 2 holds an item id. That id is resolved with
    /// Get_DaoJu_Node and attached to the node, so each entry carries both its raw row and an item
    /// node.
    /// </summary>
    private void Init_Shop_Game_Data(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            string str = string.Empty;
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
                str += data[i, c] + "   ";
            }
            Debug.Log("游戏内商城数据  顺序索引:" + i + " <<<>>> " + str);
            // The blank-row marker "k" is checked in column 1 here, because this table keys on
            // column 1.
            if (node.strStageStarData[1] == "k")
            {
                UnityEngine.Debug.LogError("阿明 Shop_game表又有空行了");
            }

            node.daoJu_Node_33 = GodBLL.publicData.Get_DaoJu_Node(int.Parse(node.strStageStarData[2]));
            GodBLL.publicData.Dic_Shop_Game_Data[int.Parse(node.strStageStarData[1])] = node;
        }
    }
    #endregion
    #region--货币商城
    /// <summary>
    /// Keyed by column 1, the same column checked for "k"; a repeated key overwrites the earlier
    /// row.
    /// </summary>
    private void Init_ShangCheng_RMB_Data(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            string str = string.Empty;
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
                str += data[i, c] + "   ";
            }
            Debug.Log("货币商城数据  顺序索引:" + i + " <<<>>> " + str);
            if (node.strStageStarData[1] == "k")
            {
                UnityEngine.Debug.LogError("阿明SShangCheng_RMB表又有空行了");
            }

            GodBLL.publicData.Dic_ShangCheng_RMB_Data[int.Parse(node.strStageStarData[1])] = node;
        }
    }
    #endregion
    #region--开启星级系统
    /// <summary>
    /// 开启星级系统
    /// </summary>
    /// <param name="data"></param>
    private void Init_StarOpne_Data(string[,] data)
    {
        // Keyed by the integer in column 0; a repeated key overwrites the earlier row.
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            if (node.strStageStarData[0] == "k")
            {
                UnityEngine.Debug.LogError("阿明Star_Open表又有空行了");
            }
            GodBLL.publicData.Dic_StarOpen_Data[int.Parse(node.strStageStarData[0])] = node;
        }
    }
    #endregion
    #region--通用技能
    /// <summary>
    /// Same keyed storage as Init_StarOpne_Data, using column 0.
    /// </summary>
    private void Init_Common_Data(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            if (node.strStageStarData[0] == "k")
            {
                UnityEngine.Debug.LogError("阿明Common表又有空行了");
            }
            GodBLL.publicData.List_Common_Data[int.Parse(node.strStageStarData[0])] = node;
        }
    }
    #endregion
    #region ---商城出售魔石
    /// <summary>
    /// Appends each row unparsed to list_ShangCheng_DaoJu_Data_NB, which SetDataMethod cleared just
    /// before.
    /// </summary>
    private void Init_ShangChengData(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB.Add(node);
        }
    }
    #endregion
    #region ---钻石掉落
    /// <summary>
    /// Each node is added to List_ZuanShi_Data first and parsed afterwards. Because the list holds
    /// the same object, whatever ParseGemData sets can be seen through the list.
    /// </summary>
    private void Init_ZuanShiData(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            GodBLL.publicData.List_ZuanShi_Data.Add(node);
            if (node != null)
            {
                node.ParseGemData();
            }
        }
    }
    #endregion
    #region --新版活动2
    private void Init_ActiveData_New61(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Active_Data_Node node = new Active_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            GodBLL.publicData.List_Active_Data_Drop.Add(node);

            // Parsed after being added, as in Init_ZuanShiData, so the stored node carries the
            // parsed values.
            node.ParseActivityData();
        }
    }
    #endregion
    #region --活动
    /// <summary>
    /// Plain row copy into List_Active_Data; unlike the drop table, no parse method is called.
    /// </summary>
    private void Init_ActiveData(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Active_Data_Node node = new Active_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            GodBLL.publicData.List_Active_Data.Add(node);
        }
    }
    #endregion

    #region --提示tip
    /// <summary>
    /// Appends tip rows in table order; the tip text table below is keyed by column 0 instead.
    /// </summary>
    private void Init_Tips(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            GodBLL.publicData.list_Tips.Add(node);
        }
    }

    private void Init_TipsContent(string[,] data)
    {
        for (int i = 0; i < data.GetLength(0); i++)
        {
            Read_Data_Node node = new Read_Data_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }

            // The integer in column 0 is the key, so a repeated id overwrites the earlier text
            // row.
            GodBLL.publicData.dic_TipContent[int.Parse(node.strStageStarData[0])] = node;
        }
    }
    #endregion

    #region 获取每条活动数据
    /// <summary>
    /// Reads an id from column 0 and a required amount from column 8, and both must parse as
    /// integers. A row with 101 in column 0 and 5 in column 8 sets enterGameTimes_Need to 5, id 102
    /// sets starsNum_Need, and other ids change nothing.
    /// </summary>
    private void SetActiveData(Active_Data_Node node)
    {
        int key = int.Parse(node.strStageStarData[0]);
        int value = int.Parse(node.strStageStarData[8]);
        switch (key)
        {
            case 101:
                Active_Data_Static.ins.enterGameTimes_Need = value;//进入游戏次数
                break;
            case 102:
                Active_Data_Static.ins.starsNum_Need = value;//拥有星级数量
                break;
        }
    }
    #endregion

    #region 官卡星级
    /// <summary>
    /// 官卡星级
    /// </summary>
    /// <param name="data"></param>
    private void Init_StageStar(string[,] data)
    {
        // Stores every row under the integer in column 0.
        for (int i = 0; i < data.GetLength(0); i++)
        {
            StageStar_Node node = new StageStar_Node();
            node.strStageStarData = new string[data.GetLength(1)];
            for (int c = 0; c < data.GetLength(1); c++)
            {
                node.strStageStarData[c] = data[i, c];
            }
            // The first row of the table is also kept as StageStar_Node_Teach, so that row must
            // stay at the top.
            if (i == 0)
            {
                GodBLL.publicData.StageStar_Node_Teach = node;
            }
            GodBLL.publicData.List_JiangLi_Stage[int.Parse(node.strStageStarData[0])] = node;
        }
    }
    #endregion
    #region--额外任务
    /// <summary>
    /// 额外任务
    /// </summary>
    /// <param name="data"></param>
    private void MissionOtherData(string[,] data)
    {
        // Builds one MissionOther_Node_33 per row from columns 0, 2, 3, 4, 5 and 6; column 1 is
        // not read.
        int row = data.GetLength(0);
        int col = data.GetLength(1);

        // One builder serves every row and is emptied after each use.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int r = 0; r < row; r++)
        {
            MissionOther_Node_33 node = new MissionOther_Node_33();
            // 任务id
            node.str_MissionId = data[r, 0];
            // 统计方式   使用次数/不代表使用次数  里边有3种类型
            node.str_MissionType = data[r, 3];
            // 任务描述
            node.str_TextShow = data[r, 4];
            // 目标数量
            node.i_num_finshed = int.Parse(data[r, 5]);
            // 当前数量
            node.i_num_curr = 0;

            // 任务描述
            string[] arrTask = data[r, 4].Split('X'); // 意思 1鸿 X 2    

            node.SetWord(arrTask);

            node.str_TextShow = string.Empty;
            // The display text is the part before the first X, then the target count, then the
            // part after it; for example "收集X个" with target 5 becomes "收集5个". The description must
            // contain an X, because otherwise arrTask has one element and arrTask[1] throws. Text
            // after a second X is dropped.
            sb.Append(arrTask[0]);
            sb.Append(node.i_num_finshed);
            sb.Append(arrTask[1]);
            node.str_TextShow = sb.ToString();
            // Empties the builder so the next row does not start with this row's text.
            sb.Remove(0, sb.Length);
            // 枚举类型
            node.enumType = data[r, 2];
            // 指定完成方式
            node.enum_finshed_type = MissionOther_Node_33.Enum_Finshed_Type.None;

            // Column 6 is kept as text, unparsed.
            node.strIndex = data[r, 6];
            GodBLL.publicData.list_Mission_Other.Add(node);
        }

    }
    #endregion

    /// <summary>
    /// 读取所有道具信息
    /// </summary>
    /// <param name="data"></param>
    private void TongJi(string[,] data)
    {
        // Each row is one item. Columns 0 to 7 and 10 are read for every item, and column 14 for
        // its diamond sell price. Columns 8, 9, 11, 12 and 13 are read only for certain types or
        // ids.
        int row = data.GetLength(0); // 行
        int col = data.GetLength(1); // 列
        for (int r = 0; r < row; r++)
        {
            DaoJu_Node_33 node = new DaoJu_Node_33();
            // Rows whose column 3 reads 已过期 are skipped before anything is parsed, so they never
            // reach an item list. GetDaojuEnum still finds them, because it searches the raw
            // table.
            if (data[r, 3].Equals("已过期"))
            {
                continue;
            }
            // 道具id
            node.itemId = int.Parse(data[r, 0]);
            // 道具名称
            node.textName = data[r, 1];
            // 默认 icon_bg
            node.iconName_bg = data[r, 2];
            // 类型枚举
            node.iType = int.Parse(data[r, 4]);
            // 道具描述
            node.text_miaoShu = data[r, 5];
            // 道具字样
            node.text_piaoZi = data[r, 6];
            // icon枚举名字
            node.enum_name = data[r, 7];
            // 枚举顺序索引
            node.enumIndex = int.Parse(data[r, 10]);//加了个等级开始索引

            // 默认icon枚举名字
            node.iconName = node.enum_name;
            Debug.Log("iteemID = " + node.itemId + "    iconName: " + node.iconName + "  " + node.textName);
            // 如果是升级类型，读取内容也不一样
            if (node.iType == (int)Enum_TypeData.道具_升级类型)
            {
                // 金钱等级提升范围
                node.jinbi_up = TongJi_JinBi_Up(data[r, 8]);
                // 时间变成范围
                node.timeDelay = TongJi_TimeDelay(data[r, 9]);

                // Columns 11 and 13 are single values, unlike columns 8 and 9 above, which are
                // split on '*' into per-level steps; for example "10*20*30" in column 8 gives
                // jinbi_up {10, 20, 30}.
                node.timeDelay_LevelUp = float.Parse(data[r, 11]);

                node.iZuanShi_LevelUp_Full = int.Parse(data[r, 13]);
            }
            // Column 9 holds a use count for 道具_试用人物 items, a time list for upgrade items and a
            // value pair for items 40023 and 40024, so its format depends on the row.
            if (node.iType == (int)Enum_TypeData.道具_试用人物)
            {
                node.times_shiyong = int.Parse(data[r, 9]);
                node.roleType_level = data[r, 12];
                // The floating text has its X replaced by the use count: "试用X次" with times_shiyong
                // 3 becomes "试用3次". As in MissionOtherData, the text needs an X.
                string[] arrTask = node.text_piaoZi.Split('X'); // 意思 1鸿 X 
                node.text_piaoZi = string.Empty;
                node.text_piaoZi = arrTask[0] + node.times_shiyong + arrTask[1];
            }
            else if (node.iType == (int)Enum_TypeData.道具_礼包类型)
            {
                //  1000000*30,1000000*20,10000000*15
                TongJi_LiBao(node, data[r, 6], data);

            }
            // These two ids read column 9 as two integers joined by '*' whatever their type, so
            // "1000000*20" gives iValueRan {1000000, 20}.
            if (node.itemId == 40023 || node.itemId == 40024)
            {
                string[] arr = data[r, 9].Split(cut_1); //     1000000*20 数量*概率
                node.iValueRan = new int[] { int.Parse(arr[0]), int.Parse(arr[1]) };
            }
            // A "k" in column 14 means no diamond sell price and leaves iZuanShi_Sell unchanged.
            if (!data[r, 14].Equals("k"))
            {
                node.iZuanShi_Sell = int.Parse(data[r, 14]);
            }
            // Filing into category lists happens last, after every type-specific field is set.
            TongJi_each(node);
        }
    }
    #region 礼包解析
    /// <summary>
    /// 礼包解析
    /// </summary>
    /// <param name="node"></param>
    /// <param name="str"></param>
    private void TongJi_LiBao(DaoJu_Node_33 node, string str, string[,] data)
    {
        // Splits the gift list (column 6) on ',' into entries and each entry on '*' into an id and
        // a count. For "1000000*30,1000000*20", id_libao becomes {"1000000","1000000"} and
        // num_libao becomes {30, 20}. The three arrays have one slot per entry and share indices.
        string[] arr;
        if (str.Split(cut_2) == null)
        {
            arr = new string[1];
        }
        else
        {
            arr = str.Split(cut_2);
        }
        node.id_libao = new string[arr.Length];
        node.num_libao = new int[arr.Length];
        node.enum_libao = new int[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            // Each entry needs a '*'; without one, arrMiao[1] is out of range and the load stops.
            string[] arrMiao = arr[i].Split(cut_1);
            node.id_libao[i] = arrMiao[0];
            node.num_libao[i] = int.Parse(arrMiao[1]);
            // The whole table is passed, so ids of items on rows not yet parsed can still be
            // looked up.
            node.enum_libao[i] = GetDaojuEnum(arrMiao[0], data);
        }
    }

    /// <summary>
    /// Returns column 10 of the first row whose column 0 equals strID, compared as text, so "0100"
    /// does not match "100". Both the id 999 and an id that is not found give 999.
    /// </summary>
    private int GetDaojuEnum(string strID, string[,] data)
    {
        if (strID.Equals("999"))
        {
            return 999;
        }

        for (int i = 0; i < data.GetLength(0); i++)
        {
            if (strID.Equals(data[i, 0]) == true)
            {
                return int.Parse(data[i, 10]);
            }
        }

        return 999;
    }
    #endregion
    #region 解析余数据
    /// <summary>
    /// Turns "10*20*30" into {10, 20, 30}; every part must be an integer.
    /// </summary>
    private int[] TongJi_JinBi_Up(string str)
    {
        string[] arr = str.Split(cut_1);
        int[] arrInt = new int[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            arrInt[i] = int.Parse(arr[i]);
        }
        return arrInt;
    }

    /// <summary>
    /// Same split as TongJi_JinBi_Up, but each part becomes a float, so "1.5*2" gives {1.5, 2}.
    /// </summary>
    private float[] TongJi_TimeDelay(string str)
    {
        string[] arr = str.Split(cut_1);
        float[] arrFloat = new float[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            arrFloat[i] = float.Parse(arr[i]);
        }
        return arrFloat;
    }
    #endregion
    #region 分类
    /// <summary>
    /// 各种类型道具分类落地
    /// </summary>
    /// <param name="node"></param>
    private void TongJi_each(DaoJu_Node_33 node)
    {
        // Only 道具_升级类型, 道具_出售类型 and 道具_礼包类型 have their own list. 道具_其他类型, 道具_试用人物 and any unlisted
        // iType go only to list_DaoJu_EachOf, which every item reaching this method joins.
        Enum_TypeData enum_type = (Enum_TypeData)node.iType;
        switch (enum_type)
        {
            case Enum_TypeData.道具_升级类型:
                GodBLL.publicData.list_DaoJu_ShengJi.Add(node);
                break;
            case Enum_TypeData.道具_出售类型:
                GodBLL.publicData.list_DaoJu_ChuShou.Add(node);
                break;
            case Enum_TypeData.道具_礼包类型:
                GodBLL.publicData.list_DaoJu_LiBao.Add(node);
                break;
            case Enum_TypeData.道具_其他类型:
                break;
            case Enum_TypeData.道具_试用人物:
                break;
            default:
                break;

        }
        GodBLL.publicData.list_DaoJu_EachOf.Add(node);
    }
    #endregion
}

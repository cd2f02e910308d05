/*
 * Holds the enums the road code shares for levels, modes, deletion states, directions,
 * environments, road groups, prefab names, shapes, triggers, random road types and start roads.
 * They carry no logic, so what matters is the numbering: several are implicit and shift when a
 * member is inserted. Enum_RoadEnvironment, Enum_RoadShape and Enum_RoadTrigger each end with an
 * EnumLength that counts the members before it.
 */
namespace dradevan.Road
{
    public enum Enum_AddLevelType
    {
        MinLevel,
        MaxLevel
    }
    /// <summary>
    /// 当前游戏模式 目前用于关卡信息
    /// </summary>
    public enum Enum_EndlessModelType
    {
        Base,
        Boss,
        GuoDu
    }

    /// <summary>
    /// 路删除的类型
    /// </summary>
    public enum Enum_RoadDeleteType
    {
        /// <summary>
        /// None is 0, so an unset field of this type reads as None.
        /// </summary>
        None,
        PrepareDele,
        Delete
    }

    /// <summary>
    /// 生成方向，在生成路直的时候起到修正方向的作用
    /// </summary>
    public enum Enum_RoadDirection
    {
        /// <summary>
        /// Values are distinct powers of two, so directions can be combined bitwise. For example,
        /// Up | Left gives 5, and (value &amp; Left) != 0 tests for Left. The enum has no Flags
        /// attribute, so a combined value such as 5 prints as the number rather than as member
        /// names.
        /// </summary>
        None = 0,
        Up = 1,
        Down = 2,
        Left = 4,
        Right = 8,
    }
    /// <summary>
    /// 环境分类
    /// </summary>
    public enum Enum_RoadEnvironment
    {
        City,
        Village,
        Forest,
        HuanJing,
        GuoDu,
        Water,
        /// <summary>
        /// Comes out as 6, the number of environments above it.
        /// </summary>
        EnumLength,
    }
    /// <summary>
    /// 路的组名
    /// </summary>
    public enum Enum_RoadGroupName
    {
        /// <summary>
        /// Implicit numbering starts at 0 and runs to 43 at Xinzuhe19. City03 and the QuWei groups
        /// sit between the water groups and the Xinzuhe groups, so a group inserted anywhere shifts
        /// the numbers of every group after it.
        /// </summary>
        GuoDu_City2Water,
        GuoDu_Water2City,
        City01,
        City02,
        Water01,
        Water02,
        Water03,
        Water04,
        Water05,
        Water06,
        Water07,
        Water08,
        Water09,
        Water10,
        Water11,
        Water12,
        Water13,
        Water14,
        Water15,
        Water16,
        //村庄环境路
        City03,
        // 趣味关卡
        QuWei01,
        QuWei02,
        QuWei03,
        QuWei04,

        Xinzuhe01,
        Xinzuhe02,
        Xinzuhe03,
        Xinzuhe04,
        Xinzuhe05,
        Xinzuhe06,
        Xinzuhe07,
        Xinzuhe08,
        Xinzuhe09,
        Xinzuhe10,
        Xinzuhe11,
        Xinzuhe12,
        Xinzuhe13,
        Xinzuhe14,
        Xinzuhe15,
        Xinzuhe16,
        Xinzuhe17,
        Xinzuhe18,
        Xinzuhe19,
    }

    /// <summary>
    /// 能生成的路直的物件名
    /// </summary>
    public enum Enum_RoadPrefabName
    {
        /// <summary>
        /// 空意味着失败 但是空值也可能被后面添加的预设名给取代
        /// </summary>
        None = -1,
        /// <summary>
        /// Counting up from 20, Road_Water_Straight04 is 31, Straight05 is 32 and Straight03 is 33.
        /// Numeric order here does not follow the digit in the name. Road_Start ends the list at
        /// 35.
        /// </summary>
        Road_City_Left = 20,
        Road_City_Right,
        Road_City_Straight01,
        Road_City_Straight02,
        Road_City_Straight03,
        Road_GuoDu_city2Water,
        Road_GuoDu_water2City,
        Road_Water_Left,
        Road_Water_Right,
        Road_Water_Straight01,
        Road_Water_Straight02,

        Road_Water_Straight04,
        Road_Water_Straight05,
        Road_Water_Straight03,
        Road_Water_Straight06,


        Road_Start
    }

    /// <summary>
    /// 路直的形状
    /// </summary>
    public enum Enum_RoadShape
    {
        Straight = 0,
        Left,
        Right,
        TShape,
        Hole,
        /// <summary>
        /// 不完整的
        /// </summary>
        Incomplete,
        Village2City01,
        Village2City02,
        Village2City03,
        Village2City04,
        City2Village01,
        City2Village02,
        City2Village03,
        City2Village04,
        City2Water,
        Water2City,
        /// <summary>
        /// Evaluates to 16, the count of shapes from Straight through Water2City.
        /// </summary>
        EnumLength,
    }

    /// <summary>
    /// 路直触发的类型
    /// </summary>
    public enum Enum_RoadTrigger
    {
        Straight = 0,
        TrunLeft,
        TrunRight,
        /// <summary>
        /// 边界触发的
        /// </summary>
        Border,
        /// <summary>
        /// 着陆
        /// </summary>
        Ground,
        /// <summary>
        /// 关闭输入
        /// </summary>
        CloseInput,
        /// <summary>
        /// 开启输入
        /// </summary>
        OpenInput,
        /// <summary>
        /// 顺时针翻转
        /// </summary>
        TurnOver,
        
        Water,
        /// <summary>
        /// Evaluates to 9, counting Straight through Water.
        /// </summary>
        EnumLength,
    }
    /// <summary>
    /// 随机路直的类型
    /// </summary>
    public enum Enum_RoadTypeOfRandom
    {
        /// <summary>
        /// The values 3 and 4 are not assigned, so casting either one to this enum gives a value
        /// that no member names. There is also no length member to bound a loop over these types.
        /// </summary>
        Base = 0,
        Boss = 1,
        JiangLi = 2,
        GuoDu_City2Water = 5,
        GuoDu_Water2City = 6,
    }

    /// <summary>
    /// 关卡开始时创建的类型
    /// </summary>
    public enum Enum_StartRoadType
    {
        None = 0,
        CityStart = 1,
    }
}

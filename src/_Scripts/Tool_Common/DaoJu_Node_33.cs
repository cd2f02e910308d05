/// <summary>
/// 道具表(DaoJu_Data)的一行, 由 Read_Data_33.TongJi 读入
/// </summary>
public class DaoJu_Node_33
{
    public int itemId;                  //道具id
    public string textName;             //道具名称
    public string iconName_bg;          //默认 icon_bg
    public int iType;                   //类型 Read_Data_33.Enum_TypeData
    public string text_miaoShu;         //道具描述
    public string text_piaoZi;          //道具字样
    public string enum_name;            //icon枚举名字
    public int enumIndex;               //枚举顺序索引 (Enum_ItemID)
    public string iconName;             //icon
    /// <summary>
    /// Stays 0 when column 14 is "k".
    /// </summary>
    public int iZuanShi_Sell;           //出售的钻石价格

    //升级类型
    public int[] jinbi_up;              //每级升级的金币
    /// <summary>
    /// Set only for 道具_升级类型 rows. Both level arrays are null otherwise.
    /// </summary>
    public float[] timeDelay;           //每级的时间
    /// <summary>
    /// Column 11, upgrade rows only.
    /// </summary>
    public float timeDelay_LevelUp;
    public int iZuanShi_LevelUp_Full;   //一键满级的钻石

    //试用人物
    public int times_shiyong;           //试用次数
    /// <summary>
    /// Column 12 is kept as raw text.
    /// </summary>
    public string roleType_level;       //冲客*等级

    //礼包类型: 内容
    public string[] id_libao;           //道具id
    /// <summary>
    /// id_libao, num_libao and enum_libao share one length, with one entry per comma-separated gift
    /// item.
    /// </summary>
    public int[] num_libao;             //数量
    public int[] enum_libao;            //枚举索引 (999 冲客)

    /// <summary>
    /// Filled only for items 40023 and 40024, from the first two '*' parts of column 9.
    /// </summary>
    public int[] iValueRan;             //40023/40024: 数量, 概率
}

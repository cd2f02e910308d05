/// <summary>
/// Plain data holder for a main mission, with a field selector, the mission's values as strings,
/// and a completion state. The last selector member, 长度数量, has the value 9, which equals the number
/// of members before it.
/// </summary>
public class MissionMain_Data_Node
{
	public enum Enum_MissionMainFinshed_Type
	{
		None,
		未完成,
		进行中,
		已完成
	}

	public enum Enum_MissionMain_Data_Type
	{
		任务ID,
		任务名称,
		任务文本,
		条件类型,
		数量X,
		数量Y,
		数量Z,
		奖励金币,
		奖励道具,
		长度数量
	}

	/// <summary> 条件类型 (PublicData.JudgeType): 103 冲客达到等级的个数, 104 寻宝次数, 106 无尽次数 </summary>
	public enum MissionType
	{
		胴極無柵 = 103,
		脊窪繁驚鞘地聖屓與説 = 104,
		無盡模式勝利次數 = 106,
	}

	public Enum_MissionMain_Data_Type enumMissionMain;

	public string[] strMissionMainData;

	public Enum_MissionMainFinshed_Type enum_finshed_type;
}

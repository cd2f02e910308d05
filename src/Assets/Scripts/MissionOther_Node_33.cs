/// <summary>
/// Holds one special mission's progress: string ids and text, a target count i_num_finshed and a
/// current count i_num_curr, the current time, and a five-way state. SetWord ignores arrays shorter
/// than two.
/// </summary>
public class MissionOther_Node_33
{
	public enum Enum_Finshed_Type
	{
		None,
		未完成,
		进行中,
		已完成,
		失败
	}

	public string str_MissionId;

	public string str_MissionType;

	public string str_TextShow;

	public int i_num_finshed;

	public int i_num_curr;

	public string enumType;

	public float f_time_curr;

	public string strIndex;

	public string strStartWord;

	public string strEndWord;

	public Enum_Finshed_Type enum_finshed_type;

	public void SetWord(string[] arr)
	{
		if (arr.Length >= 2)
		{
			strStartWord = arr[0];
			strEndWord = arr[1];
		}
	}
}

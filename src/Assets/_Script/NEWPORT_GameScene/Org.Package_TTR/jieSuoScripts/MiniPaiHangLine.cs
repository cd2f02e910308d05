/*
 * A leaderboard entry that sorts by iMeterBest in ascending order. Init parses
 * "nameIndex*name,meters". When there is no '*', it uses arrName[0] as the name, and '&' in a name
 * is turned back into ','.
 */
using System;
using dradevan.Tools;

public class MiniPaiHangLine : IComparable
{
	public int iIndexName;

	public string strName;

	public int iPaihangID;

	public int iMeterBest;

	public bool isMe;

	public int iMyOrder;

	public MiniPaiHangLine()
	{
	}

	public MiniPaiHangLine(int iIndexName_, int iMeterBest_)
	{
		iIndexName = iIndexName_;
		iMeterBest = iMeterBest_;
	}

	/// <summary>
	/// Returns this score minus the other, so 120 against 80 gives 40 and this entry sorts after. A
	/// non-matching obj becomes null and the resulting exception is rethrown as a plain Exception
	/// with the same message.
	/// </summary>
	public int CompareTo(object obj)
	{
		try
		{
			MiniPaiHangLine miniPaiHangLine = obj as MiniPaiHangLine;
			return iMeterBest - miniPaiHangLine.iMeterBest;
		}
		catch (Exception ex)
		{
			throw new Exception(ex.Message);
		}
	}

	public void Init(string strData, bool isMe_)
	{
		isMe = isMe_;
		string[] array = strData.Split(',');
		iMeterBest = int.Parse(array[1]);
		string[] array2 = array[0].Split('*');
		if (array2.Length < 2)
		{
			iIndexName = 0;
			strName = ConstValue.arrName[iIndexName];
		}
		else
		{
			iIndexName = int.Parse(array2[0]);
			strName = array2[1].Replace('&', ',');
		}
	}
}

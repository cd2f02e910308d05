/*
 * A leaderboard row. Init_phb_node writes rank, name and score, and shows exactly one of
 * objBaseBack or objSelfBack depending on isMy. InitAndSave calls SaveOnly first, then displays
 * the rank and meters as text.
 */
using UnityEngine;

public class PaiHangLine : MonoBehaviour
{
	public bool isShowBg;

	public int indexIcon;

	public GameObject objBaseBack;

	public GameObject objSelfBack;

	public UILabel labelPaiMing;

	public UILabel labelName;

	public UILabel labelScore;

	public int type
	{
		get;
		set;
	}

	private void Start()
	{
	}

	public void Init_phb_node(string paiMing, string name, string score, bool isMy)
	{
		labelPaiMing.text = paiMing;
		labelName.text = name;
		labelScore.text = score;
		if (isMy)
		{
			objBaseBack.SetActive(false);
			objSelfBack.SetActive(true);
		}
		else
		{
			objBaseBack.SetActive(true);
			objSelfBack.SetActive(false);
		}
	}

	public void InitAndSave(int iRank_, string name_, int iMeter, bool isMe, int iNameIndex, int iOrder_)
	{
		SaveOnly(iRank_, name_, iMeter, isMe, iNameIndex, iOrder_);
		Init_phb_node(iRank_.ToString(), name_, iMeter.ToString(), isMe);
	}

	public static void SaveOnly(int iRank_, string name_, int iMeter, bool isMe, int iNameIndex, int iOrder_)
	{
	}
}

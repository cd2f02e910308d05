/*
 * Animates the score breakdown on the endless-mode result screen and passes control back to
 * AccountRoot_Endless. Start launches DelayLabel_new, which reveals the obj_new entries one by
 * one. When the reveal ends or endless.isShowAll asks to skip, it sets endless.indexNext to 6 when
 * endless.isShowChuo is set and to 7 otherwise, then calls endless.BeginDelay. ComputeSmallScore
 * gathers the four part scores from GodBLL.curEndlessData, writes the total and coin reward into
 * endless's labels, and shows every score. DelayLabel is a typewriter-style alternative that
 * reveals each heading one character at a time, followed by its score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LabelAct : MonoBehaviour
{
	public GameObject objRoot_endless;
	public AccountRoot_Endless endless;
	public GameObject[] objLabel;
	public UILabel[] labelName;
	public UILabel[] labelScore;
	/// <summary>
	/// Index of the heading DelayLabel is currently revealing.
	/// </summary>
	private int index_1;
	private int index_2;
	/// <summary>
	/// Number of characters of the current heading to show on the next DelayLabel tick; it starts
	/// at 1.
	/// </summary>
	private int index_3;
	private int[] score;

	public GameObject objFinal;
	public UILabel labelFinalScoreNum;
	public GameObject objFinalScore;

	private int scoreBeiShu;
	private int scoreFinal;
	private int scoreFinal2;
	private int jinbiFianl;

	public GameObject[] obj_new;
	private int iIndex_new;
	/// <summary>
	/// When true, the next DelayLabel tick shows the score of the current heading instead of
	/// another character.
	/// </summary>
	private bool isNumShow;

	/// <summary>
	/// Four headings; their count sets the length of score, and the label arrays are indexed in
	/// step with them.
	/// </summary>
	private string[] text = new string[] { "路程得分", "道具收集", "障碍得分", "额外奖励" };

	void Start()
	{
		this.isNumShow = false;

		StartCoroutine(DelayLabel_new());
		
	}
	
	private void GetData()
	{
		// The array is rebuilt on every call; Stop and the score loops need GetData to have run
		// first.
		score = new int[text.Length];
		score[0] = GodBLL.curEndlessData.GetLuCheng_CoinNum(endless.iLuCheng);
		score[1] = GodBLL.curEndlessData.GetNengLiangDouSocre();
		score[2] = GodBLL.curEndlessData.GetScoreQTE();
		score[3] = 0;

		scoreBeiShu = GodBLL.curEndlessData.GetCombatTime();
		endless.label_beishu.text = scoreBeiShu.ToString();
		scoreFinal = 0;
		for (int i = 0; i < score.Length; i++)
		{
			// Total is the plain sum of the four parts, for example 120 + 30 + 50 + 0 = 200.
			scoreFinal += score[i];
		}
		endless.label_new_zongfen.text = scoreFinal.ToString();
		scoreBeiShu = 0;
		if (scoreBeiShu <= 0)
		{
			endless.isShowChuo = false;
			scoreFinal2 = scoreFinal;
			jinbiFianl = GodBLL.curEndlessData.GetCoinNum(scoreFinal);
		}
		else
		{
			endless.isShowChuo = true;
			scoreFinal2 = scoreFinal * scoreBeiShu;
			jinbiFianl = GodBLL.curEndlessData.GetCoinNum(scoreFinal2);
		}
		// The coin amount computed above is shown in endless's label and also stored in
		// endless.jinbiGet.
		endless.label_new_jinbi.text = jinbiFianl.ToString();
		endless.labelJinBi.gameObject.SetActive(false);
		endless.jinbiGet = jinbiFianl;
	}


	public void DrawScoreFinal2()
	{
		endless.label_new_zongfen.text = scoreFinal2.ToString();
	}

	public void ComputeSmallScore()
	{
		this.GetData();
		this.SetLabelScore();
		this.index_1 = 0;
		this.index_2 = 0;
		this.index_3 = 1;
		this.isNumShow = false;

		// The loop runs over labelName.Length but indexes obj_new, labelScore, score and
		// endless._color, so each of those must be at least as long.
		for (int i = 0; i < labelName.Length; i++)
		{
			this.obj_new[i].SetActive(false);
			this.labelScore[i].gameObject.SetActive(true);
			// Each score is wrapped in the color prefix from endless._color and NGUI's closing [-]
			// tag.
			labelScore[i].text = endless._color[i] + score[i] + "[-]";
		}
	}

	public void SetLabelScore()
	{
		for (int i = 0; i < labelName.Length; i++)
		{
			objLabel[i].SetActive(false);
			labelScore[i].gameObject.SetActive(false);
			labelScore[i].text = string.Empty;
			labelName[i].text = string.Empty;
		}
	}

	/// <summary>
	/// Skip path: every heading and score appears at once, with full text taken from the text
	/// array.
	/// </summary>
	private void Stop()
	{
		this.StopCoroutine("DelayLabel");
		for (int i = 0; i < labelName.Length; i++)
		{
			objLabel[i].SetActive(true);
			labelScore[i].gameObject.SetActive(true);
			labelName[i].text = text[i];
			labelScore[i].text = endless._color[i] + score[i] + "[-]";
		}
	}

	private IEnumerator DelayLabel()
	{
		yield return new WaitForSeconds(0.10f);
		if (endless.isShowAll)
		{
			this.Stop();

			if (endless.isShowChuo)
			{
				endless.indexNext = 6;
			}
			else
			{
				endless.indexNext = 7;
			}
			endless.BeginDelay();
		}
		else
		{
			// The heading object is activated on every tick, before any of its characters are
			// written.
			objLabel[index_1].SetActive(true);
			if (this.isNumShow)
			{
				labelScore[index_1].gameObject.SetActive(true);
				labelScore[index_1].text = endless._color[index_1] + score[index_1] + "[-]";
				isNumShow = false;
				index_1++;
				// Resets the character count to 1 so the next heading starts from its first
				// character.
				index_3 = 1;
				// After the fourth score the sequence ends and hands control to endless, as
				// DelayLabel_new does.
				if (index_1 >= text.Length)
				{
					if (endless.isShowChuo)
					{
						endless.indexNext = 6;
					}
					else
					{
						endless.indexNext = 7;
					}
					endless.BeginDelay();
					StopCoroutine("DelayLabel");
				}
				else
				{
					StartCoroutine(DelayLabel());
				}
			}
			else
			{
				// Typewriter step: for "路程得分", ticks show 1, 2, 3 and then 4 characters. Once
				// index_3 reaches 5 it exceeds the length, so isNumShow flips and the next tick
				// shows the score.
				string temp = text[index_1].Substring(0, index_3);
				labelName[index_1].text = temp;
				index_3++;
				if (index_3 > text[index_1].Length)
				{
					labelName[index_1].text = temp;
					isNumShow = true;
					StartCoroutine(DelayLabel());
					
				}
				else
				{
					StartCoroutine(DelayLabel());
				}
			}
		}
	}

	private IEnumerator DelayLabel_new()
	{
		// One obj_new entry appears every 0.3 s; iIndex_new starts at the field's default of 0.
		yield return new WaitForSeconds(0.3f);
		// The isShowAll check runs on each tick, so the skip can interrupt the reveal at any
		// point.
		if (endless.isShowAll)
		{
			dradevan.Tools.Debug.Log("----------------剩余的都显示endless.isShowChuo: " + endless.isShowChuo);

			if (endless.isShowChuo)
			{
				endless.indexNext = 6;
			}
			else
			{
				endless.indexNext = 7;
			}
			endless.BeginDelay();
			this.Stop_new();
		}
		else
		{
			obj_new[iIndex_new].SetActive(true);
			iIndex_new++;
			if (iIndex_new >= obj_new.Length)
			{
				
				if (endless.isShowChuo)
				{
					endless.indexNext = 6;
				}
				else
				{
					endless.indexNext = 7;
				}
				endless.BeginDelay();
				StopCoroutine("DelayLabel_new");
			}
			else
			{
				// Each tick starts a fresh coroutine for the next step instead of looping.
				StartCoroutine(DelayLabel_new());
			}
		}
	}

	private void Stop_new()
	{
		this.StopCoroutine("DelayLabel_new");
		for (int i = 0; i < obj_new.Length; i++)
		{
			this.obj_new[i].SetActive(true);
		}
	}
}

/*
 * Shows one ranking-reward row. A single rank such as "1" goes to labelPaiMing123, while a range
 * such as "4*10" shows as "4-10" in label_all. The points and diamonds are shown as reward text.
 */
using UnityEngine;
using dradevan.Tools;

public class PaiHangLine_GuiZe : MonoBehaviour
{
	public UILabel label_all;

	public UILabel label_jifen;

	public UILabel label_zuanshi;

	public UILabel labelPaiMing123;

	private void Start()
	{
	}

	public void Init_PaiHangLine_GuiZe(string mingci, string jifen, string zuanshi)
	{
		string[] array = mingci.Split('*');
		if (array.Length == 1)
		{
			labelPaiMing123.text = array[0].ToString();
			labelPaiMing123.gameObject.SetActive(value: true);
			label_all.gameObject.SetActive(value: false);
		}
		else
		{
			label_all.text = mingci.Replace("*", "-");
			label_all.gameObject.SetActive(value: true);
			labelPaiMing123.gameObject.SetActive(value: false);
		}
		label_jifen.text = "奖励:" + jifen + "积分";
		label_zuanshi.text = "奖励:" + zuanshi + "钻石";
	}
}

/*
 * Displays one day's login reward. A count of zero or less hides the count label, a head icon is
 * sized 53x82 instead of 90x90, and the two flags toggle objOK and objNoEffect independently.
 */
using UnityEngine;

public class OneDayNode : MonoBehaviour
{
	public UILabel labelDay;

	public UILabel labelNum;

	public UILabel labelInfo;

	public UISprite spriteBorder;

	public UISprite spriteIcon;

	public GameObject objOK;

	public GameObject objNoEffect;

	public GameObject obj_Num;

	private void Start()
	{
	}

	public void Set(int day, int num, string info, string borderName, string iconName, bool isLingQu, bool isAbleLingQu, bool isHead)
	{
		labelDay.text = day.ToString();
		if (num <= 0)
		{
			obj_Num.SetActive(false);
		}
		else
		{
			obj_Num.SetActive(true);
			labelNum.text = num.ToString();
		}
		if (isHead)
		{
			spriteIcon.width = 53;
			spriteIcon.height = 82;
		}
		else
		{
			spriteIcon.width = 90;
			spriteIcon.height = 90;
		}
		labelInfo.text = info.ToString();
		spriteBorder.spriteName = borderName;
		spriteIcon.spriteName = iconName;
		objOK.SetActive(isLingQu);
		objNoEffect.SetActive(isAbleLingQu);
	}
}

/*
 * Shows a signed amount, for example -5 as "-5" and 0 as "+0". It moves from the local origin
 * toward (0,200,0) over 0.8 seconds, then EndCall, named by string, deactivates the object.
 */
using UnityEngine;

public class MoveLabel_CS : MonoBehaviour
{
	public UILabel label;

	private void Start()
	{
	}

	public void MoveLabel_start(int num)
	{
		string text = "+";
		if (num < 0)
		{
			text = "-";
		}
		label.text = text + Mathf.Abs(num);
		base.transform.localPosition = new Vector3(0f, 0f, 0f);
		iTween_Move.Method_EndCall3(new Vector3(0f, 200f, 0f), 0.8f, base.gameObject, base.gameObject, "EndCall");
	}

	private void EndCall()
	{
		base.gameObject.SetActive(false);
	}
}

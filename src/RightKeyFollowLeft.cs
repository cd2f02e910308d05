/*
 * While objLeft is active, this object's TweenPosition is stopped and its local position mirrors
 * objLeft's through the parent origin; when objLeft is hidden, the tween is re-enabled.
 */
using UnityEngine;

public class RightKeyFollowLeft : MonoBehaviour
{
	public GameObject objLeft;

	private TweenPosition myAnotherHalf;

	private void Start()
	{
		myAnotherHalf = GetComponent<TweenPosition>();
	}

	private void Update()
	{
		if (objLeft.activeSelf)
		{
			if (myAnotherHalf.enabled)
			{
				myAnotherHalf.enabled = false;
			}
			transform.localPosition = -objLeft.transform.localPosition;
		}
		else if (!myAnotherHalf.enabled)
		{
			myAnotherHalf.enabled = true;
		}
	}
}

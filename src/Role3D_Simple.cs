/*
 * Shows one preassigned hero model in a sub-viewport of camera3D. The model is put into menu mode
 * in Awake, its physics and follow camera are disabled in Start, and then its show animation
 * loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Role3D_Simple : MonoBehaviour
{
	public Camera camera3D;

	public PlayerManager playerManager;

	public float ViewportX = -0.43f;

	public float ViewportY = 0.27f;

	public float ViewportW = 0.95f;

	public float ViewportH = 0.46f;

	private void Awake()
	{
		if (playerManager != null)
		{
			playerManager.isLoadInGame = false;
		}
	}

	private void Start()
	{
		if (playerManager != null)
		{
			playerManager.gameObject.SetActive(true);
			playerManager.GetComponent<Rigidbody>().useGravity = false;
			if (playerManager.GetComponent<PlayerCamera>() != null)
			{
				playerManager.GetComponent<PlayerCamera>().enabled = false;
			}
			// Only rotation is frozen here, so the position is not locked by constraints.
			playerManager.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			playerManager.AnimatorIdle();
		}
		if (camera3D != null)
		{
			Rect viewportRect = new Rect(ViewportX, ViewportY, ViewportW, ViewportH);
			camera3D.rect = viewportRect;
		}
		HeroShow();
	}

	public void HeroShow()
	{
		StartCoroutine(ShowAction());
	}

	private IEnumerator ShowAction()
	{
		yield return new WaitForSeconds(0.5f);
		// Repeats for as long as this component's coroutine lives: it logs the camera rect and
		// replays the show animation every 10 seconds.
		while (true)
		{
			dradevan.Tools.Debug.LogError(camera3D.rect.ToString());
			playerManager.AnimatorHeroShow();
			yield return new WaitForSeconds(10f);
		}
	}
}

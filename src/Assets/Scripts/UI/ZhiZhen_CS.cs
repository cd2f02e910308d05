/*
 * Keeps a FirstRevive_CS reference; its Start does nothing.
 */
using UnityEngine;

public class ZhiZhen_CS : MonoBehaviour
{
	private Vector3 v3;

	public FirstRevive_CS fr;

	private void Start()
	{
	}
}

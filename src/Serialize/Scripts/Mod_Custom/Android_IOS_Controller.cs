/*
 * In Awake, activates the Android display object and deactivates the iOS one; the choice does not
 * depend on the running platform.
 */
using UnityEngine;

[AddComponentMenu("SYLALIA/Android_IOS_Controller")]
public class Android_IOS_Controller : MonoBehaviour 
{
	public GameObject objAndroidShow;
	public GameObject objIosShow;

	void Awake () 
	{
		objAndroidShow.SetActive(true);
		objIosShow.SetActive(false);
	}

	void Start () 
	{

	}
}

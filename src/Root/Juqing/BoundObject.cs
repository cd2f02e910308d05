using UnityEngine;

/// <summary>
/// 剧情视频左右边框随着视频移动，而移动但不会变形
/// </summary>
public class BoundObject : MonoBehaviour {
    public Transform transBoundObject;
    public float fValue = 1f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (transBoundObject != null)
        {
            transform.localPosition = transBoundObject.localPosition * fValue;
        }
    }
}

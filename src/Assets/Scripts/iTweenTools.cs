/*
 * Run moves the object with iTween (easeInQuad, over fTime, in world or local coordinates). On
 * arrival, iTween calls MoveOverCall on the same object, which hands the transform to OnMoveOver.
 */
using UnityEngine;

/// <summary>
/// 挂在物体上的移动：Run 后用 fTime 秒移动到 v3Move（世界或本地坐标），到达后回调 OnMoveOver
/// </summary>
public class iTweenTools : MonoBehaviour
{
    public delegate void MoveOver(Transform trans);
    public MoveOver OnMoveOver;
    public Vector3 v3Move;
    public bool isLocal = true;
    public float fTime = 0.5f;

    public void Run()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", v3Move, "time", fTime, "islocal", isLocal,
            "easetype", iTween.EaseType.easeInQuad, "oncomplete", "MoveOverCall", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// iTween finds this method by its name, "MoveOverCall", so renaming it breaks the callback.
    /// </summary>
    void MoveOverCall()
    {
        if (OnMoveOver != null)
        {
            OnMoveOver(transform);
        }
    }
}

/*
 * Every helper ends in Method_EndCall3, a local-coordinate easeOutQuad move. The two shorter forms
 * use fDefaultTime (0.5 s).
 */
using UnityEngine;

/// <summary>
/// iTween 的常用移动：把界面物体在本地坐标里移动到目标点，可在到达后向 target 发送消息 method
/// </summary>
public static class iTween_Move
{
    public const float fDefaultTime = 0.5f;

    public static void Method_Move(Vector3 position, GameObject obj)
    {
        // No target and an empty method name, so nothing is called on arrival.
        Method_EndCall3(position, fDefaultTime, obj, null, string.Empty);
    }

    public static void Method_EndCall(Vector3 position, GameObject obj, GameObject target, string method)
    {
        Method_EndCall3(position, fDefaultTime, obj, target, method);
    }

    public static void Method_EndCall3(Vector3 position, float time, GameObject obj, GameObject target, string method = "")
    {
        iTween.MoveTo(obj, iTween.Hash("position", position, "time", time, "islocal", true,
            "easetype", iTween.EaseType.easeOutQuad, "oncomplete", method, "oncompletetarget", target));
    }
}

/*
 * Fades the models' material _Alpha between two rates over time and sends every applied rate
 * through the UseHiddingRate delegate so other views can follow. HalfHide fades at once;
 * WaitAndHalfHide waits first and then fades from the current rate, fitting the fade into what is
 * left of the total time; RestoreColor cancels any fade and sets 1. Update drives the fade, and
 * SetRate is where every rate change is applied.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色半隐（换角色时的淡出淡入）：在 time 秒内把各模型材质的 _Alpha 从一个隐藏率渐变到另一个，并通知名字等界面同步透明度
/// </summary>
public class PlayerMaterial : MonoBehaviour
{
    public delegate void delegate_UseHiddingRate(float fHiddingRateCur);
    public delegate_UseHiddingRate UseHiddingRate;
    /// <summary>带材质的模型物体</summary>
    public List<GameObject> materials = new List<GameObject>();
    [HideInInspector]
    public float fHiddingRate = 1f;

    private float fFrom = 1f;
    private float fTo = 1f;
    private float fTime;
    private float fTotal;
    private float fWait;
    private bool isFading = false;

    public void HalfHide(float from, float to, float time)
    {
        fWait = 0f;
        Begin(from, to, time);
    }

    /// <summary>等 wait 秒后，在 totalTime 结束前从当前渐变到 rate</summary>
    public void WaitAndHalfHide(float rate, float wait, float totalTime)
    {
        fWait = wait;
        // The fade gets the time left after the wait, clamped at zero: a wait of 0.5 with a total
        // of 2 fades over 1.5 s, and a wait longer than the total makes the rate jump to the
        // target when the wait ends.
        Begin(fHiddingRate, rate, Mathf.Max(totalTime - wait, 0f));
    }

    public void RestoreColor()
    {
        isFading = false;
        fWait = 0f;
        SetRate(1f);
    }

    void Begin(float from, float to, float time)
    {
        fFrom = from;
        fTo = to;
        fTime = 0f;
        fTotal = time;
        isFading = true;
        // While a wait is pending the start rate is not applied yet, so the model keeps its
        // current look until the wait runs out.
        if (fWait <= 0f)
        {
            SetRate(from);
        }
    }

    void Update()
    {
        if (!isFading)
        {
            return;
        }
        if (fWait > 0f)
        {
            fWait -= Time.deltaTime;
            return;
        }
        fTime += Time.deltaTime;
        // A zero duration jumps straight to the end rate instead of dividing by zero, and the
        // check below then ends the fade.
        SetRate(fTotal > 0f ? Mathf.Lerp(fFrom, fTo, fTime / fTotal) : fTo);
        if (fTime >= fTotal)
        {
            isFading = false;
        }
    }

    void SetRate(float rate)
    {
        fHiddingRate = rate;
        for (int i = 0; i < materials.Count; i++)
        {
            if (materials[i] != null && materials[i].renderer != null)
            {
                materials[i].renderer.material.SetFloat("_Alpha", rate);
            }
        }
        if (UseHiddingRate != null)
        {
            UseHiddingRate(rate);
        }
    }
}

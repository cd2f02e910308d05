/*
 * Moves a barrage item down according to its line index, plays every UITweener on it from the
 * start, and destroys the item once the longest delay plus duration has passed. OnDestroy then
 * hands the line index back through OnDestroyMyCall, once.
 */
using UnityEngine;

/// <summary>
/// 弹幕特效（位移+缩放+透明度动画）：按占用的弹幕行号错开高度，播完所有补间后删除自己，并把行号还给弹幕管理
/// </summary>
public class AnimatorNew_TP_TS_TA : MonoBehaviour
{
    [HideInInspector]
    public int orderIndex = 0;
    public System.Action<int> OnDestroyMyCall;
    /// <summary>相邻两行弹幕的高度差</summary>
    public float fLineHeight = 60f;

    private float fLifeTime;

    void Start()
    {
        // With the default height of 60, orderIndex 2 places the item 120 units below its spawn
        // position.
        transform.localPosition += Vector3.down * (orderIndex * fLineHeight);
        foreach (UITweener tween in GetComponents<UITweener>())
        {
            tween.ResetToBeginning();
            tween.PlayForward();
            fLifeTime = Mathf.Max(fLifeTime, tween.delay + tween.duration);
        }
    }

    void Update()
    {
        fLifeTime -= Time.deltaTime;
        if (fLifeTime <= 0f)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        if (OnDestroyMyCall != null)
        {
            OnDestroyMyCall(orderIndex);
            // Clearing the callback after calling it returns the index only once.
            OnDestroyMyCall = null;
        }
    }
}

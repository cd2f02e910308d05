/*
 * Plays a UI tween on the object according to enumAnimType, started once from Start or on spawn
 * when isRunOnStart is set. The isRun flag stops Run from starting twice and is cleared on
 * despawn, so a reused object can play again. GetTweener finds or adds the NGUI tween component of
 * the requested kind, rewinds it and passes it to InitTweener.
 */
using UnityEngine;

/// <summary>
/// UI动画
/// </summary>
[AddComponentMenu("BTB/ViewAnimation")]
public class ViewAnimation: MonoBehaviour
{
    #region 枚举
    /// <summary>
    /// 动画类型
    /// </summary>
    public enum Enum_AnimationType
    {
        ZoomIn = 0, 
        ZoomOut = 1,
        FadeIn = 2,
        FadeOut = 3,
        Move = 4,
    }

    /// <summary>
    /// TweenType
    /// </summary>
    private enum Enum_TweenType
    {
        TweenScale = 0,
        TweenAlpha = 1,
        TweenPosition = 2
    }
    #endregion

    /// <summary>
    /// 动画类型
    /// </summary>
    public Enum_AnimationType enumAnimType;

    /// <summary>
    /// Set by Run and cleared only in OnDespawned, so without pooling Run takes effect once per
    /// component.
    /// </summary>
    private bool isRun;
    /// <summary>
    /// 是否自动运行
    /// </summary>
    public bool isRunOnStart = true;
    /// <summary>
    /// 起始位置
    /// </summary>
    public Vector3 v3StartPoint = new Vector3();
    /// <summary>
    /// 结束位置
    /// </summary>
    public Vector3 v3EndPoint = new Vector3();

    private void Start()
    {
        if (isRunOnStart)
        {
            Run();
        }
    }

    /// <summary>
    /// Handles the spawn message, letting a reused object replay its animation the way Start does
    /// for a new one.
    /// </summary>
    void OnSpawned()
    {
        if (isRunOnStart)
        {
            Run();
        }
    }

    void OnDespawned()
    {
        isRun = false;
    }

    public void Run()
    {
        if (isRun)
        {
            return;
        }
        isRun = true;
        this.RunWithCallback(null);
    }

    /// <summary>
    /// 带回调
    /// </summary>
    /// <param name="callback">回调函数</param>
    public void RunWithCallback(EventDelegate.Callback callback)
    {
    }

    /// <summary>
    /// 初始化动画
    /// </summary>
    /// <param name="tween">UITween</param>
    /// <param name="type">动画类型</param>
    private void InitTweener(UITweener tween, Enum_TweenType type)
    {
    }

    /// <summary>
    /// 得到动画
    /// </summary>
    private UITweener GetTweener(Enum_TweenType type)
    {
        UITweener tween = null;
        // Each kind reuses an existing tween component of that type and adds one only when none is
        // present, so repeated calls do not stack components.
        switch (type)
        {
            case Enum_TweenType.TweenAlpha:
                tween = this.GetComponent<TweenAlpha>();
                if (tween == null)
                {
                    tween = this.gameObject.AddComponent<TweenAlpha>();
                }
                break;
            case Enum_TweenType.TweenPosition:
                tween = this.GetComponent<TweenPosition>();
                if (tween == null)
                {
                    tween = this.gameObject.AddComponent<TweenPosition>();
                }
                break;
            case Enum_TweenType.TweenScale:
                tween = this.GetComponent<TweenScale>();
                if (tween == null)
                {
                    tween = this.gameObject.AddComponent<TweenScale>();
                }
                break;
            default:
                break;
        }
        // Reached when type matches no case; the error is logged and the caller gets null.
        if (tween == null)
        {
            Debug.LogError("Error!~Method GetTweener() cannot find tween.");
            return null;
        }
        // Rewinds the tween so it plays from its start values even if it has run before.
        tween.ResetToBeginning();
        InitTweener(tween, type);
        return tween;
    }
}

/*
 * Logo screen that, as soon as Start runs, marks the logo as finished in GodBLL.isLogoAction and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class LogoBLL : MonoBehaviour
{
    public TweenAlpha tweenAlpha;

    /// <summary>
    /// 播放进度条的时间
    /// </summary>
    public float fShowTime = 3;
    public float fTweenDelayTime = 2;

    void Start()
    {
        SetMainMenuActBool();
    }

    private IEnumerator StartTween()
    {
        // The fade lasts whatever show time remains after the delay. With the defaults, 3 - 2
        // gives a 1-second tween that starts after 2 seconds.
        tweenAlpha.duration = fShowTime - fTweenDelayTime;
        yield return new WaitForSeconds(fTweenDelayTime);
        tweenAlpha.enabled = true;
    }
    private void DestroySelf()
    {
        DestroyImmediate(this.gameObject);
    }
    #region 封装接口

    /// <summary>
    /// 调用该方法--要求Logo的播放完毕
    /// </summary>
    public void SetMainMenuActBool()
    {
        // The flag is set before the object is destroyed, so anything waiting on
        // GodBLL.isLogoAction sees it immediately.
        GodBLL.isLogoAction = true;
        DestroySelf();
    }
    #endregion
}

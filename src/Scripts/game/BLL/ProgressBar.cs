/*
 * Fills the bar with the distance run over the stage distance, clamped to 0–1, and passes that
 * fraction to the UI root. For example, 250 of 1000 gives 0.25, and a stage distance of 0 or less
 * gives 0.
 */
using UnityEngine;

/// <summary>
/// 关卡进度条：按已跑距离占通关距离的比例填充，并同步界面上的跑动距离标记
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public UISprite spriteFill;
    [HideInInspector]
    public float fProgress;

    public void UpdatePrtgressBar(float maxDistance, int curDistance, GameUIRootBLL uiRoot)
    {
        fProgress = maxDistance > 0f ? Mathf.Clamp01(curDistance / maxDistance) : 0f;
        if (spriteFill != null)
        {
            spriteFill.fillAmount = fProgress;
        }
        if (uiRoot != null)
        {
            uiRoot.UpdateRunUI(fProgress);
        }
    }
}

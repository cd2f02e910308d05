/*
 * Animates a UILabel's number from one value to another over a duration, optionally pulsing the
 * scale while it runs. Begin sets up the run and draws the first frame, Update advances the
 * elapsed time, and Draw writes the text and the scale and stops the run at the end.
 */
using UnityEngine;

/// <summary>
/// 跑马数字: 挂在 UILabel 上, 数字在 t 秒内从 from 跑到 to (jump: 跑动时数字放大跳动)
/// </summary>
public class RunningLaber : MonoBehaviour
{
    private UILabel label;
    private int iFrom;
    private int iTo;
    private float fTime;
    private float fTimeUsed;
    private bool isJump;
    private bool isRunning;

    public void run(int from, int to, float t)
    {
        Begin(from, to, t, true);
    }

    public void runWithoutJump(int from, int to, float t)
    {
        Begin(from, to, t, false);
    }

    private void Begin(int from, int to, float t, bool jump)
    {
        label = GetComponent<UILabel>();
        iFrom = from;
        iTo = to;
        fTime = t;
        fTimeUsed = 0f;
        isJump = jump;
        isRunning = true;
        // A zero or negative duration draws the final value at once and stops.
        Draw(t > 0f ? 0f : 1f);
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }
        fTimeUsed += Time.deltaTime;
        Draw(fTime > 0f ? Mathf.Clamp01(fTimeUsed / fTime) : 1f);
    }

    private void Draw(float rate)
    {
        if (label != null)
        {
            label.text = Mathf.RoundToInt(Mathf.Lerp(iFrom, iTo, rate)).ToString();
        }
        // The pulse runs two full sine cycles over the run, reaching 1.2x at rates 0.125 and 0.625
        // and 0.8x at 0.375 and 0.875, and returns to 1 at the end.
        float scale = (isJump && rate < 1f) ? 1f + 0.2f * Mathf.Sin(rate * Mathf.PI * 4f) : 1f;
        transform.localScale = new Vector3(scale, scale, 1f);
        if (rate >= 1f)
        {
            isRunning = false;
        }
    }
}

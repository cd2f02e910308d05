/*
 * Adds elapsed time while bWork is set and returns true from Update once the total passes
 * fReplyTime. Start resets to 0 with a limit of 100; End stops counting.
 */
using UnityEngine;

/// <summary>
/// 迷你计时器
/// </summary>
public class MiniTimer
{
    public float fTotalTime = 0;
    public bool bWork;
    public float fReplyTime;

    public void Start()
    {
        fTotalTime = 0;
        fReplyTime = 100;
        bWork = true;
    }

    public bool Update(float fDelta)
    {
        if (bWork)
        {
            fTotalTime += fDelta;
            // Once past the limit, every later Update returns true until End or Start is called.
            if (fTotalTime > fReplyTime)
            {
                return true;
            }
        }
        return false;
    }

    public void End()
    {
        fTotalTime = 0;
        bWork = false;
    }
}

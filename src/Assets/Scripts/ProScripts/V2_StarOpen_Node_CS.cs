/*
 * Plays a two-step star reveal. Step 1 hides the gold star, shows the burst object and polls every
 * 0.1 s until particleStep01 stops. Step 2 then shows the star and the flash. SetStep stores a
 * one-shot callback that receives the star index when the reveal ends.
 */
using UnityEngine;
using dradevan;
using dradevan.Tools;

public class V2_StarOpen_Node_CS : MonoBehaviour
{
    public delegate void StepFinish(int index);
    public StepFinish OnStepFinish;

    public GameObject objStarGold;//金色星星
    public GameObject objBomb;//爆炸效果节点
    public GameObject objFlash;//闪光
    /// <summary>
    /// 爆炸效果结束
    /// </summary>
    public ParticleSystem particleStep01;

    /// <summary>
    /// Guards StartInvoke so that only one polling InvokeRepeating runs at a time.
    /// </summary>
    protected bool isStartInvoke = false;
    int iStarIndex;

    // Use this for initialization
    void Start () {
	
	}

    //请求检查粒子何时停止调用
    void StartInvoke()
    {
        if (isStartInvoke)
        {
            return;
        }


        isStartInvoke = true;

        InvokeRepeating("Step01_Finish", 0, 0.1f);
    }


    protected void CancelMyInvoke()
    {
        if (isStartInvoke)
        {
            isStartInvoke = false;

            // CancelInvoke with no arguments stops every pending Invoke on this component.
            CancelInvoke();
        }
    }



    public void SetStep(int step, StepFinish callback, int starIndex)
    {
        iStarIndex = starIndex;
        OnStepFinish = callback;
        // A step other than 1 or 2 only stores the callback and index, and shows nothing.
        switch (step)
        {
            case 1:
                Step01_Show();
                break;
            case 2:
                Step02_Show();
                break;
        }
    }

    void Step01_Show()
    {
        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_Star, 0.1f);

        objStarGold.SetActive(false);
        objBomb.SetActive(true);

        StartInvoke();
    }
    /// <summary>
    /// 粒子特效结束
    /// </summary>
    void Step01_Finish()
    {
        if (particleStep01 != null)
        {
            if (particleStep01.isStopped)
            {
                objBomb.SetActive(false);
                CancelMyInvoke();
                Step02_Show();
            }

        }
        else
        {
            // With no particle system assigned, the callback fires on the first poll and step 2 is
            // skipped, so the gold star stays hidden.
            RunCallback();
            CancelMyInvoke();
        }

    }
    void Step02_Show()
    {
        objStarGold.SetActive(true);
        objFlash.SetActive(true);
        RunCallback();
    }


    private void RunCallback()
    {
        if (OnStepFinish != null)
        {
            OnStepFinish(iStarIndex);
            // The callback is cleared after the call, so a later step cannot report the same star
            // twice.
            OnStepFinish = null;
        }
    }




}

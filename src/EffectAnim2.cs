/*
 * Toggles one Animator and chains to a follow-up object. The flag passed to AnimationStart decides
 * whether a later SendToData call reaches targetObj.
 */
using UnityEngine;
using dradevan.Tools;

public class EffectAnim2 : MonoBehaviour
{
    public GameObject objNext;
    public Animator anim;
    public GameObject targetObj;
    public bool isUseFunc = false;///是否 调用 func方法

    void Start()
    {
    }

    public void AnimationStart(bool b)
    {
        isUseFunc = b;///只有压缩才会调用...
        if (anim != null)
        {
            anim.enabled = true;
        }
    }

    /// <summary>
    /// Shows objNext and stops this animator, handing over to the next object.
    /// </summary>
    public void HideAndShowNext()
    {
        if (objNext != null) { objNext.SetActive(true); }
        if (anim != null) { anim.enabled = false; }
    }

    public void SendToData()
    {
        // Only sends the message when the last AnimationStart call passed true.
        if (isUseFunc)
        {
            targetObj.SendMessage("SendData");
        }
    }
}

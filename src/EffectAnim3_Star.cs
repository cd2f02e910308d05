/*
 * HideMyself disables the Animator only; the object itself stays active.
 */
using UnityEngine;

public class EffectAnim3_Star : MonoBehaviour
{
    public Animator anim;
    public GameObject targetObj;

    public void HideMyself()
    {
        anim.enabled = false;
    }
}

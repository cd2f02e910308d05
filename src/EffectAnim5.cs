/*
 * Nothing happens until Init is called. Init then waits delayDel seconds (1.5 by default) and
 * destroys this whole gameObject immediately.
 */
using UnityEngine;
using System.Collections;

public class EffectAnim5 : MonoBehaviour
{
    public float delayDel = 1.5f;
    void Start()
    {
    }
    public void Init()
    {
        StartCoroutine(DelayDelMyself(delayDel));
    }
    IEnumerator DelayDelMyself(float delayDel)
    {
        yield return new WaitForSeconds(delayDel);
        if (gameObject)
        {
            GameObject.DestroyImmediate(gameObject);
        }
    }
}

/*
 * When isRunDestroy is set before Start runs, waits delayDestroyTime seconds and then destroys
 * targetObj. Just before that, it invokes OnCallBack_Del once, passing this component's own
 * gameObject.
 */
using UnityEngine;
using System.Collections;

public class EffectAnim4 : MonoBehaviour
{
    public delegate void CallBack_Del(GameObject obj);
    public bool isRunDestroy;
    public GameObject targetObj;
    public float delayDestroyTime;
    public CallBack_Del OnCallBack_Del = null;

    void Start()
    {
        if (isRunDestroy) { StartCoroutine(RunDestroy()); }
    }
    IEnumerator RunDestroy()
    {
        yield return new WaitForSeconds(delayDestroyTime);
        DestroyMyself();
        StopCoroutine("RunDestroy");
    }
    void DestroyMyself()
    {
        if (targetObj != null)
        {
            // The callback is cleared after one call, and it only runs if targetObj is still
            // non-null.
            if (OnCallBack_Del != null) { OnCallBack_Del(gameObject); OnCallBack_Del = null; }
            GameObject.Destroy(targetObj);
        }
    }
}

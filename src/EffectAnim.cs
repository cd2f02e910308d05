/*
 * Drives one effect object held in obj. DestroyMyself_delay waits delayTime seconds, then calls
 * DestroyMyself. OnSpawned and OnDespawned switch isLoadFromPool on and off. While that flag is
 * set, DestroyMyself only logs an error and leaves obj in place. HideMyself and CallParentFunc act
 * on the same obj.
 */
using UnityEngine;
using System.Collections;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class EffectAnim : MonoBehaviour
{
    public GameObject obj;
    bool isUseFunc = false;///SendMessage...
    bool isLoadFromPool = false;
    public float delayTime = 1.0f;
    void Start()
    {
    }
    void OnSpawned() { isLoadFromPool = true; }
    void OnDespawned() { isLoadFromPool = false; }

    public void DestroyMyself_delay()
    {
        StartCoroutine(DelayTimeCall(delayTime));
    }
    IEnumerator DelayTimeCall(float t)
    {
        yield return new WaitForSeconds(t);
        // The wait is checked against obj again, so clearing obj during the delay skips the
        // destroy.
        if (obj != null) { StopCoroutine("DelayTimeCall"); DestroyMyself(); }
    }
    public void DestroyMyself()
    {
        if (obj != null)
        {
            // A pooled instance is never destroyed here; only objects not marked by OnSpawned
            // reach GameObject.Destroy.
            if (isLoadFromPool) { Debug.LogError("Unity 4.3.4 出错."); }
            else { GameObject.Destroy(obj); }
        }
    }
    public void HideMyself()
    {
        if (obj != null) { obj.SetActive(false); }
    }

    public void CallParentFunc()
    {
        if (obj == null) { Debug.LogError("这里必须报个错误...特效的ainm对象错误"); return; }
        obj.SendMessage("CallNewPosData");
    }
}

/*
 * Schedules a pooled effect's return to the effect pool fDeleteDelay seconds after OnSpawned.
 * DestroySelf can also be called early, and a flag stops the object from being returned twice per
 * spawn.
 */
using UnityEngine;

/// <summary>
/// 从特效池生成的特效、技能体的基类：生成后 fDeleteDelay 秒自动回收（子类先设好 fDeleteDelay 再调 base.OnSpawned）
/// </summary>
public class EffectParent : MonoBehaviour
{
    public float fDeleteDelay = 3f;

    private bool bDestroyed;

    protected void OnSpawned()
    {
        bDestroyed = false;
        // Drops a timer left over from an earlier spawn. A delay of 0 or less keeps the effect
        // until DestroySelf is called.
        CancelInvoke("DestroySelf");
        if (fDeleteDelay > 0f)
        {
            Invoke("DestroySelf", fDeleteDelay);
        }
    }

    public void DestroySelf()
    {
        if (bDestroyed)
        {
            return;
        }
        bDestroyed = true;
        CancelInvoke("DestroySelf");
        ObjectManager.Destroy(EffectManager.strPoolName, transform);
    }
}

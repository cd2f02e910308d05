/*
 * Shakes the object's local position in its X and Y with a random offset that shrinks linearly to
 * zero over fShakeTime, then puts it back.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 战斗中的 Boss 头像：车撞到 Boss 时头像被撞得震动一下
/// </summary>
public class BossView : MonoBehaviour
{
    public float fShakeTime = 0.5f;
    public float fShakeRange = 10f;

    private Vector3 v3BasePos;
    private bool bShaking;

    public void KnockFly()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // The base is captured only when not shaking, so a new hit mid-shake still returns to the
        // true rest position.
        if (!bShaking)
        {
            v3BasePos = transform.localPosition;
        }
        StopAllCoroutines();
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        bShaking = true;
        for (float fTime = 0f; fTime < fShakeTime; fTime += Time.deltaTime)
        {
            // With range 10, halfway through the shake the offset is at most 5 each way.
            float fRange = fShakeRange * (1f - fTime / fShakeTime);
            transform.localPosition = v3BasePos + new Vector3(Random.Range(-fRange, fRange), Random.Range(-fRange, fRange), 0f);
            yield return null;
        }
        transform.localPosition = v3BasePos;
        bShaking = false;
    }
}

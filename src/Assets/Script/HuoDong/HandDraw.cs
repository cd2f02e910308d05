/*
 * Loops a hand marker along a fixed 1.6-second path for as long as the component is enabled.
 * OnEnable restarts the clock, and Update uses the elapsed time to choose a phase: rest at start,
 * two lerps, hold at end, then hidden.
 */
using UnityEngine;

public class HandDraw : MonoBehaviour
{
    public Vector3 posStart;
    public Vector3 posMiddle;
    public Vector3 posEnd;
    public GameObject objHand;
    /// <summary>
    /// These are the upper bounds of each phase; the last entry is the loop length used by the
    /// modulo in Update.
    /// </summary>
    private float[] fTimeStep = new float[] { 0.2f, 0.7f, 1.2f, 1.4f, 1.6f };
    private float fTimeStart = -1;

    void Start()
    {

    }

    void OnEnable()
    {
        objHand.SetActive(true);
        objHand.transform.localPosition = posStart;
        // Uses real time, so the loop keeps running when Time.timeScale is changed.
        fTimeStart = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float fTime = Time.realtimeSinceStartup - fTimeStart;
        fTime = fTime % fTimeStep[4];
        if (fTime <= fTimeStep[0])
        {
            objHand.SetActive(true);
            objHand.transform.localPosition = posStart;
        }
        else if (fTime <= fTimeStep[1])
        {
            // The divisor 0.5 equals the gap between these bounds. For example, at fTime 0.45 the
            // lerp factor is (0.45 - 0.2) / 0.5 = 0.5, which puts the hand halfway to posMiddle.
            objHand.transform.localPosition = Vector3.Lerp(posStart, posMiddle, (fTime - fTimeStep[0]) / 0.5f);
        }
        else if (fTime <= fTimeStep[2])
        {
            objHand.transform.localPosition = Vector3.Lerp(posMiddle, posEnd, (fTime - fTimeStep[1]) / 0.5f);
        }
        else if (fTime <= fTimeStep[3])
        {
            objHand.transform.localPosition = posEnd;
        }
        else
        {
            objHand.SetActive(false);
        }
    }

}

/*
 * Picks the low or high quality water object once at start. Each LateUpdate, moves this object to
 * follow the camera on z only and slowly spins the skybox.
 */
using UnityEngine;
using dradevan;

public class SkyboxManager : MonoBehaviour
{
    public Camera mainCamera;
    public GameObject waterLow;
    public GameObject waterHight;
    public Transform skyBox;
    private Vector3 v3Delta = new Vector3();

    public float yunSpeed = 0.03f;

	// Use this for initialization
	void Start ()
    {
        //如果是低质量那么就显示低质量的水体，否则就显示高质量的水体
        if ((int)GodBLL.quality < 1)
        {
            waterLow.SetActive(true);
            waterHight.SetActive(false);
        }
        else
        {
            waterLow.SetActive(false);            
            waterHight.SetActive(true);
        }
	}

    public void InitDeltaPosition()
    {
        v3Delta = Vector3.zero;
    }

    void LateUpdate()
    {
        // Only z follows the camera plus the offset; x and y come from `v3Delta` alone. Example:
        // camera (3, 5, 100) with a zero offset places this at (0, 0, 100).
        Vector3 v3NewPosition = v3Delta + mainCamera.transform.position;
        v3NewPosition.y = v3Delta.y;
        v3NewPosition.x = v3Delta.x;
        transform.position = v3NewPosition;

        if (skyBox != null)
        {
            Vector3 tempEuler = skyBox.localEulerAngles;
            // Adds `yunSpeed` degrees each frame, so the spin rate depends on frame rate; the
            // modulo keeps y within 0..360.
            tempEuler.y += yunSpeed;
            tempEuler.y %= 360;
            skyBox.localEulerAngles = tempEuler;
        }
    }

    void OnDestroy()
    {
		CancelInvoke();
    }
}

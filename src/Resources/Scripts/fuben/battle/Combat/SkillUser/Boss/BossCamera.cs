/*
 * Moves a camera from the player's view to a shot of the boss. InitialPos and InitialAim set the
 * start and end points before ActiveCamera starts the clock. Update lerps the position and aim
 * point over fMoveTime, holds for fStayTime, then calls end once.
 */
using UnityEngine;

/// <summary>
/// Boss 的表演镜头（Boss 上可挂多个，按 cameraName 区分：bossShow、bossDead）：
/// 镜头从玩家镜头的位置、看点出发，移到 Boss 面前看着 Boss，停留一会儿后回调 end。
/// </summary>
public class BossCamera : MonoBehaviour
{
    public string cameraName;
    /// <summary>镜头终点、看点（Boss 的本地坐标）</summary>
    public Vector3 v3CameraOffset = new Vector3(0f, 3f, 8f);
    public Vector3 v3AimOffset = new Vector3(0f, 2f, 0f);
    public float fMoveTime = 1f;
    public float fStayTime = 1.5f;

    [System.NonSerialized] public GameObject cameraObject;
    public System.Action end;

    private Vector3 posStart, aimStart, posEnd, aimEnd;
    /// <summary>
    /// -1 means not running.
    /// </summary>
    private float fTime = -1f;

    public void InitialPos(Vector3 posCamera, Vector3 posAim)
    {
        posStart = posCamera;
        aimStart = posAim;
    }

    public void InitialAim(Vector3 posBoss, Quaternion rotBoss)
    {
        // Offsets turn with the boss: a boss at the origin with no rotation puts the camera at (0,
        // 3, 8), aimed at (0, 2, 0).
        posEnd = posBoss + rotBoss * v3CameraOffset;
        aimEnd = posBoss + rotBoss * v3AimOffset;
    }

    public void ActiveCamera()
    {
        fTime = 0f;
        // cameraObject must be set before this call.
        PlaceCamera(0f);
    }

    void Update()
    {
        if (fTime < 0f || cameraObject == null)
        {
            return;
        }
        fTime += Time.deltaTime;
        // Lerp clamps t at 1, so after fMoveTime the camera rests at the end point; a zero
        // fMoveTime jumps straight there.
        PlaceCamera(fMoveTime > 0f ? fTime / fMoveTime : 1f);
        if (fTime >= fMoveTime + fStayTime)
        {
            fTime = -1f;
            if (end != null)
            {
                end();
            }
        }
    }

    void PlaceCamera(float t)
    {
        Vector3 pos = Vector3.Lerp(posStart, posEnd, t);
        Vector3 aim = Vector3.Lerp(aimStart, aimEnd, t);
        cameraObject.transform.position = pos;
        // LookRotation needs a nonzero direction, so the rotation is kept when aim and position
        // coincide.
        if ((aim - pos).sqrMagnitude > 1e-6f)
        {
            cameraObject.transform.rotation = Quaternion.LookRotation(aim - pos);
        }
    }
}

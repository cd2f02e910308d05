/*
 * Places a follow camera behind and above the character on each LateUpdate, using a per-state
 * offset rotated by the character's yaw plus a turn lag angle. SetChangeNormalCamera,
 * SetCameraState and OnCameraPathFinish can each start a blend through BeginChange, which
 * snapshots the current offset so LateUpdate can lerp from it to TargetOffset over the given time.
 * SetTurnAngle adds to the lag angle, and LateUpdate eases it back toward zero, so the camera
 * swings round after a turn. Height is smoothed separately through fCameraY, and the Stay state
 * leaves the camera where it is.
 */
using UnityEngine;

/// <summary>
/// 主角跟随镜头：摄像机（cameraObject）留在主角身后上方，距离随镜头状态平滑切换（加速拉远、QTE 抬高、变大时拉远……），
/// 转弯时镜头先滞后再慢慢跟上，跳跃时竖直方向缓跟
/// </summary>
public class PlayerCamera : MonoBehaviour
{
    public GameObject cameraObject;
    [HideInInspector]
    public Enum_NormalCameraState eNormalState = Enum_NormalCameraState.normal;

    /// <summary>各普通镜头状态下摄像机相对主角的位置（按 Enum_NormalCameraState 的序号）</summary>
    public Vector3[] arrCameraOffset = new Vector3[]
    {
        new Vector3(0f, 4f, -7f),
        new Vector3(0f, 4.5f, -9.5f),
        new Vector3(0f, 7f, -5f),
        new Vector3(0f, 2f, -4f),
        new Vector3(0f, 3f, -5.5f),
        new Vector3(0f, 6f, -8f),
        new Vector3(0f, 6f, -10f),
        new Vector3(0f, 5f, -8f),
    };
    /// <summary>注视点相对主角的位置</summary>
    public Vector3 v3AimOffset = new Vector3(0f, 1.5f, 6f);
    public float fLargerScale = 1.8f;
    public float fFollowY = 5f;
    public float fTurnRecover = 4f;
    public float fBlendTime = 1f;

    private Enum_PlayerCameraState eCameraState = Enum_PlayerCameraState.normal;
    private Vector3 v3Offset;
    private Vector3 v3From;
    private float fChangeTime;
    private float fChangeTotal;
    private float fTurnAngle;
    private float fCameraY;
    private bool hasCameraY = false;
    private float fBaseY;
    private PlayerManager player;

    void Awake()
    {
        player = GetComponent<PlayerManager>();
        fBaseY = transform.position.y;
        v3Offset = TargetOffset();
    }

    Vector3 TargetOffset()
    {
        // The state's ordinal indexes the offset table, and clamping keeps an ordinal past the
        // table's end on the last entry instead of throwing.
        Vector3 offset = arrCameraOffset[Mathf.Clamp((int)eNormalState, 0, arrCameraOffset.Length - 1)];
        // Larger scales the whole offset, so the first entry (0, 4, -7) becomes (0, 7.2, -12.6) at
        // the default scale of 1.8.
        return eCameraState == Enum_PlayerCameraState.Larger ? offset * fLargerScale : offset;
    }

    Quaternion Yaw()
    {
        // Adding the lag angle to the character's yaw keeps both the camera position and the aim
        // point on the pre-turn heading until fTurnAngle decays.
        return Quaternion.Euler(0f, transform.eulerAngles.y + fTurnAngle, 0f);
    }

    void BeginChange(float time)
    {
        // Starting from the current offset rather than the old target lets a blend that begins
        // during another blend continue without a jump.
        v3From = v3Offset;
        fChangeTime = 0f;
        fChangeTotal = time;
    }

    /// <summary>在 time 秒内切换到 state 的镜头距离</summary>
    public void SetChangeNormalCamera(Enum_NormalCameraState state, float time)
    {
        eNormalState = state;
        BeginChange(time);
    }

    public void SetCameraState(Enum_PlayerCameraState state)
    {
        eCameraState = state;
        BeginChange(0.5f);
    }

    /// <summary>主角转弯转过的角度：镜头先留在原方向，再慢慢跟上</summary>
    public void SetTurnAngle(float angle)
    {
        fTurnAngle += angle;
    }

    /// <summary>
    /// 运镜结束，接回跟随；changeCameraState 为真时从摄像机当前位置平滑过渡，否则直接就位
    /// </summary>
    public void OnCameraPathFinish(bool changeCameraState)
    {
        enabled = true;
        hasCameraY = false;
        if (changeCameraState && cameraObject != null)
        {
            // Converts the camera's world position into an offset in the yawed frame, so the blend
            // starts exactly where the camera path left the camera.
            v3Offset = Quaternion.Inverse(Yaw()) * (cameraObject.transform.position - transform.position);
            BeginChange(fBlendTime);
        }
        else
        {
            v3Offset = TargetOffset();
            // A zero total sends LateUpdate into its else branch, which snaps straight to the
            // target offset.
            fChangeTotal = 0f;
        }
    }

    /// <summary>主角脚下路面的高度</summary>
    public float GetBaseSurface()
    {
        RoadNode road = player != null ? player.currentRoadNode : null;
        // Falls back to the height recorded in Awake when there is no current road node or the
        // node has no ground transform.
        return road != null && road.transGround != null ? road.transGround.position.y : fBaseY;
    }

    public Vector3 GetCameraAim()
    {
        return transform.position + Yaw() * v3AimOffset;
    }

    void LateUpdate()
    {
        if (cameraObject == null)
        {
            return;
        }
        float dt = Time.deltaTime;
        if (fChangeTime < fChangeTotal)
        {
            fChangeTime += dt;
            // The target is read again every frame, so a state change during a blend retargets it;
            // with a 1 s blend, after 0.25 s the offset is a quarter of the way from v3From to the
            // target.
            v3Offset = Vector3.Lerp(v3From, TargetOffset(), fChangeTime / fChangeTotal);
        }
        else
        {
            v3Offset = TargetOffset();
        }
        // The decay depends on frame time: at 60 fps with fTurnRecover 4, each frame keeps about
        // 93% of the remaining lag angle.
        fTurnAngle = Mathf.Lerp(fTurnAngle, 0f, dt * fTurnRecover);
        // Stay still advances the blend and the turn decay above, so the offset is current when
        // the state changes back.
        if (eCameraState == Enum_PlayerCameraState.Stay)
        {
            return;
        }
        Vector3 pos = transform.position + Yaw() * v3Offset;
        // The first frame after enabling, or after a camera path, takes the target height
        // directly; later frames ease toward it at fFollowY, so a jump moves the camera up with a
        // lag.
        fCameraY = hasCameraY ? Mathf.Lerp(fCameraY, pos.y, dt * fFollowY) : pos.y;
        hasCameraY = true;
        pos.y = fCameraY;
        cameraObject.transform.position = pos;
        Vector3 look = GetCameraAim() - pos;
        // Skips the rotation when the camera and the aim point nearly coincide, because
        // LookRotation of a near-zero vector has no direction.
        if (look.sqrMagnitude > 0.0001f)
        {
            cameraObject.transform.rotation = Quaternion.LookRotation(look);
        }
    }
}

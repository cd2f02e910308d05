/*
 * Moves a camera through a pooled path of control points and, for an opening path, starts the run
 * once the movement ends. CameraPathBLL.LoadCameraPath places the prefab, gives its
 * CameraPathAnimator the main camera if none is set, and inserts a first control point for the
 * caller to fill. The animator turns local points into world points relative to transPath the
 * first time it needs them, and keeps that list until ResetPath, which OnSpawned calls, clears it.
 * Play then samples the path each Update over pathTime seconds, while Skip jumps to the end.
 * Either way Finish invokes OnFinished, which CameraPathBLL sets in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 运镜路径上的一个控制点
/// </summary>
public class CameraPathControlPoint
{
    public Vector3 worldPosition;
    public Vector3 trackDirection = Vector3.forward;
}

/// <summary>
/// 按控制点移动摄像机（animationObject）：pathTime 秒内依次经过各点，有注视目标时看向目标，否则沿各点的朝向
/// </summary>
public class CameraPathAnimator : MonoBehaviour
{
    public Transform animationObject;
    public Transform orientationTarget;
    /// <summary>控制点（相对 transPath 的坐标）</summary>
    public List<Vector3> listLocalPoint = new List<Vector3>();
    public Transform transPath;
    public float pathTime = 3f;
    public System.Action OnFinished;

    private List<CameraPathControlPoint> listPoint;
    private bool isPlaying = false;
    private float fTime;

    List<CameraPathControlPoint> Points()
    {
        if (listPoint == null)
        {
            // Every direction is root.forward at the time the list is built, so moving root later
            // changes nothing until ResetPath.
            Transform root = transPath != null ? transPath : transform;
            listPoint = new List<CameraPathControlPoint>();
            foreach (Vector3 local in listLocalPoint)
            {
                CameraPathControlPoint point = new CameraPathControlPoint();
                point.worldPosition = root.TransformPoint(local);
                point.trackDirection = root.forward;
                listPoint.Add(point);
            }
        }
        return listPoint;
    }

    /// <summary>重新放置后按新位置重算控制点</summary>
    public void ResetPath()
    {
        // Dropping the list makes the next Points() rebuild it from listLocalPoint, which also
        // discards a point InsertStartPoint added.
        listPoint = null;
        isPlaying = false;
    }

    /// <summary>在开头插入一个控制点（调用者把它设为摄像机当前的位置和朝向），返回它</summary>
    public CameraPathControlPoint InsertStartPoint()
    {
        CameraPathControlPoint point = new CameraPathControlPoint();
        point.worldPosition = transform.position;
        point.trackDirection = transform.forward;
        // Points() builds the list first, so the inserted point lasts only until ResetPath;
        // calling this twice adds two start points.
        Points().Insert(0, point);
        return point;
    }

    public void Play()
    {
        fTime = 0f;
        isPlaying = true;
        // Sampling 0 at once puts the camera on the first point in this same frame, before any
        // Update runs.
        Sample(0f);
    }

    public void Skip()
    {
        if (isPlaying)
        {
            fTime = pathTime;
            // Skip does nothing unless the path is playing, and Finish clears isPlaying, so
            // OnFinished fires at most once per Play.
            Sample(1f);
            Finish();
        }
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        fTime += Time.deltaTime;
        // A pathTime of 0 or less samples progress 1, putting the camera on the last point, and
        // the check below ends play in that first Update.
        Sample(pathTime > 0f ? fTime / pathTime : 1f);
        if (fTime >= pathTime)
        {
            Finish();
        }
    }

    void Finish()
    {
        isPlaying = false;
        if (OnFinished != null)
        {
            OnFinished();
        }
    }

    /// <summary>k 为 0~1 的进度，控制点之间线性插值</summary>
    void Sample(float k)
    {
        List<CameraPathControlPoint> points = Points();
        if (animationObject == null || points.Count == 0)
        {
            return;
        }
        // For example, with 4 points and k of 0.5, k becomes 1.5, so i is 1, j is 2 and t is 0.5,
        // halfway between the second and third points. At k of 1, i and j are both 3 and t is 0.
        k = Mathf.Clamp01(k) * (points.Count - 1);
        int i = Mathf.Min(Mathf.FloorToInt(k), points.Count - 1);
        int j = Mathf.Min(i + 1, points.Count - 1);
        float t = k - i;
        animationObject.position = Vector3.Lerp(points[i].worldPosition, points[j].worldPosition, t);
        Vector3 look = orientationTarget != null ? orientationTarget.position - animationObject.position
            : Vector3.Lerp(points[i].trackDirection, points[j].trackDirection, t);
        // A near-zero look vector is skipped and the rotation is left as it was. This happens when
        // the target sits on the camera, or when opposite track directions cancel in the lerp, as
        // they do at t of 0.5.
        if (look.sqrMagnitude > 0.0001f)
        {
            animationObject.rotation = Quaternion.LookRotation(look);
        }
    }
}

/// <summary>
/// 一段运镜（对象池 CameraPath 的预制）：开场运镜播完或被跳过后正式开跑；结束运镜（胜利）只负责移动镜头
/// </summary>
public class CameraPathBLL : MonoBehaviour
{
    public CameraPathAnimator scriptCameraAnimator;
    /// <summary>是否开场运镜</summary>
    public bool isStartPath = true;

    void Awake()
    {
        if (scriptCameraAnimator == null)
        {
            scriptCameraAnimator = gameObject.AddComponent<CameraPathAnimator>();
        }
        if (scriptCameraAnimator.transPath == null)
        {
            scriptCameraAnimator.transPath = transform;
        }
        // This assignment replaces any handler already set on the animator rather than adding one.
        scriptCameraAnimator.OnFinished = OnPathFinished;
    }

    void OnSpawned()
    {
        if (scriptCameraAnimator != null)
        {
            scriptCameraAnimator.ResetPath();
        }
    }

    /// <summary>
    /// 从对象池 CameraPath 取一段运镜放到 position/rotation，point1 返回插在开头的控制点
    /// </summary>
    public static CameraPathBLL LoadCameraPath(string name, Transform parent, Vector3 position, Quaternion rotation, bool isStart, ref CameraPathControlPoint point1)
    {
        Transform trans = ObjectManager.LoadPrefab(Enum_PoolName.CameraPath.ToString(), name, parent);
        if (trans == null)
        {
            return null;
        }
        trans.position = position;
        trans.rotation = rotation;
        CameraPathBLL path = trans.GetComponent<CameraPathBLL>();
        if (path == null)
        {
            // A prefab without CameraPathBLL gets one here; if the object is active, its Awake
            // runs during AddComponent and adds the animator.
            path = trans.gameObject.AddComponent<CameraPathBLL>();
        }
        path.isStartPath = isStart;
        // This only fills an unset animationObject. With no main camera it stays null, and Sample
        // then does nothing.
        if (path.scriptCameraAnimator.animationObject == null && Camera.main != null)
        {
            path.scriptCameraAnimator.animationObject = Camera.main.transform;
        }
        // point1 receives the new first point so the caller can set it to the camera's pose. Until
        // then it holds the animator object's position and forward.
        point1 = path.scriptCameraAnimator.InsertStartPoint();
        return path;
    }

    public void Skip()
    {
        scriptCameraAnimator.Skip();
    }

    void OnPathFinished()
    {
        GameMainBLL game = GameMainBLL.ins;
        // An ending path, or a missing GameMainBLL, stops here, so only the opening path hides the
        // skip button, starts the stage timer and starts the run.
        if (!isStartPath || game == null)
        {
            return;
        }
        game.ShowHideSkipButton(false);
        game.EnableSkyScript(true);
        game.StartStageTimeCounter();
        game.GameRun(true);
        if (PlayerManager.ins != null)
        {
            PlayerManager.ins.Start_RoleRun();
        }
        // Once the run has started, the game's reference to this path is cleared.
        game.scriptCameraPath = null;
    }
}

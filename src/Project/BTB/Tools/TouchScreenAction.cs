/*
 * Spawns a pooled touch effect under transPrant at each press and, on high quality, along a drag,
 * but only while ConstValue.isScreenTouch is set. Update keeps the last effect point in posNow,
 * and ShowPoint places the effect at the camera's world point for it. The isOpen flag is cleared
 * on each spawn and restored by the OpenShow coroutine 0.03 s later, so at most one effect appears
 * per interval.
 */
using System.Collections;
using UnityEngine;
using dradevan.Tools;

/// <summary>
/// 触屏动作处理
/// </summary>
/// <description>控制触屏的动作，触碰点显示动画</description>
public class TouchScreenAction : MonoBehaviour
{

    /// <summary>
    /// Transform对象
    /// </summary>
    public Transform transPrant;
    /// <summary>
    /// 摄影机
    /// </summary>
    public Camera cameraMain;
    /// <summary>
    /// 屏幕点
    /// </summary>
    private Vector2 posNow;
    /// <summary>
    /// 特效是否开启
    /// </summary>
    private bool isOpen = true;
    /// <summary>
    /// 移动距离
    /// </summary>
    private float fMoveDistance = 40f;
    #region 初始化方法
    /// <summary>
    /// 启动脚本
    /// </summary>
    void Start()
    {

    }
    #endregion
    #region 运行方法
    void OnPress(bool isPress)
    {
    }
    /// <summary>
    /// 刷新
    /// </summary>
    void Update()
    {
        if (ConstValue.isScreenTouch)
        {
            if (Input.GetMouseButtonDown(0))
            {
                posNow = Input.mousePosition;
                ShowPoint(posNow);
                // In endless mode a press also calls ShowALL on the endless account root, but only
                // if its instance exists.
                if (ConstValue.isEndless && AccountRoot_Endless.ins)
                {
                    AccountRoot_Endless.ins.ShowALL();
                }
            }
            if (Input.GetMouseButton(0))
            {
                Vector2 cur_poss = Input.mousePosition;
                float distans = Vector2.Distance(posNow, cur_poss);
                // A drag effect needs the pointer at least fMoveDistance (40) pixels from posNow:
                // moving from (100,100) to (130,130) is about 42.4 and passes, while (120,120) is
                // about 28.3 and does not.
                if (distans >= fMoveDistance)
                {
                    OnDrag(cur_poss);
                }
            }
        }
    }

    /// <summary>
    /// 显示触碰点
    /// </summary>
    /// <param name="point">屏幕坐标</param>
    private void ShowPoint(Vector2 point)
    {
        if (!isOpen)
        {
            return;
        }
        Transform transEff = ObjectManager.LoadPrefab(Enum_PoolName.God.ToString(), "touch");
        transEff.parent = transPrant;
        transEff.localScale = Vector3.one;
        Vector3 tmp = cameraMain.ScreenToWorldPoint(point);
        transEff.position = tmp;
        transEff.gameObject.SetActive(true);
        // Spawns stay blocked until OpenShow resets the flag, so a fast drag cannot add an effect
        // every frame.
        isOpen = false;
        StartCoroutine(OpenShow());
    }

    /// <summary>
    /// 打开特效
    /// </summary>
    IEnumerator OpenShow()
    {
        yield return new WaitForSeconds(0.03f);
        isOpen = true;
    }
    private void Open(System.Collections.Generic.List<object> list)
    {
        isOpen = true;
    }

    /// <summary>
    /// 划动
    /// </summary>
    /// <param name="current">当前屏幕坐标</param>
    private void OnDrag(Vector2 current)
    {
        if (GodBLL.quality >= Enum_Quality.High)
        {
            // posNow only moves here, so on lower quality the press point stays the reference and
            // no drag effects appear.
            posNow = current;
            ShowPoint(posNow);
        }
    }
    #endregion
}

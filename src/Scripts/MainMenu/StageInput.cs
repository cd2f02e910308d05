/*
 * Turns vertical swipes into StageMover movement. Update skips input while the component is
 * disabled, a popup or message box is active, or a TeachBLL instance exists; otherwise it runs the
 * touch path. A press that stays inside iPixel_Click on both axes counts as a click. A move beyond
 * it switches to sliding, which passes the vertical offset from the touch start. On release the
 * speed of the last segment goes to EndTouch. The mouse path mirrors this with phases that
 * UpdateMousePhase advances.
 */
using UnityEngine;
using dradevan.Tools;

public class StageInput : MonoBehaviour
{
    /// <summary>
    /// Inclusive per-axis limit in pixels: a move of (8, -10) stays a click, while (0, 11) starts
    /// sliding.
    /// </summary>
    public int iPixel_Click = 10;
    [HideInInspector]
    public float fStartSpeed;
    [HideInInspector]
    public bool bSliding = false;
    public StageMover m_mover;
    public Transform popWindow;
    public bool bActive_StageInput = true;

    Swipe m_swipe;
    MouseTouch m_MouseTouch;


    public void Start()
    {
        m_MouseTouch = new MouseTouch();
        m_MouseTouch.Start();

        m_swipe = new Swipe();
    }
    
    public void Update()
    {

        if (!bActive_StageInput) { return; }
        //如果不带弹出界面，但是出现了-InfoPopWindow-
        if (popWindow != null && popWindow.gameObject != null && popWindow.gameObject.activeSelf) return;
        if (GodBLL.transMessageBox != null && GodBLL.transMessageBox.gameObject != null && GodBLL.transMessageBox.gameObject.activeSelf) return;
        if (TeachBLL.ins != null)
        {
            return;
        }

        HandleControls_touch();
    }


    void FixedUpdate()
    {
    }
    /// <summary>
    /// 处理不同平台的控制
    /// 根据需求可以扩展更多，比如重力传感器
    /// </summary>
    public void HandleControls_touch()
    {

        if (Input.touchCount > 0)
        {
            Touch t = Input.touches[0];
            // 手指刚刚触摸屏幕
            if (t.phase == TouchPhase.Began)
            {
                m_swipe = new Swipe();
                m_swipe.start = t.position;
                m_swipe.startTime = Time.time;
                m_mover.StartTouch();
            }
            // 手指在屏幕上移动
            else if (m_swipe != null && t.phase == TouchPhase.Moved)
            {
                m_swipe.endTime = Time.time;
                m_swipe.end = t.position;
                // Once sliding starts it stays on until release, even if the finger moves back
                // inside the click limit.
                if (!bSliding && !AnalyzeSwipe_Click(m_swipe))
                {
                    bSliding = true; 
                } 
                if (bSliding)
                {
                    // The offset is measured from the touch start, not from the previous frame.
                    m_mover.TouchMove(m_swipe.end.y - m_swipe.start.y);
                }
            }
            // 手指离开屏幕
            else if (m_swipe != null && (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled))
            {
                // The previous sample is saved before being overwritten so the release speed uses
                // only the final segment. For example, y going from 300 to 340 in 0.02 s gives
                // 2000.
                float fStartTime_last = m_swipe.endTime;
                Vector3 vecStart_last = m_swipe.end;

                m_swipe.endTime = Time.time;
                m_swipe.end = t.position;


                if (bSliding)
                {
                    fStartSpeed = (m_swipe.end.y - vecStart_last.y) / (m_swipe.endTime - fStartTime_last);

                    m_mover.EndTouch(fStartSpeed);
                }
                
                // Resetting here means a Moved or Ended phase without a new Began is ignored.
                m_swipe = null;
                bSliding = false;
            }
        }
    }

    public void HandleControls_mouse()
    {



        // The pause and game-over checks apply only when a GameMainBLL instance exists.
        if (GameMainBLL.ins != null)
        {
            if (GodBLL.isPause || GameMainBLL.ins.isGameOver) return;
        }

        if (m_MouseTouch.phase != MouseTouchPhase.None)
        {
            // 手指刚刚触摸屏幕
            if (m_MouseTouch.phase == MouseTouchPhase.Began)
            {
                m_swipe = new Swipe();
                m_swipe.start = m_MouseTouch.vecNow;
                m_swipe.startTime = Time.time;
                m_mover.StartTouch();
            }
            // 手指在屏幕上移动
            else if (m_swipe != null && m_MouseTouch.phase == MouseTouchPhase.Moved)
            {
                m_swipe.endTime = Time.time;
                m_swipe.end = m_MouseTouch.vecNow;
                if (!bSliding && !AnalyzeSwipe_Click(m_swipe))
                { 
                    bSliding = true; 
                } 
                if (bSliding)
                {
                    m_mover.TouchMove(m_swipe.end.y - m_swipe.start.y);
                }
            }
            // 手指离开屏幕
            if (m_swipe != null && (m_MouseTouch.phase == MouseTouchPhase.Ended || m_MouseTouch.phase == MouseTouchPhase.Canceled))
            {
                float fStartTime_last = m_swipe.endTime;
                Vector3 vecStart_last = m_swipe.end;

                m_swipe.endTime = Time.time;
                m_swipe.end = m_MouseTouch.vecNow;
                

                if (bSliding)
                {
                    fStartSpeed = (m_swipe.end.y - vecStart_last.y) / (m_swipe.endTime - fStartTime_last);

                    m_mover.EndTouch(fStartSpeed);
                }

                m_swipe = null;
                bSliding = false;
            }

        }

    }


    /// <summary>
    /// 解释点击手势，点击按钮
    /// </summary>
    private bool AnalyzeSwipe_Click(Swipe swipe)
    {
        // Compares the total offset from the swipe start, not per-frame motion.
        Vector3 vector = swipe.end - swipe.start;
        if (Mathf.Abs(vector.x) <= iPixel_Click && 
            Mathf.Abs(vector.y) <= iPixel_Click)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Advances the MouseTouch phase that HandleControls_mouse reads.
    /// </summary>
    public void UpdateMousePhase()
    {
        m_MouseTouch.UpdatePhase();
    }
}

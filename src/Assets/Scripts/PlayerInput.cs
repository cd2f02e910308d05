/*
 * Turns the first touch, or the left mouse button, into one of four swipe directions and queues
 * the matching PlayerManager command. MouseTouch tracks mouse button state across frames as None,
 * Began, Moved or Ended, and the mouse handler acts on the phase it last set. A Swipe holds the
 * start point and time; it is judged once the press has moved for longer than fTime_MinMove or has
 * ended, and it fires only if the offset passes iPixel_Click on some axis. After firing, the swipe
 * is cleared so one press gives at most one command. Start must run first, as it creates the state
 * and reads the thresholds from PlayerManager.
 */
using UnityEngine;
using dradevan.Tools;


//浦输入的划动结构体
public class Swipe
{
    public Vector3 start;  //起始点
    public Vector3 end;    //最远点
    public float startTime;//离开位置后，保持静止一定时间后，判断是否会击
    public float endTime;
}


//鼠标触发状态
public class MouseTouch
{
    /// <summary>
    /// True from the frame the left button goes down until the frame it is released.
    /// </summary>
    private bool bDowning = false;

    public Vector2 vecBegan; //开始点击位置
    public Vector2 vecNow;  //平常移动位置
    public MouseTouchPhase phase;
    public void Start()
    {
        bDowning = false;
        phase = MouseTouchPhase.None;
    }
    /// <summary>
    /// 平常的划动 和按下 都算移动事件
    /// </summary>
    public void UpdatePhase()
    {
        if(bDowning)
        {
            vecNow = Input.mousePosition;
            if(Input.GetMouseButtonUp(0))
            {
                // Ended lasts one frame; the next call finds no press and sets None.
                phase = MouseTouchPhase.Ended;
                bDowning = false;
            }
            else
            {
                // While the button is held and the cursor hasn't moved, the phase stays Began; the
                // first change of position switches it to Moved until release.
                if(phase== MouseTouchPhase.Began)
                {
                    if(vecNow!=vecBegan)
                    {
                        phase = MouseTouchPhase.Moved;
                    }
                }
            }
        }
        else  //以前没有按下,现在检查有没有按下
        {
            if (Input.GetMouseButtonDown(0))
            {
                phase = MouseTouchPhase.Began;
                vecNow = vecBegan = Input.mousePosition;
                bDowning = true;
            }
            else
            {
                phase = MouseTouchPhase.None;
            }
        }
    }
}




/// <summary>
/// 玩家输入类
/// </summary>
public class PlayerInput
{
    /// <summary>
    /// Pixel threshold per axis; offsets at or below it on both axes are not swipes.
    /// </summary>
    private int iPixel_Click;//游戏规定的滑动触发长度，超过此长度就将被判定为滑动
    /// <summary>
    /// Seconds a press must last before a Moved phase can be judged as a swipe.
    /// </summary>
    private float fTime_MinMove;//移动无效指令的有限时间[判断长按否]

    private Swipe m_swipe;

    private SwipeDir m_eSwipeDir;

    private MouseTouch m_MouseTouch;


    //不允许输入
    public bool bAllowInput = true;
    
    public  void Start()
    {
        m_MouseTouch = new MouseTouch();
        m_MouseTouch.Start();

        m_swipe = new Swipe();
        iPixel_Click = PlayerManager.ins.iPixel_Click;
        fTime_MinMove = PlayerManager.ins.fTime_MinMove;
    }
    public void SetPlayerInput(bool enable)
    {
        bAllowInput = enable;
        // Resetting MouseTouch drops any press in progress so it isn't carried over when input is
        // toggled.
        m_MouseTouch.Start();
    }

    //update处理输入
    public void Update()
    {
        if (!bAllowInput)
        {
            return;
        }
        HandleControls_touch();   //触屏操作
    }
    private void FixedUpdate()
    {
    }


    /// <summary>
    /// 处理触摸屏的数据
    /// </summary>
    public void HandleControls_touch()
    {
        // Only the first touch is read; further fingers are ignored.
        if (Input.touchCount <= 0)
        {
            return;
        }

        //执行划动操作
        Touch touch = Input.touches[0];
        if (touch.phase == TouchPhase.Began)
        {
            dradevan.Tools.Debug.Log("手指按下时间" + Time.time);
            // Every new touch starts a fresh swipe, replacing any swipe left over.
            m_swipe = new Swipe();
            m_swipe.start = touch.position;
            m_swipe.startTime = Time.time;
        }
        else
        {
            if (m_swipe != null)
            {
                // A moving finger is judged only after fTime_MinMove seconds; an ended or canceled
                // touch is judged at once.
                if ((touch.phase == TouchPhase.Moved&&(Time.time - m_swipe.startTime) > fTime_MinMove )||(touch.phase == TouchPhase.Ended  || touch.phase == TouchPhase.Canceled))
                {
                    dradevan.Tools.Debug.Log("判定手指划动成立的时间" +Time.time);
                    dradevan.Tools.Debug.Log("时间差为" + (Time.time - m_swipe.startTime).ToString());

                    m_swipe.endTime = Time.time;
                    m_swipe.end = touch.position;
                    SwipeDir eDir = AnalyzeSwipe(m_swipe);
                    if (eDir != SwipeDir.None)
                    {
                        HandleSwipe(eDir);
                        // Clearing the swipe stops the same press from issuing a second command.
                        m_swipe = null;
                    }
                }
            }
        }

        if (touch.phase == TouchPhase.Ended)
        {
            if (m_swipe != null)
            {
                m_swipe.endTime = Time.time;
                m_swipe.end = touch.position;
                SwipeDir eDir = AnalyzeSwipe(m_swipe);
                // A touch that ends without a valid direction discards its swipe.
                if (eDir == SwipeDir.None)
                {
                    m_swipe = null;
                }
            }
        }


    }

    /// <summary>
    /// 处理windows或是网页上的数据
    /// </summary>
    public  void HandleControls_mouse()
    {

        if (GameMainBLL.ins != null)
        {
            // Mouse input is ignored while paused or after game over, checked only when
            // GameMainBLL exists.
            if (GodBLL.isPause || GameMainBLL.ins.isGameOver) 
            {
                return;
            }
        }
        if (m_MouseTouch.phase == MouseTouchPhase.None)
        {
            return;
        }

        //执行划动操作

        if (m_MouseTouch.phase == MouseTouchPhase.Began)
        {
            // Because the phase stays Began while the cursor is still, this restarts the swipe and
            // its start time on each such frame.
            m_swipe = new Swipe();
            m_swipe.start = m_MouseTouch.vecNow;
            m_swipe.startTime = Time.time;
        }
        if (m_swipe != null)
        {
            if ((m_MouseTouch.phase == MouseTouchPhase.Moved && (Time.time - m_swipe.startTime) > fTime_MinMove) || (m_MouseTouch.phase == MouseTouchPhase.Ended || m_MouseTouch.phase == MouseTouchPhase.Canceled))
            {
                m_swipe.endTime = Time.time;
                m_swipe.end = m_MouseTouch.vecNow;
                SwipeDir eDir = AnalyzeSwipe(m_swipe);
                if (eDir != SwipeDir.None)
                {
                    HandleSwipe(eDir);
                    m_swipe = null;
                }
            }
        }
        if (m_MouseTouch.phase == MouseTouchPhase.Ended)
        {
            if (m_swipe != null)
            {
                m_swipe.endTime = Time.time;
                m_swipe.end = m_MouseTouch.vecNow;
                SwipeDir eDir = AnalyzeSwipe(m_swipe);
                if (eDir == SwipeDir.None)
                {
                    m_swipe = null;
                }
            }
        }
    }

    /// <summary>
    /// 分析判断为上下左右中的 哪个动作 只判断一个
    /// 例：横滑距离>竖滑距离   则判定左右采纳，判断正负仍能分为左右
    /// </summary>
    /// <param name="swipe"></param>
    /// <returns></returns>
    private SwipeDir AnalyzeSwipe(Swipe swipe)
    {
        Vector3 vDir = (swipe.end - swipe.start);
        SwipeDir eDir = SwipeDir.None;

        //移动距离小于某个值 不作响应
        {
            // Example with a threshold of 50: an offset of (30, -40) is too short and gives None.
            if (Mathf.Abs(vDir.x) <= iPixel_Click && Mathf.Abs(vDir.y) <= iPixel_Click)
            {
                return SwipeDir.None;
            }
        }

        // The larger axis decides, with ties going vertical; an offset of (80, -120) gives Down.
        if (Mathf.Abs(vDir.y) >= Mathf.Abs(vDir.x))
        {
            if (vDir.y > 0)
            {
                eDir = SwipeDir.Up;
            }
            else
            {
                eDir = SwipeDir.Down;
            }
        }
        else
        {
            if (vDir.x > 0)
            {
                eDir = SwipeDir.Right;
            }
            else
            {
                eDir = SwipeDir.Left;
            }
        }

        return eDir;
    }


    private void HandleSwipe(SwipeDir swipeDir)
    {
        // Checked again here because the mouse path reaches this method without checking
        // bAllowInput.
        if (!bAllowInput)
        {
            return;
        }

        switch (swipeDir)
        {
            case SwipeDir.Left:
                PlayerManager.ins.AddCommand(PlayerManager.ins.CommandLeft);
                break;
            case SwipeDir.Right:
                PlayerManager.ins.AddCommand(PlayerManager.ins.CommandRight);
                break;
            case SwipeDir.Up:
                PlayerManager.ins.AddCommand(PlayerManager.ins.CommandUp);
                break;
            case SwipeDir.Down:
                PlayerManager.ins.AddCommand(PlayerManager.ins.CommandDown);
                break;
        }
    }

    public void UpdateMousePhase()
    {
        // Needs to run each frame, before HandleControls_mouse, so the mouse phase is current.
        m_MouseTouch.UpdatePhase();
    }

}

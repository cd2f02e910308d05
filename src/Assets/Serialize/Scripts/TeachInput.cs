/*
 * Reads tutorial-only swipe input and completes a step only when the swipe matches AimAction.
 * Start copies the tap threshold and minimum move time from PlayerManager. Each Update runs only
 * while PlayerManager waits for input and the game is neither paused nor over. The first touch is
 * then built into a Swipe and classified by AnalyzeSwipe. HandleSwipe forwards a matching
 * direction as a PlayerManager command and then calls TeachSuccess.
 */
using dradevan.Tools;
using UnityEngine;

/// <summary>
/// 游戏中的教学输入，和负责战斗的输入分开，只用于教学
/// </summary>
public class TeachInput : MonoBehaviour
{
	public Enum_PlayerAction AimAction;

    private int iPixel_Click;				//完成敲击需要滑动的距离
    private float fTime_MinMove;			//企图敲击的时间的最小值

    private Swipe m_swipe;
    private SwipeDir m_eSwipeDir;
    private MouseTouch m_MouseTouch;

    public void Start()
    {
		m_MouseTouch = new MouseTouch();
		m_MouseTouch.Start();
		m_swipe = new Swipe();

        // Copied once, so later changes on PlayerManager are not seen.
        iPixel_Click = PlayerManager.ins.iPixel_Click;
        fTime_MinMove = PlayerManager.ins.fTime_MinMove;
    }

    public void Update()
    {
		//教学轻触判断
		if (!PlayerManager.ins.waitForInput)
		{
			return;
		}
        //游戏中点击判断
        if (GameMainBLL.ins != null)
        {
            if (GodBLL.isPause || GameMainBLL.ins.isGameOver)//暂停状态和死亡状态下不能操作
            {
                return;
            }
        }
        HandleControls_touch();
    }

    private void FixedUpdate()
    {

    }

    public void HandleControls_touch()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
				dradevan.Tools.Debug.Log("手指按下时间" + Time.time);
                m_swipe = new Swipe();
                m_swipe.start = touch.position;
                m_swipe.startTime = Time.time;
            }
            else if (null != m_swipe)
            {
                // A swipe is judged while moving once it is older than `fTime_MinMove`, or when
                // the touch ends or is cancelled. Nulling it after a hit means one touch yields at
                // most one command.
                if ((touch.phase == TouchPhase.Moved && (Time.time - m_swipe.startTime) > fTime_MinMove)
                    || (touch.phase == TouchPhase.Ended
                    || touch.phase == TouchPhase.Canceled))
                {
					dradevan.Tools.Debug.Log("判定手指划动成立的时间" + Time.time);
					dradevan.Tools.Debug.Log("时间差为" + (Time.time - m_swipe.startTime));
                    m_swipe.endTime = Time.time;
                    m_swipe.end = touch.position;

                    SwipeDir eSwipeDir = AnalyzeSwipe(m_swipe);
                    if (eSwipeDir != SwipeDir.None)
                    {
                        HandleSwipe(eSwipeDir);
                        m_swipe = null;
                    }
                }
            }

            // A touch that ends without passing the tap threshold is discarded, so the next touch
            // starts fresh.
            if (null != m_swipe)
            {
                if (touch.phase == TouchPhase.Ended)
                {
                    m_swipe.endTime = Time.time;
                    m_swipe.end = touch.position;
                    if (AnalyzeSwipe(m_swipe) == SwipeDir.None)
                    {
                        m_swipe = null;
                    }
                }
            }
        }
    }

    public void HandleControls_mouse()
    {
        if (m_MouseTouch.phase != MouseTouchPhase.None)
        {
            if (MouseTouchPhase.Began == m_MouseTouch.phase)
            {
                m_swipe = new Swipe();
                m_swipe.start = m_MouseTouch.vecNow;
                m_swipe.startTime = Time.time;
            }
            if (null != m_swipe)
            {
                if ((m_MouseTouch.phase == MouseTouchPhase.Moved && (Time.time - m_swipe.startTime) > fTime_MinMove)
                    || (m_MouseTouch.phase == MouseTouchPhase.Ended || m_MouseTouch.phase == MouseTouchPhase.Canceled))
                {
                    m_swipe.endTime = Time.time;
                    m_swipe.end = m_MouseTouch.vecNow;

                    SwipeDir eSwipeDir = AnalyzeSwipe(m_swipe);
                    if (eSwipeDir != SwipeDir.None)
                    {
                        HandleSwipe(eSwipeDir);
                        m_swipe = null;
                    }
                }
            }

            if (null != m_swipe)
            {
                if (m_MouseTouch.phase == MouseTouchPhase.Ended)
                {
                    m_swipe.endTime = Time.time;
                    m_swipe.end = m_MouseTouch.vecNow;
                    if (AnalyzeSwipe(m_swipe) == SwipeDir.None)
                    {
                        m_swipe = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 分析透析玩家的输入
    /// </summary>
    /// <param name="swipe"></param>
    /// <returns></returns>
    private SwipeDir AnalyzeSwipe(Swipe swipe)
    {
        Vector3 v3Delta = swipe.end - swipe.start;
        SwipeDir eSwipeDir = SwipeDir.None;

        // Both axes within `iPixel_Click` count as a tap and give None. Example: with a threshold
        // of 20, (10, -15) is None, while (30, -40) is Down because |y| ≥ |x|. Ties go vertical.
        if (Mathf.Abs(v3Delta.x) <= iPixel_Click && Mathf.Abs(v3Delta.y) <= iPixel_Click)
        {
            return SwipeDir.None;
        }

        if (Mathf.Abs(v3Delta.y) >= Mathf.Abs(v3Delta.x))
        {
            if (v3Delta.y > 0)
            {
                eSwipeDir = SwipeDir.Up;
            }
            else
            {
                eSwipeDir = SwipeDir.Down;
            }
        }
        else
        {
            if (v3Delta.x > 0)
            {
                eSwipeDir = SwipeDir.Right;
            }
            else
            {
                eSwipeDir = SwipeDir.Left;
            }
        }

        return eSwipeDir;
    }

    private void HandleSwipe(SwipeDir swipeDir)
    {
		//必须初始化完成了，并且还有反馈时间
		if (!PlayerManager.ins.waitForInput)
		{
			return;
		}

		bool bTeachSuccess = false;	//教学成功，完成这一步教学
        // A swipe in any other direction issues no command and does not complete the step.
        switch (swipeDir)
        {
            case SwipeDir.Left:
				if (AimAction == Enum_PlayerAction.MoveLeft)
				{
					//教学成功
					bTeachSuccess = true;
					PlayerManager.ins.CommandLeft();
				}
                break;
            case SwipeDir.Right:
				if (AimAction == Enum_PlayerAction.MoveRight)
				{
					//教学成功
					bTeachSuccess = true;
					PlayerManager.ins.CommandRight();
				}
                break;
            case SwipeDir.Up:
				if (AimAction == Enum_PlayerAction.Jump)
				{
					//教学成功
					bTeachSuccess = true;
					PlayerManager.ins.CommandUp();
				}
                break;
            case SwipeDir.Down:
				if (AimAction == Enum_PlayerAction.Slide)
				{
					//教学成功
					bTeachSuccess = true;
					PlayerManager.ins.CommandDown();
				}
                break;
        }

		//教学成功
		if (bTeachSuccess)
		{
			//教学成功
			PlayerManager.ins.TeachSuccess();
		}
    }

    /// <summary>
    /// Advances the MouseTouch phase that HandleControls_mouse reads.
    /// </summary>
    public void UpdateMousePhase()
    {
        m_MouseTouch.UpdatePhase();
    }
}

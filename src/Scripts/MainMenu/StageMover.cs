/*
 * Scrolls the stage-select map vertically within the first and highest stage. Initial with stage
 * numbers places the map at the current stage and starts an automatic scroll to the highest one.
 * That scroll blocks touch input until it finishes, and then every ancestor is told to unlock and
 * allow input. After that, StartTouch, TouchMove and EndTouch drag the map. On release it coasts
 * at the release speed, which decays linearly until it reaches zero or hits a bound.
 */
using UnityEngine;

/// <summary>
/// 选关地图的上下移动 (挂在地图 SelectStage_02 上, 由 StageInput 驱动):
/// 进入时从当前关滚到最大关, 滚完通知根节点解锁新关、允许操作; 手指拖动时地图跟随, 松手后惯性滑行并减速, 不超出第一关和最大关
/// </summary>
public class StageMover : MonoBehaviour
{
    public StageInput m_input;
    public float fPixelToUnit = 0.05f;  //屏幕像素 -> 地图位移
    public float fDeceleration = 40f;   //惯性减速度
    public float fScrollSpeed = 20f;    //自动滚动速度
    [HideInInspector]
    public float fDelay_noway = 0f;     //星星飞完之前不滚动

    private bool isInit = false;
    private float fBaseY;               //第一关时地图的位置
    private float fInterval = 20f;      //关卡间距
    public float fMinY = float.MinValue; //地图可移动范围 (按关卡初始化时为第一关到最大关)
    public float fMaxY = float.MaxValue;
    private float fTouchStartY;
    private float fSpeed;
    private bool isTouching = false;
    private bool isScrolling = false;
    private float fScrollTo;

    private float GetStageY(int iStage)
    {
        // With fBaseY 0 and fInterval 20, stage 1 is at y=0 and stage 3 at y=40.
        return fBaseY + fInterval * (iStage - 1);
    }

    public void Initial(Vector3 pos)
    {
        transform.localPosition = pos;
        fSpeed = 0f;
    }

    public void Initial(int iStage, int iStageMax, float fInterval)
    {
        if (!isInit)
        {
            // The base is captured only on the first call, so later calls measure from the same
            // stage-1 position even after the map has moved.
            isInit = true;
            fBaseY = transform.localPosition.y;
        }
        this.fInterval = fInterval;
        // Min and Max keep the range valid when the interval is negative and higher stages lie
        // below stage 1.
        fMinY = Mathf.Min(GetStageY(1), GetStageY(iStageMax));
        fMaxY = Mathf.Max(GetStageY(1), GetStageY(iStageMax));
        SetY(GetStageY(iStage));
        fSpeed = 0f;
        fScrollTo = GetStageY(iStageMax);
        isScrolling = true;
    }

    private void SetY(float y)
    {
        Vector3 pos = transform.localPosition;
        pos.y = Mathf.Clamp(y, fMinY, fMaxY);
        transform.localPosition = pos;
    }

    public void StartTouch()
    {
        // Touches are ignored during the automatic scroll.
        if (isScrolling) return;
        isTouching = true;
        fSpeed = 0f;
        fTouchStartY = transform.localPosition.y;
    }

    public void TouchMove(float fDeltaPixel)
    {
        if (!isTouching) return;
        // The position is the drag start plus the total finger offset: 200 pixels at 0.05 moves
        // the map 10 units.
        SetY(fTouchStartY + fDeltaPixel * fPixelToUnit);
    }

    public void EndTouch(float fSpeedPixel)
    {
        if (!isTouching) return;
        isTouching = false;
        // The pixel speed becomes the coasting speed in map units.
        fSpeed = fSpeedPixel * fPixelToUnit;
    }

    void Update()
    {
        if (isScrolling)
        {
            if (fDelay_noway > 0f)
            {
                fDelay_noway -= Time.deltaTime;
                return;
            }
            float y = Mathf.MoveTowards(transform.localPosition.y, fScrollTo, fScrollSpeed * Time.deltaTime);
            SetY(y);
            // The scroll ends within 0.001 units of the target; this notice is sent once, because
            // isScrolling is cleared first.
            if (Mathf.Abs(y - fScrollTo) < 0.001f)
            {
                isScrolling = false;
                //滚动结束: 解锁新关, 允许操作
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    t.SendMessage("AutoUnlockStage", null, SendMessageOptions.DontRequireReceiver);
                    t.SendMessage("AllowUI_Input", true, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else if (!isTouching && fSpeed != 0f)
        {
            float y = transform.localPosition.y + fSpeed * Time.deltaTime;
            // Speed drops linearly: 20 units/s with deceleration 40 stops after 0.5 s.
            fSpeed = Mathf.MoveTowards(fSpeed, 0f, fDeceleration * Time.deltaTime);
            SetY(y);
            // Compared before SetY clamps, so coasting into either bound stops at once.
            if (y <= fMinY || y >= fMaxY)
            {
                fSpeed = 0f;
            }
        }
    }
}

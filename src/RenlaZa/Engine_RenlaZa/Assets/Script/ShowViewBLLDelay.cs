/*
 * Shows a timed tip that destroys itself after a delay and can first send an optional SendMessage.
 * ShowView_Close stacks tips vertically by indexOrder. ClickXX then frees that slot in
 * ConstValue.jumpMissionOrder.
 */
using UnityEngine;
using System.Collections;
using dradevan.Tools;

/// <summary>
/// 临时脚本
/// </summary>
public class ShowViewBLLDelay : MonoBehaviour
{
    #region 方法二:延迟 删除

    public UILabel label_text;  //“无尽之路通用TIPS内容”
    public UIAnchor anchor;
    private float timeDelay = 1.0f, offsetY = 0.1f;
    private int typePos;
    private GameObject targetObj2;  //目标
    private string funcName2;  //方法
    private string paramDelay2;  //方法
    /// <summary>
    /// Slot in ConstValue.jumpMissionOrder; it stays 0 when the tip is shown through
    /// ShowView_Close_Delay, so slot 0 is cleared then.
    /// </summary>
    private int indexOrder;
    public GameObject windowD;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 点击销毁
    /// </summary>
    public void ClickXX()
    {
        // Marks the slot free again; indexOrder has to be a valid index into the array.
        ConstValue.jumpMissionOrder[indexOrder] = false;
        
        Destroy(gameObject);
    }
    public void ShowView_Close(string str_text, float timeDelay, int indexOrder)
    {
        // Each slot sits 150 units lower: index 0 gives y 50, index 1 gives −100 and index 2 gives
        // −250.
        windowD.transform.localPosition = new Vector3(0f, (float)(50 - indexOrder * 150), 0f);
        label_text.text = str_text;
        this.timeDelay = timeDelay;
        this.indexOrder = indexOrder;

        StartCoroutine(DelayShow());
    }
    /// <summary>
    /// 延迟 显示时间 1:上 2:中 3:下
    /// </summary>
    /// <param name="str_text"></param>
    public void ShowView_Close_Delay(string str_text, float timeDelay, int type, GameObject objTarget, string funcName, string paramDelay)
    {
        // A null target leaves any earlier target unchanged, so no new call is registered.
        if (objTarget != null)
        {
            targetObj2 = objTarget;
            funcName2 = funcName;
            paramDelay2 = paramDelay;
        }

        ShowView_Close_Delay(str_text, timeDelay, type);
    }

    public void ShowView_Close_Delay(string str_text, float timeDelay, int type)
    {
        label_text.text = str_text;
        this.timeDelay = timeDelay;
        typePos = type;

        // Type 1 anchors to the top with offset −0.1, type 2 to the center with 0, type 3 to the
        // bottom with +0.1, and any other value to the center.
        switch (typePos)
        {
            case 1:
                offsetY = -0.1f;
                anchor.side = UIAnchor.Side.Top;
                break;
            case 2:
                offsetY = 0.0f;
                anchor.side = UIAnchor.Side.Center;
                break;
            case 3:
                offsetY = 0.1f;
                anchor.side = UIAnchor.Side.Bottom;
                break;
            default:
                offsetY = 0.0f;
                anchor.side = UIAnchor.Side.Center;
                break;
        }
        anchor.relativeOffset = new Vector2(0, offsetY);

        StartCoroutine(DelayShow());
    }

    IEnumerator DelayShow()
    {
        yield return new WaitForSeconds(timeDelay);
                                                                                
        //执行某个特殊方法
        if (targetObj2 != null)
        {//如果不存在也是没有关系的
            // Sends funcName2 with paramDelay2 as its argument once the delay ends.
            targetObj2.SendMessage(funcName2, paramDelay2);
        }
        ClickXX();
    }
    #endregion
}

/*
 * Runs a popup with three exclusive modes: a button view with one or two buttons, a timed tip, and
 * a text note. Each ShowView_* method activates one sub-view. Follow-up actions are SendMessage
 * calls chosen by the typeTurn code. Codes 1–4 are set by ShowView_TurnNext and sent by
 * ClickMessage when isMessage is true; 5 and 6 are sent by ClickClose; 10 sends the left target
 * from ClickClose and the right target from ClickMessage. Because ShowView_TurnNext overwrites
 * typeTurn, the one-key overloads must be called after it to keep code 5 or 6. Every path ends in
 * ClickXX, which destroys the popup.
 */
using UnityEngine;
using System.Collections;

/*********************脚本实现的功能 说明*********************/
/*     显示方式:  1:只显示按钮      2:只显示提示语句    */
/*     1中又包括： 2个按钮 和 1个按钮的 选择  */
/*********************脚本实现的功能 说明*********************/
public class ShowViewBLL : MonoBehaviour
{
    private GameObject obj;
    public GameObject viewButton;
    public GameObject viewDelay;
    public GameObject viewText;
    public GameObject button1;
    public GameObject button2;
    public GameObject button3;

    public UILabel label1;
    public UILabel label2;
    public UILabel label3;
    public UILabel label_text2;

    public BoxCollider box;

    public GameObject objDestroyCall;  //直接消失掉的时候回调脚本
    public int typeDestroyCall;      //销毁的方式: 1: Destroy  2:调用  其他: 无
    public string funDestroyCall;   //无参 调用掉 本脚本的方法名
    public string paraDestroyCall;   //无参 调用掉 本脚本的方法名
    /// <summary>
    /// When true, ClickClose sends funDestroyCall to objDestroyCall with no argument on every
    /// close.
    /// </summary>
    public bool isDestroyCall;         //回调

    //接口
    private GameObject objTarget;  //目标父类
    private string funcName;      //新的方法
    private string paramStr;   //参数 String
    private int paramInt;     //参数 int
    private UnityEngine.Object paremObj;  //参数  obj 可能为泛型
    private bool isMessage;   //是否调用接口

    //显示 系统异常的 X叉
    public GameObject objXX;

    public GameObject objXianShi, objXianShi2;  //为了代码播放的时候，控制 沙漏 是否显示
    /// <summary>
    /// 0, the default, means no forwarded call. 1–4 set the argument kind for ShowView_TurnNext, 5
    /// and 6 mark one-key closes without and with a string, and 10 marks two-key mode.
    /// </summary>
    private int typeTurn;  //1:参数为  string   2:参数为 int  3:参数为 obj  4:无参数

    //说明
    public UILabel label_text3;
    private bool isText;
    public UILabel label_text;  //“无尽之路通用TIPS内容”
    public UIAnchor anchor;
    /// <summary>
    /// timeDelay is the number of seconds before the tip auto-closes; offsetY is the vertical
    /// relative offset of the anchor.
    /// </summary>
    private float timeDelay = 1.0f, offsetY = 0.1f;
    private int typePos;
    private GameObject targetObj2;  //目标
    private string funcName2;  //方法
    private string paramDelay2;  //方法

    // Use this for initialization
    void Start()
    {
        objXianShi.SetActive(false);
        objXianShi2.SetActive(false);
        // The X button is shown only in two-key mode; ShowView_TwoKey also switches it on
        // directly.
        if (typeTurn == 10)
        {
            objXX.SetActive(true);
        }
        else
        {
            objXX.SetActive(false);
        }
    }

    #region 选择接口 
    /// <summary>
    /// *************单一按键***************
    /// </summary>
    ///  <param name="str_button">按钮的 UI显示文字</param>
    ///  <param name="str_text">按钮的 UP显示提示语</param>
    ///  <param name="para">按钮的 根据 文字调用的 代码参数</param>
    public void ShowView_Close_OneKey(bool isTurn, string str_button, string str_text, string para)
    {
        viewDelay.SetActive(false);
        viewText.SetActive(false);
        viewButton.SetActive(true);
        if (isTurn)
        {
            // Code 6 sends paramStr to objTarget.funcName on close. This overload does not set
            // objTarget or funcName, so they must come from an earlier call.
            typeTurn = 6;
            paramStr = para;
        }
        button1.SetActive(false);
        button2.SetActive(false);
        button3.SetActive(true);
        label3.text = str_button;

        label_text2.gameObject.SetActive(true);
        label_text2.text = str_text;
    }

    /// <summary>
    /// 单一按键
    /// </summary>
    public void ShowView_Close_OneKey(bool isTurn, string str_button, string str_text)
    {
        viewDelay.SetActive(false);
        viewText.SetActive(false);
        viewButton.SetActive(true);
        if (isTurn)
        {
            dradevan.Tools.Debug.Log("单一按键...跳转调用方法");
            // Code 5 sends funcName to objTarget with no argument on close; the target comes from
            // an earlier ShowView_TurnNext.
            typeTurn = 5;
        }
        button1.SetActive(false);
        button2.SetActive(false);
        button3.SetActive(true);
        label3.text = str_button;

        label_text2.gameObject.SetActive(true);
        label_text2.text = str_text;
    }


    /// <summary>
    /// 两个按键  左右 选
    /// </summary>
    /// <param name="leftButton">左边按钮的文字</param>
    /// <param name="rightButton">右边按钮的文字</param>
    public void ShowView_TwoKey(string leftButton, string rightButton, string str_text, GameObject obj_left, string str_left, GameObject obj_right, string str_right)
    {
        viewDelay.SetActive(false);
        viewText.SetActive(false);
        viewButton.SetActive(true);
        button3.SetActive(false);
        button1.SetActive(true);
        button2.SetActive(true);


        label1.text = leftButton;
        label2.text = rightButton;

        label_text2.gameObject.SetActive(true);
        label_text2.text = str_text;

        // The left action is stored in objTarget/funcName and fired by ClickClose; the right
        // action is stored in targetObj2/funcName2 and fired by ClickMessage.
        typeTurn = 10;
        objTarget = obj_left;
        funcName = str_left;   //左边的按钮代码
        targetObj2 = obj_right;
        funcName2 = str_right;  //右边按钮的代码
        objXX.SetActive(true);
    }


    /// <summary>
    /// 点击 XX按钮 销毁
    /// </summary>
    public void ClickXX()
    {
        Destroy(gameObject);
    }
    #endregion
    /// <summary>
    /// 显示提示
    /// </summary>
    public void ShowView_Close_TwoKey(string leftButton, string rightButton, string str_text, bool isMessage)
    {
        viewDelay.SetActive(false);
        viewText.SetActive(false);
        viewButton.SetActive(true);
        button3.SetActive(false);
        button1.SetActive(true);
        button2.SetActive(true);


        label1.text = leftButton;
        label2.text = rightButton;

        label_text2.gameObject.SetActive(true);
        label_text2.text = str_text;

        // ClickMessage forwards the recorded type 1–4 call only when this is true.
        this.isMessage = isMessage;
    }


    //点击按钮传参 string---以后基本上都是传 string类型
    public void ShowView_TurnNext(GameObject targetObj, string Func, string str_param)
    {
        objTarget = targetObj;
        funcName = Func;
        paramStr = str_param;
        // Records the action only and shows nothing. Each overload sets its own typeTurn code from
        // 1 to 4.
        typeTurn = 1;
    }


    public void ShowView_TurnNext(GameObject targetObj, string Func, int int_param)
    {
        objTarget = targetObj;
        funcName = Func;
        paramInt = int_param;
        typeTurn = 2;
    }

    public void ShowView_TurnNext(GameObject targetObj, string Func, Object obj)
    {
        objTarget = targetObj;
        funcName = Func;
        paremObj = obj;
        typeTurn = 3;
    }

    public void ShowView_TurnNext(GameObject targetObj, string Func)
    {
        objTarget = targetObj;
        funcName = Func;
        typeTurn = 4;
    }


    /// <summary>
    /// 点击销毁:两个按钮按钮
    /// </summary>
    public void ClickClose2()
    {
        ClickClose();
    }
    /// <summary>
    /// 点击销毁
    /// </summary>
    public void ClickClose()
    {
        // Order on close: one-key forward, then the destroy callback, then the two-key left
        // action, then destruction.
        if (typeTurn == 6)
        {
            objTarget.SendMessage(funcName, paramStr);
        }
        else if (typeTurn == 5)
        {
            objTarget.SendMessage(funcName);
        }

        if (isDestroyCall)
        {
            objDestroyCall.SendMessage(funDestroyCall);
        }
        if (typeTurn == 10)
        {
            objTarget.SendMessage(funcName);
        }

        ClickXX();
    }

    public void ClickMessage()
    {
        // Two-key mode sends the right action and destroys the popup directly, skipping ClickClose
        // and its destroy callback.
        if (typeTurn == 10)
        {
            targetObj2.SendMessage(funcName2);
            ClickXX();
        }
        else
        {
            if (isMessage)
            {
                // Example: with typeTurn 2 and isMessage true, funcName(paramInt) is sent and
                // ClickClose then destroys the popup.
                switch (typeTurn)
                {
                    case 1:
                        objTarget.SendMessage(funcName, paramStr);
                        break;
                    case 2:
                        objTarget.SendMessage(funcName, paramInt);
                        break;
                    case 3:
                        objTarget.SendMessage(funcName, paremObj);
                        break;
                    case 4:
                        objTarget.SendMessage(funcName);
                        break;


                }
            }
            ClickClose();
        }


    }

    #region 方法三:描述文字
    /// <summary>
    /// 显示说明文字
    /// </summary>
    /// <param name="str_text"></param>
    public void ShowView_IntroduceText(string str_text)
    {
        viewButton.SetActive(false);
        viewDelay.SetActive(false);
        viewText.SetActive(true);
        label_text3.text = str_text;

        // Lets OnClick on this object close the text note.
        isText = true;
    }

    //图片下的 文字说明
    void OnClick()
    {
        if (isText)
        {
            ClickClose();
            isText = false;
        }
    }
    #endregion

    #region 方法二:延迟 删除
    /// <summary>
    /// 延迟 显示时间 1:上 2:中 3:下
    /// </summary>
    /// <param name="str_text"></param>
    public void ShowView_Close_Delay(string str_text, float timeDelay, int type, GameObject objTarget, string funcName, string paramDelay)
    {
        // After the delay, DelayShow sends funcName with paramDelay as its argument to objTarget.
        targetObj2 = objTarget;
        funcName2 = funcName;
        paramDelay2 = paramDelay;
        ShowView_Close_Delay(str_text, timeDelay, type);
    }

    public void ShowView_Close_Delay(string str_text, float timeDelay, int type)
    {
        viewDelay.SetActive(true);
        viewButton.SetActive(false);
        viewText.SetActive(false);

        // With the collider off the tip cannot be clicked, so it closes only on the timer.
        box.enabled = false;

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
        {
            targetObj2.SendMessage(funcName2, paramDelay2);
        }
        // Closing through ClickClose means isDestroyCall and any typeTurn forward still fire.
        ClickClose();
    }
    #endregion
    IEnumerator DelayShowXianShi()
    {
        yield return new WaitForSeconds(0.05f);
    }
}

/*
 * Manages a shared dialog frame: its title style, an optional box backdrop and glow, a close
 * button, and optional left and right buttons. Each button accepts either a plain EventClick
 * delegate or an NGUI EventDelegate through its setter. A click runs the plain delegate first,
 * then the EventDelegate if it is valid, clears each one it runs so it fires once, and destroys
 * this object. Closing also advances TeachBLL when an instance exists. The right button loads the
 * main menu unless Set_LoadMainAfterDestroy(false) was called.
 */
using UnityEngine;
using dradevan.Tools;

public class V2_UIRoot_BeiJing_CS : MonoBehaviour {

    /// <summary>
    /// 按钮背景的颜色
    /// </summary>
    public enum EnumColorButonBack { None, hui, huang }
    /// <summary>
    /// 题眉的颜色
    /// </summary>
    public enum EnumColorType { None, 粉红色题眉, 灰色题眉, 主题界面,新式题眉 }
    /// <summary>
    /// 窗口button极其事件各个背景图
    /// </summary>
    public delegate void EventClick();
    /// <summary>
    /// These are one-shot handlers for the close, right and left buttons. Each is nulled after it
    /// runs.
    /// </summary>
    private EventClick OnEventClick;
    private EventClick OnEventClick_RB;
    private EventClick OnEventClick_LB;
    public UISprite sprite_Tittle;
    public GameObject obj_lb;
    public GameObject obj_rb;
    public UILabel label_lb;
    public UILabel label_rb;
    public UISprite sprite_lb;
    public UISprite sprite_rb;
    public GameObject obj_Box;
    public GameObject obj_BeiJingGuang;
    public GameObject obj_ButtonX;

    EnumColorType enumColorType;

    protected EventDelegate event_ClickX;
    protected EventDelegate event_ClickButtonLeft;
    protected EventDelegate event_ClickButtonRight;

    /// <summary>
    /// This defaults to true, so the right button returns to the main menu unless a caller turns it
    /// off.
    /// </summary>
    protected bool isLoadMainMenu = true;

	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// 设置标题的类型（颜色）
    /// </summary>
    /// <param name="colorTuype"></param>
    /// <param name="b"></param>
    public void SetTittleEnum(EnumColorType colorType,bool isBox)
    {
        enumColorType = colorType;

        if (obj_Box)
        {
            obj_Box.SetActive(isBox);
        }

        // The title is turned on before the switch, so a title hidden by an earlier None call
        // comes back for every other style.
        sprite_Tittle.gameObject.SetActive(true);

        switch(enumColorType)
        {
            case EnumColorType.None:
                sprite_Tittle.gameObject.SetActive(false);
                break;
            case EnumColorType.粉红色题眉:
                sprite_Tittle.spriteName = "biaotikuang";
                // MakePixelPerfect resizes the sprite to the native size of the image just
                // assigned.
                sprite_Tittle.MakePixelPerfect();
                break;
            case EnumColorType.灰色题眉:
                sprite_Tittle.spriteName = "bianhuang2";
                sprite_Tittle.MakePixelPerfect();
                break;
            case EnumColorType.主题界面:
                sprite_Tittle.spriteName = "biaotikuang3";
                sprite_Tittle.MakePixelPerfect();
                break;
            case EnumColorType.新式题眉:
                sprite_Tittle.spriteName = "biaotikuang2";
                sprite_Tittle.MakePixelPerfect();
                break;
        }


    }
    /// <summary>
    /// 要不要黑板背景
    /// </summary>
    public void Set_Box(bool isBox)
    {
        if (obj_Box != null)
        {
            // This is the same backdrop toggle as SetTittleEnum's second argument, but it leaves
            // the title alone.
            obj_Box.SetActive(isBox);
        }
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void Click_X()
    {
        if (OnEventClick != null)
        {
            OnEventClick();
            OnEventClick = null;
        }

        if (event_ClickX != null && event_ClickX.isValid)
        {
            event_ClickX.Execute();
            event_ClickX.Clear();
            event_ClickX = null;
        }
        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();

            // Closing advances TeachBLL's step and shows the SystemRENWU group only while a
            // TeachBLL instance exists.
            GodBLL.ins.ShowTeach_SpanPanel(Enum_TeachGroup.SystemRENWU);
        }
        // Destroy is deferred to the end of the frame, so the handlers above and the rest of this
        // method still run on a live object.
        if (gameObject)
        {
            Destroy(gameObject);
        }


    }

    /// <summary>
    /// 右边按钮
    /// </summary>
    public void Click_RB()
    {
        if (OnEventClick_RB != null)
        {
            OnEventClick_RB();
            OnEventClick_RB = null;
        }

        if (event_ClickButtonRight != null && event_ClickButtonRight.isValid)
        {
            event_ClickButtonRight.Execute();
            event_ClickButtonRight.Clear();
            event_ClickButtonRight = null;
        }

        if (gameObject)
        {
            Destroy(gameObject);
        }
        if (isLoadMainMenu == true)
        {
            // Because the Destroy above is deferred, this call still happens in the same frame.
            GodBLL.ins.LoadMainMenu();
        }

    }

    public void Click_LB()
    {
        if (OnEventClick_LB != null)
        {
            OnEventClick_LB();
            OnEventClick_LB = null;
        }

        if (event_ClickButtonLeft != null && event_ClickButtonLeft.isValid)
        {
            event_ClickButtonLeft.Execute();
            event_ClickButtonLeft.Clear();
            event_ClickButtonLeft = null;
        }

        if (gameObject)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 是否显示背景光背景光
    /// </summary>
    public void Set_BeiJingGuang(bool b)
    {
        if (obj_BeiJingGuang)
        {
            obj_BeiJingGuang.SetActive(b);
        }
    }

    /// <summary>
    /// 设置xyle按钮委托
    /// </summary>
    /// <param name="ev"></param>
    public void Set_Button_X(EventClick ev)
    {
        // Replaces any earlier close handler, since only one EventClick is kept per button.
        OnEventClick = ev;
    }
    /// <summary>
    /// 设置xyle按钮委托
    /// </summary>
    /// <param name="ev"></param>
    public void Set_Button_X(EventDelegate ev)
    {
        event_ClickX = ev;
    }



    public void SetButtonXVisible(bool show) {
        if(obj_ButtonX != null) {
            obj_ButtonX.SetActive(show);
        }
    }

    /// <summary>
    /// 设置左面按钮
    /// </summary>
    /// <param name="strLB"></param>
    /// <param name="ev"></param>
    /// <param name="strName"></param>
    public void Set_Button_LB(string strLB,EventClick ev,string strName)
    {    
        if (obj_lb)
        {
            obj_lb.SetActive(true);
            sprite_lb.spriteName = strName;
            label_lb.text = strLB;

            // With no obj_lb assigned, the handler is not stored either.
            OnEventClick_LB = ev;
        }
    }
    /// <summary>
    /// 设置右边按钮
    /// </summary>
    public void Set_Button_RB(string strRB,EventClick ev,string strName)
    {
        if (obj_rb)
        {
            obj_rb.SetActive(true);
            sprite_rb.spriteName = strName;
            label_rb.text = strRB;

            OnEventClick_RB = ev;
        }     
    }

    /// <summary>
    /// 设置左面按钮
    /// </summary>
    /// <param name="strLB"></param>
    /// <param name="ev"></param>
    /// <param name="strName"></param>
    public void Set_Button_LB( string strLB, EventDelegate ev, string strName)
    {
        if (obj_lb)
        {
            obj_lb.SetActive(true);
            sprite_lb.spriteName = strName;
            label_lb.text = strLB;

            // This can be set alongside an EventClick handler, and Click_LB runs the EventClick
            // one first.
            this.event_ClickButtonLeft = ev;
        }
        
    }

    /// <summary>
    /// 设置右边按钮
    /// </summary>
    public void Set_Button_RB(string strRB, EventDelegate ev, string strName)
    {
        if (obj_rb)
        {
            obj_rb.SetActive(true);
            sprite_rb.spriteName = strName;
            label_rb.text = strRB;

            this.event_ClickButtonRight = ev;
        }
    }


    /// <summary>
    /// 当左右键消失销毁对象后回不回到主界面
    /// </summary>
    public void Set_LoadMainAfterDestroy(bool needLoad)
    {
        // Only Click_RB reads this flag; the left and close buttons never load the main menu.
        isLoadMainMenu = needLoad;
    }
}

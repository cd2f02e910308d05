/*
 * Builds a pooled modal prompt and runs it. A static ShowMessageBox overload loads the
 * "MessageBox" prefab from the God pool, and Init activates the button group that matches
 * Enum_Type. The caller's callbacks and parameter lists are stored on the component. Each button
 * handler runs its callbacks and then DestroySelf, which clears them, hands the object back
 * through ObjectManager.Destroy and resets the static isShow flag. SetMessageBox and
 * SetMessageBox_2 relabel or re-skin the buttons afterwards by branching on the type saved by
 * Init, so they only take effect after a ShowMessageBox call.
 */
using UnityEngine;
using dradevan.Tools;
using dradevan.Item;
using System.Collections.Generic;

public class MessageBox : MonoBehaviour
{
    /// <summary>
    /// Parent of the left/right button pair; Init activates it for ButtonYesNo and
    /// ButtonYesNo_Close only.
    /// </summary>
    public GameObject objButtonYesNo;
    /// <summary>
    /// Parent of the single middle button; Init activates it for ButtonOK and ButtonOK_Close only.
    /// </summary>
    public GameObject objButtonOK;
    /// <summary>
    /// Active only for the two _Close types; the button it holds leads to ClickButtonClose, which
    /// runs no callback.
    /// </summary>
    public GameObject objButtonClose;
    public UILabel labelInfo;
    public UISprite spriteButtonLeft;
    public UISprite spriteButtonRight;
    public UISprite spriteButtonMiddle;
    public UISprite spriteButtonClose;
    public UILabel labelButtonLeft;
    public UILabel labelButtonRight;
    public UILabel labelButtonMiddle;
    public ButtonController conLeft;
    public ButtonController conRight;
    public ButtonController conMiddle;
    public ButtonController conClose;

    public GameObject obj_Left;
    public GameObject obj_Right;
    public GameObject obj_Middle;

    #region 选项类型
    public enum Enum_XianShi_Type
    {
        ButtonNone,
        ButtonLeft,
        ButtonRight,
        ButtonMiddle,
        ButtonLeftRight
    }
    /// <summary>
    /// Static, so one value is shared by every box; the shown code only resets it to ButtonNone in
    /// DestroySelf.
    /// </summary>
    public static Enum_XianShi_Type xianShi_type = Enum_XianShi_Type.ButtonNone;
    
    /// <summary>
    /// 按钮类型
    /// </summary>
    public enum Enum_Type
    {
        /// <summary>
        /// Init and both SetMessageBox methods switch on exactly these four members. A new member
        /// would match no case, so no group would be toggled and no label would be set.
        /// </summary>
        ButtonOK = 0,
        ButtonYesNo = 1,
        ButtonOK_Close = 2,
        ButtonYesNo_Close = 3
    }
    private Enum_Type type;

    public enum Enum_ButtonFlash
    {
        None,
        ButtonLeft,
        ButtonRight,
        Both
    }

    /// <summary>
    /// 文字
    /// </summary>
    public enum Enum_Word_Type
    {
        /// <summary>
        /// Button captions come from ToString of these members, so renaming a member changes the
        /// text shown on screen. None is -1 so that the first real member, 确定, gets index 0.
        /// EnumLength must stay last because GetSpriteName uses it as the member count.
        /// </summary>
        None = -1,

        确定, 取消, 返回, 购买, 是, 否, 解锁, 进入,
        升级, 升级角色, 随机, 一键满级,
        左键背景_1, 右键背景_1, 左键背景_2, 右键背景_2,
        是_灰色, 否_灰色,
        立即前往, 领取_黄色, 中键背景, 元购买,左键背景_green,
        右键背景_green, 元复活, 购买复活, 立刻兑换, 主页, 再来一次,
        确认上传, 变得更强, 放弃,
        左键背景_blue,右键背景_blue,
        EnumLength
    }
    #endregion

    /// <summary>
    /// Static and shared by all boxes; DestroySelf sets it back to null.
    /// </summary>
    private static SpriteToLabel spriteToLabel;

    void Start () {}

    #region 静态
    /// <summary>
    /// Each ShowMessageBox overload sets this to true once the component is found, and DestroySelf
    /// sets it to false. It is a single flag for all instances, not one per box.
    /// </summary>
    public static bool isShow = false; // 静态变量
    #endregion

    #region 函数
    /// <summary>
    /// 回调函数
    /// </summary>
    public delegate void ButtonYesEvent(List<object> listParam);
    /// <summary>
    /// There are two callback shapes. The ButtonYesEvent/ButtonNoEvent pair receives the stored
    /// parameter lists, and the pair ending in 1 takes no arguments.
    /// </summary>
    public delegate void ButtonNoEvent(List<object> listParam);
    public delegate void ButtonYesEvent1();
    public delegate void ButtonNoEvent1();
    /// <summary>
    /// Passed unchanged to OnButtonYesEvent / OnButtonNoEvent on click; either may be null.
    /// </summary>
    private List<object> listYesParam = null;
    private List<object> listNoParam = null;
    public ButtonYesEvent OnButtonYesEvent = null;
    public ButtonNoEvent OnButtonNoEvent = null;
    public ButtonYesEvent1 OnButtonYesEvent1 = null;
    public ButtonNoEvent1 OnButtonNoEvent1 = null;

    /// <summary>
    /// 销毁自身
    /// </summary>
    void DestroySelf()
    {
        // Each ShowMessageBox overload fills only one of the two callback pairs. Clearing all four
        // here stops handlers from an earlier box from running if the same object is handed out
        // again.
        OnButtonYesEvent = null;
        OnButtonNoEvent = null;

        OnButtonYesEvent1 = null;
        OnButtonNoEvent1 = null;
        listNoParam = null;
        listYesParam = null;
        xianShi_type = Enum_XianShi_Type.ButtonNone;

        // Returns the object to ObjectManager under the God pool name with zero delay, the same
        // pool that ShowMessageBox loads from.
        ObjectManager.Destroy(Enum_PoolName.God.ToString(), transform, 0f);

        MessageBox.isShow = false;
        spriteToLabel = null;
    }

    /// <summary>
    /// 点击是按钮
    /// </summary>
    public void ClickButtonYes()
    {
        // Runs the parameterised callback first, then the parameterless one, skipping either if
        // null. The box closes afterwards even when neither callback is set.
        if (OnButtonYesEvent != null)
            OnButtonYesEvent(listYesParam);
        if (OnButtonYesEvent1 != null)
            OnButtonYesEvent1();
        DestroySelf();
    }

    /// <summary>
    /// 点击否按钮
    /// </summary>
    public void ClickButtonNo()
    {
        // Same sequence as ClickButtonYes, but with the no-side callbacks and listNoParam.
        if (OnButtonNoEvent != null)
            OnButtonNoEvent(listNoParam);
        if (OnButtonNoEvent1 != null)
            OnButtonNoEvent1();
        DestroySelf();
    }

    /// <summary>
    /// 点击确定按钮
    /// </summary>
    public void ClickButtonOK()
    {
        // The middle OK button reports through the yes-side callbacks and parameters, exactly like
        // ClickButtonYes.
        if (OnButtonYesEvent != null)
            OnButtonYesEvent(listYesParam);
        if (OnButtonYesEvent1 != null)
            OnButtonYesEvent1();
        DestroySelf();
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void ClickButtonClose()
    {
        // Closes without invoking any callback, so neither the yes handler nor the no handler
        // learns that the box was dismissed.
        DestroySelf();
    }

    /// <summary>
    /// 初始化，设置类型
    /// </summary>
    void Init(Enum_Type type)
    {
        // Saved so that SetMessageBox and SetMessageBox_2 can later tell which labels are in use.
        this.type = type;
        // Each case sets all three groups explicitly, so no group keeps an active state from
        // before this call.
        switch (type)
        {
            case Enum_Type.ButtonOK:
                objButtonYesNo.SetActive(false);
                objButtonOK.SetActive(true);
                objButtonClose.SetActive(false);
                // The default caption is the enum name itself; here the middle label reads 确定.
                labelButtonMiddle.text = Enum_Word_Type.确定.ToString();
                break;
            case Enum_Type.ButtonYesNo:
                objButtonYesNo.SetActive(true);
                objButtonOK.SetActive(false);
                objButtonClose.SetActive(false);
                labelButtonLeft.text = Enum_Word_Type.确定.ToString();
                labelButtonRight.text = Enum_Word_Type.取消.ToString();
                break;
            case Enum_Type.ButtonOK_Close:
                objButtonYesNo.SetActive(false);
                objButtonOK.SetActive(true);
                objButtonClose.SetActive(true);
                labelButtonMiddle.text = Enum_Word_Type.确定.ToString();
                break;
            case Enum_Type.ButtonYesNo_Close:
                objButtonYesNo.SetActive(true);
                objButtonOK.SetActive(false);
                objButtonClose.SetActive(true);
                labelButtonLeft.text = Enum_Word_Type.确定.ToString();
                labelButtonRight.text = Enum_Word_Type.取消.ToString();
                break;
        }
    }

    /// <summary>
    /// 设定类型提示框标题
    /// 只能用于设定文字
    /// </summary>
    public static void SetMessageBox(Transform trans, Enum_ButtonFlash flashType,
        string leftMiddleText, string rightText = "", string leftMiddleImage1 = "", string leftMiddleImage2 = "",
        string rightImage1 = "", string rightImage2 = "")
    {
        // Both guards return silently, so passing a transform that has no MessageBox changes
        // nothing.
        if (trans == null)
            return;

        MessageBox mBox = trans.GetComponent<MessageBox>();
        if (mBox == null)
            return;

        // For the OK types only leftMiddleText is used and rightText is ignored. For the YesNo
        // types both labels are overwritten, so an empty rightText blanks the right button.
        switch (mBox.type)
        {
            case Enum_Type.ButtonOK:
            case Enum_Type.ButtonOK_Close:
                mBox.labelButtonMiddle.text = leftMiddleText;
                break;
            case Enum_Type.ButtonYesNo:
            case Enum_Type.ButtonYesNo_Close:
                mBox.labelButtonLeft.text = leftMiddleText;
                mBox.labelButtonRight.text = rightText;
                break;
        }
    }

    /// <summary>
    /// 设定类型提示框标题
    /// 只能用于设定文字
    /// </summary>
    public static void SetMessageBox_2(Transform trans,Enum_Word_Type word_left_middle,
        Enum_Word_Type word_right, Enum_Word_Type keyBg_left_middle, Enum_Word_Type keyBg_right = Enum_Word_Type.None)
    {
        if (trans == null)
            return;

        MessageBox mBox = trans.GetComponent<MessageBox>();
        if (mBox == null)
            return;

        switch (mBox.type)
        {
            case Enum_Type.ButtonOK:
            case Enum_Type.ButtonOK_Close:
                // In this branch, any value other than None switches the middle sprite to "huang";
                // the specific background value does not matter.
                if (keyBg_left_middle != Enum_Word_Type.None)
                {
                    // MakePixelPerfect resizes the widget to the native size of the newly assigned
                    // sprite.
                    mBox.spriteButtonMiddle.spriteName = "huang";
                    mBox.spriteButtonMiddle.MakePixelPerfect();
                }
                mBox.labelButtonMiddle.text = word_left_middle.ToString();
                break;
            case Enum_Type.ButtonYesNo:
            case Enum_Type.ButtonYesNo_Close:
                if (keyBg_left_middle != Enum_Word_Type.None)
                {
                    // Only 左键背景_2 selects "hui"; every other non-None value, including 左键背景_1,
                    // selects "huang". The right button follows the same rule with 右键背景_2.
                    if (keyBg_left_middle == Enum_Word_Type.左键背景_2)
                        mBox.spriteButtonLeft.spriteName = "hui";
                    else
                        mBox.spriteButtonLeft.spriteName = "huang";
                    mBox.spriteButtonLeft.MakePixelPerfect();
                }
                if (keyBg_right != Enum_Word_Type.None)
                {
                    if (keyBg_right == Enum_Word_Type.右键背景_2)
                        mBox.spriteButtonRight.spriteName = "hui";
                    else
                        mBox.spriteButtonRight.spriteName = "huang";
                    mBox.spriteButtonRight.MakePixelPerfect();
                }

                // The _灰色 members are mapped to plain 是 or 否 before display, so the label text is
                // the same either way; only the background arguments change the look. Comparing
                // the ToString results here gives the same answer as comparing the enum values
                // directly.
                if (word_left_middle.ToString().Equals(Enum_Word_Type.是_灰色.ToString()))
                    word_left_middle = Enum_Word_Type.是;
                else if (word_left_middle.ToString().Equals(Enum_Word_Type.否_灰色.ToString()))
                    word_left_middle = Enum_Word_Type.否;
                if (word_right.ToString().Equals(Enum_Word_Type.是_灰色.ToString()))
                    word_right = Enum_Word_Type.是;
                else if (word_right.ToString().Equals(Enum_Word_Type.否_灰色.ToString()))
                    word_right = Enum_Word_Type.否;


                // Example from ShowMessageBox with isBaseType and ButtonYesNo: words 是 and 否_灰色
                // with backgrounds 左键背景_1 and 右键背景_2 give a left label 是 on "huang" and a right
                // label 否 on "hui".
                mBox.labelButtonLeft.text = word_left_middle.ToString();
                mBox.labelButtonRight.text = word_right.ToString();
                break;
        }
    }

    /// <summary>
    /// Relabels exactly like the four-argument SetMessageBox_2, except that the OK branch renames
    /// the middle sprite without calling MakePixelPerfect, so the widget keeps its previous size.
    /// </summary>
    public static void SetMessageBox_2(Transform trans, Enum_Word_Type word_left_middle,
        Enum_Word_Type word_right, Enum_Word_Type keyBg_left_middle, Enum_Word_Type keyBg_right, SomeCode.Enum_PayCodeType payCode)
    {
        if (trans == null)
            return;

        MessageBox mBox = trans.GetComponent<MessageBox>();
        if (mBox == null)
            return;

        switch (mBox.type)
        {
            case Enum_Type.ButtonOK:
            case Enum_Type.ButtonOK_Close:
            
                if (keyBg_left_middle != Enum_Word_Type.None)
                {
                    mBox.spriteButtonMiddle.spriteName = "huang";
                }
                mBox.labelButtonMiddle.text = word_left_middle.ToString();
                break;
            case Enum_Type.ButtonYesNo:
            case Enum_Type.ButtonYesNo_Close:
                
                if (keyBg_left_middle != Enum_Word_Type.None)
                {
                    if (keyBg_left_middle == Enum_Word_Type.左键背景_2)
                        mBox.spriteButtonLeft.spriteName = "hui";
                    else
                        mBox.spriteButtonLeft.spriteName = "huang";
                    mBox.spriteButtonLeft.MakePixelPerfect();
                }
                if (keyBg_right != Enum_Word_Type.None)
                {
                    if (keyBg_right == Enum_Word_Type.右键背景_2)
                        mBox.spriteButtonRight.spriteName = "hui";
                    else
                        mBox.spriteButtonRight.spriteName = "huang";
                    mBox.spriteButtonRight.MakePixelPerfect();
                }

                if (word_left_middle.ToString().Equals(Enum_Word_Type.是_灰色.ToString()))
                    word_left_middle = Enum_Word_Type.是;
                else if (word_left_middle.ToString().Equals(Enum_Word_Type.否_灰色.ToString()))
                    word_left_middle = Enum_Word_Type.否;
                if (word_right.ToString().Equals(Enum_Word_Type.是_灰色.ToString()))
                    word_right = Enum_Word_Type.是;
                else if (word_right.ToString().Equals(Enum_Word_Type.否_灰色.ToString()))
                    word_right = Enum_Word_Type.否;


                mBox.labelButtonLeft.text = word_left_middle.ToString();
                mBox.labelButtonRight.text = word_right.ToString();
                break;
        }
    }

    /// <summary>
    /// 设置显示哪个按钮
    /// </summary>
    void ShowXianShi()
    {
    }

    /// <summary>
    /// 显示提示框
    /// </summary>
    public static Transform ShowMessageBox(Enum_Type type, string info,
        ButtonYesEvent yesEvent, ButtonNoEvent noEvent, List<object> yesParam, List<object> noParam,bool isBaseType)
    {
        // LoadPrefab may return null; in that case this method skips all setup and returns null.
        Transform trans = ObjectManager.LoadPrefab(Enum_PoolName.God.ToString(), "MessageBox");
        if (trans != null)
        {
            // Places the box at the fixed local position (250, 250, 0) in its parent's space.
            trans.localPosition = new Vector3(250f, 250f, 0);
            MessageBox mBox = trans.GetComponent<MessageBox>();
            if (mBox != null)
            {
                // Init must run before the isBaseType block, because SetMessageBox_2 branches on
                // the type that Init stores.
                mBox.Init(type);
                mBox.labelInfo.text = info;
                mBox.OnButtonYesEvent = yesEvent;
                mBox.OnButtonNoEvent = noEvent;
                mBox.listYesParam = yesParam;
                mBox.listNoParam = noParam;
                mBox.ShowXianShi();
                isShow = true;
            }

            // Only ButtonOK and ButtonYesNo get default captions and backgrounds here. The two
            // _Close types keep the 确定/取消 text set by Init.
            if (isBaseType)
            {
                switch (type)
                {
                    case Enum_Type.ButtonOK:
                        SetMessageBox_2(trans, Enum_Word_Type.确定, Enum_Word_Type.None,
                      Enum_Word_Type.左键背景_1, Enum_Word_Type.None);
                        break;
                    case Enum_Type.ButtonYesNo:
                        SetMessageBox_2(trans, Enum_Word_Type.是, Enum_Word_Type.否_灰色,
                    Enum_Word_Type.左键背景_1, Enum_Word_Type.右键背景_2);
                        break;
                }
            }
        
        }
        return trans;
    }

    /// <summary>
    /// Convenience overload that passes isBaseType as false, so Init's default captions stay in
    /// place.
    /// </summary>
    public static Transform ShowMessageBox(Enum_Type type, string info,
        ButtonYesEvent yesEvent, ButtonNoEvent noEvent, List<object> yesParam = null, List<object> noParam = null)
    {
        return ShowMessageBox(type, info, yesEvent, noEvent, yesParam, noParam, false);
    }

    /// <summary>
    /// Variant with parameterless callbacks. Unlike the list overload, it also stores the result in
    /// GodBLL.transMessageBox, even when loading failed and the value is null.
    /// </summary>
    public static Transform ShowMessageBox(Enum_Type type, string info,
        ButtonYesEvent1 yesEvent, ButtonNoEvent1 noEvent, bool isBaseType)
    {
        Transform trans = ObjectManager.LoadPrefab(Enum_PoolName.God.ToString(), "MessageBox");
        if (trans != null)
        {
            trans.localPosition = new Vector3(250f, 250f, 0);
            MessageBox mBox = trans.GetComponent<MessageBox>();
            if (mBox != null)
            {
                mBox.Init(type);
                mBox.labelInfo.text = info;
                mBox.OnButtonYesEvent1 = yesEvent;
                mBox.OnButtonNoEvent1 = noEvent;
                mBox.ShowXianShi();
                isShow = true;
            }
            if (isBaseType)
            {
                ResetToBeginning(trans, type);
            }
        }

        GodBLL.transMessageBox = trans;

        return trans;
    }

    /// <summary>
    /// Both callbacks default to null, so a plain notice needs only a type and text; isBaseType is
    /// false.
    /// </summary>
    public static Transform ShowMessageBox(Enum_Type type, string info,
        ButtonYesEvent1 yesEvent = null, ButtonNoEvent1 noEvent = null)
    {
        return ShowMessageBox(type, info, yesEvent, noEvent, false);
    }

    /// <summary>
    /// Applies the same default captions and backgrounds as the inline switch in the list overload;
    /// the two _Close types match no case and are left unchanged.
    /// </summary>
    private static void ResetToBeginning(Transform trans, Enum_Type type)
    {
        switch (type)
        {
            case Enum_Type.ButtonOK:
                SetMessageBox_2(trans, Enum_Word_Type.确定, Enum_Word_Type.None,
              Enum_Word_Type.左键背景_1, Enum_Word_Type.None);
                break;
            case Enum_Type.ButtonYesNo:
                SetMessageBox_2(trans, Enum_Word_Type.是, Enum_Word_Type.否_灰色,
            Enum_Word_Type.左键背景_1, Enum_Word_Type.右键背景_2);
                break;
        }

    }

    /// <summary>
    /// Finds the Enum_Word_Type member whose name equals strText and returns its index as a decimal
    /// string, or string.Empty if no name matches. For example, "取消" yields "1" because 确定 is 0.
    /// "None" is never found because the loop starts at 0.
    /// </summary>
    private static string GetSpriteName(string strText)
    {
        int _iLength = (int)Enum_Word_Type.EnumLength;
        string strSpriteName = string.Empty;
        for (int i = 0; i < _iLength; i++)
        {
            string strEnum = ((Enum_Word_Type)i).ToString();
            // Member names are distinct, so at most one iteration matches and the remaining passes
            // leave the result unchanged.
            if (strEnum.Equals(strText))
            {
                strSpriteName = ((int)i).ToString();
            }
            else
            {
                continue;
            }
        }
        return strSpriteName;
    }
    #endregion
}

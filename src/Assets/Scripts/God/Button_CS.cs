using UnityEngine;

/// <summary>
/// 主界面底部按键栏 (GodBLL.button_cs)
/// </summary>
public class Button_CS : MonoBehaviour
{
    /// <summary> 按下当前按键 (同 NGUI 点击) </summary>
    public void ClickButton()
    {
        gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    public void HideShow(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    /// <summary> 返回选关界面时: 选关界面不显示按键栏 </summary>
    public void HideShow2()
    {
        gameObject.SetActive(false);
    }
}

/*
 * InitButtonData stores a form value and a click callback, and NGUI's OnClick message runs that
 * callback when one has been set.
 */
using UnityEngine;

/// <summary>
/// 化妆间 一键购买冲客 按键: 记下冲客与点击回调, NGUI 点击时回调
/// </summary>
public class Button_LB_CS : MonoBehaviour
{
    public RoleData.NSNS_FormType eForm = RoleData.NSNS_FormType.EnumLength;
    private System.Action onClick;

    public void InitButtonData(RoleData.NSNS_FormType form, System.Action callBack)
    {
        eForm = form;
        onClick = callBack;
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick();
        }
    }
}

/*
 * Checks the typed code with ActivationSequenceData. A recognised code grants its reward through
 * publicData, redraws the two currency counters, closes this panel and shows a success box. Any
 * other code shows an error box and leaves the panel open for another try.
 */
using UnityEngine;

/// <summary>
/// 兑换码界面 (V2_UI_DuiHuaMa, 主菜单 Click_DuiHuanMa 打开): 输入兑换码, 确定后离线校验并发放礼包或角色
/// </summary>
public class UI_DuiHuanMa_View_CS : MonoBehaviour
{
    public UIInput input;

    public void Click_OK()
    {
        int index = -1;
        // index is filled by the check but not read here.
        Enum_ActivationSequenceType eASType = new ActivationSequenceData().IsOurActivation(input.value, ref index);
        if (eASType != Enum_ActivationSequenceType.None)
        {
            GodBLL.publicData.DuiHuanMa_LingQu(eASType);
            GodBLL.ins.anchorRT.DrawGouYu();
            GodBLL.ins.anchorRT.DrawJinBi();
            // Destroy takes effect at the end of the frame, so the message box below is still
            // shown.
            Click_X();

            Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换成功", null, null);
            MessageBox.SetMessageBox(tran, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
        }
        else
        {
            Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换码错误\n请重新输入", null, null);
            MessageBox.SetMessageBox(tran, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
        }
    }

    public void Click_X()
    {
        Destroy(this.gameObject);
    }
}

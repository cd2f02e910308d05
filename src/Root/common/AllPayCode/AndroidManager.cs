/*
 * Forwards channel calls to BillingStandIn: pay, toast, more games, exit and destroy. Pay sends
 * the code's enum name and its SomeCode price, then turns the yes/no answer into Success or Lose
 * for callBack and passes listParam back unchanged.
 */
using System.Collections.Generic;
using Billing;

/// <summary>
/// 安卓渠道 SDK 的桥: 计费, 渠道名, Toast, 更多游戏, 退出. SDK 本身是 stubs/Billing 里的替身
/// </summary>
public class AndroidManager
{
    public enum Enum_SimType { None, CMCC, CUCC, CTCC }
    public delegate void delPayCallBack(List<object> nothing, Enum_PayResult result);

    /// <summary>
    /// One shared instance serves the instance methods.
    /// </summary>
    public static AndroidManager ins = new AndroidManager();
    public static bool isHaveNetSDK = true;   //本渠道带登录 SDK (AndroidNetSDK)
    public static string attrChannelName = BillingStandIn.ChannelName;

    public Enum_SimType enumSimType
    {
        // The SIM operator text is parsed as an enum name; anything it does not match gives None.
        get { Enum_SimType t; return System.Enum.TryParse(BillingStandIn.SimOperator, out t) ? t : Enum_SimType.None; }
    }

    /// <summary>
    /// 计费: SDK 回答后 callBack(listParam, Success/Lose)
    /// </summary>
    public static void Pay(SomeCode.Enum_PayCodeType code, string payDes, delPayCallBack callBack, List<object> listParam = null, bool isNetSDK = false, bool isHuanLe = false)
    {
        BillingStandIn.Pay(code.ToString(), SomeCode.GetPrice(code), paid =>
        {
            if (callBack != null)
            {
                callBack(listParam, paid ? Enum_PayResult.Success : Enum_PayResult.Lose);
            }
        });
    }

    public static void Toast(string text)
    {
        BillingStandIn.Toast(text);
    }

    public static void Toast_ShowChannel()
    {
        Toast("渠道: " + attrChannelName);
    }

    public void MoreGame()
    {
        BillingStandIn.MoreGame();
    }

    public void QuitGame_SDK()
    {
        // GodBLL.ins.QuitGame is passed as the exit callback.
        BillingStandIn.Exit(GodBLL.ins.QuitGame);
    }

    public static void DestroyGame()
    {
        BillingStandIn.Destroy();
    }
}

using SignIn;

/// <summary>
/// 渠道登录 SDK 的桥. SDK 本身是 stubs/SignIn 里的替身 (本地账号)
/// </summary>
public class AndroidNetSDK
{
    public delegate void LoginCallback();

    public static int attrUserID;
    public static string attrStrUserID = string.Empty;
    private static bool isLogin;

    public static bool IsLogin()
    {
        return isLogin;
    }

    /// <summary> 自动登录: 登录过的账号才自动登录 </summary>
    public static void Step00_AutoLogin(LoginCallback callback)
    {
        // Auto login runs only when a local account already exists. Otherwise nothing happens and
        // callback is never called.
        if (SignInStandIn.HasAccount)
        {
            Step01_Login(callback, false);
        }
    }

    /// <summary> 登录, 成功后 callback. showLoginView: SDK 的登录界面 (本地账号没有界面) </summary>
    public static void Step01_Login(LoginCallback callback, bool showLoginView = true)
    {
        SignInStandIn.Login((id, strId) =>
        {
            attrUserID = id;
            attrStrUserID = strId;
            // isLogin is set before callback runs, so IsLogin() already returns true inside the
            // callback.
            isLogin = true;
            if (callback != null)
            {
                callback();
            }
        });
    }
}

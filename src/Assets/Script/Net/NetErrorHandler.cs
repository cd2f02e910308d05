/*
 * Remembers in PlayerPrefs, as a bit mask, which ranking uploads failed. A later call to
 * actionNetError resends Action1000. A success clears the mask, while a network error on action
 * 1000 only unhooks the listener and leaves the mask for the next try.
 */
using System.Collections.Generic;
using UnityEngine;
using static Net;

// 记下发送失败的排行榜数据（存到本地），下次启动时 actionNetError 重新发送
public class NetErrorHandler
{
    public enum NetErrorType
    {
        NetErrorType_FirstSendPaiHangFailed = 1,    // 第一次提交名字失败
        NetErrorType_SendPaiHangFailed = 2,         // 上传无尽成绩失败
    }

    private static NetErrorHandler ins = null;
    public static NetErrorHandler getSingleton()
    {
        if (ins == null)
            ins = new NetErrorHandler();
        return ins;
    }

    private static string Key { get { return Enum_PlayerPrefsKey.KeyNetErrorType.ToString(); } }

    public void saveNetError(NetErrorType type)
    {
        // ORs the flag into the stored mask, so saving both types gives 1|2 = 3 and saving the
        // same type twice changes nothing.
        PlayerPrefs.SetInt(Key, PlayerPrefs.GetInt(Key, 0) | (int)type);
        PlayerPrefs.Save();
    }

    // 有未发送成功的数据就重新提交名字和成绩
    public void actionNetError()
    {
        if (PlayerPrefs.GetInt(Key, 0) == 0)
            return;
        // Hooked before sending so that a failure of this request can unhook it. Errors from other
        // actions are ignored by the handler.
        Instance.NetErrorCallback += OnNetError;
        Instance.Send(1000, OnSuccess, Action1000.getParamLst());
    }

    private void OnSuccess(object responsePackage)
    {
        Instance.NetErrorCallback -= OnNetError;
        // Clears every recorded type at once, because the single resend covers both the name and
        // the score.
        PlayerPrefs.SetInt(Key, 0);
        PlayerPrefs.Save();
    }

    private void OnNetError(eNetError nType, int actionId, string strMsg)
    {
        if (actionId == 1000)
            Instance.NetErrorCallback -= OnNetError;
    }
}

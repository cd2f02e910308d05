/*
 * Validates a player name typed into a UI input and registers it. SubmitName strips spaces and
 * passes the result to SubmitNameIphone, which rejects empty, censored or ranking-duplicate names
 * with a message box. Otherwise it stores the name in ConstValue and sends network action 1000.
 * After the send, SubmitName saves the name to PlayerPrefs, asks the optional endless panel to
 * refresh, and destroys this object without waiting for the reply. The reply and any error come
 * back through cbSubmitNameIphone and errorCallBack, and both hide the pause view shown before
 * sending.
 */
using UnityEngine;
using System;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class InputNameBLL : MonoBehaviour
{
    public UIInput input;
    private PaiHangName names;

    public AccountRoot_Endless endless;

    #region MonoBehaviour


    void Start()
    {
        names = new PaiHangName();
    }
    #endregion

    private bool SubmitNameIphone(string str)
    {
        // The checks run in order (empty, censored, already on the ranking board), and the first
        // failing check decides the message shown.
        if (string.IsNullOrEmpty(str))
        {
            //名字不能为空
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "名字不能为空.", null, null);

            return false;
        }
        if (CensorWorldFilter.singleton().hasCensorWorld(str))
        {
            //含有敏感词
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK,"用户名含有敏感词,无法使用.", null, null);

            return false;
        }
        if (PaiHangMgr.Singleton().hasSameName(str))
        {
            //不能使用排行榜中的名字
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "名字重复.", null, null);
            return false;
        }
        // The name goes into ConstValue before the request is built and sent. Returning true only
        // means the request was handed to Net.Instance.Send, not that the server accepted it.
        ConstValue.strPlayerName = str;
        netConnectPauseView.Singleton().show();
        // Subscribes before sending so that a failure of this request can reach errorCallBack,
        // which removes the handler again.
        Net.Instance.NetErrorCallback += new Net.NetError(errorCallBack);
        var paramLst = Action1000.getParamLst();
        Net.Instance.Send(1000, cbSubmitNameIphone, paramLst);
        return true;
    }

    private void errorCallBack(Net.eNetError nType, int actionId, string strMsg)
    {
        // The error event is shared by every request, so errors for other action ids are ignored
        // here.
        if (actionId != 1000)
        {
            return;
        }
        NetErrorHandler.getSingleton().saveNetError(NetErrorHandler.NetErrorType.NetErrorType_FirstSendPaiHangFailed);
        netConnectPauseView.Singleton().hid();
        Net.Instance.NetErrorCallback -= new Net.NetError(errorCallBack);
    }

    private void cbSubmitNameIphone(object responseData)
    {
        netConnectPauseView.Singleton().hid();
        GameRanking.Pack.ResponsePack myData = responseData as GameRanking.Pack.ResponsePack;
        Debug.Log("cbSubmitNameIphone:" + myData.ErrorInfo);
    }

    public void SubmitName(string str)
    {
        // Trim removes surrounding whitespace, then every remaining space character is removed, so
        // " a b c " becomes "abc".
        str = str.Trim();
        //去掉字符串里全部的空格
        str = str.Replace(" ", string.Empty);
        // When validation fails the method stops with nothing saved; the message box has already
        // told the player why.
        if (!SubmitNameIphone(str)) return;

        //保存姓名
        string strPlayerName = Enum_PlayerPrefsKey.KeyPlayerName.ToString();
        PlayerPrefs.SetString(strPlayerName, ConstValue.strPlayerName);
        PlayerPrefs.Save();

        //刷新“玩家姓名”的文本框
        if (endless!=null)
        {
            endless.PaiHangBang();
        }
        Destroy(this.gameObject);
    }

    public void RandomName()
    {
        if (input != null)
        {
            // Picks a random entry of names.strPlayerName. names is created in Start, so this
            // relies on Start having run.
            int index = ConstTools.RandomExceptMax(0, names.strPlayerName.Length);
            input.value = names.strPlayerName[index];
        }
    }

    /// <summary>
    /// True when ConstValue holds a null or empty player name.
    /// </summary>
    public static bool IsNameMissing()
    {
        return string.IsNullOrEmpty(ConstValue.strPlayerName);
    }

}

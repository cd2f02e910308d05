/*
 * Asks the server, through action 1004, whether a ranking reward is due, and applies the reply.
 * SendCheck hooks cb_error onto the shared Net error event and sends a byte 0 and an int 0.
 * cb_success unhooks that handler. On status 1 with at least four result values it grants
 * Result[0] as diamonds, resets the ranking with Result[1] and passes the whole result list to the
 * reward view. It then sends 1004 again, so rewards are claimed in a loop until the server answers
 * with another status.
 */
using UnityEngine;
using System.Collections.Generic;
using GameRanking.Pack;
using dradevan;
using dradevan.Item;

/// <summary>
///  所有Action1004 的请求处理
/// </summary>
public class CheckRankReward
{
    /// <summary>
    /// Lazily created single instance; singleton() builds it and runs Init once.
    /// </summary>
    private static CheckRankReward ins = null;
    public static CheckRankReward singleton()
    {
        if (ins == null)
        {
            ins = new CheckRankReward();
            ins.Init();
        }
        return ins;
    }

    private void Init()
    {

    }
   
    public void SendCheck()
    {
        // A missing user ID comes back as the default -1, so no request is sent until an ID has
        // been stored.
        int iUserID = PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyUserID.ToString(), -1);
        if (iUserID < 0)
        {
            return;
        }
        addErrorCallBack(cb_error);


        List<object> parmList = Action1004.getParamLst();
        parmList.Add((byte)0);
        parmList.Add(0);
        Net.Instance.Send(1004, cb_success, parmList);
        Debug.LogError("1004#01");
    }

    public  void addErrorCallBack(Net.NetError func)
    {
        Net.Instance.NetErrorCallback += func;
    }
    public  void removeErrorCallBack(Net.NetError func)
    {
        Net.Instance.NetErrorCallback -= func;
    }

    /// <summary>
    /// The error event is shared by every action, so only failures for action 1004 are handled
    /// here. The handler removes itself before showing the message.
    /// </summary>
    public void cb_error(Net.eNetError nType, int actionId, string strMsg)
    {
        if (actionId == 1004)
        {
            removeErrorCallBack(cb_error);
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "网络不好无法获取排行榜奖励", (MessageBox.ButtonYesEvent1)null, (MessageBox.ButtonNoEvent1)null);
        }
    }

    public void cb_success(object responsePackage)
    {
        // Removed on any reply, so errors on the follow-up request below show no message unless
        // SendCheck runs again.
        removeErrorCallBack(cb_error);
        Response1004Pack pj = responsePackage as Response1004Pack;
        if (pj.errorCode == 0)
        {
            if (pj.status == 1)  //达成
            {
                Debug.LogError("1004#02");
                if (pj.Result.Count >= 4)   //100[钻石，新排名,]
                {
                    int checkMode = 0;
                    GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, pj.Result[0], false, ref checkMode);
                    PaiHangMgr.Singleton().reset(pj.Result[1]);

                    GodBLL.ins.Push_JiangLiFaFang_View(pj.Result);
                }
                //再次检查
                List<object> parmList = Action1004.getParamLst();
                // The follow-up request sends back the reply's actionID and status in place of the
                // initial 0 and 0.
                parmList.Add(pj.actionID);
                parmList.Add(pj.status);

                Net.Instance.Send(1004, cb_success, parmList);
            }
            else if (pj.status == 2)    //只达成了一个
            {
                Debug.LogError("1004#03");
            }
        }
        else
        {
            Debug.LogError("1004 error#" + pj.errorCode);
        }
    }
}

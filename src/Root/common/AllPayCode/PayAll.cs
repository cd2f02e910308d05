/*
 * Static front end that starts a purchase by pay code and passes the result on. Pay_New,
 * Pay_New_ZuanShi and Pay_New_Give_LiBao set the shared OnCallBack and isGived state. Pay then
 * records the code in ID_SomeCode and hands Pay_CallBack to AndroidManager.Pay. When the result
 * arrives, Pay_CallBack grants any pack, applies success-time saves and activity updates, calls
 * the caller's delegate and finally records statistics, all keyed off the static ID_SomeCode. The
 * state is held in single static slots, so it always belongs to whichever purchase was started
 * last.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan;
using Tools = dradevan.Tools;

public class PayALL
{
    /// <summary>
    /// Caller-supplied result handler, stored in OnCallBack and invoked by Pay_CallBack after pack
    /// granting and success bookkeeping have run.
    /// </summary>
    public delegate void CallBack(List<object> list, Enum_PayResult result);
    public static CallBack OnCallBack;

    public delegate void CallBack_Fail();
    public static CallBack_Fail OnCallBack_Fail;

    /// <summary>
    /// One-shot hook that is invoked and then cleared on a successful 全明星冲客 purchase in
    /// WhenSuccess_Data.
    /// </summary>
    public delegate void CallBack_Refresh();
    public static CallBack_Refresh OnCallBack_Refresh;

    /// <summary>
    /// Each Pay_New* entry point sets this per request, and Gived consumes it. Gived resets it to
    /// false after a successful grant and on any failed result.
    /// </summary>
    static bool isGived = false;//使用购买时 是否 发放礼包
    /// <summary>
    /// Second match key for Gived: an entry whose itemId equals this value is granted even when its
    /// textName differs from the code's name. Gived resets it to 0 on every result.
    /// </summary>
    public static int ID5_Pay = 0;//斗士礼包ID, 用于发礼包使用

    /// <summary>
    /// Code of the most recent purchase; every result handler reads it, because the result itself
    /// carries no code.
    /// </summary>
    private static SomeCode.Enum_PayCodeType ID_SomeCode = SomeCode.Enum_PayCodeType.冲关大礼包;
    private static void Pay_CallBack(List<object> list, Enum_PayResult result)
    {
        // With no handler assigned, the result is only logged: no pack, no saves and no statistics
        // happen for it.
        if (OnCallBack != null)
        {
            // Granting and saving run before the caller's handler, so the handler already sees the
            // updated data; statistics are recorded last.
            Gived(result);
            WhenSuccess_Data(result);
            OnCallBack(list, result);

            UserMessage(ID_SomeCode, result);

        }
        else
        {
            Tools.Debug.LogError(">>>>>>>>>>>>>委托没有赋值   OnCallBack");
        }


    }


    /// <summary>
    /// 购买成功时 处理 活动和数据保存
    /// </summary>
    /// <param name="result"></param>
    private static void WhenSuccess_Data(Enum_PayResult result)
    {

        if (result == Enum_PayResult.Success)
        {
            // Purchase counts for the 104 activity are saved only for 全明星冲客. While activity 107 is
            // active, every successful code triggers Save_5Zhe.
            if (Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_104))//限时活动
            {
                if (ID_SomeCode == SomeCode.Enum_PayCodeType.全明星冲客)//全明星
                {
                    Active_Data_Static.ins.SaveData_PayTimes();
                }
            }
            if (Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_107))//冲客5折
            {
                Tools.Debug.Log("任意计费点----购买成功---");
                GodBLL.ins.Save_5Zhe();
            }


            if (ID_SomeCode == SomeCode.Enum_PayCodeType.全明星冲客)
            {
                GodBLL.ins.SaveOnce_JieSuo_QMX();
                // The hook is cleared after the call, so a later purchase does not refresh again
                // unless a new hook is assigned.
                if (OnCallBack_Refresh != null)
                {
                    OnCallBack_Refresh();
                    OnCallBack_Refresh = null;
                }
            }
            else if (ID_SomeCode == SomeCode.Enum_PayCodeType.新手礼包)//保存
            {
                // Writing the flag to PlayerPrefs and saving immediately keeps it even if the app
                // closes before the next automatic save.
                PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyLiBaoTiYan.ToString(), 1);
                PlayerPrefs.Save();
            }
            else if (ID_SomeCode == SomeCode.Enum_PayCodeType.超值大礼包)
            {
                // The effect is initialised only when both singletons exist; otherwise the
                // purchase is recorded without it.
                if ((GameMainBLL.ins != null) && (PlayerManager.ins != null))
                {
                    Tools.Debug.LogError("初始化 幸运护身符 特效");
                    PlayerManager.ins.InitXingyun_Always();
                }
            }
        }
    }


    public static void Pay(SomeCode.Enum_PayCodeType someCode)
    {
        ID_SomeCode = someCode;

        // Pay_CallBack is the only completion route, so any per-purchase behaviour must already be
        // stored in the static fields above.
        AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);

    }

    /// <summary>
    /// 便于用户 统计 的方法
    /// </summary>
    /// <param name="result"></param>
    private static void UserMessage(SomeCode.Enum_PayCodeType ID_SomeCode, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            // The price comes from the same arrRMB table, indexed by the enum's integer value, and
            // is reported with a quantity of 1.
            int iRmb = SomeCode.arrRMB[(int)ID_SomeCode];
            CountTools.UM_Pay(ID_SomeCode, iRmb, 1, 0);
        }
        else
        {
            Tools.Debug.LogError("==========购买失败==========");
        }
    }

    /// <summary>
    /// 支付成功时 发放礼包
    /// </summary>
    /// <param name="result"></param>
    private static void Gived(Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            if (isGived)
            {
                isGived = false;
                string str = ID_SomeCode.ToString();
                DaoJu_Node_33 node33 = null;
                // Linear search where the first entry wins, either because its textName equals the
                // enum's name or because its itemId equals ID5_Pay. For example, with ID5_Pay = 0
                // and no name match, the first entry with itemId 0, if any, is granted.
                for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++)
                {
                    if (str.Equals(GodBLL.publicData.list_DaoJu_EachOf[i].textName) || ID5_Pay == GodBLL.publicData.list_DaoJu_EachOf[i].itemId)//用中文名 或 ID
                    {
                        node33 = GodBLL.publicData.list_DaoJu_EachOf[i];
                        break;
                    }

                }
                // When no entry matches, nothing is granted and nothing is logged.
                if (node33 != null)
                {
                     GodBLL.publicData.LiBao_Read_Save(node33,Umeng.GA.BonusSource.RMB购买);
                }
                //有时是 礼包ID 有时是 冲客ID

                ID5_Pay = 0;
            }
        }
        else
        {
            isGived = false;
            ID5_Pay = 0;
            Tools.Debug.LogError("==========购买失败==========");
        }
    }

    /// <summary>
    /// 支付公共接口  付钱+给商品 isGive<=false 不发 true发
    /// </summary>
    /// <param name="ID_SomeCode"></param>
    /// <param name="callBack"></param>
    /// <param name="isGive"></param>
    public static void Pay_New_Give_LiBao(SomeCode.Enum_PayCodeType ID_SomeCode, CallBack callBack, bool isGive)
    {
        // Codes rejected by is_SomeCode_in_LiBao start no purchase and invoke no callback.
        if (SomeCode.is_SomeCode_in_LiBao(ID_SomeCode))
        {
            isGived = isGive;//发不发 放这
            OnCallBack = callBack;
            Pay(ID_SomeCode);

        }


    }

    /// <summary>
    /// 购买商品的 通用请求
    /// </summary>
    /// <param name="ID_SomeCode"></param>
    /// <param name="callBack"></param>
    /// <param name="callBack_Fail"></param>
    public static void Pay_New(SomeCode.Enum_PayCodeType ID_SomeCode, CallBack callBack, CallBack_Fail callBack_Fail = null)
    {
        // None never reaches the payment layer; instead the fail callback is stored in
        // OnCallBack_Fail and invoked at once.
        if (ID_SomeCode != SomeCode.Enum_PayCodeType.None)
        {
            isGived = false;
            OnCallBack = callBack;
            Pay(ID_SomeCode);
        }
        else
        {
            OnCallBack_Fail = callBack_Fail;
            if (OnCallBack_Fail != null)
            {
                OnCallBack_Fail();
            }
        }
    }
    /// <summary>
    /// Follows the same steps as Pay_New: it clears isGived, stores the handler and pays, or runs
    /// the fail callback for None.
    /// </summary>
    public static void Pay_New_ZuanShi(SomeCode.Enum_PayCodeType ID_SomeCode, CallBack callBack, CallBack_Fail callBack_Fail = null)
    {
        if (ID_SomeCode != SomeCode.Enum_PayCodeType.None)
        {
            isGived = false;
            OnCallBack = callBack;
            Pay(ID_SomeCode);
        }
        else
        {
            OnCallBack_Fail = callBack_Fail;
            if (OnCallBack_Fail != null)
            {
                OnCallBack_Fail();
            }
        }
    }
    void OnDestroy()
    {
        OnCallBack_Fail = null;
        OnCallBack = null;
        OnCallBack_Refresh = null;
    }
}

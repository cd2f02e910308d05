/*
 * Provides a lazily built singleton whose show and hid calls only forward to SmallLoadingBLL. A
 * private create/destroy pair spawns the PayPause prefab and starts a TimeCounter timer of
 * autoHideTime seconds. When that timer fires it calls destroy, so the overlay goes away even if
 * nobody hides it.
 */
using UnityEngine;
using dradevan.Tools;

public class netConnectPauseView
{
    public bool isShowing { get; set; }
    private Transform prefab;
    System.Timers.Timer time;
    float autoHideTime = 15f;//有网络出错，超时就hide掉，保证主界面不会被堵死
    int timeKey = -1;

    static netConnectPauseView ins = null;

    public static netConnectPauseView Singleton()
    {
        if (ins == null)
        {
            ins = new netConnectPauseView();
            ins.Init();
        }
        return ins;
    }


    public void show()
    {
        SmallLoadingBLL.Show();
    }

    public void hid()
    {
        SmallLoadingBLL.Hide();
    }


    void create()
    {
        // Calling destroy first clears any earlier prefab and timer, so at most one overlay and
        // one timeout exist at once.
        destroy();
        prefab = ConstTools.NewPrefab(Enum_PrefabName.PayPause.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        prefab.localPosition = new Vector3(0f, 200f, 0);
        timeKey = TimeCounter.AddTimeData(autoHideTime, TimeOutDestroy, null, false);//超时定时器
    }

    void destroy()
    {
        // Only keys above zero count as a live timer, and -1 marks that none is registered.
        if (timeKey > 0)
        {
            TimeCounter.ClearTimeData(timeKey);
            timeKey = -1;
        }
        if (prefab != null)
        {
            GameObject.Destroy(prefab.gameObject);
            prefab = null;
        }
    }



    void Init()
    {
    }

    void TimeOutDestroy(System.Collections.Generic.List<object> list)
    {
        destroy();
    }



}

/*
 * Drives a single loading indicator that cycles dots. Show either loads the prefab or reactivates
 * the existing instance, then arms a 12-second timeout through TimeCounter. On timeout it shows a
 * toast and calls Hide. Hide deactivates the instance and clears its timer.
 */
using UnityEngine;
using dradevan.Tools;

public class SmallLoadingBLL : MonoBehaviour
{
    public UILabel label;
    private int iCounter;
    private int iNum;
    private int iStep = 10;
    private int iOvertime = 12;
    private int iTimeCounterIndex;

    /// <summary>
    /// Set in Awake. Show checks it again after LoadPrefab, so the timer is armed only once an
    /// instance has registered.
    /// </summary>
    private static SmallLoadingBLL ins = null;

    private void Awake()
    {
        ins = this;
    }

    private void Start()
    {
        iOvertime = 12;
    }

    private void Update()
    {
        // Updates every 10 frames. iNum cycles 1, 2, 3, 0, showing ".", "..", "..." and then an
        // empty label.
        if (iCounter % iStep == 0)
        {
            iNum = ++iNum < 4 ? iNum : 0;
            string strNUm = string.Empty;
            switch (iNum)
            {
                case 1:
                    strNUm = ".";
                    break;
                case 2:
                    strNUm = "..";
                    break;
                case 3:
                    strNUm = "...";
                    break;
            }
            label.text = strNUm;
        }
        // Wraps at 100000 to stay bounded; 100000 is a multiple of 10, so the dot cadence is
        // unaffected.
        iCounter = ++iCounter < 100000 ? iCounter : 0;

    }

    private void ShowOnTimeOut(System.Collections.Generic.List<object> list)
    {
        AndroidManager.Toast("连接服务器超时，请稍后再试");
        Hide();
    }

    public static void Show()
    {
        if (ins == null)
        {
            ObjectManager.LoadPrefab("God", "SmallLoading");
        }
        else
        {
            ins.gameObject.SetActive(true);
        }
        if (ins != null)
        {
            // The timeout is 12 minus what GetReleaseTime reports for the current index (e.g. 12 −
            // 5 = 7). The old index is passed back into AddTimeData.
            float fPassTime = TimeCounter.GetReleaseTime(ins.iTimeCounterIndex);
            float fOverTime = ins.iOvertime - fPassTime;
            ins.iTimeCounterIndex = TimeCounter.AddTimeData(ins.iTimeCounterIndex, fOverTime, ins.ShowOnTimeOut);
        }
    }

    public static void Hide()
    {
        if (ins != null)
        {
            ins.gameObject.SetActive(false);
            TimeCounter.ClearTimeData(ins.iTimeCounterIndex);
        }
    }
}

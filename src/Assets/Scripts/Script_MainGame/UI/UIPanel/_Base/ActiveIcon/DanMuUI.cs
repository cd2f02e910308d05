/*
 * Manages four bullet-comment slots. Load_DanMu takes the first free slot, spawns the effect, and
 * gives it the slot index and a callback that frees the slot. When all four slots are busy,
 * nothing is spawned. Load_DanMu_Normal spawns an effect without using a slot.
 */
using UnityEngine;

public class DanMuUI
{
    //use
    static bool[] objDanMu = new bool[4];

    

    //load
    public static void InitDanMu()
    {
        for (int i = 0; i < objDanMu.Length; i++)
        {
            objDanMu[i] = false;
        }
    }

    //获取当前弹幕级别
    private static int GetDanMu()
    {
        // The lowest free index wins; e.g. with slots 0 and 1 busy and 2 free, it returns 2.
        for(int i = 0 ;i< objDanMu.Length ; i++)
        {
            //空闲位置
            if (objDanMu[i] ==false)
            {
                return i;
            }
        }
        return -1;
        
    }

    private static void OnDestroyMyCall(int index)
    {
        // Called by the spawned effect to release its slot for the next Load_DanMu.
        objDanMu[index] = false;
    }

    /// <summary>
    /// 自动调弹幕
    /// </summary>
    public static void Load_DanMu(Enum_Effect_DanMu_UI effcet_DanMu, Transform objParentThis)
    {

        int iIndex = GetDanMu();

        if (iIndex == -1)
            return ;
        else
        {
            // The slot is marked busy before the effect is spawned.
            objDanMu[iIndex] = true;
        }

        GameObject obj = null;

        obj = dradevan.Tools.ConstTools.NewPrefab_Effect(effcet_DanMu.ToString(), objParentThis);

        AnimatorNew_TP_TS_TA danMu = obj.GetComponent<AnimatorNew_TP_TS_TA>();

        danMu.orderIndex = iIndex; 
        danMu.OnDestroyMyCall = OnDestroyMyCall;
    }

    public static void Load_DanMu_Normal(Enum_Effect_DanMu_UI effcet_DanMu, Transform objParentThis)
    {
        GameObject obj = dradevan.Tools.ConstTools.NewPrefab_Effect(effcet_DanMu.ToString(), objParentThis); 
    }

}

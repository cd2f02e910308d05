/*
 * Shows one configurable tip panel chosen from table data, and counts how often each tip type has
 * been shown. The static SetPrompt is the entry point. It skips the tip while TeachBLL.ins exists
 * or once the tip type's saved count reaches 50. It loads the prefab if no instance has registered
 * itself in Awake, then asks SetPrompt_ to fill the panel. SetPrompt_ reads the tip row from
 * list_Tips, picks a weighted content ID, resolves its text and property ID from dic_TipContent,
 * and positions the panel. A false result destroys the panel instead of counting the showing.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;

public class V2_PromptRoot : MonoBehaviour
{
    public static V2_PromptRoot ins;

    public UIAnchor anchor;
    public GameObject objPrompt;
    public UILabel labelSay;

    /// <summary>
    /// A saved count at or above this value stops a tip type for good. SetPrompt writes this value
    /// to retire a tip once the tip's own limit is reached.
    /// </summary>
    static int iMaxTipNum = 50;

    void Awake()
    {
        ins = this;
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="eTipType"></param>
    public static void SetPrompt(Enum_TipsType eTipType)
    {
        if (TeachBLL.ins != null)
        {
            return;
        }

        int iShowCount = ConstTools.GetPlayerPrefsState(eTipType.ToString());
        if (iShowCount >= iMaxTipNum)
        {
            return;
        }

        if (ins == null)
        {
            ConstTools.LoadNewPrefab(Enum_PrefabName.V2_PromptRoot.ToString(), Enum_PrefabType.UI_V2, GodBLL.ins.objUi.transform);
        }

        bool isShow = ins.SetPrompt_((int)eTipType);
        if (!isShow)
        {
            ins.DestroyMyself();
        }
        else
        {
            // The count goes from 0 to 1, then rises by 1 per showing. When it reaches the tip's
            // own limit from column 5, 50 is saved instead. For example, with limit 3 and stored
            // 2, the count becomes 3, which is at least 3, so 50 is saved and the tip never
            // appears again.
            if (iShowCount <= 0)
            {
                iShowCount = 1;
            }
            else
            {
                iShowCount++;
            }

            int iMaxNum = ins.GetMaxTipNum((int)eTipType);
            if (iShowCount >= iMaxNum)
            {
                iShowCount = iMaxTipNum;
            }

            ConstTools.SetPlayerPrefsState(eTipType.ToString(), iShowCount);
        }
    }

    /// <summary>
    /// 清除提示
    /// </summary>
    public static void ClearTip()
    {
        if (ins != null)
        {
            ins.DestroyMyself();
        }
    }

    bool SetPrompt_(int iTipID)
    {
        int iContentID = GetTheTipContentID(iTipID);
        if (iContentID == 0)
        {
            return false;
        }

        CheckTipContentID(ref iContentID);

        anchor.side = GetAnchorSide(iTipID);
        if (!anchor.enabled)
        {
            anchor.enabled = true;
        }

        Vector3 vPos = GetLocalPosition(iTipID);
        // The panel starts 700 units to the right of the target from column 7, and then the target
        // position and 0.8 are handed to iTween_Move.
        objPrompt.transform.localPosition = vPos + new Vector3(700, 0, 0);
        iTween_Move.Method_EndCall3(vPos, 0.8f, objPrompt, gameObject, string.Empty);

        labelSay.text = GetDescribe_byTip(iContentID);

        int iShuxingID = GetShuxingID_byTip(iContentID);
        // A property ID of -1 matches no case in IsShuxingUnlock's switch, so it counts as
        // unlocked.
        if (!IsShuxingUnlock((Enum_CommonProperty)iShuxingID))
        {
            return false;
        }

        if (iShuxingID >= 0)
        {
            V2_UIRoot_ShuXingView_CS.ePropertyType = (Enum_CommonProperty)iShuxingID;
        }
        return true;
    }

    /// <summary>
    /// 属性是否已解锁
    /// </summary>
    bool IsShuxingUnlock(Enum_CommonProperty eProperty)
    {
        switch (eProperty)
        {
            case Enum_CommonProperty.eCommon_FreeRevive:
                if (GodBLL.ins.is_StarOpen_Show(3) != 1)
                {
                    return false;
                }
                break;
            case Enum_CommonProperty.eCommon_SomeBuffTimeAdd:
                if (GodBLL.ins.is_StarOpen_Show(7) != 1)
                {
                    return false;
                }
                break;
        }
        return true;
    }

    int[] GetTipContent(int iTipID)
    {
        // Column 3 of the tip row lists content IDs separated by '*'. int.Parse throws on any part
        // that is not an integer.
        string strData = GodBLL.publicData.list_Tips[iTipID].strStageStarData[3];
        string[] arrData = strData.Split('*');
        int[] arrContent = new int[arrData.Length];
        for (int i = 0; i < arrData.Length; i++)
        {
            arrContent[i] = int.Parse(arrData[i]);
        }
        return arrContent;
    }

    int[] GetTipProbability(int iTipID)
    {
        string strData = GodBLL.publicData.list_Tips[iTipID].strStageStarData[4];
        string[] arrData = strData.Split('*');
        int[] arrProbability = new int[arrData.Length];
        for (int i = 0; i < arrData.Length; i++)
        {
            arrProbability[i] = int.Parse(arrData[i]);
        }
        return arrProbability;
    }

    /// <summary>
    /// 按概率取提示内容ID
    /// </summary>
    int GetTheTipContentID(int iTipID)
    {
        // Weights are matched to contents by position. For example, contents 11*12*13 with weights
        // 20*30*50 give a total of 100. A roll of 35 passes the first sum of 20, falls under the
        // second sum of 50, and returns 12. A single content skips the roll.
        int[] arrContent = GetTipContent(iTipID);
        int[] arrProbability = GetTipProbability(iTipID);

        if (arrContent.Length == 1)
        {
            return arrContent[0];
        }

        int iTotal = 0;
        foreach (int iProbability in arrProbability)
        {
            iTotal += iProbability;
        }

        int iRandom = UnityEngine.Random.Range(0, iTotal);
        int iSum = 0;
        for (int i = 0; i < arrProbability.Length; i++)
        {
            iSum += arrProbability[i];
            if (iRandom < iSum)
            {
                return arrContent[i];
            }
        }

        // This is reached only when no running sum exceeds the roll, for example when every weight
        // is zero. The last content ID is then used.
        ConstTools.LogError("严重错误你造吗");
        return arrContent[arrContent.Length - 1];
    }

    int GetShuxingID_byTip(int iTipContentID)
    {
        if (iTipContentID == 0)
        {
            return -1;
        }

        string strID = GodBLL.publicData.dic_TipContent[iTipContentID].strStageStarData[2];
        // An empty value or "k" means the content has no property, which yields -1.
        if (!string.IsNullOrEmpty(strID) && strID != "k")
        {
            return int.Parse(strID);
        }
        return -1;
    }

    string GetDescribe_byTip(int iTipContentID)
    {
        if (iTipContentID != 0)
        {
            return GodBLL.publicData.dic_TipContent[iTipContentID].strStageStarData[1];
        }
        return "提取信息出错";
    }

    UIAnchor.Side GetAnchorSide(int iTipID)
    {
        string strSide = GodBLL.publicData.list_Tips[iTipID].strStageStarData[6];
        // Column 6 must exactly name a member of UIAnchor.Side, or Enum.Parse throws.
        return (UIAnchor.Side)System.Enum.Parse(typeof(UIAnchor.Side), strSide);
    }

    Vector3 GetLocalPosition(int iTipID)
    {
        string strPos = GodBLL.publicData.list_Tips[iTipID].strStageStarData[7];
        string[] arrPos = strPos.Split('*');
        // Column 7 must be exactly two '*'-separated numbers, x then y. Any other count logs an
        // error and puts the panel at the origin.
        if (arrPos.Length == 2)
        {
            return new Vector3(float.Parse(arrPos[0]), float.Parse(arrPos[1]), 0);
        }

        ConstTools.LogError("严重错误你造吗");
        return Vector3.zero;
    }

    int GetMaxTipNum(int iTipID)
    {
        string strNum = GodBLL.publicData.list_Tips[iTipID].strStageStarData[5];
        return int.Parse(strNum);
    }

    void DestroyMyself()
    {
        // Destroys the parent object, so the whole loaded prompt is removed, not just this
        // component's object.
        DestroyImmediate(transform.parent.gameObject);
    }

    void CheckTipContentID(ref int iTipContentID)
    {
        if (GodBLL.publicData.dic_TipContent.ContainsKey(iTipContentID))
        {
            return;
        }

        ConstTools.LogError("严重错误,呼叫小明");
        List<int> listKeys = new List<int>(GodBLL.publicData.dic_TipContent.Keys);
        // Falls back to the dictionary's first key, which requires dic_TipContent to hold at least
        // one entry.
        iTipContentID = listKeys[0];
    }
}

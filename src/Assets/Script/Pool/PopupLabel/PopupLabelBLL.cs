/*
 * Queues floating popups and releases them one at a time. Each static Show method first makes sure
 * the root exists through Create. AddLabel then instantiates objBaseNode under objList, configures
 * its PopupNode and adds it to the end of list. A repeating Show call every fMinDeltaTime seconds
 * starts the oldest queued node, so a burst of popups is spaced out instead of overlapping. ins is
 * set in Awake and cleared in OnDestroy, which also empties the queue and stops the repeat.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;
/// <summary>
/// 显示数值，浮动一段距离，自动消失
/// </summary>
public class PopupLabelBLL : MonoBehaviour
{
    public enum Enum_Type
    {
        Label,                          //显示label
        LabelAndIcon,               //显示label和图标
        EarnItem,                     //获取物品，显示名称 数量 图标
    }

    public GameObject objBaseNode;
    public GameObject objList;

    static PopupLabelBLL ins = null;
    List<PopupNode> list = new List<PopupNode>();
    public int iMoveDistance = 150;
    public float fDuration = 2f;
    public float fMinDeltaTime = 0.6f;
    void Awake()
    {
        ins = this;
    }

    // Use this for initialization
    void Start ()
    {
        // The first release comes after 0.1 s and the rest follow every fMinDeltaTime. Example:
        // three popups queued at once start at 0.1, 0.7 and 1.3 s.
        InvokeRepeating("Show", 0.1f, fMinDeltaTime);
    }
	
    void Show()
    {
        if (list.Count > 0)
        {
            // The queue is first in, first out, and each tick starts at most one node.
            list[0].StartMove();
            list.RemoveAt(0);
        }
    }

    void OnDestroy()
    {
        ins = null;
        list.Clear();
        CancelInvoke("Show");
    }

    void AddLabel(Enum_Type type, Vector3 startPosition, string title, string strValue, Color colorTitle, Color colorValue, string iconName, bool isSub, string earnItemTitle)
    {
        GameObject obj = Instantiate(objBaseNode) as GameObject;
        obj.transform.parent = objList.transform;
        obj.transform.localPosition = startPosition;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        PopupNode node = obj.GetComponent<PopupNode>();
        // An instance whose base node has no PopupNode stays under objList but is never queued or
        // started.
        if (node != null)
        {
            node.Set(type, startPosition, title, strValue, colorTitle, colorValue, iconName, iMoveDistance, fDuration, isSub, earnItemTitle);
            list.Add(node);
        }
    }

    public static void Create()
    {
        if (ins == null)
        {
            // The Show methods use ins right after this call, so the PopupLabelRoot prefab must
            // carry this component and its Awake must assign ins while it loads.
            Transform tran = ConstTools.LoadNewPrefab(Enum_PrefabName.PopupLabelRoot.ToString(), Enum_PrefabType.UI, GodBLL.ins.transform);
            tran.localPosition = new Vector3(1234, 321, 0);
        }
    }

    public static void DestroySelf()
    {
        if (ins != null)
        {
            // DestroyImmediate runs OnDestroy before returning, so ins is already null and a later
            // Show builds a fresh root.
            DestroyImmediate(ins.gameObject);
        }
    }

    public static void ShowLabel(Vector3 startPosition, string title, Color colorTitle)
    {
        Create();
        // A plain label uses only the title and its colour; the value, icon and earn title are
        // passed as empty.
        ins.AddLabel(Enum_Type.Label, startPosition, title, string.Empty, colorTitle, Color.white, string.Empty, false, string.Empty);
    }

    public static void ShowLabelAndIcon(Vector3 startPosition, string strValue, Color colorValue, string spriteName)
    {
        Create();
        ins.AddLabel(Enum_Type.LabelAndIcon, startPosition, string.Empty, strValue, Color.white, colorValue, spriteName, false, string.Empty);
    }

    public static void ShowEarnItem(Vector3 startPosition, string itemName, string itemNum, string spriteName, string earnItemTitle)
    {
        Create();
        ins.AddLabel(Enum_Type.EarnItem, startPosition, itemName, itemNum, Color.white, Color.white, spriteName, false, earnItemTitle);
    }
    public static void ShowEarnItem(Vector3 startPosition, string itemName, string itemNum, string spriteName)
    {
        Create();
        ins.AddLabel(Enum_Type.EarnItem, startPosition, itemName, itemNum, Color.white, Color.white, spriteName, false, string.Empty);
    }

    public static void ShowEarnItem(Vector3 startPosition, string itemName, string itemNum, string spriteName,bool isSub)
    {
        Create();
        // isSub is the only input that switches an earn popup into its cost wording.
        ins.AddLabel(Enum_Type.EarnItem, startPosition, itemName, itemNum, Color.white, Color.white, spriteName, isSub, string.Empty);
    }
}

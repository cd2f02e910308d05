/*
 * Queues popup notifications and plays them one at a time. The static Add methods forward to the
 * live instance, and AddToList clones the template node under transListItem and appends it. The
 * first queued node is shown at once. When a node finishes its close tween it calls
 * TweenOverMethod, which drops the head of the queue and shows the next node.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;
using PathologicalGames;

public class GamePopupBLL : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; while it is null, the static Add calls do nothing.
    /// </summary>
    static private GamePopupBLL ins = null;

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        ins = null;
    }

    private List<GamePopupNode> list = new List<GamePopupNode>();
    public Transform transListItem;
    public GameObject objBaseItem;

    private void AddToList(Enum_PopupType type, string missionTitle, string missionInfo, string itemName, string itemNum, string itemSpriteName)
    {
        GameObject objNew = GameObject.Instantiate(objBaseItem) as GameObject;

        objNew.transform.parent = transListItem;
        objNew.transform.localPosition = Vector3.zero;
        objNew.transform.localScale = Vector3.one;

        GamePopupNode newNode = objNew.GetComponent<GamePopupNode>();

        // A clone without a GamePopupNode component is not queued.
        if (newNode != null)
        {
            newNode.Set(type, missionTitle, missionInfo, itemName, itemNum, itemSpriteName);
            newNode.OnTweenOver = TweenOverMethod;

            list.Add(newNode);

            // Only the first entry starts playback; later entries wait until the head's tween
            // callback advances the queue.
            if (list.Count == 1)
            {
                PlayNext(false);
            }
        }
    }

    private void PlayNext(bool deleTop)
    {
        // deleTop is false when playback starts from an empty queue, so the node just added is not
        // removed.
        if (list.Count > 0 && deleTop)
        {
            list.RemoveAt(0);
        }

        if (list.Count > 0)
        {
            list[0].Show();
        }
    }

    private void TweenOverMethod()
    {
        PlayNext(true);
    }

    public static void AddEarnItemPopup(string itemName, string itemNum, string itemSpriteName)
    {
        if (ins == null) return;

        ins.AddToList(Enum_PopupType.EarnItem, string.Empty, string.Empty, itemName, itemNum, itemSpriteName);
    }

    public static void AddMissionFinishPopup(string missionTitle, string missionInfo)
    {
        if (ins == null) return;

        ins.AddToList(Enum_PopupType.MissionFinish, missionTitle, missionInfo, string.Empty, string.Empty, string.Empty);
    }

    public enum Enum_PopupType
    {
        EarnItem,
        MissionFinish
    }
}

/*
 * Each view type pushes at most once for each instance, as listPushed records. StartPush fills the
 * queue with at most one gift tied to the view, then 超值大礼包. ShowNext takes entries off the queue
 * until it finds one in the gift table, opens one view for it and returns, so each later ShowNext
 * call shows the next gift.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Tools;

/// <summary>
/// 礼包推送: 每次游戏里第一次进入某个界面时弹出这个界面的礼包 (LiBaoViewUiRoot_33), 关掉一个就弹下一个
/// </summary>
public class LiBaoPushBLL
{
    public enum Enum_ViewType
    {
        商店,
        任务,
        成就,
        我的冲客,
        礼包,
        选关界面,
        道具,
    }

    public new_LiBaoView_CS.Event_Key_Right event_Key_Right = null;   //游戏中买下推送的礼包后
    public System.Action OnEvent_Laod_Fail_LiBao = null;              //失败界面的礼包事件, 失败界面关闭时清掉

    private List<Enum_ViewType> listPushed = new List<Enum_ViewType>();
    private Queue<Read_Data_33.Enum_ID_LiBao> queueLiBao = new Queue<Read_Data_33.Enum_ID_LiBao>();

    public void StartPush(Enum_ViewType viewType)
    {
        if (listPushed.Contains(viewType))
        {
            return;
        }
        listPushed.Add(viewType);
        // Gifts left over from an earlier view are dropped.
        queueLiBao.Clear();
        switch (viewType)
        {
            case Enum_ViewType.选关界面:
                if (!PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyLiBaoTiYan.ToString())) queueLiBao.Enqueue(Read_Data_33.Enum_ID_LiBao.新手礼包);
                break;
            case Enum_ViewType.我的冲客:
                if (GodBLL.ins.isFirst_JieSuo_QMX()) queueLiBao.Enqueue(Read_Data_33.Enum_ID_LiBao.全明星冲客);
                break;
            case Enum_ViewType.礼包:
                queueLiBao.Enqueue(Read_Data_33.Enum_ID_LiBao.土豪礼包);
                break;
            case Enum_ViewType.商店:
                queueLiBao.Enqueue(Read_Data_33.Enum_ID_LiBao.终极大礼包);
                break;
        }
        // Every view ends with 超值大礼包. For example, 商店 queues 终极大礼包 then 超值大礼包, and 任务 queues only
        // 超值大礼包.
        queueLiBao.Enqueue(Read_Data_33.Enum_ID_LiBao.超值大礼包);
        ShowNext();
    }

    public void ShowNext()
    {
        while (queueLiBao.Count > 0)
        {
            int id = (int)queueLiBao.Dequeue();
            if (GodBLL.publicData.Get_DaoJu_Node(id) == null)
            {
                continue;   //礼包表里没有
            }
            Transform prefab = ConstTools.NewPrefab(Enum_PrefabName.LiBaoViewUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            // If the prefab cannot be made, the entry is used up all the same and nothing shows.
            if (prefab)
            {
                prefab.localPosition = new Vector3(-6000, 6000, 0);
                prefab.GetComponent<new_LiBaoView_CS>().InitLiBaoView(id);
            }
            return;
        }
    }
}

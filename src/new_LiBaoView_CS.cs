/*
 * Shows one gift pack and sells it. InitLiBaoView finds the pack by id, spawns one icon per item
 * it contains and shows the price. ClickGet pays through one of two SDK paths, and each callback
 * destroys the view. ClickCancel moves the push queue on unless the view is standalone. Listeners
 * registered through the delegates are notified and then dropped when the view is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class new_LiBaoView_CS : MonoBehaviour
{
    public delegate void CallBack_LiBao();
    public CallBack_LiBao OnCallBack_LiBao = null;

    public GameObject obj_Key_new;
    public UILabel labe_rmb;

    DaoJu_Node_33 node33;
    public GameObject obj_Libaos;
    GameObject objCurrView_Libao;

    int id_LiBao;
    SomeCode.Enum_PayCodeType ID_SomeCode;

    public delegate void Event_Key_Left();
    public Event_Key_Left event_Key_Left = null;
    public delegate void Event_Key_Right();
    public Event_Key_Right event_Key_Right = null;

    /// <summary>
    /// Called once with the raw result of the AndroidManager payment, whether it succeeded or
    /// failed.
    /// </summary>
    public AndroidManager.delPayCallBack OnCallback_NetSdk = null;

    /// <summary>
    /// When true, cancelling does not ask liBaoPushBLL to show the next pack.
    /// </summary>
    [HideInInspector]
    public bool isOneView = false;
    public UIGrid grid;
    public UILabel lable_tittle;

    void Start()
    {
        ConstTools.NewPrefab_Effect("Eff_UI_YJMJ02", obj_Key_new.transform);
        ConstTools.NewPrefab_Effect("Eff_UI_lijigoumai_huo", obj_Key_new.transform);
    }

    /// <summary>
    /// Uses the first node in list_DaoJu_LiBao whose itemId equals id; if none matches, it logs an
    /// error and builds nothing.
    /// </summary>
    public void InitLiBaoView(int id)
    {
        id_LiBao = id;///ID_5 id----
        Debug.Log("礼包的ID: " + id_LiBao);

        foreach (DaoJu_Node_33 node in GodBLL.publicData.list_DaoJu_LiBao)
        {
            if (node.itemId == id) { node33 = node; break; }
        }
        if (node33 == null)
        {
            Debug.LogError(id + " 加载 礼包 错误!!  " + id);
            return;
        }
        if (lable_tittle != null) lable_tittle.text = node33.textName;

        // The payment code comes from the pack's display name, so ClickGet depends on that name
        // matching a known code.
        ID_SomeCode = SomeCode.StringCN_To_Enum(node33.textName);
        Debug.Log("礼包的ID: " + id_LiBao + "   " + node33.textName + "   ID_SomeCode:" + ID_SomeCode);
        string str_obj = "V2_Icon_Node";
        for (int i = 0, cnt = node33.id_libao.Length; i < cnt; i++)
        {
            int daoju_id_5 = int.Parse(node33.id_libao[i]);
            DaoJu_Node_33 node = GodBLL.publicData.Get_DaoJu_Node(daoju_id_5);
            Debug.Log(" >>>> " + node33.id_libao[i] + "  " + node33.num_libao[i] + "  " + node33.enum_libao[i] + "  " + node);
            Transform newTrans = ConstTools.LoadNewPrefab(str_obj, Enum_PrefabType.UI_V2, obj_Libaos.transform);
            // Children are named by zero-padded index ("000", "001", ...) so they keep the pack's
            // item order.
            newTrans.name = i.ToString("000");
            V2_Icon_Node_CS icon_Node_CS = newTrans.GetComponent<V2_Icon_Node_CS>();
            // Items in the ShiYong set take their level from the first '*'-separated part of
            // roleType_level; id 999 is built from its count; every other item becomes a plain
            // icon.
            if (GodBLL.publicData.Is_In_ShiYong_ID_5(daoju_id_5))
            {
                icon_Node_CS.InitData_ChongKe_Node(int.Parse(node.roleType_level.Split('*')[0]), node, node33.num_libao[i]);
            }
            else if (daoju_id_5 == 999)///专业版本限制
            {
                icon_Node_CS.InitData_ChongKe_Node(node33.num_libao[i], node);
            }
            else
            {
                icon_Node_CS.InitData_Icon_Node(node, node33.num_libao[i]);
            }
        }
        if (grid != null) { grid.repositionNow = true; }

        obj_Key_new.SetActive(true); labe_rmb.gameObject.SetActive(true);
        // The price is found by turning id_LiBao into its Enum_ID_LiBao name and mapping that name
        // to a payment code.
        string id_five = ((Read_Data_33.Enum_ID_LiBao)id_LiBao).ToString();
        labe_rmb.text = SomeCode.GetPrice(SomeCode.StringCN_To_Enum(id_five)).ToString();
    }

    /// <summary>
    /// The 欢乐复活礼包 code goes through AndroidManager with Callback_NetSdk; every other code goes
    /// through PayALL with CallBack.
    /// </summary>
    public void ClickGet()
    {
        if (ID_SomeCode == SomeCode.Enum_PayCodeType.欢乐复活礼包)
        {
            AndroidManager.Pay(SomeCode.Enum_PayCodeType.欢乐复活礼包, string.Empty,
                           Callback_NetSdk, null, true, true);
        }
        else
        {
            PayALL.Pay_New_Give_LiBao(ID_SomeCode, CallBack, false);
        }
    }

    /// <summary>
    /// Forwards the result once and then destroys the view, whether or not the payment succeeded.
    /// </summary>
    void Callback_NetSdk(List<object> list, Enum_PayResult result)
    {
        if (OnCallback_NetSdk != null)
        {
            OnCallback_NetSdk(list, result);
            OnCallback_NetSdk = null;
        }
        DestroyMyself();
    }

    /// <summary>
    /// On success, saves the pack contents and notifies listeners in order: the in-game push
    /// handler, this view's right-key handler, then OnCallBack_LiBao. On failure, it only logs, and
    /// the view stays open.
    /// </summary>
    void CallBack(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            if (node33 == null) { Debug.Log("各种 礼包 界面 错误!!"); return; }
            GodBLL.publicData.LiBao_Read_Save(node33, Umeng.GA.BonusSource.RMB购买);
            if (ConstValue.isInGame && GodBLL.publicData.liBaoPushBLL.event_Key_Right != null) { GodBLL.publicData.liBaoPushBLL.event_Key_Right(); }
            if (event_Key_Right != null) { event_Key_Right(); }
            if (OnCallBack_LiBao != null) { OnCallBack_LiBao(); }

            DestroyMyself();
        }
        else
        {
            Debug.Log("----------------购买失败");
        }
    }

    /// <summary>
    /// A standalone view only resets its flag; otherwise the push queue is asked to show its next
    /// pack before the view closes.
    /// </summary>
    public void ClickCancel()
    {
        if (isOneView) { isOneView = false; }
        else { GodBLL.publicData.liBaoPushBLL.ShowNext(); }

        if (event_Key_Left != null) { event_Key_Left(); }
        DestroyMyself();
    }
    /// <summary>
    /// Redraws the gold display before destroying this view at once.
    /// </summary>
    void DestroyMyself()
    {
        if (GodBLL.ins.anchorRT != null) { GodBLL.ins.anchorRT.DrawJinBi(); }
        if (gameObject) { GameObject.DestroyImmediate(gameObject); }
    }

    /// <summary>
    /// Drops all listener references when the object is destroyed, so none of them can be invoked
    /// through this view afterwards.
    /// </summary>
    void OnDestroy()
    {
        if (event_Key_Left != null) { event_Key_Left = null; }
        if (event_Key_Right != null) { event_Key_Right = null; }
        if (OnCallBack_LiBao != null) { OnCallBack_LiBao = null; }
    }
}

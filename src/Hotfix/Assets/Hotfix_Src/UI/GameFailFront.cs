/*
 * Handles a revive offer that sells the revive gift pack. Closing it reopens the footprint popup
 * if one is open and removes the menu at once. A successful purchase grants the pack's first item,
 * revives the player in place and removes the menu along with any open footprint popup.
 */
using UnityEngine;
using static SomeCode;
using dradevan.Item;
using dradevan.Tools;
using GameRanking.Pack;
using dradevan;

public class GameFailFront : MonoBehaviour
{
    #region 预设

    #endregion

    #region 控件

    public UILabel label_zhekou;
    public GameUIRootBLL uiRoot;
    #endregion

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 点击 - X
    /// </summary>
    public void ClickXX()
    {
        if (Footprint_CS.isOpenFoot)
        {
            Footprint_CS.Popup().obj.SetActive(true);
            Footprint_CS.Clear();
        }
        // DestroyImmediate removes the object during this call rather than at frame end.
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// 点击 - 立即复活
    /// </summary> 
    public void ClickOK()
    {
        PayALL.Pay_New_Give_LiBao(Enum_PayCodeType.复活大礼包, CallBack, false);
    }

    /// <summary>
    /// 复活成功
    /// </summary>
    private void FuHuoOk_RAN()
    {
        Transform trans_obj = ConstTools.NewPrefab(Enum_PrefabName.ReviveSelectHeroRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
    }

    /// <summary>
    /// 执行复活操作
    /// </summary>
    private void FuHuo_YuanDi()
    {
        GameRootBLL.SetTimeScale(1);
        PlayerManager.ins.DoRevive();
        GameMainBLL.ins.isGameOver = false;
    }
    private void CallBack(System.Collections.Generic.List<object> list, Enum_PayResult result)
    {
        switch (result)
        {
            case Enum_PayResult.Success: //成功时候
                DaoJu_Node_33 node_33 = null;
                foreach (DaoJu_Node_33 node in GodBLL.publicData.list_DaoJu_LiBao)
                {
                    // Picks the first gift-pack entry whose name matches the energy-bottle pack
                    // id.
                    if (node.enum_name.Equals(Enum_ItemID.LiBao_NengLiangPing.ToString()))
                    {
                        node_33 = node;
                        break;
                    }
                }
                // Without a matching entry the purchase only logs and returns, so no item is
                // granted and no revive happens.
                if (node_33 == null)
                {
                    dradevan.Tools.Debug.Log("复活礼包 礼包 错误!!");
                    return;
                }
                int num = node_33.num_libao[0];
                Enum_ItemID enum_itemid = (Enum_ItemID)node_33.enum_libao[0];
                // Grants one less than the pack's first item count; for example, a count of 3 adds
                // 2 of that item.
                GodBLL.publicData.ChangeItemNum(enum_itemid, num - 1);

                //显示效果
                FuHuo_YuanDi();

                // Destroy is deferred to frame end, so the footprint cleanup below still runs.
                Destroy(this.gameObject);
                if (Footprint_CS.isOpenFoot)
                {
                    GameObject obj = Footprint_CS.Popup().obj;
                    obj.SetActive(true);
                    Footprint_CS.Clear();
                    if (obj != null)
                    {
                        DestroyImmediate(obj);
                    }
                }
                break;
            default:
                break;
        }
    }

}

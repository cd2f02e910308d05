/*
 * Shows the gift-pack list. Start loads the background, builds one row per ID in id_ser, and
 * resets the scroll bar. The starter pack's row is skipped once it has been bought. That row's
 * purchase callback records the purchase, hides the row and repositions the grid.
 */
using UnityEngine;
using static SomeCode;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class V2_UIRoot_LiBao_LieBiao_View_CS : MonoBehaviour 
{
    public GameObject obj_Root_Parent;
    public GameObject obj_Middle;

    public UIScrollBar bar;

    V2_UIRoot_BeiJing_CS beijing;

    public UIGrid gridList;

    // Use this for initialization
    void Start()
    {
        beijing = GodBLL.ins.Load_Public_BackGround(3, obj_Root_Parent.transform);
        beijing.Set_Box(true);

        Init_Data_LiBao_LieBiao();
        bar.value = 0;
    }

    /// <summary>
    /// The array order is the display order.
    /// </summary>
    int[] id_ser = new int[] { 30003, 30079, 30080 };
    private void Init_Data_LiBao_LieBiao()
    {
        DaoJu_Node_33 node33 = null;
        string strNode = "V2_UIRoot_LiBao_LieBiao_View_Node";

        int iBgSpring = 11;
        bool isNeedInitSpecial = false;
        for (int i = 0; i < id_ser.Length; ++i)
        {
            isNeedInitSpecial = false;
            node33 = GodBLL.publicData.Get_DaoJu_Node(id_ser[i]);
            // A missing pack returns at once, so later IDs are not built and the grid is not
            // repositioned.
            if (node33 == null)
            {
                Debug.LogError(" 加载 礼包 错误!!  " + id_ser[i]);
                return;
            }

            // The starter pack is recognised by either its name or ID 30003.
            if (node33.textName.Equals("新手特惠") || node33.itemId == 30003)
            {
                if (PlayerPrefsManager.LiBao_IsBuy_XinShouTeHui() == true)
                {
                    continue;
                }
                isNeedInitSpecial = true;
            }


            Transform t = ConstTools.LoadNewPrefab(strNode, Enum_PrefabType.UI_V2, obj_Middle.transform);
            // Names come from the loop index, so a skipped row leaves a gap in the numbering.
            t.name = i.ToString("00");

			t.localScale = Vector3.one;

            V2_UIRoot_LiBao_LieBiao_View_Node_CS scriptNode = t.GetComponent<V2_UIRoot_LiBao_LieBiao_View_Node_CS>();
            scriptNode.Init_Data_LiBao_LieBiao_View_Node(node33);

            if (isNeedInitSpecial)
            {
                scriptNode.OnBuyXinShouTeHui = Delegate_OnBuyXinShouTeHui;
            }

            // The background sprite cycles 11, 22, 33, 11… Skipped rows do not advance it.
            scriptNode.sprite_bg.spriteName = iBgSpring.ToString();
            iBgSpring += 11;
            if (iBgSpring > 33)
            {
                iBgSpring = 11;
            }
        }

        if (gridList != null)
        {
            gridList.repositionNow = true;
        }
    }

    /// <summary>
    /// Called by a row after a successful purchase. It records the purchase so the row is skipped
    /// next time.
    /// </summary>
    public void Delegate_OnBuyXinShouTeHui(GameObject obj)
    {
        PlayerPrefsManager.LiBao_Buy_XinShouTeHui();

        if (obj != null)
        {
            obj.SetActive(false);
        }

        if (gridList != null)
        {
            gridList.repositionNow = true;
        }

    }


    public void Click_X()
    {
        if (beijing != null)
        {
            beijing.Click_X();
        }
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }
}

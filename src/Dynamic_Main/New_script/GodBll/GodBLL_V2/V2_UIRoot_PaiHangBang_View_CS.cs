/*
 * Leaderboard screen that fills its window in Start with 20 placeholder rows from
 * V2_UIRoot_PaiHangBang_View_Node_CS, using generated names and scores. It can also open the
 * one-day view.
 */
using UnityEngine;
using System;
using dradevan.Tools;

public class V2_UIRoot_PaiHangBang_View_CS : MonoBehaviour
{

    /// <summary>
    /// 姓名标签+积分标签 构成一个节点.
    /// </summary>
	public Struct_PaiHangNode [] arrPaiHangNode;

    public UILabel labelNextUpdateTime;

    public GameObject objParent_RT;
    public GameObject obj_Window;

    private string strName = "V2_UIRoot_PaiHangBang_View_Node";

    [Serializable]
    public struct Struct_PaiHangNode
    {
        public UILabel labelName;
        public UILabel labelScore;
    }

    // Use this for initialization
    void Start()
    {
        Init_PHB_Data();
    }

    /// <summary>
    /// 生成 20个 默认数据的排行榜节点.
    /// </summary>
    public void Init_PHB_Data()
    {
        Transform tranPHB_Node = null;

        for (int i = 0; i < 20; i++)
        {
            tranPHB_Node = ConstTools.LoadNewPrefab(strName, Enum_PrefabType.UI_V2, obj_Window.transform);

            tranPHB_Node.name = "phb_" + i;
            tranPHB_Node.localPosition = new Vector3(-10, -40 - i * 58, 0);

            bool bIsMy = false;
            if (i == 4)
            {
                bIsMy = true;
            }

            tranPHB_Node.GetComponent<V2_UIRoot_PaiHangBang_View_Node_CS>()
                .Init_PHB_Each(i, "姓名" + i, (10000 + i).ToString(), bIsMy);
        }


    }


    public void Click_GuiZe()
    {

    }

    public void Click_OneDay()
    {
        Transform tranRKFS = ConstTools.NewPrefab(Enum_PrefabName.V2_UIRoot_OneDay_View.ToString(),
            Enum_PrefabType.UI_V2, Enum_PoolName.UI.ToString());

        if (tranRKFS)
        {
            // The one-day view is placed at (-5000, 5000), and only when the prefab was created.
            tranRKFS.localPosition = new Vector3(-5000, 5000, 0);
        }
    }

    public void DestroyMyself()
    {
        if (gameObject)
        {
            GameObject.Destroy(gameObject);
        }
    }
}

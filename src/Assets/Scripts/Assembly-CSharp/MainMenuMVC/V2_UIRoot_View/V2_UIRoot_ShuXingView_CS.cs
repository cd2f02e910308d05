/*
 * Shows the property upgrade list as one row per entry in the common property table. Rows are
 * stacked vertically, and only one row at a time can open its description panel, which pushes the
 * rows below it down. Start builds the rows and then consumes the static ePropertyType request to
 * ring one property with a border. It resets the request to the Length sentinel and hides the
 * stage-select red dot. Rows 0 and 2 keep their tutorial click hooks; the other rows lose them.
 * DestroyMyself can reload the main menu before it frees objDeleObject.
 */
using System.Collections.Generic;
using UnityEngine;
public class V2_UIRoot_ShuXingView_CS : MonoBehaviour
{
    #region 变量


    //底部北京
    private V2_UIRoot_BeiJing_CS beijing_2;
    /// <summary>
    /// Keys are table indices for which a row was created. SetXiaLa looks each one up with
    /// TryGetValue and skips missing keys.
    /// </summary>
    private Dictionary<int, V2_UIRoot_ShuXingView_Node_CS> dic;

    public GameObject obj_Window;
    public GameObject obj_RT;

    //资源释放的物体
    public GameObject objDeleObject;
    [HideInInspector]
    public bool isLoadMainMenu = false;

    public Camera cameraSelf_;//摄像机

    /// <summary>
    /// Together with index_old_xiala this makes a second click on the open row collapse it and a
    /// third click reopen it (traced in SetXiaLa).
    /// </summary>
    private bool isOnce;
    private int index_old_xiala = -1;

    /// <summary>
    /// Length acts as "no request". Another screen sets a property here before opening the view so
    /// Start can ring its row.
    /// </summary>
    public static Enum_CommonProperty ePropertyType = Enum_CommonProperty.Length;

    #endregion

    #region Mono
    // Use this for initialization
    private void Start()
    {
        Init_Data_V2_UIRoot_ShuXingView();
        if (ePropertyType != Enum_CommonProperty.Length)
        {
            // Runs after Init so that dic already holds the rows to compare against.
            ShowHideBorder(ePropertyType,true);
            ePropertyType = Enum_CommonProperty.Length;
            V2_UIRoot_SelectStage_View_CS.ins.objShuxingHongdian.SetActive(false);
        }


    }
    #endregion

    #region 外部函数

    #region Init&Destroy

    //初始化 数据
    void Init_Data_V2_UIRoot_ShuXingView()
    {
        dic = new Dictionary<int, V2_UIRoot_ShuXingView_Node_CS>();
        dic.Clear();

        int max = GodBLL.publicData.List_Common_Data.Count;
        string loadName = "V2_UIRoot_ShuXingView_Node";

        // Indices 0..Count-1 are tried as keys of the table dictionary; an index without an entry
        // creates no row.
        for (int i = 0; i < max; i++)
        {
            Read_Data_Node tempNode = null;
            if (GodBLL.publicData.List_Common_Data.TryGetValue(i, out tempNode))
            {
                Transform trans = dradevan.Tools.ConstTools.LoadNewPrefab(loadName, Enum_PrefabType.UI_V2, obj_Window.transform);//条框的预制体
                // Rows are 180 apart: i = 0 at y 300, i = 1 at 120, i = 2 at -60.
                trans.localPosition = new Vector3(0, 300 - (i * 180), 0);
                trans.localScale = Vector3.one;
                trans.name = loadName + "_" + i;

                V2_UIRoot_ShuXingView_Node_CS node_cs = trans.GetComponent<V2_UIRoot_ShuXingView_Node_CS>();
                node_cs.Init_V2_UIRoot_ShuXingView_Node(this, i, tempNode);//赋值数据
                node_cs.v3_pos = trans.localPosition;
                // The alternate position is 90 lower and is used when a row above is expanded. For
                // example, row 1 moves from 120 to 30. Row 0 keeps its own position because no row
                // sits above it.
                Vector3 v3_2 = new Vector3(trans.localPosition.x, trans.localPosition.y - 90, trans.localPosition.z);
                if (i == 0)
                {
                    v3_2 = trans.localPosition;
                }
                node_cs.v3_pos_2 = v3_2;
                node_cs.Set_XiaLa_Box(false);

                dic.Add(i, node_cs);
                // Row 2 keeps its tutorial hook with this camera and no extra objects to show. Row
                // 0 is set up as step 1 of the free-revive tutorial. All other rows have their
                // TeachInfo component destroyed.
                if (i == 2)
                {//主角刚劲开启
                    node_cs.teachInfo_Click.cameraSelf = cameraSelf_;
                    node_cs.teachInfo_Click.objNeedShow.Clear();
                }
                else if (i == 0)
                {//进阶复活使用
                    node_cs.teachInfo_Click.cameraSelf = cameraSelf_;
                    node_cs.teachInfo_Click.group = Enum_TeachGroup.UpgradeFreeRevive;
                    node_cs.teachInfo_Click.step = 1;
                    node_cs.teachInfo_Click.strDescribe = "解锁免费复活";
                }
                else
                {
                    DestroyObject(node_cs.teachInfo_Click);
                }
            }

        }
        if (max > 0)
        {
            // Opens row 0 at start. If no row was created, SetXiaLa returns without doing
            // anything.
            SetXiaLa(0);
        }

    }

    /// <summary>
    /// 销毁自己
    /// </summary>
    public void DestroyMyself()
    {
        //回调加载主菜单
        if (isLoadMainMenu)
        {
            GodBLL.ins.LoadMainMenu();
        }

        //资源释放

        if (gameObject)
        {
            Destroy(objDeleObject);
        }
    }
    #endregion


    //打开下拉 关闭下拉
    public void SetXiaLa(int index)
    {
        // Trace with isOnce false and index_old_xiala -1. SetXiaLa(0) opens row 0 and clears
        // isOnce. Clicking row 0 again sets isOnce, matches the old index and collapses all rows.
        // A third click skips the match because isOnce is set, so row 0 reopens. Clicking a
        // different row always opens that row.
        if (dic != null && dic.Count > 0)
        {
            dradevan.Tools.Debug.Log(index_old_xiala + " 下拉----" + index);
            if (!isOnce)
            {
                isOnce = true;
                if (index_old_xiala == index)
                {

                    // Collapse puts every row back at its base position with its panel closed.
                    for (int i = 0; i < dic.Count; i++)
                    {
                        V2_UIRoot_ShuXingView_Node_CS script = null;
                        if (dic.TryGetValue(i, out script))
                        {
                            script.transform.localPosition = script.v3_pos;
                            script.Set_XiaLa_Box(false);
                        }
                    }
                    return;

                }
            }

            index_old_xiala = index;
            for (int i = 0; i < dic.Count; i++)
            {
                V2_UIRoot_ShuXingView_Node_CS script = null;
                if (dic.TryGetValue(i, out script))
                {
                    // Rows above the chosen one stay put and closed. The chosen row opens in
                    // place. Rows below shift to their lower position to make room for the open
                    // panel.
                    if (i < index)
                    {
                        script.transform.localPosition = script.v3_pos;
                        script.Set_XiaLa_Box(false);
                    }
                    else if (i == index)
                    {
                        script.transform.localPosition = script.v3_pos;
                        script.Set_XiaLa_Box(true);
                        // Clearing isOnce here arms the next click on the same row to collapse it.
                        isOnce = false;
                    }
                    else
                    {
                        script.transform.localPosition = script.v3_pos_2;
                        script.Set_XiaLa_Box(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 显示/隐藏指定属性的光圈
    /// </summary>
    /// <param name="enumType">属性ID</param>
    /// <param name="show">显示/隐藏</param>
    public void ShowHideBorder(Enum_CommonProperty enumType,bool show)
    {
        if (show)
        {
            // Only the row whose attrID equals the enum value shows its border; hiding turns off
            // every border.
            int type = (int)enumType;
            foreach (V2_UIRoot_ShuXingView_Node_CS script in dic.Values)
            {
                script.ShowHideBorder(type == script.attrID);
            }
        }
        else
        {
            foreach (V2_UIRoot_ShuXingView_Node_CS script in dic.Values)
            {
                script.ShowHideBorder(false);
            }
        }
    }
    #endregion
}

/*
 * Opens the star-unlock list. Start loads the shared background, resets the scroll bar and creates
 * one row per entry in Dic_StarOpen_Data. Each row receives the view reference in
 * v2_UIRoot_XingJi_View_CS, so its close button routes to ClickX. ClickX runs and clears the
 * pending public callback once, closes the background and destroys the view.
 */
using UnityEngine;
using dradevan.Tools;

public class V2_UIRoot_XingJi_View_CS : MonoBehaviour {

    public UIScrollBar bar;
    /// <summary>
    /// Handed to every row so the row's Click_X can reach this view's ClickX.
    /// </summary>
    public V2_UIRoot_XingJi_View_CS v2_UIRoot_XingJi_View_CS;
    private string strPrefabName = "V2_UIRoot_XingJi_View_Node";
    public GameObject objParent;
    private V2_UIRoot_BeiJing_CS beijing;

	// Use this for initialization
	void Start () {
        beijing = GodBLL.ins.Load_Public_BackGround(2, transform);
        beijing.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.粉红色题眉, true);
		bar.value = 0;

        int k = 0;
        //---星级开启界面预制
		foreach (Read_Data_Node nodeData in GodBLL.publicData.Dic_StarOpen_Data.Values)
		{
			Transform item_obj = ConstTools.LoadNewPrefab(strPrefabName, Enum_PrefabType.UI_V2, objParent.transform);
            // Rows are named 000, 001 and so on, so alphabetical order matches creation order for
            // up to 1000 rows.
            item_obj.name = k.ToString("000");
            k++;
            item_obj.GetComponent<V2_UIRoot_XingJi_View_Node_CS>().InitData_XingJi_Node(nodeData, v2_UIRoot_XingJi_View_CS);
		}
        UIGrid ui = objParent.GetComponent<UIGrid>();
        if (ui != null)
        {
            // Asks the grid to lay out the newly created rows.
            ui.repositionNow = true;
        }
    }
	public void ClickX()
	{
        if (GodBLL.ins.Call_DelegatePublic != null)
        {
            GodBLL.ins.Call_DelegatePublic();
            // The callback is cleared right after it runs, so it fires only once.
            GodBLL.ins.Call_DelegatePublic = null;
        }
        beijing.Click_X();
        GameObject.DestroyImmediate(gameObject);
	}
}

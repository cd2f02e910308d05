/*
 * Builds the sign-in and activity panel from activity data. InitActiveData asks Active_Data_Static
 * whether activities 103 and 107 exist. For each one present, it finds the rows of
 * GodBLL.publicData.List_Active_Data whose first column parses to that ID and creates an
 * Active_UI_Node prefab for it, stacked downward. If neither activity exists, only the tip label
 * is shown. Nodes report back through RefreshActive_Finished, which removes a node by name. Once
 * no nodes remain, it shows a message box whose OK clears the activity list and closes the panel.
 */
using UnityEngine;
using dradevan.Tools;
using System.Collections.Generic;

public class Active_CS : MonoBehaviour
{
    public UIPanel panel;
    /// <summary>
    /// Reference to this same component, passed to each node; Start sets it before InitActiveData
    /// runs.
    /// </summary>
    private Active_CS active_CS;

    public GameObject objDayHour;
    public GameObject objHour;
    public GameObject objMinute;

    public UISprite spriteDH_day_0;
    public UISprite spriteDH_day;
    public UISprite spriteDH_hour_1;
    public UISprite spriteDH_hour_2;

    public UISprite spriteH_hour_1;
    public UISprite spriteH_hour_2;

    public UISprite spriteM_minute_1;
    public UISprite spriteM_minute_2;

    public GameObject objParent;

    private Active_UI_Node[] active_UI_Node;

    private int y_trans = 207; // 当前节点y偏移量
    private int y_off = -320;
    /// <summary>
    /// Node i is placed at y = h_off - i*h, so slot 0 sits at -288 and slot 1 at -774.
    /// </summary>
    private int h = 486;      // 节点间的间隔
    private int h_off = -288; // 第一个节点向下的偏移量
    /// <summary>
    /// Prefab name prefix; the activity ID is appended, giving names such as
    /// "Active_Node_Type_103".
    /// </summary>
    private string name_node = "Active_Node_Type_";

    public UILabel label_tishi;

    void Start()
    {
        this.active_CS = this;
        this.InitActiveData();
    }
    /// <summary>
    /// 是否有 签到 登陆 活动显示 减少加载 个数
    /// </summary>
    public void InitActiveData()
    {
        #region  是否有 签到 登陆 活动显示 减少加载 个数

        int length = 0;

        // Slot order follows the order of the checks below: 103 first, then 107 if it exists.
        List<int> list_ID = new List<int>();
        list_ID.Clear();
        {
            if (Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_103))
            {
                length++;
                list_ID.Add(103);
            }
            if (Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_107))
            {
                length++;
                list_ID.Add(107);
            }
        }

        dradevan.Tools.Debug.Log("List_Active_ser ====== len: " + length
            + "   " + GodBLL.publicData.List_Active_Data.Count);

        #endregion

        if (length > 0)
        {
            this.label_tishi.gameObject.SetActive(false);
            active_UI_Node = new Active_UI_Node[length];

			// Every data row whose ID matches creates a node in slot j. With duplicate IDs,
			// several nodes are created at the same position and the array keeps the last one.
			for (int j = 0; j < length; j++)
			{
				for (int i = 0; i < GodBLL.publicData.List_Active_Data.Count; i++)
				{
					// int.Parse throws if a row's first column is not an integer.
					int id = int.Parse(GodBLL.publicData.List_Active_Data[i].strStageStarData[0]);
					dradevan.Tools.Debug.Log("list_ID[" + j + "]: " + list_ID[j] + "  >>>>>>  " + id);

					if (list_ID[j] == id)
					{
						this.Init_UI_Node(j, GodBLL.publicData.List_Active_Data[i]);
					}
				}
			}
        }
        else
        {
            this.label_tishi.gameObject.SetActive(true);
            label_tishi.text = "^_^ 暂时没有活动开启 ^_^";
        }

    }

    private void Init_UI_Node(int index, Active_Data_Node node)
    {
        dradevan.Tools.Debug.Log("index: " + index + "   ID：" + node.strStageStarData[0]);
        string uiNodeName = name_node + node.strStageStarData[0];
        Transform trans = ConstTools.LoadNewPrefab(uiNodeName, Enum_PrefabType.UI, this.objParent.transform);
        // The node object is named after its activity ID, which is how RefreshActive_Finished
        // later finds it.
        trans.name = node.strStageStarData[0];
        trans.localPosition = new Vector3(0, h_off - (index * h), 0);
        Active_UI_Node script = trans.GetComponent<Active_UI_Node>();
        script.InitActiveNode(node, gameObject,active_CS);
        active_UI_Node[index] = script;
    }

    public void SetCallBack()
    {

    }
    /// <summary>
    /// 签到页面 活动全部过期 删除
    /// </summary>
    private void SetMessageBox()
    {
        // The OK button of the message box calls Click_Main_TimeOver, which clears the activity
        // data and closes the panel.
        Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "活动已经结束!!", Click_Main_TimeOver);
        MessageBox.SetMessageBox_2(trans, MessageBox.Enum_Word_Type.确定, MessageBox.Enum_Word_Type.None,
                                                                          MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.None);
    }
    /// <summary>
    /// // 签到页面-----------刷新 点击后 活动领取删掉  外部调用
    /// </summary>
    /// <param name="name_del"></param>
    public void RefreshActive_Finished(string name_del)
    {
        // Only the first child with a matching name is removed.
        for (int i = 0; i < this.objParent.transform.childCount; i++)
        {

            if (this.objParent.transform.GetChild(i).name.Equals(name_del))
            {
                // DestroyImmediate removes the child right away, so the childCount check below
                // already counts it as gone; a deferred Destroy would still count it.
                DestroyImmediate(this.objParent.transform.GetChild(i).gameObject);
                break;
            }
        }

        if (this.objParent.transform.childCount <= 0)
        {
            SetMessageBox();
        }
    }

    public void Click_OneKey()
    {
    }

    public void Click_Back()
    {
        Destroy(gameObject);
    }

    public void Click_Main_TimeOver()
    {
        dradevan.Tools.Debug.Log("Click_Main_TimeOver  "+GodBLL.publicData.List_Active_Data.Count);
        // The list is emptied so activity data for the panel is not reused after all activities
        // have ended.
        if (GodBLL.publicData.List_Active_Data != null && GodBLL.publicData.List_Active_Data.Count > 0)
        {
            GodBLL.publicData.List_Active_Data.Clear();
        }
        this.Click_Back();
    }
}

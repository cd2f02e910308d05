/*
 * Runs a shop panel that shows the happy-point balance, builds one stacked node per entry in the
 * shop data list, and stages an exchange behind a confirmation prompt. ShowTiShi stores the chosen
 * cost, id and name in private fields and shows the prompt. Click_DuiHuan sends that stored id,
 * and Click_GiveUp clears it. Buying points goes through Pay, and a successful payment leads to
 * OnRefreshData. OnRefreshData updates the balance and requests item data, and its callback
 * re-initialises the existing nodes in place instead of rebuilding them.
 */
using dradevan.Tools;

using Umeng;

using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using static SomeCode;

using Debug = dradevan.Tools.Debug;

/// <summary>
/// 欢乐无尽商店View
/// </summary>
public class HuanLe_ShangDian_View_CS : MonoBehaviour
{
    /// <summary>
    /// 全部物品面板
    /// </summary>
    public GameObject objPanel;

    /// <summary>
    /// 兑换提示
    /// </summary>
    public GameObject objTiShi;

    /// <summary>
    /// 欢乐币数量
    /// </summary>
    public UILabel label_point;

    /// <summary>
    /// View
    /// </summary>
    [HideInInspector]
    private HuanLe_ShangDian_View_CS huanle;

    /// <summary>
    /// 兑换用的点数
    /// </summary>
    public UILabel label_point_duihuan;

    /// <summary>
    /// 兑换用的物品名称
    /// </summary>
    public UILabel label_name_duihuan;

    /// <summary>
    /// 用的hapoint数量
    /// </summary>
    private int point_duihuan = 0;

    /// <summary>
    /// 用的id
    /// </summary>
    private int id_duihuan = 0;

    /// <summary>
    /// 用的名字
    /// </summary>
    private string name_duihuan;

    /// <summary>
    /// 记录子节点
    /// </summary>
    private List<HuanLe_Node_CS> listItemNode = new List<HuanLe_Node_CS>();

    void Start()
    {
        // huanle is set before InitData because each node receives this reference through
        // InitData_Node and calls back into the view with it.
        huanle = this;
        InitData();
    }

    void InitData()
    {
        // Clearing first hides the prompt and blanks the staged exchange, so no earlier selection
        // remains for Click_DuiHuan.
        Click_GiveUp();

        label_point.text = GodBLL.publicData.attrHappyPoint.ToString();

        listItemNode.Clear();

        string strName = "HuanLe_Node";

        HuanLe_Node_CS tmp = null;

        #region 调试用的代码

        for (int i = 0; i < GodBLL.publicData.list_HuanLeShangCheng_Data.Count; i++)
        {
            // Fields 0, 1 and 5 of strStageStarData are indexed directly, so an entry with fewer
            // than six fields throws here.
            Debug.Log(GodBLL.publicData.list_HuanLeShangCheng_Data[i].strStageStarData[0] + "   " +
                GodBLL.publicData.list_HuanLeShangCheng_Data[i].strStageStarData[1] + "   " +
                GodBLL.publicData.list_HuanLeShangCheng_Data[i].strStageStarData[5]);
        }

        #endregion

        for (int i = 0; i < GodBLL.publicData.list_HuanLeShangCheng_Data.Count; i++)
        {
            Transform one = ConstTools.LoadNewPrefab(strName, Enum_PrefabType.UI, this.objPanel.transform);
            // A loaded prefab without HuanLe_Node_CS stays under objPanel, but it is neither
            // positioned nor added to listItemNode.
            tmp = one.GetComponent<HuanLe_Node_CS>();

            if (tmp != null)
            {
                tmp.InitData_Node(this.huanle, GodBLL.publicData.list_HuanLeShangCheng_Data[i]);

                // Rows stack downward 173 units apart, starting at y=290. For example, i=0 sits at
                // 290, i=1 at 117 and i=2 at -56.
                one.localPosition = new Vector3(0, 290 - i * 173, 0);

                listItemNode.Add(tmp);
            }
        }
    }

    /// <summary>
    /// 放弃兑换
    /// </summary>
    public void Click_GiveUp()
    {
        objTiShi.SetActive(false);
        point_duihuan = 0;
        id_duihuan = 0;
        name_duihuan = string.Empty;
        label_point_duihuan.text = string.Empty;
        label_name_duihuan.text = string.Empty;
    }

    /// <summary>
    /// 显示兑换提示
    /// </summary>
    /// <param name="point_duihuan"></param>
    /// <param name="id_duihuan"></param>
    /// <param name="name_duihuan"></param>
    public void ShowTiShi(int point_duihuan, int id_duihuan, string name_duihuan)
    {
        objTiShi.SetActive(true);
        // The values are kept in fields because Click_DuiHuan and DuiHuan_Succeed read them later,
        // after the player confirms.
        this.point_duihuan = point_duihuan;
        this.id_duihuan = id_duihuan;
        this.name_duihuan = name_duihuan;

        label_point_duihuan.text = this.point_duihuan.ToString();
        label_name_duihuan.text = this.name_duihuan;
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void Click_GouMai()
    {
        Debug.Log("25元购买7000欢乐点----------发送服务器------------DEV--");

        // PayForHappyPoint receives the result, and its list argument is ignored.
        AndroidManager.Pay(Enum_PayCodeType.欢乐点7000, string.Empty, PayForHappyPoint);
    }

    private void PayForHappyPoint(List<object> nothing, Enum_PayResult result)
    {
        switch (result)
        {
            case Enum_PayResult.Success:
                //点击确定支付成功刷新数据

                NetEvent.Action1007_HappyEndlessData(false, true);
                // OnRefreshData is registered after the data request is issued. It updates the
                // balance label and then fetches the item data.
                NetEvent.AddDelegate_RefreshData(OnRefreshData);
                break;
            // A failed payment changes nothing.
            case Enum_PayResult.Lose:
                break;
        }
    }

    public void OnRefreshData()
    {
        label_point.text = GodBLL.publicData.attrHappyPoint.ToString();

        //item刷新数据
        NetEvent.Action1012_HappyEndlessJiangPinData(Callback_RefreshItemData);
    }

    public void Callback_RefreshItemData()
    {
        // Only the smaller count is refreshed, so no nodes are added or removed here. For example,
        // 5 nodes and 4 entries updates nodes 0 to 3, and node 4 keeps its old content.
        int count_add = Mathf.Min(listItemNode.Count, GodBLL.publicData.list_HuanLeShangCheng_Data.Count);

        for (int i = 0; i < count_add; i++)
        {
            listItemNode[i].InitData_Node(this.huanle, GodBLL.publicData.list_HuanLeShangCheng_Data[i]);
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Click_X()
    {
        // DestroyImmediate removes the whole view in the same frame.
        GameObject.DestroyImmediate(this.gameObject);
    }

    /// <summary>
    /// 兑换
    /// </summary>
    public void Click_DuiHuan()
    {
        Debug.Log("------发送服务器-----成功或者失败调用下面的函数-------DEV--兑换的ID:" + id_duihuan + "  点数: " + point_duihuan);
        // The prompt is hidden, but the staged id and points stay set because DuiHuan_Succeed
        // looks the item up by id_duihuan.
        objTiShi.SetActive(false);
        // Both OnRefreshData and DuiHuan_Succeed go to the request, and NetEvent decides which of
        // them runs.
        NetEvent.Action1009_HappyEndless_DuiHuanItem(this.id_duihuan, OnRefreshData, DuiHuan_Succeed);
    }

    private void DuiHuan_Succeed()
    {
        string itemID = this.id_duihuan.ToString();

        // Field 0 is compared as text with the id, so id 12 matches an entry whose field 0 is
        // "12". No match gives null.
        Read_Data_Node node = GodBLL.publicData.list_HuanLeShangCheng_Data.FirstOrDefault(item => item.strStageStarData[0].Equals(itemID));

        Debug.Log("兑换成功 回调-----DuiHuan_Succeednode: " + node);

        // The success box appears before the reward lookup, so it shows even when no matching
        // entry is found.
        Transform one = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换成功\n实物奖励请[FF0000]上传用户信息[-]\n稍后有客服人员联系您");
        MessageBox.SetMessageBox_2(one, MessageBox.Enum_Word_Type.确定, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.None);

        if (node != null)
        {
            // Field 5 holds the reward's enum name. It is mapped to an ID_5, and that ID_5 to a
            // DaoJu_Node_33.
            string itemName = node.strStageStarData[5];    //金币，绿色爆，红色爆，炸弹箭，全局碎片，礼包枚举名称

            int ID_5 = GodBLL.publicData.Get_JiangLi_DaoJu_ID5_String(itemName);
            Debug.Log("奖励物品的枚举名称: " + itemName + "  ID_5: " + ID_5);
            DaoJu_Node_33 node2 = GodBLL.publicData.Get_DaoJu_Node_33_From_ID_5(ID_5);

            // When the item lookup fails, only an error is logged and nothing is saved.
            if (node2 == null)
            {
                Debug.LogError(itemName + " 加载 礼包 错误!!  " + ID_5);
                return;
            }

            // The reward is saved with 兑换码 as its bonus source.
            GodBLL.publicData.LiBao_Read_Save(node2, GA.BonusSource.兑换码);
        }
    }

    private void DuiHuan_Fail()
    {
        Transform one = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "网络不给力哦\n请稍后重新尝试");
        MessageBox.SetMessageBox_2(one, MessageBox.Enum_Word_Type.确定, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.None);
    }
}

/*
 * Drives a prize panel with two views. Start builds the owned-prize list from
 * NetEvent.ins.listOwenItem and shows the list view. Click_OK sends request 1011 with Enum_Get and
 * switches to the contact view; when the reply arrives, SetPlayerInfo fills the three inputs.
 * Click_UpLoading copies the inputs into strInput and shows a message box if any field is empty.
 * Otherwise it sends Enum_Add, or Enum_Update once a Get reply has been received.
 */
using UnityEngine;
using dradevan.Tools;
using GameRanking.Pack;
using System.Linq;
using Debug = dradevan.Tools.Debug;
public class PlayerData_UIRoot_CS : MonoBehaviour {

    public GameObject objView_JiangLi;
    public GameObject objView_XinXi;
    public GameObject objMiddle;//将品放置位置的父节点
    public GameObject objNo_JiangPin;
    public UIGrid grid;
    public UIInput[] input;//输入将品信息 输入框
    private string[] strInput;
    private string[] strDownloadInfo;
	// Use this for initialization
	void Start () {
        Set_Num_JiangPin();
        objView_JiangLi.SetActive(true);
        objView_XinXi.SetActive(false);
        // strInput is created only here, after the list is built. Get_Set_inputLabel,
        // SetPlayerInfo and the Input handlers therefore depend on Start having run.
        strInput = new string[3];
	}

    //刷新将品信息
    public void Get_Set_inputLabel()
    {
        for (int i = 0; i < strInput.Length; i++)
        {
            // An empty value leaves that input's current text unchanged.
            if (!string.IsNullOrEmpty(strInput[i]))
            {
                input[i].value = strInput[i];
            }
        }    
    }

    /// <summary>
    /// 发送协议 获取 将品信息
    /// </summary>
    void Net_GetPlayerInfo()
    {
        //发送请求
        NetEvent.Action1011_HappyEndlessPlayerInfo(Request1011Pack.EnumOptType.Enum_Get, string.Empty, string.Empty, string.Empty, SetPlayerInfo);
    }

    void SetPlayerInfo(string name, string phone, string address)
    {
        // strDownloadInfo stays null until a Get reply arrives; after that, a submit is sent as an
        // update instead of an add.
        strDownloadInfo = new string[3];
        strDownloadInfo[0] = name;
        strDownloadInfo[1] = phone;
        strDownloadInfo[2] = address;
        strInput[0] = name;
        strInput[1] = phone;
        strInput[2] = address;
        Get_Set_inputLabel();
    }

    void Net_SubmitPlayerInfo()
    {
        Input_0();
        Input_1();
        Input_2();
        // All three fields are required; with any one empty, nothing is sent.
        if (string.IsNullOrEmpty(strInput[0]) || string.IsNullOrEmpty(strInput[1]) || string.IsNullOrEmpty(strInput[2]))
        {
            Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "请填写完整信息", null, null);
            MessageBox.SetMessageBox_2(tran, MessageBox.Enum_Word_Type.确定, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.左键背景_2, MessageBox.Enum_Word_Type.左键背景_green);
            return;
        }
        Request1011Pack.EnumOptType type = Request1011Pack.EnumOptType.Enum_Add;
        if (strDownloadInfo != null)//有信息 就是修改
            type = Request1011Pack.EnumOptType.Enum_Update;

        // The submit passes no callback, so nothing here reacts to the server's answer.
        NetEvent.Action1011_HappyEndlessPlayerInfo(type, strInput[0], strInput[1], strInput[2], null);
    }

    public void Input_0()
    {
        strInput[0] = input[0].value;
        Debug.Log(strInput[0]);
    }

    public void Input_1()
    {
        strInput[1] = input[1].value;
        Debug.Log(strInput[1]);
    }

    public void Input_2()
    {
        strInput[2] = input[2].value;
        Debug.Log(strInput[2]);
    }

    public void Set_Num_JiangPin()
    {
            // The list is built only when NetEvent.ins exists and holds at least one owned item;
            // otherwise the empty-state object is shown.
            if(NetEvent.ins!=null&&NetEvent.ins.listOwenItem.Count>0)//网络获取数据
            {
                objNo_JiangPin.SetActive(false);
                string path = "LabelNode_HuanLe";
                Transform tran = null;
                Read_Data_Node node=null;
                string itemID = string.Empty;
                for (int i = 0; i < NetEvent.ins.listOwenItem.Count; i++)
                {
                    NetEvent.Struct_OwenItem sj = NetEvent.ins.listOwenItem[i];
                    itemID = sj.id.ToString();
                    tran = ConstTools.LoadNewPrefab(path, Enum_PrefabType.UI, objMiddle.transform);
                    // Column 0 of a shop row must equal the item id as text. For example, id 12
                    // matches the row whose first column is "12".
                    node = GodBLL.publicData.list_HuanLeShangCheng_Data.FirstOrDefault(item => item.strStageStarData[0].Equals(itemID));
                    // With no matching row, the prefab is still created but left without data.
                    if (node != null)
                    {
                        // Entries are numbered from 1 and show the row's column 1 and the item's
                        // date in short form.
                        tran.GetComponent<HuanLe_JiangPin_Node_CS>().InitData_jiangpin(i + 1, node.strStageStarData[1], NetEvent.ins.listOwenItem[i].dateTime.ToShortDateString());
                    }   
                }
                // The grid is enabled and repositioned only after every child has been added, so
                // all entries are laid out in one pass.
                grid.enabled = true;
                grid.Reposition();
            }
            else//查看默认数据-空数据
            {
                objNo_JiangPin.SetActive(true);
            }
    }
    /// <summary>
    /// 销毁，图片切换过场 摧毁自己
    /// </summary>
    public void DestroyMyself()
    {
        // A destroyed object converts to false here, so an object that is already gone is not
        // destroyed again.
        if (this.gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }

    #region 按钮
    public void Click_OK()
    {
        //链接服务器，填充 将品 信息
        Net_GetPlayerInfo();

        // The view switches at once without waiting for the reply; the inputs fill in later, when
        // SetPlayerInfo runs.
        objView_JiangLi.SetActive(false);
        objView_XinXi.SetActive(true);
    }

    public void Click_Back()
    {
        objView_JiangLi.SetActive(true);
        objView_XinXi.SetActive(false);
    }

    public void Click_UpLoading()
    {
        Debug.Log("链接服务器 上传 玩家  数据--" + strInput[0] +"  "+ strInput[1] +"  "+strInput[2]);
        Net_SubmitPlayerInfo();
    }
    #endregion
}

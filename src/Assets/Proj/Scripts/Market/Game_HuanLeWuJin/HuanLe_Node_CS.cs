/*
 * Builds one happy shop item row from a table node. Array slots hold the id (0), name (1),
 * background sprite (2), icon (5) and point cost (6). The id looks up extra data holding the
 * remaining count, a refresh TimeSpan and an overlay state. Click_DuiHuan checks the player's
 * points and hands the confirmation to the shop view's ShowTiShi.
 */
using UnityEngine;
using dradevan.Tools;
using System;

/// <summary>
/// 欢乐商店道具结点脚本
/// </summary>
public class HuanLe_Node_CS : MonoBehaviour 
{
    public UILabel label_name;
    public UILabel label_text;
    public UILabel label_num;

    public UISprite sprite_icon;
    public UISprite sprite_icon_bg;

    public GameObject obj_tishi;

    public GameObject obj_ysq;

    public GameObject obj_refresh;
    public GameObject obj_refresh_2;

    public GameObject obj_yigoumai;

    //已兑换标志
    public GameObject obj_yishouqing;
    //遮挡
    public GameObject obj_zhedang;

    public UILabel label_refresh_1;


    Read_Data_Node node;
    HuanLe_ShangDian_View_CS huanle;
    int iPoint;

	void Start () 
    {
	 
	}

    /// <summary>
    /// 初始化欢乐道具信息
    /// </summary>
    public void InitData_Node(HuanLe_ShangDian_View_CS huanle,Read_Data_Node node)
    {
        this.huanle = huanle;
        this.node = node;

        sprite_icon.spriteName = this.node.strStageStarData[5];
        sprite_icon_bg.spriteName = this.node.strStageStarData[2];

        label_name.text = this.node.strStageStarData[1];
        // int.Parse throws if slot 6 is not an integer, which stops the rest of the setup.
        iPoint = int.Parse(this.node.strStageStarData[6]);
        label_text.text = iPoint.ToString();


        string key = this.node.strStageStarData[0];

        //取得单个欢乐道具数据
        dradevan.Tools.Debug.Log("欢乐道具 itemID:" + key + "   名称: " + this.node.strStageStarData[1] + "   枚举名称: " +  this.node.strStageStarData[5]);
        Read_Data_Node expandNode = (Read_Data_Node)GodBLL.publicData.tableHappyEndlessExpandData[key];
        int num = (int)expandNode.arrObject[0];
        System.TimeSpan time = (System.TimeSpan)expandNode.arrObject[1];
        object ui_state = expandNode.arrObject[2];
        int iUI_State = 0;
        // If the conversion throws, the state stays 0 and no overlay is shown.
        try
        {
            iUI_State = System.Convert.ToInt32(ui_state);
        }
        catch 
        { 
        }

        dradevan.Tools.Debug.Log(" 剩余数量:" + num + "    刷新时间Hours: " + time.Hours + " " + time.Minutes + "  " + time.Seconds + "    iUI_State: " + iUI_State);

        obj_yigoumai.SetActive(false);
        obj_zhedang.SetActive(false);
        obj_yishouqing.SetActive(false);
        obj_refresh.SetActive(false);

        // State 1 shows the cover with the sold-out mark, and state 2 shows the cover with the
        // purchased mark. Other values leave every overlay hidden.
        switch (iUI_State)
        {
            case 0:
                break;
            case 1:
                obj_zhedang.SetActive(true);
                obj_yishouqing.SetActive(true);
                break;
            case 2:
                obj_zhedang.SetActive(true);
                obj_yigoumai.SetActive(true);
                break;
        }        
        label_num.text = num.ToString();
        obj_refresh.SetActive(true);
        // More than one hour shows whole hours, truncated; for example, 5 h 40 min shows 5小时. One
        // hour or less shows obj_refresh_2 instead.
        if (time.TotalHours > 1)
        {
            obj_refresh_2.SetActive(false);
            label_refresh_1.gameObject.SetActive(true);
            label_refresh_1.text = (int)time.TotalHours + "小时";
        }
        else
        {
            label_refresh_1.gameObject.SetActive(false);
            obj_refresh_2.SetActive(true);
        }
    }

    public void Click_DuiHuan()
    {
        dradevan.Tools.Debug.Log(" 联网--------------兑换欢乐道具的ID:" + node.strStageStarData[0]);

        // Having exactly the cost is enough, because the comparison is >=.
        if (GodBLL.publicData.attrHappyPoint >= iPoint)
        {
            huanle.ShowTiShi(iPoint, int.Parse(node.strStageStarData[0]), label_name.text);
        }
        else
        {
            dradevan.Tools.Debug.Log("欢乐点不足");
            Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "您的欢乐点不足");
            MessageBox.SetMessageBox_2(tran, MessageBox.Enum_Word_Type.确定, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.None);            
        }
    }



}

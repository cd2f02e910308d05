/*
 * Start-of-run dash item icon. InitDataIconNum picks the largest dash item owned (500, then 200,
 * then 100), shows its count, name and icon, and starts a five-second hide timer. ClickIcon starts
 * charge running with that distance, removes one item and hides the icon. With nothing chosen it
 * opens the shortage view instead, whose callback resumes the game and uses the largest item then
 * owned. chongci_Mi is the shared state, and zero means there is nothing to use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class ChongCi_CS : MonoBehaviour
{

    public UISprite spriteIcon;
    public UILabel labelNum;
    public UILabel labelShuoMing;

    //0 - - - - 100   1- --- - - - -  200   2------------------------500
    private int chongci_Mi;
    /// <summary>
    /// Indexes 0, 1 and 2 match the 100, 200 and 500 items.
    /// </summary>
    string[] iconName = new string[] {"KaiJu100",   "KaiJu200",    "KaiJu500"  };

    Enum_ItemID ItemID = Enum_ItemID.KaiJu500;

    // Use this for initialization
    void Start ()
    {
        
    }

    /// <summary>
    /// 图标
    /// </summary>
    public void InitDataIconNum()
    {
        // The effect is created only once, even if InitDataIconNum runs again.
        if (transform.FindChild("Eff_UI_Chongci500") == null)
            ConstTools.NewPrefab_Effect("Eff_UI_Chongci500", transform);


        //冲刺道具
        int iType1 = GodBLL.publicData.GetItemNum(Enum_ItemID.KaiJu100);
        int iType2 = GodBLL.publicData.GetItemNum(Enum_ItemID.KaiJu200);
        int iType3 = GodBLL.publicData.GetItemNum(Enum_ItemID.KaiJu500);

        //图标名
        string strIconName = string.Empty;

        // e.g. with three 200 items and no 500 items, the label shows "3", the icon is KaiJu200
        // and chongci_Mi becomes 200.
        chongci_Mi = 0;
        if (iType3 > 0)
        {
            labelNum.text = iType3 + string.Empty;
            strIconName = iconName[2];
            chongci_Mi = 500;
            ItemID = Enum_ItemID.KaiJu500;
        }

        else if (iType2 > 0)
        {
            labelNum.text = iType2 + string.Empty;
            strIconName = iconName[1];
            chongci_Mi = 200;
            ItemID = Enum_ItemID.KaiJu200;
        }
        else if (iType1 > 0)
        {
            labelNum.text = iType1 + string.Empty;
            strIconName = iconName[0];
            chongci_Mi = 100;
            ItemID = Enum_ItemID.KaiJu100;
        }
        else
        {
            // With no items owned, the 500 icon shows with a count of 0, and chongci_Mi 0 makes a
            // click open the shortage view.
            labelNum.text = 0 +"";
            strIconName = iconName[2];
            chongci_Mi = 0;

            ItemID = Enum_ItemID.KaiJu500;
        }


        labelShuoMing.text = GodBLL.publicData.Get_DaoJu_Name_CHN((int)ItemID);

        spriteIcon.spriteName = strIconName;

        //启动执行 销毁协程
        StartCoroutine(DelayDestroy());
    }

    /// <summary> 
    /// 图标 == play 
    /// </summary>
    public void ClickIcon()
    {
        if (chongci_Mi > 0)
        {
            //显示头像
            GameMainBLL.ins.uiRootBLL.iType_chongci = chongci_Mi;
            BuffManager.ins.ChargeRunning_StartGame(chongci_Mi); 

            // Zeroed right after use, so a second click cannot spend another item.
            chongci_Mi = 0;
            //删除道具
            GodBLL.publicData.ChangeItemNum(ItemID, -1);

            CountTools.UM_UseItem(ItemID, 1, 0);

            //显示数量
            labelNum.text = (int.Parse(labelNum.text) - 1) +"";

            Hide();

        }
        else
        {
            // Only OnCallBack_From_LiBao is passed as the view's callback here.
            GameMainBLL.ins.uiRootBLL.CallSame(GameEnd_View_UIRoot_CS.EnumViewType.冲刺不足界面, OnCallBack_From_LiBao);
        }
    }

    /// <summary>
    /// 开局冲刺
    /// </summary>
    /// <param name="iValue"></param>
    public void Gaming_ChongCi(int iValue)
    {
        //显示头像
        GameMainBLL.ins.uiRootBLL.iType_chongci = iValue;
        BuffManager.ins.ChargeRunning_StartGame(iValue);
    }

    //=============================礼包取消
    private void OnCallBack_From_LiBao_Canle()
    {
        GodBLL.gameState = Enum_GameState.Game_Running;
        GodBLL.isGameStartView = false;
        GameMainBLL.ins.JumpDaoJiShi();
    }

    //=============================礼包按钮
    private void OnCallBack_From_LiBao()
    {
        GodBLL.gameState = Enum_GameState.Game_Running;
        GodBLL.isGameStartView = false;
        GameMainBLL.ins.JumpDaoJiShi();

        int iType1 = GodBLL.publicData.GetItemNum(Enum_ItemID.KaiJu100);
        int iType2 = GodBLL.publicData.GetItemNum(Enum_ItemID.KaiJu200);
        int iType3 = GodBLL.publicData.GetItemNum(Enum_ItemID.KaiJu500);

        Debug.LogError(iType1 + "  " + iType2 + "  " + iType3);

        // The counts are read again after the view closes; if none are owned, no item is used.
        chongci_Mi = 0;
        if (iType3 > 0)
        {
            chongci_Mi = 500;
            ItemID = Enum_ItemID.KaiJu500;
            ClickIcon();
        }

        else if (iType2 > 0)
        {
            chongci_Mi = 200;
            ItemID = Enum_ItemID.KaiJu200;
            ClickIcon();
        }
        else if (iType1 > 0)
        {
            chongci_Mi = 100;
            ItemID = Enum_ItemID.KaiJu100;
            ClickIcon();
        }
        else
        {
        }

    }

    //==================================拥有之前立刻前去购买
    private void OnCallBack_From_ShangCheng()
    {
        //游戏正在复活 （冲刺购买结束后 触发道具购买）
        GodBLL.isGameStartView = false;
        GameMainBLL.ins.JumpDaoJiShi();

        chongci_Mi = 100;
        ClickIcon();
    }

    /// <summary>
    /// 没有就 执行美刀
    /// </summary>
    /// <param name="list"></param>
    /// <param name="result"></param>
    private void OnCallBack(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            // After a successful payment, ConstValue.numGroup of the 100 item are added and one is
            // used immediately.
            ItemID = Enum_ItemID.KaiJu100;
            GodBLL.publicData.ChangeItemNum(ItemID, ConstValue.numGroup);

            //游戏正在复活 （冲刺购买结束后 触发道具购买）
            GodBLL.isGameStartView = false;
            GameMainBLL.ins.JumpDaoJiShi();

            chongci_Mi = 100;
            ClickIcon();
        }
        else
        {
            Debug.Log("----------------购买失败");
        }
    }

    IEnumerator DelayDestroy()
    {
        // If the icon is not clicked within five seconds, it is hidden.
        yield return new WaitForSeconds(5);

        Hide();
    }

    private void Hide()
    {
        if (gameObject != null)
        {
            // Zeroing chongci_Mi means a later ClickIcon opens the shortage view instead of
            // spending an item.
            chongci_Mi = 0;

            gameObject.SetActive(false);
            StopCoroutine("DelayDestroy");
        }
    }





}

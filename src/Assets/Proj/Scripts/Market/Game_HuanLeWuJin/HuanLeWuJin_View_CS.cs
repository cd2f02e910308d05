/*
 * Runs the lobby view of the happy endless event. Start hides the rules panel, enables or greys
 * the enter button by the remaining attempts, shows the attempt count and starts the event
 * countdown. Entering sends request 1010; its callback spawns the loading root from the God pool,
 * sets the stage mode and destroys this view. DrawTime registers RefreshEndTime with the shared
 * timer and keeps the returned node in low_node, which DestroyMyself clears. When the remaining
 * time reaches zero, a message box appears whose OK button returns to the main menu.
 */
using UnityEngine;
using dradevan.Tools;
using GameRanking.Pack;
public class HuanLeWuJin_View_CS : MonoBehaviour 
{
    public GameObject objPanel;
    public GameObject objTittleLeft;

    public GameObject objEnterGame;


    public UILabel labelCurrentMax;
    public UILabel label_time;

    /// <summary>
    /// This default is replaced by the server's maximum in RefreshTimes_HuanLe.
    /// </summary>
    int times_max = 3;
    int ID;
    int times_curr;

    public UISprite sprite_key;
    public UISprite sprite_word;
    public BoxCollider box_key;

    private TimeData_Low_Node low_node;
	// Use this for initialization
	void Start () 
    {
        // The ID is used with GetList_ser in DrawTime, next to the check for E_ACTIVITY_ID_106.
        ID = 106;
        Click_Hide();

        // With attempts left, the button turns yellow, its collider accepts clicks and the begin
        // effect plays. With none, it is grey and its collider is disabled.
        if (GodBLL.publicData.attrHappyEndlessTime > 0)
        {
            sprite_key.spriteName = "Button_Yellow";
            sprite_word.spriteName = "ksyx";
            box_key.enabled = true;

            ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_GameBegining.ToString(), objEnterGame.transform);            
        }
        else
        {
            sprite_key.spriteName = "Button_Gray";
            sprite_word.spriteName = "ksyx_gray";
            box_key.enabled = false;
        }

        RefreshTimes_HuanLe();
        DrawTime();
	}
   
    public void Click_Show()
    {
        string strPrefabName = "HuanLe_GuiZe_View";
        Transform tran = ConstTools.LoadNewPrefab(strPrefabName, Enum_PrefabType.UI, GodBLL.ins.objUi.transform);
    }

    public void Click_Hide()
    {
        objPanel.SetActive(false);
    }

    public void Click_Main()
    {
        GodBLL.ins.OtherViewReturnMianMenu();
        DestroyMyself();
    }

    //时间结束直接回首页
    public void Click_Main_TimeOver()
    {
        Click_Main();
    }


    void RefreshTimes_HuanLe()
    {
        times_curr = GodBLL.publicData.attrHappyEndlessTime;
        times_max = GodBLL.publicData.attrHappyEndlessMaxTime;

        // Negative counts are shown as 0, drawn in red with NGUI colour markup; for example, 0
        // with a maximum of 2 shows a red 0 followed by /2.
        if (times_curr <= 0)
        {
            times_curr = 0;
            labelCurrentMax.text = "今日次数:[ff0000]" + times_curr + "[-]/" + times_max;
        }
        else
        {
            labelCurrentMax.text = "今日次数:" + times_curr + "/" + times_max;
        }
    }

    public void Click_EnterGame()
    {
        // The count is checked again here, because it may have changed since Start.
        if (GodBLL.publicData.attrHappyEndlessTime > 0)
        {
            NetEvent.Action1010_HappyEndless_UseItem(Request1010Pack.EnumOptType.E_OPT_TYPE_ENTER_GAME, Callback_EnterGame); // 进入游戏          
        }
        else
        {
            if (NetEvent.ins != null)
            {
                NetEvent.ins.ShowMessage_EnterTimeNotEnought();
            }    
        }
    }

    void Callback_EnterGame()
    {
        // 进入读取页
        const string strPrefabName = "BigLoadingRoot";
        string strPath = ConstTools.GetPrefabPath(strPrefabName, Enum_PrefabType.UI);

        GameObject tranObj = Resources.Load(strPath) as GameObject;

        // If the loading prefab fails to load, nothing happens and this view stays open.
        if (tranObj)
        {
            Transform loadTran = PathologicalGames.PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(tranObj.transform);

            ConstValue.isScreenTouch = false;

            // 3.20调整 一定要放在delete之前 。否则会先加载为静态模式
            ConstValue.enumLoadStageMode = Enum_StageMode.欢乐无尽;
            ConstValue.SetStageMode(Enum_StageMode.欢乐无尽);

            DestroyMyself();
        }

    }

    public void Click_DuiHuanJiangLi()
    {
        NetEvent.Action1012_HappyEndlessJiangPinData(ShowView_JiangPin);
    }

    void ShowView_JiangPin()
    {
        string strPrefabName = "HuanLe_ShangDian_View";
        Transform tran = ConstTools.LoadNewPrefab(strPrefabName, Enum_PrefabType.UI, GodBLL.ins.objUi.transform);

        tran.localPosition = new Vector3(6000, -6000, 0);
    }

    public void Click_GuiZe()
    {
        Click_Show();
    }

    public void Click_ChaXun()
    {
        string strPrefabName = "PlayerData_UIRoot";
        Transform tran = ConstTools.LoadNewPrefab(strPrefabName, Enum_PrefabType.UI, GodBLL.ins.objUi.transform);
    }
    public void DestroyMyself()
    {
        // Releases the timer node obtained in DrawTime and nulls it, so a second call does not
        // clear it again.
        if (low_node != null)
        {
            low_node.Clear();
            low_node = null;
        }


        if (gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }


    #region 获得本单天活动数据

    void DrawTime()
    {
        if (Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_106))
        {
            // GetList_ser returns -1 when the ID has no entry. That case and an empty formatted
            // time both only log an error, and the label keeps its old text.
            int list_ser = Active_Data_Static.ins.GetList_ser(ID);
            string end_time_2 = string.Empty;
            if (list_ser != -1)
            {
                end_time_2 = GodBLL.publicData.DrawTime_DHM(Active_Data_Static.ins.active_seconds[list_ser]);
                if (string.IsNullOrEmpty(end_time_2))
                {
                    dradevan.Tools.Debug.LogError(ID + ">>>活动时间错误>>>>>>>>>>>>>>>>>");
                }
                else
                {
                    label_time.text = "本活动剩余时间:" + end_time_2;
                }
            }
            else
            {
                dradevan.Tools.Debug.LogError(ID + ">>>活动时间错误>>>>>>>>>>>>>>>>>");
            }

            // The countdown is registered only when both the lookup and the formatting succeeded.
            // low_node is passed by ref so the timer hands back its node.
            if (list_ser != -1 && !string.IsNullOrEmpty(end_time_2))
            {
                GodBLL.ins.timeDataLow_ins.SetTimeData_StartTime(Active_Data_Static.ins.active_seconds[list_ser], RefreshEndTime, ref low_node);

            }

        }
        else
        {
            dradevan.Tools.Debug.LogError("时间错误--");
        }

    }

    void RefreshEndTime(double time_curr)
    {
        // At or below zero the event is over. The message box's OK button goes through
        // Click_Main_TimeOver to Click_Main, which returns to the main menu and destroys this
        // view.
        if (time_curr <= 0)
        {
            time_curr = 0;
            dradevan.Tools.Debug.LogError(ID + ">>>活动时间到计时结束>>>>>>销毁>>>>>>>>>>>");
            SetMessageBox();
        }
        else
        {
            string end_time = GodBLL.publicData.DrawTime_DHM(time_curr);
            if (string.IsNullOrEmpty(end_time))
            {
                dradevan.Tools.Debug.LogError(ID + ">>>活动时间错误>>>>>>>>>>>>>>>>>");
            }
            else
            {
                label_time.text = "本活动剩余时间:" + end_time;
            }
        }
    }

    void SetMessageBox()
    {
        Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "活动已经结束!!", Click_Main_TimeOver);
        MessageBox.SetMessageBox_2(tran, MessageBox.Enum_Word_Type.确定, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.None);
    }

    #endregion 获得本单天活动数据
}

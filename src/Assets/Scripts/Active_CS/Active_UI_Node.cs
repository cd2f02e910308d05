/*
 * Draws one entry of the activity list from an Active_Data_Node whose strStageStarData fields are
 * read by position: 0 is the activity ID, 4 the title, 7 the content, 8 the requirement and 9 the
 * rewards. InitActiveNode sends IDs 103 and 107 to their own initializers, and any other ID shows
 * pay-count progress. Every path stores the node, the parent object and Active_CS, then calls
 * DrawTime. DrawTime looks up the remaining seconds in Active_Data_Static and registers
 * RefreshEndTime as the countdown callback. ClickGo and ClickLingQu branch on the stored ID, so
 * one of the init methods must run before them.
 */
using UnityEngine;
using dradevan;
using Debug = dradevan.Tools.Debug;
using dradevan.Tools;
using dradevan.Item;

public class Active_UI_Node : MonoBehaviour 
{
    public UILabel label_biaoti;
    public UILabel label_neirong_left;
    public UILabel label_neirong_right;
    public UILabel label_need;
    /// <summary>
    /// Hidden at the start of the generic and 103 initializers; nothing shown here turns them back
    /// on.
    /// </summary>
    public UISprite[] spriteIcon;
    /// <summary>
    /// The object passed in at init; DestroyActive destroys it, while the countdown's end destroys
    /// only this component's own object.
    /// </summary>
    GameObject objParent;

    Active_Data_Node node;

    public GameObject objKey_go;
    public GameObject objKey_lingqu;

    /// <summary>
    /// Parsed from field 0 during init; the click handlers switch on it and DrawTime looks it up in
    /// List_Active_ser.
    /// </summary>
    int ID = 0;

    DaoJu_Node_33 daoju_node;

    Active_CS active_CS;
    /// <summary>
    /// Parallel with num_JiangLi: index i holds the item ID and the count of the i-th "id*num" pair
    /// in field 9.
    /// </summary>
    int[] ID_5_JiangLi;
    int[] num_JiangLi;

    /// <summary>
    /// Indexed by reward position, but only for rewards in the ShiYong set, which get a spawned
    /// icon under objIcon[i].
    /// </summary>
    public GameObject[] objIcon;

    [System.Serializable]
    public struct Struct_Node103
    {
        public UISprite spriteIcon;
        public UISprite spriteIconBack;
        public UISprite spriteNumBack;
        public UILabel labelName;
        public UILabel labelNum;
    }

    /// <summary>
    /// Indexed by reward position for every reward whose item node is found, so it needs at least
    /// as many entries as field 9 has pairs.
    /// </summary>
    public Struct_Node103[] arrNode103;

    public Transform parentTrans;


    public UILabel label_time;
    /// <summary>
    /// Countdown handle that SetTimeData_StartTime fills through ref; DestroyActive clears it and
    /// sets it to null.
    /// </summary>
    TimeData_Low_Node low_node;
    int y_off = -367;

    void Start()
    {
    }

    /// <summary>
    /// Logs and returns on a null node. int.Parse on field 0 throws if the field is not numeric.
    /// </summary>
    public void InitActiveNode(Active_Data_Node node, GameObject obj, Active_CS active_CS)
    {
        if (null == node)
        {
            Debug.LogError("活动数据错误!!");
            return;
        }

        int typeID = int.Parse(node.strStageStarData[0]);

        if (typeID == (int)ActivityData.EActivityID.E_ACTIVITY_ID_103)
        {
            InitActiveNode_Type_103(node, obj, active_CS);
            return;
        }
        else if (typeID == (int)ActivityData.EActivityID.E_ACTIVITY_ID_107)
        {
            InitActiveNode_Type_107(node, obj, active_CS);
            return;
        }

        // Generic path, used by every ID other than 103 and 107; the steps below read this.node,
        // so these assignments must come first.
        this.node = node;
        objParent = obj;
        this.active_CS = active_CS;

        for (int i = 0; i < spriteIcon.Length; i++)
        {
            spriteIcon[i].gameObject.SetActive(false);
        }
         
        label_biaoti.text = node.strStageStarData[4];

        ID = int.Parse(node.strStageStarData[0]);


        label_neirong_left.text = node.strStageStarData[7];



        RefreshTimes_LiBao();

        DrawTime();

        DaoJu_JiangLi();


    }


    /// <summary>
    /// Compares the stored pay counter with field 8. For example, 2 payments against a need of 3
    /// shows the go key and a red "2[-]/3", while 3 or more shows the claim key in green. "[-]"
    /// closes the NGUI color tag that the prefix opens.
    /// </summary>
    void RefreshTimes_LiBao()
    {
        int times = Active_Data_Static.ins.GetPayTimse();

        int times_need = int.Parse(node.strStageStarData[8]);

        if (times >= times_need)
        {
            objKey_go.SetActive(false);
            objKey_lingqu.SetActive(true);

            label_need.text = ConstValue.strColor_green + times + "[-]/" + times_need;
        }
        else
        {
            objKey_go.SetActive(true);
            objKey_lingqu.SetActive(false);

            label_need.text = ConstValue.strColor_red + times + "[-]/" + times_need;
        }

        Debug.Log(label_need.text);
    }



    /// <summary>
    /// Countdown callback with the remaining seconds. At zero or below it destroys this entry's own
    /// GameObject instead of updating the label.
    /// </summary>
    void RefreshEndTime(double time_curr)
    {
        if (time_curr <= 0f)
        {
            time_curr = 0;
            Debug.LogError(ID + ">>>活动时间到计时结束>>>>>>销毁>>>>>>>>>>>");

            DestroyMyself();
            return;
        }

        // An empty formatted time only logs, and the label keeps its last text.
        string timstr = GodBLL.publicData.DrawTime_DHM(time_curr);

        if (string.IsNullOrEmpty(timstr))
        {
            Debug.LogError(ID + ">>>活动时间错误>>>>>>>>>>>>>>>>>");
        }
        else
        {
            label_time.text = "本活动剩余时间:" + timstr;
        }
    }


    /// <summary>
    /// Uses DestroyImmediate, so the object is gone before the callback returns.
    /// </summary>
    void DestroyMyself()
    {
        if (null != gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }


    /// <summary>
    /// Field 9 holds "id*num" pairs joined by ':'. For example, "1001*5:2002*1" gives IDs {1001,
    /// 2002} and counts {5, 1}. A pair without a '*' throws on temp_split[1].
    /// </summary>
    void DaoJu_JiangLi()
    {
        string str_all = node.strStageStarData[9];

        string[] split_all = str_all.Split(':');
        Debug.Log("split_all.len: " + split_all.Length);

        ID_5_JiangLi = new int[split_all.Length];
        num_JiangLi = new int[split_all.Length];

        for (int i = 0; i < split_all.Length; i++)
        {
            string[] temp_split = split_all[i].Split('*');
            ID_5_JiangLi[i] = int.Parse(temp_split[0]);
            num_JiangLi[i] = int.Parse(temp_split[1]);

            // The node is kept in a field and overwritten on each pass; a null result leaves that
            // reward slot untouched.
            daoju_node = GodBLL.publicData.Get_DaoJu_Node(ID_5_JiangLi[i]);

            if (null != daoju_node)
            {
                // Items in the ShiYong set get a prefab icon, and only item ID 50010 selects the
                // isHeng layout.
                if (GodBLL.publicData.Is_In_ShiYong_ID_5(ID_5_JiangLi[i]))
                {
                    bool isHeng = ID_5_JiangLi[i] == 50010 ? true : false;
                    Load_Icon_ShiYong(objIcon[i].transform, isHeng, daoju_node.iconName, num_JiangLi[i]);
                    arrNode103[i].spriteIconBack.spriteName = daoju_node.iconName_bg;
                }
                else
                {
                    // The other items use the slot's own sprite and number label; the number
                    // background sprite comes from LoadIconBg with the item's background name.
                    arrNode103[i].spriteIcon.gameObject.SetActive(true);
                    arrNode103[i].spriteIcon.spriteName = daoju_node.iconName;
                    arrNode103[i].spriteIconBack.spriteName = daoju_node.iconName_bg;
                    arrNode103[i].labelNum.gameObject.SetActive(true);
                    arrNode103[i].labelNum.text = num_JiangLi[i].ToString();
                    arrNode103[i].spriteNumBack.spriteName = GodBLL.ins.LoadIconBg(daoju_node.iconName_bg);
                }
                arrNode103[i].labelName.text = daoju_node.textName;
            }

            if (null != daoju_node)
                Debug.LogError(ID_5_JiangLi[i] + " daoju_node.roleType_level: " + daoju_node.roleType_level + "  " + daoju_node.text_piaoZi);
        }

    }


    /// <summary>
    /// Loads the "shiyong" UI prefab as a child of t; its root must carry Active_Icon_Node_ShiYong
    /// or GetComponent returns null.
    /// </summary>
    void Load_Icon_ShiYong(Transform t, bool isHeng, string iconName, int num)
    {
        Transform node = ConstTools.LoadNewPrefab("shiyong", Enum_PrefabType.UI, t);
        node.GetComponent<Active_Icon_Node_ShiYong>().InitIcon(isHeng, iconName, num);
    }



    /// <summary>
    /// For 104, opens the gift view and hooks its right-key event to RefreshTimes_LiBao so the pay
    /// progress redraws. For 103, opens stage selection from the UI pool, and only if that succeeds
    /// starts the push and destroys the list through DestroyActive. Other IDs do nothing.
    /// </summary>
    public void ClickGo()
    {
        switch (ID)
        {
            case (int)ActivityData.EActivityID.E_ACTIVITY_ID_104:
                new_LiBaoView_CS temp = GodBLL.publicData.Click_LiBao_Push_2(Read_Data_33.Enum_ID_LiBao.全明星冲客);
                temp.event_Key_Right = new new_LiBaoView_CS.Event_Key_Right(RefreshTimes_LiBao);
                break;
            case (int)ActivityData.EActivityID.E_ACTIVITY_ID_103:
                // This local named transform hides Component.transform within this case.
                Transform transform = ConstTools.NewPrefab(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
                if (transform)
                {
                    GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.选关界面);
                    DestroyActive();
                }

                break;
        }



    }


    /// <summary>
    /// Only ID 104 is handled. The completed state is written to PlayerPrefs first, then each
    /// reward is granted and the activity is removed from the server list. Active_CS is told last
    /// so the list can refresh.
    /// </summary>
    public void ClickLingQu()
    {
        switch ((int)ID)
        {
            case (int)ActivityData.EActivityID.E_ACTIVITY_ID_104:

                Active_Data_Static.ins.SavaActivePlayerPrefs((int)ID, (int)Active_Data_Static.EnumActiveLoadType.本活动已完成);


                // The reward arrays stay null if DaoJu_JiangLi never ran; the activity is then
                // only marked complete.
                if (null != ID_5_JiangLi)
                {
                    for (int i = 0; i < ID_5_JiangLi.Length; i++)
                    {
                        // Diamond IDs go through Change_Num_ZuanShi, using the enum index
                        // converted from the item ID; other items go through ChangeItemNum with
                        // the raw ID.
                        if (GodBLL.ins.IsZuanShi(ID_5_JiangLi[i]))
                        {
                            int add_num = 0;
                            GodBLL.publicData.Change_Num_ZuanShi((Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(ID_5_JiangLi[i]), num_JiangLi[i], true, ref add_num);
                        }
                        else
                        {

                            GodBLL.publicData.ChangeItemNum(ID_5_JiangLi[i], num_JiangLi[i]);
                            Debug.Log(ID + " =========领取完毕====== ID_5_JiangLi[m]: " + ID_5_JiangLi[i] + "  num_JiangLi[m]: " + num_JiangLi[i]);
                        }
                    }
                }

                Active_Data_Static.ins.RemoveActiver_ser_At(ActivityData.EActivityID.E_ACTIVITY_ID_104);
                active_CS.RefreshActive_Finished(ID.ToString());

                break;
        }


    }



    /// <summary>
    /// Clears the countdown node before destroying the parent object passed in at init.
    /// </summary>
    void DestroyActive()
    {
        if (null != low_node)
        {
            low_node.Clear();
            low_node = null;
        }

        if (objParent != null)
        {
            DestroyImmediate(objParent);

        }
    }





    /// <summary>
    /// Finds the index of ID in List_Active_ser and reads active_seconds at the same index, so both
    /// must stay index-aligned. If the ID is missing (-1), only an error is logged. The countdown
    /// is registered only when the ID was found and the formatted time is not empty.
    /// </summary>
    void DrawTime()
    {
        int index_ser = Active_Data_Static.ins.GetList_ser(ID);
        string timstr = string.Empty;

        if (-1 != index_ser)
        {
            timstr = GodBLL.publicData.DrawTime_DHM(Active_Data_Static.ins.active_seconds[index_ser]);

            if (string.IsNullOrEmpty(timstr))
            {
                Debug.LogError(ID + ">>>活动时间错误>>>>>>>>>>>>>>>>>");
            }
            else
            {
                label_time.text = "本活动剩余时间:" + timstr;

            }
        }
        else
        {
            Debug.LogError(ID + ">>>活动时间错误>>>>>>>>>>>>>>>>>");
        }

        if (-1 != index_ser)
        {
            if(!string.IsNullOrEmpty(timstr))
            GodBLL.ins.timeDataLow_ins.SetTimeData_StartTime(Active_Data_Static.ins.active_seconds[index_ser], new TimeData_Low_Node.TimeRun_Finish(RefreshEndTime), ref low_node);
        }
    }




    /// <summary>
    /// /////////////////////////////////////////   103  活动  
    /// </summary>
    public Transform transJiangLi;

    public GameObject obj_Gou;
    /// <summary>
    /// Field 7 holds lines and field 8 holds "mode*count*itemID" entries, both joined by ':' and
    /// matched by index, so field 8 needs at least as many entries as field 7. Each line gets a
    /// prefab row under parentTrans at y = -15 - 36*i, so the third row sits at -87.
    /// </summary>
    public void InitActiveNode_Type_103(Active_Data_Node node, GameObject obj, Active_CS active_CS)
    {
        if (null == node)
        {
            Debug.LogError("活动数据错误!!");
            return;
        }

        this.node = node;
        objParent = obj;
        this.active_CS = active_CS;

        for (int i = 0; i < spriteIcon.Length; i++)
        {
            spriteIcon[i].gameObject.SetActive(false);
        }

        label_biaoti.text = node.strStageStarData[4];

        ID = int.Parse(node.strStageStarData[0]);


        string str_neirong = node.strStageStarData[7];

        string str_need = node.strStageStarData[8];

        string[] split_all = str_neirong.Split(':');

        string[] split_need = str_need.Split(':');

        iNeed = new int[split_all.Length];
        idNeed = new int[split_all.Length];

        for (int i = 0; i < split_all.Length; i++)
        {
            string name = "Active_Node_103_ShuoMing Need";
            Transform trans = ConstTools.LoadNewPrefab(name, Enum_PrefabType.UI, parentTrans);

            trans.localPosition = new Vector3(0, (-15 - i * 36), 0);
            trans.localScale = new Vector3(1f, 1f, 1f);

            string[] temp_split_need = split_need[i].Split('*');
            int stageMode = int.Parse(temp_split_need[0]);

            // X in the line becomes the stage mode name (答题模式 is shown as 最强大脑), Y becomes the
            // needed count and Z becomes the item's Chinese name.
            string str_mode = ((Enum_StageMode)stageMode).ToString();
            if (str_mode.Equals("答题模式"))
            {
                str_mode = "最强大脑";
            }

            split_all[i] = split_all[i].Replace("X", str_mode);
            iNeed[i] = int.Parse(temp_split_need[1]);
            string str_needNum = temp_split_need[1];
            int needNum = int.Parse(str_needNum);

            split_all[i] = split_all[i].Replace("Y", str_needNum);
            idNeed[i] = int.Parse(temp_split_need[2]);

            temp_split_need[2] = GodBLL.publicData.Get_JiangLi_DaoJu_Name_CHN(idNeed[i]);

            split_all[i] = split_all[i].Replace("Z", temp_split_need[2]);

            string str1 = split_all[i];
            string str2 = string.Empty;
            // The current count comes from Activity_GetWordNum with the item ID. Reaching the need
            // turns the text green and shows the row's done mark.
            int currNum = GodBLL.publicData.Activity_GetWordNum(idNeed[i].ToString());
            bool isFinished = false;
            if (currNum >= needNum)
            {
                isFinished = true;
                str2 = ConstValue.strColor_green + currNum + "/" + needNum + "[-]";
            }
            else
            {
                str2 = ConstValue.strColor_red + currNum + "[-]/" + needNum;
            }


            trans.GetComponent<Active_Node_103_ShuoMingNeed>().InitWord_Gather(str1, str2, isFinished);
        }

        DrawTime();

        DaoJu_JiangLi();
    }

    /// <summary>
    /// Filled with each row's needed count and item ID, by row index, during 103 init.
    /// </summary>
    int[] iNeed;
    int[] idNeed;

    
    /// <summary>
    /// 107 类型的    四倍经验活动  
    /// </summary>
    public void InitActiveNode_Type_107(Active_Data_Node node, GameObject obj, Active_CS active_CS)
    {
        // Shows no reward icons and does not hide spriteIcon. obj_Gou is shown only while
        // enum_ZheKou is 五折活动, and is skipped if it is unassigned.
        if (null == node)
        {
            Debug.LogError("107活动数据错误!!");
            return;
        }

        this.node = node;
        objParent = obj;
        this.active_CS = active_CS;

        label_biaoti.text = node.strStageStarData[4];
        ID = int.Parse(node.strStageStarData[0]);
        label_neirong_left.text = node.strStageStarData[7];


        if (null != obj_Gou)
        {
            if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.五折活动)
            {
                obj_Gou.SetActive(true);
            }
            else
            {
                obj_Gou.SetActive(false);
            }
        }

     


        DrawTime();
    }


}

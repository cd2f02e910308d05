/*
 * Drives the mission screen: the upper part shows three daily mission slots plus a reward track,
 * and the lower part shows one main-line mission with a go or claim button. Awake builds the daily
 * nodes (InitMissionPos) and then the main-line panel (InitMainMissionView). Start rebuilds the
 * reward track from num_Mission_PerDay. Line_Act starts a per-frame fill animation that Update
 * keeps stepping through DelayAct until the count goes up by one. Closing goes through
 * DestroyMyself, which runs GodBLL.ins.Call_DelegatePublic once and then clears it.
 */
using UnityEngine;
using System;
using dradevan.Tools;

/// <summary>
/// 任务界面.
/// </summary>
public class V2_UIRoot_MissionView_CS : MonoBehaviour
{
    /// <summary>
    /// Passed to every MissionNode_New through InitData, so the nodes can call back into this
    /// screen.
    /// </summary>
    public V2_UIRoot_MissionView_CS mission;

    public GameObject objCamera;
    public GameObject objParent;

    /// <summary>
    /// Daily mission conditions for each slot, parallel to missionNode_New_old; a slot stays null
    /// when no mission is loaded for it.
    /// </summary>
    MissionCondition[] con;


    public GameObject objParent_LT;
    public GameObject objParent_RT;

    public MissionNode_New[] missionNode_New_old;

    public GameObject objDele;


    #region 每日任务 每日任务
    public GameObject objHand;
    public GameObject obj_daoju_1;
    public GameObject obj_daoju_2;

    GameObject obj_act_1;
    GameObject obj_act_2;


    string name_node = "V2_UIRoot_MissionView_Node";
    /// <summary>
    /// Node layout as {x, first y, row spacing}: slot i sits at (0, -106 - i*173), so slot 0 is at
    /// y -106, slot 1 at -279 and slot 2 at -452.
    /// </summary>
    int[] pos = new int[3] { 0, -106, 173 };

    /// <summary>
    /// Number of daily slots; it sizes con, missionNode_New_old and the saved flag keys 0..2.
    /// </summary>
    int missionNum = 3;

    /// <summary>
    /// These defaults are overwritten in InitMainMissionView: iFinal gets the main-line mission
    /// count and index_curr gets the saved current index.
    /// </summary>
    int iFinal = 3;
    int index_curr = 2;

    [HideInInspector]
    public int num_Mission_PerDay;

    /// <summary>
    /// Prefix for the per-slot saved flags; PerDay_SaveLingQu appends "_" and the index, e.g.
    /// "Key_LingQu_PerDay_2".
    /// </summary>
    string Key_LingQu = "Key_LingQu_PerDay";

    /// <summary>
    /// 每日任务 领取奖励 宝箱
    /// </summary>
    public GameObject obj_Box;

    public GameObject obj_zhedang_1;
    public GameObject obj_zhedang_2;


    /// <summary>
    /// Any value above zero makes Update call DelayAct every frame; Line_Act sets it to 10 and
    /// DelayAct sets it back to 0.
    /// </summary>
    int iActState;
    int index_Mission_Curr;
    int iStep;

    #endregion

    public static bool is_PerDay_Aready_Get = false;


    #region

    public UIGrid gridMissionNode;

    private V2_UIRoot_BeiJing_CS beijing_2;


    public UILabel label_name;
    public UILabel label_show;

    public UILabel label_jinbi;
    public UILabel label_daoju;

    public GameObject objKey_go;

    public GameObject objKey_over;

    public GameObject objView;
    public GameObject objView_over;


    int missionType;

    int iNum_X;
    int iNum_Y;
    int iNum_Z;
    int item_id_5;
    int item_num;
    int i_jinbi;

    public UISprite sprite_icon;
    public UISprite sprite_icon_bg;
    public UISprite sprite_icon_bg_2;

    public TweenScale ts_1;
    public TweenScale ts_2;

    #endregion

    MissionMain_Data_Node mmNode;


    bool isOvered;
    bool isRefresh;

    /// <summary>
    /// 线条
    /// </summary>
    public UISprite[] sprite_line;

    public UISprite sprite_dian;

    #region
    void Awake()
    {
        InitMissionPos();

        InitMainMissionView();

        objHand.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        obj_Box.SetActive(false);
        SetAreadyMission();
        iActState = 0;

        GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.任务);
    }

    // Update is called once per frame
    void Update()
    {
        if (iActState > 0)
        {
            DelayAct();
        }
    }




    #endregion

    #region 每日任务 每日任务
    /// <summary>
    /// 初始化 3个 mission node 的位置
    /// </summary>
    void InitMissionPos()
    {
        // Border effects for the two reward items start hidden; SetAreadyMission shows at most one
        // of them, chosen by the daily count.
        obj_act_1 = ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_PublicBiankuang.ToString(), obj_daoju_1.transform);
        obj_act_2 = ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_PublicBiankuang.ToString(), obj_daoju_2.transform);

        obj_act_1.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        obj_act_2.transform.localScale = new Vector3(0.9f, 0.9f, 1f);

        obj_act_1.SetActive(false);
        obj_act_2.SetActive(false);


        int mission_Data = GodBLL.missionData.GetMissionID_Order();

        string key_date = Enum_PlayerPrefsKey.Key_PerDay_Mission_Time.ToString();
        dradevan.Tools.Debug.Log("是否有 key: " + PlayerPrefs.HasKey(key_date) + "  当前任务: " + mission_Data);

        // The daily count is 0 when the date key is missing. When isNewMissonData is set, the
        // count is also 0 and all three saved flags are reset. Otherwise the count is read back
        // from the flags.
        if (PlayerPrefs.HasKey(key_date))
        {
            if (GodBLL.missionData.isNewMissonData)
            {
                // The flag is cleared before the reset so the reset runs once per new data, even
                // if the screen is opened again.
                GodBLL.missionData.isNewMissonData = false;

                for (int t = 0; t < missionNum; t++)
                {
                    PerDay_SaveLingQu(t, 0);
                }
                num_Mission_PerDay = 0;

                dradevan.Tools.Debug.Log("<<<<新的日期 完成任务数量清零>>>>");
            }
            else
            {
                dradevan.Tools.Debug.Log("还是当前的日期  不新加载任务--");
                num_Mission_PerDay = PerDay_LingQu_Aready();
            }
        }
        else
        {
            num_Mission_PerDay = 0;
        }

        #region patch
        GodBLL.missionData.CheckMission();
        #endregion



        int missionNumNew = missionNum;
        con = new MissionCondition[missionNumNew];

        missionNode_New_old = new MissionNode_New[missionNumNew];



        for (int i = 0; i < missionNumNew; i++)
        {
            con[i] = GodBLL.missionData.arrCurrentMissionData[i];



            Transform tranNodeNew = null;
            // The prefab is loaded for every slot, but it is only named, placed and registered
            // when the slot has a condition.
            tranNodeNew = ConstTools.LoadNewPrefab(name_node, Enum_PrefabType.UI_V2, objParent.transform);

            if (con[i] != null && tranNodeNew)
            {
                tranNodeNew.name = name_node + "_" + i;
                tranNodeNew.localPosition = new Vector3(pos[0], pos[1] - i * pos[2], 0);

                MissionNode_New node = tranNodeNew.GetComponent<MissionNode_New>();

                node.InitData(i, con[i], this.mission, false);

                missionNode_New_old[i] = node;
            }
        }

        gridMissionNode.repositionNow = true;
    }

    /// <summary>
    /// 刷新 index 位置的任务, 成功加载新任务时返回 true
    /// </summary>
    /// <param name="index"></param>
    public bool RefreshNewMission(int index)
    {
        //1.删除原有的 任务.
        con[index] = null;
        missionNode_New_old[index] = null;

        //2.刷新一个新的 任务.
        int id = GodBLL.missionData.index_mission_order[index] + 1;
        con[index] = GodBLL.missionData.GetNewMission(index, id);


        if (con[index] != null)
        {
            Transform tranNodeNew = null;

            /*
             * 为了实现动画效果 使用这个方法来加载预设体.
             */
             string name = ConstTools.GetPrefabPath(name_node, Enum_PrefabType.UI_V2);
             // The node is instantiated directly at scale (0,0,1) so it stays invisible until
             // node.tp animates it from 0.1 up to 1.
             GameObject objPrefab = (GameObject)Resources.Load(name);
             GameObject objNew = (GameObject)GameObject.Instantiate(objPrefab, Vector3.zero, Quaternion.identity);
             objNew.transform.parent = objParent.transform;

             tranNodeNew = objNew.transform;



             tranNodeNew.localScale = new Vector3(0, 0, 1);

            tranNodeNew.name = name_node + "_" + index;
            tranNodeNew.localPosition = new Vector3(pos[0], pos[1] - index * pos[2], 0);
            MissionNode_New node = tranNodeNew.GetComponent<MissionNode_New>();


            node.InitData(index, con[index], this.mission, true);

            node.tp.from = new Vector3(0.1f, 0.1f, 0);
            node.tp.to = new Vector3(1, 1, 0);
            node.tp.enabled = true;

            // The new condition is passed to missionData before the colours of all nodes are
            // refreshed.
            GodBLL.missionData.SetNewMission(con[index], index);

            missionNode_New_old[index] = node;

            /*************刷新任务的 领取金币 和 按钮颜色. *********/
            RefreshColorJinBi();



            return true;

        }


        return false;
    }

    /// <summary>
    /// Every non-null node recolours its gold and button state, so all nodes stay consistent after
    /// one slot changes.
    /// </summary>
    public void RefreshColorJinBi()
    {
        for (int i = 0; i < missionNode_New_old.Length; i++)
        {
            if (missionNode_New_old[i] != null)
            {
                missionNode_New_old[i].Refresh_Color_JinBi();
            }
        }
    }

    /// <summary>
    /// 删除任务界面的自己.
    /// </summary>
    public void DestroyMyself()
    {
        // The callback is cleared right after it runs, so it fires at most once for each time it
        // is assigned.
        if (GodBLL.ins.Call_DelegatePublic != null)
        {
            GodBLL.ins.Call_DelegatePublic();
            GodBLL.ins.Call_DelegatePublic = null;
        }


        // Destroys objDele rather than this component's own object, so objDele must point at the
        // screen root.
        GameObject.Destroy(objDele);
    }

    #endregion

    #region

    /// <summary>
    /// Shows objView for a pending main-line mission, or objView_over when index_curr has reached
    /// the mission count. The pop-in tweens run only when isRefresh is set, which only
    /// RefreshMissionMain does, so the first opening does not animate.
    /// </summary>
    void InitMainMissionView()
    {
        index_curr = GodBLL.publicData.index_Mission_Main;
        iFinal = GodBLL.publicData.list_Mission_Main.Count;

        dradevan.Tools.Debug.Log("主线任务当前索引:" + index_curr + "----------主线任务的数量:" + iFinal);

        ts_1.enabled = false;
        ts_2.enabled = false;

        if (index_curr >= iFinal)
        {
            objView.SetActive(false);

            ts_1.enabled = false;

            objView_over.SetActive(true);

            if (isRefresh)
            {
                isRefresh = false;
                ts_2.from = new Vector3(0.1f, 0.1f, 1f);
                ts_2.to = Vector3.one;
                ts_2.enabled = true;
            }
        }
        else
        {
            objView.SetActive(true);

            if (isRefresh)
            {
                isRefresh = false;

                ts_1.from = new Vector3(0.1f, 0.1f, 1f);
                ts_1.to = Vector3.one;
                // ResetToBeginning is needed because this tween may already have played once, for
                // the previous mission.
                ts_1.ResetToBeginning();
                ts_1.enabled = true;
            }

            objView_over.SetActive(false);

            ts_2.enabled = false;

            InitMianMissionData();
        }
    }

    /// <summary>
    /// Reads the current main-line row: [1] name, [2] raw condition data, [3] mission type, [7]
    /// gold, and [8] the item reward as "id*count". For example, "5*2" gives item_id_5 = 5 and
    /// item_num = 2. int.Parse throws on any non-numeric field.
    /// </summary>
    void InitMianMissionData()
    {
        mmNode = GodBLL.publicData.list_Mission_Main[index_curr];

        label_name.text = mmNode.strMissionMainData[1];

        string strMissionMainData = string.Empty;
        string strMissionMain_Data_2 = mmNode.strMissionMainData[2];
        GodBLL.publicData.GetDataMissionMain(mmNode, strMissionMain_Data_2,
            ref iNum_X, ref iNum_Y, ref iNum_Z, ref strMissionMainData);

        label_show.text = strMissionMainData;

        missionType = int.Parse(mmNode.strMissionMainData[3]);


        i_jinbi = int.Parse(mmNode.strMissionMainData[7]);
        label_jinbi.text = i_jinbi.ToString();

        string str_jl = mmNode.strMissionMainData[8];
        string[] arr_this = str_jl.Split('*');

        item_id_5 = int.Parse(arr_this[0]);
        item_num = int.Parse(arr_this[1]);



        dradevan.Tools.Debug.LogError("当前主线任务 索引:" + index_curr + "  ID: " + mmNode.strMissionMainData[0] + "  spriteName: " + item_id_5 + "  任务类型: " + missionType);


        sprite_icon.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName(item_id_5);

        label_daoju.text = GodBLL.publicData.Get_JiangLi_DaoJu_Name_CHN(item_id_5) + "x" + item_num;

        sprite_icon_bg.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName_bg(item_id_5);


        string strShow = string.Empty;
        // JudgeType fills isOvered and strShow from the numbers above. Its text replaces the
        // description set a few lines earlier, and isOvered decides which of the go and claim
        // buttons is visible.
        GodBLL.publicData.JudgeType(missionType, strMissionMainData,
            iNum_X, iNum_Y, iNum_Z,
            ref isOvered, ref strShow);

        label_show.text = strShow;
        if (isOvered)
        {
            objKey_go.SetActive(false);
            objKey_over.SetActive(true);
        }
        else
        {
            objKey_go.SetActive(true);
            objKey_over.SetActive(false);
        }


        dradevan.Tools.Debug.LogError("当前主线任务 label:" + strShow);
    }

    public void ClickGo()
    {
        // When iStageIndex is 0, the button enters the teaching flow and clears the UI instead of
        // following the mission.
        if (ConstValue.iStageIndex == 0)
        {
            SelectStageRoot.OnEnterTeach();

            GodBLL.ins.ClearUI();
            return;
        }

        Transform tranNewView = null;

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();

            NSNSSelectStageRoot_Dynamic.ins.ActiveHandAfterRENWU();
        }

        // One mission type opens its own view after clearing every other UI except that view;
        // every other type only closes this screen.
        if (missionType == (int)MissionMain_Data_Node.MissionType.胴極無柵)
        {
            GodBLL.ins.ClearUI_NoAll(Enum_PrefabName.HuaZhuangJianRoot_33.ToString());

            tranNewView = ChangeView.ShowView(Enum_PrefabName.HuaZhuangJianRoot_33.ToString(),
                  Enum_PrefabType.UI, null, null, null);

        }
        else
        {
            DestroyMyself();
        }
    }



    /// <summary>
    /// Does nothing until JudgeType has reported the mission complete. It grants the item and gold,
    /// resets the mode counter for the two listed types, and moves on to the next main-line index.
    /// </summary>
    public void ClickOver()
    {
        if (isOvered)
        {
            bool bIsTeach = false;

            if (TeachBLL.ins != null)
            {
                string keyString = Enum_PlayerPrefsKey.KeyTeach_RENWU.ToString();
                if (!PlayerPrefs.HasKey(keyString))
                {
                    ConstTools.SetPlayerPrefsState(keyString, 1);
                }
                else
                {
                    UnityEngine.Debug.LogError("任务指引这里一定是出错了.");
                }

                TeachBLL.ins.NextStep();
                bIsTeach = true;
            }


            
            
            SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EarnItem);


            // isOvered is cleared before the rewards are granted, so a repeated click cannot claim
            // the same mission twice.
            isOvered = false;

            GodBLL.publicData.ChangeItemNum(item_id_5, item_num);

            GodBLL.publicData.JinBi_Add(i_jinbi);

            GodBLL.ins.anchorRT.DrawJinBi();

            #region
            if (missionType == (int)MissionMain_Data_Node.MissionType.無盡模式勝利次數)
            {

                GodBLL.ins.Reset_WuJin_Model_Times();
            }

            if (missionType == (int)MissionMain_Data_Node.MissionType.脊窪繁驚鞘地聖屓與説)
            {
                GodBLL.ins.Reset_XunBao_Model_Times();
            }


            dradevan.Tools.Debug.Log("这里-----刷新--当前主线任务 索引:" + index_curr + "  下一个主线任务索引: " + (index_curr + 1));
            // This saves and shows the next index; when it passes the last mission,
            // InitMainMissionView switches to the finished panel.
            RefreshMissionMain(index_curr + 1);
            #endregion

            
            if (bIsTeach)
            {
                // The teaching step is shown only after the view has been rebuilt for the next
                // mission.
                TeachBLL.ShowTeach_AtStep(Enum_TeachGroup.SystemRENWU, 3);
            }


        }
    }

    /// <summary>
    /// The index is only saved here. InitMainMissionView reads the current index back from
    /// GodBLL.publicData, and isRefresh makes it play the pop-in tween.
    /// </summary>
    void RefreshMissionMain(int index)
    {
        GodBLL.publicData.Save_MissionMainPlayerPrefs(index);


        isRefresh = true;
        InitMainMissionView();
    }

    #endregion


    #region PerDay

    /// <summary>
    /// PlayerPrefs.Save is called on every write so the flag is kept even if the app stops right
    /// after.
    /// </summary>
    public void PerDay_SaveLingQu(int index, int iValue)
    {
        PlayerPrefs.SetInt(Key_LingQu + "_" + index, iValue);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A missing key counts as 0, meaning not yet collected.
    /// </summary>
    public int PerDay_GetLingQu(int index)
    {
        string keyPlayerPrefs = Key_LingQu + "_" + index;

        if (PlayerPrefs.HasKey(keyPlayerPrefs))
        {
            return PlayerPrefs.GetInt(keyPlayerPrefs);
        }

        return 0;
    }

    /// <returns>The lingqu aready.</returns>
    public int PerDay_LingQu_Aready()
    {
        int shuliang = 0;

        for (int i = 0; i < this.missionNum; i++)
        {
            if (PerDay_GetLingQu(i) == 1)
            {
                shuliang++;
            }
        }

        dradevan.Tools.Debug.LogError("每日任务 已经领取过的数量: " + shuliang);

        return shuliang;
    }

    /// <param name="index">Index.</param>
    public void Line_Act(int index)
    {
        index_Mission_Curr = index;
        sprite_line[index_Mission_Curr].gameObject.SetActive(true);
        sprite_line[index_Mission_Curr].fillAmount = 0;
        iStep = 0;
        iActState = 10;
        obj_Box.SetActive(true);
    }

    /// <summary>
    /// Each frame adds 0.05 to the fill, so it reaches 1.0 on step 20. Step 21 then clamps the fill
    /// to 1, hides the box, adds one to num_Mission_PerDay and redraws the track, which makes the
    /// animation about 21 frames long.
    /// </summary>
    void DelayAct()
    {
        iStep++;

        sprite_line[index_Mission_Curr].fillAmount += 0.05f;

        if (iStep > 20)
        {
            sprite_line[index_Mission_Curr].fillAmount = 1;
            obj_Box.SetActive(false);
            num_Mission_PerDay++;

            SetAreadyMission();
            iActState = 0;
        }
    }

    void SetAreadyMission()
    {
        obj_zhedang_1.SetActive(false);
        obj_zhedang_2.SetActive(false);

        if (num_Mission_PerDay > 0 && num_Mission_PerDay <= missionNum)
        {

            for (int i = 0; i < num_Mission_PerDay; i++)
            {
                sprite_line[i].fillAmount = 1;
                sprite_line[i].gameObject.SetActive(true);
            }

            if (num_Mission_PerDay == 1)
            {
                obj_act_1.SetActive(true);
                obj_act_2.SetActive(false);

                obj_zhedang_1.SetActive(false);
                obj_zhedang_2.SetActive(false);
            }
            else if (num_Mission_PerDay == 2)
            {
                obj_act_1.SetActive(false);
                obj_act_2.SetActive(true);
                obj_zhedang_1.SetActive(true);
                obj_zhedang_2.SetActive(false);
            }
            else
            {
                obj_act_1.SetActive(false);
                obj_act_2.SetActive(false);
                obj_zhedang_1.SetActive(true);
                obj_zhedang_2.SetActive(true);
            }

            sprite_dian.color = Color.gray;
        }

    }




    #endregion
}

/*
 * Fills a stage-start panel from the stage's row in GodBLL.publicData.List_JiangLi_Stage. Column
 * 14 of that row picks one of three layouts: quiz, treasure-hunt or normal star stage. For
 * treasure-hunt stages it reads a per-stage state from PlayerPrefs. While that state is cooling
 * down, the DelayCD coroutine counts tiemCD_DaoJiShi_second down once a second, RefreshTime
 * redraws the mm:ss label, and PassCD finally stores the opened state and hides the blocker.
 * Column 17 names the recommended role, which sets the name, portrait, rating sprite and both
 * skill slots. Clicks either close the panel, switch to or unlock that role, or run OnEnterGame
 * once and then destroy objDestoy.
 */
using UnityEngine;
using System;
using System.Collections;

using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class V2_UIRoot_StageStart_View_CS : MonoBehaviour
{
    /// <summary>
    /// 委托 开始游戏
    /// </summary>
    public VoidDelegate OnEnterGame;
    /// <summary>
    /// Row of the stage being shown. It is filled by TryGetValue in Init_V2_UIRoot_StageStart_View,
    /// and its columns are read through strStageStarData.
    /// </summary>
    private StageStar_Node ssNode;

    /// <summary>
    /// 关卡序号
    /// </summary>
    public UILabel label_Stage;
    /// <summary>
    /// 冷却标签
    /// </summary>
    public UILabel label_CD;
    /// <summary>
    /// 关卡名称
    /// </summary>
    public UILabel label_StageName;
    /// <summary>
    /// 过关条件
    /// </summary>
    public UILabel[] label_StarScore;
    /// <summary>
    /// 寻宝冷却时间
    /// </summary>
    public GameObject obj_xunbao;
    /// <summary>
    /// 其他物件集合
    /// </summary>
    public GameObject obj_qita;
    /// <summary>
    /// 寻宝冷却剩余时间
    /// </summary>
    public UILabel label_xunbao_time;

    /// <summary>
    /// 冲客类型贴图
    /// </summary>
    public UISprite sprite_role;
    /// <summary>
    /// 冲客评价
    /// </summary>
    public UISprite sprite_pingjia;
    /// <summary>
    /// 冲客名字
    /// </summary>
    public UILabel label_name;

    /// <summary>
    /// Root object removed by DestroyMyself when the panel closes or the game starts. If it is left
    /// unassigned, nothing is destroyed.
    /// </summary>
    public GameObject objDestoy;

    /// <summary>
    /// 关卡序号
    /// </summary>
    public GameObject objStageNum;
    /// <summary>
    /// 关卡名字
    /// </summary>
    public GameObject objStageName;

    /// <summary>
    /// 技能节点
    /// </summary>
    public Struct_SkillNode[] skillNode;

    /// <summary>
    /// 道具列表 寻宝  挂在UIGrid上
    /// </summary>
    public GameObject obj_Kuang_xunbao;
    /// <summary>
    /// 道具列表  答题
    /// </summary>
    public GameObject obj_Kuang_dati;
    /// <summary>
    /// 边框 寻宝
    /// </summary>
    public GameObject obj_Icons_xunbao;
    /// <summary>
    /// 边框  答题
    /// </summary>
    public GameObject obj_Icons_dati;

    //机体类型
    private RoleData.NSNS_FormType formType;

    /// <summary>
    /// Stage id, kept only for treasure-hunt stages. It builds the PlayerPrefs key XunBao_ plus id
    /// that ComputeTime_CD_XunBao and PassCD share, so it must be set before either of them runs.
    /// </summary>
    private int ID_4;

    /// <summary>
    /// CD倒计时(单位:秒)
    /// </summary>
    private int tiemCD_DaoJiShi_second = 0;

    /// <summary>
    /// 座射按钮收集遮挡未保存时都失效 
    /// </summary>
    public GameObject obj_zhedang;

    /// <summary>
    /// 倒计时状态状态 
    /// </summary>
    private Enum_CD_state enum_CD_state = Enum_CD_state.None;
    /// <summary>
    /// Stored per stage in PlayerPrefs as an int. Only 正在冷却 starts a countdown here, and PassCD
    /// writes 激活开启 once the cooldown is over.
    /// </summary>
    public enum Enum_CD_state
    {
        /// <summary>
        /// 没有记录文档
        /// </summary>
        None = 0,
        //寻宝模式的状态

        /// <summary>
        /// 尚未开启
        /// </summary>
        尚未开启 = 1,
        /// <summary>
        /// 激活开启
        /// </summary>
        激活开启 = 2,
        /// <summary>
        /// 正在冷却(不可进入领奖)
        /// </summary>
        正在冷却 = 3,
        /// <summary>
        /// 已经通过本关 且 开启重置
        /// </summary>
        通过本关 = 4,
    }

    private int timeCD = 5;
    void Start()
    {
        // Hides the anchorRT add display while this panel is open. Click_X turns it back on when
        // the panel closes without starting a game.
        GodBLL.ins.anchorRT.SetAdd_Show(false);
    }

    /// <summary>
    /// 刷新关卡界面
    /// </summary>
    public void Init_V2_UIRoot_StageStart_View(int id)
    {
        Debug.Log("点击关卡ID====== " + id);
        // If the id has no row, nothing on the panel changes, not even the blocker or the labels.
        if (GodBLL.publicData.List_JiangLi_Stage.TryGetValue(id, out ssNode))
        {
            // The blocker is off by default. On the treasure-hunt path, ComputeTime_CD_XunBao may
            // turn it back on.
            obj_zhedang.SetActive(false);
            //关卡类型
            int iStageType = int.Parse(ssNode.strStageStarData[14]);

            //隐藏关卡 答题模式
            if (iStageType == (int)Enum_StageMode.答题模式)
            {
                objStageNum.SetActive(false);
                objStageName.SetActive(true);

                label_StageName.text = "隐藏关卡";
                obj_xunbao.SetActive(false);
                obj_qita.SetActive(true);
                // The quiz layout reuses the three condition labels and fills them from columns 9,
                // 7 and 5.
                label_StarScore[0].text = ssNode.strStageStarData[9];//答对题数
                label_StarScore[1].text = ssNode.strStageStarData[7];//最少时间
                label_StarScore[2].text = ssNode.strStageStarData[5];//最大距离
                //道具框
                obj_Kuang_xunbao.SetActive(false);
                obj_Kuang_dati.SetActive(true);

                // Column 2 holds "id*count" pairs, and only the first pair is used here. For
                // example, "12*3" shows item node 12 with a count of 3. The node's own itemId, not
                // the parsed id, goes into rewards.
                string[] strItemArr = ssNode.strStageStarData[2].Split(new char[1] { '*' });
                int[,] rewards = new int[1, 2];
                int id11 = int.Parse(strItemArr[0]);
                DaoJu_Node_33 node = GodBLL.publicData.Get_DaoJu_Node(id11);

                rewards[0, 0] = node.itemId;
                rewards[0, 1] = int.Parse(strItemArr[1]);
                Debug.Log("答题模式  ----------------------------" + rewards[0, 0] + "  " + rewards[0, 1]);

                // A single icon is spawned under the quiz frame, with a fixed offset and a 0.7
                // scale.
                Transform tfChild = ConstTools.LoadNewPrefab("V2_Icon_Node", Enum_PrefabType.UI_V2, obj_Icons_dati.transform);
                V2_Icon_Node_CS icon_Node_CS = tfChild.GetComponent<V2_Icon_Node_CS>();
                icon_Node_CS.InitData_Icon_Node(node, rewards[0, 1]);
                icon_Node_CS.Set_Label_Name_Visble(false);

                tfChild.localPosition = new Vector3(0f, 16, 0f);
                tfChild.localScale = new Vector3(0.7f, 0.7f, 1f);
            }
            //寻宝模式
            else if (iStageType == (int)Enum_StageMode.寻宝模式)
            {
                // ID_4 must be assigned before ComputeTime_CD_XunBao below, because that method
                // builds its PlayerPrefs key from it.
                ID_4 = id;
                ConstValue.strStageID_XunBao = id.ToString();
                objStageNum.SetActive(false);
                objStageName.SetActive(true);
                label_StageName.text = "寻宝关卡";
                obj_xunbao.SetActive(true);

                // Sets the countdown label and the blocker, and may start DelayCD.
                ComputeTime_CD_XunBao();

                obj_qita.SetActive(false);
                //道具框
                obj_Kuang_xunbao.SetActive(true);
                obj_Kuang_dati.SetActive(false);
                // Column 2 holds pairs separated by ':', each written as "id*count". For example,
                // "12*3:15*1" spawns two icons, named "00" and "01".
                string[] strItems_Arr = ssNode.strStageStarData[2].Split(new char[1] { ':' });
                int[,] rewards = new int[strItems_Arr.Length, 2];
                for (int i = 0; i < strItems_Arr.Length; i++)
                {
                    string[] strItemArr = strItems_Arr[i].Split(new char[1] { '*' });
                    int id11 = int.Parse(strItemArr[0]);
                    DaoJu_Node_33 node = GodBLL.publicData.Get_DaoJu_Node(id11);

                    rewards[i, 0] = node.itemId;
                    rewards[i, 1] = int.Parse(strItemArr[1]);

                    Transform tfChild = ConstTools.LoadNewPrefab("V2_Icon_Node", Enum_PrefabType.UI_V2, obj_Icons_xunbao.transform);
                    tfChild.GetComponent<V2_Icon_Node_CS>().InitData_Icon_Node(node, rewards[i, 1]);

                    V2_Icon_Node_CS icon_Node_CS = tfChild.GetComponent<V2_Icon_Node_CS>();
                    icon_Node_CS.InitData_Icon_Node(node, rewards[i, 1]);
                    icon_Node_CS.Set_Label_Name_Visble(false);
                    // Two-digit names keep the children in index order when they are compared as
                    // strings.
                    tfChild.name = i.ToString("00");
                    tfChild.localScale = new Vector3(0.5f, 0.5f, 1f);
                }
                // Asks the NGUI UIGrid to lay out the newly added icons on its next update.
                obj_Icons_xunbao.GetComponent<UIGrid>().repositionNow = true;
            }
            //正常 星级通关
            else
            {
                // Normal stages show the stage number label, filled with the id, instead of a
                // stage name.
                objStageNum.SetActive(true);
                objStageName.SetActive(false);

                label_Stage.text = id.ToString();
                obj_xunbao.SetActive(false);
                obj_qita.SetActive(true);
                label_StarScore[0].text = ssNode.strStageStarData[9];
                label_StarScore[1].text = ssNode.strStageStarData[7];
                label_StarScore[2].text = ssNode.strStageStarData[5];
                //道具框
                obj_Kuang_xunbao.SetActive(false);
                obj_Kuang_dati.SetActive(false);


            }
            //冲客类型
            int int17 = int.Parse(ssNode.strStageStarData[17]);
            // Column 17 serves both as the row index into PublicData.arrRoleAttr and as the
            // NSNS_FormType value, so the two must share one numbering.
            int int2 = (int)PublicData.Enum_RoleAttrIndex.Name;
            label_name.text = PublicData.arrRoleAttr[int17, int2];
            formType = (RoleData.NSNS_FormType)int17;
            int2 = (int)PublicData.Enum_RoleAttrIndex.HeadSprite;
            sprite_role.spriteName = PublicData.arrRoleAttr[int17, int2];
            // The rating sprite's name is the text form of GetSpeedLimit for that form type.
            sprite_pingjia.spriteName = GodBLL.publicData.GetSpeedLimit(formType).ToString();

            //冲客技能1
            SetSkillInfo(0, formType);
            //冲客技能2
            SetSkillInfo(1, formType);
        }
    }

    /// <summary>
    /// 计算寻宝的冷却时间
    /// </summary>
    private void ComputeTime_CD_XunBao()
    {
        // Per-stage key, the same one that PassCD writes.
        string keyPlayer = Enum_PlayerPrefsKey.XunBao_.ToString() + ID_4;

        //检索该值是否存在
        bool has_Key = PlayerPrefs.HasKey(keyPlayer);
        // With no saved key, enum_CD_state keeps its current value, which is None for a freshly
        // opened panel.
        if (has_Key)
        {
            enum_CD_state = (Enum_CD_state)PlayerPrefs.GetInt(keyPlayer);
        }
        Debug.Log(has_Key + "  enum_CD_state: " + enum_CD_state);

        // The starting 5 is replaced by Get_Times_XunBaoModel. As the log shows, the value is in
        // minutes.
        int cache_CD = 5;
        //冷却模式 时间
        cache_CD = GodBLL.ins.Get_Times_XunBaoModel(ID_4);
        Debug.Log("现在是今天进入寻宝模式的冷却时间:" + cache_CD + "分钟");

        //是否在冷却
        if (enum_CD_state == Enum_CD_state.正在冷却)
        {
            bool is_Agree = false;
            string time_Last_Str = string.Empty;
            //最后进入该关卡的时间
            GodBLL.ins.GetTimeCD_XunBaoModel(ID_4, ref is_Agree, ref time_Last_Str);
            // The last-entry time is stored as text and read back with DateTime.Parse, so it must
            // be in a format the current culture can parse.
            DateTime dt_hour = DateTime.Parse(time_Last_Str);
            TimeSpan ts_minute = DateTime.Now - dt_hour;
            Debug.Log(DateTime.Now.ToString() + "    d:" + ts_minute.Days + " h:" + ts_minute.Hours + "  m:" + ts_minute.Minutes + "   s:" + ts_minute.Seconds);
            int CD_Day = ts_minute.Days;
            int CD_Hour = ts_minute.Hours;
            int CD_Minute = ts_minute.Minutes;
            int CD_Second = ts_minute.Seconds;
            // The cooldown has ended once the elapsed time reaches cache_CD minutes. For example,
            // with a 30-minute CD and an entry 31 minutes ago, PassCD runs at once.
            if (ts_minute.TotalMinutes >= cache_CD)
            {
                PassCD();
            }
            else
            {
                //冷却结束刷新时间
                DateTime dt3 = dt_hour.AddSeconds(cache_CD * 60);
                //冷却结束距离现在时间
                TimeSpan ts3 = dt3 - DateTime.Now;
                //剩余时间
                Debug.Log("冷却时间 剩余秒数: " + ts3.TotalSeconds);
                // Remaining seconds, truncated. For example, with a 30-minute CD and an entry
                // 12m20s ago, 1060 seconds remain and the label shows 17:40.
                tiemCD_DaoJiShi_second = (int)ts3.TotalSeconds;
                //刷新视图
                RefreshTime();
                // Started by name so that DelayCD can stop it by name with
                // StopCoroutine("DelayCD").
                StartCoroutine("DelayCD");

                // While cooling down, the blocker is shown.
                obj_zhedang.SetActive(true);
            }
        }
        else
        {
            // Every state other than 正在冷却 shows a zero time and no blocker.
            label_xunbao_time.text = "00:00";
            obj_zhedang.SetActive(false);
        }


    }

    /// <summary>
    /// 延时更新自身
    /// </summary>
    IEnumerator DelayCD()
    {
        // Each run waits one second, then takes one second off the counter. It either redraws and
        // starts a fresh DelayCD, or, at zero, clamps the counter and calls PassCD.
        yield return new WaitForSeconds(1f);

        tiemCD_DaoJiShi_second--;
        if (tiemCD_DaoJiShi_second > 0)
        {
            RefreshTime();
            // The chain continues by starting a new coroutine for each tick; it does not loop
            // inside this one.
            StartCoroutine("DelayCD");
        }
        else
        {
            tiemCD_DaoJiShi_second = 0;
            StopCoroutine("DelayCD");

            PassCD();
        }
    }
    /// <summary>
    /// 刷新视图倒计时
    /// </summary>
    private void RefreshTime()
    {
        // Splits the seconds into minutes and seconds. For example, 125 becomes 2 and 5, shown as
        // "02:05". Minutes are not capped at 59, so 6000 shows as "100:00".
        int showMinute = tiemCD_DaoJiShi_second / 60;
        int showSecond = tiemCD_DaoJiShi_second - tiemCD_DaoJiShi_second / 60 * 60;
        string minute_Str = showMinute.ToString();
        string second_Str = showSecond.ToString();
        // Only values below ten get a leading zero.
        if (showMinute < 10)
        {
            minute_Str = "0" + showMinute;
        }
        if (showSecond < 10)
        {
            second_Str = "0" + showSecond;
        }

        label_xunbao_time.text = minute_Str + ":" + second_Str;
    }

    /// <summary>
    /// 通过CD
    /// </summary>
    private void PassCD()
    {
        //2 冷却完毕
        enum_CD_state = Enum_CD_state.激活开启;

        // Writing 激活开启 under this key means the next opening of this stage skips the countdown.
        string keyPlayer = Enum_PlayerPrefsKey.XunBao_.ToString() + ID_4;
        Debug.Log("冷却时间  keyPlayer: " + keyPlayer + "    ID_4: " + ID_4 + "  enum_CD_state: " + enum_CD_state);
        PlayerPrefs.SetInt(keyPlayer, (int)enum_CD_state);
        PlayerPrefs.Save();

        // Zeroing the counter before RefreshTime makes the label read 00:00.
        tiemCD_DaoJiShi_second = 0;
        RefreshTime();
        obj_zhedang.SetActive(false);
    }

    /// <summary>
    /// 设置技能栏
    /// </summary>
    /// <param name="index"></param>
    /// <param name="roleType"></param>
    private void SetSkillInfo(int index, RoleData.NSNS_FormType roleType)
    {
        // Index 1 selects Skill_ID_2 and any other index selects Skill_ID_1. The same index also
        // picks the entry in skillNode, so that array needs at least two entries.
        PublicData.Enum_RoleAttrIndex enum_Index = PublicData.Enum_RoleAttrIndex.Skill_ID_1;
        if (index == 1)
        {
            enum_Index = PublicData.Enum_RoleAttrIndex.Skill_ID_2;
        }
        // Copying the struct still reaches the scene objects, because its fields are references.
        Struct_SkillNode node = skillNode[index];
        string str = GodBLL.publicData.GetRoleAttr(roleType, enum_Index, 0);
        // An empty skill id shows the "无" placeholder and hides that slot's parent.
        if (string.IsNullOrEmpty(str))
        {
            node.labelName.text = "无";
            node.labelInfo.text = string.Empty;
            node.spriteIcon.spriteName = "icon_bg_3";
            node.objParent.SetActive(false);
        }
        else
        {
            // The skill id is parsed and used as the key into List_Skill_Data. Columns 1, 3 and 7
            // supply the name, the effect text and the icon.
            string[] arr_Str = GodBLL.publicData.List_Skill_Data[int.Parse(str)].strStageStarData;
            node.labelName.text = arr_Str[1];
            node.labelInfo.text = "效果:" + arr_Str[3];
            node.spriteIcon.spriteName = arr_Str[7];
            node.objParent.SetActive(true);
        }
    }

    /// <summary>
    /// 【点击】 X
    /// </summary>
    public void Click_X()
    {
        GodBLL.ins.anchorRT.SetAdd_Show(true);

        DestroyMyself();
    }

    /// <summary>
    /// 【点击】 购买冲客机
    /// </summary>
    public void Click_GouMai_ChongKe()
    {
        // Column 1 of arrRoleAttr is only logged.
        Debug.Log("推荐购买的冲客: " + formType + " " + PublicData.arrRoleAttr[(int)formType, 1]);
        // If the role is already owned, a yes/no box appears, and its yes callback is
        // Change_ChongKe_Type. Otherwise the unlock request goes straight to GodBLL.
        if (GodBLL.IsHaveChongKe(formType))
        {
            Transform messageBox = MessageBox.ShowMessageBox(
            MessageBox.Enum_Type.ButtonYesNo, "您已拥有该冲客\n是否现在使用",
            Change_ChongKe_Type, null);
            MessageBox.SetMessageBox_2(messageBox,
                MessageBox.Enum_Word_Type.是, MessageBox.Enum_Word_Type.否,
                MessageBox.Enum_Word_Type.左键背景_1, MessageBox.Enum_Word_Type.右键背景_2);
        }
        else
        {
            GodBLL.ins.UnLockChongke(formType);
        }
    }

    /// <summary>
    /// 如何已经购买过冲客机，改变当前冲客选的机型
    /// </summary>
    private void Change_ChongKe_Type()
    {
        Debug.Log("修改冲客类型 " + formType);
        // Sets the global current role, then starts the game through the same path as the start
        // button.
        GodBLL.formType_NSNS = formType;

        Click_StartGame();
    }

    /// <summary>
    /// 【点击】 开始游戏
    /// </summary>
    public void Click_StartGame()
    {
        // The callback runs at most once, since it is cleared right after. A second click finds it
        // null and does nothing.
        if (OnEnterGame != null)
        {
            OnEnterGame();
            // The load mode is looked up after the callback has run, from ConstValue.iStageIndex
            // rather than from the id passed to Init.
            ConstValue.enumLoadStageMode = (Enum_StageMode)GodBLL.publicData.Get_StageType(ConstValue.iStageIndex);
            OnEnterGame = null;

            GodBLL.ins.anchorRT.SetAdd_Show(false);

            DestroyMyself();
        }
    }

    private void DestroyMyself()
    {
        // Guarded, so a missing root just leaves the panel in place.
        if (objDestoy != null)
        {
            Destroy(objDestoy);
        }
    }


    /// <summary>
    /// Serializable so that the skillNode entries can be assigned in the Inspector.
    /// </summary>
    [System.Serializable]
    public struct Struct_SkillNode
    {
        public GameObject objParent;
        //技能标题
        public UILabel labelName;
        //技能内容
        public UILabel labelInfo;
        //技能图标
        public UISprite spriteIcon;
    }

    public delegate void VoidDelegate();
}

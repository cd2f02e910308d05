/*
 * Holds activity state through the static ins field. Load_Server_Actives_Data builds parallel
 * lists of open activity IDs, start times, end times and spans, then active_seconds, and
 * GetList_ser indexes are used on active_seconds. PlayerPrefs keep a per-activity load state and a
 * pay counter, with keys that carry the activity's start date. Judge_Words spends collected items
 * for activity 103, counts the completions and grants their rewards, and JieSuan_JiangLi_PiaoZi
 * later shows those rewards and resets the count. Cut_Try_Times spends trial items and can set a
 * deferred flag that ShowView_ShiYong consumes once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dradevan;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class Active_Data_Static
{
    public static Active_Data_Static ins;
    public string KeyActive = "KeyActive";
    public int iGameTimes;
    public int iGameStars_From12;
    public int starsFrom = 12;

    public enum Enum_KeyPlayerPrefs
    {
        KeyActive_Have,
        KeyActive_GameTimes,
        KeyActive_GameStars,
        KeyActive_GetTimes,
    }

    [HideInInspector]
    public string key_playerprebs_times = Enum_KeyPlayerPrefs.KeyActive_GetTimes.ToString();


    [HideInInspector]
    public enum EnumActiveLoadType
    {
        None = 0,
        活动持续中 = 1,
        本活动已完成 = 4,
    }

    [HideInInspector]
    public string Key_Times_PayALL = "Key_ChongZhi_";

    [HideInInspector]
    public string Key_Load_Active = "Key_Active_";



    [UnityEngine.HideInInspector]
    public List<DateTime> dateTime_start_active = new List<DateTime>();
    [UnityEngine.HideInInspector]
    public List<DateTime> dateTime_end_active = new List<DateTime>();
    [UnityEngine.HideInInspector]
    public List<TimeSpan> timeSpan_active = new List<TimeSpan>();
    [UnityEngine.HideInInspector]
    public double seconds = 0f;
    [UnityEngine.HideInInspector]
    public List<int> List_Active_ser = new List<int>();
    [UnityEngine.HideInInspector]
    public double[] active_seconds;


    [UnityEngine.HideInInspector]
    public int AutoCompelteTimes = 0;
    public int enterGameTimes_Need = 0;
    public int starsNum_Need = 0;
    /// <summary>
    /// Rows are completions and columns are reward pairs, sized in Judge_Words from
    /// AutoCompelteTimes and field 9.
    /// </summary>
    int[,] id_jiangli;
    int[,] num_jiangli;

    /// <summary>
    /// Deferred trial-view request; EnumLength in formType means no character is pending.
    /// </summary>
    bool isDelayShowView_ShiYong = false;
    RoleData.NSNS_FormType formType = RoleData.NSNS_FormType.EnumLength;

    public List<Dictionary<int, int>> list_Form = new List<Dictionary<int, int>>();



    public Active_Data_Static()
    {

    }

    /// <summary>
    /// Clears any pending trial-view request.
    /// </summary>
    public void Init()
    {
        isDelayShowView_ShiYong = false;
        formType = RoleData.NSNS_FormType.EnumLength;
    }

    /// <summary>
    /// A missing key is created with 活动持续中 (1), and that value is returned. PlayerPrefs is saved on
    /// every call, even when nothing changed.
    /// </summary>
    public int GetLoadActivePlayerPrefs(int id)
    {
        int load_num = 0;
        string key_act = Key_Load_Active + id;

        bool ishave = PlayerPrefs.HasKey(key_act);
        if (ishave)
        {
            load_num = PlayerPrefs.GetInt(key_act);
        }
        else
        {

            load_num = (int)EnumActiveLoadType.活动持续中;
            PlayerPrefs.SetInt(key_act, load_num);
        }
        PlayerPrefs.Save();
        Debug.LogError(ishave + " " + key_act + "  " + load_num);

        return load_num;
    }

    public void SavaActivePlayerPrefs(int id, int iValue)
    {
        string key_act = Key_Load_Active + id;
        Debug.LogError(">>>>>>>>> " + key_act + "    " + iValue);
        PlayerPrefs.SetInt(key_act, iValue);
        PlayerPrefs.Save();
    }



    /// <summary>
    /// Increments the stored pay counter; the first call stores 1.
    /// </summary>
    public void SaveData_PayTimes()
    {
        int load_num = 0;
        bool ishave = PlayerPrefs.HasKey(Key_Times_PayALL);
        if (ishave)
        {
            load_num = PlayerPrefs.GetInt(Key_Times_PayALL);
            load_num++;
        }
        else
        {

            load_num = 1;
        }
        PlayerPrefs.SetInt(Key_Times_PayALL, load_num);
        PlayerPrefs.Save();
        Debug.LogError(ishave + "   SaveData_PayTimes: " + load_num);

    }

    /// <summary>
    /// Returns 0 when the counter key has never been written.
    /// </summary>
    public int GetPayTimse()
    {
        if (PlayerPrefs.HasKey(Key_Times_PayALL))
        {
            int times = PlayerPrefs.GetInt(Key_Times_PayALL);
            return times;
        }
        else
        {
            return 0;
        }
    }



    /// <summary>
    /// Does nothing without a transform or without completions. For 2 completions with 3 rewards
    /// each, it spawns one effect and then 6 popups. id_jiangli must already hold at least
    /// AutoCompelteTimes rows from Judge_Words.
    /// </summary>
    public void JieSuan_JiangLi_PiaoZi(Transform transform)
    {
        if ((null != transform) && (AutoCompelteTimes > 0))
        {
            ConstTools.NewPrefab_Effect("Eff_DanMu_HDWC", transform);

            for (int i = 0; i < AutoCompelteTimes; i++)
            {
                for (int j = 0; j < id_jiangli.GetLength(1); j++)
                {

                    PopupLabelBLL.ShowEarnItem(Vector3.zero, GodBLL.publicData.Get_JiangLi_DaoJu_Name_CHN(id_jiangli[i, j]), num_jiangli[i, j].ToString(), GodBLL.publicData.Get_JiangLi_DaoJu_IconName(id_jiangli[i, j]));
                }
            }
            AutoCompelteTimes = 0;
        }
    }


    /// <summary>
    /// 判断是否兑换活动道具成功了 增加奖励
    /// </summary>
    public void Judge_Words()
    {
        // Checks every "mode*count*itemID" entry of 103's field 8 against the held item counts. If
        // all are met, it spends each need, counts a completion and calls itself again. For
        // example, needs 3 and 2 with holdings 7 and 5 pass twice and leave 1 and 1, so the count
        // rises by 2. Once a pass fails, the field 9 rewards are granted without popups once per
        // counted completion. The count carries over from earlier calls until
        // JieSuan_JiangLi_PiaoZi resets it.
        Active_Data_Node node = GodBLL.publicData.Get_Active_Data((int)ActivityData.EActivityID.E_ACTIVITY_ID_103);
        if (null != node)
        {
            string str_needs = node.strStageStarData[8];
            string[] split_all = str_needs.Split(':');
            int[] iCurr = new int[split_all.Length];
            int[] iNeed = new int[split_all.Length];
            string[] idNeed = new string[split_all.Length];
            bool[] bianhuan = new bool[split_all.Length];


            for (int i = 0; i < split_all.Length; i++)
            {
                bianhuan[i] = false;

                string[] temp = split_all[i].Split('*');
                iNeed[i] = int.Parse(temp[1]);
                idNeed[i] = temp[2];

                iCurr[i] = GodBLL.publicData.Activity_GetWordNum(idNeed[i]);
                dradevan.Tools.Debug.LogError("当前:" + iCurr[i] + "   活动需求:" + iNeed[i] + "  需求道具ID:" + idNeed[i]);

                if (iCurr[i] >= iNeed[i])
                {
                    bianhuan[i] = true;
                }
            }

            int haveCount = 0;
            for (int i = 0; i < bianhuan.Length; i++)
            {
                if (bianhuan[i])
                {
                    haveCount++;
                }
            }
            if (haveCount == bianhuan.Length)
            {
                AutoCompelteTimes++;
                dradevan.Tools.Debug.LogError("自动奖励结算的次数: " + AutoCompelteTimes);
                for (int i = 0; i < bianhuan.Length; i++)
                {
                    GodBLL.publicData.Activity_ChangeWordNum(idNeed[i], -iNeed[i]);
                }

                // The recursion depth equals the number of completions in this call.
                Judge_Words();// 再次 一下   循环 计算 
            }
            else
            {
                if (AutoCompelteTimes > 0)
                {
                    string str_jiangli = node.strStageStarData[9];
                    string[] temp_split = str_jiangli.Split(':');
                    dradevan.Tools.Debug.LogError("------活动奖励: " + str_jiangli + "  spp.Length:  " + temp_split.Length);

                    id_jiangli = new int[AutoCompelteTimes, temp_split.Length];
                    num_jiangli = new int[AutoCompelteTimes, temp_split.Length];

                    for (int j = 0; j < AutoCompelteTimes; j++)
                    {
                        for (int i = 0; i < temp_split.Length; i++)
                        {
                            string[] arrOne = temp_split[i].Split('*');
                            id_jiangli[j, i] = int.Parse(arrOne[0]);
                            num_jiangli[j, i] = int.Parse(arrOne[1]);
                            GodBLL.publicData.ChangeItemNum_No_PiaoZi((Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(id_jiangli[j, i]), num_jiangli[j, i]);
                        }
                    }
                }
                dradevan.Tools.Debug.LogError("-------跳出---------活动奖励次数: " + AutoCompelteTimes);
            }
        }
    }



    /// <summary>
    /// 获取中活动奖励的 几级 几张  天赋章 
    /// </summary>
    public void GetActive_JiangLi_FormType(RoleData.NSNS_FormType formType, ref int level, ref int times)
    {
        // level and the trial item ID come from Get_JiangLi_DaoJu_Num, and times is how many of
        // that item the player owns.
        int id = 0;

        GodBLL.publicData.Get_JiangLi_DaoJu_Num(formType, ref id, ref level);

        times = GodBLL.publicData.GetItemNum((Enum_ItemID)id);
    }


    /// <summary>
    /// Returns early when IsHaveChongKe is true for the form type, and an item ID of 0 spends
    /// nothing. Otherwise one trial item is removed without a popup. When none remain and the stage
    /// mode is not 寻宝模式, the trial view is deferred to ShowView_ShiYong.
    /// </summary>
    public void Cut_Try_Times(RoleData.NSNS_FormType formType)
    {
        if (GodBLL.IsHaveChongKe(formType))
        {
            return;
        }

        int id = 0;
        int level = 0;
        GodBLL.publicData.Get_JiangLi_DaoJu_Num(formType, ref id, ref level);

        int times = 0;
        if (id > 0)
        {
            Enum_ItemID enumId = (Enum_ItemID)id;
            GodBLL.publicData.ChangeItemNum_No_PiaoZi(enumId, -1);

            times = GodBLL.publicData.GetItemNum(enumId);

            Debug.LogError(" 非寻宝模式 >这里计算>>>减少试用次数>>>>当前人物>" + formType + "  当前次数:" + times);

            if (times <= 0)
            {
                if (ConstValue.attrStageMode != Enum_StageMode.寻宝模式)
                {
                    Set_ShiYong_FormType(formType);
                }
            }
        }
    }


    public void Set_ShiYong_FormType(RoleData.NSNS_FormType type)
    {
        isDelayShowView_ShiYong = true;
        formType = type;
    }

    /// <summary>
    /// One-shot: the flag is cleared before Click_ShiYong runs, so repeated calls open the view
    /// only once per request.
    /// </summary>
    public void ShowView_ShiYong()
    {
        if (isDelayShowView_ShiYong)
        {
            isDelayShowView_ShiYong = false;

            GodBLL.publicData.Click_ShiYong(formType, null, 2);
        }
    }

    /// <summary>
    /// Scans from the end and removes only the first match from the four lists.
    /// </summary>
    public void RemoveActiver_ser_At(ActivityData.EActivityID ID)
    {
        for (int i = List_Active_ser.Count - 1; i >= 0; i--)
        {
            if (List_Active_ser[i] == (int)ID)
            {
                Debug.LogError(ID + " 指定活动ID  移除了--");
                List_Active_ser.RemoveAt(i);
                dateTime_start_active.RemoveAt(i);
                dateTime_end_active.RemoveAt(i);
                timeSpan_active.RemoveAt(i);
                break;
            }
        }
    }




    /// <summary>
    /// Walks IDs from 107 down to 103 and skips 104 to 106, so the lists can only receive 107 and
    /// then 103, in that order. The four lists are cleared first and must stay index-aligned,
    /// because every removal below applies the same index to all of them.
    /// </summary>
    public void Load_Server_Actives_Data()
    {
        dateTime_start_active.Clear();
        dateTime_end_active.Clear();
        timeSpan_active.Clear();
        List_Active_ser.Clear();

        int star = (int)ActivityData.EActivityID.E_ACTIVITY_ID_103;
        int end = (int)ActivityData.EActivityID.E_ACTIVITY_ID_107;

        for (int j = end; j >= star; j--)
        {
            ActivityData.EActivityID num = ((ActivityData.EActivityID)j);
            if ((ActivityData.EActivityID.E_ACTIVITY_ID_104 == num)
                || (ActivityData.EActivityID.E_ACTIVITY_ID_105 == num)
                || (ActivityData.EActivityID.E_ACTIVITY_ID_106 == num)

                )
            {
                continue;
            }
            bool isFind = ActivityData.Singleton().isOpen((ActivityData.EActivityID)num);
            if (isFind)
            {
                List_Active_ser.Add(j);
                dateTime_start_active.Add(ActivityData.Singleton().getDataNew((ActivityData.EActivityID)j).begin);
                dateTime_end_active.Add(ActivityData.Singleton().getDataNew((ActivityData.EActivityID)j).end);
                timeSpan_active.Add(ActivityData.Singleton().getDataNew((ActivityData.EActivityID)j).span);
            }
        }
        Debug.LogError("111111111读取服务器开启活动的数量>>>>" + List_Active_ser.Count);
        if (!AndroidManager.isHaveNetSDK)
        {
            Debug.LogError("再次判断是否有 网游SDK  移除了--");
            RemoveActiver_ser_At(ActivityData.EActivityID.E_ACTIVITY_ID_106);
        }

        if (List_Active_ser.Count > 0)
        {
            active_seconds = new double[timeSpan_active.Count];
            for (int i = 0; i < timeSpan_active.Count; i++)
            {
                Debug.LogError("当前开启的活动>>>>" + List_Active_ser[i] + "<<<开始:" + dateTime_start_active[i] + "  结束:" + dateTime_end_active[i] + "  剩余:" + timeSpan_active[i]);
                active_seconds[i] = timeSpan_active[i].TotalSeconds;
                Debug.LogError(List_Active_ser[i] + "   剩余时间>>>>" + active_seconds[i].ToString());
            }

            // Scans from the end and removes the first expired entry it finds, then stops.
            for (int j = active_seconds.Length - 1; j >= 0; j--)
            {
                if (active_seconds[j] <= 0)
                {
                    Debug.LogError("活动时间结束了>>>>>>>>>移除-->");
                    List_Active_ser.RemoveAt(j);
                    dateTime_start_active.RemoveAt(j);
                    dateTime_end_active.RemoveAt(j);
                    timeSpan_active.RemoveAt(j);
                    break;
                }
            }

            for (int j = List_Active_ser.Count - 1; j >= 0; j--)
            {
                if ((List_Active_ser[j] == (int)ActivityData.EActivityID.E_ACTIVITY_ID_104)
                    && (GetLoadActivePlayerPrefs((int)ActivityData.EActivityID.E_ACTIVITY_ID_104) == (int)Active_Data_Static.EnumActiveLoadType.本活动已完成))
                
                {
                    Debug.LogError("如果充值 全明星 了 就不加载对应的活动了>>>>>>>>>移除-->");
                    List_Active_ser.RemoveAt(j);
                    dateTime_start_active.RemoveAt(j);
                    dateTime_end_active.RemoveAt(j);
                    timeSpan_active.RemoveAt(j);
                    break;
                }
            }
            // Rebuilt from the remaining spans so its indices match List_Active_ser again after
            // the removals.
            active_seconds = timeSpan_active.ConvertAll(t => t.TotalSeconds).ToArray();

            // These checks read active_seconds, so they must follow the rebuild; the content table
            // is read once if any of them is open.
            bool a = IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_103);
            bool b = IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_104);
            bool c = IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_107);
            if (a || b || c)
            {
                string name_read = "Active_Data";
                GodBLL.ins.readData.ReadData_BTB(name_read, Read_Data_33.Enum_ReadType.活动内容);
            }


            for (int i = List_Active_ser.Count - 1; i >= 0; i--)
            {
                // Slashes in the short date become underscores for use in PlayerPrefs keys. The
                // 104 entry sets the pay-counter key and every other entry overwrites
                // Key_Load_Active, so the last one processed wins.
                string temp = dateTime_start_active[i].ToShortDateString();

                string replce_temp = temp.Replace("/", "_");

                Debug.LogError(List_Active_ser[i] + " >>>>>>>>>>开启活动的时间>>>>" + temp + "   替换后:  " + replce_temp);


                if (List_Active_ser[i] == (int)ActivityData.EActivityID.E_ACTIVITY_ID_107)
                {
                    GodBLL.ins.str_107_time_activity = replce_temp;
                }

                if (List_Active_ser[i] == (int)ActivityData.EActivityID.E_ACTIVITY_ID_104)
                {
                    Key_Times_PayALL = "Key_ChongZhi_" + replce_temp;
                }
                else
                {
                    Key_Load_Active = "Key_Active_" + replce_temp + "_" + List_Active_ser[i];
                }
                Debug.LogError(">>>>活动KEY值: " + Key_Load_Active + "   " + Key_Times_PayALL);
            }



        }
        else
        {

        }

    }



    /// <summary>
    /// 目前不改变   兼容 老版本代码
    /// </summary>
    public bool IsHaveActivity_Data(ActivityData.EActivityID act)
    {
        // Scans from the end and clamps any non-positive seconds to 0, skipping those entries. The
        // first matching ID with time left returns true, except that 106 also needs the network
        // SDK.
        bool b = false;

        for (int i = List_Active_ser.Count - 1; i >= 0; i--)
        {
            if (active_seconds[i] <= 0f)
            {
                active_seconds[i] = 0; // 此值 <0

            }
            else
            {
                if (List_Active_ser[i] == (int)act)
                {
                    if (ActivityData.EActivityID.E_ACTIVITY_ID_106 == act)
                    {
                        if (AndroidManager.isHaveNetSDK)
                        {
                            b = true;
                        }


                    }
                    else
                    {
                        b = true;
                    }
                    break;
                }
            }
        }
        return b;
    }




    /// <summary>
    /// 用于是否 开启活动界面  判断 添加
    /// </summary>
    public bool IsHaveActivity_Data_InList()
    {
        // True if any ID from 103 to 106 is in the list with time left, and 106 counts only with
        // the network SDK. A list holding only 107 gives false. Non-positive seconds are clamped
        // to 0 along the way.
        bool b = false;

        int data_star = (int)ActivityData.EActivityID.E_ACTIVITY_ID_103;
        int data_end = (int)ActivityData.EActivityID.E_ACTIVITY_ID_106;


        for (int i = data_star; i <= data_end; i++)
        {
            if (ActivityData.EActivityID.E_ACTIVITY_ID_106 == ((ActivityData.EActivityID)i))
            {
                if (AndroidManager.isHaveNetSDK)
                {
                    for (int j = 0; j < List_Active_ser.Count; j++)
                    {
                        if (active_seconds[j] <= 0f)
                        {
                            active_seconds[j] = 0; // 此值 <0
                        }
                        else
                        {
                            if (List_Active_ser[j] == i)
                            {
                                b = true;
                                break;
                            }
                        }
                    }
                }

            }
            else
            {
                for (int j = 0; j < List_Active_ser.Count; j++)
                {
                    if (active_seconds[j] <= 0f)
                    {
                        active_seconds[j] = 0; // 此值 <0
                    }
                    else
                    {
                        if (List_Active_ser[j] == i)
                        {
                            b = true;
                            break;
                        }
                    }
                }
            }
        }
        return b;
    }

    /// <summary>
    /// Returns the first index of ID in List_Active_ser, or -1 when it is absent.
    /// </summary>
    public int GetList_ser(int ID)
    {
        int i = -1;
        for (int j = 0; j < List_Active_ser.Count; j++)
        {
            if (List_Active_ser[j] == ID)
            {
                i = j;
                break;
            }
        }
        return i;
    }

}

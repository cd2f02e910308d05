/*
 * Runs a prize wheel with a daily free spin followed by paid spins. Start reads the wheel config
 * from GodBLL.publicData (each node's draw weight, item list and item weights), turns the draw
 * weights into cumulative ranges, and spawns the node icons. InitRan hides objKey_RB, picks a node
 * by weight and then an item inside it, and grants most items right away. PiaoZi then shows the
 * reward popups, redraws currency, recomputes the next cost and shows objKey_RB again. The spin
 * count and the date of the free spin are kept in PlayerPrefs; InitFirst and IsMay_ChouJiang read
 * them, and Next_ChouJiang advances the count and deducts the cost.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;
using Item = dradevan.Item;


public class ZhuanPanUiRoor_CS : MonoBehaviour
{
    public UILabel label_info;
    public static string Key_ChouJiang = "Key_ChouJiang";
    /// <summary>
    /// 当前抽奖的次数
    /// </summary>
    private int i_Times_ChouJiang_Curr = 1;
    private string Key_ChouJiang_OneDay = "Key_ChouJiang_OneDay_629";
    private string Key_ChouJiang_OneDay_Times = "Key_ChouJiang_OneDay_Times_629";
    /// <summary>
    /// 是否是当日第一次免费抽奖
    /// </summary>
    private static  bool isFreeToday = true;
    public UILabel label_jinbi;

    public GameObject obj_mianfei;
    public GameObject obj_xiaohao;
    public GameObject obj_choujiang_xiaohao;
    
    public UISprite sprite_icon;
    public GameObject objPanel2;
    public GameObject objTiShi;
    public GameObject objKey_RB;
    /// <summary>
    /// Cost and currency of the next spin as last set by IsMay_ChouJiang. For the type, 0 is free,
    /// 1 is gold and 2 is gouyu; Next_ChouJiang deducts from these.
    /// </summary>
    private int i_Value_jinbi_zuanshi;
    private int i_Type_jinbi_zuanshi;



    #region 转盘的成员变量

    public GameObject objGo;
    public GameObject objGo_2;


    public GameObject obj_goups;

    /// <summary>
    /// 能够抽奖的数字
    /// </summary>
    public static int iZhuanPan_num = 0;


    /// <summary>
    /// Sum of all node draw weights; the roll in InitRan is taken within this total.
    /// </summary>
    private int iGaiLv_num = 0;
    /// <summary>
    /// Draw weight per node, from config field 2.
    /// </summary>
    private int[] iGaiLv;
    /// <summary>
    /// Node picked by InitRan, counted from 1; it stays 0 when the roll matched no range.
    /// </summary>
    private int ID_Level;

    /// <summary>
    /// Cumulative [start, end) range per node, built from iGaiLv by TongJiQuanZhong.
    /// </summary>
    private int[,] iRange;

    /// <summary>
    /// Sum of the item weights of each node, used as the bound for the item roll.
    /// </summary>
    private int[] iQuanZhong_Num;
    /// <summary>
    /// Cumulative item ranges for the picked node, rebuilt on every draw.
    /// </summary>
    private int[,] iRange_QuanZhong;

    /// <summary>
    /// Amount of the won item, kept so that PiaoZi can show or credit it later.
    /// </summary>
    int num_jiangli = 0;
    private int ID_5_LiBao = 0;
    private int ID_5_Item = 0;
    /// <summary>
    /// Set when InitDaoJuJiangLi picked a reward. PiaoZi shows a popup only while it is set, and
    /// clears it. isPiaoZi_LiBao marks the gift-pack case.
    /// </summary>
    private bool isPiaoZi = false;
    private bool isPiaoZi_LiBao = false;
    /// <summary>
    /// Highlight effect created by SetEffectPos and shown by ShowEffect; each SetEffectPos call
    /// replaces this reference.
    /// </summary>
    private GameObject objEffect;
    /// <summary>
    /// 可以抽奖
    /// </summary>
    [HideInInspector]
    public bool isMayChouJiang = false;
    private int ID_5_zuanshi = 0;
    #endregion


    /// <summary>
    /// 各个概率的转盘节点位置
    /// </summary>
    private int[,] posNode = new int[,] 
    { 
        {0, 290}, 
        {92, 258},
        {148, 172}, 
        {148, 89}, 
        {90, 0}, 
        {0, -30}, 
        {-90, 0}, 
        {-148, 89}, 
        {-148, 172}, 
        {-92, 258} 
    };

    private string strNode = "ZhuanPan_Pro_Node";
    private string strEffect = "Eff_UI_choujiang";

    /// <summary>
    /// Start and end angle in degrees for each of the ten nodes. The first range wraps across 0,
    /// running from 342 to 18.
    /// </summary>
    [HideInInspector]
    public float[,] fRangeAngle = new float[,]
    {
        {342, 18},
        {18, 50},
        {50,86},
        {86,122},
        {122,160},
        {160,200},
        {200,236},
        {236,273},
        {273,308},
        {308,342}
    };

    /// <summary>
    /// 存储每个节点的权重
    /// </summary>
    private List<int[]> List_QuanZhong = new List<int[]>();

    /// <summary>
    /// Item text per node from config field 3, as colon-separated id*count entries that match by
    /// position the weights in List_QuanZhong.
    /// </summary>
    private List<string> List_DaoJu = new List<string>();
    Item.Enum_ItemID item = Item.Enum_ItemID.None;

    /// <summary>
    /// 金币  钻石  需要的数量 
    /// </summary>
    private string[,] Data_ChouJiang = new string[,]
    {
        // 第一次免费，第二次之后付费
        {"1", "0", "0"},                //免费
        {"2", "1", "1500"},             //需要 1500金币
        {"3", "1", "1500"},             //需要 1500金币
        {"4", "1", "1500"},            
        {"5", "1", "1500"},    
        {"6", "1", "1500"},    
        {"7", "1", "1500"},    
        {"8", "1", "1500"},    
        {"9", "1", "1500"}            
    };
    #region 初始化
    void Start()
    {
        if(objTiShi)
        {
            objTiShi.SetActive(false);
        }
        objKey_RB.SetActive(true);
        int num = GodBLL.publicData.List_Active_Data_ZhuanPan.Count;
        // With no config entries the cost panel is hidden and the wheel is never built, so iRange
        // and the lists stay unset.
        if (num <= 0)
        {
            obj_choujiang_xiaohao.SetActive(false);
            dradevan.Tools.Debug.LogError("抽奖数据错误 ！！！");
            return;
        }
        InitFirst();
        iGaiLv = new int[num];
        iQuanZhong_Num = new int[num];

        // The lists and the sum are reset so that a second run does not add to old data.
        List_QuanZhong.Clear();
        List_DaoJu.Clear();
        iGaiLv_num = 0;
        for (int i = 0; i < num; i++)
        {
            Active_Data_Node node = GodBLL.publicData.List_Active_Data_ZhuanPan[i];
            //类型2       strStageStarData[2]--------------------------抽中的概率
            {
                int index = 2;
                // Field 2 is the node's draw weight. Weights of 10, 30 and 60 give iGaiLv_num =
                // 100.
                iGaiLv[i] = int.Parse(node.strStageStarData[index]);
                iGaiLv_num += iGaiLv[i];
            }
            //类型4       strStageStarData[4]--------------------------权重
            {

                iQuanZhong_Num[i] = 0;
                int index = 4;
                // Field 4 holds colon-separated item weights. For example, "5:15" becomes {5, 15},
                // with the sum 20 stored in iQuanZhong_Num.
                string[] strs = node.strStageStarData[index].Split(':');
                int[] quanzhong = new int[strs.Length];
                for (int j = 0; j < strs.Length; j++)
                {
                    quanzhong[j] = int.Parse(strs[j]);
                    iQuanZhong_Num[i] += quanzhong[j];
                }
                List_QuanZhong.Add(quanzhong);

                //  类型3      strStageStarData[3]--------------------------道具ID
                index = 3;
                // Field 3 is the node's item list. It is kept as text and split only when a draw
                // lands on this node.
                List_DaoJu.Add(node.strStageStarData[index]);

            }
        }
        iRange = new int[num, 2];
        // One range row per node, searched by InitRan.
        TongJiQuanZhong(iGaiLv, ref iRange);
        ShowIcon();

    }

    /// <summary>
    /// 配置转盘的图片
    /// </summary>
    private void ShowIcon()
    {
        // Loops over the ten rows of posNode rather than the config count, and reads config entry
        // i for each row, so the config needs at least ten entries. Node names are numbered from 1
        // ("ZhuanPan_Pro_Node1" onward), and SetEffectPos relies on that.
        for (int i = 0; i < posNode.GetLength(0); i++)
        {
            Transform trans = ConstTools.LoadNewPrefab(strNode, Enum_PrefabType.UI, obj_goups.transform);
            trans.name = strNode + (i + 1);
            trans.localPosition = new Vector3(posNode[i, 0], posNode[i, 1], 0);
            trans.FindChild("Sprite").GetComponent<UISprite>().spriteName = GodBLL.publicData.List_Active_Data_ZhuanPan[i].strStageStarData[5];
        }
    }

    public void SetEffectPos(int index)
    {
        Debug.LogError("====1序列========设置特效====index: " + index);
        // index counts from 1. The node name uses it as is, while the config lookup uses index-1,
        // whose field 1 is appended to the effect prefab name.
        Transform trans = obj_goups.transform.FindChild(strNode + index);

        if (trans != null)
        {
            string name = strEffect + GodBLL.publicData.List_Active_Data_ZhuanPan[index - 1].strStageStarData[1];
            GameObject objEff = ConstTools.NewPrefab_Effect(name, trans);
            // The effect is spawned hidden; ShowEffect turns on the most recent one.
            objEff.SetActive(false);
            objEffect = objEff;
        }
        else
        {
            Debug.LogError("设置特效错误====");
        }
    }
    #endregion

    #region 方法体
    private void TongJiQuanZhong(int[] quanzhong, ref int[,] qujian)
    {
        // Builds back-to-back [start, end) ranges from the weights, so {10, 30, 60} becomes
        // [0,10), [10,40), [40,100). A weight of 0 gives an empty range that is never hit. qujian
        // must have one row per weight.
        for (int i = 0; i < qujian.GetLength(0); i++)
        {
            if (i == 0)
            {
                qujian[i, 0] = 0;
                qujian[i, 1] = quanzhong[i];
            }
            else
            {
                qujian[i, 0] = qujian[i - 1, 1];
                qujian[i, 1] = qujian[i, 0] + quanzhong[i];
            }

        }
    }
    /// <summary>
    /// 获得在范围内的值
    /// </summary>
    /// <param name="array">范围值</param>
    /// <param name="max">最大值</param>
    /// <param name="result">结果</param>
    private void Rand_In_Range(int[,] array, int max, ref int result)
    {
        // Rolls once and stores the index of the range that contains the roll. result keeps its
        // incoming value when no range matches. For example, a roll of 12 against [0,5), [5,20)
        // gives 1.
        int ran = ConstTools.RandomInRange(0, max);
        for (int i = 0; i < array.GetLength(0); i++)
        {
            if (ran >= array[i, 0] && ran < array[i, 1])
            {
                result = i;
            }
        }
    }
    #endregion
    #region 抽奖次数的存储
    public static void SaveChouJiangTimes(int num)
    {
    }
    public static void GetChouJiangTimes()
    {
    }
    #endregion
    #region 转盘抽奖时
    /// <summary>
    /// 点击下一次抽奖
    /// </summary>
    public void Next_ChouJiang()
    {
        // The count rises first, so the saved value is already the draw number of the following
        // spin.
        i_Times_ChouJiang_Curr += 1;

        // 第一次：免费
        if (isFreeToday)
        {
            // 标识置为false， 不再是当日第一次免费
            isFreeToday = false;

            // 记录第一次免费抽奖的时间
            string nowDate = System.DateTime.Now.Date.ToShortDateString();
            // The free spin's date is stored as a short date string under Key_ChouJiang_OneDay,
            // which InitFirst checks with isTodayBigger.
            PlayerPrefs.SetString(Key_ChouJiang_OneDay, nowDate);
        }
       
        // 存储次数
        PlayerPrefs.SetInt(Key_ChouJiang_OneDay_Times, i_Times_ChouJiang_Curr);
        PlayerPrefs.Save();

        // Deducts the cost that the last InitOther computed. Type 0, meaning free or never
        // computed, deducts nothing.
        if (i_Type_jinbi_zuanshi == 1)
        {
            GodBLL.publicData.attrJinBi -= i_Value_jinbi_zuanshi;
        }
        else
            if (i_Type_jinbi_zuanshi == 2)
            {
                GodBLL.publicData.attrGouYu -= i_Value_jinbi_zuanshi;
            }

        // Redraws both currency displays after the deduction.
        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.DrawGouYu();
            GodBLL.ins.anchorRT.DrawJinBi();
        }
    }

    /// <summary>
    /// Returns cost, currency type and icon name through the ref arguments and sets isMayChouJiang.
    /// For a free row strIcon is left as passed in.
    /// </summary>
    public void IsMay_ChouJiang(ref string strIcon, ref int iValue, ref int iType)
    {

        // 取出次数  ---  次数
        if (PlayerPrefs.HasKey(Key_ChouJiang_OneDay_Times))
        {
            // A missing count is initialized to 1 and saved, so the first paid lookup uses row 1.
            i_Times_ChouJiang_Curr = PlayerPrefs.GetInt(Key_ChouJiang_OneDay_Times);
        }
        // 赋初值
        else
        {
            i_Times_ChouJiang_Curr = 1;
            PlayerPrefs.SetInt(Key_ChouJiang_OneDay_Times, i_Times_ChouJiang_Curr);
            PlayerPrefs.Save();
        }

        Debug.Log("i_Times_ChouJiang_Curr: "+ i_Times_ChouJiang_Curr);

        // 计算次数 --- 数值
        int index = i_Times_ChouJiang_Curr;
        // Counts of 9 and above reuse the last row, so a count of 12 uses {"9","1","1500"}.
        if (index >= 9)
        {
            index = 9;
        }
        // Column 2 is the cost. It is parsed before the free check, which then forces it to 0 for
        // a free row.
        iValue = int.Parse(Data_ChouJiang[index - 1, 2]);

        // 计算免费与否 --- 免费
        if (Data_ChouJiang[index - 1, 1].Equals("0"))
        {
            isMayChouJiang = true;
            iValue = 0;
            iType = 0;
        }
        // 计算金币还是钻石  并据此计算判断金币或钻石是否足够  --- 金币或钻石
        if (Data_ChouJiang[index - 1, 1].Equals("1"))
        {
            // Column 1 "1" means gold. With a count of 3, row {"3","1","1500"} needs attrJinBi of
            // at least 1500.
            strIcon = "jinbi";
            iType = 1;
            if (GodBLL.publicData.attrJinBi >= iValue)
            {
                isMayChouJiang = true;
            }
            else
            {
                isMayChouJiang = false;
            }
          
        }
        else if (Data_ChouJiang[index - 1, 1].Equals("2"))
        {
            // Type 2 charges attrGouYu and shows the TB_baoshi icon.
            strIcon ="TB_baoshi";
            iType = 2;
            if (GodBLL.publicData.attrGouYu >= iValue)
            {
                isMayChouJiang = true;
            }
            else
            {
                isMayChouJiang = false;
            }
        }


        Debug.Log("拥有金币: " + GodBLL.publicData.attrJinBi + "  需要数值: " + iValue);
        Debug.Log("计算数据的次数: " + index + "  实际存储的次数:  " + i_Times_ChouJiang_Curr + "   " + isMayChouJiang + "  图标: " + strIcon + "  数值:" + iValue);
    }

    public void InitFirst()
    {
        obj_choujiang_xiaohao.SetActive(true);
        // 判断是否是当日第一次抽奖
        if (dradevan.Tools.ConstTools.isTodayBigger(Key_ChouJiang_OneDay))
        {
            // When isTodayBigger holds for the stored free-spin date, the count restarts at 1 and
            // the free button replaces the cost display. Otherwise InitOther builds the paid
            // display.
            i_Times_ChouJiang_Curr = 1;
            isMayChouJiang = true;
            obj_mianfei.SetActive(true);
            obj_xiaohao.SetActive(false);
            isFreeToday = true;
            
            

        }
        else
        {
            isFreeToday = false;
            InitOther();
        }
    }

    private void InitOther()
    {
        obj_choujiang_xiaohao.SetActive(true);
        obj_mianfei.SetActive(false);
        obj_xiaohao.SetActive(true);

        // strIcon starts as "jinbi", so a free row still shows the gold icon.
        string strIcon = "jinbi"; ;


        // Fills the fields that Next_ChouJiang later deducts from.
        IsMay_ChouJiang(ref strIcon, ref i_Value_jinbi_zuanshi, ref i_Type_jinbi_zuanshi);


        sprite_icon.spriteName = strIcon;

        // The cost label turns red when the player cannot pay and green otherwise, using NGUI
        // color tags.
        if ((i_Type_jinbi_zuanshi == 1 && GodBLL.publicData.attrJinBi < i_Value_jinbi_zuanshi)
            || (i_Type_jinbi_zuanshi == 2 && GodBLL.publicData.attrGouYu < i_Value_jinbi_zuanshi))
        {
            label_jinbi.text = "[ff0000]" + i_Value_jinbi_zuanshi + "[-]";
        }
        else
        {
            label_jinbi.text = "[00ff00]" + i_Value_jinbi_zuanshi + "[-]";
        }
    }

    private void InitDaoJuJiangLi()
    {
        // ID_Level counts from 1. A value of 0 (no node picked) gives -1 and skips the whole
        // award, leaving isPiaoZi false.
        int num = ID_Level - 1;

        int result = 0;
        if (num >= 0 && num < List_QuanZhong.Count)
        {
            {
                // Rolls an item inside the picked node, using that node's own weights and weight
                // sum.
                iRange_QuanZhong = new int[List_QuanZhong[num].Length, 2];
                TongJiQuanZhong(List_QuanZhong[num], ref iRange_QuanZhong);
                Rand_In_Range(iRange_QuanZhong, iQuanZhong_Num[num], ref result);
            }
            // The same index selects the matching "id*count" entry; for example "60002*3" gives
            // item 60002 with count 3.
            string[] strs = List_DaoJu[num].Split(':');
            string[] strs_2 = strs[result].Split('*');
            int Item_Id = int.Parse(strs_2[0]);
            int jianli_num = int.Parse(strs_2[1]);
            // IDs 60001 to 60100 count toward the word activity, and are also kept in item for the
            // popup.
            if (Item_Id >= 60001 && Item_Id <= 60100)
            {
                ID_5_Item = Item_Id;
                item = (Item.Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(Item_Id);
                num_jiangli = jianli_num;
                GodBLL.publicData.Activity_ChangeWordNum(strs_2[0], num_jiangli); 
            }
            else
                if (Item_Id >= 30000 && Item_Id <= 39999)
                {
                    // IDs 30000 to 39999 are gift packs: they are saved now and announced later by
                    // PiaoZi.
                    isPiaoZi_LiBao = true;
                    ID_5_LiBao = Item_Id;
                    GodBLL.publicData.LiBao_Read_Save_No_PiaoZi((Read_Data_33.Enum_ID_LiBao)Item_Id, Umeng.GA.BonusSource.转盘抽奖);
                }
                else
                    if (GodBLL.ins.IsZuanShi(Item_Id))
                    {
                        // Diamonds are only recorded here; PiaoZi adds them through
                        // Change_Num_ZuanShi.
                        ID_5_zuanshi = Item_Id;
                        num_jiangli = jianli_num;
                    }
                    else
                    {
                        // Any other ID is granted at once and only announced later.
                        item = (Item.Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(Item_Id);
                        num_jiangli = jianli_num;
                        GodBLL.publicData.ChangeItemNum_No_PiaoZi(item, num_jiangli);
                    }

            // Set for every kind of reward, so PiaoZi shows whichever one was won.
            isPiaoZi = true;
        }
        Debug.LogError("===" + "isPiaoZi: " + isPiaoZi);
    }


    /// <summary>
    ///  金币扣除播放
    /// </summary>
    public void PiaoZi()
    {
        // The order of branches matters: a gift pack is checked first, then diamonds through
        // ID_5_zuanshi, and everything else gets the item popup.
        if (isPiaoZi)
        {
            isPiaoZi = false;
            if (isPiaoZi_LiBao)
            {
                isPiaoZi_LiBao = false;
                GodBLL.publicData.LiBao_PiaoZi((Read_Data_33.Enum_ID_LiBao)ID_5_LiBao);
            }
            else
                if (GodBLL.ins.IsZuanShi(ID_5_zuanshi))
                {
                    ID_5_zuanshi = 0;
                    int iValue = 0;
                    GodBLL.publicData.Change_Num_ZuanShi(Item.Enum_ItemID.xiaozuanshi, num_jiangli, true, ref iValue);
                }
                else
                {
                    PopupLabelBLL.ShowEarnItem(Vector3.zero, ConstValue.GetNameItem(item), num_jiangli.ToString(), ConstValue.GetPngNameItem(item));
                    // IDs 60001 to 60004 additionally run the word check and its reward popup
                    // under objPanel2.
                    if (ID_5_Item >= 60001 && ID_5_Item <= 60004)
                    {
                        Active_Data_Static.ins.Judge_Words();
                        Transform trans_root = objPanel2.transform;
                        Active_Data_Static.ins.JieSuan_JiangLi_PiaoZi(trans_root);
                        ID_5_Item = 0;
                    }
                }
        }


        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.DrawGouYu();
            GodBLL.ins.anchorRT.DrawJinBi();
        }
        // Recomputes the next cost after the reward and redraw, then shows objKey_RB again, which
        // InitRan hid.
        InitOther();
        objKey_RB.SetActive(true);
    }
    #endregion

    #region 转盘转动时
    public void InitRan(ref int iValue)
    {
        objKey_RB.SetActive(false);

        // Rolls between 0 and iGaiLv_num - 1. With weights 10, 30 and 60, a roll of 25 falls in
        // [10,40) and gives ID_Level 2.
        int ran = ConstTools.RandomInRange(0, iGaiLv_num - 1);
        ID_Level = 0;
        for (int i = 0; i < iRange.GetLength(0); i++)
        {
            if (ran >= iRange[i, 0] && ran < iRange[i, 1])
            {
                ID_Level = i + 1;
                break;
            }
        }
        // The node number is handed back through iValue, and the item inside it is picked and
        // granted right away by InitDaoJuJiangLi.
        iValue = ID_Level;
        Debug.Log("抽宝箱的总概率 iGaiLv_num: " + iGaiLv_num + "  当前ran: " + ran + "  抽中的宝箱ID等级: " + ID_Level + "  iValue: " + iValue);

        InitDaoJuJiangLi();
    }
    #endregion
    public void ShowEffect(int index)
    {
        // Shows the effect created by the last SetEffectPos, so that method must have run first.
        objEffect.SetActive(true);
    }

    public void Click_ShowTishi()
    {
        // Confirming the message box calls PushView, which starts the 5000-gold purchase.
        Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, "是否[00ff00]2元[-]购买[00ff00]5000金币[-]", PushView, null);
        MessageBox.SetMessageBox_2(trans, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
    }
    public void Click_CloseTishi()
    {
    }
    public void Click_Turn_ShangCheng()
    {
    }
    void PushView()
    {
        GodBLL.publicData.Click_Push_JinBi(SomeCode.Enum_PayCodeType.金币5000, CallPayCallBack_JinBi);
    }
    private void CallPayCallBack_JinBi(List<System.Object> list, Enum_PayResult result)
    {
        // Only a successful payment adds 5000 XiaoJinBi, redraws gold and reruns InitOther so the
        // cost label color updates.
        if (result == Enum_PayResult.Success)
        {
            GodBLL.publicData.is_popupLabel = true;
            GodBLL.publicData.ChangeItemNum(Item.Enum_ItemID.XiaoJinBi, 5000);
            GodBLL.ins.anchorRT.DrawJinBi();
            InitOther();
        }
    }
    public void Click_Back()
    {
        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.DrawGouYu();
            GodBLL.ins.anchorRT.DrawJinBi();
        }
        // When the footprint popup is flagged open, it is shown again and cleared before this
        // screen is destroyed.
        if (Footprint_CS.isOpenFoot)
        {
            Footprint_CS.Popup().obj.SetActive(true);
            Footprint_CS.Clear();
        }
        if (this.gameObject)
        {
            Destroy(this.gameObject);
        }

    }
}

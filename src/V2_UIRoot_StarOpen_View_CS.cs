/*
 * Shows a star-threshold panel for one row of Dic_StarOpen_Data. Static helpers choose the row
 * from the star total in ConstValue.starGetAll and the per-row shown flag from is_StarOpen_Show,
 * then ShowView instantiates the prefab and calls Load_Star_Open_View. Loading compares the star
 * counts with the row's start and target columns to lay out the star nodes, which then light one
 * after another through LoadStar callbacks. It also chooses among three layouts: a function
 * unlock, a role unlock ("999") or a three-item reward. Once the target is reached, it writes
 * Key_StarOpen_<id> = 1 and grants the role or items at once. Click_Go shows popups, may open the
 * next notice, routes to related screens and then destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class V2_UIRoot_StarOpen_View_CS : MonoBehaviour
{
    public UILabel label_tittle;

    //字可变
    private string[] button_text = new string[] { "前往查看", "确定", "领取奖励" };
    /// <summary>
    /// Its text comes from button_text at index_button_text.
    /// </summary>
    public UILabel label_button_text;

    //功能组
    private Read_Data_Node read_Data_Node_Curr;

    public UILabel label_info_gongneng;
    public UILabel label_info;

    //功能口盆星星组
    public GameObject obj_Stars_Window;

    public GameObject obj_1;
    public GameObject obj_2;

    //全部功能  图片可变
    public UISprite sprite_icon_gongneng;
    public UISprite[] sprite_icon;
    public UISprite[] sprite_icon_bg;
    public UISprite[] sprite_icon_bg2;
    public UILabel[] label_icon_num;
    public UILabel[] label_icon_name;

    public GameObject objHand;

    /// <summary>
    /// Index into button_text. It is 0 for a reached function unlock, 1 when the target is not yet
    /// reached, and 2 for a reached role or item reward. Click_Go branches on this value.
    /// </summary>
    private int index_button_text;
    /// <summary>
    /// Column 0 of the row, parsed. It forms the PlayerPrefs key that marks the row as handled.
    /// </summary>
    private int ID_Curr;

    /// <summary>
    /// 道具ID
    /// </summary>
    private int[] ID_5_JiangLi;
    /// <summary>
    /// 道具数量
    /// </summary>
    private int[] ID_5_JiangLi_num;

    /// <summary>
    /// 判段是否要存在本地
    /// </summary>
    private bool isNeedSave;

    /// <summary>
    /// 延时显示奖励展示框
    /// </summary>
    public float fDelayShowBorder = 1f;
    /// <summary>
    /// 星星闪光特效
    /// </summary>
    public GameObject objEffectSaoGuang;
    /// <summary>
    /// 奖励展示框
    /// </summary>
    public GameObject objEffectBorder;

    /// <summary>
    /// Tells a notice view (开启提示星级) apart from a completion view (完成星级). Only a completion view
    /// plays the shine and border effects and goes on to CheckNoticeView after a click.
    /// </summary>
    private Read_Data_Node.Enum_StarOpen_Type enumShowType = Read_Data_Node.Enum_StarOpen_Type.完成星级;

    /// <summary>
    /// 真正开启了新功能（完成些数量）
    /// </summary>
    bool isOpenFunction;

    /// <summary>
    /// One entry per spawned star node, in left-to-right order.
    /// </summary>
    Struct_StarInfo[] arrStarState;
    /// <summary>
    /// Black is unlit, Show is newly lit in this showing, and Gold was already lit. The value is
    /// cast to int and passed to SetStep.
    /// </summary>
    enum Enum_StarState
    {
        Black = 0,
        Show = 1,
        Gold = 2,
    }

    private struct Struct_StarInfo
    {
        public Enum_StarState enumState;
        public V2_StarOpen_Node_CS script;
    }
    void Start()
    {
    }

    /// <summary>
    /// 正在提示界面
    /// </summary>
    public static bool isShowNoticeView = false;


    /// <summary>
    /// 取得下一个要开放的功能
    /// </summary>
    /// <returns></returns>
    public static Read_Data_Node GetNextOpen()
    {
        // Among rows not yet shown, returns the one with the smallest column-2 threshold that is
        // still above the current total. Unparsable or already reached thresholds are skipped. For
        // example, with 20 stars and thresholds 15, 30 and 25, the row with 25 wins. Ties keep the
        // first row met. It returns null when none qualifies, including thresholds of 9999 or
        // more.
        Read_Data_Node node = null;
        Read_Data_Node retNode = null;
        //maxOpenNum要解锁的功能
        int maxOpenNum = 9999;
        int openNum = 0;
        int currStarNum = ConstValue.starGetAll;
        string strOpenNum = null;

        foreach (int k in GodBLL.publicData.Dic_StarOpen_Data.Keys)
        {
            node = GodBLL.publicData.Dic_StarOpen_Data[k];
            if (1 != GodBLL.ins.is_StarOpen_Show(node.strStageStarData[0]))
            {
                strOpenNum = node.strStageStarData[2];
                openNum = 0;
                if (int.TryParse(strOpenNum, out openNum) == false)
                {
                    continue;
                }
                if (currStarNum >= openNum)
                {
                    continue;
                }
                if (openNum < maxOpenNum)
                {
                    maxOpenNum = openNum;
                    retNode = node;
                }
            }
        }
        return retNode;
    }

    /// <summary>
    /// 取得将要开放的功能
    /// </summary>
    /// <returns></returns>
    public static Read_Data_Node GetOpenOrNoticeData(Read_Data_Node.Enum_StarOpen_Type type)
    {
        // The enum's integer value is used directly as the column index read below, so only these
        // two types map to a threshold column.
        if (type != Read_Data_Node.Enum_StarOpen_Type.开启提示星级 && type != Read_Data_Node.Enum_StarOpen_Type.完成星级)
        {
            UnityEngine.Debug.LogError("V2_UIRoot_StarOpen_View_CS:GetOpenOrNoticeData() enum type is wrong!~");
            return null;
        }
        Read_Data_Node node = null;
        int openNum = 0;
        string strOpenNum = null;
        int currStarNum = ConstValue.starGetAll;
        string funId = string.Empty;
        foreach (int k in GodBLL.publicData.Dic_StarOpen_Data.Keys)
        {
            node = GodBLL.publicData.Dic_StarOpen_Data[k];
            funId = node.strStageStarData[0];
            //开启的就是完成的吧
            if (1 != GodBLL.ins.is_StarOpen_Show(funId))
            {
                //开启需要的星数
                strOpenNum = node.strStageStarData[(int)type];
                openNum = 0;
                if (int.TryParse(strOpenNum, out openNum) == false)
                {
                    continue;
                }
                //小于或等于当前星总数
                if (openNum <= currStarNum)
                {
                    //跳过开启修行之路  跳过含有次数上限的模式

                    if (type == Read_Data_Node.Enum_StarOpen_Type.完成星级
                        && (funId.Equals("1") || funId.Equals("2")))
                    {
                        // Completion lookups never return rows whose function id is "1" or "2".
                        continue;
                    }

                    // Returns the first reached row in dictionary enumeration order, not the one
                    // with the smallest threshold.
                    return node;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 生成实例并通知 界面 开始展示
    /// </summary>
    public static Transform ShowView(Read_Data_Node node, Read_Data_Node.Enum_StarOpen_Type type)
    {
        if (type != Read_Data_Node.Enum_StarOpen_Type.开启提示星级 && type != Read_Data_Node.Enum_StarOpen_Type.完成星级)
        {
            UnityEngine.Debug.LogError("V2_UIRoot_StarOpen_View_CS:ShowView() enum type is wrong!~");
            return null;
        }
        if (node == null)
        {
            UnityEngine.Debug.LogError("V2_UIRoot_StarOpen_View_CS:ShowView() object node is null!~");
            return null;
        }
        // Instantiated under GodBLL.ins.objUi. The transform is returned even if the script is
        // missing.
        Transform tfCtrl = ChangeView.ShowView(
            Enum_PrefabName.V2_UIRoot_StarOpen_View.ToString(), Enum_PrefabType.UI_V2, GodBLL.ins.objUi.transform);
        if (tfCtrl != null)
        {
            V2_UIRoot_StarOpen_View_CS script = tfCtrl.GetComponent<V2_UIRoot_StarOpen_View_CS>();
            if (script != null)
            {
                // Loading runs right after instantiation, before this component's Start.
                script.Load_Star_Open_View(node, type);
            }
        }
        return tfCtrl;
    }

    /// <summary>
    /// 检查提示星级开放
    /// </summary>
    public static Transform CheckNoticeView()
    {
        // Once a notice has been requested, further calls return null while the flag is set.
        if (isShowNoticeView)
        {
            return null;
        }
        Transform tfCtrl = null;
        Read_Data_Node node = GetOpenOrNoticeData(Read_Data_Node.Enum_StarOpen_Type.开启提示星级);
        //检查将要开放提示
        if (node != null)
        {
            tfCtrl = ShowView(node, Read_Data_Node.Enum_StarOpen_Type.开启提示星级);
            // Set only when a matching row was found.
            isShowNoticeView = true;
        }
        return tfCtrl;
    }
    /// <summary>
    /// 设置无尽积分倍数
    /// </summary>
    public static void GetEndlessScoreMultiple()
    {
        string strFunctionName = "无尽积分";
        // Rows whose column 3 equals "无尽积分", ordered by numeric id. int.Parse throws if a row's id
        // is not a number.
        var sorted = from pair in GodBLL.publicData.Dic_StarOpen_Data
                     where pair.Value.strStageStarData[3].Equals(strFunctionName)
                     orderby int.Parse(pair.Value.strStageStarData[0]) ascending
                     select pair;
        string strFunId = null;
        // Starts at 1, so the multiple is never below 1. It becomes the largest parsable column-7
        // value among shown rows; for example, shown rows with 2 and 3 give 3.
        int maxScale = 1;
        int scale = 0;
        foreach (var endlessStar in sorted)
        {
            strFunId = endlessStar.Value.strStageStarData[0];
            if (GodBLL.ins.is_StarOpen_Show(strFunId) == 1)
            {
                if (int.TryParse(endlessStar.Value.strStageStarData[7], out scale))
                {
                    maxScale = Mathf.Max(maxScale, scale);
                }
            }
        }
        ConstValue.attrEndlessScoreMultiple = maxScale;
    }
    /// <summary>
    /// 加载 星级通关功能
    /// </summary>
    private void Load_Star_Open_View(Read_Data_Node node, Read_Data_Node.Enum_StarOpen_Type type)
    {
        enumShowType = type;
        read_Data_Node_Curr = node;
        //经过当前关卡  获得的星星总数
        int curr_StarNum = ConstValue.starGetAll;

        // The row id, used for the PlayerPrefs key below.
        ID_Curr = int.Parse(read_Data_Node_Curr.strStageStarData[0]);
        //哪里开启
        string str_Open_ID = read_Data_Node_Curr.strStageStarData[1];
        //几星开启
        string str_XXAll = read_Data_Node_Curr.strStageStarData[2];

        

        // Unparsable start or target values fall back to 9999.
        int int_Open_ID = 0;
        if (!int.TryParse(str_Open_ID, out int_Open_ID))
        {
            int_Open_ID = 9999;
        }

        int int_XXAll = 0;
        if (!int.TryParse(str_XXAll, out int_XXAll))
        {
            int_XXAll = 9999;
        }

        //前一个数  原本星星数
        int before_Star = Mathf.Max(ConstValue.iStarPreviousNum, int_Open_ID);
        //后一个数  最终+星星数
        int realGet = Mathf.Min(curr_StarNum, int_XXAll) - before_Star;

        Show_Stars(int_XXAll - int_Open_ID, curr_StarNum - int_Open_ID, realGet);

        // Both sides subtract int_Open_ID, so this is true only when the current total equals the
        // target exactly.
        Show_Hand(int_XXAll - int_Open_ID == curr_StarNum - int_Open_ID);

        //解锁怪物
        string unLockStr = read_Data_Node_Curr.strStageStarData[6];
        Debug.Log(unLockStr);
        // Column 6 selects the layout: empty or "k" means a function unlock, "999" means a role
        // unlock, and anything else is read as reward item ids.
        if (string.IsNullOrEmpty(unLockStr) || unLockStr.Equals("k"))
        {
            obj_1.SetActive(true);
            obj_2.SetActive(false);
            // The target counts as reached when it is at or below the current total.
            if (int_XXAll <= curr_StarNum)
            {
                isNeedSave = true;
                index_button_text = 0;
                Set_Other_Data_GongNeng("开启功能");
            }
            else
            {
                index_button_text = 1;
                Set_Other_Data_GongNeng("即将开启");
            }
        }
        else if (unLockStr.Equals("999"))
        {
            obj_1.SetActive(true);
            obj_2.SetActive(false);
            if (int_XXAll <= curr_StarNum)
            {
                isNeedSave = true;
                index_button_text = 2;
                Set_Other_Data_JieSuo("恭喜获得");
            }
            else
            {
                index_button_text = 1;
                Set_Other_Data_JieSuo("即将获得");
            }

        }
        //奖励道具解锁
        else
        {
            obj_1.SetActive(false);
            obj_2.SetActive(true);

            if (int_XXAll <= curr_StarNum)
            {
                isNeedSave = true;
                index_button_text = 2;
                Set_Other_Data_JiangLi("恭喜获得");
            }
            else
            {
                index_button_text = 1;
                Set_Other_Data_JiangLi("即将获得");
            }
        }
        Debug.Log(isNeedSave + "   字的索引:" + index_button_text + "  >>>>>>保存>>>>>>" + button_text[index_button_text] + "   ID_Curr: " + ID_Curr);

        //设置保存值
        if (isNeedSave)
        {
            isNeedSave = false;

            // Marks the row as handled under Key_StarOpen_ plus the row id, and saves at once.
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.Key_StarOpen_ + ID_Curr.ToString(), (int)1);
            PlayerPrefs.Save();
        }

        // Rewards are granted here at load time. Click_Go only shows popups for them.
        if (index_button_text == 2)
        {

            if (unLockStr.Equals("999"))
            {
                // For role unlocks, column 7 is the role index. That role becomes the current one
                // and is unlocked.
                RoleData.NSNS_FormType formType = (RoleData.NSNS_FormType)(int.Parse(read_Data_Node_Curr.strStageStarData[7]));
                Debug.Log("修改冲客类型 " + formType);
                GodBLL.formType_NSNS = formType;

                GodBLL.ins.UnlockTheRole(formType);
            }
            else if (ID_5_JiangLi != null && ID_5_JiangLi.Length == 3)
            {
                // Items are granted only when Set_Other_Data_JiangLi parsed exactly three ids.
                for (int i = 0; i < ID_5_JiangLi.Length; i++)
                {
                    GodBLL.ins.JiangLi_DaoJu(ID_5_JiangLi[i], ID_5_JiangLi_num[i], false);
                }
            }
        }
    }

    /// <summary>
    /// 开始展示星星
    /// </summary>
    /// <param name="iStrars">几星别</param>
    /// <param name="lightNum">原本点亮数量</param>
    /// <param name="newStars">实际获得数量</param>
    private void Show_Stars(int iStrars, int lightNum, int newStars)
    {
        //生成实体
        arrStarState = new Struct_StarInfo[iStrars];
        // Nodes sit 82 apart. Five stars start at -164 (-164, -82, 0, 82, 164), and any other
        // count starts at -82, so three stars sit at -82, 0, 82.
        int star_X = -82;
        if (iStrars == 5)
        {
            star_X = -164;
        }
        string str = "V2_StarOpen_Node";
        V2_StarOpen_Node_CS scriptTemp = null;
        for (int i = 0; i < iStrars; i++)
        {
            Transform tfChild = ConstTools.LoadNewPrefab(str, Enum_PrefabType.UI_V2, obj_Stars_Window.transform);
            tfChild.localPosition = new Vector3(star_X + i * 82, 0, 0);
            tfChild.name = str + i;
            scriptTemp = tfChild.GetComponent<V2_StarOpen_Node_CS>();
            arrStarState[i] = new Struct_StarInfo();
            arrStarState[i].script = scriptTemp;

            if (i < lightNum)
            {
                arrStarState[i].enumState = Enum_StarState.Gold;
            }
            else
            {
                arrStarState[i].enumState = Enum_StarState.Black;
            }
        }

        // Walks backwards, so the newly earned stars are the last of the lit ones.
        for (int i = arrStarState.Length - 1; i >= 0; i--)
        {
            if (newStars > 0 && arrStarState[i].enumState == Enum_StarState.Gold)
            {
                newStars--;
                arrStarState[i].enumState = Enum_StarState.Show;
            }
        }
        // Starting at -1 makes the first step show index 0.
        LoadStar(-1);
    }
    private void LoadStar(int index)
    {
        // Called before Show_Stars has built the array, it does nothing.
        if (arrStarState == null)
        {
            return;
        }
        index += 1;
        if (index < arrStarState.Length)
        {
            // Passes LoadStar with the current index so the node can trigger the next one. After
            // the last node, only a completion view shows the shine and then the border after
            // fDelayShowBorder seconds.
            arrStarState[index].script.SetStep(
                (int)arrStarState[index].enumState, LoadStar, index);
        }
        else if (enumShowType == Read_Data_Node.Enum_StarOpen_Type.完成星级)
        {
            objEffectSaoGuang.SetActive(true);
            StartCoroutine(ShowEffectBorder(fDelayShowBorder));
        }
    }
    IEnumerator ShowEffectBorder(float delay)
    {
        yield return new WaitForSeconds(delay);
        objEffectBorder.SetActive(true);
    }
    /// <summary>
    /// 设置  ---------------功能开启
    /// </summary>
    public void Set_Other_Data_GongNeng(string str_tittle)
    {
        // Reads index_button_text, so that index must be set before this is called. Columns 3, 4
        // and 5 supply the name, the description and the icon, and the icon is sized 110x110.
        label_tittle.text = str_tittle;
        label_info_gongneng.text = read_Data_Node_Curr.strStageStarData[3];
        label_info.text = read_Data_Node_Curr.strStageStarData[4];

        //字
        label_button_text.text = button_text[index_button_text];
        sprite_icon_gongneng.spriteName = read_Data_Node_Curr.strStageStarData[5];
        sprite_icon_gongneng.width = 110;
        sprite_icon_gongneng.height = 110;
    }

    /// <summary>
    /// 设置  ---------------冲客解锁
    /// </summary>
    public void Set_Other_Data_JieSuo(string str_tittle)
    {
        label_tittle.text = str_tittle;
        label_button_text.text = button_text[index_button_text];

        label_info_gongneng.text = read_Data_Node_Curr.strStageStarData[3];
        label_info.text = read_Data_Node_Curr.strStageStarData[4];
        // Column 7 is the role row, and arrRoleAttr column 2 gives the sprite, sized 71x110.
        sprite_icon_gongneng.spriteName = PublicData.arrRoleAttr[int.Parse(read_Data_Node_Curr.strStageStarData[7]), 2];
        sprite_icon_gongneng.width = 71;
        sprite_icon_gongneng.height = 110;

    }

    /// <summary>
    /// 设置  -------------发奖
    /// </summary>
    public void Set_Other_Data_JiangLi(string str_tittle)
    {
        label_tittle.text = str_tittle;
        label_button_text.text = button_text[index_button_text];

        // Ids come from column 6 and counts from column 7, both joined by '*', for example "3*5*9"
        // and "100*2*1". If either does not split into three parts, an error is logged and the
        // method returns, leaving ID_5_JiangLi unset.
        string[] str_id = read_Data_Node_Curr.strStageStarData[6].Split(new char[1] { '*' });
        if (str_id != null && str_id.Length != 3)
        {
            Debug.LogError(">奖励道具>>>>>星星开启系统数据错误");
            return;
        }

        string str_numItem = read_Data_Node_Curr.strStageStarData[7];
        string[] str_num = str_numItem.Split(new char[1] { '*' });
        if (str_num != null && str_num.Length != 3)
        {
            Debug.LogError(">>>数量>>>星星开启系统数据错误");
            return;
        }
        ID_5_JiangLi = new int[str_id.Length];
        ID_5_JiangLi_num = new int[str_id.Length];
        for (int i = 0; i < str_id.Length; i++)
        {
            ID_5_JiangLi[i] = int.Parse(str_id[i]);
            sprite_icon[i].spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName(ID_5_JiangLi[i]);
            sprite_icon_bg[i].spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName_bg(ID_5_JiangLi[i]);
            // The second background name is derived from the first one's sprite name.
            sprite_icon_bg2[i].spriteName = GodBLL.ins.LoadIconBg(sprite_icon_bg[i].spriteName);
            label_icon_name[i].text = GodBLL.publicData.Get_JiangLi_DaoJu_Name_CHN(ID_5_JiangLi[i]);
            ID_5_JiangLi_num[i] = int.Parse(str_num[i]);
            label_icon_num[i].text = str_num[i];
        }

    }
    public void Click_Go()
    {
        string str_funtion_name = read_Data_Node_Curr.strStageStarData[3];
        Debug.Log(isNeedSave + " >>>>>>>>>>" + button_text[index_button_text] + "   ID_Curr: " + ID_Curr + " 功能:" + str_funtion_name);

        // Index 1 means not yet reached, and only a completion view then checks for the next
        // notice.
        if (index_button_text == 1)
        {
            if (enumShowType == Read_Data_Node.Enum_StarOpen_Type.完成星级)
            {
                CheckNoticeView();
            }
        }
        else if (index_button_text == 2)
        {
            // Index 2 shows popups for what Load_Star_Open_View already granted, then redraws the
            // anchorRT displays.
            if (str_funtion_name.Equals("解锁冲客"))
            {
                string keyRoleName = PublicData.arrRoleAttr[int.Parse(read_Data_Node_Curr.strStageStarData[7]), (int)PublicData.Enum_RoleAttrIndex.Name];

                PopupLabelBLL.ShowLabel(Vector3.zero, "解锁冲客: " + keyRoleName, Color.green);
            }
            else if (ID_5_JiangLi != null && ID_5_JiangLi.Length == 3)
            {
                for (int i = 0; i < ID_5_JiangLi.Length; i++)
                {
                    PopupLabelBLL.ShowEarnItem(
                        Vector3.zero, GodBLL.publicData.Get_JiangLi_DaoJu_Name_CHN(ID_5_JiangLi[i]),
                        ID_5_JiangLi_num[i].ToString(), GodBLL.publicData.Get_JiangLi_DaoJu_IconName(ID_5_JiangLi[i]));
                }
            }
            if (GodBLL.ins.anchorRT != null)
            {
                GodBLL.ins.anchorRT.DrawGouYu();
                GodBLL.ins.anchorRT.DrawJinBi();
            }
            if (enumShowType == Read_Data_Node.Enum_StarOpen_Type.完成星级)
            {
                CheckNoticeView();
            }
        }
        else if (str_funtion_name.Equals("属性升级") || str_funtion_name.Equals("时间道具升级"))
        {
            GodBLL.ins.Click_Push_ShuXing_View();
        }
        else if (str_funtion_name.Equals(" 免费复活"))
        {
            GodBLL.ins.ShowTeach_SpanPanel(Enum_TeachGroup.UpgradeFreeRevive);
        }
        else if (str_funtion_name.Equals("无尽模式"))
        {
            GodBLL.ins.ShowTeach_SpanPanel(Enum_TeachGroup.SelectEndless);
        }
        // The panel destroys itself in every branch.
        if (gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }
    /// <summary>
    /// Shows the hand pointer only when the target is reached exactly and the function name matches
    /// " 免费复活".
    /// </summary>
    void Show_Hand(bool bFinishStar)
    {
        string functionName = read_Data_Node_Curr.strStageStarData[3];
        if (bFinishStar && functionName.Equals(" 免费复活"))
        {
            objHand.SetActive(true);
        }
    }
}

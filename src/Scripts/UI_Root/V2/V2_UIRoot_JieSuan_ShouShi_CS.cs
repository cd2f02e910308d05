/*
 * Shows the settlement panel for daily-sign or stage rewards. InitData_Sign_Account takes a table
 * with one row per reward: column 0 is the item ID5, column 1 the count, column 2 a 1 when already
 * claimed, and column 3 a 1 when earned this time. Column 3 decides win or fail, which picks the
 * sound and the title colour. Then either only gold and diamonds are granted, or one node is built
 * per row and each earned row is granted and saved. The buttons open another view and destroy this
 * panel, and OnDestroy refreshes the money display.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class V2_UIRoot_JieSuan_ShouShi_CS : MonoBehaviour 
{

    public GameObject obj_RT;

	public GameObject obj_win;
	public GameObject obj_fail;
    public GameObject obj_win_2;

    public GameObject objWindow_1;
	public GameObject objWindow_2;

	public UILabel[] label_jinbi;

    public GameObject[] obj_Key;
    public UISprite spriteFill_sign,spriteFill_sign2; 
  
    private int iJinBi, iZuanShi;
    private int[,] sign_BiaoJi_Node_ToAccount;

	// Use this for initialization
	void Start () 
    {	
	}

    /// <summary>
    /// Runs on every destroy path, including DestroyMyself, so the stage counter call and the money
    /// refresh happen once per panel.
    /// </summary>
    void OnDestroy()
    {
        CountTools.UM_StageStart(-1);
        ConstTools.RefreshMoney();
    }

    //初始化 每日签到/关卡奖励(初始化 取得的道具)
    public void InitData_Sign_Account(int[,] sign_BiaoJi_Node_ToAccount,int iJinBi,int iZuanShi,float iFill)
    {
        // A null table returns before anything is stored. No background, sound or node is created,
        // and no currency is granted.
        if (sign_BiaoJi_Node_ToAccount == null)
        {
            return;
        }

        this.sign_BiaoJi_Node_ToAccount = sign_BiaoJi_Node_ToAccount;
        this.iJinBi = iJinBi;
        this.iZuanShi = iZuanShi;

        int iGetedNum = 0;
        bool isWin = false;
        int length = sign_BiaoJi_Node_ToAccount.GetLength(0);

        spriteFill_sign.fillAmount = iFill;
        spriteFill_sign2.fillAmount = iFill;

        // indexMax ends as the last row whose column 3 is 1, or -1 if there is none. Example:
        // column 3 = {1,1,0,0} gives isWin true and indexMax 1.
        int indexMax = -1;
        for (int i = 0; i < length; i++)
        {
            if (sign_BiaoJi_Node_ToAccount[i, 3] == 1)
            {
                isWin = true;
                indexMax = i;
            }
        }

        // DestroyMyself later closes this background through beijing_1, so it must be assigned
        // here.
        beijing_1 = GodBLL.ins.Load_Public_BackGround(1, transform);
        beijing_1.SetButtonXVisible(false);
        if (isWin)
        {
            SoundManager.PlaySoundBack(Enum_SoundBack.Account_Win, false, true);
            beijing_1.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.粉红色题眉, false);
        }
        else
        {
            SoundManager.PlaySoundBack(Enum_SoundBack.Back_Lost);
            beijing_1.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.灰色题眉, false);
        }

        for (int i = 0; i < length; i++)
        {
            Debug.Log("<" + sign_BiaoJi_Node_ToAccount[i,2] + ">");
            if (sign_BiaoJi_Node_ToAccount[i, 2] == 1)
            {
                iGetedNum++;
            }
            Debug.Log(sign_BiaoJi_Node_ToAccount[i,0].ToString() + "  " + sign_BiaoJi_Node_ToAccount[i, 1].ToString() + "  " + sign_BiaoJi_Node_ToAccount[i, 2].ToString());
        }
        Debug.Log("根据这个数量 计算出每个坐标------------胜利or失败?   " + isWin + " 今天获得的最高档次的道具索引 0 1 2 3  indexMax: " + indexMax);
        Debug.Log("  已经获得过的道具iGetedNum: " + iGetedNum);
        Debug.Log(" 今天的奖励是否全部领取过isGetedToday: " + (iGetedNum >= sign_BiaoJi_Node_ToAccount.GetLength(0)));

        // Takes the currency-only branch when every row was already claimed before this call and
        // the global win flag is set. An empty table also passes, because 0 >= 0.
        if (iGetedNum >= sign_BiaoJi_Node_ToAccount.GetLength(0) && ConstValue.isWinOrFail)
        {
            Debug.Log("胜利 但没道具可拿---只有金币和钻石可以拿----  O(∩_∩)O哈哈~");

            obj_win_2.SetActive(true);
            PiaoZi_jinbi_zuanshi();

            obj_win.SetActive(false);
            obj_fail.SetActive(false);

            label_jinbi[1].text = "获得金币:" + iJinBi;
        }
        else
        {
            // *带 *加载 奖励的道具

            // 计算居中的时候  x坐标的开始值
            float f_PositionXStart = 0;
            float f_XDistance = 140; //间隔

            // Centres the nodes 140 apart around x = 0. Example: length 4 gives x = -210, -70, 70,
            // 210.
            f_PositionXStart = -70 * (length - 1);

            // 这个界面 胜利与否 判断
            obj_win.SetActive(isWin);
            obj_fail.SetActive(!isWin);
            obj_win_2.SetActive(false);

            string strNodePrefabName = "V2_UIRoot_JieSuan_ShouShi_Node";

            // label_jinbi[0] belongs to the win layout, and label_jinbi[1] to the currency-only
            // layout.
            if (isWin)
            {
                label_jinbi[0].text = "获得金币:" + iJinBi;
                PiaoZi_jinbi_zuanshi();

                for (int i = 0; i < length; ++i)
                {
                    Transform t = ConstTools.LoadNewPrefab(strNodePrefabName, Enum_PrefabType.UI_V2, objWindow_1.transform);
                    t.name = strNodePrefabName + "_" + i;
                    t.localPosition = new Vector3(f_PositionXStart + (i * f_XDistance), 0, 0);
                    V2_UIRoot_JieSuan_ShouShi_Node_CS scriptNode = t.GetComponent<V2_UIRoot_JieSuan_ShouShi_Node_CS>();
                    scriptNode.index_order_sign = i;
                    // An earned row is marked claimed in the caller's array, which this class
                    // stores by reference. It is then saved, and its item is added.
                    if (sign_BiaoJi_Node_ToAccount[i, 3] == 1)
                    {
                        scriptNode.Init_Data_Sign_Node_Account(sign_BiaoJi_Node_ToAccount[i, 0], sign_BiaoJi_Node_ToAccount[i, 1], false);

                        sign_BiaoJi_Node_ToAccount[i, 2] = 1;

                        // Each row is stored under its own key with suffix _i, as
                        // "ID5*count*claimed".
                        PlayerPrefs.SetString(Enum_PlayerPrefsKey.Key_PerDay_Sign_DaoJu.ToString() + "_" + i,
                            sign_BiaoJi_Node_ToAccount[i, 0].ToString() + "*" + sign_BiaoJi_Node_ToAccount[i, 1].ToString() + "*" + sign_BiaoJi_Node_ToAccount[i, 2].ToString());//需要保存的信息
                        PlayerPrefs.Save();

                        // 加上奖励 ID5对应的道具数量
                        Enum_ItemID enumItemID = (Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(sign_BiaoJi_Node_ToAccount[i, 0]);

                        Debug.Log("编号:" + i + " 获得道具: " + enumItemID + "  数量: " + sign_BiaoJi_Node_ToAccount[i, 1]);

                        // 钻石 另外算 根据判断!!
                        if (GodBLL.publicData.Is_In_ZuanShi_Enum(enumItemID))
                        {
                            GodBLL.publicData.is_popupLabel = true;
                            GodBLL.publicData.Change_Num_XiaoZuanShi(sign_BiaoJi_Node_ToAccount[i, 1], true);
                        }
                        else
                        {
                            GodBLL.publicData.ChangeItemNum_ShowPopupLabel(enumItemID, sign_BiaoJi_Node_ToAccount[i, 1], true);
                        }

                        // anchorRT can be null, so the currency redraw is skipped in that case.
                        if (GodBLL.ins.anchorRT != null)
                        {
                            GodBLL.ins.anchorRT.DrawJinBi();
                            GodBLL.ins.anchorRT.DrawGouYu();
                        }

                        //加载累计奖励特效
                        GameObject effeObj = ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_PublicBiankuang.ToString(), t);
                        effeObj.transform.localScale = new Vector3(0.6f, 0.6f, 1f);

                        scriptNode.obj_zhedang.SetActive(false);

                    }
                    else
                    {
                        bool isGeted = (sign_BiaoJi_Node_ToAccount[i, 2] == 1) ? true : false;
                        scriptNode.Init_Data_Sign_Node_Account(sign_BiaoJi_Node_ToAccount[i, 0], sign_BiaoJi_Node_ToAccount[i, 1], isGeted);
                        Debug.Log(i + "    " + indexMax);
                        // An unearned row gets the cover only when it lies past the highest earned
                        // index. Example: indexMax 1 covers rows 2 and 3.
                        if (i > indexMax)
                        {
                            scriptNode.obj_zhedang.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                Debug.Log("未获得金币: " + iJinBi + "   未获得钻石: " + iZuanShi);

                // On failure, nodes are built under objWindow_2 with their stored claimed flags,
                // and nothing is granted or saved.
                for (int i = 0; i < sign_BiaoJi_Node_ToAccount.GetLength(0); ++i)
                {
                    Transform t = ConstTools.LoadNewPrefab(strNodePrefabName, Enum_PrefabType.UI_V2, objWindow_2.transform);
                    t.name = strNodePrefabName + "_" + i;
                    t.localPosition = new Vector3(f_PositionXStart + (i * f_XDistance), 0, 0);
                    V2_UIRoot_JieSuan_ShouShi_Node_CS scriptNode = t.GetComponent<V2_UIRoot_JieSuan_ShouShi_Node_CS>();
                    bool isGeted = (sign_BiaoJi_Node_ToAccount[i, 2] == 1) ? true : false;
                    scriptNode.Init_Data_Sign_Node_Account(sign_BiaoJi_Node_ToAccount[i, 0], sign_BiaoJi_Node_ToAccount[i, 1], isGeted);
                }
            }
        }   
    }

    /// <summary>
    /// Adds iJinBi and iZuanShi only when each is positive, then redraws the currency display if
    /// anchorRT exists. It is called only from the win and currency-only branches.
    /// </summary>
    private  void PiaoZi_jinbi_zuanshi()
    {
        //金币
        if (iJinBi > 0)
        {
            GodBLL.publicData.is_popupLabel = true;
            GodBLL.publicData.JinBi_Add(iJinBi);
        }
        //钻石
        if (iZuanShi > 0)
        {
            GodBLL.publicData.Change_Num_XiaoZuanShi(iZuanShi, true);
        }

        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.DrawJinBi();
            GodBLL.ins.anchorRT.DrawGouYu();
        }
    }

    //点击确认
    public void Click_OK()
    {
        ClickClose_Turn_Stage();

    }

    /// <summary>
    /// The panel is destroyed only when the stage-select view was actually shown, meaning a
    /// non-null transform came back.
    /// </summary>
    private void ClickClose_Turn_Stage()
    {
        Transform ts = ChangeView.ShowView(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI);
        if (ts)
        {
            DestroyMyself();
        }
    }

    public void Click_GO()
    {

        Transform ts = GodBLL.ins.Click_Push_ShuXing_View();
        if (ts)
        {
            DestroyMyself();
        }
    }

    V2_UIRoot_BeiJing_CS beijing_1;
    /// <summary>
    /// Closes the background through its Click_X before destroying this object. The same order is
    /// used by both buttons.
    /// </summary>
    private void DestroyMyself()
    {
        if (beijing_1 != null)
        {
            beijing_1.Click_X();
        }

        if (gameObject)
        {
            Destroy(gameObject);
        }
    }
}

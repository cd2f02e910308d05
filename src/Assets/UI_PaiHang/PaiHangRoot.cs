/*
 * Drives a leaderboard screen with three panels (ranking list, points list and rules page), of
 * which the Click handlers keep exactly one active. Start shows the ranking panel, sets the
 * next-hour refresh label and asks PaiHangMgr for data, passing cbRankSelect as the callback. That
 * callback fills the top-three labels and builds row objects for both lists from the manager's
 * cached lists. NewSetData then fills the player's own rank block, adds rule rows and re-lays out
 * the grid. ClickX, or choosing OK on the teaching prompt, closes the screen by destroying the
 * background and this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class PaiHangRoot : MonoBehaviour
{
    #region Members

    [HideInInspector]
    public PaiHangRoot ins;

    public EnterViewType enum_enterView;


    public UIPanel panelClip;
    public UIPanel panelClip_jifen;

    public GameObject objBeiJing;

    public GameObject objParent;
    public GameObject objParentTotal;
    public GameObject objPrefLine;
    public GameObject objPrefabJiFenNode;
    public int ranking;

    public GameObject objParent_LT;
    public GameObject objParent_RT;

    public Struct_PaiMing123[] arrPaiMing;

    public UILabel labelUpdateTime;

    public UIGrid gridPaiHang;
    public UIGrid gridJiFen;

    public UIScrollView scrollJiFen;

    int[] iPeopleUpgrade = new int[] { 1, 4, 7 };//排名升级需要玩家的数量
    /// <summary>
    /// Row layout for ShowIphoneList: the first created row sits at y 335 and each following row is
    /// 123 units lower.
    /// </summary>
    int pos_y = 335;
    int iHeight_OneLine = 123;
    /// <summary>
    /// Upper bound on rows built for the points list; the ranking list has no such cap.
    /// </summary>
    int showMax = 20;
    /// <summary>
    /// Player rank kept for the points view. It stays -1 until NewSetData runs with isView_1 false,
    /// and MingCi_Curr treats any value of 0 or below as not ranked.
    /// </summary>
    int iMingCi = -1;

    public GameObject obj_NoPaiHang;
    public GameObject obj_10;
    public GameObject obj_Mingci;
    public UILabel label_juli_33;
    public UILabel label_mingci;

    public GameObject objPanel;
    public GameObject objPanel_jifen;
    public GameObject objPabel_guize;

    public GameObject View2_ParentLine;
    public GameObject objPaiMing_weijinru;
    public GameObject objPaiMing_10w;
    public GameObject objPaiMing_curr;

    public UILabel label_jifen;
    public UILabel label_paiming;
    public UILabel label_weijin_jf;
    public GameObject obj_guize;
    public GameObject obj_guize_window;

    #endregion

    void aWake()
    {
        ins = this;
    }

    void Start()
    {
        SetCountDown();

        objPanel.SetActive(true);
        objPanel_jifen.SetActive(false);
        objPabel_guize.SetActive(false);

        // Rows are built in cbRankSelect when PaiHangMgr invokes it, not here. Refresh_view1 below
        // only lays out what the grid already holds.
        PaiHangMgr.Singleton().GetData(cbRankSelect);

        Refresh_view1();
    }

    /// <summary>
    /// Shows the next full hour as HH:00, wrapping after 23 and zero-padding single digits. At
    /// 09:45 hh is 10, giving "10:00"; at 23:10 hh is 0, giving "00:00".
    /// </summary>
    private void SetCountDown()
    {
        DateTime local = DateTime.Now;
        int hh = ((local.Hour + 1) % 24);
		
        string strLeft = string.Empty;
        if (hh < 10) {
            strLeft = "0" + hh;
        } else {
            strLeft = hh.ToString();
        }
        labelUpdateTime.text = strLeft + ":00";
    }
    /// <summary>
    /// Raises one entry's iMeterBest by a random percentage of iSpan chosen by tier. Tier 0 draws
    /// 15–30, tier 1 draws 10–20 and tier 2 draws 0–10, because int Random.Range excludes its upper
    /// bound. Example: tier 1, iSpan 250 and a draw of 12 add (int)(2.5 × 12) = 30. Any other tier
    /// logs an error and leaves the entry unchanged.
    /// </summary>
    void UpgradeAI(ref List<MiniPaiHangLine> theLine, int iIndex, int iDangci, int iSpan)
    {
        int iOut = -1;
        switch (iDangci)
        {
            case 0:
                iOut = UnityEngine.Random.Range(15, 31);
                break;
            case 1:
                iOut = UnityEngine.Random.Range(10, 21);
                break;
            case 2:
                iOut = UnityEngine.Random.Range(0, 11);
                break;
            default:
                Debug.LogError("XXXX");
                return;
        }
        theLine[iIndex].iMeterBest += (int)((iSpan / 100f) * iOut);
    }

    #region —— 更新GameObject列表 ——

    /// <summary>
    /// The data argument is not used; both lists are read from PaiHangMgr's cached results. The
    /// ranking list comes first, so its NewSetData call runs before any points rows exist.
    /// </summary>
    void cbRankSelect(object data)
    {
        List<PaiHangMgr.RankDataClient> rankSelectData = PaiHangMgr.Singleton().Data();
        ShowIphoneList(rankSelectData);

        List<PaiHangMgr.RankDataClient> rankSelectTotal = PaiHangMgr.Singleton().DataTotal();
        ShowIphoneListTotal(rankSelectTotal);
    }


    void ShowIphoneListTotal(object rankSelectData)
    {
        // Anything that is not this list type, including null, ends the method with no labels or
        // rows changed.
        List<PaiHangMgr.RankDataClient> data = rankSelectData as List<PaiHangMgr.RankDataClient>;
        if (null == data)
        {
            return;
        }

        int iTotalScore = PaiHangMgr.Singleton().selfTotalScore;
        // A negative total is displayed as 0.
        if (iTotalScore < 0)
        {
            iTotalScore = 0;
        }
        label_jifen.text = iTotalScore.ToString();

        int mc = PaiHangMgr.Singleton().selfPaiMingTotal;
        // A rank of 0 or below means the player is not on the points board, so the rank label is
        // hidden and the not-ranked label shown instead.
        if(mc <= 0)
        {
            label_paiming.gameObject.SetActive(false);
            label_weijin_jf.gameObject.SetActive(true);
        }
        else
        {
            label_paiming.text = mc.ToString();
            label_paiming.gameObject.SetActive(true);
            label_weijin_jf.gameObject.SetActive(false);
        }

        int i = 0;
        int iMax = data.Count;
        // At most showMax (20) rows are built; later entries are not shown.
        if (iMax > showMax)
        {
            iMax = showMax;
        }

        int myIndex = 1;
        for (i = 0; i < iMax; i++)
        {
            GameObject newGo = Instantiate(objPrefabJiFenNode, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            newGo.transform.parent = objParentTotal.transform;
            newGo.transform.localPosition = new Vector3(1, 1, 1);
            newGo.transform.localScale = new Vector3(1, 1, 1);
            // Zero-padded names such as 003 and 012 make text order match index order.
            newGo.name = i.ToString("000");
            //--------------------------------------

            bool same = ConstValue.strPlayerName == data[i].UserName;
            PaiHangLine script = newGo.GetComponent<PaiHangLine>();
            script.indexIcon = data[i].iconIdx;
            script.isShowBg = false;
            script.type = 1;
            
            // The first three rows never get a background. From index 3 on, odd indices do: 3 is
            // shaded, 4 is not, 5 is.
            if (i > 2)
            {
                script.isShowBg = !(0 == i % 2);
            }

            myIndex++;

            newGo.SetActive(true);
            script.Init_phb_node(data[i].paiM.ToString(), data[i].UserName, data[i].Score.ToString(), same);
        }
        if (null != gridJiFen)
        {
            // Flags the grid to reposition its new children.
            gridJiFen.repositionNow = true;
        }
        if (null != scrollJiFen)
        {
            scrollJiFen.UpdatePosition();
            // Refreshes the scroll view, then shifts its content by 213 units on y.
            scrollJiFen.MoveRelative(new Vector3(0, 213));
        }
    }

    /// <summary>
    /// 显示排行捧榜
    /// </summary>
    /// <param name="rankSelectData"></param>
    void ShowIphoneList(object rankSelectData)
    {
        List<PaiHangMgr.RankDataClient> data = rankSelectData as List<PaiHangMgr.RankDataClient>;
        if (null == data)
        {
            return;
        }

        int i = 0;
        int iMax = data.Count;

        int myIndex = 1;
        for (i = 0; i < iMax; i++)
        {
            // Indices 0–2 only fill the fixed top-three labels and get no row object, so
            // arrPaiMing must hold at least three entries whenever the list does.
            if (i >= 0 && i <= 2)
            {
                arrPaiMing[i].labelName.text = data[i].UserName;
                arrPaiMing[i].labelScore.text = data[i].Score.ToString();
                continue;
            }
            GameObject newGo = Instantiate(objPrefLine, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            newGo.name = i.ToString("000");
            newGo.transform.parent = objParent.transform;
            // myIndex counts only created rows, so index 3 sits at y 335, index 4 at 212 and index
            // 5 at 89.
            newGo.transform.localPosition = new Vector3(0, pos_y - ((myIndex - 1) * iHeight_OneLine), 0);
            newGo.transform.localScale = new Vector3(1, 1, 1);

            bool isMe = ConstValue.strPlayerName == data[i].UserName;
            PaiHangLine script = newGo.GetComponent<PaiHangLine>();
            script.indexIcon = data[i].iconIdx;
            script.isShowBg = false;
            if (i > 2)
            {
                script.isShowBg = !(0 == i % 2);
            }

            script.Init_phb_node(data[i].paiM.ToString(), data[i].UserName, data[i].Score.ToString(), isMe);

            newGo.SetActive(true);
            myIndex++;
        }

        // Fills the own-rank block on the ranking panel, using the manager's selfPaiMing as rank
        // and GodBLL.HighMeter as distance.
        NewSetData(PaiHangMgr.Singleton().selfPaiMing, GodBLL.HighMeter, true);
    }
    #endregion

    #region —— 点击返回按钮 ——
    /// <summary>
    /// 点击返回按钮
    /// </summary>
    public void ClickX()
    {
        // SelectStage needs no extra step. EndlessView reopens the footprint popup and clears the
        // footprint record, but only when the footprint was opened. MainMenu reloads the main menu
        // before this screen is destroyed.
        switch (enum_enterView)
        {
            case EnterViewType.SelectStage:
                break;
            case EnterViewType.EndlessView:
                if (Footprint_CS.isOpenFoot)
                {
                    Footprint_CS.Popup().obj.SetActive(true);
                    Footprint_CS.Clear();
                }
                break;
            case EnterViewType.MainMenu:
                GodBLL.ins.LoadMainMenu();
                break;
        }

        if (null != objBeiJing)
        {
            // DestroyImmediate removes the background and this root in the same frame, so nothing
            // on this component should run after the last line.
            DestroyImmediate(objBeiJing);
        }

        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// Returns true only when the one-time upgrade prompt was shown. That needs all of these: the
    /// teaching key is unset, a player name was saved, the current form type is valid and owned,
    /// and its level is 1.
    /// </summary>
    public bool ClickX_Teach()
    {
        string keyTeachUpgradeFensi = Enum_PlayerPrefsKey.KeyTeachUpgradeFensi.ToString();
        if (PlayerPrefs.HasKey(keyTeachUpgradeFensi) == false)
        {
            if (PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyPlayerName.ToString()) == true)//如果玩家选着名字，要开始教学了
            {
                if (GodBLL.formType_NSNS != RoleData.NSNS_FormType.EnumLength && GodBLL.IsHaveChongKe(GodBLL.formType_NSNS) == true)//如果玩家选着名字，要开始教学了
                {
                    // The key is written before the level check, so the prompt is offered at most
                    // once; a player whose level is already above 1 never sees it later either.
                    PlayerPrefs.SetInt(keyTeachUpgradeFensi, 1);

                    int level = GodBLL.NSNS_formData[(int)GodBLL.formType_NSNS].level;
                    if (1 == level)
                    {
                        // Choosing OK runs ClickHuaZhuangjian, which leaves the leaderboard for
                        // the upgrade screen.
                        Transform trans_1 = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "想拿到更高的成绩吗？ 那就赶快提高冲客等级吧", ClickHuaZhuangjian);
                        MessageBox.SetMessageBox(trans_1, MessageBox.Enum_ButtonFlash.None,
                            "确定", "", "UI_anniu_05", "UI_anniu_05_2",
                             "", "");

                        return true;
                    }
                }
            }
       }
        return false;
    }

    void ClickHuaZhuangjian()
    {
        GodBLL.ins.ClearUI();
        GodBLL.ins.isShowLogoView = false;

        Transform transOut = ConstTools.NewPrefab(Enum_PrefabName.HuaZhuangJianRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        // The teaching panel is opened and this screen destroyed only when the upgrade prefab
        // loads. On failure the leaderboard stays and an error is logged, though the UI was
        // already cleared above.
        if (transOut)
        {
            Footprint_CS.Clear();
            GodBLL.ins.ShowTeach_SpanPanel(Enum_TeachGroup.UpgradeFensi);
       

            if (null != objBeiJing)
            {
                DestroyImmediate(objBeiJing);
            }
            DestroyImmediate(gameObject);//销毁排行榜
        }
        else
        {
            Debug.LogError("严重错误");
        }
    }

    #endregion

    #region 设置内容
    /// <summary>
    /// isView_1 true fills the ranking panel's own-rank block; false stores the rank for the points
    /// panel and picks one of three states. Both paths then add rule rows and re-lay out the
    /// ranking grid.
    /// </summary>
    public void NewSetData(int mingci_my, int juli_my, bool isView_1)
    {
        if (isView_1)
        {
            obj_NoPaiHang.SetActive(false);
            // Ranks above 99999 show the over-limit marker and a distance of 0 instead of the
            // number. For example, 123456 hides the rank label, while 57 shows "57" with juli_my
            // as the distance.
            if (mingci_my > 99999)
            {
                obj_10.SetActive(true);
                obj_Mingci.SetActive(false);
                label_juli_33.text = "0米";
            }
            else
            {

                obj_10.SetActive(false);
                label_mingci.text = mingci_my.ToString();
                obj_Mingci.SetActive(true);
                label_juli_33.text = juli_my + "米";
            }
        }
        else
        {
            iMingCi = mingci_my;
            MingCi_Curr();
        }


        // Each call adds another full set of rule rows under obj_guize_window; nothing here
        // removes earlier ones.
        Init_JiFen_GuiZe();
        Refresh_view1();
    }


    /// <summary>
    /// Enables the UIGrid on panelClip's object and repositions its children at once. A missing
    /// UIGrid there would throw.
    /// </summary>
    void Refresh_view1()
    {
        UIGrid obj = panelClip.GetComponent<UIGrid>();
        obj.enabled = true;
        obj.Reposition();
    }

    void Init_JiFen_GuiZe()
    {
        for (int i = 0; i < GodBLL.publicData.list_PaiHangBang_Data.Count; i++)
        {
            Transform newObjTran = ConstTools.LoadNewPrefab_2(obj_guize, obj_guize_window.transform);
            newObjTran.name = obj_guize.transform.name + "_" + i;
            // Rule rows step 112 units down from y 297: row 0 at 297, row 1 at 185, row 2 at 73.
            newObjTran.localPosition = new Vector3(0, 297 - i * 112, 0);
            newObjTran.gameObject.SetActive(true);

            // Each entry's strStageStarData needs at least three items, and they are passed in the
            // order 0, 2, 1.
            newObjTran.GetComponent<PaiHangLine_GuiZe>().Init_PaiHangLine_GuiZe(
                GodBLL.publicData.list_PaiHangBang_Data[i].strStageStarData[0],
                GodBLL.publicData.list_PaiHangBang_Data[i].strStageStarData[2],
                GodBLL.publicData.list_PaiHangBang_Data[i].strStageStarData[1]);
        }
    }



    /// <summary>
    /// Three-way split on iMingCi: 0 or below is not ranked, 100000 or above is beyond the limit,
    /// and anything between shows the current rank. Exactly one of the three objects ends up
    /// active.
    /// </summary>
    void MingCi_Curr()
    {
        if (iMingCi <= 0)
        {
            //未进入排行榜
            PaiHang_Out();
        }
        else if (iMingCi >= 100000)
        {
            //10万名开外
            PaiHang_10W();
        }
        else
        {
            //十万名以接入
            PaiHang_In();
        }
    }

    void PaiHang_Out()
    {
        objPaiMing_weijinru.SetActive(true);
        objPaiMing_10w.SetActive(false);
        objPaiMing_curr.SetActive(false);
    }
    void PaiHang_10W()
    {
        objPaiMing_weijinru.SetActive(false);
        objPaiMing_10w.SetActive(true);
        objPaiMing_curr.SetActive(false);
    }
    void PaiHang_In()
    {
        objPaiMing_weijinru.SetActive(false);
        objPaiMing_10w.SetActive(false);
        objPaiMing_curr.SetActive(true);
    }
    #endregion

    #region 切换积分榜
    /// <summary>
    /// Switches to the points panel and sets its own-rank state from selfPaiMing.
    /// </summary>
    public void Click_JiFenBang()
    {
        objPanel.SetActive(false);
        objPanel_jifen.SetActive(true);
        objPabel_guize.SetActive(false);

        NewSetData(PaiHangMgr.Singleton().selfPaiMing, GodBLL.HighMeter, false);
    }
    #endregion

    #region 切换至规则页面
    public void Click_JiFen_GuiZe()
    {
        objPanel.SetActive(false);
        objPanel_jifen.SetActive(false);
        objPabel_guize.SetActive(true);
    }
    #endregion

    #region 切换积分榜_规则返回排行榜
    /// <summary>
    /// Same result as Click_GuiZe_BackTo_PHB: the ranking panel is shown again and its grid re-laid
    /// out.
    /// </summary>
    public void Click_JiFenBang_BackTo_PHB()
    {
        objPanel.SetActive(true);
        objPanel_jifen.SetActive(false);
        objPabel_guize.SetActive(false);

        Refresh_view1();
    }
    #endregion

    #region 规则返回排行榜
    public void Click_GuiZe_BackTo_PHB()
    {
        objPanel.SetActive(true);
        objPanel_jifen.SetActive(false);
        objPabel_guize.SetActive(false);

        Refresh_view1();
    }
    #endregion

    #region Enumerate

    /// <summary>
    /// EnterViewType 进入排行榜的方式
    /// </summary>
    public enum EnterViewType
    {
        SelectStage = 0,//通过选关界面进入。
        EndlessView = 1,//通过无尽模式进入
        MainMenu = 2    //通过主菜单进入
    }

    #endregion
    /// <summary>
    /// Serializable so the top-three label pairs can be assigned in the Inspector through
    /// arrPaiMing.
    /// </summary>
    [System.Serializable]
    public struct Struct_PaiMing123
    {
        public UILabel labelName;
        public UILabel labelScore;
    }
}

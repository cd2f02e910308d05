/*
 * Runs the main menu screen. Awake switches the 3D role to form mode when a form type is set.
 * Start loads the menu background and resets the global game-state flags. It then decides whether
 * to show the start-game hand, the blocking overlay, the trial popup or the ChongKe guide. Later
 * checks read the active state that earlier ones leave on objForbidOther and objStartGameHand.
 * Button handlers create other views through the prefab helpers, and the ones that replace the
 * menu then call DestroyMenu.
 */
using UnityEngine;
using System.Collections;
using System;
using dradevan;
using dradevan.Tools;
using dradevan.Item;
using System.Text;
using Debug = dradevan.Tools.Debug;

/// <summary>
/// 主菜单界面
/// </summary>
public class V2_UIRoot_MainMenuView_CS : MonoBehaviour
{
    public GameObject objRoot_Parent;
    /// <summary>
    /// Holds the most recently started menu; it is assigned in Start, so it is not yet set while
    /// this object is still in Awake.
    /// </summary>
    public static V2_UIRoot_MainMenuView_CS ins;
    public GameObject objParent_RT;
    public TweenAlpha ta_setting;
    public TweenPosition[] arrTweenPositions;
    public UIWidget uw;
    public GameObject objStartGameHand;
    /// <summary>
    /// 用于关闭其他按钮
    /// </summary>
    public GameObject objForbidOther;
    /// <summary>
    /// 冲客引导
    /// </summary>
    public GameObject objGuideChongke;
    public Role3D theRole;
    private bool isShowList = false;
    public UILabel labDuiHuan;
    /// <summary>
    /// Click_QuDao uses iValueJsq as a mode flag: 0 is idle and 10 is counting. It uses iValueJsq_2
    /// as the click count.
    /// </summary>
    int iValueJsq = 0;
    int iValueJsq_2 = 0;
    /// <summary>
    /// dateTime_1 is the time of the first click in a Click_QuDao run, and ts is the time elapsed
    /// since then.
    /// </summary>
    DateTime dateTime_1;
    DateTime dateTime_2;
    TimeSpan ts;
    public GameObject objButtonAbout;
    public GameObject objButtonMoreGame;
    public GameObject objViewAbout;
    public UILabel labelAboutVersion;
    /// <summary>
    /// 第一次登陆SDK 
    /// </summary>
    private string Key_Login_First_JiangLi_SDK = "Key_Login_First_JiangLi_SDK";

    private void Awake()
    {
        GodBLL.CheckFormType();
        // EnumLength marks that no form type is set, so the role keeps its default type in that
        // case.
        if (GodBLL.formType_NSNS != RoleData.NSNS_FormType.EnumLength)
        {
            theRole.eType3D = Enum_Role3D_Type.E_FORM;
            // Awake is called again by hand after eType3D is changed, so the role sets itself up
            // in form mode.
            theRole.Awake();
        }
    }

    private void Start()
    {
        // The background is parented under objRoot_Parent, so DestroyMenu removes it too. It is
        // placed at (-5000, 5000, 0), far from the menu layout.
        Transform objTmp = ConstTools.LoadNewPrefab("V2_UIRoot_MainMenuBack", Enum_PrefabType.UI_V2, objRoot_Parent.transform);
        objTmp.localPosition = new Vector3(-5000, 5000, 0);

        GodBLL.SetRenderSetting(Enum_RenderSetting.SelectHero);

        ins = this;
        ConstValue.isInGame = false;
        ConstValue.isScreenTouch = true;
        ConstValue.isInStage = false;
        ///为了教学
        InitTeach();
        // This must run after InitTeach, because it only opens the trial view when objForbidOther
        // is inactive.
        InitShiyong();

        ///加载右上角和左上角的脚挂组件
        LoadTop_LR();

        ///初始化一些固定数据
        InitSettingKey();
        // This runs last because it reads both objForbidOther and objStartGameHand, which
        // InitTeach may have activated.
        InitGuideChongke();


        SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);

        ConstTools.RefreshMoney(true);
    }

    /// <summary>
    /// 试用
    /// </summary>
    void InitShiyong()
    {

        // The Xihanan trial is offered only to players without ChongKe, who have reached at least
        // stage index 2, while a TeachBLL instance exists.
        if (!GodBLL.IsHaveChongKe(false))
        {
            if (ConstValue.iStageIndexMax >= 2 && TeachBLL.ins != null)
            {
                if (!objForbidOther.activeSelf)
                {
                    // num starts at 0 and is passed by ref together with the daily limit of 3. The
                    // trial is set and shown only if num is still 0 after the call.
                    int num = 0;
                    int iMaxMin_ShowToday = 3; //每天显示三次
                    Active_Data_Static.ins.GetActive_JiangLi_FormType(RoleData.NSNS_FormType.Xihanan, ref iMaxMin_ShowToday, ref num);
                    if (num == 0)
                    {
                        Active_Data_Static.ins.Set_ShiYong_FormType(RoleData.NSNS_FormType.Xihanan);
                        Active_Data_Static.ins.ShowView_ShiYong();
                    }
                }
            }
        }
    }


    void InitTeach()
    {
        int[] starNum = GetStarNum();
        int num = starNum[0];

        // GetStarNum stores 9 in the first slot when there is no saved star string or when the
        // first saved entry is 0. In that case the start-game hand is shown.
        if (num == 0 || num == 9)
        {
            objStartGameHand.SetActive(true);
        }
        else
        {
            string key_DieBan = Enum_PlayerPrefsKey.KeyTeachOpenFenSi.ToString();
            int state_DieBan = ConstTools.GetPlayerPrefsState(key_DieBan);
            // Until the KeyTeachOpenFenSi state is 1, the overlay blocks the other buttons. The
            // early return also keeps the trial and the guide from appearing.
            if (state_DieBan != 1)
            {
                objForbidOther.SetActive(true);
                return;
            }

            int firstStarNum = starNum[1];
            string str = Enum_PlayerPrefsKey.KeyTeachEnterGameForStage2.ToString();
            int state = ConstTools.GetPlayerPrefsState(str);
            // The JinRuYouXi teach group is shown only once. Its flag is set to 1 right away, so
            // later menu starts skip it.
            if (firstStarNum == 9 && state != 1)
            {
                GodBLL.ins.ShowTeach_SpanPanel(Enum_TeachGroup.JinRuYouXi);
                ConstTools.SetPlayerPrefsState(str, 1);
            }
        }
    }

    void InitGuideChongke()
    {
        // The ChongKe guide stays hidden while any other guidance is visible: the overlay, an
        // active tutorial or the start-game hand.
        if (objForbidOther.activeSelf)
        {
            return;
        }

        if (TeachBLL.ins != null)
        {
            return;
        }

        if (objStartGameHand.activeSelf)
        {
            return;
        }

        var strKey = Enum_PlayerPrefsKey.KeyGuideChongke.ToString();
        int iT = ConstTools.GetPlayerPrefsState(strKey);
        // Click_ChongKe raises this state by one per click, so the guide keeps showing until the
        // state reaches 2.
        if (iT < 2)
        {
            objGuideChongke.SetActive(true);
        }
    }
    /// <summary>
    /// 延迟摧毁 1s
    /// </summary>
    /// <returns></returns>
    IEnumerator DestroyRes()
    {
        // Waits one second before asking Resources to unload assets that are no longer referenced.
        yield return new WaitForSeconds(1);
        Resources.UnloadUnusedAssets();
    }

    public void Refresh_TanHao()
    {
    }
    /// <summary>
    /// 英雄展示
    /// </summary>
    void HeroShow()
    {
    }


    /// <summary>
    /// 加载左上和右上的脚挂和控件
    /// </summary>
    void LoadTop_LR()
    {
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
    }

    /// <summary>
    /// 统计登陆天的数据积累
    /// </summary>
    void LoginDays()
    {
        GodBLL.ins.GetLoginDaysTotal();
        // isTodayBigger is compared against the date saved under KeySavedLoginDayAdd, so the total
        // goes up at most once per calendar day.
        if (ConstTools.isTodayBigger(Enum_PlayerPrefsKey.KeySavedLoginDayAdd.ToString()))
        {
            GodBLL.LoginDaysTotal++;
            Debug.Log("------今天没有累计天数---------累加---: " + GodBLL.LoginDaysTotal);

            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyLoginDaysTotal.ToString(), GodBLL.LoginDaysTotal);
            string str = DateTime.Now.Date.ToShortDateString();
            // Today's short date string is saved as the new reference, and Save writes both keys
            // to disk.
            PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeySavedLoginDayAdd.ToString(), str);
            PlayerPrefs.Save();
        }
    }




    /// <summary>
    /// 摧毁主菜单
    /// </summary>
    void DestroyMenu()
    {
        // Handlers call this only after the next view has been created. Except for the teaching
        // branch of Click_EnterGame, they call it only when creation returned a transform, so a
        // failed load leaves the menu in place.
        DestroyImmediate(objRoot_Parent);
    }


    public void ClickSelectHero()
    {
        Transform view = ConstTools.NewPrefab(Enum_PrefabName.SelectRoleUiRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        if (view)
        {
            // Switches the select-role flow into state 1 before the hero select root is built.
            ConstValue.iSelectRoleState = 1;
            Transform prefabSelect = ConstTools.NewPrefab(Enum_PrefabName.SelectHeroRootNew.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            // The hero select root is moved to (4000, 4000, 0), away from the UI, and its
            // GameObject is handed to InitHero3D.
            prefabSelect.localPosition = new Vector3(4000, 4000, 0);
            GodBLL.SetRenderSetting(Enum_RenderSetting.SelectHero);
            view.GetComponent<SelectRoleUiRoot>().InitHero3D(prefabSelect.gameObject);
            DestroyMenu();
        }
    }

    /// <summary>
    /// 点击进入游戏
    /// </summary>
    public void Click_EnterGame()
    {
        if (TeachBLL.ins != null)
        {
            // Advances the running tutorial, if any, when the player presses enter.
            TeachBLL.ins.NextStep();
        }
        // This reads slot 1 of ConstValue.prefab_StageStar_fenjie, not the array from GetStarNum.
        // A value of 0 or 9 sends the player straight to teaching stage 1 instead of stage select.
        int num = ConstValue.prefab_StageStar_fenjie[1];

        if (num == 0 || num == 9)
        {
            SelectStageRoot.OnEnterTeach_Stage1();
            DestroyMenu();
        }
        else
        {
            Transform objStageSel = ConstTools.NewPrefab(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            if (objStageSel)
            {
                objStageSel.transform.localPosition = new Vector3(1000, 0, 0);
                DestroyMenu();
            }
        }
    }

    /// <summary>
    /// 初始化设置里面的数据
    /// </summary>
    void InitSettingKey()
    {
        // The settings widget starts hidden with its alpha tween stopped, so nothing plays until
        // the first Click_Set_Push.
        uw.alpha = 0;
        ta_setting.enabled = false;
    }

    /// <summary>
    /// 点击弹出设置菜单
    /// </summary>
    public void Click_Set_Push()
    {
        // Each call swaps the from and to values of every tween, so successive clicks alternate
        // between the two directions.
        ReversalTweenValue(arrTweenPositions, true);
    }
    //点击设置完成了
    public void FinishedSetting()
    {

    }

    /// <summary>
    /// 反转tween里面的数据
    /// </summary>
    /// <param name="arr"></param>
    void ReversalTweenValue(TweenPosition[] arr, bool reversal)
    {
        // A null array only skips the position tweens; ta_setting is still reversed below.
        if (arr != null)
        {
            if (reversal)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] != null)
                    {
                        // Each tween is disabled, its ends are swapped and it is reset to the new
                        // from value before it is enabled again. This restarts it cleanly in the
                        // opposite direction.
                        arr[i].enabled = false;
                        Vector3 v3 = arr[i].from;
                        arr[i].from = arr[i].to;
                        arr[i].to = v3;
                        arr[i].ResetToBeginning();
                        arr[i].enabled = true;
                    }

                }
            }
            else
            {
                // Without reversal, the position tweens replay unchanged from their current from
                // value. ta_setting is still reversed.
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] != null)
                    {
                        arr[i].ResetToBeginning();
                        arr[i].enabled = true;
                    }
                }
            }
        }

        if (ta_setting != null)
        {
            ta_setting.enabled = false;
            float fValue = ta_setting.from;
            ta_setting.from = ta_setting.to;
            ta_setting.to = fValue;
            ta_setting.ResetToBeginning();
            ta_setting.enabled = true;
        }

    }


    /// <summary>
    /// 点击设置内部界面
    /// </summary>
    public void Click_Setting()
    {
        Debug.Log("点击进入设置界面----");
        Transform objtmp = ConstTools.NewPrefab("V2_UI_Setting", Enum_PrefabType.UI_V2, Enum_PoolName.UI.ToString());
        // The settings view receives objRoot_Parent in its Init call.
        objtmp.GetComponent<MenuSettingBLL>().Init(objRoot_Parent);
    }


    /// <summary>
    /// 点击进入公告界面
    /// </summary>
    public void Click_GongGao()
    {
        Debug.Log("点击进入公告界面----");
        Transform objtmp = ChangeView.ShowView("V2_UIRoot_GongGao", Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
        if (objtmp)
        {
            // The notice view is filled from Text.arrGongGao, with false as the second Init
            // argument.
            objtmp.GetComponent<UI_GongGao>().Init(Text.arrGongGao, false);
        }
    }


    /// <summary>
    /// 点击兑换码
    /// </summary>
    public void Click_DuiHuanMa()
    {
        bool isChange = false;
        Transform objtmp = ConstTools.NewPrefab("V2_UI_DuiHuaMa", Enum_PrefabType.UI_V2, Enum_PoolName.UI.ToString());
    }
    /// <summary>
    /// 关闭兑换码
    /// </summary>
    public void Click_Close_DuiHuan()
    {
    }

    /// <summary>
    /// 点击商城
    /// </summary>
    public void Click_ShangCheng()
    {
        Transform objtmp = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_Shop_View.ToString(), Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);

    }

    /// <summary>
    /// 点击活动
    /// </summary>
    public void Click_HuoDong()
    {
        Transform objtmp = ChangeView.ShowView(Enum_PrefabName.V2_ActiveModel.ToString(), Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
    }

    /// <summary>
    /// 点击礼包
    /// </summary>
    public void Click_LiBao()
    {
        Transform objtmp = ChangeView.ShowView("V2_UIRoot_LiBao_LieBiao_View", Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
    }
    /// <summary>
    /// 点击抽奖
    /// </summary>
    public void Click_ChouJiang()
    {
        Transform transform = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_ZhuanPan_View.ToString(), Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
    }

    /// <summary>
    /// 点击冲客
    /// </summary>
    public void Click_ChongKe()
    {
        string strKey = Enum_PlayerPrefsKey.KeyGuideChongke.ToString();
        int iT = ConstTools.GetPlayerPrefsState(strKey);
        // Example: state 0 becomes 1 on the first click and 2 on the second, after which
        // InitGuideChongke stops showing the guide. A negative state is first set to 0.
        if (iT < 2)
        {
            if (iT < 0)
            {
                ConstTools.SetPlayerPrefsState(strKey, 0);
            }
            else
            {
                ConstTools.SetPlayerPrefsState(strKey, iT + 1);  //1读中，2读完
            }
        }

        Debug.Log("========冲客Click_ChongKe======");
        // The ChongKe view receives objRoot_Parent, and the menu is destroyed only if that view
        // was created.
        Transform objtmp = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_ChongKeView.ToString(), Enum_PrefabType.UI_V2, null, objRoot_Parent);
        if (objtmp)
        {
            DestroyMenu();
        }
    }
    /// <summary>
    /// 点击领取充值奖励数量
    /// </summary>
    public void ClickLingQuJiangLi()
    {
        if (null == labDuiHuan)
        {
            Debug.LogError("严重错误");
        }
    }
    /// <summary>
    /// 从0进入，有个计数，
    /// 快速点击8次之后将弹出渠道提示，然后清零重来
    /// </summary>
    public void Click_QuDao()
    {
        // Example: clicks at 0 s, 1 s and so on up to 7 s make the eighth click reach count 8 with
        // ts of 7 s, so the channel toast appears and both counters reset.
        if (iValueJsq == 0) //等于0
        {
            dateTime_1 = System.DateTime.Now;
            iValueJsq = 10;
            iValueJsq_2 = 1;

            ts = TimeSpan.Zero;
        }
        else if (iValueJsq == 10)
        {
            dateTime_2 = System.DateTime.Now;
            ts = dateTime_2 - dateTime_1;
            iValueJsq_2++;
        }

        // The toast needs both conditions, so clicks made between 8 and 10 seconds after the first
        // one keep counting but cannot trigger it.
        if (ts.TotalSeconds <= 8 && iValueJsq_2 >= 8)
        {
            Debug.LogError("-------清零------OK------------------弹窗--");
            AndroidManager.Toast_ShowChannel();

            iValueJsq = 0;
            iValueJsq_2 = 0;
        }
        // After 10 seconds the run is abandoned. The click that triggers this does not start a new
        // run; the next one does.
        if (ts.TotalSeconds > 10)
        {
            Debug.LogError("-------清零---未达成条件----");
            iValueJsq = 0;
            iValueJsq_2 = 0;
        }
    }

    /// <summary>
    /// 初始化EGame按钮
    /// </summary>
    void InitEGame()
    {
        // Hides the about and more-game buttons.
        objButtonAbout.SetActive(false);
        objButtonMoreGame.SetActive(false);
    }

    /// <summary>
    /// E游关于界面
    /// </summary>
    public void EGame_ClickAbout()
    {
        objViewAbout.SetActive(true);
    }

    /// <summary>
    /// E游更多游戏下载接口
    /// </summary>
    public void EGame_ClickMoreGame()
    {
        AndroidManager.ins.MoreGame();
    }

    /// <summary>
    /// 关闭E游关于界面
    /// </summary>
    public void EGame_CloseAbout()
    {
        objViewAbout.SetActive(false);
    }

    /// <summary>
    /// 客服
    /// </summary>
    public void Click_KeFu()
    {
        Transform objtmp = ChangeView.ShowView("V2_UI_KeFu", Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
    }



    /// <summary>
    /// 欢乐无尽
    /// </summary>
    public void Click_HuanLeWuJin()
    {
        // iStageIndexMax must be above 0, so players who have not passed the teaching stage get
        // only a message.
        if (ConstValue.iStageIndexMax <= 0)
        {
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "请先完成教学，再进入欢乐无尽模式", null, null);
            return;
        }
        if (AndroidNetSDK.IsLogin())
        {
            GetHappyEndlessData();
        }
        else
        {
            // On Yes, Login starts the SDK login with GetHappyEndlessData as the callback, so the
            // mode opens after a successful login.
            Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "登陆后才能进入欢乐无尽模式，是否登陆？", new MessageBox.ButtonYesEvent1(Login), null);
            MessageBox.SetMessageBox_2(tran, MessageBox.Enum_Word_Type.是, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.右键背景_2);
        }
    }

    void Login()
    {
        // Passes true as the second argument, while the plain LoginSDK call passes false.
        AndroidNetSDK.Step01_Login(new AndroidNetSDK.LoginCallback(GetHappyEndlessData), true);
    }

    void GetHappyEndlessData()
    {
        // Runs the first-login reward check first. Enter_HappyEndless is registered as the refresh
        // delegate before the 1007 data request is made.
        CallBackLogin();
        NetEvent.AddDelegate_RefreshData(new NetEvent.RefreshData(Enter_HappyEndless));
        NetEvent.Action1007_HappyEndlessData(true, true);
    }

    void Enter_HappyEndless()
    {
        // The menu is destroyed only if the HuanLeWuJin view was created.
        Transform tran = ConstTools.NewPrefab("HuanLeWuJin_View", Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (tran)
        {
            DestroyMenu();
        }
    }

    /// <summary>
    /// 调用SDK登陆
    /// </summary>
    public void LoginSDK()
    {
        Debug.LogError("点击 登陆----LoginSDK");
        // The login callback here is CallBackLogin alone, so no mode is entered afterward.
        AndroidNetSDK.Step01_Login(new AndroidNetSDK.LoginCallback(CallBackLogin), false);
    }
    /// <summary>
    /// 调用SDk之后的回调函数、奖励第一次登陆玩家
    /// </summary>
    public void CallBackLogin()
    {
        // 奖励第一次登陆玩家==SDK
        bool state = PlayerPrefs.HasKey(Key_Login_First_JiangLi_SDK);
        // The mere presence of the key marks the reward as granted, so 100 xiaozuanshi are given
        // at most once per PlayerPrefs store. Later calls only log.
        if (!state)
        {
            int iSave = 0;
            GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, 100, true, ref iSave);
            // The currency display is redrawn only when anchorRT is assigned.
            if (GodBLL.ins.anchorRT)
            {
                GodBLL.ins.anchorRT.DrawGouYu();
            }
            PlayerPrefs.SetString(Key_Login_First_JiangLi_SDK, Key_Login_First_JiangLi_SDK);
            PlayerPrefs.Save();
        }

        // The logged state is true when the reward had already been granted before this call.
        Debug.Log("----奖励100钻石----CallBackLogin----------" + state);
    }

    /// <summary>
    /// 返回的是完整不完整，有：1，无：0；----星星数  1，   无：0---星星数
    /// </summary>
    /// <returns></returns>
    int[] GetStarNum()
    {
        // Returns five star counts, one per saved stage entry. The saved string is also cached in
        // ConstValue.prefab_StageStar.
        int[] xingxingArr = new int[5];
        string strTmp = Enum_PlayerPrefsKey.KeyStageStarSave.ToString();
        if (PlayerPrefs.HasKey(strTmp))
        {
            ConstValue.prefab_StageStar = PlayerPrefs.GetString(strTmp);
            // Entries are separated by ',' and each one must contain '*' followed by an integer.
            // The integer is the star count, and a missing part makes the parse throw.
            string[] objStageStarArr = ConstValue.prefab_StageStar.Split(new char[] { ',' });
            for (int i = 0; i < 5 && i < objStageStarArr.Length; i++)
            {
                string[] objStar = objStageStarArr[i].Split(new char[] { '*' });
                xingxingArr[i] = int.Parse(objStar[1]);
            }
            // Slots beyond the number of saved entries are left at 0.
            for (int j = objStageStarArr.Length; j < 5; j++)
            {
                xingxingArr[j] = 0;
            }
            // A zero first entry becomes 9. Example: "a*0,b*2" gives [9, 2, 0, 0, 0], while "a*3"
            // gives [3, 0, 0, 0, 0].
            if (xingxingArr[0] == 0)
            {
                xingxingArr[0] = 9;
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                xingxingArr[i] = 0;
            }
            // Without a saved string, the result is [9, 0, 0, 0, 0], which makes InitTeach show
            // the start-game hand.
            xingxingArr[0] = 9;
        }
        return xingxingArr;
    }
}

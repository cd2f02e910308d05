/*
 * Runs the main menu screen. Awake and Start set up the role preview, global menu flags, the login
 * prompt, the activity icons, the rank display and a repeating hero animation; after that the
 * class only responds to button clicks. Most navigation handlers spawn a new UI root prefab and
 * call DestroyMenu only when the spawn returns a transform, so a failed load leaves the menu in
 * place. State shared with the rest of the game lives in static ConstValue, GodBLL and
 * SoundManager fields and in PlayerPrefs keys. The settings toggles and quality buttons write
 * straight into those static fields.
 */
using UnityEngine;
using System;
using System.Collections;
using PathologicalGames;
using dradevan.Tools;
using dradevan.Item;
using Debug = dradevan.Tools.Debug;

public class MainMenuBLL : MonoBehaviour
{
    public GameObject objRoot_Parent;

    /// <summary>
    /// Assigned in Start rather than Awake, so it holds whichever menu instance started most
    /// recently.
    /// </summary>
    public static MainMenuBLL ins;

    public GameObject objParent;
    public GameObject objParentThis;
    public GameObject objParentDanMu;

    private GameObject objHeroRoot;

    private GameObject objPanelHero;

    public GameObject objAct;

    public TranslatePostion tp;

    public GameObject objOtherParent;

    public GameObject objParent_LT;
    public GameObject objParent_RT;
    public GameObject objTop;

    public GameObject act_libao;
    public GameObject[] act_huodong;
    public GameObject act_HuanLe;
    public GameObject objLeftParent;
    public GameObject objGongGao_huodong;

    public GameObject objParent_BUTTOM;

    public GameObject objUI;

    public GameObject objDuiHuan;

    public GameObject objMusic;
    public GameObject objEffect;

    public GameObject objPhone1;
    public GameObject objPhone2;
    public GameObject objPhone3;

    public GameObject objLogo;
    public GameObject objLogin;         // 由于返回过倦，游戏大厅需要重新实例化一个，所以这里不能写Static
    public UISprite spriteLogin;

    public GameObject objTitle;

    public GameObject objKeyEnter;

    public bool isInitSetting;
    private int iSetting;

    /// <summary>
    /// Guards Init so that its one-time work (menu music, login-day count, activity icons, rank
    /// display) runs once per instance.
    /// </summary>
    bool isInit;

    [HideInInspector]
    public Role3D heroRoot_3D;

    /// <summary>
    /// Y positions of the activity icon slots, top to bottom. ShowButtons_Activity picks an entry
    /// by slot index, so slot 0 is y = -409.
    /// </summary>
    private int[] pos_yy = new int[] {-409, -574, -728};

    /// <summary>
    /// PlayerPrefs key whose mere presence marks the first-login diamond reward as granted. The
    /// stored value is the key string itself.
    /// </summary>
    private string Key_Login_First_JiangLi_SDK = "Key_Login_First_JiangLi_SDK";

    public UISprite spriteRole;

    public Role3D theRole;

    public UILabel Label_mingci;         // 排名
    public GameObject obj_NoPaiHang;     // 尚未开发排行界面，没有排名

    public GameObject obj_10W;           // 排名超过 10万
    public GameObject[] obj_TanHao;    // 叹号1: 任务    叹号2: 成就      叹号3: 道具

    public Transform transBackEffectParent;

    void Awake ()
    {
        // Hides the About and More Games buttons before any other setup.
        InitEGame();

        GodBLL.ins.ShowPush();

        GodBLL.CheckFormType();

        // Any form type other than EnumLength switches the preview role to E_FORM. Its Awake is
        // then called again by hand so it rebuilds under that type.
        if(GodBLL.formType_NSNS != RoleData.NSNS_FormType.EnumLength)
        {
            theRole.eType3D = Enum_Role3D_Type.E_FORM;
            theRole.Awake();
        }
    }

    void Start ()
    {
        ins = this;

        // Resets the global flags to the menu state: not in game, not in a stage, and screen touch
        // enabled.
        ConstValue.isInGame = false;
        ConstValue.isScreenTouch = true;
        ConstValue.isInStage = false;

        InitShiyong();

        objUI = GameObject.Find("UI").gameObject;
        Init();

        LoadTop_LR();

        ConstValue.isMenuEnterLess = false;
        // Starts a coroutine that waits 0.3 s before attaching the icon effects, so Init has
        // already decided which activity icons are visible.
        StartCoroutine(LoadMainMenuAnimation());

        GodBLL.SetRenderSetting(Enum_RenderSetting.SelectHero);

        // 英雄动作表情切换
        float fFirst = 9f;
        float fInvoke = 9f;
        // Calls HeroShow by name every 9 s, with the first call after 9 s. Renaming HeroShow stops
        // the calls without any compile error.
        InvokeRepeating("HeroShow", fFirst, fInvoke);

        Refresh_TanHao();

        // Starts the hidden tap counter used by Click_QuDao from its idle state.
        iValueJsq = 0;      // 连击点击计算值

        bool bIsLogin = AndroidNetSDK.IsLogin();
        bool bHaskKey = PlayerPrefs.HasKey(Key_Login_First_JiangLi_SDK);

        // 已登陆 或 没有SDK, 不提示登陆
        if(bIsLogin || !AndroidManager.isHaveNetSDK)
        {
            objLogin.SetActive(false);
        }
        else
        {
            spriteLogin.spriteName = bHaskKey ? "dlBase" : "dl";
        }
        Debug.LogError("登陆图标----isLoginUser: " + bIsLogin + "    isHaveKey: " + bHaskKey);
    }

    void InitShiyong()
    {
        // Runs only when IsHaveChongKe(false) is false and at least one stage has been cleared.
        // The two ref values start at 3 and 0 and are overwritten by the query for the Xihanan
        // form.
        if(!GodBLL.IsHaveChongKe(false) && ConstValue.iStageIndexMax >= 1)
        {
            int iJixu = 0;
            int iJiangli = 3;
            Active_Data_Static.ins.GetActive_JiangLi_FormType(RoleData.NSNS_FormType.Xihanan, ref iJiangli, ref iJixu);

            // An iJixu of 0 after the query makes Xihanan the trial form and opens the trial view.
            if(iJixu == 0)
            {
                Active_Data_Static.ins.Set_ShiYong_FormType(RoleData.NSNS_FormType.Xihanan);

                Active_Data_Static.ins.ShowView_ShiYong();
            }
        }
    }

	/// <summary>
	/// Waits one second before unloading unused assets, so objects destroyed this frame have been
	/// released first.
	/// </summary>
	IEnumerator DestroyRes ()
    {
        yield return new WaitForSeconds(1f);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Public so other views can refresh the red dots. obj_TanHao needs at least three elements.
    /// </summary>
    public void Refresh_TanHao()
    {
        obj_TanHao[0].SetActive(GodBLL.publicData.IsTanHao_RenWu());     // 任务小红点
        obj_TanHao[1].SetActive(GodBLL.publicData.IsTanHao_ChengJiu());          // 成就小红点
        obj_TanHao[2].SetActive(GodBLL.publicData.IsTanHao_DaoJu());      // 道具小红点
    }
    void HeroShow()
    {
        theRole.ChangeRoleAction();
    }

    void LoadTop_LR()
    {
        // Passes no parent for the top-left anchor and puts the coin/gouyu display under
        // objParent_RT.
        GodBLL.ins.LoadTop_LR(
            null, AnchorLT2.Enum_LT_TYPE.None,                       // 左上 （无）
            objParent_RT.transform, AnchorRT2.Enum_RT_TYPE.JinBi_GouYu            // 右上
            );
    }

    public void StartShowTitle()
    {
    }

    void Init()
    {
        if(isInit)
        {
            return;
        }
        isInit = true;

        ConstValue.iMainMenu = 2;

        if(SoundManager.ins != null)
        {
            SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);
        }

        // Row 2 of str_changeRole, indexed by the current role type cast to int, gives the sprite
        // name.
        spriteRole.spriteName = ConstValue.str_changeRole[2, (int)GodBLL.roleType_NSNS];
        spriteRole.MakePixelPerfect();

        LoginDays();

        ShowButtons_Activity();

        // The rank uses one of three displays. 0 or below shows the no-rank object; 100000 or
        // above shows the 10W marker; anything else is printed, so 2345 shows "2345". Each branch
        // hides the other two objects.
        int iPos = PaiHangMgr.Singleton().selfPaiMing;

        if(iPos <= 0)           // 没有显示排行界面
        {
            obj_NoPaiHang.SetActive(true);
            
            Label_mingci.gameObject.SetActive(false);
            obj_10W.SetActive(false);
        }
        else if(iPos >= 100000)           // 排名超过10万
        {
            obj_10W.SetActive(true);
            
            Label_mingci.gameObject.SetActive(false);
            obj_NoPaiHang.SetActive(false);
        }
        else
        {
            obj_NoPaiHang.SetActive(false);
            obj_10W.SetActive(false);
            Label_mingci.gameObject.SetActive(true);

            Label_mingci.text = iPos.ToString();
        }
    }

    // 登陆天数统计
    void LoginDays()
    {
        // Loads the stored total first, so the increment below starts from the saved count.
        GodBLL.ins.GetLoginDaysTotal();

        // The total is incremented at most once per calendar day. The count and today's short date
        // string are saved together, and isTodayBigger reads that date key on the next launch.
        if(ConstTools.isTodayBigger(Enum_PlayerPrefsKey.KeySavedLoginDayAdd.ToString()))
        {
            GodBLL.LoginDaysTotal ++;
            Debug.Log("------今天没有累计天数---------累加---: " + GodBLL.LoginDaysTotal);

            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyLoginDaysTotal.ToString(), GodBLL.LoginDaysTotal);

            string strDate = System.DateTime.Now.Date.ToShortDateString();
            PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeySavedLoginDayAdd.ToString(), strDate);

            PlayerPrefs.Save();
        }
    }


    // 1. 显示活动图标
    void ShowButtons_Activity()
    {
        // Hides all icons first and then re-enables them from current activity data, so a second
        // call leaves no stale icon visible.
        objGongGao_huodong.SetActive(false);
        // 活动图标
        act_huodong[0].SetActive(false);
        act_huodong[1].SetActive(false);

        // Maps each act_huodong icon to a slot in pos_yy, and -1 means the icon is not moved.
        // Given the loop below, act_huodong needs at least two and at most three elements.
        int[] iPos = new int[3] {-1, -1, -1};

        // 活动  “购买”
        if(Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_105))
        {
            act_huodong[0].SetActive(true);
            iPos[0] = 0;
        }

        // 活动  “活动”
        if( 
            Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_103)                  // 金币
            || Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_104)               // 体力
            || Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_107)               // 首冲
          )
        {
            act_huodong[1].SetActive(true);
            // The second icon moves down one slot when the first icon is shown. With both shown
            // they sit at y -409 and -574; with only the second, it takes -409.
            if(iPos[0] == 0)        // 如果购买有图标
            {
                iPos[1] = 1;        
            }
            else
            {
                iPos[1] = 0;
            }
        }
        // With activity 106, the effect goes on the HuanLe button at 0.8 scale. Otherwise the same
        // effect is attached under objKeyEnter's child "Key 1".
        if(Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_106))
        {
            act_HuanLe.SetActive (true);

            GameObject objEff = ConstTools.NewPrefab_Effect (Enum_Effect_DanMu_UI.Eff_UI_GameBegining.ToString (), act_HuanLe.transform);
            objEff.transform.localScale = new Vector3 (0.8f, 0.8f, 1F);
        }
        else
        {
            act_HuanLe.SetActive (false);

            ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_GameBegining.ToString(), objKeyEnter.transform.FindChild("Key 1"));
        }

        // ──────────位置切换──────────

        for (int i = 0; i < act_huodong.Length; i++)
        {
            if (act_huodong [i].activeSelf && iPos [i] >= 0)
            {
                act_huodong [i].transform.localPosition = new Vector3 (-85F, pos_yy [iPos [i]], 0F);
            }
        }

        // 公告
        if(Active_Data_Static.ins.IsHaveActivity_Data_InList())
        {
            objGongGao_huodong.SetActive(true);
        }
    }

    IEnumerator LoadMainMenuAnimation()
    {
        yield return new WaitForSeconds(0.3F);

        // The libao effect is always attached; the libao2 effects go only on activity icons that
        // are visible by now.
        GameObject objEff = ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_libao.ToString() + "_Back", act_libao.transform);

        if(act_huodong[0].activeSelf)
        {
            ConstTools.NewPrefab_Effect("Eff_UI_libao2", act_huodong[0].transform);
        }

        if(act_huodong[1].activeSelf)
        {
            ConstTools.NewPrefab_Effect("Eff_UI_libao2", act_huodong[1].transform);
        }
    }

    IEnumerator LoadViewLogin(float delay)
    {
        // 等三帧    保证当前类已经完成
        yield return 1;
        yield return 1;
        yield return 1;

        yield return new WaitForSeconds(delay);

        if(TeachBLL.ins != null)
        {
            yield break;
        }
    }

    IEnumerator ShowTitle(float d)
    {
        yield return new WaitForSeconds(d);
        // The null check also covers objTitle having been destroyed during the delay.
        if(objTitle != null)
        {
            objTitle.SetActive(true);
        }
    }

    public void Hide_Show_MainMenuPart(bool b)
    {
        if(b)
        {
            StartShowTitle();
        }
        else
        {
            // Hides the title when the menu parts are hidden.
            objTitle.SetActive(false);
        }
    }

    public void InitSetting()
    {
        isInitSetting = true;

        // Syncs both indicators with the current SoundManager flags before the quality buttons are
        // set.
        objMusic.SetActive(SoundManager.soundOn);
        objEffect.SetActive(SoundManager.soundEffect);

        // Any quality other than Low or Medium selects the High button.
        if(GodBLL.quality == Enum_Quality.Low)
        {
            ClickPhone1();
        }
        else if(GodBLL.quality == Enum_Quality.Medium)
        {
            ClickPhone2();
        }
        else
        {
            ClickPhone3();
        }
    }

    void DestroyMenu()
    {
        // Destroys the whole menu root at once. Callers spawn the replacement view first.
        DestroyImmediate(objRoot_Parent);
    }

    // =====================================按钮事件===============================================

    public void ClickSelectHero()
    {
        Transform tranRole = ConstTools.NewPrefab (Enum_PrefabName.SelectRoleUiRoot.ToString (), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        if (tranRole)
        {
            ConstValue.iSelectRoleState = 1;
            // The 3D hero root is placed at (4000, 4000), far from the UI origin. iSelectRoleState
            // is set to 1 before InitHero3D is called.
            Transform tranHero3D = ConstTools.NewPrefab (Enum_PrefabName.SelectHeroRootNew.ToString (), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            tranHero3D.localPosition = new Vector3(4000, 4000, 0);

            GodBLL.SetRenderSetting(Enum_RenderSetting.SelectHero);

            tranRole.GetComponent<SelectRoleUiRoot>().InitHero3D(tranHero3D.gameObject);

            DestroyMenu();
        }
    }

    public void ClickStage_EnterGame()
    {
        // Advances the tutorial before the spawn, so the step moves on even if the stage-select
        // prefab fails to load.
        if (TeachBLL.ins != null )
        {
            TeachBLL.ins.NextStep();
        }

        Transform tran = ConstTools.NewPrefab (Enum_PrefabName.NSNS109_SelectStageRoot.ToString (), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        
        if (tran)
        {
            DestroyMenu();
        }
    }

    public void OnEnterGame()
    {
        
    }

    void ExitGame()
    {
        Debug.Log("ExitGame");
    }

    public void ClicPaiHangBang()
    {
        bool b = true;
        if(b)
        {
            string strPath = "PaiHangUiRoot";

            Transform tran = ConstTools.NewPrefab (strPath, Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

            if (tran)
            {
                // Tags the ranking view as entered from the main menu before the menu is
                // destroyed.
                PaiHangRoot pai = tran.GetComponent<PaiHangRoot>();
                pai.enum_enterView = PaiHangRoot.EnterViewType.MainMenu;

                DestroyMenu();
            }
        }
        else
        {
            // 判断是否达到击败第四关
            string strType = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
            if(ConstTools.GetPlayerPrefsState(strType) != 2)
            {
                Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "要先通过第四关哟亲~~", null, null);

                MessageBox.SetMessageBox(tran, MessageBox.Enum_ButtonFlash.None, "返回", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty); 
            }
            else
            {
                Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "您尚未完成游戏\n没有您的排名\n是否现在进入", ClickWuJi, null);

                MessageBox.SetMessageBox(tran, MessageBox.Enum_ButtonFlash.None, "进入", "取消", "UI_anniu_05", "UI_anniu_05_2", 
                                                                                                            "UI_anniu_05", "UI_anniu_05_2"); 
            }
        }
    }

    public void ClickDuiHuanMa11()
    {
        objDuiHuan.SetActive(true); 
        Debug.Log("兑换码  界面");
    }

    public void ClickGongGao()
    {
        Transform tran = ChangeView.ShowView("V2_HuoDong_View_UiRoot", Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform, null, null);
    }

    public void ClickSetting()
    {
        // Opens settings under objOtherParent without destroying the menu.
        Transform tran = ConstTools.LoadNewPrefab("UI_Setting", Enum_PrefabType.UI, objOtherParent.transform);
    }

    public void ClickMusic()
    {
        // Flips the global music flag, mirrors it on the indicator, and calls PlaySoundBack for
        // the menu track on every toggle.
        SoundManager.soundOn = !SoundManager.soundOn;
        objMusic.SetActive(SoundManager.soundOn);

        SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);
    }
    public void ClickEffect()
    {
        SoundManager.soundEffect = !SoundManager.soundEffect;
        objEffect.SetActive(SoundManager.soundEffect);
    }

    /// <summary>
    /// ClickPhone1 to ClickPhone3 form a radio group. Clicking the already-active button returns
    /// early, so quality is not reassigned. Otherwise one indicator is shown, the other two are
    /// hidden, and GodBLL.quality is set.
    /// </summary>
    public void ClickPhone1()
    {
        if(objPhone1.activeSelf)
        {
            return;
        }
        objPhone1.SetActive(true);
        objPhone2.SetActive(false);
        objPhone3.SetActive(false);

        GodBLL.quality = Enum_Quality.Low;
    }

    public void ClickPhone2()
    {
        if(objPhone2.activeSelf)
        {
            return;
        }
        objPhone2.SetActive(true);
        objPhone1.SetActive(false);
        objPhone3.SetActive(false);

        GodBLL.quality = Enum_Quality.Medium;
    }

    public void ClickPhone3()
    {
        if(objPhone3.activeSelf)
        {
            return;
        }
        objPhone3.SetActive(true);
        objPhone1.SetActive(false);
        objPhone2.SetActive(false);

        GodBLL.quality = Enum_Quality.High;
    }

    /// <summary>
    /// Moves iSetting from 1 to 2 or from 3 to 4. Any other value is left as is.
    /// </summary>
    public void FinishedSetting()
    {
        if(iSetting == 1)
        {
            iSetting = 2;
        }
        else if(iSetting == 3)
        {
            iSetting = 4;
        }

        Debug.Log("FinishedSetting iSetting : " + iSetting);
    }

    public void ClickChengJiu()
    {
        Transform tran = ConstTools.NewPrefab(Enum_PrefabName.ChengJiuUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        
        if (tran)
        {
            // Starts the gift push for the 成就 view before the menu is destroyed.
            GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.成就);
            DestroyMenu();
        }
    }
    public void ClickZhuangBei()
    {
        // The equipment view loads under objOtherParent, and the menu stays alive behind it.
        Transform tran = ConstTools.LoadNewPrefab(Enum_PrefabName.WeaponRoot_New_2.ToString(), Enum_PrefabType.UI, objOtherParent.transform);

        if (tran)
        {
            ConstValue.iZhuangBeiState = 6;
        }
    }

    public void ClickCloseDuiHuan()
    {
        objDuiHuan.GetComponent<TranslatePostion>().ClickClose();
    }

    public void ClickDuiHuanMa()
    {
        bool b = false;
        if(b)
        {
            ClickCloseDuiHuan();

            Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换成功", null, null);

            MessageBox.SetMessageBox(tran, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty); 
        }
        else
        {
            Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换码错误\n请重新输入", null, null);

            MessageBox.SetMessageBox(tran, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty); 
        }
        
    }

    public void ClickLiBaoShangCheng()
    {
        Transform tran = ConstTools.NewPrefab(Enum_PrefabName.ShangCheng_Big_UIRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        
        if (tran)
        {
            DestroyMenu();
        }
    }

    public void ClickDaoJu()
    {
        Transform tran = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_33_LieBiao.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        
        if (tran)
        {
            // Sets the item view's entry mode before the menu is destroyed.
            DaoJuUiRoot.typeEnter = DaoJuUiRoot.EnumTypeEnter.DaoJu_ShengJi;
            DestroyMenu();
        }
    }

    public void ClickLiBao_TuHao()          // 土豪礼包. 在 “GodBLL” 中 ShowPush()内调用
    {
        GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.礼包);
    }
    public void ClickJueSe()
    {
        Transform tran = ConstTools.NewPrefab(Enum_PrefabName.HuaZhuangJianRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        if (tran)
        {
            DestroyMenu();
        }

        // The tutorial advances after the menu may already be destroyed, and it runs whether or
        // not the spawn succeeded.
        if(TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }

    public void ClickActive()       // 活动
    {
        Transform tran = ConstTools.NewPrefab(Enum_PrefabName.V2_ActiveModel.ToString(), Enum_PrefabType.UI_V2, Enum_PoolName.UI.ToString());

        if (tran)
        {
            DestroyMenu();
        }
    }

    /// <summary>
    /// Loads BigLoadingRoot from Resources and spawns it in the God pool. It sets endless mode and
    /// disables screen touch before destroying the menu. If the load fails, nothing changes.
    /// </summary>
    public void ClickWuJi()
    {
        Debug.Log("=====跳过====ClickWuJi====无尽前的选择道具界面=====");

        string strPath = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);

        GameObject obj = Resources.Load(strPath) as GameObject;

        if(obj)
        {
            Transform tran = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(obj.transform);

            ConstValue.isEndless = true;
            ConstValue.isScreenTouch = false;
            

            DestroyMenu();
        }
    }

    public void ClickMissionView()       // 任务 
    {
        Transform tran = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_MissionView.ToString(), Enum_PrefabType.UI_V2, null, null, null);
        tran.localPosition = new Vector3(-5000, 5000, 0);           // 解决第三界面第一次进入位置不对的情况
    }

    public void ClickLingQuJiangLi()
    {
        if(null == labDuiHuan)
        {
            Debug.LogError("严重错误");
        }
    }

    public UILabel labDuiHuan;

    int n = 0;
    public void TempClickBuff()
    {
        n++;
    }

    /// <summary>
    /// Hidden tap sequence. The first tap records the start time and a count of 1, and each later
    /// tap updates the elapsed time and the count. Taps at 0, 1, …, 7 s reach a count of 8 at 7 s,
    /// which shows the channel toast and resets. Once more than 10 s have passed the counter
    /// resets, so the next tap starts over.
    /// </summary>
    public void Click_QuDao()
    {
        if(iValueJsq == 0)
        {
            dateTime_1 = DateTime.Now;
            iValueJsq = 10;
            iValueJsq_2 = 1;
            ts = TimeSpan.Zero;
        }
        else if(iValueJsq == 10)
        {
            dateTime_2 = DateTime.Now;
            ts = dateTime_2 - dateTime_1;
            iValueJsq_2 ++;
        }

        // Checked before the 10 s reset, so a success at exactly 8 s still counts.
        if(ts.TotalSeconds <= 8 && iValueJsq_2 >= 8)
        {
            Debug.LogError("-------清零------OK------------------弹窗--");
            AndroidManager.Toast_ShowChannel();
            iValueJsq = 0;
            iValueJsq_2 = 0;
        }

        if(ts.TotalSeconds > 10)
        {
            Debug.LogError("-------清零---未达成条件----");
            iValueJsq = 0;
            iValueJsq_2 = 0;
        }
    }

    /// <summary>
    /// Start and latest tap times for Click_QuDao. ts is their difference, and it is zeroed only
    /// when a new sequence starts.
    /// </summary>
    DateTime dateTime_1;
    DateTime dateTime_2;
    TimeSpan ts;

    /// <summary>
    /// iValueJsq is 0 when idle and 10 while a sequence runs. iValueJsq_2 counts taps in the
    /// current sequence.
    /// </summary>
    int iValueJsq;
    int iValueJsq_2;

    // EGame 界面
    public GameObject objButtonAbout;               // 关于按钮
    public GameObject objButtonMoreGame;            // 更多应用

    public GameObject objViewAbout;                 // 界面

    public UILabel labelAboutVersion;

    void InitEGame()
    {
        objButtonAbout.SetActive(false);

        objButtonMoreGame.SetActive(false);
    }

    public void EGame_ClickAbout()
    {
        objViewAbout.SetActive(true);
    }

    // 应用推荐
    public void EGame_ClickMoreGame()
    {
        AndroidManager.ins.MoreGame();
    }
    
    public void EGame_CloseAbout()
    {
        objViewAbout.SetActive(false);
    }

    // 第三方客服
    public void Click_KeFu()
    {
        Transform tran = ConstTools.NewPrefab("V2_UI_KeFu", Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
    }

    // 抽奖
    public void Click_ChouJiang()
    {
        Transform tran = ConstTools.NewPrefab("ZhuanPan_View_UiRoot", Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        
        if (tran)
        {
            // Hands the menu root to Footprint_CS and hides it instead of destroying it.
            Footprint_CS.isOpenFoot = true;

            Footprint_CS.PressIn(objRoot_Parent);
            objRoot_Parent.SetActive(false);
        }
    }

    // 欢乐无尽
    public void Click_HuanLeWuJin()
    {
        // There are three gates. If no stage is cleared, a message is shown; if logged in, the
        // data is fetched; otherwise a Yes/No box offers login, with Login as the Yes callback.
        if(ConstValue.iStageIndexMax <= 0)
        {
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "请先完成教学，再进入欢乐无尽模式", null, null);
        }
        else if(AndroidNetSDK.IsLogin())
        {
            GetHappyEndlessData();
        }
        else
        {
            Transform transBox = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "登陆后才能进入欢乐无尽模式，是否登陆？", Login, null);
            MessageBox.SetMessageBox_2(transBox, MessageBox.Enum_Word_Type.是, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.右键背景_2);
        }
    }

    void Login()
    {
        // Passes GetHappyEndlessData as the SDK callback, so a successful login goes straight into
        // fetching the mode's data.
        AndroidNetSDK.Step01_Login(GetHappyEndlessData, true);
    }

    void GetHappyEndlessData()
    {
        // Hides the login icon and grants the first-login reward if it is still due. The refresh
        // delegate is registered before request 1007 is sent, so it is in place when the data
        // arrives.
        CallBackLogin();
        NetEvent.AddDelegate_RefreshData(Enter_HappyEndless);
        NetEvent.Action1007_HappyEndlessData(true, true);
    }

    void Enter_HappyEndless()
    {
        Transform tran = ConstTools.NewPrefab("HuanLeWuJin_View", Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        if (tran)
        {
            DestroyMenu();
        }
    }

    public void LoginSDK()
    {
        Debug.LogError("点击 登陆----LoginSDK");
        // Login from the menu icon only runs the reward callback and does not enter a mode.
        AndroidNetSDK.Step01_Login(CallBackLogin, false);
    }

    public void CallBackLogin()
    {
        // The reward is granted once per device's PlayerPrefs. Each later call only hides the
        // login icon.
        bool haskKey = PlayerPrefs.HasKey(Key_Login_First_JiangLi_SDK);

        objLogin.SetActive(false);

        if(!haskKey)
        {
            int iValueNo = 0;
            // Grants 100 xiaozuanshi and redraws the top-right currency display if it exists. The
            // key is saved immediately so the reward is not repeated.
            GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, 100, true, ref iValueNo);
            if(GodBLL.ins.anchorRT)
            {
                GodBLL.ins.anchorRT.DrawGouYu();
            }

            PlayerPrefs.SetString(Key_Login_First_JiangLi_SDK, Key_Login_First_JiangLi_SDK);
            PlayerPrefs.Save();
        }

        Debug.Log("----奖励100钻石----CallBackLogin----------" + haskKey);
    }
}

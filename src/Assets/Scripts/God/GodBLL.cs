/*
 * Central singleton MonoBehaviour that holds the game's global state in static fields, drives
 * startup, and persists most player progress in PlayerPrefs. Awake registers the instance.
 * InitAwake reads saved settings, runs version migration, creates the shared data objects and
 * loads the data tables. InitStart and StartGame then build the UI layers. Stage stars, special
 * missions, grades, unlocks, mode counters and cooldowns are stored as delimited strings or
 * integers, mirrored into ConstValue, and rewritten whole on each save. The Escape-to-quit dialog,
 * role purchase dialogs, discount state and the cleanup of the three UI roots (objUi, obiUI_2,
 * obiUI_3) are handled here as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using GameRanking;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

/// <summary>
/// Other scripts reach this component through the static ins field. Its static fields outlive any
/// single view, so values such as formType_NSNS and the in-stage counters are shared by every
/// screen.
/// </summary>
public class GodBLL : MonoBehaviour {
    /// <summary>
    /// Offset added to HighMeter and f_EndlessGameTimeTotal before they are stored in their backing
    /// fields and subtracted again on read.
    /// </summary>
    public const float extValue = 10.345f;//增益值
    public const bool isShowPrice = true;//省大钱
    public const RoleData.NSNS_FormType giveRoleType = RoleData.NSNS_FormType.Nvchongke;//默认打开的游戏应该是女冲客
    public const RoleData.NSNS_FormType testRoleType = RoleData.NSNS_FormType.Xihanan;//测试去游戏用得的角色类型

    //------全局对象--------
    [HideInInspector]
    public GameObject objGameMainRoot;

    /// <summary>
    /// While true, Update returns at once, so Escape handling and the logo check are both
    /// suspended; InitStart resets it to false.
    /// </summary>
    public static bool isNotClick = false;

    /// <summary>
    /// Every write is logged with the old and new state, so state transitions can be traced in the
    /// log.
    /// </summary>
    public static Enum_GameState gameState {//均为全局有效的游戏状态
        get { return enumGameState; }
        set { Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>Change game state from <" + enumGameState + "> to <" + value + ">");
            enumGameState = value; }
    }
    private static Enum_GameState enumGameState = Enum_GameState.MainMenu;

    /// <summary>
    /// Update reads this flag so that pressing Escape again while the quit box is up does not
    /// overwrite the player input saved before the first pause.
    /// </summary>
    public static bool showQuitMessage {//CommonMessageBox 按下esc键后记录下实时值，每次根据当前的值进行分页，不会出现混乱的情况
        get { return isShowQuitMessage; }
        set { Debug.Log("<<<<<<<<<<<<<<isShowQuitMessage " + value); isShowQuitMessage = value; }
    }
    private static bool isShowQuitMessage = false;

    public NetEvent netEvent;//角色切换网络接口

    [HideInInspector]
    public GameObject V2_obj_anchorRT;//右上角了  金币歌与钻石的

    //------------------// 
    public static bool isHighMeter;
    public static bool isPauseGlobal;
    public GameObject objUi;
    public GameObject obiUI_2;
    public GameObject obiUI_3;
    public static RoleData.RoleType roleType;//选择的哪个冲客
    public static RoleData.RoleType roleTypeInGame;

    public static RoleData.NSNS_RoleType roleType_NSNS;
    /// <summary>
    /// Holds RoleData.NSNS_FormType.EnumLength when no form is selected; otherwise its int value
    /// indexes NSNS_formData and is part of the "Unlock_" PlayerPrefs key.
    /// </summary>
    public static RoleData.NSNS_FormType formType_NSNS;

    public bool isDeleAllData;//删除所有旧数据
    public bool isSkipTeach;
    public bool isDoubleSpeed;
    public bool isShowMeter;

    public AnchorLT2 anchorLT;
    public AnchorRT2 anchorRT;
    public AnchorTop3 anchorTOP;
    //------------------// 
    public Enum_MissionType_Load enum_MissionType_Load = Enum_MissionType_Load.None;//加载任务类型
    public V2_UIRoot_MainMenuView_CS mainmenu;
    public Read_Data_33 readData;

    /// <summary>
    /// Set in Awake before anything else runs, so prefabs loaded during startup can already reach
    /// this instance.
    /// </summary>
    public static GodBLL ins = null;
    [HideInInspector]
    public int iPaiHangBangTimes = 10000;//默认设置游戏次数10000次   大于该次数都为over
    public Button_CS button_cs;
    /// <summary>
    /// Both arrays are rebuilt by InitRole with six entries whose index equals the enum value,
    /// which GetChongkeLevel, IsChongkeMaxLevel and GetChongkeNum_OnLevel rely on.
    /// </summary>
    public static RoleData[] roleData = null;
    public static RoleData[] NSNS_formData = null;
    public static PublicData publicData = null;

    public GameObject objRes;
    public UIFont font;
    /// <summary>
    /// InitAwake writes this backing field directly when loading, so the saved value is not written
    /// back; assigning through quality persists it at once.
    /// </summary>
    private static Enum_Quality enumQuality = Enum_Quality.High;//保存游戏数据时才变化
    public static Enum_Quality quality {
        set {
            enumQuality = value;
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyQuality.ToString(), (int)enumQuality);
            PlayerPrefs.Save();
        }
        get {
            return enumQuality;
        }
    }

    public static EndlessData curEndlessData = new EndlessData();

    [HideInInspector]
    public static Transform transMessageBox = null;

    public static Enum_viewButtom viewButtom = Enum_viewButtom.DouShi;
    public static Enum_viewButtom viewButtom_old;
    public int iTypeEnterView;

    public static bool isPause = false;
    public static bool isForcePause = false;

    public bool isUseLocalLogic;
    public bool isShowLiBaoInStage;
    public bool isShowLogoView = true;
    public bool isShowRoleShiYong;

    /// <summary>
    /// The value is stored with extValue added and read back with it subtracted and truncated to
    /// int: setting 500 leaves _HighMeter at 510.345.
    /// </summary>
    public static int HighMeter//里程
    {
        set { _HighMeter = value + extValue; }
        get { return (int)(_HighMeter - extValue); }
    }
    /// <summary>
    /// Uses the same offset scheme as HighMeter without truncation. Until it is first set, the
    /// getter returns 66 - 10.345 = 55.655 because the backing field starts at 66.
    /// </summary>
    public static float f_EndlessGameTimeTotal
    {
        get { return _f_EndlessGameTimeTotal - extValue; }
        set { _f_EndlessGameTimeTotal = value + extValue; }
    }
    public static float _HighMeter = 0f;
    public static int iMingCi = 0;
    public static float _f_EndlessGameTimeTotal = 66f;

    public static MissionData missionData = null;

    /// <summary>
    /// Cache of ItemGroupData keyed by name, filled and read only through the static methods in the
    /// region below.
    /// </summary>
    private static Hashtable tableDiWuDataBuff = new Hashtable();
    public TimeData_Low_CS timeDataLow_ins;
    public static bool isLogoAction = false;
    /// <summary>
    /// 活动转盘数据是否下载success
    /// </summary>
    public static bool isSerData_ShangCheng = false;
    /// <summary>
    /// 活动的开关
    /// </summary>
    public static bool isShowActive = true;
    //------------------//
    //非静态
    private MessageBox.ButtonNoEvent1 cancelQuitEvent;
    //------------------//
    //----------------游戏时独有的物品记录信息-------------//
    [HideInInspector]
    public static int iJinBi_InStage = 0;
    [HideInInspector]
    public static int iNengLiang_InStage = 0;
    [HideInInspector]
    public static int iRevive_InStage = 0;
    [HideInInspector]
    public static int iJLY_InStage = 0;
    [HideInInspector]
    public static SortedList<Enum_ItemID, int> lstDaojuNum = new SortedList<Enum_ItemID, int>();
    public delegate void OneKeyFull_ChongKe(RoleData.NSNS_FormType eForm, int iLevel);
    /// <summary>
    /// Raised by ChongkeOneKeyFull_Success after a paid level-up, with the form and its new maximum
    /// level.
    /// </summary>
    public OneKeyFull_ChongKe OnOneKeyFull_ChongKe;
    [HideInInspector]
    public static RoleData.NSNS_FormType chongke_InStage;
    [HideInInspector]
    public static int chongkeLevel_InStage;
    [HideInInspector]
    public static int iSkillCount_InStage;
    //--------------------//
    //推送数据的临时保存
    [HideInInspector]
    public bool isHavePush;
    /// <summary>
    /// Together with isHavePush, holds a pending push message that ShowPush shows once.
    /// </summary>
    [HideInInspector]
    public string strPushInfo;
    //--------------------//
    private void NetWorkInit()
    {
        // Sets the endpoint used by NetWriter and installs the custom header formatter on the
        // shared Net instance. InitAwake calls this first so that later network calls see both.
        DebugInfoStr.Singleton().AddDebugInfo("NetWorkInit~~~");
        NetWriter.SetUrl("http://203.0.113.10:8036/Service.aspx");
        Net.Instance.HeadFormater = new CustomHeadFormater();

    }
    /// <summary>
    /// Registers the singleton, spawns the start-loading UI under this object and calls
    /// ConstValue.CreatTime. The full initialisation lives in InitAwake and InitStart, which Awake
    /// and Start do not call.
    /// </summary>
    void Awake() {//游戏起始节点
        DebugInfoStr.Singleton().AddDebugInfo("GodBll Awake");
        GodBLL.ins = this;
        ConstTools.LoadNewPrefab(Enum_PrefabName.StartLoadingRoot.ToString(), Enum_PrefabType.UI, this.transform);
        ConstValue.CreatTime();
    }

    void Start() {

    }

    /// <summary>
    /// Startup sequence whose order matters. Settings are read from PlayerPrefs first. The version
    /// check then either migrates the save or wipes it. The shared data objects are created next,
    /// followed by the data tables and the special-mission and stage data that depend on
    /// publicData.
    /// </summary>
    public void InitAwake() {//游戏起始节点
        DebugInfoStr.Singleton().AddDebugInfo("GodBll InitAwake");
        NetWorkInit();
        if (AndroidManager.isHaveNetSDK) {
            this.netEvent = new NetEvent();
        }
        // These debug switches are forced off here, so values set in the Inspector have no effect
        // once InitAwake runs.
        isDeleAllData = false;//上线是 他要是false
        isSkipTeach = false;
        isDoubleSpeed = false;
        isShowMeter = false;
        Debug.Log("isDeleAllData: " + isDeleAllData);
        if (isDeleAllData)
        {
            PlayerPrefs.DeleteAll();
        }
        //---------//
        ConstValue.isEndless = false;//外层无尽模式是 false
        //---------//
        string strKey = Enum_PlayerPrefsKey.KeyQuality.ToString();
        // These reads happen before the version check below; if that check wipes PlayerPrefs, the
        // values read here stay in memory for this session.
        if (PlayerPrefs.HasKey(strKey))
        {
            // Writes the backing field instead of the quality property, so loading does not
            // trigger another save.
            enumQuality = (Enum_Quality)PlayerPrefs.GetInt(strKey);
        }
        strKey = Enum_PlayerPrefsKey.KeyPlayerName.ToString();
        // A stored empty name is replaced by the default name; when the key is missing,
        // ConstValue.strPlayerName keeps whatever value it already had.
        if (PlayerPrefs.HasKey(strKey))
        {
            ConstValue.strPlayerName = PlayerPrefs.GetString(strKey);
            if (string.IsNullOrEmpty(ConstValue.strPlayerName)) {
                ConstValue.strPlayerName = "新宝贝儿";
            }
        }
        strKey = Enum_PlayerPrefsKey.KeyUseHero.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            roleType_NSNS = (RoleData.NSNS_RoleType)PlayerPrefs.GetInt(strKey);
        }
        strKey = Enum_PlayerPrefsKey.KeyUseForm.ToString();
        // With no saved form, EnumLength marks "nothing selected", which UnlockTheRole and the
        // version branch below use to pick a first form.
        if (PlayerPrefs.HasKey(strKey))
        {
            formType_NSNS = (RoleData.NSNS_FormType)PlayerPrefs.GetInt(strKey);
        }
        else {//防止情况特殊 上面的If 读值也有可能是错的。在冲客选择界面刷新数据再修正
            formType_NSNS = RoleData.NSNS_FormType.EnumLength;
        }
        strKey = Enum_PlayerPrefsKey.KeyVersion.ToString();
        // A stored version key means an existing save. When the running version is newer, the
        // default form is unlocked if none is selected, and the data migration then runs from the
        // stored version.
        if (PlayerPrefs.HasKey(strKey))
        {//----------------//  低版本 转换高版本数据 
            float localVersion = PlayerPrefs.GetFloat(strKey);

            if (ConstValue.version > localVersion)
            {
                if (formType_NSNS == RoleData.NSNS_FormType.EnumLength)
                {
                    UnlockTheRole(RoleData.NSNS_FormType.Nvchongke);
                }
                VersionDataConvert(localVersion, ConstValue.version);
            }
            ConstValue.isGongGao = false;
            // isGongGao is set whenever the stored and running versions differ, including when the
            // stored version is newer.
            if (ConstValue.version != localVersion)
            {
                ConstValue.isGongGao = true;
            }
        }
        else {
            // With no version key, every PlayerPrefs entry is removed before the version is
            // written below, so a save without a version starts fresh.
            PlayerPrefs.DeleteAll(); //生成之前 一定要清空游戏所有数据
        }
        // The running version is written in every case, so the migration above runs only once per
        // upgrade.
        PlayerPrefs.SetFloat(strKey, ConstValue.version);//保存新版本号
        PlayerPrefs.Save();
        //---------//
        strKey = Enum_PlayerPrefsKey.KeyFinishTeach.ToString();
        // KeyFinishTeach equal to 0, or a missing key, puts the game in teaching mode; any other
        // stored value means the tutorial is done.
        if (PlayerPrefs.HasKey(strKey))
        {
            int state = PlayerPrefs.GetInt(strKey);
            ConstValue.isTeachModel = (state == 0);//默认 打开游戏是正常模式
        }
        else
        {
            ConstValue.isTeachModel = true;
        }

        if (isSkipTeach)//假如后面教学需要
        {
            ConstValue.isTeachModel = false;
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyFinishTeach.ToString(), (int)1);
            PlayerPrefs.Save();
        }
        // Active_Data_Static.ins is created here and is used later by StartGame, Load_ZheKou,
        // GetChongkeLevel and ResetFormType, so InitAwake must run before them.
        publicData = new PublicData();
        Active_Data_Static.ins = new Active_Data_Static();
        Debug.Log("初始化Active_Data_Static.ins: " + Active_Data_Static.ins);
        //---------//

        isPauseGlobal = false;
        // The frame rate is capped at 60 and the screen is kept awake for the whole session.
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;//移动平台上永不休眠屏幕 设置0时 系统控制锁屏.
        //---------//
        strKey = "keyStage";
        if (PlayerPrefs.HasKey(strKey))
        {
            // keyStage is the current stage and keyStageMax the furthest reached; both default to
            // 0 when missing.
            ConstValue.iStageIndex = ConstTools.GetPlayerPrefsState(strKey);
        }
        else {
            ConstValue.iStageIndex = 0; //默认从第0关 开始 为救援小鱼仙女模式 
        }
        strKey = "keyStageMax";
        if (PlayerPrefs.HasKey(strKey))
        {
            ConstValue.iStageIndexMax = ConstTools.GetPlayerPrefsState(strKey);
        }
        else {
            ConstValue.iStageIndexMax = 0; //默认从第0关 开始 为救援小鱼仙女模式 
        }
        // When the tutorial is skipped on a fresh save, both the current and the maximum stage
        // move to 1 and are persisted.
        if (ConstValue.iStageIndex == 0 && isSkipTeach)
        {
            ConstValue.iStageIndex = 1;
            ConstValue.iStageIndexMax = 1;
            ConstTools.SetPlayerPrefsState("keyStage", 1);
            ConstTools.SetPlayerPrefsState("keyStageMax", 1);
        }
        //---------//
        missionData = new MissionData();

        // ConstValue.isFirstLogin is only cleared here when the FirstLogin key exists; it is never
        // set to true.
        if (PlayerPrefs.HasKey("FirstLogin"))
        {
            ConstValue.isFirstLogin = false;
        }
        ConstValue.isTodayRevived = true;

        InitData_DaoJuLevel();//初始化数据

        GetEndlessHighScore();

        //---------//
        iMingCi = 0;
        // ReadData runs before InitOtherMission, which reads publicData.List_JiangLi_Stage to size
        // the special-mission string.
        ReadData();

        InitOtherMission();
        InitFristPassStage_JiangLi();

        // Network error listening is armed only after all local data is loaded.
        NetErrorHandler.getSingleton().actionNetError(); //监听网络连接错误
        this.timeDataLow_ins = this.transform.GetComponent<TimeData_Low_CS>();
    }

    /// <summary>
    /// Second startup phase. It re-enables input, clears objUi except tutorial panels, rebuilds the
    /// role arrays, starts the network and ranking helpers, and loads the AdjustData and Pool_Sound
    /// prefabs under this object.
    /// </summary>
    public void InitStart()
    {
        DebugInfoStr.Singleton().AddDebugInfo("InitStart~~~");
        isNotClick = false;
        ClearUI();
        InitRole();
        configNet.Singleton().Start();
        CheckRankReward.singleton().SendCheck();
        PaiHangMgr.Singleton();
        ObjectManager.LoadPrefab("God", "AdjustData", transform);
        ObjectManager.LoadPrefab("God", "Pool_Sound", transform);
    }

    
    /// <summary>
    /// 加载选关场景 
    /// </summary>
    /// <param name="index">关卡表格ID</param>
    public void LoadRes_SelectStage(int index)
    {
        // Builds the prefab name from the table ID: index 3 gives "Res_SelectStage_3". The prefab
        // is parented under objRes, and objGameMainRoot is replaced only when the prefab carries a
        // PreloadRes with a root set.
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append("Res_SelectStage_");
        builder.Append(index);
        Transform trans = ConstTools.LoadNewPrefab(builder.ToString(), Enum_PrefabType.Other, objRes.transform);
        if (null != trans)
        {
            PreloadRes preRes = trans.GetComponent<PreloadRes>();
            if (null != preRes && null != preRes.objGameMainRoot)
            {
                this.objGameMainRoot = preRes.objGameMainRoot;
            }
        }
    }
    /// <summary>
    /// 进入  关卡场景时  先加载  角色的GameObject
    /// </summary>
    /// <param name="roleIndex"></param>
    /// <returns></returns>
    public GameObject LoadRes_Role(int roleIndex) {//要被改成 冲客Id 便捷角色时 特意改

        // The int is cast to NSNS_FormType, so the prefab name uses that enum's member name after
        // "Role_".
        RoleData.NSNS_FormType formType = (RoleData.NSNS_FormType)roleIndex;
        string name = "Role_" + formType.ToString();

        //----//
        string path = ConstTools.GetPrefabPath(name, Enum_PrefabType.Hero);
        GameObject preHero = Resources.Load(path) as GameObject;
        GameObject obj = Instantiate(preHero) as GameObject;

        if (null == obj) {
            Debug.LogError("严重错误！！");
            return null;
        }
       
            // The instance is only a display model: gravity, camera follow, player control and
            // material logic are turned off, and all position and rotation axes are frozen.
            obj.GetComponent<Rigidbody>().useGravity = false;
            //--------------//
            bool b = false;
            obj.GetComponent<PlayerCamera>().enabled = b;
            obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition |
                                                        RigidbodyConstraints.FreezeRotationX |
                                                        RigidbodyConstraints.FreezeRotationY |
                                                        RigidbodyConstraints.FreezeRotationZ;
            obj.GetComponent<PlayerManager>().enabled = b;
            obj.GetComponent<PlayerMaterial>().enabled = b;
            StartCoroutine(StopResAnimator(obj));
            //------------//
            PlayerManager _playerManager = obj.GetComponent<PlayerManager>();
            _playerManager.isLoadInGame = false;
            _playerManager.fRunSpeed_Cur = 0f;
            // The model is reset under objRes to local origin, identity rotation and unit scale,
            // then tagged so it can be told apart from an in-game player.
            obj.transform.parent = this.objRes.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
            obj.transform.tag = "PlayerJieLi";
            return obj;
    
    }

    private IEnumerator StopResAnimator(GameObject obj) {
        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// A saved KeySelectRoleFirst value means a pair was already chosen: that choice is restored
    /// and the main menu is shown. Otherwise the first role-selection view is shown.
    /// </summary>
    public void StartGame()
    {
        string strKeySelectRoleFirst = Enum_PlayerPrefsKey.KeySelectRoleFirst.ToString();
        bool bSelectFirst = PlayerPrefs.HasKey(strKeySelectRoleFirst);
        if (bSelectFirst)
        {
            roleType_NSNS = (RoleData.NSNS_RoleType)PlayerPrefs.GetInt(strKeySelectRoleFirst);//选择第一对男女  当然也是默认
            V2_UIRoot_MainMenuView_CS mainmenu = LoadMainMenu();
        }
        else
        {
           LoadFirstSelectRole();
        }
        //-------//
        Active_Data_Static.ins.Load_Server_Actives_Data();
        // Load_ZheKou reads activity state, so it runs after the server activity data load is
        // started.
        Load_ZheKou();//检测是否有优惠券
        //-------//
        LoadTop_LR(null, AnchorLT2.Enum_LT_TYPE.None, this.transform, AnchorRT2.Enum_RT_TYPE.JinBi_GouYu);
    }

    /// <summary>
    /// Destroys the parent of the cached main menu component, which is the whole view that
    /// LoadMainMenu instantiated, then the cached button object if one is set.
    /// </summary>
    public void Clear_ButtionCS_Mainmenu() {
        if (null != mainmenu) {
            GameObject.Destroy(mainmenu.gameObject.transform.parent.gameObject);
        }
       
        if (null != this.button_cs) {

            GameObject.Destroy(button_cs.gameObject);
        
        }
    }

    /// <summary>
    /// 清除制定名字的物体
    /// </summary>
    /// <param name="strName"></param>
    public void ClearUI_OneOf(string strName)
    {
		// Walks children from last to first and destroys every child whose name matches, not just
		// the first one.
		if (null != this.objUi && objUi.transform. childCount > 0) {
			Transform trans = null ;
			for (int i = this.objUi.transform.childCount-1; i >=0 ; i--) {

				trans = this.objUi.transform.GetChild(i);
				if (null != trans && trans.name.Equals (strName)) {
					GameObject.Destroy (trans.gameObject);			
				}
			}
		}
    }

    /// <summary>
    /// Destroys every child of objUi except those carrying TeachBLL, so tutorial overlays survive
    /// screen changes.
    /// </summary>
    public void ClearUI()
    {
        if (this.objUi.transform.childCount > 0)
        {
            Transform trans = null;
            for (int i = this.objUi.transform.childCount - 1; i >= 0; i--)
            {
                trans = objUi.transform.GetChild(i);
                //-----------//
                TeachBLL teach = trans.GetComponent<TeachBLL>();
                // Tutorial panels are skipped so a running tutorial is not cut off by a view
                // change.
                if (null != teach)
                {
                    continue;
                }
                //-----------//
                if (null != trans)
                {
                    GameObject.Destroy(trans.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Same backward walk as ClearUI_OneOf, but keeps children named strMy and destroys all others,
    /// tutorial panels included.
    /// </summary>
    public void ClearUI_NoAll(string strMy)
    {
		if (null != this.objUi && objUi.transform. childCount > 0) {
			Transform trans = null;
			for (int i = this.objUi.transform.childCount - 1; i >= 0; i--) {
				trans = objUi.transform.GetChild (i);
				if (trans.name.Equals (strMy)) {
					continue;
				}
				if (null != trans) {
					GameObject.Destroy (trans.gameObject);
				}
			}
		}
    }

    public void LoadFirstSelectRole() {
        
        Transform trans = ConstTools.LoadNewPrefab("V2_UIRoot_FirstSelectRole_View", Enum_PrefabType.UI_V2, this.objUi.transform);
    }

    /// <summary>
    /// 主界面的加载  处理  不会加载部分界面需要主动Destroy
    /// </summary>
    /// <returns></returns>
    public V2_UIRoot_MainMenuView_CS LoadMainMenu()
    {
        // Clears objUi first, so the previous main menu and other views are gone before the new
        // one is spawned.
        ClearUI();
        Transform trans = ConstTools.LoadNewPrefab(Enum_PrefabName.V2_UIRoot_MainMenuView.ToString(), Enum_PrefabType.UI_V2, GodBLL.ins.objUi.transform);
        if (trans)
        {
            // Caches the MainMenuRoot child's component in the mainmenu field, which Update and
            // Clear_ButtionCS_Mainmenu read; null is returned if the prefab or the component is
            // missing.
            mainmenu = trans.FindChild("MainMenuRoot").GetComponent<V2_UIRoot_MainMenuView_CS>();
            if (mainmenu)
            {
                return mainmenu;
            }
        }
        return null;
    }

    /// <summary>
    /// Clears isShowLogoView before rebuilding the main menu.
    /// </summary>
    public void OtherViewReturnMianMenu() {
        ClearUI();
        isShowLogoView = false;
        LoadMainMenu();
    }

	/// <summary>
	/// 从不同的界面出来
	/// </summary>
	//------//
	public void OtherViewReturnSelectStage() {
		// iTypeEnterView = 1 records how the select-stage view was entered; the view comes from
		// the UI pool instead of a fresh instantiate.
		ClearUI();
		isShowLogoView = false;
		this.iTypeEnterView = 1;
		ConstTools.NewPrefab(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(),Enum_PrefabType.UI,Enum_PoolName.UI.ToString());

	}
    //------//
    public void SetVisible_RT(bool b) {
        // Shows or hides the top-right coin and currency anchor created by LoadTop_LR; does
        // nothing before that anchor exists.
        if (null != V2_obj_anchorRT)
        {
            V2_obj_anchorRT.SetActive(b);
        }
    }

    /// <summary>
    /// Only the right-hand anchor is built; when right is null the method does nothing.
    /// </summary>
    public void LoadTop_LR(Transform left, AnchorLT2.Enum_LT_TYPE type1,Transform right, AnchorRT2.Enum_RT_TYPE type2)
    {//暂时只有一个控制类
        if (right != null)
        {
			// anchorRT is cleared first so no stale reference remains if the new view lacks the
			// component.
			anchorRT = null;
			string str = "V2_UIRoot_Anchor_RT_OverALL";
			Transform parent = right;
			Transform trans = ChangeView.ShowView (str
				, Enum_PrefabType.UI_V2
				, parent
				, null
				,null);
			// The view is moved to a fixed offset before its counters are drawn.
			trans.transform.localPosition = new Vector3 (-6000f, 6000f, 0);

			anchorRT = trans.GetComponent<V2_UIRoot_Anchor_RT_OverALL_CS> ().anchorRT;
            anchorRT.stateScript = type2;
            anchorRT.DrawJinBi();
            anchorRT.DrawGouYu();
			// Kept so SetVisible_RT can toggle the whole anchor later.
			V2_obj_anchorRT = trans.gameObject;
        }
    }

    public static bool isGameStartView = false;

    public static int LoginDaysTotal = 0;

    /// <summary>
    /// Polled each frame for Escape. The quit confirmation is shown only when no MessageBox is
    /// already open, and the game is paused in a way that depends on whether a run is active.
    /// </summary>
    void Update() {
        //----------//
        if (isNotClick)
        {
            return;
        }
        //----------//

        if (isLogoAction) {//必须是logo界面呢
			// Clears the logo flag as soon as the main menu has been cached by LoadMainMenu.
			if (this.mainmenu != null) {
				isLogoAction = false;
			}
        }

        // isForcePause is raised first; the default "no" callback is Resume, which lowers it and
        // restores the saved time scale.
        if (Input.GetKeyDown(KeyCode.Escape) && !MessageBox.isShow)
        {
            isForcePause = true;
            MessageBox.ButtonNoEvent1 f = Resume;
     
            if (GameMainBLL.ins != null && GodBLL.gameState == Enum_GameState.Game_Running)
            {//if game pause...
                // The player input is saved only on the first Escape; while the quit box is
                // already flagged, the earlier value is kept.
                if (GameMainBLL.ins.playerManager != null && !GodBLL.showQuitMessage) {
                    GameMainBLL.bPlayerInput_beforePause = GameMainBLL.ins.playerManager.GetPlayerInput();
                }
                // During a running game, answering no calls GameMainBLL's own Resume instead of
                // this class's Resume.
                f = new MessageBox.ButtonNoEvent1(GameMainBLL.ins.Resume);
				GameMainBLL.ins.PauseForced(false);
                Times_CS.ins.attrCountType = Times_CS.Enum_TimeCountType.None;
              
                showQuitMessage = true;
            }
            else if(GameMainBLL.ins != null)
            {
                // Outside a running game, the current time scale is saved and time is stopped;
                // Resume later restores the saved value.
                GameMainBLL.ins.fPrevTimeScale = Time.timeScale;
                GameRootBLL.SetTimeScale(0f);
            }
            Quit_Base(f);
        }
    }

    /// <summary>
    /// The yes callback quits the application and the no callback is whatever Update passed in.
    /// SetMessageBox_2 then sets the button words and backgrounds.
    /// </summary>
    private void Quit_Base(MessageBox.ButtonNoEvent1 noEvent) {

        MessageBox.ButtonYesEvent1 event1 = QuitGame;
       
        string contentString = "是否退出游戏？";
        Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, contentString, event1, noEvent);
        MessageBox.SetMessageBox_2(trans, MessageBox.Enum_Word_Type.是_灰色, MessageBox.Enum_Word_Type.否, MessageBox.Enum_Word_Type.左键背景_2, MessageBox.Enum_Word_Type.右键背景_1);
    }

    /// <summary>
    /// Clears the forced-pause flag and restores the time scale saved in Update, but only when a
    /// GameMainBLL exists.
    /// </summary>
    private void Resume() {
        isForcePause = false;
        if (GameMainBLL.ins != null) {
            GameRootBLL.SetTimeScale(GameMainBLL.ins.fPrevTimeScale);
        }
    }

    /// <summary>
    /// Leaves quitting to the Android SDK when its manager exists, otherwise quits directly.
    /// </summary>
    private void QuitGame_SDK()
    {
        if (null != AndroidManager.ins)
        {
            AndroidManager.ins.QuitGame_SDK();
        }
        else
        {
            QuitGame();
        }
    }

    /// <summary>
    /// The stored cancel callback runs at most once, since it is cleared right after the call.
    /// </summary>
    public void CancelQuit_SDK()
    {
        if (null != AndroidManager.ins && cancelQuitEvent != null)
        {
            cancelQuitEvent();
            cancelQuitEvent = null;
        }
    }

    /// <summary>
    /// Does nothing when no game root exists. The time scale is reset to 1 first, because the pause
    /// paths set it to 0.
    /// </summary>
    public void QuitToMenu() {
        if (GameRootBLL.ins != null)
        {
            Time.timeScale = 1f;//重置播放速度
            LoadMainMenu();
            // The main menu is built before the game root is destroyed, and DestroyImmediate
            // removes the root within this frame.
            DestroyImmediate(GameRootBLL.ins.gameObject);
        }
    }


    public void QuitGame()
    {
        Resources.UnloadUnusedAssets();//强制释放没有使用的Asset(memory)
        Application.Quit();
        //-----------//
        System.Diagnostics.Process.GetCurrentProcess().Kill();//SDK 退出不掉  反射强制 退出 不然就再次运行游戏了
        AndroidManager.DestroyGame();
    }

    /// <summary>
    /// 刷新  选择  客户的数据      为了 常驻 不至于每次进出  选择 界面让 数据变化
    /// </summary>
    /// <returns></returns>
    private void InitRole()
    {
        // Both arrays get six entries; entry i is built from enum value i, so a later (int) cast
        // of a form or role type indexes straight into them.
        int i = 0;
		roleData = new RoleData[6];
        for (i = 0; i < roleData.Length; i++)
        {
            //冲客 类型
            roleData[i] = new RoleData((RoleData.RoleType)i);
        }

        NSNS_formData = new RoleData[6];
        int index = 0;
        for (index = 0; index < NSNS_formData.Length; index++)
        {
            NSNS_formData[index] = new RoleData((RoleData.NSNS_FormType)index);
        }
    }

    /// <summary>
    ///火0
    ///光1
    ///土2
    ///水3
    ///天4
    /// </summary>
    /// <param name="typeCurr"></param>
    /// <returns></returns>
    public static int GetTypeName(RoleData.RoleType typeCurr) {
        // Maps a role type to a group number: GuangHuiShen 1, TuoShen 2, ShuiShen 3, TianShen 4.
        // HuoYanShen, HuiHuangDi and any other value give 0.
        if (typeCurr == RoleData.RoleType.GuangHuiShen)
        {
            return 1;
        }
        if (typeCurr == RoleData.RoleType.TuoShen)
        {
            return 2;
        }
        if (typeCurr == RoleData.RoleType.ShuiShen)
        {
            return 3;
        }
        if (typeCurr == RoleData.RoleType.TianShen)
        {
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// Inverse of the overload above for 0 to 4; any other number gives HuoYanShen. A HuiHuangDi
    /// round trip therefore comes back as HuoYanShen.
    /// </summary>
    public static RoleData.RoleType GetTypeName(int iType) {
        if (iType == 0)
        {
            return RoleData.RoleType.HuoYanShen;
        }
        if (iType == 1)
        {
            return RoleData.RoleType.GuangHuiShen;
        }
        if (iType == 2)
        {
            return RoleData.RoleType.TuoShen;
        }
        if (iType == 3)
        {
            return RoleData.RoleType.ShuiShen;
        }
        if (iType == 4)
        {
            return RoleData.RoleType.TianShen;
        }

        return RoleData.RoleType.HuoYanShen;
    }

    /// <summary>
    /// 角色没有认证 取0
    /// </summary>
    /// <param name="typeCurr"></param>
    /// <returns></returns>
    public static int GetModelIndex(RoleData.RoleType typeCurr)
    {
        // Maps a role type to its child position, which does not follow enum order: TianShen is 1
        // and GuangHuiShen 2. Unlisted types give 0.
        if (typeCurr == RoleData.RoleType.HuoYanShen)
        {
            //角色在Role下的  位置  并不是顺序排列的
            return 0;
        }
        if (typeCurr == RoleData.RoleType.GuangHuiShen)
        {
            return 2;
        }
        if (typeCurr == RoleData.RoleType.TuoShen)
        {
            return 3;
        }
        if (typeCurr == RoleData.RoleType.TianShen)
        {
            return 1;
        }
        if (typeCurr == RoleData.RoleType.ShuiShen)
        {
            return 4;
        }
        if (typeCurr == RoleData.RoleType.HuiHuangDi)
        {
            return 5;
        }
        return 0;
    }

    /// <summary>
    /// Flushes mission data on exit, if it was created by InitAwake.
    /// </summary>
    void OnApplicationQuit()
    {
		if(missionData != null)
	        missionData.SaveAll();
    }

    /// <summary>
    /// 默认:暂停操作  ；自己添加安卓SDK初始化完毕后 继续操作
    /// </summary>
    void OnApplicationPause()
    {
        // Only acts while a game root exists. Each call flips isPauseGlobal: the first pauses the
        // game and sets the flag, the next only clears it.
        if (null == GameRootBLL.ins)
        {
            return;
        }
        if (isPauseGlobal)
        {
            Debug.Log("OnApplicationPause onResume -----------" + isGameStartView);
            isPauseGlobal = false;
        }
        else
        {
            Debug.Log("OnApplicationPause onPause =====" + isGameStartView);
            GameMainBLL.ins.Pause();
            isPauseGlobal = true;
        }
    }

    void OnApplicationFocus()
    {
        if (null == GameRootBLL.ins)
        {
            return;
        }
    }

    #region 按键缓存中介

    /// <summary>
    /// Adds only when the name is not yet present, so the first data stored under a name is kept
    /// and later adds are ignored.
    /// </summary>
    public static void AddItemGroupData(string name, ItemGroupData data)
    {
        if (!ContainsItemGroupData(name))
        {
            tableDiWuDataBuff.Add(name, data);
        }
    }

    /// <summary>
    /// Returns null for an unknown name instead of throwing.
    /// </summary>
    public static ItemGroupData GetItemGroupData(string name)
    {
        if (ContainsItemGroupData(name))
        {
            return tableDiWuDataBuff[name] as ItemGroupData;
        }
        return null;
    }

    public static bool ContainsItemGroupData(string name)
    {
        return tableDiWuDataBuff.ContainsKey(name);
    }

    /// <summary>
    /// Calls Reset on every cached group, which returns them to their starting state without
    /// removing them from the cache.
    /// </summary>
    public static void ResetItemGroupDataState()
    {
        ItemGroupData gData = null;
        foreach (string key in tableDiWuDataBuff.Keys)
        {
            gData = tableDiWuDataBuff[key] as ItemGroupData;
            gData.Reset();
        }
    }

    #endregion

    #region 场景设置

    /// <summary>
    /// The type's int value selects a row of ConstValue.arrRenderSetting. Column 0 is the fog
    /// switch (1 means on), columns 1 to 3 are fog RGB in 0 to 255, columns 4 and 5 are fog start
    /// and end distance, and columns 6 to 8 are ambient RGB.
    /// </summary>
    public static void SetRenderSetting(Enum_RenderSetting type)
    {
        int iIndex = (int)type;
        RenderSettings.fog = ConstValue.arrRenderSetting[iIndex, 0] == 1;
        // Low quality forces fog off after the table is read, so the fog colour and distances
        // below are left unchanged.
        if (quality == Enum_Quality.Low)//如果品质设置为低，则不可开启fog
        {
            RenderSettings.fog = false;
        }
        float r = 0f;
        float g = 0f;
        float b = 0f;
        // Colour channels are scaled into Unity's 0 to 1 range: a stored 128 becomes 128/255,
        // about 0.502.
        if (RenderSettings.fog)
        {
            r = ConstValue.arrRenderSetting[iIndex, 1] / 255f;
            g = ConstValue.arrRenderSetting[iIndex, 2] / 255f;
            b = ConstValue.arrRenderSetting[iIndex, 3] / 255f;
            RenderSettings.fogColor = new Color(r, g, b);
            RenderSettings.fogStartDistance = ConstValue.arrRenderSetting[iIndex, 4];
            RenderSettings.fogEndDistance = ConstValue.arrRenderSetting[iIndex, 5];
        }
        r = ConstValue.arrRenderSetting[iIndex, 6] / 255f;
        g = ConstValue.arrRenderSetting[iIndex, 7] / 255f;
        b = ConstValue.arrRenderSetting[iIndex, 8] / 255f;
        RenderSettings.ambientLight = new Color(r, g, b);
    }

    #endregion 

    public void InitData_DaoJuLevel()
    {

    }

  
    /// <summary>
    /// Unlocks a form by writing the key "Unlock_" plus the form name; readers such as
    /// IsHaveChongKe only test whether the key exists. The form also becomes the current selection,
    /// but only if none is selected yet.
    /// </summary>
    public void UnlockTheRole(RoleData.NSNS_FormType roleType) {
        Debug.Log("直接购买角色解锁 roleType: "+ roleType);
        string conststr = "Unlock_";
        string strKey = conststr + roleType.ToString();
		PlayerPrefs.SetString (strKey, conststr);
		PlayerPrefs.Save ();
        if (formType_NSNS == RoleData.NSNS_FormType.EnumLength)
        {
            formType_NSNS = roleType;
        }
    }

	/// <summary>
	/// Looks up the key for this role in SelectRoleUiRoot.strKey by enum value; any non-empty
	/// stored string counts as unlocked.
	/// </summary>
	public bool IsUnlockRole(RoleData.RoleType roleType) {

		int index = (int)roleType;
		string str = PlayerPrefs.GetString (SelectRoleUiRoot.strKey [index]);
		if (!string.IsNullOrEmpty (str)) {			
			return true;
		}
		return false;
	}

    /// <summary>
    /// Read-only total spent, taken from PlayerPrefs; 0 when the key has never been written.
    /// </summary>
    public static int totalPayRMB {
        get {
            string strKeyTotalPayRMB = Enum_PlayerPrefsKey.KeyTotolPayRMB.ToString();
            int num = 0;
            if (PlayerPrefs.HasKey(strKeyTotalPayRMB))
            {
                num = PlayerPrefs.GetInt(strKeyTotalPayRMB);
            }
                return num;
        }
    }

    /// <summary>
    /// Takes the gift view from the UI pool and initialises it with type 3, only when the pool
    /// returns a transform.
    /// </summary>
    public void GetJiHuoMaLiBao() {
        //新手礼包 只送一次----//
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_LiBao_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (null != trans)
        {
            trans.GetComponent<LiBaoRoot>().Init(3);//初始化
        }
        //-----------------//
    }

    /// <summary>
    /// Copies the saved login-day total into the static field, or 0 when the key is missing.
    /// </summary>
    public void GetLoginDaysTotal()
    {
        string strKeyLoginDaysTotal = Enum_PlayerPrefsKey.KeyLoginDaysTotal.ToString();
        if (PlayerPrefs.HasKey(strKeyLoginDaysTotal))
        {
            GodBLL.LoginDaysTotal = PlayerPrefs.GetInt(strKeyLoginDaysTotal);
        }
        else
        {
            GodBLL.LoginDaysTotal = 0;
        }
    }

    #region //---曾经的最佳纪录需要计算, 面板显示用的--//

    /// <summary>
    /// Loads the stored best distance into HighMeter and clears the new-record flag. A missing key
    /// is created with 0 so later reads find it.
    /// </summary>
    public void GetEndlessHighScore()
    {
        GodBLL.isHighMeter = false;
        string strKeyEndlessHighScore = Enum_PlayerPrefsKey.KeyEndlessHighScore.ToString();

        if (PlayerPrefs.HasKey(strKeyEndlessHighScore))
        {
            HighMeter = PlayerPrefs.GetInt(strKeyEndlessHighScore);
        }
        else
        {
            HighMeter = 0;
            PlayerPrefs.SetInt(strKeyEndlessHighScore, HighMeter);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Only a strictly higher value counts as a new record: with 800 stored, 950 is saved and flags
    /// isHighMeter, while 800 leaves the flag false.
    /// </summary>
    public void SaveHighScore(int high) {
        string strKeyEndlessHighScore = Enum_PlayerPrefsKey.KeyEndlessHighScore.ToString();
        if (PlayerPrefs.HasKey(strKeyEndlessHighScore))
        {
            int endlessHighScore = PlayerPrefs.GetInt(strKeyEndlessHighScore);
            if (high > endlessHighScore)
            {
                HighMeter = high;
                PlayerPrefs.SetInt(strKeyEndlessHighScore, HighMeter);
                PlayerPrefs.Save();
                GodBLL.isHighMeter = true;//标记为新的最高记录
            }
            else
            {
                GodBLL.isHighMeter = false;
            }
        }
        else
        {
            HighMeter = high;
            PlayerPrefs.SetInt(strKeyEndlessHighScore, HighMeter);
            PlayerPrefs.Save();
            GodBLL.isHighMeter = true;
        }
    }

    #endregion

    /// <summary>
    /// 读取数据
    /// </summary>
    public void ReadData()
    {
        // A new reader is created on each call. Each table name below is paired with the read type
        // that tells ReadData_BTB how to parse it.
        readData = new Read_Data_33();

        //---道具相关---//
        string strReadTableName = "DaoJu_Data";  //0
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.读取道具);
        //---额外特殊任务---//
        strReadTableName = "MissionOther";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.额外任务);
        //--关卡评星---//
        strReadTableName = "StageStar_Data";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.关卡评星);
        //--商城出售items---//
        strReadTableName = "Shop";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.商城出售);
        //--初始 新手任务---//
        strReadTableName = "task4_maintask";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.主线任务);
        //--活动掉落---//
        strReadTableName = "Item_DropOut";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.活动掉落);
        //--活动转盘---//
        strReadTableName = "Draw_Data";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.活动转盘);
        //--钻石掉落---//
        strReadTableName = "Gem_DropOut";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.钻石掉落);
        //--排行积分奖励---//
        strReadTableName = "Rank_Award";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.排行积分奖励);
        //--欢乐商城---//
        strReadTableName = "DaoJu_real";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.欢乐商城);
        //--手势模式奖励---//
        strReadTableName = "Shoushi_DropOut";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.手势模式奖励);
        //--角色技能---//
        strReadTableName = "Skill";
        readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.角色技能);
		//--通用技能---//
		strReadTableName = "Common_properties";
		readData.ReadData_BTB(strReadTableName, Read_Data_33.Enum_ReadType.通用技能);
		//--开启星级系统---//
		strReadTableName = "Star_Open";
		readData.ReadData_BTB (strReadTableName, Read_Data_33.Enum_ReadType.开启星级系统);
		//--货币商城---//
		strReadTableName = "Shop_money";
		readData.ReadData_BTB (strReadTableName, Read_Data_33.Enum_ReadType.货币商城);
		//--提示tip---//
		strReadTableName = "Tips";
		readData.ReadData_BTB (strReadTableName, Read_Data_33.Enum_ReadType.提示tip);
		//--提示tip内容---//
		strReadTableName = "Tips_content";
		readData.ReadData_BTB (strReadTableName, Read_Data_33.Enum_ReadType.提示tip内容);
		//--游戏内商城---//
		strReadTableName = "Shop_game";
		readData.ReadData_BTB (strReadTableName, Read_Data_33.Enum_ReadType.游戏内商城);
    }

    /// <summary>
    /// Marks a return from an account view, spawns the select-stage view from the UI pool and
    /// records it as the current bottom view.
    /// </summary>
    public static Transform GoToSelectStageUI()
    {
        ConstValue.isAccountBack = true;
		Transform trans = ConstTools.NewPrefab(Enum_PrefabName.SelectStageRoot.ToString(),Enum_PrefabType.UI,Enum_PoolName.UI.ToString());
        viewButtom = Enum_viewButtom.SelectStage;
        return trans;
    }



   public void InitMissionInfo(bool bOutGame)
    {
        publicData.missionOther = new MissionOther_Node_33[2];
    }

    /// <summary>
    /// Finds the special mission for one column of a stage's star data. MissionID is the column
    /// index, and the ID found there is searched for in list_Mission_Other.
    /// </summary>
    MissionOther_Node_33 InitMissonInfo_TeShu(int MissionID, bool bOutGame) {

		string strNeedID = string.Empty;
		// Treasure mode played in-game and any other non-teaching mode read the current stage's
		// row; teaching mode reads the dedicated teaching row.
		if(!bOutGame && ConstValue.attrStageMode == Enum_StageMode.寻宝模式)
		{
			int iIndex = ConstValue.iStageIndex;
			strNeedID =publicData.List_JiangLi_Stage [iIndex].strStageStarData [MissionID];
		}
		else if(ConstValue.attrStageMode == Enum_StageMode.教学模式)
		{
			strNeedID = publicData.StageStar_Node_Teach.strStageStarData[MissionID];
		}
		else
		{
			strNeedID =publicData.List_JiangLi_Stage [ConstValue.iStageIndex].strStageStarData [MissionID];
		}

		// A match has its progress and finished state reset before it is returned; null means no
		// mission has that ID.
		for (int i = 0; i < publicData.list_Mission_Other.Count; i++) {

			if (publicData.list_Mission_Other[i].str_MissionId.Equals (strNeedID)) {
				publicData.list_Mission_Other[i].i_num_curr = 0;
				publicData.list_Mission_Other[i].enum_finshed_type = MissionOther_Node_33.Enum_Finshed_Type.None;
				return publicData.list_Mission_Other[i];
			}
		}
		return null;//匹配失败
    }

    #region   保存关卡评星 
    ///subfix 15  16   最后一关 通知其他 界面
    public void InitStageStarInfo()
    {
        // prefab_StageStar holds "stageKey*value" pairs separated by commas. A value of 0 means
        // locked, 9 means open but not yet rated, and 1 to 3 is the stars earned. The parsed pairs
        // are mirrored in prefab_StageStar_fenjie.
        ConstValue.prefab_StageStar = string.Empty;
        string strKey = Enum_PlayerPrefsKey.KeyStageStarSave.ToString();
        ConstValue.prefab_StageStar_fenjie = new Dictionary<int, int>();
        // For a saved string, entry i is checked against stage i. An entry that is missing, or
        // whose key is not a known stage, is rebuilt and appended to the string.
        if (PlayerPrefs.HasKey(strKey))
        {
            ConstValue.prefab_StageStar = PlayerPrefs.GetString(strKey);
            string[] str_sub = ConstValue.prefab_StageStar.Split(',');
            List<int> LvalueKeys = new List<int>(publicData.List_JiangLi_Stage.Keys);
            for (int i = 0; i < publicData.List_JiangLi_Stage.Count; i++)
            {
                bool isErrorHave = false;
                // str_sub_[0] is the stage key and str_sub_[1] its value; both must parse as
                // integers or int.Parse throws.
                if (i < str_sub.Length)
                {
                    string[] str_sub_ = str_sub[i].Split('*');
                    int iKeyRecord = int.Parse(str_sub_[0]);//map区域key 值
                    if (publicData.List_JiangLi_Stage.ContainsKey(iKeyRecord))
                    {
                        ConstValue.prefab_StageStar_fenjie[iKeyRecord] = int.Parse(str_sub_[1]);
                    }
                    else
                    {
                        isErrorHave = true;
                    }

                }
                else
                {
                    isErrorHave = true;
                }
                // The rebuilt entry uses the i-th key of List_JiangLi_Stage. Column 15 of that
                // stage's data names the stage before it.
                if (isErrorHave)
                {
                int keyRecord = LvalueKeys[i];//map区域key 值
                    string starStrVaule = "0";//默认每关开启 为 未完成
                    int indexStage = -1;
                    // An empty column 15 leaves indexStage at -1; since no stage has that key, the
                    // rebuilt stage stays locked.
                    string str = publicData.List_JiangLi_Stage[keyRecord].strStageStarData[15];
                    if (!string.IsNullOrEmpty(str))
                    {
                        indexStage = int.Parse(str);
                    }
                    // The stage opens (9) only if its previous stage already has 1 to 3 stars.
                    // Example: saved "1*3,2*0" with stage 3 after stage 2 gives "1*3,2*0,3*0".
                    if (ConstValue.prefab_StageStar_fenjie.ContainsKey(indexStage))
                    {
                        if (ConstValue.prefab_StageStar_fenjie[indexStage] <= 3 &&
                            ConstValue.prefab_StageStar_fenjie[indexStage] >= 1)
                        {
                            starStrVaule = "9";//前一关已评星 本关开启
                        }
                       
                    }
                    ConstValue.prefab_StageStar_fenjie[keyRecord] = int.Parse(starStrVaule);
                    //---------//
                    string tempStr = ConstValue.prefab_StageStar;
                    // The rebuilt entry is appended with a leading comma, which is why the saved
                    // string never starts with one.
                    ConstValue.prefab_StageStar = tempStr + ',' + keyRecord + '*' + starStrVaule;
                }
               
            }
            // The string is written back only when the entry count differs from the stage count,
            // which covers stages added since the last save.
            if (str_sub.Length != publicData.List_JiangLi_Stage.Count)//追加额外的数据
            {
                PlayerPrefs.SetString(strKey, ConstValue.prefab_StageStar);
                PlayerPrefs.Save();
            }
        }
        else
        {
            //地图区域key start
            bool action = true;
            // With no save, the first key in List_JiangLi_Stage opens (9) and every other stage
            // starts locked (0). The result is saved at once.
            int starNumFirst = 0;
            string starStr = string.Empty;
            foreach (int keyRecord in publicData.List_JiangLi_Stage.Keys)
            {
                if (action)
                {
                    starNumFirst = 9;//第一关默认开启
                    action = false;
                    starStr = keyRecord + "*" + starNumFirst;
                }
                else
                {
                    starNumFirst = 0;//每关开启 为 未开启
                    starStr = starStr + ',' + keyRecord + '*' + starNumFirst;
                }
                ConstValue.prefab_StageStar_fenjie[keyRecord] = starNumFirst;
            }
            ConstValue.prefab_StageStar = starStr;
            PlayerPrefs.SetString(strKey, starStr);
            PlayerPrefs.Save();
        }
        // The star total is recomputed, and iStarPreviousNum is set to it as the baseline for the
        // next comparison.
        GetAllStageStarNum();
        ConstValue.iStarPreviousNum = ConstValue.starGetAll;//过渡该值直到Reward事件
    }

    /// <summary>
    /// 保存某指定关卡的数据
    /// </summary>
    public void SavePrefab_StageStar(int indexStage, int num)
    {
        // Teaching mode never changes saved stars.
        if (ConstValue.attrStageMode == Enum_StageMode.教学模式)
        {
            return;
        }
        // indexStage must be a key of prefab_StageStar_fenjie; a missing key makes the dictionary
        // indexer throw.
        int oldInfo = ConstValue.prefab_StageStar_fenjie[indexStage];
        if (num > oldInfo)
        {
            NSNSSelectStageRoot_Dynamic.bNewStar = true;//保存一下  NSNSSelectStageRoot 刷新
            NSNSSelectStageRoot_Dynamic.iNumNewStar = num;
            NSNSSelectStageRoot_Dynamic.iNumOldStar = oldInfo;
        }

        // An open but unrated stage (9) takes any new value, and a rated stage only takes a higher
        // one. Example: 9 then 2 stores 2, and 3 then 1 keeps 3.
        if (oldInfo ==9 || num > oldInfo)
        {
            ConstValue.prefab_StageStar_fenjie[indexStage] = num;
        }
        // Column 16 lists the following stages separated by '*'; empty or "k" means there are
        // none.
        string next_str = publicData.List_JiangLi_Stage[indexStage].strStageStarData[16];
        if (!string.IsNullOrEmpty(next_str) && !next_str.Equals("k"))
        {
            string[] next_strs = next_str.Split('*');
            foreach (string next_index in next_strs)
            {
                int next_info = int.Parse(next_index);
                // Only locked next stages are opened. The first one listed is also reported to the
                // select-stage view as the stage just unlocked.
                if (ConstValue.prefab_StageStar_fenjie[next_info] == 0)
                {
                    ConstValue.prefab_StageStar_fenjie[next_info] = 9;
                    if (next_index.Equals(next_strs[0]))
                    {//对于NSNSSelectStage 专用
                        NSNSSelectStageRoot_Dynamic.bJustFinish = true;
                        NSNSSelectStageRoot_Dynamic.iNextStage = int.Parse(next_index);
                    }
                }
            }

            // The furthest-stage marker advances to the first next stage only when the stage just
            // played was the furthest one.
            if (ConstValue.iStageIndexMax == indexStage)
            {//若最大关=当前关
                ConstValue.iStageIndexMax = int.Parse(next_strs[0]);//将 最大关换成刚解锁的关 给存储新的关卡ID
            }
            PlayerPrefs.SetInt("keyStageMax", ConstValue.iStageIndexMax);
            PlayerPrefs.Save();
        }

        //---------------------//
        bool bAction = true;
        string jsonStr = string.Empty;
        // The whole map is serialised again as "key*value" pairs and saved, so the string and the
        // dictionary stay in step.
        foreach (int index in ConstValue.prefab_StageStar_fenjie.Keys)
        {
            if (bAction)
            {
                bAction = false;
                jsonStr = index + "*" + ConstValue.prefab_StageStar_fenjie[index];
            }
            else
            {
                jsonStr = jsonStr + ',' + index + '*' + ConstValue.prefab_StageStar_fenjie[index];
            }
        }
        ConstValue.prefab_StageStar = jsonStr;
        PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyStageStarSave.ToString(), jsonStr);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 保存 也同时  计算一下   关卡 最大
    /// </summary>
    public void SaveStageInfo()
    {
        // Only the four listed stage modes advance or save the current stage; other modes return
        // at once.
        if (ConstValue.attrStageMode != Enum_StageMode.普通关卡 && ConstValue.attrStageMode != Enum_StageMode.教学模式 && ConstValue.attrStageMode != Enum_StageMode.答题模式 && ConstValue.attrStageMode != Enum_StageMode.寻宝模式) {
            return;
        }
        // After a stage just unlocked a new one, the current stage moves to it before saving.
        if (NSNSSelectStageRoot_Dynamic.bJustFinish) {
            ConstValue.iStageIndex = NSNSSelectStageRoot_Dynamic.iNextStage;
        }

        PlayerPrefs.SetInt("keyStage", ConstValue.iStageIndex);
        PlayerPrefs.Save();
        GetAllStageStarNum();//原数据不变 计算一下最新 总数
    }
    /// <summary>
    /// Returns the stored 0, 9 or 1-to-3 value; a stage missing from the map makes the indexer
    /// throw.
    /// </summary>
    public int GetPrefab_StageStar(int indexStage) {
        int num = -1;

        num = ConstValue.prefab_StageStar_fenjie[indexStage];

        return num;
        
       
    }

    /// <summary>
    /// Treasure-mode play count, which starts at 0 and is created in PlayerPrefs on first read.
    /// </summary>
    public int Get_XunBao_Model() {
        int times = 0;
        string strKey = Enum_PlayerPrefsKey.Key_XunBao_Model_Times.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            times = PlayerPrefs.GetInt(strKey);
        }
        else {
            PlayerPrefs.SetInt(strKey, times);
            PlayerPrefs.Save();
        }
        return times;
    }

    /// <summary>
    /// Increments the stored count by one; a missing key behaves as 0, so the first call stores 1.
    /// </summary>
    public void Save_XunBao_Model() {
        int times = Get_XunBao_Model();
        times++;
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.Key_XunBao_Model_Times.ToString(), times);
        PlayerPrefs.Save();
        Debug.Log("保存 寻宝模式 次数 " + times);
    }

    public void Reset_XunBao_Model_Times() {
        ConstTools.LogError("勇夺宝藏-----重置次数---");
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.Key_XunBao_Model_Times.ToString(), (int)0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Endless-mode play count, with the same create-on-first-read behaviour as Get_XunBao_Model.
    /// </summary>
    public int Get_WuJin_Model()
    {
        int times = 0;
        string strKey = Enum_PlayerPrefsKey.Key_WuJin_Model_Times.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            times = PlayerPrefs.GetInt(strKey);
        }
        else
        {
            PlayerPrefs.SetInt(strKey, times);
            PlayerPrefs.Save();
        }
        return times;
    }

    public void Save_WuJin_Model()
    {
        int times = Get_WuJin_Model();
        times++;
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.Key_WuJin_Model_Times.ToString(), times);
        PlayerPrefs.Save();
    }

    public void Reset_WuJin_Model_Times()
    {
        ConstTools.LogError("---重置 --无尽模式的次数---");
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.Key_WuJin_Model_Times.ToString(), (int)0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds up only the 1-to-3 values; locked (0) and open-unrated (9) stages count nothing.
    /// Example: {1:3, 2:9, 3:2, 4:0} gives 5.
    /// </summary>
    public void GetAllStageStarNum()
    {
        int num = 0;
        foreach (int value in ConstValue.prefab_StageStar_fenjie.Values)
        {
            if (value >= 1 && value <= 3)
            {
                num += value;
            }
        }
        ConstValue.starGetAll = num;
    }

    #endregion

    #region   额外特殊任务

    /// <summary>
    /// Special-mission state is a comma-separated list of "n*v" with n counting from 1, one entry
    /// per stage in position order.
    /// </summary>
    public void InitOtherMission()
    {
        string strKey = Enum_PlayerPrefsKey.KeyOtherMissionStage.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            ConstValue.prefab_StageOtherMission = PlayerPrefs.GetString(strKey);
           string strNewData = string.Empty;
            string[] str_sub = ConstValue.prefab_StageOtherMission.Split(',');
            // If the saved list is shorter than the stage count, zero entries are appended for the
            // extra stages: 3 saved with 5 stages appends ",4*0,5*0".
            if (str_sub.Length != publicData.List_JiangLi_Stage.Count)
            {
                int iChangS = publicData.List_JiangLi_Stage.Count - str_sub.Length;
                strNewData = ",";
                for (int i = str_sub.Length; i < publicData.List_JiangLi_Stage.Count; i++)
                {
                    string  str = (i + 1) + "*0";
                    if (i == publicData.List_JiangLi_Stage.Count - 1)
                    {
                        strNewData = strNewData + str;
                    }
                    else
                    {
                        strNewData = strNewData + str + ',';
                    }
                    
                }
                Debug.LogError("-----追加的数据为---" + strNewData);
                ConstValue.prefab_StageOtherMission = ConstValue.prefab_StageOtherMission + strNewData;
                PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyOtherMissionStage.ToString(), ConstValue.prefab_StageOtherMission);
                PlayerPrefs.Save();
            }
        }
        else
        {
            // With no save, an all-zero list is built in memory only; the first
            // Save_OtherMission_Stage writes it to PlayerPrefs.
            string jsonStr = string.Empty;

            for (int i = 0; i < publicData.List_JiangLi_Stage.Count; i++)
            {
                string str = (i + 1) + "*0";
                if (i == publicData.List_JiangLi_Stage.Count - 1)//最后的逗号切记没有
                {
                    jsonStr = jsonStr + str;
                }
                else
                {
                    jsonStr = jsonStr + str + ',';
                }
            }
            ConstValue.prefab_StageOtherMission = jsonStr;//暂时设置为全0  任务暂时就为0 其他要被初始化数据后才会为 1
        }
    }
    /// <summary>
    /// 保存 特殊任务完成情况
    /// </summary>
    /// <param name="indexStage"></param>
    /// <param name="iValue"></param>
    public void Save_OtherMission_Stage(int indexStage, int iValue)
    {
        // indexStage is 1-based and addresses a position in the list, not a key. The empty check
        // only logs; nothing is written in that case.
        if (string.IsNullOrEmpty(ConstValue.prefab_StageOtherMission))
        {
            Debug.LogError("额外特殊任务  字符串 空错误::::: ");
        }
        else
        {

            string[] strSubs = ConstValue.prefab_StageOtherMission.Split(',');
            // Example: "1*0,2*0,3*0" with (2, 1) becomes "1*0,2*1,3*0".
            strSubs[indexStage - 1] = indexStage + "*" + iValue;
            string strSave = string.Empty;
            string strSubSave = string.Empty;
            // Only the first stage-count entries are joined back, with no trailing comma.
            for (int i = 0; i < publicData.List_JiangLi_Stage.Count; i++)
            {
                if (i == publicData.List_JiangLi_Stage.Count - 1)
                {
                    strSubSave = strSubs[i];
                }
                else
                {
                    strSubSave = strSubs[i] + ",";
                }
                strSave = strSave + strSubSave;
            }
            ConstValue.prefab_StageOtherMission = strSave;//将保存的 String  格式化缓存
            PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyOtherMissionStage.ToString(), ConstValue.prefab_StageOtherMission);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Stage为从1开始
    /// </summary>
    /// <param name="indexStage"></param>
    /// <returns></returns>
    public bool Get_OtherMission_Stage(int indexStage)
    {
        bool bPass = false;
        if (string.IsNullOrEmpty(ConstValue.prefab_StageOtherMission))
        {
            Debug.LogError("额外特殊任务  字符串 空错误::::: ");
        }
        else
        {
            // Reads by position, so entries must stay consecutive; a value of "1" means passed,
            // and anything else means not passed.
            string[] strs = ConstValue.prefab_StageOtherMission.Split(',');//编号必须是连续的 、、
            string[] strKeyValues = strs[indexStage - 1].Split('*');
            bPass = (strKeyValues[1].Equals("1"));
        }

        return bPass;
    }
    #endregion

    #region 首次通关解锁
    public void InitFristPassStage_JiangLi()
    {
    }

    public void Save_FristPassStage_JiangLi(int indexStage)
    {
    }
    #endregion

    #region//------  评级信息----//
    /// <summary>
    /// Stage 0 always reports S, and a stage beyond the stage count reports C. Other stages read
    /// row iStage - 1 of prefab_StagePingJi.
    /// </summary>
    public Enum_StageScoreGrade GetStagePingJiInfo(int iStage) {
        if (iStage == 0)
        {
            return Enum_StageScoreGrade.S;
        }
        if (iStage > publicData.List_JiangLi_Stage.Count)
        {
            ConstTools.LogError("这算哪门子事儿？请通知程序员");
            return Enum_StageScoreGrade.C;
        }
        return (Enum_StageScoreGrade)(ConstValue.prefab_StagePingJi[iStage - 1, 1]);
    }

    /// <summary>
    /// 修改过 
    /// </summary>
    /// <param name="iStage"></param>
    /// <returns></returns>
    public bool IsPassWithS(int iStage) {
        // Compares grades by their enum int values: a grade at or above B returns true, so stage 0
        // always passes.
        int iNum = (int)(Enum_StageScoreGrade.B);
        int itt = (int)(GetStagePingJiInfo(iStage));
        if (itt >= iNum)
        {
            return true;
        }
        return false;
    }

        /// <summary>
         ///在过关界面评级完成时，调用该方法保存评级信息
         /// </summary> 
    public void SavePrefab_StagePingJi(int indexStage ,Enum_StageScoreGrade eGrade) {
        // Teaching mode never changes saved grades.
        if (ConstValue.attrStageMode == Enum_StageMode.教学模式)
        {
            return;
        }

        int iNum = (int)(Enum_StageScoreGrade.B);
        //-----------------//
        if (ins.IsPassWithS(indexStage) == false && (int)(eGrade) >= iNum)
        {
            // Flags the select-stage view only when the stage first reaches B or better.
            NSNSSelectStageRoot_Dynamic.bNewPingJi = true;//保存一下  NSNSSelectStageRoot 刷新
        }
        //-----------------//
        int iGrade = (int)eGrade;
        // Column 0 of each row should hold the stage number; a mismatch is logged but the grade is
        // still written.
        if (ConstValue.prefab_StagePingJi[indexStage - 1, 0] !=indexStage)
        {
            ConstTools.LogError("big wrong .....");
        }
        ConstValue.prefab_StagePingJi[indexStage - 1, 1] = iGrade;
        string strSave = string.Empty;
        // All rows are serialised as "stage*grade" pairs joined by commas and saved under
        // KeyStagePingJiSave.
        for (int i = 0; i < publicData.List_JiangLi_Stage.Count; i++)
        {
            string  str = ConstValue.prefab_StagePingJi[i, 0] + "*" + ConstValue.prefab_StagePingJi[i, 1];
            if (i == publicData.List_JiangLi_Stage.Count - 1)
            {
                strSave = strSave + str;
            }
            else
            {
                strSave = strSave + str + ',';
            }
        }
        PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyStagePingJiSave.ToString(), strSave);
        PlayerPrefs.Save();
    }
    #endregion

	/// <summary>
	/// 显示项目类型 的教学
	/// </summary>
	/// <param name="eGroup">Enum_TeachGroup</param>
	public void ShowTeach_SpanPanel(Enum_TeachGroup eGroup){

        // Runs in a coroutine so the tutorial can be shown after the preparation step has taken
        // effect.
        StartCoroutine(ShowTeach_NextPanel(eGroup));

    }

    IEnumerator ShowTeach_NextPanel(Enum_TeachGroup eGroup)
    {
        TeachBLL.Teach_PreShow();
        // Yielding a plain value waits one frame, so ShowTeach runs two frames after
        // Teach_PreShow.
        yield return 1;
        yield return 1;
        TeachBLL.ShowTeach(eGroup);
    }


    // 判断国外版（version = by）是否解锁某一冲客
    public static bool IsHaveChongKe(RoleData.NSNS_FormType eForm)
    {
        // A form counts as owned when its "Unlock_" key exists; the stored value is not read.
        string cons_str = "Unlock_";
        string strKey = cons_str + eForm.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            return true;
        }
        return false;
    }
    // 判断国外版（version = by）是否解锁某一冲客
    // bool bExceptGift = true：排除礼物冲客（无论如何都会触发return true）
    // bool bExceptGift = false：检测所有冲客（若解锁任意“非礼物”冲客则return true）
    public static bool IsHaveChongKe(bool bExceptGift)
    {
        // Checks forms 0 to 5 and returns on the first owned one. When bExceptGift is true, Lgn is
        // skipped; when false, all six are checked.
        int type_TotalNum = 6;
        bool bHaveChongKe = false;
        for(RoleData.NSNS_FormType dType=0; (int)dType < type_TotalNum; ++dType)
        {
            if(bExceptGift && dType == RoleData.NSNS_FormType.Lgn)
            {
                continue;
            }
            bHaveChongKe = IsHaveChongKe(dType);
            if (bHaveChongKe)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// No selection gives 0. An owned form gives its stored level.
    /// </summary>
    public static int GetChongkeLevel() {
        if (formType_NSNS == RoleData.NSNS_FormType.EnumLength)
        {
            return 0;
        }
        string conststr = "Unlock_";
        string str = conststr + formType_NSNS.ToString();
        bool b = PlayerPrefs.HasKey(str);
        if (b) {
            return NSNS_formData[(int)formType_NSNS].level;
        }
        int temp = 0;
        int maxLength = 3;
        // An unowned form can still have a level through an activity reward: when the call reports
        // a positive count, the returned maxLength is used, which starts at 3.
        Active_Data_Static.ins.GetActive_JiangLi_FormType(formType_NSNS, ref maxLength, ref temp);
        if (temp > 0)
        {
            return maxLength;
        }
        //------------//
        return 0;
    }

    /// <summary>
    /// 计算多少个冲客达到过 某一级
    /// </summary>
    /// <param name="iLevel"></param>
    /// <returns></returns>
    public static int GetChongkeNum_OnLevel(int iLevel)
    {
        // Counts how many of the six forms have reached at least iLevel.
        int num = 0;
        for (int i = 0; i < 6; i++)
        {
            if (GodBLL.NSNS_formData[i].level >= iLevel)
            {
                num++;
            }
        }
        return num;
    }

    // 判断 当前获取的 冲客 类型 级别  是否是满 级 (已经解锁)
    public static bool IsChongkeMaxLevel()
    {
        // Compares GetChongkeLevel with the form's levelMax, so an activity-granted form is judged
        // by the activity level.
        if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength) {
            return false;
        }
        int level =  GodBLL.GetChongkeLevel();
        int max = GodBLL.NSNS_formData[(int)formType_NSNS].levelMax;
        return level == max;
    }


    /// <summary>
    /// 一键满级
    /// </summary>
    public void ChongkeOneKeyFull()
    {
        // A form already at its maximum level only logs; otherwise the level-up payment starts,
        // and the result arrives in ChongkeOneKeyFull_Success.
        int chongKeIndex = (int)GodBLL.formType_NSNS;
        if (NSNS_formData[chongKeIndex].level == NSNS_formData[chongKeIndex].levelMax)
        {
            Debug.LogError("严重错误");
        }
        else
        {
          PayALL.Pay_New(SomeCode.Enum_PayCodeType.冲客满级, ChongkeOneKeyFull_Success, null);
        }
    }

    /// <summary>
    /// On success, the current form's level becomes levelMax, is saved, and listeners are told; any
    /// other result only logs.
    /// </summary>
    private void ChongkeOneKeyFull_Success(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            int index = (int)GodBLL.formType_NSNS;
            int over = GodBLL.GetChongkeLevel();
            NSNS_formData[index].level = NSNS_formData[index].levelMax;
            NSNS_formData[index].Save();
            if (OnOneKeyFull_ChongKe != null)
            {
                OnOneKeyFull_ChongKe(GodBLL.formType_NSNS, NSNS_formData[index].levelMax);
            }
        }
        else
        {
            Debug.Log("---------------- 一键满级失败");
        }
    }


    /// <summary>
    /// 角色购买后 或 服务器下发数据后 出现按键被禁用 清理一下 当前选择冲客--耗时长
    /// </summary>
    public static void ResetFormType()
    {
        // The selection becomes the lowest-indexed owned form. When none is owned, it becomes the
        // first form with an activity reward.
        Debug.Log("-----重设当前冲客类型-----");
        string conststr = "Unlock_";
        GodBLL.formType_NSNS = RoleData.NSNS_FormType.EnumLength;
        for (int i = 0; i < 6; i++)
        {
            string str = conststr + ((RoleData.NSNS_FormType)i).ToString();
            if (PlayerPrefs.HasKey(str))
            {
                GodBLL.formType_NSNS = (RoleData.NSNS_FormType)i;
                break;
            }
        }
        // If neither search succeeds, EnumLength stays selected and is persisted as "no form".
        if (formType_NSNS == RoleData.NSNS_FormType.EnumLength)
        {
            for (int i = 0; i < 6; i++)
            {
                int temp = 0;
                int maxLength = 3;
                Active_Data_Static.ins.GetActive_JiangLi_FormType((RoleData.NSNS_FormType)i, ref maxLength, ref temp);
                if (temp > 0)
                {
                    formType_NSNS = (RoleData.NSNS_FormType)i;
                    break;
                }
            }
        }
        // The chosen form, or EnumLength, is written back to KeyUseForm.
        ConstTools.SetPlayerPrefsState(Enum_PlayerPrefsKey.KeyUseForm.ToString(), (int)GodBLL.formType_NSNS);
    }

    /// <summary>
    /// Keeps the current selection if it is owned or has an activity reward; otherwise falls back
    /// to ResetFormType.
    /// </summary>
    public static void CheckFormType() {
        if (formType_NSNS != RoleData.NSNS_FormType.EnumLength)
        {
            string conststr = "Unlock_";
            string str = conststr + formType_NSNS.ToString();
            bool b = PlayerPrefs.HasKey(str);
            if (!b)
            {
                int temp = 0;
                int maxLength = 3;
                Active_Data_Static.ins.GetActive_JiangLi_FormType(formType_NSNS, ref maxLength, ref temp);
                if (temp <= 0)
                {
                    ResetFormType();
                }
            }
        }    
    }
       
    #region 解锁一些功能
    /// <summary>
    /// Opens every stage as 9 (open, unrated) and removes the trailing comma. At least one stage is
    /// needed, since an empty string would make Remove receive -1 and throw.
    /// </summary>
    public void UnlockSomething() {
        List<int> LvalueKeys = new List<int>(publicData.List_JiangLi_Stage.Keys);
        ConstValue.prefab_StageStar = string.Empty;
        foreach (int keyRecord in LvalueKeys)
        {
            ConstValue.prefab_StageStar = ConstValue.prefab_StageStar + keyRecord + "*9" + ',';
        }
        ConstValue.prefab_StageStar = ConstValue.prefab_StageStar.Remove(ConstValue.prefab_StageStar.Length-1);

       string strKey =Enum_PlayerPrefsKey.KeyStageStarSave.ToString();
        PlayerPrefs.SetString(strKey, ConstValue.prefab_StageStar);
        PlayerPrefs.Save();
        //解锁无尽模式------------------//
        ConstTools.SetPlayerPrefsState(Enum_PlayerPrefsKey.KeyEndlessState.ToString(), 2);//2表示可以解锁 需要点击
        //解锁 寻宝模式
        ConstTools.SetPlayerPrefsState(Enum_PlayerPrefsKey.KeyXunbaoState.ToString(), 1);
        //提示：到这里来
        PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeySelectStageFirst.ToString(), Enum_TeachGroup.SelectStage.ToString());
        PlayerPrefs.Save();
        //冲客解锁
        string cons_str = "Unlock_";
        RoleData.NSNS_FormType eForeRoly = RoleData.NSNS_FormType.EnumLength;
        // Forms that already have an unlock key are left alone; every other form is given one.
        // eForeRoly tracks the last form that was already owned.
        for (int i = 0; i < 6; i++)
        {
            string str = cons_str + ((RoleData.NSNS_FormType)i).ToString();
            if (PlayerPrefs.HasKey(str))
            {
                eForeRoly = (RoleData.NSNS_FormType)i;
                continue;
            }
            ConstTools.SetPlayerPrefsState(str, 1);
        }
        //内存 数据 修复
        if (eForeRoly == RoleData.NSNS_FormType.EnumLength)
        {
            // If no form was owned before this call, Nvchongke becomes the in-memory selection.
            GodBLL.formType_NSNS = RoleData.NSNS_FormType.Nvchongke;
        }

    }

    #endregion

    public float GetGoldBonus() {
        float bonus = 0f;
        if (formType_NSNS != RoleData.NSNS_FormType.EnumLength)
        {
            int level = roleData[(int)formType_NSNS].level;
            return bonus / 100f;
        }
        return 0f;
    }

    /// <summary>
    /// Passes the common score-bonus property through unchanged.
    /// </summary>
    public float GetScoreBonus()
    {
        float bonus = CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_ScoreBonus);
        return bonus;
    }



    public void TiShi_ChouJiang_Times(int num) {

    }


    //倒计时 降低  start      //
    public void SaveTimeCD_XunBaoModel() {//保存 时间  CD 勇夺宝藏
        // Only treasure mode records a cooldown. The current time is saved under the stage's key,
        // and that stage's cooldown is doubled.
        if(ConstValue.attrStageMode == Enum_StageMode.寻宝模式)
        {
            string tempStr_ = Enum_PlayerPrefsKey.XunBao_.ToString() + ConstValue.strStageID_XunBao;
            PlayerPrefs.SetInt(tempStr_, 3);//暂时 没用到 保存一下 
            string strTime = System.DateTime.Now.ToString();
            string strCDKeySave = Enum_PlayerPrefsKey.XunBao_Time_CD_.ToString() + ConstValue.strStageID_XunBao;
            PlayerPrefs.SetString(strCDKeySave, strTime);//保存 开关的时间        
            int currID =  int.Parse(ConstValue.strStageID_XunBao);
            int newcd = Get_Times_XunBaoModel(currID);
            // Doubling starts from Get_Times_XunBaoModel, which may already have fallen back to 5
            // on a new day: 5, then 10, then 20, and back to 5 the next day.
            newcd *= 2;
            Save_Times_XunBaoModel(currID, newcd);
            Debug.Log(currID + " 寻宝模式 不论胜利失败  都计算 冷却时间: " + tempStr_ + "   " + strTime + "  冷却时间:" + newcd);
            PlayerPrefs.Save(); 
        }            
    }

    /// <summary>
    /// Reports whether a start time was saved for the stage. Without one, strTime is the current
    /// time as a long time string.
    /// </summary>
    public void GetTimeCD_XunBaoModel(int ID , ref bool isHave , ref string strTime) {//获取 时间  CD 勇夺宝藏
        string tempStr_ = Enum_PlayerPrefsKey.XunBao_Time_CD_.ToString() + ID;
        isHave = PlayerPrefs.HasKey(tempStr_);
        strTime = string.Empty;
        if (isHave)
        {
            strTime = PlayerPrefs.GetString(tempStr_);
        }
        else {
            strTime = System.DateTime.Now.ToLongTimeString();
        }
        Debug.Log("ishave: " + isHave + "  strTime: " + strTime);
    }

    /// <summary>
    /// Cooldown in minutes, defaulting to 5. A missing key is created with 5.
    /// </summary>
    public int Get_Times_XunBaoModel(int ID)
    {
        int cd = 5;
        string tempStr_ =Enum_PlayerPrefsKey.XunBao_Times_.ToString() + ID;
        bool b = PlayerPrefs.HasKey(tempStr_);
        if (b)
        {
            cd = PlayerPrefs.GetInt(tempStr_);
             Debug.Log("当前的冷却时间 time_cd: "+cd + "分钟");
             //---------------// 隔了一天了就默认 5分钟时间将 重置一下----//
             bool bb = false;
             string strTime = string.Empty;
             GetTimeCD_XunBaoModel(ID, ref bb, ref strTime);
             // The saved time is written with DateTime.Now.ToString and read back with
             // DateTime.Parse, both in the current culture.
             System.DateTime dateTime = System.DateTime.Parse(strTime);
             // When the saved time is in the past and the day of year has advanced, or the year is
             // later, 5 is returned. This reset is only in the return value until
             // Save_Times_XunBaoModel stores it.
             if (System.DateTime.Compare(System.DateTime.Now, dateTime) > 0)
             {
                 System.DateTime tDate = System.DateTime.Now;
                 int i_now = tDate.DayOfYear;
                 int i_pre = dateTime.DayOfYear;
                 //隔了一天了
                 if (i_now - i_pre >= 1 || System.DateTime.Now.Year > dateTime.Year)
                 {
                     //--初始化5分钟----//
                     Debug.LogError("第2天了 冷却时间 归置为5分钟");
                     cd = 5;
                 }
             }
        }
        else
        {
            PlayerPrefs.SetInt(tempStr_, cd);
        }
        PlayerPrefs.Save();
        return cd;
    }

    /// <summary>
    /// Overwrites the stored cooldown for one treasure stage.
    /// </summary>
    public void Save_Times_XunBaoModel(int ID ,int numTimesCD) {//保存当前关卡的CD时间
        string tempStr_ = Enum_PlayerPrefsKey.XunBao_Times_.ToString() + ID;
        PlayerPrefs.SetInt(tempStr_, numTimesCD);
        PlayerPrefs.Save();
    }
   
    /// <summary>
    /// IDs 40020 to 40024 inclusive count as this currency.
    /// </summary>
    public bool IsZuanShi(int ID_5) {
        if (ID_5 <= 40024 && ID_5 >= 40020)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each of these keys is a one-time flag: its presence means the event has happened, and the
    /// stored value is the key's own name.
    /// </summary>
    [HideInInspector]
    public string Key_ShouChong = "Key_ShouChong";
    [HideInInspector]
    public string Key_HuiKui = "Key_HuiKui";
    [HideInInspector]
    public string Key_JieSuo_QMX = "Key_JieSuo_QMX";
    /// <summary>
    /// These four arrays each hold five entries, one per position.
    /// </summary>
    [HideInInspector]
    public string[] strIconName = new string[] { "baoshi", "bs01", "bs02", "bs03", "bs04" };
    [HideInInspector]
    public string[] strIconNameBg = new string[] { "icon_bg_1", "icon_bg_1", "icon_bg_1", "icon_bg_1", "icon_bg_1" };
    [HideInInspector]
    public string[] strIconName_jinbi = new string[] { "jinbi", "ZhongJinBi", "XiaoCaiBuDai", "ZhongCaiBuDai", "DaCaiBuDai" };
    [HideInInspector]
    public string[] strIconNameBg_jinbi = new string[] { "icon_bg_0", "icon_bg_0", "icon_bg_0", "icon_bg_0", "icon_bg_0" };
    /// <summary>
    /// Columns follow Enum_ShangCheng_ZuanShi_Index, and values are strings that need parsing. In
    /// every row, column 4 equals column 0 plus column 1; column 3 is twice column 4 except in the
    /// first row.
    /// </summary>
    [HideInInspector]
    public string[,] ShangCheng_ZuanShi_Data = new string[,] {
        { "500", "0", "2", "500", "500", "1", "1" },
        { "600", "100", "6", "1400", "700", "1", "1" },
        { "1200", "200", "12", "2800", "1400", "0", "1" },
        { "1800", "400", "18", "4400", "2200", "1", "0" },
        { "2400", "600", "24", "6000", "3000", "0", "0" },
        { "3000", "800", "30", "7600", "3800", "1", "1" },
        { "6000", "2000", "60", "16000", "8000", "0", "1" },
        { "12800", "5000", "128", "35600", "17800", "0", "1" }
    };
    /// <summary>
    /// Columns follow Enum_ShangCheng_JinBi_Index; in every row, column 3 equals column 0 plus
    /// column 1, for example 1500 + 500 = 2000.
    /// </summary>
    [HideInInspector]
    public string[,] ShangCheng_JinBi_Data = new string[,] {
        { "1500", "500", "100", "2000" },
        { "5000", "1000", "300", "6000" },
        { "15000", "2000", "800", "17000" },
        { "24000", "3000", "1200", "27000" },
        { "50000", "5000", "2000", "55000" }
    };
    [HideInInspector]
    public int[,] i_ZuanShi_XiaoHao = new int[,] { { 1200, 800 }, { 1200, 800 }, { 1000, 600 }, { 1200, 800 } };

    /// <summary>
    /// True until SaveFirst_ShouChong has written the flag.
    /// </summary>
    public bool isFirst_ShouChong() { 
        bool b = PlayerPrefs.HasKey(Key_ShouChong);
        return !b;
    }

    /// <summary>
    /// Writes the flag only once; later calls find the key and do nothing.
    /// </summary>
    public void SaveFirst_ShouChong() {
        bool b = PlayerPrefs.HasKey(Key_ShouChong);
        if (!b)
        {
            Debug.LogError("没有Key值才保存------------首充---------------------");
            PlayerPrefs.SetString(Key_ShouChong, Key_ShouChong);
            PlayerPrefs.Save();
        }
    }
    //---//
    public bool isFirst_HuiKui() {
        bool b = PlayerPrefs.HasKey(Key_HuiKui);
        return !b;
    }

    public void SaveOnce_HuiKui()
    {
        bool b = PlayerPrefs.HasKey(Key_HuiKui);
        if (!b)
        {
            Debug.LogError("没有Key值才保存------------回馈---------------------");
            PlayerPrefs.SetString(Key_HuiKui, Key_HuiKui);
            PlayerPrefs.Save();
        }
    }
    //---//
    public bool isFirst_JieSuo_QMX() {
        bool b = PlayerPrefs.HasKey(Key_JieSuo_QMX);
        return !b;
    }

    public void SaveOnce_JieSuo_QMX()
    {
        bool b = PlayerPrefs.HasKey(Key_JieSuo_QMX);
        if (!b)
        {
            Debug.LogError("没有Key值才保存------------全明星--------------------");
            PlayerPrefs.SetString(Key_JieSuo_QMX, Key_JieSuo_QMX);
            PlayerPrefs.Save();
        }
    }
    //次数内 不要重置的数据--以上
    public static void ResetNum_InStage() {
        // Clears the per-run counters and the item counts before a new run.
        iJinBi_InStage = 0;
        iNengLiang_InStage = 0;
        iRevive_InStage = 0;
        iJLY_InStage = 0;

        lstDaojuNum.Clear();
    }
    /// <summary>
    /// 物品的数量
    /// sample:111L,//010-CiTieCount-磁铁数量,
           /// 110L,//000-WuDiCount-无敌数量,
           /// 102L,//002-DoubleEnergyCount-2倍能量豆数量,
           /// 103L,//003-JinBiShuangBeiCount-金币双倍数量,
           //=======饼干与蛋糕=====//
           /// 122L,//022-AddSpeed=22,//最多堆叠 5 个加速道具
           /// 115L,//015-XiaoNengLiangDou
           /// 119L,//019-XiaoJinBi
    /// </summary>
    /// <param name="playerCount"></param>
    public static void DaojuNum_InStage(CollectData playerCount) {
        // Copies fixed slots of arrItemNum into the item map: 0, 2, 3, 1, 22, 15 and 19.
        // arrItemNum must therefore have at least 23 entries, and each assignment adds or
        // overwrites its key.
        lstDaojuNum[Enum_ItemID.CiTie] = (int)playerCount.arrItemNum[0];
        lstDaojuNum[Enum_ItemID.DoubleEnergy] = (int)playerCount.arrItemNum[2];
        lstDaojuNum[Enum_ItemID.JinBiShuangBei] = (int)playerCount.arrItemNum[3];
        lstDaojuNum[Enum_ItemID.WuDi] = (int)playerCount.arrItemNum[1];
        lstDaojuNum[Enum_ItemID.AddSpeed] = (int)playerCount.arrItemNum[22];
        lstDaojuNum[Enum_ItemID.XiaoNengLiangDou] = (int)playerCount.arrItemNum[15];
        lstDaojuNum[Enum_ItemID.XiaoJinBi] = (int)playerCount.arrItemNum[19];

        // Also snapshots the current form, its level and arrOtherCount[2] for the run.
        chongke_InStage = GodBLL.formType_NSNS;
        chongkeLevel_InStage = GetChongkeLevel();
        iSkillCount_InStage = playerCount.arrOtherCount[2];

    }

    /// <summary>
    /// 推入 每日的奖励
    /// </summary>
    /// <param name="list"></param>
    public void Push_JiangLiFaFang_View(List<int> list)
    {
        // The reward view is spawned under obiUI_2, moved to a fixed offset, and given the reward
        // list as an array.
        Transform trans = ChangeView.ShowView("V2_UIRoot_JiangLiFaFang_View", Enum_PrefabType.UI_V2, obiUI_2.transform, null, null);
        trans.localPosition = new Vector3(3456f, 3456f, 0f);
        JiangLiFaFang_View_CS design = trans.GetComponent<JiangLiFaFang_View_CS>();
        design.Init_Data_JiangLiFaFang(list.ToArray());
    }

    /// <summary>
    /// Shows the pending push once and clears isHavePush; strPushInfo itself is kept.
    /// </summary>
    public void ShowPush() {
        if (isHavePush && !string.IsNullOrEmpty(strPushInfo))//防止点击首充后 数据转换 missing
        {
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, strPushInfo, null, null);
            isHavePush = false;
        }
    }

   //-----------------//
    #region 优惠券  5折
    /*
     * 告诉策划 1天  到期
     * 告诉服务器 1天 到期  客户端功能也就没有了
     * 
     * */

    public enum Enum_ZheKou
    {
        /// <summary>
        /// None means no discount is shown; Load_ZheKou and Read_5Zhe_YouXiaoGuo choose among these
        /// values.
        /// </summary>
        None,
        八折活动,
        五折活动,
    }

    [HideInInspector]
    public Enum_ZheKou enum_ZheKou = Enum_ZheKou.None;
	public DelegatePublic Call_DelegatePublic;
    /// <summary>
    /// Activity 107 decides whether any discount applies. When the activity is active, the key is
    /// rebuilt first and then read, which gives either 五折活动 or 八折活动.
    /// </summary>
    public void Load_ZheKou() {

        if (Active_Data_Static.ins.IsHaveActivity_Data( ActivityData.EActivityID.E_ACTIVITY_ID_107))
        {
            Set_KeyPlayerPrefs_5Zhe();
            Read_5Zhe_YouXiaoGuo();
        }
        else
        {
            enum_ZheKou = Enum_ZheKou.None;
        }

        Debug.Log("enum_ZheKou: " + enum_ZheKou);
    }

    [HideInInspector]
    public bool isPaiMingChange = false;
    public delegate void DelegatePublic();

   
    public string str_107_time_activity = string.Empty;
    /// <summary>
    /// Default key used until Set_KeyPlayerPrefs_5Zhe adds the activity time; Save_5Zhe and
    /// Read_5Zhe_YouXiaoGuo both use the current value.
    /// </summary>
    string KeyPlayerPrefs_5Zhe = "KeyPlayerPrefs_5Zhe_";
    /// <summary>
    /// A non-empty activity time gives a key per activity period, "KeyPlayerPrefs_5Zhe_" + time +
    /// "_107", so a date saved in one period is not read in another.
    /// </summary>
    public void Set_KeyPlayerPrefs_5Zhe() {
        if (!string.IsNullOrEmpty(this.str_107_time_activity))
        {
            KeyPlayerPrefs_5Zhe = "KeyPlayerPrefs_5Zhe_" + this.str_107_time_activity + "_107";
            Debug.Log("107活动开启>>>本次的KEY值:" + KeyPlayerPrefs_5Zhe);
        }
    }

    /// <summary>
    /// Stores today's date under the discount key and immediately recomputes the discount state.
    /// </summary>
    public void Save_5Zhe() {
        //---------//
        string nowTime = DateTime.Now.Date.ToShortDateString();

        PlayerPrefs.SetString(KeyPlayerPrefs_5Zhe, nowTime);
        PlayerPrefs.Save();
        Debug.Log("在活动期间 保存5折卡的生效时间---------" + nowTime);
        Read_5Zhe_YouXiaoGuo();
    }

    /// <summary>
    /// A saved date that ConstTools.isTodayBigger does not report as passed gives 五折活动. An expired
    /// or missing date gives 八折活动.
    /// </summary>
    public void Read_5Zhe_YouXiaoGuo() {

        bool b = false;
        if (PlayerPrefs.HasKey(KeyPlayerPrefs_5Zhe))
        {
            if (ConstTools.isTodayBigger(KeyPlayerPrefs_5Zhe))
            {
                Debug.Log("当前日期大于保存日期1天了  5折卡失效");
                b = false;
            }
            else
            {
                Debug.Log("还在有效期");
                b = true;
            }
        }
        else
        { // 如果没有存储的数据 就是没买过计费点 也就根本没5折优惠
            Debug.Log("如果没有存储的数据 就是没买过计费点 也就根本没5折优惠");
            b = false;
        }

        if (b)
        {
            enum_ZheKou = Enum_ZheKou.五折活动;
        }
        else
        {
            enum_ZheKou = Enum_ZheKou.八折活动;
        }
    }

    /// <summary>
    /// 钻石价格的折扣显示: 是否打折, 折扣字样, 打折后的钻石数, 价格颜色与描边
    /// </summary>
    public void Get_Data_ZheKou(ref bool isZheKou, ref string strZheKou, ref int iZuanShi, ref Color color, ref UILabel.Effect effect, ref Color effectColor)
    {
        // Prices are integers. At 八折活动, 125 becomes 125 * 8 / 10 = 100; at 五折活动, 125 / 2 = 62.
        // With no discount, the label text, price and colours are left as the caller passed them.
        isZheKou = enum_ZheKou != Enum_ZheKou.None;
        if (enum_ZheKou == Enum_ZheKou.八折活动)
        {
            strZheKou = "8折";
            iZuanShi = iZuanShi * 8 / 10;
        }
        else if (enum_ZheKou == Enum_ZheKou.五折活动)
        {
            strZheKou = "5折";
            iZuanShi = iZuanShi / 2;
        }
        if (isZheKou)
        {
            color = new Color(164f / 255f, 249f / 255f, 127f / 255f);//[a4f97f] 同 "现在只需" 的折后价
            effect = UILabel.Effect.Outline;
            effectColor = Color.black;
        }
    }

    #endregion
    #region Version Data Update
    //数据转换   客户端为了版本更新  数据迁移  或 数据转换   每2个版本号 存储一次 追加一个 转换
    
    private void VersionDataConvert(float localVersion, float currentVersion)
    {
        // Runs the migration methods between the stored and running versions in single steps,
        // finding each by name through reflection.
        Type curtType = this.GetType();
        if (curtType == null) {
            return;
        }
        
        // The migration methods are private instance methods, so both flags are needed for
        // GetMethod to find them.
        System.Reflection.BindingFlags iBindFlags    
  = System.Reflection.BindingFlags.NonPublic    
   | System.Reflection.BindingFlags.Instance;  
        System.Reflection.MethodInfo tempMethodInfo = null;

        // Versions are turned into whole hundredths so the loop compares integers: 1.11 becomes
        // 111.
        int localVersionInt = Mathf.RoundToInt(localVersion * 100);//浮点数精度问题
        int currentVersionInt = Mathf.RoundToInt(currentVersion * 100);

        
        localVersionInt = 200;
        System.Text.StringBuilder builder = new StringBuilder();
        for (int i = localVersionInt; i < currentVersionInt; i++)//实质循环 每次升1级
        {
            // At 111 the step is named 111To200 and i is set to 199, so the loop's increment
            // continues at 200.
            if (i == 111)
            {
                builder.Append("Version_DataUpdate_");
                builder.Append(i);
                builder.Append("To");
                builder.Append(200);
                i = 200 - 1;
            }
            else
            {
                builder.Append("Version_DataUpdate_");
                builder.Append(i);
                builder.Append("To");
                builder.Append(i + 1);
            }

            // Each step looks for a name like "Version_DataUpdate_150To151"; a missing method is
            // skipped. The builder is emptied after every step.
            tempMethodInfo = curtType.GetMethod(builder.ToString(), iBindFlags);
            if (tempMethodInfo != null)
            {    
                //this 实例代表 class GodBLL    
                tempMethodInfo.Invoke(this, null);    
            }
            builder.Remove(0, builder.Length);
        }
    }

    private void Version_DataUpdate_110To111() {
        //空的 方法
       
    }

	/// <summary>
	/// 1.11.1  下调到 2.00.0
	/// </summary>
    private void Version_DataUpdate_111To200() {
		// Removes the old activation-sequence keys.
		ResetActivationSequence ();
        InheritClockLevel();
    }

	/// <summary>
	/// 将此前使用PlayerPrefs存储至本地的活动节点数据全部删除
	/// </summary>
	private void ResetActivationSequence() {
		// Deletes every PlayerPrefs key whose name equals a member name of
		// Enum_ActivationSequenceType.
		Type type = typeof(Enum_ActivationSequenceType);
		string[] arrStr = Enum.GetNames(type);
		foreach (string str in arrStr)
		{
			if (PlayerPrefs.HasKey(str))
			{
				PlayerPrefs.DeleteKey(str);
			}
		}
	}

    /// <summary>
    /// 继承闹钟的关卡
    /// </summary>
    private void InheritClockLevel()
    {
        
    }
    #endregion

    /// <summary>
    /// 用与加载 界面公共部分BeiJing  type 为0 -> 10
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public V2_UIRoot_BeiJing_CS Load_Public_BackGround(int type,Transform transParent) {
        // The prefab name is "V2_UIRoot_BeiJing_" plus type, so 3 gives "V2_UIRoot_BeiJing_3". A
        // null parent falls back to objUi, and the view is moved to a fixed offset.
        Transform trans = null;
        if (null != transParent)
        {
            trans = ChangeView.ShowView("V2_UIRoot_BeiJing_" + type, Enum_PrefabType.UI_V2, transParent, null, null);
        }
        else
        {
           trans = ChangeView.ShowView("V2_UIRoot_BeiJing_" + type, Enum_PrefabType.UI_V2, this.objUi.transform, null, null);
        }
        trans.localPosition = new Vector3(5432f, 5678f, 0f);
        //---//
        return trans.GetComponent<V2_UIRoot_BeiJing_CS>();
    }

    //-----------------//
    string Key_Sorce_WuJin = "Key_Sorce_WuJin";
    /// <summary>
    /// Keeps the best endless score under its own key. The first score is always new, and later
    /// scores must be strictly higher: with 300 stored, 300 returns best 300 and isNew false.
    /// </summary>
    public void SaveUpdate_Sorce_WuJin(int scoreCurr,ref int scoreBest,ref bool isNew) {

        bool b = PlayerPrefs.HasKey(Key_Sorce_WuJin);

        if (b)
        {
            int lastValueSave = PlayerPrefs.GetInt(Key_Sorce_WuJin);//上一次保存的值
            if (scoreCurr > lastValueSave)
            {
                PlayerPrefs.SetInt(Key_Sorce_WuJin, scoreCurr);
                scoreBest = scoreCurr;//显示在面板  刷新 显示
                isNew = true;
            }
            else {
                scoreBest = lastValueSave;
                isNew = false;
            }
        }
        else {
            PlayerPrefs.SetInt(Key_Sorce_WuJin, scoreCurr);
            scoreBest = scoreCurr;
            isNew = true;
        }
       PlayerPrefs.Save();
    }
    //-----------//
    /// <summary>
    /// 图片 底板 转换  一层深色一层淡色 读取出来直接用用 需谨慎操作
    /// 地板 银色的
    /// 紫框的 主要是
    /// 小皇冠们的 蓝框的
    /// 小紫框
    /// 绿框
    /// 大框
    /// UI 蓝框
    /// isMini
    /// xiaozi
    /// xiaolv
    /// </summary>
    /// <param name="iconName_bg"></param>
    /// <returns></returns>
    public string LoadIconBg(string iconName_bg) {
        // icon_bg_1 maps to "xiaozi", icon_bg_3 to "xiaolan", and anything else to "xiaolv". The
        // argument must not be null, since Equals is called on it.
        if (iconName_bg.Equals("icon_bg_1"))
        {
            //紫框可用
            return "xiaozi";
        }
        else if (iconName_bg.Equals("icon_bg_3"))
        {
            //蓝框可用
            return "xiaolan";

        }
         return "xiaolv";
    }

    /// <summary>
    /// 万能 UI  １　
    /// </summary>
    /// <returns></returns>
    public Transform Click_Push_ShuXing_View() {
        // Spawns the attribute view under obiUI_2 at a fixed offset and returns it for the caller
        // to fill.
        Transform trans = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_ShuXingView.ToString(), Enum_PrefabType.UI_V2, this.obiUI_2.transform, null, null);
        trans.localPosition = new Vector3(-5000f,0f,0f);
        return trans;
    }


    #region //------//

    /// <summary>
    /// 奖励道具
    /// </summary>
    /// <param name="ID_5"></param>
    /// <param name="num"></param>
    /// <param name="isPiaoZi">会产生飘字</param>
    public void JiangLi_DaoJu(int ID_5,int num,bool isPiaoZi) {

        // Trial items are checked before the currency ID range; anything else goes through
        // ChangeItemNum.
        bool isZuanShi = ins.IsZuanShi(ID_5);
        bool isShiYong = publicData.Is_In_ShiYong_ID_5(ID_5);
        int timesLevel = 0;
        if (isShiYong)
        {
            string roleFormCurrSave = string.Empty;
            publicData.Get_JiangLi_DaoJu_Times_Level_ShiYong(ID_5, ref roleFormCurrSave,ref timesLevel);
            if (string.IsNullOrEmpty(roleFormCurrSave))
            {
                Debug.LogError("试用道具 错误!!");
                return;
            }
            // The trial record is "form*timesMax": "2*5" sets form 2 with a maximum of 5, at the
            // level returned above.
            string[] strs = roleFormCurrSave.Split('*');
            RoleData.NSNS_FormType formType = (RoleData.NSNS_FormType)(int.Parse(strs[0]));
            int timesMax = int.Parse(strs[1]);
            publicData.Set_JiangLi_FormType(formType, timesMax, timesLevel);
            //--飘--//
            if (isPiaoZi)
            {
                PopupLabelBLL.ShowEarnItem(Vector3.zero, publicData.Get_JiangLi_DaoJu_Name_CHN(ID_5), num.ToString(), publicData.Get_JiangLi_DaoJu_IconName(ID_5));
            }
        }
        else if (isZuanShi)
        {
            publicData.Change_Num_XiaoZuanShi(num, true);
        }
        else
        {
            // ChangeItemNum reads is_popupLabel to decide whether to show floating text, so the
            // flag is set just before the call.
            publicData.is_popupLabel = true;//在 changeItemNUm 获取该值  从而飘字
			publicData.ChangeItemNum(ID_5, num);
        }

        //------//
        if (isPiaoZi && anchorRT != null)
        {
            // After a reward that floats text, the top-right currency counters are redrawn.
            anchorRT.DrawGouYu();
            anchorRT.DrawJinBi();
        }
    }
    #endregion

    /// <summary>
    /// 查看升星开关打开满足任务要求了么
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public int is_StarOpen_Show(int ID) {
        // The key is the enum member name followed by the ID; a missing key gives 0.
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(Enum_PlayerPrefsKey.Key_StarOpen_);
        builder.Append(ID);
        string save = builder.ToString();
        bool isHave = PlayerPrefs.HasKey(save);
        if (isHave)
        {
          return  PlayerPrefs.GetInt(save);
        }
        return 0;
        
    }
    /// <summary>
    /// 查看升星开关打开满足任务要求了么
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public int is_StarOpen_Show(string ID)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(Enum_PlayerPrefsKey.Key_StarOpen_);
        builder.Append(ID);
        string save = builder.ToString();
        bool isHave = PlayerPrefs.HasKey(save);
        if (isHave)
        {
            return PlayerPrefs.GetInt(save);
        }
        return 0;

    }
    /// <summary>
    /// 清理UI
    /// </summary>
    public void V2_Clear_UI_ALL_123()
    {
        // Clears all three UI roots. Each pass keeps tutorial panels.
        this.ClearUI();
        this.V2_Clear_UI_2_ALL();
        this.V2_Clear_UI_3_ALL();
    }

    public void V2_Clear_UI_2_ALL()
    {
        // Same rule as ClearUI, applied to obiUI_2.
        if (this.obiUI_2.transform.childCount > 0)
        {
            Transform trans = null;
            for (int i = this.obiUI_2.transform.childCount - 1; i >= 0; i--)
            {
                trans = obiUI_2.transform.GetChild(i);
                //-----------//
                TeachBLL teach = trans.GetComponent<TeachBLL>();
                if (null != teach)
                {
                    continue;
                }
                //-----------//
                if (null != trans)
                {
                    GameObject.Destroy(trans.gameObject);
                }
            }
        }
    }

    public void V2_Clear_UI_2_Not_ALL(string strMy)
    {
        // Keeps children named strMy and destroys all others, including tutorial panels.
        if (null != this.obiUI_2 && obiUI_2.transform.childCount > 0)
        {
            Transform trans = null;
            for (int i = this.obiUI_2.transform.childCount - 1; i >= 0; i--)
            {
                trans = obiUI_2.transform.GetChild(i);
                if (trans.name.Equals(strMy))
                {
                    continue;
                }
                if (null != trans)
                {
                    GameObject.Destroy(trans.gameObject);
                }
            }
        }
    }

    public void V2_Clear_UI_3_ALL()
    {
        if (this.obiUI_3.transform.childCount > 0)
        {
            Transform trans = null;
            for (int i = this.obiUI_3.transform.childCount - 1; i >= 0; i--)
            {
                trans = obiUI_3.transform.GetChild(i);
                //-----------//
                TeachBLL teach = trans.GetComponent<TeachBLL>();
                if (null != teach)
                {
                    continue;
                }
                //-----------//
                if (null != trans)
                {
                    GameObject.Destroy(trans.gameObject);
                }
            }
        }
    }

    public void V2_Clear_UI_3_Not_ALL(string strMy)
    {
        if (null != this.obiUI_3 && obiUI_3.transform.childCount > 0)
        {
            Transform trans = null;
            for (int i = this.obiUI_3.transform.childCount - 1; i >= 0; i--)
            {
                trans = obiUI_3.transform.GetChild(i);
                if (trans.name.Equals(strMy))
                {
                    continue;
                }
                if (null != trans)
                {
                    GameObject.Destroy(trans.gameObject);
                }
            }
        }
    }

	/// <summary>
	/// Decides how a form can be obtained. LoginGet and StarUnlock only show a message; the
	/// remaining types price the form in one currency and either offer it for that currency or
	/// offer a paid purchase.
	/// </summary>
	public void UnLockChongke(RoleData.NSNS_FormType theFormType) {

		PublicData.Enum_GoldOrDiamond eGoldType = publicData.GetBuyRolePayType (theFormType);
		// Login-granted forms cannot be bought, so the method returns after the message.
		if (eGoldType == PublicData.Enum_GoldOrDiamond.LoginGet) {
			Transform trans = MessageBox.ShowMessageBox (MessageBox.Enum_Type.ButtonOK, "每日登陆游戏将免费获得该角色", null, null);
			return;
		} else if (eGoldType == PublicData.Enum_GoldOrDiamond.StarUnlock) {
			Transform trans = MessageBox.ShowMessageBox (MessageBox.Enum_Type.ButtonOK, "获取更多星星来解锁角色", null, null);
		} else {

			//选择 不同货币 的 解锁方式
			int costGold = 0;
			int costDiamond = 0;
			int costPiece = 0;

			// Price_Buy is read as one number and charged in a single currency. The other two
			// costs stay 0, so their affordability checks always pass.
			int needNum = (int.Parse(publicData.GetRoleAttr (theFormType, PublicData.Enum_RoleAttrIndex.Price_Buy, 0)));
			int iJinBi = publicData.attrJinBi;
			int iGouYu = publicData.attrGouYu;
			int iFenSiSuiPian = publicData.GetItemNum (Enum_ItemID.FenSiSuiPian);
			string conststr = "Unlock_";
			if (eGoldType == PublicData.Enum_GoldOrDiamond.Gold) {
				costGold = needNum;
			} else if (eGoldType == PublicData.Enum_GoldOrDiamond.Diamond) {
				costDiamond = needNum;
			} else if (eGoldType == PublicData.Enum_GoldOrDiamond.RolePiece) {
				costPiece = needNum;
			} 

			// theFormNeedToBuy is stored before the dialog opens, so whichever callback runs later
			// knows the form.
			if (iJinBi >= costGold && iGouYu >= costDiamond && iFenSiSuiPian >= costPiece)
			{
				theFormNeedToBuy = theFormType;
				string strContent = "您是否要花费\n";
				if (costGold > 0) {
					strContent = strContent + "[ffff00]" + costGold.ToString () + "金币[-]\n";
				}
				if (costDiamond > 0) {
					strContent = strContent + "[ffff00]" + costDiamond.ToString () + "钻石[-]\n";
				}
				if (costPiece > 0) {
					strContent = strContent + "[ffff00]" + costPiece.ToString () + "冲客碎片[-]\n";
				}
				strContent = strContent + "购买该冲客";
				// The purchase callback is passed in the dialog's second callback slot, and
				// SetMessageBox_2 labels that button 购买.
				Transform trans = MessageBox.ShowMessageBox (MessageBox.Enum_Type.ButtonYesNo, strContent, null, ClickBuy_WithJinbi);
				MessageBox.SetMessageBox_2 (trans, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.左键背景_2, MessageBox.Enum_Word_Type.右键背景_1);
			}
			else {//购买  你的金豆不足 或者 去充值购买  角色卡  冲客卡

				string strContent = "您没有达到解锁冲客的条件\n是否";
				theFormNeedToBuy = theFormType;
				// Without enough currency, the dialog offers the real-money package for this form
				// at the price from SomeCode.GetPrice.
				SomeCode.Enum_PayCodeType ePayFormType = publicData.GetRoleBuyType (theFormType);
				int iPrice = SomeCode.GetPrice (ePayFormType);
				string strPrice = iPrice.ToString ();
				strContent = strContent + "[ff0000]" + strPrice + "元[-]购买[FF0000]" + ePayFormType.ToString () + "[-]";
				Transform trans = MessageBox.ShowMessageBox (MessageBox.Enum_Type.ButtonYesNo, strContent, null, Click_OneKey_Buy);
				MessageBox.SetMessageBox_2 (trans, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.左键背景_2, MessageBox.Enum_Word_Type.右键背景_1);
			}

		}
	}

    /// <summary>
    /// Form chosen in the last purchase dialog; EnumLength until a dialog opens.
    /// </summary>
    private RoleData.NSNS_FormType theFormNeedToBuy = RoleData.NSNS_FormType.EnumLength;
	/// <summary>
	/// 点计费点
	/// </summary>
	public void Click_OneKey_Buy() {
		
		// The form's ChongKeType picks the payment code; only the two listed types can be bought,
		// and any other type logs and returns.
		RoleData.NSNS_FormType theRoleChosed = theFormNeedToBuy;//选择了次 冲客角色
		int chongKeType = int.Parse(publicData.GetRoleAttr(theRoleChosed, PublicData.Enum_RoleAttrIndex.ChongKeType, 0));
		SomeCode.Enum_PayCodeType ePayCodeType;
		switch ((Enum_ChongKeType)chongKeType)
		{
			case Enum_ChongKeType.ZhongJiChongKe:
                ePayCodeType = SomeCode.Enum_PayCodeType.终极冲客;
				break;
			case Enum_ChongKeType.GuanJunChongKe:
                ePayCodeType = SomeCode.Enum_PayCodeType.冠军冲客;
				break;
			default:
				Debug.LogError("严重错误");
				return;
		}
        PayALL.Pay_New(ePayCodeType, Click_OneKey_Buy_Success, null);
	}

    private void Click_OneKey_Buy_Success(List<object> nothing, Enum_PayResult result)
    {
        // A successful payment unlocks the form, selects it and persists the selection.
        if (result == Enum_PayResult.Success)
        {
            string cons_str = "Unlock_";
            string strSelectForm = Enum_PlayerPrefsKey.KeyUseForm.ToString();
            //-----------------//
            string strKeySave = cons_str + theFormNeedToBuy.ToString();
            PlayerPrefs.SetString(strKeySave, cons_str);
            PlayerPrefs.Save();
            GodBLL.formType_NSNS = theFormNeedToBuy;
            ConstTools.SetPlayerPrefsState(strSelectForm, (int)(theFormNeedToBuy));
            //-------------//
            if (theFormNeedToBuy == RoleData.NSNS_FormType.Lgn)
            {
                string tempStr = "_buy";
                // Buying Lgn also writes the int flag "30008_buy" = 1.
                PlayerPrefs.SetInt(30008 + tempStr, 1);
                PlayerPrefs.Save();
            }
        }
        else
        {
            Debug.Log("----------------购买冲客失败");
        }

    }

	/// <summary>
	/// Prices and balances are read again at click time, since they may have changed while the
	/// dialog was open.
	/// </summary>
	private void ClickBuy_WithJinbi() {
		//允许充值了  抄袭角色充值 的按钮  从钻石变成RMB
		PublicData.Enum_GoldOrDiamond eGoldType = publicData.GetBuyRolePayType (theFormNeedToBuy);
		if (eGoldType == PublicData.Enum_GoldOrDiamond.LoginGet) {
			ConstTools.LogError ("严重错误，金币购买角色");
			return;
		} else if (eGoldType == PublicData.Enum_GoldOrDiamond.StarUnlock) {
			ConstTools.LogError ("严重错误，金币购买角色");
			return;
		} else {
			//选择 不同货币 的 解锁方式
			int costGold = 0;
			int costDiamond = 0;
			int costPiece = 0;

			int needNum = (int.Parse(publicData.GetRoleAttr (theFormNeedToBuy, PublicData.Enum_RoleAttrIndex.Price_Buy, 0)));
			int iJinBi = publicData.attrJinBi;
			int iGouYu = publicData.attrGouYu;
			int iFenSiSuiPian = publicData.GetItemNum (Enum_ItemID.FenSiSuiPian);
			string conststr = "Unlock_";
			if (eGoldType == PublicData.Enum_GoldOrDiamond.Gold) {
				costGold = needNum;
			} else if (eGoldType == PublicData.Enum_GoldOrDiamond.Diamond) {
				costDiamond = needNum;
			} else if (eGoldType == PublicData.Enum_GoldOrDiamond.RolePiece) {
				costPiece = needNum;
			} 

			// Currency is deducted only if every balance still covers its cost. The form is then
			// unlocked and selected; otherwise only an error is logged.
			if (iJinBi >= costGold && iGouYu >= costDiamond && iFenSiSuiPian >= costPiece)
			{
				//都是满足条件的 才可以购买
						if (costGold != 0) {
							publicData.JinBi_Cut (costGold);
							CountTools.UM_Buy (CountTools.Enum_BuyType.解锁冲客, 1, costGold);
						}
						if (costPiece != 0) {
                            publicData.ChangeItemNum_ShowPopupLabel(Enum_ItemID.FenSiSuiPian, -costPiece, true);
                            CountTools.UM_UseItem(Enum_ItemID.FenSiSuiPian, costPiece,0);
						}
						if (costDiamond != 0) {
							publicData.Change_Num_XiaoZuanShi (-costDiamond, true);
						}
						//---//
						string strKeySave = conststr + theFormNeedToBuy.ToString();
						PlayerPrefs.SetString (strKeySave, conststr);
						PlayerPrefs.Save ();
                        string strSelectForm = Enum_PlayerPrefsKey.KeyUseForm.ToString();
                        formType_NSNS = theFormNeedToBuy;
                        ConstTools.SetPlayerPrefsState(strSelectForm, (int)(theFormNeedToBuy));
			}
			else {
				//数值异常
				ConstTools.LogError ("严重错误，金币购买角色");

			}

		}
	}

    /// <summary>
    /// Loading stage for enum_MissionType_Load, starting at None.
    /// </summary>
    public enum Enum_MissionType_Load : int
    {
        None = 0,
        评星数据 = 1,
        日常任务 = 2,
        成就相关 = 3,
    }

    /// <summary>
    /// Column indices into ShangCheng_JinBi_Data; the last member equals the column count of 4.
    /// </summary>
    [HideInInspector]
    public enum Enum_ShangCheng_JinBi_Index : int
    {
        金币数量 = 0,
        赠送数量 = 1,
        消耗钻石 = 2,
        购买数量 = 3,
        长度数量 = 4,
    }

    /// <summary>
    /// Column indices into ShangCheng_ZuanShi_Data; the last member equals the column count of 7.
    /// </summary>
    [HideInInspector]
    public enum Enum_ShangCheng_ZuanShi_Index : int
    {
        钻石数量 = 0,
        赠送数量 = 1,
        RMB价格 = 2,
        首充购买数量 = 3,
        正常购买数量 = 4,
        安卓显示 = 5,
        IOS显示 = 6,
        长度数量 = 7,
    }

  }

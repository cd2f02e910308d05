/*
 * Runs the endless-mode result screen. Awake spawns a backdrop and keeps its parent; Start hides
 * every step object and asks PaiHangMgr for rank data. The rank-data callback starts a coroutine
 * chain: DelayNext waits delayTime, shows objOrder[indexNext], handles the matching Enum_Order
 * step, and StepNext advances indexNext and starts the next DelayNext. The chain halts at 计算小分 and
 * at 底部按键, and BeginDelay restarts it from the current indexNext. 底部按键 opens name input, the
 * leaderboard (a number of times counted in PlayerPrefs) or a reward display, and the buttons
 * leave via the main menu, a restart or the leaderboard.
 */
using System.Collections;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using static SomeCode;
using PathologicalGames;
using Debug = dradevan.Tools.Debug;

public class AccountRoot_Endless : MonoBehaviour
{
    public static AccountRoot_Endless ins;
    public GameObject objParent;
    /// <summary>
    /// Parent of the spawned backdrop. HaveName and ClickPaiHangBang search it for InputNameRoot or
    /// PaiHangUiRoot, so neither view is opened twice.
    /// </summary>
    Transform transUIParent;
    public GameObject objJinBi;
    public UILabel labelJinBi;       // 金币
    public UILabel label_lucheng;    // 跑步距离
    public int iLuCheng;             // 路程
    public GameObject objXinJiLu;    // [新纪录]
    public GameObject objChuo;       // [吹一下]
    public GameObject objBeishu;
    public UILabel label_beishu;
    public LabelAct act;
    public bool isShowChuo;          // 吹爆一下
    public int iStateAct;
    public GameObject objMingCi;
    public GameObject objJiBai;

    public UILabel labelMingCi;
    public UILabel labelJiBai;
    int iMingCi;
    float fJiBai;
    /// <summary>
    /// Added to the coin balance when the 获得金币 step runs.
    /// </summary>
    public int jinbiGet;             // 玩家获得的金币

    /// <summary>
    /// DelayNext casts indexNext to this enum, so the declaration order must match the order of
    /// objOrder. For example, index 5 is 计算小分 and index 9 is 底部按键.
    /// </summary>
    public enum Enum_Order
    {
        排名上升=0,
        本轮成绩,
        奔跑距离,
        新成绩,
        击败玩家,
        计算小分,
        总分小结,
        总分小结2,
        获得金币,
        底部按键,
    }

    public GameObject objKey1;
    public GameObject objKey2;

    Transform transBack;

    void Awake()
    {
        GodBLL.gameState = Enum_GameState.Account;
        // The backdrop comes from the UI pool and is placed at (200,200,0). Its parent becomes
        // transUIParent.
        transBack = ConstTools.NewPrefab(Enum_PrefabName.AccountBackRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (transBack != null)
        {
            transBack.transform.localPosition = new Vector3(200f, 200f, 0f);
            transUIParent = transBack.parent;
        }

        CountTools.UM_StageFinish(999);
    }

    void OnDestroy()
    {
        // The backdrop is destroyed with this screen so that it does not outlive it.
        CountTools.UM_StageStart(-1);
        if (transBack != null)
        {
            Destroy(transBack.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // The catch block still requests rank data, so the step sequence starts even if setup
        // throws partway through.
        try
        {
            ins = this;
            ConstValue.isInGame = false;
            ConstTools.NewPrefab_Effect("Eff_UI_CTlibao", objKey2.transform);

            objMingCi_1.SetActive(false);
            objMingCi_2.SetActive(false);

            // This flag is cleared before the rank request. The 排名上升 and 新成绩 steps branch on it.
            PaiHangMgr.Singleton().paiMingUp = false;

            // Every step object starts hidden, and DelayNext reveals them one per step.
            for (int i = 0; i < objOrder.Length; i++)
            {
                objOrder[i].SetActive(false);
            }

            ConstValue.isScreenTouch = true;
            SoundManager.ins.ClearBackClip();
            SoundManager.PlaySoundBack(Enum_SoundBack.Account_Win, false);

            act.ComputeSmallScore();

            // Starting at 0 makes 排名上升 the first step shown.
            indexNext = 0;

            // The step sequence starts only from cbGetRankData, once this request calls back.
            PaiHangMgr.Singleton().GetData(cbGetRankData);
        }
        catch (System.Exception)
        {
            PaiHangMgr.Singleton().GetData(cbGetRankData);
        }
    }

    /// <summary>
    /// Ignores obj. It fetches the CensorWorldFilter singleton and then starts the step chain.
    /// </summary>
    void cbGetRankData(object obj)
    {
        DebugInfoStr.Singleton().AddDebugInfo("Call CensorWorldFilter.singleton ()");
        CensorWorldFilter sss = CensorWorldFilter.singleton();
        BeginDelay();
    }

    public void Set_Account(int num)
    {

    }

    #region 播出结算
    public void BeginDelay()
    {
        StartCoroutine(DelayNext());
    }

    IEnumerator DelayNext()
    {
        // The first step waits the field's starting value. After that the wait is reset to 0.5 s,
        // or to 0.1 s once isShowAll is set. For example, after ShowALL every later step waits 0.1
        // s.
        yield return new WaitForSeconds(delayTime);

        enumOrder = (Enum_Order)indexNext;

        // This bounds check lets a step index without a matching object run its logic without
        // throwing.
        if (indexNext < objOrder.Length)
        {
            objOrder[indexNext].SetActive(true);
        }

        delayTime = 0.5f;

        bool isReturn = false;
        switch (enumOrder)
        {
            case Enum_Order.本轮成绩:
                {
                }
                break;
            case Enum_Order.奔跑距离:
                {
                    
                }
                break;
            case Enum_Order.排名上升:
                {
                    // If the rank did not rise, the second rank object is shown with
                    // label_new_mingci. Otherwise the first is shown with labelMingCi. Both
                    // display selfPaiMing.
                    if (!PaiHangMgr.Singleton().paiMingUp)
                    {
                        objMingCi_1.SetActive(false);
                        objMingCi_2.SetActive(true);

                        label_new_mingci.text = PaiHangMgr.Singleton().selfPaiMing.ToString();
                    }
                    else
                    {
                        objMingCi_1.SetActive(true);
                        objMingCi_2.SetActive(false);
                        labelMingCi.text = PaiHangMgr.Singleton().selfPaiMing.ToString();
                    }
                }
                break;
            case Enum_Order.新成绩:
                {
                    // Undoes the activation made above, so the new-record object stays visible
                    // only when paiMingUp is true.
                    if (!PaiHangMgr.Singleton().paiMingUp)
                    {
                        objOrder[indexNext].SetActive(false);
                    }
                }
                break;
            case Enum_Order.击败玩家:
                {
                    label_new_jibai.text = PaiHangMgr.Singleton().percentInTotalPlayer.ToString() + "%";
                }
                break;
            case Enum_Order.计算小分:
                {
                    // Shows the small-score display and halts the chain. indexNext is not advanced
                    // on this path.
                    act.gameObject.SetActive(true);
                    isReturn = true;
                }
                break;
            case Enum_Order.总分小结:
                {
                    
                }
                break;
            case Enum_Order.总分小结2:
                {
                    
                }
                break;
            case Enum_Order.获得金币:
                {
                    // The coins are credited each time this step runs, not when the screen opens.
                    GodBLL.publicData.JinBi_Add(jinbiGet);
                }
                break;
            case Enum_Order.底部按键:
                {
                    // The last step. It decides between name input, leaderboard or reward, and
                    // ends the chain.
                    HaveName();
                    isReturn = true;
                }
                break;
        }

        // Set after this step's own wait, so it only shortens the waits that follow.
        if (isShowAll)
        {
            delayTime = 0.1f;
        }

        if (isReturn)
        {
            StopCoroutine("DelayNext");
        }
        else
        {
            StepNext();
        }
    }
    #endregion

    #region 下步移动
    /// <summary>
    /// Advances one step and schedules the next DelayNext until indexNext reaches objOrder.Length.
    /// With 10 objects, index 9 is the last one shown.
    /// </summary>
    void StepNext()
    {
        indexNext++;

        if (indexNext < objOrder.Length)
        {
            StartCoroutine(DelayNext());
        }
        else
        {
            StopCoroutine("DelayNext");
        }
    }
    #endregion

    #region 点击 [吹一下]
    /// <summary>
    /// 点击 [吹一下]按钮   
    /// </summary>
    public void Chuo()
    {
        act.DrawScoreFinal2();
    }
    #endregion

    #region 弹出[排行榜]界面
    public void PaiHangBang()
    {
        StartCoroutine(DelayShowPaiHangBangView());
    }

    /// <summary>
    /// The leaderboard opens 0.2 s after the request, through ClickPaiHangBang.
    /// </summary>
    IEnumerator DelayShowPaiHangBangView()
    {
        yield return new WaitForSeconds(0.2f);
        ClickPaiHangBang();
    }
    #endregion

    #region 排行发送判断
    public void HaveName()
    {
        // A missing name opens the input view, which gets this component through its endless
        // field.
        if (InputNameBLL.IsNameMissing())
        {
            string prefabName = "InputNameRoot";

            if (transUIParent.FindChild(prefabName) != null)
            {
                Debug.Log(" 玩家名字----已经有了");
                return;
            }

            Transform trans = ConstTools.NewPrefab(prefabName, Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            if (trans)
            {
                trans.GetComponent<InputNameBLL>().endless = transform.GetComponent<AccountRoot_Endless>();
            }
        }
        else
        {
            // The auto-open count is kept in PlayerPrefs. With iPaiHangBangTimes = 3, the first
            // three visits store 1, 2 and 3 and open the leaderboard. The fourth finds 3, which is
            // not < 3, and shows the reward instead.
            string strKey = Enum_PlayerPrefsKey.KeyPaiHangBangTimes.ToString();
            int times = 0;
            if (PlayerPrefs.HasKey(strKey))
            {
                times = PlayerPrefs.GetInt(strKey);
                if (times < GodBLL.ins.iPaiHangBangTimes)
                {
                    times++;
                    PlayerPrefs.SetInt(strKey, times);
                    PlayerPrefs.Save();
                    PaiHangBang();
                }
                else
                {
                    Active_Data_Static.ins.JieSuan_JiangLi_PiaoZi(objParent.transform);
                }
            }
            else
            {
                times = 1;
                PlayerPrefs.SetInt(strKey, times);
                PlayerPrefs.Save();

                PaiHangBang();
            }
        }

    }
    #endregion

    #region 播放全部动语
    public void ShowALL()
    {
        // Has no effect once the final step has been reached.
        if (enumOrder == Enum_Order.底部按键)
        {
            return;
        }
        
        isShowAll = true;
    }
    #endregion

    #region 点击回到主页按键
    /// <summary>
    /// 点击回到主页按键
    /// </summary>
    public void ClickMain()
    {
        // Clears the footprint history only when it is open, then returns to the main menu and
        // destroys this screen at once.
        if (Footprint_CS.isOpenFoot)
        {
            Footprint_CS.Clear();
        }

        ConstValue.isAccountBack = true;

        GodBLL.viewButtom = Enum_viewButtom.DouShi;
        GodBLL.ins.OtherViewReturnMianMenu();

        if (gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }
    #endregion

    #region 再来1次按键
    public void ClickRestart()
    {
        // Clears the chosen endless item and re-enters endless mode through BigLoadingRoot,
        // spawned from the God pool. This screen is destroyed only if that prefab loaded.
        SelectStageRoot.ID_Endless = Enum_ItemID_Endless.None;
        ConstValue.isEndless = true;

        string path = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);
        GameObject _gameObj = Resources.Load(path) as GameObject;
        if (_gameObj)
        {
            ConstValue.isScreenTouch = false;
            Transform trans = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(_gameObj.transform);
            DestroyImmediate(gameObject);
        }
    }
    #endregion

    #region 点击 [排行榜] 按钮
    /// <summary>
    /// 点击 [排行榜] 按钮   ->   PaiHangUiRoot
    /// </summary>
    public void ClickPaiHangBang()
    {
        string prefabName = "PaiHangUiRoot";
        // Opens at most one leaderboard. The leaderboard is tagged as entered from the endless
        // view, and this screen is passed to Footprint_CS.PressIn and then hidden.
        if (transUIParent.FindChild(prefabName) != null)
        {
            Debug.Log("已经有排行榜了");
            return;
        }

        Transform trans = ConstTools.NewPrefab(prefabName, Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (trans)
        {
            trans.GetComponent<PaiHangRoot>().enum_enterView = PaiHangRoot.EnterViewType.EndlessView;

            Footprint_CS.isOpenFoot = true;
            Footprint_CS.PressIn(gameObject);
            gameObject.SetActive(false);
        }
    }
    #endregion

    #region 点击 [复活大利]按钮
    /// <summary>
    /// 点击 [复活大利]按钮
    /// </summary>
    public void Click_LiBao_ChongGuan()
    {
        // The gift view is placed at (-6000,6000,0) and initialised with the given id.
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.LiBaoViewUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        if (trans)
        {
            trans.localPosition = new Vector3(-6000f, 6000f, 0f);
            trans.GetComponent<new_LiBaoView_CS>().InitLiBaoView(30006);
        }
    }
    #endregion

    /// <summary>
    /// These are NGUI colour markup prefixes for labels, and they are hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public string color_1 = "[ECEA2F]";       // 黄色
    [HideInInspector]
    public string color_2 = "[ECEA2F]";
    [HideInInspector]
    public string color_3 = "[F82828]";       // 红色
    [HideInInspector]
    public string color_8 = "[ECEA2F]";       // 黄色
    [HideInInspector]
    public string color_9 = "[ECEA2F]";

    [HideInInspector]
    public string[] _color = new string[] { "[ECEA2F]", "[ECEA2F]", "[ECEA2F]", "[ECEA2F]" };

    public float delayTime = 0.5f;   // 延时
    private Enum_Order enumOrder = Enum_Order.本轮成绩;  // 界面顺序枚举
    /// <summary>
    /// This is the step DelayNext will run next, which is also the index into objOrder.
    /// </summary>
    public int indexNext;           // 下步要做的步骤
    public bool isShowAll;
    public GameObject[] objOrder;      // 显示对象数组 

    /// <summary>
    /// The first object is shown with labelMingCi when paiMingUp is true, and the second with
    /// label_new_mingci when it is false.
    /// </summary>
    public GameObject objMingCi_1;    // 走动前
    public GameObject objMingCi_2;    // 走动后

    public UILabel label_new_lucheng;  // 跑步距离
    public UILabel label_new_jibai;    // 击败玩家
    public UILabel label_new_jinbi;    // 获得金币
    public UILabel label_new_zongfen;  // 总分
    public UILabel label_new_mingci;   // 上升的名次
}

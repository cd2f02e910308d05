/*
 * Decides which main-menu popup to show after load. Awake starts a coroutine that waits two
 * frames, then uses reflection to call the non-public Check_Step0 to Check_Step4 in order; the
 * first check that returns true has its Show_Step run, and the pass stops. Show_Step1 to
 * Show_Step3 each open a view, hand it ShowNextStep as its OnNextStep callback and, during that
 * first pass only, queue the later steps. Each callback then pops steps from the front of the
 * queue until one passes its check or the queue is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using dradevan.Tools;
public class Manager_PopupView_MainMenu : MonoBehaviour
{

    BindingFlags bf;
    int iTotalStep = 5; //总共5个弹出界面
    /// <summary>
    /// True only during the first pass, so steps are queued once; calls coming back through
    /// ShowNextStep see false.
    /// </summary>
    private bool isAwakeCheck = true;
    System.Type type;

    List<MethodGroup> listStep = new List<MethodGroup>();

    void Awake()
    {
        // NonPublic | Instance finds the protected Check_Step and Show_Step methods; a public
        // method with the same name would not be found.
        bf = BindingFlags.NonPublic | BindingFlags.Instance;
        type = GetType();
        if (type == null)
            return;
        StartCoroutine(DoSomething());
    }

    void Start()
    {
    }

    IEnumerator DoSomething()
    {
        // Each yield of a plain value resumes the coroutine one frame later.
        yield return 1;
        yield return 1;
        MethodInfo methodCheck = null;
        MethodInfo methodRun = null;
        bool result = false;
        for (int i = 0; i < iTotalStep; i++)
        {
            methodCheck = type.GetMethod("Check_Step" + i, bf);
            if (methodCheck != null)
            {
                result = (bool)methodCheck.Invoke(this, null);
                if (result)
                {
                    methodRun = type.GetMethod("Show_Step" + i, bf);
                    // A passing check without a matching Show_Step does not end the loop; the next
                    // step is tried.
                    if (methodRun != null)
                    {
                        methodRun.Invoke(this, null);
                        break;
                    }
                }
            }
        }

        isAwakeCheck = false;
    }
    //-----------------------------------------用于检测，用于弹出窗口逻辑处理函数-----------------------------------------
    protected bool Check_Step0()
    {
        string key = Enum_PlayerPrefsKey.KeyTeach_RENWU.ToString();
        int inKey = ConstTools.GetPlayerPrefsState(key);

        // Starts the task teaching group only when its PlayerPrefs state isn't 1, the highest
        // stage is 1 and no teaching is running. The step counts as passed whenever TeachBLL.ins
        // exists after that, and because Show_Step0 is empty, an active teaching ends the first
        // pass with nothing else shown.
        if (inKey != 1 && ConstValue.iStageIndexMax == 1 && TeachBLL.ins == null)
        {
            GodBLL.ins.ShowTeach_SpanPanel(Enum_TeachGroup.SystemRENWU);
        }
        if (TeachBLL.ins != null)
        {
            return true;
        }
        return false;
    }
    protected void Show_Step0()
    {
       
    }






    protected bool Check_Step1()
    {
        // During teaching, or while objForbidOther is active, this returns true so the pass stops
        // here; Show_Step1 then returns before opening anything or queuing later steps.
        // Check_Step2 and Check_Step3 use the same guard.
        if(TeachBLL.ins != null || (V2_UIRoot_MainMenuView_CS.ins != null && V2_UIRoot_MainMenuView_CS.ins.objForbidOther.activeSelf))
        {
            return true;
        }
        dradevan.Tools.Debug.LogError("-----判断是否有登陆奖励.@Dev-----");


        if (dradevan.Tools.ConstTools.isTodayBigger(Enum_PlayerPrefsKey.KeySavedLogin.ToString()))
        {
            dradevan.Tools.Debug.LogError("今天没领取-----显示 登陆奖励界面--");
            //检查是否存在该种key
            string key = Enum_PlayerPrefsKey.KeySavedLogin_Overed_7.ToString();
            // The KeySavedLogin_Overed_7 entry is created as 0 when missing, so GetInt below reads
            // 0 on a first run.
            bool isHaveOver = PlayerPrefs.HasKey(key);
            dradevan.Tools.Debug.LogError(">>>isHaveOver>>>>>>>>>>>>>>>>> = " + isHaveOver);
            if (!isHaveOver)
            {
                PlayerPrefs.SetInt(key, 0);
                PlayerPrefs.Save();
            }
            int keyValue = PlayerPrefs.GetInt(key);
            if (keyValue == 0)
            {
                return true;
            }
            else
            {
                // A nonzero value skips the reward view but still adds one SignInNum count and
                // stores today's short date under KeySavedLogin.
                GodBLL.missionData.AddOtherCount(CollectData.Enum_CountType.SignInNum, 1);
                string key_Curr = Enum_PlayerPrefsKey.KeySavedLogin.ToString();
                PlayerPrefs.SetString(key_Curr, System.DateTime.Now.Date.ToShortDateString());
                PlayerPrefs.Save();
            }
        }
        dradevan.Tools.Debug.LogError("今天已经领取----或者 已经够7天了 不再领取了-----不用显示 登陆奖励界面了--");
        return false;
    }
    protected void Show_Step1()
    {
        if (TeachBLL.ins != null || (V2_UIRoot_MainMenuView_CS.ins != null && V2_UIRoot_MainMenuView_CS.ins.objForbidOther.activeSelf))
        {
            return;
        }
        dradevan.Tools.Debug.LogError("-----加载登陆奖励.@Dev-----");
        Transform tran = dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.V2_OneDayUiRoot_33.ToString(), Enum_PrefabType.UI_V2, Enum_PoolName.UI.ToString());
        if (tran)
        {
            tran.localPosition = new Vector3(-3000, -3000, 0);
            OneDayUiRoot oneDayScript = tran.GetComponent<OneDayUiRoot>();
            // The view calls ShowNextStep through this delegate to continue with the queued steps.
            oneDayScript.OnNextStep = new OneDayUiRoot.NextStep(ShowNextStep);
        }
        //------------添加 后续检测操作 集合 里面-----------
        if (isAwakeCheck)
        {
            MethodGroup mg;
            mg = GetMethodGroup(2); listStep.Add(mg);
            mg = GetMethodGroup(3); listStep.Add(mg);
            mg = GetMethodGroup(4); listStep.Add(mg);
        }

    }


    protected bool Check_Step2()
    {
        if (TeachBLL.ins != null || (V2_UIRoot_MainMenuView_CS.ins != null && V2_UIRoot_MainMenuView_CS.ins.objForbidOther.activeSelf))
        {
            return true;
        }
        bool isShow = dradevan.Tools.ConstValue.isGongGao;
        dradevan.Tools.Debug.LogError("-----判断是否有更新公告.@Dev-----bbbbb: " + isShow);
        if (dradevan.Tools.ConstValue.isGongGao)
        {
            // Reading the flag consumes it, so the update notice passes this check once each time
            // isGongGao is set.
            dradevan.Tools.ConstValue.isGongGao = false;
        }
        return isShow;
    }
    protected void Show_Step2()
    {
        if (TeachBLL.ins != null || (V2_UIRoot_MainMenuView_CS.ins != null && V2_UIRoot_MainMenuView_CS.ins.objForbidOther.activeSelf))
        {
            return;
        }
        dradevan.Tools.Debug.LogError("-----加载更新改公告.@Dev-----");
        Transform tran = ChangeView.ShowView("V2_UIRoot_GongGao", Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
        if (tran)
        {
            UI_GongGao ui_gonggao = tran.GetComponent<UI_GongGao>();
            ui_gonggao.Init(Text.arrGongGao, false);
            ui_gonggao.OnNextStep = new UI_GongGao.NextStep(ShowNextStep);
        }
        //------------添加 后续检测操作 集合 里面-----------
        if (isAwakeCheck)
        {
            MethodGroup mg;
            mg = GetMethodGroup(3); listStep.Add(mg);
            mg = GetMethodGroup(4); listStep.Add(mg);
        }
    }


    protected bool Check_Step3()
    {
        if (TeachBLL.ins != null || (V2_UIRoot_MainMenuView_CS.ins != null && V2_UIRoot_MainMenuView_CS.ins.objForbidOther.activeSelf))
        {
            return true;
        }
        dradevan.Tools.Debug.LogError("-----判断是否有活动公告. Dev-----ConstValue.isActive_GongGao: " + dradevan.Tools.ConstValue.isActive_GongGao);
        bool isShow = Active_Data_Static.ins.IsHaveActivity_Data_InList();
        // Passes only when activity data exists and isActive_GongGao is still false. Show_Step3
        // sets that flag once the view opens, so later checks fail.
        if (dradevan.Tools.ConstValue.isActive_GongGao)
        {
            isShow = false;
        }
        return isShow;
    }

    protected void Show_Step3()
    {
        if (TeachBLL.ins != null || (V2_UIRoot_MainMenuView_CS.ins != null && V2_UIRoot_MainMenuView_CS.ins.objForbidOther.activeSelf))
        {
            return;
        }
        dradevan.Tools.Debug.LogError("-----加载活动公告.@Dev-----");
        Transform tran = ChangeView.ShowView("V2_HuoDong_View_UiRoot", Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
        if(tran)
        {
            dradevan.Tools.ConstValue.isActive_GongGao = true;
            HuoDongUiRoot_CS huodongUiRoot = tran.GetComponent<HuoDongUiRoot_CS>();
            huodongUiRoot.SetType(false);
            huodongUiRoot.OnNextStep = new HuoDongUiRoot_CS.NextStep(ShowNextStep);
        }
                //------------添加 后续检测操作 集合 里面-----------
        if (isAwakeCheck)
        {
            MethodGroup mg;
            mg = GetMethodGroup(4); listStep.Add(mg);
        }
    }
    protected bool Check_Step4()
    {
        string key = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
        int inKey = ConstTools.GetPlayerPrefsState(key);

        // Fails when the endless state isn't 2 and the highest stage is 3 or less; otherwise
        // isPaiMingChange decides.
        if (inKey != 2 && dradevan.Tools.ConstValue.iStageIndexMax <= 3)
            return false;

        return GodBLL.ins.isPaiMingChange;
    }
    protected void Show_Step4()
    {
        if (GodBLL.ins.isPaiMingChange)
        {
            // The flag is cleared and the view opened only when attrLessPos is above 0. This step
            // wires no OnNextStep, so the chain ends here.
            if (PaiHangMgr.attrLessPos > 0)
            {
                GodBLL.ins.isPaiMingChange = false;
                GodBLL.publicData.Click_ChaoYue_View(Mathf.Abs(PaiHangMgr.attrLessPos));

            }

        }
    }

    /// <summary>
    /// 获取 批量操作的 数据集合
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    MethodGroup GetMethodGroup(int step)
    {
        // Either MethodInfo is null when no method with that name matches bf; ShowNextStep skips
        // such groups.
        MethodGroup mg = new MethodGroup()
        {
            methodCheck = type.GetMethod("Check_Step" + step, bf),
            methodRun = type.GetMethod("Show_Step" + step, bf),
        };
        return mg;
    }
    #region 判断下一步
    /// <summary>
    /// 子节点调用父类，相当于调用父类的回调方法
    /// </summary>
    /// <returns></returns>
    private bool ShowNextStep()
    {
        // Removes groups from the front, recursing past any whose check fails or whose methods are
        // missing. It returns true after one Show_Step runs, or false once the queue is empty.
        // Example: when step 1's view calls back with the queue at [2, 3, 4], a false Check_Step2
        // leads on to step 3. If that check passes, Show_Step3 runs, [4] remains and true is
        // returned.
        if (listStep.Count > 0)
        {
            MethodGroup mg = listStep[0];
            listStep.RemoveAt(0);
            if (mg.methodCheck != null && mg.methodRun != null)
            {
                bool result = (bool)mg.methodCheck.Invoke(this, null);
                if (result)
                {
                    mg.methodRun.Invoke(this, null);
                }
                else
                {
                    return ShowNextStep();
                }
            }
            else
            {
                return ShowNextStep();
            }

            return true;
        }
        return false;
    }
    /// <summary>
    /// 封装 调用链 函数
    /// </summary>
    private struct MethodGroup
    {
        public MethodInfo methodCheck;
        public MethodInfo methodRun;
    }
    #endregion
}

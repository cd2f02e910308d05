/*
 * Shows the endless-mode settlement. Awake sets the game state and hides the optional markers.
 * initData_JieSuan_WuJin applies the score bonus, saves the score, shows rank and record, and
 * computes and adds the gold. Start plays the sound, checks the player name and leaderboard
 * counter, requests rank data, and shows a tip. InitTip reads isNewJiLu, which only initData sets,
 * so the new-record tip needs initData to run before Start.
 */
using UnityEngine;
using System;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class V2_UIRoot_JieSuan_WuJin_CS : MonoBehaviour 
{
	public GameObject obj_Over;
    public GameObject[] obj;
    public UILabel[] label_Fail_Data;

    public GameObject obj_Box;

    public Transform transRT;

    private int score_Final;

    private int jinbi_Final;
    private int zuanshi_Fianl;

    void Awake()
    {
        GodBLL.gameState = Enum_GameState.Account;

        // Hides every optional marker (bonus percentages and new record) until initData turns the
        // relevant ones on.
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].SetActive(false);
        }
        obj_Over.SetActive(true);
    }

	// Use this for initialization
	void Start () 
    {
        SoundManager.PlaySoundBack(Enum_SoundBack.Account_Win, false);

        HaveName();

        // A failure in GetData is logged rather than stopping Start, so InitTip still runs.
        try
        {
            PaiHangMgr.Singleton().GetData(cbGetRankData);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.ToString());
        }

        InitTip();
    }

    void OnDestroy()
    {
        CountTools.UM_StageStart(-1);
        ConstTools.RefreshMoney();
    }

    public void initData_JieSuan_WuJin(int score, int sumJinbi, int sumGem)
    {
        Debug.Log("无尽模式积分--------" + score + "  sumJinbi: " + sumJinbi + "   sumGem: " + sumGem);

        beijing_1 = GodBLL.ins.Load_Public_BackGround(1, transform);

        beijing_1.Set_Button_X(ClickClose_Turn_Stage);
        beijing_1.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.粉红色题眉, false);

        Enum_CommonProperty eCommonProperty = Enum_CommonProperty.eCommon_ScoreBonus;
        float commonPerBouns = CommonPropertyManager.GetCommonProperty(eCommonProperty);
        if (commonPerBouns > 0)
        {
            obj[0].SetActive(true);
            label_Fail_Data[5].text = (commonPerBouns * 100f).ToString() + "%";
        }
        // Example: score 1000 with a 0.2 score bonus gives 1200. The cast truncates any fraction.
        score_Final = (int)(score * (1 + commonPerBouns));

        int nQ = 0;
        bool isNewRecord = false;

        // 得分存储 排序
        GodBLL.ins.SaveUpdate_Sorce_WuJin(score_Final, ref nQ, ref isNewRecord);

        label_Fail_Data[0].text = nQ.ToString();

        label_Fail_Data[1].text = score_Final.ToString();

        if (isNewRecord)
        {
            obj[2].SetActive(true);
            isNewJiLu = true;
        }

        // 获得基础金币 
        int BOSSKILL_MY__RANG = 500000; //--------------大于 50('0000) 金币获得将大幅降低
        int jinbi = 0;  
        // Gold is 1% of the score up to 500000, and 5000 plus 0.2% of the excess above it.
        // Example: 300000 gives 3000, and 600000 gives 5200.
        if (score_Final <= BOSSKILL_MY__RANG)
        {
            jinbi = (int)(score_Final * 0.01f);
        }
        else
        {
            jinbi = (int)(5000 + (score_Final - BOSSKILL_MY__RANG) * 0.002f);
        }

        eCommonProperty = Enum_CommonProperty.eCommon_GoldBonus;
        commonPerBouns = CommonPropertyManager.GetCommonProperty(eCommonProperty);
        if (commonPerBouns > 0)
        {
            obj[1].SetActive(true);
            label_Fail_Data[6].text = (commonPerBouns * 100f).ToString() + "%";
        }

        // Example: sumJinbi 1000, bonus 0.1 and jinbi 3000 give 3100.
        jinbi_Final = (int)(sumJinbi * commonPerBouns + jinbi);

        label_Fail_Data[3].text = jinbi_Final.ToString();
        // sumGem is only displayed; this method adds no diamonds.
        label_Fail_Data[4].text = sumGem.ToString();

        // Uses whatever rank PaiHangMgr holds at this point. cbGetRankData refreshes it once the
        // data arrives.
        SetPaiHangData();

        GodBLL.publicData.JinBi_Add(jinbi_Final);

        GodBLL.ins.anchorRT.DrawJinBi();
        GodBLL.ins.anchorRT.DrawGouYu();
    }

    private void SetPaiHangData()
    {
        int selfPaiming = PaiHangMgr.Singleton().selfPaiMing;
        // Ranks of 99999 and above show the fixed text.
        if (selfPaiming < 99999)
        {
            label_Fail_Data[2].text = selfPaiming.ToString();
        }
        else
        {
            label_Fail_Data[2].text = "10万+";
        }
    }


   public  void Click_ShuXing()
    {
        V2_PromptRoot.ClearTip();

        Debug.Log("=============Click_ShuXing========");

        Transform t =GodBLL.ins.Click_Push_ShuXing_View();
        if (t != null)
        {
            V2_UIRoot_ShuXingView_CS scriptSX = t.GetComponent<V2_UIRoot_ShuXingView_CS>();
            if (scriptSX != null)
            {
                scriptSX.isLoadMainMenu = true;
            }
        }


        DestroyMyself();
    }
    

    private void DestroyMyself()
    {
        // The upload flag is set on every exit path before the objects are destroyed.
        ConstValue.isAbleUploadEndlessData = true;


        if (beijing_1 != null && beijing_1.gameObject != null)
        {
            Destroy(beijing_1.gameObject);
        }
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }



    private void ClickClose_Turn_Main()
    {
        V2_PromptRoot.ClearTip();

        GodBLL.ins.LoadMainMenu();

        DestroyMyself();
    }

    private void ClickClose_Turn_Stage()
    {
        V2_PromptRoot.ClearTip();

        Transform ts = ChangeView.ShowView(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI);
        if (ts)
        {
            DestroyMyself();
        }
       
    }

    public  void HaveName()
    {
        //检查是否已经输入名字
        if (InputNameBLL.IsNameMissing())
        {
            string strName = "InputNameRoot";
            Transform ts = ChangeView.ShowView(strName, Enum_PrefabType.UI_V2);
            if (ts)
            {
                //超过了 nSNSImageInput_StageRoot 里 每个关卡选关的位置范围  因为是ShowView 初始化位置(0,0,0)
                ts.localPosition = new Vector3(5678, 4321, 0f);
                // Hands the name-input view this object's AccountRoot_Endless component.
                ts.GetComponent<InputNameBLL>().endless = transform.GetComponent<AccountRoot_Endless>();
            }
        }
        else //已经输入名字了
        {
            string strPHBKey = Enum_PlayerPrefsKey.KeyPaiHangBangTimes.ToString();
            int iPaiHangBangTimes = 0;
            
            bool isHaveKey = PlayerPrefs.HasKey(strPHBKey);
            if (isHaveKey)
            {
                //获取
                iPaiHangBangTimes = PlayerPrefs.GetInt(strPHBKey);
                // The stored counter rises by one per settlement until it reaches
                // GodBLL.ins.iPaiHangBangTimes; after that, JieSuan_JiangLi_PiaoZi runs instead.
                // Example: with a limit of 3, runs one to three store 1, 2 and 3, and later runs
                // call JieSuan_JiangLi_PiaoZi.
                if (iPaiHangBangTimes < GodBLL.ins.iPaiHangBangTimes)
                {
                    ++iPaiHangBangTimes;
                    PlayerPrefs.SetInt(strPHBKey, iPaiHangBangTimes);
                    PlayerPrefs.Save();
                }
                else
                {
                    Active_Data_Static.ins.JieSuan_JiangLi_PiaoZi(transform);
                }
            }
            else
            {
                //存储 第一次 玩无尽首发排行榜
                iPaiHangBangTimes = 1;
                PlayerPrefs.SetInt(strPHBKey, iPaiHangBangTimes);
                PlayerPrefs.Save();
            }
        }
    }

    //此方法 会在界面跳转所有设置完毕才会执行
    void cbGetRankData(object obj)
    {
        // Refreshes the rank label after the rank request answers.
        DebugInfoStr.Singleton().AddDebugInfo("Call CensorWorldFilter.singleton ()");
        CensorWorldFilter.singleton();

        SetPaiHangData();
    }


    V2_UIRoot_BeiJing_CS beijing_1;

    private bool isNewJiLu;

    private void InitTip()
    {
        // No prompt is shown while TeachBLL.ins exists.
        if (TeachBLL.ins != null)
        {
            return;
        }

        if (isNewJiLu)
        {
            V2_PromptRoot.SetPrompt(Enum_TipsType.无尽结算新纪录);
        }
        else
        {
            V2_PromptRoot.SetPrompt(Enum_TipsType.无尽结算通常);
        }
    }
}

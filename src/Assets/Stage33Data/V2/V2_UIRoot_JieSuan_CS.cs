/*
 * Drives the stage settlement screen. Awake marks the game as in settlement, hides the win, fail
 * and treasure/quiz panels, records the finished stage and decides whether a tutorial message is
 * due. A caller then chooses a path: initData_JieSuan_PuTong for a win, InitData_JieSuan_Fail for
 * a loss, or initData_JieSuan_XunBao_DaTi. That last one only stores the results and steps through
 * two reward panels (Click_View_1, then Click_View_2) before replaying the win path. The win path
 * computes the star thresholds, the final score and the progress-bar targets. Update then animates
 * the bar and pays each star's gold as the bar passes that star's anchor. AfterStarShow corrects
 * the gold balance and shows a tutorial or a tip.
 */
using System;
using UnityEngine;
using dradevan;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

/// <summary>
/// V2 --   关卡结算界面
/// </summary>

public class V2_UIRoot_JieSuan_CS : MonoBehaviour
{
    public GameObject obj_Win;    //获胜
    public GameObject obj_Fail;    //失败
    public GameObject obj_Fail_1;    //未拥有该冲客
    public GameObject obj_Fail_2;    //拥有该冲客
    public GameObject[] obj_XingXing;   //3颗星星
    /// <summary>
    /// Indexes used by the code are 0 total score, 1 score bonus %, 2 time score, 3 gold gained, 4
    /// gold bonus %, and 5 to 7 the 1-, 2- and 3-star thresholds, so the array needs at least eight
    /// labels.
    /// </summary>
    public UILabel[] label_Text;    //结算文字   myScore,ScoreBony,AwardTime,JinBi,Bony

    public UISprite sprite_Line;    // 进度条 黄色
    public GameObject obj_ShuXing;    //属性 按钮界面
    public GameObject obj_Box;    //宝箱

    public Transform transLT;        //左上角货币控制节点
    public Transform transRT;        //右上角货币节点

    /// <summary>
    /// Holds one flag per star, set once that star has been shown. It is created only in the win
    /// path, so ShowStarForFillSocre and JumpAction depend on that path having run.
    /// </summary>
    private bool[] b_XingXing;
    //结算参数
    private int score_Final;    //最终积分
    private int score_Time;    //积分时间
    private int jinbi_Stage;    //金币
    private int zuanshi_Stage;    //钻石
    private StageStar_Node stageStar_Node;    //星星对象
    /// <summary>
    /// Score thresholds for 1, 2 and 3 stars, read from columns 9, 7 and 5 of the stage row.
    /// </summary>
    private int[] score_star;    //星星积分
    private int[] jinbi_star;    //星星金币
    private int iStarNum = 1;    //得到的星星数量
    private int jinbi_old;    //老的金币数量
    private int jinbi_get;    //实际增加的金币数量
    /// <summary>
    /// At 0.006 per frame, an empty bar needs about 167 frames to fill completely.
    /// </summary>
    private float f_fillAmount_step = 0.006f;    //进度条 增长每次步长
    private float f_fillAmount_final_1;    //进度条 总数据1
    private float f_fillAmount_final_2;    //进度条 总数据2
    /// <summary>
    /// The stage only moves forward: 1 fills up to f_fillAmount_final_1, 2 continues to final_1 +
    /// final_2, and 3 means finished.
    /// </summary>
    private int i_JiFen_JieDuan = 1;    //1进度条 2屏幕上划 3结束

    /// <summary>
    /// Star i appears once the bar reaches entry i: the first star at 0 (on the first animated
    /// frame), the second at 0.546 and the third at a full bar.
    /// </summary>
    private float[] fillAmountScore = new float[] { 0, 0.546f, 1 };    //进度条 停顿锚点
    private int iIndexShowStar;    //已经显示过的星星索引
    private bool isActStart;    //是否开始动画
    private bool isWinOrFail;    //是否胜利
    private V2_UIRoot_BeiJing_CS beijing_1;
    public GameObject objBlack;
    public UILabel labelFenSiInfo;
    public GameObject objMessageBox;
    public GameObject objSoundTeach_ChongKe;
    public GameObject objSoundTeach_XunBao;

    // 失败相关
    private RoleData.NSNS_FormType eFormTuijian = RoleData.NSNS_FormType.EnumLength;

    // 教学相关
    private Enum_TeachType teachType = Enum_TeachType.None;

    // 关卡完成的几个奖励界面 寻宝 答题
    private int iViewStep;    // 当前UI界面
    /// <summary>
    /// Set only by initData_JieSuan_XunBao_DaTi; it tells the win path that the background is
    /// already loaded.
    /// </summary>
    private bool is_XunBao_DaTi_Model; // 是否是寻宝或者答题模式
    /// <summary>
    /// Holds score, gold, diamonds and time, in that order, from initData_JieSuan_XunBao_DaTi until
    /// Click_View_2 passes them to initData_JieSuan_PuTong.
    /// </summary>
    private int[] temp_data = new int[4];
    public GameObject obj_View_1_XunBao;
    public GameObject obj_View_2_XunBao;
    public GameObject obj_Close;
    /// <summary>
    /// One row per reward: [item id, count], filled in Click_View_1 and credited in Click_View_2.
    /// </summary>
    private int[,] temp_daoju;
    public UIGrid grid;

    void Awake()
    {
        GodBLL.gameState = Enum_GameState.Account;
        Set_obj_Win(false);
        Set_obj_Fail(false);
        Set_obj_View_1_XunBao(false);
        Set_obj_View_2_XunBao(false);
        // This must be copied before CheckTeach, which switches on iStageFinished.
        ConstValue.iStageFinished = ConstValue.iStageIndex;
        CheckTeach();
    }

    void Start()
    {
        V2_UIRoot_StarOpen_View_CS.isShowNoticeView = false;
        GodBLL.ins.SaveTimeCD_XunBaoModel();
    }
    private void Set_obj_ShuXing(bool b)
    {
        if (obj_ShuXing)
            obj_ShuXing.SetActive(b);
    }
    private void Set_obj_Win(bool b)
    {
        if (obj_Win)
            obj_Win.SetActive(b);
    }
    private void Set_obj_Fail(bool b)
    {
        if (obj_Fail)
            obj_Fail.SetActive(b);
    }
    private void Set_obj_View_1_XunBao(bool b)
    {
        if (obj_View_1_XunBao)
            obj_View_1_XunBao.SetActive(b);
    }
    private void Set_obj_View_2_XunBao(bool b)
    {
        if (obj_View_2_XunBao)
            obj_View_2_XunBao.SetActive(b);
    }
    // 加载至背景上
    private void LoadBeiJing()
    {
        beijing_1 = GodBLL.ins.Load_Public_BackGround(1, transform);
        beijing_1.SetButtonXVisible(false);
        beijing_1.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.粉红色题眉, false);
    }

    /// <summary>
    /// 初始化相关正常数据
    /// </summary>
    /// <param name="jifen">最终积分</param>
    /// <param name="jinbi">金币</param>
    /// <param name="zuanshi">钻石</param>
    /// <param name="shijian">积分时间</param>
    public void initData_JieSuan_PuTong(int jifen, int jinbi, int zuanshi, int shijian)
    {
        // If the current stage has no table row, only an error is logged; isActStart stays false,
        // so Update does nothing and no stars or gold are awarded.
        if (GodBLL.publicData.List_JiangLi_Stage.TryGetValue(ConstValue.iStageIndex, out stageStar_Node))
        {
            isWinOrFail = true;
            // In treasure or quiz mode, initData_JieSuan_XunBao_DaTi has already loaded the
            // background, so it is not loaded a second time.
            if (is_XunBao_DaTi_Model)
            {
            }
            else
            {
                LoadBeiJing();
            }
            // Both arrays are sized to obj_XingXing but written at indexes 0 to 2, so at least
            // three star objects are required. Per-star gold comes from columns 10, 8 and 6.
            score_star = new int[obj_XingXing.Length];
            score_star[0] = int.Parse(stageStar_Node.strStageStarData[9]);
            score_star[1] = int.Parse(stageStar_Node.strStageStarData[7]);
            score_star[2] = int.Parse(stageStar_Node.strStageStarData[5]);
            jinbi_star = new int[obj_XingXing.Length];
            jinbi_star[0] = int.Parse(stageStar_Node.strStageStarData[10]);
            jinbi_star[1] = int.Parse(stageStar_Node.strStageStarData[8]);
            jinbi_star[2] = int.Parse(stageStar_Node.strStageStarData[6]);
            // 添加积分保护
            if (jifen < score_star[0]) jifen = score_star[0];
            // 加上属性加成
            float f_Jiacheng = CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_ScoreBonus);
            // The raw score has just been raised to at least the 1-star threshold, so every win
            // earns one star. The bonus is then applied and the result truncated: 1000 with a
            // bonus of 0.2 gives 1200.
            score_Final = (int)(jifen * (1 + f_Jiacheng));
            Debug.Log("积分: " + jifen + "   加成系数: " + f_Jiacheng + "   加成后积分:" + score_Final);
            // 反复进入调试
            iIndexShowStar = 0;
            // The star state is reset on each call, so entering this screen again starts with no
            // stars shown.
            b_XingXing = new bool[obj_XingXing.Length];
            for (int j = 0; j < b_XingXing.Length; j++)
                b_XingXing[j] = false;
            label_Text[5].text = score_star[0].ToString();
            label_Text[6].text = score_star[1].ToString();
            label_Text[7].text = score_star[2].ToString();

            // 进度条 -------计算
            sprite_Line.fillAmount = 0;
            // final_1 covers the 1-to-2-star span scaled into 0..0.546, and final_2 covers the
            // 2-to-3-star span scaled into the remaining 0.454. A score exactly at 2 stars stops
            // at 0.546, a score at or above 3 stars fills to 1, and a score exactly at 1 star
            // shows a 0.08 sliver.
            if (score_Final == score_star[1])
            {
                f_fillAmount_final_1 = fillAmountScore[1];
                f_fillAmount_final_2 = 0;
            }
            else
            {
                if (score_Final >= score_star[2])
                {
                    f_fillAmount_final_1 = fillAmountScore[1];
                    f_fillAmount_final_2 = 1 - fillAmountScore[1];
                }
                else
                {
                    if (score_Final == score_star[0])
                    {
                        f_fillAmount_final_1 = 0.08f;
                        f_fillAmount_final_2 = 0;
                    }
                    else
                    {
                        // With thresholds 100/200/300, a score of 150 gives 50/100*0.546 = 0.273.
                        // A score of 250 gives final_1 = 0.546 and final_2 = 50/100*0.454 = 0.227,
                        // for a bar of 0.773.
                        float f_a = score_Final - score_star[0];
                        float f_b = score_star[1] - score_star[0];
                        float f_c = score_star[2] - score_star[1];
                        float f_d = score_Final - score_star[1];
                        if (f_a < f_b)
                        {
                            f_fillAmount_final_1 = (float)(f_a / f_b);
                            f_fillAmount_final_1 = f_fillAmount_final_1 * fillAmountScore[1];
                        }
                        else
                        {
                            f_fillAmount_final_1 = fillAmountScore[1];
                            f_fillAmount_final_2 = (float)(f_d / f_c);
                            f_fillAmount_final_2 = f_fillAmount_final_2 * (1 - fillAmountScore[1]);
                        }
                    }
                }
            }
            // 进度条 -------计算

            // 分数 获取的星星个数
            iStarNum = GetStarNum(score_Final);
            //保存关卡星数
            GodBLL.ins.SavePrefab_StageStar(ConstValue.iStageIndex, iStarNum);
            //每次通关保存数据
            GodBLL.ins.SaveStageInfo();

            // The attribute-upgrade button is offered only when fewer than three stars were
            // earned.
            if (iStarNum < 3) Set_obj_ShuXing(true);
            else Set_obj_ShuXing(false);

            //奖励金币效果
            jinbi_get = 0;
            // jinbi_get is the gold of the earned stars only; for 2 stars it is jinbi_star[0] +
            // jinbi_star[1]. Judge_JinBi uses it to set the final balance.
            for (int i = 0; i < iStarNum; i++)
                jinbi_get += jinbi_star[i];
            Debug.Log("星星奖励的 累积金币 jinbi_get: " + jinbi_get);

            score_Time = shijian;
            jinbi_Stage = jinbi;
            zuanshi_Stage = zuanshi;
            // The bonus is turned into a percentage only for the label; 0.2 is shown as "+20%".
            f_Jiacheng = f_Jiacheng * 100;
            label_Text[1].text = "+" + f_Jiacheng.ToString() + "%";
            label_Text[0].text = "总积分:" + score_Final.ToString();
            label_Text[2].text = "时间积分:" + score_Time.ToString();
            float f_Jiacheng_jinbi = CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_GoldBonus);
            float n_Jiacheng_jinbi = f_Jiacheng_jinbi * 100;
            label_Text[4].text = "+" + n_Jiacheng_jinbi.ToString() + "%";
            // The gold bonus is applied after its percentage is displayed; 500 gold with a 0.1
            // bonus becomes 550.
            jinbi_Stage = (int)(jinbi_Stage * (1 + f_Jiacheng_jinbi));
            label_Text[3].text = "获得金币:" + jinbi_Stage.ToString();

            Debug.Log("普通关卡结算的数据----->>总积分: " + score_Final + "  百分比:" + (f_fillAmount_final_1 + f_fillAmount_final_2) + "   三星的分数:" + score_star[2]);

            i_JiFen_JieDuan = 1;
            isActStart = true;
            Set_obj_Win(isWinOrFail);
            Set_obj_Fail(!isWinOrFail);
            GodBLL.publicData.is_popupLabel = true;
            // Stage gold and diamonds are credited here at once. Star gold is credited later, one
            // star at a time, while the bar animates.
            GodBLL.publicData.JinBi_Add(jinbi_Stage);
            GodBLL.publicData.is_popupLabel = true;
            GodBLL.publicData.Change_Num_XiaoZuanShi(zuanshi_Stage, true);
            GodBLL.ins.anchorRT.DrawJinBi();
            GodBLL.ins.anchorRT.DrawGouYu();
            // The balance is read after the stage gold has been added, so jinbi_old + jinbi_get is
            // the expected balance once every earned star has paid out.
            jinbi_old = GodBLL.publicData.attrJinBi;
            SoundManager.PlaySoundBack(Enum_SoundBack.Account_Win, false, true);
        }
        else
        {
            Debug.LogError("胜利>>>结算表格数据错误---   关卡编号:" + ConstValue.iStageIndex);
        }
    }
    /// <summary>
    /// 初始化相关失败数据
    /// </summary>
    public void InitData_JieSuan_Fail()
    {
        // If the row is missing, only an error is logged, but the reward box below is still
        // hidden.
        if (GodBLL.publicData.List_JiangLi_Stage.TryGetValue(ConstValue.iStageIndex, out stageStar_Node))
        {
            isWinOrFail = false;
            Set_obj_Win(isWinOrFail);
            Set_obj_Fail(!isWinOrFail);
            beijing_1 = GodBLL.ins.Load_Public_BackGround(1, transform);
            beijing_1.SetButtonXVisible(false);
            beijing_1.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.灰色题眉, false);
            // Column 17 holds the recommended character as an enum value. It is kept in
            // eFormTuijian for Click_GouMai_ChongKE.
            int i_chongke = int.Parse(stageStar_Node.strStageStarData[17]);
            RoleData.NSNS_FormType rrole = (RoleData.NSNS_FormType)i_chongke;
            eFormTuijian = rrole;
            Debug.LogError(i_chongke + "  推荐冲客:" + rrole);
            // Only one of the two fail panels is shown, depending on whether the character is
            // owned, and only the not-owned panel gets the extra view. The fail path never starts
            // the bar animation.
            bool isHave = GodBLL.IsHaveChongKe(rrole);
            obj_Fail_1.SetActive(!isHave);
            obj_Fail_2.SetActive(isHave);
            if(isHave)
            {
                //拥有该冲客
            }
            else
            {
                //未拥有该冲客
                V2_UIRoot_JieSuan_Failed.ShowView(rrole, obj_Fail_1.transform);
            }
            SoundManager.PlaySoundBack(Enum_SoundBack.Back_Lost, false);
        }
        else
        {
            Debug.LogError("失败-------------结算表格数据错误---   关卡编号:" + ConstValue.iStageIndex);
        }

        // 关闭奖励
        if (obj_Box)
        {
            obj_Box.SetActive(false);
        }
    }

    void Update()
    {
        // Runs only while the win animation is active. When there is no second segment (final_2 is
        // 0), the animation ends after stage 1.
        if (isActStart)
        {
            switch (i_JiFen_JieDuan)
            {
                case 1:
                    sprite_Line.fillAmount += f_fillAmount_step;
                    if (sprite_Line.fillAmount >= f_fillAmount_final_1)
                    {
                        sprite_Line.fillAmount = f_fillAmount_final_1;
                        if (f_fillAmount_final_2 > 0)
                            i_JiFen_JieDuan = 2;
                        else
                            isActStart = false;
                    }
                    break;
                case 2:
                    sprite_Line.fillAmount += f_fillAmount_step;
                    if (sprite_Line.fillAmount >= (f_fillAmount_final_1 + f_fillAmount_final_2))
                    {
                        sprite_Line.fillAmount = f_fillAmount_final_1 + f_fillAmount_final_2;
                        i_JiFen_JieDuan = 3;
                        isActStart = false;
                    }
                    break;
                default:
                    break;
            }
            // Stars are checked on every frame, including the one that clamps the bar, so a star
            // whose anchor equals the target is still shown.
            ShowStarForFillSocre(sprite_Line.fillAmount);
            // AfterStarShow runs from here once, on the frame the animation ends, because
            // isActStart is false from then on.
            if (!isActStart || i_JiFen_JieDuan == 3)
            {
                Debug.Log(" ========跳出动画============ ");
                AfterStarShow();      
            }
        }
    }

    private void Judge_JinBi()
    {
        // The balance is forced to jinbi_old + jinbi_get. This covers star gold that was not yet
        // paid when the animation was skipped: an old balance of 1000 and earned stars worth 50 +
        // 80 gives 1130.
        if (GodBLL.publicData.attrJinBi != (jinbi_old + jinbi_get))
        {
            GodBLL.publicData.attrJinBi = jinbi_old + jinbi_get;
            GodBLL.ins.anchorRT.DrawJinBi();
            Debug.Log(" ==提前结束动画==金币数量不正确====== ");
        }
        else
        {
            Debug.Log(" ====金币数量正确====== ");
        }
        // 可以跳过
        if (obj_Box)
        {
            obj_Box.SetActive(false);
        }
    }
    
    /// <summary>
    /// 展示星星到进度条
    /// </summary>
    /// <param name="curr"></param>
    private void ShowStarForFillSocre(float curr)
    {
        // Shows at most one star per call: the next unshown star whose anchor the bar has reached.
        // That star's gold is added both to the player's balance and to the gold label.
        if (iIndexShowStar < b_XingXing.Length && !b_XingXing[iIndexShowStar] && curr >= fillAmountScore[iIndexShowStar])
        {
            // 奖励金币
            GodBLL.publicData.is_popupLabel = true;
            GodBLL.publicData.ChangeItemNum(dradevan.Item.Enum_ItemID.XiaoJinBi, jinbi_star[iIndexShowStar]);
            GodBLL.ins.anchorRT.DrawJinBi();
            Debug.Log("显示星星:" + iIndexShowStar + "  获得金币: " + jinbi_star[iIndexShowStar]);
            jinbi_Stage = jinbi_Stage + jinbi_star[iIndexShowStar];
            label_Text[3].text = "获得金币:" + jinbi_Stage.ToString();
            // 展示星星
            obj_XingXing[iIndexShowStar].SetActive(true);
            b_XingXing[iIndexShowStar] = true;
            iIndexShowStar++;
            SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_Star);
        }
    }

    /// <summary>
    /// 根据当前积分取得星星数量
    /// </summary>
    /// <param name="jifen"></param>
    /// <returns></returns>
    private int GetStarNum(int jifen)
    {
        // Below the 2-star threshold the result is 1 star, at or above the 3-star threshold it is
        // 3, and otherwise 2. With thresholds 100/200/300, a score of 250 gives 2 stars.
        int iNum = 3;
        if (jifen < score_star[1])
            iNum = 1;
        else if (jifen >= score_star[2])
            iNum = 3;
        else
            iNum = 2;
        return iNum;
    }
    /// <summary>
    /// 胜利界面------点击升级冲客
    /// </summary>
    public void Click_ShengJi_ChongKE()
    {
        V2_PromptRoot.ClearTip(); 
        Debug.Log("=============Click_ShengJi_ChongKE========");
        Transform trans = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_ChongKeView.ToString(), Enum_PrefabType.UI_V2, null, null, null);
        // This screen is destroyed only if the character view was actually created.
        if (trans)
        {
            DestroyMyself();
        }
    }
    /// <summary>
    /// 未拥有冲客界面------点击购买冲客
    /// </summary>
    public void Click_GouMai_ChongKE()
    {
        V2_PromptRoot.ClearTip();
        Debug.Log("=============Click_GouMai_ChongKE========");
        // If the recommended character is already owned, a yes/no box offers to switch to it
        // through Change_ChongKe_Type; otherwise the character is unlocked.
        if (GodBLL.IsHaveChongKe(eFormTuijian))
        {
            // 已有冲客,提示你是否使用

            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "您已拥有该冲客\n是否现在使用", Change_ChongKe_Type, null);
            MessageBox.SetMessageBox_2(trans, MessageBox.Enum_Word_Type.是, MessageBox.Enum_Word_Type.否, MessageBox.Enum_Word_Type.左键背景_1, MessageBox.Enum_Word_Type.右键背景_2);
        }
        else
        {
            // 解锁冲客
            GodBLL.ins.UnLockChongke(eFormTuijian);
        }
    }
    /// <summary>
    /// 确认使用冲客
    /// </summary>
    private void Change_ChongKe_Type()
    {
        Debug.Log("修改冲客类型 " + eFormTuijian);
        GodBLL.formType_NSNS = eFormTuijian;
    }
    /// <summary>
    /// 属性升级 按钮
    /// </summary>
    public void Click_ShuXing()
    {
        V2_PromptRoot.ClearTip();
        Debug.Log("=============Click_ShuXing========");
        Transform trans = GodBLL.ins.Click_Push_ShuXing_View();
        if (trans != null)
        {
            V2_UIRoot_ShuXingView_CS objV = trans.GetComponent<V2_UIRoot_ShuXingView_CS>();
            if (objV != null)
            {
                objV.isLoadMainMenu = true;
            }
        }
        DestroyMyself();
    }
    private void DestroyMyself()
    {
        // The background loaded by this screen is destroyed together with it.
        if (beijing_1 != null && beijing_1.gameObject != null)
            Destroy(beijing_1.gameObject);
        if (gameObject != null)
            Destroy(gameObject);
    }
    /// <summary>
    /// 点击关闭按钮，并跳转回主界面
    /// </summary>
    private void ClickClose_Turn_Main()
    {
        V2_PromptRoot.ClearTip();
        GodBLL.ins.LoadMainMenu();
        DestroyMyself();
    }
    /// <summary>
    /// 点击关闭按钮，并跳转回关卡选择界面
    /// </summary>
    private void ClickClose_Turn_Stage()
    {
        V2_PromptRoot.ClearTip();
        Transform trans = ChangeView.ShowView(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI, null, null, null);
        if (trans)
        {
            DestroyMyself();
        }
    }
    public void Click_X()
    {
        V2_PromptRoot.ClearTip();
        // While the bar is still animating, the close button acts like a full-screen tap and ends
        // the animation instead of leaving.
        if (isActStart)
        {
            ClickAcitonOver();
            Debug.Log("--相当于 全屏点击------动画中点击无效---");
            return;
        }
        if (beijing_1 != null)
        {
            beijing_1.Click_X();
        }
        ClickClose_Turn_Stage();
    }
    /// <summary>
    /// 全屏幕点击
    /// </summary>
    public void ClickAcitonOver()
    {
        V2_PromptRoot.ClearTip();
        // In treasure or quiz mode, step 1 moves to the reward panel and step 3 skips the bar
        // animation, while step 2 does nothing here. Normal and tutorial stages skip the
        // animation, and any other mode goes to stage select.
        switch (ConstValue.attrStageMode)
        {
            case Enum_StageMode.寻宝模式:
            case Enum_StageMode.答题模式:
                if (iViewStep == 1)
                {
                    Click_View_1();
                }
                else if (iViewStep == 3)
                {
                    JumpAction();
                }
                SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EarnItem);
                break;
            case Enum_StageMode.普通关卡:
            case Enum_StageMode.教学模式:
                JumpAction();
                break;
            default:

                ClickClose_Turn_Stage();
                break;
        }       
    }
    // 结算动画  进度条  结束
    private void JumpAction()
    {
        // Acts only while the bar is animating, so a second tap does nothing.
        if (isActStart)
        {
            isActStart = false;
            Debug.Log("=============点击屏幕 动画结束========");
            sprite_Line.fillAmount = f_fillAmount_final_1 + f_fillAmount_final_2;
            i_JiFen_JieDuan = 3;
            GodBLL.ins.anchorRT.DrawJinBi();
            GodBLL.ins.anchorRT.DrawGouYu();
            // AfterStarShow runs before the stars are fixed; its gold correction pays for stars
            // the animation had not reached.
            AfterStarShow();
            // Star visibility is forced to match iStarNum, whatever the animation had shown.
            for (int j = 0; j < b_XingXing.Length; j++)
            {
                if (j < iStarNum)
                {
                    b_XingXing[j] = true;
                    obj_XingXing[j].SetActive(true);
                }
                else
                {
                    b_XingXing[j] = false;
                    obj_XingXing[j].SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 星星显示后
    /// </summary>
    private void AfterStarShow()
    {
        // The order matters: gold is corrected first, then the tutorial is shown, and InitTip
        // returns early when a tutorial was chosen.
        Judge_JinBi();
        LoadTeach();
        InitTip();
    }

    // 获取详细信息------打印功能
    private void JinZhiCaoZuo(bool show)
    {
        if (objBlack != null)
            objBlack.SetActive(show);
    }
    public void ShowFenSiInfo(string info)
    {
        if (labelFenSiInfo != null)
            labelFenSiInfo.text = info;
        if (objMessageBox != null)
            objMessageBox.SetActive(true);
        JinZhiCaoZuo(true);
    }

    // 教学部分
    /// <summary>
    /// 检查当前是否包含教学
    /// </summary>
    private void CheckTeach()
    {
        // Only normal, tutorial and quiz stages can trigger a tutorial here. Stage 1 won gives the
        // unlock-character message and stage 2 won gives the upgrade message, each only while its
        // PlayerPrefs state is not 1.
        if (ConstValue.attrStageMode != Enum_StageMode.普通关卡 && ConstValue.attrStageMode != Enum_StageMode.教学模式 && ConstValue.attrStageMode != Enum_StageMode.答题模式)
        {
            return;
        }
        teachType = Enum_TeachType.None;
        string strKey = null;
        switch (ConstValue.iStageFinished)
        {
            case 1:
                if (ConstValue.isWinOrFail)
                {
                    // 胜利进入解锁冲客教学
                    strKey = Enum_PlayerPrefsKey.KeyTeachOpenFenSi.ToString();
                    if (ConstTools.GetPlayerPrefsState(strKey) != 1)
                        teachType = Enum_TeachType.Teach_OpenFenSi;
                }
                break;
            case 2:
                if (ConstValue.isWinOrFail)
                {
                    // 胜利进入升级冲客界面
                    strKey = Enum_PlayerPrefsKey.KeyTeachUpgradeProperty.ToString();
                    if (ConstTools.GetPlayerPrefsState(strKey) != 1)
                        teachType = Enum_TeachType.Teach_UpgradeFensi;
                }
                else
                {
                }
                break;
            default:
                break;
        }
    }
    void OnDestroy()
    {
        // Runs however the screen is closed, including from DestroyMyself.
        CountTools.UM_StageStart(-1);
        ConstTools.RefreshMoney(true);
    }
    /// <summary>
    /// 加载教学
    /// </summary>
    private void LoadTeach()
    {
        Transform trans;
        // CheckTeach sets only Teach_OpenFenSi and Teach_UpgradeFensi. The OK buttons of those two
        // message boxes leave for the main menu and stage select respectively.
        switch (teachType)
        {
            case Enum_TeachType.Teach_OpenEndless:
                trans = ConstTools.NewPrefab(Enum_PrefabName.EndlessMessageBox.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
                trans.localPosition = new Vector3(3000, 0, 0);
                EndlessMessageBLL objM = trans.GetComponent<EndlessMessageBLL>();
                break;
            case Enum_TeachType.Teach_OpenFenSi:
                trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "不同冲客拥有不同的能力\n多种多样的冲客能够提升游戏乐趣\n现在前往解锁你的[05ff00]第一个冲客[-]吧", ClickClose_Turn_Main, null);
                break;
            case Enum_TeachType.Teach_UpgradeFensi:
                trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "游戏难度会越来越大\n升级[05ff00]基础属性[-]可以降低难度\n获得[ffd700]更多奖励[-]", ClickClose_Turn_Stage, null);
                break;
            case Enum_TeachType.Teach_OpenXunbao:
                ShowFenSiInfo("恭喜您，[FF0000]寻宝模式[-]已开启，快来探索一下吧");
                objSoundTeach_XunBao.SetActive(true);
                break;
            case Enum_TeachType.Teach_RENWU:
                ShowFenSiInfo("完成[FF0000]任务[-]可以获得奖励哦~");
                break;
            default:
                break;
        }
    }

    #region 寻宝或者答题界面
    /// <summary>
    /// 寻宝或者答题， 初始化相关数据
    /// </summary>
    public void initData_JieSuan_XunBao_DaTi(int jifen, int jinbi, int zuanshi, int shijian)
    {
        // Nothing is settled yet: the results are only stored, and the close button stays hidden
        // until Click_View_2 shows it.
        if (obj_Close != null)
        {
            obj_Close.SetActive(false);
        }
        is_XunBao_DaTi_Model = true;
        LoadBeiJing();
        temp_data[0] = jifen;
        temp_data[1] = jinbi;
        temp_data[2] = zuanshi;
        temp_data[3] = shijian;
        iViewStep = 1;
        Set_obj_View_1_XunBao(true);
    }
    public void Click_View_1()
    {
        V2_PromptRoot.ClearTip();
        obj_Box.SetActive(false);
        iViewStep = 2;
        Set_obj_View_1_XunBao(false);
        Set_obj_View_2_XunBao(true);
        if (GodBLL.publicData.List_JiangLi_Stage.TryGetValue(ConstValue.iStageIndex, out stageStar_Node))
        {
            // Column 2 lists rewards as id*count pairs separated by ':'. For example, "12*3:15*1"
            // gives two rows, {item id of node 12, 3} and {item id of node 15, 1}. A value of "k"
            // or an empty value returns early, which also skips the treasure save below.
            string currStringResult = stageStar_Node.strStageStarData[2];
            if (currStringResult.Equals("k") || string.IsNullOrEmpty(currStringResult))
            {
                Debug.Log("寻宝模式 数据错误 ---结算----str:");
                return;
            }
            Transform trans;
            string[] AllStrArray = currStringResult.Split(':');
            // A single entry builds the same one-row table as the loop below would.
            if (AllStrArray.Length == 1)
            {
                temp_daoju = new int[1, 2];
                string[] childStrArray = currStringResult.Split('*');
                int id = int.Parse(childStrArray[0]);
                DaoJu_Node_33 daoju_node = GodBLL.publicData.Get_DaoJu_Node(id);
                temp_daoju[0, 0] = daoju_node.itemId;
                temp_daoju[0, 1] = int.Parse(childStrArray[1]);
                Debug.Log("寻宝模式  ----------------------------结算----" + temp_daoju[0, 0] + "  " + temp_daoju[0, 1]);
                trans = ConstTools.LoadNewPrefab("V2_Icon_Node", Enum_PrefabType.UI_V2, grid.gameObject.transform);
                trans.GetComponent<V2_Icon_Node_CS>().InitData_Icon_Node(daoju_node, temp_daoju[0, 1]);
                grid.repositionNow = true;
            }
            else if (AllStrArray.Length > 1)
            {
                temp_daoju = new int[AllStrArray.Length, 2];
                for (int i = 0; i < AllStrArray.Length; i++)
                {
                    string[] childStrArray = AllStrArray[i].Split('*');
                    int id = int.Parse(childStrArray[0]);
                    DaoJu_Node_33 daoju_node = GodBLL.publicData.Get_DaoJu_Node(id);
                    temp_daoju[i, 0] = daoju_node.itemId;
                    temp_daoju[i, 1] = int.Parse(childStrArray[1]);
                    trans = ConstTools.LoadNewPrefab("V2_Icon_Node", Enum_PrefabType.UI_V2, grid.gameObject.transform);
                    trans.GetComponent<V2_Icon_Node_CS>().InitData_Icon_Node(daoju_node, temp_daoju[i, 1]);
                }
                grid.repositionNow = true;
            }
        }
        else
        {
            Debug.Log("寻宝模式 数据错误 ---结算----");
        }
        // Progress is saved only in treasure mode, not in quiz mode.
        if (ConstValue.attrStageMode == Enum_StageMode.寻宝模式)
        {
            GodBLL.ins.Save_XunBao_Model();
        }
    }
    public void Click_View_2()
    {
        V2_PromptRoot.ClearTip();
        iViewStep = 3;
        // 关闭 视觉元素
        Set_obj_View_1_XunBao(false);
        Set_obj_View_2_XunBao(false);

        if (obj_Close != null)
        {
            obj_Close.SetActive(true);
        }
        // 奖励道具
        if (temp_daoju != null)
        {
            // Each reward is credited: ids that map into the diamond group go to the diamond
            // counter, and all others go through ChangeItemNum. The stored results then replay the
            // normal win path, so the bar and star gold follow the item rewards.
            for (int i = 0; i < temp_daoju.GetLength(0); i++)
            {
                GodBLL.publicData.is_popupLabel = true;
                Debug.Log("寻宝模式  ---结算----" + temp_daoju[i, 0] + "  " + temp_daoju[i, 1]);
                if (GodBLL.publicData.Is_In_ZuanShi_Enum((dradevan.Item.Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(temp_daoju[i, 0])))
                    GodBLL.publicData.Change_Num_XiaoZuanShi(temp_daoju[i, 1], true);
                else
                GodBLL.publicData.ChangeItemNum(temp_daoju[i, 0], temp_daoju[i, 1]);
            }
        }
        // 开启动画
        initData_JieSuan_PuTong(temp_data[0], temp_data[1], temp_data[2], temp_data[3]);
        // 宝箱开启
        obj_Box.SetActive(true);
    }
    #endregion

    // 加载下一个提示
    private void InitTip()
    {
        // 如果教学中则跳出
        if (TeachBLL.ins != null)
            return;
        // 需要排除当前获得的教学
        if (teachType != Enum_TeachType.None)
        {
            return;
        }
        // Reached only when no tutorial is running and none was chosen for this settlement. It
        // shows the prompt that matches the star count.
        if (iStarNum == 1)
        {
            // 提示1
            V2_PromptRoot.SetPrompt(Enum_TipsType.关卡结算1星);
        }
        else if (iStarNum == 2)
        {
            // 提示1
            V2_PromptRoot.SetPrompt(Enum_TipsType.关卡结算2星);
        }
        else if (iStarNum == 3)
        {
            // 提示1
            V2_PromptRoot.SetPrompt(Enum_TipsType.关卡结算3星);
        }
    }
}

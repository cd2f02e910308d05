/*
 * Drives the stage result screen after a run ends, on win or fail. Start picks the branch from
 * ConstValue.isWinOrFail: a fail shows every objOrder panel at once, while a win reveals them one
 * by one through DelayNext, using the shared index and fDelay fields. On a win, DelayExp_Star
 * counts the time label down while filling the star bar. Update then counts the score labels up
 * frame by frame, and Action_Next steps the grade sprite to its final value. Reward slots open up
 * to the lower of the earned grade (iFactScore) and the base grade (iCurrBaseScore);
 * Click_GouMai_PingJia lets the player pay to open the slots in between. The Click methods spawn
 * another UI prefab and then destroy this screen.
 */
using PathologicalGames;
using System;
using System.Collections;
using UnityEngine;
using dradevan;
using Item = dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class GameAccountUiRoot_33 : MonoBehaviour
{
    private enum Enum_Order
    {
        成功失败,
        所用时间,
        星星奖励,
        金币奖励,
        额外奖励,
        跳转按键
    }

    public GameObject objPanel2;
    public GameObject objLT;
    public GameObject objRT;
    private Transform transBack;
    public GameObject obj_PingJia;
    public GameObject obj_JiangLi;
    public GameObject[] objOrder;
    public GameObject[] objStars;
    public GameObject objRB_win;
    public GameObject objRB_fail;
    public GameObject objLB_win;
    public GameObject objLB_fail;
    public GameObject obj_OneKeyFull;
    public UILabel label_shijian_game;
    public UILabel label_shijian;
    public UILabel label_hudong;
    public UILabel label_wancheng;
    public UILabel label_chongke;
    public UILabel label_zongfen;
    /// <summary>
    /// Target values for the five score labels. Update counts each label up to its value, and the
    /// last one is the total.
    /// </summary>
    private int i_Fen_shijian;
    private int i_Fen_hudong;
    private int i_Fen_wancheng;
    private int i_Fen_chongke;
    private int i_Fne_zong;
    private int iComNum;
    private int iCurrBaseScore;
    private int iFactScore;
    private int iShowScore;
    /// <summary>
    /// State of the score count-up in Update: 1 to 5 pick the label being counted, 10 finishes, 0
    /// and 100 do nothing.
    /// </summary>
    private int iStage_DeFen;
    /// <summary>
    /// Running value shown on the label currently counting. It is reset to 0 whenever Update moves
    /// to the next label.
    /// </summary>
    private int iDeFen_Temp;
    private int iStage_DeFen_Next;
    private bool isActionScore;
    /// <summary>
    /// Grade thresholds used by ComputePingJiaScore: grade n starts at iBaseScore + (n - 1) *
    /// iAddScore.
    /// </summary>
    private int iBaseScore = 2000;
    private int iAddScore = 1000;
    /// <summary>
    /// Amount added to a counting label on each frame, so a label with target T takes about T / 100
    /// frames.
    /// </summary>
    private int jsq = 100;
    public GameObject obj_pingjia_xianzhi;
    public GameObject obj_pingjia_text;
    public GameObject obj_pingjia_word;
    public UISprite sprite_pingjia_word;
    public UISprite sprite_jiangli_wrod_1;
    public UISprite sprite_jiangli_wrod_2;
    public TweenScale ts;
    public UISprite[] sprite_jiangli_Icon;
    public UISprite[] sprite_jiangli_Icon_bg;
    public UILabel[] label_jiangli_name;
    public UILabel[] label_jiangli_num;
    public GameObject[] obj_jiangli_zhedang;
    public GameObject obj_HuoDePingJia;
    private Enum_StageScoreGrade ssg;
    private float fDelay = 1f;
    private Enum_TeachType teachType = Enum_TeachType.None;
    public GameObject objWin;
    public GameObject objFail;
    public GameObject objNum;
    public GameObject objNum_jinbi;
    public UILabel label_name_1;
    public UILabel label_num_1;
    public UILabel label_name_2;
    public UILabel label_num_2;
    public UISprite spriteName_1;
    public UISprite spriteName_2;
    public UISprite spriteName_1_bg;
    public UISprite spriteName_2_bg;
    public UILabel[] labelStar;
    public GameObject objNoComplete;
    public GameObject actJiangBei;
    public UILabel[] label_teshu;
    public UISprite[] sprite_teshu_gou;
    public UISprite spriteStarsExp;
    public GameObject objSoundTeach_ChongKe;
    public GameObject objSoundTeach_XunBao;
    private int iPingZhengNum;
    private Item.Enum_ItemID[] enum_ItemID = new Item.Enum_ItemID[4];
    private int[] itemNum = new int[4];
    private string iconName = string.Empty;
    private string strMiaoShu = string.Empty;
    /// <summary>
    /// Step selector read by DelayNext. The win path sets it to 1, DelayExp_Star adds 2,
    /// ShowStarIndex sets 3, DelayChangeView sets 4, and case 4 moves it to 5.
    /// </summary>
    private int index;
    private float timeStage;
    private float timeStage_low;
    private int iStarNum;
    private int[] time_threeStar = new int[3];
    /// <summary>
    /// Starting value of the time countdown when the stage time is lower. Init_Exp_FillAmount uses
    /// the larger of this and timeStage.
    /// </summary>
    private int time_draw_old = 111;
    private float step = 1f;
    private GameObject[] effectStars;
    private TweenPosition[] tp;
    private int iStarIndex;
    private int iJinBi;
    private StageStar_Node ssNode;
    public GameObject objLB_win_icon_1;
    public GameObject objLB_fail_icon_2;
    private int itemId;
    private int time_1;
    private int time_2;
    private float time_draw;
    private float time_len;
    private float time_len_2;
    /// <summary>
    /// Phase of the star bar fill in DelayExp_Star: 1 fills to half, 2 fills to full, 3 only counts
    /// the time down.
    /// </summary>
    private int time_state;
    private float step_1;
    private float step_2;
    private bool isJiangLi_first;
    private Item.Enum_ItemID[] enum_ItemID_first = new Item.Enum_ItemID[2];
    private int[] itemNum_first = new int[2];
    public GameObject objBlack;
    public UILabel labelFenSiInfo;
    public GameObject objMessageBox;
    private int iJinBi_Stage_Curr;

    private void Awake()
    {
    }

    private void Start()
    {
        // Without ssNode the method only logs an error and leaves the screen unconfigured.
        if (this.ssNode == null)
        {
            Debug.LogError("关卡数据错误...");
        }
        else
        {
            ConstValue.isInGame = false;
            ConstValue.isInStage = false;
            this.spriteStarsExp.fillAmount = 0f;
            // The top-right currency bar is loaded only on a win, and its add button is hidden
            // until DelayNext case 5 shows it again.
            if (ConstValue.isWinOrFail)
            {
                GodBLL.ins.LoadTop_LR(null, AnchorLT2.Enum_LT_TYPE.None, this.objRT.transform, AnchorRT2.Enum_RT_TYPE.JinBi_GouYu);
                GodBLL.ins.anchorRT.SetAdd_Show(false);
            }
            SoundManager.ins.ClearBackClip();
            // On a win only objOrder[0] is shown; index 1 tells the first DelayNext run to reveal
            // panels 1 and 2 and start the star countdown.
            if (ConstValue.isWinOrFail)
            {
                this.objOrder[0].SetActive(true);
                this.index = 1;
                this.objWin.SetActive(true);
                this.objFail.SetActive(false);
                this.objRB_win.SetActive(true);
                this.objRB_fail.SetActive(false);
                if (ConstValue.attrStageMode != Enum_StageMode.寻宝模式)
                {
                    CountTools.UM_StageFinish(ConstValue.iStageFinished);
                }
                base.StartCoroutine(this.DelayNext());
                SoundManager.PlaySoundBack(Enum_SoundBack.Account_Win, false);
            }
            else
            {
                this.objWin.SetActive(false);
                this.objFail.SetActive(true);
                this.objRB_win.SetActive(false);
                this.objRB_fail.SetActive(true);
                // A fail skips the staged reveal: every objOrder panel is shown immediately and no
                // DelayNext is started.
                for (int i = 0; i < this.objOrder.Length; i++)
                {
                    this.objOrder[i].SetActive(true);
                }
                if (ConstValue.attrStageMode != Enum_StageMode.寻宝模式)
                {
                    CountTools.UM_StageFail(ConstValue.iStageIndex);
                }
                SoundManager.PlaySoundBack(Enum_SoundBack.Back_Lost, false);
                this.LoadTeach();
                this.objLB_win_icon_1.SetActive(false);
                // The second fail icon is hidden when IsHaveChongKe is true for any of Lgn, Dama
                // or Dabai, and shown otherwise.
                if ((GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Lgn) || GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Dama)) || GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Dabai))
                {
                    this.objLB_fail_icon_2.SetActive(false);
                }
                else
                {
                    this.objLB_fail_icon_2.SetActive(true);
                }
            }
            if (this.objWin.activeSelf && this.objLB_win.activeSelf)
            {
                // The effect is attached only when both the win panel and its bottom-left group
                // are active, scaled to 1.8 by 1.6.
                UnityEngine.GameObject original = ConstTools.NewPrefab_Effect("Eff_UI_YJMJ01", this.objLB_win.transform);
                original.transform.localScale = new Vector3(1.8f, 1.6f, 1f);
            }
            // All score labels start at "0" so that the count-up in Update starts from a visible
            // zero.
            this.label_shijian.text = "0";
            this.label_hudong.text = "0";
            this.label_wancheng.text = "0";
            this.label_chongke.text = "0";
            this.label_zongfen.text = "0";
            this.obj_HuoDePingJia.SetActive(false);
            this.obj_pingjia_xianzhi.SetActive(false);
        }
    }

    /// <summary>
    /// Counts the score labels up one at a time while isActionScore is set. Each frame adds jsq to
    /// iDeFen_Temp for the label that iStage_DeFen selects. When the remaining gap is at most jsq,
    /// the exact target is written and the next label starts from 0. Example: a target of 350 shows
    /// 100, 200, 300, and then 350 while moving on. A target of 0 or less is written at once.
    /// </summary>
    private void Update()
    {
        if (this.isActionScore)
        {
            switch (this.iStage_DeFen)
            {
                case 1:
                    if ((this.i_Fen_shijian - this.iDeFen_Temp) <= this.jsq)
                    {
                        this.iStage_DeFen = 2;
                        this.iDeFen_Temp = 0;
                        this.label_shijian.text = this.i_Fen_shijian.ToString();
                        break;
                    }
                    this.iDeFen_Temp += this.jsq;
                    this.label_shijian.text = this.iDeFen_Temp.ToString();
                    break;

                case 2:
                    if ((this.i_Fen_hudong - this.iDeFen_Temp) <= this.jsq)
                    {
                        this.iStage_DeFen = 3;
                        this.iDeFen_Temp = 0;
                        this.label_hudong.text = this.i_Fen_hudong.ToString();
                        break;
                    }
                    this.iDeFen_Temp += this.jsq;
                    this.label_hudong.text = this.iDeFen_Temp.ToString();
                    break;

                case 3:
                    if ((this.i_Fen_wancheng - this.iDeFen_Temp) <= this.jsq)
                    {
                        this.iStage_DeFen = 4;
                        this.iDeFen_Temp = 0;
                        this.label_wancheng.text = this.i_Fen_wancheng.ToString();
                        break;
                    }
                    this.iDeFen_Temp += this.jsq;
                    this.label_wancheng.text = this.iDeFen_Temp.ToString();
                    break;

                case 4:
                    if ((this.i_Fen_chongke - this.iDeFen_Temp) <= this.jsq)
                    {
                        this.iStage_DeFen = 5;
                        this.iDeFen_Temp = 0;
                        this.label_chongke.text = this.i_Fen_chongke.ToString();
                        break;
                    }
                    this.iDeFen_Temp += this.jsq;
                    this.label_chongke.text = this.iDeFen_Temp.ToString();
                    break;

                case 5:
                    if ((this.i_Fne_zong - this.iDeFen_Temp) <= this.jsq)
                    {
                        // Setting the state to 0 is overwritten just below, so after the total the
                        // state machine always goes to 10.
                        this.iStage_DeFen = 0;
                        this.iDeFen_Temp = 0;
                        this.label_zongfen.text = this.i_Fne_zong.ToString();
                        Debug.LogError("小分计算----结束-------从C 开始显示评价---iStage_DeFen_Next: " + this.iStage_DeFen_Next);
                        this.iStage_DeFen = 10;
                        break;
                    }
                    this.iDeFen_Temp += this.jsq;
                    this.label_zongfen.text = this.iDeFen_Temp.ToString();
                    break;

                case 10:
                    // The finishing step resets iShowScore to 0, so the sprite shown here is the
                    // grade with value 0; Action_Next later raises it step by step.
                    this.iShowScore = 0;
                    this.iStage_DeFen = 0;
                    this.isActionScore = false;
                    this.obj_pingjia_word.SetActive(true);
                    this.sprite_pingjia_word.spriteName = ((Enum_StageScoreGrade) this.iShowScore).ToString();
                    Debug.LogError("启动评价的小动画----通过评价--C----- ");
                    break;

                case 100:
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Each call raises the shown grade by one and replays ts from scale 2 back to 1, until
    /// iShowScore reaches iFactScore. Once it has, the final grade is shown, capped at
    /// iCurrBaseScore, with obj_pingjia_xianzhi visible when the cap applies. The final call also
    /// clears ts.onFinished and moves on: to the reward panel through DelayChangeView when no teach
    /// prompt is pending, or to LoadTeach otherwise.
    /// </summary>
    public void Action_Next()
    {
        Debug.Log(string.Concat(new object[] { "显示评价: ", (Enum_StageScoreGrade) this.iShowScore, "   实际评价: ", (Enum_StageScoreGrade) this.iFactScore, "    当前冲客基础评价>>>>>-- ", (Enum_StageScoreGrade) this.iCurrBaseScore }));
        if (this.iShowScore < this.iFactScore)
        {
            this.iShowScore++;
            this.obj_pingjia_word.SetActive(true);
            this.sprite_pingjia_word.spriteName = ((Enum_StageScoreGrade) this.iShowScore).ToString();
            this.ts.from = new Vector3(2f, 2f, 1f);
            this.ts.to = Vector3.one;
            this.ts.duration = 0.6f;
            this.ts.enabled = true;
            this.ts.ResetToBeginning();
        }
        else
        {
            this.iStage_DeFen = 0;
            this.isActionScore = false;
            this.obj_pingjia_word.SetActive(true);
            // When the earned grade is above the base grade, the base grade is shown and also
            // written to the first reward label.
            if (this.iFactScore > this.iCurrBaseScore)
            {
                this.obj_pingjia_xianzhi.SetActive(true);
                this.sprite_pingjia_word.spriteName = ((Enum_StageScoreGrade) this.iCurrBaseScore).ToString();
                Debug.LogError("100------------实际评价-比当前冲客评价级别高-->>>>>>>只能显示冲客级别-- " + ((Enum_StageScoreGrade) this.iCurrBaseScore));
                this.sprite_jiangli_wrod_1.spriteName = ((Enum_StageScoreGrade) this.iCurrBaseScore).ToString();
            }
            else
            {
                this.sprite_pingjia_word.spriteName = ((Enum_StageScoreGrade) this.iFactScore).ToString();
                Debug.LogError("100-----------实际评价 不高于 冲客实际评价--正常显示--- " + ((Enum_StageScoreGrade) this.iFactScore));
                this.sprite_jiangli_wrod_1.spriteName = ((Enum_StageScoreGrade) this.iFactScore).ToString();
            }
            this.ts.from = new Vector3(2f, 2f, 1f);
            this.ts.to = Vector3.one;
            this.ts.duration = 1.2f;
            this.ts.enabled = true;
            this.ts.ResetToBeginning();
            // Clearing onFinished stops the tween's completion from triggering any further grade
            // steps after the last one.
            this.ts.onFinished = null;
            if (this.teachType == Enum_TeachType.None)
            {
                base.StartCoroutine(this.DelayChangeView());
            }
            else
            {
                this.LoadTeach();
            }
        }
        Debug.LogError("iShowScore: " + this.iShowScore + "  通过评价------" + this.sprite_pingjia_word.spriteName);
    }

    public void Click_GouMai_PingJia()
    {
        Debug.Log("冲客的基础评价: " + ((Enum_StageScoreGrade) this.iCurrBaseScore)+ "  玩家实际评价:" + ((Enum_StageScoreGrade) this.iFactScore));
        // A purchase is offered only if the earned grade, capped at the 4 reward slots, is above
        // the base grade. Example: fact 5 and base 4 gives min(5, 4) = 4, which is not above 4, so
        // nothing happens.
        if (Mathf.Min(this.iFactScore, this.enum_ItemID.Length) > this.iCurrBaseScore)
        {
            Debug.Log("钻石是否充裕---" + GodBLL.publicData.attrGouYu);
            Debug.Log("可以购买的道具奖励----去掉遮挡----" + this.iFactScore + "  级别:" + ((Enum_StageScoreGrade) this.iFactScore));
            Transform transform = null;
            // With at least 150 GouYu the confirm box calls EventClickGouMai_150; otherwise the
            // box offers the shop through EventClickGouMai_Small_ZuanShi.
            if (GodBLL.publicData.attrGouYu >= 150)
            {
                transform = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, "是否开启关闭的道具栏", new MessageBox.ButtonYesEvent1(this.EventClickGouMai_150), null);
                MessageBox.SetMessageBox_2(transform, MessageBox.Enum_Word_Type.确定, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
            }
            else
            {
                transform = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, "您的钻石不足\n是否进入商城购买", new MessageBox.ButtonYesEvent1(this.EventClickGouMai_Small_ZuanShi), null);
                MessageBox.SetMessageBox_2(transform, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
            }
        }
    }

    /// <summary>
    /// Spends 150 xiaozuanshi and opens the covered reward slots from iCurrBaseScore up to
    /// iFactScore - 1, granting each slot's item. The loop also stops at the slot array length.
    /// Example: fact 4 and base 2 opens slots 2 and 3. If either grade is 0, no currency is spent
    /// and a message box is shown instead.
    /// </summary>
    private void EventClickGouMai_150()
    {
        int index = 0;
        if ((this.iFactScore > 0) && (this.iCurrBaseScore > 0))
        {
            int num2 = 0;
            GodBLL.publicData.Change_Num_ZuanShi(Item.Enum_ItemID.xiaozuanshi, -150, false, ref num2);
            GodBLL.ins.anchorRT.DrawGouYu();
            int num3 = this.iFactScore - this.iCurrBaseScore;
            // The loop needs both limits: the grade difference, and the end of enum_ItemID (4
            // entries), so that index never goes past the last slot.
            for (int i = 0; (i < num3) && ((this.iCurrBaseScore + i) < this.enum_ItemID.Length); i++)
            {
                index = this.iCurrBaseScore + i;
                Debug.Log("评价差值: " + num3 + "   道具数组索引:" + index);
                this.obj_jiangli_zhedang[index].SetActive(false);
                GodBLL.publicData.ChangeItemNum(this.enum_ItemID[index], this.itemNum[index]);
            }
            this.obj_HuoDePingJia.SetActive(false);
        }
        else
        {
            Transform transform = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, "评价C级 没奖励", null, null);
            MessageBox.SetMessageBox_2(transform, MessageBox.Enum_Word_Type.确定, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
        }
    }

    private void EventClickGouMai_Small_ZuanShi()
    {
        // Opens the small shop off-screen at (-6000, 6000). Its callback redraws the GouYu counter
        // after a purchase so the top bar shows the new balance.
        Transform transform = ConstTools.NewPrefab(Enum_PrefabName.ShangCheng_Small_UIRoot.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        if (transform)
        {
            transform.localPosition = new Vector3(-6000f, 6000f, 0f);
            ShangCheng_Small_UIRoot_CS component = transform.GetComponent<ShangCheng_Small_UIRoot_CS>();
            component.InitShangChengData(ShangCheng_Small_UIRoot_CS.Enum_ShangChengType.其他静态界面);
            component.OnCallBackShangCheng = new ShangCheng_Small_UIRoot_CS.CallBackShangCheng(this.Event_Key_Refresh);
        }
    }

    private void Event_Key_Refresh()
    {
        GodBLL.ins.anchorRT.DrawGouYu();
    }

    /// <summary>
    /// After 3.5 seconds, hides panels 1 and 2 and the grade panel, shows the reward panel, and
    /// resumes DelayNext at step 4 for the reward popups.
    /// </summary>
    private IEnumerator DelayChangeView()
    {
        yield return new WaitForSeconds(3.5f);
        this.objOrder[1].SetActive(false);
        this.objOrder[2].SetActive(false);
        this.obj_PingJia.SetActive(false);
        this.obj_JiangLi.SetActive(true);
        this.index = 4;
        base.StartCoroutine(this.DelayNext());
    }

    public void ComputeData(float t, int iJinBi_Curr, int iJinBi, int iZuanShi)
    {
    }

    /// <summary>
    /// Maps the final score to a grade from 0 to 5. Below 2000 gives 0, and each following 1000
    /// adds one grade. Example: 4500 falls in [4000, 5000) at i = 2, so the grade is 3. After the
    /// loop, num2 holds the upper bound last tested. Example: 8000 matches no band, num2 ends at
    /// 7000, and the grade becomes 5.
    /// </summary>
    private void ComputePingJiaScore(int finalSocre)
    {
        this.iFactScore = 0;
        if (finalSocre >= this.iBaseScore)
        {
            int num = 0;
            int num2 = 0;
            for (int i = 0; i < 5; i++)
            {
                num = this.iBaseScore + (this.iAddScore * i);
                num2 = this.iBaseScore + (this.iAddScore * (i + 1));
                Debug.LogError("min: " + num + "  " + num2);
                if ((finalSocre >= num) && (finalSocre < num2))
                {
                    this.iFactScore = i + 1;
                    break;
                }
            }
            if (finalSocre >= num2)
            {
                this.iFactScore = 5;
            }
        }
        // The base grade comes from ssg. The lower of the two grades goes into num4, and that is
        // the value that may be saved.
        this.iCurrBaseScore = (int) this.ssg;
        int num4 = this.iFactScore;
        if (this.iFactScore > this.iCurrBaseScore)
        {
            // The first reward label always shows the lower grade and the second label the higher
            // one.
            this.sprite_jiangli_wrod_1.spriteName = ((Enum_StageScoreGrade) this.iCurrBaseScore).ToString();
            this.sprite_jiangli_wrod_2.spriteName = ((Enum_StageScoreGrade) this.iFactScore).ToString();
            num4 = this.iCurrBaseScore;
        }
        else
        {
            this.sprite_jiangli_wrod_1.spriteName = ((Enum_StageScoreGrade) this.iFactScore).ToString();
            this.sprite_jiangli_wrod_2.spriteName = ((Enum_StageScoreGrade) this.iCurrBaseScore).ToString();
        }
        // Only 答题模式 and 普通关卡 stages record a grade, and only when num4 is higher than the stored
        // one, so a saved grade never goes down.
        if ((ConstValue.attrStageMode == Enum_StageMode.答题模式) || (ConstValue.attrStageMode == Enum_StageMode.普通关卡))
        {
            int num5 = (int) GodBLL.ins.GetStagePingJiInfo(ConstValue.iStageFinished);
            if (num4 > num5)
            {
                GodBLL.ins.SavePrefab_StagePingJi(ConstValue.iStageFinished, (Enum_StageScoreGrade) num4);
            }
        }
        Debug.LogError(string.Concat(new object[] { "iFactScore: ", this.iFactScore, "  iCurrBaseScore: ", this.iCurrBaseScore }));
    }

    /// <summary>
    /// Opens the first min(iFactScore, iCurrBaseScore) reward slots, grants their items and covers
    /// the rest. Items for which Is_In_ZuanShi_Enum is true go through Change_Num_ZuanShi, and the
    /// number that call returns through num3 replaces itemNum[i]. Other items use
    /// ChangeItemNum_No_PiaoZi. Example: fact 3 and base 2 opens slots 0 and 1 and covers slots 2
    /// and 3.
    /// </summary>
    private void OpenZheDangNum_Save()
    {
        int num = this.iFactScore;
        if (this.iFactScore > this.iCurrBaseScore)
        {
            num = this.iCurrBaseScore;
        }
        for (int i = 0; i < this.obj_jiangli_zhedang.Length; i++)
        {
            if (i < num)
            {
                this.obj_jiangli_zhedang[i].SetActive(false);
                int num3 = 0;
                if (GodBLL.publicData.Is_In_ZuanShi_Enum(this.enum_ItemID[i]))
                {
                    GodBLL.publicData.Change_Num_ZuanShi(this.enum_ItemID[i], this.itemNum[i], false, ref num3);
                    this.itemNum[i] = num3;
                }
                else
                {
                    GodBLL.publicData.ChangeItemNum_No_PiaoZi(this.enum_ItemID[i], this.itemNum[i]);
                }
            }
            else
            {
                this.obj_jiangli_zhedang[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Time score by star count: 300 for one star and 600 for two. Any other count gives 1000 plus
    /// timeStage_low * 100, truncated. When a ChongKe was used in the stage, the result is scaled
    /// by (4 + level) / 5 with integer division. Example: 600 at level 3 gives 600 * 7 / 5 = 840.
    /// </summary>
    private int GetShiJianScore()
    {
        float num = 0f;
        if (this.iStarNum == 1)
        {
            this.i_Fen_shijian = 300;
        }
        else if (this.iStarNum == 2)
        {
            this.i_Fen_shijian = 600;
        }
        else
        {
            num = this.timeStage_low * 100f;
            this.i_Fen_shijian = 0x3e8;
        }
        this.i_Fen_shijian += (int) num;
        if (GodBLL.chongke_InStage != RoleData.NSNS_FormType.EnumLength)
        {
            int num2 = GodBLL.chongkeLevel_InStage;
            this.i_Fen_shijian = (this.i_Fen_shijian * (5 + (num2 - 1))) / 5;
        }
        Debug.Log(string.Concat(new object[] { "iStarNum: ", this.iStarNum, "  积分:", this.i_Fen_shijian, "  比三星少的积分:", num }));
        return this.i_Fen_shijian;
    }

    private void JiangLi_TeShu()
    {
    }

    /// <summary>
    /// Searches list_DaoJu_EachOf in order and copies the icon, text, item enum and background of
    /// the first entry whose itemId matches. If no entry matches, every ref argument keeps the
    /// value it came in with.
    /// </summary>
    private void GetIconNma_MiaoShu(int itemId, ref string iconName, ref string strMiaoShu, ref Item.Enum_ItemID enum_itemID, ref string bg)
    {
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++)
        {
            if (itemId == GodBLL.publicData.list_DaoJu_EachOf[i].itemId)
            {
                iconName = GodBLL.publicData.list_DaoJu_EachOf[i].iconName;
                strMiaoShu = GodBLL.publicData.list_DaoJu_EachOf[i].textName;
                enum_itemID = (Item.Enum_ItemID) GodBLL.publicData.list_DaoJu_EachOf[i].enumIndex;
                bg = GodBLL.publicData.list_DaoJu_EachOf[i].iconName_bg;
                break;
            }
        }
    }

    /// <summary>
    /// Caches and disables the position tween on the first three star objects, so objStars needs at
    /// least three entries. DelayNext case 5 loops over tp, so this must run before that step.
    /// </summary>
    private void SetFromTo()
    {
        this.tp = new TweenPosition[this.objStars.Length];
        this.tp[0] = this.objStars[0].GetComponent<TweenPosition>();
        this.tp[0].enabled = false;
        this.tp[1] = this.objStars[1].GetComponent<TweenPosition>();
        this.tp[1].enabled = false;
        this.tp[2] = this.objStars[2].GetComponent<TweenPosition>();
        this.tp[2].enabled = false;
    }

    private int GetStarNum(float t)
    {
        return 2;
    }

    /// <summary>
    /// Sets the countdown start to the larger of timeStage and time_draw_old. Steps are sized so
    /// that one tick per second of time fills half the bar. Example: time_draw 111 and time_2 61
    /// give time_len 50 and step_1 = 1 / 100 = 0.01, so 50 ticks fill 0.5. With one star, a
    /// timeStage at or above time_draw_old leaves time_state unchanged, so the countdown runs
    /// without filling.
    /// </summary>
    private void Init_Exp_FillAmount()
    {
        if (this.timeStage > this.time_draw_old)
        {
            this.time_draw = this.timeStage;
        }
        else
        {
            this.time_draw = this.time_draw_old;
        }
        if (this.iStarNum == 1)
        {
            if (this.timeStage < this.time_draw_old)
            {
                this.time_state = 1;
                this.time_len = this.time_draw - this.time_2;
                this.step_1 = 1f / (this.time_len * 2f);
            }
        }
        else if (this.iStarNum == 3)
        {
            this.time_state = 1;
            this.time_len = this.time_draw - this.time_2;
            // This simplifies to time_2 - time_1, because time_draw - time_len equals time_2.
            // Phase 2 then steps by 1 per tick.
            this.time_len_2 = (this.time_draw - this.time_len) - this.time_1;
            this.step_1 = 1f / (this.time_len * 2f);
            this.step_2 = 1f / (this.time_len_2 * 2f);
        }
        else
        {
            this.time_state = 1;
            this.time_len = this.time_draw - this.time_2;
            // Two-star countdowns step by 0.1 in phase 2, so the range is multiplied by 10 to
            // count ticks. Example: time_2 61 and time_1 41 give 200 ticks at step_2 = 0.0025.
            this.time_len_2 = (this.time_2 - this.time_1) * 10f;
            this.step_1 = 1f / (this.time_len * 2f);
            this.step_2 = 0.5f / this.time_len_2;
        }
    }

    /// <summary>
    /// Runs one tick every 0.02 seconds by starting a new copy of itself until time_draw reaches
    /// timeStage. Each tick shows time_draw with one decimal and advances the fill for the current
    /// time_state. Reaching half fill shows the second star and jumps time_draw to time_2. Reaching
    /// full fill shows the third star. On finishing, it shows the real stage time, shortens fDelay
    /// by 0.2, and moves index on by 2 before calling DelayNext.
    /// </summary>
    private IEnumerator DelayExp_Star()
    {
        yield return new WaitForSeconds(0.02f);
        // Rounding to one decimal keeps repeated 0.1 steps from drifting past exact values, so the
        // text split below shows at most one fraction digit.
        this.time_draw = (float) Math.Round((double) this.time_draw, 1);
        if (this.time_draw >= this.time_draw_old)
        {
            this.objStars[0].SetActive(true);
            if (this.time_draw > this.time_draw_old)
            {
                this.spriteStarsExp.fillAmount = 0.1f;
            }
        }
        if (this.time_draw <= this.timeStage)
        {
            this.label_shijian_game.text = this.timeStage.ToString();
            base.StopCoroutine("DelayExp_Star");
            this.fDelay -= 0.2f;
            this.index += 2;
            base.StartCoroutine(this.DelayNext());
        }
        else
        {
            string str = this.time_draw.ToString();
            // The text is split on '.' so that whole numbers get ".0" appended and the label
            // always has one decimal place.
            string[] strArray = str.Split(new char[] { '.' });
            if (strArray.Length > 0)
            {
                if (strArray.Length > 1)
                {
                    this.label_shijian_game.text = strArray[0] + "." + strArray[1];
                }
                else
                {
                    this.label_shijian_game.text = strArray[0] + ".0";
                }
            }
            else
            {
                this.label_shijian_game.text = str;
            }
            base.StartCoroutine(this.DelayExp_Star());
            if (this.time_state == 1)
            {
                this.step = 1f;
                this.time_draw -= this.step;
                this.spriteStarsExp.fillAmount += this.step_1;
                if (this.spriteStarsExp.fillAmount >= 0.5f)
                {
                    this.spriteStarsExp.fillAmount = 0.5f;
                    this.objStars[1].SetActive(true);
                    this.time_draw = this.time_2;
                    this.time_state = 2;
                }
            }
            else if (this.time_state == 2)
            {
                if (this.iStarNum == 3)
                {
                    this.step = 1f;
                }
                else
                {
                    this.step = 0.1f;
                }
                this.time_draw -= this.step;
                this.spriteStarsExp.fillAmount += this.step_2;
                if (this.spriteStarsExp.fillAmount >= 1f)
                {
                    this.spriteStarsExp.fillAmount = 1f;
                    this.objStars[2].SetActive(true);
                    this.time_state = 3;
                }
            }
            else if (this.time_state == 3)
            {
                this.step = 1f;
                this.time_draw -= this.step;
            }
        }
    }

    /// <summary>
    /// Waits fDelay seconds, then runs the step that index selects. Case 1 starts the star
    /// countdown. Case 3 starts the score count-up in Update. Case 4 shows the earned reward popups
    /// and immediately chains to case 5. Case 5 shows the final button panel, hides the star tweens
    /// and effects, re-enables the add button, and runs LoadTeach. Cases 0 and 2 and other values
    /// do nothing.
    /// </summary>
    private IEnumerator DelayNext()
    {
        yield return new WaitForSeconds(this.fDelay);
        switch (this.index)
        {
            case 0:
                break;

            case 1:
                this.objOrder[1].SetActive(true);
                this.objOrder[2].SetActive(true);
                base.StopCoroutine("DelayNext");
                base.StartCoroutine(this.DelayExp_Star());
                break;

            case 3:
                this.objOrder[3].SetActive(true);
                this.isActionScore = true;
                this.iStage_DeFen = 1;
                this.iDeFen_Temp = 0;
                this.index++;
                break;

            case 4:
            {
                // Only the first min(iFactScore, iCurrBaseScore) slots pop up, which matches the
                // slots that OpenZheDangNum_Save opens.
                int iFactScoreOrCurrScoreMin = this.iFactScore;
                if (this.iFactScore > this.iCurrBaseScore)
                {
                    iFactScoreOrCurrScoreMin = this.iCurrBaseScore;
                }
                for (int i = 0; i < this.enum_ItemID.Length; i++)
                {
                    if (i < iFactScoreOrCurrScoreMin)
                    {
                        Debug.Log("飘字而已.." + this.enum_ItemID[i].ToString() + "   数量: " + this.itemNum[i]);
                        if (GodBLL.publicData.Is_In_ZuanShi_Enum(this.enum_ItemID[i]))
                        {
                            PopupLabelBLL.ShowEarnItem(Vector3.zero, "钻石", this.itemNum[i].ToString(), "xiaozuanshi");
                        }
                        else
                        {
                            PopupLabelBLL.ShowEarnItem(Vector3.zero, ConstValue.GetNameItem(this.enum_ItemID[i]), this.itemNum[i].ToString(), ConstValue.GetPngNameItem(this.enum_ItemID[i]));
                        }
                    }
                }
                this.index++;
                base.StartCoroutine(this.DelayNext());
                break;
            }
            case 5:
                if (ConstValue.attrStageMode != Enum_StageMode.寻宝模式)
                {
                    Active_Data_Static.ins.ShowView_ShiYong();
                }
                this.objOrder[5].SetActive(true);
                this.objLB_win_icon_1.SetActive(true);
                this.objLB_fail_icon_2.SetActive(false);
                // effectStars is indexed with the length of tp, so it must hold at least as many
                // entries as objStars.
                for (int j = 0; j < this.tp.Length; j++)
                {
                    this.tp[j].enabled = false;
                    this.effectStars[j].SetActive(false);
                }
                if (GodBLL.ins.anchorRT != null)
                {
                    GodBLL.ins.anchorRT.SetAdd_Show(true);
                }
                this.LoadTeach();
                base.StopCoroutine("DelayNext");
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Each call reveals the next star and enables its tween, up to iStarNum stars. The call after
    /// the last star switches to step 3 with a 0.7 second delay and shows objOrder[3]. Later calls
    /// do nothing because iStarIndex has passed iStarNum. Example: with 2 stars, calls 1 and 2 show
    /// the stars and call 3 starts step 3.
    /// </summary>
    public void ShowStarIndex()
    {
        if (this.iStarIndex < this.iStarNum)
        {
            this.objStars[this.iStarIndex].SetActive(true);
            this.tp[this.iStarIndex].enabled = true;
            this.iStarIndex++;
        }
        else if (this.iStarIndex == this.iStarNum)
        {
            this.iStarIndex++;
            this.fDelay = 0.7f;
            this.index = 3;
            this.objOrder[this.index].SetActive(true);
            base.StartCoroutine(this.DelayNext());
        }
    }

    public void ClickDaoJuShangCheng()
    {
        // Each navigation button spawns its target prefab first and destroys this screen only if
        // the spawn returned a transform, so a failed spawn leaves the result screen in place.
        Transform transform = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_33_LieBiao.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (transform)
        {
            Footprint_CS.Clear();
            DaoJuUiRoot.typeEnter = DaoJuUiRoot.EnumTypeEnter.DaoJu_ShengJi;
            GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.道具);
            this.DestroyMenu();
        }
    }

    public void ClickLiBaoShangCheng()
    {
        Transform transform = ConstTools.NewPrefab(Enum_PrefabName.ShangCheng_Big_UIRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (transform)
        {
            Footprint_CS.Clear();
            this.DestroyMenu();
        }
    }

    public void ClickGouMai_OneKey()
    {
        Transform transform = ConstTools.NewPrefab(Enum_PrefabName.LiBaoViewUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        if (transform)
        {
            transform.localPosition = new Vector3(-6000f, 6000f, 0f);
            // The gift view opens with package 30006 when IsHaveChongKe is true for any of Lgn,
            // Dama or Dabai, and with 30001 otherwise.
            if ((GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Lgn) || GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Dama)) || GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Dabai))
            {
                transform.GetComponent<new_LiBaoView_CS>().InitLiBaoView(30006);
            }
            else
            {
                transform.GetComponent<new_LiBaoView_CS>().InitLiBaoView(30001);
            }
        }
    }

    public void ClickDaoJu()
    {
        Transform transform = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_33_LieBiao.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (transform)
        {
            DaoJuUiRoot.typeEnter = DaoJuUiRoot.EnumTypeEnter.DaoJu_ShengJi;
            GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.道具);
            this.DestroyMenu();
        }
    }

    /// <summary>
    /// The button's effect depends on the pending teach prompt. RENWU returns to the main menu and
    /// starts the SystemRENWU tutorial. OpenXunbao opens stage select with the hand hint. OpenFenSi
    /// only returns to the main menu. Otherwise it opens the dressing room.
    /// </summary>
    public void ClickHuaZuangJian()
    {
        if (this.teachType == Enum_TeachType.Teach_RENWU)
        {
            GodBLL.ins.OtherViewReturnMianMenu();
            if (Footprint_CS.isOpenFoot)
            {
                Footprint_CS.Clear();
            }
            GodBLL.ins.ShowTeach_SpanPanel(Enum_TeachGroup.SystemRENWU);
        }
        else if (this.teachType == Enum_TeachType.Teach_OpenXunbao)
        {
            this.ClickSelectStage();
        }
        else if (this.teachType == Enum_TeachType.Teach_OpenFenSi)
        {
            GodBLL.ins.OtherViewReturnMianMenu();
            if (Footprint_CS.isOpenFoot)
            {
                Footprint_CS.Clear();
            }
        }
        else
        {
            Transform transform = ConstTools.NewPrefab(Enum_PrefabName.HuaZhuangJianRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            if (transform)
            {
                Footprint_CS.Clear();
                GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.我的冲客);
                this.DestroyMenu();
            }
        }
    }

    public void ClickSelectStage()
    {
        Transform transform = ConstTools.NewPrefab(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (transform)
        {
            NSNSSelectStageRoot_Static componentInChildren = transform.GetComponentInChildren<NSNSSelectStageRoot_Static>();
            if (this.teachType == Enum_TeachType.Teach_OpenXunbao)
            {
                // The value 2 is passed to the stage select screen only for the OpenXunbao teach
                // flow.
                componentInChildren.iInitHand = 2;
            }
            Footprint_CS.Clear();
            this.DestroyMenu();
        }
    }

    public void ClickRENWU()
    {
        Transform transform = ConstTools.NewPrefab(Enum_PrefabName.MissionView_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (transform)
        {
            V2_UIRoot_MissionView_CS componentInChildren = transform.GetComponentInChildren<V2_UIRoot_MissionView_CS>();
            if (componentInChildren.objHand != null)
            {
                componentInChildren.objHand.SetActive(true);
            }
            Footprint_CS.Clear();
            this.DestroyMenu();
        }
    }

    private void Event_XunBao_Model()
    {
        Transform transform = ConstTools.NewPrefab(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (transform)
        {
            GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.选关界面);
            Footprint_CS.Clear();
            ConstValue.isScreenTouch = true;
            this.DestroyMenu();
        }
    }

    /// <summary>
    /// In 寻宝模式 a replay is refused with a message box whose OK button goes to stage select.
    /// Otherwise iStageIndex is set back to the finished stage, and a BigLoadingRoot is spawned
    /// from the God pool to reload it.
    /// </summary>
    public void ClickOnceMore()
    {
        if (ConstValue.attrStageMode == Enum_StageMode.寻宝模式)
        {
            Transform transform = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "当前关卡已经进入冷却\n请返回选关界面", new MessageBox.ButtonYesEvent1(this.Event_XunBao_Model), null);
            MessageBox.SetMessageBox_2(transform, MessageBox.Enum_Word_Type.确定, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
        }
        else
        {
            int attrPingZhengNum = 0;
            if ((ConstValue.attrStageMode == Enum_StageMode.寻宝模式) && (attrPingZhengNum <= 0))
            {
                Debug.LogError("凭证消耗----------数据错误!!!!");
            }
            else
            {
                string prefabPathName = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);
                GameObject original = Resources.Load(prefabPathName) as GameObject;
                // The stage index is set before the prefab check, so it changes even if the
                // loading prefab is missing.
                ConstValue.iStageIndex = ConstValue.iStageFinished;
                if (original)
                {
                    Footprint_CS.Clear();
                    ConstValue.isScreenTouch = false;
                    Transform transform2 = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(original.transform);
                    this.DestroyMenu();
                }
            }
        }
    }

    /// <summary>
    /// DestroyImmediate removes the back object and this screen in the same frame. Callers
    /// therefore make it their last step, since no code after it can rely on this component.
    /// </summary>
    private void DestroyMenu()
    {
        if (this.transBack != null)
        {
            UnityEngine.Object.DestroyImmediate(this.transBack.gameObject);
        }
        if (base.gameObject != null)
        {
            UnityEngine.Object.DestroyImmediate(base.gameObject);
        }
    }

    private void JinZhiCaoZuo(bool show)
    {
        if (this.objBlack != null)
        {
            this.objBlack.SetActive(show);
        }
    }

    /// <summary>
    /// Shows the message box with the given text and turns on objBlack through JinZhiCaoZuo. Each
    /// UI reference is checked for null first.
    /// </summary>
    public void ShowFenSiInfo(string info)
    {
        if (this.labelFenSiInfo != null)
        {
            this.labelFenSiInfo.text = info;
        }
        if (this.objMessageBox != null)
        {
            this.objMessageBox.SetActive(true);
        }
        this.JinZhiCaoZuo(true);
    }

    /// <summary>
    /// Chooses at most one teach prompt, and only for 普通关卡, 教学模式 and 答题模式; other modes return early
    /// and leave teachType as it was. Stage 0 on a win, with KeyTeachOpenFenSi not yet 1, works as
    /// follows. If IsHaveChongKe(Nvchongke) is true, the key is set to 1 and RENWU is chosen only
    /// when KeyTeach_RENWU does not exist yet. Otherwise OpenFenSi is chosen. Stage 3 picks
    /// OpenEndless once and marks its key. Stage 5 picks OpenXunbao while its key is at most 0.
    /// </summary>
    private void CheckTeach()
    {
        if (((ConstValue.attrStageMode != Enum_StageMode.普通关卡) && (ConstValue.attrStageMode != Enum_StageMode.教学模式)) && (ConstValue.attrStageMode != Enum_StageMode.答题模式))
        {
            return;
        }
        this.teachType = Enum_TeachType.None;
        string key = null;
        switch (ConstValue.iStageFinished)
        {
            case 0:
                if (ConstValue.isWinOrFail)
                {
                    key = Enum_PlayerPrefsKey.KeyTeachOpenFenSi.ToString();
                    if (ConstTools.GetPlayerPrefsState(key) != 1)
                    {
                        if (GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Nvchongke))
                        {
                            ConstTools.SetPlayerPrefsState(key, 1);
                            key = Enum_PlayerPrefsKey.KeyTeach_RENWU.ToString();
                            if (!PlayerPrefs.HasKey(key))
                            {
                                this.teachType = Enum_TeachType.Teach_RENWU;
                            }
                        }
                        else
                        {
                            this.teachType = Enum_TeachType.Teach_OpenFenSi;
                        }
                    }
                }
                break;

            case 3:
                if (ConstValue.isWinOrFail)
                {
                    key = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
                    if (ConstTools.GetPlayerPrefsState(key) <= 0)
                    {
                        ConstTools.SetPlayerPrefsState(key, 1);
                        this.teachType = Enum_TeachType.Teach_OpenEndless;
                    }
                }
                break;

            case 5:
                if (ConstValue.isWinOrFail)
                {
                    key = Enum_PlayerPrefsKey.KeyXunbaoState.ToString();
                    if (ConstTools.GetPlayerPrefsState(key) <= 0)
                    {
                        this.teachType = Enum_TeachType.Teach_OpenXunbao;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Reports a stage start value of -1 when this screen is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        CountTools.UM_StageStart(-1);
    }

    /// <summary>
    /// Shows the pending teach prompt, or the reward popups when none is pending. The Endless box
    /// is spawned at (3000, 0, 0), and its OnDestroy hook opens the mission view through
    /// ClickRENWU. The other three prompts reuse ShowFenSiInfo, and two of them also enable a sound
    /// object.
    /// </summary>
    private void LoadTeach()
    {
        switch (this.teachType)
        {
            case Enum_TeachType.Teach_OpenEndless:
            {
                Transform transform3 = ConstTools.NewPrefab(Enum_PrefabName.EndlessMessageBox.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
                transform3.localPosition = new Vector3(3000f, 0f, 0f);
                EndlessMessageBLL _bll = transform3.GetComponent<EndlessMessageBLL>();
                _bll.OnDestroy = new EndlessMessageBLL.FuncVoid(this.ClickRENWU);
                return;
            }
            case Enum_TeachType.Teach_OpenFenSi:
                this.ShowFenSiInfo("恭喜您以优异的成绩完成教学\n快去领取奖励吧");
                this.objSoundTeach_ChongKe.SetActive(true);
                return;

            case Enum_TeachType.Teach_OpenXunbao:
                this.ShowFenSiInfo("恭喜您，[FF0000]寻宝模式[-]已开启，快来探索一下吧");
                this.objSoundTeach_XunBao.SetActive(true);
                return;

            case Enum_TeachType.Teach_RENWU:
                this.ShowFenSiInfo("完成[FF0000]任务[-]可以获得奖励哦~");
                return;
        }
        Active_Data_Static.ins.JieSuan_JiangLi_PiaoZi(this.objPanel2.transform);
    }

    /// <summary>
    /// Adds bonus gold for the gold and score bonuses from GodBLL. Each bonus shows as a rounded
    /// percent, and its amount is iJinBi_Stage_Curr times the fraction, rounded half up. Example: a
    /// bonus of 0.25 on 130 coins shows 25% and adds (int)(32.5 + 0.5) = 33. A bonus of zero or
    /// less adds nothing.
    /// </summary>
    private void JiaCheng()
    {
        float num = GodBLL.ins.GetGoldBonus();
        int num2 = 0;
        int num3 = 0;
        if (num > 0f)
        {
            num2 = (int) (((num * 100f) + 0.5f));
            PopupLabelBLL.ShowLabel(Vector3.zero, "金币加成" + num2 + "%", Color.green);
            num3 = (int) (((this.iJinBi_Stage_Curr * num) + 0.5f));
            GodBLL.publicData.AddJinBi_No_PiaoZi(Item.Enum_ItemID.XiaoJinBi, num3);
            GodBLL.ins.anchorRT.DrawJinBi();
        }
        num = GodBLL.ins.GetScoreBonus();
        if (num > 0f)
        {
            num2 = (int) (((num * 100f) + 0.5f));
            PopupLabelBLL.ShowLabel(Vector3.zero, "积分加成" + num2 + "%", Color.green);
            num3 = (int) (((this.iJinBi_Stage_Curr * num) + 0.5f));
            GodBLL.publicData.AddJinBi_No_PiaoZi(Item.Enum_ItemID.XiaoJinBi, num3);
            GodBLL.ins.anchorRT.DrawJinBi();
        }
    }

    /// <summary>
    /// Item score is the sum of the fixed per-use values below and 100 per iComNum. Each of four
    /// items is weighted by its level through GetOneDaojuScore. AddSpeed counts only if present in
    /// lstDaojuNum. The total is scaled by (4 + level) / 5 when a ChongKe was used, as in
    /// GetShiJianScore.
    /// </summary>
    private int GetDaojuScore()
    {
        int num = 0;
        num += this.GetOneDaojuScore(Item.Enum_ItemID.CiTie);
        num += this.GetOneDaojuScore(Item.Enum_ItemID.WuDi);
        num += this.GetOneDaojuScore(Item.Enum_ItemID.JinBiShuangBei);
        num += this.GetOneDaojuScore(Item.Enum_ItemID.DoubleEnergy);
        num += 100 * GodBLL.iRevive_InStage;
        num += 80 * GodBLL.iJLY_InStage;
        if (GodBLL.lstDaojuNum.ContainsKey(Item.Enum_ItemID.AddSpeed))
        {
            num += 50 * GodBLL.lstDaojuNum[Item.Enum_ItemID.AddSpeed];
        }
        num += 50 * GodBLL.iSkillCount_InStage;
        num += this.iComNum * 100;
        if (GodBLL.chongke_InStage != RoleData.NSNS_FormType.EnumLength)
        {
            int num2 = GodBLL.chongkeLevel_InStage;
            num = (num * (5 + (num2 - 1))) / 5;
        }
        return num;
    }

    private int GetCompletionScore()
    {
        int num = GodBLL.lstDaojuNum[Item.Enum_ItemID.XiaoJinBi];
        num = Mathf.FloorToInt((float) (num * (1f + GodBLL.ins.GetGoldBonus())));
        int num2 = GodBLL.lstDaojuNum[Item.Enum_ItemID.XiaoNengLiangDou];
        int num3 = 0;
        return num3;
    }

    /// <summary>
    /// Returns 0 when no ChongKe was used in the stage. Otherwise it returns the ChongKe's stage
    /// score scaled by (4 + level) / 5 with integer division. Example: 500 at level 2 gives 500 * 6
    /// / 5 = 600.
    /// </summary>
    private int GetChongkeScore()
    {
        if (GodBLL.chongke_InStage == RoleData.NSNS_FormType.EnumLength)
        {
            return 0;
        }
        int num = GodBLL.publicData.GetStageScore(GodBLL.chongke_InStage);
        int num2 = GodBLL.chongkeLevel_InStage;
        return ((num * (5 + (num2 - 1))) / 5);
    }

    /// <summary>
    /// Each use of an item is worth 50 plus 10 for each level above 1. Example: 2 uses at level 3
    /// give (50 + 20) * 2 = 140. Items missing from lstDaojuNum score 0 without looking up their
    /// level.
    /// </summary>
    private int GetOneDaojuScore(Item.Enum_ItemID eItemID)
    {
        int num = 0;
        if (GodBLL.lstDaojuNum.ContainsKey(eItemID))
        {
            num = GodBLL.lstDaojuNum[eItemID];
        }
        else
        {
            return 0;
        }
        int iJiBie = 0;
        GodBLL.publicData.Get_DaoJu_JiBie(eItemID, ref iJiBie);
        return ((50 + (10 * (iJiBie - 1))) * num);
    }
}

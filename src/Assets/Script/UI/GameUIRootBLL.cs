/*
 * Drives the in-game HUD and reads the stage mode from ConstValue.attrStageMode to choose which
 * panels, timers and score labels are active. Start disables the component, so setup happens in
 * InitStart_UI, which must run before the other methods because it creates the buff slot array,
 * the buff template, the energy effect, the move label and the countdown label reference they use.
 * Other scripts push state in afterwards. Time from Times_CS goes through Updata_GameTime_Curr:
 * stage modes show elapsed time and feed the stage countdown in Reder_Time_DaoJiShi, while endless
 * and gesture modes show remaining time, and both call PlayerManager.TimeLimited at zero. Buff
 * icons share a five-slot flag array with a list of spawned BuffUI transforms. In 手势模式 a daily
 * reward table is rolled by weighted random once per calendar day, saved to PlayerPrefs and
 * reloaded on later runs the same day.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using dradevan.Tools;
using dradevan.Item;
using System;
using Debug = dradevan.Tools.Debug;

/// <summary>
/// 游戏中UI
/// </summary>
public class GameUIRootBLL : MonoBehaviour {
	

	public UILabel label_temp_time;
	

	public GameMainBLL gameRoot;
	/// <summary>
	/// UI背板 视觉特效放在这里
	/// </summary>
	public GameObject objParent;
	/// <summary>
	/// 弹幕特效层 不能遮挡2D UI特效 看不见 层深度-2
	/// 放在backplane之下
	/// </summary>
	public GameObject objParentDanMu;


	/// <summary>
	/// 标记
	/// </summary>
	public UISprite spriteFill_BiaoJi;
	public GameObject objKuang_BiaoJi;
	/// <summary>
	/// Item consumed by ClickSkillAdd. One unit of Enum_ItemID.Skill refills anger straight to
	/// PlayerManager.iMaxAnger.
	/// </summary>
	private readonly dradevan.Item.Enum_ItemID itemType_Anger = Enum_ItemID.Skill;

	/// <summary>
	/// 冲刺类型 like：冲刺200 
	/// </summary>
	public int iType_chongci=500;

	/// <summary>
	/// Pixel width of the progress frame sprite. InitStart_UI records it only in the non-endless
	/// branch, and only when objJinDuTiao is assigned.
	/// </summary>
	private int objKuang_BiaoJi_wight;
	/// <summary>
	/// 是否显示引导帮助类型
	/// </summary>
	public GameObject objAngryParent, objKeyNengLiang;
	public UILabel labelNengLiangNum;
	public GameObject objParentLeft_offset;
	/// <summary>
	/// UI脚本入口
	/// </summary>
	public GameUIRootBLL uiRoot;

	/// <summary>
	/// UI特效
	/// </summary>
	public GameObject objEffectAngery,objEffectAngery2;

	public GameObject objSkillParent ;
	public UILabel labelSkillNum;
	public GameObject objKeyJiNeng;


	/// <summary>
	/// 锚点
	/// </summary>
	public GameObject objLT, objRT, objLeft, objLB, objHB, objRight, objCenter, objTop;
	public GameObject objBossNameParent;
	public GameObject objJinDuTiao;


	/// <summary>
	/// 某些界面不需要 显示 目标标记
	/// </summary>
	public bool isMayActive;
	/// <summary>
	/// Buff icons currently on screen. Each holds a BuffUI whose indexPos points into fBuffTimes.
	/// Entries leave the list through ResetBoolBuff, DelBoolBuff or ClearBuffs.
	/// </summary>
	private List<Transform> transformBuff=new List<Transform>() ;
	public GameObject objParentBuff;
	//暂时逻辑 若点击buff则不发挥功能 只做表示作用
	public GameObject objCopyedBuff;

	/// <summary>
	/// Slot index passed to the next InitBuffPrefab call. BeginBuff sets it to the first free slot,
	/// or to -1 when none is free. DelBoolBuff sets it to the slot of an expired icon so the
	/// replacement reuses that slot.
	/// </summary>
	private int indexBuffOrder;
	/// <summary>
	/// Occupancy flags for buff icon slots, created with five entries in InitStart_UI. True means
	/// an icon sits at that slot, and the array length caps how many icons can show at once.
	/// </summary>
	private bool[] fBuffTimes;
	
	/// <summary>
	/// Shared builder. Each use appends, reads the text, then clears it back to length 0 so the
	/// next caller starts empty.
	/// </summary>
	private StringBuilder strBuff = new StringBuilder();
	

	public GameObject objEffect_JiFen_time;	
	public GameObject obj_JiaBei_win;
	
	
	public GameObject objDaoJiShi;	
	public UISprite[] spriteStar;
	public UILabel[] labelStar;
	public UILabel label_LuCheng;
	public UILabel label_DaoJiShi;
	public float fPos_biaoshi ;
	public float fPos_biaoshi_fill;

	public UILabel[] label_daoju_right;

	public GameObject obj_ZheDang;

	public BoxCollider box_Daoju_1;
	/// <summary>
	/// 关卡结算星级
	/// </summary>
	[HideInInspector]
	public StageStar_Node stageStar_Node;
	
	/// <summary>
	/// 时间
	/// </summary>
	public UILabel label_time;
	/// <summary>
	/// Half the vertical travel of the energy effect. UpdateEnergyUI maps energy to y from -245
	/// upward by 494 per unit and pins a full bar at +245.
	/// </summary>
	private int y_start=245;
	

	/// <summary>
	/// 关卡过用时时间
	/// </summary>
	public float fTimeGame_stage;
	/// <summary>
	/// 无尽模式使用时间
	/// </summary>
	public float fTimeGame_endless;
	
	/// <summary>
	/// boss出现倒计时
	/// </summary>
	public UILabel labelEndlessCountDown;
	/// <summary>
	/// BOSS倒计时 label 对象
	/// </summary>
	public GameObject objEndlessCountDown;
	/// <summary>
	/// BOSS倒计时动画
	/// </summary>
	public TweenScale tweenEndlessCountDown;
	/// <summary>
	/// 上次关卡时间
	/// </summary>
	private int iTweenPrevSecond;
	

	/// <summary>
	/// Assigned by QTE_LoadView from the loaded prefab. It stays null if the prefab cannot be
	/// loaded, and the QTE wrappers that check it then do nothing.
	/// </summary>
	private QTEViewBLL scriptQteView;

	public GameObject objChongCi;
	public ChongCi_CS chongCi_CS;	
	public UILabel[] arrLabels;

	public NSNSSpriteAnimation nSNSSpriteAnimation;

	public float time_1;
	public float time_2;
	
	public GameObject objQTE_BiaoJi;
	
	
	public HuoDong_UI_Manager hdManagerInGame;
	
	public HandDraw theHandDraw;
	
	

	private GameObject obj_UI_nengliangtiao2;
	

	
	public GameObject objBossBlood;
	public UISprite spriteBossBlood;
	
	/// <summary>
	/// Set by QTE_PauseHideView only when it hid a QTE view that was active. QTE_ResumeView
	/// therefore reopens the view only if it was open at pause time, and clears this flag as it
	/// does so.
	/// </summary>
	private bool isQTE_view;
	
	/// <summary>
	/// Floating label created in InitMoveLabel. MoveLabel_start activates it whenever time is
	/// added.
	/// </summary>
	private MoveLabel_CS moveLabelCS;
	
	/// <summary>
	/// 关卡数字 
	/// </summary>
	public GameObject objnum_Stages;
	public GameObject obj_Stages_zuiqiangdanao;
	public GameObject objTeach;
	public UILabel label_Stage;
	
	
	public UILabel label_num_shouhu;
	public GameObject obj_shouhu;
	[HideInInspector]
	public int iNum_temp_shouhu=0;
	[HideInInspector]
	public int iNum_SkillCount = 1;
	[HideInInspector]
	public int iNum_SkillCountCur = 1;
	[HideInInspector]
	public int iNum_AutoJiLuYi = 1;
	[HideInInspector]
	public int iNum_Auto_ChargeRunning=0;
	
	
	//无尽欢乐
	public GameObject obj_UI_HuanLe;
	public GameObject obj_BeiShu_HuanLe;
	public UILabel label_Time_HuanLe;
	public UILabel label_Point_HuanLe;
	public UILabel label_BeiShu_HuanLe;
	public UILabel label_LuCheng_HuanLe;
	public TweenScale ts_beishu;
	[HideInInspector]
	public float fTime_HuanLe;
	[HideInInspector]
	private Encryption_float fPoint_HuanLe = new Encryption_float();
	[HideInInspector]
	private Encryption_float fBeiShu_HuanLe = new Encryption_float(1f);

	[HideInInspector]
	public int iLuCheng_HuanLe=0;
	/// <summary>
	/// Last multiplier for which SetShouHide_HuanLe played the scale tween. It starts at 0, so the
	/// first show with multiplier 1 still animates once.
	/// </summary>
	private float fBeiShu_old;

	///----无尽模式 其他玩家的 竞争对手
	public GameObject obj_Other;	
	public GameObject obj_LuCheng_OtherRole;
	public GameObject obj_WuJin_UI;
	public GameObject obj_In_WuJin_UI_Other;
	public TweenPosition tp_other;
	public TweenAlpha ta_other;
	public UILabel label_cha;
	public UILabel label_name;
	public UILabel label_time_wujin;
	public UILabel label_Other_PaiMing;
	public UISprite sprite_role;
	private GameObject objEffect_Other;
	/// <summary>
	/// Index into PaiHangMgr's ranking list of the rival being chased. It is -1 while no rival is
	/// chosen.
	/// </summary>
	private int index_other=-1;
	/// <summary>
	/// States of DrawOtherRole. 初始化其他玩家数据 picks a rival and moves to 计算距离差, which refreshes the gap
	/// on each call. When the gap reaches 0 it moves to 超越目标调用动画 and waits for the effect callback
	/// InitOtherRole. That sets 动画完成缓冲时间, and DelayEffect returns to 初始化其他玩家数据 one second later.
	/// 当前玩家已经第一了 is set when no ranked player is ahead; no code in this class leaves that state,
	/// though InitStart_UI resets the machine.
	/// </summary>
	private enum EnumShowOtherRole{
		None = 0,//宏允许的最低值
		初始化其他玩家数据 = 1,
		计算距离差,
		超越目标调用动画,
		动画完成缓冲时间,
		当前玩家已经第一了,
	}
	private EnumShowOtherRole enumShowOtherRole;
	/// <summary>
	/// Sprite names from which DrawOtherRole draws a random rival portrait.
	/// </summary>
	private string[] strHead = new string[] {"head_3","head_4","head_5","head_7" };
	/// <summary>
	/// Rival score minus the player's endless score. A positive value means the rival is still
	/// ahead.
	/// </summary>
	private int mi_cha;
	/// <summary>
	/// Straight distance the player must reach before DrawOtherRole does anything.
	/// </summary>
	private int iCha = 50;

	
	
	//分数 + 倍数
	public UILabel label_jifen;
	public UILabel label_beishu;	
	public UILabel label_jifen_2;
	public UILabel label_beishu_2;	
	public GameObject obj_jifen;
	public GameObject obj_beishu_bg;
	//----分数

	[HideInInspector]
	public int i_WuJin_LuCheng_JiFen;
	/// <summary>
	/// Set by SortArray to the last, and so largest, element of the sorted array.
	/// </summary>
	private int i_BeiShu_Curr=1;
	
	
	//守势模式  UiShow
	public GameObject obj_ShouShi_UI;
	public GameObject obj_ShouShi_Left_JiangLi;
	
	[HideInInspector]
	public V2_UIRoot_JieSuan_ShouShi_Node_CS[] sign_BiaoJi_Node_CS;
	
	[HideInInspector]
	public int[,] sign_BiaoJi_Node_ToAccount;
	
	/// <summary>
	/// Local positions of the reward nodes, one per QTE distance, computed in InitSignGet.
	/// </summary>
	private Vector3[] v3Pos;//需要处理的标记坐标
	
	
	//图案标记
	public UISprite spriteFill_sign;

	/// <summary>
	/// Cumulative weight ranges of the most recently parsed row. It gets the same contents as
	/// iRange_QuanZhong.
	/// </summary>
	private int[,] iRange;
	
	/// <summary>
	/// Sum of the weights for each reward row. GetSign_RanData accumulates into it, so
	/// Sign_CreatNew allocates it fresh before rolling.
	/// </summary>
	private int[] iQuanZhong_Num;

	
	/// <summary>
	/// Cumulative [start, end) weight ranges used by Rand_In_Range for the current roll.
	/// </summary>
	private int[,] iRange_QuanZhong;
	
	
	//手势模式  无尽模式  其他地方无用
	public UILabel label_time_daojishi;

	/// <summary>
	/// Countdown budget in seconds, read from stage data in SetShow_Time_DaoJiShi or set through
	/// Set_StageDaoJiShi_Read.
	/// </summary>
	private float fTimeGame_stage_daojishi_read;
	/// <summary>
	/// Remaining seconds last computed by Reder_Time_DaoJiShi. It is also used by the revive check
	/// and by GetScoreTime.
	/// </summary>
	private float fTimeGame_stage_daojishi_curr_draw;//当前 显示的倒计时
	/// <summary>
	/// Extra seconds granted by revives. It is added to the budget and reset to 0 on a non-revive
	/// show.
	/// </summary>
	private float fTimeGame_stage_daojishi_fuhuo;
	
	
	
	public GameObject obj_stage_daojishi;  //  手势开始的倒计时
	
	[HideInInspector]
	public bool is_Zero_DaoJiShi;
	//-----
	
	
	
	

	private int iTimeToChangeBackMusic;
	/// <summary>
	/// Background track the countdown logic has switched to. It keeps the hurry-up switch from
	/// firing more than once per countdown.
	/// </summary>
	private Enum_SoundBack enumCurrentBackMusic = Enum_SoundBack.Back_City;
	
	
	public GameObject obj_left_head_up;
	public GameObject obj_left_head_down;
	public UISprite sprite_left_head_up;
	public UISprite sprite_left_head_down;
	
	
	void Start()
	{
		// Disables the component as soon as it starts. Setup is done by explicit InitStart_UI
		// calls from other code.
		this.enabled = false;
	}
	
	public void InitStart_UI()
	{
		Debug.LogError ("关卡模式----attrStageMode: "+ConstValue.attrStageMode);
		
		
		// Resets the shared ConstValue.i_NengLiangDou_Num counter to 0 at the start of each game
		// UI setup.
		ConstValue.i_NengLiangDou_Num = 0;
		
		if(ConstValue.attrStageMode == Enum_StageMode.普通关卡 || ConstValue.attrStageMode == Enum_StageMode.答题模式 || ConstValue.attrStageMode == Enum_StageMode.寻宝模式 
		   || ConstValue.attrStageMode == Enum_StageMode.教学模式)
		{
			// Stage reward data is fetched only for these four modes. TryGetValue leaves
			// stageStar_Node null when the index is absent, and SetShow_Time_DaoJiShi later reads
			// column 12 from it for the same modes.
			GodBLL.publicData.List_JiangLi_Stage.TryGetValue(ConstValue.iStageIndex,out stageStar_Node);			
		}	
		
		//load head label
		if(ConstValue.attrStageMode == Enum_StageMode.普通关卡 || ConstValue.attrStageMode == Enum_StageMode.无尽模式 || ConstValue.attrStageMode == Enum_StageMode.教学模式)Load_Head(true);else Load_Head(false);
		
		
		//初始化弹幕组件
		DanMuUI.InitDanMu ();
		
		
		// Sets the shared ConstValue.isInGame flag to true for the game session.
		ConstValue.isInGame = true;
		
		// LoadEffect must come before UpdateEnergyUI, which activates and moves the
		// obj_UI_nengliangtiao2 instance that LoadEffect creates.
		LoadEffect ();	
		
		//刷新能量显示
		UpdateEnergyUI (gameRoot.fTargetEnergyValue);
		
		
		
		
		//本地BUFF依次排列
		indexBuffOrder = 0;
		// A fresh five-slot array clears every buff slot for the new game. BeginBuff silently
		// drops a new buff once all five are taken.
		fBuffTimes=new bool[5];
		for(int ii=0;ii<fBuffTimes.Length;ii++)
		{
			fBuffTimes[ii]=false;
		}
		
		
		transformBuff.Clear ();
		
		//加载buff栏的物品
		objCopyedBuff = ConstTools.LoadNewPrefab ("buff",Enum_PrefabType.UI,objRight.transform.FindChild ("Temp")).gameObject;
		// The buff template is loaded under objRight's "Temp" child and kept inactive.
		// InitBuffPrefab clones it for each visible buff.
		objCopyedBuff.SetActive (false);
		
		
		
		// Countdown label, countdown panel and endless panel start hidden, and the mode branches
		// below switch on only what their mode uses.
		label_DaoJiShi.gameObject.SetActive (false);	
		
		
		objDaoJiShi.SetActive (false);	
		
		
		obj_WuJin_UI.SetActive (false);	
		
		
		
		if(ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式)
		{
			// Endless mode shows the distance and timer panel and hides the progress bar. It also
			// zeroes the QTE score counters and deletes the saved endless-start key.
			obj_WuJin_UI.SetActive (true);
			objDaoJiShi.SetActive( true );
			//无尽模式下 回调使用  路程 和 分数 总计 就行
			Draw_LuCheng ();
			if(objJinDuTiao != null)objJinDuTiao.SetActive(false);
			
			
			//璐程积分
			EndlessScore_QTE ();
			
			PlayerPrefs.DeleteKey(Enum_PlayerPrefsKey.KeyRan_GameEndlessStart.ToString ());
		}
		else if(ConstValue.attrStageMode == Enum_StageMode.欢乐无尽)
		{
			// 欢乐无尽 hides the top-right anchor group and the progress bar and shows distance only.
			objRT.SetActive(false);
			
			Draw_LuCheng ();
			if(objJinDuTiao != null)objJinDuTiao.SetActive(false);

			
		}		
		else if(ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			
		}
		else
		{
			// Other modes pick their stage data by mode. A null result logs and returns early,
			// skipping DrawStages, the move label, the score display and the score callback hookup
			// below.
			StageStar_Node stageStarTemp = null;
			if (ConstValue.attrStageMode == Enum_StageMode.寻宝模式) {
				stageStarTemp = GodBLL.publicData.Get_StageStar_ID4 (ConstValue.iStageIndex.ToString ());				
			} else if (ConstValue.attrStageMode == Enum_StageMode.教学模式) {
				stageStarTemp = GodBLL.publicData.StageStar_Node_Teach;
			} else {
				stageStarTemp = GodBLL.publicData.List_JiangLi_Stage [ConstValue.iStageIndex];
			}
			
			if(stageStarTemp == null)
			{
				Debug.LogError("关卡数据 错误!!");
				return;
			}
			if(objJinDuTiao != null){
				objJinDuTiao.SetActive (true);
				// Progress fill starts empty. UpdateRunUI later sets it while isMayActive is true.
				spriteFill_BiaoJi.fillAmount = 0;
				objKuang_BiaoJi_wight = objKuang_BiaoJi.GetComponent<UISprite>().width;
			}
			
			
		}
		
		// The remaining setup runs for every mode that gets past the stage data check above.
		DrawStages ();

		
		ShowHideRight_Daoju (false);
		// objEndlessCountDown is only set here, so CountDown_CheckState and ShowHideCountDownTime
		// depend on InitStart_UI having run.
		objEndlessCountDown = labelEndlessCountDown.gameObject;		
		InitMoveLabel ();
		
		Set_BeiShu_Show ();
		
		
		// Plain assignment replaces any score-draw callback GameMainBLL already held with
		// Draw_LuCheng_JiFen.
		GameMainBLL.ins.OnDrawScore = Draw_LuCheng_JiFen;
	
		
		// On stage 1 of the teaching model, a player holding zero Revive_2 items is given one.
		if (ConstValue.isTeachModel && ConstValue.iStageIndex == 1 && GodBLL.publicData.GetItemNum (Enum_ItemID.Revive_2) == 0) {
			GodBLL.publicData.ChangeItemNum_No_PiaoZi (Enum_ItemID.Revive_2, 1);
		}
		
		if (ConstValue.attrStageMode == Enum_StageMode.无尽模式) {
			// Restarts the rival tracking state machine for endless mode.
			index_other=-1;
			enumShowOtherRole=EnumShowOtherRole.初始化其他玩家数据;
		}
		
		if (ConstValue.attrStageMode == Enum_StageMode.欢乐无尽) {
			// 欢乐无尽 hides the guard counter; every other mode shows it and resets the extra count.
			Set_ShouHu_Show(false);
		} else {
			Set_ShouHu_Show(true);
		}
		
	}
	
	//领取大白试用
	public void Acitve_PiaoZi ()
	{
		// Started by name. DelayActive_PiaoZi waits three seconds, then pops a green label at
		// Vector3.zero.
		StartCoroutine("DelayActive_PiaoZi");
	}
	
	private IEnumerator DelayActive_PiaoZi()
	{
		yield return new WaitForSeconds(3);
		PopupLabelBLL.ShowLabel (Vector3.zero, ">>>领取大白试用<<<", Color.green);
		
		
		StopCoroutine("DelayActive_PiaoZi");
	}

	
	//==============================================================
	
	
	
	//编辑用  进出无尽模式  转场开始 结束的时候需要   记得改回来~！！
	public void HideShow_All_UI_Not_LB(bool b)
	{		
		// Does the same toggling as HideShow_All_UI but never touches objLB, so the bottom-left
		// group keeps its current visibility.
		Debug.Log ("隐藏 或者 显示 所有UI 除了左下 "+b+"   ConstValue.attrStageMode: "+ConstValue.attrStageMode+"   objLeft: "+objLeft.activeSelf);
		if(objLT!=null)objLT.SetActive (b);
		if(objLeft!=null)objLeft.SetActive (b); //隐藏 能量条
		if(objHB!=null)objHB.SetActive (b); //技能  和血量
		if(objRight!=null)objRight.SetActive (b);
		if(objRT!=null)objRT.SetActive (b);		
		
		GodBLL.ins.SetVisible_RT(b);
		// The skill button follows b only while PlayerManager exists and the player has armor.
		// Otherwise it is forced hidden even when b is true.
		if(gameRoot.objSkill_rb != null)//技能按钮
		{//有装甲才可以出来
			if(PlayerManager.ins != null && PlayerManager.ins.armor)gameRoot.objSkill_rb.SetActive(b);else gameRoot.objSkill_rb.SetActive(false);
		}
		

		
		// Only changes isMayActive outside the two endless modes, so those modes never enable
		// progress fill updates here.
		JinDuTiao_active (b);
		
		// Runs after the toggles so 答题模式 and 寻宝模式 hide the energy bar and skill button again even
		// when b is true.
		Hide_Left_RB_UI ();
		
		
		// The gesture panel is always hidden first and then shown again only in 手势模式. The endless
		// modes hide objRT whatever b is.
		obj_ShouShi_UI.SetActive (false);
		if(ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 || ConstValue.attrStageMode == Enum_StageMode.无尽模式)
		{
			objRT.SetActive (false);
		}
		else if(ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			Show_UI_ShouShi();
		}
		
		if(GodBLL.ins.anchorRT)GodBLL.ins.anchorRT.SetAdd_Show (false);
		
		// With is_fuhuo false, stage modes reset the revive bonus and the music threshold when the
		// countdown is shown.
		SetShow_Time_DaoJiShi (b, false);
		
	}
	//==================================================================
	public void HideShow_All_UI(bool b)
	{		
		// Unlike HideShow_All_UI_Not_LB, this also toggles objLB. Everything after the toggles is
		// identical.
		Debug.Log ("隐藏 或者 显示 所有UI --------- "+b+"  ConstValue.attrStageMode: "+ConstValue.attrStageMode);
		if(objLT!=null)objLT.SetActive (b);
		if(objLeft!=null)objLeft.SetActive (b); //隐藏 能量条
		if(objLB!=null)objLB.SetActive (b);
		if(objHB!=null)objHB.SetActive (b); //技能  和血量
		if(objRight!=null)objRight.SetActive (b);
		if(objRT!=null)objRT.SetActive (b);		
		
		GodBLL.ins.SetVisible_RT(b);
		if(gameRoot.objSkill_rb != null)//技能按钮
		{//有装甲才可以出来
			if(PlayerManager.ins != null && PlayerManager.ins.armor)gameRoot.objSkill_rb.SetActive(b);else gameRoot.objSkill_rb.SetActive(false);
		}
		

		
		JinDuTiao_active (b);
		
		Hide_Left_RB_UI ();
		
		
		obj_ShouShi_UI.SetActive (false);
		if(ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 || ConstValue.attrStageMode == Enum_StageMode.无尽模式)
		{
			objRT.SetActive (false);
		}
		else if(ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			Show_UI_ShouShi();
		}
		
		if(GodBLL.ins.anchorRT)GodBLL.ins.anchorRT.SetAdd_Show (false);
		
		SetShow_Time_DaoJiShi (b, false);
		
	}
	//==========默认为关闭===========================================

	public void Hide_Left_RB_UI()
	{
		// In 答题模式 and 寻宝模式 the energy bar and skill button are forced hidden whatever else has
		// shown them.
		if(ConstValue.attrStageMode == Enum_StageMode.答题模式 || ConstValue.attrStageMode == Enum_StageMode.寻宝模式)
		{
			if(objLeft != null)
			{
				objLeft.SetActive(false);
				Debug.Log("隐藏了 能量槽啊");
			}
			if(gameRoot.objSkill_rb != null)
			{
				gameRoot.objSkill_rb.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// 判断星级  传入时间  与界面上的 1  2 时间进行对比
	/// </summary>
	/// <param name="t">T.</param>
	private void JudgeStars(float t)
	{
		// Times below time_1 darken no stars, times above time_2 darken the first two, and times
		// in between darken the first one. For example, with time_1 30 and time_2 60, t 45 gives
		// iStarNum 1, so spriteStar[0] turns dark grey and the rest stay white.
		int iStarNum = 0;
		if (t < time_1)
		{
			iStarNum = 0;
		}else if(t > time_2){
			iStarNum = 2;
		}else{
			iStarNum = 1;
		}
		
		for (int i = 0; i < spriteStar.Length; i++) {
			if(i < iStarNum)
			{
				spriteStar[i].color = new Color(0.1f,0.1f,0.1f);
			}else{
				spriteStar[i].color = Color.white;
			}
		}
		
		// The labels show the two thresholds, and the third slot always reads "99+".
		labelStar [0].text = time_1.ToString ();
		labelStar [1].text = time_2.ToString ();
		labelStar [2].text = "99+";
	}
	
	/// <summary>
	/// 设置进度条是否可用
	/// </summary>
	private void JinDuTiao_active(bool b)
	{
		// isMayActive gates UpdateRunUI. In the endless modes the flag keeps whatever value it
		// already had.
		if(ConstValue.attrStageMode != Enum_StageMode.无尽模式 && ConstValue.attrStageMode != Enum_StageMode.欢乐无尽)isMayActive = b;
	}
	
	
	private void EndlessScore_QTE()
	{
		// Zeroes the shared endless QTE score and QTE count at the start of an endless run.
		GodBLL.curEndlessData.attrScoreQTE = 0;//只有无尽模式下才可以
		GodBLL.curEndlessData.iTimes_QTE = 0;
	}
	
	
	
	/// <summary>
	/// 设置 游戏时间
	/// </summary>
	public void Set_GameTime_Curr()
	{
		// Endless and gesture modes show the starting budget from PlayerManager. Stage modes reset
		// elapsed time to 0 and redraw the stage countdown from that 0.
		if(ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式 || ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 || ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			if(ConstValue.attrStageMode == Enum_StageMode.手势模式)
				fTimeGame_endless = PlayerManager.ins.fGestureTotalTime;
			else
				fTimeGame_endless = PlayerManager.ins.fEndlessModelStartTime;

			// Appends, writes the label, then clears strBuff so the next use starts empty.
			strBuff.Append(fTimeGame_endless);
			label_time_wujin.text = strBuff.ToString();
			strBuff.Remove (0, strBuff.Length);
		}
		else 
		{	
			fTimeGame_stage = 0;
			strBuff.Append(fTimeGame_stage);
			label_time.text = fTimeGame_stage.ToString ();
			strBuff.Remove (0, strBuff.Length);
			
			Reder_Time_DaoJiShi(fTimeGame_stage);
		}
	}
	
	
	public void Updata_GameTime_Curr(float t)
	{		
		// t is elapsed game time. The mode decides whether it is shown as elapsed time or as a
		// budget minus elapsed time.
		switch (ConstValue.attrStageMode) {
			
		case Enum_StageMode.普通关卡:
		case Enum_StageMode.寻宝模式:
		case Enum_StageMode.答题模式:
		case Enum_StageMode.教学模式:
			
			// In stage modes Times_CS.fTime_Change_new is added to elapsed time, so a positive
			// offset raises the elapsed value that Reder_Time_DaoJiShi subtracts from the budget.
			fTimeGame_stage = t;
			
			fTimeGame_stage += Times_CS.ins.fTime_Change_new;
			
		
			// The value passes through ConstTools.GetFloatNIm with 1 before display, and
			// Add_0_time then makes sure a decimal part is shown.
			fTimeGame_stage = ConstTools.GetFloatNIm(fTimeGame_stage, 1);
		
			label_time.text = Add_0_time(fTimeGame_stage);

			Reder_Time_DaoJiShi(fTimeGame_stage);
			break;
		case Enum_StageMode.无尽模式:
			
		case Enum_StageMode.欢乐无尽:
			
		case Enum_StageMode.手势模式:

			// Remaining time is the budget minus elapsed plus the offset. For example, a budget of
			// 60, t 12.3 and offset 5 give 52.7.
			if(PlayerManager.ins != null)
			{
				if(ConstValue.attrStageMode == Enum_StageMode.手势模式)
					fTimeGame_endless = PlayerManager.ins.fGestureTotalTime - t;
				else
					fTimeGame_endless = PlayerManager.ins.fEndlessModelStartTime - t;
				
				fTimeGame_endless += Times_CS.ins.fTime_Change_new;
				
				fTimeGame_endless = ConstTools.GetFloatNIm(fTimeGame_endless, 1);
				// Shows the large pulse countdown once remaining time drops below 10 seconds.
				CountDown_CheckState(fTimeGame_endless,10);
				
				// At or below zero the value is clamped, the matching label reads "0.0", and
				// PlayerManager.TimeLimited plus the time-out effect run.
				if(fTimeGame_endless <= 0)
				{
					fTimeGame_endless = 0;					
					if (ConstValue.attrStageMode == Enum_StageMode.欢乐无尽) {
						label_Time_HuanLe.text = "0.0";
					} else {
						label_time_wujin.text = "0.0";
					}

					
					PlayerManager.ins.TimeLimited();
					ShowTimeOutInfo ();
				}
				else
				{
					if (ConstValue.attrStageMode == Enum_StageMode.欢乐无尽) {
						label_Time_HuanLe.text = Add_0_time (fTimeGame_endless);
					} else {
						label_time_wujin.text = Add_0_time (fTimeGame_endless);
					}
				}
			}
			else
			{
				// Without a PlayerManager the label shows "0.0" but TimeLimited is not called.
				if(ConstValue.attrStageMode == Enum_StageMode.欢乐无尽)
				{
					label_Time_HuanLe.text = "0.0";
				}
				else
				{
					label_time_wujin.text = "0.0";
				}
					
			}
			break;
			
		// 倒计时模式 leaves every label unchanged.
		case Enum_StageMode.倒计时模式:
			break;
		}
		
	}
	
	
	/// <summary>
	/// Ensures a decimal part when the text has no '.'. For example, 12f becomes "12.0" and 12.5f
	/// stays "12.5".
	/// </summary>
	public string Add_0_time(float f)
	{
		string str = f + "";
		string[] arr = str.Split('.');
		if(arr.Length > 1)
		{
			return f.ToString();
		}
		else
		{
			return str+".0";
		}
	}
	
	public  void Pause_TimeGame_Curr()
	{
		Times_CS.ins.Pause_Curr();
	}
	public  void Resume_TimeGame_Curr()
	{
		Times_CS.ins.Resume_Curr();
	}
	public  void Stop_TimeGame_Curr()
	{
		Times_CS.ins.Stop_Curr();
	}
	
	/// <summary>
	/// 增加时间 时间增加 sp存储 回调新分数
	/// </summary>
	/// <param name="t">T.</param>
	public void 	Add_Low_TimeGame_Curr(float t)
	{
		// Adds to the shared time offset, redraws the clock using Times_CS.fTime_Taken_new, then
		// animates the amount truncated to int, so 5.7 shows as 5.
		Times_CS.ins.fTime_Change_new += t;
		Updata_GameTime_Curr(Times_CS.ins.fTime_Taken_new);
		//初始化 转换时间动画
		MoveLabel_start((int)t);
	}
	
	public void ItemAddTime(int num)
	{
		// Converts an item's integer time bonus to float and applies it through
		// Add_Low_TimeGame_Curr.
		float t = num;
		Add_Low_TimeGame_Curr(t);
	}
	
	
	#region 绘制显示左下角各道具的数量
	
	public void DrawLeft_num()
	{
		
	}
	
	public void DrawRB_num()
	{
		
	}
	
	
	
	#endregion
	
	
	//加载能量生成效果
		public void LoadEffect()
		{
			Transform temp = null;
			
			
			string str_Eff = null;
			str_Eff = "Eff_UI_nengliangtiao2";
			// The energy effect is created under objAngryParent and starts hidden. UpdateEnergyUI
			// shows and positions it.
			obj_UI_nengliangtiao2 = ConstTools.NewPrefab_Effect (str_Eff, objAngryParent.transform);
			obj_UI_nengliangtiao2.name = str_Eff;
			obj_UI_nengliangtiao2.transform.localScale = Vector3.one;
			obj_UI_nengliangtiao2.transform.localPosition = new Vector3(0,0,0);
			obj_UI_nengliangtiao2.SetActive (false);
			
			
			string str_Eff_first = null;
			str_Eff_first = "Eff_UI_SkillBall";
			// The skill ball effect replaces whatever objEffectAngery2 held from the inspector and
			// starts hidden. ShowEffectSkill toggles it.
			GameObject Skilleffect = ConstTools.NewPrefab_Effect (str_Eff_first, objSkillParent.transform);
			Skilleffect.transform.name = str_Eff_first;
			Skilleffect.transform.localScale = Vector3.one;
			objEffectAngery2 = Skilleffect;

			objEffectAngery2.SetActive(false);
		}
		//==============
		public void EffectFlash()
		{
		}
		
		/// <summary>
		/// 当前能量更新  若值已更新 刷新界面
		/// </summary>
		/// <param name="curr">Curr.</param>
		public void UpdateEnergyUI(float curr)
		{
			// Only 0 < curr <= 1 shows the effect. y = -245 + curr × 494, so curr 0.5 gives 2,
			// while curr exactly 1 takes the pinned 245. Zero, negative or above-1 values hide it.
			if(curr > 0 && curr <= 1)
			{
				obj_UI_nengliangtiao2.SetActive(true);
				float yy = 0;
				if(curr >= 1)
				{
					yy = y_start;
				}else{
					yy = -y_start + curr*494;
				}
				obj_UI_nengliangtiao2.transform.localPosition = new Vector3(-2,yy,0);
			}else{
				obj_UI_nengliangtiao2.SetActive(false);
			}
		}
		/// <summary>
		/// 显示或隐藏技能特效
		/// </summary>
		/// <param name="isShow"></param>
		public void ShowEffectSkill(bool isShow)
		{
			objEffectAngery2.SetActive(isShow);
		}
		
		
		
		/// <summary>
		/// 更新怒气显示
		/// </summary>
		/// <param name="curr"></param>
		/// <param name="showEffect"></param>
		public void UpdateSkillUI(float curr ,bool showEffect)
		{
			ShowEffectSkill (showEffect);
		}
		
		/// <summary>
		/// 更新跑动距离
		/// </summary>
		/// <param name="num"></param>
		public void UpdateRunUI(float num)
		{
			Debug.Log("更新跑动距离标记: " + num);
			if(isMayActive)
			{
				// num is used directly as the sprite fill fraction, and changes are ignored while
				// isMayActive is false.
				spriteFill_BiaoJi.fillAmount = num ;
			}
		}
		
		
		/// <summary>
		/// 显示UI视觉特效
		/// </summary>
		/// <param name="name"></param>
		/// <param name="localPosition"></param>
		/// <param name="localScale"></param>
		/// <returns></returns>
		public Transform ShowUIEffect(String name, Vector3 localPosition,Vector3 localScale)
		{
			// Effects are parented under the objParent backplane and then given the requested
			// local scale.
			Transform temp = EffectManager.LoadEffect(name, objParent.transform, localPosition, Quaternion.identity);
			temp.localScale = localScale;

			return temp;
		}
		
		public Transform ShowUIEffect_WithAnchor(String name, Vector3 localPosition,Vector3 localScale,UIAnchor.Side eSide)
		{
			// Picks the anchor group that parents the effect. Sides other than Center, Left, Right
			// and Top log an error and leave objAnchorParent null.
			GameObject objAnchorParent = null;
			switch (eSide) {
			case UIAnchor.Side.Center:
				objAnchorParent = objCenter;
				break;
				
			case UIAnchor.Side.Left:
				objAnchorParent = objLeft;
				break;
				
			case UIAnchor.Side.Right:
				objAnchorParent = objRight;
				break;
				
			case UIAnchor.Side.Top:
				objAnchorParent = objTop;
				break;
				
			default:
				Debug.LogError("严重错误，需要添加新的锚点类型了！！");
				break;
			}
			
			Transform temp = EffectManager.LoadEffect(name, objAnchorParent.transform, localPosition, Quaternion.identity);
			if(temp != null)temp.localScale = localScale;
			return temp;
		}
		


		
		/// <summary>
		/// 隐藏或显示血条
		/// </summary>
		/// <param name="show">If set to <c>true</c> show.</param>
		public void ShowHideBossBlood(bool show)
		{
			if(objBossBlood != null)
			{
				objBossBlood.SetActive(show);
				// In endless mode, showing the boss bar also shows the countdown panel. Hiding the
				// bar leaves that panel as it is.
				if(show && ConstValue.isEndless){
					objDaoJiShi.SetActive(true);
				}
			}
		}
		
		public void SetBossBlood(float current, float max)
		{
			if(spriteBossBlood != null)
			{
				// Fill is current / max. For example, 30 of 120 gives 0.25.
				spriteBossBlood.fillAmount = current / max;
			}
		}
		
		public void LoadBossName(Enum_EnemyType type)
		{
			string strShowBossName = string.Empty;
			// Only two boss types map to name effects. For any other type the name stays empty and
			// nothing is loaded.
			switch (type) {
			case Enum_EnemyType.Boss_DuMoJiang:
				strShowBossName = "Boss_Name_DMJ";
				break;
				
			case Enum_EnemyType.Boss_ZhutianTongzi:
				strShowBossName = "Boss_Name_GMJ";
				break;
			}
			
			if(!string.IsNullOrEmpty(strShowBossName))
			{
				if(objBossNameParent != null)
				{
					EffectManager.LoadEffect(strShowBossName, objBossNameParent.transform, Vector3.zero, Quaternion.identity, Vector3.one);
				}
			}
			
		}
		
		
		public void ClickSkillAdd()
		{
			// Guards run in order: game break state, full anger, then teaching model. Any one of
			// them makes the click do nothing.
			if(GameMainBLL.ins.isBreak())
			{
				return;
			}
			
			if(PlayerManager.ins.IsAngerFull()) return;
			
			if(ConstValue.isTeachModel){
				return;
			}

			int numNengliang = GodBLL.publicData.GetItemNum (itemType_Anger);
			// With at least one Skill item, one is spent, a "-1" popup shows and anger is filled.
			// With none, the game is force-paused and the gift pack opens.
			if(numNengliang > 0 )
			{
				GodBLL.publicData.ChangeItemNum (itemType_Anger, -1);
				GameMainBLL.ins.uiRootBLL.ShowTiShi_PiaoZi(itemType_Anger);
				AddJiNengOK();
			}else{
				
				gameRoot.GamePauseForced(false);				
				InitLiBao_TuHao();
			}			
		}
		
		public void ClickNengLiang()
		{
			
		}
		
		
		/// <summary>
		/// 显示填冲技能和能量  按钮  或者 里边的内容 label  脉冲按钮 背后的底板  cui定-------
		/// </summary>
		public void ShowHideRight_Daoju (bool b)
		{
		}
		
		public void ClickHpAdd()
		{
			
		}
		
		public void InitLiBao_TuHao()
		{
			// The gift pack comes from the UI pool, is initialised with 0, is marked as opened
			// in-game, and gets uiRoot as its way back.
			Transform temp = ConstTools.NewPrefab (Enum_PrefabName.DaoJuUiRoot.ToString (), Enum_PrefabType.UI,Enum_PoolName.UI.ToString ());
			if(temp){
				LiBaoRoot liBao_script = temp.GetComponent<LiBaoRoot>();
				liBao_script.Init(0);
				liBao_script.isGaming = true;
				liBao_script.uiRoot=uiRoot;
			}
		}
		
		


		/// <summary>
		///  增加能量
		/// </summary>
		private void AddNengLiangOK()
		{
			// Delegates the energy refill to PlayerManager, then redraws the left-side counts.
			PlayerManager.ins.ClickNengliangOK ();
			DrawLeft_num();
		}
		
		public void AddJiNengOK()
		{
			
			
			// Sets anger straight to PlayerManager.iMaxAnger rather than adding a fixed amount.
			PlayerManager.ins.ChangeAngerDirectly (PlayerManager.iMaxAnger);
			
			DrawRB_num ();
		}
		
		public void RusumeGame()
		{
			// Resume only acts when gameRoot is assigned. It restarts counters, hides the pause
			// label, clears both pause flags, re-enables player input, sets time scale back to 1
			// and resumes sound effects.
			if(gameRoot != null)
			{
				TimeCounter.ResumeAllCounter();
				gameRoot.labelPause.gameObject.SetActive (false);
				GodBLL.isPause = false;
				
				if(gameRoot.playerManager)
				{
					gameRoot.playerManager.enabled = true;
					gameRoot.playerManager.SetPlayerInput (true);
				}
				
				GodBLL.isForcePause = false;
				GameRootBLL.SetTimeScale (1);
				
				SoundManager.ResumeSoundEffect();
			}
			
		}
		
		#region 本地化 统计BUFF 
		
		public void ClearBuffs()
		{
			// Frees every slot and asks each icon's BuffUI to DelMyself before clearing the list.
			// fBuffTimes must already exist from InitStart_UI.
			indexBuffOrder = 0;
			for(int ii=0;ii<fBuffTimes.Length;ii++)
			{
				fBuffTimes[ii]=false;
			}
			if(transformBuff != null)
			{
				for(int i=0; i<transformBuff.Count; i++)
				{
					transformBuff[i].GetComponent<BuffUI>().DelMyself(); 
				}
				transformBuff.Clear();
			}
		}
		
		/// <summary>
		/// buff结束时重置索引和bool位
		/// </summary>
		/// <param name="bf">Bf.</param>
		public void ResetBoolBuff(BuffUI bf)
		{
			// Matches icons by buffName. It frees the slot recorded in the argument's indexPos and
			// removes only the first matching list entry.
			for(int ii=0;ii<transformBuff.Count;ii++)
			{
				BuffUI buffUI = transformBuff[ii].GetComponent<BuffUI>();
				if(buffUI.buffName.Equals(bf.buffName))
				{
					fBuffTimes[bf.indexPos]=false;
					transformBuff.Remove(transformBuff[ii]);
					break;
				}
			}
		}
		
		/// <summary>
		/// 重复BUFF
		/// </summary>
		/// <returns><c>true</c>, if bool buff was deled, <c>false</c> otherwise.</returns>
		/// <param name="eBuff">E buff.</param>
		public  bool DelBoolBuff(Enum_ItemSingleEffect eBuff)
		{
			// Returns true when the same buff already has an icon. A running icon (timeLess > 0)
			// just has both timers refreshed to the current release time. An expired one frees its
			// slot, leaves the list and is respawned through InitBuffPrefab in the same slot.
			for(int ii=0;ii<transformBuff.Count;ii++)
			{
				BuffUI buffUI = transformBuff[ii].GetComponent<BuffUI>();
				if(buffUI.buffName.Equals(eBuff.ToString ()))
				{
					if(buffUI.timeLess > 0)
					{
						float time = GetReleaseTime (eBuff);
						buffUI.timeLess = time;
						buffUI.timeFinal = time;
					}
					else
					{
						fBuffTimes[buffUI.indexPos]=false;
						indexBuffOrder=buffUI.indexPos;
						transformBuff.Remove(transformBuff[ii]);
						
						InitBuffPrefab (eBuff,null);
					}
					return true; 
				}
			}
			return false;
		}
		
		public void BeginBuff(Enum_ItemSingleEffect eBuff , string iconName)
		{
			// None and ShiJian never get an icon.
			if(eBuff.Equals(Enum_ItemSingleEffect.None) || eBuff.Equals(Enum_ItemSingleEffect.ShiJian))
			{
				return;
			}
			// -1 marks "no slot yet". If DelBoolBuff handled an existing icon, nothing more
			// happens. Otherwise the first free slot is taken, so flags [T,T,F,T,F] give slot 2,
			// and when all are true the buff is dropped.
			indexBuffOrder = -1;
			if(DelBoolBuff (eBuff)){
				return;
			}
			for(int ii = 0 ; ii < fBuffTimes.Length; ii++)
			{
				if(!fBuffTimes[ii])
				{
					indexBuffOrder = ii;
					fBuffTimes[ii]=true;
					break;
				}
			}
			if(indexBuffOrder == -1)
			{
				return;
			}
			InitBuffPrefab (eBuff , iconName);
		}
		public void BeginBuff(Enum_ItemSingleEffect eBuff)
		{
			BeginBuff (eBuff , null);
		}
		
		private void InitBuffPrefab(Enum_ItemSingleEffect eBuff , string iconName)
		{
			objRight.SetActive(true);
			// The clone is named template name plus slot index and placed at y = 285 - slot × 130,
			// so slot 0 sits at 285 and slot 2 at 25.
			string str = objCopyedBuff.name;
			GameObject temp=(GameObject)GameObject.Instantiate(objCopyedBuff, new Vector3(0,0,0), Quaternion.identity);
			temp.transform.parent=objParentBuff.transform;//menu;
			transformBuff.Add(temp.transform);
			BuffUI sub=temp.transform.GetComponent<BuffUI>();
			sub.indexPos = indexBuffOrder;
			temp.transform.name=str+ string.Empty + indexBuffOrder;
			temp.transform.localScale = Vector3.one;
			if(eBuff == Enum_ItemSingleEffect.ChargeRunning)
			{
				// Only ChargeRunning icons receive the iType_chongci value.
				sub.iChongCi = iType_chongci;
			}
			sub.Init(uiRoot,indexBuffOrder,new Vector3(100,285 - indexBuffOrder*130,0),eBuff,GetReleaseTime(eBuff));
			if(!string.IsNullOrEmpty (iconName))
			{
				// An explicit icon name overrides the default name set by BuffUI.Init.
				sub.SetBuffName(iconName );
			}
		}
		
		public float GetReleaseTime(Enum_ItemSingleEffect eBuff)
		{
			// Maps each buff to its BuffManager timer key and asks TimeCounter for the remaining
			// time. KaiJu100, KaiJu200 and KaiJu500 share the ChargeRunning key. EnterHuanJing and
			// any unlisted buff return 0.
			float time = 0.0f;
			if(eBuff.Equals(Enum_ItemSingleEffect.CiTie))
			{
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iCiTieKey);
				return time;
			}
			if(eBuff.Equals(Enum_ItemSingleEffect.AddSpeed))
			{
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iSpeedUpKey);
				return time;
			}
			if(eBuff.Equals(Enum_ItemSingleEffect.DoubleEnergy))
			{
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iDoubleEnergyKey);
				return time;
			}
			if(eBuff.Equals(Enum_ItemSingleEffect.EnterHuanJing))
			{
				return time;
			}
			if(eBuff.Equals(Enum_ItemSingleEffect.PowerUp))
			{
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iPowerUpKey);
				return time;
			}
			if(eBuff.Equals(Enum_ItemSingleEffect.WuDi))
			{
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iWuDiKey);
				return time;
			}
			if(eBuff == Enum_ItemSingleEffect.JinBiShuangBei)
			{
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iDoubleCoinKey);
				return time;
			}
			if(eBuff == Enum_ItemSingleEffect.ChargeRunning)
			{
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iChargeRunningKey);
				return time;
			}
			if(eBuff == Enum_ItemSingleEffect.KaiJu100 || eBuff == Enum_ItemSingleEffect.KaiJu200 || eBuff == Enum_ItemSingleEffect.KaiJu500)
			{
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iChargeRunningKey);
				return time;
			}
			if(eBuff == Enum_ItemSingleEffect.SkillBuff)
			{
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iSkillBuffKey);
				return time;
			}
			if(eBuff == Enum_ItemSingleEffect.XuanYun)
			{
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iStunnedKey);
				return time;
			}
			if(eBuff == Enum_ItemSingleEffect.ReduceSpeed){
				time = TimeCounter.GetReleaseTime(BuffManager.ins.iReduceSpeedKey);
				return time;
			}
			return time;
		}
		
		
		public void DrawDaoJuNum(Enum_ItemID id)
		{
			// Energy items redraw the left counts and Skill items the bottom-right counts. HPItem
			// and other IDs change nothing.
			switch (id) {
			case Enum_ItemID.HPItem:
				break;
				
			case Enum_ItemID.EnergyItem:
				DrawLeft_num();
				break;
				
			case Enum_ItemID.Skill:
				DrawRB_num();
				break;
			}
		}
		
		public void TempClick()
		{
			// The switch cases are empty. nn counts up on each call and wraps from 13 back to 1,
			// so after the first call it cycles through 1 to 12.
			switch(nn)
			{
			case 0:								
				break;
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
			}
			nn++;
			if(nn == nnMax)
			{
				nn = 1;
			}
		}
		
		public void HideLianJi()
		{
		}
		
		private int nn = 1;	
		/// <summary>
		/// Wrap point for nn in TempClick.
		/// </summary>
		private int nnMax = 13;
		
		public void DrawCombat(int num,bool isMax)
		{	
		}		
		
		private void InitEffect_JiaBei(int type)
		{
			// Type 1 loads the pooled "UI_jifenjiabei" effect, and type 2 clones the
			// objEffect_JiFen_time template. Both go under obj_JiaBei_win, and other type values
			// do nothing.
			if(type == 1)
			{
				EffectManager.LoadEffect("UI_jifenjiabei", obj_JiaBei_win.transform, Vector3.zero, Quaternion.identity, Vector3.one);
			}
			else if(type == 2)
			{
				GameObject temp = (GameObject)GameObject.Instantiate(objEffect_JiFen_time, Vector3.zero, Quaternion.identity);
				temp.transform.parent = obj_JiaBei_win.transform;
				temp.transform.localPosition = Vector3.zero;
				temp.transform.localScale = Vector3.one;
				temp.SetActive(true);
			}
		}
		#endregion 
		//====================================================
		public void Draw_LuCheng()//无限模式
		{
			// Endless and gesture modes write the straight distance to label_LuCheng. 欢乐无尽 writes
			// it to its own label instead.
			if(ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式 || ConstValue.attrStageMode == Enum_StageMode.手势模式)
			{
				if(label_LuCheng != null && PlayerManager.ins != null)
				{
					label_LuCheng.text ="" +PlayerManager.ins.attrSumStraightDis;

					
					if(ConstValue.attrStageMode == Enum_StageMode.手势模式)
					{
						// The float casts keep the division from being integer division. For
						// example, 350 of a 1000 stage distance gives a fill of 0.35.
						spriteFill_sign.fillAmount = (float)PlayerManager.ins.attrSumStraightDis /(float) GameMainBLL.ins.stageDistance;
					}
					// DrawOtherRole runs on every distance redraw, but it only acts in endless
					// mode.
					DrawOtherRole();
				}
			}
			else if(ConstValue.attrStageMode == Enum_StageMode.欢乐无尽)
			{
				if(label_LuCheng_HuanLe != null && PlayerManager.ins != null)
				{
					label_LuCheng_HuanLe.text = "" +PlayerManager.ins.attrSumStraightDis;
				}
			}
		}
		
		//==========================================================
		private void InitFlash()
		{
		}
		
		public void BossTimeRemain_delegate(int iTimeRemain ,Enum_BossTimeSection eSection)
		{
			if(ConstValue.isEndless && label_DaoJiShi != null)
			{
				// Only endless mode uses this. Zero or negative remaining time hides the label and
				// skips the formatting.
				if (iTimeRemain <= 0) {
					label_DaoJiShi.gameObject.SetActive (false);
					return;
				}else{
					label_DaoJiShi.gameObject.SetActive (true);
				}
				// Splits seconds into mm:ss with leading zeros. For example, 125 gives 2 min 5 s
				// and so "02:05".
				int iMinute = iTimeRemain / 60;
				int iSecond = iTimeRemain - iMinute * 60;
				string strMinute = string.Empty;
				string strSecond = string.Empty;
				
				if (iMinute >= 10) {
					strMinute = string.Empty + iMinute;
				}else{
					strMinute = "0" + iMinute;
				}
				
				if (iSecond >= 10) {
					strSecond = string.Empty + iSecond;
				}else{
					strSecond = "0" + iSecond;
				}
				
				string strShow = string.Empty;
				// Each boss time section wraps the text in a different NGUI colour tag, and "[-]"
				// closes the tag.
				switch (eSection) {
					
				case Enum_BossTimeSection.First:						
					strShow = "[11631b]" + strMinute + ":" + strSecond + "[-]";
					break;
					
				case Enum_BossTimeSection.Second:						
					strShow = "[ff6727]" + strMinute + ":" + strSecond + "[-]";					
					break;
					
				case Enum_BossTimeSection.Third:
					strShow = ConstValue.strColor_red + strMinute + ":" + strSecond + "[-]";					
					break;
				}
				
				label_DaoJiShi.text = strShow;
			}	
		}
		
		/// <summary>
		/// 显示道具使用一个物品的 图片提示 滑行上去  淡出
		/// </summary>
		/// <param name="item">Item.</param>
		public void ShowTiShi_PiaoZi(Enum_ItemID item)
		{
			// Pops the item's icon and name with " -1" in red at Vector3.zero.
			PopupLabelBLL.ShowLabelAndIcon(Vector3.zero, ConstValue.GetNameItem (item) + " -1", Color.red, ConstValue.GetPngNameItem (item));
		}
		
		
		//=============================================================
		//QTE
		
		
		
	public void QTE_LoadView()
	{
		// The QTE view prefab is loaded under objCenter, and its QTEViewBLL becomes the target of
		// the QTE wrappers below.
		Transform temp = ConstTools.LoadNewPrefab (Enum_PrefabName.QTE_View.ToString (), Enum_PrefabType.UI,objCenter.transform);
		if(temp != null)
		{
			scriptQteView = temp.GetComponent<QTEViewBLL>();
		}
	}
	/// <summary>
	/// 清除所有箭头
	/// </summary>
	public void QTE_ClearArrows()
	{
		if(scriptQteView != null)
		{
			scriptQteView.ClearAllArrow();
		}
	}
	
	

	public void QTE_PauseHideView()
	{
		// Only an active view is hidden and paused, and isQTE_view records that for
		// QTE_ResumeView.
		if(scriptQteView != null && scriptQteView.objRoot.activeSelf)
		{
			isQTE_view = true;
			scriptQteView.objRoot.SetActive(false);
			scriptQteView.Pause();
		}
	}
	
	public void QTE_ForceWin()
	{
		if(scriptQteView != null)scriptQteView.SetForceWinState(true);
	}
	
	
	public void Close_View_JLY()
	{
		if(scriptQteView != null)scriptQteView.Close_View_JLY();
	}
	
	public void Close_View_JLY_ALL()
	{
		if(scriptQteView != null)scriptQteView.Close_view_all();
	}
	
	public void QTE_ResumeView()
	{
		// Resumes only a view that QTE_PauseHideView hid, so a view closed before the pause stays
		// closed.
		Debug.LogError("scriptQteView: "+scriptQteView+"  isQTE_view: "+isQTE_view);
		if(scriptQteView != null && isQTE_view)
		{
			isQTE_view = false;
			scriptQteView.objRoot.SetActive(true);
			scriptQteView.Resume();
		}
	}
	
	public bool QTE_GetPrevResult()
	{
		// With no view loaded, the previous QTE counts as lost.
		if(scriptQteView == null) return false;
		return scriptQteView.isPrevQTEWin;
	}
	
	public void QTE_SetView(int level,Vector3 colliderPosition)
	{
		// Convenience overload that passes a null node list.
		QTE_SetView(level,colliderPosition,null);
	}
	
	public void QTE_SetView(int level, Vector3 colliderPosition , List<QTEViewBLL.QTENode> listNode)
	{
		if(scriptQteView != null)
		{
			scriptQteView.InitAndShow(level , colliderPosition , listNode);
		}
		// The game timer pauses and the energy bar hides even when no QTE view is loaded.
		Pause_TimeGame_Curr();
		QTE_Hide_Left(false);
	}
	
	public void QTE_Hide_Left(bool b)
	{
		// 答题模式 always hides the energy bar here, while other modes set it to b when objLeft is
		// assigned.
		if(ConstValue.attrStageMode == Enum_StageMode.答题模式)
		{
			objLeft.SetActive(false);
		}
		else if(objLeft)
		{
			objLeft.SetActive(b);   //暂停的时候 QTE
		}
	}

	public void QTE_EatArrow(dradevan.Item.ItemNode node)
	{
		// Arrow items pass their own direction. Collider items pass Enum_Direction.Length in place
		// of a direction.
		switch (node.type) {
		case Enum_ItemType.Arrow:
			scriptQteView.EatArrow(node.direction , node.iGroup);
			break;
		case Enum_ItemType.Collider:
			scriptQteView.EatArrow(Enum_Direction.Length , node.iGroup);
			break;
		default:
			break;
		}
	}
	
	public void InitMoveLabel()
	{
		// The move label loads from the UI_V2 prefabs under objCenter and starts inactive.
		Transform trans = ConstTools.LoadNewPrefab(Enum_PrefabName.MoveLabel_prefab.ToString (), Enum_PrefabType.UI_V2, objCenter.transform);
		if(trans != null)
		{
			moveLabelCS = trans.GetComponent<MoveLabel_CS>();
			moveLabelCS.gameObject.SetActive(false);
		}
	}
	
	public void MoveLabel_start(int num)
	{
		if(moveLabelCS != null)
		{
			moveLabelCS.gameObject.SetActive(true);
			moveLabelCS.MoveLabel_start(num);
		}
	}
	
	public void InitChongCi()
	{
		// Only endless mode uses this. A start effect of None or of a 200 m or 500 m opening
		// charge hides the charge button and stops.
		if(ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式)
		{
			if(GodBLL.publicData.enumStartGameEffect == Enum_StartGame_Effect.None || GodBLL.publicData.enumStartGameEffect == Enum_StartGame_Effect.开局冲刺200米 || GodBLL.publicData.enumStartGameEffect == Enum_StartGame_Effect.开局冲刺500米)
			{
				objChongCi.SetActive(false);
				return;
			}
			
			string strKeyTeach = Enum_PlayerPrefsKey.KeyTeachEndlessInGame.ToString();
			// The first endless game with no teaching key stores the key and shows the teaching
			// dialog instead of the charge UI. Later games either spend an automatic charge or
			// show the button.
			if(PlayerPrefs.HasKey( strKeyTeach))
			{
				if(iNum_Auto_ChargeRunning > 0)
				{
					iNum_Auto_ChargeRunning--;
					Debug.Log("本角色 有冲刺技能--500-------剩余iNum_Auto_ChargeRunning: "+iNum_Auto_ChargeRunning);
					
					// The automatic charge starts in a coroutine, so it runs on a later frame
					// rather than inside this call.
					StartCoroutine (Gaming_ChongCi_NextFrame());
				}
				else
				{
					objChongCi.SetActive(true);
					chongCi_CS.InitDataIconNum();
				}
			}
			else
			{
				ConstTools.SetPlayerPrefsState(strKeyTeach ,1);
				
				GameMainBLL.ins.LoadTeachDialog (Enum_TeachDialogType.EndlessInGame);
			}
		}
		
	}
	
	private IEnumerator Gaming_ChongCi_NextFrame()
	{
		// yield return 1 resumes on the next frame before starting a 500 charge.
		yield return 1;
		
		chongCi_CS.Gaming_ChongCi(500);
		
	}
	/// <summary>
	/// 显示关卡数字和难道 hrad pointer
	/// </summary>
	private void DrawStages()
	{
		// Both stage labels start hidden. The number shows only in 普通关卡 and the alternative banner
		// only in 答题模式, while objTeach follows whether the mode is 教学模式.
		objnum_Stages.SetActive(false);
		obj_Stages_zuiqiangdanao.SetActive(false);
		
		if (ConstValue.attrStageMode == Enum_StageMode.普通关卡) 
		{
			label_Stage.text = ConstValue.iStageIndex.ToString();
			objnum_Stages.SetActive(true);
		}else if(ConstValue.attrStageMode == Enum_StageMode.答题模式){
			obj_Stages_zuiqiangdanao.SetActive(true);
		}

		if(ConstValue.attrStageMode == Enum_StageMode.教学模式)
		{
			objTeach.SetActive(true);
		}else{
			objTeach.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// 走活动流程 同时隐藏界面上的元素  但可以删除 所有待发奖励
	/// </summary>
	public void ActiveCharacterShow()
	{
		// Hands the in-game activity flow to the HuoDong_UI_Manager.
		hdManagerInGame.ActiveCharacterShow();
	}
	
	
	
	public void Draw_ShouHu_Num()
	{
		// Shown as "extra+owned" when an extra count exists, for example 2+3, and otherwise as the
		// owned Revive_2 count alone. Nothing redraws while the guard panel is hidden.
		if(obj_shouhu.activeSelf)
		{
			Debug.Log("iNum_temp_shouhu----2222---"+ iNum_temp_shouhu);
			if(iNum_temp_shouhu > 0)
			{
				label_num_shouhu.text = iNum_temp_shouhu + "+" +GodBLL.publicData.GetItemNum (Enum_ItemID.Revive_2).ToString();
			}
			else
			{
				label_num_shouhu.text = GodBLL.publicData.GetItemNum (Enum_ItemID.Revive_2).ToString();
			}
		}
	}
	
	//守护 显示
	public void Set_ShouHu_Show(bool isShow)
	{
		// Showing the panel resets the extra count to 0.
		obj_shouhu.SetActive(isShow);

		if(isShow)
		{			
			iNum_temp_shouhu = 0;	
			if(GodBLL.formType_NSNS == RoleData.NSNS_FormType.Newgirl)
			{
				int curLv = GodBLL.NSNS_formData[(int)GodBLL.formType_NSNS].level;
				
				Debug.Log("iNum_temp_shouhu--11-----"+iNum_temp_shouhu);
			}
		}
	}	
	
	public void ClickShouHu()
	{
		if(PlayerManager.ins != null)
		{
			// Clicks are ignored while any UI sits under GodBLL.ins.objUi, after game over, in the
			// teaching model, or while bJieliProcessing is set.
			if(GodBLL.ins.objUi.transform.childCount > 0 || GameMainBLL.ins.isGameOver)
			{
				Debug.LogError("还试啊 屏蔽了  就是点不出来 O(∩_∩)O哈哈~");
				return;
			}
			
			if(PlayerManager.ins.isTeachModel) return;
			
			
			if(PlayerManager.ins != null && PlayerManager.ins.bJieliProcessing == false)
			{				
				// If the lucky guard was used, nothing else happens. Otherwise the counter is
				// redrawn and the "not enough guard" panel opens with OnCallBack_From_LiBao as the
				// purchase callback.
				if(PlayerManager.ins.Use_XingYunShouHu (true))
				{ 
					return;
				}
				Set_ShouHu_Show(true);
				
				CallSame (GameEnd_View_UIRoot_CS.EnumViewType.守护不足界面,OnCallBack_From_LiBao);				
			}
		}
	}
	
	public void CallSame(GameEnd_View_UIRoot_CS.EnumViewType type ,GameEnd_View_UIRoot_CS.CallBack_Event cb)
	{
		ConstValue.isInGame = true;
		string strPrefabName = "V2_UIRoot_GameEnd_View";
		// The end view goes under GodBLL.ins.obiUI_2 and is positioned at local (6000,6000,0). If
		// ShowView returns null, game state and pause stay untouched.
		Transform tf_Gamepause_view = ChangeView.ShowView (strPrefabName, Enum_PrefabType.UI_V2,GodBLL.ins.obiUI_2.transform, null, null);
		if(tf_Gamepause_view != null)
		{
			tf_Gamepause_view.localPosition = new Vector3 (6000,6000,0);					
			GameEnd_View_UIRoot_CS gameEndView_script = tf_Gamepause_view.GetComponent<GameEnd_View_UIRoot_CS> ();
			gameEndView_script.InitData_View (type);
			// The game is put into UI pause before the callbacks are wired, and both callbacks set
			// Game_Running again.
			GodBLL.gameState = Enum_GameState.Game_UI_Pause;
			GameMainBLL.ins.PauseForced(false);
			
			//在这个界面 坚持玩下去
			gameEndView_script.OnCallBack_Event_X = OnCallBack_From_LiBao_Canle;
			
			//达到标准 购买道具 def 0
			gameEndView_script.OnCallBack_Event_Get = cb;
		}
	}
	
	
	private void OnCallBack_From_LiBao_Canle()
	{
		// The close path resumes the game and jumps to the restart countdown without granting
		// anything.
		GodBLL.gameState = Enum_GameState.Game_Running;
		GodBLL.isGameStartView = false;
		GameMainBLL.ins.JumpDaoJiShi ();
		
	}
	
	private void OnCallBack_From_LiBao()
	{
		// The purchase path also re-inits the always-on lucky guard and redraws the guard count
		// after resuming.
		PlayerManager.ins.InitXingyun_Always ();
		GodBLL.gameState = Enum_GameState.Game_Running;
		GodBLL.isGameStartView = false;
		GameMainBLL.ins.JumpDaoJiShi ();
		Draw_ShouHu_Num ();
	}
	
	
	public void GetHuanLe_BeiShu_Point(ref float fValue_beishu ,ref int iValue_point,ref int distance)
	{
		// Returns the current multiplier, integer score and straight distance through the ref
		// parameters.
		fValue_beishu = fBeiShu_HuanLe.attrValue;
		iValue_point = fPoint_HuanLe.attrIntValue;
		distance = PlayerManager.ins.attrSumStraightDis;
	}
	
	public void SetShouHide_HuanLe(bool b)
	{
		obj_UI_HuanLe.SetActive(b);
		
		if(b)
		{
			label_Point_HuanLe.text = fPoint_HuanLe.attrIntValue.ToString();
			label_BeiShu_HuanLe.text = "*" + fBeiShu_HuanLe.attrValue.ToString();
						
			// The scale tween replays only when the multiplier changed since it last played,
			// growing from 4× back to 1×. OnFinsh_Tween disables it when it ends.
			if(fBeiShu_old != fBeiShu_HuanLe.attrValue)
			{
				Debug.LogError("---倍数--动画-------"+fBeiShu_old+"   "+fBeiShu_HuanLe.attrValue);
				ts_beishu.from = new Vector3(4,4,1);
				ts_beishu.to = Vector3.one;
				ts_beishu.enabled = true;
				fBeiShu_old = fBeiShu_HuanLe.attrValue;
			}
		}
	}
	public void OnFinsh_Tween()
	{
		ts_beishu.enabled = false;
		Debug.LogError("---倍数--动画---OVER----"+fBeiShu_old+"   "+fBeiShu_HuanLe.attrValue);
	}
	
	
	//加分 当积分值发生变化的时候变化的时候 增加分数
	public void HuanLe_Draw_XueGao(float fValue)
	{		
		// Each gain is scaled by the current multiplier. For example, 10 points at ×1.5 adds 15,
		// and the label shows the integer value.
		fPoint_HuanLe.attrValue += fValue * fBeiShu_HuanLe.attrValue;	
		
		label_Point_HuanLe.text = fPoint_HuanLe.attrIntValue.ToString ();
	}
	
	
	//加倍数
	public void HuanLe_AddBeiShu(float delta)
	{
		// Adds delta to the multiplier and redraws the "*" label at once. The tween is left for
		// SetShouHide_HuanLe.
		fBeiShu_HuanLe.attrValue += delta;
		
		label_BeiShu_HuanLe.text = "*" + fBeiShu_HuanLe.attrValue.ToString ();
	}
	
	//==============================================================
	//==============================================================
	private void DrawOtherRole()
	{
		if (ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式) {
			if (PlayerManager.ins != null) {										
				// Does nothing until the player's straight distance reaches iCha.
				if(PlayerManager.ins.attrSumStraightDis >= iCha){		
					switch(enumShowOtherRole)
					{
					case EnumShowOtherRole.初始化其他玩家数据:							
						index_other = -1;
						List<PaiHangMgr.RankDataClient> list = PaiHangMgr.Singleton ().Data ();
						if(list == null)return;
						if(list.Count==0) return;
								
						int uid = ConstValue.attrUserID;
						// Scans the ranking from the last index backward, skipping the player's
						// own ID, and stops at the first entry whose score is above the player's
						// endless score.
						for (int i = list.Count-1; i >= 0; i--) {
							if(list[i].UserID== uid){continue;}
							mi_cha =  (list[i].Score - GameMainBLL.ins.attrEndlessScore);
							if(mi_cha > 0)
							{
								index_other = i;
								break;
							}
						}	
						
						if (index_other==-1){
							enumShowOtherRole= EnumShowOtherRole.当前玩家已经第一了;
						}else {
							obj_LuCheng_OtherRole.SetActive(true);
							// The fade is held at alpha 1 and stays disabled until an overtake.
							// The panel slides in from x 300 to 0.
							ta_other.ResetToBeginning();
							ta_other.value = 1;
							ta_other.enabled = false;				
							ta_other.from = 1;
							ta_other.to = 0.1f;							
							
							tp_other.ResetToBeginning();
							obj_LuCheng_OtherRole.transform.localPosition = new Vector3(300,0,0);
							tp_other.from = new Vector3(300,0,0);
							tp_other.to = new Vector3(0,0,0);
							tp_other.enabled=true;
							
							PaiHangMgr.RankDataClient rankInfo = list[index_other];	
							label_name.text = rankInfo.UserName;
							label_Other_PaiMing.text = rankInfo.paiM.ToString();
							label_cha.text = mi_cha.ToString();
							
							sprite_role.spriteName = strHead [ConstTools.RandomInRange (0, (strHead.Length - 1))];
							
							Debug.Log("显示--------其他人的距离差--   数据的索引: "+index_other + "  差值: "+mi_cha+"  玩家名称: "+label_name.text+" 玩家路程数值: "+list[index_other].Score+"  玩家名次:"+label_Other_PaiMing.text);
							
							
							// The overtake effect stays hidden until the gap closes. Its deletion
							// callback, InitOtherRole, moves the state machine on.
							objEffect_Other = ConstTools.NewPrefab_Effect ("Eff_UI_ChaoYue", obj_Other.transform);
							objEffect_Other.transform.localPosition = new Vector3(-100,50,0);
							objEffect_Other.transform.localScale = Vector3.one;	
							objEffect_Other.transform.GetComponent<EffectAnim4>().OnCallBack_Del = InitOtherRole;						
							objEffect_Other.SetActive(false);
							enumShowOtherRole= EnumShowOtherRole.计算距离差;
						}
						break;	
					case EnumShowOtherRole.计算距离差:	
						
						// The gap is recomputed from the same ranking index on every call. Once it
						// reaches 0 it is clamped, the fade starts, the effect shows, and the
						// state waits for the effect.
						mi_cha =  (PaiHangMgr.Singleton().Data()[index_other].Score - GameMainBLL.ins.attrEndlessScore);
						
						if(mi_cha <= 0)
						{
						mi_cha = 0;
						enumShowOtherRole= EnumShowOtherRole.超越目标调用动画;
						ta_other.value = 1;
						ta_other.from = 1;
						ta_other.to = 0.1f;
						ta_other.enabled = true;
						objEffect_Other.SetActive(true);
						}		
						label_cha.text = mi_cha.ToString();
						break;
						
						
					case EnumShowOtherRole.超越目标调用动画:
						break;
						
					case EnumShowOtherRole.动画完成缓冲时间:
						break;
						
					case EnumShowOtherRole.当前玩家已经第一了:
						break;
					}
				}	
			}
			
			
		}
	}
	
	/// <summary>
	/// 取得当前的积分
	/// </summary>
	private void Draw_LuCheng_JiFen()
	{
		// Endless mode shows the endless score on label_jifen_2. The three stage modes show
		// iStageScore on label_jifen, and other modes leave both labels alone.
		if(ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式)
		{
			label_jifen_2.text = GameMainBLL.ins.attrEndlessScore.ToString();
		}
		else if(ConstValue.attrStageMode == Enum_StageMode.普通关卡 || ConstValue.attrStageMode==Enum_StageMode.寻宝模式 
		        || ConstValue.attrStageMode==Enum_StageMode.答题模式)
		{
			label_jifen.text = GameMainBLL.ins.iStageScore.attrValue.ToString();
		}
	}
	
	//设置显示分数倍数
	private void Set_BeiShu_Show()
	{
		// Endless mode shows the score and an "x" multiplier label and returns early. Stage modes
		// show only the score, and all other modes hide both.
		obj_jifen.SetActive(true);
		//默认显示分数 无尽欢乐隐藏
		//无尽模式下
		if(ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式)
		{				
			label_jifen.gameObject.SetActive(true);
			label_beishu_2.gameObject.SetActive(true);

			label_beishu_2.text = "x" + ConstValue.attrEndlessScoreMultiple;

			obj_beishu_bg.SetActive(true);
			
			return;
		} 
		else if(ConstValue.attrStageMode == Enum_StageMode.普通关卡 || ConstValue.attrStageMode==Enum_StageMode.寻宝模式 
		        || ConstValue.attrStageMode==Enum_StageMode.答题模式)
		{
			label_jifen.gameObject.SetActive(true);
		}
		else
		{
			label_jifen.gameObject.SetActive(false);
		}
		
		label_beishu.gameObject.SetActive(false);
		obj_beishu_bg.SetActive(false);
	}
	
	private void SortArray(int[] array)
	{
		// Ascending bubble sort in place, after which the largest value is stored. For example,
		// [3,1,2] becomes [1,2,3] and i_BeiShu_Curr becomes 3.
		int temp = 0;
		for(int nn = array.Length - 1; nn > 0; nn--)
		{
			for(int mm =0; mm < nn; mm++)
			{
				if(array[mm + 1] < array[mm])
				{
					temp = array[mm];
					array[mm] = array[mm+1];
					array[mm+1] = temp;
				}
			}
		}
		
		i_BeiShu_Curr = array[array.Length - 1];
	}
	
	public void InitOtherRole(GameObject obj)
	{
		Debug.LogError("渐变消失--初始化其他玩家数据");
		// Called when the overtake effect is deleted. It hides the rival panel and starts the
		// one-second pause before a new rival is chosen.
		mi_cha = 0;
		obj_LuCheng_OtherRole.SetActive(false);			
		
		StartCoroutine("DelayEffect");
		enumShowOtherRole = EnumShowOtherRole.动画完成缓冲时间;
	}
	
	private IEnumerator DelayEffect()
	{
		// After one second the state machine returns to choosing a rival on the next distance
		// redraw.
		yield return new WaitForSeconds(1);
		
		StopCoroutine("DelayEffect");
		
		enumShowOtherRole = EnumShowOtherRole.初始化其他玩家数据;
	}
	
	#region 手势模式
	private void Show_UI_ShouShi()
	{
		// Gesture mode reuses the endless panel without the rival display, and hides the skill
		// button, energy bar, top-right group and progress bar.
		obj_WuJin_UI.SetActive (true);
		obj_In_WuJin_UI_Other.SetActive (false);

		obj_ShouShi_UI.SetActive (true);
		objDaoJiShi.SetActive (true);
		
		
		gameRoot.objSkill_rb.SetActive (false);
		
		objLeft.SetActive (false);
		
		objRT.SetActive (false);
		
		Draw_LuCheng ();
		if(objJinDuTiao != null)objJinDuTiao.SetActive(false);
	}
	
	public void SetBiaoJi_QTE_Sign()
	{
		if(ConstValue.attrStageMode == Enum_StageMode.答题模式)
		{
			if(GameMainBLL.ins.listQTEDistance != null)
			{
				//图片和进度条的长度宽度一致
				int wight = objKuang_BiaoJi.GetComponent<UISprite>().width;//图片的长度
				// In 答题模式 one marker is placed per QTE distance at x = -w/2 + w × d /
				// stageDistance. For example, w 600, a stage of 1000 and d 250 give -150.
				float wight_Big =  GameMainBLL.ins.stageDistance;

				GameObject pb = (GameObject) Resources.Load("Prefabs/UI/QTE_BiaoJi") as GameObject;

				for(int ii=0;ii<GameMainBLL.ins.listQTEDistance.Count;ii++)
				{
					//初始化点
					float index = GameMainBLL.ins.listQTEDistance[ii];
					
					
					float proportion = index / wight_Big ;
					float positionX = -wight / 2 + wight * proportion; //拿到标志依次排列的 坐标X
		
					GameObject go_BiaoJi = (GameObject)GameObject.Instantiate(pb, new Vector3(0,0,0), Quaternion.identity);
					go_BiaoJi.transform.parent = objQTE_BiaoJi.transform;
					go_BiaoJi.transform.name = "baoji_" + ii;
					go_BiaoJi.transform.localPosition = new Vector3(positionX,0,0);
					
					
					//最大一个宝箱
					if(ii == GameMainBLL.ins.listQTEDistance.Count - 1){
						
						// The last marker in the list is drawn at 1.5× scale, and the others at
						// 1×.
						go_BiaoJi.transform.localScale = new Vector3(1.5f,1.5f,1);
						
					}else{
						
						go_BiaoJi.transform.localScale = new Vector3(1,1,1);
					}
		
					
				}
				
			}
		}
		else if(ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{			
			if(GameMainBLL.ins.listQTEDistance != null && GameMainBLL.ins.listQTEDistance.Count > 0)
			{
				string key_time = Enum_PlayerPrefsKey.Key_PerDay_Sign_Time.ToString();			
				// Gesture mode decides from the saved date whether today's rewards must be rolled
				// fresh or reloaded from PlayerPrefs.
				bool isNewDay = ConstTools.isTodayBigger(key_time);//如果没有记录 必然有dayend 那么 dayend和 当前时间比较肯定大 一定进入生成 每日道具
				
				Debug.LogError("设置 手势模式----奖励---是否是新的一天---isNewDay>>>>>>>>>"+isNewDay);
				
				// Must come first, because it allocates the account table and v3Pos that
				// Sign_CreatNew and Sign_LoadOld fill.
				InitSignGet ();
				
				if(isNewDay)
				{					
					Sign_CreatNew ();
					
					// Today's date is stored as a short date string and saved at once, so later
					// runs the same day take the reload path.
					String timeNow = DateTime.Now.Date.ToShortDateString();
					PlayerPrefs.SetString(key_time,timeNow);
					PlayerPrefs.Save ();
				}
				else
				{
					Sign_LoadOld ();
				}
			}
		}
	}
	

	
	private void InitSignGet()//初始化 领取奖励1  0 未领取 1 已领取0
	{
		// One row per reward entry with five zeroed columns, and the progress fill is reset to
		// empty.
		sign_BiaoJi_Node_ToAccount = new int[GodBLL.publicData.list_Sign_DaoJu_Data.Count, 5];
		for (int i = 0; i < sign_BiaoJi_Node_ToAccount.GetLength(0); i++) {
			sign_BiaoJi_Node_ToAccount[i,0] = 0;//道具ID
			sign_BiaoJi_Node_ToAccount[i,1] = 0;//道具数量
			sign_BiaoJi_Node_ToAccount[i,2] = 0;//领取与否		
			
			sign_BiaoJi_Node_ToAccount[i,3] = 0;//是否需要记录保存
			sign_BiaoJi_Node_ToAccount[i,4] = 0;//是否中途离开过  的保存类型
		}
		
		spriteFill_sign.fillAmount = 0;
		v3Pos = new Vector3[GameMainBLL.ins.listQTEDistance.Count];
		
		for(int ii=0;ii<GameMainBLL.ins.listQTEDistance.Count;ii++)
		{
			float width_Bg =  GameMainBLL.ins.stageDistance;//终点路程股长度							
			float index = GameMainBLL.ins.listQTEDistance[ii];
			float proportion = index / width_Bg ;
			// Maps a distance fraction onto y from -320 across 702 units, truncated to int. For
			// example, p 0 gives -320, 0.5 gives 31 and 1 gives 382.
			int xxxx = (int) (702 * proportion - 320 );//-320最左端的坐标
		
			v3Pos[ii] = new Vector3(18,xxxx,0);
			Debug.Log(">>>>>>>>....."+GameMainBLL.ins.listQTEDistance[ii]+"    "+xxxx);
			
		}
	}
	
	private void Sign_CreatNew()
	{
		int len = GodBLL.publicData.list_Sign_DaoJu_Data.Count;
		// Each row spawns a node, rolls its item from the weights in columns 1 and 2 of the row's
		// data, shows it unclaimed, and saves "ID*count*0" under the key plus "_" and the row
		// index.
		sign_BiaoJi_Node_CS = new V2_UIRoot_JieSuan_ShouShi_Node_CS[len];

		Debug.Log ("手势----新的一天----list_Sign_DaoJu_Data--" + len);
		
		iQuanZhong_Num = new int[len];
		
		iRange = new int[len,2];
		iRange_QuanZhong = new int[len, 2];
		
		for (int i = 0; i < len; i++) {
			Transform node_root = ConstTools.LoadNewPrefab ("V2_UIRoot_ShouShi_Node", Enum_PrefabType.UI_V2, obj_ShouShi_Left_JiangLi.transform);
		
			int num = 0;
			int ID_5 = 0;
			
			
			GetSign_RanData(i,GodBLL.publicData.list_Sign_DaoJu_Data[i].strStageStarData[1],GodBLL.publicData.list_Sign_DaoJu_Data[i].strStageStarData[2],ref ID_5,ref num);
			
			node_root.localPosition = v3Pos[i];
			sign_BiaoJi_Node_CS[i] = node_root.GetComponent<V2_UIRoot_JieSuan_ShouShi_Node_CS>();
			sign_BiaoJi_Node_CS[i].Init_Data_Sign_Node(i,
			                                           v3Pos[i],
			                                           ID_5,
			                                           num, 
			                                           false);
			
			sign_BiaoJi_Node_ToAccount[i, 0] = ID_5;
			sign_BiaoJi_Node_ToAccount[i, 1] = num;
			
			//生成的时候 就可以存储 一下
			PlayerPrefs.SetString( Enum_PlayerPrefsKey.Key_PerDay_Sign_DaoJu + "_" + i,
			                      ID_5+"*"+num+"*"+0);
			
		}
		
		// A single Save after the loop writes all rows at once.
		PlayerPrefs.Save ();
	}
	
	private void Sign_LoadOld()
	{
		Debug.Log ("手势模式---加载导入已经创建过的数----");
		
		// Rebuilds the nodes from each row's saved "ID*count*claimed" string. A row with no saved
		// string logs an error and keeps zeros in its table and a null entry in
		// sign_BiaoJi_Node_CS.
		sign_BiaoJi_Node_CS = new V2_UIRoot_JieSuan_ShouShi_Node_CS[GodBLL.publicData.list_Sign_DaoJu_Data.Count];
		for (int ii = 0; ii < GodBLL.publicData.list_Sign_DaoJu_Data.Count; ii++) {
			
			string[] saveStr = null;
			
			Transform node_root = ConstTools.LoadNewPrefab ("V2_UIRoot_ShouShi_Node", Enum_PrefabType.UI_V2, obj_ShouShi_Left_JiangLi.transform);
			
			
			string strValue =  PlayerPrefs.GetString(Enum_PlayerPrefsKey.Key_PerDay_Sign_DaoJu + "_" + ii);
			
			Debug.Log (ii+"-------------strValue: "+strValue);
			
			if (!String.IsNullOrEmpty (strValue)) {
				saveStr = strValue.Split('*');		
				
			} else {
				Debug.LogError("手势模式---取当天原来的数据--错误-------!!!!--");
			}
			
			if (saveStr != null) {			
				sign_BiaoJi_Node_ToAccount[ii, 0] = int.Parse (saveStr [0]);
				sign_BiaoJi_Node_ToAccount[ii, 1] = int.Parse (saveStr [1]);
				sign_BiaoJi_Node_ToAccount[ii, 2] = int.Parse (saveStr [2]);
				
				sign_BiaoJi_Node_ToAccount[ii, 3] = 0;
				//永久固定的宝箱  在结算数组赋值
				sign_BiaoJi_Node_ToAccount[ii, 4] = 0;
				
				sign_BiaoJi_Node_CS[ii] = node_root.GetComponent<V2_UIRoot_JieSuan_ShouShi_Node_CS>();
				sign_BiaoJi_Node_CS[ii].obj_gou.SetActive(false);
				// A row counts as claimed only when its saved flag is exactly "1".
				bool isGete = saveStr[2].Equals("1")?true:false;
						
				sign_BiaoJi_Node_CS[ii].Init_Data_Sign_Node(ii,v3Pos[ii],int.Parse (saveStr [0]),
				                                            int.Parse (saveStr [1]),
				                                            isGete);//领取与否
				
				Debug.Log(ii+"  >>>>--"+isGete);
			} else {
				Debug.LogError ("手势模式---取当天原来的数据--解析数据----------错误-------!!!!--");
			}
			
		}
	}
	
	private void Update_Sign_Get_DaoJu_Save(int index)
	{
		Debug.Log ("手势模式---------这里只显示即可不需要保存---暂停界面-----0序列索引index: " + index);
		// Only acts on a node not yet claimed. It shows the check mark, copies the node's item and
		// count into the table and sets column 4 to 1.
		if (sign_BiaoJi_Node_CS != null && sign_BiaoJi_Node_CS [index] != null && !sign_BiaoJi_Node_CS [index].isGeted) {
			//设置对勾显示
			sign_BiaoJi_Node_CS [index].obj_gou.SetActive (true);
			Debug.LogError("手势模式-----临时的保存---sign_BiaoJi_Node_ToAccount["+index+",4] = 1");
			sign_BiaoJi_Node_ToAccount [index, 0] = sign_BiaoJi_Node_CS [index].ID_5;
			sign_BiaoJi_Node_ToAccount [index, 1] = sign_BiaoJi_Node_CS [index].num;
			sign_BiaoJi_Node_ToAccount [index, 4] = 1;//中途退出 不给奖励 标记
			
			// Picking up the last reward marks column 3 on every row. Any earlier reward instead
			// pauses the timer and the game and opens the sign pause view.
			if (index == sign_BiaoJi_Node_CS.Length - 1) {
				
				for (int jj = 0; jj < sign_BiaoJi_Node_ToAccount.GetLength (0); jj++) {
					sign_BiaoJi_Node_ToAccount [jj, 3] = 1;
				}
			} else {
				Pause_TimeGame_Curr ();
				GameMainBLL.ins.GamePauseForced (false);
				
				Transform temp = ChangeView.ShowView ("V2_UIRoot_GamePause_View_Sign", Enum_PrefabType.UI_V2,null, null, null);
				
			}
		}
	}
	
	
	public void Compute_Sign_Account()
	{
		// Rows collected this run, with column 4 at 1, get column 3 set to 1. The loop also logs
		// each row.
		for(int ii=0;ii<sign_BiaoJi_Node_ToAccount.GetLength(0);ii++)
		{
			if(sign_BiaoJi_Node_ToAccount[ii,4] == 1)
			{
				Debug.Log("游戏过关成功--或者 --主动放弃继续游戏---把索引为 "+ii+"的数组 设置为今天新获得的道具");
				sign_BiaoJi_Node_ToAccount[ii,3] = 1;
			}	
			Debug.Log(sign_BiaoJi_Node_ToAccount[ii,0]+" "+sign_BiaoJi_Node_ToAccount[ii,1]+" "+sign_BiaoJi_Node_ToAccount[ii,2]+" "+sign_BiaoJi_Node_ToAccount[ii,3]+" "+sign_BiaoJi_Node_ToAccount[ii,4]);
		}
	}
	
	#region 权重 随机数算法
	
	private void GetSign_RanData(int  index,string str_daoju ,string str_gailv,ref int ID_5,ref int num)
		{
		
		// Items come as "id*count:id*count" and weights as "w:w". For example, "101*2:102*5" with
		// "3:1" gives a sum of 4 and ranges [0,3) and [3,4). A roll of 2 picks id 101 with count
		// 2, and a roll of 3 picks id 102 with count 5.
		string[] str_di_1 = str_daoju.Split (':');
		
		int[,] arr = new int[str_di_1.Length,2];
		for(int ii=0;ii<str_di_1.Length;ii++)
		{
			string[] str_di_2 = str_di_1[ii].Split('*');
			arr[ii,0] = int.Parse( str_di_2[0]);
			arr[ii,1] = int.Parse( str_di_2[1]);			
			
		}
		
	
		string[] srt_gailv = str_gailv.Split (':');
		int[] gailv = new int[srt_gailv.Length];
		for (int ii = 0; ii < srt_gailv.Length; ii++) {
			gailv[ii] = int.Parse(srt_gailv[ii]);
			// The sum accumulates with +=, so it relies on Sign_CreatNew allocating a fresh zeroed
			// array each day.
			iQuanZhong_Num[index] +=gailv[ii];
		}	
		Debug.Log("本档的权重之和----- iQuanZhong_Num["+index+"] = "+iQuanZhong_Num[index]);
		
		//统计出区间
		TongJiQuanZhong (gailv,ref iRange);		
		// Both range arrays get the same contents, and only iRange_QuanZhong drives the roll.
		TongJiQuanZhong(gailv,ref iRange_QuanZhong);
		
		int iReturn = 0;	
		Rand_In_Range (iRange_QuanZhong, iQuanZhong_Num [index], ref iReturn);
		Debug.Log("返回值: "+ arr [iReturn,0] + " >>> " +arr [iReturn,1]);
		
		ID_5 = arr [iReturn, 0];
		num = arr [iReturn, 1];		
	}
	
	//统计权重区间  索引0 -4   权重  2  2  2 2 2
	private void TongJiQuanZhong(int[] quanzhong ,ref int[,] qujian)
	{
		// Builds back-to-back [start, end) ranges. Weights 2,2,2,2,2 give
		// [0,2),[2,4),[4,6),[6,8),[8,10), and ref lets it replace the caller's array.
		qujian = new int[quanzhong.Length, 2];
		for (int nn = 0; nn < qujian.GetLength(0); nn++) {
			
			if(nn == 0)
			{
				qujian[nn,0] = 0;
				qujian[nn,1] = quanzhong[nn];
			}
			else
			{
				qujian[nn,0] = qujian[nn-1,1];
				qujian[nn,1] = qujian[nn,0] + quanzhong[nn];
			}
		}
	}
	
	//0-4   抽取0
	private void Rand_In_Range(int[,] array , int max ,ref int result)
	{
		// The ranges do not overlap, so at most one matches. A zero weight gives an empty range
		// that is never chosen, and with no match result keeps the caller's value.
		int ran = ConstTools.RandomInRange (0, max);
		
		for (int n = 0; n < array.GetLength(0); n++) {
			
			if(ran >= array[n,0] && ran < array[n,1])
			{
				result = n;
				
			}
		}
	}
	
	#endregion
	
	public void Gesture_GetLiBao(int step)
	{
		// Steps count from 1 and reward indices from 0.
		Update_Sign_Get_DaoJu_Save(step - 1);//需要减1
	}
	#endregion
	
	
	#region   手势模式  下 倒计时
	
	public void SetShow_Time_DaoJiShi(bool b,bool is_fuhuo)
	{
		// Only stage modes use this countdown panel, and all others hide it.
		if(ConstValue.attrStageMode == Enum_StageMode.普通关卡 || ConstValue.attrStageMode == Enum_StageMode.答题模式 
		   || ConstValue.attrStageMode == Enum_StageMode.寻宝模式 || ConstValue.attrStageMode == Enum_StageMode.教学模式)
		{
			obj_stage_daojishi.SetActive(b);
			if(b)
			{
				is_Zero_DaoJiShi = false;

				// The budget is parsed again from column 12 of the stage data each time the panel
				// is shown.
				Times_CS.ins.fStageModelStartTime = int.Parse(stageStar_Node.strStageStarData[12]);
				fTimeGame_stage_daojishi_read = Times_CS.ins.fStageModelStartTime;
				Debug.LogError("关卡模式 游戏倒计时时间: "+fTimeGame_stage_daojishi_read);				

				// A revive with under 10 seconds left adds timeAdd_Stage to the bonus. If the new
				// remaining time exceeds the music threshold + 2, city music returns. Any other
				// show resets the bonus and sets the threshold to a third of the budget, so 90
				// gives 30.
				if(is_fuhuo && fTimeGame_stage_daojishi_curr_draw < 10)
				{
					fTimeGame_stage_daojishi_fuhuo += Times_CS.ins.timeAdd_Stage;
					
					if(fTimeGame_stage_daojishi_curr_draw + fTimeGame_stage_daojishi_fuhuo > iTimeToChangeBackMusic + 2)
					{//进来的时候 加了时间 复位播放之前暂停的音乐 过一秒后激烈音乐
						Sound_ChangeBack(false);
					}					
				}
				else
				{
					fTimeGame_stage_daojishi_fuhuo = 0;
					iTimeToChangeBackMusic = (int)(fTimeGame_stage_daojishi_read/3);
					enumCurrentBackMusic = Enum_SoundBack.Back_City;
				}
				
				// Redraws at once using the current elapsed stage time.
				Reder_Time_DaoJiShi(fTimeGame_stage);
			}
		}
		else
		{
			obj_stage_daojishi.SetActive(false);
		}
	}
	
	/// <summary>
	/// 在暂停界面 界面关闭后 回跳游戏界面 
	/// </summary>
	public void Set_StageDaoJiShi_Read(float time)
	{
		// Overrides the budget that Reder_Time_DaoJiShi counts down from.
		fTimeGame_stage_daojishi_read = time;
	}
	
	/// <summary>
	/// 显示 游戏中剩余的时间 
	/// </summary>
	/// <param name="fValue">F value.</param>
	private void Reder_Time_DaoJiShi(float fValue)
	{
		if(!is_Zero_DaoJiShi)
		{
			// Remaining is budget plus revive bonus minus elapsed. For example, 90 + 0 − 35.5
			// gives 54.5.
			fTimeGame_stage_daojishi_curr_draw = fTimeGame_stage_daojishi_read + fTimeGame_stage_daojishi_fuhuo - fValue;//客户端和 服务器是一样的
			
			if(fTimeGame_stage_daojishi_curr_draw <= 0)
			{
				// The latch means the zero path, game-state change, TimeLimited and time-out
				// effect happen once per countdown.
				is_Zero_DaoJiShi = true;			
				fTimeGame_stage_daojishi_curr_draw = 0;			
				
				Debug.Log(ConstValue.attrStageMode + " 倒计时结束---游戏OVER--加载复活界面--");
				
				label_time_daojishi.text = "0.0";
				
				
				GodBLL.gameState = Enum_GameState.Game_UI_Pause;
				
				PlayerManager.ins.TimeLimited();
				
				ShowTimeOutInfo ();
			}
			else
			{
				fTimeGame_stage_daojishi_curr_draw = ConstTools.GetFloatNIm(fTimeGame_stage_daojishi_curr_draw, 1);				
				label_time_daojishi.text = Add_0_time (fTimeGame_stage_daojishi_curr_draw);				
				// Stage modes show the large pulse countdown below 6 seconds.
				CountDown_CheckState(fTimeGame_stage_daojishi_curr_draw,6);
				
				// Below the threshold, with city music still marked as current, music switches to
				// hurry-up once.
				if(fTimeGame_stage_daojishi_curr_draw < iTimeToChangeBackMusic && enumCurrentBackMusic == Enum_SoundBack.Back_City)
				{
					Sound_ChangeBack(true);
				}
			}					
		}
	}
	
	/// <summary>
	///结算取得  区按剩余的  时间
	/// </summary>
	/// <returns>The score time.</returns>
	public int GetScoreTime()
	{
		// Remaining seconds × 100, truncated. For example, 12.34 gives 1234 points.
		int iReturnTime = (int)(fTimeGame_stage_daojishi_curr_draw * 100);
		Debug.Log("关卡模式 结算的时候  剩余时间 换算成积分----------"+iReturnTime);
		return iReturnTime;
	}
	private void ShowTimeOutInfo()
	{
		// Plays the time-out effect on the center anchor.
		GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor (Enum_Effect_DanMu_UI.Eff_DanMu_TimesOut.ToString(), Vector3.zero, new Vector3 (1, 1, 1), UIAnchor.Side.Center);
	}
	
	#endregion
	
	
	
	#region 无尽模式  欢乐模式 下  max时间
	public void ShowHideCountDownTime(bool show)
	{
		// Does nothing until InitStart_UI has stored objEndlessCountDown.
		if(objEndlessCountDown != null)
		{
			objEndlessCountDown.SetActive(show);
		}
	}
	
	
	private void CountDown_CheckState(float time, float showTime)
	{
		// While the countdown is visible, a time rising above showTime hides it and stops the
		// tween. Each drop to a lower whole second restarts the pulse, updates the label and plays
		// the tick sound. For example, with showTime 10, 9.7 first shows "9" and 8.9 then shows
		// "8".
		if(objEndlessCountDown.activeSelf)
		{
			if(time > showTime)
			{
				objEndlessCountDown.SetActive(false);
				
				tweenEndlessCountDown.ResetToBeginning();
				tweenEndlessCountDown.enabled = false;
			}
			
			int second = (int)time;
			
			if(second < iTweenPrevSecond)
			{
				tweenEndlessCountDown.ResetToBeginning();
				tweenEndlessCountDown.enabled = false;
				tweenEndlessCountDown.enabled = true;
				
				iTweenPrevSecond = second;
				labelEndlessCountDown.text = iTweenPrevSecond.ToString();
				
				SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_CountDown);
			}
		}
		else if(time < showTime)
		{
			// On first dropping below showTime, the label is activated unless bJieliProcessing is
			// set. The starting second is still recorded and the tween and sound still start.
			if (PlayerManager.ins.bJieliProcessing) {
				objEndlessCountDown.SetActive(false);
			}else{
				objEndlessCountDown.SetActive(true);
			}
			iTweenPrevSecond = (int)time;
			labelEndlessCountDown.text = iTweenPrevSecond.ToString();
			
			tweenEndlessCountDown.ResetToBeginning();
			tweenEndlessCountDown.enabled = true;
			
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_CountDown);
		}
	}
	#endregion
	
	/// <summary>
	/// 切换背景音乐
	/// </summary>
	/// <param name="hurryUp"></param>
	private void Sound_ChangeBack(bool hurryUp)
	{
		// The state flag changes at once, but the track itself changes after a 1 second delay in
		// Delay_ChangeBackMusic. Hurry-up also plays the "time little" effect and a sound.
		StartCoroutine (Delay_ChangeBackMusic (hurryUp, 1));
		
		if(hurryUp)
		{
			enumCurrentBackMusic = Enum_SoundBack.Back_HurryUp;	
			
			GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor (Enum_Effect_DanMu_UI.Eff_DanMu_Timelitle.ToString(), Vector3.zero, new Vector3 (1, 1, 1), UIAnchor.Side.Center);
			
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_PenQi);
			
		}
		else{
			enumCurrentBackMusic = Enum_SoundBack.Back_City;			
		}

	}
	
	private IEnumerator Delay_ChangeBackMusic(bool hurryUp, float time)
	{
		// Waits the given seconds, then plays the hurry-up or city track.
		yield return new WaitForSeconds(time);
		
		if(hurryUp)
		{
			SoundManager.PlaySoundBack(Enum_SoundBack.Back_HurryUp);
		}
		else
		{
			SoundManager.PlaySoundBack(Enum_SoundBack.Back_City);
		}

	}
	#region 头像
	private void Load_Head(bool isShow)
	{
		// Both head sprites follow isShow. The upper sprite comes from column 2 of arrRoleAttr for
		// the current form, and the lower one is "head_" plus the role name, with size and offset
		// depending on the role type.
		obj_left_head_up.SetActive (isShow);
		obj_left_head_down.SetActive (isShow);
		
		Debug.Log("加载头像 是否可见 "+isShow+"   "+GodBLL.roleType_NSNS.ToString());
		if (isShow) {
			sprite_left_head_up.spriteName = PublicData.arrRoleAttr[(int)GodBLL.formType_NSNS,2];
			sprite_left_head_up.MakePixelPerfect ();
			
			sprite_left_head_down.spriteName = "head_"+ GodBLL.roleType_NSNS.ToString ();
			
			if(GodBLL.roleType_NSNS == RoleData.NSNS_RoleType.Wanglele)
			{
				sprite_left_head_down.width = 48;
				sprite_left_head_down.height = 69;
				
				sprite_left_head_down.transform.localPosition = new Vector3(-3, 7,0);				
			}
			else
			{
				sprite_left_head_down.width = 35;
				sprite_left_head_down.height = 70;
				
				sprite_left_head_down.transform.localPosition = new Vector3(-3, 6,0);				
			}
		}		
	}
	#endregion
}

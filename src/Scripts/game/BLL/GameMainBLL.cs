/*
 * Runs one stage session: it sets up the stage scene, loads the hero and wires its callbacks,
 * drives the gesture recognizer, pause and countdown resume, the animated energy and anger bars,
 * the win checks and stage timers, the relay runner and viewers, and the fail, revive and result
 * screens. Awake publishes the instance through ins and stores the chosen hero and form in
 * PlayerPrefs. Start calls Init, re-parents the road and item managers, loads the boss camera,
 * sets culling distances and hooks the recognizer. LoadHero routes PlayerManager events back here.
 * GameStart either plays a camera path or calls GameRun. GameOver then picks a fail or result view
 * through FailOrWinViewDelay. Pausing saves Time.timeScale, and TimesCallback restores it when the
 * countdown ends.
 */
#region U3D API

using System.Linq;

using dradevan.Tools;
using dradevan.Item;
using dradevan.Road;
using Debug = dradevan.Tools.Debug;
using dradevan.Event;
using dradevan.Data;
using static CollectData;


#endregion

#region CS API
using System;
using System.Collections;
using System.Collections.Generic;

using UnityObject = UnityEngine.Object;
using UnityGameObject = UnityEngine.GameObject;
using UnityComponent = UnityEngine.Component;
using UnityRandom = UnityEngine.Random;
#endregion

using UnityEngine;






/// <summary>
/// Expected once per stage scene. Awake and OnDestroy both reset the static flags below, so their
/// values do not carry over from one stage to the next.
/// </summary>
public class GameMainBLL : ParentBLL
{


	/// <summary>
	/// Set in Awake and nulled in OnDestroy. The attrDrawScore setter does nothing while it is
	/// null.
	/// </summary>
	public static GameMainBLL ins;

	/// <summary>
	/// 是否暂停英雄以外一切东西
	/// </summary>
	public static bool isPauseAllExceptHero = false;

    public EventManager eventManager;
    /// <summary>
    /// boss摄像机
    /// </summary>
	[HideInInspector]
	public GameObject bossCamera;
	/// <summary>
	/// 游戏ui
	/// </summary>
	public GameUIRootBLL uiRootBLL;

    /// <summary>
    /// 是否结束游戏
    /// </summary>
	[HideInInspector]
	public bool isGameOver = false;
	/// <summary>
	/// 是否胜利
	/// </summary>
	[HideInInspector]
	public bool isGameWin = false;

    /// <summary>
    /// 倒计时显示标签
    /// </summary>
    public UILabel labelPause;

    /// <summary>
    /// LoadStage fills this from the stage mode before passing it to the two-argument LoadStage.
    /// For example, normal mode with index 5 gives "Stage_5", and treasure mode with index 5 gives
    /// "Xunbao_5".
    /// </summary>
    [HideInInspector]
    public string strStageName = string.Empty;

    /// <summary>
    /// 倒计时时间
    /// </summary>
    private int timePause = 3;

    /// <summary>
    /// 标签
    /// </summary>
    public GameObject objSkill;
    /// <summary>
    /// 标签
    /// </summary>
    public GameObject objSkill_rb;
    /// <summary>
    /// Init reads this object's UISprite into spriteAnger, which the anger bar code fills and
    /// animates.
    /// </summary>
    public GameObject objSkill_rb1;

    /// <summary>
    /// Init resets this to "0%".
    /// </summary>
    public UILabel labelSkill;
    /// <summary>
    /// Fill runs from 0 to 1. It is zeroed in Init and moved toward the energy fraction by
    /// AddSkillValue and UpdateEnergy.
    /// </summary>
    public UISprite spriteEnergy;
	/// <summary>
	/// Stays null until Init finds objSkill_rb1. OnAngerChange, UpdateAnger and OnHeroEquipArmor
	/// all write its fillAmount.
	/// </summary>
	UISprite spriteAnger;


    /// <summary>
    /// Hidden by InitHpPos during Init.
    /// </summary>
    public GameObject objHurtNum;
    public UILabel labelHurtNum;
    public TweenPosition tweenHurtNum;


    /// <summary>
    /// Shown with the anger delta when OnAngerChange is called with showInfo set.
    /// </summary>
    public GameObject objAngerNum;
    public UILabel labelAngerNum;
    public UIPlayTween tweenAngerNum;

    /// <summary>
    /// Awake sets this to true and GameStart clears it, so triggers stay locked from scene load
    /// until the run starts.
    /// </summary>
    public bool isLockAllTrigger = true;

	/// <summary>
	/// Reset to Base in Awake, because a static would otherwise keep the previous stage's view
	/// model.
	/// </summary>
	public static Enum_ViewModel viewModel;


    /// <summary>
    /// GameStart zeroes this, and the result screens report it.
    /// </summary>
    [HideInInspector]
    public Encryption_int iStageMoney = new Encryption_int();
    [HideInInspector]
    public Encryption_int iStageGem = new Encryption_int();
	/// <summary>
	/// Its change hook is set in GameStart to OnDrawScoreMethod. The final score on the result
	/// screens is this value plus the time score.
	/// </summary>
	public Encryption_int iStageScore = new Encryption_int();


    #region 图标

    /// <summary>
    /// The time scale in effect before a pause. TimesCallback restores it when the countdown ends,
    /// or uses 1 if the stored value is at or below 0.001.
    /// </summary>
    [HideInInspector]
    public float fPrevTimeScale;


	/// <summary>
	/// Parent for the tutorial objects created by LoadOperationTeachObject.
	/// </summary>
	public Transform transTeachParent;
    public Transform transEnergyTarget;
	/// <summary>
	/// Turns the gesture's screen points into world points for the trail line.
	/// </summary>
	public Camera cameraUI;

	/// <summary>
	/// 摄像机滑轨
	/// </summary>
	[HideInInspector]
	public CameraPathBLL scriptCameraPath;

	#endregion

    ///暂停是否触发了格挡 目前只提供给手势合成大师使用
    [HideInInspector]
    public static int iSkillCount = 0;


	/// <summary>
	/// LoadGameUIRoot activates this.
	/// </summary>
	public GameObject objPauseRoot;

	/// <summary>
	/// 复活是否弹出加载免费复活
	/// </summary>
	public bool isMay_Entered_View = false;

    public Shader shaderBase;
    public Shader shaderBorder;



	#region 2015手势gesture
	/// <summary>
	/// GestureInit subscribes OnGesture to this and keeps the object inactive. Every change to the
	/// running-gesture pool hands the recognizer the current set of keys.
	/// </summary>
	public PointCloudRegognizer theRecognizer;
	/// <summary>
	/// Trail of the gesture in progress. It is cleared on success and on failure.
	/// </summary>
	public LineRenderer mLine;
	/// <summary>
	/// BeginGesture sets this and EndGesture clears it.
	/// </summary>
	[HideInInspector]
	public bool bGestureProcessing = false;

	public List<PointCloudGestureTemplate> Templates;

	/// <summary>
	/// 正在运行中的手势
	/// </summary>
	private SortedList<Enum_GestureType2015, List<GesturePanel>> lstGestureInRunning = new SortedList<Enum_GestureType2015, List<GesturePanel>>();


	/// <summary>
	/// Energy fraction from 0 to 1 that UpdateEnergy lerps toward.
	/// </summary>
	[HideInInspector]
	public float fTargetEnergyValue = 0f; //目标值
	/// <summary>
	/// Bar fill at the moment the latest change arrived, used as the lerp origin.
	/// </summary>
	[HideInInspector]
	public float fStartEnergyValue = 0f;//起始值
	/// <summary>
	/// Lerp progress from 0 to 1. It rises by 0.1 each 0.03 s tick, so an animation takes about ten
	/// ticks.
	/// </summary>
	float fEnergyStep = 0f;//梯度值
	/// <summary>
	/// True while an UpdateEnergy chain is running. It keeps AddSkillValue from starting a second
	/// chain.
	/// </summary>
	bool isEnergyChange = false;//是否在变化


	//---------------------------------怒气---------
	float fTargetAngerValue = 0f; //目标值
	/// <summary>
	/// Anger bar fill when the latest change arrived, used as the lerp origin.
	/// </summary>
	float fStartAngerValue = 0f;//起始值
	/// <summary>
	/// Lerp progress for the anger bar, stepped by 0.1 per tick just like the energy bar.
	/// </summary>
	float fAngerStep = 0f;//梯度值
	/// <summary>
	/// Keeps one UpdateAnger chain at a time. Clearing it ends a running chain at its next tick.
	/// </summary>
	bool isAngerChange = false;//是否在变化



	#endregion

    /// <summary>
    /// 是否破纪录
    /// </summary>
	[HideInInspector]
	public bool isRevive;
	/// <summary>
	/// 操作音效播放的时间轴。
	/// </summary>
	[HideInInspector]
	public int iOperateSoundTime = 0;
    /// <summary>
    /// 是否拿事内购 贪婪礼包
    /// </summary>
	[HideInInspector]
	public bool isEatLiBao = false;

    /// <summary>
    /// Write-only trigger. Assigning true raises OnDrawScore on the live instance. Assigning false,
    /// or assigning while ins is null, does nothing.
    /// </summary>
    public static bool attrDrawScore
    {
        set
        {
            if (ins == null) return;
            if (value)
            {
                if (ins.OnDrawScore != null) ins.OnDrawScore();
            }
        }
    }

    /// <summary>
    /// 无尽模式开始的时间
    /// </summary>
    protected DateTime timeEnterEndlessMode;

    /// <summary>
    /// Read-only view of jointModel.
    /// </summary>
    public Enum_StageJointModel stageJointModel
    {
        get
        {
            return jointModel;
        }
    }

    /// <summary>
    /// Raw endless score: stage score plus the QTE score of the current endless run plus the
    /// straight distance run. For example, 1200 + 300 + 4500 = 6000. It returns 0 when no hero is
    /// loaded.
    /// </summary>
    public int attrEndlessScore
    {
        get
        {
            if (playerManager == null) return 0;
            return iStageScore.attrValue
                + GodBLL.curEndlessData.attrScoreQTE
                + playerManager.attrSumStraightDis;
        }
    }


    /// <summary>
    /// Endless score with the common score bonus applied, with the fraction truncated by the int
    /// cast. For example, 6000 with a bonus of 0.5 gives (int)(6000 * 1.5) = 9000.
    /// </summary>
    private int attrRealEndlessScore
    {
        get
        {
            var commonPropertyType = Enum_CommonProperty.eCommon_ScoreBonus;
            var scoreRate = CommonPropertyManager.GetCommonProperty(commonPropertyType);
            var score = (int)(attrEndlessScore * (1f + scoreRate));
            return score;
        }
    }

	/// <summary>
	/// Routes recognizer events. It ignores them entirely while the game is paused, so nothing is
	/// drawn or recognized then.
	/// </summary>
	void OnGesture(PointCloudGesture gesture)
	{
		if (GodBLL.isPause)
		{
			return;
		}

		switch (gesture.State)
		{
			// InProgress redraws the trail, Recognized resolves the panels waiting on that type,
			// and Failed just clears the trail.
			case GestureRecognitionState.Recognized:
				OnGestureOK(gesture);
				break;
			case GestureRecognitionState.InProgress:
				OnGestureProgress(gesture);
				break;
			case GestureRecognitionState.Failed:
				mLine.SetVertexCount(0);
				break;
		}
	}

	/// <summary>
	/// 画手势轨迹
	/// </summary>
	void OnGestureProgress(PointCloudGesture gesture)
	{
		// The whole trail is rebuilt on each progress event, with one vertex per raw point
		// collected so far.
		mLine.SetVertexCount(gesture.RawPoints.Count);
		for (int i = 0; i < gesture.RawPoints.Count; i++)
		{
			Vector2 screenPos = gesture.RawPoints[i].Position;
			Vector3 worldPos = cameraUI.ScreenToWorldPoint(screenPos);
			// A fixed z keeps the trail on one plane in front of the UI camera, whatever depth
			// ScreenToWorldPoint produced.
			worldPos.z = 0.1f;
			mLine.SetPosition(i, worldPos);
		}
	}

	/// <summary>
	/// 手势识别成功
	/// </summary>
	void OnGestureOK(PointCloudGesture gesture)
	{
		// The recognized type must already be in the pool, because SortedList's indexer throws
		// KeyNotFoundException for a missing key.
		mLine.SetVertexCount(0);
		Enum_GestureType2015 gestureType = gesture.eGestureType2015.eMyType;
		// The panels are copied and the type removed from the pool before any panel is told. One
		// recognition therefore completes every panel waiting on that gesture type, and the
		// recognizer stops listening for it.
		List<GesturePanel> panels = new List<GesturePanel>();
		for (int i = 0; i < lstGestureInRunning[gestureType].Count; i++)
		{
			panels.Add(lstGestureInRunning[gestureType][i]);
		}
		lstGestureInRunning.Remove(gestureType);
		theRecognizer.lstGestureInRunning_ = lstGestureInRunning.Keys;

		for (int i = 0; i < panels.Count; i++)
		{
			panels[i].OnGestureOK();
		}
	}

	/// <summary>
	/// Runs once from Start. The recognizer starts inactive and only listens after
	/// ActiveGesture(true), which BeginGesture calls.
	/// </summary>
	void GestureInit()
	{
		if (theRecognizer == null)
		{
			ConstTools.LogError("出错了哦");
		}
		else
		{
			theRecognizer.OnGesture += OnGesture;
			theRecognizer.gameObject.SetActive(false);
			theRecognizer.lstGestureInRunning_ = lstGestureInRunning.Keys;
		}
	}

	public void ActiveGesture(bool bActive)
	{
		theRecognizer.gameObject.SetActive(bActive);
	}


	/// <summary>
	/// Turns recognition on and tells the hero a gesture phase has started. EndGesture reverses
	/// both steps.
	/// </summary>
	public void BeginGesture()
	{
		bGestureProcessing = true;
		ActiveGesture(true);
		playerManager.BeginGesture();
	}

	public void EndGesture()
	{
		bGestureProcessing = false;
		ActiveGesture(false);
		playerManager.EndGesture();
	}

	/// <summary>
	/// 添加手势到运行池
	/// </summary>
	public void AddGestureToPool(GesturePanel newGesture)
	{
		// Panels are grouped by gesture type, and a type's list is created on its first panel.
		// Adding the same panel twice puts it in the list twice.
		Enum_GestureType2015 gestureType = newGesture.eGestureType;
		if (!lstGestureInRunning.ContainsKey(gestureType))
		{
			lstGestureInRunning[gestureType] = new List<GesturePanel>();
		}
		lstGestureInRunning[gestureType].Add(newGesture);
		// The recognizer gets the key set again after every addition so that it knows which
		// gesture types are currently accepted.
		theRecognizer.lstGestureInRunning_ = lstGestureInRunning.Keys;
	}

	/// <summary>
	/// 从运行池移除手势
	/// </summary>
	public void DetachGestureFromPool(GesturePanel ges)
	{
		// Logs an error and returns if the type has no panels. Otherwise it removes the first
		// match and drops the type once its list is empty, so the recognizer stops accepting that
		// gesture.
		Enum_GestureType2015 gestureType = ges.eGestureType;
		if (!lstGestureInRunning.ContainsKey(gestureType) || lstGestureInRunning[gestureType].Count == 0)
		{
			ConstTools.LogError("已经脱离关系了，不对啊！");
			return;
		}
		lstGestureInRunning[gestureType].Remove(ges);
		if (lstGestureInRunning[gestureType].Count == 0)
		{
			lstGestureInRunning.Remove(gestureType);
			theRecognizer.lstGestureInRunning_ = lstGestureInRunning.Keys;
		}
	}


	void Awake()
	{
		// Publishes the singleton before any Start runs, because other objects reach this
		// controller through ins.
		ins = this;
		isPauseAllExceptHero = false;
		viewModel = Enum_ViewModel.Base;
		// isBreak treats a value of 2 as blocking, so setting 1 here makes sure input starts
		// unblocked.
		ConstValue.iDaoJuState = 1;
		isLockAllTrigger = true;

        // Stores the selected hero and form under their PlayerPrefs keys and saves them at once.
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyUseHero.ToString(), (int)GodBLL.roleType_NSNS);
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyUseForm.ToString(), (int)GodBLL.formType_NSNS);

        PlayerPrefs.Save();
	}



	#region 初始对象

	/// <summary>
	/// 初始化
	/// </summary>
	protected override void Start()
	{

		ConstValue.iMainMenu = 1;


		// base.Start runs before Init and before roadManager and itemManager are re-parented,
		// which use those objects right after it returns.
		base.Start();


		ConstValue.isInStage = true;
		ConstValue.isScreenTouch = false;

		//初始化
		Init();

		roadManager.transform.parent = objBaseViewParent.transform;

		itemManager.transform.parent = objBaseViewParent.transform;

		// Loaded as a child of this object and kept inactive until it is needed.
		Transform bosscamera = ObjectManager.LoadPrefab("God", "BossCamera", this.transform);
		bossCamera = bosscamera.gameObject;
		bossCamera.SetActive(false);


		SetCameraDistance();

		GestureInit();


		// Redraws both currency displays on the anchor, if one is present, when the stage opens.
		if (GodBLL.ins.anchorRT != null)
		{
			GodBLL.ins.anchorRT.DrawGouYu();
			GodBLL.ins.anchorRT.DrawJinBi();
		}

	}



	/// <summary>
	/// 加载场景
	/// </summary>
	public void LoadStage()
	{
		Debug.LogError("XunBaoID: " + ConstValue.iStageIndex + " / " + ConstValue.enumLoadStageMode.ToString());

		int stageIndexForAnalysis = 0;
		// Each special mode gets a fixed scene name and a fixed analytics id: endless 999, happy
		// endless 998, gesture 997. Treasure and normal stages report their own index.
		if (ConstValue.enumLoadStageMode == Enum_StageMode.无尽模式)
		{
			strStageName = "Stage_Endless";
			// The shared endless data is reset on entry so that attrEndlessScore starts without
			// the previous run's QTE score.
			GodBLL.curEndlessData.Reset();
			ConstValue.isTeachModel = false;
			stageIndexForAnalysis = 999;
            V2_UIRoot_StarOpen_View_CS.GetEndlessScoreMultiple();
		}
		else if (ConstValue.enumLoadStageMode == Enum_StageMode.欢乐无尽)
		{
			ConstValue.isHappyEndless = true;

			strStageName = "Stage_HuanLe";
			GodBLL.curEndlessData.Reset();
			ConstValue.isTeachModel = false;
			stageIndexForAnalysis = 998;
		}
		else if (ConstValue.enumLoadStageMode == Enum_StageMode.寻宝模式)
		{
			strStageName = "Xunbao_" + ConstValue.iStageIndex;
			stageIndexForAnalysis = ConstValue.iStageIndex;
			ConstValue.isTeachModel = false;
		}
		else if (ConstValue.enumLoadStageMode == Enum_StageMode.手势模式)
		{
			strStageName = "Stage_Gesture";
			stageIndexForAnalysis = 997;
			ConstValue.isTeachModel = false;
		}
		else
		{
			strStageName = "Stage_" + ConstValue.iStageIndex;

			// Tutorial rules: stage 0 always shows it, stage 1 shows it only while the tutorial
			// stage is unfinished, and stage 101 shows it only while the brain tutorial is
			// unfinished. All other stages never show it.
			if (ConstValue.iStageIndex == 0)//第一关允许显示教学
			{
				ConstValue.isTeachModel = true;
			}
			else if (ConstValue.iStageIndex == 1)//第2关如果还没教学过，也允许显示教学,但无法回到玩法教程
			{
				if (!PlayerManager.IsFinishTeachStage())
				{
					ConstValue.isTeachModel = true;
				}
				else
				{
					ConstValue.isTeachModel = false;
				}
			}
			else if (ConstValue.iStageIndex == 101 && !PlayerManager.IsFinishBrainTeach())//头脑风暴的新手引导
			{
				ConstValue.isTeachModel = true;
			}
			else
			{
				ConstValue.isTeachModel = false;
			}

			stageIndexForAnalysis = ConstValue.iStageIndex;

		}

		// The scene is loaded in the Base view model, and the stage-start analytics event follows.
		LoadStage(strStageName, Enum_ViewModel.Base);

        CountTools.UM_StageStart(stageIndexForAnalysis);

	}


	/// <summary>
	/// 加载游戏UIRoot
	/// </summary>
	public void LoadGameUIRoot()
	{
		// Shows the game UI and its QTE view, then the pause root. Each step is skipped when its
		// reference is empty.
		if (uiRootBLL != null)
		{
			uiRootBLL.gameObject.SetActive(true);
			uiRootBLL.QTE_LoadView();


		}

		//加载暂停UIRoot
		if (objPauseRoot != null)
		{
			objPauseRoot.SetActive(true);
		}

	}


	/// <summary>
	/// 加载 Resource 预制物体
	/// </summary>
	public void LoadRes()
	{

	}

	/// <summary>
	/// set 配置参数
	/// </summary>
	private void SetCameraDistance()
	{
		Camera cam = Camera.main;
		// Unity hands back a copy of this array, so the edits take effect only when it is assigned
		// back at the end. Layers left at 0 use the camera's far clip plane.
		float[] distances = cam.layerCullDistances;
		// Each named layer must exist. NameToLayer returns -1 for an unknown name, and -1 is not a
		// valid index into the array.
		int nItemLayer = LayerMask.NameToLayer("Item");
		int nRoadLayer = LayerMask.NameToLayer("Road");
		int nSkyLayer = LayerMask.NameToLayer("Sky");
		int nEffectLayer = LayerMask.NameToLayer("Effect");
		int nPlayerLayer = LayerMask.NameToLayer("Player");
		int nItemFarLayer = LayerMask.NameToLayer("ItemFar");
		distances[nItemLayer] = 120f;
		distances[nItemFarLayer] = 140f;
		distances[nRoadLayer] = 120f;
		distances[nSkyLayer] = 170f;
		distances[nEffectLayer] = 110f;
		// The player layer has the shortest cull distance (50) and the sky the longest (170).
		distances[nPlayerLayer] = 50f;
		//设置摄像机
		cam.layerCullDistances = distances;
	}




	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		isGameWin = false;
		isGameOver = false;

		// Copies the forced-pause flag, so a stage entered under a forced pause starts paused.
		GodBLL.isPause = GodBLL.isForcePause;

        labelPause.gameObject.SetActive(false);


		// The energy bar starts empty, and the skill label starts at "0%".
		spriteEnergy.fillAmount = 0;

        if (objSkill_rb1 != null)
        {
            spriteAnger = objSkill_rb1.GetComponent<UISprite>();
        }

        labelSkill.text = "0%";

        // The right-hand armor skill widget stays hidden until OnHeroEquipArmor shows it.
        objSkill_rb.SetActive(false);


		//教学实例
		GodBLL.ResetItemGroupDataState();


		InitHpPos();




	}

	void UpdateStageProgress()
	{
		// iParam1 is the target distance. For the Base win type a value at or below 0.00001 falls
		// back to stageDistance, and the bar is only updated while the UI root can be active.
		if (scriptProgressBar != null)
		{
			float maxdis = iParam1;



			switch (winType)
			{
				case Enum_WinType.Base:
					{
						if (maxdis <= 0.00001f)
						{
							maxdis = stageDistance;
						}

						if (uiRootBLL.isMayActive)
						{
							scriptProgressBar.UpdatePrtgressBar(maxdis, playerManager.attrSumStraightDis, uiRootBLL);
						}

						break;
					}
				case Enum_WinType.Distance:
					{
						// For the Distance win type, iParam1 is used as it stands and no UI root
						// is passed to the bar.
						scriptProgressBar.UpdatePrtgressBar(maxdis, playerManager.attrSumStraightDis, null);
						break;
					}
			}
		}
	}

	/// <summary>
	/// 检测胜利条件
	/// </summary>
	void CheckWinCondition()
	{
		//当游戏角色加载失败时
		if (playerManager == null)
		{
			return;
		}

		// iParam1 and iParam2 mean different things per win type. Distance and TotalKillEnemy
		// compare against iParam1. EarnItem and KillEnemyNum read iParam1 as the item or enemy
		// type and iParam2 as the count. For example, iParam1 = 3 and iParam2 = 10 wins once ten
		// enemies of type 3 are killed.
		switch (winType)
		{
			case Enum_WinType.Distance:
				{
					if (playerManager.attrSumStraightDis >= iParam1)
					{
						// Each met condition asks the hero to show the win with a 2 s delay.
						playerManager.ShowWin(2f);
					}
					break;
				}
			case Enum_WinType.EarnItem:
				{
					Enum_ItemID itemID = (Enum_ItemID)iParam1;
					if (playerManager.playerCount.GetItemNum(itemID) >= iParam2)
					{
						playerManager.ShowWin(2f);
					}
					break;
				}
			case Enum_WinType.KillEnemyNum:
				{
					Enum_EnemyType type = (Enum_EnemyType)iParam1;
					if (playerManager.playerCount.GetKillEnemyNum(type) >= iParam2)
					{
						playerManager.ShowWin(2f);
					}
					break;
				}
			case Enum_WinType.TotalKillEnemy:
				{
					if (playerManager.playerCount.GetTotalKillEnemyNum() >= iParam1)
					{
						playerManager.ShowWin(2f);
					}
					break;
				}
		}
	}


	#region 暂停、继续

	/// <summary>
	/// Pauses without the isBreak check, so it works even after game over or while hidden UI would
	/// block a normal pause.
	/// </summary>
	public void PauseForced(bool showPauseUI)
	{
		GamePauseForced(showPauseUI);
	}

	/// <summary>
	/// Input state that the countdown restores when it ends. TimesCallback sets it back to true
	/// afterwards.
	/// </summary>
	public static bool bPlayerInput_beforePause = true;
	/// <summary>
	/// Does nothing without a hero or while the title start view is showing. Otherwise it flags the
	/// quit message and pauses with the pause UI.
	/// </summary>
	public void Pause()
	{
		if (playerManager != null)
		{
			//点击标题、再点击暂停，直接跳过暂停界面
			bool bSkipPauseUI = GodBLL.isGameStartView;
			if (bSkipPauseUI)
			{
				return;
			}
			GodBLL.showQuitMessage = true;
			GamePause(true);
		}
	}

	/// <summary>
	/// Starts the resume countdown instead of unpausing at once. The real resume happens in
	/// TimesCallback.
	/// </summary>
	public void Resume()
	{
		if (playerManager != null)
		{
			GameResume();
		}
	}

	#endregion


	#endregion



	/// <summary>
	/// 【游戏结束】
	/// </summary>
	protected override void OnDestroy()
	{
		// Clears the manager singletons and static flags and resets Time.timeScale to 1, so the
		// next scene does not start frozen or with stale references.
		base.OnDestroy();
		base.CancelInvoke();

		RoadManager.ins = null;
		ItemManager.ins = null;
		PlayerManager.ins = null;
		ins = null;
		EventManager.ins = null;
		isPauseAllExceptHero = false;
		Time.timeScale = 1f;

		//计时重置
		if (uiRootBLL != null)
		{
			uiRootBLL.Stop_TimeGame_Curr();
		}
	}




	/// <summary>
	/// 开始游戏
	/// </summary>
	public void GameStart()
	{
		// Background music plays unless the stage's sound type is None.
		if (soundBackType != Enum_SoundBack.None)
		{
			SoundManager.PlaySoundBack(soundBackType);
		}

        // Records the endless start time that CheckEndlessTime later measures against.
        if(ConstValue.attrStageMode == Enum_StageMode.无尽模式){
            timeEnterEndlessMode = DateTime.Now;
        }

        iStageMoney.attrValue = 0;
        iStageGem.attrValue = 0;


        #region 编码数据解析
        // The change hook is attached before the reset to 0, so score changes from here on go
        // through OnDrawScoreMethod and raise OnDrawScore.
        iStageScore.OnValueChange = OnDrawScoreMethod; 
        iStageScore.attrValue = 0;//编码局数分数
        #endregion


		// Snapshots the star total at stage start so the stars gained in this stage can be told
		// apart later.
		ConstValue.iStarPreviousNum = ConstValue.starGetAll;
		isLockAllTrigger = false;


		ChouJiangBLL.iChouJiangTime = 0;
		if (Times_CS.ins != null)
		{
			Times_CS.ins.ResetState();
		}
		if (GodBLL.missionData != null)
		{
			GodBLL.missionData.ResetNoAddUpMissionData();
		}


		ConstValue.isHideUI = false;
		// Tutorial mode does nothing here. Endless modes resume the counters and start the hero
		// running before the camera-path check below.
		if (ConstValue.isTeachModel)
		{
		}
        //无尽和欢乐无尽
        else if (ConstValue.isEndless || ConstValue.enumLoadStageMode == Enum_StageMode.无尽模式)
		{
			TimeCounter.ResumeAllCounter();


			if (GameMainBLL.ins.playerManager != null)
			{
				GameMainBLL.ins.playerManager.Start_RoleRun();
			}

		}


		//摄像机动画
		if (roadManager.scriptStraightManager.isHaveCamearPath)
		{
			// With a camera path, the player camera, sky and UI are hidden and the state becomes
			// Game_UI_Pause. This branch neither calls GameRun nor starts the stage timer, so the
			// path animation has to lead to them.
			playerManager.attrPlayerCamera.enabled = false;
			EnableSkyScript(false);
			uiRootBLL.HideShow_All_UI(false);

			GodBLL.gameState = Enum_GameState.Game_UI_Pause;
			ConstValue.isHideUI = true;

			scriptCameraPath.scriptCameraAnimator.Play();
		}
		else//直接跑动
		{
			// The stage timer starts before GameRun, so the time counted covers the whole run.
			StartStageTimeCounter();
			GameRun(false);


			PlayerManager.ins.Start_RoleRun();
		}
	}


	/// <summary>
	/// 游戏运行中
	/// </summary>
	public void GameRun(bool changeCameraState)
	{
		// Clears the gift flag for the new run.
		isEatLiBao = false;



		playerManager.attrPlayerCamera.OnCameraPathFinish(changeCameraState);
		playerManager.SetPlayerInput(true);
		// Distance restarts at 0 here, so progress, distance wins and the endless score all count
		// from the moment running starts.
		playerManager.attrSumStraightDis = 0;

		uiRootBLL.HideShow_All_UI(true);
		GodBLL.gameState = Enum_GameState.Game_Running;
		ConstValue.isHideUI = false;

		TimeCounter.ResumeAllCounter();

		// Losing the hero goes straight to the result view built by LoadOverView_GuanQia_WuJin.
		playerManager.OnRoleLost = LoadOverView_GuanQia_WuJin;


		//计时游戏加时
		uiRootBLL.Set_GameTime_Curr();


		//新手引导的冲刺
		uiRootBLL.InitChongCi();

		//换皮肤的提示 (P.S.欢愉模式有欢愉的皮肤)
		if (ConstValue.attrStageMode == Enum_StageMode.欢乐无尽)
		{
			// The happy-endless skin hint is shown only in that mode and hidden in every other
			// mode.
			uiRootBLL.SetShouHide_HuanLe(true);
		}
		else
		{
			uiRootBLL.SetShouHide_HuanLe(false);
		}

	}


	public void CheckEndlessTime()
	{
		// Only the endless mode is checked. The upload flag starts true and can only be turned off
		// by the distance check.
		if (ConstValue.attrStageMode != Enum_StageMode.无尽模式) return;
		ConstValue.isAbleUploadEndlessData = true;
		if (ConstValue.cloudData.isVerificationEndlessData)
		{
			TimeSpan newtime = DateTime.Now - timeEnterEndlessMode;
			int iHaveTime = (int)newtime.TotalSeconds;
			// The distance allowed is 32 per elapsed second plus 160. For example, 60 s allows
			// 2080, so a distance of 2500 blocks the upload and skips saving the high score.
			int TongjiDistance = iHaveTime * 32 + 160;
			if (playerManager != null && playerManager.attrSumStraightDis > TongjiDistance)
			{
				ConstValue.isAbleUploadEndlessData = false;
			}
		}

		if (ConstValue.isAbleUploadEndlessData)
		{
			// Saves the bonus-adjusted score, not the raw attrEndlessScore.
			GodBLL.ins.SaveHighScore(attrRealEndlessScore);
		}
	}


	/// <summary>
	/// 加载主角
	/// </summary>
	/// <param name="type"></param>
	public PlayerManager LoadHero(int type)
	{

		// The prefab path comes from the globally selected hero type. The instance is placed under
		// this object at local position (0, 20, -90).
		string strName = "Role_" + GodBLL.roleType_NSNS.ToString();
		string strRole = ConstTools.GetPrefabPath(strName, Enum_PrefabType.Hero);

		GameObject role = Resources.Load(strRole) as GameObject;

		GameObject o = Instantiate(role) as GameObject;

		o.transform.parent = this.transform;
		o.transform.localPosition = new Vector3(0, 20, -90);
		o.transform.localScale = Vector3.one;
		Transform t = o.transform;
		if (t == null)
			return null;
		t.name = strName;
		//玩家属性
		PlayerCamera cam = t.GetComponent<PlayerCamera>();
		if (cam)
		{
			// The hero's camera script drives the scene's main camera.
			cam.cameraObject = mainCamera.gameObject;
		}

		//玩家状态
		playerManager = t.GetComponent<PlayerManager>();
		// A fresh PlayerCount component is added on every load, to hold this run's counts.
		playerManager.playerCount = playerManager.gameObject.AddComponent<PlayerCount>();
		if (PlayerManager.ins == null)
		{
			// PlayerManager.ins is set only when it is empty. The callbacks below are registered
			// on PlayerManager.ins, so they reach this new hero only when no other instance held
			// the slot.
			PlayerManager.ins = playerManager;
		}

		#region 注册的事件
		// Add Lost Event
        PlayerManager.ins.OnGameOver = GameOver;
		PlayerManager.ins.OnNengLiangChange = NengLiangChange;
		PlayerManager.ins.OnAngerChange = OnAngerChange;
        PlayerManager.ins.OnHeroEquipArmor = OnHeroEquipArmor;
		PlayerManager.ins.playerCount.OnAddTime = OnAddTime;
		PlayerManager.ins.OnHeartChange = OnHeartChange;
		PlayerManager.ins.BeginBuff = uiRootBLL.BeginBuff;
		PlayerManager.ins.ShowCombat = uiRootBLL.DrawCombat;
		#endregion

		return playerManager;
	}


	/// <summary>
	/// 是否可以进行操作
	/// </summary>
	public bool isBreak()
	{
		// Returns true when actions must be ignored: during big loading, while paused, after a win
		// or game over, while iDaoJuState is 2, or while the UI is hidden.
		if (GodBLL.gameState == Enum_GameState.BigLoading)
		{
			return true;
		}

		if (GodBLL.isPause || isGameOver || isGameWin || ConstValue.iDaoJuState == 2 || ConstValue.isHideUI)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 点击大招
	/// </summary>
	public void ClickSkill()
	{
		// The ultimate fires only when anger has reached PlayerManager.iMaxAnger.
		// PlayerManager.ins.dead is read before playerManager is checked.
		if (isBreak()) { return; }

		if (PlayerManager.ins.dead) { return; }

		if (playerManager && playerManager.angerValue >= PlayerManager.iMaxAnger)
		{
			playerManager.UseSkill(false);
		}
	}

	/// <summary>
	/// 点击道具时的大招
	/// </summary>
	public void ClickSkill2(bool isDaoju)
	{
		// Unlike ClickSkill, this has no anger threshold. It passes the prop flag straight to
		// UseSkill.
		if (isBreak()) { return; }

		if (PlayerManager.ins.dead) { return; }

		if (playerManager)
		{
			playerManager.UseSkill(isDaoju);
		}
	}

	#region 服务器统计

	/// <summary>
	/// Both overloads forward only the current value. max and delta are ignored, and the fraction
	/// is computed from iMaxEnergy in AddSkillValue.
	/// </summary>
	public void NengLiangChange(int current, int max, int delta)
	{
		AddSkillValue(current);
	}
	public void NengLiangChange(float current, float max, int delta)
	{
		AddSkillValue(current);
	}

	/// <summary>
	/// 【游戏结束】
	/// 1.0胜利
	/// 2.0失败来询问复活
	/// 3.总是要算结算
	/// </summary>
	public void GameOver(bool isWin)
	{
		Debug.Log("GameOver   isWin   " + isWin);

		// The game timer stops at once, before the delayed view appears.
		uiRootBLL.Pause_TimeGame_Curr();

		//成功的话就没有复活了
		if (isWin)
		{
			isGameWin = true;
			// The delay value tells the two paths apart: 0.1 s means a win and 1 s means a loss.
			// FailOrWinViewDelay compares exactly against 1f, so changing either number changes
			// which screen appears.
			StartCoroutine(FailOrWinViewDelay(0.1f));
		}
		else
		{
			isGameOver = true;
			StartCoroutine(FailOrWinViewDelay(1f));
		}
	}
	#endregion


	public void OnHeartChange(int currHeart, int maxHP, int delta)
	{
	}


	/// <summary>
	/// 重置动画
	/// </summary>
	/// <param name="obj"></param>
	public void ResetTween(GameObject obj)
	{
		// Rewinds the first UITweener on the object, if there is one, then hides the object.
		// ResetTweenOnly rewinds without hiding.
		UITweener tweenY = obj.GetComponent<UITweener>();
		if (tweenY != null)
			tweenY.ResetToBeginning();
		obj.SetActive(false);
	}

	public void ResetTweenOnly(GameObject obj)
	{
		UITweener tweenY = obj.GetComponent<UITweener>();
		if (tweenY != null)
			tweenY.ResetToBeginning();
	}

	/// <summary>
	/// 初始化文体位置
	/// </summary>
	void InitHpPos()
	{

		objHurtNum.SetActive(false);
	}

	/// <summary>
	/// 加时
	/// </summary>
	/// <param name="type"></param>
	public void OnAddTime(Enum_CountChangeType type, object changeTypeEnum)
	{
		// Only EatItemNum is acted on. Its payload is unboxed through int, so it must be a boxed
		// int or a boxed int-based enum, or the cast throws InvalidCastException.
		switch (type)
		{
			case Enum_CountChangeType.PlayerAction:
				{
					break;
				}

			case Enum_CountChangeType.EatItemNum:
				{
					PlayerEatItem((Enum_ItemID)(int)changeTypeEnum);
					break;
				}
			case Enum_CountChangeType.KillEnemy:
				{
					break;
				}
			case Enum_CountChangeType.PlayerDead:
				{
					break;
				}
			case Enum_CountChangeType.PlayerRevive:
				{
					break;
				}
			case Enum_CountChangeType.PlayerSkill:
				{
					break;
				}
		}
	}

	#region 角色动作相关
	/// <summary>
	/// 角色移动
	/// </summary>
	void PlayerAction()
	{

	}

	/// <summary>
	/// 角色吃道具
	/// </summary>
	void PlayerEatItem(Enum_ItemID itemID)
	{

	}

	#endregion



	/// <summary>
	/// 失败教学
	/// </summary>
	/// <returns></returns>
	IEnumerator LoadFailTeach()
	{
		// The revive tutorial runs on the first failure outside tutorial mode. The PlayerPrefs key
		// it writes prevents it from running again. Otherwise the old fail UI prefab is created.
		bool bTeached = PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyGameFailFirst.ToString());
		if (bTeached == false && ConstValue.isTeachModel == false)
		{
			yield return StartCoroutine(FailView_Teach());
		}
		else
		{
			ConstValue.isWinOrFail = false;

			Transform gamefailObject = ConstTools.NewPrefab(Enum_PrefabName.GameFailUiRoot.ToString(), Enum_PrefabType.UI,
				Enum_PrefabType.UI.ToString());
		}
	}

	/// <summary>
	/// 加载下一个UI界面
	/// </summary>
	public void LoadNextView()
	{
		// The free-revive level is common property 0. Below level 1, the free revive view is
		// skipped and the paid fail view opens at once.
		int iFreeFuHuo_Lv = CommonPropertyManager.Get_Level_ShuXing(0);
		Debug.Log("是否进入过免费复活: " + isMay_Entered_View + "   ConstValue.attrStageMode:" + ConstValue.attrStageMode + "  当前免费复活的等级: " + iFreeFuHuo_Lv);
		if (iFreeFuHuo_Lv < 1)
		{
			isMay_Entered_View = true;
			Debug.Log(" 免费复活还没有开启--直接RMB复活界面--- ");
		}
		// The first failure with free revive unlocked opens FirstRevive and marks it as entered.
		// Later failures in this session go to the fail view for the current mode.
		if (isMay_Entered_View == true)
		{
			ConstValue.isWinOrFail = false;
			Transform gamefailObject;

			// Both endless modes share one fail view, the gesture mode has its own, and every
			// other mode uses the default view.
			switch (ConstValue.attrStageMode)//判断模式
			{
				case Enum_StageMode.无尽模式:
				case Enum_StageMode.欢乐无尽:
					gamefailObject = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_GameFail_View_WuJin.ToString(), Enum_PrefabType.UI_V2, null, null);
					break;
				case Enum_StageMode.手势模式:
					gamefailObject = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_GameFail_View_ShouShi.ToString(), Enum_PrefabType.UI_V2, null, null);
					break;
				default:
					gamefailObject = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_GameFail_View.ToString(), Enum_PrefabType.UI_V2, null, null);
					break;
			}

		}
		else
		{
			isMay_Entered_View = true;

			Transform trans = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_FirstRevive_View.ToString(), Enum_PrefabType.UI_V2, null, null);
			trans.GetComponent<FirstRevive_CS>().Restart(iFreeFuHuo_Lv);
		}


	}

	/// <summary>
	/// 加载结算界面
	/// </summary>
	IEnumerator FailOrWinViewDelay(float delay)
	{
		// WaitForSeconds runs on scaled time, so the view waits while Time.timeScale is 0.
		yield return new WaitForSeconds(delay);


		if (delay == 1f)
		{
			LoadNextView();
		}
		else//因为成功直接调用加载结算界面
		{
			ConstValue.isWinOrFail = true;

			int iSocreTime = 0;
			int iSocreFinal = 0;
			Transform gamefailObject;

			switch (ConstValue.attrStageMode)
			{
				// The final score is the stage score plus the time score. For example, 800 + 150 =
				// 950. The time score is also passed on separately.
				case Enum_StageMode.普通关卡:
				case Enum_StageMode.教学模式:
					iSocreTime = uiRootBLL.GetScoreTime();
					iSocreFinal = iStageScore.attrValue + iSocreTime;

					gamefailObject = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_PuTong.ToString(), Enum_PrefabType.UI_V2, null, GameRootBLL.ins.gameObject);
					gamefailObject.GetComponent<V2_UIRoot_JieSuan_CS>().initData_JieSuan_PuTong(iSocreFinal, iStageMoney.attrValue, iStageGem.attrValue, iSocreTime);
                    break;
				case Enum_StageMode.寻宝模式:
					iSocreTime = uiRootBLL.GetScoreTime();
					iSocreFinal = iStageScore.attrValue + iSocreTime;

					gamefailObject = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_XunBao.ToString(), Enum_PrefabType.UI_V2, null, GameRootBLL.ins.gameObject);
					gamefailObject.GetComponent<V2_UIRoot_JieSuan_CS>().initData_JieSuan_XunBao_DaTi(iSocreFinal, iStageMoney.attrValue, iStageGem.attrValue, iSocreTime);
					break;
				case Enum_StageMode.答题模式:
					iSocreTime = uiRootBLL.GetScoreTime();
					iSocreFinal = iStageScore.attrValue + iSocreTime;

					gamefailObject = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_DaTi.ToString(), Enum_PrefabType.UI_V2, null, GameRootBLL.ins.gameObject);
					gamefailObject.GetComponent<V2_UIRoot_JieSuan_CS>().initData_JieSuan_XunBao_DaTi(iSocreFinal, iStageMoney.attrValue, iStageGem.attrValue, iSocreTime);
					break;
				case Enum_StageMode.手势模式:
					gamefailObject = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_ShouShi.ToString(), Enum_PrefabType.UI_V2, null, null);
					// The gesture mode reports progress as distance run divided by stage distance,
					// for example 300 / 600 = 0.5. The game root is then destroyed.
					gamefailObject.GetComponent<V2_UIRoot_JieSuan_ShouShi_CS>().InitData_Sign_Account(ins.uiRootBLL.sign_BiaoJi_Node_ToAccount, ins.iStageMoney.attrValue, ins.iStageGem.attrValue, (float)PlayerManager.ins.attrSumStraightDis / (float)ins.stageDistance);
					Destroy(GameRootBLL.ins.transform.gameObject);
					break;
				// The endless modes open no view on this win path.
				default:
					break;
			}

		}

	}


	/// <summary>
	/// 失败第一次教程
	/// </summary>
	/// <returns></returns>
	IEnumerator FailView_Teach()
	{
		// The dialog is expected to freeze time. The loop waits one frame at a time until the time
		// scale is non-zero again, then grants one Revive item.
		LoadTeachDialog(Enum_TeachDialogType.Revive);
		while (Time.timeScale == 0)
		{
			yield return 1;
		}
		GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive, 1);
		ConstValue.isWinOrFail = false;
		Transform gamefailObject = ConstTools.NewPrefab(Enum_PrefabName.GameFailUiRoot.ToString(), Enum_PrefabType.UI,
			Enum_PrefabType.UI.ToString());
		// Writing the key marks the tutorial as done, which LoadFailTeach checks.
		PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyGameFailFirst.ToString(), Enum_TeachGroup.Revive.ToString());

		PlayerPrefs.Save();
	}

	/// <summary>
	/// 跳过倒计时直接开始
	/// </summary>
	public void JumpDaoJiShi()
	{
		// Starts the countdown through Resume and then completes it at once with a negative tick,
		// which runs the full resume path.
		Resume();
		TimesCallback(-1);
	}

	#region  Game暂停、继续


	/// <summary>
	/// 【界面暂停】
	/// 常规暂停，让界面显示出来
	/// </summary>
	/// <param name="showPause"></param>
	public void GamePauseForced(bool showPause)
	{
		Debug.Log("----GamePause---time--------" + Time.time + "    Time.timeScale: " + Time.timeScale);
		Debug.Log("GodBLL.isPause: " + GodBLL.isPause);

		// Does nothing before a hero exists.
		if (PlayerManager.ins == null)
		{
			return;
		}

		Debug.Log("fPrevTimeScale: " + fPrevTimeScale + "  GodBLL.isPause: " + GodBLL.isPause);
		// The current scale is saved only when the game is not already paused. A second pause
		// would otherwise overwrite the saved value with 0.
		if (!GodBLL.isPause)
		{
			fPrevTimeScale = Time.timeScale;
		}

		Debug.Log("fPrevTimeScale: " + fPrevTimeScale);


		uiRootBLL.QTE_PauseHideView();
		uiRootBLL.objEndlessCountDown.SetActive(false);


		// Time is frozen, input is turned off, the hero script is disabled and every TimeCounter
		// is paused. The countdown in TimesCallback undoes each of these steps.
		GameRootBLL.SetTimeScale(0);


		playerManager.SetPlayerInput(false);
		GodBLL.isPause = true;
		playerManager.enabled = false;

		TimeCounter.PauseAllCounter();

		uiRootBLL.objChongCi.SetActive(false);

		// Endless, happy endless and gesture modes share the endless pause view. Other modes use
		// the normal view, and both views get this object's parent.
		if (showPause)
		{
			Transform gamePauseRoot;
            if (ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式 ||
			    ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 ||
			    ConstValue.attrStageMode == Enum_StageMode.手势模式)
			{
				gamePauseRoot = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_GamePause_View_WuJin.ToString(), Enum_PrefabType.UI_V2, null, null);
				gamePauseRoot.GetComponent<GamePause_Endless>().objGameMainBLL = this.transform.parent.gameObject;
			}
			else
			{
				gamePauseRoot = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_GamePause_View_PuTong.ToString(), Enum_PrefabType.UI_V2, null, null);
				gamePauseRoot.GetComponent<PauseView>().objGameMainBLL = this.transform.parent.gameObject;
			}
		}

		SoundManager.PauseSoundEffect();
	}

	public void StartShowView()
	{
		// Skipped in tutorial and endless runs. Otherwise it freezes the game the same way as a
		// pause, but shows the start-pause UI.
		if (ConstValue.isTeachModel || ConstValue.isEndless)
		{
			return;
		}
		fPrevTimeScale = Time.timeScale;

		GameRootBLL.SetTimeScale(0);

		playerManager.SetPlayerInput(false);
		GodBLL.isPause = true;
		playerManager.enabled = false;

		TimeCounter.PauseAllCounter();

		Transform gameStartPauseObject = ConstTools.NewPrefab(Enum_PrefabName.GameStartPauseUiRoot.ToString(), Enum_PrefabType.UI,
			Enum_PrefabType.UI.ToString());


	}


	/// <summary>
	/// 游戏暂停
	/// </summary>
	void GamePause(bool showPause)
	{
		// Goes through isBreak, so a normal pause is refused after a win or game over, while
		// already paused, or while the UI is hidden.
		if (isBreak()) { return; }

		GamePauseForced(showPause);

	}
	/// <summary>
	/// 继续游戏
	/// </summary>
	void GameResume()
	{
        // The countdown shows timePause + 1 first, so a timePause of 2 shows "3".
        labelPause.gameObject.SetActive(true);

		//启动3秒钟
		timePause = 2;
        if (Times_CS.ins != null)
        {
            Times_CS.ins.timeBegin(1, timePause);
        }
		labelPause.text = (timePause + 1).ToString();

        labelPause.MakePixelPerfect();

	}

	/// <summary>
	/// A non-negative tick shows tt + 1, so 2, 1 and 0 show "3", "2" and "1". A negative tick ends
	/// the countdown and restores everything the pause changed.
	/// </summary>
	public void TimesCallback(int tt)
	{
		if (tt >= 0)
		{
			labelPause.text = (tt + 1).ToString();
            labelPause.MakePixelPerfect();
		}
		else
		{
			Debug.Log("------倒计时完成--------ttttttttttttt: " + tt);
			//启动正常游戏

			TimeCounter.ResumeAllCounter();

            labelPause.gameObject.SetActive(false);

			GodBLL.isPause = false;
			if (playerManager)
			{
				playerManager.enabled = true;
				// Restores the input state saved before the pause, then resets the stored value to
				// true for the next pause.
				playerManager.SetPlayerInput(bPlayerInput_beforePause);
				bPlayerInput_beforePause = true;
			}

			GodBLL.isForcePause = false;




			// Falls back to 1 when the saved scale is about 0, for example when the pause started
			// from an already frozen time scale.
			if (fPrevTimeScale > 0.001)
			{
				GameRootBLL.SetTimeScale(fPrevTimeScale);

			}
			else
			{
				GameRootBLL.SetTimeScale(1);
			}


			SoundManager.ResumeSoundEffect();

			GodBLL.showQuitMessage = false;

			uiRootBLL.QTE_ResumeView();


            if (Times_CS.ins != null)
            {
                Times_CS.ins.SetGameTime_2();
            }
		}
	}
	#endregion




	/// <summary>
	/// 设置大招值
	/// </summary>
	public void AddSkillValue(float curr)
	{
		// Converts energy to a fill fraction, for example 30 / 100 = 0.3. Each new value animates
		// from the bar's current fill, so a change during an animation carries on from where the
		// bar is.
		float avalue = curr / PlayerManager.ins.iMaxEnergy;

        fTargetEnergyValue = avalue;
		fStartEnergyValue = spriteEnergy.fillAmount;
		// Starts a chain only if none is running. Resetting the step restarts the lerp from the
		// new origin.
		if (!isEnergyChange)
			StartCoroutine(UpdateEnergy());
		isEnergyChange = true;
		fEnergyStep = 0f;//置0，防止多次添加
	}

	IEnumerator UpdateEnergy()
	{
		// Each tick waits 0.03 s of scaled time, so the animation stalls while the game is frozen.
		yield return new WaitForSeconds(0.03f);


		if (isEnergyChange)
		{
			fEnergyStep += 0.1f;
			// Mathf.Lerp clamps the step to 0..1, so a last step a little over 1 still lands on
			// the target.
			float temp = Mathf.Lerp(fStartEnergyValue, fTargetEnergyValue, fEnergyStep);

			spriteEnergy.fillAmount = temp;
			uiRootBLL.UpdateEnergyUI(temp);

			if (fEnergyStep >= 1)
			{
				isEnergyChange = false;
			}
			else
			{
				// Each tick starts a fresh coroutine for the next tick instead of looping.
				StartCoroutine(UpdateEnergy());
			}
		}
	}

	/// <summary>
	/// 怒气
	/// </summary>
	void OnAngerChange(float num, float delta, bool showInfo, bool changeDirectly)
	{
		// Uses the same fraction idea as energy, for example 2 / 4 = 0.5 of the bar.
		fStartAngerValue = spriteAnger.fillAmount;

		//增加1格的话显示1格，删除1格也显示一格
		fTargetAngerValue
			= num / PlayerManager.iMaxAnger;

		// In tutorial mode, or when asked to change directly, the bar jumps to the target.
		// Clearing the flag ends any running chain at its next tick.
		if (playerManager.teachModel || changeDirectly)
		{
			spriteAnger.fillAmount = fTargetAngerValue;
			uiRootBLL.UpdateSkillUI(fTargetAngerValue, playerManager.IsAngerFull());
			StopCoroutine("UpdateAnger");
			isAngerChange = false;
		}
		else
		{
			if (!isAngerChange)
				StartCoroutine(UpdateAnger());
			isAngerChange = true;
			fAngerStep = 0f;//置0，防止多次添加
		}

		// Shows the change as a popup number when asked, skipping each popup part that is not set.
		if (showInfo && objAngerNum != null)
		{
			objAngerNum.SetActive(true);

			if (labelAngerNum != null)
			{
				labelAngerNum.text = delta.ToString();
			}
			if (tweenAngerNum != null)
			{
				tweenAngerNum.Play(true);
			}
		}


	}

	/// <summary>
	/// Mirrors UpdateEnergy for the anger bar, and also reports whether anger is full at each step.
	/// </summary>
	IEnumerator UpdateAnger()
	{
		yield return new WaitForSeconds(0.03f);


		if (isAngerChange)
		{
			fAngerStep += 0.1f;
			float temp
				= Mathf.Lerp(fStartAngerValue, fTargetAngerValue, fAngerStep);

			spriteAnger.fillAmount = temp;

			uiRootBLL.UpdateSkillUI(temp, playerManager.IsAngerFull());

			if (fAngerStep >= 1)
			{
				isAngerChange = false;

			}
			else
			{
				StartCoroutine(UpdateAnger());
			}
		}
	}


	public void StopCoroutineAfterRevive()
	{
		StopCoroutine("UpdateAnger");
		StopCoroutine("UpdateEnergy");
	}

    /// <summary>
    /// Ignored while the hero is enlarged. Equipping shows the right-hand skill and prop UI and
    /// empties the anger fill. Unequipping hides them.
    /// </summary>
    private void OnHeroEquipArmor(bool isArmor)
    {
        if (isArmor)
        {
            if (playerManager.playerBuff.bLarger == true)
            {
                return;
            }

            objSkill_rb.SetActive(true);
            uiRootBLL.ShowHideRight_Daoju(true);
            spriteAnger.fillAmount = 0f;
        }
        else
        {
            uiRootBLL.ShowHideRight_Daoju(false);
            objSkill_rb.SetActive(false);
        }
    }



	#region 教学左闯右满
	/// <summary>
	/// The tutorial pool prefab is loaded at most once per controller instance.
	/// </summary>
	bool isLoadTeachPool = false;
	void LoadTeachPool()
	{
		if (isLoadTeachPool == false)
		{
			ObjectManager.LoadPrefab(Enum_PoolName.Game.ToString(), "Pool_Teach", ins.transform);
			isLoadTeachPool = true;
		}
	}

	Transform transTeach;
	/// <summary>
	/// 载入一些闯一些的移动、滑动材质
	/// </summary>
	public Transform LoadOperationTeachObject(string prefabName)
	{
		// Only the latest object is kept in transTeach. DestroyOperationTeachObject removes that
		// one and no earlier ones.
		LoadTeachPool();
		transTeach = ObjectManager.LoadPrefab(Enum_PoolName.Teach.ToString(),
			prefabName, transTeachParent);

		transTeach.localPosition = Vector3.zero;
		transTeach.localScale = Vector3.one;
		return transTeach;
	}

	/// <summary>
	/// 销毁一些闯一些的移动、滑动材质
	/// </summary>
	public void DestroyOperationTeachObject()
	{
		if (transTeach != null)
		{
			Destroy(transTeach.gameObject);
			transTeach = null;
		}
	}

	/// <summary>
	/// 退出对话框
	/// </summary>
	/// <param name="obj"></param>
	public void QuitDialog(GameObject obj)
	{
		// Restores the time scale to 1 rather than to fPrevTimeScale.
		Destroy(obj);
		GameRootBLL.SetTimeScale(1);
	}

	/// <summary>
	/// 对话框
	/// </summary>
	/// <param name="type"></param>
	public void LoadTeachDialog(Enum_TeachDialogType type)
	{

		LoadTeachPool();
		Transform objDialog = ObjectManager.LoadPrefab
			(Enum_PoolName.Teach.ToString(),
			"Teach_Dialog", null);
		if (objDialog != null)
		{
			// The dialog is created without a parent and placed at local (500, 250, 0).
			objDialog.localPosition = new Vector3(500, 250, 0);
			TeachDialog script = objDialog.GetComponent<TeachDialog>();
			if (script != null)
			{
				script.SetDialog(type);
			}
		}
	}




	#endregion



	#region 时间统计

	/// <summary>
	/// Handles returned by TimeCounter. They stay 0 until a counter is started.
	/// </summary>
	private int iKeyStageTime = 0;
	private int iKeyFightBoss = 0;
	public int keyStageTime { get { return iKeyStageTime; } }

    public int stageTime
    {
        get {
            // Rounded whole seconds. Mathf.RoundToInt sends .5 to the even number, so 12.5 s gives
            // 12 and 13.5 s gives 14.
            return Mathf.RoundToInt(TimeCounter.GetTakenTime(iKeyStageTime));
        }
    }
    public int attrStageTime
    {
        get
        {
            return Mathf.RoundToInt(TimeCounter.GetTakenTime(iKeyStageTime));
        }
    }

    public float attrStageTime_float
    {
        get
        {
            return TimeCounter.GetTakenTime(iKeyStageTime);
        }
    }

    public void StartStageTimeCounter()
    {
        // The stage counter has a 3600 s limit. When it runs out, OnGameTimeOut ends the game as a
        // loss.
        iKeyStageTime = TimeCounter.AddTimeData(3600f, OnGameTimeOut, null);

        if (uiRootBLL != null && uiRootBLL.stageStar_Node != null)
        {
            // Entry 12 of the stage star data is parsed as the timed-stage seconds. int.Parse
            // throws FormatException if it is not numeric.
            int Time_fix = int.Parse(uiRootBLL.stageStar_Node.strStageStarData[12]);
            uiRootBLL.Set_StageDaoJiShi_Read(Time_fix);
        }

        if (Times_CS.ins != null)
        {
            Times_CS.ins.TimeStart_new();
        }
    }

	
	public void StopStageTimeCounter()
	{
		TimeCounter.ClearTimeData(iKeyStageTime);
	}
	void OnGameTimeOut(List<object> list)
	{
		GameOver(false);
	}

	public void StartFightBossCounter()
	{
		// The boss counter shares the one-hour limit and the loss callback with the stage counter.
		iKeyFightBoss = TimeCounter.AddTimeData(3600f, OnGameTimeOut, null);
	}

	public void StopFightBossCounter()
	{
		// Returns quietly if the boss counter is not running. Otherwise it records the rounded
		// seconds as KillBossTime and clears the counter.
		if (TimeCounter.ContainsKey(iKeyFightBoss) == false)
		{
			return;
		}
		int time = Mathf.RoundToInt(TimeCounter.GetTakenTime(iKeyFightBoss));
		TimeCounter.ClearTimeData(iKeyFightBoss);

		if (playerManager != null)
		{
			playerManager.playerCount.AddOtherCount(CollectData.Enum_CountType.KillBossTime, time);
		}
	}

	#endregion

	/// <summary>
	/// Two viewer slots for the start scene and two for the end scene, filled by LoadStartViewer
	/// and LoadEndViewer.
	/// </summary>
	private GameObject[] startViewer = new GameObject[2];
	private GameObject[] endViewer = new GameObject[2];
	//两个开始观众的类型，两个结束观众的类型
	private RoleData.NSNS_FormType[] startForms = new RoleData.NSNS_FormType[2];
	private RoleData.NSNS_FormType[] endForms = new RoleData.NSNS_FormType[2];

	#region 管线接力
	PlayerManager playerJieli;

	[HideInInspector]
	public float fStartJieLiDis = 2f;
	[HideInInspector]
	public float fJieLi_CreateRoleDis = 16f;
	/// <summary>
	/// 创建接力者
	/// </summary>
	public void CreateTheRoleInGame()
	{

		// Builds a second instance of the current hero as the relay runner. Its camera script is
		// off, it has the hero's rotation, and it is placed on the base surface height 16 units
		// ahead.
		Debug.Log("创建接力者");
		string strName = "Role_" + GodBLL.roleType_NSNS.ToString();
		string strRole = ConstTools.GetPrefabPath(strName, Enum_PrefabType.Hero);
		GameObject role = Resources.Load(strRole) as GameObject;
		GameObject o = Instantiate(role) as GameObject;

		o.transform.parent = this.transform;
		o.transform.localPosition = Vector3.zero;
		o.transform.localScale = Vector3.one;
		o.transform.localRotation = playerManager.transform.localRotation;


		Transform t = o.transform;
		if (t == null)
		{
			Debug.LogError("严重错误！！");
			return;
		} t.name = "接力者";



		playerJieli = t.GetComponent<PlayerManager>();
		playerJieli.isLoadInGame = false;
		playerJieli.isLoadZhongjia = true;
		playerJieli.InitXingyun_Always();
		t.GetComponent<PlayerCamera>().enabled = false;
		if (PlayerManager.ins == null)
		{
			Debug.LogError("严重错误！！");
		}
		Vector3 currpos = playerManager.transform.position;
		currpos += playerManager.transform.forward * fJieLi_CreateRoleDis;
		currpos.y = playerManager.attrPlayerCamera.GetBaseSurface();
		t.position = currpos;


		Debug.Log("创建接力者结束");
	}

	//工具：计算接力者和主角之间的forward方向的距离
	public float CalcJieLiDis_OnForward()
	{
		// Signed distance of the relay runner along the hero's forward direction. For example, a
		// runner 10 units ahead and 3 to the side gives 10. A runner behind gives a negative
		// value.
		Vector3 dis = playerJieli.transform.position - playerManager.transform.position;
		float currdis = Vector3.Dot(dis, playerManager.transform.forward);

		return currdis;
	}

	public void Animator_JieLi()
	{
		// Stops the hero, then plays the handover animation on both runners.
		playerManager.ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove);

		playerManager.AnimatorJieLi();
		playerJieli.AnimatorJieLi();
	}


	public void ChangePlayerManager()
	{
		// The two runners swap local positions and models, and both sprint.
		Vector3 posjieli = playerJieli.transform.localPosition;

		playerJieli.transform.localPosition = playerManager.transform.localPosition;
		playerJieli.ChangePlayerModel(false);
		playerJieli.AnimatorSprint();


		playerManager.transform.localPosition = posjieli;
		playerManager.RecoverPlayerSpeed();
		playerManager.ChangePlayerModel(true);
		playerManager.AnimatorSprint();

		playerJieli.posRoleInMiddle = playerManager.posRoleInMiddle;

		// The relay runner keeps the old lane centre. The hero's centre moves forward by how far
		// the hero now is ahead of the relay runner, so a hero 16 units ahead shifts it 16 along
		// forward.
		playerManager.posRoleInMiddle +=
			Vector3.Dot(playerManager.transform.position - playerJieli.transform.position,
			playerManager.transform.forward) * playerManager.transform.forward;
	}
	public void PlayerJieli_End()
	{
		StartCoroutine(DeletePlayerJieli());
	}
	IEnumerator DeletePlayerJieli()
	{
		// The relay runner is destroyed after a 0.5 s delay so that the handover can finish.
		yield return new WaitForSeconds(0.5f);
		DestroyImmediate(playerJieli.transform.gameObject);
	}

	public void CreateViewers()
	{
        // Form values 0 to 2 are used. EnumLength means no fixed form, so one is picked at random,
        // because Random.Range with ints excludes the maximum.
        int forminfo = (int)GodBLL.formType_NSNS;
        if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength)
        {
            forminfo = UnityEngine.Random.Range(0, 3);
		}
		// The start pair is the player's form plus one other form, in random order. The end pair
		// is the other two forms. For example, form 1 with dif 2 gives start {1, 0} and end {2,
		// 0}.
		int dif = UnityRandom.Range(1, 3);

		if (UnityRandom.Range(0, 2) == 0)
		{
			startForms[0] = (RoleData.NSNS_FormType)forminfo;
			startForms[1] = (RoleData.NSNS_FormType)((forminfo + dif) % 3);
		}
		else
		{
			startForms[1] = (RoleData.NSNS_FormType)forminfo;
			startForms[0] = (RoleData.NSNS_FormType)((forminfo + dif) % 3);
		}
		if (UnityRandom.Range(0, 2) == 0)
		{
			endForms[0] = (RoleData.NSNS_FormType)((forminfo + 1) % 3);
			endForms[1] = (RoleData.NSNS_FormType)((forminfo + 2) % 3);
		}
		else
		{
			endForms[1] = (RoleData.NSNS_FormType)((forminfo + 1) % 3);
			endForms[0] = (RoleData.NSNS_FormType)((forminfo + 2) % 3);
		}
	}
	public void LoadStartViewer()
	{
		for (int i = 0; i < startForms.Length; ++i)
		{
			CreateOneViewer(ref startViewer[i], startForms[i]);
		}
	}
	public void LoadEndViewer()
	{
		for (int i = 0; i < endForms.Length; ++i)
		{
			CreateOneViewer(ref endViewer[i], endForms[i]);
			// End viewers stay hidden until LoadViewers shows them.
			endViewer[i].SetActive(false);


		}
	}
	/// <summary>
	/// 创建观众
	/// </summary>
	void CreateOneViewer(ref GameObject obj, RoleData.NSNS_FormType form)
	{
		// Each viewer is a full hero instance made inert: gravity off, rigidbody frozen, camera
		// off and run speed 0. The ref argument writes it into its array slot.
		Debug.Log("创建观众");

		string strName = "Role_" + form.ToString();
		string strRole = ConstTools.GetPrefabPath(strName, Enum_PrefabType.Hero);
		GameObject role = Resources.Load(strRole) as GameObject;
		obj = Instantiate(role) as GameObject;
		if (obj == null)
		{
			Debug.LogError("严重错误！！");
			return;
		}


		obj.GetComponent<Rigidbody>().useGravity = false;
		obj.GetComponent<PlayerCamera>().enabled = false;

		obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		PlayerManager temp = obj.GetComponent<PlayerManager>();
		temp.isLoadInGame = false;
		temp.fRunSpeed_Cur = 0;

		obj.transform.tag = "PlayerJieLi";



		Debug.Log("创建观众结束");
	}

	public void LoadViewers(bool bStartScene, ref Transform trans1, ref Transform trans2)
	{
		// Viewers are skipped at the lowest quality setting. Otherwise both slots must already
		// hold viewers from LoadStartViewer or LoadEndViewer.
		if ((int)GodBLL.quality <= 0)
		{
			return;
		}

		GameObject[] viewers = null;
		string strMethod = "";
		if (bStartScene)
		{
			viewers = startViewer;
			strMethod = "SeparatedAction.StartViewer";
		}
		else
		{
			viewers = endViewer;
			strMethod = "SeparatedAction.EndViewer";
		}


		//载入模型、播放动画
		viewers[0].transform.parent = trans1;
		viewers[1].transform.parent = trans2;
		for (int i = 0; i < viewers.Length; ++i)
		{
			viewers[i].SetActive(true);
			viewers[i].transform.localPosition = Vector3.zero;
			viewers[i].transform.localRotation = Quaternion.identity;
			viewers[i].transform.localScale = Vector3.one;
			PlayerManager player = viewers[i].GetComponent<PlayerManager>();
			if (player == null)
			{
				Debug.LogError("没有获取到PlayerManager啊");
				continue;
			}
			if (player.playerAnimator != null)
			{
				player.playerAnimator.Play(strMethod);
			}
			else
			{
				// An animator that is not yet available gets two more frames before the state is
				// played.
				StartCoroutine(PlayAnimation(player, strMethod));
			}
		}
	}
	IEnumerator PlayAnimation(PlayerManager player, string strAction)
	{
		yield return 1;
		yield return 1;
		if (player.playerAnimator == null)
		{
			Debug.LogError("出错了啊……");
			yield break;
		}
		player.playerAnimator.Play(strAction);
	}
	#endregion

	#region 跳过摄像机动画
	public GameObject objButtonSkip;

	/// <summary>
	/// Ends the camera path early and hides the skip button. The button is hidden even when no path
	/// script is set.
	/// </summary>
	public void SkipCameraPath()
	{
		if (scriptCameraPath != null)
		{
			scriptCameraPath.Skip();
		}

		ShowHideSkipButton(false);
	}

	public void ShowHideSkipButton(bool show)
	{
		if (objButtonSkip != null)
		{
			objButtonSkip.SetActive(show);
		}
	}

	#endregion




	#region 【游戏结束】界面

	/// <summary>
	/// 加载失败 or 结算视图
	/// </summary>
	public void LoadOverView_GuanQia_WuJin()
	{
		string viewname = string.Empty;
		bool engOK = false;

		// Endless runs use the endless result view. Normal, tutorial, treasure and quiz modes each
		// pick their own result view.
		if (ConstValue.isEndless || ConstValue.enumLoadStageMode == Enum_StageMode.无尽模式)
		{
			engOK = true;
			viewname = Enum_PrefabName.V2_UIRoot_JieSuan_WuJin.ToString();
		}
		else
		{
			switch (ConstValue.attrStageMode)
			{
				case Enum_StageMode.普通关卡:
				case Enum_StageMode.教学模式:
					viewname = Enum_PrefabName.V2_UIRoot_JieSuan_PuTong.ToString();
					break;
				case Enum_StageMode.寻宝模式:
					viewname = Enum_PrefabName.V2_UIRoot_JieSuan_XunBao.ToString();
					break;
				case Enum_StageMode.答题模式:
					viewname = Enum_PrefabName.V2_UIRoot_JieSuan_DaTi.ToString();
					break;
			}

		}

		ConstValue.isWinOrFail = false;
		Transform gamefailObject = ConstTools.NewPrefab(viewname, Enum_PrefabType.UI_V2, Enum_PoolName.UI.ToString());
		if (gamefailObject != null)
		{

			if (ins != null)
			{
				if (engOK)//无尽
				{
					// The endless view shows the raw endless score. CheckEndlessTime then decides
					// whether the bonus-adjusted score is saved as a high score.
					gamefailObject.GetComponent<V2_UIRoot_JieSuan_WuJin_CS>().initData_JieSuan_WuJin(attrEndlessScore, iStageMoney.attrValue, iStageGem.attrValue);
					if (ins != null)
					{
						ins.CheckEndlessTime();
					}
				}
				else
				{
					ConstValue.isYuanDiFuHuo = false;//原地复活吧此处去掉
                    int iSocreTime = 0;
					int iSocreFinal = 0;



					switch (ConstValue.attrStageMode)
					{
						case Enum_StageMode.普通关卡:
						case Enum_StageMode.教学模式:
							iSocreTime = uiRootBLL.GetScoreTime();
							// The final score is the stage score plus the time score, as on the
							// win path.
							iSocreFinal = iStageScore.attrValue + iSocreTime;

							gamefailObject.GetComponent<V2_UIRoot_JieSuan_CS>().initData_JieSuan_PuTong(iSocreFinal, iStageMoney.attrValue, iStageGem.attrValue, iSocreTime);
							break;
						case Enum_StageMode.寻宝模式:
							iSocreTime = uiRootBLL.GetScoreTime();
							iSocreFinal = iStageScore.attrValue + iSocreTime;

							gamefailObject.GetComponent<V2_UIRoot_JieSuan_CS>().initData_JieSuan_XunBao_DaTi(iSocreFinal, iStageMoney.attrValue, iStageGem.attrValue, iSocreTime);
							break;
						case Enum_StageMode.答题模式:
							iSocreTime = uiRootBLL.GetScoreTime();
							iSocreFinal = iStageScore.attrValue + iSocreTime;

							gamefailObject.GetComponent<V2_UIRoot_JieSuan_CS>().initData_JieSuan_XunBao_DaTi(iSocreFinal, iStageMoney.attrValue, iStageGem.attrValue, iSocreTime);
							break;
					}

				}

				// The game root is destroyed once the result view is up, and the time scale goes
				// back to 1 so that the view is not frozen.
				Destroy(GameRootBLL.ins.transform.gameObject);


			}
			GameRootBLL.SetTimeScale(1);

		}
		else
		{
			Debug.LogError("加载预制物体错误---" + viewname);
		}

	}

	#endregion

	#region 新的 玩游戏  分数滚动

    /// <summary>
    /// Raised through attrDrawScore whenever the stage score hook fires.
    /// </summary>
    public delegate void DrawScore();
    public DrawScore OnDrawScore;

    public void OnDrawScoreMethod()
    {
        attrDrawScore = true;
    }
	#endregion
}

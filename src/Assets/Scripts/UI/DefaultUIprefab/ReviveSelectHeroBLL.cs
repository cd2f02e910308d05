/*
 * Runs a roulette that steps a highlight across six hero heads, slowing down until it stops on a
 * randomly chosen hero other than the current one, then rebuilds the player as that hero in place.
 * Start randomizes the timing, the target and the head layout, and it builds six idle 3D preview
 * models. Update drives FinishOneStep until ChangeInterval pushes the interval past its limit,
 * then drives FinishOneStep_Final until the target head is reached. DoRevive then runs through
 * TimeCounter: it snapshots the old player, destroys it, loads the new hero and restores the
 * snapshot. The game state stays paused while this component exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dradevan.Road;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class ReviveSelectHeroBLL : MonoBehaviour
{
	public float fStartInterval_Min;

	public float fStartInterval_Max;

	public float fIntervalAdding;

	public int iMinChange;

	public int iMaxChange;

	public float fLimitInterval;

	/// <summary>
	/// Seconds between highlight steps; it grows each time iStepAccumulate reaches iChange.
	/// </summary>
	private float fInterval;

	private int iChange;

	private float fTimeAccumulate;

	private int iStepAccumulate;

	public GameObject objEffectSteping;

	public GameObject objEffectFinal;

	private bool bFinal;

	private bool bFinish;

	public float fTimeShinning = 1f;

	/// <summary>
	/// Overwritten in Start, so the Inspector value has no effect.
	/// </summary>
	public int iAimHead = 3;

	public int validCount = 4;

	public GameObject[] arrHead = new GameObject[6];

	private int iHead;

	/// <summary>
	/// arrIndex maps a slot to a hero index, and arrUnIndex is its inverse, mapping a hero index
	/// back to its slot.
	/// </summary>
	private int[] arrIndex = new int[6];

	private int[] arrUnIndex = new int[6];

	private Vector3 posCurHero = Vector3.zero;

	/// <summary>
	/// Models parked here are hidden from the preview camera view; only one model sits at
	/// posCurHero at a time.
	/// </summary>
	private Vector3 posOutSight = new Vector3(1000f, 1000f, 1000f);

	public GameObject objRoot_3DHero;

	public UISprite heroName;

	private PlayerManager[] playerManager = new PlayerManager[6];

	private int iCurHero;

	private string[] strSprite = new string[6];

	/// <summary>
	/// Paused while the roulette exists; OnDestroy restores Game_Running when DestroyMenu removes
	/// the menu.
	/// </summary>
	private void Awake()
	{
		GodBLL.gameState = Enum_GameState.Game_UI_Pause;
	}

	private void OnDestroy()
	{
		GodBLL.gameState = Enum_GameState.Game_Running;
	}

	private void Start()
	{
		this.fInterval = UnityEngine.Random.Range(this.fStartInterval_Min, this.fStartInterval_Max);
		// The int overload of Random.Range excludes its upper bound, hence the +1 so iMaxChange
		// can be picked.
		this.iChange = UnityEngine.Random.Range(this.iMinChange, this.iMaxChange + 1);
		this.fTimeAccumulate = 0f;
		this.iStepAccumulate = 0;
		this.iHead = 0;
		this.objEffectSteping.transform.localPosition = this.arrHead[this.iHead].transform.localPosition;
		this.objEffectFinal.SetActive(false);
		this.bFinal = false;
		this.bFinish = false;
		this.iCurHero = this.GetCurHero();
		// Picks a hero other than the current one: the roll is 0..validCount-2, and rolls at or
		// above iCurHero shift up by one. With validCount 4 and iCurHero 1, the rolls 0, 1 and 2
		// become 0, 2 and 3.
		int num = UnityEngine.Random.Range(0, this.validCount - 1);
		if (num >= this.iCurHero)
		{
			this.iAimHead = num + 1;
		}
		else
		{
			this.iAimHead = num;
		}
		// Must run before any step, because FinishOneStep and ReplaceHero read arrIndex and
		// arrUnIndex.
		this.ReplaceIndex();
		this.Init3DHero();
		this.strSprite[0] = "mingzi_01";
		this.strSprite[1] = "mingzi_06";
		this.strSprite[2] = "mingzi_05";
		this.strSprite[3] = "mingzi_02";
		this.strSprite[4] = "mingzi_03";
		this.strSprite[5] = "mingzi_04";
	}

	/// <summary>
	/// Loads one preview model per hero index via GetHeroByIndex, with physics, camera and collider
	/// turned off so that it only plays idle. A missing prefab leaves that slot null.
	/// </summary>
	private void Init3DHero()
	{
		for (int i = 0; i < this.playerManager.Length; i++)
		{
			string str = "Hero";
			str += GodBLL.GetModelIndex(this.GetHeroByIndex(i));
			GameObject gameObject = Resources.Load("Prefabs/Hero/" + str) as GameObject;
			if (gameObject)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				gameObject2.transform.parent = this.objRoot_3DHero.transform;
				gameObject2.name = str;
				gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject2.GetComponent<Rigidbody>().useGravity = false;
				gameObject2.GetComponent<PlayerCamera>().enabled = false;
				gameObject2.GetComponent<CapsuleCollider>().enabled = false;
				gameObject2.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				this.playerManager[i] = gameObject2.GetComponent<PlayerManager>();
				this.playerManager[i].isLoadInGame = false;
				this.playerManager[i].fRunSpeed_Cur = 0f;
				this.playerManager[i].ShowStart();
				this.playerManager[i].AnimatorIdle();
				// Only hero 0 starts visible; ReplaceHero moves the others in as the highlight
				// passes.
				if (i == 0)
				{
					gameObject2.transform.localPosition = this.posCurHero;
				}
				else
				{
					gameObject2.transform.localPosition = this.posOutSight;
				}
			}
		}
	}

	private void ReplaceHero(int iHead)
	{
		// A guard on the index; arrIndex values come from RandomIndex as 0..5.
		if (this.arrIndex[iHead] >= this.playerManager.Length)
		{
			return;
		}
		// Hides every model, then brings the chosen one to posCurHero and shows its name sprite.
		PlayerManager[] array = this.playerManager;
		for (int i = 0; i < array.Length; i++)
		{
			PlayerManager playerManager = array[i];
			playerManager.transform.localPosition = this.posOutSight;
		}
		this.playerManager[this.arrIndex[iHead]].transform.localPosition = this.posCurHero;
		this.heroName.spriteName = this.strSprite[this.arrIndex[iHead]];
	}

	private void Update()
	{
		if (this.bFinish)
		{
			return;
		}
		if (!this.bFinal)
		{
			this.fTimeAccumulate += Time.deltaTime;
			// Both phases use the same timer; only the step function differs.
			if (this.fTimeAccumulate > this.fInterval)
			{
				this.FinishOneStep();
			}
		}
		else
		{
			this.fTimeAccumulate += Time.deltaTime;
			if (this.fTimeAccumulate > this.fInterval)
			{
				this.FinishOneStep_Final();
			}
		}
	}

	private void FinishOneStep()
	{
		this.fTimeAccumulate = 0f;
		// The slot counter wraps through 0..5. The highlight moves to arrHead[arrIndex[slot]],
		// which ReplaceIndex placed at slot position 'slot', so the highlight visits the slots in
		// screen order.
		this.iHead = (this.iHead + 1) % 6;
		this.objEffectSteping.transform.localPosition = this.arrHead[this.arrIndex[this.iHead]].transform.localPosition;
		this.ReplaceHero(this.iHead);
		this.iStepAccumulate++;
		// Every iChange steps the interval is lengthened once.
		if (this.iStepAccumulate == this.iChange)
		{
			this.ChangeInterval();
		}
	}

	private void ChangeInterval()
	{
		this.iStepAccumulate = 0;
		// Example: with fInterval 0.1, fIntervalAdding 0.02 and iChange 5, each change adds 0.1
		// seconds. When the result passes fLimitInterval it is clamped to that limit, and the
		// final phase begins.
		this.fInterval += this.fIntervalAdding * (float)this.iChange;
		if (this.fInterval > this.fLimitInterval)
		{
			this.fInterval = this.fLimitInterval;
			this.bFinal = true;
		}
	}

	private void FinishOneStep_Final()
	{
		GameRootBLL.SetTimeScale(1f);
		this.fTimeAccumulate = 0f;
		this.iHead = (this.iHead + 1) % 6;
		this.objEffectSteping.transform.localPosition = this.arrHead[this.arrIndex[this.iHead]].transform.localPosition;
		this.ReplaceHero(this.iHead);
		// True when the slot now shows hero iAimHead, since arrIndex[arrUnIndex[iAimHead]] ==
		// iAimHead.
		if (this.iHead == this.arrUnIndex[this.iAimHead])
		{
			this.objEffectFinal.SetActive(true);
			this.objEffectSteping.SetActive(false);
			this.objEffectFinal.transform.localPosition = this.arrHead[this.arrIndex[this.iHead]].transform.localPosition;
			this.bFinish = true;
			// bFinish stops Update, so DoRevive is scheduled once after fTimeShinning seconds.
			TimeCounter.AddTimeData(this.fTimeShinning, new TimeData.TimeOut(this.DoRevive), null, false);
		}
	}

	/// <summary>
	/// The order matters: the snapshot and the flags are read from the old PlayerManager.ins before
	/// it is destroyed. DestroyImmediate clears the old player before LoadHero runs, and the
	/// restore steps after LoadHero act on whatever PlayerManager.ins LoadHero sets.
	/// </summary>
	public void DoRevive(List<object> nothing)
	{
		GameRootBLL.SetTimeScale(1f);
		ConstValue.isReviveState = true;
		PlayerManager.eReviveType = Enum_PlayerReviveType.ChangeRevive;
		this.SavePlayerState();
		bool isLockSpeed = PlayerManager.ins.isLockSpeed;
		PlayerManager.ins.playerCount.PlayerRevive();
		bool isTeachModel = PlayerManager.ins.isTeachModel;
		UnityEngine.Object.DestroyImmediate(PlayerManager.ins.gameObject);
		UnityEngine.Object.DestroyImmediate(this.objRoot_3DHero);
		PlayerManager.ins = null;
		GameMainBLL.ins.isGameOver = false;
		// The new hero type must be set before LoadHero so that the matching model index is
		// loaded.
		GodBLL.roleTypeInGame = this.GetHeroByIndex(this.iAimHead);
		GameMainBLL.ins.LoadHero(GodBLL.GetModelIndex(GodBLL.roleTypeInGame));
		this.LoadPlayerState();
		// Destroying the parent menu also destroys this component, which triggers OnDestroy.
		this.DestroyMenu();
		EffectManager.LoadEffect("Player_Revive", PlayerManager.ins.transform, Vector3.zero, Quaternion.identity);
		PlayerManager.ins.isTeachModel = isTeachModel;
		PlayerManager.ins.isLockSpeed = isLockSpeed;
		RoadManager.ins.ResumeAllDeleteCounter();
		TimeCounter.ResumeSomeCounter();
	}

	private void DestroyMenu()
	{
		UnityEngine.Object.Destroy(base.transform.parent.gameObject);
	}

	/// <summary>
	/// Maps the current role to a hero index 0..4. Any other role, including the one GetHeroByIndex
	/// gives for index 5, falls to 0.
	/// </summary>
	private int GetCurHero()
	{
		RoleData.RoleType roleTypeInGame = GodBLL.roleTypeInGame;
		switch (roleTypeInGame)
		{
		case RoleData.RoleType.HuoYanShen:
			return 0;
		case RoleData.RoleType.GuangHuiShen:
			return 1;
		case RoleData.RoleType.TuoShen:
			return 2;
		case RoleData.RoleType.ShuiShen:
			return 3;
		case RoleData.RoleType.TianShen:
			return 4;
		default:
			return 0;
		}
	}

	private RoleData.RoleType GetHeroByIndex(int iIndex)
	{
		if (iIndex == 0)
		{
			return RoleData.RoleType.HuoYanShen;
		}
		if (iIndex == 1)
		{
			return RoleData.RoleType.GuangHuiShen;
		}
		if (iIndex == 2)
		{
			return RoleData.RoleType.TuoShen;
		}
		if (iIndex == 3)
		{
			return RoleData.RoleType.ShuiShen;
		}
		if (iIndex == 4)
		{
			return RoleData.RoleType.TianShen;
		}
		// Indexes outside 0..5 fall back to the same hero as index 0.
		if (iIndex != 5)
		{
			return RoleData.RoleType.HuoYanShen;
		}
		return RoleData.RoleType.HuiHuangDi;
	}

	/// <summary>
	/// Builds a random rotation of 0..5 and its inverse. With an offset of 2, arrIndex is
	/// [2,3,4,5,0,1], so arrUnIndex[2]=0 and arrUnIndex[0]=4.
	/// </summary>
	private void RandomIndex()
	{
		int num = UnityEngine.Random.Range(0, 6);
		for (int i = 0; i < 6; i++)
		{
			this.arrIndex[i] = (i + num) % 6;
		}
		for (int j = 0; j < 6; j++)
		{
			this.arrUnIndex[this.arrIndex[j]] = j;
		}
	}

	/// <summary>
	/// Records the six grid positions first, then moves head arrIndex[j] to position j, so each
	/// head keeps a slot from the original layout in a rotated order.
	/// </summary>
	private void ReplaceIndex()
	{
		this.RandomIndex();
		Vector3[] array = new Vector3[6];
		for (int i = 0; i < 6; i++)
		{
			array[i] = this.arrHead[i].transform.localPosition;
		}
		UIGrid component = base.transform.FindChild("Panel").FindChild("Head").GetComponent<UIGrid>();
		// The UIGrid is removed so that the grid no longer arranges the heads that are moved
		// below.
		UnityEngine.Object.Destroy(component);
		for (int j = 0; j < 6; j++)
		{
			this.arrHead[this.arrIndex[j]].transform.localPosition = array[j];
		}
	}

	private void SavePlayerState()
	{
		this.playerState.playerPos = PlayerManager.ins.transform.localPosition;
		this.playerState.playerRotation = PlayerManager.ins.transform.localRotation;
		this.playerState.posRoleInMiddle = PlayerManager.ins.posRoleInMiddle;
		this.playerState.iSumDistance = PlayerManager.ins.attrSumStraightDis;
		this.playerState.iSpeedUpCounterIndex = PlayerManager.ins.iNormalSpeedUpKey;
		this.playerState.iSectionSumDis = PlayerManager.ins.attrSectionSumDis;
		this.playerState.iStageMaxSpeed = PlayerManager.ins.iStageMaxSpeed;
	}

	private void LoadPlayerState()
	{
		PlayerManager.ins.transform.localPosition = this.playerState.playerPos;
		PlayerManager.ins.transform.localRotation = this.playerState.playerRotation;
		PlayerManager.ins.posRoleInMiddle = this.playerState.posRoleInMiddle;
		PlayerManager.ins.attrSumStraightDis = this.playerState.iSumDistance;
		// The saved speed-up key is only restored when the new player has none set (-1); otherwise
		// an error is logged and the new value is kept.
		if (PlayerManager.ins.iNormalSpeedUpKey == -1)
		{
			PlayerManager.ins.iNormalSpeedUpKey = this.playerState.iSpeedUpCounterIndex;
		}
		else
		{
			Debug.LogError("有可能多次启动SpeedUp函数");
		}
		PlayerManager.ins.attrSectionSumDis = this.playerState.iSectionSumDis;
		PlayerManager.ins.iStageMaxSpeed = this.playerState.iStageMaxSpeed;
		BasicBoss.Resume();
		PlayerManager.ins.AffordEquipArmor();
	}

	/// <summary>
	/// Snapshot that carries position, rotation and distance counters across the destroy-and-reload
	/// in DoRevive.
	/// </summary>
	private ReviveSelectHeroBLL.PlayerState playerState;

	public struct PlayerState
	{
		public Vector3 playerPos;

		public Quaternion playerRotation;

		public Vector3 posRoleInMiddle;

		public int iSumDistance;

		public float fNormalSpeed;

		public int iSpeedUpCounterIndex;

		public int iSectionSumDis;

		public int iStageMaxSpeed;
	}
}

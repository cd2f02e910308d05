/*
 * Applies, times and removes the player's temporary buffs and debuffs, driving flags on
 * PlayerManager.ins.playerBuff, speed states, pooled visual effects and right-side UI banners.
 * Each timed buff registers a callback with TimeCounter and keeps the returned key in an int
 * field, where -1 means no timer is held. The matching Remove or Restore callback clears the flag,
 * destroys its effect and sets the key back to -1. Buff_DaoJuEffect derives durations from
 * configured data plus bonuses, Buff_DaoJuEffect_ takes an explicit duration, and
 * Buff_DaoJuEffect_Strong stretches two buffs fivefold. Some effects are shared (the SpeedUp
 * effect between speed-up and skill buff, the attraction effect between CiTie and charge running),
 * so removal checks the other flag first.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;

public class BuffManager
{
	public static BuffManager ins = null;

	[HideInInspector]
	public float fSpeedQTE = 16f;

	/// <summary>
	/// Charge-run speed; ChargeRunning_StartGame divides the run distance by this to get the charge
	/// duration, e.g. 200 / 32 = 6.25 seconds.
	/// </summary>
	public float fSpeedChargerunning = 32f;

	public const float fSpeedAfterSpeedUp = 32f;

	public float fSpeedAfterSkill = 32f;

	public float fSpeedGestureBase = 10f;

	public float fSpeedLow = 16f;

	public float fSpeedLowSpeed_InMud = 5f;

	/// <summary>
	/// Duration used by Buff_DaoJuEffect for AddSpeed; unlike the other item buffs there, it gets
	/// no data-table base or bonus additions.
	/// </summary>
	public float fItemSpeedUpTime = 2f;

	public float fItemWuDiTime = 5f;

	/// <summary>
	/// Length of the WuDi closing phase: SetStateWuDi switches to the end visual this many seconds
	/// before the shield expires.
	/// </summary>
	public float fItemWuDiEndTime = 1f;

	public float fItemDoubleEnergyTime = 5f;

	public float fItemCiTieTime = 5f;

	/// <summary>
	/// Lead time before power-up expiry at which PowerUpEndGradually starts the slow-down phase.
	/// </summary>
	public float fGradually_PowerUp = 0.6f;

	/// <summary>
	/// Copied into fGraduallySpeed when PowerUpEndGradually switches the player to the speedDowning
	/// state.
	/// </summary>
	public float fPowerSpeed = 32f;

	public float fGraduallySpeed;
	[HideInInspector]
	public float fNormalSpeed = 16f;

	/// <summary>
	/// Passed unchanged as the skill-buff timer duration in SetStateSkillBuff.
	/// </summary>
	public float fSkillBuff_Continous = -1f;

	private Transform transEffectSpeedUp;

	private Transform transEffectCiTie;

	private Transform transEffectPowerUp;

	private Transform transEffectChargeRunning;

	/// <summary>
	/// Timer keys returned by TimeCounter; -1 means no timer is held for that buff, and each
	/// restore callback resets its key to -1 so the next application starts from a clean key.
	/// </summary>
	[HideInInspector]
	public int iCiTieKey = -1;
	[HideInInspector]
	public int iSpeedUpKey = -1;
	[HideInInspector]
	public int iWuDiKey = -1;
	/// <summary>
	/// Key for the timer that swaps the WuDi visual to its end variant; it is cleared without its
	/// callback when the shield ends.
	/// </summary>
	[HideInInspector]
	private int iWuDiFirstEffectKey = -1;
	[HideInInspector]
	public int iDoubleEnergyKey = -1;
	[HideInInspector]
	public int iPowerUpKey = -1;
	[HideInInspector]
	public int iSkillBuffKey = -1;
	[HideInInspector]
	public int iChargeRunningKey = -1;
	[HideInInspector]
	public int iDoubleCoinKey = -1;
	[HideInInspector]
	public int iImReviveKey = -1;

	/// <summary>
	/// Four right-side banner slots; GetDanMuRight_Index picks the first empty or inactive one, and
	/// the slot index sets the banner's downward offset.
	/// </summary>
	private Transform[] transDanMuRight4 = new Transform[4];

	public int iStunnedKey = -1;

	public float fTimeBeStunned = 10f;

	/// <summary>
	/// Charge-run duration, -1 until ChargeRunning_StartGame computes it; the ChargeRunning case of
	/// Buff_DaoJuEffect reuses whatever value was last set.
	/// </summary>
	private float fTime_ChargeRunning = -1f;

	/// <summary>
	/// Number of mud entries not yet matched by RemoveBuff(LowSpeed_InMud); the mud slow-down is
	/// lifted only when it falls back to 0.
	/// </summary>
	private int iCount_LowSpeed_InMud;

	public int iReduceSpeedKey = -1;

	private Transform transCiTieEffect;

	public float fTimeReduceSpeed = 10f;

	/// <summary>
	/// Mud timer duration; with the default the timer fires only after 999 seconds, so earlier
	/// release comes from RemoveBuff when the count reaches 0.
	/// </summary>
	public float fTimeLowSpeed = 999f;

	private Transform transDanMu_hudun;

	private Transform transDanMu_jinbi;

	private Transform transDanMu_nengliang;

	private Transform transDanMu_xifu;

	private Transform transEffectWuDi;

	private Transform transStunnedEffect;

	public int iLowSpeedInMudKey = -1;

	/// <summary>
	/// Icon name chosen by ChargeRunning_StartGame and sent with the ChargeRunning BeginBuff
	/// notice.
	/// </summary>
	private string strChargeRunningIcon;

	private Transform transReduceSpeedEffect;

	private Transform transLowSpeedInMudEffect;

	 /// <summary>
	 /// Applies one item effect. For WuDi, CiTie, JinBiShuangBei and DoubleEnergy the duration is
	 /// the base from ConstValue.GetBuffData plus the common buff-time bonus plus a skill bonus,
	 /// e.g. 5 + 1 + 0.5 = 6.5 seconds. After the switch the PlayerManager BeginBuff callback is
	 /// notified unless flag was cleared.
	 /// </summary>
	 public void Buff_DaoJuEffect(Enum_ItemSingleEffect itemSingleEffect)
	{
		float num = -1f;
		string strSkillIconName = null;
		// Cleared only when a charge run is already timing, so a repeated charge run does not
		// notify BeginBuff a second time.
		bool flag = true;
		switch (itemSingleEffect)
		{
		case Enum_ItemSingleEffect.WuDi:
			DanMu_ListByRight(itemSingleEffect);
			num = ConstValue.GetBuffData(itemSingleEffect);
			num += CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_SomeBuffTimeAdd);
			num += SkillManager.StrengthenBuff_BySkill(itemSingleEffect);
			SetStateWuDi(num);
			break;

		case Enum_ItemSingleEffect.AddSpeed:
			// A speed-up cancels any running slow-down first so the two speed states do not
			// overlap.
			StopReduceSpeed();
			num = fItemSpeedUpTime;
			SetStateSpeedUp(num);
			break;

		case Enum_ItemSingleEffect.CiTie:
			PlayerManager.ins.playerBuff.bCiTie = true;
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_CiTie);
			DanMu_ListByRight(itemSingleEffect);
			// This effect is attached at the player's heart anchor; the separate attraction effect
			// from AddCiTieEffect_Xifu is shared with charge running.
			transCiTieEffect = EffectManager.LoadEffect("Eff_Role_CiTie", PlayerManager.ins.GetGuadian_Heart(), Vector3.zero, Quaternion.identity);
			AddCiTieEffect_Xifu();
			num = ConstValue.GetBuffData(itemSingleEffect);
			num += CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_SomeBuffTimeAdd);
			num += SkillManager.StrengthenBuff_BySkill(itemSingleEffect);
			// Storing the returned key lets RemoveCiTieEffect, PauseAllCounter and ClearBuffs
			// reach this timer.
			iCiTieKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iCiTieKey, num, RemoveCiTieEffect);
			break;

		case Enum_ItemSingleEffect.JinBiShuangBei:
			PlayerManager.ins.playerBuff.bDoubleCoin = true;
			num = ConstValue.GetBuffData(itemSingleEffect);
			num += CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_SomeBuffTimeAdd);
			num += SkillManager.StrengthenBuff_BySkill(itemSingleEffect);
			iDoubleCoinKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iDoubleCoinKey, num, RemoveDoubleCoinEffect);
			DanMu_ListByRight(itemSingleEffect);
			break;

		case Enum_ItemSingleEffect.DoubleEnergy:
			DanMu_ListByRight(itemSingleEffect);
			PlayerManager.ins.playerBuff.bDoubleEnergy = true;
			num = ConstValue.GetBuffData(itemSingleEffect);
			num += CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_SomeBuffTimeAdd);
			num += SkillManager.StrengthenBuff_BySkill(itemSingleEffect);
			iDoubleEnergyKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iDoubleEnergyKey, num, RemoveDoubleEnergyBuff);
			break;

		case Enum_ItemSingleEffect.EnterHuanJing:
			GameRootBLL.ins.LoadHuanJing();
			break;

		case Enum_ItemSingleEffect.SkillBuff:
			SetStateSkillBuff();
			break;

		case Enum_ItemSingleEffect.ChargeRunning:
			//打断减速
			StopReduceSpeed();

			// The flag is set before AddCiTieEffect_Xifu and the timer, so if CiTie ends during
			// the charge run, RemoveCiTieEffect_Xifu keeps the shared attraction effect.
			PlayerManager.ins.playerBuff.bChargeRunning = true;
			AddCiTieEffect_Xifu();
			PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.speedUp);

			if (TimeCounter.ContainsKey(iChargeRunningKey))
			{
				flag = false;
			}
			// Duration comes from fTime_ChargeRunning, set by ChargeRunning_StartGame; it gets
			// none of the buff-time bonuses.
			iChargeRunningKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iChargeRunningKey, fTime_ChargeRunning, RemoveChargeRunningEffect);
			StartSolidWater();
			// The charge effect is loaded only once; a later charge run while it exists reuses the
			// same instance.
			if (transEffectChargeRunning == null)
			{
				Transform transform = EffectManager.LoadEffect("Eff_Role_GodSpeedUp", PlayerManager.ins.transform);
				if (transform)
				{
					transEffectChargeRunning = transform;
					transEffectChargeRunning.localPosition = Vector3.zero;
					transEffectChargeRunning.localScale = Vector3.one;
					transEffectChargeRunning.localRotation = Quaternion.identity;
				}
			}
			strSkillIconName = strChargeRunningIcon;
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_SpeedUp);
			break;

		case Enum_ItemSingleEffect.ShiJian:
		{
			PlayerManager.ins.DaoJuTeach_ShiJian();
			// The added clock time comes from a common property and is rounded half up: 2.5 gives
			// 3, 2.4 gives 2.
			float num2 = CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_ClockTime);
			int iAddValue = Mathf.FloorToInt(num2 + 0.5f);
			GameMainBLL.ins.uiRootBLL.ItemAddTime(iAddValue);
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EatItem);
			break;
		}
		case Enum_ItemSingleEffect.ReduceSpeed:
			// A slow-down is ignored during a charge run; otherwise it cancels any running
			// speed-up timer before applying.
			if (!PlayerManager.ins.playerBuff.bChargeRunning)
			{
				if (iSpeedUpKey != -1)
				{
					TimeCounter.ClearTimeDataAndCallback(iSpeedUpKey);
				}
				BuffReduceSpeed();
			}
			break;

		case Enum_ItemSingleEffect.LowSpeed_InMud:
			ConstTools.LogError("泥泞引用计数 ++ ");
			// Each mud entry raises the reference count and reapplies the slow-down; RemoveBuff
			// lowers the count again.
			iCount_LowSpeed_InMud++;
			ConstTools.LogError("泥泞引用计数 = " + iCount_LowSpeed_InMud.ToString());
			BuffLowSpeed_InMud();
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_SpeedDown);
			break;
		}
		// strSkillIconName is null for every case except ChargeRunning.
		if ((PlayerManager.ins.BeginBuff != null) && flag)
		{
			PlayerManager.ins.BeginBuff(itemSingleEffect, strSkillIconName);
		}
	}

	 /// <summary>
	 /// Same flow as Buff_DaoJuEffect, but timed buffs use fContinueTime_ directly instead of a
	 /// derived duration, ShiJian reads its time from ConstValue.GetBuffData rather than the common
	 /// property, and the mud case plays no sound. ChargeRunning still uses fTime_ChargeRunning and
	 /// ignores fContinueTime_.
	 /// </summary>
	 public void Buff_DaoJuEffect_(Enum_ItemSingleEffect itemSingleEffect, float fContinueTime_)
	{
		string strSkillIconName = null;
		bool flag = true;
		switch (itemSingleEffect)
		{
		case Enum_ItemSingleEffect.WuDi:
			DanMu_ListByRight(itemSingleEffect);
			SetStateWuDi(fContinueTime_);
			break;

		case Enum_ItemSingleEffect.AddSpeed:
			StopReduceSpeed();
			SetStateSpeedUp(fContinueTime_);
			break;

		case Enum_ItemSingleEffect.CiTie:
			PlayerManager.ins.playerBuff.bCiTie = true;
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_CiTie);
			DanMu_ListByRight(itemSingleEffect);
			transCiTieEffect = EffectManager.LoadEffect("Eff_Role_CiTie", PlayerManager.ins.GetGuadian_Heart(), Vector3.zero, Quaternion.identity);
			AddCiTieEffect_Xifu();
			iCiTieKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iCiTieKey, fContinueTime_, RemoveCiTieEffect);
			break;

		case Enum_ItemSingleEffect.JinBiShuangBei:
			PlayerManager.ins.playerBuff.bDoubleCoin = true;
			iDoubleCoinKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iDoubleCoinKey, fContinueTime_, RemoveDoubleCoinEffect);
			DanMu_ListByRight(itemSingleEffect);
			break;

		case Enum_ItemSingleEffect.DoubleEnergy:
			DanMu_ListByRight(itemSingleEffect);
			PlayerManager.ins.playerBuff.bDoubleEnergy = true;
			iDoubleEnergyKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iDoubleEnergyKey, fContinueTime_, RemoveDoubleEnergyBuff);
			break;

		case Enum_ItemSingleEffect.EnterHuanJing:
			GameRootBLL.ins.LoadHuanJing();
			break;

		case Enum_ItemSingleEffect.SkillBuff:
			SetStateSkillBuff();
			break;

		case Enum_ItemSingleEffect.ChargeRunning:
			//打断减速
			StopReduceSpeed();

			PlayerManager.ins.playerBuff.bChargeRunning = true;
			AddCiTieEffect_Xifu();
			PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.speedUp);

			if (TimeCounter.ContainsKey(iChargeRunningKey))
			{
				flag = false;
			}
			iChargeRunningKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iChargeRunningKey, fTime_ChargeRunning, RemoveChargeRunningEffect);
			StartSolidWater();
			if (transEffectChargeRunning == null)
			{
				Transform transform = EffectManager.LoadEffect("Eff_Role_GodSpeedUp", PlayerManager.ins.transform);
				if (transform)
				{
					transEffectChargeRunning = transform;
					transEffectChargeRunning.localPosition = Vector3.zero;
					transEffectChargeRunning.localScale = Vector3.one;
					transEffectChargeRunning.localRotation = Quaternion.identity;
				}
			}
			strSkillIconName = strChargeRunningIcon;
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_SpeedUp);
			break;

		case Enum_ItemSingleEffect.ShiJian:
		{
			PlayerManager.ins.DaoJuTeach_ShiJian();
			float num = ConstValue.GetBuffData(itemSingleEffect);
			// Rounded half up, as in Buff_DaoJuEffect: 3.5 gives 4.
			int iAddValue = Mathf.FloorToInt(num + 0.5f);
			GameMainBLL.ins.uiRootBLL.ItemAddTime(iAddValue);
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EatItem);
			break;
		}
		case Enum_ItemSingleEffect.ReduceSpeed:
			if (!PlayerManager.ins.playerBuff.bChargeRunning)
			{
				if (iSpeedUpKey != -1)
				{
					TimeCounter.ClearTimeDataAndCallback(iSpeedUpKey);
				}
				BuffReduceSpeed();
			}
			break;

		case Enum_ItemSingleEffect.LowSpeed_InMud:
			ConstTools.LogError("泥泞引用计数 ++ ");
			iCount_LowSpeed_InMud++;
			ConstTools.LogError("泥泞引用计数 = " + iCount_LowSpeed_InMud.ToString());
			BuffLowSpeed_InMud();
			break;
		}
		if ((PlayerManager.ins.BeginBuff != null) && flag)
		{
			PlayerManager.ins.BeginBuff(itemSingleEffect, strSkillIconName);
		}
	}

	 /// <summary>
	 /// Applies JinBiShuangBei or DoubleEnergy with five times the derived duration, e.g. (5 + 1 +
	 /// 0) × 5 = 30 seconds. Other effects change nothing here but still reach the BeginBuff
	 /// notice.
	 /// </summary>
	 public void Buff_DaoJuEffect_Strong(Enum_ItemSingleEffect itemSingleEffect)
	{
		float num = -1f;
		string strSkillIconName = null;
		bool flag = true;
		switch (itemSingleEffect)
		{
		case Enum_ItemSingleEffect.JinBiShuangBei:
			PlayerManager.ins.playerBuff.bDoubleCoin = true;
			num = ConstValue.GetBuffData(itemSingleEffect);
			num += CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_SomeBuffTimeAdd);
			num += SkillManager.StrengthenBuff_BySkill(itemSingleEffect);
			iDoubleCoinKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iDoubleCoinKey, num * 5f, RemoveDoubleCoinEffect);
			DanMu_ListByRight(itemSingleEffect);
			break;

		case Enum_ItemSingleEffect.DoubleEnergy:
			DanMu_ListByRight(itemSingleEffect);
			PlayerManager.ins.playerBuff.bDoubleEnergy = true;
			num = ConstValue.GetBuffData(itemSingleEffect);
			num += CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_SomeBuffTimeAdd);
			num += SkillManager.StrengthenBuff_BySkill(itemSingleEffect);
			iDoubleEnergyKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iDoubleEnergyKey, num * 5f, RemoveDoubleEnergyBuff);
			break;
		}
		if ((PlayerManager.ins.BeginBuff != null) && flag)
		{
			PlayerManager.ins.BeginBuff(itemSingleEffect, strSkillIconName);
		}
	}

	 /// <summary>
	 /// Handles only LowSpeed_InMud: decrements the mud reference count and restores speed when it
	 /// reaches exactly 0; a negative count is logged and leaves the speed unchanged. Other effects
	 /// return without action.
	 /// </summary>
	 public void RemoveBuff(Enum_ItemSingleEffect itemSingleEffect)
	{
		switch (itemSingleEffect)
		{
		case Enum_ItemSingleEffect.LowSpeed_InMud:
			ConstTools.LogError("泥泞引用计数减少");
			iCount_LowSpeed_InMud--;
			ConstTools.LogError("泥泞引用计数 = " + iCount_LowSpeed_InMud.ToString());
			if (iCount_LowSpeed_InMud == 0)
			{
				LowSpeedInMudRestore(null);
			}
			else if (iCount_LowSpeed_InMud < 0)
			{
				ConstTools.LogError("泥泞引用计数低于0，请弄明白这是为啥.");
			}
			return;
		}
	}

	 /// <summary>
	 /// Shows the right-side banner for WuDi, JinBiShuangBei, DoubleEnergy or CiTie. If that buff's
	 /// banner is still active nothing happens; otherwise a new banner goes into the first free
	 /// slot and its field is updated. Any other effect is logged.
	 /// </summary>
	 public void DanMu_ListByRight(Enum_ItemSingleEffect itemSingleEffect)
	{
		Transform transform = null;
		Enum_Effect_DanMu_UI eEffect = Enum_Effect_DanMu_UI.Eff_DanMu_hudun;
		switch (itemSingleEffect)
		{
		case Enum_ItemSingleEffect.WuDi:
			transform = transDanMu_hudun;
			eEffect = Enum_Effect_DanMu_UI.Eff_DanMu_hudun;
			break;

		case Enum_ItemSingleEffect.JinBiShuangBei:
			transform = transDanMu_jinbi;
			eEffect = Enum_Effect_DanMu_UI.Eff_DanMu_jinbi;
			break;

		case Enum_ItemSingleEffect.DoubleEnergy:
			transform = transDanMu_nengliang;
			eEffect = Enum_Effect_DanMu_UI.Eff_DanMu_nengliang;
			break;

		case Enum_ItemSingleEffect.CiTie:
			transform = transDanMu_xifu;
			eEffect = Enum_Effect_DanMu_UI.Eff_DanMu_xifu;
			break;

		default:
			dradevan.Tools.Debug.LogError("严重错误");
			break;
		}
		int danMuRight_Index = GetDanMuRight_Index(transform);
		if (danMuRight_Index != -1)
		{
			transform = GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor(eEffect.ToString(), Vector3.zero, new Vector3(1f, 1f, 1f), UIAnchor.Side.Right);
			// Moved down 50 units per slot index, so slot 2 sits 100 units below slot 0 and up to
			// four banners stack without overlapping.
			transform.localPosition -= (float)(danMuRight_Index * 50) * Vector3.up;
			transDanMuRight4[danMuRight_Index] = transform;
			switch (itemSingleEffect)
			{
			case Enum_ItemSingleEffect.WuDi:
				transDanMu_hudun = transform;
				break;

			case Enum_ItemSingleEffect.JinBiShuangBei:
				transDanMu_jinbi = transform;
				break;

			case Enum_ItemSingleEffect.DoubleEnergy:
				transDanMu_nengliang = transform;
				break;

			case Enum_ItemSingleEffect.CiTie:
				transDanMu_xifu = transform;
				break;

			default:
				dradevan.Tools.Debug.LogError("严重错误");
				break;
			}
		}
	}

	 /// <summary>
	 /// Returns -1 when the buff's own banner is still active, so the same banner is not shown
	 /// twice. Otherwise it returns the first slot that is empty or inactive, or -1 with a log when
	 /// all four are busy.
	 /// </summary>
	 private int GetDanMuRight_Index(Transform trans)
	{
		if ((trans != null) && trans.gameObject.activeSelf)
		{
			return -1;
		}
		for (int i = 0; i < transDanMuRight4.Length; i++)
		{
			if ((null == transDanMuRight4[i]) || !transDanMuRight4[i].gameObject.activeSelf)
			{
				return i;
			}
		}
		dradevan.Tools.Debug.LogError("严重错误");
		return -1;
	}

	 /// <summary>
	 /// Switches the shield visual. The current effect is returned to the pool first, so Start and
	 /// End swap visuals without stacking. None also cancels the pending end-phase timer and clears
	 /// bHudun; End keeps bHudun set during the closing phase.
	 /// </summary>
	 private void PlayerWuDi(Enum_PlayerWuDiState state)
	{
		DestroyPoolItem(EffectManager.strPoolName, ref transEffectWuDi);
		switch (state)
		{
		case Enum_PlayerWuDiState.None:
			if (iWuDiFirstEffectKey != -1)
			{
				TimeCounter.ClearTimeData(iWuDiFirstEffectKey);
				iWuDiFirstEffectKey = -1;
			}
			PlayerManager.ins.playerBuff.bHudun = false;
			break;

		case Enum_PlayerWuDiState.Start:
		{
			PlayerManager.ins.playerBuff.bHudun = true;
			transEffectWuDi = EffectManager.LoadEffect("Eff_Role_Defense", PlayerManager.ins.transform);
			transEffectWuDi.localPosition = Vector3.zero;
			transEffectWuDi.localRotation = Quaternion.identity;
			transEffectWuDi.localScale = Vector3.one;
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_HuDun);
			break;
		}
		case Enum_PlayerWuDiState.End:
			PlayerManager.ins.playerBuff.bHudun = true;
			transEffectWuDi = EffectManager.LoadEffect("Eff_Role_Defense_end", PlayerManager.ins.transform);
			transEffectWuDi.localPosition = Vector3.zero;
			transEffectWuDi.localRotation = Quaternion.identity;
			transEffectWuDi.localScale = Vector3.one;
			break;
		}
	}

	 /// <summary>
	 /// Returns trans to the named pool and, through ref, nulls the caller's field so a later call
	 /// on the same field does nothing.
	 /// </summary>
	 private void DestroyPoolItem(string poolName, ref Transform trans)
	{
		if (trans != null)
		{
			ObjectManager.Destroy(poolName, trans);
			trans = null;
		}
	}

	 /// <summary>
	 /// Stuns the player: input is fully reversed for fTimeBeStunned seconds, after which
	 /// StunnedRestore sets input back to Normal and removes the stun effect.
	 /// </summary>
	 public void BeStunned()
	{
		PlayerManager.ins.playerBuff.bStunned = true;
		float continueTime_ = fTimeBeStunned;
		PlayerManager.ins.TranslateInput(Enum_PlayerInputTranslateType.AllReverse);
		iStunnedKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iStunnedKey, continueTime_, StunnedRestore);
		transStunnedEffect = EffectManager.LoadEffect("Eff_Role_xuanyun", PlayerManager.ins.transform, Vector3.zero, Quaternion.identity);
		SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_XuanYun);
		if (PlayerManager.ins.BeginBuff != null)
		{
			PlayerManager.ins.BeginBuff(Enum_ItemSingleEffect.XuanYun, null);
		}
	}

	 public void StunnedRestore(List<object> nothing)
	{
		PlayerManager.ins.playerBuff.bStunned = false;
		PlayerManager.ins.TranslateInput(Enum_PlayerInputTranslateType.Normal);
		if (transStunnedEffect != null)
		{
			ObjectManager.Destroy(EffectManager.strPoolName, transStunnedEffect, PlayerManager.ins.transform);
			transStunnedEffect = null;
		}
		iStunnedKey = -1;
	}

	 /// <summary>
	 /// Starts the shield and two timers: RemoveWuDiBuff at the full duration and ChangeWuDiState
	 /// fItemWuDiEndTime earlier. With time 5 and end time 1 the end visual comes at 4 s and the
	 /// shield ends at 5 s; with time 0.5 the difference is negative and clamps to 0.
	 /// </summary>
	 private void SetStateWuDi(float time)
	{
		PlayerWuDi(Enum_PlayerWuDiState.Start);
		float num = time - fItemWuDiEndTime;
		num = ((num < 0.00001f) ? 0f : num);
		iWuDiKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iWuDiKey, time, RemoveWuDiBuff);
		iWuDiFirstEffectKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iWuDiFirstEffectKey, num, ChangeWuDiState);
	}

	 /// <summary>
	 /// Timer callback that moves the shield into its End visual; bHudun stays set until
	 /// RemoveWuDiBuff.
	 /// </summary>
	 private void ChangeWuDiState(List<object> list)
	{
		float num = Mathf.Min(fItemWuDiTime, fItemWuDiEndTime);
		PlayerWuDi(Enum_PlayerWuDiState.End);
	}

	 /// <summary>
	 /// Sets the speed-up flag and speed state, loads the shared SpeedUp effect if none exists, and
	 /// times RestoreSpeed.
	 /// </summary>
	 private void SetStateSpeedUp(float time)
	{
		PlayerManager.ins.playerBuff.bSpeedUp = true;
		PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.speedUp);
		if (transEffectSpeedUp == null)
		{
			Transform transform = EffectManager.LoadEffect("SpeedUp", PlayerManager.ins.transform);
			if (transform)
			{
				transEffectSpeedUp = transform;
				transEffectSpeedUp.localPosition = Vector3.zero;
				transEffectSpeedUp.localScale = Vector3.one;
				transEffectSpeedUp.localRotation = Quaternion.identity;
			}
		}
		iSpeedUpKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iSpeedUpKey, time, RestoreSpeed);
		SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_SpeedUp);
	}

	 /// <summary>
	 /// Like SetStateSpeedUp but flagged as skill buff and timed by fSkillBuff_Continous; when the
	 /// player is sprinting, AnimatorSprint is called again after the flag changes.
	 /// </summary>
	 private void SetStateSkillBuff()
	{
		PlayerManager.ins.playerBuff.bSkillBuff = true;
		PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.speedUp);
		if (transEffectSpeedUp == null)
		{
			Transform transform = EffectManager.LoadEffect("SpeedUp", PlayerManager.ins.transform);
			if (transform)
			{
				transEffectSpeedUp = transform;
				transEffectSpeedUp.localPosition = Vector3.zero;
				transEffectSpeedUp.localScale = Vector3.one;
				transEffectSpeedUp.localRotation = Quaternion.identity;
			}
		}
		iSkillBuffKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iSkillBuffKey, fSkillBuff_Continous, RestoreNoSkill);
		if (PlayerManager.ins.eMoveState == Enum_PlayerMoveState.sprint)
		{
			PlayerManager.ins.AnimatorSprint();
		}
		SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_SpeedUp);
	}

	 /// <summary>
	 /// Starts the power-up. The fade phase begins fGradually_PowerUp seconds before the end if
	 /// time leaves more than 0.1 s beyond that lead. With time 5 and lead 0.6 the fade is
	 /// scheduled at 4.4 s; with time 0.6 the check 0.6 &lt; 0.5 fails and the fade starts
	 /// immediately.
	 /// </summary>
	 private void SetStatePowerUp(float time)
	{
		PlayerManager.ins.playerBuff.bPowerUp = true;
		PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.powerUp);
		if (transEffectPowerUp == null)
		{
			Transform transform = EffectManager.LoadEffect("Eff_Role_GodSpeedUp", PlayerManager.ins.transform, Vector3.zero, Quaternion.identity);
			transEffectPowerUp = transform;
		}
		// The key is stored so PauseAllCounter is not involved but ClearBuffs can still clear this
		// timer.
		iPowerUpKey = TimeCounter.AddTimeData(iPowerUpKey, time, RemovePowerUpBuff, null);
		if (PlayerManager.ins.BeginBuff != null)
		{
			PlayerManager.ins.BeginBuff(Enum_ItemSingleEffect.PowerUp, null);
		}
		if (fGradually_PowerUp < time - 0.1f)
		{
			TimeCounter.AddTimeData(time - fGradually_PowerUp, PowerUpEndGradually, null);
		}
		else
		{
			PowerUpEndGradually(null);
		}
	}

	/// <summary>
	/// Replaces the power-up effect with its end effect, sets bGradually and switches to the
	/// speedDowning state; RemovePowerUpBuff later clears both flags and the effect.
	/// </summary>
	private void PowerUpEndGradually(List<object> nothing)
	{
		if (this == null)
		{
			dradevan.Tools.Debug.LogError("this == null，请通知程序员");
		}
		if (transEffectPowerUp != null)
		{
			DestroyPoolItem(EffectManager.strPoolName, ref transEffectPowerUp);
		}
		transEffectPowerUp = EffectManager.LoadEffect("HeroWuDi_End", PlayerManager.ins.transform, Vector3.zero, Quaternion.identity);
		PlayerManager.ins.playerBuff.bGradually = true;
		fGraduallySpeed = fPowerSpeed;
		PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.speedDowning);
	}

	 private void RemovePowerUpBuff(List<object> nothing)
	{
		if (this == null)
		{
			dradevan.Tools.Debug.LogError("this == null，请通知程序员");
		}
		PlayerManager.ins.playerBuff.bPowerUp = false;
		PlayerManager.ins.playerBuff.bGradually = false;
		DestroyPoolItem(EffectManager.strPoolName, ref transEffectPowerUp);
		PlayerManager.ins.RecoverPlayerSpeed();
	}

	/// <summary>
	/// Timer callback for speed-up. The shared SpeedUp effect is destroyed only when no skill buff
	/// still uses it.
	/// </summary>
	public void RestoreSpeed(List<object> listParam)
	{
		PlayerManager.ins.playerBuff.bSpeedUp = false;
		PlayerManager.ins.RecoverPlayerSpeed();
		if (transEffectSpeedUp && !PlayerManager.ins.playerBuff.bSkillBuff)
		{
			ObjectManager.Destroy(EffectManager.strPoolName, transEffectSpeedUp, 0f, true);
			transEffectSpeedUp = null;
		}
		iSpeedUpKey = -1;
	}

	 /// <summary>
	 /// Timer callback for the skill buff; keeps the shared effect while a speed-up is active. When
	 /// armor is present and the UI skill counter has reached 0, anger counting restarts and the
	 /// counter is refilled to iNum_SkillCount.
	 /// </summary>
	 public void RestoreNoSkill(List<object> nothing)
	{
		PlayerManager.ins.playerBuff.bSkillBuff = false;
		PlayerManager.ins.RecoverPlayerSpeed();
		if (transEffectSpeedUp && !PlayerManager.ins.playerBuff.bSpeedUp)
		{
			ObjectManager.Destroy(EffectManager.strPoolName, transEffectSpeedUp, 0f, true);
			transEffectSpeedUp = null;
		}
		if (PlayerManager.ins.eMoveState == Enum_PlayerMoveState.sprint)
		{
			PlayerManager.ins.AnimatorSprint();
		}
		iSkillBuffKey = -1;
		if (PlayerManager.ins.armor && (GameMainBLL.ins.uiRootBLL.iNum_SkillCountCur == 0))
		{
			PlayerManager.ins.StartCountAnger();
			GameMainBLL.ins.uiRootBLL.iNum_SkillCountCur = GameMainBLL.ins.uiRootBLL.iNum_SkillCount;
		}
	}

	 private void RemoveDoubleEnergyBuff(List<object> listParam)
	{
		PlayerManager.ins.playerBuff.bDoubleEnergy = false;
		iDoubleEnergyKey = -1;
	}

	 private void RemoveWuDiBuff(List<object> listParam)
	{
		PlayerWuDi(Enum_PlayerWuDiState.None);
		iWuDiKey = -1;
	}

	 /// <summary>
	 /// Loads the attraction effect once; CiTie and charge running share it, so a second caller
	 /// finds it present and returns.
	 /// </summary>
	 private void AddCiTieEffect_Xifu()
	{
		if (transEffectCiTie != null)
		{
			return;
		}
		Transform transform = EffectManager.LoadEffect("CiTieEffect", PlayerManager.ins.transform);
		if (transform != null)
		{
			transEffectCiTie = transform;
			transEffectCiTie.localPosition = Vector3.zero;
			transEffectCiTie.localScale = Vector3.one;
			transEffectCiTie.localRotation = Quaternion.identity;
		}
	}

	 /// <summary>
	 /// Keeps the shared effect while either CiTie or charge running is still flagged, except when
	 /// the player is dead, where it is removed regardless of the flags.
	 /// </summary>
	 private void RemoveCiTieEffect_Xifu()
	{
		if (!PlayerManager.ins.dead)
		{
			if (PlayerManager.ins.playerBuff.bCiTie || PlayerManager.ins.playerBuff.bChargeRunning)
			{
				return;
			}
		}
		if (transEffectCiTie != null)
		{
			ObjectManager.Destroy(EffectManager.strPoolName, transEffectCiTie, PlayerManager.ins.transform);
			transEffectCiTie = null;
		}
	}

	 private void RemoveDoubleCoinEffect(List<object> listParam)
	{
		PlayerManager.ins.playerBuff.bDoubleCoin = false;
		iDoubleCoinKey = -1;
	}

	 /// <summary>
	 /// The flag is cleared before RemoveCiTieEffect_Xifu so that call sees CiTie as ended.
	 /// </summary>
	 private void RemoveCiTieEffect(List<object> listParam)
	{
		PlayerManager.ins.playerBuff.bCiTie = false;
		RemoveCiTieEffect_Xifu();
		if (transCiTieEffect != null)
		{
			ObjectManager.Destroy(EffectManager.strPoolName, transCiTieEffect, PlayerManager.ins.transform);
			transCiTieEffect = null;
		}
		iCiTieKey = -1;
	}

	 /// <summary>
	 /// bChargeRunning is cleared first so RemoveCiTieEffect_Xifu can drop the shared effect unless
	 /// CiTie is still active.
	 /// </summary>
	 private void RemoveChargeRunningEffect(List<object> listParam)
	{
		PlayerManager.ins.playerBuff.bChargeRunning = false;
		RemoveCiTieEffect_Xifu();
		PlayerManager.ins.RecoverPlayerSpeed();
		if (transEffectChargeRunning != null)
		{
			ObjectManager.Destroy(EffectManager.strPoolName, transEffectChargeRunning, PlayerManager.ins.transform);
			transEffectChargeRunning = null;
			if (!PlayerManager.ins.playerBuff.bCiTie)
			{
				transCiTieEffect = null;
			}
		}
		// Effect_XingYunShouHu runs only when no QTE is in progress.
		if (!PlayerManager.ins.bQTE_Process)
		{
			PlayerManager.ins.Effect_XingYunShouHu();
		}
		iChargeRunningKey = -1;
	}

	 /// <summary>
	 /// Picks the start-of-run icon by distance and sets the charge time to distance over
	 /// fSpeedChargerunning, then applies ChargeRunning. 100 gives KaiJu100; 150 and 250 give
	 /// KaiJu200; 300 gives KaiJu500 and 300 / 32 = 9.375 seconds.
	 /// </summary>
	 public void ChargeRunning_StartGame(float fMeter)
	{
		if (fMeter < 150f)
		{
			strChargeRunningIcon = "KaiJu100";
		}
		else if (fMeter <= 250f)
		{
			strChargeRunningIcon = "KaiJu200";
		}
		else
		{
			strChargeRunningIcon = "KaiJu500";
		}
		fTime_ChargeRunning = fMeter / fSpeedChargerunning;
		Buff_DaoJuEffect(Enum_ItemSingleEffect.ChargeRunning);
	}

	 private void StartSolidWater()
	{
		PlayerManager.ins.SolidWater(null);
	}

	/// <summary>
	/// Starts a timed slow-down of fTimeReduceSpeed seconds in the lowSpeed_InMud speed state and
	/// shows the centered banner; ReduceSpeedRestore undoes the flag and speed.
	/// </summary>
	public void BuffReduceSpeed()
	{
		PlayerManager.ins.playerBuff.bReduceSpeed = true;
		float continueTime_ = fTimeReduceSpeed;
		iReduceSpeedKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iReduceSpeedKey, continueTime_, ReduceSpeedRestore);
		PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.lowSpeed_InMud);

		GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor(Enum_Effect_DanMu_UI.Eff_DanMu_Center_jiansu.ToString(), new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), UIAnchor.Side.Center);

		if (PlayerManager.ins.BeginBuff != null)
		{
			PlayerManager.ins.BeginBuff(Enum_ItemSingleEffect.ReduceSpeed, null);
		}
	}

	public void ReduceSpeedRestore(List<object> nothing)
	{
		PlayerManager.ins.playerBuff.bReduceSpeed = false;
		PlayerManager.ins.RecoverPlayerSpeed();
		if (transReduceSpeedEffect != null)
		{
			ObjectManager.Destroy(EffectManager.strPoolName, transReduceSpeedEffect, PlayerManager.ins.transform);
			transReduceSpeedEffect = null;
		}
		iReduceSpeedKey = -1;
	}

	/// <summary>
	/// Cancels a running slow-down through TimeCounter and leaves the key at -1 in every case.
	/// </summary>
	public void StopReduceSpeed()
	{
		if (iReduceSpeedKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iReduceSpeedKey);
		}
		iReduceSpeedKey = -1;
	}

	/// <summary>
	/// Applies the mud slow-down; during a charge run the speed state is left alone, while the
	/// flag, timer and banner still apply.
	/// </summary>
	public void BuffLowSpeed_InMud()
	{
		PlayerManager.ins.playerBuff.bLowSpeedInMud = true;
		float continueTime_ = fTimeLowSpeed;

		iLowSpeedInMudKey = TimeCounter.SetTimeWhenGreaterThanReleaseTime(iLowSpeedInMudKey, continueTime_, LowSpeedInMudRestore);
		if (!PlayerManager.ins.playerBuff.bChargeRunning)
		{
			PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.lowSpeed_InMud);
		}
		GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor(Enum_Effect_DanMu_UI.Eff_DanMu_Center_jiansu.ToString(), new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), UIAnchor.Side.Center);
		if (PlayerManager.ins.BeginBuff != null)
		{
			PlayerManager.ins.BeginBuff(Enum_ItemSingleEffect.LowSpeed_InMud, null);
		}
	}

	/// <summary>
	/// Called by the mud timer or by RemoveBuff when the count reaches 0; it does not change
	/// iCount_LowSpeed_InMud.
	/// </summary>
	public void LowSpeedInMudRestore(List<object> nothing)
	{
		PlayerManager.ins.playerBuff.bLowSpeedInMud = false;
		PlayerManager.ins.RecoverPlayerSpeed();
		if (transLowSpeedInMudEffect != null)
		{
			transLowSpeedInMudEffect = null;
		}
		iLowSpeedInMudKey = -1;
	}

	 /// <summary>
	 /// Resets the buff flags, clears every held timer, then sets all keys to -1 and asks the UI
	 /// root to clear its buff display when GameMainBLL and its UI root exist. The WuDi end-phase
	 /// timer uses ClearTimeData, as in PlayerWuDi(None).
	 /// </summary>
	 public void ClearBuffs()
	{
		PlayerManager.ins.playerBuff.bHudun = false;
		PlayerManager.ins.playerBuff.bDoubleEnergy = false;
		PlayerManager.ins.playerBuff.bSpeedUp = false;
		PlayerManager.ins.playerBuff.bCiTie = false;
		PlayerManager.ins.playerBuff.bImmunity_tmp = false;
		PlayerManager.ins.playerBuff.bImmunity_revive = false;
		PlayerManager.ins.playerBuff.bPowerUp = false;
		PlayerManager.ins.playerBuff.bGradually = false;
		PlayerManager.ins.playerBuff.bSkillBuff = false;
		PlayerManager.ins.playerBuff.bChargeRunning = false;
		PlayerManager.ins.playerBuff.bStunned = false;
		PlayerManager.ins.playerBuff.bReduceSpeed = false;
		if (iCiTieKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iCiTieKey);
		}
		if (iSpeedUpKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iSpeedUpKey);
		}
		if (iWuDiKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iWuDiKey);
		}
		if (iWuDiFirstEffectKey != -1)
		{
			TimeCounter.ClearTimeData(iWuDiFirstEffectKey);
		}
		if (iDoubleEnergyKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iDoubleEnergyKey);
		}
		if (iPowerUpKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iPowerUpKey);
		}
		if (iSkillBuffKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iSkillBuffKey);
		}
		if (iChargeRunningKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iChargeRunningKey);
		}
		if (iImReviveKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iImReviveKey);
		}
		if (iStunnedKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iStunnedKey);
		}
		if (iReduceSpeedKey != -1)
		{
			TimeCounter.ClearTimeDataAndCallback(iReduceSpeedKey);
		}
		iCiTieKey = -1;
		iSpeedUpKey = -1;
		iWuDiKey = -1;
		iWuDiFirstEffectKey = -1;
		iDoubleEnergyKey = -1;
		iPowerUpKey = -1;
		iSkillBuffKey = -1;
		iChargeRunningKey = -1;
		iImReviveKey = -1;
		iStunnedKey = -1;
		iReduceSpeedKey = -1;
		if ((GameMainBLL.ins != null) && (GameMainBLL.ins.uiRootBLL != null))
		{
			GameMainBLL.ins.uiRootBLL.ClearBuffs();
		}
	}

	 /// <summary>
	 /// Pauses the timers of seven buffs: speed-up, double energy, WuDi, CiTie, skill buff, charge
	 /// running and stun; ResumeAllCounter resumes the same seven.
	 /// </summary>
	 public void PauseAllCounter()
	{
		if (iSpeedUpKey != -1)
		{
			TimeCounter.PauseTimeData(iSpeedUpKey);
		}
		if (iDoubleEnergyKey != -1)
		{
			TimeCounter.PauseTimeData(iDoubleEnergyKey);
		}
		if (iWuDiKey != -1)
		{
			TimeCounter.PauseTimeData(iWuDiKey);
		}
		if (iCiTieKey != -1)
		{
			TimeCounter.PauseTimeData(iCiTieKey);
		}
		if (iSkillBuffKey != -1)
		{
			TimeCounter.PauseTimeData(iSkillBuffKey);
		}
		if (iChargeRunningKey != -1)
		{
			TimeCounter.PauseTimeData(iChargeRunningKey);
		}
		if (iStunnedKey != -1)
		{
			TimeCounter.PauseTimeData(iStunnedKey);
		}
	}

	 public void ResumeAllCounter()
	{
		if (iSpeedUpKey != -1)
		{
			TimeCounter.ResumeTimeData(iSpeedUpKey);
		}
		if (iDoubleEnergyKey != -1)
		{
			TimeCounter.ResumeTimeData(iDoubleEnergyKey);
		}
		if (iWuDiKey != -1)
		{
			TimeCounter.ResumeTimeData(iWuDiKey);
		}
		if (iCiTieKey != -1)
		{
			TimeCounter.ResumeTimeData(iCiTieKey);
		}
		if (iSkillBuffKey != -1)
		{
			TimeCounter.ResumeTimeData(iSkillBuffKey);
		}
		if (iChargeRunningKey != -1)
		{
			TimeCounter.ResumeTimeData(iChargeRunningKey);
		}
		if (iStunnedKey != -1)
		{
			TimeCounter.ResumeTimeData(iStunnedKey);
		}
	}

	 /// <summary>
	 /// Maps the four buff items to their effects; any other item is logged and yields None.
	 /// </summary>
	 public Enum_ItemSingleEffect GetBuff_FromItem(Enum_ItemID idItem)
	{
		switch (idItem)
		{
		case Enum_ItemID.CiTie:
			return Enum_ItemSingleEffect.CiTie;

		case Enum_ItemID.WuDi:
			return Enum_ItemSingleEffect.WuDi;

		case Enum_ItemID.DoubleEnergy:
			return Enum_ItemSingleEffect.DoubleEnergy;

		case Enum_ItemID.JinBiShuangBei:
			return Enum_ItemSingleEffect.JinBiShuangBei;

		default:
			ConstTools.LogError("严重错误");
			return Enum_ItemSingleEffect.None;
		}
	}
}

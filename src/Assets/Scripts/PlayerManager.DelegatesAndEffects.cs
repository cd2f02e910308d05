/*
 * Player-side effects: the victory pose, timeout death, outline shader swaps, the revive-immunity
 * flicker, the xingyun effect, a one-time gesture tutorial and a repeating ground refresh during
 * charge running. Several methods share the `materials` list: ChangeMatShader swaps their shaders,
 * UpdateMeterial fades their `_Alpha` while `bFlicking` is set, and RemoveImmunityRevive resets it
 * to 1. The flicker is tied to a timer whose key is stored in `BuffManager.ins.iImReviveKey`.
 * ActiveImmunityRevive must store that key before UpdateMeterial reads it; while flickering, a key
 * of -1 makes UpdateMeterial end the flicker and log an error. Delayed work goes through
 * TimeCounter callbacks that take a `List<object>` argument.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Road;
using dradevan.Tools;
using System.Collections.Generic;

public partial class PlayerManager : MonoBehaviour
{
    #region 委托定义
    public delegate bool CommonBoolCallback();
    public delegate void CommandFunc();
    public delegate void GameOver(bool isWin);
    public delegate void RoleLost();
    public delegate void funcBeginBuff(Enum_ItemSingleEffect eBuff, string iconName);
    public delegate void ShowCombat_delegate(int iCombatNum, bool bMaxCombat);
    public delegate void NumberChange(int current, int max, int delta);
    public delegate void FloatChange(float current, float max, int delta);
    public delegate void AngerChange(float num, float delta, bool showInfo, bool changeDirect);
    public delegate void HeroEquipArmor(bool bArmor);
    #endregion

    private enum Enum_JumpSection
    {
        eSection1,
        eSection2,
        eSection3,
        eSection4,
        eNone,
    }

    /// <summary>
    /// Freezes movement, records win data, calls `playerView.Revive(true)` to return every in-view
    /// node, stops the camera and plays VictoryShow. The 10 second timer then calls VictoryShowEnd
    /// through VictoryShowCheck. The animator's VictoryShowEnd event also leads to
    /// PlayerManager.VictoryShowEnd.
    /// </summary>
    public void NSNSShowWin()
    {
        ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove);
		SetCollectDataAfterWin();
        isWin = true;
        playerView.Revive(true);
		StopCamera();
		bRealWin = false;
        eAnimatorState = Enum_PlayerAnimatorState.VictoryShow;
        playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        TimeCounter.AddTimeData(10f, VictoryShowCheck, null, false);
    }

    public void VictoryShowCheck(List<object> nothing)
    {
        // Unity overloads `==` on destroyed objects, so a timer firing after this component is
        // destroyed does nothing.
        if (this != null)
        {
            VictoryShowEnd();
        }
    }

    /// <summary>
    /// `bTimeLimited` is true only while DecomposeRole and DoDead run, so code reached from them
    /// can tell a timeout from other deaths; it is cleared before returning.
    /// </summary>
    public void TimeLimited()
    {
        enumDeadReason = Enum_DeadReason.TimeOut;
        bTimeLimited = true;
        DecomposeRole();
        DoDead();
        eAnimatorState = Enum_PlayerAnimatorState.fail;
        playerAnimator.SetInteger("iAnimatorState", (int)eAnimatorState);
        bTimeLimited = false;
    }

    private void SetPlayerBorder(bool bBorder)
    {
        // Quality levels below 1 keep the current shaders; a missing GameMainBLL does the same.
        if ((int)GodBLL.quality < 1)
        {
            return;
        }
		if (GameMainBLL.ins == null)
		{
			return;
		}
        if (bBorder)
        {
            ChangeMatShader(GameMainBLL.ins.shaderBase);
        }
        else
        {
			ChangeMatShader(GameMainBLL.ins.shaderBorder);
        }
    }

    public void KeepRoleSafe()
    {
        playerView.ActionAfterDead(false);
        currentRoadNode.ShowHideWuDiGround(true);
        currentRoadNode.ShowNextRoadWuDiGround();
    }

    private void ReLoadFlashControllerScrip()
    {
    }

    /// <summary>
    /// `renderer.material` gives each renderer its own material instance, so only this player's
    /// renderers change. For the Dabai form, each swap also writes a red rim colour, rim power 0.2
    /// and intensity 0.79 onto the new shader.
    /// </summary>
    public void ChangeMatShader(Shader shader)
    {
        foreach (var mat in materials)
        {
			mat.renderer.material.shader = null;
            mat.renderer.material.shader = shader;
			//形态给边框单独设置颜色
			if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.Dabai)
			{
				mat.renderer.material.SetColor("_RimColor", new Color(1.0f, 0.0f, 0.0f, 1.0f));
				mat.renderer.material.SetFloat("_RimPower", 0.2f);
				mat.renderer.material.SetFloat("_Intensity", 0.79f);
			}
        }
    }

	/// <summary>
	/// While flickering, alpha is |cos(t mod 0.5 / 0.5 · π)|, where t is the time taken on the
	/// immunity timer. It falls from 1 to 0 and back every 0.5 s. Example: t = 1.125 gives 0.125,
	/// then cos(π/4) ≈ 0.71; t = 0.25 gives 0.
	/// </summary>
	private void UpdateMeterial()
	{
		if(bFlicking)
		{
            // -1 means no immunity timer exists, so the flicker state is reset rather than read
            // from an invalid key.
            if (BuffManager.ins.iImReviveKey == -1)
            {
				RemoveImmunityRevive(null);
                dradevan.Tools.Debug.LogError("严重错误");
                return;
            }
			float timeTaken =  TimeCounter.GetTakenTime(BuffManager.ins.iImReviveKey);
			float time = timeTaken % 0.5f;

			float value = Mathf.Cos(time / 0.5f * Mathf.PI);
			value = Mathf.Abs(value);

            foreach (GameObject go in materials)
            {
                go.renderer.material.SetFloat("_Alpha", value);
            }
		}
	}

    private void ActiveImmunityRevive()
    {
		bFlicking = true;
		playerBuff.bImmunity_revive = true;
		// The current key is passed in and the returned key is stored; after 2.5 s the timer calls
		// RemoveImmunityRevive.
		BuffManager.ins.iImReviveKey = TimeCounter.SetTimeData(BuffManager.ins.iImReviveKey, 2.5f, RemoveImmunityRevive, null, true);
    }

    private void RemoveImmunityRevive(List<object> listParam)
    {
		bFlicking = false;
        playerBuff.bImmunity_revive = false;
        // Setting the key to -1 tells UpdateMeterial that no timer exists.
        BuffManager.ins.iImReviveKey = -1;	//改为不计时

        foreach (GameObject go in materials)
        {
            go.renderer.material.SetFloat("_Alpha", 1.0f);
        }
    }

    private void ActiveSkillSpecial()
    {
    }

    private void ActiveChongkeSpecial()
    {
    }

    public void TranslateInput(Enum_PlayerInputTranslateType eTrans)
    {
		eInputTrans = eTrans;
    }

	public void BeginGesture()
	{
		SetPlayerInput(false);
	}

	public void EndGesture()
	{
		SetPlayerInput(true);
	}

	public Transform GetGuadian_Heart()
	{
		// Logs an error when the attach point chain is broken.
		if (playerAnimator == null || playerAnimator.myBody == null || playerAnimator.myBody.transGuadian_Heart == null)
		{
			ConstTools.LogError("一定是挂点没有链接到身体上");
		}
		return playerAnimator.myBody.transGuadian_Heart;
	}

    #region 天赋常量
	/// <summary>
	/// Shows the persistent xingyun effect while the stored Revive_2 count plus the temporary
	/// shouhu count is above 0. Example: 0 + 1 keeps it shown, and 0 + 0 hides it. The effect is
	/// loaded only when `transXingyunEffect` is null, so repeated calls do not stack copies. The
	/// count is redrawn on both branches, but not in endless mode, which returns first.
	/// </summary>
	public void InitXingyun_Always()
    {
		//欢乐无尽模式没有星云buff
		if(ConstValue.attrStageMode == Enum_StageMode.欢乐无尽)
		{
			return;
		}
		
        int iTotalNum = GodBLL.publicData.GetItemNum(Enum_ItemID.Revive_2);
        if (iTotalNum + GameMainBLL.ins.uiRootBLL.iNum_temp_shouhu > 0)
        {
			if (transXingyunEffect == null)
			{
                transXingyunEffect = EffectManager.LoadEffect("Eff_Role_xingyun", transform);
				transXingyunEffect.localPosition = Vector3.zero;
			}
        }
        else
        {
			HideXingyun_Always();
        }

        GameMainBLL.ins.uiRootBLL.Draw_ShouHu_Num();
    }
	
    /// <summary>
    /// 读取动态显示的星云
    /// </summary>
    private void LoadXingyun_Short()
    {
		// The loaded instance is not stored, so HideXingyun_Always does not remove it.
		Transform trans = EffectManager.LoadEffect("Eff_Role_xingyun_1", transform);
		trans.localPosition = Vector3.zero;
    }

	private void HideXingyun_Always()
    {
		if (transXingyunEffect != null)
		{
            Destroy(transXingyunEffect.gameObject);
			transXingyunEffect = null;
		}
    }
    #endregion

    #region 教学-游戏内订制
	/// <summary>
	/// Opens the time-item gesture tutorial once, and only in gesture mode. Writing the key
	/// beforehand makes the HasKey check skip every later call, whatever value is stored.
	/// </summary>
	public void DaoJuTeach_ShiJian()
	{
		if (ConstValue.attrStageMode != Enum_StageMode.手势模式)
		{
			return;
		}
        if (PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyTeach_Gesture_ShiJian.ToString()))
		{
			return;
		}
		ConstTools.SetPlayerPrefsState(Enum_PlayerPrefsKey.KeyTeach_Gesture_ShiJian.ToString(), 0);
		GameMainBLL.ins.LoadTeachDialog(Enum_TeachDialogType.GestureShiJian);
	}
    #endregion

    /// <summary>
    /// Reschedules itself every 0.5 s and refreshes the current and next invincible ground while
    /// charge running lasts. Once `bChargeRunning` is false, no further call is scheduled and the
    /// loop ends.
    /// </summary>
    public void SolidWater(List<object> nothing)
    {
        if (playerBuff.bChargeRunning)//目前集气的情况下需要去掉五级地板，不集气的情况下没有五级地板
        {
            TimeCounter.AddTimeData(0.5f, SolidWater, null, true);
            currentRoadNode.ShowHideWuDiGround(true);
            currentRoadNode.ShowNextRoadWuDiGround();
        }
    }
}

/*
 * Applies the two skills of the current NSNS form, read from role attributes Skill_ID_1 and
 * Skill_ID_2, at three points: run-start buffs, game-init counters, and a bonus added to item
 * effects. Each public entry reads both IDs, skips empty strings, parses the rest with int.Parse
 * and dispatches to a private switch. IDs with no case are ignored. Every effect's strength comes
 * from GetSkillCoefficient, which scales a base value by the chongke level.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using dradevan.Road;

/// <summary>
/// 特殊改变技能
/// </summary>
public static class SkillManager
{
	public static void ActiveSkillSpecial()
	{
		string strSkill = "";
		strSkill = GodBLL.publicData.GetRoleAttr(GodBLL.formType_NSNS, PublicData.Enum_RoleAttrIndex.Skill_ID_1, 0);
		if (!string.IsNullOrEmpty(strSkill))
		{
			ActiveSkillSpecial(int.Parse(strSkill));
		}

		strSkill = GodBLL.publicData.GetRoleAttr(GodBLL.formType_NSNS, PublicData.Enum_RoleAttrIndex.Skill_ID_2, 0);
		if (!string.IsNullOrEmpty(strSkill))
		{
			ActiveSkillSpecial(int.Parse(strSkill));
		}
	}

	public static void ActiveSpecial_RoleRun()
	{

	}

	public static void SetSpecial_InitGame()
	{
		string strSkill = "";
		strSkill = GodBLL.publicData.GetRoleAttr(GodBLL.formType_NSNS, PublicData.Enum_RoleAttrIndex.Skill_ID_1, 0);
		if (!string.IsNullOrEmpty(strSkill))
		{
			SetSpecial_InitGame(int.Parse(strSkill));
		}

		strSkill = GodBLL.publicData.GetRoleAttr(GodBLL.formType_NSNS, PublicData.Enum_RoleAttrIndex.Skill_ID_2, 0);
		if (!string.IsNullOrEmpty(strSkill))
		{
			SetSpecial_InitGame(int.Parse(strSkill));
		}
	}

	/// <summary>
	/// 技能影响道具效果
	/// </summary>
	/// <returns></returns>
	public static float StrengthenBuff_BySkill(Enum_ItemSingleEffect itemSingleEffect)
	{
		float fNum = 0f;
		string strSkill = "";
		strSkill = GodBLL.publicData.GetRoleAttr(GodBLL.formType_NSNS, PublicData.Enum_RoleAttrIndex.Skill_ID_1, 0);
		if (!string.IsNullOrEmpty(strSkill))
		{
			fNum += StrengthenBuff_BySkill(int.Parse(strSkill), itemSingleEffect);
		}

		strSkill = GodBLL.publicData.GetRoleAttr(GodBLL.formType_NSNS, PublicData.Enum_RoleAttrIndex.Skill_ID_2, 0);
		if (!string.IsNullOrEmpty(strSkill))
		{
			fNum += StrengthenBuff_BySkill(int.Parse(strSkill), itemSingleEffect);
		}

		return fNum;
	}

	#region 私有方法
	private static void ActiveSkillSpecial(int iSkillID)
	{
		int iSkillCoefficient = GetSkillCoefficient(iSkillID);
		// Buff duration is the coefficient plus the common buff-time bonus; for example, 5 + 2
		// gives a 7 duration.
		float fBuffTime = iSkillCoefficient;
		fBuffTime += CommonPropertyManager.GetAddedCommonProperty(Enum_CommonProperty.eCommon_SomeBuffTimeAdd);

		switch (iSkillID)
		{
			case 101://钢王硬甲
				BuffManager.ins.Buff_DaoJuEffect_(Enum_ItemSingleEffect.CiTie, fBuffTime);
				break;
			case 301://集力充沛
				BuffManager.ins.Buff_DaoJuEffect_(Enum_ItemSingleEffect.JinBiShuangBei, fBuffTime);
				break;
			case 401://神佑不灭
				BuffManager.ins.Buff_DaoJuEffect_(Enum_ItemSingleEffect.WuDi, fBuffTime);
				break;
			case 701://炸弹延期
				// Bomb delay ignores `fBuffTime` and instead adds the common clock-time bonus,
				// truncated to int, to the coefficient.
				iSkillCoefficient += (int)CommonPropertyManager.GetAddedCommonProperty(Enum_CommonProperty.eCommon_ClockTime);
				GameMainBLL.ins.uiRootBLL.ItemAddTime(iSkillCoefficient);
				break;
		}
	}

	private static void SetSpecial_InitGame(int iSkillID)
	{
		int iSkillCoefficient = GetSkillCoefficient(iSkillID);
		switch (iSkillID)
		{
			case 201:
				// At max chongke level the auto count becomes 99999 instead of the coefficient.
				if (GodBLL.IsChongkeMaxLevel())
				{
					GameMainBLL.ins.uiRootBLL.iNum_AutoJiLuYi = 99999;
				}
				else
				{
					GameMainBLL.ins.uiRootBLL.iNum_AutoJiLuYi = iSkillCoefficient;
				} 
				break;
			case 501:
				// Skill 501 adds to the existing continuous bonus, while the other cases overwrite
				// their counters.
				BuffManager.ins.fSkillBuff_Continous += iSkillCoefficient;
				break;
			case 601:
				GameMainBLL.ins.uiRootBLL.iNum_SkillCount = iSkillCoefficient;
				GameMainBLL.ins.uiRootBLL.iNum_SkillCountCur = iSkillCoefficient;
				break;
			case 302:
				GameMainBLL.ins.uiRootBLL.iNum_Auto_ChargeRunning = iSkillCoefficient;
				break;
		}
	}

	/// <param name="iSkillID"></param>
	private static int GetSkillCoefficient(int iSkillID)
	{
		// Fields 4 and 5 of the stage-star data are the base and per-level step. Example: base 3,
		// step 2, level 4 gives 3 + 2·3 = 9; level 1 gives the base. int.Parse throws on
		// non-numeric fields.
		string[] strInfo = GodBLL.publicData.List_Skill_Data[iSkillID].strStageStarData;
		int iValue = int.Parse(strInfo[4]);
		int iChangeValue = int.Parse(strInfo[5]);
		int iChongkeLevel = GodBLL.GetChongkeLevel();
		return iValue + iChangeValue * (iChongkeLevel - 1);
	}

	/// <summary>
	/// 技能影响道具效果
	/// </summary>
	/// <returns></returns>
	public static float StrengthenBuff_BySkill(int iSkillID, Enum_ItemSingleEffect itemSingleEffect)
	{
		int iSkillCoefficient = GetSkillCoefficient(iSkillID);
		switch (iSkillID)
		{
			case 801:
				return iSkillCoefficient;
		}
		return 0;
	}
	#endregion
}

/*
 * Tracks the special missions stored in GodBLL.publicData.missionOther during a stage. The three
 * 无尽/手势 modes, and the isEndless flag, make every public method return at once. Each event method
 * finds the entries whose enumType equals the enum member's name, and, for actions and items,
 * whose strIndex equals the id's integer as text. It updates i_num_curr on those entries and calls
 * JudgeTheSame to recompute their state. JudgeMission_TeShu_Complete_Overed runs at the end of a
 * stage: it settles timed missions, counts the completed ones and sets isCompletedALL.
 */
using dradevan.Item;
using dradevan.Tools;

public class Mission_TeShu_NSNS
{
	public enum Enum_Mission_TeShu_Type
	{
		Nono,
		使用技能,
		冲客接力,
		限时通关,
		踩蘑菇,
		拳套相关,
		加速带,
		记忆训练,
		基础操作,
		获得道具,
		使用道具
	}

	public Enum_Mission_TeShu_Type enum_Mission_TeShu_Type;

	/// <summary>
	/// Written only by JudgeMission_TeShu_Complete_Overed. An early return there leaves the
	/// previous value in place.
	/// </summary>
	public bool isCompletedALL;

	public void JudgeMission_TeShu_Complete_Gaming(Enum_Mission_TeShu_Type type)
	{
		if (ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式 || ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 || ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			return;
		}
		// Unlike the end-of-stage method, the event methods index missionOther without a null
		// check, so it must be loaded first.
		for (int i = 0; i < GodBLL.publicData.missionOther.Length; i++)
		{
			if (GodBLL.publicData.missionOther[i].enumType.Equals(type.ToString()))
			{
				GodBLL.publicData.missionOther[i].i_num_curr++;
				JudgeTheSame(i);
			}
		}
	}

	public void JudgeMission_TeShu_Complete_Action(Enum_Mission_TeShu_Type type, Enum_PlayerAction playerAction)
	{
		if (ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式 || ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 || ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			return;
		}
		// Compared as text, so an action with integer value 5 matches strIndex "5".
		string strB = ((int)playerAction).ToString();
		for (int i = 0; i < GodBLL.publicData.missionOther.Length; i++)
		{
			if (GodBLL.publicData.missionOther[i].enumType.Equals(type.ToString()) && GodBLL.publicData.missionOther[i].strIndex.Equals(strB))
			{
				// Copies the player's total count for that action instead of adding one per call.
				GodBLL.publicData.missionOther[i].i_num_curr = PlayerManager.ins.playerCount.data.GetPlayerActionTime(playerAction);
				JudgeTheSame(i);
			}
		}
	}

	public void JudgeMission_TeShu_Complete_GetItem(Enum_Mission_TeShu_Type type, Enum_ItemID itemID)
	{
		if (ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式 || ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 || ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			return;
		}
		string strB = ((int)itemID).ToString();
		for (int i = 0; i < GodBLL.publicData.missionOther.Length; i++)
		{
			if (GodBLL.publicData.missionOther[i].enumType.Equals(type.ToString()) && GodBLL.publicData.missionOther[i].strIndex.Equals(strB))
			{
				GodBLL.publicData.missionOther[i].i_num_curr++;
				JudgeTheSame(i);
			}
		}
	}

	public void JudgeMission_TeShu_Complete_UseItem(Enum_Mission_TeShu_Type type, Enum_ItemID itemID)
	{
		if (ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式 || ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 || ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			return;
		}
		string strB = ((int)itemID).ToString();
		for (int i = 0; i < GodBLL.publicData.missionOther.Length; i++)
		{
			if (GodBLL.publicData.missionOther[i].enumType.Equals(type.ToString()) && GodBLL.publicData.missionOther[i].strIndex.Equals(strB))
			{
				GodBLL.publicData.missionOther[i].i_num_curr++;
				JudgeTheSame(i);
			}
		}
	}

	private void JudgeTheSame(int k)
	{
		// Type "1" is a limit not to exceed. For example, with i_num_finshed 3, a current count of
		// 3 is 进行中 and 4 is 失败, and since the count only grows it stays failed. Type "2" is a
		// target: reaching i_num_finshed gives 已完成. Any other type keeps its state.
		if (GodBLL.publicData.missionOther[k].str_MissionType.Equals("1"))
		{
			if (GodBLL.publicData.missionOther[k].i_num_curr <= GodBLL.publicData.missionOther[k].i_num_finshed)
			{
				GodBLL.publicData.missionOther[k].enum_finshed_type = MissionOther_Node_33.Enum_Finshed_Type.进行中;
			}
			else
			{
				GodBLL.publicData.missionOther[k].enum_finshed_type = MissionOther_Node_33.Enum_Finshed_Type.失败;
			}
		}
		else if (GodBLL.publicData.missionOther[k].str_MissionType.Equals("2"))
		{
			if (GodBLL.publicData.missionOther[k].i_num_curr >= GodBLL.publicData.missionOther[k].i_num_finshed)
			{
				GodBLL.publicData.missionOther[k].enum_finshed_type = MissionOther_Node_33.Enum_Finshed_Type.已完成;
			}
			else
			{
				GodBLL.publicData.missionOther[k].enum_finshed_type = MissionOther_Node_33.Enum_Finshed_Type.进行中;
			}
		}
	}

	public void JudgeMission_TeShu_Complete_Overed(float gameTime, ref int iCompletedNum)
	{
		if (ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式 || ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 || ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			return;
		}
		// num starts at 1 and grows by one per completed entry, so num >= 3 means at least two
		// entries are completed.
		int num = 1;
		if (GodBLL.publicData.missionOther == null)
		{
			return;
		}
		for (int i = 0; i < GodBLL.publicData.missionOther.Length; i++)
		{
			// Entries that are already completed are counted without being checked again.
			if (GodBLL.publicData.missionOther[i].enum_finshed_type == MissionOther_Node_33.Enum_Finshed_Type.已完成)
			{
				// iCompletedNum is added to the caller's value, not reset here.
				iCompletedNum++;
				num++;
			}
			else if (GodBLL.publicData.missionOther[i].enumType.Equals(Enum_Mission_TeShu_Type.限时通关.ToString()))
			{
				GodBLL.publicData.missionOther[i].f_time_curr = gameTime;
				// Type "1" succeeds when gameTime is within the limit, and type "2" when it is at
				// least the limit. Either way the timed entry ends as 已完成 or 失败, never 进行中.
				if (GodBLL.publicData.missionOther[i].str_MissionType.Equals("1"))
				{
					if (GodBLL.publicData.missionOther[i].f_time_curr <= (float)GodBLL.publicData.missionOther[i].i_num_finshed)
					{
						GodBLL.publicData.missionOther[i].enum_finshed_type = MissionOther_Node_33.Enum_Finshed_Type.已完成;
						num++;
						iCompletedNum++;
					}
					else
					{
						GodBLL.publicData.missionOther[i].enum_finshed_type = MissionOther_Node_33.Enum_Finshed_Type.失败;
					}
				}
				else if (GodBLL.publicData.missionOther[i].str_MissionType.Equals("2"))
				{
					if (GodBLL.publicData.missionOther[i].f_time_curr >= (float)GodBLL.publicData.missionOther[i].i_num_finshed)
					{
						GodBLL.publicData.missionOther[i].enum_finshed_type = MissionOther_Node_33.Enum_Finshed_Type.已完成;
						num++;
						iCompletedNum++;
					}
					else
					{
						GodBLL.publicData.missionOther[i].enum_finshed_type = MissionOther_Node_33.Enum_Finshed_Type.失败;
					}
				}
			}
		}
		// For example, two completed entries give num 3, so isCompletedALL becomes true and
		// iCompletedNum is set to 2. One completed entry gives num 2, leaving iCompletedNum at its
		// incremented value.
		if (num >= 3)
		{
			isCompletedALL = true;
			iCompletedNum = 2;
		}
		else
		{
			isCompletedALL = false;
		}
	}
}

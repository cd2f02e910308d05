/*
 * Keeps several game clocks from Update, with attrCountType choosing the active mode: a resume
 * countdown reported to GameMainBLL.TimesCallback, a one-second combo window, or running game time
 * shown in the UI. Game time is Time.time since TimeStart_new, minus the time spent paused.
 * Pause_Curr marks a pause; TimeOther_new then stamps its start and measures its length, and
 * Resume_Curr adds that length to the total. ReviveGameTime_New and SetGameTime_3 return play to
 * running game time, topping up the countdown in endless and gesture modes.
 */
using UnityEngine;
using dradevan.Tools;

public class Times_CS : MonoBehaviour 
{
	public  Enum_TimeType_NSNS timeType;
	
	public enum Enum_TimeCountType
	{
		None,
		ResumeGame,//小于1秒后恢复
		LianJiTime,//连击
		JiQiaoTime,//技巧
		GameTime ,//游戏时间
	}
	
	
	
	//NSNS
	public enum Enum_TimeType_NSNS
	{
		None,
		Pause_GameTime_NSNS,
		Add_GameTime_NSNS,
		Low_GameTime_NSNS,
		GameTime_NSNS,	//游戏时间
	}
	
	/// <summary>
	/// Set by the first instance whose Start runs; later instances leave it alone.
	/// </summary>
	public static Times_CS ins;
	
	//复活时间
	public int timeTaken;
	
	Enum_TimeCountType type;
	
	/// <summary>
	/// Real-time base and running sum shared by the resume countdown and the combo window, both on
	/// Time.realtimeSinceStartup.
	/// </summary>
	float fTimeStart;
	float fTakenTime;
	
	float fTime_Start_new = 0;
	
	
	[HideInInspector]
	public float fTime_Taken_new = 0;
	public float attrRealTime
	{
		get{ return fTime_Taken_new; }
	}
	
	float fTime_Other_new = 0;
	
	[HideInInspector]
	public float fTime_Change_new = 0;
	/// <summary>
	/// Sum of finished pause spans, subtracted from game time in TimeRun_new.
	/// </summary>
	float fTime_Other_new_Add = 0;
	
	void Start()
	{
		if (ins == null)
		{
			ins = this;
		}
	}
	
	bool isPauseCurr = false;
	bool isStartCurr = false;
	float fTime;
	enum EnumOtherTime
	{
		None = -1,
		游戏时间 = 0,
		游戏_TO_非游戏 = 1,
		非游戏时间 = 2,
		非游戏_TO_游戏 = 3,
	}
	EnumOtherTime enumOtherTime = EnumOtherTime.None;
	
	// Update is called once per frame
	void Update () 
	{
		switch (attrCountType) 
		{
		case Enum_TimeCountType.ResumeGame:
			// TimeOther_new keeps measuring the pause span while the resume countdown runs.
			DelayTimeMethod();
			TimeOther_new();
			break;
			
		case Enum_TimeCountType.LianJiTime:
			DelayTimeMethod_1();
			break;
		}
		
		
		//游戏时间不为空
		if(isStartCurr)
		{
			// Game time is shown only after TimeStart_new sets isStartCurr, and only while the
			// game runs in GameTime mode, isn't marked paused and the UI root exists.
			if(GodBLL.gameState == Enum_GameState.Game_Running)
			{
				if(attrCountType == Enum_TimeCountType.GameTime)
				{
					if(timeType == Enum_TimeType_NSNS.Pause_GameTime_NSNS)
					{
						
					}
					else
					{
						if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null) 
						{
							TimeRun_new();
						}
					}
				}
				
				switch(timeType)
				{
				case Enum_TimeType_NSNS.GameTime_NSNS:
					
					break;
				case Enum_TimeType_NSNS.Pause_GameTime_NSNS:
					TimeOther_new();
					break;
				}
			}
			else if(GodBLL.gameState == Enum_GameState.Game_UI_Pause)
			{
				TimeOther_new();
			}
		}
		
		// In endless-type modes the player's straight distance is copied into ConstValue.iDistance
		// every frame.
		if(ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式  || ConstValue.attrStageMode == Enum_StageMode.欢乐无尽)
		{
			if(GameMainBLL.ins != null && PlayerManager.ins != null)
			{
				ConstValue.iDistance = PlayerManager.ins.attrSumStraightDis;
			}
		}
	}
	
	
	#region 得到   游戏时间
	
	#region 启动本类
	
	public void ResetState()
	{
		//设置为停止计时
		this.attrCountType = Enum_TimeCountType.None;
	}
	
	//第一次启动时  计算游戏时间
	public void SetGameTime_2()
	{
		attrCountType = Enum_TimeCountType.GameTime;
	}
	
	//当游戏因为广告而暂停时
	public void SetGameTime_3()
	{
		if(ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式  || ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 || ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			ReviveGameTime_New();
		}
		else
		{
			//设置为计算游戏时间
			attrCountType = Enum_TimeCountType.GameTime;
			
			//设置为游戏时间
			timeType = Enum_TimeType_NSNS.GameTime_NSNS;
			
			//开始游戏
			GodBLL.gameState = Enum_GameState.Game_Running;
		}
	}
	#endregion
	
	void OnApplicationPause()
	{
		if (attrCountType != Enum_TimeCountType.None) 
		{
			// Banks the real time run so far when the application pauses.
			fTakenTime += Time.realtimeSinceStartup - fTimeStart;
		}
	}
	
	void OnApplicationFocus() 
	{
		if (attrCountType != Enum_TimeCountType.None) 
		{
			fTimeStart = Time.realtimeSinceStartup;
			// In ResumeGame mode the countdown restarts from zero after focus returns.
			ResetTimeBegin();
		}
	}
	
	public void ClearDelay_1()
	{
		//通知主界面隐藏连击
		GameMainBLL.ins.uiRootBLL.HideLianJi();
		
		attrCountType = Enum_TimeCountType.None;
		fTakenTime = 0;
	}
	
	public void SetBegin()
	{
		fTakenTime = 0;
		fTimeStart = Time.realtimeSinceStartup;
	}
	
	//连击
	void DelayTimeMethod_1()
	{
		fTakenTime += Time.realtimeSinceStartup - fTimeStart;
		fTimeStart = Time.realtimeSinceStartup;
		if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null) 
		{
			// The combo window closes after 1 s of real time since SetBegin; closing clears
			// attrCountType, which stops these calls.
			if (fTakenTime >= 1f) 
			{
				ClearDelay_1();
			}
		}
	}
	
	//计算 游戏暂停恢复时间
	public float timeDelay = 1f;
	void DelayTimeMethod()
	{
		fTakenTime += Time.realtimeSinceStartup - fTimeStart;
		fTimeStart = Time.realtimeSinceStartup;
		
		if (GameMainBLL.ins != null)
		{
			// Reports whole seconds left: with timeTaken 3, after 1.4 s the callback gets 2. At 4
			// s it gets -1 and the count restarts from zero, with attrCountType still ResumeGame.
			int time = (int)fTakenTime;
			GameMainBLL.ins.TimesCallback( timeTaken - time );
			if( time > timeTaken )
			{//时间到了
				fTakenTime = 0;
			}
		}
	}
	
	public void timeBegin( float t ,int taken )
	{
		timeDelay = t;
		timeTaken = taken;
		fTakenTime = 0;
		attrCountType = Enum_TimeCountType.ResumeGame;
		fTimeStart = Time.realtimeSinceStartup;
	}
	
	void ResetTimeBegin()
	{
		if( attrCountType == Enum_TimeCountType.ResumeGame )
		{//如果游戏还在暂停的情况下再次切到前台，需要计算开始时间
			fTakenTime = 0;
			fTimeStart = Time.realtimeSinceStartup;
		}
	}
	
	//开始游戏时间 New
	public void TimeStart_new()
	{
		// Zeroes every accumulator, so a new run starts with no game time and no pause debt.
		enumOtherTime = EnumOtherTime.None;
		
		if (enumOtherTime == EnumOtherTime.None) 
		{
			enumOtherTime = EnumOtherTime.游戏时间;
			fTime_Start_new = Time.time;
			fTime_Other_new_Add = 0;
			fTime_Other_new = 0;
			fTime_Taken_new = 0;
			fTime_Change_new = 0;
			
			//设置为计算游戏时间
			attrCountType = Enum_TimeCountType.GameTime;
			
			//开始游戏
			GodBLL.gameState = Enum_GameState.Game_Running;
			
			//设置为游戏时间
			timeType = Enum_TimeType_NSNS.GameTime_NSNS;
			
			//开始进行计算时间
			isPauseCurr = false;
			isStartCurr = true;
			dradevan.Tools.ConstTools.LogError ("----------->>>设置游戏开始的时间点>>>>>>fTime_Start_new: " + fTime_Start_new);
		}
	}
	
	//游戏时间中 New
	public void TimeRun_new()
	{
		// Example: started at Time.time 10 with 10 s of finished pauses, so at 50 this gives 30.
		fTime_Taken_new = Time.time - fTime_Start_new - fTime_Other_new_Add;
		float t = ConstTools.GetFloatNIm(fTime_Taken_new,1);
		
		//计算 游戏开始后的时间
		GameMainBLL.ins.uiRootBLL.label_temp_time.text = GameMainBLL.ins.uiRootBLL.Add_0_time(t);
		
		//更新游戏时间
		GameMainBLL.ins.uiRootBLL.Updata_GameTime_Curr(fTime_Taken_new);
	}

	//其它时间 New
	public void TimeOther_new()
	{
		
		// The first call after Pause_Curr stamps the pause start; later calls only update the span
		// in fTime_Other_new.
		if (enumOtherTime == EnumOtherTime.游戏_TO_非游戏) 
		{
			fTime = Time.time;
			enumOtherTime = EnumOtherTime.非游戏时间;
		}
		fTime_Other_new = Time.time - fTime;
	}
	
	//题外
	[HideInInspector]
	public int timeAdd_Sign = 10;
	[HideInInspector]
	public int timeAdd_Stage = 10;
	[HideInInspector]
	public float fStageModelStartTime = 30f;
	
	//每当 复活  时设置倒计时
	public void ReviveGameTime_New()
	{
		//无尽模式
		float endlessTime = 0;
		float timeCha = 0;
		if(ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式)
		{
			// Tops the endless countdown up to iEndlessReviveTime: with 4 s left and a revive time
			// of 15, it adds 11 s; if more is left, it adds nothing.
			endlessTime = GameMainBLL.ins.uiRootBLL.fTimeGame_endless;
			if(endlessTime < PlayerManager.ins.iEndlessReviveTime)
			{
				timeCha = PlayerManager.ins.iEndlessReviveTime - endlessTime;
				GameMainBLL.ins.uiRootBLL.Add_Low_TimeGame_Curr(timeCha);
			}
			ConstTools.LogError(PlayerManager.ins.fEndlessModelStartTime + " >>>无尽模式复活剩余时间>> " + endlessTime + "  时间差:" + timeCha);
		}
		
		//手势模式 - 限时模式
		else if(ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			GameMainBLL.ins.uiRootBLL.objEndlessCountDown.SetActive(false);
			// Gesture mode adds a fixed timeAdd_Sign seconds, 10 by default.
			GameMainBLL.ins.uiRootBLL.Add_Low_TimeGame_Curr(timeAdd_Sign);
			ConstTools.LogError(PlayerManager.ins.fGestureTotalTime + " >>>>>>手势模式复活剩余时间>>>>>>>    +10秒 ");
		}
		
		
		//设置为计算游戏时间
		attrCountType = Enum_TimeCountType.GameTime;
		
		//开始游戏
		GodBLL.gameState = Enum_GameState.Game_Running;
		
		//设置为游戏时间
		timeType = Enum_TimeType_NSNS.GameTime_NSNS;
	}
	
	//暂停 New
	public void Pause_Curr()
	{
		// Only the first call marks the pause, so repeated calls do not restart the pause span.
		if(!isPauseCurr)
		{
			timeType = Enum_TimeType_NSNS.Pause_GameTime_NSNS;
			enumOtherTime = EnumOtherTime.游戏_TO_非游戏;
		}
		
		isPauseCurr = true;
	}
	
	//恢复暂停 New
	public void Resume_Curr()
	{
		timeType = Enum_TimeType_NSNS.GameTime_NSNS;
		// The span is banked only if TimeOther_new ran during the pause; otherwise resuming adds
		// nothing.
		if (enumOtherTime == EnumOtherTime.非游戏时间) 
		{
			fTime_Other_new_Add += fTime_Other_new;
			enumOtherTime = EnumOtherTime.非游戏_TO_游戏;
		}
		isPauseCurr = false;
	}
	
	
	//停止计时 New
	public void Stop_Curr()
	{
		timeType = Enum_TimeType_NSNS.None;
		isStartCurr = false;
	}
	
	#endregion
	
	public Enum_TimeCountType attrCountType
	{
		get{ return type; }
		
		set{ type = value; }
	}
}

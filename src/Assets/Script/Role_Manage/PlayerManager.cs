/*
 * Moves and animates the player character. Update polls input every frame. Unless time is frozen,
 * it then runs the vertical watcher, commands, forward, turn and lateral motion, and the other
 * per-frame updates, while FixedUpdate advances the staged jump velocity. Collision enter and exit
 * set bOnSurface and switch move and animator state between landing and falling.
 * ChangePlayerSpeedType maps a speed state to fRunSpeed_Cur, RecoverPlayerSpeed chooses that state
 * from buff flags by priority, and the pause/resume-for-show pair stop and restore speed as a
 * matched pair. The rest swaps armor models and blade objects, decides immunity (which can spend a
 * revive item) and starts the armor transformation on a timer.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan;
using dradevan.Tools;
using dradevan.Item;
using Debug = dradevan.Tools.Debug;

public partial class PlayerManager : MonoBehaviour {
	#region initialization private methods
	/// <summary>
	/// Only ever raises the player to the road's ground height; when the ground is at or below the
	/// player, posRoleInMiddle just takes the player's current height.
	/// </summary>
	private void ResetPlayerPos_V()
	{
		if (currentRoadNode != null && currentRoadNode.transGround != null)
		{
			// 设置主人公在地图中的垂直坐标。若道路在玩家原有位置的上方，则设置为道路的垂直坐标，且设置角色的垂直坐标为此垂直坐标。
			posRoleInMiddle.y = transform.position.y;
			// Example: ground at y = 2 and player at y = 1.5 moves both posRoleInMiddle and the
			// transform to 2; a player at y = 3 stays at 3.
			if (currentRoadNode.transGround.position.y > posRoleInMiddle.y)
			{
				posRoleInMiddle.y = currentRoadNode.transGround.position.y;
				Vector3 temp = transform.position;
				temp.y = posRoleInMiddle.y;
				transform.position = temp;
			}
		}
	}
	#endregion

	#region jump

	private void OnCollisionEnter(Collision colli)
	{
		// Grounding and the JumpSection4 call happen before the skillShow early return, so even
		// that path leaves bOnSurface true.
		bOnSurface = true;
		JumpSection4(); //dradevanDebug23092
		// Flash动画状态为技能展示中，则不做任何动作
		if (eAnimatorState == Enum_PlayerAnimatorState.skillShow) {
			Debug.LogError("在技能展示动作中，发生了意外操作");
			return;
		}

		// 跳跃中的特殊处理
		if (eMoveState == Enum_PlayerMoveState.jump) {
			Debug.Log("OnCollisionEnter中发现eMoveState竟然还是" + eMoveState.ToString());
			FloatEnd();
		}
		else if (eMoveState == Enum_PlayerMoveState.jumpDown)
		{
			FloatEnd();
		}
		else if (eAnimatorState == Enum_PlayerAnimatorState.jumpDown && (eMoveState == Enum_PlayerMoveState.left || 
		                                                            eMoveState == Enum_PlayerMoveState.right)) {
			LongTheCapsule();
			if (!dead)
			{
                AnimatorSprint();
			}
		}
		else if (eMoveState == Enum_PlayerMoveState.crouch) {
			DoSavedAnimator_moveEnd();
		}

		// The external landing hook runs last, after this collision's state handling is done.
		if (EnterSurface_Callback != null)
        {
            if (EnterSurface_Callback())
            {
                return;
            }
        }
	}
	
	private void OnCollisionExit()
	{
		// Collisions are ignored until the level has loaded, so bOnSurface is left unchanged
		// during setup.
		if (!isLoadInGame)
		{
			return;
		}
		bOnSurface = false;

		// 防重入判定
		if (eAnimatorState == Enum_PlayerAnimatorState.skillShow)
		{
			Debug.LogError("在技能展示动作中，发生了意外操作");
			return;
		}
		// 空中判定条件：跳跃开始前的动画状态为“奔跑”、“疾跑”
		if (eAnimatorState == Enum_PlayerAnimatorState.None ||
		    eAnimatorState == Enum_PlayerAnimatorState.sprint_qing ||
			eAnimatorState == Enum_PlayerAnimatorState.sprint_ShengDong ||
			eAnimatorState == Enum_PlayerAnimatorState.sprint_speedup ||
			eAnimatorState == Enum_PlayerAnimatorState.CCShow ||
			eAnimatorState == Enum_PlayerAnimatorState.crouchLeft ||
			eAnimatorState == Enum_PlayerAnimatorState.crouchRight
		    ) {
			// 增大状态不能再次向下跳
			if (playerBuff.bLarger) return;
			
			JumpSection4();
			eMoveState = Enum_PlayerMoveState.jumpDown;
			ShortTheCapsule();
			eAnimatorState = Enum_PlayerAnimatorState.jumpDown;
			// The animator reads the enum's integer value, so this must follow the eAnimatorState
			// change to stay in sync.
			playerAnimator.SetInteger("iAnimatorState",  (int)eAnimatorState);
		}
	}
	#endregion

	#region speed
	public void ChangePlayerSpeedType(Enum_PlayerSpeedState eSpeed)
	{
		// Repeating the current state returns early, so the camera change and the speed doubling
		// below only happen on a real transition.
		if (eSpeed == eSpeedState) //dradevanDebug2015101401
		{
			Debug.Log("重复的移动状态" + eSpeed.ToString());
			return;
		}

		eSpeedState = eSpeed;
		switch(eSpeed)
		{
		case Enum_PlayerSpeedState.speedItemJump:
			fRunSpeed_Cur = fSpeed_ItemJump;
			break;
		case Enum_PlayerSpeedState.huanjing:
			fRunSpeed_Cur = fRunSpeed_Huanjing;
			break;
		case Enum_PlayerSpeedState.nomove:
			fRunSpeed_Cur = 0;
			break;
		case Enum_PlayerSpeedState.normal:
			// Going back to normal also pulls the camera back from its speedup framing, to
			// gestureNormal in gesture mode or to normal otherwise.
			fRunSpeed_Cur = BuffManager.ins.fNormalSpeed;
			if (playerCamera.eNormalState == Enum_NormalCameraState.speedup)   //dradevanDebug20160524
			{
				if (dradevan.Tools.ConstValue.attrStageMode == Enum_StageMode.手势模式)     //dradevanDebug2017_07_31
				{
					playerCamera.SetChangeNormalCamera(Enum_NormalCameraState.gestureNormal, 0.5f);
				}
				else
				{
					playerCamera.SetChangeNormalCamera(Enum_NormalCameraState.normal, 0.5f);
				}
			}
			break;
		case Enum_PlayerSpeedState.speedUp:
			SetSpeedType_SpeedUp();
			// 只有以下几个情况延长相机。   //dradevanDebug20160524
			if (playerCamera.eNormalState == Enum_NormalCameraState.normal || playerCamera.eNormalState == Enum_NormalCameraState.gestureNormal)
			{
				playerCamera.SetChangeNormalCamera(Enum_NormalCameraState.speedup, 0.5f);
			}
			// 无限火力的时候，加速速度翻倍
			if (GodBLL.ins.isDoubleSpeed)
			{
				// Doubling is applied after the maximum has been picked, e.g. 32 becomes 64.
				fRunSpeed_Cur *= 2;
			}
			break;
		case Enum_PlayerSpeedState.speedDowning:
			fRunSpeed_Cur = BuffManager.ins.fGraduallySpeed;
			// The deceleration rate is only recomputed when a power-up is active and the decaying
			// speed is still above normal; otherwise fAccelerate_Gradually keeps its previous
			// value.
			if (!playerBuff.bPowerUp)
			{
				Debug.LogError("错误的进入了减速状态");
			}
			else if (fRunSpeed_Cur <= BuffManager.ins.fNormalSpeed)
			{
				Debug.LogError("错误的进入了减速状态");
			}
			else
			{
				// Example: power speed 40, normal 20 and fGradually_PowerUp 4 give 5 units per
				// second, which UpdateRoleSpeed subtracts each frame.
				fAccelerate_Gradually = (BuffManager.ins.fPowerSpeed - BuffManager.ins.fNormalSpeed) / BuffManager.ins.fGradually_PowerUp;
			}
			break;
		case Enum_PlayerSpeedState.powerUp:
			fRunSpeed_Cur = BuffManager.ins.fPowerSpeed;
			break;
		case Enum_PlayerSpeedState.processQTE:
			fRunSpeed_Cur = BuffManager.ins.fSpeedQTE;
			break;
		case Enum_PlayerSpeedState.speedLow:
			fRunSpeed_Cur = BuffManager.ins.fSpeedLow;
			break;
		case Enum_PlayerSpeedState.lowSpeed_InMud:
			fRunSpeed_Cur = BuffManager.ins.fSpeedLowSpeed_InMud;
			break;
		default: 	break;
		}
	}

	/// <summary>
	/// Picks the highest speed among the active sources. Example: bSpeedUp with skill speed 28
	/// gives 32; bSpeedUp with charge-running speed 36 gives 36.
	/// </summary>
	private void SetSpeedType_SpeedUp()
	{
		if (!(playerBuff.bSpeedUp || playerBuff.bSkillBuff || playerBuff.bChargeRunning))
		{
			Debug.LogError("纳尼，这应该是在加速状态中啊！");
		}

		// The value -1 survives only when none of the three flags is set, the case logged just
		// above.
		float fSpeed_tmp = -1;
		if (playerBuff.bSpeedUp && fSpeed_tmp < 32f)
		{
			fSpeed_tmp = 32f;
		}
		if (playerBuff.bSkillBuff && fSpeed_tmp < BuffManager.ins.fSpeedAfterSkill)
		{
			fSpeed_tmp = BuffManager.ins.fSpeedAfterSkill;
		}
		if (playerBuff.bChargeRunning && fSpeed_tmp < BuffManager.ins.fSpeedChargerunning)
		{
			fSpeed_tmp = BuffManager.ins.fSpeedChargerunning;
		}
		
		fRunSpeed_Cur = fSpeed_tmp;
	}

	/// <summary>
	/// Chooses the speed state from the first matching buff in this priority order. Because
	/// ChangePlayerSpeedType ignores repeats, calling this when the state is already correct
	/// changes nothing.
	/// </summary>
	public void RecoverPlayerSpeed()
	{
		// QTE完成后，速度状态可能没有变化，但仍需要调用这个方法
		if (eSpeedState == Enum_PlayerSpeedState.processQTE)
		{
			Debug.Log("这里应该是搞错了，快来查一查");
		}

		if (bItemJump)
		{
			ChangePlayerSpeedType(Enum_PlayerSpeedState.speedItemJump);
		}
		else if (playerBuff.bPowerUp && !playerBuff.bGradually)
		{
			ChangePlayerSpeedType(Enum_PlayerSpeedState.powerUp);
		}
		else if (playerBuff.bChargeRunning)
		{
			// Charge running ranks above mud, but plain speed-up and skill buffs rank below it, so
			// mud plus bSpeedUp gives the mud speed.
			ChangePlayerSpeedType(Enum_PlayerSpeedState.speedUp);
		}
		else if (playerBuff.bLowSpeedInMud)
		{
			ChangePlayerSpeedType(Enum_PlayerSpeedState.lowSpeed_InMud);
		}
		else if (playerBuff.bSpeedUp || playerBuff.bSkillBuff || playerBuff.bChargeRunning)
		{
			ChangePlayerSpeedType(Enum_PlayerSpeedState.speedUp);
		}
		else if (playerBuff.bPowerUp && playerBuff.bGradually)
		{
			ChangePlayerSpeedType(Enum_PlayerSpeedState.speedDowning);
		}
		else if (playerBuff.bReduceSpeed)
		{
			ChangePlayerSpeedType(Enum_PlayerSpeedState.speedLow);
		}
		else if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
		{
			ChangePlayerSpeedType(Enum_PlayerSpeedState.huanjing);
		}
		else
		{
			ChangePlayerSpeedType(Enum_PlayerSpeedState.normal);
		}
	}
	#endregion

	#region  PauseGame
	public void PauseGame_ForShow(Enum_PauseTypeForShow eType)
	{
		ShowHideShadow(false);
		TimeCounter.PauseSomeCounter();
		GodBLL.gameState = Enum_GameState.Game_Action_Pause;
		// A boss show keeps the boss running and disables player input instead; other show types
		// pause the boss. ResumeGame_ForShow mirrors this choice, so both calls need the same
		// eType.
		if (eType != Enum_PauseTypeForShow.BossShow)
		{
			BasicBoss.Pause();
		}
		else //boss演出时
		{
			SetPlayerInput(false);
		}
		ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove); // 玩家减速至0（先执行这段，再关闭跑步状态）
		ConstValue.isHideUI = true; //隐藏UI，先调用这句，再去执行Pause方法
	}
	
	public void ResumeGame_ForShow(Enum_PauseTypeForShow eType)
	{
		ShowHideShadow(true);
		TimeCounter.ResumeSomeCounter();
		GodBLL.gameState = Enum_GameState.Game_Running;
		if (eType != Enum_PauseTypeForShow.BossShow)
		{
			BasicBoss.Resume();
		}
		else //boss演出时
		{
			SetPlayerInput(true);
		}
		// Speed is recomputed from the current buffs, not restored to whatever it was before the
		// pause.
		ins.RecoverPlayerSpeed(); // 玩家速度恢复
		ConstValue.isHideUI = false; //显示UI，先执行Resume方法再调用这句	
	}
	#endregion

	#region Update timeline 

	void Update () 
	{
		if (!isLoadInGame)
		{
			return;
		}

		// Input is polled even while timeScale is 0, so input state keeps updating during a pause
		// while all movement below is skipped.
		playerInput.Update();
		if (Time.timeScale == 0)
		{
			return;
		}
		
		// The watcher runs before commands and commands run before movement, so movement uses this
		// frame's commands.
		UpdateWatcher();
		CommandUpdate();
		UpdateRolePosition();
		UpdateLarger();
		UpdateMeterial();
		UpdateActionContinuous();
	}

	private void UpdateWatcher()
	{
		UpdateVerticalWatcher();
	}

	private void UpdateJump()
	{
		// Any outside change to eJumpSection restarts the section timer on the next physics step.
		if (eJumpSection != eOldJumpSection)
		{
			eOldJumpSection = eJumpSection;
			fTimeDelay = 0;
		}
		else
		{
			// This runs from FixedUpdate, so the timer advances by the physics step.
			fTimeDelay += Time.fixedDeltaTime;
		}
		
		switch (eJumpSection)
		{
		case Enum_JumpSection.eSection1:
			// 最高点速度0
			if (fTimeDelay > fTime1 - 0.00001f)
			{
				// Example: fSpeed1 = 10, fSpeed2 = 0 and fTime2 = 0.2 give 0.2/0.02 = 10, so fRate
				// = 10/10/2 = 0.5 and the vertical speed becomes 10.5.
				float fRate = (fSpeed1 - fSpeed2)/(fTime2/0.02f)/2;
				float fSpeed = fSpeed1 + fRate;
				Vector3 vec3 = rigidbody.velocity;
				vec3.y = fSpeed ;
				rigidbody.velocity = vec3;
				JumpSection2(null);
				eJumpSection = Enum_JumpSection.eSection2;
				eOldJumpSection = eJumpSection;
				fTimeDelay = 0;
			}
			break;
		case Enum_JumpSection.eSection2:
			if (fTimeDelay > fTime2 - 0.00001f)
			{
				float fRate = (fSpeed2 - fSpeed3)/(fTime3/0.02f)/2;
				float fSpeed = fSpeed2 + fRate ;
				Vector3 vec3 = rigidbody.velocity;
				vec3.y = fSpeed ;
				rigidbody.velocity = vec3;
				eJumpSection = Enum_JumpSection.eSection3;
				eOldJumpSection = eJumpSection;
				fTimeDelay = 0;
				JumpSection3(null);
			}
			break;
		case Enum_JumpSection.eSection3:
			// 结束速度为0
			if (fTimeDelay > fTime3 - 0.00001f)
			{
				float fSpeed = fSpeed3;
				Vector3 vec3 = rigidbody.velocity;
				vec3.y = fSpeed ;
				rigidbody.velocity = vec3;
				// No case handles eSection4, so after this the timer just keeps counting until the
				// section changes.
				eJumpSection = Enum_JumpSection.eSection4;
				eOldJumpSection = eJumpSection;
				fTimeDelay = 0;
				JumpSection4((List<object>)null);
			}
			break;
		default :
			break;
		}
	}

	private void UpdateVerticalWatcher()
	{
		Vector3 vec3 = rigidbody.velocity;
		Enum_VerticalMoveState eState = Enum_VerticalMoveState.noMove;
		// Vertical speeds under 0.001 in magnitude count as no movement, so tiny physics jitter is
		// not reported as rising or falling.
		if (Mathf.Abs(vec3.y) < 0.001)
		{
			eState = Enum_VerticalMoveState.noMove;
		}
		else if (vec3.y < 0)
		{
			eState = Enum_VerticalMoveState.down;
		}
		else
		{
			eState = Enum_VerticalMoveState.up;
		}
		// 检查是否安全下坠（因为某种原因导致可以空中飞行的情况）
		if (eMoveState == Enum_PlayerMoveState.jump || eMoveState == Enum_PlayerMoveState.jumpDown)
		{
			// At the apex of a jump or fall, the checks below only log; they do not change state.
			if (eLastVMove == Enum_VerticalMoveState.up && eState != Enum_VerticalMoveState.up)
			{
				// 上升阶段转换为下落阶段，即最高点出进行检查
				if (bOnSurface)
				{
					Debug.Log("UpdateVerticalWatcher中最高点出发现bOnSurface为……" + bOnSurface);
				}
				if (Physics.gravity.y < baseGravity.y*fJumpHeightRate*fGravityRate*0.9f)
				{
					Debug.Log("UpdateVerticalWatcher中最高点出发现重力已经变化了");
				}
			}
		}
		// bChangeV is true for exactly one frame when vertical motion stops, with fTime_noVmove
		// stamped at that moment; the next frame clears it.
		if (eLastVMove != Enum_VerticalMoveState.noMove && eState == Enum_VerticalMoveState.noMove)
		{
			fTime_noVmove = Time.time;
			bChangeV = true;
		}
		else if (bChangeV)
		{
			bChangeV = false;
		}
		eLastVMove = eState;
	}

	/// <summary>
	/// 更新玩家的速度
	/// </summary>
	private void UpdateRoleSpeed()
	{
		// 减速生效中
		if (playerBuff.bGradually && eSpeedState == Enum_PlayerSpeedState.speedDowning)
		{
			// Writes back to BuffManager's shared field. Example: a rate of 5 over a 0.02 s frame
			// drops the speed by 0.1.
			BuffManager.ins.fGraduallySpeed -= fAccelerate_Gradually*Time.deltaTime;
			fRunSpeed_Cur = BuffManager.ins.fGraduallySpeed;
		}
	}

	private void FixedUpdate()
	{
		if (!isLoadInGame)
		{
			return;
		}
		
		// Jump staging runs here so its timing follows the physics step rather than the frame
		// rate.
		UpdateJump();
	}

	/// <summary>
	/// 不断更新玩家的运动数据
	/// </summary>
	private void UpdateRolePosition()
	{
		// 当玩家坠落至一定高度时，结束游戏
		// 注意，-30这个数是根据策划要求的场景移动速度为45写死的    //dradevanDebug2015_07_01
		if (transform.position.y < -30)
		{
			// This check comes before the dead check, so OnRoleLost fires on every frame the
			// player stays below the limit, dead or not.
			if (OnRoleLost != null)
			{
				OnRoleLost();
			}
		}

		if (dead)
		{
			return;
		}

		float fDisHadRun = 0;
		UpdateRoleSpeed();
		// A turn first uses up its remaining straight distance and then follows a quarter arc of
		// radius fRadius.
		if (turnData.bTurning)
		{
			float fSpeedDis = fRunSpeed_Cur * Time.smoothDeltaTime;
			float fRemain = fSpeedDis;
			float fAngleRemain = 0;
			if (turnData.straightRemained > 0)
			{
				if (turnData.straightRemained > fSpeedDis)
				{
					turnData.straightRemained -= fSpeedDis;
					fDisHadRun += fSpeedDis;
					posRoleInMiddle = posRoleInMiddle + transform.forward*fSpeedDis;
					posRoleInMiddle.y = transform.position.y;
					transform.position = posRoleInMiddle;
				}
				else
				{
					fDisHadRun += turnData.straightRemained;
					fRemain = fSpeedDis - turnData.straightRemained;
					turnData.straightRemained = 0;
				}
			}
			
			if (turnData.straightRemained <= 0)
			{
				// Arc length is converted to radians, e.g. 3 units on a radius of 6 gives 0.5 rad.
				float fTurnRemain = fRemain/turnData.fRadius;
				if (fTurnRemain + turnData.angleAccumulated > Mathf.PI/2)
				{
					// If this step would pass a quarter turn, the overshoot is converted back into
					// distance and the turn finishes below.
					fAngleRemain = (fTurnRemain + turnData.angleAccumulated - Mathf.PI/2)*turnData.fRadius;
					turnData.bTurning = false;
					
					PlayerCamera pCamera = GetComponent<PlayerCamera>();
					if (pCamera)
					{
						pCamera.SetTurnAngle(Mathf.Sign(turnData.turnAngle)*(turnData.angleAccumulated - Mathf.PI/2)*180/Mathf.PI); //dradevanNew2015
					}
					
				}
				else
				{
					turnData.angleAccumulated += fTurnRemain;
					if (turnData.angleAccumulated < 0)
					{
						turnData.angleAccumulated = 0;
					}
					// Each frame rebuilds the pose from the turn's start pose plus the total
					// angle, rather than adding to the last pose, so rounding does not build up.
					transform.localRotation = turnData.rotationStart;
					
					Vector3 pos = turnData.poStart;
					pos.y = transform.position.y;
					transform.position = pos;
					
					// Local arc offset: sin(a)·r forward and (1 − cos a)·r sideways, with the side
					// given by the turn's sign.
					Vector3 vMove = (Vector3.forward*Mathf.Sin(turnData.angleAccumulated) + Vector3.right*(1-Mathf.Cos(turnData.angleAccumulated))*Mathf.Sign(turnData.turnAngle))*turnData.fRadius;
					vMove.y = 0;
					transform.Translate(vMove);
					posRoleInMiddle = transform.position;
					Quaternion q = turnData.rotationStart;
					q *= Quaternion.AngleAxis(turnData.angleAccumulated*Mathf.Sign(turnData.turnAngle)*180/Mathf.PI, Vector3.up);
					transform.localRotation = q;
					
					PlayerCamera pCamera = GetComponent<PlayerCamera>();
					if (pCamera)
					{
						// The camera receives only this frame's angle change, in degrees and with
						// the opposite sign.
						pCamera.SetTurnAngle(-fTurnRemain*Mathf.Sign(turnData.turnAngle)*180/Mathf.PI); //dradevanNew2015
					}
				}
			}
			
			if (!turnData.bTurning)
			{
				// Ending the turn snaps to the exact end pose. The offset is applied after the
				// final rotation, so forward and left are the post-turn axes, and then the
				// overshoot is run forward.
				Quaternion q = turnData.rotationStart;
				q *= Quaternion.AngleAxis(turnData.turnAngle, Vector3.up);
				transform.localRotation = q;
				
				posRoleInMiddle = turnData.poStart;
				posRoleInMiddle.y = transform.position.y;
				transform.position = posRoleInMiddle;
				
				Vector3 vMove = Vector3.forward*turnData.fRadius + Vector3.left*turnData.fRadius*Mathf.Sign(turnData.turnAngle);
				vMove.y = 0;
				transform.Translate(vMove);
				fDisHadRun += fAngleRemain;
				transform.Translate(Vector3.forward*fAngleRemain);
				posRoleInMiddle = transform.position;
				
				AdjustPositionAfterTurn();
				posRoleInMiddle.y = transform.position.y;
				transform.position = posRoleInMiddle;
			}
		}
		else
		{
			// On straight ground, posRoleInMiddle is the centre line advanced by speed ×
			// smoothDeltaTime; the lateral offset is added on top below.
			fDisHadRun += fRunSpeed_Cur * Time.smoothDeltaTime;
			posRoleInMiddle = posRoleInMiddle + transform.forward*fRunSpeed_Cur*Time.smoothDeltaTime;
			posRoleInMiddle.y = transform.position.y;
			transform.position = posRoleInMiddle;
		}
		
		
		// 注：posRoleInMiddle只是Z轴坐标有用
		if (Distance_CallBack != null)
		{
			Distance_CallBack();
		}

		// Endless-style modes send the distance through UpdateSumDis_Endless; other modes add it
		// straight to attrSumStraightDis_F.
		if (ConstValue.isEndless || ConstValue.attrStageMode == Enum_StageMode.无尽模式 || ConstValue.attrStageMode == Enum_StageMode.欢乐无尽 || ConstValue.attrStageMode == Enum_StageMode.手势模式)
		{
			UpdateSumDis_Endless(fDisHadRun);
		}
		else
		{
			attrSumStraightDis_F += fDisHadRun;
		}

		if (GodBLL.ins.isShowMeter)
		{
			Debug.Log("当前奔跑米数为 " + fSumStraightDis + " 米"); //dradevan2015_09_19
		}


		
		// 横向移动
		bool isOneEnd = false;
		bool isTwoEnd = false;
		if (moveHorizon.eMoveState == Enum_HorizonMoveState.LeftMoving)
		{
			// fCurPos grows while moving left and shrinks while moving right, and is clamped at
			// fCurAim.
			moveHorizon.fCurPos += moveHorizon.fSpeedH * Time.smoothDeltaTime;
			if (moveHorizon.fCurPos > moveHorizon.fCurAim)
			{
				moveHorizon.fCurPos = moveHorizon.fCurAim;
				moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
				isOneEnd = true;
			}
		}
		else if (moveHorizon.eMoveState == Enum_HorizonMoveState.RightMoving)
		{
			moveHorizon.fCurPos -= moveHorizon.fSpeedH * Time.smoothDeltaTime;
			if (moveHorizon.fCurPos < moveHorizon.fCurAim)
			{
				moveHorizon.fCurPos = moveHorizon.fCurAim;
				moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
				isTwoEnd = true;
			}
		}
		// The lateral offset is reapplied from the centre path each frame, because the position
		// was just reset to posRoleInMiddle, so the offset never adds up across frames.
		transform.Translate(Vector3.left * moveHorizon.fCurPos);
		
		// The end callbacks run after the final translate, so they see the settled lane position.
		if (isOneEnd)
		{
			LeftEnd();
		}
		else if (isTwoEnd)
		{
			RightEnd();
		}
	}

	private void UpdateActionContinuous()
	{
		// fTime_ActionCur measures how long the current action has lasted; it is reset while dead,
		// after winning or during temporary immunity.
		if (bDead || isWin || playerBuff.bImmunity_tmp)
		{
			fTime_ActionCur = 0;
			return;
		}

		if (eMoveState == Enum_PlayerMoveState.sprint)
		{
			if (eAnimatorState == Enum_PlayerAnimatorState.sprint_ShengDong)
			{
				fTime_ActionCur = 0;
				return;
			}
			else if (eAnimatorState == Enum_PlayerAnimatorState.sprint_qing ||
			        eAnimatorState == Enum_PlayerAnimatorState.None)
			{
				fTime_ActionCur += Time.deltaTime;
				// Example: if fTime_Action is 3, sprinting in the light or default animation for
				// more than 3 s while grounded switches to sprint_ShengDong and restarts the
				// timer.
				if (fTime_ActionCur > fTime_Action && bOnSurface)
				{
					fTime_ActionCur = 0;
					eAnimatorState = Enum_PlayerAnimatorState.sprint_ShengDong;
					playerAnimator.SetInteger("iAnimatorState",  (int)eAnimatorState);
				}
				return;
			}
		}
		else if (eMoveState == Enum_PlayerMoveState.crouch ||
		         eMoveState == Enum_PlayerMoveState.jump ||
		         eMoveState == Enum_PlayerMoveState.jumpDown ||
		         eMoveState == Enum_PlayerMoveState.left ||
		         eMoveState == Enum_PlayerMoveState.right)
		{
			// Crouching, jumping and side moves keep adding time without being reset.
			fTime_ActionCur += Time.deltaTime;
			return;
		}

		fTime_ActionCur = 0;
	}

	private void UpdatePlayerAI()
	{
		fTime_AI_Accumu += Time.deltaTime;
		if (fTime_AI_Accumu > fTime_AI_Interval)
		{
			fTime_AI_Accumu = 0;
			
			// The int overload of Random.Range excludes 4, so one of the four commands is picked
			// with equal chance every fTime_AI_Interval seconds.
			int iOpeId = UnityEngine.Random.Range(0, 4);
			switch (iOpeId)
			{
			case 0:
				AddCommandUp();
				break;
			case 1:
				AddCommandDown();
				break;
			case 2:
				AddCommandLeft();
				break;
			case 3:
				AddCommandRight();
				break;
			default:
				break;
			}
		}
	}


	#endregion

	#region OnDestroy()
	void OnDestroy()
	{
		// Clears the static instance only when it is this object, so a newer instance that
		// replaced it is left in place.
		if (ins == this)
		{
			ins = null;
		}
	}
	#endregion

	#region blade

	/// <summary>
	/// The three blade arrays are shown one at a time: in hand, on the back or combined. Each
	/// method enables one array and hides the other two, skips null entries and does nothing
	/// without armor.
	/// </summary>
	public void DrawBlade()
	{
		if (!bArmor)
		{
			return;
		}
		for (int i = 0; i < bladeInHand.Length; i++)
		{
			if (bladeInHand[i] != null)
			{
				bladeInHand[i].SetActive(true);
			}
		}
		for (int i = 0; i < bladeOnBack.Length; i++)
		{
			if (bladeOnBack[i] != null)
			{
				bladeOnBack[i].SetActive(false);
			}
		}
		for (int i = 0; i < bladeCombine.Length; i++)
		{
			if (bladeCombine[i] != null)
			{
				bladeCombine[i].SetActive(false);
			}
		}
	}
	
	public void SheathBlade()
	{
		if (!bArmor)
		{
			return;
		}
		for (int i = 0; i < bladeInHand.Length; i++)
		{
			if (bladeInHand[i] != null)
			{
				bladeInHand[i].SetActive(false);
			}
		}
		for (int i = 0; i < bladeOnBack.Length; i++)
		{
			if (bladeOnBack[i] != null)
			{
				bladeOnBack[i].SetActive(true);
			}
		}
		for (int i = 0; i < bladeCombine.Length; i++)
		{
			if (bladeCombine[i] != null)
			{
				bladeCombine[i].SetActive(false);
			}
		}
	}

	public void CombineBlade()
	{
		if (!bArmor)
		{
			return;
		}
		for (int i = 0; i < bladeInHand.Length; i++)
		{
			if (bladeInHand[i] != null)
			{
				bladeInHand[i].SetActive(false);
			}
		}
		for (int i = 0; i < bladeOnBack.Length; i++)
		{
			if (bladeOnBack[i] != null)
			{
				bladeOnBack[i].SetActive(false);
			}
		}
		for (int i = 0; i < bladeCombine.Length; i++)
		{
			if (bladeCombine[i] != null)
			{
				bladeCombine[i].SetActive(true);
			}
		}
	}
	#endregion

	#region 其他效果相关
	public void SlowTime()
	{
		Time.timeScale = fAttackTimeScale;
		// Invoke counts in scaled time, so scaling the delay by the time scale makes it last
		// fAttackTime_Slowing real seconds; e.g. a scale of 0.2 and a slowing time of 1 gives 0.2
		// scaled seconds, which is 1 real second.
		ins.Invoke("TimeRestore", fAttackTimeScale*fAttackTime_Slowing);
	}
	#endregion

	#region ChangePlayerModel 切换角色模型

	public void ChangePlayerModel(bool bArmor_)
	{
		// Switches between the qingjia and zhongjia children and rebinds playerAnimator to the
		// active one; zhongjia is null-checked and qingjia is expected to exist.
		bArmor = bArmor_;

		if (bArmor)
		{
			transform.FindChild("qingjia").gameObject.SetActive(false);
			Transform tTrans = transform.FindChild("zhongjia");
			if (tTrans != null)
			{
				tTrans.gameObject.SetActive(true);
				playerAnimator = tTrans.GetComponent<ThePlayerAnimator>();
			}
			
			ReLoadFlashControllerScrip();
		}
		else
		{
			Transform tTrans = transform.FindChild("zhongjia");
			if (tTrans != null)
			{
				tTrans.gameObject.SetActive(false);
			}
			transform.FindChild("qingjia").gameObject.SetActive(true);
			playerAnimator =  transform.FindChild("qingjia").GetComponent<ThePlayerAnimator>();

			// Switching to the light model mid-jump ends the jump; otherwise the run animations
			// map to sprint_qing and the animator is re-synced.
			if (eMoveState == Enum_PlayerMoveState.jump)
			{
				JumpEnd();
			}
			else
			{
				// 当前非跳跃中，则设置切换后的模型动作为“奔跑中”
				if (eAnimatorState == Enum_PlayerAnimatorState.None ||
				    eAnimatorState == Enum_PlayerAnimatorState.sprint_speedup)
				{
					eAnimatorState = Enum_PlayerAnimatorState.sprint_qing;
				}
				//防止跳跃前按左右后，切换回轻甲后动作不切换错误
				playerAnimator.SetInteger("iAnimatorState",  (int)eAnimatorState);
			}
		}
	}

    //主界面角色使用，区分停止运动后动作正常 //dradevanDebug2016_10_17
    public void ChangePlayerModel_MainMenu(bool bArmor_)
    {
        // Same model swap for the main-menu character, but without jump or animator-state
        // handling; the armored model starts with blades sheathed.
        bArmor = bArmor_;

        if (bArmor)
        {
            transform.FindChild("qingjia").gameObject.SetActive(false);
            Transform tTrans = transform.FindChild("zhongjia");
            if (tTrans != null)
            {
                tTrans.gameObject.SetActive(true);
                playerAnimator = tTrans.GetComponent<ThePlayerAnimator>();
            }
            SheathBlade();
        }
        else
        {
            Transform tTrans = transform.FindChild("zhongjia");
            if (tTrans != null)
            {
                tTrans.gameObject.SetActive(false);
            }
            transform.FindChild("qingjia").gameObject.SetActive(true);
            playerAnimator = transform.FindChild("qingjia").GetComponent<ThePlayerAnimator>();
        }
    }
	#endregion

	public bool GetOnSurface()
	{
		return bOnSurface;
	}

	public Enum_PlayerAnimatorState GetAnimatorState()
	{
		return eAnimatorState;
	}

	/// <summary>
	/// 获取当前角色的运动状态
	/// </summary>
	/// <returns>The move state.</returns>
	public Enum_PlayerMoveState GetMoveState()
	{
		return eMoveState;
	}

	/// <summary>
	/// 拿到当前角色的攻击状态。
	/// </summary>
	/// <returns>The attack state.</returns>
	public Enum_AttackState GetAttackState()
	{
		return eAttackState;
	}

	public bool IsAttacking()
	{
		return bAttack;
	}

	/// <summary>
	/// 拿到玩家当前所在的道路的有效宽度
	/// </summary>
	/// <returns>The road width.</returns>
	public float GetRoadWidth()
	{
		// The road width is moveHorizon.fMaxDis, the lateral range available on the current road.
		return moveHorizon.fMaxDis;
	}

	public Vector3 GetCameraAim()
	{
		return playerCamera.GetCameraAim();
	}

	/// <summary>
	/// 获取移动状态
	/// </summary>
	/// <returns>The speed state.</returns>
	public Enum_PlayerSpeedState GetSpeedState()
	{
		return eSpeedState;
	}

	#region 状态判定IsImmunity()

	public bool IsImmunity()
	{

		// Order matters, because some later checks have side effects: a shield removes its timer
		// entry and the lucky shield spends an item. Callers should therefore call this once per
		// hit.
		if (playerBuff.bImmunity_tmp || playerBuff.bImmunity_revive || playerBuff.bPowerUp || playerBuff.bLarger ||
		    playerBuff.bLarger_delay || playerBuff.bChargeRunning || isWin)
		{
			return true;
		}
		if (playerBuff.bHudun)
		{
			if (BuffManager.ins.iWuDiKey != -1)
			{
				//特殊BUFF护盾可免疫
				TimeCounter.ClearTimeDataAndCallback(BuffManager.ins.iWuDiKey);  //从计时器队列中清除
			}
			else
			{
				Debug.LogError("有护盾的情况下没有iWuDiKey");
			}
			return true;
		}

		//--幸运盾是否有存储 与 判定是否在玩家buff过程中禁止使用幸运盾
		if (!bForbiddenXingyun && GodBLL.publicData.GetItemNum(Enum_ItemID.Revive_2) + GameMainBLL.ins.uiRootBLL.iNum_temp_shouhu > 0 && ConstValue.attrStageMode != Enum_StageMode.欢乐无尽)
		{
			Use_XingYunShouHu(true);
			return true;
		}

		//--教学模式下的免死
		if (isTeachModel)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 使用幸运盾自动判定
	/// </summary>
	public bool Use_XingYunShouHu(bool checkNum) 
	{
		// Passing checkNum false skips the availability check. Temporary charges are spent before
		// stored items, and only stored items are recorded through CountTools.
		if (!checkNum || GodBLL.publicData.GetItemNum(Enum_ItemID.Revive_2) > 0 || GameMainBLL.ins.uiRootBLL.iNum_temp_shouhu > 0)
		{
			LoadXingyun_Short();        //--幸运盾1秒持续使用
			if (GameMainBLL.ins.uiRootBLL.iNum_temp_shouhu > 0)
			{
				GameMainBLL.ins.uiRootBLL.iNum_temp_shouhu-- ;
			}
			else
			{
				GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive_2, -1);
				CountTools.UM_UseItem(Enum_ItemID.Revive_2, 1, 0);
			}

			// Needs a current road node, because the invincible areas are switched on for this
			// road and the next.
			currentRoadNode.ShowHideWuDiGround(true);    //开启道路上的无敌区域
			currentRoadNode.ShowNextRoadWuDiGround();    //下一个路面上的无敌区域
			
			//检查是否需要显示幸运护盾新手引导
			string tKeySet = Enum_PlayerPrefsKey.KeyTeach_Xingyun.ToString();
			// The tutorial is shown once: setting the key to 0 marks it as seen, and it is never
			// triggered in teaching mode.
			if (!PlayerPrefs.HasKey(tKeySet) && ConstValue.attrStageMode != Enum_StageMode.教学模式 )
			{
				ConstTools.SetPlayerPrefsState(tKeySet, 0);
				GameMainBLL.ins.LoadTeachDialog(Enum_TeachDialogType.FirstXingyun);
			}
			
			GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor(Enum_Effect_DanMu_UI.Eff_DanMu_Center_xingyunshouhu.ToString(), new Vector3(0, 0, 0), new Vector3(1, 1, 1), UIAnchor.Side.Center);
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_Xingyunshouhu);
			
			InitXingyun_Always();        //--幸运盾长期持续使用
			Effect_XingYunShouHu();
			return true;
		}
		return false;
	}

	#endregion
	
	#region DecomposeRole()
	public void DecomposeRole()
	{
		// Clears every buff flag that IsImmunity checks and forbids the lucky shield, so
		// afterwards only isTeachModel can still make IsImmunity return true.
		playerBuff.bHudun = false;
		playerBuff.bImmunity_tmp = false;
		playerBuff.bImmunity_revive = false;
		playerBuff.bPowerUp = false;
		playerBuff.bLarger = false;
		playerBuff.bLarger_delay = false;
		playerBuff.bChargeRunning = false;
		bForbiddenXingyun = true;


		if(isWin)
		{
			Debug.LogError("玩家已经胜利，这是什么情况！！？？");
		}
		isWin = false; //为了显示死亡界面
	}
	#endregion

	#region EquipArmor()
	private void EquipArmor_Root()
	{
		if (bDead)
		{
			return;
		}

		// EnumLength here means there is no usable form, so no transformation starts.
		if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength)
		{
			return;
		}

		// 狂怒临界值
		if (nCountJieLi < nMaxJieLi && !bJinZhiJieLi && !playerBuff.bChargeRunning) //dradevanDebug2015062601
		{
			EquipArmor_NSNS();
			nCountJieLi++;
		}
		else
		{
			EquipArmor();
		}
	}

	/// <summary>
	/// 播放变身特效，并延时更换模型。
	/// </summary>
	private void EquipArmor()
	{
		// Anger resets and temporary immunity covers the transformation until the timer fires
		// ChangeModel_New after fCloseDoorDelay.
		angerValue = 0;
		bArmoring = true;
		playerBuff.bImmunity_tmp = true;

		// Play这个特效
		EffectManager.LoadEffect("Eff_Role_bianshen", GetGuadian_Heart(), 
		                         new Vector3(0, -0.65f, 0), 
		                         Quaternion.identity);

		// An iKeyEquip of -1 means no transformation is pending; a second call while one is
		// pending schedules nothing.
		if (iKeyEquip == -1)
		{
			iKeyEquip = TimeCounter.AddTimeData(fCloseDoorDelay, ChangeModel_New, null, true); //关门缓动时间计时，计时器管理
		}
		else
		{
			Debug.LogError("严重错误！");
		}
		GameMainBLL.ins.uiRootBLL.ShowUIEffect_WithAnchor("Eff_DanMu_Center_FansJieli", new Vector3(0, 0, 0), new Vector3(1, 1, 1), UIAnchor.Side.Center);

		// 通知界面状态变化
		if (OnAngerChange != null)
		{
			OnAngerChange(angerValue, 0, false, false);
		}
	}

	/// <summary>
	/// 停止前行，更换模型（无动画）。
	/// </summary>
	private void StopAndChangeModel(List<object> nouse)
	{
		// Clears the transformation flags and pauses for a PlayerShow, which also sets speed to
		// nomove and pauses the boss, so a matching ResumeGame_ForShow(PlayerShow) is needed to
		// move again.
		bArmoring = false;
		playerBuff.bImmunity_tmp = false;
		SetPlayerInput(false);
		ins.PauseGame_ForShow(Enum_PauseTypeForShow.PlayerShow);

		// 更换模型
		ChangePlayerModel(true);
		// The move state is set directly before AnimatorSprint so the armored model starts in the
		// sprint state.
		eMoveState = Enum_PlayerMoveState.sprint; //这时正在奔跑，不用显示10行左右的动画
		AnimatorSprint(); //重新开始奔跑
	}
	#endregion
}

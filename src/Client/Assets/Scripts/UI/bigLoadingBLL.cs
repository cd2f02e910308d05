/*
 * Drives the loading screen that builds a stage. Update advances index by 2 each frame and draws
 * it as a fill bar, a moving role and a percentage. When index hits an exact value in its switch,
 * Update runs one setup step: unloading assets, spawning the game root, filling pools, loading UI,
 * stage, hero, viewers and camera path, then entering the game at 100. Steps 28, 48 and 70 hold
 * progress by subtracting the step, so the same case runs again the next frame until its wait
 * clears. Later steps use game, gameRoot and playerManager as set by earlier steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using dradevan.Road;
using dradevan.Tools;

public class BigLoadingBLL : MonoBehaviour
{
	/// <summary>
	/// Progress runs from 0 to 100. With iLoadingStep at 2, only even values occur, and every case
	/// value is even; an odd step would skip most cases.
	/// </summary>
	private int index;
	private GameMainBLL game;
	private GameRootBLL gameRoot;
	public UISprite objLoading;
	public GameObject[] objPoint;
	private int num;
    private bool isBossSkillLoadOver;
	private PlayerManager playerManager;
	public UILabel labelInfo;
	private AsyncOperation operation;
	private bool isUnloadWait;

	public GameObject objRole;
	private float x_off;

	public NSNSSpriteAnimation nSNSSpriteAnimation;

	public UILabel label_num;
	private int numSprite;

	void Awake()
	{
		GodBLL.gameState = Enum_GameState.BigLoading;
	}

	void Start()
	{
		transform.localPosition = new Vector3(100, 100, 0);
		// The role starts at x = -258 and moves 455 units across as the bar fills.
		objRole.transform.localPosition = new Vector3(x, 0, 0);
		
		num = 0;
		SetInfo();
		
		ConstValue.isHideUI = true;
		
		PopupLabelBLL.DestroySelf();
	}
	
	void SetInfo()
	{
		if (labelInfo != null)
		{
			int nLength_Info = ConstTools.RandomInRange(0, Text.arrLoadingInfo.Length - 1);
			labelInfo.text = Text.arrLoadingInfo[nLength_Info];
		}
	}

	IEnumerator LoadingJiShi()
	{
		yield return new WaitForSeconds(0.2f);
		// num cycles 1, 2, 0 every 0.2 s, and points 0..num are shown. The coroutine restarts
		// itself instead of looping.
		this.num = (++this.num) > 2 ? 0 : num;
		for (int i = 0; i < objPoint.Length; i++)
		{
			if (i <= num)
			{
				objPoint[i].SetActive(true);
			}
			else
			{
				objPoint[i].SetActive(false);
			}
		}
		StartCoroutine(LoadingJiShi());
	}

	float fWaitTime = 1f;
	bool isLoadWait = true;
	int iLoadingStep = 2;
	int iWaitTimeCounterIndex = -1;
	IEnumerator WaitTime()
	{
		yield return new WaitForSeconds(fWaitTime);
		isLoadWait = false;
	}
	
	
	void WaitTimeOver(List<System.Object> list)
	{
		// Clearing isLoadWait and resetting the handle to -1 together end the hold at step 70.
		isLoadWait = false;
		
		iWaitTimeCounterIndex = -1;
		
	}
	
	IEnumerator UnloadWait()
	{
		// Polls once per frame until the UnloadUnusedAssets operation from step 20 is done, then
		// releases the hold at step 28.
		yield return true;

		if (!operation.isDone)
		{
			StartCoroutine(UnloadWait());
		}
		else
		{
			isUnloadWait = false;
		}
	}

	float x = -258;
	void Update()
	{
		// The state is forced back every frame while this screen exists.
		if (GodBLL.gameState != Enum_GameState.BigLoading)
		{
			GodBLL.gameState = Enum_GameState.BigLoading;
		}
		
		index += iLoadingStep;//每帧刷新加 2，改变百分比数值

		if (objLoading != null)
		{
			if (index >= 100)
			{
				index = 100;
			}
			
			numSprite = index;
			
			// For example, index 50 gives a fill of 0.5, an x_off of 227.5 and the role at -30.5.
			// The label is capped at 99%, so 100% is never shown.
			objLoading.fillAmount = (float) index / 100;

			x_off = objLoading.fillAmount*455;
			objRole.transform.localPosition =new Vector3(x+x_off, 0, 0);
			
			
			if (numSprite > 99)
			{
				numSprite = 99;
			}
			label_num.text = numSprite.ToString()+"%";
			
		}

		GodBLL.isForcePause = false;


		switch (index)
		{
			case 20://暂停其他游戏正在进行生成的进程
				GodBLL.isNotClick = true;

                GodBLL.ResetNum_InStage();

				Time.timeScale = 1f;

				// Pending TimeCounter entries are dropped before unused assets are unloaded and a
				// collection is forced. isUnloadWait is set before polling starts, so step 28
				// holds.
				TimeCounter.Clear();
				//释放所有的资源

				operation = Resources.UnloadUnusedAssets();
				System.GC.Collect();

				isUnloadWait = true;
				StartCoroutine(UnloadWait());
				
				if (ConstValue.enumLoadStageMode == Enum_StageMode.无尽模式)
				{
					ConstValue.isEndless = true;
				}
				else
				{
					ConstValue.isEndless = false;
				}
				break;
			case 28:
				if (isUnloadWait) 
				{
					// Stepping back by iLoadingStep makes the next frame's increment land on 28
					// again, so this check repeats until UnloadWait clears the flag.
					index = index - iLoadingStep;
				}
				break;
			case 30:
				LoadGameMain();
				break;
			case 34:
				if (gameRoot != null)
				{
					gameRoot.LoadPool(0);
				}
				break;
			case 36:
				if (gameRoot != null)
				{
					gameRoot.LoadPool(1);
                }
				break;
			case 38:
				if (gameRoot != null)
				{
					gameRoot.LoadPool(2);
                }
				break;
			case 40:
				if (gameRoot != null)
				{
					gameRoot.LoadPool(3);
                }
				break;
			case 42:
				if (gameRoot != null)
				{
					//目前有两个妖怪池 伴生不归生产池管
					gameRoot.LoadPool(4);
					gameRoot.LoadPool(5);
				}
				break;
			case 44:
				if (game != null)
				{
					game.LoadGameUIRoot();
				}
				break;
			case 46:
				if (game != null)
				{
					game.LoadStage();
				}
				break;
			case 48:
				// Holds until the road manager reports its init is finished.
				if (game && !game.roadManager.isInitOver)
				{
					index = index - iLoadingStep;
				}
				break;
			case 50:
				LoadHero();
				break;
			case 52:
				if (game != null && !ConstValue.isEndless)
				{

					// Viewers are created only at Medium quality or higher and outside endless
					// mode.
					if (GodBLL.quality >= Enum_Quality.Medium)
					{
						game.CreateViewers();
						game.LoadEndViewer();
					}

				}
				break;
			case 56:
				if (game != null)
				{
					ConstTools.LoadNewPrefab(Enum_PrefabName.ShaderChange.ToString(),Enum_PrefabType.Other, GameRootBLL.ins.transform);

					game.LoadRes();
				}
				break;
			case 60:
				
				System.GC.Collect();
				isLoadWait = true;
				// Starts a fWaitTime timer; step 70 then holds until WaitTimeOver runs, which
				// enforces a minimum wait after step 60.
				iWaitTimeCounterIndex = TimeCounter.AddTimeData(fWaitTime, WaitTimeOver);
				
				break;
			case 66:
				
				// Needs the hero from step 50 and a camera path on the straight manager. The role
				// is placed at (0, 10, -90), the path clone at the same point with y set to 0, and
				// player input is turned off.
				if (playerManager != null && RoadManager.ins.scriptStraightManager.isHaveCamearPath)
				{
					Vector3 posRoleInMiddle = new Vector3(0, 10, -90);
					playerManager.posRoleInMiddle = posRoleInMiddle;
					playerManager.transform.position = posRoleInMiddle;

					Transform objClone=ObjectManager.LoadPrefab(Enum_PoolName.CameraPath.ToString(), RoadManager.ins.scriptStraightManager.strCameraPathName, game.transform);
					
					if (null != objClone)
					{
						posRoleInMiddle.y = 0;
						objClone.position = posRoleInMiddle;
						
						CameraPathBLL scriptCameraPath = objClone.GetComponent<CameraPathBLL>();

						if (scriptCameraPath != null)
						{
							scriptCameraPath.scriptCameraAnimator.orientationTarget = playerManager.transform;
							scriptCameraPath.scriptCameraAnimator.animationObject = Camera.main.transform;
							game.scriptCameraPath = scriptCameraPath;

							game.ShowHideSkipButton(true);
						}
					}

					playerManager.SetPlayerInput(false);
					
					
					if (game != null && GodBLL.quality >= Enum_Quality.Medium)
					{
						GameObject objRoadStart = GameObject.FindWithTag("RoadStart");
						if (objRoadStart != null)
						{
							game.LoadStartViewer();

							//拉镜头运动中的 视野模型组 low 不生成
							RoadNode scriptRoadNode = objRoadStart.GetComponent<RoadNode>();
							if (scriptRoadNode != null)
							{
								game.LoadViewers(true, ref scriptRoadNode.transFenSi1, ref scriptRoadNode.transFenSi2);
							}
						}
					}
				}
		
				break;
			case 70:
				Time.timeScale = 1;
		
				if (isLoadWait && iWaitTimeCounterIndex != -1) 
				{
					index = index - iLoadingStep;
				}
				break;
			case 80:

				
				if (game != null && !ConstValue.isEndless
				                 && !ConstValue.isHappyEndless
				                 )
				{
					GameObject objEnd = GameObject.FindWithTag("RoadEnd");

					if (objEnd != null)
					{
						RoadNode script = objEnd.GetComponent<RoadNode>();
						if (script != null)
						{
							game.LoadViewers(false, ref script.transFenSi1, ref script.transFenSi2);
						}
					}
				}

				break;
			case 90:

				ConstTools.LogError("---------90--------");
				
				// In the two listed stage modes, the hero starts with armor and no skill.
				if( ConstValue.attrStageMode == Enum_StageMode.答题模式 || ConstValue.attrStageMode == Enum_StageMode.手势模式)
				{
					playerManager.StartWithArmor_NoSkill();
				}
				break;
			case 100:
				ConstTools.LogError("---------100--------");
				
				QTEViewBLL.bTeachJLY = false;
				
				StopCoroutine("LoadingJiShi");
				
				OnEnterGame();	//进入游戏
				
				GodBLL.isNotClick = false;
				
				// OnEnterGame has already destroyed this object, so Update does not run again.
				return;
			default:
				break;
		}
	}

	void OnBossSkillLoadOver()
	{
		isBossSkillLoadOver = true;
	}

	void LoadGameMain()
	{
		string str = Enum_PrefabName.GameMainRoot.ToString();

		GameObject prefab = GodBLL.ins.objGameMainRoot;
		if (prefab)
		{
			Transform newItem = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(prefab.transform);
			// Trims the spawned name to the length of the GameMainRoot enum name, dropping any
			// suffix added on spawn.
			newItem.name = newItem.name.Substring(0, str.Length);

			gameRoot = newItem.GetComponent<GameRootBLL>();
			// game is null when currentBLL is not a GameMainBLL, and the later steps guarded on
			// game then do nothing.
			game = gameRoot.currentBLL as GameMainBLL;
			newItem.gameObject.SetActive(true);
		}
	}


	void LoadHero()
	{
		GodBLL.roleTypeInGame = GodBLL.roleType;

		// There is no null check on game here, so step 30 must have set it.
		playerManager = game.LoadHero(GodBLL.GetModelIndex(GodBLL.roleType));

		playerManager.ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove);

	}

	public void OnEnterGame()
	{
		if (objLoading != null)
		{
			// Unloads the loading bar's atlas material and texture, stops every coroutine on this
			// screen, starts the game, and destroys the loading object at once.
			Resources.UnloadAsset(objLoading.atlas.spriteMaterial);
			Resources.UnloadAsset(objLoading.atlas.texture);
		}
		
		StopAllCoroutines();
		
		if (game != null)
		{
			game.GameStart();
		}
		DestroyImmediate(gameObject);

	}

}

/*
 * Root of a running game scene, reachable through the static ins while it is alive. LoadPool
 * builds pools one step per call, steps 0 to 5, under objPoolParent. LoadHuanJing saves the road
 * and item managers, the current BLL and the player's position, rotation, lane and horizontal move
 * state into the temp fields. It then resets the player to the middle lane and makes the loaded
 * HuanJingRoot's BLL current. QuitHuanJing restores all of this from those fields, so the two
 * calls must be made as a pair. OnResetClick resets the time scale, spawns the loading screen and
 * destroys this root.
 */
using dradevan.Tools;
using dradevan.Item;
using dradevan.Road;
using UnityEngine;
using PathologicalGames;

public class GameRootBLL : MonoBehaviour
{
	public static GameRootBLL ins = null;
	/// <summary>
	/// True only between this root's Awake and its OnDestroy.
	/// </summary>
	public static bool isRunning()
	{
		return ins != null;
	}

    public ParentBLL currentBLL;

	public GameObject objPoolParent;

	[HideInInspector]
	public ParentBLL prevBLL;

    public ObjectManager objManager;

	void Awake ()
	{
		ins = this;

        objManager = new ObjectManager();
	}

	public void LoadPool(int step)
	{
		Transform transParent = objPoolParent.transform;		
		string s = Enum_PoolName.Game.ToString();

		// Step values outside 0–5 load nothing.
		switch (step)
		{
			case 0:
				
				// Step 0 instantiates Pool_Game straight from Resources instead of going through
				// ObjectManager; if the prefab is missing, nothing is created.
				string path = ConstTools.GetPrefabPath("Pool_Game", Enum_PrefabType.Other);

                GameObject objPrefab = Resources.Load(path) as GameObject;

                if (objPrefab != null)
                {
                    GameObject objNew = GameObject.Instantiate(objPrefab) as GameObject;

                    if (objNew != null)
                    {
                        objNew.transform.parent = transParent;
                        objNew.transform.position = Vector3.zero;
                        objNew.transform.localRotation = Quaternion.identity;
                        objNew.transform.localScale = Vector3.one;
                        objNew.name = objPrefab.name;
                    }
                }

				break;
			case 1:
				ObjectManager.LoadPrefab(s, "Pool_Road", transParent);
				break;

			case 2:
				ObjectManager.LoadPrefab(s, "Pool_Item", transParent);
				break;

			case 3:
				ObjectManager.LoadPrefab(s, "Pool_Effect", transParent);
				break;

			case 4:
				ObjectManager.LoadPrefab(s, "Pool_CameraPath", transParent);

				// The gesture sound pool is loaded only in gesture stage mode.
				if (ConstValue.enumLoadStageMode == Enum_StageMode.手势模式)
				{
					ObjectManager.LoadPrefab(s, "Pool_SoundGesture", transParent);
				}
				
				break;
			
			case 5:
				Transform transPopupRoot = ObjectManager.LoadPrefab(s, "GamePopupRoot", transParent);

				if (transPopupRoot != null)
				{
					transPopupRoot.localPosition = new Vector3(321, 123, 0);
				}

				PopupLabelBLL.Create();
				break;
		}
	}

	void Start ()
	{
		// The RT is hidden while a game root exists and shown again in OnDestroy.
		GodBLL.ins.SetVisible_RT(false);
	}

	void OnDestroy ()
	{
		ins = null;
		currentBLL = null;

        objManager = null;

		GodBLL.ins.SetVisible_RT(true);
	}
    /// <summary>
    /// Time.timeScale is global, so it affects every time-scaled update, not just this root.
    /// </summary>
    public static void SetTimeScale(float scale)
    {
        Time.timeScale = scale;
    }

	public void LoadHuanJing()
	{
		GameMainBLL.viewModel = Enum_ViewModel.HuanJing;
		currentBLL.objBaseViewParent.SetActive(false);

		// QuitHuanJing writes these saved references back into RoadManager.ins and
		// ItemManager.ins.
		tempRoadManager = RoadManager.ins;
		tempItemManager = ItemManager.ins;

		prevBLL = currentBLL;

		tempPosRoleInMiddle = PlayerManager.ins.posRoleInMiddle;
		tempPlayerPosition = PlayerManager.ins.transform.position;
		tempPlayerRotation = PlayerManager.ins.transform.rotation;
		tempPlayerRoad = PlayerManager.ins.playerCurrentRoad;

		// A new HorizonMoveData receives the five horizontal-move fields one by one, so the later
		// resets of moveHorizon do not change the saved copy.
		tempPlayerMoveData = new HorizonMoveData();

		tempPlayerMoveData.eMoveState = PlayerManager.ins.moveHorizon.eMoveState;
		tempPlayerMoveData.fCurAim = PlayerManager.ins.moveHorizon.fCurAim;
		tempPlayerMoveData.fCurPos = PlayerManager.ins.moveHorizon.fCurPos;
		tempPlayerMoveData.fMaxDis = PlayerManager.ins.moveHorizon.fMaxDis;
		tempPlayerMoveData.fSpeedH = PlayerManager.ins.moveHorizon.fSpeedH;

		// For the HuanJing view the player is centred with no horizontal motion, using speed 10
		// and a range of 2.55.
		PlayerManager.ins.moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
		PlayerManager.ins.moveHorizon.fSpeedH = 10;
		PlayerManager.ins.moveHorizon.fMaxDis = 2.55f;
		PlayerManager.ins.moveHorizon.fCurPos = 0.0f;
		PlayerManager.ins.moveHorizon.fCurAim = 0.0f;

        BuffManager.ins.RestoreSpeed(null);

		PlayerManager.ins.playerCurrentRoad = Enum_PlayerCurrentRoad.Middle;

		PlayerManager.ins.PauseSpeedUpCounter();

		PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.huanjing);

		PlayerManager.ins.posRoleInMiddle = Vector3.zero;

		PlayerManager.ins.transform.rotation = Quaternion.identity;

		GameMainBLL.ins.uiRootBLL.ShowUIEffect("TanMu_XinLiuHuanjing", new Vector3(-60, -100, 0), new Vector3(70, 70, 1));

		EffectManager.LoadEffect("HJ_PlayerLocation", PlayerManager.ins.transform, Vector3.zero, Quaternion.identity);

		Transform transHuanJing = ObjectManager.LoadPrefab(Enum_PoolName.Game.ToString(), "HuanJingRoot", this.transform);

		// currentBLL changes only when both the root and its HuanJingBLL component exist.
		if (transHuanJing != null)
		{
			HuanJingBLL huanJingBLL = transHuanJing.GetComponent<HuanJingBLL>();

			if (huanJingBLL != null)
			{
				currentBLL = huanJingBLL;
				huanJingBLL.playerManager = PlayerManager.ins;
				huanJingBLL.MoveCameraInPlayer();
			}
		}

		PlayerManager.ins.EnterHuanjing();
	}

	public void QuitHuanJing()
	{
        // The camera is moved back under the HuanJing BLL before that object is deactivated. This
        // relies on LoadHuanJing having set currentBLL and prevBLL.
        currentBLL.mainCamera.transform.parent = currentBLL.transform;
        currentBLL.gameObject.SetActive(false);

        GameMainBLL.viewModel = Enum_ViewModel.Base;
        RoadManager.ins = tempRoadManager;
        ItemManager.ins = tempItemManager;

        currentBLL = prevBLL;
        prevBLL = null;

        currentBLL.objBaseViewParent.SetActive(true);
        GodBLL.SetRenderSetting(currentBLL.renderSetting);

        PlayerManager.ins.transform.position = tempPlayerPosition;
        PlayerManager.ins.transform.rotation = tempPlayerRotation;
        PlayerManager.ins.playerCurrentRoad = tempPlayerRoad;

        PlayerManager.ins.moveHorizon.eMoveState = tempPlayerMoveData.eMoveState;
        PlayerManager.ins.moveHorizon.fCurAim = tempPlayerMoveData.fCurAim;
        PlayerManager.ins.moveHorizon.fCurPos = tempPlayerMoveData.fCurPos;
        PlayerManager.ins.moveHorizon.fMaxDis = tempPlayerMoveData.fMaxDis; 
        PlayerManager.ins.moveHorizon.fSpeedH = tempPlayerMoveData.fSpeedH;

        // Resumes the speed-up counter that LoadHuanJing paused.
        PlayerManager.ins.ResumeSpeedUpCounter();
        PlayerManager.ins.RecoverPlayerSpeed();
        PlayerManager.ins.posRoleInMiddle = tempPosRoleInMiddle;

        PlayerManager.ins.QuitHuanjing();
    }

	private RoadManager tempRoadManager;
	private ItemManager tempItemManager;

	private HorizonMoveData tempPlayerMoveData;
	private Vector3 tempPlayerPosition = new Vector3();
	private Enum_PlayerCurrentRoad tempPlayerRoad = Enum_PlayerCurrentRoad.Middle;
	private Vector3 tempPosRoleInMiddle = new Vector3();
	private Quaternion tempPlayerRotation = Quaternion.identity;

	public void OnResetClick()
	{
		GameRootBLL.SetTimeScale(1.0f);
		string path = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);

        GameObject objPrefab = Resources.Load(path) as GameObject;

        if(objPrefab)
        {
            Transform transformNew = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(objPrefab.transform);
        }

		// DestroyImmediate runs OnDestroy before returning, so ins is cleared and the RT is shown
		// again within this call.
		Object.DestroyImmediate(this.gameObject);
	}
}

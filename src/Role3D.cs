/*
 * Builds a small showcase of hero models under objParentHero, one per role or per form depending
 * on eType3D, and keeps one model at the display position while the rest wait at the idle spot.
 * Awake picks the starting index from GodBLL, and Start instantiates the prefabs into
 * playerManager. Calls made before Start (SetForm, LinkNameRender) only store state, which Start
 * then applies. Later calls to ShowCharacter, SetForm or ChangeCharacter fade the old model out
 * and, after fChangeCharacterDelay, a TimeCounter callback swaps the two models' positions, fades
 * the new one in and reports its index through ResetName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Role3D : MonoBehaviour
{
	public Enum_Role3D_Type eType3D;

	public GameObject objParentHero;

	/// <summary>
	/// One slot per model index: 2 in role mode, 6 in form mode. It stays null until Start, and a
	/// slot stays null when its prefab failed to load.
	/// </summary>
	private PlayerManager[] playerManager;

	public GameObject objRoleUi;

	public GameObject objCamera;

	/// <summary>
	/// Index of the model treated as shown. ShowCharacter compares against it to decide whether a
	/// switch is needed.
	/// </summary>
	private int iOldIndex;

	//改变名字回调
	private Role3D.delegate_ResetName ResetName;

    //渲染
    private PlayerMaterial.delegate_UseHiddingRate tmpFunc;

	//变身
	private int iForm;

	//Hero自身的位置
	public Vector3 v3PosRole = new Vector3(0f, 0f, 0f);

	//Hero待机位置
	private Vector3 v3PosIdle = new Vector3(10f, -0.1f, -1.3f);

	//Hero阴影的位置
	private Vector3 v3PosBack = new Vector3(0f, 0f, -2f);

    //Hero自身的旋转
    private Quaternion rotateRole = Quaternion.identity;

	//Hero自身的大小
	public Vector3 v3ScaleRole = new Vector3(1f, 1f, 1f);

	//清假位置
	private Vector3 v3Pos_Qingjia = new Vector3(-1f, 0f, -1.3f);

    //清假旋转
	private Quaternion rotateQingjia = new Quaternion(0f, Mathf.Sin(0.3926991f), 0f, Mathf.Cos(0.3926991f));

	//清假大小
	private Vector3 v3Scale_Qingjia = new Vector3(1.2f, 1.2f, 1.2f);

	//摄像机位置
	private Vector3 v3Camera = new Vector3(0f, 3f, 12f);

	//时间控制
	private int iTimeCounterIndex = -1;

	/// <summary>
	/// Model to park when the pending timer fires. It is written only when no timer is pending, so
	/// a burst of switches parks the first model shown.
	/// </summary>
	private int iIndexOld_needingMove = -1;

	//设置英雄渐隐渐现的时间
	public float fChangeCharacterDelay = 0.5f; //切换英雄

	public float fTimeIconMove = 0.5f;

	public float fTimeWaitYingHua = 0.2f;

    public float fTimeHalfShow = 0.4f;


    /// <summary>
    /// Runs before Start so that Start_WithForm knows which form to place at the display position.
    /// </summary>
    public void Awake()
    {
        switch (eType3D)
        {
            case Enum_Role3D_Type.E_ROLE:
                iOldIndex = (int)GodBLL.roleType_NSNS;
                break;
            case Enum_Role3D_Type.E_FORM:
                iOldIndex = (int)GodBLL.formType_NSNS;
                // EnumLength is not a real form, so it maps to index 0, the first form.
                if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength)
                {
                    iOldIndex = 0;
                }
                iForm = iOldIndex;
                break;
            default:
                dradevan.Tools.Debug.LogError("是吧，出问题了吧.");
                break;
        }
    }

	private void Start()
	{
		switch (eType3D)
		{
		case Enum_Role3D_Type.E_ROLE:
			Start_WithRole();
			break;
		case Enum_Role3D_Type.E_FORM:
			Start_WithForm();
			break;
		default:
			dradevan.Tools.Debug.LogError("是吧，出问题了吧.");
			break;
		}
	}

	/// <summary>
	/// Before Start has filled playerManager, this only records the form so the model is placed
	/// directly. Afterwards it runs the delayed fade-and-swap through ShowCharacter.
	/// </summary>
	public void SetForm(RoleData.NSNS_FormType theForm)
	{
		if (eType3D != Enum_Role3D_Type.E_FORM)
		{
			return;
		}
		if (playerManager != null  && playerManager.Length!=0)
		{
			ShowCharacter((int)theForm);
		}
		else
		{
			iOldIndex = (int)theForm;
			iForm = iOldIndex;
		}
	}

	private void Start_WithRole()
	{
		// Two role models are loaded, indexed by the RoleData.NSNS_RoleType value.
		int num = 2;
		playerManager = new PlayerManager[num];
		string text = "Hero";
		for (int i = 0; i < playerManager.Length; i++)
        {
			text = "Role_";
			// The prefab name is "Role_" followed by the enum name of index i, loaded from
			// Prefabs/Hero.
			text += ((RoleData.NSNS_RoleType)i).ToString();

			GameObject gameObject = Resources.Load("Prefabs/Hero/" + text) as GameObject;
			// When a prefab is missing, its playerManager slot stays null, which the later null
			// checks rely on.
			if (gameObject)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				gameObject2.transform.parent = objParentHero.transform;
				gameObject2.name = text;
				// Only the currently selected role stands at v3PosRole; every other model waits at
				// v3PosIdle.
				if (i == (int)GodBLL.roleType_NSNS)
				{
					gameObject2.transform.localPosition = v3PosRole;
					iOldIndex = i;
				}
				else
				{
					gameObject2.transform.localPosition = v3PosIdle;
				}
				gameObject2.transform.localRotation = rotateRole;
				gameObject2.transform.localScale = v3ScaleRole;

                //防止物理碰撞

                gameObject2.GetComponent<Rigidbody>().useGravity = false;
                // The prefab must carry Rigidbody and PlayerCamera, otherwise this throws.
                // Freezing all constraints keeps the showcase model from being moved by physics.
                gameObject2.GetComponent<PlayerCamera>().enabled = false;
                gameObject2.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

				playerManager[i] = gameObject2.GetComponent<PlayerManager>();
				// Clearing isLoadInGame and the run speed puts the PlayerManager into menu display
				// mode before the idle animation starts.
				playerManager[i].isLoadInGame = false;
				playerManager[i].fRunSpeed_Cur = 0f;
				playerManager[i].AnimatorIdle();

                //渲染函数
                if (playerManager[i].GetComponent<PlayerMaterial>().UseHiddingRate == null)
                {
                    // tmpFunc holds a render callback passed to LinkNameRender before Start ran.
                    // It is applied only if the material has no callback yet.
                    playerManager[i].GetComponent<PlayerMaterial>().UseHiddingRate = tmpFunc;
                }
			}
		}
        // The intro show animation plays only when entering with iTypeEnterView 0 on the DouShi
        // view. Otherwise the stored button is clicked.
        if ((GodBLL.ins != null) && (GodBLL.ins.iTypeEnterView == 0) && (GodBLL.viewButtom == Enum_viewButtom.DouShi))
        {
            StartCoroutine(ShowAction());
        }
        else if ((GodBLL.ins != null) && (GodBLL.ins.button_cs != null))
        {
            GodBLL.ins.button_cs.ClickButton();
        }
	}

    private void Start_WithForm()
    {
        // Six form models are loaded, with index i cast to RoleData.NSNS_FormType to build each
        // prefab name.
        int count = 6;
        playerManager = new PlayerManager[count];

        string heroModelName = "Hero";
        for (int i = 0; i < playerManager.Length; i++)
        {
            heroModelName = "Role_";
            heroModelName += ((RoleData.NSNS_FormType)i).ToString();
            GameObject prefabHero = Resources.Load("Prefabs/Hero/" + heroModelName) as GameObject;
            if (prefabHero)
            {
                GameObject hero = Instantiate(prefabHero, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                hero.transform.parent = objParentHero.transform;
                hero.name = heroModelName;
                // iForm was set by Awake or by an early SetForm, so that form starts at the
                // display position.
                if (i == iForm)
                {
                    hero.transform.localPosition = v3PosRole;
                    iOldIndex = i;
                }
                else
                {
                    hero.transform.localPosition = v3PosIdle;
                }
                hero.transform.localRotation = rotateRole;
                hero.transform.localScale = v3ScaleRole;

                //防止物理碰撞
                hero.GetComponent<Rigidbody>().useGravity = false;
                hero.GetComponent<PlayerCamera>().enabled = false;
                hero.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

                playerManager[i] = hero.GetComponent<PlayerManager>();
                playerManager[i].isLoadInGame = false;
                playerManager[i].fRunSpeed_Cur = 0f;
                playerManager[i].AnimatorIdle();

                //渲染函数
                if (playerManager[i].GetComponent<PlayerMaterial>().UseHiddingRate == null)
                {
                    playerManager[i].GetComponent<PlayerMaterial>().UseHiddingRate = tmpFunc;
                }
            }
        }
        // Same entry rule as the role branch.
        if (GodBLL.ins != null && GodBLL.ins.iTypeEnterView == 0 && GodBLL.viewButtom == Enum_viewButtom.DouShi)
        {
            StartCoroutine(ShowAction());
        }
        else if (GodBLL.ins != null && GodBLL.ins.button_cs != null)
        {
            GodBLL.ins.button_cs.ClickButton();
        }
    }

	/// <summary>
	/// Places hero k in a row spaced 2 units apart along negative x. For example, k = 3 gives x =
	/// -6, at z -2 when isBack is true or at y -0.1, z -1.3 when it is false.
	/// </summary>
	private void SetHeroPos(int k, Transform t_hero, bool isBack)
	{
		if (isBack)
		{
			t_hero.localPosition = new Vector3((float)(k * -2), 0f, -2f);
		}
		else
		{
			t_hero.localPosition = new Vector3((float)(k * -2), -0.1f, -1.3f);
		}
	}

	private void SetYingZiPos(bool isBack)
	{
		if (!isBack)
		{
		}
	}

	/// <summary>
	/// The index is read after the half-second wait, so a switch made during the wait is honoured.
	/// </summary>
	private IEnumerator ShowAction() //展示形象
	{
		yield return new WaitForSeconds(0.5f);
		int kkk = -1;//当前英雄形象ID
		switch (eType3D)
		{
		case Enum_Role3D_Type.E_ROLE:
			kkk = (int)GodBLL.roleType_NSNS;
			break;
		case Enum_Role3D_Type.E_FORM:
			kkk = iForm;
			break;
		default:
			dradevan.Tools.Debug.LogError("看吧，还是出问题了吧");
			break;
		}
		// A missing prefab leaves a null slot; the check skips the animation in that case.
		if (kkk < playerManager.Length && playerManager[kkk] != null)
		{
			playerManager[kkk].AnimatorHeroShow();
		}
	}

    //展示形象玩动作后转为idle动作
	public void SetActionIdle(int index)
	{
		// Safe to call before Start or with an unloaded slot: either case does nothing.
		if (playerManager != null && index < playerManager.Length && playerManager[index] != null)
		{
			playerManager[index].AnimatorIdle();
		}
	}

    //改变形象播放动作
	public void ChangeRoleAction()
	{
        // kkk is the model currently shown: the role index in role mode, iForm in form mode.
        int kkk = -1;
        switch (eType3D)
        {
            case Enum_Role3D_Type.E_ROLE:
                kkk = (int)GodBLL.roleType_NSNS;
                break;
            case Enum_Role3D_Type.E_FORM:
                kkk = iForm;
                break;
            default:
                dradevan.Tools.Debug.LogError("看吧，还是出问题了吧");
                break;
        }
		if (kkk < playerManager.Length && playerManager[kkk] != null)
		{
            playerManager[kkk].AnimatorIdle();
            // In form mode, when GodBLL.IsHaveChongKe holds for iForm, the show animation replays.
            // The coroutine runs on GodBLL.ins, so it belongs to that object rather than this one.
            if (eType3D == Enum_Role3D_Type.E_FORM && GodBLL.IsHaveChongKe((RoleData.NSNS_FormType)iForm))
            {
                GodBLL.ins.StartCoroutine(ShowAction());
            }
		}
	}

	//传递进去的role type ，选择形象播放动作
	public void ChangeRoleAction(RoleData.RoleType type)
	{
		// GodBLL.GetTypeName maps the RoleType to a model index. That model gets idle plus a
		// queued show animation, and every other model is set to idle.
		int typeName = GodBLL.GetTypeName(type);
		for (int i = 0; i < playerManager.Length; i++)
		{
			if (typeName == i)
			{
                if (playerManager[typeName] != null)
                {
                    playerManager[typeName].AnimatorIdle();
                    GodBLL.ins.StartCoroutine(ShowAction());
                }
			}
			else
			{
				SetActionIdle(i);
			}
		}
	}

	/// <summary>
	/// Starts a switch. The old model fades now, and ChangeCharacter_ completes the swap after
	/// fChangeCharacterDelay. Returns at once if Start has not run.
	/// </summary>
	public void ChangeCharacter(int indexOld, int indexNew)
	{
		if (playerManager == null)
		{
			return;
		}
		if (playerManager[indexOld].GetComponent<PlayerMaterial>() != null)
		{
			// The fade uses a 0.2 first argument, then fTimeWaitYingHua and fChangeCharacterDelay.
			playerManager[indexOld].GetComponent<PlayerMaterial>().WaitAndHalfHide(0.2f, fTimeWaitYingHua, fChangeCharacterDelay);
		}
		List<object> list = new List<object>();
		list.Add(indexOld);
		list.Add(indexNew);
		// Example: switching A to B, then B to C before the timer fires. The first call records A;
		// the second clears the pending timer and keeps A. When the timer fires, A is parked and C
		// shown, and B never reaches the display spot.
		if (iTimeCounterIndex != -1)
		{
			TimeCounter.ClearTimeData(iTimeCounterIndex);
		}
		else
		{
			iIndexOld_needingMove = indexOld;
		}
		// The callback receives [indexOld, indexNew]. The stored handle allows a later call to
		// cancel it.
		iTimeCounterIndex = TimeCounter.AddTimeData(fChangeCharacterDelay, ChangeCharacter_, list, false);
	}

	/// <summary>
	/// Always uses the role index, whatever eType3D is. The model is faded and moved to the idle
	/// spot right away.
	/// </summary>
	public void ShowNoCharacter()
	{
		int num = (int)GodBLL.roleType_NSNS;
		if (playerManager != null && playerManager[num] != null && playerManager[num].GetComponent<PlayerMaterial>() != null)
		{
			playerManager[num].GetComponent<PlayerMaterial>().WaitAndHalfHide(0.2f, fTimeWaitYingHua, fChangeCharacterDelay);
			playerManager[num].transform.localPosition = v3PosIdle;
			SetActionIdle(num);
		}
	}

	/// <summary>
	/// Undoes ShowNoCharacter and ShowQingjia: display position, rotation and scale, restored
	/// colour, a fade-in over fTimeHalfShow, and the main-menu model.
	/// </summary>
	public void ReShowCharacter()
	{
		int num = (int)GodBLL.roleType_NSNS;
		if (playerManager != null && playerManager[num] != null)
		{
			playerManager[num].transform.localPosition = v3PosRole;
			if (playerManager[num].GetComponent<PlayerMaterial>() != null)
			{
				playerManager[num].GetComponent<PlayerMaterial>().RestoreColor();
			}
			playerManager[num].GetComponent<PlayerMaterial>().HalfHide(0.2f, 1f, fTimeHalfShow);
			playerManager[num].transform.localRotation = rotateRole;
			playerManager[num].transform.localScale = v3ScaleRole;
			playerManager[num].ChangePlayerModel_MainMenu(true);
		}
	}

    //展示清假形象
	public void ShowQingjia()
	{
		// Requires Start to have run and the role slot to be loaded.
		int num = (int)GodBLL.roleType_NSNS;
		playerManager[num].transform.localPosition = v3Pos_Qingjia;
		// rotateQingjia is (0, sin(π/8), 0, cos(π/8)), a half angle of π/8, so the model turns 45°
		// about Y.
		playerManager[num].transform.localRotation = rotateQingjia;
		playerManager[num].transform.localScale = v3Scale_Qingjia;
		playerManager[num].ChangePlayerModel_MainMenu(false);
		playerManager[num].AnimatorIdleQing();
	}

    //成功解锁新英雄特效
	public void UnlockHero()
	{
		// The unlock effect spawns under objParentHero at the display position, not on a specific
		// model.
		GameObject gameObject = Resources.Load("Prefabs/Effect/Jiesuo") as GameObject;
		GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		gameObject2.transform.parent = objParentHero.transform;
		gameObject2.transform.localPosition = v3PosRole;
	}

    //变身
	private void ChangeCharacter_(List<object> something)
	{
        // Unity's overloaded equality makes a destroyed component compare equal to null, so the
        // delayed callback returns if this object was destroyed before the timer fired.
        if (this == null)
        {
            return;
        }
		int num = (int)something[0];
		int num2 = (int)something[1];
		// The parked model is the one recorded when the first pending switch began, not
		// something[0].
		playerManager[iIndexOld_needingMove].transform.localPosition = v3PosIdle;
		SetActionIdle(iIndexOld_needingMove);
        // ChangeRoleAction runs before the new model is moved, and it animates the index selected
        // by iForm or the role type.
        ChangeRoleAction();
		playerManager[num2].transform.localPosition = v3PosRole;
		playerManager[num2].transform.localRotation = Quaternion.identity;
		// Clearing the handle marks no timer pending, so the next ChangeCharacter records its own
		// old index.
		iTimeCounterIndex = -1;
		if (playerManager[iIndexOld_needingMove].GetComponent<PlayerMaterial>() != null)
		{
			playerManager[iIndexOld_needingMove].GetComponent<PlayerMaterial>().RestoreColor();
		}
		if (playerManager[num2].GetComponent<PlayerMaterial>() != null)
        {
			playerManager[num2].GetComponent<PlayerMaterial>().RestoreColor();
        }
        playerManager[num2].GetComponent<PlayerMaterial>().HalfHide(0.2f, 1f, fTimeHalfShow);
        // ResetName receives the new model's index, for example to update a displayed name.
        if (ResetName != null)
		{
			ResetName.Invoke(num2);
		}
	}

    //渲染函数载入
	public void LinkNameRender(PlayerMaterial.delegate_UseHiddingRate theFunc, Role3D.delegate_ResetName funcSetName)
	{
        // After Start the callback is written to every model's material. Before Start it is parked
        // in tmpFunc for the loading loop.
        if (playerManager != null)
        {
            for (int i = 0; i < playerManager.Length; i++)
            {
                playerManager[i].GetComponent<PlayerMaterial>().UseHiddingRate = theFunc;
            }
        }
        else
        {
            // Every slot must be loaded when this runs after Start, since the loop does not check
            // for null.
            tmpFunc = theFunc;
        }
		ResetName = funcSetName;
	}

    //判断Hero是否在展示位置
	public bool IsMyHeroStand(Transform transHero)
	{
		// Counts as standing when within about 0.0032 units of v3PosRole, because the squared
		// distance limit is 1e-5.
		if ((transHero.localPosition - v3PosRole).sqrMagnitude < 1e-05f)
		{
			return true;
		}
		return false;
	}

    //显示形象
	public void ShowCharacter()
	{
		// Reads the target index from GodBLL, applying the same EnumLength-to-0 rule as Awake.
		int num = -1;
		switch (eType3D)
		{
		case Enum_Role3D_Type.E_ROLE:
			num = (int)GodBLL.roleType_NSNS;
			break;
		case Enum_Role3D_Type.E_FORM:
			num = (int)GodBLL.formType_NSNS;
			if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength)
			{
				num = 0;
			}
			iForm = num;
			break;
		default:
			dradevan.Tools.Debug.LogError("看吧，还是出问题了吧");
			break;
		}
		if (num != iOldIndex)
		{
			// iOldIndex updates immediately even though the visual swap is delayed, so a second
			// call compares against the new target.
			ChangeCharacter(iOldIndex, num);
			iOldIndex = num;
		}
	}

    //显示形象
	public void ShowCharacter(int iForm_)
	{
		// iForm is set even outside form mode; the mismatch is only logged.
		int num = iForm_;
		iForm = num;
		if (eType3D != Enum_Role3D_Type.E_FORM)
        {
            dradevan.Tools.Debug.LogError("看吧，还是出问题了吧");
        }
		if (num != iOldIndex)
		{
			ChangeCharacter(iOldIndex, num);
			iOldIndex = num;
		}
	}

    //获取当前英雄位置
	public Vector3 GetCharacterPos()
	{
		// Returns the world position of the iForm model, whatever eType3D is.
		return playerManager[iForm].transform.position;
	}

    //旋转hero
	public void RotateTheRole(float fRotation)
	{
		int num = -1;
		switch (eType3D)
		{
		case Enum_Role3D_Type.E_ROLE:
			num = (int)GodBLL.roleType_NSNS;
			break;
		case Enum_Role3D_Type.E_FORM:
			num = iForm;
			break;
		default:
			dradevan.Tools.Debug.LogError("看吧，还是出问题了吧");
			break;
		}
		// Resetting to identity first makes fRotation an absolute yaw in degrees: two calls with
		// 30 leave the model at 30°, not 60°.
		playerManager[num].transform.localRotation = Quaternion.identity;
		playerManager[num].transform.Rotate(0f, fRotation, 0f);
	}

    //形象解锁播放生成光圈特效
	public void LoadUnlockRoleEffect()
	{
		// The revive effect is parented to the current form model, so it follows that model at its
		// origin with unit scale.
		Transform transform = playerManager[iForm].transform;
		GameObject gameObject = Resources.Load("Prefabs/NSNS_Effect/Player_Revive") as GameObject;
		GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		gameObject2.transform.parent = transform;
		gameObject2.transform.localPosition = Vector3.zero;
		gameObject2.transform.localRotation = Quaternion.identity;
		gameObject2.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Receives the index of the model that just became visible.
	/// </summary>
	public delegate void delegate_ResetName(int i);
}

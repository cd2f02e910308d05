/*
 * Boss object that runs the boss intro camera and then a tutorial step, and does no fighting: its
 * hit, death, animation and effect hooks are empty. BeginBossShow first asks ForbiddenTheShow,
 * which lets each gesture tutorial play once by recording a PlayerPrefs key. It then takes the
 * boss camera, pauses the game and schedules OnEvent after fEventTime. OnEvent branches on
 * eVB_Type, and the first-gesture case freezes time until ItemGestureManager calls TheGesture_OK.
 * The camera's end callback, EndBossShow, resumes play and hides this object.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class VoidBoss : BasicBoss
{
    /// <summary>
    /// 触发时间
    /// </summary>
    public float fEventTime = 0.5f;

    /// <summary>
    /// 触发类型
    /// </summary>
    public Enum_VoidBoss_Type eVB_Type = Enum_VoidBoss_Type.Length;

    /// <summary>
    /// Sets itself as BasicBoss.ins directly. Cameras are picked by cameraName among the BossCamera
    /// components on this object, and a later match overwrites an earlier one. BeginBossShow needs
    /// a "bossShow" camera to be found here.
    /// </summary>
    void Start()
    {
        BasicBoss.ins = this;
        fBossLife = fBossMaxLife;
        myAI = transform.FindChild("skill").GetComponent<BossAI>();

        BossCamera[] cameras = transform.GetComponents<BossCamera>();
        foreach (BossCamera cam in cameras)
        {
            if (cam.cameraName == "bossShow") bossShow = cam;
            if (cam.cameraName == "bossDead") bossDead = cam;
        }
    }
    void Update()
    {
        if (!IsActive())
        {
            return;
        }
        if (GameMainBLL.isPauseAllExceptHero)
        {
            return;
        }
        if (Time.timeScale == 0f)
        {
            return;
        }

        UpdateBossPosition();
    }

    /// <summary>
    /// 触发表演
    /// </summary>
    public override void BeginBossShow()
    {
        // If the tutorial was already recorded, the whole show is skipped and bActive is left
        // unchanged.
        if (ForbiddenTheShow()) return;

        bActive = true;
        bossShow.cameraObject = GameMainBLL.ins.bossCamera;
        bossShow.cameraObject.SetActive(true);
        // Depth 5 makes the boss camera render after any camera with a lower depth.
        bossShow.cameraObject.camera.depth = 5;
        bossShow.InitialPos(GameMainBLL.ins.mainCamera.transform.position, PlayerManager.ins.GetCameraAim());
        bossShow.InitialAim(transform.position, transform.rotation);
        bossShow.end = this.EndBossShow;
        bossShow.ActiveCamera();
        PlayerManager.ins.PauseGame_ForShow(Enum_PauseTypeForShow.BossShow);

        // Schedules OnEvent fEventTime after the show starts; OnEvent ignores its list argument.
        TimeCounter.AddTimeData(fEventTime, OnEvent, null, false);

        if (ConstValue.attrStageMode == Enum_StageMode.手势模式)
        {
            GameMainBLL.ins.EndGesture();
        }
    }

    private void OnEvent(List<object> nothing)
    {
        // A type with no case, such as the default Length, only loads the Archer teaching dialog.
        switch (eVB_Type)
        {
            case Enum_VoidBoss_Type.E_VB_GestureFirst:
            {
                GameMainBLL.ins.BeginGesture();
                StopAndWaitforTheGesture();
            }
                break;
            case Enum_VoidBoss_Type.E_VB_GestureQiqiu:
            {
                GameMainBLL.ins.BeginGesture();
                GameMainBLL.ins.LoadTeachDialog(Enum_TeachDialogType.GestureQiqiu);
            }
                break;
            default:
            {
                GameMainBLL.ins.LoadTeachDialog(Enum_TeachDialogType.Archer);
            }
                break;
        }
    }


    /// <summary>
    /// 结束表演
    /// </summary>
    public override void EndBossShow()
    {
        // Disables and releases the shared boss camera and end callback, then resumes play and
        // hides this boss object.
        bossShow.cameraObject.SetActive(false);
        bossShow.cameraObject = null;
        bossShow.end = null;
        PlayerManager.ins.ResumeGame_ForShow(Enum_PauseTypeForShow.BossShow);
        transform.gameObject.SetActive(false);
        if (ConstValue.attrStageMode == Enum_StageMode.手势模式)
        {
            DetachIns();
        }
    }

    #region CallFunc

    /// <summary>
    /// Shared boss code may call these overrides, and on this type they do nothing.
    /// </summary>
    public override void DestroyCars()
    {
    }

    public override void BeijiEnd()
    {
    }
    public override void BossDead()
    {
    }
    public override void BossHurt()
    {
    }
    public override void ChangeAnimator(Enum_BossAnimatorState eState)
    {
    }

    public override void ChangeAnimator_DoAttack(int iState)
    {
    }
    public override void LoadEffect_chuchang()
    {
    }
    #endregion CallFunc

    #region TryStopGame

    private bool ForbiddenTheShow()
    {
        switch (eVB_Type)
        {
            case Enum_VoidBoss_Type.E_VB_GestureFirst:
            {
                // Only the presence of the key counts, not its value. The first call stores the
                // key and returns false so the show runs, and every later call returns true.
                if (PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyTeach_GestureFirst.ToString()))
                {
                    return true;
                }
                ConstTools.SetPlayerPrefsState(Enum_PlayerPrefsKey.KeyTeach_GestureFirst.ToString(), 0);
                return false;
            }
            case Enum_VoidBoss_Type.E_VB_GestureQiqiu:
            {
                if (PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyTeach_Gesture_QiQiu.ToString()))
                {
                    return true;
                }
                ConstTools.SetPlayerPrefsState(Enum_PlayerPrefsKey.KeyTeach_Gesture_QiQiu.ToString(), 0);
                return false;
            }
            default:
                return false;
        }
    }

    /// <summary>
    /// 处理第一次神装的停止游戏操作
    /// </summary>
    private void StopAndWaitforTheGesture()
    {
        // Freezing time also stops Update here, so the boss stays put until the gesture callback
        // resumes play.
        GameRootBLL.SetTimeScale(0);
        TimeCounter.PauseSomeCounter();

        if (null != GameMainBLL.ins)
        {
            GameMainBLL.ins.uiRootBLL.Pause_TimeGame_Curr();
        }
        ItemGestureManager.OnceGOK_Callback = TheGesture_OK;

        ShowHandDraw();

    }

    /// <summary>
    /// 解除第一次神装的停止游戏操作
    /// </summary>
    private void TheGesture_OK()
    {
        // Undoes each pause step in turn and sets the time scale to exactly 1, not to any earlier
        // value.
        GameRootBLL.SetTimeScale(1);
        TimeCounter.ResumeSomeCounter();

        if (null != GameMainBLL.ins)
        {
            GameMainBLL.ins.uiRootBLL.Resume_TimeGame_Curr();
        }
        HideHandDraw();
    }

    private void ShowHandDraw()
    {
        GameMainBLL.ins.uiRootBLL.theHandDraw.gameObject.SetActive(true);
    }

    private void HideHandDraw()
    {
        GameMainBLL.ins.uiRootBLL.theHandDraw.gameObject.SetActive(false);
    }

    #endregion TryStopGame
}

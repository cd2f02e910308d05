/*
 * Drives one Zhutian boss variant on top of BasicBoss. Awake and OnSpawned register it through
 * UniqueBoss. Start wires the "shudun" body and the skill components from the "skill" child, hides
 * the body and schedules the portrait. Update moves the boss only while play is running. CastSkill
 * picks a random ready skill, generic animator states map to this boss's own clip numbers, and the
 * effect hooks spawn entrance and ultimate visuals.
 */
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class ZhutianTongzi : BasicBoss
{
    /// <summary>
    /// BOSS头像
    /// </summary>
    public BossView scriptBossView;

    private void Awake()
    {
        UniqueBoss();
    }

    /// <summary>
    /// Running Start again resets life to full, re-reads the children and hides the body on every
    /// spawn, not only the first.
    /// </summary>
    private void OnSpawned()
    {
        UniqueBoss();
        Start();
    }

    void Start ()
    {
        // Acts on the shared BasicBoss.ins. The move effect is turned off, and below Medium
        // quality it is also deactivated and its reference cleared so later null checks skip it.
        if (null != BasicBoss.ins.effectBossMove)
        {
            BasicBoss.ins.EffectBossMove(false);
            if (GodBLL.quality < Enum_Quality.Medium)
            {
                BasicBoss.ins.effectBossMove.SetActive(false);
                BasicBoss.ins.effectBossMove = null;
            }
        }

        fBossLife = fBossMaxLife;
        // Children named "shudun" and "skill" must exist. Each skill array holds every component
        // of that type on the single "skill" child.
        animatorManager = transform.FindChild("shudun").GetComponent<BossAnimator>();
        fsSkills = transform.FindChild("skill").GetComponents<FarStrikeSkill>();
        fnSkills = transform.FindChild("skill").GetComponents<FarNormalSkill>();
        msSkills = transform.FindChild("skill").GetComponents<MeleeStrikeSkill>();
        mnSkills = transform.FindChild("skill").GetComponents<MeleeNormalSkill>();
        myAI = transform.FindChild("skill").GetComponent<BossAI>();

        bossObject = transform.FindChild("shudun").gameObject;
        bossObject.SetActive(false);

        ShowView();

        // Base setup runs last, after every field above is filled.
        base.Start();
    }

 

    /// <summary>
    /// 输出战斗头像
    /// </summary>
    public void ShowView()
    {
        StartCoroutine(ShowBossViewMethod());
    }

    System.Collections.IEnumerator ShowBossViewMethod()
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 holds the portrait back until
        // time runs again.
        yield return new WaitForSeconds(1f);
        if (null != scriptBossView)
        {
            scriptBossView.gameObject.SetActive(true);
        }
    }
    void Update ()
    {
        // Position updates stop while the boss is inactive, during a hero-only pause, or while
        // time is frozen.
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
    /// 车撞到Boss身上的处理,显示头像震动
    /// </summary>
    public override void DestroyCars()
    {
        if (null != scriptBossView)
        {
            scriptBossView.KnockFly();
        }
    }

    /// <summary>
    /// 闪躲结束
    /// </summary>
    public override void BeijiEnd()
    {
        ChangeAnimator(Enum_BossAnimatorState.idle);
        myAI.IncompleteReset();
    }

    #region CastSkill

    /// <summary>
    /// 施放技能
    /// </summary>
    public bool CastSkill(Enum_BossSkillType skillType)
    {
        BossSkill[] skills = GetSkillsByType(skillType);
        if (skills.Length == 0)
        {
            return false;
        }
        // Starts at a random index and wraps round, taking the first skill not in cooldown; with 3
        // skills and offset 2 it checks 2, 0, 1. It returns false if there are no skills or all
        // are cooling down, and then leaves eCurSkillType and nSkillIndex untouched.
        int offset = UnityEngine.Random.Range(0, skills.Length);
        for (int i = 0; i < skills.Length; ++i)
        {
            if (!skills[(offset + i) % skills.Length].IsInCoolDown())
            {
                eCurSkillType = skillType;
                nSkillIndex = (offset + i) % skills.Length;
                skills[(offset + i) % skills.Length].CastSkill();
                return true;
            }
        }
        return false;
    }

    #endregion CastSkill

    #region Animator

    public override void ChangeAnimator(Enum_BossAnimatorState eState)
    {
        // Generic states go through the mapping below, and the resulting enum is sent to the
        // animator as an int.
        Enum_ZhutianAnimatorState eAni = GetZhutianAnimatorState(eState);
        animatorManager.ChangeAnimatorState((int)eAni);
    }

    /// <summary>
    /// 将通用状态转换为自己的备份
    /// </summary>
    private Enum_ZhutianAnimatorState GetZhutianAnimatorState(Enum_BossAnimatorState eState)
    {
        switch (eState)
        {
            case Enum_BossAnimatorState.idle:
                return Enum_ZhutianAnimatorState.idle;
            case Enum_BossAnimatorState.bossShow:
                return Enum_ZhutianAnimatorState.bossShow;
            case Enum_BossAnimatorState.attacked:
                return Enum_ZhutianAnimatorState.attacked;
            case Enum_BossAnimatorState.dead:
                return Enum_ZhutianAnimatorState.dead;
            // Any state without a case logs and falls back to idle.
            default:
                Debug.Log("这尼玛绝逼搞错了，程序员快来查查");
                return Enum_ZhutianAnimatorState.idle;
        }
    }

    /// <summary>
    /// 选择动画控制器的动画片段控制（补丁）
    /// </summary>
    public override void ChangeAnimator_DoAttack(int iState)
    {
        // Passes the number straight through with no mapping, so callers must use this boss's own
        // clip numbers.
        animatorManager.ChangeAnimatorState(iState);
    }

    #endregion Animator
    #region Effect

    /// <summary>
    /// 技能出场
    /// </summary>
    public override void LoadEffect_chuchang()
    {
        string sEffectName = "BOSS_ZTTZ_chuchang";
        GameObject gameObject = Resources.Load("Prefabs/Effect/" + sEffectName) as GameObject;
        GameObject effect = Instantiate(gameObject, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        // Setting parent keeps the world position, so local position and rotation are zeroed
        // afterwards to put the effect on the boss.
        effect.transform.parent = transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localRotation = Quaternion.identity;
    }
    /// <summary>
    /// 拓展，加载Boss大招的特效
    /// </summary>
    public override void LoadEffect_Ultimate()
    {
        Transform theSpawned = EffectManager.LoadEffect("BOSS_ZTTZ_Ultimate", transform);
        theSpawned.localPosition = Vector3.zero;
        theSpawned.localRotation = Quaternion.identity;
        theSpawned.localScale = new Vector3(1, 1, 1);
    }
    /// <summary>
    /// 拓展，加载Boss大招的指示
    /// </summary>
    public override void LoadText_Ultimate()
    {
        // The text is parented to the boss camera and zeroed so it sits at the camera's origin.
        Transform theSpawned = EffectManager.LoadEffect("SkillText_ZTTZ_0", GameMainBLL.ins.bossCamera.transform);
        theSpawned.localPosition = Vector3.zero;
        theSpawned.localRotation = Quaternion.identity;
    }
    #endregion Effect
}

using UnityEngine;
using dradevan.Item;

public class FarNormal1_Zhutian : FarNormalSkill
{
    private Enum_BossHorizonState eCastCondition_HorizonState;

    void Start()
    {

    }

    /// <summary>
    /// 更新方法循环
    /// </summary>
    public override void Update()
    {

    }

    /// <summary>
    /// 开始施放技能
    /// </summary>
    public void StartSkill()
    {
        // CanAttack always returns true, so the branch taken here is always the direct attack.
        if (CanAttack())
        {
            eSkillStep = Enum_BossSkillStep.attack;
            Attack();
        }
        else
        {
            eSkillStep = Enum_BossSkillStep.prepareWalk;
            PrepareWalk();
        }
    }

    /// <summary>
    /// 能否施放技能
    /// </summary>
    /// <returns></returns>
    public bool CanAttack()
    {
        return true;
    }

    /// <summary>
    /// 准备行走
    /// </summary>
    public void PrepareWalk()
    {

    }

    /// <summary>
    /// 走到合适的位置
    /// </summary>
    public void prepareWalkEnd()
    {
        eSkillStep = Enum_BossSkillStep.attack;
        Attack();
    }

    /// <summary>
    /// 准备施放技能
    /// </summary>
    public void Attack()
    {

    }

    /// <summary>
    /// 技能施放后摇
    /// </summary>
    public override void AttackEnd()
    {
        // Returns the boss to idle, marks the AI idle and restarts the shared cooldown before the
        // step is set to ending.
        BasicBoss.ins.ChangeAnimator(Enum_BossAnimatorState.idle);
        BasicBoss.ins.myAI.bIdle = true;
        BasicBoss.ins.myAI.ResetCommonCD();
        eSkillStep = Enum_BossSkillStep.ending;
        SkillEnding();
    }

    /// <summary>
    /// 技能结束
    /// </summary>
    public void SkillEnding()
    {

    }

    /// <summary>
    /// 是否在cd中
    /// </summary>
    /// <returns></returns>
    public override bool IsInCoolDown()
    {
        // Always reports off cooldown, so the random skill pick in CastSkill can always choose
        // this skill.
        return false;
    }

    /// <summary>
    /// 技能出招
    /// </summary>
    public override void CastSkill()
    {
        BasicBoss.ins.ChangeAnimator_DoAttack(1);
        #region Normal1Posture

        ItemNode theItem = ItemManager.CreateSingleItem("Car");
        // The car starts at the boss's position. No rotation is set here, so the 1-unit lift
        // follows whatever rotation the item spawned with.
        theItem.transform.position = BasicBoss.ins.transform.position;// Position
        theItem.transform.Translate(Vector3.up * 1); // 偏移
        #endregion Normal1Posture

    }

    /// <summary>
    /// 技能出手时间
    /// </summary>
    public override void HurtPoint()
    {

    }

    /// <summary>
    /// 中断Boss当前的技能
    /// </summary>
    public override void InterruptSkill()
    {

    }

    /// <summary>
    /// 暂停Skill
    /// </summary>
    public override void PauseSkill()
    {

    }

    /// <summary>
    /// 继续Skill
    /// </summary>
    public override void ResumeSkill()
    {

    }
}

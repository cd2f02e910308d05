/*
 * Wraps the player's Animator. SetInteger and Play show or hide PlayerManager.ins's sprint effect
 * before forwarding to the Animator. Most other methods receive animation events and forward them
 * to the PlayerManager.ins singleton; HeroShowEnd instead uses the PlayerManager on the parent
 * transform.
 */
using UnityEngine;
using dradevan;
using dradevan.Road;
using dradevan.Item;

/// <summary>
/// 角色Animator管理器，主要是进行动画切换播放
/// </summary>
public class ThePlayerAnimator : MonoBehaviour
{
	public Animator playerAnimator;
    public BodyManager myBody;
	public void Start()
	{

	}

	public void Update()
	{

	}
	
	/// <summary>
	/// 角色动画参数设置
	/// </summary>
	/// <param name="name"></param>
	/// <param name="value"></param>
	public void SetInteger(string name, int value)
	{
		//由于本泡有时会在行为动画中被清除，所以这里加上安全判断
		if (PlayerManager.ins != null && PlayerManager.ins.objEffect_Benpao != null && name == "iAnimatorState")
		{
			//显示狂奔特效
			if (value == (int)Enum_PlayerAnimatorState.sprint || value == (int)Enum_PlayerAnimatorState.sprint_qing
                || value == (int)Enum_PlayerAnimatorState.jumpDown)
			{
				PlayerManager.ins.objEffect_Benpao.SetActive(true);
			}
			else
			{
				PlayerManager.ins.objEffect_Benpao.SetActive(false);
			}
		}

		playerAnimator.SetInteger(name, value);
	}
	
	/// <summary>
	/// 角色动画播放
	/// </summary>
	/// <param name="stateName"></param>
	public void Play(string stateName)
	{
		//由于本泡有时会在行为动画中被清除，所以这里加上安全判断
		if (PlayerManager.ins != null && PlayerManager.ins.objEffect_Benpao != null)
		{
			//显示狂奔特效
            if (stateName == "sprint.sprint_qingjia"
                || stateName == "sprint.sprint"
                || stateName == "sprint.sprint_speedup")
            {
                PlayerManager.ins.objEffect_Benpao.SetActive(true);
            }
            else
            {
                PlayerManager.ins.objEffect_Benpao.SetActive(false);
            }
		}

		playerAnimator.Play(stateName);
	}

    /// <summary>
    /// 设置主角的播放速度，必须要带站立动作才能显示,供动画事件调用(要保证超级跳的时候，只有在running的时候才能看到效果）
    /// </summary>
    /// <param name="fSpeed">速度</param>
	public void SetSpeed(float fSpeed)
	{
        // Scales playback of all states; 1 is normal speed and 0 pauses.
        playerAnimator.speed = fSpeed;
	}

	#region 动画中事件调用

    #region 角色动画
    #region 跑动设置
    /// <summary>
    /// Unity calls animation events by method name, so renaming these private methods breaks the
    /// events that call them.
    /// </summary>
    private void SoundJiaoBu()
    {
        PlayerManager.ins.SoundJiaoBu();
    }
    #endregion

    #region 动作切换
    private void JumpEnd()
    {
        PlayerManager.ins.JumpEnd();
    }

    private void AttackEnd()
    {
        PlayerManager.ins.AttackEnd();
    }

    private void SheathEnd()
    {
        PlayerManager.ins.SheathEnd();
    }
    #endregion

    #region 战斗动作
    /// <summary>
    /// 角色攻击动作特效播放,第几段断剑
    /// </summary>
    /// <param name="iAttack">1，2，3</param>
    public void LoadAttackEffect(int iAttack)
    {
        PlayerManager.ins.LoadAttackEffect(iAttack);
    }

    /// <summary>
    /// 攻击动作中的伤害结算点
    /// </summary>
    private void HurtPoint()
    {
        PlayerManager.ins.HurtPoint();
    }
    #endregion

    #region 武器显示控制
    private void DrawBlade()
    {
        PlayerManager.ins.DrawBlade();
    }

    private void SheathBlade()
    {
        PlayerManager.ins.SheathBlade();
    }

    private void CombineBlade()
    {
        PlayerManager.ins.CombineBlade();
    }
    #endregion
    #endregion

	#region 集力慢速动作
	/// <summary>
	/// 减慢时间
	/// </summary>
	private void SlowTime()
    {
        PlayerManager.ins.SlowTime();
    }
	#endregion

	#region 技能动作
	/// <summary>
	/// 后退塌陷点
	/// </summary>
	private void DoSkill()
	{
		PlayerManager.ins.DoSkill();
	}

	/// <summary>
	/// 技能攻击动作镜头恢复点
	/// </summary>
	private void EndSkillCamera()
	{
		PlayerManager.ins.EndSkillCamera();
	}

	/// <summary>
	/// 技能攻击动作结束点
	/// </summary>
	private void EndSkillShow()
	{
		PlayerManager.ins.EndSkillShow();
	}
	#endregion

    #region 死亡动作
    private void DeadToCircle()
    {
        PlayerManager.ins.DeadToCircle();
    }

    private void FailToCircle()
    {
        PlayerManager.ins.FailToCircle();
    }
    #endregion

	#region CC动画
	/// <summary>
	/// 主角cc限制动画结束点切回待机动作
	/// </summary>
	private void CCShowEnd()
	{
		PlayerManager.ins.CCShowEnd();
	}
	#endregion

    #region 圣光动画
    /// <summary>
    /// 圣光动画结束后续动作
    /// </summary>
    private void ShengDongEnd()
    {
        PlayerManager.ins.ShengDongEnd();
    }
    #endregion

	#region 激励动画
	/// <summary>
	/// 激励结束点
	/// </summary>
	private void JieLiEnd()
	{
        PlayerManager.ins.JieLiEnd();
	}

    /// <summary>
    /// 开启激励动画特效
    /// </summary>
    private void LoadJieliEffect()
    {
        PlayerManager.ins.LoadJieliEffect();
    }

	#endregion

	#region 圣光动画
	private void SGShowEnd()
    {
        PlayerManager.ins.SGShowEnd();
    }
    #endregion

    #region 胜利动作
    private void VictoryShowEnd()
    {
        PlayerManager.ins.VictoryShowEnd();
    }

	///胜利动画-----时间恢复点
	private void TimeRestore()
	{
		PlayerManager.ins.TimeRestore();
	}

	///胜利动画-----柱子特效点-3D
	private void VictoryEffect_OnZhuzi_3D()
	{
		PlayerManager.ins.VictoryEffect_OnZhuzi_3D();
	}

	///胜利动画-----柱子特效点-2D
	private void VictoryEffect_OnZhuzi_2D()
	{
		PlayerManager.ins.VictoryEffect_OnZhuzi_2D();
	}
    #endregion

    #region 异性动作
    private void HeroShowEnd()
    {
        // Does nothing when the parent has no PlayerManager.
        PlayerManager playerManager = transform.parent.GetComponent<PlayerManager>();
        if (playerManager != null)
        {
            playerManager.HeroShowEnd();
        }        
    }
	#endregion
    #endregion
}

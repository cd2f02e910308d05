/*
 * A skill projectile that works out its damage from the weapon table each time it spawns, moves
 * straight ahead every frame, and removes itself once it is too far from the player or has
 * travelled far enough. OnSpawned reruns Start so damage follows the current weapon level, then
 * runs the EffectParent spawn logic. OnItemCollider reacts by item type: obstacles burst coins and
 * fly off, active enemies are knocked out, and active bosses take fSkillDamage only while the
 * player is alive.
 */
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 英雄技能
/// </summary>
public class HeroSkill : EffectParent
{
    public float fRunSpeed = 70;
    public float fDistanceFromPlayer = 120; //距离英雄多远就销毁
    public float fDistanceFromStart = 200; //从开始处运行到一定距离就销毁
    public float fSkillDamage;   //技能伤害

    /// <summary>
    /// Distance covered since spawn; subclasses zero it in their OnSpawned before calling the base.
    /// </summary>
    protected float fDistanceTotal;
    // Use this for initialization
    void Start()
    {
        if (PlayerManager.ins != null)
        {
            //计算伤害
            int iLevelWeapon = PlayerManager.ins.GetRoleLevelWeapon();
            int iTypeChar = GodBLL.GetTypeName(GodBLL.roleTypeInGame);

            // Weapon ids are grouped per character type, e.g. type 0 gives 101 and type 2 gives
            // 301.
            int iTypeWeapon = (iTypeChar + 1) * 100 + 1;
            // Weapon levels start at 1 but table rows at 0, so level 1 reads row 0.
            string strGongJi = GodBLL.publicData.GetWeaponData(iTypeWeapon, iLevelWeapon - 1, (int)Enum_WeaponNodeInfo.SkillAndArrowDamage);
            // The table cell is text; a non-numeric cell makes float.Parse throw.
            fSkillDamage = float.Parse(strGongJi);

            AdditionalDamageByHero();
        }


    }

    void AdditionalDamageByHero()
    {
        // Only the HuoYanShen role gets the extra damage, taken from its role attribute row at
        // column level minus one.
        if (GodBLL.roleTypeInGame == RoleData.RoleType.HuoYanShen)
        {
            int iLevel = PlayerManager.ins.GetRoleLevel();
            int Type = GodBLL.GetTypeName(GodBLL.roleTypeInGame);


            float fAddGongJi1 = PublicData.fRoleAttribute[Type, (iLevel - 1)];

            fSkillDamage += fAddGongJi1;
        }
    }

    
    protected void OnSpawned()
    {

        // Start recomputes fSkillDamage here, so a reused skill picks up any weapon or role level
        // change.
        Start();
        base.OnSpawned();
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along the object's own forward axis; at the default 70 units per second and 0.02 s
        // frames, that is 1.4 units per frame.
        transform.Translate(Vector3.forward * fRunSpeed * Time.deltaTime);


        //销毁 --当技能出去足够长的时间，可以销毁
        fDistanceTotal += fRunSpeed * Time.deltaTime;
        // The skill is removed when it is more than fDistanceFromPlayer (120 by default) from the
        // player.
        if ((transform.position - PlayerManager.ins.transform.position).magnitude > fDistanceFromPlayer)
        {
            DestroySelf();
        }
        // With the defaults, 200 units at 70 per second is reached after about 2.9 seconds.
        if (fDistanceTotal > fDistanceFromStart)
        {
            DestroySelf();
        }
    }
    
    /// <summary>
    /// 技能碰撞到物体
    /// </summary>
    /// <param name="item"></param>
    /// <param name="trigger"></param>
    public virtual void OnItemCollider(ItemNode item, ItemTrigger trigger)
    {
        switch (item.type)
        {
            case Enum_ItemType.ZhangAi:
                // Hiding the triggers first keeps the obstacle from registering more hits while it
                // bursts and flies away.
                item.HideTriggers();
                item.BurstMoneyBySkill();
                trigger.ItemFly();
                break;

            case Enum_ItemType.Enemy:
                switch (trigger.type)
                {
                    case Enum_ItemTriggerType.Attack:
                        //技能碰到敌人已不算击中
                        break;

                    case Enum_ItemTriggerType.DestroyEnemy:
                        {
                            //如果敌人已经活了 碎掉
                            EnemyAction enemyAction = (EnemyAction)item.transform.GetComponent("EnemyAction");
                            // The string lookup returns null if the component is absent; only
                            // enemies already active are knocked away.
                            if (enemyAction != null && enemyAction.bActive)
                            {
                                enemyAction.FlyOut();
                            }
                        }
                        break;

                    case Enum_ItemTriggerType.HitBoss:
                        {
                            if (item.transform.GetComponent<BasicBoss>().IsActive())
                            {
                                // Damage is applied only if the boss is active and the player is
                                // still alive.
                                if (PlayerManager.ins.dead == false)  //角色没死  如果死了，无法再造成伤害
                                {
                                    item.transform.GetComponent<BasicBoss>().SufferHit(fSkillDamage);
                                }
                            }
                        }
                        break;



                }
                break;

            #region 收集类型
            case Enum_ItemType.Collider:

                break;

            case Enum_ItemType.JinBi:

                break;
            #endregion

            #region 其它 碎掉的问题
            case Enum_ItemType.Other:

                switch (trigger.type)
                {
                    // Other item trigger types fall through with no effect.
                    case Enum_ItemTriggerType.HurtOrDisappear:
                        item.AddToBuffer();
                        break;
                }
                break;
            #endregion

        }

    }
}

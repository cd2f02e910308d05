using System;
using dradevan.Item;
using PathologicalGames;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// Bosses, their skills and the enemies on the road (job E5), driven frame by frame.
    public class BossTests : GameTest
    {
        static void RunSeconds(float seconds) => EngineHost.Run((int)Math.Ceiling(seconds / EngineHost.FrameTime));

        /// A Zhutian boss as its prefab carries it: the item root, the model "shudun" (animator) and the "skill" node (AI + skills).
        static ZhutianTongzi MakeBoss(params Type[] skills)
        {
            Resources.Register("Prefabs/Effect/BOSS_ZTTZ_chuchang");     // its entrance effect
            GameObject root = new GameObject("Boss_ZhutianTongzi");
            ItemNode node = root.AddComponent<ItemNode>();
            node.type = Enum_ItemType.Enemy;
            node.enemyType = Enum_EnemyType.Boss_ZhutianTongzi;
            GameObject model = new GameObject("shudun", typeof(Animator), typeof(BossAnimator));
            model.transform.SetParent(root.transform, false);
            GameObject skill = new GameObject("skill", typeof(BossAI));
            skill.transform.SetParent(root.transform, false);
            foreach (Type t in skills) skill.AddComponent(t);
            ZhutianTongzi boss = root.AddComponent<ZhutianTongzi>();
            EngineHost.Step();                                   // Start: the boss waits hidden on the road
            return boss;
        }

        static int AnimatorState(BasicBoss boss) => boss.bossObject.GetComponent<Animator>().GetInteger("iAnimatorState");

        [Fact]
        public void BossShowsUntouchableThenTakesHitsRecoversAndDies()
        {
            ZhutianTongzi boss = MakeBoss();
            Assert.Same(boss, BasicBoss.ins);
            Assert.False(boss.bossObject.activeSelf);
            Assert.False(BasicBoss.AliveAndActive());
            boss.SufferHit(50f);                                 // not out yet: no damage
            Assert.Equal(100f, boss.fBossLife);

            boss.ActiveBoss();                                   // the player reached its trigger
            Assert.True(boss.bossObject.activeSelf);
            Assert.True(BasicBoss.AliveAndActive());
            Assert.Equal((int)Enum_ZhutianAnimatorState.bossShow, AnimatorState(boss));
            boss.SufferHit(30f);                                 // untouchable during its show
            Assert.Equal(100f, boss.fBossLife);

            RunSeconds(3.2f);                                    // the show ends, the fight begins
            Assert.False(boss.bIndestructible);
            Assert.Equal((int)Enum_ZhutianAnimatorState.idle, AnimatorState(boss));

            boss.SufferHit(30f);
            Assert.Equal(70f, boss.fBossLife);
            Assert.Equal((int)Enum_ZhutianAnimatorState.attacked, AnimatorState(boss));
            Assert.False(boss.myAI.bIdle);                       // staggered
            RunSeconds(1f);
            Assert.Equal((int)Enum_ZhutianAnimatorState.idle, AnimatorState(boss));
            Assert.True(boss.myAI.bIdle);

            boss.SufferHit(80f);                                 // lethal
            Assert.Equal(0f, boss.fBossLife);
            Assert.False(BasicBoss.AliveAndActive());
            Assert.True(boss.GetComponent<ItemNode>().isBossDead);
            Assert.Equal((int)Enum_ZhutianAnimatorState.dead, AnimatorState(boss));
            boss.SufferHit(10f);
            Assert.Equal(0f, boss.fBossLife);
            RunSeconds(2.2f);                                    // the death clip ends: the boss is gone
            Assert.False(boss.bossObject.activeSelf);
            Assert.True(BasicBoss.ins == null);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void BossAICastsItsSkillAfterTheCommonCooldownAndWaitsForTheSkillCooldown()
        {
            ZhutianTongzi boss = MakeBoss(typeof(MeleeNormalSkill));
            MeleeNormalSkill skill = boss.transform.FindChild("skill").GetComponent<MeleeNormalSkill>();
            boss.ActiveBoss();
            RunSeconds(3.05f);                                   // show over; common cooldown 2 s
            RunSeconds(1.8f);
            Assert.True(boss.myAI.bIdle);
            Assert.False(skill.IsInCoolDown());

            RunSeconds(0.4f);                                    // cast
            Assert.False(boss.myAI.bIdle);
            Assert.Equal(Enum_BossSkillType.meleeNormal, boss.eCurSkillType);
            Assert.Same(skill, boss.GetCurSkill());
            Assert.True(skill.IsInCoolDown());
            Assert.Equal(skill.iAttackAnimator, AnimatorState(boss));

            RunSeconds(1.5f);                                    // the attack clip ends
            Assert.True(boss.myAI.bIdle);
            Assert.Equal((int)Enum_ZhutianAnimatorState.idle, AnimatorState(boss));

            RunSeconds(2.3f);                                    // common cooldown over, skill still cooling (5 s)
            Assert.True(boss.myAI.bIdle);
            BasicBoss.Pause();                                   // the player died: the boss holds
            RunSeconds(3f);
            Assert.True(boss.myAI.bIdle);
            Assert.True(skill.IsInCoolDown());
            BasicBoss.Resume();
            RunSeconds(2.5f);
            Assert.False(boss.myAI.bIdle);                       // cast again

            boss.SufferHit(10f);                                 // a hit breaks the attack
            Assert.Equal((int)Enum_ZhutianAnimatorState.attacked, AnimatorState(boss));
            RunSeconds(1f);
            Assert.True(boss.myAI.bIdle);
            Assert.Equal((int)Enum_ZhutianAnimatorState.idle, AnimatorState(boss));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AmbushEnemyIsOnlyAttackableOnceOutAndFliesOffWhenStruck()
        {
            GameObject go = new GameObject("Enemy_Human1");
            ItemNode node = go.AddComponent<ItemNode>();
            node.type = Enum_ItemType.Enemy;
            node.enemyType = Enum_EnemyType.Human1;
            node.objTriggerParent = new GameObject("Triggers");
            node.objTriggerParent.transform.SetParent(go.transform, false);
            node.objEnemyJumpTrigger = new GameObject("JumpTrigger");
            GameObject model = new GameObject("model");
            model.transform.SetParent(go.transform, false);
            node.listMaterialObj.Add(model);
            EnemyAction enemy = go.AddComponent<EnemyAction>();
            AttackManager attack = new AttackManager();
            attack.Start();

            Assert.False(enemy.bActive);                         // hiding
            Assert.False(model.activeSelf);
            Assert.False(attack.CanAttack(node));
            enemy.OnAppear();                                    // leaps out
            Assert.True(model.activeSelf);
            Assert.True(attack.CanAttack(node));

            attack.ExecuteStrike(node);                          // an armoured player runs into it
            Assert.False(enemy.bActive);
            Assert.False(node.objTriggerParent.activeSelf);
            Assert.False(attack.CanAttack(node));
            Assert.True(node.GetComponent<ItemFly>().isMove);    // flies out of view
        }

        [Fact]
        public void PooledEffectRecyclesItselfAfterItsDelay()
        {
            SpawnPool pool = PoolManager.Pools.Create(EffectManager.strPoolName);
            Resources.Register(dradevan.Tools.ConstTools.GetPrefabPath("TestEffect", Enum_PrefabType.NSNS_Effect), typeof(EffectParent));
            Transform effect = EffectManager.LoadEffect("TestEffect");
            Assert.True(pool.IsSpawned(effect));
            RunSeconds(2.8f);
            Assert.True(effect.gameObject.activeSelf);
            RunSeconds(0.4f);                                    // fDeleteDelay 3 s
            Assert.False(pool.IsSpawned(effect));
            Assert.False(effect.gameObject.activeSelf);
            Assert.Same(effect, EffectManager.LoadEffect("TestEffect"));   // the pool gives it out again
        }
    }
}

using System;
using dradevan.Item;
using dradevan.Tools;
using Example;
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

        // a returning player with stages 1..id-1 starred enters stage id from its map node; its stream is loaded and run
        static PlayerManager StageRun(int id) => MapRun("1*3,2*3,3*3,4*3,5*3,6*3,7*3,8*3".Replace(id + "*3", id + "*9"), id, StartStage(id)).playerManager;

        [Fact]
        public void StageTwoEnemyLeapsOutAsTheRunnerNearsAndTheArmouredRunnerKnocksItFlyingForItsCoins()
        {
            PlayerManager player = StageRun(2);
            Assert.True(player.armor);                           // the runner starts in his armour
            EnemyAction enemy = null;
            RunUntil(() => (enemy = Live<EnemyAction>()) != null);   // Enemy_Human1 at 300 m, loaded with its piece of road
            ItemNode node = enemy.GetComponent<ItemNode>();
            Assert.Equal(Enum_EnemyType.Human1, node.enemyType);
            Assert.False(enemy.bActive);                         // hiding
            Assert.False(node.listMaterialObj[0].activeSelf);
            RunUntil(() => enemy.bActive);                       // leaps out 20 m ahead of the runner
            Assert.InRange(node.transform.position.z - player.transform.position.z, 15f, 21f);
            Assert.True(node.listMaterialObj[0].activeSelf);
            RunUntil(() => player.playerCount.GetKillEnemyNum(Enum_EnemyType.Human1) == 1);   // runs into it: knocked flying
            Assert.False(enemy.bActive);
            Assert.False(node.objTriggerParent.activeSelf);
            Money_EnemyBurst[] coins = UnityEngine.Object.FindObjectsOfType<Money_EnemyBurst>();
            Assert.InRange(coins.Length, 3, 5);                  // its coins burst out
            int hud = int.Parse(GodBLL.ins.anchorRT.label_jinbi.text);
            EngineHost.Run(5);
            Assert.True(Math.Abs(node.transform.position.x) > 10f);   // flies off the road
            RunUntil(() => Array.TrueForAll(coins, c => !c.enabled), 300);   // and reach the runner
            Assert.True(int.Parse(GodBLL.ins.anchorRT.label_jinbi.text) >= hud + coins.Length);
            Assert.False(player.dead);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void StageEightBossShowsFightsNearAndIsStruckDownByTheArmouredRunnerWhichWinsTheStage()
        {
            PlayerManager player = StageRun(8);
            RunUntil(() => BasicBoss.ins != null);               // Boss_ZhutianTongzi at 360 m, waiting hidden
            BasicBoss boss = BasicBoss.ins;
            GameUIRootBLL hud = GameMainBLL.ins.uiRootBLL;
            Assert.False(boss.bossObject.activeSelf);
            Assert.False(BasicBoss.AliveAndActive());
            RunUntil(() => boss.bActive);                        // 20 m ahead: it shows
            Assert.True(boss.bossObject.activeSelf);
            Assert.Equal((int)Enum_ZhutianAnimatorState.bossShow, AnimatorState(boss));
            boss.SufferHit(10f);                                 // untouchable during its show
            Assert.Equal(30f, boss.fBossLife);
            Assert.False(hud.objBossBlood.activeSelf);
            RunUntil(() => !boss.bIndestructible);               // the fight: its HP bar
            Assert.True(hud.objBossBlood.activeSelf);
            Assert.Equal(1f, hud.spriteBossBlood.fillAmount);
            Assert.InRange(boss.transform.position.z - player.transform.position.z, 11f, 13f);
            RunUntil(() => boss.fBossLife < boss.fBossMaxLife);  // it closes in for its melee cut and the runner strikes it
            Assert.Equal(2f / 3f, hud.spriteBossBlood.fillAmount, 3);
            Assert.Equal((int)Enum_ZhutianAnimatorState.attacked, AnimatorState(boss));
            Assert.False(boss.myAI.bIdle);                       // staggered, then back to its place
            RunUntil(() => boss.myAI.bIdle);
            Assert.Equal((int)Enum_ZhutianAnimatorState.idle, AnimatorState(boss));
            RunUntil(() => boss.fBossLife == 0f);                // three strikes
            Assert.Equal((int)Enum_ZhutianAnimatorState.dead, AnimatorState(boss));
            Assert.False(hud.objBossBlood.activeSelf);
            Assert.True(boss.GetComponent<ItemNode>().isBossDead);
            Assert.Equal(1, player.playerCount.GetKillEnemyNum(Enum_EnemyType.Boss_ZhutianTongzi));
            Assert.False(player.dead);
            RunUntil(() => Live<V2_UIRoot_JieSuan_CS>() != null);   // killing it is the stage's win
            Assert.True(Live<V2_UIRoot_JieSuan_CS>().obj_Win.activeSelf);
            EngineHost.Run(300);
            Assert.Contains("8*", PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyStageStarSave.ToString()));
            Assert.DoesNotContain("8*9", PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyStageStarSave.ToString()));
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

using System;
using System.Collections.Generic;
using System.Linq;
using dradevan.Item;
using dradevan.Tools;
using Example;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests
{
    /// The run from the start (jobs E1-E4, E6-E10): the tutorial stage 1 is loaded from its stream, played with
    /// swipes (taught one by one, then free), its coins, magnet and barriers met through the engine's triggers; the skill
    /// and lucky-guard buttons; a gesture barrier; the run is won at its distance or lost on a barrier. Stage 3: the skill
    /// of the hero's 冲客, the relay that full energy brings, and the dream world.
    public class RunJobTests : GameTest
    {
        /// <summary>
        /// The teach mode and the burst money list are statics, so they are reset here or the next
        /// test would start in the tutorial state.
        /// </summary>
        public override void Dispose()
        {
            ConstValue.isTeachModel = false;
            PlayerManager.lstBurstMoney = null;                         // set by the runner from AdjustData
            base.Dispose();
        }

        // the first run: first hero → ClickNext → BigLoading → the tutorial stage running
        static PlayerManager FirstRun()
        {
            // A local server is started only when no server URL is given in the environment.
            if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null) Host.StartServer();
            Scene.Build();
            // The frames let the first scene settle before its buttons are clicked.
            EngineHost.Run(60);
            Host.Execute("click FirstSelectRole.ClickBox1");
            Host.Execute("click FirstSelectRole.ClickNext");
            RunUntil(() => GodBLL.gameState == Enum_GameState.Game_Running);
            return PlayerManager.ins;
        }

        static float X => PlayerManager.ins.transform.position.x;
        static float Z => PlayerManager.ins.transform.position.z;
        static int Money => GameMainBLL.ins.iStageMoney.attrValue;

        // a teaching trigger slows the run until the swipe it asks for
        static void Taught(string swipe)
        {
            // A teaching trigger drops timeScale below 1 until the asked-for swipe; the assert
            // checks the swipe restored full speed.
            RunUntil(() => Time.timeScale < 1f);
            Host.Execute("swipe " + swipe);
            Assert.Equal(1f, Time.timeScale);
        }

        static void Teaching()
        {
            Taught("left");
            Taught("right");
            Taught("up");
            Taught("down");
        }

        static int Count(Enum_PlayerAction a) => PlayerManager.ins.playerCount.GetPlayerActionTime(a);

        [Fact]
        public void TutorialRunIsTaughtThenPlayedWithSwipesAndWonAtItsDistance()
        {
            PlayerManager player = FirstRun();
            Assert.Equal(600, GameMainBLL.ins.stageDistance);
            Assert.True(player.isTeachModel);
            // Free input is off during teaching, so only the taught swipe counts.
            Assert.False(player.GetPlayerInput());                      // only the taught swipe works

            Taught("left");                                            // at 160 m, a barrier ahead in the middle lane
            Assert.Equal(8, Money);                                     // 5 + 3 coins in the middle lane so far
            Assert.InRange(Z, 159f, 161f);
            // The score label shows the same value as the stage score.
            Assert.Contains("label_jifen \"" + GameMainBLL.ins.iStageScore.attrValue + "\"", Host.Tree());
            EngineHost.Run(40);
            // After 40 frames the lane change is done, and the left lane sits at x = −2.55.
            Assert.Equal(-2.55f, X, 2);
            Taught("right");
            Taught("up");
            float top = 0f;
            // top keeps the highest y reached. Requiring top > 0 stops the wait from ending before
            // the jump has left the ground.
            RunUntil(() => (top = Mathf.Max(top, player.transform.position.y)) > 0f && player.eMoveState == Enum_PlayerMoveState.sprint);
            Assert.True(top > 2f);                                      // over the low barrier and down again
            Taught("down");
            Assert.Equal(Enum_PlayerMoveState.crouch, player.eMoveState);
            RunUntil(() => player.GetPlayerInput());                    // teaching over: free swipes

            int money = Money;                                          // the magnet pulls the left lane's coins to the middle
            RunUntil(() => Z > 400f);
            Assert.Equal(1, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyFinishTeach.ToString()));
            Assert.True(player.playerBuff.bCiTie);
            Assert.Equal(money + 3, Money);
            Assert.Equal(0f, X, 2);
            Host.Execute("swipe right");                               // out of the way of the two barriers ahead
            RunUntil(() => GameMainBLL.ins.isGameWin);
            Assert.False(player.dead);
            Assert.True(player.attrSumStraightDis >= 600);
            // The four taught swipes give one of each, plus the free swipe right above, so
            // MoveRight is 2.
            Assert.Equal(new[] { 1, 1, 1, 2 }, new[] { Count(Enum_PlayerAction.Jump), Count(Enum_PlayerAction.Slide),
                Count(Enum_PlayerAction.MoveLeft), Count(Enum_PlayerAction.MoveRight) });
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void BarrierAfterTheTutorialTakesTheLuckyGuardThenEndsTheRun()
        {
            PlayerManager player = FirstRun();
            Assert.Contains("label_num_shouhu \"1\"", Host.Tree());     // the tutorial lends one lucky guard
            Teaching();
            RunUntil(() => player.IsAngerFull());                       // the skill button: full anger → a burst of speed
            Host.Execute("click GameMainBLL.ClickSkill");
            Assert.True(player.playerBuff.bSkillBuff);
            Assert.False(player.IsAngerFull());
            // A timeScale of 0 marks the guard taking the hit.
            RunUntil(() => Time.timeScale == 0f);                       // the first barrier: the guard takes the hit
            Assert.False(player.dead);
            // The lent guard is gone, so the later guard click finds none.
            Assert.Equal(0, GodBLL.publicData.GetItemNum(Enum_ItemID.Revive_2));
            Host.Execute("click TeachDialog.ContinueRun");
            Host.Execute("click GameUIRootBLL.ClickShouHu");           // no guard left: the offer instead, the run held
            Assert.NotNull(Object.FindObjectOfType<GameEnd_View_UIRoot_CS>());
            Assert.Equal(0f, Time.timeScale);
            Host.Execute("click GameEnd_View_UIRoot_CS.Click_X");      // go on without: 3-2-1, then running again
            RunUntil(() => Time.timeScale == 1f && GodBLL.gameState == Enum_GameState.Game_Running);
            RunUntil(() => player.dead);                                // the second barrier
            Assert.InRange(Z, 470f, 475f);
            // The wait is capped at 200 so a run that never fails cannot hang the test.
            RunUntil(() => Object.FindObjectOfType<GameFailBLL>() != null, 200);
            Assert.True(GameMainBLL.ins.isGameOver);
            Assert.False(GameMainBLL.ins.isGameWin);
        }

        // a returning player whose 冲客 is 广场舞大妈 (stage 3's recommended one; her skill 钢王硬甲 brings a magnet), teaching
        // seen, stages 1-3 open, starts stage 3 from the map; she runs in her armour, energy and anger bar full
        static PlayerManager Stage3Run()
        {
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyFinishSkillTeach.ToString(), 1);
            PlayerPrefs.SetString("Unlock_Dama", "Unlock_");
            // The stored index selects 广场舞大妈 as the role in use when the game loads.
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyUseForm.ToString(), (int)RoleData.NSNS_FormType.Dama);
            MapRun("1*3,2*3,3*9,4*0,5*0,6*0,7*0,8*0", 3, StartStage(3));
            Assert.Equal(3, ConstValue.iStageIndex);
            return PlayerManager.ins;
        }

        static float AngerBar => GameMainBLL.ins.objSkill_rb1.GetComponent<UISprite>().fillAmount;

        [Fact]
        public void SkillButtonOnAFullAngerBarFiresTheHerosSkillAndTheRunGoesOn()
        {
            PlayerManager player = Stage3Run();
            Assert.True(GameMainBLL.ins.objSkill_rb.activeSelf);
            Assert.True(player.IsAngerFull());
            Assert.Equal(1f, AngerBar);
            float z = Z;
            Host.Execute("click GameMainBLL.ClickSkill");
            Assert.True(player.playerBuff.bSkillBuff);                  // the burst of speed
            Assert.True(player.playerBuff.bCiTie);                      // and her magnet (the stage's magnet item is at 70 m)
            Assert.False(player.IsAngerFull());
            EngineHost.Run(60);
            Assert.True(Z - z > 25f);                                   // faster than her 16 m/s
            Assert.True(AngerBar < 0.1f);
            Assert.False(player.dead);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void FullEnergyBringsARelayRunnerWhoseClipSwapsThemAndTheAngerBarFillsAgain()
        {
            PlayerManager player = Stage3Run();
            Transform armour = player.transform.Find("zhongjia");
            // The long caps bound the wait for the armour to drop and for the relay to appear.
            RunUntil(() => !armour.gameObject.activeSelf, 4000);        // her armour's energy runs out
            RunUntil(() => GameObject.Find("接力者") != null, 3000);     // the energy items fill the bar: a relay runner ahead
            PlayerManager relay = GameObject.Find("接力者").GetComponent<PlayerManager>();
            Assert.True(relay.transform.position.z > Z + 10f);
            Assert.True(GameMainBLL.ins.spriteEnergy.fillAmount > 0.85f);   // filling up (the bar eases to it)
            RunUntil(() => armour.gameObject.activeSelf, 300);          // caught up: both play the relay clip, its JieLiEnd swaps them
            Assert.False(player.bJieliProcessing);
            Assert.True(relay.transform.position.z < Z);                // the relay runner is left behind
            float z = Z;
            EngineHost.Run(40);
            Assert.Null(GameObject.Find("接力者"));
            Assert.True(Z > z + 8f);                                    // she runs on
            RunUntil(() => player.IsAngerFull(), 1200);                 // in armour again, the anger bar fills
            Assert.True(GameMainBLL.ins.objSkill_rb.activeSelf);
            Assert.False(player.dead);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DreamWorldItemRunsItsOwnStreamAndItsExitLeadsBackToTheStage()
        {
            PlayerManager player = Stage3Run();
            float left = 0f;                                            // the dream-world item is at 425 m
            // left is updated every frame while still in the base view, so it holds the last stage
            // position before the switch.
            RunUntil(() => { if (GameMainBLL.viewModel == Enum_ViewModel.Base) left = Z; return GameMainBLL.viewModel == Enum_ViewModel.HuanJing; });
            HuanJingBLL dream = Live<HuanJingBLL>();
            Assert.Same(dream, GameRootBLL.ins.currentBLL);
            Assert.Same(dream.roadManager, RoadManager.ins);            // its own road and items
            Assert.Same(dream.itemManager, ItemManager.ins);
            Assert.False(GameMainBLL.ins.objBaseViewParent.activeSelf);
            // The dream world has its own road, starting near z 0.
            Assert.InRange(Z, 0f, 5f);
            int money = Money;
            RunUntil(() => GameMainBLL.viewModel == Enum_ViewModel.Base, 1200);   // its exit trigger at 160 m
            Assert.True(Money > money);                                 // its coins
            Assert.Same(GameMainBLL.ins, GameRootBLL.ins.currentBLL);
            Assert.Same(GameMainBLL.ins.roadManager, RoadManager.ins);
            Assert.True(GameMainBLL.ins.objBaseViewParent.activeSelf);
            // Back within 2 m of where the stage was left.
            Assert.InRange(Z, left, left + 2f);                         // back where it left the stage
            EngineHost.Run(60);
            Assert.True(Z > left + 10f);
            Assert.False(player.dead);
            Assert.Empty(EngineHost.Exceptions);
        }

        // the stroke of a shape, 150 px across, drawn with the example's command
        static void Draw(GestureTemplate2015 shape) =>
            Host.Execute("draw " + string.Join(" ", shape.Points.Select(p => (int)(400 + 150 * p.Position.x) + "," + (int)(300 + 150 * p.Position.y))));

        [Fact]
        public void GestureBarrierOpensOnlyForTheStrokeItShows()
        {
            PlayerPrefs.SetInt("Unlock_Nvchongke", 1);                           // a hero of his own: the gesture mode from the map
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyUseForm.ToString(), (int)RoleData.NSNS_FormType.Nvchongke);
            MapRun("1*3,2*3,3*3,4*3,5*3,6*3,7*3,8*2", 8, "V2_UIRoot_SelectStage_View_CS.Click_ShouShi");
            PlayerManager player = PlayerManager.ins;
            RunUntil(() => GodBLL.isPause);                                      // Stage_Gesture's first pack: go on
            Host.Execute("click GamePause_Message_UiRoot_Sign_CS.Click_OK");
            GesturePanel panel = null;                                           // its first barrier, at 180 m, shows its gesture 20 m ahead
            // Only the panel that shows a gesture has children, which tells it apart from empty
            // panels.
            RunUntil(() => (panel = Object.FindObjectsOfType<GesturePanel>().FirstOrDefault(p => p.transform.childCount > 0)) != null);
            List<GestureTemplate2015> shapes = GameMainBLL.ins.theRecognizer.newTemplates;
            GestureTemplate2015 shape = shapes[(int)panel.eGestureType];

            // The next index, taken modulo the count, is always a different shape and wraps from
            // the last to 0. This needs at least two templates.
            Draw(shapes[((int)panel.eGestureType + 1) % shapes.Count]);          // another shape's stroke
            Assert.NotNull(panel.transform.Find(shape.GetGesturePanel(true)));  // still shown
            Assert.True(panel.theParent.triggerHurt.gameObject.activeSelf);

            Draw(shape);
            // One step lets the recognised stroke act on the barrier.
            EngineHost.Step();
            Assert.Null(panel.transform.Find(shape.GetGesturePanel(true)));
            Assert.False(panel.theParent.triggerHurt.gameObject.activeInHierarchy);   // the way is open
            Assert.NotEmpty(Object.FindObjectsOfType<Money_EnemyBurst>());       // and its coins burst
            // The wait stops on either outcome, so the assert below decides it.
            RunUntil(() => player.dead || Z > 185f);                            // and the run goes on past it
            Assert.False(player.dead);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}

/*
 * Drives whole runs through the test host, from start to settlement: each test starts a run with
 * MapRun, sends clicks and keys with Host.Execute, advances frames with EngineHost.Run or Step,
 * and then checks the live views, Time.timeScale, the GodBLL flags, the PublicData counts and
 * PlayerPrefs. The shared helpers are used in a fixed order. A run comes from ReturningRun or
 * MapRun, Crash brings a death, Paid answers one billing request as paid, and AssertRunning
 * confirms the run moves again. Every test ends by checking that EngineHost.Exceptions is empty,
 * so an exception the engine logs fails the test even when each UI assert passes.
 */
using System;
using System.Globalization;
using System.Linq;
using Billing;
using dradevan.Item;
using dradevan.Tools;
using Example;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests
{
    /// Pause, revive, fail and settlement (jobs F1-F3, F5-F8): runs started from the main menu end as a player ends them
    /// (an obstacle, the clock, a pickup by the game's own collision call); F4 (HuaDongJinBi) has no caller.
    public class SettlementTests : GameTest
    {
        /// <summary>
        /// Stage 1 run with no extra clicks; in the save string stage 1 holds 9, the value the win
        /// test later reads as "open, no stars yet" for stage 2.
        /// </summary>
        static GameMainBLL ReturningRun() => MapRun("1*9,2*0,3*0,4*0,5*0,6*0,7*0,8*0", 1);

        // no swipe: the runner runs on into the next obstacle (Stage_1: at 174 m, then at 474 m); a second later the next view
        static void Crash(GameMainBLL game)
        {
            // Polls in chunks of 30 frames, up to 60 times (1800 frames), and stops at the first
            // frame batch where dead is set, so the run ends at the next obstacle and not a later
            // one.
            for (int i = 0; i < 60 && !game.playerManager.dead; i++) EngineHost.Run(30);
            Assert.True(game.playerManager.dead);
            // Without these 90 frames the fail or revive view the caller clicks next would not be
            // open yet.
            EngineHost.Run(90);
        }


        /// <summary>
        /// The finally resets the answer even if Execute throws, so every click made outside Paid
        /// is answered unpaid; the 5 frames let the paid result apply before the flag is cleared.
        /// </summary>
        static void Paid(string click)
        {
            try { BillingStandIn.PayAnswerForTests = true; Host.Execute(click); EngineHost.Run(5); }
            finally { BillingStandIn.PayAnswerForTests = false; }
        }

        /// <summary>
        /// Revive is the bottle count the revive button spends and the revive pack adds to.
        /// </summary>
        static int Revives { get { return GodBLL.publicData.GetItemNum(Enum_ItemID.Revive); } }

        /// <summary>
        /// Checks three separate things, because a run can be alive and in Game_Running yet still
        /// frozen at timeScale 0; only forward motion over 30 frames proves it really resumed.
        /// </summary>
        static void AssertRunning(GameMainBLL game)
        {
            Assert.False(game.playerManager.dead);
            Assert.Equal(Enum_GameState.Game_Running, GodBLL.gameState);
            float z = game.playerManager.transform.position.z;
            EngineHost.Run(30);
            // Strictly greater, so a runner standing still fails.
            Assert.True(game.playerManager.transform.position.z > z);
        }

        [Fact]
        public void PauseButtonStopsTheRunAndContinueCountsThreeTwoOneBackIn()
        {
            GameMainBLL game = ReturningRun();
            Host.Execute("click GameMainBLL.Pause");
            Assert.NotNull(Live<PauseView>());
            Assert.Equal(0f, Time.timeScale);
            Assert.True(GodBLL.isPause);
            Assert.False(game.playerManager.enabled);

            // Continue closes the pause view at once, but time stays frozen while labelPause
            // counts down.
            Host.Execute("click PauseView.Click_Continue");
            Assert.Null(Live<PauseView>());
            Assert.Equal("3", game.labelPause.text);
            // About 65 frames move the count one step, from "3" to "2", still with time stopped.
            EngineHost.Run(65);
            Assert.Equal("2", game.labelPause.text);
            Assert.Equal(0f, Time.timeScale);
            // After 130 more frames the count is over: the pause flag is cleared, the scale is
            // back to 1 and the label is hidden.
            EngineHost.Run(130);
            Assert.False(GodBLL.isPause);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(game.labelPause.gameObject.activeSelf);
            AssertRunning(game);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void EscapeInARunPausesBehindTheQuitBoxAndPauseMainLeavesForTheMenu()
        {
            GameMainBLL game = ReturningRun();
            // Escape freezes time behind the quit box; the box's text is found through the
            // Host.Tree dump.
            Host.Execute("key Escape");
            Assert.Contains("是否退出游戏？", Host.Tree());
            Assert.Equal(0f, Time.timeScale);
            // Answering No must resume the run, as the AssertRunning after 200 frames shows.
            Host.Execute("click MessageBox.ClickButtonNo");
            EngineHost.Run(200);
            AssertRunning(game);

            Host.Execute("click GameMainBLL.Pause");
            // Leaving through the pause view tears the run down within 60 frames and must restore
            // the scale to 1, or the menu would stay frozen.
            Host.Execute("click PauseView.Click_Main");
            EngineHost.Run(60);
            Assert.Null(GameMainBLL.ins);
            Assert.Null(GameObject.Find("GameMainRoot"));
            Assert.NotNull(GodBLL.ins.mainmenu);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void WinningTheStageGivesStarsAndGoldSavesThemAndOpensTheNextStage()
        {
            GameMainBLL game = ReturningRun();
            // Five bottles, so every obstacle on the way to the finish can be revived.
            GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive, 5);
            int coins = 0;
            // Each pass runs 30 frames, for at most 3000 frames in all, and the loop ends as soon
            // as the settlement view exists.
            for (int i = 0; i < 100 && Live<V2_UIRoot_JieSuan_CS>() == null; i++)
            {
                // The coin count is kept only while the run exists, so the value left is the last
                // one seen before the run was torn down.
                if (GameMainBLL.ins != null) coins = game.iStageMoney.attrValue;
                Host.Execute("click GameFailBLL.Click_FuHuo");   // revive with a bottle at each obstacle
                EngineHost.Run(30);
            }
            V2_UIRoot_JieSuan_CS account = Live<V2_UIRoot_JieSuan_CS>();
            Assert.Equal("V2_UIRoot_JieSuan_PuTong", account.name);
            Assert.Null(GameObject.Find("GameMainRoot"));
            EngineHost.Run(300);                                  // the bar fills, a star and its gold at each mark
            // The total score is read from the label after its prefix.
            int score = int.Parse(account.label_Text[0].text.Substring("总积分:".Length));
            Assert.True(score >= 900);                            // stage 1: 300/600/900 for 1/2/3 stars
            Assert.All(account.obj_XingXing, s => Assert.True(s.activeSelf));
            Assert.True(coins > 0);
            // Worked example: with 150 coins picked up, the label reads the prefix plus 750, and
            // attrJinBi is 750, because the save starts with no gold.
            Assert.Equal("获得金币:" + (coins + 600), account.label_Text[3].text);   // coins picked up + 100 + 200 + 300
            Assert.Equal(coins + 600, GodBLL.publicData.attrJinBi);
            // prefab_StageStar_fenjie is indexed by stage number: stage 1 now holds its three
            // stars.
            Assert.Equal(3, ConstValue.prefab_StageStar_fenjie[1]);
            Assert.Equal(9, ConstValue.prefab_StageStar_fenjie[2]);     // stage 2 open, no stars yet
            Assert.Equal(3, ConstValue.starGetAll);
            // Both stage keys move to 2, so the map and the unlock limit agree.
            Assert.Equal(2, PlayerPrefs.GetInt("keyStageMax"));
            Assert.Equal(2, PlayerPrefs.GetInt("keyStage"));     // SaveStageInfo: the map shows the new stage next
            Assert.Contains("1*3", PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyStageStarSave.ToString()));

            // The OK on the follow-up message box returns to the main menu within 5 frames.
            Host.Execute("click MessageBox.ClickButtonOK");      // "现在前往解锁你的第一个冲客吧"
            EngineHost.Run(5);
            Assert.NotNull(GodBLL.ins.mainmenu);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void StageTwoFromItsStreamIsWonInTheMiddleLaneWithItsPowerUpsAndEnergyAndItsStarsSaved()
        {
            // StartStage(2) adds the clicks that open stage 2; its distance of 700 shows that its
            // own stage file was loaded.
            GameMainBLL game = MapRun("1*3,2*9,3*0,4*0,5*0,6*0,7*0,8*0", 2, StartStage(2));
            Assert.Equal(700, game.stageDistance);
            bool doubleCoin = false, magnet = false, speedUp = false;
            float before = 0f, after = 0f;                       // the armour's energy bar, before and along the energy row
            // Steps one frame at a time rather than in chunks, so short-lived buff flags are not
            // missed between samples; each flag is OR-ed in once it is seen.
            for (int i = 0; i < 3000 && Live<V2_UIRoot_JieSuan_CS>() == null; i++)   // no swipe: the barriers are in the side lanes
            {
                EngineHost.Step();
                if (GameMainBLL.ins == null) continue;
                PlayerBuff buff = game.playerManager.playerBuff;
                doubleCoin |= buff.bDoubleCoin;
                magnet |= buff.bCiTie;
                speedUp |= buff.bSpeedUp;
                // The distance splits the run in two. Below 150 the fill is overwritten each
                // frame, so it holds the last value before 150; from 150 to 230 the highest fill
                // is kept.
                float d = game.playerManager.attrSumStraightDis;
                if (d < 150) before = game.spriteEnergy.fillAmount;
                else if (d < 230) after = Math.Max(after, game.spriteEnergy.fillAmount);
            }
            Assert.True(doubleCoin && magnet && speedUp);       // the power-ups in the middle lane
            Assert.True(before < 0.9f && after > 0.99f);         // drained while armoured, filled again by twelve energy items
            V2_UIRoot_JieSuan_CS account = Live<V2_UIRoot_JieSuan_CS>();
            Assert.True(account.obj_Win.activeSelf);
            EngineHost.Run(300);
            Assert.All(account.obj_XingXing, s => Assert.True(s.activeSelf));
            // Stage 2 now has three stars and stage 3 holds 9, the same change stage 2 got after
            // stage 1 was won.
            Assert.Contains("2*3,3*9", PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyStageStarSave.ToString()));
            Assert.Equal(3, PlayerPrefs.GetInt("keyStageMax"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DeathOffersAReviveForAnEnergyBottleAndGivingUpSettlesAFail()
        {
            GameMainBLL game = ReturningRun();
            // Exactly one bottle, so the second crash has none left.
            GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive, 1);
            Crash(game);
            Assert.True(game.playerManager.dead);
            // The fail view shows the bottle count before anything is spent.
            Assert.Equal("1", Live<GameFailBLL>().label_fuhuo_num.text);
            // The bottle is spent at once: the count drops to 0, the view closes and the run
            // resumes with no countdown to wait for.
            Host.Execute("click GameFailBLL.Click_FuHuo");
            Assert.Equal(0, Revives);
            Assert.Null(Live<GameFailBLL>());
            AssertRunning(game);

            Crash(game);                                        // no bottle left: pay for one, the billing says unpaid
            Assert.Equal("0", Live<GameFailBLL>().label_fuhuo_num.text);
            Host.Execute("click GameFailBLL.Click_FuHuo");
            // With no bottles, the revive button leads to the pack purchase; the unpaid answer
            // leaves the runner dead and the fail view open.
            Host.Execute("click GameFailBLL.Click_FuHuo_LiBao");
            EngineHost.Run(5);
            Assert.True(game.playerManager.dead);
            Assert.NotNull(Live<GameFailBLL>());

            // Giving up settles a failed run: the fail panel is shown, not the win panel, and the
            // run root is gone.
            Host.Execute("click GameFailBLL.ClickGiveUp");
            EngineHost.Run(5);
            V2_UIRoot_JieSuan_CS account = Live<V2_UIRoot_JieSuan_CS>();
            Assert.True(account.obj_Fail.activeSelf);
            Assert.False(account.obj_Win.activeSelf);
            Assert.NotNull(Live<V2_UIRoot_JieSuan_Failed>());   // stage 1 recommends a hero the player hasn't got
            Assert.Null(GameObject.Find("GameMainRoot"));
            // Example: a value of 9 passes and 3 would fail, so stage 1 stays at no stars after a
            // fail.
            Assert.Equal(0, ConstValue.prefab_StageStar_fenjie[1] % 9);  // no stars
            // A failed run credits no gold at all, not even the coins picked up.
            Assert.Equal(0, GodBLL.publicData.attrJinBi);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Theory] // a stage whose file names another mode, given up at the fail menu
        [InlineData(Enum_StageMode.教学模式)]
        [InlineData(Enum_StageMode.手势模式)]
        public void GivingUpInAnotherModeSettlesToo(Enum_StageMode mode)
        {
            GameMainBLL game = ReturningRun();
            Crash(game);
            // The mode is changed after the crash, so only the settlement's choice of view depends
            // on it: the gesture mode expects its ShouShi view, and the other mode expects the
            // common one.
            ConstValue.SetStageMode(mode);                      // as ParentBLL sets it from the stage file
            Host.Execute("click GameFailBLL.ClickGiveUp");
            EngineHost.Run(5);
            Assert.Null(Live<GameFailBLL>());
            Assert.Null(GameObject.Find("GameMainRoot"));
            Assert.NotNull(mode == Enum_StageMode.手势模式 ? Live<V2_UIRoot_JieSuan_ShouShi_CS>() : Live<V2_UIRoot_JieSuan_CS>());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void StageTwoLoadsAndTheBonusesReadAlikeWhereTheDecimalMarkIsAComma()
        {
            // The current culture is saved so the finally can restore it for the tests that run
            // after this one.
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // fr-FR writes decimals with a comma, so any number parsing that follows the
                // current culture would misread the stage and property tables.
                CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
                GameMainBLL game = MapRun("1*3,2*9,3*0,4*0,5*0,6*0,7*0,8*0", 2, StartStage(2));
                Assert.Equal(700, game.stageDistance);
                // Level 1 of each bonus, so both checks below read a single known table row.
                CommonPropertyManager.Save_Level_ShuXing((int)Enum_CommonProperty.eCommon_GoldBonus, 1);
                CommonPropertyManager.Save_Level_ShuXing((int)Enum_CommonProperty.eCommon_SomeBuffTimeAdd, 1);
                // The third argument compares to 3 decimal places.
                Assert.Equal(0.05f, CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_GoldBonus), 3);
                Assert.Equal(0.5f, CommonPropertyManager.GetAddedCommonProperty(Enum_CommonProperty.eCommon_SomeBuffTimeAdd), 3);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void PaidReviveAndTheRevivePackRevive()
        {
            GameMainBLL game = ReturningRun();
            Crash(game);
            // The declined pack leaves the fail view open, so the paid bottle click below can
            // still act on it.
            Host.Execute("click GameFailBLL.Click_FuHuo_LiBao");  // the pack declined: not paid
            EngineHost.Run(5);
            Paid("click GameFailBLL.Click_FuHuo");               // 能量瓶 paid: revived at once
            Assert.Null(Live<GameFailBLL>());
            AssertRunning(game);

            Crash(game);
            // Worked count: the pack gives 5 bottles and this revive uses one, which leaves 4; the
            // 3 guards are untouched.
            Paid("click GameFailBLL.Click_FuHuo_LiBao");         // 复活大礼包: 5 bottles and 3 guards, one bottle used here
            Assert.Null(Live<GameFailBLL>());
            Assert.Equal(4, Revives);
            Assert.Equal(3, GodBLL.publicData.GetItemNum(Enum_ItemID.Revive_2));
            AssertRunning(game);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void FreeReviveStopsThePointerInTheGreenZoneOncePerRun()
        {
            GameMainBLL game = ReturningRun();
            // Property index 0 at level 1 sets the free-revive zone that the 8° check below uses.
            CommonPropertyManager.Save_Level_ShuXing(0, 1);      // 免费复活 level 1: the zone is ±8°
            Crash(game);
            FirstRevive_CS revive = Live<FirstRevive_CS>();
            Host.Execute("click FirstRevive_CS.ClickStartPoint");
            // Eleven frames after the start, the pointer is near the middle of its swing.
            EngineHost.Run(11);                                  // the pointer swings ±45° in 0.4 s: now near the middle
            Host.Execute("click FirstRevive_CS.ClickStop");
            // The stopping angle is inside the zone, and the success mark is shown.
            Assert.True(revive.z_curr <= 8f);
            Assert.True(revive.obj_ok.activeSelf);
            // Giving up during the countdown does not cancel the revive: after 200 frames the view
            // is gone and the run moves.
            Host.Execute("click FirstRevive_CS.ClickGiveUp");    // refused during the 3-2-1
            EngineHost.Run(200);
            Assert.Null(Live<FirstRevive_CS>());
            AssertRunning(game);

            // The second death of the same run goes straight to the paid fail view, with no
            // free-revive view.
            Crash(game);                                         // once per run: now the paid revive
            Assert.Null(Live<FirstRevive_CS>());
            Assert.NotNull(Live<GameFailBLL>());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void MissedPointerGivesUpToTheFailViewAndMaxLevelIsBoughtOnlyWhenPaid()
        {
            GameMainBLL game = ReturningRun();
            CommonPropertyManager.Save_Level_ShuXing(0, 1);
            Crash(game);
            FirstRevive_CS revive = Live<FirstRevive_CS>();
            Host.Execute("click FirstRevive_CS.ClickStartPoint");
            // Stopping right after the start leaves the angle outside the 8° zone.
            Host.Execute("click FirstRevive_CS.ClickStop");      // at once: the pointer is still near the edge
            Assert.True(revive.z_curr > 8f);
            // After 65 frames the miss mark and the not-at-top-level mark are both up.
            EngineHost.Run(65);                                  // a second later: missed, not yet at the top level
            Assert.True(revive.obj_no.activeSelf && revive.obj_wei_ManJi.activeSelf);

            // The unpaid purchase leaves the free-revive level at 1.
            Host.Execute("click FirstRevive_CS.ClickUp_ChongKe"); // 属性满级, unpaid
            Assert.Equal(1, CommonPropertyManager.Get_Level_ShuXing(0));
            // The paid click raises index 0 to the final maximum of eCommon_FreeRevive, and the
            // top-level mark replaces the other one.
            Paid("click FirstRevive_CS.ClickUp_ChongKe");
            Assert.Equal(CommonPropertyManager.GetFinalMaxValue(Enum_CommonProperty.eCommon_FreeRevive), CommonPropertyManager.Get_Level_ShuXing(0));
            Assert.True(revive.obj_yi_ManJi.activeSelf);

            // Giving up after a miss hands over to the paid fail view with the runner still dead.
            Host.Execute("click FirstRevive_CS.ClickGiveUp");
            Assert.Null(Live<FirstRevive_CS>());
            Assert.NotNull(Live<GameFailBLL>());
            Assert.True(game.playerManager.dead);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void GuardButtonWithoutGuardsOffersABoxForDiamondsAtTheDiscountPrice()
        {
            GameMainBLL game = ReturningRun();
            // With no Revive_2 guards, the guard button pauses the run and opens the offer.
            Host.Execute("click GameUIRootBLL.ClickShouHu");
            GameEnd_View_UIRoot_CS offer = Live<GameEnd_View_UIRoot_CS>();
            Assert.Equal("幸运守护x6", offer.label_root_2_num.text);
            Assert.Equal("现在只需[a4f97f]800[-]钻石", offer.label_root_2_curr.text);
            Assert.True(GodBLL.isPause);

            // With no diamonds the purchase leads to a message box; its OK with billing unpaid
            // leaves diamonds and guards at 0.
            Host.Execute("click GameEnd_View_UIRoot_CS.Click_Get");   // no diamonds: buy diamonds first, unpaid
            Host.Execute("click MessageBox.ClickButtonOK");
            Assert.Equal(0, GodBLL.publicData.attrGouYu);
            Assert.Equal(0, GodBLL.publicData.GetItemNum(Enum_ItemID.Revive_2));

            GodBLL.ins.enum_ZheKou = GodBLL.Enum_ZheKou.八折活动;
            GodBLL.publicData.attrGouYu = 700;
            // Worked price: 800 × 0.8 = 640 diamonds, and 700 − 640 leaves 60; six guards are
            // added, the offer closes and the run resumes.
            Host.Execute("click GameEnd_View_UIRoot_CS.Click_Get");   // 800 × 0.8
            Assert.Equal(60, GodBLL.publicData.attrGouYu);
            Assert.Equal(6, GodBLL.publicData.GetItemNum(Enum_ItemID.Revive_2));
            Assert.Null(Live<GameEnd_View_UIRoot_CS>());
            EngineHost.Run(5);
            AssertRunning(game);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void EndlessSettlementPaysGoldForTheScoreKeepsTheBestAndCountsDiamondsOnce()
        {
            // The two extra clicks open the endless mode from the stage select.
            GameMainBLL game = MapRun("1*3,2*3,3*3,4*3,5*9,6*0,7*0,8*0", 5,             // 12 stars: endless open
                "V2_UIRoot_SelectStage_View_CS.Click_WuJin", "V2_UIRoot_WuJin_Start_View_CS.Click_Enter");
            Assert.Equal(Enum_StageMode.无尽模式, ConstValue.attrStageMode);
            // The pickup is built by hand and passed to OnItemCollider directly, the same call the
            // game makes on collision.
            ItemNode gem = new GameObject("Item_Gem").AddComponent<ItemNode>();     // a diamond picked up: in endless
            gem.type = Enum_ItemType.JinBi;                                          // credited at once
            gem.itemID = Enum_ItemID.xiaozuanshi;
            gem.iItemValue = 3;
            ItemTrigger trigger = gem.gameObject.AddComponent<ItemTrigger>();
            trigger.iEffect = 128;
            game.playerManager.OnItemCollider(gem, trigger);
            // In endless mode the diamonds are credited at the moment of pickup, not at
            // settlement.
            Assert.Equal(3, GodBLL.publicData.attrGouYu);
            Host.Execute("click GameMainBLL.Pause");                             // endless has its own pause view
            // The endless pause view shows the current endless score.
            Assert.Equal(game.attrEndlessScore.ToString(), Live<GamePause_Endless>().labelDistance.text);
            Host.Execute("click GamePause_Endless.Click_X");
            EngineHost.Run(200);

            // Waits up to 80 × 60 frames for the endless fail view that appears when the clock
            // runs out.
            for (int i = 0; i < 80 && Live<GameFailBLL_Endless>() == null; i++) EngineHost.Run(60);   // the endless clock runs out
            // The score is read before Click_X, because the run is torn down at settlement.
            int score = game.attrEndlessScore;
            Assert.Equal("当前积分:" + score, Live<GameFailBLL_Endless>().label_tishi.text);
            Host.Execute("click GameFailBLL_Endless.Click_X");
            V2_UIRoot_JieSuan_WuJin_CS account = Live<V2_UIRoot_JieSuan_WuJin_CS>();
            Assert.Equal(score.ToString(), account.label_Fail_Data[1].text);
            Assert.Equal(score.ToString(), account.label_Fail_Data[0].text);    // the first score is the best
            Assert.True(account.obj[2].activeSelf);                              // 新纪录
            // The score is written under two keys, and both must hold it.
            Assert.Equal(score, PlayerPrefs.GetInt("Key_Sorce_WuJin"));
            Assert.Equal(score, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyEndlessHighScore.ToString()));
            // Worked example: a score of 2350 pays 23 gold; the integer division drops the
            // remainder.
            Assert.Equal(score / 100, GodBLL.publicData.attrJinBi);              // gold: 1 per 100 points
            // The settlement shows the 3 diamonds, yet the balance stays 3, because the pickup
            // already credited them.
            Assert.Equal("3", account.label_Fail_Data[4].text);
            Assert.Equal(3, GodBLL.publicData.attrGouYu);                        // not twice
            Assert.NotNull(Live<InputNameBLL>());                                // no name yet: asked for one
            // Submitting the name input with an empty box is refused with a message, and the
            // settlement stays.
            Host.Execute("input God/UI/InputNameRoot/input");                    // an empty box is refused
            Assert.Equal("名字不能为空.", Live<MessageBox>().labelInfo.text);
            Assert.Null(GameObject.Find("GameMainRoot"));
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>
        /// Reward ids 40005 and 40020 read the gold and diamond balances; any other id goes through
        /// From_ID5_To_EnumIndex to an item count.
        /// </summary>
        static int Have(int id5)                  // what the player holds of a reward id: gold, diamonds or an item
        {
            PublicData d = GodBLL.publicData;
            return id5 == 40005 ? d.attrJinBi : id5 == 40020 ? d.attrGouYu : d.GetItemNum((Enum_ItemID)d.From_ID5_To_EnumIndex(id5));
        }

        [Fact]
        public void GesturePackMarksTheDaysFirstRewardAndGivingUpThereGrantsIt()
        {
            PlayerPrefs.SetInt("Unlock_Nvchongke", 1);                           // a hero of his own
            // The chosen form is saved too, so the run uses that hero.
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyUseForm.ToString(), (int)RoleData.NSNS_FormType.Nvchongke);
            GameMainBLL game = MapRun("1*3,2*3,3*3,4*3,5*3,6*3,7*3,8*2", 8, "V2_UIRoot_SelectStage_View_CS.Click_ShouShi");
            Assert.Equal(Enum_StageMode.手势模式, ConstValue.attrStageMode);
            // Each of the three daily keys splits on '*' into id, count and a taken flag; the flag
            // is "0" until the reward is taken.
            string[][] day = Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetString("Key_PerDay_Sign_DaoJu_" + i).Split('*')).ToArray();
            Assert.All(day, d => Assert.Equal("0", d[2]));                      // today's three rewards drawn, none taken
            // The first drawn reward comes from the first sign-in table's data.
            Assert.Contains(day[0][0] + "*" + day[0][1], GodBLL.publicData.list_Sign_DaoJu_Data[0].strStageStarData[1]);
            // The holding is recorded now, so the grant can be checked as a difference.
            int id = int.Parse(day[0][0]), num = int.Parse(day[0][1]), had = Have(id);

            // Steps until the pack raises the pause, for at most 3000 frames.
            for (int i = 0; i < 3000 && !GodBLL.isPause; i++) EngineHost.Step();  // Stage_Gesture's first pack, at 120 m:
            Assert.InRange(game.playerManager.transform.position.z, 119f, 122f);  // "go on or take it?"
            Host.Execute("click GamePause_Message_UiRoot_Sign_CS.Click_GiveUp");
            EngineHost.Run(5);
            Assert.True(Live<V2_UIRoot_JieSuan_ShouShi_CS>().obj_win.activeSelf);
            // Giving up at the pack grants the day's first reward in full.
            Assert.Equal(had + num, Have(id));
            // Only key 0 gets its flag set to 1; the second reward stays untaken.
            Assert.Equal(day[0][0] + "*" + day[0][1] + "*1", PlayerPrefs.GetString("Key_PerDay_Sign_DaoJu_0"));
            Assert.EndsWith("*0", PlayerPrefs.GetString("Key_PerDay_Sign_DaoJu_1"));
            Assert.Null(GameObject.Find("GameMainRoot"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TreasureWinOpensTheChestItsRewardsThenTheStars()
        {
            // The three clicks reach the treasure mode's stage through its chest.
            MapRun("1*3,2*3,3*3,4*3,5*3,6*9,7*0,8*0", 6,                           // stage 1001: nothing in the way
                "NSNSSelectStageRoot_Static.ClickXunBaoMoShi", "BaoXiangModel_CS.Click_BaoXiang", "V2_UIRoot_StageStart_View_CS.Click_StartGame");
            Assert.Equal(Enum_StageMode.寻宝模式, ConstValue.attrStageMode);
            // Waits up to 40 × 60 frames for the settlement.
            for (int i = 0; i < 40 && Live<V2_UIRoot_JieSuan_CS>() == null; i++) EngineHost.Run(60);   // 600 m, nothing in the way
            V2_UIRoot_JieSuan_CS account = Live<V2_UIRoot_JieSuan_CS>();
            Assert.Equal("V2_UIRoot_JieSuan_XunBao", account.name);
            Assert.True(account.obj_View_1_XunBao.activeSelf);                  // the closed chest
            // Opening the chest only lists its rewards: gold stays 0 while the mode's play count
            // is already 1.
            Host.Execute("click V2_UIRoot_JieSuan_CS.Click_View_1");
            string tree = Host.Tree();                                           // stage 1001: 40005*2000:40020*20:20004*2
            Assert.Contains("label_icon_num \"2000\"", tree);
            Assert.Contains("label_icon_name \"记录仪\"", tree);
            Assert.Equal(0, GodBLL.publicData.attrJinBi);
            Assert.Equal(1, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.Key_XunBao_Model_Times.ToString()));
            // The second view credits the chest and then the stars over 300 frames: 2000 chest
            // gold plus 100 + 200 + 300 star gold, 20 diamonds and 2 items.
            Host.Execute("click V2_UIRoot_JieSuan_CS.Click_View_2");
            EngineHost.Run(300);
            Assert.Equal(2000 + 600, GodBLL.publicData.attrJinBi);               // the chest's gold + three stars' gold
            Assert.Equal(20, GodBLL.publicData.attrGouYu);
            Assert.Equal(2, GodBLL.publicData.GetItemNum(Enum_ItemID.JiLuYi));
            // The treasure stage's stars are saved under its own index, 1001.
            Assert.Equal(3, ConstValue.prefab_StageStar_fenjie[1001]);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}

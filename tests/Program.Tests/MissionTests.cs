/*
 * Drives the game from a fresh start through the host's click and swipe commands, then checks the
 * persisted PlayerPrefs keys and the shared publicData. Each helper builds on the one before it.
 * Boot writes the returning-player keys and then starts the game. OpenMissions dismisses the day's
 * login popup and walks from the main menu to the map's mission screen. SetMissions must run
 * before OpenMissions, because the start reads the mission record it writes. ConstValue.isGeted
 * and PlayerManager.lstBurstMoney are static, so they are reset around every test.
 */
using System;
using System.Linq;
using dradevan.Item;
using dradevan.Tools;
using Example;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// The 7-day login reward, daily missions and the main quest, achievements and the special stage missions (I1-I4), the
    /// guided tutorial overlay and the tutorial stage's prompts (N1, N2), played from the start as the player does.
    public class TeachAndMissionTests : GameTest
    {
        /// <summary>
        /// Reset before each test so the login popup can appear again, even when an earlier test in
        /// the same process already took the day's reward.
        /// </summary>
        public TeachAndMissionTests() => ConstValue.isGeted = false;   // "today's login reward taken" lasts the whole process

        /// <summary>
        /// Clears both statics before base.Dispose, so the next test starts with neither the
        /// taken-reward flag nor the tutorial hero's leftover list.
        /// </summary>
        public override void Dispose()
        {
            ConstValue.isGeted = false;
            PlayerManager.lstBurstMoney = null;                          // set by the tutorial stage's hero
            base.Dispose();
        }

        /// <summary>
        /// Stored keys are the enum member names, so renaming a member changes which PlayerPrefs
        /// entry is read.
        /// </summary>
        static string Key(Enum_PlayerPrefsKey k) => k.ToString();
        /// <summary>
        /// Short date in the current culture, e.g. Day(-1) is yesterday; the date check at 103
        /// relies on the game writing the same short form.
        /// </summary>
        static string Day(int fromToday) => DateTime.Now.Date.AddDays(fromToday).ToShortDateString();
        /// <summary>
        /// Host.Execute answers an empty string on success, so any other reply fails the test right
        /// at the click.
        /// </summary>
        static void Click(string what) => Assert.Equal("", Host.Execute("click " + what));
        /// <summary>
        /// A property, so every read goes to whatever GodBLL.publicData holds at that moment.
        /// </summary>
        static PublicData Data => GodBLL.publicData;

        // a returning player past the menu's hero tutorials: stage 1 starred and stage 2 open unless told otherwise
        // (stageMax 1: the tutorial stage not won yet)
        static void Boot(int stageMax = 2, string stars = "1*3,2*9")
        {
            // Written before StartReturningPlayer so the start reads this star record rather than
            // a default.
            PlayerPrefs.SetString(Key(Enum_PlayerPrefsKey.KeyStageStarSave), stars);
            // Marks the menu's two hero tutorials as done so that no overlay takes the clicks the
            // tests make.
            ConstTools.SetPlayerPrefsState(Key(Enum_PlayerPrefsKey.KeyTeachOpenFenSi), 1);
            ConstTools.SetPlayerPrefsState(Key(Enum_PlayerPrefsKey.KeyTeachEnterGameForStage2), 1);
            // A literal key, not an enum name, so renaming an enum member does not reach it.
            ConstTools.SetPlayerPrefsState("keyStage", 1);
            // The tutorial test at 243 passes stageMax 1 to keep the tutorial overlay.
            StartReturningPlayer(stageMax);
        }

        // the map's mission screen, the day's login reward put away first (startup popup 1)
        static V2_UIRoot_MissionView_CS OpenMissions()
        {
            Boot();
            // The null check is needed because the popup exists only on the first start of the
            // day; with isGeted already set, Live returns null.
            Live<OneDayUiRoot>()?.DestroyMyself();
            Click("V2_UIRoot_MainMenuView_CS.Click_EnterGame");
            // Gives the map 60 frames to appear before its mission button is clicked.
            EngineHost.Run(60);
            Click("V2_UIRoot_SelectStage_View_CS.Click_RenWu");
            // Null if the screen did not open; callers dereference the result.
            return Live<V2_UIRoot_MissionView_CS>();
        }

        /// <summary>
        /// Each mission is "id|done|claimed", joined by '*': 111 marks one done, and 120 shows its
        /// third field becoming 1 once paid. A negative fromToday dates the record before today,
        /// which makes the start roll the missions over (see 178).
        /// </summary>
        static void SetMissions(string missions, int fromToday = 0)
        {
            PlayerPrefs.SetString(Key(Enum_PlayerPrefsKey.KeyMissionID), missions);
            // Resets the rotation so the IDs and the rollover at 182 (1|1|1 to 2|2|2) are
            // predictable.
            PlayerPrefs.SetString(Key(Enum_PlayerPrefsKey.KeyMissionID_Order), "1|1|1");
            PlayerPrefs.SetString(Key(Enum_PlayerPrefsKey.Key_PerDay_Mission_Time), Day(fromToday));
        }

        // ---------------- I1 7-day login reward ----------------

        [Fact]
        public void LoginRewardPopsUpAtTheMainMenuAndGivesTheDaysRewardOnceADay()
        {
            // The first start in a fresh process, with nothing saved for today, opens the popup.
            Boot();
            Assert.NotNull(Live<OneDayUiRoot>());
            int revives = Data.GetItemNum(Enum_ItemID.Revive);
            Click("OneDayUiRoot.Get");                                   // day 1: an energy bottle
            Assert.Equal(revives + 1, Data.GetItemNum(Enum_ItemID.Revive));
            Assert.Contains("能量瓶[-] x1", Host.Tree());
            // After day 1 the stored day count is 2, i.e. the day the next reward will give.
            Assert.Equal(2, PlayerPrefs.GetInt(Key(Enum_PlayerPrefsKey.KeyLoginDays)));
            Click("MessageBox.ClickButtonOK");
            Assert.Null(Live<OneDayUiRoot>());

            // isGeted is now set and today is saved, so this second start shows nothing.
            Boot();                                                      // the same day again: no popup
            Assert.Null(Live<OneDayUiRoot>());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheNextDayGivesTheNextRewardAndAfterTheSeventhTheRewardStops()
        {
            // Yesterday's sign-in with a stored count of 2 makes this start give day 2's reward.
            PlayerPrefs.SetString(Key(Enum_PlayerPrefsKey.KeySavedLogin), Day(-1));
            PlayerPrefs.SetInt(Key(Enum_PlayerPrefsKey.KeyLoginDays), 2);
            Boot();
            Assert.False(GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Xihanan));
            Click("OneDayUiRoot.Get");                                   // day 2 unlocks a hero
            Assert.True(GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Xihanan));
            Assert.Contains("解锁: 嘻哈男孩", Host.Tree());
            Assert.Equal(3, PlayerPrefs.GetInt(Key(Enum_PlayerPrefsKey.KeyLoginDays)));

            // Clearing the static flag stands in for a fresh start; the saved date alone is not
            // enough to reopen the popup.
            ConstValue.isGeted = false;                                  // the game started again on day 7
            PlayerPrefs.SetString(Key(Enum_PlayerPrefsKey.KeySavedLogin), Day(-1));
            PlayerPrefs.SetInt(Key(Enum_PlayerPrefsKey.KeyLoginDays), 7);
            Boot();
            int diamonds = Data.attrGouYu;
            Click("OneDayUiRoot.Get");
            // The day-7 reward is 500 diamonds, checked against the count read just before the
            // click.
            Assert.Equal(diamonds + 500, Data.attrGouYu);
            Assert.Equal(1, PlayerPrefs.GetInt(Key(Enum_PlayerPrefsKey.KeySavedLogin_Overed_7)));

            // Day 8 after the seventh reward: the Overed_7 flag suppresses the popup, but the
            // saved date still moves to today.
            PlayerPrefs.SetString(Key(Enum_PlayerPrefsKey.KeySavedLogin), Day(-1));
            Boot();                                                      // day 8: no popup, the day still counts as signed in
            Assert.Null(Live<OneDayUiRoot>());
            Assert.Equal(Day(0), PlayerPrefs.GetString(Key(Enum_PlayerPrefsKey.KeySavedLogin)));
        }

        // ---------------- I2 daily missions and the main quest ----------------

        [Fact]
        public void MissionScreenFromTheMapPaysAFinishedDailyMissionAndTheMainQuest()
        {
            SetMissions("10006|1|0*20008|0|0*30004|0|0");               // "下滑过20次" done today
            V2_UIRoot_MissionView_CS view = OpenMissions();
            string tree = Host.Tree();
            Assert.Contains("下滑过20次", tree);
            // Progress is shown as current/goal in colour markup, here 0 of 100 for the untouched
            // gold mission.
            Assert.Contains("收集100金币  [ff0000]0[-]/[ffff00]100[-]", tree);
            Assert.Contains("label_show \"通过第1关\"", tree);          // main quest 1, stage 1 already won
            int gold = Data.attrJinBi;
            // The first claim of the day pays 200 gold, and the done mission's record flips from
            // 10006|1|0 to 10006|1|1.
            Click("MissionNode_New.ClickOver_JiangLi");
            Assert.Equal(gold + 200, Data.attrJinBi);
            Assert.StartsWith("10006|1|1", PlayerPrefs.GetString(Key(Enum_PlayerPrefsKey.KeyMissionID)));
            // Frames for the progress line to fill before the per-day claim count is read.
            EngineHost.Run(25);                                          // the progress line fills
            Assert.Equal(1, view.num_Mission_PerDay);

            int dashes = Data.GetItemNum(Enum_ItemID.KaiJu100);
            // The main quest's claim adds another 200 gold and one KaiJu100, so the gold total is
            // now gold+400, and the view moves on to the next quest.
            Click("V2_UIRoot_MissionView_CS.ClickOver");
            Assert.Equal(gold + 400, Data.attrJinBi);
            Assert.Equal(dashes + 1, Data.GetItemNum(Enum_ItemID.KaiJu100));
            Assert.Contains("label_name \"追求完美\"", Host.Tree());    // the next quest
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void SecondAndThirdClaimOfTheDayAddDiamondsThenALuckyGuardAndStayClaimed()
        {
            // All three missions are done but unclaimed, so three claims can be made in a row.
            SetMissions("10006|1|0*20008|1|0*30004|1|0");
            V2_UIRoot_MissionView_CS view = OpenMissions();
            int diamonds = Data.attrGouYu, guards = Data.GetItemNum(Enum_ItemID.Revive_2);
            // Each claim gets 25 frames so the view settles before the next one; across the three,
            // diamonds rise by 10 and Revive_2 by 1 in total.
            for (int i = 0; i < 3; i++)
            {
                view.missionNode_New_old[i].ClickOver_JiangLi();
                EngineHost.Run(25);
            }
            Assert.Equal(diamonds + 10, Data.attrGouYu);
            Assert.Equal(guards + 1, Data.GetItemNum(Enum_ItemID.Revive_2));
            view.DestroyMyself();
            // One frame lets the destruction take effect; Live would otherwise still find the
            // view.
            EngineHost.Step();
            Assert.Null(Live<V2_UIRoot_MissionView_CS>());

            // Reopening reads the persisted claims: the count is 3 and every node shows its cover.
            Click("V2_UIRoot_SelectStage_View_CS.Click_RenWu");          // opened again: all three taken
            view = Live<V2_UIRoot_MissionView_CS>();
            Assert.Equal(3, view.num_Mission_PerDay);
            Assert.All(view.missionNode_New_old, n => Assert.True(n.obj_ZheDang.activeSelf));
        }

        [Fact]
        public void SkippingAMissionCostsDiamondsOrOffersToBuyThem()
        {
            SetMissions("10006|0|0*20008|0|0*30004|0|0");
            V2_UIRoot_MissionView_CS view = OpenMissions();
            int gold = Data.attrJinBi;
            // With no diamonds, skipping offers diamonds instead of charging; confirming the
            // message makes no payment.
            Click("MissionNode_New.ClickOver_SDK");                      // no diamonds: an offer, nothing taken
            Assert.Contains("您的钻石不足", Host.Tree());
            Click("MessageBox.ClickButtonOK");                           // the payment isn't made
            // Depends on a fresh process starting with zero diamonds.
            Assert.Equal(0, Data.attrGouYu);
            Assert.Equal(gold, Data.attrJinBi);
            Assert.False(view.missionNode_New_old[0].obj_ZheDang.activeSelf);

            // With 150 diamonds the skip costs 100 (150 → 50), pays the mission's 200 gold and
            // covers node 0.
            Data.attrGouYu = 150;
            Click("MissionNode_New.ClickOver_SDK");
            Assert.Equal(50, Data.attrGouYu);
            Assert.Equal(gold + 200, Data.attrJinBi);
            Assert.True(view.missionNode_New_old[0].obj_ZheDang.activeSelf);
        }

        [Fact]
        public void ANewDayBringsTheNextMissionsAndClearsTheClaims()
        {
            // Yesterday's record, with the first mission already claimed, plus a per-day claim
            // flag: the new day must replace both.
            SetMissions("10006|1|1*20008|0|0*30004|0|0", -1);
            PlayerPrefs.SetInt("Key_LingQu_PerDay_0", 1);
            V2_UIRoot_MissionView_CS view = OpenMissions();
            // The advanced order picks the next IDs in each of the three groups.
            Assert.Equal(new[] { 10004, 20011, 30008 }, GodBLL.missionData.arrCurrentMissionData.Select(m => m.iID));
            Assert.Equal("2|2|2", PlayerPrefs.GetString(Key(Enum_PlayerPrefsKey.KeyMissionID_Order)));
            Assert.Equal(0, PlayerPrefs.GetInt("Key_LingQu_PerDay_0"));
            Assert.Equal(0, view.num_Mission_PerDay);
            Assert.Contains("单关跳跃20次", Host.Tree());
        }

        [Fact]
        public void MissionsMadeTodayKeepCountingAfterARestart()
        {
            // The first start creates today's missions; the second must load them back from
            // PlayerPrefs, not make new ones.
            Boot();                                                      // the day's missions are made
            Boot();                                                      // the game started again the same day
            MissionCondition slide = GodBLL.missionData.arrCurrentMissionData[0];
            // A bare PlayerCount on a new object is enough to count actions into the shared
            // mission data.
            PlayerCount count = new GameObject("Role").AddComponent<PlayerCount>();
            for (int i = 0; i < 3; i++) count.AddPlayerActionTime(Enum_PlayerAction.Slide);
            // Three slides against the reloaded slide mission show 3 of 20, proving that the
            // restart kept counting into the same mission.
            Assert.Equal("[ff0000]3[-]/[ffff00]20[-]", GodBLL.missionData.GetMissionState(slide));
        }

        // ---------------- I3 achievements ----------------

        [Fact]
        public void AchievementScreenPaysDiamondsAndPointsForAFinishedAchievementOnce()
        {
            // State 0 is treated as done but unpaid, and 220 expects it saved as 2 once paid.
            PlayerPrefs.SetString(Key(Enum_PlayerPrefsKey.KeyChengJiuState), "91001|0");   // 跳跃达到200次: done
            // Used only to reach the map; the mission screen is closed so the achievement button
            // can be clicked.
            OpenMissions().DestroyMyself();
            Click("V2_UIRoot_SelectStage_View_CS.Click_ChengJiu");
            EngineHost.Run(60);
            // Achievement lines are gathered from every root, since the view's place in the scene
            // is not fixed.
            AchieveLine[] lines = EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<AchieveLine>()).ToArray();
            Assert.Equal(GodBLL.missionData.listChengJiu.Count, lines.Length);
            AchieveLine done = lines.Single(l => l.con.iID == 91001), open = lines.Single(l => l.con.iID == 91002);
            Assert.True(done.button1.activeSelf);
            int diamonds = Data.attrGouYu, points = Data.attrChengJiu;
            // The unfinished line pays nothing and the repeated click on the finished one pays
            // nothing, so the totals grow by one payment only: 5 diamonds and that achievement's
            // points.
            open.ClickGetAchieve();                                      // not done: nothing
            done.ClickGetAchieve();
            done.ClickGetAchieve();                                      // taken: only once
            Assert.Equal(diamonds + 5, Data.attrGouYu);
            Assert.Equal(points + done.con.iPoint, Data.attrChengJiu);
            Assert.True(done.button3.activeSelf);
            Click("AchieveRoot.ClickX");
            // The new state is saved once the window is closed with its X.
            Assert.Contains("91001|2", PlayerPrefs.GetString(Key(Enum_PlayerPrefsKey.KeyChengJiuState)));
            Assert.Empty(EngineHost.Exceptions);
        }

        // ---------------- I4 special stage missions ----------------

        [Fact]
        public void SpecialStageMissionRecordGrowsWithTheStageTableAtBoot()
        {
            // A record covering only stages 1 and 2, shorter than the stage table.
            PlayerPrefs.SetString(Key(Enum_PlayerPrefsKey.KeyOtherMissionStage), "1*1,2*0");
            Boot();
            string[] record = PlayerPrefs.GetString(Key(Enum_PlayerPrefsKey.KeyOtherMissionStage)).Split(',');
            // The start pads the record to one entry per stage-reward row, new stages as "n*0", so
            // stage 3 reads as not done.
            Assert.Equal(Data.List_JiangLi_Stage.Count, record.Length);
            Assert.Equal("3*0", record[2]);
            Assert.True(GodBLL.ins.Get_OtherMission_Stage(1));
            Assert.False(GodBLL.ins.Get_OtherMission_Stage(3));
        }

        // ---------------- N1 guided tutorial overlay ----------------

        [Fact]
        public void TutorialOverlayPointsAtEnterGameUntilItIsPressed()
        {
            // stageMax 1 with this star record keeps the tutorial stage unwon, so the overlay runs
            // instead of the startup popups.
            Boot(1, "1*9,2*0");                                          // back at the menu before the tutorial stage is won
            Assert.NotNull(TeachBLL.ins);
            Assert.Null(Live<OneDayUiRoot>());                           // the tutorial goes before the startup popups
            EngineHost.Run(70);
            // The highlighted button is reparented under the overlay's transNewParent, which is
            // how the test tells the button is being pointed at.
            Assert.Equal("transNewParent", GameObject.Find("Button_EnterGame").transform.parent.name);
            Assert.True(TeachBLL.ins.transHand.gameObject.activeSelf);
            Click("V2_UIRoot_MainMenuView_CS.Click_EnterGame");
            // Pressing the pointed button ends the overlay and its UI-teach mode before the stage
            // loads.
            Assert.Null(TeachBLL.ins);
            Assert.False(ConstValue.isUITeachModel);
            Assert.NotNull(Live<BigLoadingBLL>());                       // on to the tutorial stage
        }

        [Fact]
        public void MissionTourMarksItselfDoneWhenTheQuestIsClaimedAndEndsAtGo()
        {
            V2_UIRoot_MissionView_CS view = OpenMissions();
            // Starts the mission tour at step 2.
            TeachBLL.ShowTeach_AtStep(Enum_TeachGroup.SystemRENWU, 2);  // as the map's mission button hands it on
            EngineHost.Run(70);
            Assert.Equal("transNewParent", view.objKey_over.transform.parent.name);
            view.ClickOver();
            // Claiming the quest records the tour as done before it moves on to the Go button.
            Assert.Equal(1, ConstTools.GetPlayerPrefsState(Key(Enum_PlayerPrefsKey.KeyTeach_RENWU)));
            EngineHost.Run(70);
            Assert.Equal("transNewParent", view.objKey_go.transform.parent.name);
            // Go closes both the tour and the mission screen; one frame lets both go before they
            // are checked.
            view.ClickGo();                                              // the tour ends with the hand on stage 3
            EngineHost.Step();
            Assert.Null(TeachBLL.ins);
            Assert.Null(Live<V2_UIRoot_MissionView_CS>());
            Assert.True(GameObject.Find("StageNode_3").GetComponent<NSNSSelectStageNode110>().objHand.activeSelf);
        }

        [Fact]
        public void TeachStepsGiveGoldOrShowTextAndAMissingStepEndsTheTeach()
        {
            Boot();
            Live<OneDayUiRoot>()?.DestroyMyself();
            // Builds one scene object per tutorial step of the UpgradeHero group, each with a
            // 100-gold amount; only GiveMoney steps pay it.
            TeachInfo Step(int step, TeachInfo.TeachType type, string text)
            {
                TeachInfo info = new GameObject("Step" + step).AddComponent<TeachInfo>();
                info.group = Enum_TeachGroup.UpgradeHero;
                info.step = step;
                info.type = type;
                info.strGiveMoneyInfo = text;
                info.iGiveMoneyNum = 100;
                return info;
            }
            Step(0, TeachInfo.TeachType.GiveMoney, "新手奖励|金币");
            Step(1, TeachInfo.TeachType.Dialog, "去强化冲客吧");
            int gold = Data.attrJinBi;
            // Plays step 0 then step 1 and ends at the missing step 2, as the asserts below show.
            TeachBLL.ShowTeach(Enum_TeachGroup.UpgradeHero);
            // The GiveMoney text "新手奖励|金币" shows as two lines, with the amount 100 appended to the
            // second.
            Assert.Contains("\"新手奖励\n金币100\"", Host.Tree());
            Click("MessageBox.ClickButtonOK");
            Assert.Equal(gold + 100, Data.attrJinBi);
            Assert.Contains("\"去强化冲客吧\"", Host.Tree());
            Click("MessageBox.ClickButtonOK");
            Assert.Equal(gold + 100, Data.attrJinBi);                   // a text step gives nothing
            Assert.Null(TeachBLL.ins);                                   // no step 2
        }

        // ---------------- N2 the tutorial stage's prompts ----------------

        // the first run: the first hero chosen, the tutorial stage loaded and running
        static PlayerManager TutorialStage()
        {
            ConstValue.enumLoadStageMode = Enum_StageMode.普通关卡;      // a new process's; an earlier test's HuanLe run leaves its mode
            Host.StartServer();
            Scene.Build();
            EngineHost.Run(60);
            Click("FirstSelectRole.ClickBox1");
            Click("FirstSelectRole.ClickNext");
            // The 600-frame bound keeps a stuck start from hanging the test; callers assert on the
            // state afterwards.
            for (int i = 0; i < 600 && GodBLL.gameState != Enum_GameState.Game_Running; i++) EngineHost.Step();
            return PlayerManager.ins;
        }

        [Fact]
        public void TutorialStageWaitsForTheSwipeItShowsAndOnlyThatOne()
        {
            PlayerManager player = TutorialStage();
            Assert.True(player.isTeachModel);
            Assert.NotNull(player.GetComponent<TeachInput>());
            TeachArrow arrow = null;
            // Up to 1500 frames for the first swipe prompt; while it waits the game is UI-paused.
            for (int i = 0; i < 1500 && arrow == null; i++) { EngineHost.Step(); arrow = Live<TeachArrow>(); }
            Assert.NotNull(arrow);
            Assert.True(player.waitForInput);
            Assert.Equal(Enum_GameState.Game_UI_Pause, GodBLL.gameState);
            // Maps the arrow's name suffix to a swipe direction. (k+1)%4 picks a different
            // direction: for Teach_Slide k is 3, so the wrong swipe is left.
            var swipes = new[] { ("MoveLeft", "left"), ("MoveRight", "right"), ("Jump", "up"), ("Slide", "down") };
            int k = Array.FindIndex(swipes, s => "Teach_" + s.Item1 == arrow.name);
            Host.Execute("swipe " + swipes[(k + 1) % 4].Item2);          // another way
            Assert.True(player.waitForInput);
            Assert.NotNull(Live<TeachArrow>());
            Host.Execute("swipe " + swipes[k].Item2);
            Assert.False(player.waitForInput);
            Assert.Null(Live<TeachArrow>());
            Assert.Equal(Enum_GameState.Game_Running, GodBLL.gameState);
        }

        [Fact]
        public void TeachDialogsStopTheRunUntilTheirOwnButton()
        {
            TutorialStage();
            GameMainBLL.ins.LoadTeachDialog(Enum_TeachDialogType.EatEnergy);
            // A time scale of 0 freezes the run while the dialog is up.
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("魅力值", Live<TeachDialog>().labelText.text);
            Click("TeachDialog.ContinueRun");
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Live<TeachDialog>());

            GameMainBLL.ins.LoadTeachDialog(Enum_TeachDialogType.UseSkill);
            // The UseSkill dialog ignores ContinueRun; only its own UseSkill button restores a
            // time scale of 1.
            Click("TeachDialog.ContinueRun");                            // a tap on the screen is not enough
            Assert.Equal(0f, Time.timeScale);
            Click("TeachDialog.UseSkill");
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Live<TeachDialog>());
        }
    }
}

/*
 * Drives the stage map end to end through Host commands, as a player would. Each test seeds
 * PlayerPrefs with a star save and with flags for the star features already seen, starts a
 * returning player and enters the map from the main menu. It then clicks nodes, buttons and
 * message boxes, and checks the scene tree text, live components, PlayerPrefs keys and the
 * ConstValue statics the game sets before loading. OpenMap and ClickStage hold the shared setup.
 * EngineHost.Run and RunUntil advance frames wherever the game acts on a timer, so clicks and
 * checks must come in the order shown.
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
    /// Stage selection and the modes started from the map (jobs D1-D8), driven from the main menu as a player would.
    public class StageTests : GameTest
    {
        /// <summary>
        /// Every stage id written into the save. OpenMap gives each id an entry, so ids a test
        /// leaves out are saved as "0" rather than missing. The list includes 101, which sits in
        /// map slot 9, and 1001, the stage the chest tests open.
        /// </summary>
        static readonly int[] stageIds = { 1, 2, 3, 4, 5, 6, 7, 8, 101, 1001 };
        /// <summary>
        /// {0} is the map slot and {1} the stage id. They match except for stage 101, which the
        /// quiz test clicks as slot 9. The leading "click" makes the formatted string a complete
        /// Host command.
        /// </summary>
        const string NodePath = "click God/UI/NSNS109_SelectStageRoot/Map/SelectStage_02/Node {0}/StageNode_{1}";

        /// A returning player whose stages stand as `stars` ("id*n", 9 = open, unlisted = locked) and who has seen the
        /// star features 1..starOpenSeen enters the map from the main menu; the map's star check runs after 1 s.
        static GodBLL OpenMap(string stars, int stageMax = 1, int starOpenSeen = 8)
        {
            // Parses "id*n" pairs, for example "1*3,2*9" into {1: "3", 2: "9"}. A pair without
            // '*', an empty string or a repeated id throws here, before anything is saved.
            var given = stars.Split(',').ToDictionary(p => int.Parse(p.Split('*')[0]), p => p.Split('*')[1]);
            // With "1*3,2*9" this writes "1*3,2*9,3*0,4*0,5*0,6*0,7*0,8*0,101*0,1001*0", always in
            // stageIds order.
            PlayerPrefs.SetString("KeyStageStarSave", string.Join(",", stageIds.Select(k => k + "*" + (given.TryGetValue(k, out string v) ? v : "0"))));
            // Features above starOpenSeen stay unmarked. If the saved stars reach one of them, its
            // popup shows when the map opens, which is what the star-total tests rely on. The
            // default of 8 marks them all.
            for (int i = 1; i <= starOpenSeen; i++) PlayerPrefs.SetInt("Key_StarOpen_" + i, 1);
            GodBLL god = StartReturningPlayer(stageMax);
            Host.Execute("click V2_UIRoot_MainMenuView_CS.Click_EnterGame");
            // At the 60 frames per second that TimerTests implies (50 frames is about 0.83 s), 70
            // frames is about 1.17 s, just past the map's 1 s star check.
            EngineHost.Run(70);
            return god;
        }

        /// <summary>
        /// Clicks a node at once, with no frames run, so any message box or start dialog it opens
        /// can be checked on the next line.
        /// </summary>
        static void ClickStage(int slot, int id) => Host.Execute(string.Format(NodePath, slot, id));

        /// <summary>
        /// Stage 1 has three stars, stage 2 is open with none, and stage 3 is unlisted and
        /// therefore locked. Features 1 and 2 are marked seen, so no feature popup covers the map.
        /// </summary>
        [Fact]
        public void TheMapOpensFromTheMainMenuAndAStageStartsThroughItsDialog()
        {
            OpenMap("1*3,2*9", 1, 2);
            Transform map = GameObject.Find("God/UI/NSNS109_SelectStageRoot/Map/SelectStage_02").transform;
            NSNSSelectStageNode110 first = map.Find("Node 1/StageNode_1").GetComponent<NSNSSelectStageNode110>();
            Assert.All(first.listStar, s => Assert.True(s.activeInHierarchy));                       // stage 1: three stars
            Assert.True(map.Find("Node 3/StageNode_3").GetComponent<NSNSSelectStageNode110>().objLockedNormal.activeSelf);
            Assert.Contains("labelStarNum \"3/6\"", Host.Tree());                                      // HUD: next star reward at 6

            // Opens stage 2's start dialog, which shows its number, its 3-star score and a
            // recommended role with that role's skill.
            ClickStage(2, 2);
            string tree = Host.Tree();
            Assert.Contains("label_Stage \"2\"", tree);
            Assert.Contains("label_StarScore 2 \"1800\"", tree);                                       // the 3-star score
            Assert.Contains("label_name \"李教练\"", tree);                                             // recommended role
            Assert.Contains("labelName \"道具专家\"", tree);                                            // and its skill
            Host.Execute("click V2_UIRoot_StageStart_View_CS.Click_StartGame");
            // The loading screen appears and the map is gone within the click itself. The start
            // dialog, in contrast, is only gone after one more frame.
            Assert.NotNull(Live<BigLoadingBLL>());
            Assert.Null(Live<NSNSSelectStageRoot_Static>());
            EngineHost.Run(1);
            Assert.Null(Live<V2_UIRoot_StageStart_View_CS>());
            // The chosen stage is both saved to prefs and set on ConstValue, together with the
            // normal stage mode.
            Assert.Equal(2, PlayerPrefs.GetInt("keyStage"));
            Assert.Equal(2, ConstValue.iStageIndex);
            Assert.Equal(Enum_StageMode.普通关卡, ConstValue.enumLoadStageMode);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>
        /// The save "1*3,2*9" gives 3 stars. Stage 3 is locked behind stage 2, and stage 4 is
        /// locked behind a star count of 6.
        /// </summary>
        [Fact]
        public void LockedStagesAskForThePreviousStageOrForMoreStarsAndDoNotOpen()
        {
            OpenMap("1*3,2*9");
            ClickStage(3, 3);
            Assert.Contains("\"必须先通过前一关哦~~\"", Host.Tree());
            // The box is closed before the next click, so the second check reads the second
            // message.
            Host.Execute("click MessageBox.ClickButtonOK");
            ClickStage(4, 4);                                                                          // stage 4 needs 6 stars
            Assert.Contains("该关卡需要6个星星开启", Host.Tree());
            Assert.Null(Live<V2_UIRoot_StageStart_View_CS>());
            // A refused unlock writes no KeyStageUnlock key.
            Assert.False(PlayerPrefs.HasKey("KeyStageUnlock_4"));
        }

        /// <summary>
        /// Stars 3+3+1 make 7, which reaches stage 4's requirement of 6. With stageMax 4 and stage
        /// 4 open, clicking it unlocks it.
        /// </summary>
        [Fact]
        public void EnoughStarsUnlockAStageOnceAndItsOkOpensIt()
        {
            OpenMap("1*3,2*3,3*1,4*9", 4);
            ClickStage(4, 4);
            Assert.Contains("\"关卡已解锁！\"", Host.Tree());
            // The unlock is saved at the first click, while only the message box shows. The start
            // dialog opens only after OK.
            Assert.Equal(1, PlayerPrefs.GetInt("KeyStageUnlock_4"));
            Assert.Null(Live<V2_UIRoot_StageStart_View_CS>());
            Host.Execute("click MessageBox.ClickButtonOK");
            Assert.Contains("label_Stage \"4\"", Host.Tree());
        }

        /// <summary>
        /// Click_ZhuYe on the map's HUD removes the map and brings back the main menu, both on
        /// GodBLL and as a live view.
        /// </summary>
        [Fact]
        public void TheHudBarGoesBackToTheMainMenu()
        {
            GodBLL god = OpenMap("1*3,2*9");
            Host.Execute("click V2_UIRoot_SelectStage_View_CS.Click_ZhuYe");
            Assert.Null(Live<NSNSSelectStageRoot_Static>());
            Assert.NotNull(god.mainmenu);
            Assert.NotNull(Live<V2_UIRoot_MainMenuView_CS>());
        }

        /// <summary>
        /// With only 3 stars and stageMax 2, each of the three mode buttons only shows a message.
        /// Each box is closed before the next button is pressed, and afterwards none of the three
        /// modes' views or loading is live.
        /// </summary>
        [Fact]
        public void EndlessTreasureAndGestureButtonsStayShutUntilEarned()
        {
            OpenMap("1*3,2*9", 2, 4);
            Host.Execute("click V2_UIRoot_SelectStage_View_CS.Click_WuJin");
            Assert.Contains("\"请获取更多的星级来解锁无尽模式~~\"", Host.Tree());
            Host.Execute("click MessageBox.ClickButtonOK");
            Host.Execute("click NSNSSelectStageRoot_Static.ClickXunBaoMoShi");
            Assert.Contains("要经历些考验才能寻宝哟", Host.Tree());
            Host.Execute("click MessageBox.ClickButtonOK");
            Host.Execute("click V2_UIRoot_SelectStage_View_CS.Click_ShouShi");
            Assert.Contains("\"通过第8关开启手势模式\"", Host.Tree());
            Assert.Null(Live<V2_UIRoot_WuJin_Start_View_CS>());
            Assert.Null(Live<BaoXiangModel_CS>());
            Assert.Null(Live<BigLoadingBLL>());
        }

        /// <summary>
        /// Stages 1 to 7 have 3 stars each and stage 8 has 2, making 23 stars with stage 8 reached.
        /// formType_NSNS set to EnumLength stands for no hero chosen, which only brings up the
        /// ask-for-hero message.
        /// </summary>
        [Fact]
        public void GestureModeNeedsAHeroThenLoadsTheGestureStage()
        {
            OpenMap("1*3,2*3,3*3,4*3,5*3,6*3,7*3,8*2", 8);
            // Set directly on the static before the click, because the button reads it when
            // pressed.
            GodBLL.formType_NSNS = RoleData.NSNS_FormType.EnumLength;
            Host.Execute("click V2_UIRoot_SelectStage_View_CS.Click_ShouShi");
            Assert.Contains("\"请先选择您的冲客~~\"", Host.Tree());
            Host.Execute("click MessageBox.ClickButtonOK");
            GodBLL.formType_NSNS = RoleData.NSNS_FormType.Lgn;
            Host.Execute("click V2_UIRoot_SelectStage_View_CS.Click_ShouShi");
            // With Lgn chosen, the same click loads at once, sets the stage mode and saves
            // KeyTeach_OpenGesture.
            Assert.NotNull(Live<BigLoadingBLL>());
            Assert.Equal(Enum_StageMode.手势模式, ConstValue.enumLoadStageMode);
            Assert.Equal(1, PlayerPrefs.GetInt("KeyTeach_OpenGesture"));
        }

        /// <summary>
        /// Four stages at 3 stars give 12 stars, with stage 5 open and stageMax 5. attrGouYu and
        /// attrJinBi are set directly so that the prices can be traced.
        /// </summary>
        [Fact]
        public void EndlessStartSellsItemsForDiamondsRollsAStartForGoldAndEntersEndless()
        {
            OpenMap("1*3,2*3,3*3,4*3,5*9", 5);
            GodBLL.publicData.attrGouYu = 5;
            GodBLL.publicData.attrJinBi = 1500;
            // The item count before buying. The purchase is checked as a change from this count,
            // not as an absolute value.
            int kaiJu = GodBLL.publicData.GetItemNum(Enum_ItemID.KaiJu100);
            Host.Execute("click V2_UIRoot_SelectStage_View_CS.Click_WuJin");
            Host.Execute("click V2_UIRoot_WuJin_Start_View_Node_CS.Click_GouMai");              // 开局冲刺100米, 10 diamonds
            // 5 is below the price of 10. The refusal leaves the item count unchanged, and the box
            // is closed with ClickButtonClose.
            Assert.Contains("您的钻石不足", Host.Tree());
            Assert.Equal(kaiJu, GodBLL.publicData.GetItemNum(Enum_ItemID.KaiJu100));
            Host.Execute("click MessageBox.ClickButtonClose");
            GodBLL.publicData.attrGouYu = 25;
            Host.Execute("click V2_UIRoot_WuJin_Start_View_Node_CS.Click_GouMai");
            // 25 minus the price of 10 gives 15, and exactly one KaiJu100 is added.
            Assert.Equal(15, GodBLL.publicData.attrGouYu);
            Assert.Equal(kaiJu + 1, GodBLL.publicData.GetItemNum(Enum_ItemID.KaiJu100));
            // Click_Ran takes 1000 from attrJinBi, 1500 down to 500. It stores the rolled start
            // effect both in prefs (as its int) and in the view's label.
            Host.Execute("click V2_UIRoot_WuJin_Start_View_CS.Click_Ran");
            Assert.Equal(500, GodBLL.publicData.attrJinBi);
            Assert.Equal((int)GodBLL.publicData.enumStartGameEffect, PlayerPrefs.GetInt("KeyRan_GameEndlessStart"));
            Assert.Contains("label_text \"" + GodBLL.publicData.enumStartGameEffect + "\"", Host.Tree());
            Host.Execute("click V2_UIRoot_WuJin_Start_View_CS.Click_Enter");
            Assert.NotNull(Live<BigLoadingBLL>());
            Assert.Null(Live<NSNSSelectStageRoot_Static>());
            // Entering sets isEndless as well as the endless stage mode, and removes the map.
            Assert.True(ConstValue.isEndless);
            Assert.Equal(Enum_StageMode.无尽模式, ConstValue.enumLoadStageMode);
        }

        /// <summary>
        /// Presses the chest-mode button, then the chest itself. One frame lets the stage start
        /// dialog replace the chest view.
        /// </summary>
        static void OpenChest()
        {
            Host.Execute("click NSNSSelectStageRoot_Static.ClickXunBaoMoShi");
            Host.Execute("click BaoXiangModel_CS.Click_BaoXiang");
            EngineHost.Run(1);
        }

        /// <summary>
        /// Stars 5 times 3 make 15, with stage 6 and stage 1001 open (9). A chest that is not
        /// cooling shows the timer at 00:00 and three reward icons under obj_Icons_xunbao.
        /// </summary>
        [Fact]
        public void TreasureHuntOpensTheChestStageWithItsRewardsAndEntersIt()
        {
            OpenMap("1*3,2*3,3*3,4*3,5*3,6*9,1001*9", 6);
            OpenChest();
            Assert.Null(Live<BaoXiangModel_CS>());
            string tree = Host.Tree();
            Assert.Contains("label_StageName \"寻宝关卡\"", tree);
            Assert.Contains("label_xunbao_time \"00:00\"", tree);
            Assert.Equal(3, UnityEngine.Object.FindObjectOfType<V2_UIRoot_StageStart_View_CS>().obj_Icons_xunbao.transform.childCount);
            Host.Execute("click V2_UIRoot_StageStart_View_CS.Click_StartGame");
            Assert.NotNull(Live<BigLoadingBLL>());
            // Starting sets the chest stage both as the int stage index and as the string id read
            // by chest mode.
            Assert.Equal(1001, ConstValue.iStageIndex);
            Assert.Equal("1001", ConstValue.strStageID_XunBao);
            Assert.Equal(Enum_StageMode.寻宝模式, ConstValue.enumLoadStageMode);
        }

        /// <summary>
        /// Seeds the state a finished chest run leaves. SaveTimeCD_XunBaoModel doubles the stored
        /// minutes, from 5 to 10, and sets XunBao_1001 to 3 while the stage cools.
        /// </summary>
        [Fact]
        public void TreasureHuntCooldownDoublesWithEachRunAndHoldsTheStageForAllOfIt()
        {
            OpenMap("1*3,2*3,3*3,4*3,5*3,6*9,1001*9", 6);
            ConstValue.SetStageMode(Enum_StageMode.寻宝模式);                                   // a treasure run has ended
            ConstValue.strStageID_XunBao = "1001";
            GodBLL.ins.SaveTimeCD_XunBaoModel();
            Assert.Equal(10, PlayerPrefs.GetInt("XunBao_Times_1001"));                               // 5 → 10 minutes
            Assert.Equal(3, PlayerPrefs.GetInt("XunBao_1001"));                                      // cooling

            // Moves the cooldown start 6 minutes back. Of the 10 minutes, 4 are left.
            PlayerPrefs.SetString("XunBao_Time_CD_1001", DateTime.Now.AddMinutes(-6).ToString());
            OpenChest();
            V2_UIRoot_StageStart_View_CS view = UnityEngine.Object.FindObjectOfType<V2_UIRoot_StageStart_View_CS>();
            Assert.True(view.obj_zhedang.activeSelf);                                                // 6 of 10 minutes: still shut
            // 04:00 is left when the dialog opens, or 03:5x if a second or more has already
            // passed.
            Assert.Matches("label_xunbao_time \"0(3:5\\d|4:00)\"", Host.Tree());
            Assert.Equal(3, PlayerPrefs.GetInt("XunBao_1001"));
            // Closes this dialog before the chest is opened again.
            Host.Execute("click V2_UIRoot_StageStart_View_CS.Click_X");

            // 11 minutes back passes the 10-minute cooldown, so opening the chest sets XunBao_1001
            // from 3 back to 2 and the cover obj_zhedang is hidden.
            PlayerPrefs.SetString("XunBao_Time_CD_1001", DateTime.Now.AddMinutes(-11).ToString());
            OpenChest();
            // Takes the newest of the dialogs found, the one the second OpenChest opened.
            view = UnityEngine.Object.FindObjectsOfType<V2_UIRoot_StageStart_View_CS>().Last();
            Assert.False(view.obj_zhedang.activeSelf);
            Assert.Equal(2, PlayerPrefs.GetInt("XunBao_1001"));                                      // open again
        }

        /// <summary>
        /// Stars 3+3+3 make 9, which reaches feature 4. Features 1 to 3 are marked seen, so feature
        /// 4's popup shows when the map opens. It gives the Dama hero, selects it and marks
        /// Key_StarOpen_4.
        /// </summary>
        [Fact]
        public void ReachingAStarTotalUnlocksItsHeroThenNoticesTheNextFeature()
        {
            OpenMap("1*3,2*3,3*3,4*9", 4, 3);                                                       // 9 stars: feature 4
            string tree = Host.Tree();
            Assert.Contains("label_tittle \"恭喜获得\"", tree);
            Assert.Contains("label_info \"获得冲客广场舞大妈\"", tree);
            Assert.Equal(1, PlayerPrefs.GetInt("Key_StarOpen_4"));
            Assert.True(GodBLL.IsHaveChongKe(RoleData.NSNS_FormType.Dama));
            Assert.Equal(RoleData.NSNS_FormType.Dama, GodBLL.formType_NSNS);
            // Click_Go only moves on to a notice of feature 5, which needs 12 stars. It neither
            // marks feature 5 nor opens endless mode.
            Host.Execute("click V2_UIRoot_StarOpen_View_CS.Click_Go");
            tree = Host.Tree();
            Assert.Contains("label_tittle \"即将开启\"", tree);                                         // feature 5 at 12 stars
            Assert.Contains("label_info_gongneng \"无尽模式\"", tree);
            Assert.False(PlayerPrefs.HasKey("Key_StarOpen_5"));
            Assert.False(ConstTools.IsOpenMode_Endless());
        }

        /// <summary>
        /// Five stages at 3 stars give 15 stars, reaching feature 6. Its items are credited when
        /// the map opens: 50 attrGouYu and one KaiJu100.
        /// </summary>
        [Fact]
        public void ReachingAStarTotalGivesItsItemsAndTheStarViewListsThemReceived()
        {
            OpenMap("1*3,2*3,3*3,4*3,5*3,6*9", 6, 5);                                               // 15 stars: feature 6
            Assert.Contains("label_icon_num 2 \"50\"", Host.Tree());
            Assert.Equal(50, GodBLL.publicData.attrGouYu);
            Assert.Equal(1, GodBLL.publicData.GetItemNum(Enum_ItemID.KaiJu100));
            // The first Click_Go closes feature 6's popup. The second closes the notice of feature
            // 7 that follows it.
            Host.Execute("click V2_UIRoot_StarOpen_View_CS.Click_Go");
            Host.Execute("click V2_UIRoot_StarOpen_View_CS.Click_Go");                              // the notice of feature 7
            Host.Execute("click V2_UIRoot_SelectStage_View_CS.Click_XingJi");
            // The star view lists 8 nodes, one for each star feature. The HUD shows 15/15, and a
            // received feature is marked as received.
            Assert.Equal(8, UnityEngine.Object.FindObjectsOfType<V2_UIRoot_XingJi_View_Node_CS>().Length);
            Assert.Contains("\"15/15\"", Host.Tree());
            Assert.Contains("\"已领取\"", Host.Tree());
        }

        /// <summary>
        /// Stage 101 sits in map slot 9 and opens with stages 1 to 3 cleared. Once the run is
        /// going, the stage holds quizzes at 150 m and 350 m.
        /// </summary>
        [Fact]
        public void QuizStageAsksTwiceAndOnlyARightAnswerShowsItsCoins()
        {
            OpenMap("1*3,2*3,3*3,101*9", 3);
            ClickStage(9, 101);
            Host.Execute("click V2_UIRoot_StageStart_View_CS.Click_StartGame");
            RunUntil(() => GodBLL.gameState == Enum_GameState.Game_Running);
            Assert.Equal(Enum_StageMode.答题模式, ConstValue.attrStageMode);
            Assert.Equal(new[] { 150, 350 }, GameMainBLL.ins.listQTEDistance);
            QTEViewBLL quiz = Live<QTEViewBLL>();
            // Both lambdas read live values on every call, so they can be used inside RunUntil
            // conditions.
            Func<float> z = () => PlayerManager.ins.transform.position.z;
            Func<int> money = () => GameMainBLL.ins.iStageMoney.attrValue;

            // The run is stepped frame by frame until the quiz panel shows. The player's z is then
            // checked to be about 150.
            RunUntil(() => quiz.objRoot.activeSelf);                                              // at 150 m: "Up?"
            Assert.InRange(z(), 149f, 152f);
            Host.Execute("swipe left");                                                            // the Up arrow
            RunUntil(() => !quiz.objRoot.activeSelf);
            Assert.True(GameMainBLL.ins.uiRootBLL.QTE_GetPrevResult());
            int before = money();
            // Real time is noted here so the test can show it keeps advancing after the quiz has
            // closed.
            float clock = Times_CS.ins.attrRealTime;
            RunUntil(() => z() > 240f);
            Assert.True(Times_CS.ins.attrRealTime > clock + 1f, "the clock goes on after the quiz");
            // A right answer adds 3 to the stage money by the time the player passes 240 m.
            Assert.Equal(before + 3, money());                                                     // the reward coins shown
            Host.Execute("swipe right");

            RunUntil(() => quiz.objRoot.activeSelf);                                              // at 350 m
            Host.Execute("swipe right");                                                           // the Down arrow
            RunUntil(() => !quiz.objRoot.activeSelf);
            // The wrong swipe records a false result. No coins are added up to 440 m, and the
            // player is still alive.
            Assert.False(GameMainBLL.ins.uiRootBLL.QTE_GetPrevResult());
            before = money();
            RunUntil(() => z() > 440f);
            Assert.Equal(before, money());
            Assert.False(PlayerManager.ins.dead);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>
        /// Takes the older path: from the main menu's hero screen to the SelectStageRoot map, with
        /// teaching marked done and stageMax 1.
        /// </summary>
        [Fact]
        public void TheLegacyStageSelectFromTheHeroScreenStartsAnOpenStage()
        {
            PlayerPrefs.SetInt("KeyFinishTeach", 1);
            StartReturningPlayer(1);
            Host.Execute("click V2_UIRoot_MainMenuView_CS.ClickSelectHero");
            Host.Execute("click SelectRoleUiRoot.Click1");
            EngineHost.Run(200);                                                                     // the map scrolls, then takes input
            // Stage 2 is refused because stage 1 has not been finished. Stage 1 then opens a
            // pause-style view, whose second button starts loading.
            Host.Execute("click God/UI/SelectStageRoot/SelectStage_02/StageNode2");
            Assert.Contains("\"解锁本关卡需完成上一关卡\"", Host.Tree());
            Host.Execute("click MessageBox.ClickButtonOK");
            Host.Execute("click God/UI/SelectStageRoot/SelectStage_02/StageNode1");
            Host.Execute("click GameStartPauseView.ClickButton2");
            Assert.NotNull(Live<BigLoadingBLL>());
            Assert.Null(Live<SelectStageRoot>());
            Assert.Equal(1, PlayerPrefs.GetInt("keyStage"));
        }
    }
}

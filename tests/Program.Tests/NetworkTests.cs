using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using dradevan.Tools;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// The game's server jobs (F6, L1, L2, J5, M1-M4) and their error paths, from the start against the server stand-in on a free loopback port.
    public class NetworkTests : GameTest
    {
        readonly GameServerStandIn server = new GameServerStandIn();
        readonly StringWriter log = new StringWriter();                    // toasts are logged
        readonly string url;

        public NetworkTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url = server.Start());
            // Toasts and debug output land in log, which the tests search for "[toast] ..." lines.
            UnityEngine.Debug.Out = log;
        }

        /// <summary>
        /// Undoes what the constructor set, so the next test starts without a server URL or a
        /// captured log.
        /// </summary>
        public override void Dispose()
        {
            server.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            UnityEngine.Debug.Out = null;
            base.Dispose();
        }

        /// <summary>
        /// A fresh process and scene each time, so a second call works like a restart of the game
        /// on the same PlayerPrefs.
        /// </summary>
        static GodBLL Start()
        {
            NewProcess();
            GodBLL god = Example.Scene.Build();
            EngineHost.Run(60);                                             // the start, to the main menu (or the first hero choice)
            return god;
        }

        // a player who has played before: past the first hero choice and the tutorial, known to the server as userId (if > 0)
        static void Returning(int userId)
        {
            PlayerPrefs.SetFloat("KeyVersion", ConstValue.version);
            PlayerPrefs.SetInt("KeySelectRoleFirst", 0);
            ConstTools.SetPlayerPrefsState("keyStageMax", 1);
            // With userId 0 or less, KeyUserID stays unset, so the game treats the player as not
            // signed in.
            if (userId > 0) PlayerPrefs.SetInt("KeyUserID", userId);
        }

        // the endless settlement's name input, as V2_UIRoot_JieSuan_WuJin_CS.HaveName opens it (no legacy AccountRoot_Endless to refresh)
        static InputNameBLL NameInput()
        {
            InputNameBLL input = ChangeView.ShowView("InputNameRoot", Enum_PrefabType.UI_V2).GetComponent<InputNameBLL>();
            input.endless = null;
            return input;
        }

        /// <summary>
        /// Null while no MessageBox is live.
        /// </summary>
        static string LastMessage() => Live<MessageBox>()?.labelInfo.text;

        [Fact] // F6 + L1
        public void NameAndImprovedBestGoUpAndTheBoardShowsThem()
        {
            server.Data.Players.Add(new GameServerStandIn.Player { UserID = 50, UserName = "跑酷王", Score = 1500, Best = 1500 });
            // The next registered name gets id 51, which the test asserts after the name goes up.
            server.Data.NextUserID = 51;
            GodBLL god = Start();
            god.SaveHighScore(1000);                                        // GameMainBLL.CheckEndlessTime: a verified run saves its best
            InputNameBLL input = NameInput();
            // One frame so the view's start-up runs before SubmitName.
            EngineHost.Step();
            input.SubmitName("跑酷王");
            Assert.Equal("名字重复.", LastMessage());                        // a name on the board is refused
            // Spaces are stripped, inside the name as well as around it: " 小 飞 " is stored as
            // "小飞".
            input.SubmitName(" 小 飞 ");
            EngineHost.Run(2);
            Assert.Equal("小飞", PlayerPrefs.GetString("KeyPlayerName"));
            Assert.Equal(51, PlayerPrefs.GetInt("KeyUserID"));              // the server's id for this player

            god.SaveHighScore(2000);                                        // a better run: the board uploads it (1000), then shows it (1001)
            List<PaiHangMgr.RankDataClient> board = null;
            PaiHangMgr.Singleton().GetData(o => board = o as List<PaiHangMgr.RankDataClient>);
            EngineHost.Run(2);
            // 2000 beats the 1500 already on the board, so the new player ranks first.
            Assert.Equal(new[] { "1 小飞 2000", "2 跑酷王 1500" }, board.Select(r => r.paiM + " " + r.UserName + " " + r.Score));
            Assert.Equal(1, PaiHangMgr.Singleton().selfPaiMing);

            ConstValue.isAbleUploadEndlessData = false;                     // a run that failed the speed check uploads nothing
            // An empty callback is enough, because this test only checks the refusal message.
            PaiHangMgr.Singleton().GetData(o => { });
            Assert.Equal("您的游戏速度异常\n无法上传数据！", LastMessage());
        }

        [Fact] // L1 from the map: the season from the 4th on and the all-time board are listed, the rules once
        public void MapBoardListsEveryPlayerOfBothBoardsAndItsRulesOnce()
        {
            string[] names = { "甲", "乙", "丙", "丁", "戊" };
            // Scores are 500, 400, 300, 200, 100 and bests are 900 down to 500. The season list
            // starts at rank 4, so only 200 and 100 show there. The all-time list shows all five
            // bests.
            for (int i = 0; i < 5; i++) server.Data.Players.Add(new GameServerStandIn.Player { UserID = 10 + i, UserName = names[i], Score = 500 - 100 * i, Best = 900 - 100 * i });
            PlayerPrefs.SetString("KeyStageStarSave", "1*3,2*9");
            StartReturningPlayer(2);
            Example.Host.Execute("click V2_UIRoot_MainMenuView_CS.Click_EnterGame");
            EngineHost.Run(70);
            Example.Host.Execute("click V2_UIRoot_SelectStage_View_CS.Click_PaiHangBang");
            EngineHost.Run(2);
            PaiHangRoot board = Live<PaiHangRoot>();
            string[] Rows(GameObject list) => list.GetComponentsInChildren<PaiHangLine>().Select(l => l.labelPaiMing.text + " " + l.labelName.text + " " + l.labelScore.text).ToArray();
            Assert.Equal(new[] { "4 丁 200", "5 戊 100" }, Rows(board.objParent));
            Assert.Equal(new[] { "1 甲 900", "2 乙 800", "3 丙 700", "4 丁 600", "5 戊 500" }, Rows(board.objParentTotal));
            // One child per rules entry. Filling the rules twice would double the count.
            Assert.Equal(GodBLL.publicData.list_PaiHangBang_Data.Count, board.obj_guize_window.transform.childCount);
        }

        [Fact] // L2
        public void RankRewardAtTheStartAddsDiamondsOnce()
        {
            server.Data.Players.Add(new GameServerStandIn.Player { UserID = 7, UserName = "小飞", Score = 3000, Best = 3000 });
            server.SettleSeason(500);                                       // the season ends: rank 1 earns 500 diamonds
            Returning(7);
            // This test does not call Start(): its 60 frames would run past the reward view, so
            // the loop steps only until that view appears.
            NewProcess();
            Example.Scene.Build();
            for (int i = 0; i < 60 && Live<JiangLiFaFang_View_CS>() == null; i++) EngineHost.Step();   // InitStart asks 1004
            JiangLiFaFang_View_CS view = Live<JiangLiFaFang_View_CS>();
            Assert.Equal(new[] { "您在上期排行榜的排名为:1", "500" }, new[] { view.label_info[0].text, view.label_info[1].text });
            // The player had no diamonds, so the reward is the whole balance.
            Assert.Equal(500, GodBLL.publicData.attrGouYu);
            // Finishing the start sends the acknowledgement. After that, the next start must not
            // grant the reward again.
            EngineHost.Run(60);
            Start();                                                        // the next start: the reward was acknowledged
            Assert.Equal(500, GodBLL.publicData.attrGouYu);
        }

        [Fact] // J5
        public void ServerCompensationIsShownAndClaimedOnce()
        {
            server.Data.Players.Add(new GameServerStandIn.Player { UserID = 7, UserName = "小飞" });
            // The values are 200 diamonds and 3000 gold, as the view and the balances show below.
            server.AddCompensation(1, "停服补偿", 200, 3000);
            Returning(7);
            Start();
            // Balances are read first, so the claim is checked as a difference.
            int gold = GodBLL.publicData.attrJinBi, diamonds = GodBLL.publicData.attrGouYu;
            NetEvent.Action1004_BuChang_Gem(null);
            EngineHost.Run(2);
            UI_FuWuQi_BuChang_CS view = Live<UI_FuWuQi_BuChang_CS>();
            Assert.Equal(new[] { "停服补偿", "200", "3000" }, new[] { view.label_text.text, view.label_zuanshi.text, view.label_jinbi.text });
            view.Click_OK();
            Assert.Equal(diamonds + 200, GodBLL.publicData.attrGouYu);
            Assert.Equal(gold + 3000, GodBLL.publicData.attrJinBi);
            // Asked again after claiming, the server has nothing left, so no view opens.
            NetEvent.Action1004_BuChang_Gem(null);
            EngineHost.Run(2);
            Assert.Null(Live<UI_FuWuQi_BuChang_CS>());
        }

        // M1: the main menu's HuanLe button asks to sign in first, then 1007 loads the player's event data into HuanLeWuJin_View
        HuanLeWuJin_View_CS EnterHuanLe()
        {
            // No user id, so the HuanLe button must ask to sign in first.
            Returning(0);
            Start();
            Live<V2_UIRoot_MainMenuView_CS>().Click_HuanLeWuJin();
            Assert.Equal("登陆后才能进入欢乐无尽模式，是否登陆？", LastMessage());
            // Yes signs in. Three frames cover the sign-in and the 1007 answer.
            Live<MessageBox>().ClickButtonYes();
            EngineHost.Run(3);
            return Live<HuanLeWuJin_View_CS>();
        }

        [Fact] // M1-M3
        public void HuanLeRunUploadsPointsAndAPrizeExchangeLowersThem()
        {
            HuanLeWuJin_View_CS menu = EnterHuanLe();
            EngineHost.Step();
            Assert.Equal("今日次数:3/3", menu.labelCurrentMax.text);
            // Single() expects exactly one event record, the one the sign-in created. It throws if
            // there are none or several.
            server.Data.Happy.Values.Single().Point = 1000;                 // points from earlier runs
            menu.Click_EnterGame();                                         // 1010 takes an entry, the HuanLe run (Stage_HuanLe) loads
            // The frame limit keeps a broken load from hanging the test.
            for (int i = 0; i < 600 && GodBLL.gameState != Enum_GameState.Game_Running; i++) EngineHost.Step();
            Assert.Equal(Enum_StageMode.欢乐无尽, ConstValue.attrStageMode);

            // M2: five HuanLe points in the middle lane, then a barrier: the run ends in the endless fail view (GameMainBLL
            // routes 欢乐无尽 there as written); the HuanLe settlement that uploads (1008) is opened by nothing (README),
            // so the test opens it with the run's points as GameFailUiRoot_HuanLe_CS would
            for (int i = 0; i < 1200 && Live<GameFailBLL_Endless>() == null; i++) EngineHost.Step();
            Assert.True(PlayerManager.ins.dead);
            float rate = 0f; int points = 0, count = 0;
            GameMainBLL.ins.uiRootBLL.GetHuanLe_BeiShu_Point(ref rate, ref points, ref count);
            Assert.Equal(5, points);
            GameAccountUiRoot_HuanLe_CS account = ConstTools.NewPrefab("GameAccountUiRoot_HuanLe", Enum_PrefabType.UI, "UI").GetComponent<GameAccountUiRoot_HuanLe_CS>();
            account.InitData_AccountHuanLe(points, rate, count);
            EngineHost.Run(3);
            Assert.Equal("5", account.label_point_curr.text);
            // 1000 earlier points plus the 5 from this run.
            Assert.Equal("1005", account.label_point.text);
            Assert.Contains("[toast] 数据上传成功", log.ToString());

            // M3: the prize shop (1012); the 钻石礼包 (1000 points) is exchanged (1009): fewer points, the pack granted, sold out for today
            account.Click_ShangDian();
            EngineHost.Run(2);
            HuanLe_ShangDian_View_CS shop = Live<HuanLe_ShangDian_View_CS>();
            EngineHost.Step();
            HuanLe_Node_CS pack = shop.GetComponentsInChildren<HuanLe_Node_CS>().Single(n => n.label_name.text == "钻石礼包");
            int diamonds = GodBLL.publicData.attrGouYu;
            // Selecting the node comes first; the shop's button then confirms the exchange.
            pack.Click_DuiHuan();
            shop.Click_DuiHuan();
            EngineHost.Run(4);
            // 1005 minus the 1000 the pack costs.
            Assert.Equal("5", shop.label_point.text);
            Assert.StartsWith("兑换成功", LastMessage());
            Assert.Equal(diamonds + 100, GodBLL.publicData.attrGouYu);
            Assert.True(pack.obj_yigoumai.activeSelf);
            // Three daily entries minus the one taken.
            Assert.Equal(2, GodBLL.publicData.attrHappyEndlessTime);        // the entry taken by 1010
        }

        [Fact] // M4
        public void PrizeContactDataIsSentAndReadBack()
        {
            HuanLeWuJin_View_CS menu = EnterHuanLe();
            menu.Click_ChaXun();
            PlayerData_UIRoot_CS form = Live<PlayerData_UIRoot_CS>();
            EngineHost.Step();
            form.Click_OK();                                                // 1011 get: nothing yet
            EngineHost.Run(2);
            form.input[0].value = "张三";
            form.input[1].value = "13800000000";
            form.input[2].value = "北京市海淀区";
            form.Click_UpLoading();                                         // 1011 add
            EngineHost.Run(2);
            Assert.Contains("[toast] 数据上传成功", log.ToString());
            // The old form is removed so that Live finds the newly opened one.
            form.DestroyMyself();

            menu.Click_ChaXun();
            form = Live<PlayerData_UIRoot_CS>();
            EngineHost.Step();
            form.Click_OK();
            EngineHost.Run(2);
            // The second 1011 get returns exactly what the add sent.
            Assert.Equal(new[] { "张三", "13800000000", "北京市海淀区" }, form.input.Select(i => i.value));
        }

        [Fact] // server down → NetErrorCallback → the board's message; the failed name upload is kept and sent at the next start
        public void ServerDownShowsTheMessageAndTheNameGoesUpAtTheNextStart()
        {
            GodBLL god = Start();
            // Stopped after the start, so only the board request and the name upload fail.
            server.Stop();
            god.SaveHighScore(900);
            // The placeholder is not null, so a null afterwards proves the callback ran and was
            // handed null.
            object shown = "none";
            PaiHangMgr.Singleton().GetData(o => shown = o);
            EngineHost.Run(2);
            Assert.Null(shown);
            Assert.Equal("网络不好,无法获取排行榜数据.", LastMessage());

            NameInput().SubmitName("小飞");
            EngineHost.Run(2);
            Assert.False(PlayerPrefs.HasKey("KeyUserID"));
            // Same port, because GAME_SERVER_URL still holds the old URL.
            server.Start(new Uri(url).Port);
            // The kept name upload is sent during this start. It carries the 900 best saved while
            // the server was down.
            Start();
            Assert.True(PlayerPrefs.HasKey("KeyUserID"));
            Assert.Contains(PaiHangMgr.Singleton().Data(), r => r.UserName == "小飞" && r.Score == 900);
        }

        [Fact] // errorCode ≠ 0 → ShowMessage_GetDataFailed
        public void ClosedEventAnswersAnErrorAndTheMenuSaysSo()
        {
            server.Data.Activities.Clear();                                 // the HuanLe event is over
            // The HuanLe view never opens when the event is closed.
            Assert.Null(EnterHuanLe());
            Assert.Contains("[toast] 获取数据失败，请稍后再试", log.ToString());
        }
    }
}

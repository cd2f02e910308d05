using System;
using System.Linq;
using System.Reflection;
using dradevan.Item;
using dradevan.Tools;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// Activities (jobs J1-J4), the lucky wheel (K1) and the "you were overtaken" notice (L3), from the start against a
    /// server stand-in of the test's own whose state decides which activities are open.
    public class ActivityTests : GameTest
    {
        readonly GameServerStandIn server = new GameServerStandIn();
        readonly string sharedUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");

        public ActivityTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
        }

        public override void Dispose()
        {
            server.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", sharedUrl);
            base.Dispose();
        }

        void Open(int id, int daysAgo, int daysLeft) =>
            server.Data.Activities.Add(new GameServerStandIn.Activity { Id = id, Begin = DateTime.Today.AddDays(-daysAgo), End = DateTime.Today.AddDays(daysLeft) });

        // a returning player past stage 1 at the main menu, the 7-day login popup closed (the next popup step follows)
        static void Start(int stageMax = 2)
        {
            ConstTools.SetPlayerPrefsState("keyStage", 1);
            StartReturningPlayer(stageMax);
            Live<OneDayUiRoot>()?.DestroyMyself();
            EngineHost.Run(2);
        }

        static int Dashes(PublicData d) => d.GetItemNum(Enum_ItemID.KaiJu100) + d.GetItemNum(Enum_ItemID.KaiJu200);
        static string Span(DateTime a, DateTime b) => a.Month + "." + a.Day + "-" + b.Month + "." + b.Day;

        [Fact] // J1 + J2
        public void ServerOpensActivitiesInThePopupAndEachNodeJumps()
        {
            Open(103, 1, 10);
            Open(106, 1, 10);                                               // not listed in this version
            Open(107, 0, 3);
            Start();
            Assert.Equal(new[] { 107, 103 }, Active_Data_Static.ins.List_Active_ser);
            HuoDongUiRoot_CS popup = Live<HuoDongUiRoot_CS>();
            HuoDong_Node_CS[] nodes = popup.GetComponentsInChildren<HuoDong_Node_CS>();
            Assert.Equal(new[] { "107", "103" }, nodes.Select(n => n.transform.GetChild(0).name));
            Assert.Contains(nodes[0].label_qixian, l => l.text == Span(DateTime.Today, DateTime.Today.AddDays(3)));
            Assert.Contains(nodes[1].label_qixian, l => l.text == Span(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(10)));

            nodes[0].Click_NewView();                                       // 107 → the shop, at its discount
            EngineHost.Run(2);
            Assert.NotNull(Live<V2_UIRoot_Shop_View_CS>());
            nodes[1].Click_NewView();                                       // 103 → the stage map
            EngineHost.Run(2);
            Assert.NotNull(Live<NSNSSelectStageRoot_Static>());
        }

        [Fact] // J1: no server → the saved config; an activity whose time is up is dropped, the others keep their own time
        public void WithoutTheServerTheSavedConfigIsUsedAndAnExpiredActivityLeavesTheOthersOpen()
        {
            server.Stop();
            DateTime b = DateTime.Today.AddDays(-5), e = DateTime.Today.AddDays(2);
            ushort[] Config(int id, int daysLeft) => new ushort[] { (ushort)id, 0, (ushort)daysLeft, 0, 0, 0,
                (ushort)b.Month, (ushort)b.Day, 0, 0, (ushort)e.Month, (ushort)e.Day, 0, 0 };
            PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyConfigNet.ToString(), System.Text.Json.JsonSerializer.Serialize(new[]
            {
                new { type = 254, data = Config(107, 0) }, new { type = 254, data = Config(103, 2) },
            }));
            Start();
            Assert.Equal(new[] { 103 }, Active_Data_Static.ins.List_Active_ser);
            Assert.True(Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_103));
            Assert.False(Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_107));
        }

        [Fact] // J3 + J4 (the page)
        public void TaskPageShowsWordsCollectedAndTimeLeftAndGoesToTheMap()
        {
            Open(103, 1, 10);
            Open(107, 0, 3);
            Start();
            Live<HuoDongUiRoot_CS>().ClickBack();
            GodBLL.publicData.Activity_ChangeWordNum("60002", 1);         // picked up in a run
            Live<V2_UIRoot_MainMenuView_CS>().Click_HuoDong();
            EngineHost.Run(2);
            Active_UI_Node[] nodes = Live<Active_CS>().GetComponentsInChildren<Active_UI_Node>();
            Assert.Equal(new[] { "103", "107" }, nodes.Select(n => n.name));
            Assert.Equal(new[] { "[ff0000]0[-]/1", "[00ff00]1/1[-]", "[ff0000]0[-]/1", "[ff0000]0[-]/1" },
                nodes[0].GetComponentsInChildren<Active_Node_103_ShuoMingNeed>().Select(n => n.labelNum.text));
            Assert.Equal("在普通关卡中收集1个一", nodes[0].GetComponentsInChildren<Active_Node_103_ShuoMingNeed>()[1].labelText.text);
            Assert.StartsWith("本活动剩余时间:", nodes[1].label_time.text);
            Assert.False(nodes[1].obj_Gou.activeSelf);                      // no purchase today: 8 fold, not 5

            nodes[0].ClickGo();
            EngineHost.Run(2);
            Assert.NotNull(Live<NSNSSelectStageRoot_Static>());
            Assert.Null(Live<Active_CS>());
        }

        [Fact] // J4: each full set of words is exchanged for the 103 rewards; what is left over stays
        public void FullWordSetsAreExchangedForTheRewards()
        {
            Open(103, 1, 10);
            Start();
            PublicData pd = GodBLL.publicData;
            foreach (string w in new[] { "60001", "60002", "60003", "60004" }) pd.Activity_ChangeWordNum(w, 2);
            pd.Activity_ChangeWordNum("60001", 1);
            int gold = pd.attrJinBi, dash = pd.GetItemNum(Enum_ItemID.KaiJu500);
            Active_Data_Static.ins.Judge_Words();
            Assert.Equal(2, Active_Data_Static.ins.AutoCompelteTimes);
            Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { "60001", "60002", "60003", "60004" }.Select(pd.Activity_GetWordNum));
            PublicData saved = new PublicData();
            Assert.Equal(gold + 2 * 2000, saved.attrJinBi);
            Assert.Equal(dash + 2 * 2, saved.GetItemNum(Enum_ItemID.KaiJu500));
            Active_Data_Static.ins.JieSuan_JiangLi_PiaoZi(new GameObject("Panel").transform);   // the rewards shown once
            Active_Data_Static.ins.Judge_Words();                                              // no new full set
            Assert.Equal(gold + 2 * 2000, new PublicData().attrJinBi);
        }

        [Fact] // K1
        public void WheelSpinsFreeOnceADayThenForGold()
        {
            Start();
            V2_UIRoot_MainMenuView_CS menu = Live<V2_UIRoot_MainMenuView_CS>();
            menu.Click_ChouJiang();
            EngineHost.Run(2);
            ZhuanPanUiRoor_CS wheel = Live<ZhuanPanUiRoor_CS>();
            Assert.True(wheel.obj_mianfei.activeSelf);
            UnityEngine.Random.InitState(3);
            Live<UI_ZhuanPan_CS>().ClickStart();                            // free
            EngineHost.Run(600);
            Assert.Equal(1, Dashes(new PublicData()));                     // the seeded spin stops at box 2: 开局冲刺100米 or 200米
            Assert.False(wheel.obj_mianfei.activeSelf);
            Assert.Equal("[ff0000]1500[-]", wheel.label_jinbi.text);        // the next spin costs 1500 gold, which the player lacks
            int gold = GodBLL.publicData.attrJinBi;
            Live<UI_ZhuanPan_CS>().ClickStart();
            MessageBox box = Live<MessageBox>();
            Assert.Contains("5000金币", box.labelInfo.text);
            box.ClickButtonOK();                                            // unpaid
            EngineHost.Run(2);
            Assert.Equal(gold, GodBLL.publicData.attrJinBi);

            GodBLL.publicData.attrJinBi = gold + 1500;
            wheel.Click_Back();
            menu.Click_ChouJiang();
            EngineHost.Run(2);
            wheel = Live<ZhuanPanUiRoor_CS>();
            Assert.Equal("[00ff00]1500[-]", wheel.label_jinbi.text);
            UnityEngine.Random.InitState(3);
            Live<UI_ZhuanPan_CS>().ClickStart();
            Assert.Equal(gold, new PublicData().attrJinBi);
            EngineHost.Run(600);

            PlayerPrefs.SetString("Key_ChouJiang_OneDay_629", DateTime.Today.AddDays(-1).ToShortDateString());   // the next day
            wheel.Click_Back();
            menu.Click_ChouJiang();
            EngineHost.Run(2);
            Assert.True(Live<ZhuanPanUiRoor_CS>().obj_mianfei.activeSelf);
        }

        [Fact] // L3
        public void OvertakenPlayerIsToldByHowManyPlacesAndGoesToEndless()
        {
            server.Data.Players.Add(new GameServerStandIn.Player { UserID = 7, UserName = "小飞", Score = 1000, Best = 1000 });
            server.Data.Players.Add(new GameServerStandIn.Player { UserID = 50, UserName = "跑酷王", Score = 2000, Best = 2000 });
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyUserID.ToString(), 7);
            PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyPaihangbang_Self.ToString(), "小飞,1000,1,0");   // first at the last start
            PlayerPrefs.SetInt("Key_StarOpen_5", (int)Enum_ShowOpen.showAndisOpen);
            Start(4);
            EngineHost.Run(2);
            UI_GongGao_PHB_CS notice = Live<UI_GongGao_PHB_CS>();
            Assert.Equal("1", notice.label_paiming.text);
            notice.Click_Go();
            EngineHost.Run(2);
            Assert.Null(Live<UI_GongGao_PHB_CS>());
            Assert.NotNull(Live<NSNSSelectStageRoot_Static>());
            Assert.NotNull(Live<V2_UIRoot_WuJin_Start_View_CS>());
        }
    }
}

/*
 * Tests that boot the whole game with Example.Scene.Build, advance it a set number of EngineHost
 * frames, and then click menu, pop-up and settings handlers directly. Checks read live components,
 * the host's scene tree, PlayerPrefs and SoundManager/GodBLL statics. Boot seeds PlayerPrefs so
 * the game starts as a returning player with its menu tutorials done. TakeLoginReward clears the
 * first startup pop-up, and LegacyMenu reaches MainMenuBLL through the map's back button. Toast
 * output is captured by sending Debug.Out to a per-test StringWriter.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using dradevan.Item;
using dradevan.Tools;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests
{
    /// The main menu and what it opens (jobs B1-B8), the startup pop-ups, settings storage (A6) and the
    /// message boxes, floating labels and tips every screen uses (A4), from the start to the main menu.
    public class MenuTests : GameTest
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test starts with an empty log.
        /// </summary>
        readonly StringWriter log = new StringWriter();                    // toasts are logged

        public MenuTests()
        {
            UnityEngine.Debug.Out = log;
        }

        public override void Dispose()
        {
            // Cleared before the base dispose, so later output does not go into this test's
            // writer.
            UnityEngine.Debug.Out = null;
            base.Dispose();
        }

        static MessageBox Box() => Live<MessageBox>();

        // a returning player with stage 1 starred (so the map, not the tutorial, follows "enter game")
        static V2_UIRoot_MainMenuView_CS Boot(float version = ConstValue.version)
        {
            // A local server starts only when no URL is set; StartupPopupsFollowOneAnother sets
            // its own URL first, so Boot uses that server instead.
            if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null) Example.Host.StartServer();
            // With the default, the saved version equals the current one;
            // StartupPopupsFollowOneAnother passes 1.5 to get the what's-new notice.
            PlayerPrefs.SetFloat("KeyVersion", version);
            PlayerPrefs.SetInt("KeySelectRoleFirst", 0);
            PlayerPrefs.SetString("KeyStageStarSave", "1*3,2*9");
            ConstTools.SetPlayerPrefsState("keyStageMax", 2);
            foreach (Enum_PlayerPrefsKey k in new[] { Enum_PlayerPrefsKey.KeyTeachOpenFenSi, Enum_PlayerPrefsKey.KeyTeachEnterGameForStage2 })
                ConstTools.SetPlayerPrefsState(k.ToString(), 1);            // past the menu's tutorials
            Example.Scene.Build();
            // Eighty frames let the boot finish and the main menu appear; if it has not, Live
            // returns null and the test fails at its first use.
            EngineHost.Run(80);
            return Live<V2_UIRoot_MainMenuView_CS>();
        }

        // the day's login reward, taken and confirmed (startup pop-up 1)
        static void TakeLoginReward()
        {
            Live<OneDayUiRoot>().Get();
            Box().ClickButtonOK();
            // Two frames so the closed box and the reward screen are gone before the next click.
            EngineHost.Run(2);
        }

        [Fact] // B1, B5, B6
        public void MainMenuButtonsOpenTheirScreens()
        {
            V2_UIRoot_MainMenuView_CS menu = Boot();
            TakeLoginReward();
            // Each button's handler is paired with the GameObject name that must be in the scene
            // one frame after the click.
            var buttons = new (Action click, string screen)[]
            {
                (menu.Click_Setting, "V2_UI_Setting"), (menu.Click_DuiHuanMa, "V2_UI_DuiHuaMa"), (menu.Click_ShangCheng, "V2_UIRoot_Shop_View"),
                (menu.Click_HuoDong, "V2_ActiveModel"), (menu.Click_LiBao, "V2_UIRoot_LiBao_LieBiao_View"),
                (menu.Click_ChouJiang, "V2_UIRoot_ZhuanPan_View"), (menu.Click_GongGao, "V2_UIRoot_GongGao"), (menu.Click_KeFu, "V2_UI_KeFu"),
            };
            foreach (var (click, screen) in buttons)
            {
                click();
                EngineHost.Step();
                // Searches every root's descendants by name; the screen name is the failure
                // message, so a failing button is named.
                Assert.True(EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>()).Any(t => t.name == screen), screen);
            }
            string tree = Example.Host.Tree();
            Assert.Contains("GongGao_LabelNode_11 \"11、", tree);                       // the announcement's lines
            Assert.Contains("客服QQ：10000001", Live<UI_KeFu_View_CS>().label_text.text); // the contacts
            Live<UI_KeFu_View_CS>().Click_X();
            Live<UI_GongGao>().ClickOK();
            // Unity destroys objects at the end of the frame, so one Step is needed before both
            // lookups return null.
            EngineHost.Step();
            Assert.Null(Live<UI_KeFu_View_CS>());
            Assert.Null(Live<UI_GongGao>());

            menu.Click_ChongKe();                                          // the role gallery replaces the menu
            EngineHost.Step();
            Assert.NotNull(Live<V2_UIRoot_ChongKeView_CS>());
            // Unity's overloaded == makes a destroyed object equal null, so this proves the menu
            // was destroyed.
            Assert.True(menu == null);
            Live<V2_UIRoot_ChongKeView_CS>().Click_Help();                    // A4: a page of headed labels
            Message_Label_CS help = Live<Message_Label_CS>();
            Assert.StartsWith("[ffff00]属性概述:[-]\n属性共有9种", help.objWin.transform.Find("info_0").GetComponent<UILabel>().text);
            // Closing the help page removes it after one frame, as the null check shows.
            help.DestroyMyself();
            EngineHost.Step();
            Assert.Null(Live<Message_Label_CS>());
        }

        // B2: the map's "back" spawns the legacy menu MainMenuRoot_33
        static MainMenuBLL LegacyMenu()
        {
            Boot();
            TakeLoginReward();
            Live<V2_UIRoot_MainMenuView_CS>().Click_EnterGame();
            EngineHost.Step();
            // The map's back button is what spawns MainMenuBLL; two frames let it appear.
            Live<NSNSSelectStageRoot_Dynamic>().ClickBack();
            EngineHost.Run(2);
            return Live<MainMenuBLL>();
        }

        [Fact] // B2
        public void BackFromTheMapOpensTheLegacyMenuWhoseButtonsWork()
        {
            MainMenuBLL menu = LegacyMenu();
            Assert.NotNull(menu);
            // The login taken in TakeLoginReward is the only day counted.
            Assert.Equal(1, PlayerPrefs.GetInt("KeyLoginDaysTotal"));            // today counted once
            menu.ClickDuiHuanMa();                                                 // the legacy redeem box always refuses
            Assert.Equal("兑换码错误\n请重新输入", Box().labelInfo.text);
            Box().ClickButtonOK();
            menu.ClickActive();
            EngineHost.Step();
            Assert.NotNull(Live<Active_CS>());
            // Opening the activity screen destroys the legacy menu.
            Assert.True(menu == null);
        }

        [Fact] // B4, A6
        public void LegacySettingsStoreSoundAndQualityAndARestartReadsThemBack()
        {
            MainMenuBLL menu = LegacyMenu();
            // InitSetting shows the stored settings on the toggle objects before the clicks.
            menu.InitSetting();
            Assert.True(menu.objMusic.activeSelf && menu.objPhone3.activeSelf);   // defaults: sound on, high quality
            menu.ClickMusic();
            menu.ClickEffect();
            // ClickPhone1 switches to low quality: objPhone3 goes inactive and, after the restart,
            // GodBLL.quality is Low.
            menu.ClickPhone1();
            Assert.False(menu.objMusic.activeSelf || menu.objEffect.activeSelf || menu.objPhone3.activeSelf);
            // With effects off, asking for a sound effect returns null.
            Assert.Null(SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_EatCoin));
            GodBLL.SetRenderSetting(Enum_RenderSetting.CityCloudy);               // a run's scene: no fog on low quality
            Assert.False(RenderSettings.fog);

            // After NewProcess, a second Boot has only the saved keys to rebuild the sound and
            // quality settings.
            NewProcess();
            Boot();
            Assert.False(SoundManager.soundOn || SoundManager.soundEffect);
            Assert.Equal(Enum_Quality.Low, GodBLL.quality);
            Assert.DoesNotContain("Back_Music", Example.Host.Tree());             // the menu plays no music
        }

        [Fact] // B3, B5
        public void StartupPopupsFollowOneAnother()
        {
            GameServerStandIn server = new GameServerStandIn();
            // One activity, id 103, running from today to three days later, so it counts as open
            // at boot.
            server.Data.Activities.Add(new GameServerStandIn.Activity { Id = 103, Begin = DateTime.Today, End = DateTime.Today.AddDays(3) });
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
            try
            {
                Boot(1.5f);                                                        // updated from an older version
                TakeLoginReward();                                                 // 1: login reward
                UI_GongGao notice = Live<UI_GongGao>();                            // 2: what is new
                Assert.Contains("GongGao_LabelNode_1 \"1、", Example.Host.Tree());
                Assert.Null(Live<HuoDongUiRoot_CS>());
                notice.ClickOK();
                EngineHost.Step();
                HuoDongUiRoot_CS activities = Live<HuoDongUiRoot_CS>();            // 3: the open activity
                // The one open activity gives exactly one entry in the first view.
                Assert.Equal(1, activities.objView_1.transform.childCount);
                activities.ClickBack();
                EngineHost.Step();
                Assert.Null(Live<HuoDongUiRoot_CS>());

                // On the same day the login reward, notice and activity pop-ups are already used
                // up.
                Boot();                                                            // the same day again: nothing pops up
                Assert.Null(Live<OneDayUiRoot>());
                Assert.Null(Live<UI_GongGao>());
                Assert.Null(Live<HuoDongUiRoot_CS>());
            }
            finally
            {
                // The old URL is restored and the server stopped even if an assertion fails, so
                // later tests never reach this server.
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
                server.Stop();
            }
        }

        [Fact] // B3 step 3 (Check_Step3 no longer overwrites its answer)
        public void WithoutAnOpenActivityTheActivityNoticeIsNotShown()
        {
            Boot();
            TakeLoginReward();
            Assert.Null(Live<HuoDongUiRoot_CS>());
            Assert.False(ConstValue.isActive_GongGao);                             // so it can still show when one opens
        }

        [Fact] // B7
        public void EightQuickTapsShowTheChannel()
        {
            V2_UIRoot_MainMenuView_CS menu = Boot();
            // Seven taps show no channel toast yet; the eighth shows it.
            for (int i = 0; i < 7; i++) menu.Click_QuDao();
            Assert.DoesNotContain("[toast] 渠道", log.ToString());
            menu.Click_QuDao();
            Assert.Contains("[toast] 渠道: local", log.ToString());
            // After the toast the count starts again, so seven more taps add no second toast line.
            for (int i = 0; i < 7; i++) menu.Click_QuDao();                      // counting starts again
            Assert.Single(log.ToString().Split('\n'), l => l.Contains("[toast] 渠道"));
        }

        [Fact] // B8: the redeem screen checks a code offline and grants its pack or role
        public void RedeemScreenGrantsAValidCodesPackOrRoleAndRefusesAWrongOne()
        {
            V2_UIRoot_MainMenuView_CS menu = Boot();
            TakeLoginReward();
            // Balances are read after the login reward, so only the redeemed amounts are compared:
            // 3000 + 5000 = 8000 gold and 600 diamonds.
            int gold = GodBLL.publicData.attrJinBi, diamonds = GodBLL.publicData.attrGouYu;
            // 新手兑换礼包 (金币x3000, 开局冲刺100米x2); 解锁大妈; 补偿礼包A (金币x5000); 补偿礼包钻石6元 (钻石x600)
            foreach (string code in new[] { "AYVYVRF1U", "u51VRJMKX", "CIYWKAVWS", "n12QDBJYQ" })
            {
                menu.Click_DuiHuanMa();
                // Types the code into the screen's input field by its scene path, as a player
                // would.
                Example.Host.Execute("input God/UI/V2_UI_DuiHuaMa/input " + code);
                Live<UI_DuiHuanMa_View_CS>().Click_OK();
                Assert.Equal("兑换成功", Box().labelInfo.text);
                Box().ClickButtonOK();
                EngineHost.Step();
                Assert.Null(Live<UI_DuiHuanMa_View_CS>());
            }
            // A new PublicData reads only saved keys, so the redeemed gold, the item 20001 count
            // of 2 and the Dama unlock are all persisted.
            PublicData saved = new PublicData();
            Assert.Equal(gold + 8000, saved.attrJinBi);
            // The HUD labels show the new totals as well.
            Assert.Equal(new[] { (gold + 8000).ToString(), (diamonds + 600).ToString() }, new[] { GodBLL.ins.anchorRT.label_jinbi.text, GodBLL.ins.anchorRT.label_zunashi.text });
            Assert.Equal(2, saved.GetItemNum((Enum_ItemID)saved.From_ID5_To_EnumIndex(20001)));
            Assert.True(PlayerPrefs.HasKey("Unlock_" + RoleData.NSNS_FormType.Dama));

            menu.Click_DuiHuanMa();
            UI_DuiHuanMa_View_CS screen = Live<UI_DuiHuanMa_View_CS>();
            // Each wrong code changes a valid one by one character, one length step or a symbol.
            foreach (string wrong in new[] { "AYVYVRF1W", "BYVYVRF1U", "AYVYVRF1", "AYVYVRF1UU", "AYVYVRF1!" })
            {
                screen.input.value = wrong;
                screen.Click_OK();
                Assert.Equal("兑换码错误\n请重新输入", Box().labelInfo.text);
                Box().ClickButtonOK();
                EngineHost.Step();
            }
            // Refused codes grant nothing: the saved gold is the same as after the valid codes.
            Assert.Equal(gold + 8000, new PublicData().attrJinBi);
            Assert.NotNull(screen);                                                // still open for another try
        }

        [Fact] // B4 from the V2 menu
        public void V2SettingsSwitchTheSoundOffAndARestartKeepsItOff()
        {
            Boot().Click_Setting();
            EngineHost.Step();
            MenuSettingBLL settings = Live<MenuSettingBLL>();
            Assert.True(settings.obj_music.activeSelf && settings.obj_effect.activeSelf);
            settings.ClickMusic();
            settings.ClickEffect();
            // Both toggles act on SoundManager's statics right away.
            Assert.False(SoundManager.soundOn || SoundManager.soundEffect);
            settings.ClickBack();
            // ClickBack removes the settings screen at once, with no frame step, and the main menu
            // is still there.
            Assert.Null(Live<MenuSettingBLL>());
            Assert.NotNull(Live<V2_UIRoot_MainMenuView_CS>());

            NewProcess();
            Boot().Click_Setting();
            EngineHost.Step();
            // Turning both sounds off survives the restart: the toggles start off and no
            // background music node is spawned.
            Assert.False(SoundManager.soundOn || SoundManager.soundEffect);
            Assert.False(Live<MenuSettingBLL>().obj_music.activeSelf);
            Assert.DoesNotContain("Back_Music", Example.Host.Tree());
        }

        [Fact] // A4
        public void RewardFloatsALabelAwayAndItsBoxClosesOnOk()
        {
            Boot();
            Live<OneDayUiRoot>().Get();
            // MessageBox.isShow is a static flag raised while a box is open.
            Assert.True(MessageBox.isShow);
            Assert.Equal("确定", Box().labelButtonMiddle.text);
            EngineHost.Run(10);
            // The floating label appears within 10 frames, rises over the next 60 and is destroyed
            // within 70 more.
            PopupNode label = Live<PopupNode>();                                  // 能量瓶 x1 floats up
            Assert.Equal("能量瓶", label.labelItemName.text);
            Assert.Equal("1", label.labelItemNum.text);
            float y = label.transform.localPosition.y;
            EngineHost.Run(60);
            Assert.True(label.transform.localPosition.y > y);
            EngineHost.Run(70);
            Assert.True(label == null);                                            // gone after its float
            Box().ClickButtonOK();
            // OK clears isShow at once, but the box object only goes after the next frame.
            Assert.False(MessageBox.isShow);
            EngineHost.Step();
            Assert.Null(Box());
            Assert.Null(Live<OneDayUiRoot>());                                     // the box's callback closed the reward
        }

        [Fact] // A4: V2_PromptRoot
        public void TipShowsItsTextAtMostAsOftenAsItsTableSays()
        {
            Boot();
            // Each SetPrompt/ClearTip round counts one showing of this tip type; ClearTip destroys
            // only the tip.
            for (int i = 0; i < 3; i++)
            {
                V2_PromptRoot.SetPrompt(Enum_TipsType.关卡结算3星);
                Assert.Equal("升级金币加成,每局获得更多金币", V2_PromptRoot.ins.labelSay.text);
                Assert.Equal(Enum_CommonProperty.eCommon_GoldBonus, V2_UIRoot_ShuXingView_CS.ePropertyType);  // the tip leads to that property
                V2_PromptRoot.ClearTip();
                Assert.True(V2_PromptRoot.ins == null);
                Assert.NotNull(Live<V2_UIRoot_MainMenuView_CS>());                 // only the tip goes
            }
            V2_PromptRoot.SetPrompt(Enum_TipsType.关卡结算3星);                      // shown 3 times: no more
            Assert.True(V2_PromptRoot.ins == null);
            // Each tip type has its own count, so another type still shows after the first reaches
            // its limit.
            V2_PromptRoot.SetPrompt(Enum_TipsType.关卡结算2星);                      // another tip counts on its own
            Assert.False(V2_PromptRoot.ins == null);
            // The tip is placed under GodBLL's UI object at V2_PromptRoot/PromptRoot.
            Assert.NotNull(GodBLL.ins.objUi.transform.Find("V2_PromptRoot/PromptRoot"));
        }
    }
}

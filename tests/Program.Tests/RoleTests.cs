/*
 * Each test starts a returning player and reaches the role screens through Host.Execute click
 * commands or by calling click handlers directly. It then checks ownership with
 * GodBLL.IsHaveChongKe, the role in use in GodBLL.formType_NSNS and the KeyUseForm PlayerPrefs
 * entry. Form.EnumLength is the value of formType_NSNS when no role is in use. Money prompts go
 * through Paid and Unpaid, which differ only in the billing answer; gold and diamond prices are
 * taken from PublicData. Levels and balances are reread through new RoleData and new PublicData
 * instances, and some screens are checked through PlayerPrefs keys.
 */
using System;
using System.Linq;
using Billing;
using dradevan.Item;
using dradevan.Tools;
using Example;
using UnityEngine;
using Xunit;
using Form = RoleData.NSNS_FormType;
using Object = UnityEngine.Object;

namespace Program.Tests
{
    /// Roles (冲客) and upgrades, jobs C2-C5: the role gallery, the legacy role screen, trials and the common properties,
    /// opened from the main menu of a returning player. The billing stand-in answers unpaid; a test pays only around its own click.
    public class RoleTests : GameTest
    {
        /// <summary>
        /// Read through GodBLL on every use, so it follows the current PublicData after any
        /// restart.
        /// </summary>
        static PublicData Data => GodBLL.publicData;
        /// <summary>
        /// Finds whichever MessageBox is live in the scene.
        /// </summary>
        static MessageBox Box() => Object.FindObjectOfType<MessageBox>();
        static bool Owned(Form f) => GodBLL.IsHaveChongKe(f);
        static Enum_ItemID Item(int id5) => (Enum_ItemID)Data.From_ID5_To_EnumIndex(id5);

        /// <summary>
        /// The flag is cleared in finally, so a throwing click does not leave later steps paid; the
        /// two frames run while it is still set.
        /// </summary>
        static void Paid(Action click)
        {
            try { BillingStandIn.PayAnswerForTests = true; click(); EngineHost.Run(2); }
            finally { BillingStandIn.PayAnswerForTests = false; }
        }

        /// <summary>
        /// Runs the same two frames as Paid with the billing answer left unpaid, so the two helpers
        /// differ only in that answer.
        /// </summary>
        static void Unpaid(Action click) { click(); EngineHost.Run(2); }

        // 主菜单 → 冲客 (V2_UIRoot_ChongKeView), then `right` steps to the right (0 李教练 1 大妈 2 理工男 3 乐小白 4 嘻哈男孩 5 主播)
        static V2_UIRoot_ChongKeView_CS Gallery(int right = 0)
        {
            StartReturningPlayer(3);
            // Host.Execute takes a command of the form click Type.Method.
            Host.Execute("click V2_UIRoot_MainMenuView_CS.Click_ChongKe");
            for (int i = 0; i < right; i++) Host.Execute("click V2_UIRoot_ChongKeView_CS.Click_Right_Arrow");
            return Live<V2_UIRoot_ChongKeView_CS>();
        }

        // ---------------- C2 冲客 ----------------

        [Fact]
        public void GalleryUnlocksARoleForGoldSelectsItAndLevelsItUp()
        {
            V2_UIRoot_ChongKeView_CS view = Gallery();
            Assert.Equal("李教练", view.labelName.text);
            Assert.True(view.obj_Lock.activeSelf);
            // 2001 gold covers the 1-gold unlock and the 2000-gold level 2, leaving 0.
            Data.attrJinBi = 2001;
            Host.Execute("click V2_UIRoot_ChongKeView_CS.Click_UnLock");           // 1 gold
            Assert.True(Owned(Form.Nvchongke));
            Assert.False(view.obj_Lock.activeSelf);
            Host.Execute("click V2_UIRoot_ChongKeView_CS.Click_Select_Gou");
            Assert.Equal(Form.Nvchongke, GodBLL.formType_NSNS);
            // KeyUseForm stores 0 for 李教练, its position in the gallery.
            Assert.Equal(0, ConstTools.GetPlayerPrefsState(Enum_PlayerPrefsKey.KeyUseForm.ToString()));
            Assert.True(view.objSelectGou.activeSelf);
            Host.Execute("click V2_UIRoot_ChongKeView_CS.ClickLevelUp");           // 2000 gold for level 2
            Assert.Equal(2, new RoleData(Form.Nvchongke).level);
            Assert.Equal(0, new PublicData().attrJinBi);
            // The red 0 is the current gold, shown against the 3000 that the next level costs.
            Assert.Equal("[ff0000]0[-]/3000", view.label_JinBi.text);              // the next level's price
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void RolesUnlockOnlyTheWayTheirRowSays()
        {
            V2_UIRoot_ChongKeView_CS view = Gallery(1);                          // 大妈: stars
            view.Click_UnLock();
            Assert.Equal("获取更多星星来解锁角色", Box().labelInfo.text);
            Box().ClickButtonOK();
            view.Click_Right_Arrow();                                               // 理工男: 100 fan pieces
            // 99 fan pieces is one short of the 100 needed, so money is offered instead.
            Data.ChangeItemNum(Enum_ItemID.FenSiSuiPian, 99);
            view.Click_UnLock();
            Assert.StartsWith("您没有达到解锁冲客的条件\n是否[ff0000]8元[-]购买[FF0000]冠军冲客", Box().labelInfo.text);
            Box().ClickButtonClose();
            // The 100th piece makes the unlock succeed, and the unlock spends all 100.
            Data.ChangeItemNum(Enum_ItemID.FenSiSuiPian, 1);
            view.Click_UnLock();
            Assert.True(Owned(Form.Lgn));
            Assert.Equal(0, Data.GetItemNum(Enum_ItemID.FenSiSuiPian));
            view.Click_Right_Arrow();
            view.Click_Right_Arrow();                                               // 嘻哈男孩: the login gift
            Assert.Equal("第二日登陆赠送", view.label_not_JinBi.text);
            view.Click_UnLock();
            Assert.Equal("每日登陆游戏将免费获得该角色", Box().labelInfo.text);
            // Neither the star role nor the login-gift role is unlocked by a click.
            Assert.False(Owned(Form.Dama) || Owned(Form.Xihanan));
        }

        [Fact]
        public void ShortOfGoldTheRoleIsOfferedForMoneyAndOnlyAPaidAnswerUnlocksAndSelectsIt()
        {
            V2_UIRoot_ChongKeView_CS view = Gallery(3);                          // 乐小白: 15000 gold or 6 元
            view.Click_UnLock();
            Assert.StartsWith("您没有达到解锁冲客的条件\n是否[ff0000]6元[-]购买[FF0000]终极冲客", Box().labelInfo.text);
            // On this box ClickButtonNo is the purchase button; unpaid, it unlocks nothing.
            Unpaid(Box().ClickButtonNo);
            Assert.False(Owned(Form.Dabai));
            Assert.Equal(Form.EnumLength, GodBLL.formType_NSNS);
            view.Click_UnLock();
            Paid(Box().ClickButtonNo);
            Assert.True(Owned(Form.Dabai));
            Assert.Equal(Form.Dabai, GodBLL.formType_NSNS);                         // nothing was selected: the bought one is
            // 3 matches 乐小白's position in the gallery, as 0 does for 李教练.
            Assert.Equal(3, ConstTools.GetPlayerPrefsState(Enum_PlayerPrefsKey.KeyUseForm.ToString()));
        }

        [Fact]
        public void LevelUpShortOfMoneyOffersTheCurrencyAndOneKeyMaxNeedsAPaidAnswer()
        {
            V2_UIRoot_ChongKeView_CS view = Gallery();
            // Unlocking directly leaves the gold at 0, which the level-up prompt needs.
            GodBLL.ins.UnlockTheRole(Form.Nvchongke);
            view.ClickLevelUp();                                                    // 0 of 2000 gold
            Assert.Equal("是否[00ff00]2元[-]购买[00ff00]5000金币[-]", Box().labelInfo.text);
            Unpaid(Box().ClickButtonNo);
            Assert.Equal(0, Data.attrJinBi);
            view.ClickLevelUp();
            // Paying buys the 5000 gold but does not level the role, which stays at level 1.
            Paid(Box().ClickButtonNo);
            Assert.Equal(5000, Data.attrJinBi);
            Assert.Equal(1, GodBLL.NSNS_formData[0].level);
            view.ClickOneKeyFull();
            Assert.Equal("是否花费[ff0000]12元[-]购买[ff0000]冲客满级[-]", Box().labelInfo.text);
            Unpaid(Box().ClickButtonOK);
            Assert.Equal(1, new RoleData(Form.Nvchongke).level);
            view.ClickOneKeyFull();
            Paid(Box().ClickButtonOK);
            // One-key max raises the role to level 5 and hides the level-up button.
            Assert.Equal(5, new RoleData(Form.Nvchongke).level);
            Assert.False(view.bnLevelUp.activeSelf);

            for (int i = 0; i < 4; i++) view.Click_Right_Arrow();                  // 嘻哈男孩 levels up for diamonds (100)
            GodBLL.ins.UnlockTheRole(Form.Xihanan);
            // With 0 diamonds, the 100-diamond level-up prompts for 600 diamonds.
            view.ClickLevelUp();
            Assert.StartsWith("您的钻石不足\n是否[00ff00]6元[-]购买[00ff00]600钻石", Box().labelInfo.text);
            Paid(Box().ClickButtonOK);
            Assert.Equal(600, Data.attrGouYu);
            view.ClickLevelUp();
            // The paid 600 less the 100 price leaves 500 on a fresh read.
            Assert.Equal(500, new PublicData().attrGouYu);
            Assert.Equal(2, new RoleData(Form.Xihanan).level);
            Assert.Empty(EngineHost.Exceptions);
        }

        // ---------------- C4 试用 ----------------

        [Fact]
        public void TrialRoleIsPlayableUntilItsRunsAreUsedThenItsPurchaseIsOffered()
        {
            StartReturningPlayer(3);
            // Receiving the card raises the use-now prompt at once.
            Data.ChangeItemNum(Item(50014), 1);                                     // 理工男体验卡 from a pack
            Assert.Equal("已经获得[00ff00]理工男试用[-]\n是否立即使用该角色", Box().labelInfo.text);
            // Declining leaves the trial to be picked from the gallery.
            Box().ClickButtonNo();
            Host.Execute("click V2_UIRoot_MainMenuView_CS.Click_ChongKe");
            V2_UIRoot_ChongKeView_CS view = Live<V2_UIRoot_ChongKeView_CS>();
            view.Click_Right_Arrow();
            view.Click_Right_Arrow();
            // Two steps right reach 理工男, shown with a 试用 prefix and no lock although the role is
            // not owned.
            Assert.Equal("试用.理工男", view.labelName.text);
            Assert.False(view.obj_Lock.activeSelf);
            view.Click_Select_Gou();
            Assert.Equal(Form.Lgn, GodBLL.formType_NSNS);
            Assert.Equal(3, GodBLL.GetChongkeLevel());                              // the trial's level

            // Cutting one run spends the single card, 1 → 0.
            Active_Data_Static.ins.Cut_Try_Times(Form.Lgn);                         // one run played
            Assert.Equal(0, Data.GetItemNum(Item(50014)));
            Active_Data_Static.ins.ShowView_ShiYong();
            ShiYong_View_UIRoot_CS offer = Live<ShiYong_View_UIRoot_CS>();
            Assert.Equal("理工男", offer.label_name.text);
            // The offer shows 理工男's 8元 price for 冠军冲客.
            Assert.Equal("[00ff00]8[-]元即可购买[00ff00]冠军冲客[-]", offer.label_curr.text);
            GodBLL.CheckFormType();                                                 // the expired trial is no longer the role in use
            Assert.Equal(Form.EnumLength, GodBLL.formType_NSNS);
            // With no role in use, the level read is 0.
            Assert.Equal(0, GodBLL.GetChongkeLevel());
        }

        [Fact]
        public void ExpiredTrialIsBoughtOnlyWhenPaidAndTheRoleScreenOpens()
        {
            StartReturningPlayer(3);
            // Opens the trial offer for 乐小白 directly from PublicData.
            Data.Click_ShiYong(Form.Dabai, null, 2);
            ShiYong_View_UIRoot_CS offer = Live<ShiYong_View_UIRoot_CS>();
            Unpaid(offer.Click_GouMai);
            Assert.False(Owned(Form.Dabai));
            // Unpaid, the offer stays open.
            Assert.NotNull(Live<ShiYong_View_UIRoot_CS>());
            Paid(offer.Click_GouMai);
            Assert.True(Owned(Form.Dabai));
            Assert.Equal(Form.Dabai, GodBLL.formType_NSNS);
            Assert.Null(Live<ShiYong_View_UIRoot_CS>());
            // A paid purchase closes the offer and opens the legacy role screen under objUi.
            Assert.NotNull(GodBLL.ins.objUi.transform.Find("HuaZhuangJianRoot_33/HuaZhuangJianRoot"));
        }

        [Fact]
        public void HipHopTrialOfferGivesGoldOnceAndSellsForDiamonds()
        {
            StartReturningPlayer(3);
            Data.Click_ShiYong(Form.Xihanan, null, 2);
            // Opening, closing with X and opening again checks that the 1000 gold is given only on
            // the first opening.
            Live<ShiYong_View_UIRoot_CS>().Click_X();
            Data.Click_ShiYong(Form.Xihanan, null, 2);
            ShiYong_View_UIRoot_CS offer = Live<ShiYong_View_UIRoot_CS>();
            Assert.Equal(1000, Data.attrJinBi);                                    // given the first time only
            Assert.Equal("1500", offer.labelXianJia.text);
            Data.attrGouYu = 1000;
            offer.Click_GouMai();                                                   // 500 short: diamonds offered
            Assert.StartsWith("您的钻石不足\n是否[00ff00]6元[-]购买[00ff00]600钻石", Box().labelInfo.text);
            Unpaid(Box().ClickButtonOK);
            Assert.False(Owned(Form.Xihanan));
            Data.attrGouYu = 1600;
            offer.Click_GouMai();
            Assert.True(Owned(Form.Xihanan));
            // 1600 less the 1500 price leaves 100.
            Assert.Equal(100, new PublicData().attrGouYu);
        }

        [Fact]
        public void ClaimingTheFirstRoleCostsTheGiftedGoldAndNeedsIt()
        {
            StartReturningPlayer(3);
            Data.Click_ShiYong(Form.Xihanan, null, 2);
            // 999 is one gold short of the 1000 the claim costs.
            Data.attrJinBi = 999;
            Live<ShiYong_View_UIRoot_CS>().Click_LingQu();
            Assert.False(Owned(Form.Nvchongke));
            Data.attrJinBi = 1000;
            Live<ShiYong_View_UIRoot_CS>().Click_LingQu();
            Assert.True(Owned(Form.Nvchongke));
            Assert.Equal(Form.Nvchongke, GodBLL.formType_NSNS);
            // The claim spends the full 1000.
            Assert.Equal(0, Data.attrJinBi);
        }

        [Fact]
        public void TrialCardsStopAtNineAndTheRoleInUseFallsBackToAnOwnedOne()
        {
            StartReturningPlayer(3);
            Data.ChangeItemNum(Item(50010), 12);
            // After twelve cards are added, the count stops at nine.
            Assert.Equal(9, Data.GetItemNum(Item(50010)));
            GodBLL.ins.UnlockTheRole(Form.Newgirl);
            // Lgn is neither owned nor on trial, so CheckFormType falls back to the owned Newgirl.
            GodBLL.formType_NSNS = Form.Lgn;                                         // no trial, not owned
            GodBLL.CheckFormType();
            Assert.Equal(Form.Newgirl, GodBLL.formType_NSNS);
            // Deleting Unlock_Newgirl takes away that role's ownership.
            PlayerPrefs.DeleteKey("Unlock_Newgirl");
            GodBLL.ResetFormType();                                                  // nothing owned: the first role on trial
            Assert.Equal(Form.Dabai, GodBLL.formType_NSNS);
            // 3, as for 乐小白 in the gallery.
            Assert.Equal(3, ConstTools.GetPlayerPrefsState(Enum_PlayerPrefsKey.KeyUseForm.ToString()));
        }

        // ---------------- C5 属性 ----------------

        // 冲客 → 属性: the nodes in table order (0 金币加成, 1 时钟加时, 2 积分加成, 3 免费复活 (6 stars, RMB max), 4 技能充能 ...)
        static V2_UIRoot_ShuXingView_Node_CS[] Properties()
        {
            Gallery();
            Host.Execute("click V2_UIRoot_ChongKeView_CS.Click_ShuXing");
            // Nodes are sorted by name. The tests use index 0 for 免费复活, 1 for a 500-gold level-up,
            // 2 for the 300-diamond max and 3 for the gold bonus.
            return Object.FindObjectsOfType<V2_UIRoot_ShuXingView_Node_CS>().OrderBy(n => n.name).ToArray();
        }

        [Fact]
        public void PropertyLevelsUpForGoldAndRaisesItsBonus()
        {
            V2_UIRoot_ShuXingView_Node_CS gold = Properties()[3];
            Assert.Equal("金币收益增加0%", gold.label_text_xiala.text);
            // 500 gold is exactly the first level's price.
            Data.attrJinBi = 500;
            gold.Click_ShengJi();
            // Node 3 keeps its level in the PlayerPrefs key KeyCommonLevel_3.
            Assert.Equal(1, PlayerPrefs.GetInt("KeyCommonLevel_3"));
            Assert.Equal(0, new PublicData().attrJinBi);
            Assert.Equal("LV:1", gold.label_text[2].text);
            Assert.Equal("1000", gold.label_text[3].text);                       // the next level's price
            // One level gives a 0.05 gold bonus, compared to three decimal places.
            Assert.Equal(0.05f, CommonPropertyManager.GetCommonProperty(Enum_CommonProperty.eCommon_GoldBonus), 3);
            Assert.Equal("金币收益增加5%", gold.label_text_xiala.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void PropertiesNeedStarsGoldDiamondsOrAPaidAnswerAndMaxOnlyTheirOwnLevel()
        {
            V2_UIRoot_ShuXingView_Node_CS[] nodes = Properties();
            nodes[0].Click_ShengJi();                                               // 免费复活 opens at 6 stars
            Assert.Equal("获得足够的星星\n自动开启", Box().labelInfo.text);
            Box().ClickButtonOK();
            nodes[1].Click_ShengJi();                                               // 0 of 500 gold
            Assert.Equal("是否[00ff00]2元[-]购买[00ff00]5000金币[-]", Box().labelInfo.text);
            Unpaid(Box().ClickButtonOK);
            Assert.Equal(0, Data.attrJinBi);
            nodes[1].Click_ShengJi();
            Paid(Box().ClickButtonOK);
            Assert.Equal(5000, Data.attrJinBi);
            // The bought gold does not level the property by itself.
            Assert.Equal(0, CommonPropertyManager.Get_Level_ShuXing(1));

            // 299 is one diamond short of the 300 max.
            Data.attrGouYu = 299;
            nodes[2].Click_OneKeyFull();                                            // 300 diamonds
            Assert.StartsWith("您的钻石不足\n是否[00ff00]6元[-]购买[00ff00]600钻石", Box().labelInfo.text);
            Unpaid(Box().ClickButtonOK);
            Assert.Equal(0, CommonPropertyManager.Get_Level_ShuXing(2));
            Data.attrGouYu = 300;
            nodes[2].Click_OneKeyFull();
            // 300 diamonds take the property straight to level 5 and leave 0.
            Assert.Equal(5, CommonPropertyManager.Get_Level_ShuXing(2));
            Assert.Equal(0, new PublicData().attrGouYu);

            // The money max on 免费复活 needs a paid answer; unpaid, its level stays at 0.
            Unpaid(nodes[0].Click_OneKeyFull_RMB);
            Assert.Equal(0, CommonPropertyManager.Get_Level_ShuXing(0));
            Paid(nodes[0].Click_OneKeyFull_RMB);
            Assert.Equal(3, CommonPropertyManager.Get_Level_ShuXing(0));           // the level the revive reads
            Assert.Equal(0, CommonPropertyManager.Get_Level_ShuXing(3));           // the gold bonus stays where it was
        }

        // ---------------- C3 旧版冲客界面 (HuaZhuangJianRoot) ----------------

        [Fact]
        public void TrialOfferOpensTheLegacyRoleScreenWhereRolesAreUnlockedSelectedAndLevelled()
        {
            GodBLL god = StartReturningPlayer(3);
            Data.ChangeItemNum(Item(50014), 1);
            // Yes on the use-now prompt opens the legacy screen, and a frame lets it build.
            Box().ClickButtonYes();                                                 // 是否立即使用该角色
            EngineHost.Run(1);
            HuaZhuangJianRoot screen = Live<HuaZhuangJianRoot>();
            Assert.Equal("理工男", screen.labelName.text);
            Assert.Equal("1", screen.labelTestNum.text);                            // trial runs left
            Assert.Equal(Form.Lgn, GodBLL.formType_NSNS);
            Assert.True(god.mainmenu == null);                                      // the main menu was cleared

            // Two steps on arrow 1 go from 理工男 to 李教练; 40 frames let the screen settle before the
            // name is read.
            screen.ClickArrow_1();
            screen.ClickArrow_1();
            EngineHost.Run(40);
            Assert.Equal("李教练", screen.labelName.text);
            // Selecting an unowned role asks for a one-key unlock; unpaid, nothing is unlocked.
            screen.Click_XZ();
            Assert.Equal("您没有解锁这个冲客\n是否进行一键解锁", Box().labelInfo.text);
            Unpaid(Box().ClickButtonNo);
            Assert.False(Owned(Form.Nvchongke));
            // 2001 gold again covers the 1-gold unlock and the 2000-gold level 2.
            Data.attrJinBi = 2001;
            screen.Click_UnLock();
            screen.Click_XZ();
            Assert.Equal(Form.Nvchongke, GodBLL.formType_NSNS);
            screen.ClickLevelUp();
            Assert.Equal(2, new RoleData(Form.Nvchongke).level);
            Assert.Equal(0, new PublicData().attrJinBi);
            // The level-up popup is closed before going back.
            Live<LevelUp_ViewUiRoot_33>().ClickOK();
            screen.ClickBack();
            // A frame lets the main menu come back before the checks.
            EngineHost.Run(1);
            Assert.Null(Live<HuaZhuangJianRoot>());
            Assert.True(god.mainmenu != null);                                      // back on a live main menu
            Assert.Empty(EngineHost.Exceptions);
        }

        // ---------------- C3 旧版斗士界面 (SelectRoleUiRoot, WeaponRoot) ----------------

        [Fact]
        public void BackFromTheHeroScreenOpenedFromTheMainMenuBringsTheMenuBack()
        {
            GodBLL god = StartReturningPlayer(3);
            Host.Execute("click V2_UIRoot_MainMenuView_CS.ClickSelectHero");
            Assert.True(god.mainmenu == null);                                      // the menu made way for the heroes
            Host.Execute("click SelectRoleUiRoot.ClickBack");
            Assert.Null(Live<SelectRoleUiRoot>());
            // The rebuilt menu must also be active in the hierarchy, not just present.
            Assert.True(god.mainmenu != null && god.mainmenu.gameObject.activeInHierarchy);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void LegacyHeroScreenLevelsForGoldUnlocksByStageOrMoneyAndOpensTheEquipment()
        {
            PlayerPrefs.SetString("KeyStageStarSave", "1*3");                      // stage 1 cleared, its tutorials seen
            PlayerPrefs.SetInt("KeyTeachOpenFenSi", 1);
            PlayerPrefs.SetInt("KeyTeachEnterGameForStage2", 1);
            // roleType is static, so it is set before start and restored in finally along with
            // Footprint_CS.
            GodBLL.roleType = RoleData.RoleType.HuoYanShen;
            try
            {
                StartReturningPlayer(3);
                foreach (string c in new[] { "V2_UIRoot_MainMenuView_CS.Click_EnterGame", "NSNSSelectStageRoot_Dynamic.ClickBack", "MainMenuBLL.ClickSelectHero" })
                    Host.Execute("click " + c);                                     // 选关 → 返回 (旧版主菜单) → 选英雄
                SelectRoleUiRoot heroes = Live<SelectRoleUiRoot>();
                // 100 gold against the 99-gold upgrade leaves 1.
                Data.attrJinBi = 100;
                heroes.ClickLevelUp();
                Assert.Equal("斗士升级需[ff0000]99[-]金币\n是否消耗金币升级", Box().labelInfo.text);
                // On this box ClickButtonNo is the upgrade button.
                Box().ClickButtonNo();                                              // 升级
                Assert.Equal(2, new RoleData(RoleData.RoleType.HuoYanShen).level);
                Assert.Equal(1, new PublicData().attrJinBi);
                heroes.ClickLevelUp();                                              // 299 needed: only the paid max is offered
                Assert.Equal("您的金币不足，斗士升级需要299金币，立即一键满级吧！", Box().labelInfo.text);
                // Unpaid, the max purchase leaves the hero at level 2.
                Unpaid(Box().ClickButtonOK);
                Assert.Equal(2, new RoleData(RoleData.RoleType.HuoYanShen).level);

                heroes.ClickRightArrow();                                           // 光辉神: free once stage 3 is open
                heroes.ClickBuy();
                Box().ClickButtonNo();
                // Unlocks are stored as BuyOk under a BuyKey entry: 1 for 光辉神 and 2 for 土神.
                Assert.Equal("BuyOk", PlayerPrefs.GetString("BuyKey1"));
                heroes.ClickRightArrow();                                           // 土神: 6 元
                heroes.ClickBuy();
                Assert.EndsWith("需要花费6元\n是否解锁", Box().labelInfo.text);
                Unpaid(Box().ClickButtonNo);
                // Unpaid, no BuyKey2 entry is written at all.
                Assert.False(PlayerPrefs.HasKey("BuyKey2"));
                heroes.ClickBuy();
                Paid(Box().ClickButtonNo);
                Assert.Equal("BuyOk", PlayerPrefs.GetString("BuyKey2"));

                heroes.Click2();                                                    // 装备
                EngineHost.Run(1);
                // The equipment screen lists three weapon icons.
                Assert.Equal(3, Live<WeaponRoot>().GetComponentsInChildren<WeaponIconNode>().Length);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally { GodBLL.roleType = RoleData.RoleType.HuoYanShen; Footprint_CS.Clear(); }   // statics the screens leave set
        }
    }
}

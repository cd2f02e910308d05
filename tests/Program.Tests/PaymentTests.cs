/*
 * Each test starts a returning player on the main menu, calls the screens' click handlers directly
 * and lets EngineHost run a frame or two for them to settle. Money purchases go through PaidClick,
 * which switches BillingStandIn to a paid answer for one click only. Results are checked on a
 * freshly constructed PublicData, as well as on labels, the message box and Debug.LastError. The
 * activity test also points GAME_SERVER_URL at a local GameServerStandIn for its run.
 */
using System;
using System.Linq;
using System.Reflection;
using Billing;
using dradevan.Item;
using dradevan.Tools;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests
{
    /// Shops, payments, packs and sign-in (jobs A3, G1, G3, G7, H2, H4 and the first-login gift), from the start to the main menu.
    /// The billing stand-in answers unpaid; a test sets it paid only around its own purchase.
    public class PaymentTests : GameTest
    {
        // a returning player (first hero chosen) starts to the main menu
        static V2_UIRoot_MainMenuView_CS Boot()
        {
            StartReturningPlayer();
            return Object.FindObjectOfType<V2_UIRoot_MainMenuView_CS>();
        }

        // the main menu's shop button; the shop's nodes in table order (0: 20001 开局冲刺100米, 5: 30037 能量瓶礼盒)
        static V2_UIRoot_Shop_View_Node_CS[] OpenShop(V2_UIRoot_MainMenuView_CS menu)
        {
            menu.Click_ShangCheng();
            // One frame lets the shop build its nodes before they are looked up.
            EngineHost.Run(1);
            // Sorting by name is what makes the indices match the table order.
            return Object.FindObjectsOfType<V2_UIRoot_Shop_View_Node_CS>().OrderBy(n => n.name).ToArray();
        }

        static MessageBox Box() { return GodBLL.transMessageBox.GetComponent<MessageBox>(); }

        static void PaidClick(Action click)
        {
            try
            {
                // The flag is set before the click and held through the two frames. The finally
                // block clears it even when the click throws, so no later test starts paid.
                BillingStandIn.PayAnswerForTests = true;
                click();
                EngineHost.Run(2);
            }
            finally { BillingStandIn.PayAnswerForTests = false; }
        }


        /// <summary>
        /// Converts a five-digit item id to its enum index before reading the count.
        /// </summary>
        static int Count(PublicData d, int id5) { return d.GetItemNum((Enum_ItemID)d.From_ID5_To_EnumIndex(id5)); }

        [Fact]
        public void ItemShopSellsForDiamondsUnpacksGiftBoxesAndRefusesWhenShort()
        {
            V2_UIRoot_Shop_View_Node_CS[] nodes = OpenShop(Boot());
            V2_UIRoot_Shop_View_CS shop = Object.FindObjectOfType<V2_UIRoot_Shop_View_CS>();
            // 195 diamonds covers 10 for the sprint and 180 for the gift box, leaving 5, too few
            // for a second sprint.
            GodBLL.publicData.attrGouYu = 10 + 180 + 5;
            nodes[0].Click_Select();
            Assert.Equal("10", shop.label_xiaohao.text);
            shop.Click_GouMai_Cnter();
            nodes[5].Click_Select();                                       // 能量瓶x6 for 180
            shop.Click_GouMai_Cnter();
            // The results are read back through a new PublicData rather than the live
            // GodBLL.publicData; the gift box shows up as six of item 20005.
            PublicData saved = new PublicData();
            Assert.Equal(5, saved.attrGouYu);
            Assert.Equal(1, Count(saved, 20001));
            Assert.Equal(6, Count(saved, 20005));

            nodes[0].Click_Select();
            shop.Click_GouMai_Cnter();                                     // 5 diamonds left: refused, diamonds offered
            Assert.StartsWith("您的钻石不足", Box().labelInfo.text);
            Box().ClickButtonOK();                                         // unpaid: nothing changes
            EngineHost.Run(2);
            Assert.Equal(5, new PublicData().attrGouYu);
            Assert.Equal(1, Count(new PublicData(), 20001));
        }

        [Fact]
        public void PackIsGrantedOnlyWhenPaid()
        {
            Boot();
            PublicData pd = GodBLL.publicData;
            // 超值大礼包 30006: 钻石x200, 开局冲刺500米x5, 幸运守护x5
            Func<PublicData, int[]> contents = d => new[] { d.attrGouYu, Count(d, 20003), Count(d, 20009) };
            new_LiBaoView_CS view = pd.Click_LiBao_Push_2(Read_Data_33.Enum_ID_LiBao.超值大礼包);
            // The price label shows the pack's pay-code price as a plain number.
            Assert.Equal(SomeCode.GetPrice(SomeCode.Enum_PayCodeType.超值大礼包).ToString(), view.labe_rmb.text);
            view.ClickGet();
            EngineHost.Run(2);
            Assert.Equal(new[] { 0, 0, 0 }, contents(pd));
            // An unpaid answer grants nothing and logs a purchase-failure error.
            Assert.Contains("购买失败", UnityEngine.Debug.LastError);
            Assert.True(view != null);                                     // the offer stays open
            PaidClick(view.ClickGet);
            // Unity's == reports the destroyed view as null once the paid purchase closes it.
            Assert.True(view == null);
            Assert.Equal(new[] { 200, 5, 5 }, contents(new PublicData()));
        }

        [Fact]
        public void SignInGivesTheFirstLoginGiftOnce()
        {
            V2_UIRoot_MainMenuView_CS menu = Boot();
            menu.LoginSDK();
            EngineHost.Run(2);
            Assert.True(AndroidNetSDK.IsLogin());
            // The first sign-in grants 100 diamonds, and the bar's label shows them.
            Assert.Equal("100", GodBLL.ins.anchorRT.label_zunashi.text);
            // A second sign-in must not grant the gift again, so the total read afresh stays at
            // 100.
            menu.LoginSDK();
            EngineHost.Run(2);
            Assert.Equal(100, new PublicData().attrGouYu);
        }

        [Fact]
        public void CoinBarSellsGoldOnlyWhenPaid()
        {
            Boot();
            GodBLL.ins.anchorRT.ClickAdd_JinBi();
            Assert.Contains("2元[-]购买[00ff00]5000金币", Box().labelInfo.text);
            Box().ClickButtonOK();
            EngineHost.Run(2);
            // Confirming while unpaid leaves the gold at 0.
            Assert.Equal(0, GodBLL.publicData.attrJinBi);
            GodBLL.ins.anchorRT.ClickAdd_JinBi();
            PaidClick(Box().ClickButtonOK);
            Assert.Equal(5000, new PublicData().attrJinBi);
            Assert.Equal("5000", GodBLL.ins.anchorRT.label_jinbi.text);
        }

        [Fact]
        public void DuringActivity107ShopPricesAre8FoldAnd5FoldOnTheDayOfAPurchase()
        {
            GameServerStandIn server = new GameServerStandIn();
            server.Data.Activities.Add(new GameServerStandIn.Activity { Id = 107, Begin = DateTime.Today, End = DateTime.Today.AddDays(3) });
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            // The previous GAME_SERVER_URL is kept in url and restored in finally, and the server
            // is stopped there, whatever the test outcome.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
            try
            {
                V2_UIRoot_Shop_View_Node_CS first = OpenShop(Boot())[0];  // 10 diamonds
                V2_UIRoot_Shop_View_CS shop = Object.FindObjectOfType<V2_UIRoot_Shop_View_CS>();
                first.Click_Select();
                // At 8折 the 10-diamond item costs 10 × 0.8 = 8.
                Assert.Equal("8折 8", shop.label_zhekou.text + " " + shop.label_xiaohao.text);
                GodBLL.ins.anchorRT.ClickAdd_JinBi();                      // any purchase paid during 107
                PaidClick(Box().ClickButtonOK);
                first.Click_Select();
                // After a paid purchase the same item drops to 5折, 10 × 0.5 = 5.
                Assert.Equal("5折 5", shop.label_zhekou.text + " " + shop.label_xiaohao.text);

                OpenShop(Boot())[0].Click_Select();                        // a restart the same day keeps the card
                // The restart builds a new shop view, so it is looked up again.
                shop = Object.FindObjectOfType<V2_UIRoot_Shop_View_CS>();
                Assert.Equal("5折 5", shop.label_zhekou.text + " " + shop.label_xiaohao.text);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
                server.Stop();
            }
        }
    }
}

/*
 * Plays the candy shop through GameHost. A candy is dragged from the warehouse list onto a shelf
 * box and its amount set; customers then buy it while the shop is open, or it sells while the
 * player is away. Suits are bought and worn. ToShelf, Repeat and ServeCustomer build the command
 * lists. Each test reads back the printed panels, the gold on the attribute bar and the saved
 * tables. The assertions imply a 2000-gold start, 10 棉花糖 owned and 20 gold per sale, and the
 * worked numbers below use these.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace Tests
{
    public class SellTests
    {
        private const string Shop = "Canvas/View_Main_SellGoods/View_SellGoods_BaseView";
        private const string Shelf = "Canvas/View_Main_SellGoods/View_SellGoods_Sell";
        /// <summary>
        /// Goods and Boxes end in a slash so a candy or box name can be appended; an empty box is
        /// default and a filled one goes by its candy's name.
        /// </summary>
        private const string Goods = Shelf + "/Scroll/Viewport/_goods_Root/";
        private const string Boxes = Shelf + "/_shelf_Root/";
        private const string Setting = "Canvas/View_Main_SellGoods/SellGoodsSetting";
        private const string Dressing = "Canvas/View_Main_SellGoods/View_SellGoods_Rehandling";
        private const string Select = Dressing + "/_curSelect_Panel";
        private const string Money = "Canvas/View_Attribute/_money_Text";
        private static readonly string[] Customers = { "Rabbit", "Bear", "Cat" };

        /// <summary>From the main map to the shelf, then the owned candy dropped on the first empty box.</summary>
        private static List<string> ToShelf(string candy)
        {
            // The drag targets the first box named default. A filled box goes by its candy's name,
            // so the same path then reaches the next empty box.
            return new List<string>
            {
                "click Canvas/View_MainMap/sellGoods_Btn",
                "click " + Shop + "/_sell_Btn",
                "drag " + Goods + candy + " " + Boxes + "default",
            };
        }

        private static IEnumerable<string> Repeat(string command, int times)
        {
            // Lazily yields the same command the given number of times; zero or fewer yields
            // nothing.
            for (int i = 0; i < times; i++) yield return command;
        }

        /// <summary>Whichever customer came in: its bubble, then buy.</summary>
        private static IEnumerable<string> ServeCustomer()
        {
            // Every bubble is clicked before any buy button, covering whichever of the three
            // customers is present.
            foreach (string c in Customers) yield return "click " + Shop + "/_aniList/" + c + "/_contentBtn";
            foreach (string c in Customers) yield return "click " + Shop + "/_aniList/" + c + "/_buy";
        }

        [Fact]
        public void ACandyDroppedOnAnEmptyBoxIsSetAndMovedFromTheWarehouseToTheShelf()
        {
            using (var host = new GameHost())
            {
                var commands = ToShelf("棉花糖");
                commands.Add("show " + Setting);
                // Eleven adds with 10 owned stop at 10 and disable the button. Five subtracts then
                // leave 5, needing 10s at 2 s each and paying 100 at 20 each, while 10 - 5 = 5
                // stay in the warehouse.
                commands.AddRange(Repeat("click " + Setting + "/_add_Btn", 11));
                commands.Add("show " + Setting + "/_add_Btn");
                commands.AddRange(Repeat("click " + Setting + "/_sub_Btn", 5));
                commands.Add("show " + Setting);
                commands.Add("click " + Setting + "/_confirm_Btn");
                commands.Add("show " + Shelf);
                // The same candy on a second box opens its tip.
                commands.Add("show " + Boxes + "default/_candyUsed_Panel");
                commands.Add("drag " + Goods + "棉花糖 " + Boxes + "default");
                commands.Add("show " + Boxes + "default/_candyUsed_Panel");
                // The refused drop opens only the tip; the setting panel stays closed.
                commands.Add("show " + Setting);
                host.Run(commands.ToArray());

                string opened = host.After("show " + Setting);
                Assert.Contains("_number_Text text=\"0\"", opened);
                Assert.Contains("_sub_Btn button=off", opened);
                Assert.Contains("_add_Btn button=off", host.After("show " + Setting + "/_add_Btn"));
                string set = host.After("show " + Setting, 1);
                Assert.Contains("_number_Text text=\"5\"", set);
                Assert.Contains("_time_Text text=\"10s\"", set);
                Assert.Contains("_money_Text text=\"100\"", set);
                string shelf = host.After("show " + Shelf);
                Assert.Contains("棉花糖\n      _goods_Icon image=棉花糖", shelf);
                Assert.Contains("棉花糖,5", host.SavedTable("WarehouseData"));
                Assert.Contains("is not active", host.After("show " + Boxes + "default/_candyUsed_Panel"));
                Assert.Contains("_candyUsed_Panel\n  _bg_Btn", host.After("show " + Boxes + "default/_candyUsed_Panel", 1));
                Assert.Contains("is not active", host.After("show " + Setting, 2));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Fact]
        public void BackFromTheShelfCustomersBuyOneCandyEachUntilTheShelfIsEmpty()
        {
            using (var host = new GameHost())
            {
                var commands = ToShelf("棉花糖");
                // Two candies. A customer arrives within 4.5 s of leaving the shelf and pays 20
                // (2000 to 2020), and the next arrives within 5 s more (2040). With the shelf
                // empty, the list is bare 4 s later.
                commands.AddRange(Repeat("click " + Setting + "/_add_Btn", 2));
                commands.Add("click " + Setting + "/_confirm_Btn");
                commands.Add("click " + Shelf + "/back_Btn");
                commands.Add("wait 4.5");
                commands.Add("show " + Shop + "/_aniList");
                commands.AddRange(ServeCustomer());
                commands.Add("show " + Money);
                commands.Add("wait 5");
                commands.AddRange(ServeCustomer());
                commands.Add("show " + Money);
                commands.Add("wait 4");
                commands.Add("show " + Shop + "/_aniList");
                host.Run(commands.ToArray());

                string customer = host.After("show " + Shop + "/_aniList");
                Assert.Contains("_contentBtn button=on", customer);
                Assert.Contains("_icon image=棉花糖", customer);
                Assert.Contains("text=\"2020\"", host.After("show " + Money));
                Assert.Contains("text=\"2040\"", host.After("show " + Money, 1));
                Assert.Equal("_aniList\n", host.After("show " + Shop + "/_aniList", 1));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Fact]
        public void GoodsLeftOnTheShelfSellWhileAwayAndTheAccountShowsTheEarnings()
        {
            using (var host = new GameHost())
            {
                var commands = ToShelf("棉花糖");
                // Four candies set; the account panel stays hidden while no time has been spent
                // away.
                commands.AddRange(Repeat("click " + Setting + "/_add_Btn", 4));
                commands.Add("click " + Setting + "/_confirm_Btn");
                commands.Add("click " + Shelf + "/back_Btn");
                commands.Add("show " + Shop + "/_account_Panel");
                commands.Add("click Canvas/View_Main_SellGoods/back_Btn");
                // Selling one every 2 s: 2 of the 4 sold after 5 s away.
                commands.Add("wait 5");
                commands.Add("click Canvas/View_MainMap/sellGoods_Btn");
                commands.Add("show " + Shop + "/_account_Panel");
                commands.Add("show " + Money);
                // The 2 left all sell once their time (4 s) is over.
                commands.Add("click " + Shop + "/_account_Panel/_bg_Btn");
                commands.Add("click Canvas/View_Main_SellGoods/back_Btn");
                commands.Add("wait 5");
                commands.Add("click Canvas/View_MainMap/sellGoods_Btn");
                commands.Add("show " + Shop + "/_account_Panel");
                commands.Add("show " + Money);
                host.Run(commands.ToArray());

                // Both returns show 40 in the account, two sales of 20 each, raising gold to 2040
                // and then to 2080.
                Assert.Contains("is not active", host.After("show " + Shop + "/_account_Panel"));
                Assert.Contains("_money_Text text=\"40\"", host.After("show " + Shop + "/_account_Panel", 1));
                Assert.Contains("text=\"2040\"", host.After("show " + Money));
                Assert.Contains("_money_Text text=\"40\"", host.After("show " + Shop + "/_account_Panel", 2));
                Assert.Contains("text=\"2080\"", host.After("show " + Money, 1));
                // With all four sold, the candy's row is gone from SellData.
                Assert.DoesNotContain("棉花糖", host.SavedTable("SellData"));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Fact]
        public void SuitsAreListedWornFirstBoughtWornPreviewedAndKeptAfterARelaunch()
        {
            using (var host = new GameHost())
            {
                // The list is read; the suit right of the first is selected, previewed and bought
                // through the confirm tip. Going right and back left selects it again, and a
                // confirm wears it.
                host.Run("click Canvas/View_MainMap/sellGoods_Btn",
                    "click " + Shop + "/_rehanli_Btn",
                    "show " + Dressing,
                    "click " + Dressing + "/_rightBtn",
                    "wait 1",
                    "show " + Select,
                    "click " + Select + "/_preview_Btn",
                    "show Canvas/View_Main_SellGoods/View_SellGoods_Preview",
                    "click Canvas/View_Main_SellGoods/View_SellGoods_Preview/back_Btn",
                    "click " + Select + "/_confirm_Btn",
                    "show " + Select + "/_controlTip_Panel",
                    "click " + Select + "/_controlTip_Panel/_confirm_Btn",
                    "show " + Select,
                    "show " + Money,
                    "click " + Dressing + "/_rightBtn",
                    "wait 1",
                    "click " + Dressing + "/_leftBtn",
                    "wait 1",
                    "show " + Select,
                    "click " + Select + "/_confirm_Btn",
                    "show " + Shop + "/_bg_Img",
                    "show " + Money);

                string list = host.After("show " + Dressing);
                // The order is checked as printed, with _ownerTip_Img marking an owned suit.
                Assert.Contains("_uiListRoot\n    森林套装 image=森林套装-图标\n    星空套装 image=星空套装-图标\n    经典套装", list);
                Assert.Contains("_ownerTip_Img", list);
                // Unowned, the selection shows a 500 price and none of the ownership, confirm or
                // no-money panels until confirm is pressed.
                string locked = host.After("show " + Select);
                Assert.Contains("_money_Text text=\"500\"", locked);
                Assert.DoesNotContain("_ownerTip_Img", locked);
                Assert.DoesNotContain("_controlTip_Panel", locked);
                Assert.DoesNotContain("_noMoney_Panel", locked);
                Assert.Contains("_bg_Img image=草莓套装-背景", host.After("show Canvas/View_Main_SellGoods/View_SellGoods_Preview"));
                Assert.Contains("_confirm_Btn button=on", host.After("show " + Select + "/_controlTip_Panel"));
                Assert.Contains("_ownerTip_Img", host.After("show " + Select, 1));
                // Buying costs 500 (2000 to 1500); wearing the owned suit afterwards costs
                // nothing, so gold stays 1500.
                Assert.Contains("text=\"1500\"", host.After("show " + Money));
                string back = host.After("show " + Select, 2);
                Assert.Contains("_ownerTip_Img", back);
                Assert.DoesNotContain("_money_Text", back);
                Assert.Contains("image=草莓套装-背景", host.After("show " + Shop + "/_bg_Img"));
                Assert.Contains("text=\"1500\"", host.After("show " + Money, 1));

                // Relaunched straight after the purchase: left of the worn suit, 星空套装 costs 2000, more than is left.
                host.Run("click Canvas/View_MainMap/sellGoods_Btn",
                    "show " + Shop + "/_bg_Img",
                    "click " + Shop + "/_rehanli_Btn",
                    "show " + Dressing,
                    "click " + Dressing + "/_leftBtn",
                    "wait 1",
                    "click " + Select + "/_confirm_Btn",
                    "show " + Select,
                    "show " + Money);
                // The worn background and owned mark survive the relaunch. The list now prints
                // 星空套装 before the worn 草莓套装, so going left reaches it.
                Assert.Contains("image=草莓套装-背景", host.After("show " + Shop + "/_bg_Img"));
                string relaunched = host.After("show " + Dressing);
                Assert.Contains("星空套装-图标\n    草莓套装 image=草莓套装-图标\n    经典套装", relaunched);
                Assert.Contains("_ownerTip_Img", relaunched);
                string noMoney = host.After("show " + Select);
                // 2000 exceeds the 1500 held, so confirm opens _noMoney_Panel and gold is
                // unchanged.
                Assert.Contains("_money_Text text=\"2000\"", noMoney);
                Assert.Contains("_noMoney_Panel", noMoney);
                Assert.Contains("text=\"1500\"", host.After("show " + Money));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Fact]
        public void TheCollectionAndAchievementButtonsOpenTheirTips()
        {
            using (var host = new GameHost())
            {
                // Both tips are absent from the shop's dump before their buttons are pressed and
                // present after.
                host.Run("click Canvas/View_MainMap/sellGoods_Btn",
                    "show " + Shop,
                    "click " + Shop + "/_collec_Btn",
                    "click " + Shop + "/_achiev_Btn",
                    "show " + Shop);
                Assert.DoesNotContain("_collect_Panel", host.After("show " + Shop));
                Assert.DoesNotContain("_achiev_Panel", host.After("show " + Shop));
                Assert.Contains("_collect_Panel", host.After("show " + Shop, 1));
                Assert.Contains("_achiev_Panel", host.After("show " + Shop, 1));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Fact]
        public void TheShelfCountStopsAt99AndAnotherCandyOnAUsedBoxOpensTheBoxTip()
        {
            using (var host = new GameHost())
            {
                // A short first run writes the default tables; the next lines overwrite two of
                // them.
                host.Run("wait 0.1");
                // A later launch with 120 棉花糖 and 5 牛奶糖 owned in the warehouse.
                host.WriteSave("WarehouseData.csv", "Name,Quantity\n棉花糖,120\n牛奶糖,5");
                // The build's preset goods table, with 牛奶糖 changed from Known to Ownership so it
                // can be dragged like an owned candy.
                string filter = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Data", "GoodsFilterData.csv"), Encoding.UTF8);
                host.WriteSave("GoodsFilterData.csv", filter.Replace("牛奶糖,Known", "牛奶糖,Ownership"));

                var commands = ToShelf("棉花糖");
                // 100 adds with 120 owned stop at 99 and disable the button, leaving 120 - 99 = 21
                // in the warehouse.
                commands.AddRange(Repeat("click " + Setting + "/_add_Btn", 100));
                commands.Add("show " + Setting);
                commands.Add("click " + Setting + "/_confirm_Btn");
                commands.Add("show " + Boxes + "棉花糖/_boxUsed_Panel");
                // A different candy dropped on the filled box opens its _boxUsed_Panel tip, and
                // the setting panel stays closed.
                commands.Add("drag " + Goods + "牛奶糖 " + Boxes + "棉花糖");
                commands.Add("show " + Boxes + "棉花糖/_boxUsed_Panel");
                commands.Add("show " + Setting);
                host.Run(commands.ToArray());

                string set = host.After("show " + Setting);
                Assert.Contains("_number_Text text=\"99\"", set);
                Assert.Contains("_add_Btn button=off", set);
                Assert.Contains("棉花糖,21", host.SavedTable("WarehouseData"));
                Assert.Contains("is not active", host.After("show " + Boxes + "棉花糖/_boxUsed_Panel"));
                Assert.Contains("_boxUsed_Panel\n  _bg_Btn", host.After("show " + Boxes + "棉花糖/_boxUsed_Panel", 1));
                Assert.Contains("is not active", host.After("show " + Setting, 1));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }
    }
}

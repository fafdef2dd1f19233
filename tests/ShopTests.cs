/*
 * Drives the raw-materials shop and the three additive shops with scripted clicks, slides and
 * shows on a GameHost that has already passed the guide. The tests then check the captured
 * screens, the log and the saved tables. Each test runs its whole script in one Run call and reads
 * results only afterwards. An assertion picks a screen by the show command that produced it, and
 * where that show repeats, by an index for its later repeats.
 */
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        [Fact]
        public void RawMaterialsShopSellsTheUnlockedGoodsOfEachTabWhileTheMoneyLasts()
        {
            const string shop = "Canvas/View_Main_RawMaterials";
            const string goods = shop + "/View_RawMatShop_Goods";
            const string panel = goods + "/_buyGoods_Panel";
            // This show is repeated after each purchase, and the money asserts read those repeats
            // in order with indexes 0 to 3.
            const string money = "show Canvas/View_Attribute/_money_Text";
            using (var host = new GameHost())
            {
                // The script makes one purchase from the tab the goods view opens on, then three
                // from the dairy tab: one at slider 3 and two at slider 99, and the last of these
                // cannot be paid for.
                host.Run(GameHost.AfterGuide(
                    "click Canvas/View_MainMap/rawMaterialsShop_Btn",
                    "click " + shop + "/_boss_Btn",
                    "click " + shop + "/View_RawMatShop_Option/_buy_Btn",
                    "show " + goods,
                    "slide " + panel + "/_changeNum_Slider 3",
                    "click " + panel + "/_buy_Btn",
                    money,
                    "click " + goods + "/_dairyTag_Btn/_btn",
                    "show " + goods + "/_uiElemListRoot",
                    "click " + goods + "/_uiElemListRoot/_uiItemPre[1]/_click_Btn",
                    "slide " + panel + "/_changeNum_Slider 3",
                    "click " + panel + "/_buy_Btn",
                    money,
                    "slide " + panel + "/_changeNum_Slider 99",
                    "click " + panel + "/_buy_Btn",
                    money,
                    "slide " + panel + "/_changeNum_Slider 99",
                    "click " + panel + "/_buy_Btn",
                    money,
                    "click " + goods + "/_bg_Btn",
                    "show " + shop,
                    "click " + shop + "/back_Btn",
                    "show"));

                string sweet = host.After("show " + goods);
                Assert.Contains("_name_Text text=\"白砂糖\"", sweet);
                Assert.Contains("_totalPrice_Text text=\"10\"", sweet);
                // The search starts at the list root so that a match in the buy panel above the
                // list is not counted, and the first item must come before the second one in the
                // list.
                Assert.True(sweet.IndexOf("image=白砂糖", sweet.IndexOf("_uiElemListRoot")) < sweet.IndexOf("image=麦芽糖"));
                // An item that is still locked must not be listed at all.
                Assert.DoesNotContain("蜂蜜", sweet);
                // A fresh save starts with 2000 coins, as the first-launch test shows, so the
                // first purchase cost 30.
                Assert.Contains("text=\"1970\"", host.After(money));
                string dairy = host.After("show " + goods + "/_uiElemListRoot");
                Assert.Contains("image=牛奶", dairy);
                Assert.Contains("image=奶油", dairy);
                Assert.DoesNotContain("炼乳", dairy);
                Assert.DoesNotContain("白砂糖", dairy);
                // The dairy purchase at slider 3 takes 1970 down to 1925, a cost of 45.
                Assert.Contains("text=\"1925\"", host.After(money, 1));
                // The slider-99 purchase takes 1925 down to 440, a cost of 1485.
                Assert.Contains("text=\"440\"", host.After(money, 2));
                Assert.Contains("Not buy, no money.", host.Log);
                // The second slider-99 purchase logs the no-money message and leaves the balance
                // at 440.
                Assert.Contains("text=\"440\"", host.After(money, 3));
                // Clicking the goods view's background closes it, so the next shop screen no
                // longer contains it.
                Assert.DoesNotContain("View_RawMatShop_Goods", host.After("show " + shop));
                Assert.Contains("rawMaterialsShop_Btn", host.After("show"));
                Assert.DoesNotContain("View_Main_RawMaterials", host.After("show"));
                // The warehouse table holds the bought quantities per item, and the player table
                // holds the final balance.
                string saved = host.SavedTable("WarehouseData");
                Assert.Contains("白砂糖,5", saved);
                Assert.Contains("奶油,102", saved);
                Assert.Contains("440", host.SavedTable("PlayerData"));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Theory]
        [InlineData("fruitsShop_Btn", "FruitsShop", "草莓", "柠檬")]
        [InlineData("nutShop_Btn", "NutShop", "花生", "杏仁")]
        [InlineData("chemicalShop_Btn", "ChemicalShop", "香精", "色素")]
        public void AdditiveShopSellsItsUnlockedAdditives(string button, string name, string unlocked, string locked)
        {
            // All three shops share one naming scheme, so each path is built from the shop name in
            // the test data.
            string shop = "Canvas/View_Main_" + name;
            string option = shop + "/View_" + name + "_Option";
            string goods = shop + "/View_" + name + "_Goods";
            using (var host = new GameHost())
            {
                // The option panel is opened and closed by its background first, which shows that
                // closing works before the boss is clicked again to buy.
                host.Run(GameHost.AfterGuide(
                    "click Canvas/View_MainMap/" + button,
                    "click " + shop + "/_boss_Btn",
                    "click " + option + "/_bg_Btn",
                    "show " + shop,
                    "click " + shop + "/_boss_Btn",
                    "click " + option + "/_buy_Btn",
                    "show " + goods,
                    "slide " + goods + "/_buyGoods_Panel/_changeNum_Slider 3",
                    "click " + goods + "/_buyGoods_Panel/_buy_Btn",
                    "show Canvas/View_Attribute/_money_Text",
                    "click " + goods + "/back_Btn",
                    "click " + shop + "/back_Btn",
                    "show"));

                // The option panel must be gone after the background click.
                Assert.DoesNotContain("_Option", host.After("show " + shop));
                string list = host.After("show " + goods);
                Assert.Contains("_name_Text text=\"" + unlocked + "\"", list);
                Assert.Contains("_totalPrice_Text text=\"20\"", list);
                Assert.DoesNotContain(locked, list);
                // The purchase at slider 3 takes 2000 down to 1940, so it cost 60, while the list
                // shows a total price of 20 before the slide.
                Assert.Contains("text=\"1940\"", host.After("show Canvas/View_Attribute/_money_Text"));
                Assert.Contains(button, host.After("show"));
                Assert.Contains(unlocked + ",5", host.SavedTable("WarehouseData"));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }
    }
}

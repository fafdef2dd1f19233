/*
 * Buys stock from the colloid tab of the raw-materials shop, then walks the workshop warehouse's
 * candy, raw-material and additive tabs. It checks the listed items, the paging buttons and the
 * info panel of a clicked item. The purchase comes first in the same script because the
 * raw-material pages are checked for the bought stock. Count supplies the per-page item counts.
 */
using Xunit;

namespace Tests
{
    public class WarehouseTests
    {
        [Fact]
        public void WarehouseShowsEachTabsGoodsByPagesAndTheClickedItemsInfo()
        {
            const string shop = "Canvas/View_Main_RawMaterials";
            const string goods = shop + "/View_RawMatShop_Goods";
            const string ware = "Canvas/View_Workshop_WareHouse";
            using (var host = new GameHost())
            {
                host.Run(GameHost.AfterGuide(
                    "click Canvas/View_MainMap/rawMaterialsShop_Btn",
                    "click " + shop + "/_boss_Btn",
                    "click " + shop + "/View_RawMatShop_Option/_buy_Btn",
                    "click " + goods + "/_colloidTag_Btn/_btn",
                    "slide " + goods + "/_buyGoods_Panel/_changeNum_Slider 3",
                    "click " + goods + "/_buyGoods_Panel/_buy_Btn",
                    "click " + goods + "/back_Btn",
                    "click " + shop + "/back_Btn",
                    "click Canvas/View_MainMap/workshop_Btn",
                    "click Canvas/View_Main_Workshop/_wareHouse_Btn",
                    "show " + ware,
                    "click " + ware + "/_rawMats_Btn/_btn",
                    "show " + ware,
                    "click " + ware + "/_uiElemListRoot/_goodsItemPre[3]/_click_Btn",
                    "show " + ware + "/_matsUI_Panel",
                    "click " + ware + "/_right_Btn",
                    "show " + ware,
                    "click " + ware + "/_additive_Btn/_btn",
                    "show " + ware + "/_uiElemListRoot",
                    "click " + ware + "/back_Btn",
                    "show"));

                // The warehouse opens on the candy tab, which shows the candy panel's details and
                // keeps the raw-material panel hidden.
                string candy = host.After("show " + ware);
                Assert.Contains("_count_Text text=\"X10\"", candy);
                Assert.Contains("_name_Text text=\"棉花糖\"", candy);
                Assert.Contains("_price_Text text=\"20\"", candy);
                Assert.Contains("_classify_Text text=\"充气糖\"", candy);
                Assert.DoesNotContain("_matsUI_Panel", candy);

                // Four count labels fill the first page and one more item sits on the next. So the
                // right arrow is on and the left arrow is off at the start, and the candy panel is
                // hidden once the raw-material tab is open.
                string firstPage = host.After("show " + ware, 1);
                Assert.Equal(4, Count(firstPage, "_count_Text text=\"X"));
                Assert.Contains("_left_Btn button=off", firstPage);
                Assert.Contains("_right_Btn button=on", firstPage);
                Assert.DoesNotContain("_candyUI_Panel", firstPage);
                // The clicked fourth slot fills the raw-material panel with that item's name,
                // price and class.
                string info = host.After("show " + ware + "/_matsUI_Panel");
                Assert.Contains("_name_Text text=\"明胶\"", info);
                Assert.Contains("_price_Text text=\"10\"", info);
                Assert.Contains("_classify_Text text=\"胶体\"", info);
                // A newline plus a six-space indent ties the X5 count to the bought item's icon in
                // the same slot, which matches the 5 in the saved table.
                Assert.Contains("_count_Text text=\"X5\"\n      _icon_Img image=明胶", firstPage);

                // After one right click the second page holds the single remaining item, and the
                // arrows swap states.
                string secondPage = host.After("show " + ware, 2);
                Assert.Equal(1, Count(secondPage, "_count_Text text=\"X"));
                Assert.Contains("image=淀粉", secondPage);
                Assert.Contains("_left_Btn button=on", secondPage);
                Assert.Contains("_right_Btn button=off", secondPage);

                // Each additive shop's unlocked item shows in the additive tab even though this
                // script bought none.
                string additives = host.After("show " + ware + "/_uiElemListRoot");
                Assert.Contains("image=草莓", additives);
                Assert.Contains("image=花生", additives);
                Assert.Contains("image=香精", additives);
                Assert.Contains("_wareHouse_Btn", host.After("show"));
                Assert.Contains("明胶,5", host.SavedTable("WarehouseData"));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        /// <summary>
        /// Counts overlapping occurrences, since each search resumes one character after the last
        /// match, and returns 0 when word is absent.
        /// </summary>
        private static int Count(string text, string word)
        {
            int count = 0;
            for (int at = text.IndexOf(word); at >= 0; at = text.IndexOf(word, at + 1)) count++;
            return count;
        }
    }
}

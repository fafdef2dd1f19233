/*
 * Exercises the research screen's formula research, plant upgrade and candy empowerment, plus the
 * formula book, from a fresh save. Each test checks the offer's name, price and time, the gold
 * charged, and the rows written to the saved tables. OpenSelect gives the clicks from the map to
 * one tool, and Then appends a test's own commands. On an offer, one click on _research_Btn starts
 * it, a second shows it complete at once, and a third brings up the next offer.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class ResearchTests
    {
        private const string Research = "Canvas/View_Main_Research";
        private const string Formula = Research + "/View_Research_ResearchFormula/_reseLineUIElement";
        private const string Plant = Research + "/View_Research_UpgradePlant/_plantPreElement";
        private const string Book = "Canvas/View_Research_FormulaShow";

        /// <summary>
        /// The three clicks from the main map to one button under View_Research_Select; no guide
        /// paging precedes them.
        /// </summary>
        private static string[] OpenSelect(string button)
        {
            return new[] { "click Canvas/View_MainMap/research_Btn", "click " + Research + "/_scientist_Btn",
                "click " + Research + "/View_Research_Select/" + button };
        }

        /// <summary>
        /// Joins the opening clicks and the test's commands into one array, keeping their order.
        /// </summary>
        private static string[] Then(string[] first, params string[] more)
        {
            var all = new string[first.Length + more.Length];
            first.CopyTo(all, 0);
            more.CopyTo(all, first.Length);
            return all;
        }

        [Fact]
        public void ResearchOffersTheCheapestUnknownFormulaRunsFinishesAtOnceAndOffersTheNext()
        {
            using (var host = new GameHost())
            {
                // After 1.5 s of the offer's 5 s, 3.5 s remain, shown as 4s; the price is hidden
                // while it runs. Gold goes from 2000 to 1900 for the 100 price. The second click
                // shows Complete! well before 5 s, and the third shows the next formula at 150.
                host.Run(Then(OpenSelect("_reseForm_Btn"),
                    "show " + Formula,
                    "click " + Formula + "/_research_Btn",
                    "wait 1.5",
                    "show " + Formula,
                    "show Canvas/View_Attribute",
                    "click " + Formula + "/_research_Btn",
                    "show " + Formula,
                    "click " + Formula + "/_research_Btn",
                    "show " + Formula));
                string offer = host.After("show " + Formula);
                Assert.Contains("_name_Text text=\"草莓软糖\"", offer);
                Assert.Contains("_price_Text text=\"X100\"", offer);
                Assert.Contains("_time_Text text=\"所需时间： 5s\"", offer);
                Assert.Contains("_overview_Text text=\"酸甜可口的草莓软糖\"", offer);
                string running = host.After("show " + Formula, 1);
                Assert.Contains("_time_Text text=\"剩余时间： 4s\"", running);
                Assert.DoesNotContain("_price_Text", running);
                Assert.Contains("_money_Text text=\"1900\"", host.After("show Canvas/View_Attribute"));
                Assert.Contains("_time_Text text=\"Complete!\"", host.After("show " + Formula, 2));
                string next = host.After("show " + Formula, 3);
                Assert.Contains("_name_Text text=\"花生硬糖\"", next);
                Assert.Contains("_price_Text text=\"X150\"", next);
                // Finishing marks the formula as owned in GoodsFilterData.
                Assert.Contains("草莓软糖,Ownership", host.SavedTable("GoodsFilterData"));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Fact]
        public void ARunningResearchSurvivesQuitAndRelaunch()
        {
            using (var host = new GameHost())
            {
                // Quitting right after the start leaves the running formula in WorkLineData. The
                // relaunch must show it still running and charge nothing more, so gold stays at
                // 1900.
                host.Run(Then(OpenSelect("_reseForm_Btn"), "click " + Formula + "/_research_Btn"));
                Assert.Contains("草莓软糖,1,None,0,", host.SavedTable("WorkLineData"));

                host.Run(Then(OpenSelect("_reseForm_Btn"),
                    "show " + Formula,
                    "show Canvas/View_Attribute",
                    "click " + Formula + "/_research_Btn",
                    "click " + Formula + "/_research_Btn"));
                string running = host.After("show " + Formula);
                Assert.Contains("_name_Text text=\"草莓软糖\"", running);
                Assert.Contains("剩余时间", running);
                Assert.DoesNotContain("_price_Text", running);
                Assert.Contains("_money_Text text=\"1900\"", host.After("show Canvas/View_Attribute"));
                Assert.Contains("草莓软糖,Ownership", host.SavedTable("GoodsFilterData"));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Fact]
        public void WithTooLittleMoneyNeitherResearchNorUpgradeStarts()
        {
            using (var host = new GameHost())
            {
                // An empty run only writes the saves. The player row's gold, the field right after
                // ID, is then cut from 2000 to 50, below both the 100 research and the 300 upgrade
                // price.
                host.Run();
                host.WriteSave("PlayerData.csv", host.SavedTable("PlayerData").Replace("\nID,2000,", "\nID,50,"));

                host.Run(Then(OpenSelect("_reseForm_Btn"), "click " + Formula + "/_research_Btn", "show " + Formula,
                    "click " + Research + "/_scientist_Btn", "click " + Research + "/View_Research_Select/_woshopLevup_Btn",
                    "click " + Plant + "/_research_Btn", "show " + Plant));
                Assert.Contains("_price_Text text=\"X100\"", host.After("show " + Formula));
                Assert.Contains("_price_Text text=\"X300\"", host.After("show " + Plant));
                // Splitting on the message gives one more piece than it has occurrences, so both
                // refused attempts must log it.
                Assert.Equal(2, host.Log.Split("你没钱可研究了！").Length - 1);
                Assert.Contains("\nID,50,", host.SavedTable("PlayerData"));
                // No WorkLineData file at all shows neither attempt began.
                Assert.False(File.Exists(Path.Combine(host.SaveDir, "WorkLineData.csv")));
            }
        }

        [Fact]
        public void EmpowerListsTheKnownFormulasAndMakesTheChosenCandyOwned()
        {
            using (var host = new GameHost())
            {
                string empower = Research + "/View_Research_EmpowerCandy";
                // The single listed candy, 牛奶糖 at 30, is empowered. Afterwards the list has no
                // names left and the candy is owned.
                host.Run(Then(OpenSelect("_empoCandy_Btn"),
                    "show " + empower + "/_uiElemlist_Root",
                    "click " + empower + "/_uiElemlist_Root/_empowerPre/_empower_Btn",
                    "show " + empower + "/_uiElemlist_Root"));
                string list = host.After("show " + empower + "/_uiElemlist_Root");
                Assert.Contains("_name_Text text=\"牛奶糖\"", list);
                Assert.Contains("_price_Text text=\"X30\"", list);
                Assert.DoesNotContain("_name_Text", host.After("show " + empower + "/_uiElemlist_Root", 1));
                Assert.Contains("牛奶糖,Ownership", host.SavedTable("GoodsFilterData"));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Fact]
        public void PlantUpgradeRunsLikeResearchAndRaisesTheGrade()
        {
            using (var host = new GameHost())
            {
                // The same three clicks as research: start at 300 (2000 to 1700), complete, then
                // the next grade offered at 600.
                host.Run(Then(OpenSelect("_woshopLevup_Btn"),
                    "show " + Plant,
                    "click " + Plant + "/_research_Btn",
                    "show Canvas/View_Attribute",
                    "click " + Plant + "/_research_Btn",
                    "show " + Plant,
                    "click " + Plant + "/_research_Btn",
                    "show " + Plant));
                string offer = host.After("show " + Plant);
                Assert.Contains("_name_Text text=\"中级糖果厂\"", offer);
                Assert.Contains("_price_Text text=\"X300\"", offer);
                Assert.Contains("_time_Text text=\"所需时间： 5s\"", offer);
                Assert.Contains("_overview_Text text=\"升级后拥有2条生产线\"", offer);
                Assert.Contains("_money_Text text=\"1700\"", host.After("show Canvas/View_Attribute"));
                Assert.Contains("_time_Text text=\"Complete!\"", host.After("show " + Plant, 1));
                string next = host.After("show " + Plant, 2);
                Assert.Contains("_name_Text text=\"高级糖果厂\"", next);
                Assert.Contains("_price_Text text=\"X600\"", next);
                Assert.Contains("_overview_Text text=\"升级后拥有3条生产线\"", next);
                // ProductGrade is found by header name; one finished upgrade leaves it at 2.
                string[] player = host.SavedTable("PlayerData").Split('\n');
                Assert.Equal("2", player[1].Split(',')[System.Array.IndexOf(player[0].Split(','), "ProductGrade")]);
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Fact]
        public void FormulaBookShowsEachTypesOwnedFormulasAndTheirRecipe()
        {
            using (var host = new GameHost())
            {
                // 牛奶糖 is empowered first so the toffee tab lists an owned formula. The book is
                // read on opening, after choosing that candy, and after switching to the hard tab.
                host.Run(Then(OpenSelect("_empoCandy_Btn"),
                    "click " + Research + "/View_Research_EmpowerCandy/_uiElemlist_Root/_empowerPre/_empower_Btn",
                    "click " + Research + "/_formula_Btn",
                    "show " + Book + "/_info_Panel",
                    "click " + Book + "/_ToffeeTag_Btn/_btn",
                    "click " + Book + "/_uiElemListRoot/_goodsItemPre/_click_Btn",
                    "show " + Book,
                    "click " + Book + "/_HardTag_Btn/_btn",
                    "show " + Book));
                // Before any choice the info panel already shows 棉花糖.
                Assert.Contains("_name_Text text=\"棉花糖\"", host.After("show " + Book + "/_info_Panel"));
                string toffee = host.After("show " + Book);
                Assert.Contains("_icon_Img image=牛奶糖", toffee);
                Assert.Contains("_name_Text text=\"牛奶糖\"", toffee);
                Assert.Contains("_type_Text text=\"奶糖\"", toffee);
                Assert.Contains("_overview_Text text=\"奶香浓郁的经典牛奶糖\"", toffee);
                // Each of the six ingredient slots must show its ingredient's image.
                foreach (string part in new[] { "_sweet_Img image=白砂糖", "_dairy_Img image=奶油", "_colloid_Img image=淀粉",
                    "_fruits_Img image=草莓", "_nut_Img image=花生", "_chemical_Img image=香精" })
                {
                    Assert.Contains(part, toffee);
                }
                // Switching tabs hides the info panel again.
                Assert.DoesNotContain("_info_Panel", host.After("show " + Book, 1));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }
    }
}

/*
 * Tests the top bar's level-up, silver-to-coin exchange, offline revenue, upgrades,
 * coins-for-an-ad and red-packet features. Each test seeds a save, runs scripted commands, and
 * then reads the screens and the saved player row. Seeded writes the prefs and a single player row
 * before any run, so the launch is not a first game and the chosen columns start from the chosen
 * values. Saved reads one column back afterwards. Waits of 0.5 s follow ad clicks, and longer
 * waits let timers fire before a show.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class TopBarTests
    {
        private const string Bar = "Canvas/View_Attribute";

        /// <summary>Leaves the save an earlier run would have: the game launched once, the player's row with these values.</summary>
        private static GameHost Seeded(params (string column, object value)[] values)
        {
            var host = new GameHost();
            // Both prefs keys are present, so the launch takes the normal-game path rather than
            // the first-game guide.
            host.WriteSave("PlayerPrefs.txt", "CheckCode_FirstGame\t1\nCheckCode_Version\t1.0\n");
            // The default table from the test output folder is the starting point, so unseeded
            // columns keep their defaults. Only the header and the first data row are written
            // back.
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Data", "PlayerData.csv"), Encoding.UTF8);
            string[] columns = lines[0].Split(',');
            string[] row = lines[1].Split(',');
            // Each column name must match a header exactly, since Array.IndexOf gives -1 for an
            // unknown name and the write then throws IndexOutOfRangeException. Values go through
            // ToString, so times are passed as DateTime.ToBinary longs.
            foreach (var (column, value) in values) row[Array.IndexOf(columns, column)] = value.ToString();
            host.WriteSave("PlayerData.csv", lines[0] + "\n" + string.Join(",", row) + "\n");
            return host;
        }

        /// <summary>One column of the player's saved row.</summary>
        private static string Saved(GameHost host, string column)
        {
            string[] lines = host.SavedTable("PlayerData").Split('\n');
            return lines[1].Split(',')[Array.IndexOf(lines[0].Split(','), column)];
        }

        [Fact]
        public void LevelUpRisesAtOnceFromLevelOneThenAfterAnAdAndDoesNothingBelowTheCost()
        {
            // The first click raises level 1 to 2 at once. The second click needs the ad wait and
            // raises the level to 3. The third click falls short of the next cost, so the panel
            // shows the condition text and the shortfall, and the saved level stays 3.
            using (var host = Seeded(("Level", 1), ("MoneyCount", 80)))
            {
                string panel = Bar + "/Level_Panel";
                host.Run("show " + Bar,
                    "send " + panel + "/MainLevel OnNoShow",
                    "click " + panel + "/MainLevel/but",
                    "show " + Bar + "/_Level_Text",
                    "click " + panel + "/MainLevel/but",
                    "wait 0.5",
                    "click " + panel + "/MainLevel/but",
                    "wait 0.5",
                    "show " + panel);
                Assert.DoesNotContain("Level_Panel", host.After("show " + Bar));
                Assert.Contains("_Level_Text text=\"2\"", host.After("show " + Bar + "/_Level_Text"));
                string after = host.After("show " + panel);
                Assert.Contains("info text=\"恭喜您升级成功，当前等级是3\"", after);
                Assert.Contains("showInfo text=\"还未到达升级条件", after);
                Assert.Contains("need_Text text=\"还差190金币\"", after);
                Assert.Equal("3", Saved(host, "Level"));
            }
        }

        [Fact]
        public void ExchangeTurnsSilverIntoCoinsBySliderAndShowsNoMoneyWhenSilverIsShort()
        {
            using (var host = Seeded(("Money", 2000), ("Level", 2), ("YinMoney", 100)))
            {
                string exchange = Bar + "/Exchange_Panel/SDMoneyControl";
                // The first exchange, at slider 3, turns 60 silver into 3 coins: 100 becomes 40
                // and 2000 becomes 2003. The two later clicks at slider 2 end with the no-money
                // plane shown.
                host.Run("send " + exchange + " OnShow",
                    "slide " + exchange + "/Slider 3",
                    "click " + exchange + "/go",
                    "show " + Bar,
                    "slide " + exchange + "/Slider 2",
                    "click " + exchange + "/go",
                    "click " + exchange + "/go",
                    "show " + exchange);
                string bar = host.After("show " + Bar);
                Assert.Contains("_money_Text text=\"2003\"", bar);
                Assert.Contains("YinMoney_Text text=\"40\"", bar);
                Assert.DoesNotContain("NoMoneyplane", bar);
                string after = host.After("show " + exchange);
                Assert.Contains("NoMoneyplane", after);
                // Multiline makes ^ and $ match per line, so this checks that exactly one line of
                // the view is a bare ani node.
                Assert.Single(Regex.Matches(after, "^ *ani$", RegexOptions.Multiline));
            }
        }

        [Fact]
        public void OfflineRevenueShowsTheTimeAwayAndX2PaysDoubleAsSilver()
        {
            // Offline pay works out to 100 silver per hour, rounded down: 150 minutes gives X250,
            // and the 125-minute case below gives X208.
            long quit = DateTime.Now.AddMinutes(-150).ToBinary();
            using (var host = Seeded(("YinMoney", 100), ("Off_LineTime", quit)))
            {
                string offline = Bar + "/OfflineRevenue";
                host.Run("show " + offline, "click " + offline + "/ShowOff/butX2", "show " + Bar);
                string panel = host.After("show " + offline);
                Assert.Contains("RealTime text=\"02小时30分0", panel);
                Assert.Contains("showText text=\"X250\"", panel);
                string bar = host.After("show " + Bar);
                // X2 pays 2 × 250 onto the seeded 100, giving 600, and the panel is gone from the
                // bar afterwards.
                Assert.Contains("YinMoney_Text text=\"600\"", bar);
                Assert.DoesNotContain("ShowOff", bar);
            }
            // Hours away with few minutes past the hour still bring the panel up.
            using (var host = Seeded(("Off_LineTime", DateTime.Now.AddMinutes(-125).ToBinary())))
            {
                host.Run("show " + Bar + "/OfflineRevenue");
                Assert.Contains("showText text=\"X208\"", host.After("show " + Bar + "/OfflineRevenue"));
            }
        }

        [Fact]
        public void OfflineRevenueX5PaysFiveTimesAsSilverAfterAnAd()
        {
            using (var host = Seeded(("YinMoney", 100), ("Off_LineTime", DateTime.Now.AddMinutes(-150).ToBinary())))
            {
                host.Run("click " + Bar + "/OfflineRevenue/ShowOff/butX5", "wait 0.5", "show " + Bar + "/YinMoney_Text");
                // After the ad, X5 pays 5 × 250 onto 100, giving 1350.
                Assert.Contains("YinMoney_Text text=\"1350\"", host.After("show " + Bar + "/YinMoney_Text"));
            }
        }

        [Fact]
        public void AFirstLaunchShowsNoOfflinePanelAndItsQuitTimeIsSaved()
        {
            using (var host = new GameHost())
            {
                host.Run("show " + Bar + "/OfflineRevenue");
                Assert.DoesNotContain("ShowOff", host.After("show " + Bar + "/OfflineRevenue"));
                // A first launch still stores a quit time, so the field is no longer the default
                // 0.
                Assert.NotEqual("0", Saved(host, "Off_LineTime"));
            }
        }

        [Fact]
        public void UpgradeTakesItsCostAndRaisesItsLevelOrShowsNoMoney()
        {
            using (var host = Seeded(("Money", 15), ("ProfitLevel", 1), ("SpeedLevel", 2), ("CustomeerLevel", 1)))
            {
                string upgrades = Bar + "/Upgrade_Panel";
                host.Run("click " + upgrades + "/Profit", "click " + upgrades + "/Speed", "show " + Bar);
                string bar = host.After("show " + Bar);
                Assert.Contains("_money_Text text=\"5\"", bar);
                // Removing \r makes line ends compare the same everywhere, and the six-space
                // indent ties each text to its button. Profit at level 1 cost 10, taking 15 down
                // to 5, and now shows 40. Speed at level 2 shows 40 and NoMoney because 5 is not
                // enough. Customer at level 1 still shows 10.
                Assert.Contains("Profit button=on\n      text text=\"40\"", bar.Replace("\r", ""));
                Assert.Contains("Speed button=on\n      NoMoney\n      text text=\"40\"", bar.Replace("\r", ""));
                Assert.Contains("Customer button=on\n      text text=\"10\"", bar.Replace("\r", ""));
            }
        }

        [Fact]
        public void CoinsForAnAdAddFiveHundredTimesLevelAfterTheAd()
        {
            using (var host = Seeded(("Money", 5), ("Level", 3), ("MoneyCount", 0)))
            {
                host.Run("send " + Bar + " Show_Plane",
                    "send " + Bar + " AddMoneys",
                    "wait 0.5",
                    "show " + Bar + "/down",
                    "show " + Bar + "/_money_Text");
                Assert.DoesNotContain("ani", host.After("show " + Bar + "/down"));
                // Coins for an ad add 500 × level 3 = 1500 to the seeded 5, and that amount is
                // saved in MoneyCount.
                Assert.Contains("_money_Text text=\"1505\"", host.After("show " + Bar + "/_money_Text"));
                Assert.Equal("1500", Saved(host, "MoneyCount"));
            }
        }

        [Fact]
        public void TheRedPacketTickerAndRunnersWorkOnTheirOwn()
        {
            // At profit level 250 the bar fills every 2 s (fill = seconds / 500 x level); the runner's clip then pays 10 to 19 silver.
            using (var host = Seeded(("YinMoney", 100), ("ProfitLevel", 250)))
            {
                host.Run("show " + Bar + "/HongBao_Ticker",
                    "wait 1",
                    "show " + Bar + "/YinMoney_Text",
                    "wait 2",
                    "show " + Bar + "/YinMoney_Text",
                    "wait 2",
                    "show " + Bar + "/HongBao_Ticker",
                    "show " + Bar + "/YinMoney_Text");
                // The ticker's screen differs between the 1 s show and the 5 s show.
                Assert.NotEqual(host.After("show " + Bar + "/HongBao_Ticker"), host.After("show " + Bar + "/HongBao_Ticker", 1));
                Assert.Contains("YinMoney_Text text=\"100\"", host.After("show " + Bar + "/YinMoney_Text"));
                Assert.Matches("YinMoney_Text text=\"11[0-9]\"", host.After("show " + Bar + "/YinMoney_Text", 1));
                // Two payouts of 10 to 19 by 5 s give a total between 120 and 138.
                Assert.Matches("YinMoney_Text text=\"1(2[0-9]|3[0-8])\"", host.After("show " + Bar + "/YinMoney_Text", 2));
            }
        }

        [Fact]
        public void TheRedPacketComesThreeSecondsAfterTheGuideAndCustomersByLevel()
        {
            using (var host = new GameHost())
            {
                string map = "Canvas/View_MainMap/UpDateControl";
                // The red packet is absent right after the guide, present after 3.5 s, and gone
                // once it is clicked.
                host.Run(GameHost.AfterGuide("show " + map, "wait 3.5", "show " + map, "click " + map + "/hongbao", "show " + map));
                Assert.DoesNotContain("hongbao", host.After("show " + map));
                Assert.Contains("hongbao", host.After("show " + map, 1));
                Assert.DoesNotContain("hongbao", host.After("show " + map, 2));
            }
            using (var host = Seeded(("CustomeerLevel", 10)))
            {
                host.Run("wait 2.5", "show Canvas/View_MainMap/UpDateControl/ObjectRoot");
                string customers = host.After("show Canvas/View_MainMap/UpDateControl/ObjectRoot");
                // At customer level 10, Customer3 is present after 2.5 s but Customer4 is not.
                Assert.Contains("Customer3", customers);
                Assert.DoesNotContain("Customer4", customers);
            }
        }
    }
}

/*
 * Drives the built game through GameHost with scripted clicks, waits and shows, then reads each
 * command's printed tree with After and checks the side panels' text, button states and active
 * flags. Some tests page past the first-launch guide with AfterGuide and others send commands at
 * once. The leaderboard test edits the saved PlayerData table between runs and relaunches to see
 * what persists. Amount, Pages and Rows turn printed trees into a win, the visible pages, or names
 * with gold. Most tests also require a log free of exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>The panels the main map's buttons open: red packets, wheel, girls, real-name check, agreement, leaderboard, settings.</summary>
    public class MapPanelsTests
    {
        /// <summary>
        /// Every panel path is built on this root; a board opened a second time is addressed with
        /// an index suffix on Board.
        /// </summary>
        private const string Map = "Canvas/View_MainMap";
        private const string Board = Map + "/UI_Leaderboard";

        [Fact]
        public void RedPacketClaimAddsSixtySixThenPacketsShowAmountAndBalanceTheSecondAfterAnAd()
        {
            using (var host = new GameHost())
            {
                // hongbao_Panel is shown once before the claim and once after it.
                // RunHongbao_Panel/but is pressed twice, and the log must show one rewarded video,
                // so only the second press is tied to an ad.
                host.Run(GameHost.AfterGuide(
                    "click " + Map + "/hongbao_Btn", "wait 0.1",
                    "show " + Map + "/hongbao_Panel",
                    "click " + Map + "/hongbao_Panel/Claim/Claim_Btn", "wait 0.1",
                    "show " + Map + "/hongbao_Panel",
                    "show " + Map + "/hongbao_Btn",
                    "click " + Map + "/RunHongbao_Btn", "wait 0.1",
                    "click " + Map + "/RunHongbao_Panel/but",
                    "show " + Map + "/DownHongBao_Panel",
                    "click " + Map + "/RunHongbao_Btn", "wait 0.1",
                    "click " + Map + "/RunHongbao_Panel/but", "wait 0.2",
                    "show " + Map + "/DownHongBao_Panel"));
                // Before the claim the panel still offers Claim_Btn. After it the button is gone
                // and both the panel balance and the map button's label read 66.
                Assert.Contains("Claim_Btn", host.After("show " + Map + "/hongbao_Panel"));
                string balance = host.After("show " + Map + "/hongbao_Panel", 1);
                Assert.DoesNotContain("Claim_Btn", balance);
                Assert.Contains("Balance_Text text=\"66\"", balance);
                Assert.Contains("text text=\"66\"", host.After("show " + Map + "/hongbao_Btn"));

                // Each falling packet's win is parsed from its message, and the balance must be 66
                // plus every win so far. For example, wins of 3 and 5 give 69 after the first
                // packet and 74 after the second.
                int first = Amount(host.After("show " + Map + "/DownHongBao_Panel"));
                Assert.Contains("目前余额" + (66 + first) + "元", host.After("show " + Map + "/DownHongBao_Panel"));
                int second = Amount(host.After("show " + Map + "/DownHongBao_Panel", 1));
                Assert.Contains("目前余额" + (66 + first + second) + "元", host.After("show " + Map + "/DownHongBao_Panel", 1));
                Assert.Single(Regex.Matches(host.Log, "rewarded video shown"));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        /// <summary>
        /// Takes the integer between 恭喜您获得红包 and 元. With no match Groups[1] is empty and int.Parse
        /// throws, so the test fails instead of reading a zero.
        /// </summary>
        private static int Amount(string shown)
        {
            return int.Parse(Regex.Match(shown, "恭喜您获得红包(\\d+)元").Groups[1].Value);
        }

        [Fact]
        public void WheelSpinsFreeOnceAfterTheGuideAndPaysItsRewardThenSpinsAfterAnAd()
        {
            using (var host = new GameHost())
            {
                // The first click on Mf is the free spin, and wait 9 gives it time to stop and pay
                // before the wheel and bar are read. The last click on Mf starts the second spin,
                // the one behind the ad.
                host.Run(GameHost.AfterGuide(
                    "click " + Map + "/zhuanpan_But", "wait 0.1",
                    "show " + Map + "/ZhuanPan_Panel/Mf",
                    "click " + Map + "/ZhuanPan_Panel/Mf", "wait 9",
                    "show " + Map + "/ZhuanPan_Panel",
                    "show Canvas/View_Attribute",
                    "click " + Map + "/ZhuanPan_Panel/Mf", "wait 0.3"));
                Assert.Contains("text=\"免费\"", host.After("show " + Map + "/ZhuanPan_Panel/Mf"));
                string wheel = host.After("show " + Map + "/ZhuanPan_Panel");
                Assert.Contains("text=\"看广告免费\"", wheel);
                // AwardText is either 谢谢惠顾, which pays nothing, or a number that may land on
                // either currency. An award of 50 passes with gold 2050 or YinMoney 150.
                string award = Regex.Match(wheel, "AwardText text=\"([^\"]*)\"").Groups[1].Value;
                string bar = host.After("show Canvas/View_Attribute");
                if (award == "谢谢惠顾")
                {
                    Assert.Contains("_money_Text text=\"2000\"", bar);
                    Assert.Contains("YinMoney_Text text=\"100\"", bar);
                }
                else
                {
                    int reward = int.Parse(award);
                    Assert.True(bar.Contains("_money_Text text=\"" + (2000 + reward) + "\"") || bar.Contains("YinMoney_Text text=\"" + (100 + reward) + "\""), bar);
                }
                // Each spin logs its segment and angle as it starts; the second came after the ad.
                Assert.Equal(2, Regex.Matches(host.Log, "Error: \\d   ").Count);
                Assert.Single(Regex.Matches(host.Log, "rewarded video shown"));
            }
        }

        [Fact]
        public void EachGirlButtonCountsOneMoreAdTowardItsUnlock()
        {
            using (var host = new GameHost())
            {
                // No guide paging. Each click on Button[2] counts one watched ad toward that
                // girl's unlock at 24, and the info text is read before any click and after each
                // one.
                host.Run("click " + Map + "/Girl_Btn", "wait 0.1",
                    "show " + Map + "/Girl_Panel/girlInfo",
                    "click " + Map + "/Girl_Panel/girl/Button[2]", "wait 0.2",
                    "show " + Map + "/Girl_Panel/girlInfo",
                    "click " + Map + "/Girl_Panel/girl/Button[2]", "wait 0.2",
                    "show " + Map + "/Girl_Panel/girlInfo");
                Assert.Contains("累计观看任意广告0/24次解锁", host.After("show " + Map + "/Girl_Panel/girlInfo"));
                Assert.Contains("累计观看任意广告1/24次解锁", host.After("show " + Map + "/Girl_Panel/girlInfo", 1));
                Assert.Contains("累计观看任意广告2/24次解锁", host.After("show " + Map + "/Girl_Panel/girlInfo", 2));
                // The count of 2 is also written to the saved PlayerData row, among zeros for the
                // other girls.
                Assert.Contains(",0,0,2,0,0,0,", host.SavedTable("PlayerData"));
            }
        }

        [Fact]
        public void RealNameCheckPassesAValidIdWithAChineseNameAndFailsAWrongCheckDigitOrALatinOrEmptyName()
        {
            string panel = Map + "/RealNameAuthentication_Panel";
            using (var host = new GameHost())
            {
                // A type command replaces only the field it names, so the other field keeps its
                // last value. The four attempts are: a valid pair; the same id with only its last
                // digit changed; the valid id with a Latin name; and the valid id with the name
                // cleared by a type with no text.
                host.Run("click " + Map + "/Real_name_authentication_Btn", "wait 0.1",
                    "type " + panel + "/Names 张三", "type " + panel + "/Ids 110101199003071233",
                    "click " + panel + "/but", "show " + panel + "/Yes_plane",
                    "type " + panel + "/Ids 110101199003071234",
                    "click " + panel + "/but", "show " + panel + "/Yes_plane",
                    "type " + panel + "/Ids 110101199003071233", "type " + panel + "/Names Zhang San",
                    "click " + panel + "/but", "show " + panel + "/Yes_plane",
                    "type " + panel + "/Names",
                    "click " + panel + "/but", "show " + panel + "/Yes_plane");
                // Only the first attempt passes, and each later one differs from a passing pair in
                // a single field.
                Assert.Contains("yesInfo text=\"认证成功\"", host.After("show " + panel + "/Yes_plane"));
                Assert.Contains("认证失败", host.After("show " + panel + "/Yes_plane", 1));
                Assert.Contains("认证失败", host.After("show " + panel + "/Yes_plane", 2));
                Assert.Contains("认证失败", host.After("show " + panel + "/Yes_plane", 3));
            }
        }

        [Fact]
        public void AgreementOpensOverEverythingShowsOnePageAtATimeAndEachCloseButtonClosesIt()
        {
            const string agreement = "Canvas/UserAgreement_Panel";
            using (var host = new GameHost())
            {
                // Opened from Privacy_policyBtn, paged with Btn2, Btn3 and Btn1, then closed with
                // YBtn. It is reopened three times from yszcBtn and closed by NBtn, Back and
                // ShowImg in turn. Each reopening takes a higher index because the closed panels
                // stay in the tree under the same name.
                host.Run("click " + Map + "/Privacy_policyBtn", "wait 0.1", "show",
                    "click " + agreement + "/Btn2", "show " + agreement + "/Content",
                    "click " + agreement + "/Btn3", "show " + agreement + "/Content",
                    "click " + agreement + "/Btn1", "show " + agreement + "/Content",
                    "click " + agreement + "/YBtn", "show " + agreement,
                    "click " + Map + "/yszcBtn", "wait 0.1", "click " + agreement + "[1]/NBtn", "show " + agreement + "[1]",
                    "click " + Map + "/yszcBtn", "wait 0.1", "click " + agreement + "[2]/Back", "show " + agreement + "[2]",
                    "click " + Map + "/yszcBtn", "wait 0.1", "click " + agreement + "[3]/ShowImg", "show " + agreement + "[3]");
                // Keeps only lines indented exactly two spaces, the top level of the full show.
                // The agreement being the last of them is what opening over everything means here.
                string[] top = host.After("show").Split('\n').Where(l => Regex.IsMatch(l, "^  \\S")).ToArray();
                Assert.StartsWith("  UserAgreement_Panel", top.Last());
                Assert.Equal(new[] { "Text2" }, Pages(host.After("show " + agreement + "/Content")));
                Assert.Equal(new[] { "Text3" }, Pages(host.After("show " + agreement + "/Content", 1)));
                Assert.Equal(new[] { "Text1" }, Pages(host.After("show " + agreement + "/Content", 2)));
                // Each of the four close buttons deactivates the panel it was pressed on.
                Assert.Contains("is not active", host.After("show " + agreement));
                Assert.Contains("is not active", host.After("show " + agreement + "[1]"));
                Assert.Contains("is not active", host.After("show " + agreement + "[2]"));
                Assert.Contains("is not active", host.After("show " + agreement + "[3]"));
            }
        }

        private static string[] Pages(string content)
        {
            // With Multiline, ^ anchors at every line, so this collects each Text page printed at
            // two-space indent under Content.
            return Regex.Matches(content, "^  (Text\\d)", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void LeaderboardRanksFortyRivalsAndThePlayerByGoldKeepsThemAndAChallengedRivalStaysBought()
        {
            string rows = Board + "/Scroll/Viewport/GeneratePos";
            using (var host = new GameHost())
            {
                host.Run(GameHost.AfterGuide("click " + Map + "/ranking_Btn", "wait 0.1", "show " + rows, "show " + Board + "/PlayerInformtion/Rank",
                    "click " + Map + "/ranking_Btn", "wait 0.1", "show " + Board + "[1]/Scroll/Viewport/GeneratePos"));
                // Forty rivals plus 我, who has 0 gold on a fresh save and so sorts last. The gold
                // column must never rise down the list.
                List<(string, int)> board = Rows(host.After("show " + rows));
                Assert.Equal(41, board.Count);
                Assert.Equal(("我", 0), board.Last());
                Assert.Equal(board.Select(r => r.Item2).OrderByDescending(g => g), board.Select(r => r.Item2));
                Assert.Contains("排名:41", host.After("show " + Board + "/PlayerInformtion/Rank"));
                Assert.DoesNotContain("button=on", host.After("show " + rows));
                // The second opening prints the same names, gold and order, so rivals are not
                // drawn again per opening.
                Assert.Equal(board, Rows(host.After("show " + Board + "[1]/Scroll/Viewport/GeneratePos")));

                // The player earns 10000 gold: richer than every rival (10 to 9999).
                string[] lines = host.SavedTable("PlayerData").Split('\n');
                // lines[0] is the header and lines[1] the player row. MoneyCount is found by name,
                // so the edit does not depend on column order.
                string[] row = lines[1].Split(',');
                row[lines[0].Split(',').ToList().IndexOf("MoneyCount")] = "10000";
                lines[1] = string.Join(",", row);
                host.WriteSave("PlayerData.csv", string.Join("\n", lines));

                // With the player now first, GenerateObj[1] is the next row, so the rival
                // challenged is the richest one, board[0].
                host.Run("click " + Map + "/ranking_Btn", "wait 0.1", "show " + Board + "/PlayerInformtion/Rank",
                    "click " + rows + "/GenerateObj[1]/Btn_Challenge", "wait 0.1", "show " + rows + "/GenerateObj[1]");
                Assert.Contains("排名:1", host.After("show " + Board + "/PlayerInformtion/Rank"));
                string bought = host.After("show " + rows + "/GenerateObj[1]");
                Assert.Contains("Btn_Challenge button=off", bought);
                Assert.Contains("text=\"已收购\"", bought);
                string name = Regex.Match(bought, "text_Name text=\"([^\"]*)\"").Groups[1].Value;
                Assert.Equal(board[0].Item1, name);

                // A third launch: setting 我 aside, the rivals keep names, gold and order. Only the
                // challenged rival carries 已收购.
                host.Run("click " + Map + "/ranking_Btn", "wait 0.1", "show " + rows);
                List<(string, int)> again = Rows(host.After("show " + rows));
                Assert.Equal(board.Where(r => r.Item1 != "我"), again.Where(r => r.Item1 != "我"));
                string[] shown = host.After("show " + rows).Split(new[] { "\n    GenerateObj" }, System.StringSplitOptions.None);
                Assert.Contains("已收购", shown.Single(r => r.Contains("text_Name text=\"" + name + "\"")));
                Assert.Single(shown, r => r.Contains("已收购"));

                // The player's gold equals a rival's: both keep their own row.
                row[lines[0].Split(',').ToList().IndexOf("MoneyCount")] = board[5].Item2.ToString();
                // row and lines still hold the first run's table; only MoneyCount changes, now to
                // board[5]'s gold.
                lines[1] = string.Join(",", row);
                host.WriteSave("PlayerData.csv", string.Join("\n", lines));
                host.Run("click " + Map + "/ranking_Btn", "wait 0.1", "show " + rows);
                List<(string, int)> tied = Rows(host.After("show " + rows));
                // Order among equal gold is not fixed, so both lists are sorted before comparing.
                // The expected list has all forty rivals plus 我 at the tied amount, so neither row
                // displaced the other.
                Assert.Equal(board.Where(r => r.Item1 != "我").Append(("我", board[5].Item2)).OrderBy(r => r), tied.OrderBy(r => r));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        private static List<(string, int)> Rows(string shown)
        {
            // Pairs each text_Name with the text_integral on the next line; a row missing either
            // is skipped, which the count of 41 would catch.
            return Regex.Matches(shown, "text_Name text=\"([^\"]*)\"\\n\\s*text_integral text=\"(\\d+)\"")
                .Select(m => (m.Groups[1].Value, int.Parse(m.Groups[2].Value))).ToList();
        }

        [Fact]
        public void SettingsAndAccelerationOpenAndClose()
        {
            using (var host = new GameHost())
            {
                // No guide paging. Set_UPObj opens from RealNameAuthentication_But and closes when
                // clicked itself. AccelerationPanel opens from Acceleration and likewise closes
                // when clicked itself.
                host.Run("show " + Map + "/Set_UPObj",
                    "click " + Map + "/RealNameAuthentication_But", "wait 0.1", "show " + Map + "/Set_UPObj",
                    "click " + Map + "/Set_UPObj", "show " + Map + "/Set_UPObj",
                    "show " + Map + "/AccelerationPanel",
                    "click " + Map + "/Acceleration", "show " + Map + "/AccelerationPanel",
                    "click " + Map + "/AccelerationPanel", "show " + Map + "/AccelerationPanel");
                Assert.Contains("is not active", host.After("show " + Map + "/Set_UPObj"));
                // The exact string means the open panel prints its own line and nothing under it.
                Assert.Equal("Set_UPObj\n", host.After("show " + Map + "/Set_UPObj", 1));
                Assert.Contains("is not active", host.After("show " + Map + "/Set_UPObj", 2));
                Assert.Contains("is not active", host.After("show " + Map + "/AccelerationPanel"));
                Assert.Contains("AccelerationPanel button=on", host.After("show " + Map + "/AccelerationPanel", 1));
                Assert.Contains("is not active", host.After("show " + Map + "/AccelerationPanel", 2));
            }
        }
    }
}

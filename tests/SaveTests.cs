/*
 * Checks that saves survive a relaunch. A reward's money and the quit time carry into the next
 * run. Saves left by an older build are updated once, keeping their values and gaining the
 * preset's new column and rows.
 */
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        [Fact]
        public void RelaunchKeepsTheMoneyChangeAndReadsBackTheOfflineTime()
        {
            using (var host = new GameHost())
            {
                // AddMoneys sent to the attribute bar grants one reward. Quitting then leaves a
                // nonzero quit time in field 10 of the player row.
                host.Run("send Canvas/View_Attribute AddMoneys", "wait 1");
                string offline = host.SavedTable("PlayerData").Split('\n')[1].Split(',')[10];
                Assert.NotEqual("0", offline);

                // Each Run replaces Log, so the log checks below see only this second launch. 2500
                // is the 2000 start plus one reward of 500. In the logged row, 3000 and the 1000
                // after YinMoney both count the two rewards.
                host.Run("show Canvas/View_Attribute", "send Canvas/View_Attribute AddMoneys", "wait 1");
                Assert.Contains("Is Normal Game!", host.Log);
                Assert.Contains("_money_Text text=\"2500\"", host.After("show Canvas/View_Attribute"));
                // The save made by the second reward still holds the quit time of the first run.
                Assert.Contains("ID,3000,0,1,1,1,1,100,1000,0," + offline + ",", host.Log);
                Assert.DoesNotContain("Exception", host.Log);
            }
        }

        [Fact]
        public void VersionUpdateKeepsSavedValuesAndGainsWhatThePresetAdds()
        {
            using (var host = new GameHost())
            {
                // What an older build left: its version, a player table without the Diamond
                // column, goods bought, and a goods filter table without the newest suit.
                host.WriteSave("PlayerPrefs.txt", "CheckCode_FirstGame\t1\nCheckCode_Version\t0.9\n");
                // Money 1234 and level 2 differ from a fresh save, so keeping them is visible; the
                // absent Diamond column must show as 0.
                host.WriteSave("PlayerData.csv",
                    "ID,Money,HongBao,Level,ProfitLevel,SpeedLevel,CustomeerLevel,YinMoney,MoneyCount,HongBaoCount,Off_LineTime,Girl_1_Size,Girl_2_Size,Girl_3_Size,Girl_4_Size,Girl_5_Size,Girl_6_Size,ProductGrade,GoodsShelf,SuitStyle,FirstGame\n" +
                    "ID,1234,0,2,1,1,1,100,0,0,0,0,0,0,0,0,0,1,1,经典套装,1\n");
                host.WriteSave("WarehouseData.csv", "Name,Quantity\n棉花糖,10\n草莓,7\n");
                host.WriteSave("GoodsFilterData.csv", "Name,Status,GoodsType\n棉花糖,Ownership,Candy\n牛奶糖,Ownership,Candy\n经典套装,Unlock,Suit\n");

                host.Run("show Canvas/View_Attribute");
                Assert.Contains("Is Update Game!", host.Log);
                string bar = host.After("show Canvas/View_Attribute");
                Assert.Contains("_money_Text text=\"1234\"", bar);
                Assert.Contains("_Level_Text text=\"2\"", bar);
                Assert.Contains("_diamond_Text text=\"0\"", bar);
                Assert.Contains("草莓,7\n", host.SavedTable("WarehouseData"));
                string filter = host.SavedTable("GoodsFilterData");
                Assert.Contains("牛奶糖,Ownership,Candy\n", filter);
                Assert.Contains("星空套装,Lock,Suit\n", filter);
                Assert.DoesNotContain("Exception", host.Log);

                // The update stored the new build's version, so the next launch is normal and 1234
                // is still kept.
                host.Run("show Canvas/View_Attribute");
                Assert.Contains("Is Normal Game!", host.Log);
                Assert.Contains("_money_Text text=\"1234\"", host.After("show Canvas/View_Attribute"));
            }
        }
    }
}

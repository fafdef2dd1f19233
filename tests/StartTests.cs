/*
 * Checks the first launch and the next one on the same GameHost. The first launch shows the top
 * bar with 2000 coins and 100 silver, plus a guide that moves through its images and closes on the
 * third next click. The second Run on that host starts as a normal game, without the guide.
 */
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstLaunchShowsTheTopBarMapAndGuideAndTheNextLaunchIsNormal()
        {
            using (var host = new GameHost())
            {
                host.Run("show",
                    "click Canvas/View_Main_Guide/View_Main_Guide/_next",
                    "click Canvas/View_Main_Guide/View_Main_Guide/_next",
                    "show Canvas/View_Main_Guide",
                    "click Canvas/View_Main_Guide/View_Main_Guide/_next",
                    "show");
                string first = host.After("show");
                Assert.Contains("_money_Text text=\"2000\"", first);
                Assert.Contains("YinMoney_Text text=\"100\"", first);
                Assert.Contains("workshop_Btn button=on", first);
                Assert.Contains("_guide_Img image=_guideSprs_0", first);
                Assert.Contains("_guide_Img image=_guideSprs_2", host.After("show Canvas/View_Main_Guide"));
                // Index 1 is the final show, taken after the third next click has closed the
                // guide.
                Assert.DoesNotContain("_guide_Img", host.After("show", 1));
                Assert.Contains("Is First Game!", host.Log);

                host.Run("show");
                Assert.Contains("Is Normal Game!", host.Log);
                Assert.DoesNotContain("_guide_Img", host.After("show"));
                Assert.DoesNotContain("Exception", host.Log);
            }
        }
    }
}

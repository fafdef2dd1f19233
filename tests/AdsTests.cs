using System;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Wind.Advertisements;
using Xunit;

namespace Tests
{
    public class AdsTests
    {
        [Fact]
        public void StartReadsTheAdTableAndPreloadsAndTheTopBarRewardComesOnceAfterTheAd()
        {
            using (var host = new GameHost())
            {
                host.Run("send Canvas/View_Attribute AddMoneys", "wait 0.5", "show Canvas/View_Attribute");
                Assert.Contains("ID:1 平台:ANDROID AppID:stand-in-app-id AppKey:***\n激励视频广告ID数量:1-插屏广告ID数量:1-原生广告ID数量:1", host.Log);
                // The app key from the ad table must be masked in the log, which the line above
                // shows as ***.
                Assert.DoesNotContain("stand-in-app-key", host.Log);
                Assert.Equal(6 + 1, Regex.Matches(host.Log, "rewarded video loaded").Count); // six preloads, one reload after the close
                Assert.Equal(8, Regex.Matches(host.Log, "interstitial loaded").Count);
                Assert.Single(Regex.Matches(host.Log, "rewarded video closed"));
                Assert.Contains("_money_Text text=\"2500\"", host.After("show Canvas/View_Attribute"));
            }
        }

        [Fact]
        public void InterstitialCallbackRunsWhenItCloses()
        {
            AdsManager.Instance.Init();
            int closes = 0;
            AdsManager.Instance.ShowIntersititialAd(4, () => closes++);
            Assert.Equal(0, closes);
            Engine.Frame();
            Assert.Equal(1, closes);
        }

        [Fact]
        public void ASkippedAdGivesNoRewardAndTheNextInterstitialCloseStillCallsBack()
        {
            int rewards = 0, closes = 0;
            AdsManager.Instance.ShowAD(AdsType.RewardedAd, () => rewards++);
            AdsManager.Instance.ShowIntersititialAd(4, () => closes++);
            var reward = (IRewardVideoAdListener)Listener("RewardVideoAdListener");
            reward.OnAdClose(null, new RewardInfo { IsCompletedView = false });
            Assert.Equal(0, rewards);
            reward.OnAdClose(null, new RewardInfo { IsCompletedView = true });
            Assert.Equal(1, rewards);

            var interstitial = (IIntersititialAdListener)Listener("IntersititialAdListener");
            // After a skip, the next close gives no callback; only the close after it does, as the
            // asserts below check.
            interstitial.OnSkippedVideo(null);
            interstitial.OnAdClose(null);
            Assert.Equal(0, closes);
            interstitial.OnAdClose(null); // a later ad that sends no complete event
            Assert.Equal(1, closes);
        }

        /// <summary>The listener AdsManager gives each ad it loads, as the SDK calls it back.</summary>
        private static object Listener(string name)
        {
            return Activator.CreateInstance(typeof(AdsManager).GetNestedType(name, BindingFlags.NonPublic), true);
        }
    }
}

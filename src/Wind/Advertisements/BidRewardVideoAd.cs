/*
 * Wraps a Java bidding rewarded video ad through Unity's Android interop. LoadBidRewardVideoAd
 * creates the Java object on the first call, registers a proxy listener and loads with a bid
 * token. Ready and ShowBidRewardVideoAd act on that same object. The nested proxy receives the
 * Java callbacks and forwards them to the listener set by SetBidRewardAdListener, adding reward
 * details on close. Dispose destroys the Java object, so the next load builds a new one.
 */
using System;
using UnityEngine;

namespace Wind.Advertisements
{
    public sealed class BidRewardVideoAd : IDisposable
    {
        /// <summary>
        /// Used only to read the static currentActivity, which the Java ad needs when it is
        /// constructed and when it is shown.
        /// </summary>
        private readonly AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        /// <summary>
        /// Null before the first load and after Dispose. Ready and Show check for that.
        /// </summary>
        private AndroidJavaObject windRewardedVideoAd;
        private readonly Request request;
        /// <summary>
        /// The proxy reads this field when each callback arrives, so setting it after a load still
        /// affects later events. While it is null, the events are dropped.
        /// </summary>
        private IBidRewardVideoAdListener adInteractionListener;

        public BidRewardVideoAd(Request request)
        {
            this.request = request;
        }

        /// <summary>
        /// Null when request is null.
        /// </summary>
        public string PlacementId => request?.PlacementId;

        public void Dispose()
        {
            // Detaches the listener before destroy, then releases the Java reference. Nulling the
            // field makes Ready return false and Show do nothing until the next load.
            windRewardedVideoAd?.Call("setWindRewardedVideoAdListener", (object[])null);
            windRewardedVideoAd?.Call("destroy");
            windRewardedVideoAd?.Dispose();
            windRewardedVideoAd = null;
        }

        public void LoadBidRewardVideoAd(string bidToken)
        {
            // A new proxy is made on each load, and registering it replaces the one from any
            // earlier load.
            var listenerProxy = new RewardAdInteractionListener(this);
            // Only logged. What Java receives is built from request.options in the loop below.
            var optionsJson = JsonUtility.ToJson(request.options);
            Debug.Log("req.options.toJson = " + optionsJson);

            using var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // The options go to Java as a java.util.HashMap, a type the interop can pass.
            using var options = new AndroidJavaObject("java.util.HashMap");
            foreach (var option in request.options) options.Call<AndroidJavaObject>("put", option.Key, option.Value);
            // Built on every call, but only passed to the constructor when the Java ad object does
            // not exist yet. Later loads reuse the existing object. The local Java references are
            // released when the call ends.
            using var loadRequest = new AndroidJavaObject("com.sigmob.windad.rewardedVideo.WindRewardAdRequest",request.PlacementId,request.UserId,options);
            if (windRewardedVideoAd == null)
            {
                windRewardedVideoAd = new AndroidJavaObject("com.sigmob.windad.bidding.WindBiddingRewardedAd",currentActivity, loadRequest);
            }

            windRewardedVideoAd.Call("setWindRewardedVideoAdListener", new object[] { listenerProxy });
     
            // The returned bool is discarded. Load success or failure arrives later through the
            // proxy.
            windRewardedVideoAd.Call<bool>("loadAd",bidToken);
        }

        public void SetBidRewardAdListener(IBidRewardVideoAdListener listener)
        {
            adInteractionListener = listener;
        }
        public void ShowBidRewardVideoAd()
        {
            using var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Does nothing when no ad object exists. The show result is discarded, and playback
            // events come back as callbacks.
            windRewardedVideoAd?.Call<bool>("show", new object[] { currentActivity, null });
        }
        /// <summary>
        /// 广告是否准备好。
        /// </summary>
        /// <returns>广告准备状态。<see cref="bool"/></returns>
        public bool Ready()
        {
            // Before any load or after Dispose there is no Java object to ask.
            if (windRewardedVideoAd == null)
            {
                return false;
            }
            return windRewardedVideoAd.Call<bool>("isReady");
        }


        /// <summary>
        /// Java invokes these methods by name through AndroidJavaProxy. Each name and parameter
        /// list has to match the Java listener interface for the event to reach it.
        /// </summary>
        private sealed class RewardAdInteractionListener : AndroidJavaProxy
        {
            private readonly BidRewardVideoAd rewardVideoAd;
            public RewardAdInteractionListener(BidRewardVideoAd rewardVideoAd) : base("com.sigmob.windad.rewardedVideo.WindRewardedVideoAdListener")
            {
                this.rewardVideoAd = rewardVideoAd;
            }

            public void onVideoAdLoadError(AndroidJavaObject windAdError, string placementId)
            {
                // The Error passed on carries the Java error's text and its numeric code.
                var errorMsg = windAdError.Call<string>("toString");
                var code = windAdError.Call<int>("getErrorCode");
                Debug.Log("dll--onBidVideoAdLoadError " + errorMsg + ": code" + code + " :" + placementId);
                rewardVideoAd?.adInteractionListener?.OnError(rewardVideoAd, new Error(code, errorMsg));
            }

            public void onVideoAdLoadSuccess(string placementId)
            {
                Debug.Log("dll--onBidVideoAdLoadSuccess " + placementId);
                rewardVideoAd?.adInteractionListener?.OnRewardVideoAdLoad(rewardVideoAd);
            }

            /// <summary>
            /// Preload outcomes are only logged and are never forwarded.
            /// </summary>
            public void onVideoAdPreLoadSuccess(string placementId)
            {
                Debug.Log("dll--onBidVideoAdPreLoadSuccess " + placementId);
            }
            public void onVideoAdPreLoadFail(string placementId)
            {
                Debug.Log("dll--onBidVideoAdPreLoadFail " + placementId);
            }

            /// <summary>
            /// Play start maps to OnAdShow, and play end maps to OnVideoComplete.
            /// </summary>
            public void onVideoAdPlayStart(string placementId)
            {
                Debug.Log("dll--onBidVideoAdPlayStart " + placementId);
                rewardVideoAd?.adInteractionListener?.OnAdShow(rewardVideoAd);
            }

            public void onVideoAdPlayEnd(string placementId)
            {
                Debug.Log("dll--onBidVideoAdPlayEnd " + placementId);
                rewardVideoAd?.adInteractionListener?.OnVideoComplete(rewardVideoAd);
            }

            public void onVideoAdClicked(string placementId)
            {
                Debug.Log("dll--onBidVideoAdClicked " + placementId);
                rewardVideoAd?.adInteractionListener?.OnAdClick(rewardVideoAd);
            }

            public void onVideoAdClosed(AndroidJavaObject windRewardInfo, string placementId)
            {
                // The completion flag is read from the Java reward info and passed on as
                // IsCompletedView.
                var isComplete = windRewardInfo.Call<bool>("isComplete");
                Debug.Log("dll--onBidVideoAdClosed " + isComplete + "｜" + placementId);
                // Only the completion flag comes from Java. RewardId and RewardName are fixed
                // values set here.
                rewardVideoAd?.adInteractionListener?.OnAdClose(rewardVideoAd, new RewardInfo
                {
                    IsCompletedView = isComplete,
                    RewardId = "10",
                    RewardName = "coin"
                });
            }

            /// <summary>
            /// Playback errors go to OnVideoError, kept apart from load errors, which go to
            /// OnError.
            /// </summary>
            private void onVideoAdPlayError(AndroidJavaObject windAdError, string placementId)
            {
                var errorMsg = windAdError.Call<string>("toString");
                var code = windAdError.Call<int>("getErrorCode");
                Debug.Log("dll--onBidVideoAdPlayError " + errorMsg + ": code" + code + " :" + placementId);
                rewardVideoAd?.adInteractionListener?.OnVideoError(rewardVideoAd, new Error(code, errorMsg));
            }
        }
    }
}

/*
 * Wraps a Java bidding interstitial ad object through Unity's Android interop.
 * LoadBidIntersititialAd creates that object on the first call, registers a proxy listener and
 * loads with a bid token. Ready and ShowBidIntersititialAd then act on the same object. The Java
 * side calls back into the nested proxy, which forwards each event to the C# listener given to
 * SetBidIntersititialAdListener, and Dispose destroys the Java object so the next load builds a
 * new one.
 */
using System;
using UnityEngine;

namespace Wind.Advertisements
{
    public sealed class BidIntersititialAd : IDisposable
    {
        /// <summary>
        /// Used only to read the static currentActivity, which the Java ad needs when it is
        /// constructed and when it is shown.
        /// </summary>
        private readonly AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        /// <summary>
        /// Null before the first load and after Dispose. Ready and Show check for that.
        /// </summary>
        private AndroidJavaObject interstitialVideoAd;
        private readonly Request request;
        /// <summary>
        /// The proxy reads this field when each callback arrives, so setting it after a load still
        /// affects later events. While it is null, the events are dropped.
        /// </summary>
        private IBidIntersititialAdListener adInteractionListener;

        public BidIntersititialAd(Request request)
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
            interstitialVideoAd?.Call("setWindInterstitialAdListener", (object[])null);
            interstitialVideoAd?.Call("destroy");
            interstitialVideoAd?.Dispose();
            interstitialVideoAd = null;
        }

        
        public void LoadBidIntersititialAd(string bidToken)
        {
            // A new proxy is made on each load, and registering it replaces the one from any
            // earlier load.
            var listenerProxy = new InterstitialAdInteractionListener(this);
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
            using var loadRequest = new AndroidJavaObject("com.sigmob.windad.interstitial.WindInterstitialAdRequest",request.PlacementId,request.UserId,options);
            if (interstitialVideoAd == null)
            {
                interstitialVideoAd = new AndroidJavaObject("com.sigmob.windad.bidding.WindBiddingInterstitialAd",
                    currentActivity, loadRequest);
            }

            interstitialVideoAd.Call("setWindInterstitialAdListener", new object[] { listenerProxy });
            // The returned bool is discarded. Load success or failure arrives later through the
            // proxy.
            interstitialVideoAd.Call<bool>("loadAd",bidToken);
        }

        public void SetBidIntersititialAdListener(IBidIntersititialAdListener listener)
        {
            this.adInteractionListener = listener;
        }

        /// <summary>
        /// 广告是否准备好。
        /// </summary>
        /// <returns>广告准备状态。<see cref="bool"/></returns>
        public bool Ready()
        {
            // Before any load or after Dispose there is no Java object to ask.
            if (interstitialVideoAd == null)
            {
                return false;
            }
            return interstitialVideoAd.Call<bool>("isReady");
        }

        public void ShowBidIntersititialAd()
        {
            using var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Does nothing when no ad object exists. The show result is discarded, and playback
            // events come back as callbacks.
            interstitialVideoAd?.Call<bool>("show", new object[] { currentActivity, null });
        }

        /// <summary>
        /// Java invokes these methods by name through AndroidJavaProxy. Each name and parameter
        /// list has to match the Java listener interface for the event to reach it.
        /// </summary>
        private sealed class InterstitialAdInteractionListener : AndroidJavaProxy
        {
            private readonly BidIntersititialAd intersitialAd;
            public InterstitialAdInteractionListener(BidIntersititialAd intersitialAd)
                : base("com.sigmob.windad.interstitial.WindInterstitialAdListener")
            {
                this.intersitialAd = intersitialAd;
            }

            public void onInterstitialAdLoadError(AndroidJavaObject windAdError, string placementId)
            {
                // The Error passed on carries the Java error's text and its numeric code.
                var errorMsg = windAdError.Call<string>("toString");
                var code = windAdError.Call<int>("getErrorCode");
                Debug.Log("dll--onBidInterstitialAdLoadError " + errorMsg + ": code" + code + " :" + placementId);
                var error = new Error(code, errorMsg);
                intersitialAd?.adInteractionListener?.OnError(intersitialAd, error);
            }

            public void onInterstitialAdLoadSuccess(string placementId)
            {
                Debug.Log("dll--onBidInterstitialAdLoadSuccess " + placementId);
                intersitialAd?.adInteractionListener?.OnIntersititialAdLoad(intersitialAd);
            }

            /// <summary>
            /// Preload outcomes are only logged and are never forwarded.
            /// </summary>
            public void onInterstitialAdPreLoadSuccess(string placementId)
            {
                Debug.Log("dll--onBidInterstitialAdPreLoadSuccess " + placementId);
            }
            public void onInterstitialAdPreLoadFail(string placementId)
            {
                Debug.Log("dll--onBidInterstitialAdPreLoadFail " + placementId);
            }
            /// <summary>
            /// Play start maps to OnAdShow, and play end maps to OnVideoComplete.
            /// </summary>
            public void onInterstitialAdPlayStart(string placementId)
            {
                Debug.Log("dll--onBidInterstitialAdPlayStart " + placementId);
                intersitialAd?.adInteractionListener?.OnAdShow(intersitialAd);
            }

            public void onInterstitialAdPlayEnd(string placementId)
            {
                Debug.Log("dll--onBidInterstitialAdPlayEnd " + placementId);
                intersitialAd?.adInteractionListener?.OnVideoComplete(intersitialAd);
            }

            public void onInterstitialAdClicked(string placementId)
            {
                Debug.Log("dll--onBidInterstitialAdClicked " + placementId);
                intersitialAd?.adInteractionListener?.OnAdClick(intersitialAd);
            }

            public void onInterstitialAdClosed(string placementId)
            {
                Debug.Log("dll--onBidInterstitialAdClosed " + placementId);
                intersitialAd?.adInteractionListener?.OnAdClose(intersitialAd);
            }

            /// <summary>
            /// Playback errors go to OnVideoError, kept apart from load errors, which go to
            /// OnError.
            /// </summary>
            public void onInterstitialAdPlayError(AndroidJavaObject windAdError, string placementId)
            {
                var errorMsg = windAdError.Call<string>("toString");
                var code = windAdError.Call<int>("getErrorCode");
                Debug.Log("dll--onBidInterstitialAdPlayError " + errorMsg + ": code" + code + " :" + placementId);
                intersitialAd?.adInteractionListener?.OnVideoError(intersitialAd, new Error(code, errorMsg));
            }
        }
    }
}

/*
 * Native ad clients are built here, and each call returns a new NativeAdClient.
 */
using UnityEngine;

namespace Wind.Advertisements
{
    public class AdsClientFactory
    {
        public static INativeAdClient BuildNativeAdClient(Request request)
        {
            return new NativeAdClient(request);
        }
    }
}

// Stand-in for the AnyThink ads SDK (not its code): no network and no ads; a load succeeds at once
// and showing writes to the log.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATSDKAPI
    {
        public static void setChannel(string channel)
        {
            Debug.Log("ATSDK channel : " + channel);
        }

        public static void setLogDebug(bool logDebug)
        {
        }

        public static void initSDK(string appId, string appKey)
        {
            Debug.Log("ATSDK init : " + appId);
        }
    }

    public class ATCallbackInfo
    {
    }

    public interface ATInterstitialAdListener
    {
        void onInterstitialAdLoad(string placementId);
        void onInterstitialAdLoadFail(string placementId, string code, string message);
        void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdFailedToShow(string placementId);
        void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message);
    }

    public class ATInterstitialAd
    {
        public static readonly ATInterstitialAd Instance = new ATInterstitialAd();

        private ATInterstitialAdListener listener;

        public void setListener(ATInterstitialAdListener listener)
        {
            this.listener = listener;
        }

        public void loadInterstitialAd(string placementId, Dictionary<string, string> extra)
        {
            // Reports success at once, inside this call; the real SDK loads over the network and
            // calls back later.
            listener.onInterstitialAdLoad(placementId);
        }

        public void showInterstitialAd(string placementId)
        {
            // Only logs; no listener callback such as close follows.
            Debug.Log("interstitial shown : " + placementId);
        }
    }
}

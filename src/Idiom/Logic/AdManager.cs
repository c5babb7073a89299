/*
 * Loads and shows interstitial ads through the ATSDKAPI and ATInterstitialAd SDK. The static
 * constructor configures and starts the SDK once, when the type is first used. Initialize then
 * picks a trigger from Unity's active scene name. On a scene whose name starts with "Splash", it
 * loads an ad after a 0.8 delay, but only once privacy consent is recorded. On a scene whose name
 * ends with "Game", it loads one after a 1.4 delay each time ACHIEVEMENT_CHANGE fires. Each load
 * installs a fresh InterstitalCallback, whose load handler shows the ad as soon as it arrives, so
 * loading and showing form one chain.
 */
using System.Collections.Generic;
using AnyThinkAds.Api;
using Game.Domain;
using Game.Logic;
using Idiom.Domain;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Idiom.Logic
{
    public class AdManager : IInitialize, IDestroy
    {
        private static readonly string appId; 
        private static readonly string appKey; 
        private static readonly string interstitialAdId; 

        /// <summary>
        /// Runs once, before the first AdManager is created or any static member is used. The
        /// channel is set before initSDK so the SDK starts with it. Exceptions are caught and
        /// logged because one escaping a static constructor would make every later use of AdManager
        /// throw TypeInitializationException.
        /// </summary>
        static AdManager()
        {
            appId = "YOUR_ANYTHINK_APP_ID";
            appKey = "YOUR_ANYTHINK_APP_KEY";
            // 插屏
            interstitialAdId = "YOUR_INTERSTITIAL_PLACEMENT_ID";
            try
            {
                Debug.Log("Ad init begin : " + Channel.GetChannel());
                ATSDKAPI.setChannel(Channel.GetChannel());
                ATSDKAPI.setLogDebug(true);
                ATSDKAPI.initSDK(appId, appKey);
                Debug.Log("Ad init completed ");
            }
            catch (System.Exception e)
            {
                Debug.LogError("init Ad error : " + e.ToString());
            }
        }

        GameTimer gameTimer;

        public AdManager() {
        }

        public virtual void Initialize()
        {
            // Fetched first because LoadInterstitialAd schedules its work through this timer, and
            // both triggers below call it.
            gameTimer = BeanFactory.GetBean<GameTimer>();
            PrivacyManager privacyManager = BeanFactory.GetBean<PrivacyManager>();
            var currentSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            // Both conditions must hold. A splash scene opened before consent gets no ad from this
            // method, and agreeing later does not start one from here.
            if(currentSceneName.StartsWith("Splash") && privacyManager.IsAgreed()) {
                LoadInterstitialAd(0.8F);
            }

            // In game scenes, ads follow achievements rather than scene start. Each
            // ACHIEVEMENT_CHANGE broadcast schedules its own load, so two changes in quick
            // succession schedule two loads.
            if (currentSceneName.EndsWith("Game")) {
                BeanFactory.GetBean<GameEventManager>().AddListener(IdiomGameEvent.ACHIEVEMENT_CHANGE, OnAchievementChange);
            }
        }

        public void OnDestroy()
        {
        }

        /// <summary>
        /// The event contents are ignored; every achievement change requests one ad after a 1.4
        /// delay.
        /// </summary>
        private void OnAchievementChange(GameEvent gameEvent = null) {
            LoadInterstitialAd(1.4F);
        }

        //加载插屏广告
        private void LoadInterstitialAd(float delay) {
            // The SDK calls run inside the timer callback, so nothing reaches the SDK until the
            // delay has elapsed on GameTimer. setListener comes before loadInterstitialAd so the
            // new callback is in place when the load result arrives. The empty dictionary passes
            // no extra load settings.
            gameTimer.AddCallback(() => 
            {
                ATInterstitialAd.Instance.setListener(new InterstitalCallback(this));
                ATInterstitialAd.Instance.loadInterstitialAd(interstitialAdId, new Dictionary<string, string>());
            }, delay);
        }
    }

    /// <summary>
    /// Receives the interstitial SDK's events. Apart from onInterstitialAdLoad, which shows the
    /// loaded placement at once, every handler only logs, so a failed load or show ends the chain
    /// with a log line and no retry.
    /// </summary>
    internal class InterstitalCallback : ATInterstitialAdListener
    {
        AdManager adManager;
        public InterstitalCallback(AdManager adManager) {
            this.adManager = adManager;
        }

        public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onInterstitialAdClick :" + placementId);
        }

        public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onInterstitialAdClose :" + placementId);
        }

        public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onInterstitialAdEndPlayingVideo :" + placementId);
        }

        public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
        {
            Debug.Log("Developer callback onInterstitialAdFailedToPlayVideo :" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdLoad(string placementId)
        {
            // Showing straight from the load callback means each successful load started by
            // AdManager is displayed immediately, using the placement id the SDK reports.
            Debug.Log("Developer callback onInterstitialAdLoad :" + placementId);
            // Show AD
            ATInterstitialAd.Instance.showInterstitialAd(placementId);
        }

        public void onInterstitialAdLoadFail(string placementId, string code, string message)
        {
            Debug.Log("Developer callback onInterstitialAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
        }
        public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onInterstitialAdShow :" + placementId);
        }

        public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onInterstitialAdStartPlayingVideo :" + placementId);
        }
        public void onInterstitialAdFailedToShow(string placementId)
        {
            Debug.Log("Developer callback onInterstitialAdFailedToShow :" + placementId);
        }
    }
}

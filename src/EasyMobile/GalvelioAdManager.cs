/*
 * A Unity component that runs the game's ads, in-app purchases, leaderboard calls and analytics
 * events through the EasyMobile Advertising, InAppPurchasing and GameServices APIs. The first
 * instance persists across scenes and is reached through the static instance field. On Start it
 * either hides the ad-related UI, when ads are removed, or loads a Google Mobile Ads splash
 * interstitial and tries to show it ten seconds later. When that splash ends it shows the banner.
 * Ad and purchase callbacks are subscribed in OnEnable and removed in OnDisable. They forward ad
 * results to one registered listener, record AppsFlyer events through AFWrapper, and hide or show
 * UI objects when the remove-ads state changes.
 */
using UnityEngine;
using EasyMobile;
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using EasyMobile.Internal;

namespace EasyMobile {

	public class GalvelioAdManager : MonoBehaviour
    {
        public string Appsflyer_key = "YOUR_APPSFLYER_KEY";
        public string AppID_IOS = string.Empty;
        public string AppID_Google = string.Empty;

        /// <summary>
        /// Set by the first instance to run Awake; any later copy destroys its own GameObject and
        /// leaves this reference unchanged.
        /// </summary>
        public static GalvelioAdManager instance;

        public int targetFrameRate = 30;

        [Header("Banner Ad Display Config")]
        [Tooltip("Whether or not to show banner ad")]
        public bool showBannerAd = true;
        /// <summary>
        /// ShowBannerAd maps Bottom to BannerAdPosition.Bottom and every other value to Top.
        /// </summary>
        public BannerAdPos bannerAdPosition = BannerAdPos.Bottom;

        /// <summary>
        /// Hidden once ads are removed or a subscription is bought; ResetRemoveAds is the only
        /// method that shows it again.
        /// </summary>
        public GameObject noiadsObj;
        /// <summary>
        /// Every method here that touches this object sets it inactive, including the end of the
        /// splash flow and each remove-ads path.
        /// </summary>
        public GameObject splashInterstitialAdObj;

        public string androidOpenAdID = "YOUR_ANDROID_AD_UNIT_ID";
        public string iosOpenAdID = "YOUR_IOS_AD_UNIT_ID";
        /// <summary>
        /// Created by LoadSplashInterstitial, then destroyed and set to null by
        /// HandleAdMobInterstitialClosed.
        /// </summary>
        private InterstitialAd _interstitialAd;

        /// <summary>
        /// The event name tracked on rewarded completion. Each ShowRewardedAd call overwrites it,
        /// so a completion is tracked under the name from the latest call.
        /// </summary>
        private string rewardAdsEventStr = EventConst.RewardedAdCompleted;

        public string leaderboardName;

	    void Awake()
	    {
            // The early return stops a duplicate from initializing AFWrapper again or replacing
            // instance.
            if (instance != null)
            {
                Destroy(this.gameObject);
                return;
            }
            DontDestroyOnLoad(this.gameObject);
            instance = this;
	        AFWrapper.Initialize();

	        Application.targetFrameRate = targetFrameRate;
	    }

	    void Start()
	    {
            // Both branches end up calling RewardEveryday.instance.GetReward. This path calls it
            // directly. The splash path calls it through ShowBannerAd after the splash ad closes
            // or fails to load.
            if (Advertising.IsAdRemoved())
            {
                if (noiadsObj != null)
                {
                    noiadsObj.SetActive(false);
                }
                if (splashInterstitialAdObj != null)
                {
                    splashInterstitialAdObj.SetActive(false);
                }
                RewardEveryday.instance.GetReward();
            }
            else
            {
                StartShowSplashInterstitialAd();
            }
        }
        private void OnEnable()
        {
            // These subscriptions are paired one for one with the removals in OnDisable, so a
            // disabled instance receives no callbacks.
            Advertising.RewardedAdSkipped += OnRewardedAdSkipped;
            Advertising.RewardedAdCompleted += OnRewardedAdCompleted;
            Advertising.InterstitialAdCompleted += OnInterstitialAdCompleted;

            InAppPurchasing.PurchaseCompleted += OnPurchaseCompleted;
            InAppPurchasing.PurchaseFailed += OnPurchaseFailed;
            InAppPurchasing.RestoreCompleted += OnRestoreCompleted;
            InAppPurchasing.RestoreFailed += OnRestoreFailed;

            GameServices.UserLoginSucceeded += OnUserLoginSucceeded;
            GameServices.UserLoginFailed += OnUserLoginFailed;

        }

        private void OnDisable()
        {
            Advertising.RewardedAdSkipped -= OnRewardedAdSkipped;
            Advertising.RewardedAdCompleted -= OnRewardedAdCompleted;
            Advertising.InterstitialAdCompleted -= OnInterstitialAdCompleted;

            InAppPurchasing.PurchaseCompleted -= OnPurchaseCompleted;
            InAppPurchasing.PurchaseFailed -= OnPurchaseFailed;
            InAppPurchasing.RestoreCompleted -= OnRestoreCompleted;
            InAppPurchasing.RestoreFailed -= OnRestoreFailed;

            GameServices.UserLoginSucceeded -= OnUserLoginSucceeded;
            GameServices.UserLoginFailed -= OnUserLoginFailed;
        }

        private void OnInterstitialAdCompleted(InterstitialAdNetwork arg1, AdLocation arg2)
        {
            AFWrapper.TrackEvent(EventConst.InterstitialAdCompleted, "1");
            // Only one listener is held, so only the most recently set one is told of the result.
            if (adsFinishListerner != null)
            {
                adsFinishListerner(AdFinishState.ADState_InterstitialAdCompleted);
            }
        }

        private void OnRewardedAdCompleted(RewardedAdNetwork arg1, AdLocation arg2)
        {
            AFWrapper.TrackEvent(rewardAdsEventStr, "1");
            if (adsFinishListerner != null)
            {
                adsFinishListerner(AdFinishState.ADState_RewardedAdCompleted);
            }
            // GameManager is notified whether or not a listener is registered.
            ALSAFEN.GameManager.Instance.OnRewardAdCompleded();
        }

        private void OnRewardedAdSkipped(RewardedAdNetwork arg1, AdLocation arg2)
        {
            AFWrapper.TrackEvent(EventConst.RewardedAdSkipped, "1");
            if (adsFinishListerner != null)
            {
                adsFinishListerner(AdFinishState.ADState_RewardedAdSkipped);
            }
        }
        public static event Action<string> purchaseCompleted;
        private void OnPurchaseCompleted(IAPProduct product)
        {
            if (product != null)
            {
                // Remove-ads calls RemoveAds and raises no purchaseCompleted event. The
                // subscription removes ads and then raises the event. Any other product raises the
                // event and tracks an event named with the Buy constant plus the product's price.
                if (product.Name.Equals(EM_IAPConstants.Product_Remove_Ads))
                {
                    RemoveAds();
                    AFWrapper.TrackEvent(EventConst.RemoveAd, "1");
                }
                else if (product.Name.Equals(EM_IAPConstants.Product_Subscription_5_99))
                {
                    SubscriptRemoveAds();
                    AFWrapper.TrackEvent(EventConst.Order_7d, "1");
                    if (purchaseCompleted != null)
                    {
                        purchaseCompleted(product.Name);
                    }
                }
                else
                {
                    if (purchaseCompleted != null)
                    {
                        purchaseCompleted(product.Name);
                        // The Buy event is tracked only when something is subscribed to
                        // purchaseCompleted.
                        AFWrapper.TrackEvent(EventConst.Buy + product.Price, "1");
                    }
                }
            }
        }
        private void OnPurchaseFailed(IAPProduct product)
        {

        }

        private void OnRestoreCompleted()
        {
            // Ads are removed after any completed restore, whichever products came back, unless
            // they are already removed.
            if (!Advertising.IsAdRemoved())
            {
                RemoveAds();
            }
        }

        private void OnRestoreFailed()
        {
        }

        public void PurchaseCoin(string productID)
        {
            InAppPurchasing.Purchase(productID);
        }

        #region ADS Manager
        public delegate void AD_FINISH_STATE(AdFinishState state);
        /// <summary>
        /// A single delegate, not a list: SetAdsFinishedListener replaces whatever was stored
        /// before.
        /// </summary>
        AD_FINISH_STATE adsFinishListerner;
        public void SetAdsFinishedListener(AD_FINISH_STATE listener)
        {
            adsFinishListerner = listener;
        }


        public void DelAdsFinishedListener(AD_FINISH_STATE listener)
        {
            // The listener is cleared only when the passed delegate equals the stored one (same
            // target and method), so a stale caller cannot clear a newer listener.
            if (listener == adsFinishListerner)
                adsFinishListerner = null;
        }

        //- - - - BANNER - - - -
        #region Banner

        public void ShowBannerAd()
        {
            // GetReward runs before the remove-ads check, so it still runs when no banner is
            // shown.
            RewardEveryday.instance.GetReward();
            if (Advertising.IsAdRemoved())
                return;
            Advertising.ShowBannerAd(bannerAdPosition == BannerAdPos.Bottom ? BannerAdPosition.Bottom : BannerAdPosition.Top);
        }

        public void HideBannerAd()
        {
            Advertising.HideBannerAd();
        }
        #endregion
        #region AdMob_Interstitial
        //- - - - INTERSTITIAL - - - -
        #region Interstitial
        public void LoadInterstitialAd()
        {
            Advertising.LoadInterstitialAd();
        }

        public void StartShowSplashInterstitialAd()
        {
            if (Advertising.IsAdRemoved())
            {
                return;
            }

            LoadSplashInterstitial();
            // The show is attempted once, ten seconds after loading. Invoke finds the method by
            // its name string, so renaming ShowSplashInterstitialAd breaks this call without a
            // compile error.
            Invoke("ShowSplashInterstitialAd", 10.0f);
            return;
        }

        public void LoadSplashInterstitial()
        {
            // Requests are built here with the Google Mobile Ads API directly, outside
            // EasyMobile's interstitial, so its readiness is checked on _interstitialAd.
            string adUnitId = androidOpenAdID;

            // Create an interstitial.
            _interstitialAd = new InterstitialAd(adUnitId);
            // Register for ad events.
            _interstitialAd.OnAdClosed += HandleAdMobInterstitialClosed;
            AdRequest.Builder requestBuilder = new AdRequest.Builder();

            // Setup test devices
            AdSettings adSettings = EM_Settings.Advertising;
            // In test mode the request gets "SIMULATOR" plus each configured device ID after
            // AutoTrimId. An empty ID array adds only the simulator.
            if (adSettings.AdMobEnableTestMode)
            {
                requestBuilder.AddTestDevice("SIMULATOR");
                for (int i = 0; i < adSettings.AdMobTestDeviceIds.Length; i++)
                {
                    requestBuilder.AddTestDevice(Helper.AutoTrimId(adSettings.AdMobTestDeviceIds[i]));
                }

            }
            AdRequest request = requestBuilder.Build();
            _interstitialAd.LoadAd(request);
        }

        public void ShowSplashInterstitialAd()
        {
            // Requires LoadSplashInterstitial to have run with no close since then, because the
            // close handler sets _interstitialAd to null.
            if (_interstitialAd.IsLoaded())
            {
                _interstitialAd.Show();
                AFWrapper.TrackEvent(EventConst.ShowSplashInterstitialAd, "1");
            }
            else
            {
                if (splashInterstitialAdObj != null)
                {
                    splashInterstitialAdObj.SetActive(false);
                }
                // Both the not-loaded branch here and the close handler track MainScene and then
                // show the banner. The main-scene step therefore happens once, whether or not the
                // splash was seen.
                AFWrapper.TrackEvent(EventConst.MainScene, "1");
                ShowBannerAd();
            }
        }

        private void HandleAdMobInterstitialClosed(object sender, EventArgs args)
        {
            if (splashInterstitialAdObj != null)
            {
                splashInterstitialAdObj.SetActive(false);
            }
            // Destroying and clearing the reference means the next LoadSplashInterstitial builds a
            // fresh ad.
            _interstitialAd.Destroy();
            _interstitialAd = null;

            AFWrapper.TrackEvent(EventConst.MainScene, "1");
            ShowBannerAd();
        }

        public void ShowInterstitialAd()
        {
            // The splash object is hidden before the checks, so it is hidden even when no ad is
            // shown.
            if (splashInterstitialAdObj != null)
            {
                splashInterstitialAdObj.SetActive(false);
            }
            if (Advertising.IsAdRemoved())
                return;

            // If no interstitial is ready, nothing is shown or tracked and nothing is loaded.
            if (Advertising.IsInterstitialAdReady())
            {
                Advertising.ShowInterstitialAd();
                AFWrapper.TrackEvent(EventConst.ShowInterstitialAd, "1");
            }
        }
        #endregion
        #endregion


        #region AdMob_Rewarded video
        //- - - - REWARDED - - - -
        public void LoadRewardedAd()
        {
            Advertising.LoadRewardedAd();
        }

        public void ShowRewardedAd(string eventStr = EventConst.RewardedAdCompleted)
        {
            // The name is stored before the readiness check, so it stays in effect for the next
            // completion even when no ad is shown now.
            rewardAdsEventStr = eventStr;
            if (Advertising.IsRewardedAdReady())
            {
                Advertising.ShowRewardedAd();
                AFWrapper.TrackEvent(EventConst.LoadRewardedAd, "1");
            }
        }
        #endregion
        public void RemoveAds()
        {
            Advertising.RemoveAds();
            if (noiadsObj != null)
            {
                noiadsObj.SetActive(false);
            }
            if (splashInterstitialAdObj != null)
            {
                splashInterstitialAdObj.SetActive(false);
            }
        }

        public void SubscriptRemoveAds()
        {
            Advertising.SubscriptRemoveAds();
            if (noiadsObj != null)
            {
                noiadsObj.SetActive(false);
            }
            if (splashInterstitialAdObj != null)
            {
                splashInterstitialAdObj.SetActive(false);
            }
        }

        /// <summary>
        /// Puts the remove-ads button back but keeps the splash object hidden.
        /// </summary>
        public void ResetRemoveAds()
        {
            Advertising.ResetRemoveAds();
            if (noiadsObj != null)
            {
                noiadsObj.SetActive(true);
            }
            if (splashInterstitialAdObj != null)
            {
                splashInterstitialAdObj.SetActive(false);
            }
        }

        public void BuyNonConsumable()
        {
            InAppPurchasing.Purchase(EM_IAPConstants.Product_Remove_Ads);
        }

        public void Restore()
        {
            InAppPurchasing.RestorePurchases();
        }

    #endregion

    #region Game Services

    void OnUserLoginSucceeded()
        {
        }

        void OnUserLoginFailed()
        {

        }
        public void ShowLeaderboardUI()
        {
            // When GameServices is not yet initialized, this call only starts initialization; the
            // leaderboard opens on a later call.
            if (!GameServices.IsInitialized())
            {
                GameServices.Init();
                return;
			}
			GameServices.ShowLeaderboardUI(leaderboardName);
				
        }

        public void ReportScore(int score) {
			// Scores reported before GameServices is initialized are dropped without being queued.
			if (!GameServices.IsInitialized())
				return;
			
			GameServices.ReportScore(score, leaderboardName, null);
		} 
		#endregion

		/// <summary>
		/// Sends an af_purchase event whose revenue is the given string, with a fixed content type,
		/// the product ID and a fixed USD currency.
		/// </summary>
		public static void Purchase (string productId, string value) {
			Dictionary<string,string> eventValue = new Dictionary<string, string> ();

			eventValue.Add ("af_revenue", value);
			eventValue.Add ("af_content_type", "category_a");
			eventValue.Add ("af_content_id", productId);
			eventValue.Add ("af_currency", "USD");

			//track event "af_purchase" with value afEventValues
			AppsFlyer.trackRichEvent ("af_purchase", eventValue);
		}

        /// <summary>
        /// The event name doubles as the single key of the value map. For example, TrackEvent("x")
        /// sends "x" with {"x": "1"}.
        /// </summary>
        public static void TrackEvent(string eventName, string eventValues = "1")
        {
            Dictionary<string, string> eventValue = new Dictionary<string, string>();

            eventValue.Add(eventName, eventValues);
            AppsFlyer.trackRichEvent(eventName, eventValue);
        }

        void Update()
        {
        }
    }
}

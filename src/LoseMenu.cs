using UnityEngine;
using System;
using TapsellSDK;
using Soomla.Store;

/// <summary>
/// The fail screen offers a rewarded video for coins, a restart, and an exit to the menu, with
/// interstitials.
/// </summary>
public class LoseMenu : Menu
{
    public bool adplayclicked = false;
    /// <summary>
    /// The rewarded video's available and ad, and the interstitial's pair, are static, so all
    /// instances of this class share them.
    /// </summary>
    public static bool available, interstitialAvailable;

    public static TapsellAd ad, interstitialAd;

    void Awake()
    {
        UpdateButtonList();
    }

    // Use this for initialization
    void Start()
    {
        SoundGallery.PlaySound("Timeout2");
        
        // Both zones are requested on entry so an ad may be ready when a button is pressed.
        requestAd("YOUR_TAPSELL_REWARDED_ZONE_ID", true);
        requestAd("YOUR_TAPSELL_INTERSTITIAL_ZONE_ID", true);

        
        // The 20-coin reward is granted only for a completed, rewarded video started from this
        // screen's BtnAdplay.
        Tapsell.setRewardListener(delegate (TapsellAdFinishedResult result) {
            Debug.Log("onFinished, adId:" + result.adId + ", zoneId:" + result.zoneId + ", completed:" + result.completed + ", rewarded:" + result.rewarded);
            if( result.completed && result.rewarded && adplayclicked) {
                // Rewarded video played fully and server verified.
                StoreInventory.GiveItem("currency_coin", 20);
                StorageData.MainStorageData.UpdateCurrencyData();
                adplayclicked = false;
            }
        });
    }
    /// <summary>
    /// The interstitial is kept apart from the rewarded video. An expired ad clears its field and
    /// is requested again, uncached.
    /// </summary>
    void requestAd(string zone, bool cached)
    {
        Tapsell.requestAd(zone, cached, delegate (TapsellAd result) {
            // Hash Code of Ad, you will need this to show the ad.
            // You may pass this object to another functions or classes if needed.

            UnityEngine.Debug.Log("Action: onAdAvailable");

            if (zone == "YOUR_TAPSELL_INTERSTITIAL_ZONE_ID")
            {
                interstitialAvailable = true;
                interstitialAd = result;
            }
            else
            {
                available = true;
                ad = result;
            }
        }, delegate (string zoneId) {
            UnityEngine.Debug.Log("No Ad Available");
        }, delegate (TapsellError error) {
            UnityEngine.Debug.Log(error.error);
        }, delegate (string zoneId) {
            UnityEngine.Debug.Log("No Network: " + zoneId);
        }, delegate (TapsellAd result) {
            UnityEngine.Debug.Log("Expiring");

            if (zone == "YOUR_TAPSELL_INTERSTITIAL_ZONE_ID")
            {
                interstitialAvailable = false;
                interstitialAd = null;
            }
            else
            {
                available = false;
                ad = null;
            }

            // Ad has expired. You will need to request a new ad.
            requestAd(result.zoneId, false);
        });
    }
        
    // Update is called once per frame
    void Update()
    {
        // On Android the coins arrive through the reward listener. On other platforms 20 coins are
        // granted directly.
        if (ButtonsList["BtnAdplay"].Clicked)
        {
            adplayclicked = true;

            SoundGallery.PlaySound("Click3");
            if (Application.platform == RuntimePlatform.Android)
            {
                if (MainMenu.MainMainMenu.CheckInternet())
                {
                    requestAd("YOUR_TAPSELL_REWARDED_ZONE_ID", true);
                    TapsellShowOptions options = new TapsellShowOptions();
                    options.backDisabled = false;
                    options.immersiveMode = false;
                    options.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
                    options.showDialog = true;
                    if (available)
                    {
                        available = false;
                        Tapsell.showAd(ad, options);        // To showing ad when the user has click on an ad unit.
                    }
                }

            }
            else
            {
                StoreInventory.GiveItem("currency_coin", 20);
                StorageData.MainStorageData.UpdateCurrencyData();
            }
        }

        // The interstitial is shown first, then the current season scene reloads.
        if (ButtonsList["BtnRestart"].Clicked)
        {
            if (MainMenu.MainMainMenu.CheckInternet())
            {
                requestAd("YOUR_TAPSELL_INTERSTITIAL_ZONE_ID", true);
                TapsellShowOptions options = new TapsellShowOptions();
                options.backDisabled = false;
                options.immersiveMode = false;
                options.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
                options.showDialog = true;
                if (interstitialAvailable)
                {
                    interstitialAvailable = false;
                    Tapsell.showAd(interstitialAd, options);        // To showing ad when the user has click on an ad unit.
                }
            }
            
            
            SoundGallery.PlaySound("Click3");
            Application.LoadLevel(GlobalContent.MainGlobalContent.LevelPackInfos[StorageData.MainStorageData.SeasonNum].SceneName);
            return;
        }

        


        // The interstitial is shown first, then the game returns to the main menu.
        if (ButtonsList["BtnExit"].Clicked)
        {
            StorageData.MainStorageData.UpdateCurrencyData();
            if (MainMenu.MainMainMenu.CheckInternet())
            {
                requestAd("YOUR_TAPSELL_INTERSTITIAL_ZONE_ID", true);
                TapsellShowOptions options = new TapsellShowOptions();
                options.backDisabled = false;
                options.immersiveMode = false;
                options.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
                options.showDialog = true;
                if (interstitialAvailable)
                {
                    interstitialAvailable = false;
                    Tapsell.showAd(interstitialAd, options);        // To showing ad when the user has click on an ad unit.
                }
            }
            SoundGallery.PlaySound("Click3");
            Application.LoadLevel("Menu");
            return;
        }


    }
}

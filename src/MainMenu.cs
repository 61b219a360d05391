/*
 * Runs the main menu: it attaches the coin and score tabs, starts the ad services, and each frame
 * reads its buttons to navigate, buy the full version or earn coins from rewarded videos. A video
 * goes through requestAd, which keeps the latest ready ad in the static available and ad fields,
 * and through the reward listener, which credits 20 coins and counts the view. After seven views
 * the video button is locked, and TimeCalculation runs every frame to show the time left in the
 * day and to unlock the button on a later day.
 */
using UnityEngine;
using TapsellSDK;
using System;
using Soomla.Store;

public class MainMenu : Menu
{
    public Texture[] AdsImages;

    private string[] AdsLinks = { "myket://details?id=com.example.gameone", "myket://details?id=com.example.gametwo" };

    /// <summary>
    /// Set in Awake to the most recently awoken main menu; ProductMenu calls CheckInternet through
    /// it.
    /// </summary>
    public static MainMenu MainMainMenu;

    /// <summary>
    /// True from the moment an ad arrives in requestAd's callback until it is shown or expires;
    /// being static, it is shared by all MainMenu instances.
    /// </summary>
    public static bool available;

    public static TapsellAd ad;

    private void Awake()
    {
        MainMainMenu = this;
        UpdateButtonList();
    }

    void Start()
    {
        // Parenting the tabs to this menu means they are destroyed along with it when a button
        // replaces this menu.
        Menu tempMenu = MenuControl.GeneralMenuControl.ShowMenu("CoinScoreTabs");
        tempMenu.transform.parent = transform;
        tempMenu.ParentMenu = this;

        ir.myteam.plugin.adsdk.init("YOUR_ADSDK_KEY", false, true);
        Tapsell.initialize("YOUR_TAPSELL_KEY");
        // Asks for a cached video ad now, so one may already be held when the video button is
        // first clicked.
        requestAd("YOUR_VIDEO_ZONE_ID", true);

        // A view counts only when the ad was watched to the end and the reward granted: 20 coins
        // are added, the cached currency refreshed and the view count saved.
        Tapsell.setRewardListener(delegate (TapsellAdFinishedResult result)
        {
            Debug.Log("onFinished" + ", adId:" + result.adId + ", zoneId:" + result.zoneId + ", completed:" + result.completed + ", rewarded:" + result.rewarded);
            if (result.completed && result.rewarded)
            {
                StoreInventory.GiveItem("currency_coin", 20);

                StorageData.MainStorageData.UpdateCurrencyData();
                StorageData.MainStorageData.VideoCountSeen++;
                StorageData.MainStorageData.SaveGameData();

                // The seventh rewarded view locks the button and stores today's day of year;
                // TimeCalculation then sets the countdown label, and UpdateButtonList runs in
                // either case.
                if (StorageData.MainStorageData.VideoCountSeen >= 7)
                {
                    ButtonsList["BtnAdplay"].InActive = true;
                    StorageData.MainStorageData.LastDayVideoSeen = System.DateTime.Now.DayOfYear;
                    StorageData.MainStorageData.SaveGameData();
                    TimeCalculation();
                }
                UpdateButtonList();
            }
        });

        // Owning the full version hides the purchase button and its text and passes setDisabled to
        // an Android Java plugin class.
        if (StorageData.MainStorageData.FullVersion)
        {
            ButtonsList["BtnFullVersion"].InActive = true;
            ButtonsList["FullVersionText"].gameObject.SetActive(false);
            AndroidJavaClass adadPlugin = new AndroidJavaClass("ir.adad.AdadUnityPlugin");
            adadPlugin.CallStatic("setDisabled", "true");
        }

        // A banner is requested unless the full version is owned and the device has no network;
        // its callbacks only log.
        if (!StorageData.MainStorageData.FullVersion || MainMainMenu.CheckInternet())
            Tapsell.requestBannerAd("YOUR_BANNER_ZONE_ID", TapsellSDK.BannerType.BANNER_320x50, Gravity.TOP, Gravity.CENTER, _ => Debug.Log("Action: onBannerRequestFilledAction"), _ => Debug.Log("Action: onNoBannerAdAvailableAction"), _ => Debug.Log("Action: onBannerAdErrorAction"), _ => Debug.Log("Action: onNoNetworkAction"), _ => Debug.Log("Action: onHideBannerAction"));
    }


    /// <summary>
    /// Repeats the full-version part of Start each frame, so a purchase completed after Start still
    /// hides the purchase controls.
    /// </summary>
    void checkbuy()
    {
        if (StorageData.MainStorageData.FullVersion)
        {
            ButtonsList["BtnFullVersion"].InActive = true;
            ButtonsList["FullVersionText"].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only the day of year is compared with LastDayVideoSeen. On that same day the button stays
    /// locked with the time to midnight; on any other day, once seven or more views are counted,
    /// the count is reset to 0, saved and the button unlocked with its normal label. Below seven
    /// nothing changes.
    /// </summary>
    public void TimeCalculation()
    {

        int currentDay = System.DateTime.Now.DayOfYear;
        if (currentDay == StorageData.MainStorageData.LastDayVideoSeen)
        {
            int currentHour = System.DateTime.Now.Hour;
            int currentMin = System.DateTime.Now.Minute;

            Debug.Log(StorageData.MainStorageData.VideoCountSeen);
            // The minutes to midnight. Example: at 14:20, hourLeft = 9 and minLeft = 40; at 14:00,
            // 10 and 0.
            int hourLeft = (24 * 60 - currentHour * 60 - currentMin) / 60;
            int minLeft = (60 - currentMin) % 60;

            ButtonsList["BtnAdplay"].InActive = true;
            ButtonsList["BtnAdplay"].Text = "ﻪﻘﯿﻗﺩ " + minLeft + " و ﺖﻋﺎﺳ " + hourLeft;
        }
        else if (StorageData.MainStorageData.VideoCountSeen >= 7)
        {
            StorageData.MainStorageData.VideoCountSeen = 0;
            StorageData.MainStorageData.SaveGameData();
            ButtonsList["BtnAdplay"].InActive = false;
            ButtonsList["BtnAdplay"].Text = "ﻥﺎﮕﯾﺍﺭ ﻪﮑﺳ 20 ﺖﻓﺎﯾﺭﺩ";
        }
    }
    /// <summary>
    /// Success stores the ad in the static fields; the no-ad, error and no-network callbacks only
    /// log. On expiry the fields are cleared and the same zone is requested again without caching.
    /// </summary>
    private void requestAd(string zone, bool cached)
    {
        Tapsell.requestAd(zone, cached, result =>
        {
            Debug.Log("Action: onAdAvailable");
            available = true;
            ad = result;
        }, zoneId => Debug.Log("No Ad Available"), getException => { Debug.Log(getException.error); }, zoneId => Debug.Log("No Network: " + zoneId), result =>
        {
            Debug.Log("Expiring");
            available = false;
            ad = null;
            requestAd(result.zoneId, false);
        });
    }
    void Update()
    {
        StorageData.MainStorageData.UpdateVersionState();
        checkbuy();
        TimeCalculation();

        if (ButtonsList["BtnAdplay"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            if (Application.platform == RuntimePlatform.Android)
            {
                if (CheckInternet())
                {
                    // showAd takes the ad the field holds now, if it has arrived and not been
                    // shown yet. The new request refills the field through its callback.
                    requestAd("YOUR_VIDEO_ZONE_ID", true);
                    TapsellShowOptions options = new TapsellShowOptions();
                    options.backDisabled = false;
                    options.immersiveMode = false;
                    options.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
                    options.showDialog = true;
                    if (available)
                    {
                        available = false;
                        Tapsell.showAd(ad, options);
                    }
                }
            }
            else
            {
                // Off Android no ad is shown: the click credits the reward at once, following the
                // listener's steps except for UpdateButtonList.
                Debug.Log("s");
                StoreInventory.GiveItem("currency_coin", 20);
                StorageData.MainStorageData.UpdateCurrencyData();
                StorageData.MainStorageData.VideoCountSeen++;
                StorageData.MainStorageData.SaveGameData();
                if (StorageData.MainStorageData.VideoCountSeen >= 7)
                {
                    ButtonsList["BtnAdplay"].InActive = true;
                    StorageData.MainStorageData.LastDayVideoSeen = System.DateTime.Now.DayOfYear;
                    StorageData.MainStorageData.SaveGameData();
                    TimeCalculation();
                }
            }
        }

        // The navigation branches show the next menu, destroy this one and return, so no later
        // button is read in that frame.
        if (ButtonsList["BtnStart"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            MenuControl.GeneralMenuControl.ShowMenu("SeasonsMenu");
            Destroy(gameObject);
            return;
        }
        else if (ButtonsList["BtnInventory"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            MenuControl.GeneralMenuControl.ShowMenu("InventoryMenu");
            Destroy(gameObject);
            return;
        }
        else if (ButtonsList["BtnFullVersion"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            // After the purchase call the version state is read again; if it is now full, a new
            // MainMenu replaces this one so its Start applies the full-version layout. The method
            // returns either way.
            StoreInventory.BuyItem("Full_Version");

            StorageData.MainStorageData.UpdateVersionState();

            if (StorageData.MainStorageData.FullVersion)
            {
                MenuControl.GeneralMenuControl.ShowMenu("MainMenu");
                Destroy(gameObject);
            }
            return;
        }
        if (ButtonsList["BtnComment"].Clicked)
        {
            Application.OpenURL("myket://comment?id=com.example.thisgame");
        }
        if (ButtonsList["BtnProduct"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            MenuControl.GeneralMenuControl.ShowMenu("ProductMenu");
            Destroy(gameObject);
            return;
        }
        if (ButtonsList["BtnExit"].Clicked)
        {
            Application.Quit();
        }
        if (ButtonsList["BtnCheat"].Clicked)
        {
            StoreInventory.GiveItem("currency_coin", 10000);
            StoreInventory.GiveItem("currency_gem", 1000);
            StorageData.MainStorageData.UpdateCurrencyData();
        }
    }


    public bool CheckInternet()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

/*
 * Runs the product menu: it attaches the coin and score tabs, offers the same rewarded video as
 * the main menu, and opens store pages for other games. It keeps its own static available and ad
 * pair filled by requestAd, while the view count and LastDayVideoSeen are shared with the main
 * menu through StorageData.MainStorageData, so a limit reached in one menu holds in the other.
 */
using UnityEngine;
using TapsellSDK;
using System;

public class ProductMenu : Menu
{
    /// <summary>
    /// Separate from MainMenu's fields of the same names, so an ad fetched there is not shown here.
    /// </summary>
    public static bool available;

    public static TapsellAd ad;
    private void Awake()
    {
        UpdateButtonList();
    }

    void Start()
    {
        Menu tempMenu = MenuControl.GeneralMenuControl.ShowMenu("CoinScoreTabs");
        tempMenu.transform.parent = transform;
        tempMenu.ParentMenu = this;
        requestAd("YOUR_VIDEO_ZONE_ID", true);

        // Same reward rule as the main menu's listener: a finished and rewarded view adds 20 coins
        // and is counted, and the seventh locks the button and starts the countdown.
        Tapsell.setRewardListener(delegate (TapsellAdFinishedResult result)
        {
            Debug.Log("onFinished" + ", adId:" + result.adId + ", zoneId:" + result.zoneId + ", completed:" + result.completed + ", rewarded:" + result.rewarded);
            if (result.completed && result.rewarded)
            {

                Soomla.Store.StoreInventory.GiveItem("currency_coin", 20);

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
        });
    }
    /// <summary>
    /// Same flow as MainMenu.requestAd, writing this class's fields: an expired ad is dropped and
    /// its zone requested again uncached.
    /// </summary>
    void requestAd(string zone, bool cached)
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

        // Called every frame, so the countdown text follows the clock and a new day unlocks the
        // button while this menu is open.
        TimeCalculation();
        if (ButtonsList["BtnAdplay"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            if (Application.platform == RuntimePlatform.Android)
            {
                // Uses the main menu's static instance for the network check.
                if (MainMenu.MainMainMenu.CheckInternet())
                {
                    // A fresh ad is requested on each click, before the one already held is shown.
                    requestAd("YOUR_VIDEO_ZONE_ID", true);
                    TapsellShowOptions options = new TapsellShowOptions();
                    options.backDisabled = false;
                    options.immersiveMode = false;
                    options.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
                    options.showDialog = true;
                    // Only an ad that has arrived and not been shown yet is shown.
                    if (available)
                    {
                        available = false;
                        Tapsell.showAd(ad, options);
                    }
                }
            }
            else
            {
                // Off Android the reward is credited at once, with the same steps as the listener.
                Soomla.Store.StoreInventory.GiveItem("currency_coin", 20);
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
        // This branch does not return, so the product buttons below are still read in the same
        // frame.
        if (ButtonsList["BtnBack"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            MenuControl.GeneralMenuControl.ShowMenu("MainMenu");
            Destroy(gameObject);
        }
        if (ButtonsList["BtnP1"].Clicked)
        {
            // Each product button opens a store page through a URI; the last one opens a web page
            // and is the only one that plays the click sound.
            Application.OpenURL("myket://details?id=com.example.gameone");
        }
        if (ButtonsList["BtnP2"].Clicked)
        {
            Application.OpenURL("myket://details?id=com.example.gamethree");
        }
        if (ButtonsList["BtnP3"].Clicked)
        {
            Application.OpenURL("myket://details?id=com.example.gamefour");
        }
        if (ButtonsList["BtnP4"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            Application.OpenURL("http://myket.ir/DeveloperApps.aspx?Packagename=com.example.gameone");
        }
    }
    /// <summary>
    /// Same rule as MainMenu.TimeCalculation. Example: at 23:59 the text shows 0 hours and 1
    /// minute, at 14:00 10 hours and 0 minutes.
    /// </summary>
    public void TimeCalculation()
    {

        int currentDay = System.DateTime.Now.DayOfYear;
        if (currentDay == StorageData.MainStorageData.LastDayVideoSeen)
        {
            int currentHour = System.DateTime.Now.Hour;
            int currentMin = System.DateTime.Now.Minute;

            Debug.Log(StorageData.MainStorageData.VideoCountSeen);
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
}

/*
 * Shows the level-complete screen. Start scores the finished level from the remaining score, time
 * and arrows, turns that into 0 to 3 stars, records the pass, and grants coins (plus a gem on a
 * first three-star finish) at once. Update then only animates those numbers: it drains each
 * counter into a running total in fixed phases, fills the star bar and finally reveals the coin
 * and gem rewards. The same Update handles the Next, Restart, Exit and rewarded-video buttons;
 * Next on certain levels, Restart and Exit try to show an interstitial when online. Ad objects and
 * their ready flags live in static fields filled by requestAd's callbacks and read by the button
 * handlers.
 */
using UnityEngine;
using System;
using TapsellSDK;
using Soomla.Store;

public class LevelPassMenu : Menu
{
    /// <summary>
    /// Set true by requestAd's success callback and cleared when the ad is shown or expires;
    /// because they are static, a flag set while one instance was open is still seen by the next.
    /// </summary>
    public static bool available, interstitialAvailable;

    public static TapsellAd ad, interstitialAd;

    void Awake()
    {
        UpdateButtonList();
    }
    /// <summary>
    /// Animation phase for Update: 0 score, 1 time, 2 arrows, 3 stars, 4 reveal rewards, 5 idle;
    /// phases only move forward.
    /// </summary>
    int state = 0;
    /// <summary>
    /// Set by the rewarded-video button and cleared after a reward is granted, so the reward
    /// listener pays only for a video started from this screen.
    /// </summary>
    public bool adplayclicked = false;

    /// <summary>
    /// Display counters copied from GameControl in Start and counted down by Update, while
    /// TotalScore counts up as they drain.
    /// </summary>
    int ScoreCounter;
    float TimeCounter;
    int ArrowCounter;
    int StarCounter;
    int TotalScore;
    /// <summary>
    /// Stars earned, 0 to 3, fixed in Start; StarCounter climbs to it in phase 3.
    /// </summary>
    int starNum;
    /// <summary>
    /// Star-bar frames indexed by StarCounter, so at least four entries (0 to 3 stars) are needed.
    /// </summary>
    public Texture[] StartBarFrams;

    // Use this for initialization
    void Start()
    {
        // Both zones are requested cached as the screen opens, so an ad can be ready by the time a
        // button is pressed.
        requestAd("YOUR_TAPSELL_REWARDED_ZONE_ID", true);
        requestAd("YOUR_TAPSELL_INTERSTITIAL_ZONE_ID", true);
        
        
        // The listener captures this instance and grants 20 coins only when the video was
        // completed, rewarded and started from this screen's button.
        Tapsell.setRewardListener(delegate (TapsellAdFinishedResult result) {
            Debug.Log("onFinished, adId:" + result.adId + ", zoneId:" + result.zoneId + ", completed:" + result.completed + ", rewarded:" + result.rewarded);
            if( result.completed && result.rewarded && adplayclicked) {
                StoreInventory.GiveItem("currency_coin", 20);
                StorageData.MainStorageData.UpdateCurrencyData();

                adplayclicked = false;    
            }
        });

        
        TotalScore = 0;

        ScoreCounter = GameControl.MainGameControl.CurrentScore;
        TimeCounter = GameControl.MainGameControl.RemainingTime;
        ArrowCounter = GameControl.MainGameControl.ArrowCount;

        // Example: a score of 300, 30.5 s left and 2 arrows give 300 + (int)61.0 + 80 = 441.
        int Score = ScoreCounter + (int)(2f * TimeCounter) + 40 * ArrowCounter;
        // Each third of MaxStarScore is worth one star, and the 3f divisor makes this float
        // division. With MaxStarScore 900, 441 / 300 = 1.47, which truncates to 1 star below; any
        // score at or above MaxStarScore clamps to 3.
        float StarScore = Score / (GameControl.MainGameControl.CurrentLevel.MaxStarScore / 3f);

        starNum = Mathf.Clamp((int)StarScore, 0, 3);
        StarCounter = 0;

        // The gem is given only when this run earns three stars and the stored stars for this
        // level (global index SeasonNum*10 + LevelNum) were fewer. The stored value is read before
        // PassLevel is called with the new count.
        if (starNum == 3 && StorageData.MainStorageData.LevelsStars[StorageData.MainStorageData.SeasonNum * 10 + StorageData.MainStorageData.LevelNum] < starNum)
            GemCount = 1;


        StorageData.MainStorageData.PassLevel(starNum);
        // Coins come from the same score: 441 / 20 = 22.05, plus 1 is 23.05, truncated to 23,
        // times 3 is 69. A zero score still gives 3.
        CoinCount = (int)(Score / 20f + 1f) * 3;

        ButtonsList["CoinCount"].Text = "+" + CoinCount;

        ButtonsList["GemCount"].Text = "+" + GemCount;

        // Reward widgets stay hidden until phase 4 of Update reveals them.
        ButtonsList["Coin"].gameObject.SetActive(false);
        ButtonsList["CoinCount"].gameObject.SetActive(false);
        

        ButtonsList["Gem"].gameObject.SetActive(false);
        ButtonsList["GemCount"].gameObject.SetActive(false);
        

        // Coins and the gem are granted here, once, before any animation; Update only displays
        // them.
        GiveScore();
    }

    void GiveScore()
    {
        // GemCount stays 0 unless the three-star check in Start set it, so this gem grant can be
        // zero.
        StoreInventory.GiveItem("currency_coin", CoinCount);
        StoreInventory.GiveItem("currency_gem", GemCount);
        StorageData.MainStorageData.UpdateCurrencyData();
    }

    
    /// <summary>
    /// The result is kept in a static field, shared by every instance of this class: the
    /// interstitial in interstitialAd, the rewarded video in ad. An expired ad clears its field
    /// and is requested again, uncached.
    /// </summary>
    void requestAd(string zone, bool cached)
    {
        Tapsell.requestAd(zone, cached, delegate (TapsellAd result) {
            // Hash Code of Ad, you will need this to show the ad.
            // You may pass this object to another functions or classes if needed.

            UnityEngine.Debug.Log("Action: onAdAvailable");

            // The zone argument captured by the closure picks the slot, not the returned ad; any
            // zone other than the interstitial one fills the rewarded slot.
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
        
        /// <summary>
        /// Delay is the pause between phases and CountDelay the pause between ticks within a phase.
        /// Both count down by frame time and are clamped to exactly 0, which the == 0 checks below
        /// rely on.
        /// </summary>
        private float Delay = 0f;
        private float CountDelay = 0f;
        int CoinCount;
        int GemCount;
    // Update is called once per frame
    void Update()
    {
        StorageData.MainStorageData.UpdateCurrencyData();
        Delay -= Time.deltaTime;
        
        if (Delay <= 0f)
            Delay = 0f;

        CountDelay -= Time.deltaTime;


        if (CountDelay <= 0f)
            CountDelay = 0f;

        switch (state)
        {
            // A tick happens only when both timers are 0. Starting from 12, ticks leave 7, 2 and
            // -3 with the total at 15, and adding -3 then gives 12. Starting from 0, one tick
            // still plays and the total returns to 0.
            case 0:
                if (Delay == 0 && CountDelay == 0)
                {
                    SoundGallery.PlaySound("Click3");
                    // The score drains 5 points per tick, about every 0.01 s, and each tick adds 5
                    // to the total; the last tick takes back what it drained past zero.
                    ScoreCounter-=5;
                    TotalScore+=5;
                    CountDelay = 0.01f;

                    if (ScoreCounter <= 0)
                    {
                        state = 1;
                        TotalScore += ScoreCounter;
                        ScoreCounter = 0;
                        Delay = 1f;
                    }

                }
                break;
            case 1:
                // Time drains one second per tick, each worth 2 points. A fractional remainder
                // costs a whole tick, so 30.5 s takes 31 ticks before TimeCounter reaches zero or
                // below.
                if (TimeCounter <= 0)
                {
                    state = 2;
                    // Clamped so the time display never shows a negative value.
                    TimeCounter = 0;
                    Delay = 1f;
                }
                else if (Delay == 0 && CountDelay == 0)
                {
                    SoundGallery.PlaySound("Click3");
                    TimeCounter--;
                    TotalScore+=2;
                    CountDelay = 0.01f;
                }
                break;
            case 2:
                // Arrows drain one per 0.4 s at 40 points each, the same 40 per arrow used in
                // Start's score.
                if (ArrowCounter <= 0)
                {
                    state = 3;
                    ArrowCounter = 0;
                    Delay = 1f;
                }
                else if (Delay == 0 && CountDelay == 0)
                {
                    SoundGallery.PlaySound("Score1");
                    ArrowCounter--;
                    TotalScore+=40;
                    CountDelay = 0.4f;
                }
                break;
            // Stars fill one per 0.3 s up to starNum; with zero stars the phase ends right after
            // its one-second Delay.
            case 3:
                if (Delay == 0)
                {
                    if (StarCounter >= starNum)
                    {
                        state = 4;
                        StarCounter = starNum;
                        Delay = 1f;
                    }
                    else if (CountDelay == 0)
                    {
                        SoundGallery.PlaySound("Score1");
                        StarCounter++;
                        CountDelay = 0.3f;
                    }
                }
                break;
            case 4:
                // Coin widgets are always revealed, gem widgets only when a gem was granted. State
                // 5 has no case, so the screen then idles.
                if (Delay == 0)
                {
                    SoundGallery.PlaySound("ChangeItem1");
                    ButtonsList["Coin"].gameObject.SetActive(true);
                    ButtonsList["CoinCount"].gameObject.SetActive(true);

                    if (GemCount > 0)
                    {
                        ButtonsList["Gem"].gameObject.SetActive(true);
                        ButtonsList["GemCount"].gameObject.SetActive(true);

                    }

                    state = 5;
                    Delay = 1f;
                }
                break;
        }

        // Counters are redrawn every frame, whatever the phase.
        ButtonsList["CounterScore"].Text = ScoreCounter.ToString();
        ButtonsList["CounterTime"].Text = GeneralHelper.TimeToString(TimeSpan.FromSeconds(TimeCounter));
        ButtonsList["CounterArrow"].Text = ArrowCounter.ToString();
        ButtonsList["TotalScore"].Text = TotalScore.ToString();


        ButtonsList["Stars"].Background = StartBarFrams[StarCounter];
       


        // Button handlers run every frame, even mid-animation. Next, Restart and Exit each load a
        // scene and return, so no later handler runs that frame.
        if (ButtonsList["BtnNext"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
                        
            // On the listed level numbers an interstitial is tried first, and only if the internet
            // check passes.
            switch (StorageData.MainStorageData.LevelNum)
            {
                case 4:
                case 8:
                case 12:
                case 16:
                case 20:
                case 24:
                case 28:
                case 32:
                case 36:
                case 40:
                case 44:
                case 48:

                    if(MainMenu.MainMainMenu.CheckInternet())
                    {
                        // A fresh cached request is made, but only an ad flagged available at this
                        // point is shown; otherwise the level advances without one.
                        requestAd("YOUR_TAPSELL_INTERSTITIAL_ZONE_ID", true);
                        TapsellShowOptions options = new TapsellShowOptions();
                        options.backDisabled = false;
                        options.immersiveMode = false;
                        options.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
                        options.showDialog = true;
                        if (interstitialAvailable)
                        {
                            // The flag is cleared before showing, so the same ad object is not
                            // shown twice.
                            interstitialAvailable = false;
                            Tapsell.showAd(interstitialAd, options);        // To showing ad when the user has click on an ad unit.
                        }
                    }

                    break;
            }
            
            // LevelNum is the 0 to 9 position inside a season. Below 9 it advances, is saved and
            // the season's scene loads; after the tenth level control returns to the menu.
            if (StorageData.MainStorageData.LevelNum < 9)
            {
                StorageData.MainStorageData.LevelNum++;
                StorageData.MainStorageData.SaveGameData();
                Application.LoadLevel(GlobalContent.MainGlobalContent.LevelPackInfos[StorageData.MainStorageData.SeasonNum].SceneName);
            }
            else
            {
                Application.LoadLevel("Menu");
                
            }
            return;
        }



        if (ButtonsList["BtnAdplay"].Clicked)
        {
            // Set before anything else, so the reward listener accepts this video's result.
            adplayclicked = true;
            
            SoundGallery.PlaySound("Click3");
            // Outside Android no video plays and the 20 coins are granted directly.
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
                    // If no rewarded ad is ready, nothing is shown and adplayclicked stays set.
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


        // Restart reloads the season scene without changing LevelNum.
        if (ButtonsList["BtnRestart"].Clicked)
        {
            SoundGallery.PlaySound("Click3");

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

            Application.LoadLevel(GlobalContent.MainGlobalContent.LevelPackInfos[StorageData.MainStorageData.SeasonNum].SceneName);
            return;
        }


        // Exit tries the same interstitial as Restart before returning to the menu.
        if (ButtonsList["BtnExit"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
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
            Application.LoadLevel("Menu");
            return;
        }
    }
}

/*
 * Runs the in-game HUD: the score bar and count-up score text, remaining targets and time, arrow
 * icons, a hit marker, and the video, exit and restart buttons. It builds on Menu, whose
 * ButtonsList is filled in Awake and then looked up by name in Start and every Update. Ad state
 * lives in static fields shared with the Tapsell callbacks set up in requestAd, so an ad loaded in
 * one scene stays flagged after a scene load. A finished rewarded video calls rewardtapligh to add
 * one arrow, and exit and restart may show an interstitial before loading the next scene.
 */
using System;
using UnityEngine;
using TapsellSDK;

public class GameUI : Menu
{
    public ProgressBar ScoreBar;
    public Texture ArrowIcon1, TargetCircle1;
    /// <summary>
    /// Displayed score that climbs one point per frame toward CurrentScore.
    /// </summary>
    float TempScore;
    bool ShowHitPointEnable;
    float ShowHitPointTime;
    [HideInInspector]
    public float TargetCountColorTime;
    void Awake()
    {
        UpdateButtonList();
    }

    /// <summary>
    /// Static, so these survive scene loads and are shared by every GameUI instance and the ad
    /// callbacks.
    /// </summary>
    public static bool available = false;
    public static TapsellAd ad;
    public static bool interstitialAvailable = false;
    public static TapsellAd interstitialAd;

    // Use this for initialization
    void Start()
    {
        requestAd("YOUR_TAPSELL_REWARD_ZONE_ID", true);
        requestAd("YOUR_TAPSELL_INTERSTITIAL_ZONE_ID", true);
        // The reward is granted only when the ad reports both completed and rewarded.
        Tapsell.setRewardListener(delegate(TapsellAdFinishedResult result)
        {
            Debug.Log("onFinished, adId:" + result.adId + ", zoneId:" + result.zoneId + ", completed:" + result.completed + ", rewarded:" + result.rewarded);
            if (result.completed && result.rewarded)
            {
                rewardtapligh();
            }
        });
        if (GameControl.MainGameControl.CurrentLevel.MinScoreToWin > 0)
        {
            // The minimum-score marker sits on a 0–1000 scale. With MinScoreToWin 600, a is 0.6,
            // so the marker moves 0.1 of the bar's height from its centre toward smaller y.
            float a = GameControl.MainGameControl.MinScoreToWin / 1000.0f;
            Vector3 pos = ScoreBar.transform.position + new Vector3(0, (0.5f - a) * ScoreBar.transform.localScale.y, 0);
            ButtonsList["ScoreMinBar"].transform.position = pos;
            ButtonsList["ScoreMinText"].transform.position = pos + new Vector3(0.07f, 0, 0);
            ButtonsList["ScoreMinText"].Text = GameControl.MainGameControl.MinScoreToWin.ToString();
        }
        else
        {
            ButtonsList["ScoreMinBar"].gameObject.SetActive(false);
            ButtonsList["ScoreMinText"].gameObject.SetActive(false);
        }
        // A MaxTime of 0 hides the timer, and a nonzero MinScoreToWin hides the target counter.
        if (GameControl.MainGameControl.MaxTime == 0)
        {
            ButtonsList["TimeText"].gameObject.SetActive(false);
            ButtonsList["TimeIcon"].gameObject.SetActive(false);
        }
        if (GameControl.MainGameControl.MinScoreToWin != 0)
        {
            ButtonsList["TargetCount"].gameObject.SetActive(false);
            ButtonsList["TargetIcon"].gameObject.SetActive(false);
        }
        ScoreBar.Amount = 0;

        ButtonsList["TargetCircle"].gameObject.SetActive(false);
        ButtonsList["HitPoint"].gameObject.SetActive(false);
    }

    private void requestAd(string zone, bool cached)
    {
        // Each callback captures zone, so it knows which static slot to fill or clear.
        Action<TapsellAd> adAvailableAction = delegate(TapsellAd result)
        {
            Debug.Log("Action: onAdAvailable");
            // The interstitial has a slot of its own, so it never takes the rewarded video's place.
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
        };
        Action<string> noAdAvailableAction = delegate(string zoneId)
        {
            Debug.Log("No Ad Available");
        };
        Action<TapsellError> errorAction = delegate(TapsellError error)
        {
            Debug.Log(error.error);
        };
        Action<string> noNetworkAction = delegate(string zoneId)
        {
            Debug.Log("No Network: " + zoneId);
        };
        Action<TapsellAd> expiringAction = delegate(TapsellAd result)
        {
            Debug.Log("Expiring");
            // An expiring ad clears its slot and requests a fresh one.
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
            requestAd(result.zoneId, false);
        };

        // Registers all five callbacks for this request; only the available and expiring callbacks
        // change state, and the rest just log.
        Tapsell.requestAd(zone, cached, adAvailableAction, noAdAvailableAction, errorAction, noNetworkAction, expiringAction);
    }

    // Update is called once per frame
    void Update()
    {
        TargetCountColorTime -= Time.deltaTime;
        if (TargetCountColorTime < 0)
            TargetCountColorTime = 0;
        // Color.Lerp clamps, so a value of 1 or more shows pure red and 0 shows pure white.
        ButtonsList["TargetCount"].TextColor = Color.Lerp(Color.white, Color.red, TargetCountColorTime);
        ScoreBar.Amount = GameControl.MainGameControl.CurrentScore / 1000.0f;
        // If CurrentScore falls below the shown value, the clamp snaps the display straight down.
        TempScore++;
        if (TempScore >= GameControl.MainGameControl.CurrentScore)
            TempScore = GameControl.MainGameControl.CurrentScore;
        ButtonsList["ScoreText"].Text = ((int)TempScore).ToString();
        ButtonsList["TargetCount"].Text = (GameControl.MainGameControl.Targets.Count - GameControl.MainGameControl.HitCount).ToString();

        // TimeToString shows only minutes, seconds and hundredths.
        ButtonsList["TimeText"].Text = GeneralHelper.TimeToString(System.TimeSpan.FromSeconds(GameControl.MainGameControl.RemainingTime));

        if (ButtonsList["BtnAddVideo"].Clicked)
        {

            // Off Android no ad is shown, and the reward is granted at once.
            if(Application.platform == RuntimePlatform.Android)
            {

                if (MainMenu.MainMainMenu.CheckInternet())
                {
                    requestAd("YOUR_TAPSELL_REWARD_ZONE_ID", true);
                    TapsellShowOptions showOptions = new TapsellShowOptions();
                    showOptions.backDisabled = false;
                    showOptions.immersiveMode = false;
                    showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
                    showOptions.showDialog = true;
                    // Only an ad that has arrived and not been shown yet is shown; the request just
                    // before refills the slot for later.
                    if (available)
                    {
                        available = false;
                        Tapsell.showAd(ad, showOptions);
                    }
                }
            }
            else
            {

                rewardtapligh();
            }


        }
        if (ButtonsList["BtnExit"].Clicked)
        {
            // Currency is saved before leaving, whether or not an ad is shown.
            StorageData.MainStorageData.UpdateCurrencyData();

            if (MainMenu.MainMainMenu.CheckInternet())
            {
                requestAd("YOUR_TAPSELL_INTERSTITIAL_ZONE_ID", true);
                TapsellShowOptions showOptions = new TapsellShowOptions();
                showOptions.backDisabled = false;
                showOptions.immersiveMode = false;
                showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
                showOptions.showDialog = true;
                if (interstitialAvailable)
                {
                    interstitialAvailable = false;
                    Tapsell.showAd(interstitialAd, showOptions);
                }
            }

            SoundGallery.PlaySound("Click3");
            // Returning ends this frame's Update right after the scene load is requested, so no
            // later checks run.
            Application.LoadLevel("Menu");
            return;
        }
        else
            if (ButtonsList["BtnRestart"].Clicked)
        {
            if(MainMenu.MainMainMenu.CheckInternet())
            {
                requestAd("YOUR_TAPSELL_INTERSTITIAL_ZONE_ID", true);
                TapsellShowOptions showOptions = new TapsellShowOptions();
                showOptions.backDisabled = false;
                showOptions.immersiveMode = false;
                showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
                showOptions.showDialog = true;
                if (interstitialAvailable)
                {
                    interstitialAvailable = false;
                    Tapsell.showAd(interstitialAd, showOptions);
                }
            }

            SoundGallery.PlaySound("Click3");
            // Restart reloads the scene of the level pack at the stored SeasonNum.
            Application.LoadLevel(GlobalContent.MainGlobalContent.LevelPackInfos[StorageData.MainStorageData.SeasonNum].SceneName);
            return;
        }
        // The hit marker hides itself five seconds after the last ShowHitPoint call.
        if (ShowHitPointEnable && Time.time > ShowHitPointTime + 5)
        {
            ShowHitPointEnable = false;
            ButtonsList["TargetCircle"].gameObject.SetActive(false);
            ButtonsList["HitPoint"].gameObject.SetActive(false);
        }
    }
    public void ShowHitPoint(Vector3 pos)
    {
        ButtonsList["TargetCircle"].gameObject.SetActive(true);
        ButtonsList["HitPoint"].gameObject.SetActive(true);
        // pos is relative to the circle. With the default centred Origin and a circle scale x of
        // 0.2, pos (1, 0) gives an offset of 0.1 and puts the marker on the right edge.
        ButtonsList["HitPoint"].transform.position = ButtonsList["TargetCircle"].transform.position + 0.5f * new Vector3(ButtonsList["TargetCircle"].transform.localScale.x * pos.x,
            ButtonsList["TargetCircle"].transform.localScale.y * pos.y, 0);
        ShowHitPointTime = Time.time;
        ShowHitPointEnable = true;
    }

    void OnGUI()
    {
        // Depth 5 is lower than the buttons' default 10, so the arrow icons draw in front of them.
        GUI.depth = 5;
        // Draws one icon per ArrowCount, starting at (0.04, 0.1) of the screen and stepping 0.02
        // of the width to the right.
        GeneralHelper.DrawTextureQueue(new Vector2(0.04f, 0.1f), new Vector2(0.03f, 0.07f), new Vector2(0.02f, 0), GameControl.MainGameControl.ArrowCount, ArrowIcon1);
    }


    public void rewardtapligh()
    {
        Debug.Log(GameControl.MainGameControl.ArrowCount);
        // Adds one arrow for counts 1 through 10; any other count, such as 0 or 11, is left
        // unchanged.
        if (GameControl.MainGameControl.ArrowCount == 1)
        {
            GameControl.MainGameControl.ArrowCount = 2;
        }
        else if (GameControl.MainGameControl.ArrowCount == 2)
        {
            GameControl.MainGameControl.ArrowCount = 3;
        }
        else if (GameControl.MainGameControl.ArrowCount == 3)
        {
            GameControl.MainGameControl.ArrowCount = 4;
        }
        else if (GameControl.MainGameControl.ArrowCount == 4)
        {
            GameControl.MainGameControl.ArrowCount = 5;
        }
        else if (GameControl.MainGameControl.ArrowCount == 5)
        {
            GameControl.MainGameControl.ArrowCount = 6;
        }
        else if (GameControl.MainGameControl.ArrowCount == 6)
        {
            GameControl.MainGameControl.ArrowCount = 7;
        }
        else if (GameControl.MainGameControl.ArrowCount == 7)
        {
            GameControl.MainGameControl.ArrowCount = 8;
        }
        else if (GameControl.MainGameControl.ArrowCount == 8)
        {
            GameControl.MainGameControl.ArrowCount = 9;
        }
        else if (GameControl.MainGameControl.ArrowCount == 9)
        {
            GameControl.MainGameControl.ArrowCount = 10;
        }
        else if (GameControl.MainGameControl.ArrowCount == 10)
        {
            GameControl.MainGameControl.ArrowCount = 11;
        }
    }
}

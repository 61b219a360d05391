/*
 * Runs a four-tab shop menu. It previews one bow or arrow at a time at a scene anchor, lets the
 * player equip owned items or unlock locked ones with coins or gems, and grants free coins or gems
 * for watching rewarded video ads. Start attaches a currency sub-menu, requests a rewarded ad and
 * a native banner ad, and registers the reward listener. After that, Update polls the named
 * buttons each frame and sends clicks to the bow, arrow, coin and gem handlers, while ChangeBow
 * and ChangeArrow rebuild the preview and the select button after each change. Static ad fields
 * and instance flags let the request callbacks, click handlers and reward listener agree on which
 * ad is ready and which reward is owed.
 */
using System;
using UnityEngine;
using Soomla.Store;
using TapsellSDK;

public class InventoryMenu : Menu
{
	/// <summary>
	/// Filled by the native banner request callback. OnGUI draws the banner only while this is
	/// non-null.
	/// </summary>
	public static TapsellNativeBannerAd nativeAd;
	/// <summary>
	/// Reset to false each time a new native ad arrives, so OnGUI reports that ad's impression
	/// once.
	/// </summary>
	bool nativeAdShown;
	/// <summary>
	/// Set true when a rewarded ad is delivered and cleared when one is shown or expires. Every
	/// show path checks and clears it, so each delivered ad is passed to showAd at most once by
	/// this menu.
	/// </summary>
	public static bool available;
	/// <summary>
	/// The last rewarded ad delivered by requestAd's callback, read by every showAd call in Update.
	/// </summary>
	public static TapsellAd ad;
	
    /// <summary>
    /// Set by the bow or arrow select handler when it starts a video unlock.
    /// TaplighAdCompletelyShowed reads each flag and clears it.
    /// </summary>
    public bool bowwatchvideoclicked;
    public bool arrowwatchvideoclicked;
    //---------------------------------------------------
    public GameObject[] Tabs;
    //Current Tab
    int TabNum = 0;
    //--------------
    Transform ObjectPoint;
    //WatchObjects
    GameObject CurrentObject;
    //--------------
    Bow bow;
    ArrowProjectile arrow;
    //current Objects
    int BowNum, ArrowNum;
    /// <summary>
    /// Videos still to watch before a video bow or arrow unlocks. The select button shows this
    /// number, and TaplighAdCompletelyShowed counts it down.
    /// </summary>
    int BowVideoCounter = 6;
    int ArrowVideoCounter = 6;
    //--------------
    public ProgressBar[] BowProbs;
    /// <summary>
    /// BowProbs slots 0 to 2 show pull speed, throw speed and accuracy. ArrowProbs slots 0 and 1
    /// show speed and lightness, so each array needs at least that many entries.
    /// </summary>
    public ProgressBar[] ArrowProbs;
    //---------------------------------------
    public Texture LockIcon1;
    public Texture CheckIcon1;
    public Texture CoinIcon1;
    public Texture GemIcon1;
    public Texture VideoIcon1;
    /// <summary>
    /// The coin and gem tabs set these only just before showing an ad. The reward listener uses
    /// them to grant currency instead of advancing a bow or arrow video count.
    /// </summary>
    public bool gemcoin;
    public bool coin;
    void Awake()
    {
        // Start and Update look up ButtonsList entries by name, so the button setup runs here in
        // Awake, which comes before both.
        UpdateButtonList();
    }
    //---------------------------------------
    void Start()
	{
		//------------------
		Menu menu = MenuControl.GeneralMenuControl.ShowMenu("CoinScoreTabs");
		// Parenting the currency sub-menu under this menu means that destroying this menu on Back
		// also removes it.
		menu.transform.parent = transform;
		menu.ParentMenu = this;
		// Requested this early so that available may already be true when the player first presses
		// a reward button.
		requestAd("REWARDED_VIDEO_ZONE_ID", true);
		requestNativeBannerAd("NATIVE_BANNER_ZONE_ID");
		// Runs when a rewarded ad finishes. A pending coin or gem flag gets the currency reward
		// and the shared daily count. Any other completed and rewarded ad counts toward a bow or
		// arrow unlock. An unfinished or unrewarded ad only clears the currency flags.
		Tapsell.setRewardListener((TapsellAdFinishedResult result) => 
		{
			Debug.Log("onFinished, adId:" + result.adId + ", zoneId:" + result.zoneId + ", completed:" + result.completed + ", rewarded:" + result.rewarded);
			
			
			
			// Worked example: a gem ad completes with VideoCountSeen at 6. One gem is given, the
			// count becomes 7, BtnGem1 is disabled, today's day is stored, and TimeCalculation
			// switches both free buttons to the countdown. Coin and gem rewards share this one
			// count.
			if(result.completed && result.rewarded && (coin || gemcoin))
			{
				// This check and the coin check below are separate ifs, so if both flags are set,
				// one finished ad grants both rewards.
				if(gemcoin)
				{
					StoreInventory.GiveItem("currency_gem", 1);
					StorageData.MainStorageData.SaveGameData();
					gemcoin = false;
				StorageData.MainStorageData.VideoCountSeen = StorageData.MainStorageData.VideoCountSeen +1;
				StorageData.MainStorageData.SaveGameData();
					//-------------------------------------
					if(StorageData.MainStorageData.VideoCountSeen >= 7)
					{
						ButtonsList["BtnGem1"].InActive = true;
						//-----
						StorageData.MainStorageData.LastDayVideoSeen = System.DateTime.Now.DayOfYear;
						StorageData.MainStorageData.SaveGameData();
						
						//----------------------------------------------
						TimeCalculation();
					}
				}
				if(coin)
				{
					StoreInventory.GiveItem("currency_coin", 20);
					StorageData.MainStorageData.SaveGameData();
					coin = false;
				StorageData.MainStorageData.VideoCountSeen = StorageData.MainStorageData.VideoCountSeen +1;
				StorageData.MainStorageData.SaveGameData();
					//-------------------------------------
					if(StorageData.MainStorageData.VideoCountSeen >= 7)
					{
						ButtonsList["BtnCoin1"].InActive = true;
						//-----
						StorageData.MainStorageData.LastDayVideoSeen = System.DateTime.Now.DayOfYear;
						StorageData.MainStorageData.SaveGameData();
						
						//----------------------------------------------
						TimeCalculation();
					}
				}
			}
			else if(result.completed && result.rewarded){
				// No currency flag is pending, so the finished ad counts toward whichever bow or
				// arrow video unlock was requested.
				TaplighAdCompletelyShowed();
			}
			else
			{
				// Clearing the flags here means a later completed ad does not pay out for a button
				// press whose ad failed or was skipped.
				coin = false;
				gemcoin = false;
			}
		});
        //----
        ObjectPoint = GameObject.Find("ObjectPoint").transform;
        EnableTab(0);
        ChangeBow();
        //-------
        StorageData.MainStorageData.UpdateCurrencyData();
    }
    
    
    /// <summary>
    /// Asks the ad library for a rewarded ad in the given zone. Its callbacks only log or update
    /// the static available and ad fields, so callers never get the ad back directly.
    /// </summary>
    private void requestAd(string zone, bool cached)
	{
		Action<TapsellAd> onAdAvailable =  (TapsellAd result) => {
		Debug.Log("Action: onAdAvailable");
		available = true;
		ad = result;
		};
	
		Action<string> onNoAdAvailable = (string zoneId) => {
		Debug.Log("No Ad Available");
		};
		
		Action<TapsellError> onError = (TapsellError error) => {
		Debug.Log(error.error);
		};
		
		Action<string> onNoNetwork = (string zoneId) => {
		Debug.Log("No Network: " + zoneId);
		};
		
		// An expiring ad is dropped so no show path uses it, and a fresh request for the same zone
		// replaces it.
		Action<TapsellAd> onExpiring = (TapsellAd result) => {
		Debug.Log("Expiring");
		available = false;
		ad = null;
		requestAd(result.zoneId, false);
		};
		// The request is asynchronous. available and ad change only when one of the callbacks
		// above runs.
		Tapsell.requestAd(zone, cached, onAdAvailable, onNoAdAvailable, onError, onNoNetwork, onExpiring);
	}
    //---------------------------------------
    void Update()
    {
    	
        //-------------------------
        //Calculation Seen Videos Time
        //-------------------------
        TimeCalculation();
        //---------------------
        //is Back Clicked?
        if (ButtonsList["BtnBack"].Clicked)
        {
            // The preview hangs under ObjectPoint, not directly under this menu, so it is
            // destroyed explicitly before the menu itself is destroyed.
            SoundGallery.PlaySound("Click3");
            MenuControl.GeneralMenuControl.ShowMenu("MainMenu");
            if (CurrentObject != null)
            {
                Destroy(CurrentObject);
            }
            Destroy(gameObject);

        }
        //----------------------------------------
        //Tabs
        //---------
        for (int i = 0; i < 4; i++)
        {
            // Buttons BtnTab1 to BtnTab4 map to tab indices 0 to 3, matching the four entries
            // EnableTab toggles.
            if (ButtonsList["BtnTab" + (i + 1).ToString()].Clicked)
            {
                SoundGallery.PlaySound("Click3");
                EnableTab(i);
            }
        }
        //----------------------------------------
        //For Bow Tab
        //------------------
        //Bow NEXT && PRIUVIOS
        if (ButtonsList["BtnNext1"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            // BowNum is clamped to 0 to 4, so only the first five entries of GlobalContent's Bows
            // list can be previewed.
            BowNum++;
            if (BowNum > 4)
            {
                BowNum = 4;
            }
            ChangeBow();
        }
        else if (ButtonsList["BtnPrevius1"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            BowNum--;
            if (BowNum < 0)
            {
                BowNum = 0;
            }
            ChangeBow();
        }
        //---------------------
        //Bow Select
        if (ButtonsList["BtnSelect1"].Clicked)
        {
            // An owned bow is simply equipped. A locked bow takes the first matching price in this
            // order: coin price without video, then video, then gem price. For example, a bow with
            // PriceInCoin 0, IsVideo false and PriceInGem 5 skips the first two branches and costs
            // 5 gems.
            if (StorageData.MainStorageData.BowsEnable[BowNum])
            {
                StorageData.MainStorageData.BowNum = BowNum;
                SoundGallery.PlaySound("Click3");
                StorageData.MainStorageData.SaveGameData();
                ChangeBow();
            }
            else
            {
                //Coin
                if (bow.PriceInCoin > 0 && bow.IsVideo == false)
                {
                    // With too few coins, nothing happens: no sound, no charge and no unlock.
                    if (StorageData.MainStorageData.CoinNum >= this.bow.PriceInCoin)
                    {
                        SoundGallery.PlaySound("Click3");
                        // The coin balance is refreshed right after the charge, so a later
                        // affordability check reads the new value.
                        StoreInventory.TakeItem("currency_coin", this.bow.PriceInCoin);
                        StorageData.MainStorageData.UpdateCurrencyData();

                        // Unlocking also equips the bow. The inventory and the game data are both
                        // saved so neither change is lost.
                        StorageData.MainStorageData.BowsEnable[BowNum] = true;
                        StorageData.MainStorageData.BowNum = BowNum;
                        StorageData.MainStorageData.SaveInventoryData();
                        StorageData.MainStorageData.SaveGameData();
                        ChangeBow();
                    }
                }
                else
                    if (bow.IsVideo)
                {
                    // The flag is set whether or not an ad is shown, before the unlock step reads
                    // it. The reward callback reads it later to tell a bow unlock apart from an
                    // arrow unlock.
                    bowwatchvideoclicked = true;
                    // On any platform other than Android, the click counts as a completed video at
                    // once through TaplighAdCompletelyShowed, without showing an ad.
                    if(Application.platform== RuntimePlatform.Android)
                    {
                    if(MainMenu.MainMainMenu.CheckInternet())
                    {
                    	// showAd takes the ad the last successful request stored, if it is there and
                    	// not shown yet. This new request only refills ad through its callback later.
                    	requestAd("REWARDED_VIDEO_ZONE_ID", true);
			TapsellShowOptions showOptions = new TapsellShowOptions();
				showOptions.backDisabled = false;
				showOptions.immersiveMode = false;
				showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
				showOptions.showDialog = true;
				// If no ad has been delivered yet, the click only sets the flag and starts a
				// request. The player has to click again once an ad is available.
				if(available)
				{
					available = false;
					Tapsell.showAd(ad, showOptions);
				}
				
                    }
                    }
                    else
                    {
            	TaplighAdCompletelyShowed();
            	
                    }
                }
                else
                if (bow.PriceInGem > 0)
                {
                    // Same flow as the coin purchase, but charged in gems. It is reached only for
                    // bows that have no coin price and are not video unlocks.
                    if (StorageData.MainStorageData.GemNum >= this.bow.PriceInGem)
                    {
                        SoundGallery.PlaySound("Click3");
                        StoreInventory.TakeItem("currency_gem", this.bow.PriceInGem);
                        StorageData.MainStorageData.UpdateCurrencyData();

                        StorageData.MainStorageData.BowsEnable[BowNum] = true;
                        StorageData.MainStorageData.BowNum = BowNum;
                        StorageData.MainStorageData.SaveInventoryData();
                        StorageData.MainStorageData.SaveGameData();
                        ChangeBow();
                    }
                }
            }
        }

        //---------------------------------
        //For Arrow Tab
        //------------------
        //Arrow NEXT && PRIUVIOS
        if (ButtonsList["BtnNext2"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            // ArrowNum is clamped to 0 to 4, so only the first five entries of the Arrows list can
            // be previewed.
            ArrowNum++;
            if (ArrowNum > 4)
            {
                ArrowNum = 4;
            }
            ChangeArrow();
        }
        else if (ButtonsList["BtnPrevius2"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            ArrowNum--;
            if (ArrowNum < 0)
            {
                ArrowNum = 0;
            }
            ChangeArrow();
        }

        //---------------------
        //Arrow Select
        if (ButtonsList["BtnSelect2"].Clicked)
        {
            if (StorageData.MainStorageData.ArrowsEnable[ArrowNum])
            {
                StorageData.MainStorageData.ArrowNum = ArrowNum;
                SoundGallery.PlaySound("Click3");
                StorageData.MainStorageData.SaveGameData();
                ChangeArrow();
            }
            else
            {
                // Arrows check prices in a different order from bows: coin, then gem, then video,
                // with both currency branches needing IsVideo false. A video arrow therefore
                // always goes to the video branch, whatever prices it carries.
                if (arrow.PriceInCoin > 0 && arrow.IsVideo == false)
                {
                    if (StorageData.MainStorageData.CoinNum >= this.arrow.PriceInCoin)
                    {
                        SoundGallery.PlaySound("Click3");
                        StoreInventory.TakeItem("currency_coin", this.arrow.PriceInCoin);
                        StorageData.MainStorageData.UpdateCurrencyData();

                        StorageData.MainStorageData.ArrowsEnable[ArrowNum] = true;
                        StorageData.MainStorageData.ArrowNum = ArrowNum;
                        StorageData.MainStorageData.SaveInventoryData();
                        StorageData.MainStorageData.SaveGameData();
                        ChangeArrow();
                    }
                }
                else
                    if (arrow.PriceInGem > 0 && arrow.IsVideo == false)
                {
                    if (StorageData.MainStorageData.GemNum >= this.arrow.PriceInGem)
                    {
                        SoundGallery.PlaySound("Click3");
                        StoreInventory.TakeItem("currency_gem", this.arrow.PriceInGem);
                        StorageData.MainStorageData.UpdateCurrencyData();

                        StorageData.MainStorageData.ArrowsEnable[ArrowNum] = true;
                        StorageData.MainStorageData.ArrowNum = ArrowNum;
                        StorageData.MainStorageData.SaveInventoryData();
                        StorageData.MainStorageData.SaveGameData();
                        ChangeArrow();
                    }
                }
                else
                if (arrow.IsVideo)
                {
                    // Read by TaplighAdCompletelyShowed to advance ArrowVideoCounter rather than
                    // BowVideoCounter.
                    arrowwatchvideoclicked = true;
                    
                     if(Application.platform== RuntimePlatform.Android)
                    {
                    if(MainMenu.MainMainMenu.CheckInternet())
                    {
                    	requestAd("REWARDED_VIDEO_ZONE_ID", true);
			TapsellShowOptions showOptions = new TapsellShowOptions();
				showOptions.backDisabled = false;
				showOptions.immersiveMode = false;
				showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
				showOptions.showDialog = true;
				if(available)
				{
					available = false;
					Tapsell.showAd(ad, showOptions);
				}
                    }
                    }
                    else
                    {
            	TaplighAdCompletelyShowed();
                    }
                }
            }
        }
        //---------------------
        //Coin Tab
        if (ButtonsList["BtnCoin1"].Clicked)
        {
        	SoundGallery.PlaySound("ChangeItem1");
        	 // On any platform other than Android, the coin reward and the daily count are applied
        	 // at once without an ad. On Android the flag is set only when an ad is shown.
        	 if(Application.platform== RuntimePlatform.Android)
                    {
                    if(MainMenu.MainMainMenu.CheckInternet())
                    {
                    	requestAd("REWARDED_VIDEO_ZONE_ID", true);
			TapsellShowOptions showOptions = new TapsellShowOptions();
				showOptions.backDisabled = false;
				showOptions.immersiveMode = false;
				showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
				showOptions.showDialog = true;
				if(available)
				{
					this.coin = true;
					available = false;
					Tapsell.showAd(ad, showOptions);
				}
                    }
                    }
                    else
                    {
            	// This gives the same 20 coins as the reward listener's coin branch and advances
            	// the same daily count.
            	StoreInventory.GiveItem("currency_coin", 20);
					StorageData.MainStorageData.SaveGameData();
					coin = false;
				StorageData.MainStorageData.VideoCountSeen = StorageData.MainStorageData.VideoCountSeen +1;
				StorageData.MainStorageData.SaveGameData();
					//-------------------------------------
					if(StorageData.MainStorageData.VideoCountSeen >= 7)
					{
						ButtonsList["BtnCoin1"].InActive = true;
						//-----
						StorageData.MainStorageData.LastDayVideoSeen = System.DateTime.Now.DayOfYear;
						StorageData.MainStorageData.SaveGameData();
						
						//----------------------------------------------
						TimeCalculation();
					}
            	
                    }
        }
        else if (ButtonsList["BtnCoin2"].Clicked)
        {
            SoundGallery.PlaySound("ChangeItem1");
            // BtnCoin2 to BtnCoin4 start store purchases of COIN_PACK1 to COIN_PACK3. Currency
            // data is refreshed right after the purchase call.
            StoreInventory.BuyItem("COIN_PACK1");
            StorageData.MainStorageData.UpdateCurrencyData();
        }
        else if (ButtonsList["BtnCoin3"].Clicked)
        {
            SoundGallery.PlaySound("ChangeItem1");
            StoreInventory.BuyItem("COIN_PACK2");
            StorageData.MainStorageData.UpdateCurrencyData();
        }
        else if (ButtonsList["BtnCoin4"].Clicked)
        {
            SoundGallery.PlaySound("ChangeItem1");
            StoreInventory.BuyItem("COIN_PACK3");
            StorageData.MainStorageData.UpdateCurrencyData();
        }

        //---------------------------
        //Gem Tab
        if (ButtonsList["BtnGem1"].Clicked)
        {
            SoundGallery.PlaySound("ChangeItem1");
             // On any platform other than Android, the gem reward and the daily count are applied
             // at once without an ad. On Android the flag is set only when an ad is shown.
             if(Application.platform== RuntimePlatform.Android)
                    {
                    if(MainMenu.MainMainMenu.CheckInternet())
                    {
                    	requestAd("REWARDED_VIDEO_ZONE_ID", true);
			TapsellShowOptions showOptions = new TapsellShowOptions();
				showOptions.backDisabled = false;
				showOptions.immersiveMode = false;
				showOptions.rotationMode = TapsellShowOptions.ROTATION_LOCKED_LANDSCAPE;
				showOptions.showDialog = true;
				if(available)
				{
					this.gemcoin = true;
					available = false;
					Tapsell.showAd(ad, showOptions);
				}
                    }
                    }
                    else
                    {
            	StoreInventory.GiveItem("currency_gem", 1);
                    StorageData.MainStorageData.SaveGameData();
                    gemcoin = false;
				StorageData.MainStorageData.VideoCountSeen = StorageData.MainStorageData.VideoCountSeen +1;
				StorageData.MainStorageData.SaveGameData();
					//-------------------------------------
					if(StorageData.MainStorageData.VideoCountSeen >= 7)
					{
						ButtonsList["BtnGem1"].InActive = true;
						//-----
						StorageData.MainStorageData.LastDayVideoSeen = System.DateTime.Now.DayOfYear;
						StorageData.MainStorageData.SaveGameData();
						
						//----------------------------------------------
						TimeCalculation();
					}
            	
                    }
        }
        else if (ButtonsList["BtnGem2"].Clicked)
        {
            SoundGallery.PlaySound("ChangeItem1");
            // An in-game exchange with no store purchase: 300 coins become 10 gems. With fewer
            // than 300 coins, only the sound plays.
            if (StorageData.MainStorageData.CoinNum >= 300)
            {
                StoreInventory.TakeItem("currency_coin", 300);
                StoreInventory.GiveItem("currency_gem", 10);
                StorageData.MainStorageData.UpdateCurrencyData();
            }
        }
        else if (ButtonsList["BtnGem3"].Clicked)
        {
            SoundGallery.PlaySound("ChangeItem1");
            // BtnGem3 and BtnGem4 start store purchases of GEM_PACK2 and GEM_PACK3.
            StoreInventory.BuyItem("GEM_PACK2");
            StorageData.MainStorageData.UpdateCurrencyData();
        }
        else if (ButtonsList["BtnGem4"].Clicked)
        {
            SoundGallery.PlaySound("ChangeItem1");
            StoreInventory.BuyItem("GEM_PACK3");
            StorageData.MainStorageData.UpdateCurrencyData();
        }
    }
    /// <summary>
    /// Replaces the preview with a copy of the bow prefab at BowNum, updates the stat bars, and
    /// sets the state icon and select button from the owned, price and video fields.
    /// </summary>
    void ChangeBow()
    {
        if (CurrentObject != null)
        {
            Destroy(CurrentObject);
        }
        // A new copy of the prefab is built each time. The old copy is destroyed above, so only
        // one preview exists at a time.
        CurrentObject = Instantiate(GlobalContent.MainGlobalContent.Bows[BowNum].gameObject);
        bow = CurrentObject.GetComponent<Bow>();
        //Set List To BowName
        ButtonsList["BowTitle"].Text = GlobalContent.MainGlobalContent.Bows[BowNum].Name;
        //Set Bow Pos to Angle
        CurrentObject.transform.rotation = (this.ObjectPoint.rotation * Quaternion.Euler(-45f, 0f, 0f));
        // This is the centroid of the bow root and the two string ends. Shifting by it puts the
        // bow's visual centre on ObjectPoint instead of its pivot. For example, points at (0,0,0),
        // (0,1,0) and (0,-0.4,0) give centroid = (0,0.2,0), so the bow is moved down by 0.2.
        Vector3 centroid = (1f / 3f) * (bow.transform.position + bow.StringUp.position + bow.StringDown.position);
        CurrentObject.transform.position = this.ObjectPoint.position + (CurrentObject.transform.position - centroid);
        //Set Parent
        CurrentObject.transform.parent = this.ObjectPoint;
        // Calls SetInMenu on every script on the preview object. With default options, Unity logs
        // an error if no script there has that method.
        CurrentObject.SendMessage("SetInMenu");
        BowProbs[0].Amount = bow.PullSpeed;
        BowProbs[1].Amount = bow.ThrowSpeed;
        BowProbs[2].Amount = bow.Accuracy;
        //------------------------------------
        if (StorageData.MainStorageData.BowsEnable[BowNum])
        {
            if (StorageData.MainStorageData.BowNum == BowNum)
            {
                ButtonsList["State1"].Background = CheckIcon1;
            }
            else
            {
                ButtonsList["State1"].Background = null;
            }
            //------------
            ButtonsList["BtnSelect1"].TextOffsetPos = new Vector2(0f, 0f);
            ButtonsList["BtnSelect1"].TextAlign = TextAnchor.MiddleCenter;
            ButtonsList["BtnSelect1"].Text = "ﺏﺎﺨﺘﻧﺍ";
            ButtonsList["BtnSelect1"].Image = null;
        }
        else
        {
            ButtonsList["State1"].Background = LockIcon1;
            if (bow.PriceInCoin > 0 && bow.IsVideo == false)
            {
                // The 0.13 horizontal text offset with left alignment leaves room for the currency
                // icon drawn on the button.
                ButtonsList["BtnSelect1"].TextOffsetPos = new Vector2(0.13f, 0f);
                ButtonsList["BtnSelect1"].TextAlign = TextAnchor.MiddleLeft;
                ButtonsList["BtnSelect1"].Text = bow.PriceInCoin.ToString();
                ButtonsList["BtnSelect1"].Image = CoinIcon1;
            }
            else
            if (bow.PriceInGem > 0 && bow.IsVideo == false)
            {
                ButtonsList["BtnSelect1"].TextOffsetPos = new Vector2(0.13f, 0f);
                ButtonsList["BtnSelect1"].TextAlign = TextAnchor.MiddleLeft;
                ButtonsList["BtnSelect1"].Text = bow.PriceInGem.ToString();
                ButtonsList["BtnSelect1"].Image = GemIcon1;
            }
            else
            if (bow.PriceInCash > 0 && bow.IsVideo == false)
            {
                ButtonsList["BtnSelect1"].TextOffsetPos = new Vector2(0f, 0f);
                ButtonsList["BtnSelect1"].TextAlign = TextAnchor.MiddleCenter;
                ButtonsList["BtnSelect1"].Text = "ﻥﺎﻣﻮﺗ " + bow.PriceInCash.ToString();
                ButtonsList["BtnSelect1"].Image = null;
            }
            else
            if (bow.IsVideo)
            {
                ButtonsList["BtnSelect1"].TextOffsetPos = new Vector2(0f, 0f);
                ButtonsList["BtnSelect1"].TextAlign = TextAnchor.MiddleCenter;
                // Shows how many more completed videos the bow needs, which is the shared
                // BowVideoCounter.
                ButtonsList["BtnSelect1"].Text = BowVideoCounter.ToString();
                ButtonsList["BtnSelect1"].Image = VideoIcon1;
            }
        }

    }
    //-------------------------------------------
    void ChangeArrow()
    {
        if (CurrentObject != null)
        {
            Destroy(CurrentObject);
        }
        // Unlike bows, the arrow is placed straight on ObjectPoint with no centring and is tilted
        // 15 degrees instead of -45.
        CurrentObject = Instantiate(GlobalContent.MainGlobalContent.Arrows[ArrowNum].gameObject);
        //Set Arrow Pos
        CurrentObject.transform.position = this.ObjectPoint.position;
        CurrentObject.transform.rotation = (this.ObjectPoint.rotation * Quaternion.Euler(15f, 0f, 0f));
        //Set Parent
        CurrentObject.transform.parent = this.ObjectPoint;
        CurrentObject.SendMessage("SetInMenu");

        ButtonsList["ArrowTitle"].Text = GlobalContent.MainGlobalContent.Arrows[ArrowNum].Name;
        // The arrow component is read after SetInMenu has been sent, so the stat bars and prices
        // come from the object as it is set up for the menu.
        arrow = CurrentObject.GetComponent<ArrowProjectile>();
        ArrowProbs[0].Amount = arrow.Speed;
        ArrowProbs[1].Amount = arrow.Lightness;
        //------------------------------------
        if (StorageData.MainStorageData.ArrowsEnable[ArrowNum])
        {
            if (StorageData.MainStorageData.ArrowNum == ArrowNum)
            {
                ButtonsList["State2"].Background = CheckIcon1;
            }
            else
            {
                ButtonsList["State2"].Background = null;
            }
            //------------
            ButtonsList["BtnSelect2"].TextOffsetPos = new Vector2(0f, 0f);
            ButtonsList["BtnSelect2"].TextAlign = TextAnchor.MiddleCenter;
            ButtonsList["BtnSelect2"].Text = "ﺏﺎﺨﺘﻧﺍ";
            ButtonsList["BtnSelect2"].Image = null;
        }
        else
        {
            ButtonsList["State2"].Background = LockIcon1;
            if (arrow.PriceInCoin > 0 && arrow.IsVideo == false)
            {
                ButtonsList["BtnSelect2"].TextOffsetPos = new Vector2(0.13f, 0f);
                ButtonsList["BtnSelect2"].TextAlign = TextAnchor.MiddleLeft;
                ButtonsList["BtnSelect2"].Text = arrow.PriceInCoin.ToString();
                ButtonsList["BtnSelect2"].Image = CoinIcon1;
            }
            else
            if (arrow.PriceInGem > 0 && arrow.IsVideo == false)
            {
                ButtonsList["BtnSelect2"].TextOffsetPos = new Vector2(0.13f, 0f);
                ButtonsList["BtnSelect2"].TextAlign = TextAnchor.MiddleLeft;
                ButtonsList["BtnSelect2"].Text = arrow.PriceInGem.ToString();
                ButtonsList["BtnSelect2"].Image = GemIcon1;
            }
            else
            if (arrow.PriceInCash > 0 && arrow.IsVideo == false)
            {
                ButtonsList["BtnSelect2"].TextOffsetPos = new Vector2(0f, 0f);
                ButtonsList["BtnSelect2"].TextAlign = TextAnchor.MiddleCenter;
                ButtonsList["BtnSelect2"].Text = "ﻥﺎﻣﻮﺗ " + arrow.PriceInCash.ToString();
                ButtonsList["BtnSelect2"].Image = null;
            }
            else
            if (arrow.IsVideo)
            {
                ButtonsList["BtnSelect2"].TextOffsetPos = new Vector2(0f, 0f);
                ButtonsList["BtnSelect2"].TextAlign = TextAnchor.MiddleCenter;
                ButtonsList["BtnSelect2"].Text = ArrowVideoCounter.ToString();
                ButtonsList["BtnSelect2"].Image = VideoIcon1;
            }
        }
    }
    //-------------------------------------------
    void EnableTab(int num)
    {
        // Hides all four tabs and then shows only Tabs[num], so Tabs needs at least four entries
        // and num must be 0 to 3. Only tabs 0 and 1 rebuild a preview. The coin and gem tabs leave
        // the current preview in place.
        TabNum = num;
        for (int i = 0; i < 4; i++)
        {
            this.Tabs[i].SetActive(false);
        }
        this.Tabs[num].SetActive(true);
        switch (this.TabNum)
        {
            case 0:
                this.ChangeBow();
                break;
            case 1:
                this.ChangeArrow();
                break;
        }

    }
    /// <summary>
    /// Called by the reward listener after a completed, rewarded ad, or directly on platforms other
    /// than Android.
    /// </summary>
    public void TaplighAdCompletelyShowed()
    {
        // BowVideoCounter starts at 6 and drops by one for each completed ad watched for a bow. It is
        // a plain field that the shown code never saves, so a new menu instance starts again at 6.
        // Once it reaches 0, the next completion watched for a bow unlocks the bow at the current
        // BowNum and starts the count again at 6 for the next video bow.
        if (BowVideoCounter > 0 && bowwatchvideoclicked)
        {
            // Worked count: starting from 6, six completions bring the counter to 0 and the
            // seventh unlocks, so seven completions in all. ChangeBow then redraws the button with
            // the new number.
            this.BowVideoCounter = this.BowVideoCounter - 1;
            
            ResetAllButtons();
            bowwatchvideoclicked = false;
            this.ChangeBow();
        }
        else if (BowVideoCounter == 0 && bowwatchvideoclicked)
        {
            //Enable Item
            this.BowVideoCounter = 6;
            bowwatchvideoclicked = false;
            // The unlock is saved here, but the bow is not equipped. The player still has to press
            // select to equip it.
            StorageData.MainStorageData.BowsEnable[BowNum] = true;
            StorageData.MainStorageData.SaveInventoryData();
            StorageData.MainStorageData.SaveGameData();
        }
        // Arrows use their own countdown in ArrowVideoCounter, with the same rules as BowVideoCounter for
        // bows.
        if(ArrowVideoCounter > 0 && arrowwatchvideoclicked)
        {
            this.ArrowVideoCounter = this.ArrowVideoCounter -1;
             Debug.Log(arrow.PriceInCoin+ "   gggg");
            ResetAllButtons();
            this.arrowwatchvideoclicked = false;
            ChangeArrow();
        }
        else if(ArrowVideoCounter == 0 && arrowwatchvideoclicked)
        {
            this.ArrowVideoCounter = 6;
            this.arrowwatchvideoclicked = false;
             StorageData.MainStorageData.ArrowsEnable[ArrowNum] = true;
            StorageData.MainStorageData.SaveInventoryData();
            StorageData.MainStorageData.SaveGameData();
        }
        ResetAllButtons();
    }
    public void TimeCalculation()
    {
    	// A stored day equal to today means the daily limit was reached today. Both free buttons
    	// stay disabled and show a countdown of the minutes to midnight. For example, at 14:25
    	// this gives 9 hours and 35 minutes, at 14:00 10 and 0.
    	if(System.DateTime.Now.DayOfYear == StorageData.MainStorageData.LastDayVideoSeen)
    	{
    	int hour =System.DateTime.Now.Hour;
    	int minute =System.DateTime.Now.Minute;
	Debug.Log(StorageData.MainStorageData.VideoCountSeen);
    	// Minutes left until midnight, divided by 60 with integer division, give the whole hours
    	// left.
    	int hourLeft = (24*60 - hour*60 - minute) / 60;
    	// The modulo turns 60 into 0 on the hour, so 14:00 shows 0 minutes instead of 60.
    	int minLeft = (60-minute) % 60;
    		ButtonsList["BtnGem1"].InActive = true;
                ButtonsList["GemPrice1"].Text = "ﻪﻘﯿﻗﺩ " + minLeft + " و ﺖﻋﺎﺳ " + hourLeft;
                ButtonsList["BtnCoin1"].InActive = true;
                ButtonsList["Price1"].Text = "ﻪﻘﯿﻗﺩ " + minLeft + " و ﺖﻋﺎﺳ " + hourLeft;
    	}
    	else{
    	// On a later day, a count of 7 or more is reset to 0, saved, and both free buttons are
    	// re-enabled. A count below 7 carries over, so 3 videos yesterday leave only 4 free
    	// rewards today. Update calls this every frame, so the reset happens on the first frame of
    	// the new day.
    	if(StorageData.MainStorageData.VideoCountSeen >= 7)
    	{	
    		StorageData.MainStorageData.VideoCountSeen = 0;
    	
    		StorageData.MainStorageData.SaveGameData();
    		ButtonsList["BtnGem1"].InActive = false;
                ButtonsList["GemPrice1"].Text = "ﯽﻧﺎﺠﻣ";
    		ButtonsList["BtnCoin1"].InActive = false;
                ButtonsList["Price1"].Text = "ﯽﻧﺎﺠﻣ";
    	}
    	}
    }
    /// <summary>
    /// Requests a native banner for the zone, with this menu as the host. A filled request replaces
    /// nativeAd and resets nativeAdShown, which OnGUI then uses.
    /// </summary>
    void requestNativeBannerAd(string zone)
	{
		Action<TapsellNativeBannerAd> onNativeRequestFilled = (TapsellNativeBannerAd result) => {
		Debug.Log("Action: onNativeRequestFilled");
		nativeAd = result;
		nativeAdShown = false;
		};
	
		Action<string> onNoAdAvailable = (string zoneId) => {
		Debug.Log("No Ad Available");
		};
		
		Action<TapsellError> onError = (TapsellError error) => {
		Debug.Log(error.error);
		};
		
		Action<string> onNoNetwork = (string zoneId) => {
		Debug.Log("No Network: " + zoneId);
		};
		Tapsell.requestNativeBannerAd(this, zone, onNativeRequestFilled, onNoAdAvailable, onError, onNoNetwork);
	}
	/// <summary>
	/// While a native ad is stored, draws its title, description, icon and banner, plus a
	/// call-to-action button, all into one box at the bottom-left. The box spans a quarter of the
	/// screen width and a fifth of its height. For example, at 1920 by 1080 it is the rect at (1,
	/// 864) sized 480 by 216.
	/// </summary>
	void OnGUI()
	{
		if(nativeAd != null)
		{
			
			GUIStyle titleStyle = new GUIStyle();
			titleStyle.alignment = TextAnchor.UpperRight;
			// The ad's text goes through ArabicFixer.Fix before it is drawn, since it is
			// right-to-left text shown by the immediate-mode GUI.
			GUI.Label (new Rect (1, Screen.height - 0.2f * Screen.height, 0.25f * Screen.width, 0.2f*Screen.height), 
						ArabicSupport.ArabicFixer.Fix(nativeAd.getTitle(), true), titleStyle);
						
			GUIStyle descriptionStyle = new GUIStyle();
			descriptionStyle.richText = true;
			descriptionStyle.alignment = TextAnchor.MiddleRight;
			GUI.Label (new Rect (1, Screen.height - 0.2f * Screen.height, 0.25f * Screen.width, 0.2f*Screen.height), 
					ArabicSupport.ArabicFixer.Fix(nativeAd.getDescription(), true), descriptionStyle);
				
			
			GUI.DrawTexture(new Rect (1, Screen.height - 0.2f * Screen.height, 0.25f * Screen.width, 0.2f*Screen.height), nativeAd.getIcon());
			Rect adRect;
			if (nativeAd.getLandscapeBannerImage() != null){
				GUI.DrawTexture(new Rect (1, Screen.height - 0.2f * Screen.height, 0.25f * Screen.width, 0.2f*Screen.height), nativeAd.getLandscapeBannerImage());
				adRect = new Rect (1, Screen.height - 0.2f * Screen.height, 0.25f * Screen.width, 0.2f*Screen.height);
			}
			else if (nativeAd.getPortraitBannerImage() != null){
				adRect = new Rect (1, Screen.height - 0.2f * Screen.height, 0.25f * Screen.width, 0.2f*Screen.height);
			}
			else{
				adRect = new Rect (1, Screen.height - 0.2f * Screen.height, 0.25f * Screen.width, 0.2f*Screen.height);
			}
			// The impression is reported once for each ad, not on every OnGUI pass.
			if(!nativeAdShown)
			{
				nativeAdShown = true;
				nativeAd.onShown();
			}
			// GUI.Button returns true only for the event in which the button is clicked, so each
			// click is reported to the ad once.
			if (GUI.Button(adRect, ArabicSupport.ArabicFixer.Fix(nativeAd.getCallToAction(),true))){
				nativeAd.onClicked();
			}
		}	
	}
}

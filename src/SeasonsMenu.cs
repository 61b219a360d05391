/*
 * Shows the five seasons, lets the player open an unlocked one or buy a locked one with gems or
 * coins, and offers the full-version purchase. Clicks on Season1 to Season5 map to index 0 to 4 in
 * SeasonsEnable and LevelPackInfos; after a purchase UpdateMenu redraws the Price1 to Price5
 * labels from the same data.
 */
using UnityEngine;

public class SeasonsMenu : Menu
{
    public Texture StarIcon1;
    public Texture LockIcon1;
    public Texture CoinIcon1;
    public Texture GemIcon1;

    private void Awake()
    {
        UpdateButtonList();
    }

    void Start()
    {
        Menu tempMenu = MenuControl.GeneralMenuControl.ShowMenu("CoinScoreTabs");
        tempMenu.transform.parent = transform;
        tempMenu.ParentMenu = this;

        if (StorageData.MainStorageData.FullVersion)
        {
            ButtonsList["BtnFullVersion"].InActive = true;
        }

        StorageData.MainStorageData.UpdateCurrencyData();

        UpdateMenu();
    }


    void Update()
    {


        // After the purchase call the version is read again; if it is now full, the menu is
        // rebuilt so Start disables the button. It returns either way.
        if (ButtonsList["BtnFullVersion"].Clicked)
        {
              SoundGallery.PlaySound("Click3");
            Soomla.Store.StoreInventory.BuyItem("Full_Version");

            StorageData.MainStorageData.UpdateVersionState();

            if (StorageData.MainStorageData.FullVersion)
            {
                MenuControl.GeneralMenuControl.ShowMenu("SeasonsMenu");
                Destroy(gameObject);
            }
            return;
        }

        // The video button here does not show an ad; it opens the inventory menu.
        if (ButtonsList["BtnAdplay"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            
          
            MenuControl.GeneralMenuControl.ShowMenu("InventoryMenu");
            Destroy(gameObject);
            return;
        }

        // No return after Destroy, so the season buttons are still read in this frame.
        if (ButtonsList["BtnBack"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            MenuControl.GeneralMenuControl.ShowMenu("MainMenu");
            Destroy(gameObject);
        }

        // An unlocked season stores its index as SeasonNum, saves and opens the levels menu. A
        // locked one is bought with gems if it has a gem price, else with coins if it has a coin
        // price, so a pack with both is sold only for gems; when the player has too little, or the
        // pack has neither price, the click does nothing.
        for (int i = 0; i < 5; i++)
        {
            if (ButtonsList["Season" + (i + 1).ToString()].Clicked)
            {
                if (StorageData.MainStorageData.SeasonsEnable[i])
                {
                    SoundGallery.PlaySound("Click3");
                    StorageData.MainStorageData.SeasonNum = i;
                    StorageData.MainStorageData.SaveGameData();
                    MenuControl.GeneralMenuControl.ShowMenu("LevelsMenu");
                    Destroy(gameObject);
                }
                else if (GlobalContent.MainGlobalContent.LevelPackInfos[i].PriceInGem > 0)
                {
                    // On success the price is taken through the store, the cached currency
                    // refreshed, the season and a fixed LevelsEnable entry enabled, level data
                    // saved and the labels redrawn.
                    if (StorageData.MainStorageData.GemNum >= GlobalContent.MainGlobalContent.LevelPackInfos[i].PriceInGem)
                    {
                        SoundGallery.PlaySound("Click3");
                        Soomla.Store.StoreInventory.TakeItem("currency_gem", GlobalContent.MainGlobalContent.LevelPackInfos[i].PriceInGem);
                        StorageData.MainStorageData.UpdateCurrencyData();
                        StorageData.MainStorageData.SeasonsEnable[i] = true;
                        StorageData.MainStorageData.LevelsEnable[40] = true;
                        StorageData.MainStorageData.SaveLevelData();
                        UpdateMenu();
                    }
                }
                else if (GlobalContent.MainGlobalContent.LevelPackInfos[i].PriceInCoin > 0)
                {
                    if (StorageData.MainStorageData.CoinNum >= GlobalContent.MainGlobalContent.LevelPackInfos[i].PriceInCoin)
                    {
                        SoundGallery.PlaySound("Click3");
                        Soomla.Store.StoreInventory.TakeItem("currency_coin", GlobalContent.MainGlobalContent.LevelPackInfos[i].PriceInCoin);
                        StorageData.MainStorageData.UpdateCurrencyData();
                        StorageData.MainStorageData.SeasonsEnable[i] = true;

                        StorageData.MainStorageData.LevelsEnable[30] = true;
                        StorageData.MainStorageData.SaveLevelData();
                        UpdateMenu();
                    }
                }
            }
        }
    }


    /// <summary>
    /// For each locked season the Price label shows the gem price, else the coin price, else a star
    /// count such as 12/30 for 12 stars of 30 needed. An unlocked season loses its button image and
    /// its Price label is hidden. The star branch does not activate the label, so it stays as it
    /// was.
    /// </summary>
    public void UpdateMenu()
    {
        for (int i = 0; i < 5; i++)
        {
            if (!StorageData.MainStorageData.SeasonsEnable[i])
            {
                if (GlobalContent.MainGlobalContent.LevelPackInfos[i].PriceInGem > 0)
                {
                    ButtonsList["Price" + (i + 1).ToString()].gameObject.SetActive(true);
                    ButtonsList["Price" + (i + 1).ToString()].Text = GlobalContent.MainGlobalContent.LevelPackInfos[i].PriceInGem.ToString();
                    ButtonsList["Price" + (i + 1).ToString()].Image = GemIcon1;
                }
                else if (GlobalContent.MainGlobalContent.LevelPackInfos[i].PriceInCoin > 0)
                {
                    ButtonsList["Price" + (i + 1).ToString()].gameObject.SetActive(true);
                    ButtonsList["Price" + (i + 1).ToString()].Text = GlobalContent.MainGlobalContent.LevelPackInfos[i].PriceInCoin.ToString();
                    ButtonsList["Price" + (i + 1).ToString()].Image = CoinIcon1;
                }
                else
                {
                    ButtonsList["Price" + (i + 1).ToString()].Text = StorageData.MainStorageData.TotalStarCount.ToString() + "/" + GlobalContent.MainGlobalContent.LevelPackInfos[i].StarsToUnlock.ToString();
                    ButtonsList["Price" + (i + 1).ToString()].Image = StarIcon1;
                }
            }
            else
            {
                ButtonsList["Season" + (i + 1).ToString()].Image = null;
                ButtonsList["Price" + (i + 1).ToString()].gameObject.SetActive(false);
            }
        }
    }
}

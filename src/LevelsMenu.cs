/*
 * Shows the ten levels of the current season as buttons and starts the chosen one. Button i maps
 * to the global level index SeasonNum*10 + i. UpdateMenu uses that index once at Start to set
 * labels and lock state, and OnGUI uses it every frame to draw star bars and pass icons. Clicking
 * a level stores the in-season index in LevelNum, saves, and loads the loading screen, which then
 * opens the season's scene.
 */
using UnityEngine;

public class LevelsMenu : Menu
{
    void Awake()
    {
        UpdateButtonList();
    }

    // Use this for initialization
    void Start()
    {
        // The coin and score tabs are created as a child of this menu, so they belong to its
        // hierarchy.
        var tempMenu = MenuControl.GeneralMenuControl.ShowMenu("CoinScoreTabs");
        tempMenu.transform.parent = transform;
        tempMenu.ParentMenu = this;

        UpdateMenu();
        StorageData.MainStorageData.UpdateCurrencyData();

    }
    public Texture[] StarBarFrames;

    public Texture PassIcon;
    public Texture LockIcon1;
    public Texture CoinIcon1;
    public Texture GemIcon1;
    // Update is called once per frame
    void Update()
    {
        if (ButtonsList["BtnAdplay"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            MenuControl.GeneralMenuControl.ShowMenu("InventoryMenu");
            Destroy(gameObject);
            return;
        }

        if (ButtonsList["BtnBack"].Clicked)
        {
            SoundGallery.PlaySound("Click3");
            MenuControl.GeneralMenuControl.ShowMenu("SeasonsMenu");
           
            Destroy(gameObject);
        }

        for (int i = 0; i < 10; i++)
        {
            if (ButtonsList["Level" + (i + 1)].Clicked)
            {
                SoundGallery.PlaySound("Click3");

                // LevelNum holds the 0-based position within the season, not the global index.
                StorageData.MainStorageData.LevelNum = i;
                StorageData.MainStorageData.SaveGameData();
                Application.LoadLevel("LoadingScreen");
            }
        }
    }

    void UpdateMenu()
    {
        // The season number is shown 1-based.
        ButtonsList["SeasonTitle"].Text = (StorageData.MainStorageData.SeasonNum + 1).ToString() + " ﻞﺼﻓ";

        ButtonsList["StarCount"].gameObject.SetActive(false);
        ButtonsList["StarImage"].gameObject.SetActive(false);
        ButtonsList["BtnBuy"].gameObject.SetActive(false);
        for (int i = 0; i < 10; i++)
        {
            
            // set level is can show in button
            int levelnum = StorageData.MainStorageData.SeasonNum*10 + i;
            ButtonsList["Level" + (i + 1)].Text = (levelnum + 1).ToString();
            // Levels not enabled in storage are shown inactive; this is set only once, from Start.
            ButtonsList["Level" + (i + 1)].InActive = !StorageData.MainStorageData.LevelsEnable[levelnum];
        }
    }


    void OnGUI()
    {
        GUI.depth = 8;

        
        for (int i = 0; i < 10; i++)
        {
            Vector3 buttonpos = ButtonsList["Level" + (i + 1)].transform.position;
            Vector3 buttonScale = ButtonsList["Level" + (i + 1)].transform.localScale;
            {
                int levelnum = StorageData.MainStorageData.SeasonNum * 10 + i;
                // StarBarFrames is indexed by the stored star count, so it needs a frame for each
                // value LevelsStars can hold.
                GeneralHelper.DrawCenterTextureFactor(new Vector2(buttonpos.x, buttonpos.y + 0.05f), new Vector2(0.7f*buttonScale.x, 0.25f * buttonScale.y), StarBarFrames[StorageData.MainStorageData.LevelsStars[levelnum]]);
                if (StorageData.MainStorageData.LevelsPassed[levelnum])
                    GeneralHelper.DrawCenterTextureFactor(new Vector2(buttonpos.x + 0.3f * buttonScale.x, buttonpos.y - 0.4f * buttonScale.y), new Vector2(0.04f, 0.06f), PassIcon);
            }


        }
    }

}

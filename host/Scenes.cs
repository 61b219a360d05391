/*
 * Builds each scene of the game in code and registers it with Player by name: Menu, LoadingScreen,
 * and Season1 to Season5. Every scene first calls Shared, which creates the saved data, the global
 * content with seasons, bows, arrows and popups, the sound gallery, and a MenuControl holding nine
 * menus. Small helpers make positioned objects, screen-space buttons and labels, progress bars and
 * numbered texture sets. Buttons and bars take their place from localPosition and their size from
 * localScale, both as fractions of the screen. The menus are made through Player.MakePrefab, and
 * MenuScene instantiates the first one, the main menu.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The game's scenes, built from plain objects with placeholder art (named textures and clips),
/// as the editor would have saved them, and registered with the stand-in player.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// SoundGallery keys its clips by these names, and its PlaySound uses the dictionary indexer,
    /// so any name not listed here throws there.
    /// </summary>
    static readonly string[] SoundNames = { "Click3", "ChangeItem1", "Score1", "Timeout2", "Win1", "ImpactWood1", "Reload1", "Throw1" };
    /// <summary>
    /// Label text for the first coin and gem offers.
    /// </summary>
    const string Free = "ﯽﻧﺎﺠﻣ";

    public static void Register()
    {
        Player.RegisterScene("Menu", MenuScene);
        Player.RegisterScene("LoadingScreen", LoadingScene);
        for (int i = 0; i < 5; i++)
        {
            // season copies i so that each lambda keeps its own index. The lambdas would all share
            // the single loop variable i and build every season with its final value, 5.
            int season = i;
            // These names match the SceneName given to each LevelPackInfo in Shared.
            Player.RegisterScene("Season" + (season + 1), () => SeasonScene(season));
        }
    }

    /// <summary>
    /// Each call makes a separate Texture, so two Tex("CoinIcon") calls give two objects that share
    /// only a name.
    /// </summary>
    static Texture Tex(string name) => new Texture { name = name };

    static GameObject Obj(string name, Transform parent, float x, float y, float z = 0f)
    {
        GameObject go = new GameObject(name);
        // The parent is set first so that localPosition is relative to it. A null parent leaves
        // the object at the root.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A screen-space button: position and size are fractions of the screen from the top left.
    static Button Btn(Transform menu, string name, float x, float y, float w, float h, string text, bool clickable = true)
    {
        Button b = Obj(name, menu, x, y).AddComponent<Button>();
        // Commands.Click reads this scale back as the button's width and height to find its
        // centre.
        b.transform.localScale = new Vector3(w, h, 1f);
        b.Text = text;
        b.Clickable = clickable;
        // Only clickable buttons get the button background textures. Callers set a Background on
        // labels where they want one.
        if (clickable)
        {
            b.Background = Tex("ButtonBack");
            b.BackgroundClicked = Tex("ButtonHover");
        }
        return b;
    }

    static Button Label(Transform menu, string name, float x, float y, float w, float h, string text = "") =>
        Btn(menu, name, x, y, w, h, text, false);

    static ProgressBar Bar(Transform parent, string name, float x, float y, float w, float h, bool vertical = false)
    {
        ProgressBar bar = Obj(name, parent, x, y).AddComponent<ProgressBar>();
        bar.transform.localScale = new Vector3(w, h, 1f);
        bar.BarBack1 = Tex("BarBack");
        bar.Bar1 = Tex("Bar");
        bar.Vertical = vertical;
        return bar;
    }

    static T MenuPrefab<T>(string name) where T : Menu, new()
    {
        // MenuControl.ShowMenu finds menus by this object name.
        GameObject go = new GameObject(name);
        Player.MakePrefab(go);
        return go.AddComponent<T>();
    }

    static Texture[] Frames(string name, int count)
    {
        // Names run from name0 to name(count-1): Frames("Ad", 2) gives Ad0 and Ad1.
        Texture[] frames = new Texture[count];
        for (int i = 0; i < count; i++)
            frames[i] = Tex(name + i);
        return frames;
    }

    static GUIAnimElement1 Popup(string text, float lifeTime, float x, float y, float w, float h)
    {
        GUIAnimElement1 popup = Player.MakePrefab(Obj("Popup", null, x, y)).AddComponent<GUIAnimElement1>();
        popup.transform.localScale = new Vector3(w, h, 1f);
        popup.Text = text;
        popup.LifeTime = lifeTime;
        return popup;
    }

    /// <summary>What every scene holds: the saved data, the shared content, the sounds and the
    /// menus.</summary>
    static MenuControl Shared()
    {
        // Its Awake loads saved progress from PlayerPrefs and the store balances.
        new GameObject("StorageData").AddComponent<StorageData>();

        GameObject content = new GameObject("GlobalContent");
        GlobalContent global = content.AddComponent<GlobalContent>();
        global.MainDebugOptions = content.AddComponent<DebugOptions>();
        // Empty here, because each season scene creates its own Level0 to Level9 objects.
        global.LevelInfos = new LevelInfo[0];
        // One pack per season. Index i matches SeasonsEnable[i] and PassLevel's first level of the
        // season, i * 10.
        global.LevelPackInfos = new LevelPackInfo[5];
        for (int i = 0; i < 5; i++)
        {
            LevelPackInfo pack = Obj("Season" + (i + 1), content.transform, 0f, 0f).AddComponent<LevelPackInfo>();
            pack.SceneName = "Season" + (i + 1);
            global.LevelPackInfos[i] = pack;
        }
        // The first season is open, the next two open by stars, the fourth is bought with coins
        // and the fifth with gems.
        global.LevelPackInfos[1].StarsToUnlock = 6;
        global.LevelPackInfos[2].StarsToUnlock = 15;
        // StorageData.PassLevel opens only packs with neither price by stars, so seasons 4 and 5
        // never open that way.
        global.LevelPackInfos[3].PriceInCoin = 2000;
        global.LevelPackInfos[4].PriceInGem = 50;

        // One particle prefab of each kind is shared by all five bows and all five arrows.
        GameObject throwParticle = Player.MakePrefab(new GameObject("ThrowParticle"));
        GameObject impactParticle = Player.MakePrefab(new GameObject("ImpactParticle"));
        string[] bowNames = { "Hunter", "Longbow", "Recurve", "Composite", "Royal" };
        string[] arrowNames = { "Pine", "Cedar", "Carbon", "Steel", "Golden" };
        global.Bows = new Bow[5];
        global.Arrows = new ArrowProjectile[5];
        for (int i = 0; i < 5; i++)
        {
            // The first is owned; then priced in coins, in gems, in cash and by video.
            Bow bow = Player.MakePrefab(new GameObject(bowNames[i])).AddComponent<Bow>();
            bow.gameObject.AddComponent<AudioSource>();
            bow.Name = bowNames[i];
            // All three stats rise by 0.1 per tier, from 0.4 on the first bow to 0.8 on the fifth.
            bow.PullSpeed = 0.4f + 0.1f * i;
            bow.ThrowSpeed = 0.4f + 0.1f * i;
            bow.Accuracy = 0.4f + 0.1f * i;
            // Each bow has at most one price. Index 0 has none, and StorageData enables index 0
            // for a new player.
            bow.PriceInCoin = i == 1 ? 500 : 0;
            bow.PriceInGem = i == 2 ? 20 : 0;
            bow.PriceInCash = i == 3 ? 49000 : 0;
            bow.IsVideo = i == 4;
            // The string ends sit half a unit above and below the bow. The arrow points lie along
            // local z: base at -0.36, idle at 0.3, tip at 0.6.
            bow.StringUp = Obj("StringUp", bow.transform, 0f, 0.5f).transform;
            bow.StringDown = Obj("StringDown", bow.transform, 0f, -0.5f).transform;
            bow.ArrowBase = Obj("ArrowBase", bow.transform, 0f, 0f, -0.36f).transform;
            bow.ArrowTipPoint = Obj("ArrowTipPoint", bow.transform, 0f, 0f, 0.6f).transform;
            bow.ArrowIdlePos = Obj("ArrowIdlePos", bow.transform, 0f, 0f, 0.3f).transform;
            bow.ThrowParticle1 = throwParticle;
            global.Bows[i] = bow;

            ArrowProjectile arrow = Player.MakePrefab(new GameObject(arrowNames[i])).AddComponent<ArrowProjectile>();
            arrow.gameObject.AddComponent<AudioSource>();
            arrow.Name = arrowNames[i];
            // Speed rises 0.05 per tier, from 0.4 to 0.6. Lightness rises 0.1, from 0.4 to 0.8.
            arrow.Speed = 0.4f + 0.05f * i;
            arrow.Lightness = 0.4f + 0.1f * i;
            arrow.PriceInCoin = i == 1 ? 300 : 0;
            arrow.PriceInGem = i == 2 ? 10 : 0;
            arrow.PriceInCash = i == 3 ? 29000 : 0;
            arrow.IsVideo = i == 4;
            arrow.StuckPointT = Obj("StuckPoint", arrow.transform, 0f, 0f, 0.5f).transform;
            arrow.ImpParticle1 = impactParticle;
            global.Arrows[i] = arrow;
        }

        // A 1.2-second popup whose start and end text colours differ only in alpha, from 1 to 0.
        GUIAnimElement1 score = Popup("", 1.2f, 0.5f, 0.5f, 0.1f, 0.06f);
        score.Velocity = new Vector3(0f, -0.08f, 0f);
        score.StartTextColor = new Color(1f, 0.9f, 0.2f);
        score.EndTextColor = new Color(1f, 0.9f, 0.2f, 0f);
        global.ScoreUIText1 = score.gameObject;
        string[] hints = { "Hit every target", "Reach the score mark", "Hit every target before the time runs out", "Reach the score mark before the time runs out" };
        // Four hint popups, in the same order as the four goal kinds that SeasonScene cycles
        // through.
        global.UIHints = Array.ConvertAll(hints, hint => Popup(hint, 4f, 0.5f, 0.3f, 0.6f, 0.08f).gameObject);
        global.TargetIndicator1 = Tex("TargetIndicator");

        GameObject sounds = new GameObject("SoundGallery");
        sounds.AddComponent<AudioSource>();
        // Clip names come from SoundNames, so the gallery's dictionary holds exactly these eight
        // keys.
        sounds.AddComponent<SoundGallery>().Sounds = Array.ConvertAll(SoundNames, name => new AudioClip { name = name });

        MenuControl menus = new GameObject("MenuControl").AddComponent<MenuControl>();
        // ShowMenu searches by name, so the order matters only to MenuScene, which takes index 0.
        menus.Menus = new Menu[] { MainScreen(), CoinScreen(), SeasonsScreen(), LevelsScreen(), InventoryScreen(), ProductScreen(), HudScreen(), PassScreen(), LoseScreen() };
        return menus;
    }

    static Menu MainScreen()
    {
        MainMenu menu = MenuPrefab<MainMenu>("MainMenu");
        Transform t = menu.transform;
        menu.AdsImages = Frames("Ad", 2);
        Btn(t, "BtnStart", 0.5f, 0.3f, 0.25f, 0.09f, "Start");
        Btn(t, "BtnInventory", 0.5f, 0.42f, 0.25f, 0.09f, "Inventory");
        Btn(t, "BtnProduct", 0.5f, 0.54f, 0.25f, 0.09f, "Products");
        // Several menus have a BtnAdplay. Menu.ButtonsList keys buttons by name, so names need to
        // be unique only within one menu.
        ButtonSpin spin = Btn(t, "BtnAdplay", 0.5f, 0.66f, 0.25f, 0.09f, "ﻥﺎﮕﯾﺍﺭ ﻪﮑﺳ 20 ﺖﻓﺎﯾﺭﺩ").gameObject.AddComponent<ButtonSpin>();
        spin.Speed = 3f;
        spin.Radius = 0.004f;
        Btn(t, "BtnFullVersion", 0.2f, 0.86f, 0.18f, 0.08f, "Full version");
        Label(t, "FullVersionText", 0.2f, 0.77f, 0.18f, 0.05f, "No ads");
        Btn(t, "BtnComment", 0.4f, 0.86f, 0.18f, 0.08f, "Comment");
        Btn(t, "BtnCheat", 0.6f, 0.86f, 0.18f, 0.08f, "Cheat");
        Btn(t, "BtnExit", 0.8f, 0.86f, 0.18f, 0.08f, "Exit");
        return menu;
    }

    static Menu CoinScreen()
    {
        CoinScoreTabs menu = MenuPrefab<CoinScoreTabs>("CoinScoreTabs");
        Label(menu.transform, "GemNums", 0.65f, 0.05f, 0.15f, 0.06f).Image = Tex("GemIcon");
        Label(menu.transform, "CoinNums", 0.85f, 0.05f, 0.15f, 0.06f).Image = Tex("CoinIcon");
        return menu;
    }

    static Menu SeasonsScreen()
    {
        SeasonsMenu menu = MenuPrefab<SeasonsMenu>("SeasonsMenu");
        Transform t = menu.transform;
        menu.StarIcon1 = Tex("StarIcon");
        menu.LockIcon1 = Tex("LockIcon");
        menu.CoinIcon1 = Tex("CoinIcon");
        menu.GemIcon1 = Tex("GemIcon");
        for (int i = 0; i < 5; i++)
        {
            // Five columns 0.175 apart, from Season1 at x 0.15 to Season5 at x 0.85. Each starts
            // with the lock image.
            Btn(t, "Season" + (i + 1), 0.15f + 0.175f * i, 0.4f, 0.15f, 0.2f, "Season " + (i + 1)).Image = menu.LockIcon1;
            Label(t, "Price" + (i + 1), 0.15f + 0.175f * i, 0.56f, 0.15f, 0.06f);
        }
        Btn(t, "BtnBack", 0.12f, 0.88f, 0.16f, 0.08f, "Back");
        Btn(t, "BtnAdplay", 0.5f, 0.88f, 0.16f, 0.08f, "Inventory");
        Btn(t, "BtnFullVersion", 0.85f, 0.88f, 0.16f, 0.08f, "Full version");
        return menu;
    }

    static Menu LevelsScreen()
    {
        LevelsMenu menu = MenuPrefab<LevelsMenu>("LevelsMenu");
        Transform t = menu.transform;
        menu.StarBarFrames = Frames("StarBar", 4);
        menu.PassIcon = Tex("PassIcon");
        menu.LockIcon1 = Tex("LockIcon");
        menu.CoinIcon1 = Tex("CoinIcon");
        menu.GemIcon1 = Tex("GemIcon");
        for (int i = 0; i < 10; i++)
            Btn(t, "Level" + (i + 1), 0.18f + 0.16f * (i % 5), 0.35f + 0.25f * (i / 5), 0.12f, 0.14f, "");
        Label(t, "SeasonTitle", 0.5f, 0.17f, 0.3f, 0.07f);
        Label(t, "StarImage", 0.75f, 0.17f, 0.05f, 0.07f).Image = Tex("StarIcon");
        Label(t, "StarCount", 0.82f, 0.17f, 0.08f, 0.07f);
        Btn(t, "BtnBuy", 0.5f, 0.88f, 0.16f, 0.08f, "Buy");
        Btn(t, "BtnBack", 0.12f, 0.88f, 0.16f, 0.08f, "Back");
        Btn(t, "BtnAdplay", 0.85f, 0.88f, 0.16f, 0.08f, "Inventory");
        return menu;
    }

    static Menu InventoryScreen()
    {
        InventoryMenu menu = MenuPrefab<InventoryMenu>("InventoryMenu");
        Transform t = menu.transform;
        menu.LockIcon1 = Tex("LockIcon");
        menu.CheckIcon1 = Tex("CheckIcon");
        menu.CoinIcon1 = Tex("CoinIcon");
        menu.GemIcon1 = Tex("GemIcon");
        menu.VideoIcon1 = Tex("VideoIcon");
        string[] tabs = { "Bows", "Arrows", "Coins", "Gems" };
        menu.Tabs = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            Btn(t, "BtnTab" + (i + 1), 0.2f + 0.2f * i, 0.17f, 0.17f, 0.07f, tabs[i]);
            // Each tab is an empty child of the menu, so GetComponentsInChildren in
            // Menu.UpdateButtonList still finds the buttons placed under it.
            menu.Tabs[i] = Obj(tabs[i] + "Tab", t, 0f, 0f);
        }
        Btn(t, "BtnBack", 0.12f, 0.9f, 0.16f, 0.08f, "Back");
        // The bow and arrow tabs: title, state icon, browse buttons, stat bars and the select or
        // buy button.
        for (int k = 1; k <= 2; k++)
        {
            // k is 1 for bows and 2 for arrows. It goes into the names so the two tabs' buttons
            // get separate keys in the menu's single ButtonsList.
            Transform tab = menu.Tabs[k - 1].transform;
            Label(tab, k == 1 ? "BowTitle" : "ArrowTitle", 0.5f, 0.3f, 0.3f, 0.07f);
            Label(tab, "State" + k, 0.7f, 0.3f, 0.05f, 0.07f);
            Btn(tab, "BtnPrevius" + k, 0.2f, 0.5f, 0.1f, 0.1f, "<");
            Btn(tab, "BtnNext" + k, 0.8f, 0.5f, 0.1f, 0.1f, ">");
            Btn(tab, "BtnSelect" + k, 0.5f, 0.84f, 0.25f, 0.09f, "");
        }
        menu.BowProbs = new ProgressBar[3];
        for (int i = 0; i < 3; i++)
            menu.BowProbs[i] = Bar(menu.Tabs[0].transform, new[] { "PullSpeed", "ThrowSpeed", "Accuracy" }[i], 0.5f, 0.64f + 0.05f * i, 0.3f, 0.03f);
        menu.ArrowProbs = new ProgressBar[2];
        for (int i = 0; i < 2; i++)
            menu.ArrowProbs[i] = Bar(menu.Tabs[1].transform, new[] { "Speed", "Lightness" }[i], 0.5f, 0.64f + 0.05f * i, 0.3f, 0.03f);
        // The coin and gem tabs: a free one under the daily limit, then three more.
        string[] coins = { "+20", "COIN_PACK1", "COIN_PACK2", "COIN_PACK3" };
        string[] gems = { "+1", "300 coins: 10", "GEM_PACK2", "GEM_PACK3" };
        for (int i = 0; i < 4; i++)
        {
            Btn(menu.Tabs[2].transform, "BtnCoin" + (i + 1), 0.2f + 0.2f * i, 0.45f, 0.17f, 0.2f, coins[i]).Image = menu.CoinIcon1;
            Btn(menu.Tabs[3].transform, "BtnGem" + (i + 1), 0.2f + 0.2f * i, 0.45f, 0.17f, 0.2f, gems[i]).Image = menu.GemIcon1;
        }
        // Only the first coin and first gem offers get a price label, and both labels use the same
        // text.
        Label(menu.Tabs[2].transform, "Price1", 0.2f, 0.6f, 0.17f, 0.06f, Free);
        Label(menu.Tabs[3].transform, "GemPrice1", 0.2f, 0.6f, 0.17f, 0.06f, Free);
        return menu;
    }

    static Menu ProductScreen()
    {
        ProductMenu menu = MenuPrefab<ProductMenu>("ProductMenu");
        Transform t = menu.transform;
        for (int i = 0; i < 4; i++)
            Btn(t, "BtnP" + (i + 1), 0.2f + 0.2f * i, 0.4f, 0.17f, 0.2f, "Game " + (i + 1)).Image = Tex("Product" + (i + 1));
        Btn(t, "BtnAdplay", 0.5f, 0.7f, 0.25f, 0.09f, "ﻥﺎﮕﯾﺍﺭ ﻪﮑﺳ 20 ﺖﻓﺎﯾﺭﺩ");
        Btn(t, "BtnBack", 0.12f, 0.9f, 0.16f, 0.08f, "Back");
        return menu;
    }

    static Menu HudScreen()
    {
        GameUI menu = MenuPrefab<GameUI>("GameUI");
        Transform t = menu.transform;
        menu.ArrowIcon1 = Tex("ArrowIcon");
        menu.TargetCircle1 = Tex("TargetCircle");
        // A vertical bar at the left edge, half the screen tall, centred at y 0.55.
        menu.ScoreBar = Bar(t, "ScoreBar", 0.04f, 0.55f, 0.025f, 0.5f, true);
        Label(t, "ScoreText", 0.04f, 0.84f, 0.08f, 0.06f);
        Label(t, "ScoreMinBar", 0.04f, 0.55f, 0.04f, 0.006f).Background = Tex("MinBar");
        Label(t, "ScoreMinText", 0.11f, 0.55f, 0.06f, 0.05f);
        Label(t, "TimeIcon", 0.42f, 0.05f, 0.04f, 0.06f).Background = Tex("TimeIcon");
        Label(t, "TimeText", 0.52f, 0.05f, 0.15f, 0.06f);
        Label(t, "TargetIcon", 0.83f, 0.12f, 0.04f, 0.06f).Background = Tex("TargetIcon");
        Label(t, "TargetCount", 0.9f, 0.12f, 0.08f, 0.06f);
        Label(t, "TargetCircle", 0.88f, 0.4f, 0.12f, 0.2f).Background = menu.TargetCircle1;
        Label(t, "HitPoint", 0.88f, 0.4f, 0.015f, 0.025f).Background = Tex("HitMark");
        Btn(t, "BtnAddVideo", 0.3f, 0.93f, 0.16f, 0.08f, "+1 arrow").Image = Tex("VideoIcon");
        Btn(t, "BtnRestart", 0.7f, 0.93f, 0.16f, 0.08f, "Restart");
        Btn(t, "BtnExit", 0.88f, 0.93f, 0.16f, 0.08f, "Exit");
        return menu;
    }

    static Menu PassScreen()
    {
        LevelPassMenu menu = MenuPrefab<LevelPassMenu>("LevelPassMenu");
        Transform t = menu.transform;
        menu.StartBarFrams = Frames("StarBar", 4);
        Label(t, "Stars", 0.5f, 0.18f, 0.25f, 0.08f);
        string[] counters = { "CounterScore", "CounterTime", "CounterArrow", "TotalScore" };
        for (int i = 0; i < 4; i++)
            Label(t, counters[i], 0.5f, 0.3f + 0.08f * i, 0.25f, 0.07f);
        Label(t, "Coin", 0.4f, 0.66f, 0.04f, 0.07f).Background = Tex("CoinIcon");
        Label(t, "CoinCount", 0.48f, 0.66f, 0.1f, 0.07f);
        Label(t, "Gem", 0.58f, 0.66f, 0.04f, 0.07f).Background = Tex("GemIcon");
        Label(t, "GemCount", 0.66f, 0.66f, 0.1f, 0.07f);
        Btn(t, "BtnExit", 0.2f, 0.88f, 0.16f, 0.08f, "Exit");
        Btn(t, "BtnRestart", 0.4f, 0.88f, 0.16f, 0.08f, "Restart");
        Btn(t, "BtnAdplay", 0.6f, 0.88f, 0.16f, 0.08f, "+20").Image = Tex("VideoIcon");
        Btn(t, "BtnNext", 0.8f, 0.88f, 0.16f, 0.08f, "Next");
        return menu;
    }

    static Menu LoseScreen()
    {
        LoseMenu menu = MenuPrefab<LoseMenu>("LoseMenu");
        Transform t = menu.transform;
        Btn(t, "BtnAdplay", 0.5f, 0.5f, 0.25f, 0.09f, "+20").Image = Tex("VideoIcon");
        Btn(t, "BtnRestart", 0.35f, 0.7f, 0.2f, 0.09f, "Restart");
        Btn(t, "BtnExit", 0.65f, 0.7f, 0.2f, 0.09f, "Exit");
        return menu;
    }

    static void MenuScene()
    {
        MenuControl menus = Shared();
        Obj("ObjectPoint", null, 0f, 1f, 3f);
        // Only the main menu is instantiated here, and the other eight stay as they were made.
        Object.Instantiate(menus.Menus[0].gameObject);
    }

    static void LoadingScene()
    {
        Shared();
        LoadingScreen loading = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
        loading.Squares = Tex("Square");
        loading.Imagess = Frames("LoadingImage", 2);
    }

    /// <summary>A season's scene: camera, archer, the game's control and ten levels of the four
    /// goal kinds, untimed or timed and hit-all or minimum score.</summary>
    static void SeasonScene(int season)
    {
        Shared();
        // The camera is 1.6 units up and 2 back, with a 50-degree field of view.
        GameObject camera = Obj("Main Camera", null, 0f, 1.6f, -2f);
        camera.AddComponent<Camera>().fieldOfView = 50f;
        camera.AddComponent<CameraControl>();

        GameObject archer = Obj("Archer", null, 0.6f, 0f, -1f);
        archer.AddComponent<Animation>();
        archer.AddComponent<AudioSource>();
        Archer a = archer.AddComponent<Archer>();
        a.BowPoint = Obj("BowPoint", archer.transform, 0f, 1.4f, 0.4f).transform;
        a.StringPoint = Obj("StringPoint", archer.transform, 0f, 1.4f, 0.1f).transform;

        // InputControl's Update reads GameControl.MainGameControl and CameraControl.MainCamera, so
        // season scenes create both alongside it.
        new GameObject("GameControl").AddComponent<GameControl>();
        new GameObject("InputControl").AddComponent<InputControl>();

        for (int i = 0; i < 10; i++)
        {
            // Levels are 50 units apart along z, from Level0 at 50 to Level9 at 500.
            LevelInfo level = Obj("Level" + i, null, 0f, 0f, 50f * (i + 1)).AddComponent<LevelInfo>();
            // i % 4 gives the goal kind: 0 untimed hit-all, 1 untimed score, 2 timed hit-all, 3
            // timed score. For example, i 7 is timed with a minimum score.
            bool timed = i % 4 >= 2, score = i % 2 == 1;
            // One to three targets, repeating, with three extra arrows. For i 5 this gives 3
            // targets and 6 arrows.
            int count = 1 + i % 3;
            level.MaxTime = timed ? 45f : 0f;
            level.MinScoreToWin = score ? 150 : 0;
            level.StartArrowNum = count + 3;
            // For i 7, count is 2, so the star score is 200 + 120 + 80 = 400.
            level.MaxStarScore = 100 * count + 120 + (timed ? 80 : 0);
            TargetObject first = null;
            for (int k = 0; k < count; k++)
            {
                // Targets are centred on x 0, so count 3 gives -3.5, 0 and 3.5. Depth grows with
                // season and level: season index 2, level 5 gives 10 + 2 + 2 = 14.
                TargetObject target = Target(level.transform, "Target" + (k + 1), 3.5f * (k - (count - 1) / 2f), 1.5f, 10f + season + 0.4f * i, 1f);
                first = first ?? target;
            }
            // A balloon that holds no arrows, and a target on a body that an arrow knocks loose.
            if (i == 4)
            {
                // Half the radius of a normal target, placed higher and to the left.
                TargetObject balloon = Target(level.transform, "Balloon", -3f, 3f, 12f, 0.5f);
                balloon.StickArrow = false;
                balloon.ZoomOnHitPoint = false;
            }
            if (i == 6)
                first.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        }
    }

    static TargetObject Target(Transform level, string name, float x, float y, float z, float radius)
    {
        GameObject go = Obj(name, level, x, y, z);
        go.tag = "Target";
        // The box is twice the radius square and 0.2 deep, so radius 1 gives 2 by 2.
        go.AddComponent<BoxCollider>().size = new Vector3(2f * radius, 2f * radius, 0.2f);
        TargetObject target = go.AddComponent<TargetObject>();
        target.Radius = radius;
        return target;
    }
}

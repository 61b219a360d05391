/*
 * Tests that play the game through the host's text commands, each on a fresh data folder that
 * opens at the main menu. A test clicks buttons by object name, lets time pass with waits, then
 * checks the scene name, the menus found in the scene, what the last frame drew, the button labels
 * and the saved state. Coins and gems are read from the counter buttons' labels. Since GameTest's
 * Dispose asserts that no script threw, every test also fails on a logged script exception.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of ../shared/JOBS.md, in its order.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartOpensTheMainMenuWithTheCounters()
    {
        // The base constructor has already called StartGame on an empty data folder, so this is
        // the state a first launch leaves.
        Assert.Equal("Menu", Player.Scene);
        Assert.True(Open<MainMenu>() && Open<CoinScoreTabs>());
        // Shows matches a drawn text or texture name exactly, and only for the draws of the last
        // frame.
        Assert.True(Shows("Start") && Shows("Inventory") && Shows("CoinIcon") && Shows("GemIcon"));
        Assert.Equal("0", Coins);
        Assert.Equal("0", Gems);
    }

    [Fact]
    public void MainMenuButtons()
    {
        Run("click BtnAdplay");
        // The free video pays 20 coins; the cheat then adds 10000 coins and 1000 gems, so 20
        // becomes 10020.
        Assert.Equal("20", Coins);
        Run("click BtnCheat");
        Assert.Equal("10020", Coins);
        Assert.Equal("1000", Gems);
        Run("click BtnFullVersion");
        // The full-version button leaves the flag unset and the main menu open.
        Assert.False(Saved.FullVersion);
        Assert.True(Open<MainMenu>());
        Run("click BtnComment");
        // OpenURL writes to Player.Output, which the base class points at this StringWriter, as a
        // line starting with "open ".
        Assert.Contains("open myket://comment?id=com.example.thisgame", Output.ToString());
        Run("click BtnStart");
        Assert.True(Open<SeasonsMenu>() && !Open<MainMenu>());
        Run("click BtnBack", "click BtnInventory");
        Assert.True(Open<InventoryMenu>());
        Run("click BtnBack", "click BtnProduct");
        Assert.True(Open<ProductMenu>());
        Run("click BtnBack", "click BtnExit");
        // Exit must both set the player's quit flag and end the host's command loop.
        Assert.True(Player.Quitting && Host.Done);
    }

    [Fact]
    public void ProductsPage()
    {
        Run("click BtnProduct", "click BtnAdplay");
        Assert.Equal("20", Coins);
        // Each free video watched is counted in the saved VideoCountSeen.
        Assert.Equal(1, Saved.VideoCountSeen);
        Run("click BtnP1", "click BtnP2", "click BtnP3", "click BtnP4");
        // Each of the four product buttons must write exactly one "open " line with the package
        // prefix.
        Assert.Equal(4, Output.ToString().Split('\n').Count(l => l.StartsWith("open ") && l.Contains("com.example.game")));
        Run("click BtnBack");
        Assert.True(Open<MainMenu>() && !Open<ProductMenu>());
    }

    [Fact]
    public void SeasonsOpenAreBoughtOrShowTheirStars()
    {
        Run("click BtnStart");
        // With no level passed, the star season's price label reads 0/6.
        Assert.Equal("0/6", Btn("Price2").Text);
        Assert.True(Shows("StarIcon"));
        // A star season, then a coin and a gem season with nothing to pay.
        Run("click Season2", "click Season4", "click Season5");
        Assert.True(Open<SeasonsMenu>());
        // With no coins, gems or stars, none of the three clicks unlocks anything; only the first
        // season stays open.
        Assert.Equal(new[] { true, false, false, false, false }, Saved.SeasonsEnable);
        Run("click BtnBack", "click BtnCheat", "click BtnStart", "click Season4", "click Season5");
        // After the cheat the coin season costs 2000 (10000 to 8000) and the gem season 50 (1000
        // to 950); buying a season also opens its first level, index 30 and 40 at ten levels per
        // season.
        Assert.Equal(new[] { true, false, false, true, true }, Saved.SeasonsEnable);
        Assert.True(Saved.LevelsEnable[30] && Saved.LevelsEnable[40]);
        Assert.Equal("8000", Coins);
        Assert.Equal("950", Gems);
        // A bought season no longer draws its price.
        Assert.False(Shows("2000"));
        Run("click BtnFullVersion");
        Assert.False(Saved.FullVersion);
        Run("click BtnAdplay");
        // On the seasons menu the free-coins button opens the inventory instead.
        Assert.True(Open<InventoryMenu>());
        Run("click BtnBack", "click BtnStart", "click Season1");
        Assert.True(Open<LevelsMenu>() && !Open<SeasonsMenu>());
        Assert.Equal(0, Saved.SeasonNum);
    }

    [Fact]
    public void LevelsShowTheirStarsAndOnlyOpenOnesLoad()
    {
        // LevelNum is set first because the checks below expect StarBar2 and PassIcon drawn, the
        // second level open and the third still locked after PassLevel(2).
        Saved.LevelNum = 0;
        Saved.PassLevel(2);
        Run("click BtnStart", "click Season1");
        Assert.Equal("10", Btn("Level10").Text);
        Assert.True(Shows("StarBar2") && Shows("PassIcon"));
        Assert.True(Btn("Level3").InActive);
        Run("click Level3");
        Assert.True(Open<LevelsMenu>());
        Run("click BtnAdplay");
        Assert.True(Open<InventoryMenu>());
        Run("click BtnBack", "click BtnStart", "click Season1", "click BtnBack");
        Assert.True(Open<SeasonsMenu>() && !Open<LevelsMenu>());
        Run("click Season1", "click Level2");
        Assert.Equal("LoadingScreen", Player.Scene);
        // Level buttons are named from one and LevelNum counts from zero, so Level2 stores 1.
        Assert.Equal(1, Saved.LevelNum);
    }

    [Fact]
    public void LoadingScreenFillsItsBarThenLoadsTheSeason()
    {
        Run("click BtnStart", "click Season1", "click Level1", "wait 5");
        Assert.Equal("LoadingScreen", Player.Scene);
        // The bar's full width is 40% of the screen; half way through is about 0.5, so after 5 s
        // the bar is about half full, and 10.2 s in all reach the season.
        float fill = Player.Draws.Last(d => d.texture == "Square").rect.width / (0.4f * Screen.width);
        Assert.InRange(fill, 0.45f, 0.6f);
        Run("wait 5.2");
        Assert.Equal("Season1", Player.Scene);
        Assert.Equal(0, Game.LevelNum);
    }

    [Fact]
    public void PlayingALevelShootsAndScores()
    {
        // PlayLevel loads the season scene directly, past the loading screen; the 0.2 s wait lets
        // Start run first.
        PlayLevel(2);
        Assert.NotNull(GameObject.Find("Level2"));
        // Only the chosen level's object can be found in the loaded season.
        Assert.Null(GameObject.Find("Level0"));
        Assert.True(Shows("Hit every target before the time runs out"));
        Assert.Equal("3", Btn("TargetCount").Text);
        // The timer begins in the forties of seconds.
        Assert.StartsWith("00 : 4", Btn("TimeText").Text);
        Assert.DoesNotContain(Player.FindAll<Button>(), b => b.gameObject.name == "ScoreMinBar");
        Assert.Equal(6, Player.Draws.Count(d => d.texture == "ArrowIcon"));
        Shoot("Target2");
        ArrowProjectile arrow = Player.FindAll<ArrowProjectile>().Single();
        // The single arrow must have stuck in the aimed target, using one arrow and scoring.
        Assert.True(arrow.Stuck);
        Assert.Equal("Target2", arrow.StuckObject.gameObject.name);
        Assert.Equal(5, Game.ArrowCount);
        Assert.True(Game.CurrentScore > 0);
        Assert.Equal("2", Btn("TargetCount").Text);
        Assert.Contains(Player.FindAll<Button>(), b => b.gameObject.name == "HitPoint");
        Assert.Equal(CameraStates.ShowHitPoint, CameraControl.MainCamera.CamState);
        Run("wait 1");
        Assert.Equal(ArcherStates.WaitToPull, Archer.MainArcher.ArcherState);
        // Sounds keeps play order: release, impact, then reload once the archer is back to
        // WaitToPull.
        Assert.Equal(new[] { "Throw1", "ImpactWood1", "Reload1" }, Player.Sounds);
        // Back at rest, the camera's slide is over: it no longer holds the camera in place.
        Run("wait 6");
        Transform camera = CameraControl.MainCamera.transform;
        Assert.Equal(0f, Vector3.Distance(camera.position, CameraControl.MainCamera.InitPosition), 3);
        camera.position += Vector3.up;
        Run("wait 0.1");
        // The moved camera stays one unit off its start after 0.1 s, so nothing pulls it back any
        // more.
        Assert.Equal(1f, Vector3.Distance(camera.position, CameraControl.MainCamera.InitPosition), 3);
    }

    [Fact]
    public void HittingEveryTargetOpensTheLevelPassedScreenAfterThreeSeconds()
    {
        PlayLevel(0);
        Shoot("Target1");
        // One hit wins the first level at once, but the pass screen waits: absent at 2 s, shown by
        // 3.2 s.
        Assert.Equal(ResultStates.Win, Game.GameResult);
        Run("wait 2");
        Assert.False(Open<LevelPassMenu>());
        Run("wait 1.2");
        Assert.True(Open<LevelPassMenu>() && !Open<GameUI>());
    }

    [Fact]
    public void InLevelButtonsAddAnArrowUpToElevenRestartAndExit()
    {
        PlayLevel(0);
        // The first level starts with four arrows; each video adds one up to eleven, so the seven
        // further clicks from five stop at eleven.
        Assert.Equal(4, Game.ArrowCount);
        Run("click BtnAddVideo");
        Assert.Equal(5, Game.ArrowCount);
        Assert.Equal(ArcherStates.WaitToPull, Archer.MainArcher.ArcherState);
        for (int i = 0; i < 7; i++)
            Run("click BtnAddVideo");
        Assert.Equal(11, Game.ArrowCount);
        GameControl first = Game;
        Run("click BtnRestart");
        // Restart reloads the scene, so the static handle points at a new GameControl.
        Assert.NotSame(first, Game);
        Assert.Equal(4, Game.ArrowCount);
        Run("click BtnExit");
        Assert.Equal("Menu", Player.Scene);
    }

    [Fact]
    public void LevelPassedTalliesGrantsSavesAndGoesOn()
    {
        PlayLevel(0);
        Shoot("Target1");
        Run("wait 3.2");
        int score = Game.CurrentScore + 40 * Game.ArrowCount;
        // Each arrow left adds 40 to the score; coins are (int)(score / 20 + 1) * 3, e.g. 100
        // points with 3 arrows left gives 220, 12, 36 coins.
        int coins = (int)(score / 20f + 1f) * 3;
        Assert.Equal(coins, Saved.CoinNum);
        Assert.True(Saved.LevelsPassed[0] && Saved.LevelsEnable[1]);
        Assert.True(Saved.LevelsStars[0] > 0);
        // The tally animates; after 8 more seconds the labels show the final total and coins.
        Run("wait 8");
        Assert.Equal(score.ToString(), Btn("TotalScore").Text);
        Assert.Equal("+" + coins, Btn("CoinCount").Text);
        Assert.True(Shows("StarBar" + Saved.LevelsStars[0]));
        Run("click BtnAdplay");
        Assert.Equal(coins + 20, Saved.CoinNum);
        Run("click BtnNext");
        // Next goes to the following level inside the same season.
        Assert.Equal(1, Game.LevelNum);
        Assert.NotNull(GameObject.Find("Level1"));
    }

    [Fact]
    public void LevelPassedRestartsAndAfterTheTenthGoesToTheMenu()
    {
        PlayLevel(9);
        Shoot("Target1");
        // Two shots, each followed by a wait, come before the pass screen's buttons are used.
        Run("wait 3.5");
        Shoot("Target1");
        Run("wait 3.2", "click BtnRestart");
        Assert.Equal(9, Game.LevelNum);
        Assert.Equal(0, Game.CurrentScore);
        Shoot("Target1");
        Run("wait 3.5");
        Shoot("Target1");
        Run("wait 3.2", "click BtnNext");
        // After the tenth level of the season Next returns to the main menu.
        Assert.Equal("Menu", Player.Scene);
    }

    [Fact]
    public void LoseScreenGivesFreeCoinsRestartsAndExits()
    {
        PlayLevel(0);
        // Each Miss spends one of the first level's four arrows, so the fourth ends the level with
        // LoseArrow.
        for (int i = 0; i < 4; i++)
            Miss();
        Assert.Equal(ResultStates.LoseArrow, Game.GameResult);
        Run("wait 3.2");
        Assert.True(Open<LoseMenu>());
        Assert.Contains("Timeout2", Player.Sounds);
        Run("click BtnAdplay");
        Assert.Equal(20, Saved.CoinNum);
        Run("click BtnRestart");
        Assert.False(Open<LoseMenu>());
        Assert.Equal(4, Game.ArrowCount);
        // One arrow left makes a single miss lose again, to reach the lose screen's exit button.
        Game.ArrowCount = 1;
        Miss();
        Run("wait 3.2", "click BtnExit");
        Assert.Equal("Menu", Player.Scene);
    }

    [Fact]
    public void InventoryBrowsesBuysAndSelectsBowsAndArrows()
    {
        Run("click BtnInventory");
        Assert.Equal("Hunter", Btn("BowTitle").Text);
        // The selected bow's state icon shows CheckIcon.
        Assert.Equal("CheckIcon", Btn("State1").Background.name);
        Run("click BtnNext1", "click BtnSelect1");
        Assert.Equal("Longbow", Btn("BowTitle").Text);
        Assert.Equal(0.5f, Player.FindAll<ProgressBar>()[0].Amount, 3);
        // Without coins the Longbow isn't bought; its bar is drawn at half.
        Assert.False(Saved.BowsEnable[1]);
        Run("click BtnBack", "click BtnCheat", "click BtnInventory", "click BtnNext1", "click BtnSelect1");
        Assert.True(Saved.BowsEnable[1]);
        Assert.Equal(1, Saved.BowNum);
        // The Longbow costs 500 of the 10000 coins and the next bow 20 of the 1000 gems.
        Assert.Equal("9500", Coins);
        Run("click BtnNext1", "click BtnSelect1");
        Assert.True(Saved.BowsEnable[2]);
        Assert.Equal("980", Gems);
        // Cash can't be paid here.
        Run("click BtnNext1", "click BtnSelect1");
        Assert.False(Saved.BowsEnable[3]);
        Assert.Equal("ﻥﺎﻣﻮﺗ 49000", Btn("BtnSelect1").Text);
        // Each video lowers the counter; the one after the last opens the bow.
        Run("click BtnNext1", "click BtnSelect1");
        // The video bow shows five videos left; five clicks only bring that to the last step.
        Assert.Equal("5", Btn("BtnSelect1").Text);
        for (int i = 0; i < 5; i++)
            Run("click BtnSelect1");
        Assert.False(Saved.BowsEnable[4]);
        // An arrow's video counts for that arrow alone: the bow on show, the cash one, stays locked.
        Run("click BtnPrevius1", "click BtnTab2");
        // Four Next clicks reach the video arrow, whose counter is separate from the bow's.
        Run(Enumerable.Repeat("click BtnNext2", 4).Append("click BtnSelect2").ToArray());
        Assert.Equal("5", Btn("BtnSelect2").Text);
        Assert.False(Saved.BowsEnable[3]);
        Run(Enumerable.Repeat("click BtnPrevius2", 4).Append("click BtnTab1").ToArray());
        Run("click BtnNext1", "click BtnSelect1");
        Assert.True(Saved.BowsEnable[4]);
        Run("click BtnTab2", "click BtnNext2", "click BtnSelect2");
        Assert.True(Saved.ArrowsEnable[1]);
        Assert.Equal(1, Saved.ArrowNum);
        Run("click BtnPrevius2", "click BtnSelect2");
        Assert.Equal(0, Saved.ArrowNum);
        // The first arrow costs 300 coins, 9500 to 9200; going back selects the arrow owned from
        // the start.
        Assert.Equal("9200", Coins);
    }

    [Fact]
    public void InventoryCoinsAndGems()
    {
        // Only the first coin pack pays, 20 coins for a video; the other three change nothing
        // here.
        Run("click BtnInventory", "click BtnTab3", "click BtnCoin1");
        Assert.Equal("20", Coins);
        Run("click BtnCoin2", "click BtnCoin3", "click BtnCoin4");
        Assert.Equal("20", Coins);
        Run("click BtnTab4", "click BtnGem1");
        Assert.Equal("1", Gems);
        Assert.Equal(2, Saved.VideoCountSeen);
        Run("click BtnGem2");
        Assert.Equal("1", Gems);
        Run("click BtnBack", "click BtnCheat", "click BtnInventory", "click BtnTab4", "click BtnGem2");
        // From 10020 coins and 1001 gems, the second gem pack trades 300 coins for 10 gems, giving
        // 9720 and 1011.
        Assert.Equal("1011", Gems);
        Assert.Equal("9720", Coins);
        Run("click BtnGem3", "click BtnGem4");
        Assert.Equal("1011", Gems);
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        Run("click BtnCheat", "click BtnInventory", "click BtnNext1", "click BtnSelect1", "click BtnBack");
        PlayLevel(0);
        Shoot("Target1");
        Run("wait 3.2", "click BtnExit");
        int stars = Saved.LevelsStars[0], coins = Saved.CoinNum, gems = Saved.GemNum;
        Assert.True(stars > 0);

        // The save files are copied to a new folder and the game restarted on it, so the checks
        // read only what was written to disk; Dispose deletes both folders.
        string copy = Path.Combine(Path.GetTempPath(), "archery-tests", System.Guid.NewGuid().ToString());
        Directory.CreateDirectory(copy);
        foreach (string file in Directory.GetFiles(Player.DataFolder))
            File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
        UseData(copy);
        Commands.StartGame();
        Assert.Equal(coins.ToString(), Coins);
        Assert.Equal(gems.ToString(), Gems);
        Assert.True(Saved.BowsEnable[1]);
        Assert.Equal(1, Saved.BowNum);
        Assert.True(Saved.LevelsPassed[0] && Saved.LevelsEnable[1]);
        Assert.Equal(stars, Saved.LevelsStars[0]);
    }

    [Fact]
    public void WidgetsHoverClickSpinEaseFadeAndGo()
    {
        Button start = Btn("BtnStart");
        bool clicked = false;
        start.ButtonClicked += () => clicked = true;
        Run("pointer 0.5 0.3");
        // The pointer command places the pointer over BtnStart, which then hovers and draws
        // ButtonHover.
        Assert.True(start.Hover && Shows("ButtonHover"));
        Button free = Btn("BtnAdplay");
        ButtonSpin spin = free.GetComponent<ButtonSpin>();
        Vector3 before = free.transform.localPosition;
        Run("wait 0.3");
        Assert.NotEqual(before.x, free.transform.localPosition.x);
        // The spinning button moves but keeps its distance Radius from its centre.
        Assert.Equal(spin.Radius, Vector3.Distance(free.transform.localPosition, new Vector3(0.5f, 0.66f, 0f)), 3);
        Run("click BtnStart");
        Assert.True(clicked);

        Run("click BtnAdplay", "click BtnNext1", "wait 1");
        ProgressBar pull = Player.FindAll<ProgressBar>()[0];
        // The pull bar eases toward its new amount: after one second TempAmount is partway, and
        // the drawn width follows it at 30% of the screen.
        Assert.InRange(pull.TempAmount, 0.44f, 0.48f);
        Assert.Equal(pull.TempAmount * 0.3f * Screen.width, Player.Draws.First(d => d.texture == "Bar").rect.width, 1);

        PlayLevel(0);
        Assert.True(Shows("Hit every target"));
        Shoot("Target1");
        string popup = "+" + Game.CurrentScore;
        float alpha = Player.Draws.Last(d => d.text == popup).color.a;
        Run("wait 0.3");
        // The score popup fades, so its alpha falls between frames; two seconds later it and the
        // hint are gone and their animation objects removed.
        Assert.True(Player.Draws.Last(d => d.text == popup).color.a < alpha);
        Run("wait 2");
        Assert.False(Shows(popup) || Shows("Hit every target"));
        Assert.Empty(Player.FindAll<GUIAnimElement1>());
    }
}

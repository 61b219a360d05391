/*
 * Checks the game's rules through a scripted player. Each test either sets saved progress directly
 * or starts a level. It then feeds timed input strings such as "wait", "click", "pointer" and
 * "hold" through Run and asserts on the shared Saved, Game and Archer state or on menu text. Many
 * steps rest on elapsed time, so the waits must outlast the game's own delays.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, each where it can break.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void PassLevelKeepsTheBestStarsOpensTheNextLevelAndStarSeasonsAndIsSaved()
    {
        Saved.LevelNum = 3;
        // A second, lower pass of level 3 must not lower its two stars, so the star total stays 2.
        Saved.PassLevel(2);
        Saved.PassLevel(1);
        Assert.Equal(2, Saved.LevelsStars[3]);
        Assert.True(Saved.LevelsPassed[3] && Saved.LevelsEnable[4]);
        Assert.Equal(2, Saved.TotalStarCount);
        Assert.False(Saved.SeasonsEnable[1]);
        // Stars now add up as 2 + 3 + 1 = 6.
        Saved.LevelNum = 4;
        Saved.PassLevel(3);
        Saved.LevelNum = 5;
        Saved.PassLevel(1);
        // Six stars open the season that needs six, not the one that needs fifteen nor those with a price.
        Assert.Equal(new[] { true, true, false, false, false }, Saved.SeasonsEnable);
        // With its first level, and only that one.
        Assert.True(Saved.LevelsEnable[10] && !Saved.LevelsEnable[11]);
        // The very last level has no next one.
        Saved.SeasonNum = 4;
        // Season 4, level 9 maps to index 4 × 10 + 9 = 49, as the later LevelsPassed[49] check
        // shows. Its one star brings the total to 7.
        Saved.LevelNum = 9;
        Saved.PassLevel(1);

        // The checks after StartGame repeat values set before it, so they fail if that progress
        // does not carry over.
        Commands.StartGame();
        Assert.Equal(7, Saved.TotalStarCount);
        Assert.Equal(2, Saved.LevelsStars[3]);
        Assert.True(Saved.SeasonsEnable[1] && Saved.LevelsEnable[6] && Saved.LevelsEnable[10] && Saved.LevelsPassed[49]);
        // Only levels 3, 4 and 5 were passed, which opens 4, 5 and 6 but not 7.
        Assert.False(Saved.LevelsEnable[7]);
    }

    [Fact]
    public void UntimedHitAllLevelNeedsEveryTarget()
    {
        PlayLevel(4);
        Shoot("Target1");
        Assert.Equal(ResultStates.Unkonwn, Game.GameResult);
        // The 3.5 second waits let each shot finish before the next one.
        Run("wait 3.5");
        Shoot("Target2");
        Run("wait 3.5");
        Shoot("Balloon");
        // The arrow flies on through the balloon: the level is judged when it is given up.
        Assert.Equal(ResultStates.Unkonwn, Game.GameResult);
        // 4.5 seconds is past the point where the last arrow is given up (see the balloon test
        // below).
        Run("wait 4.5");
        Assert.Equal(ResultStates.Win, Game.GameResult);
    }

    [Fact]
    public void UntimedScoreLevelLosesBelowTheMinimumWhenArrowsRunOut()
    {
        PlayLevel(1);
        // With one arrow, the single shot leaves none, so the level is judged at once.
        Game.ArrowCount = 1;
        Shoot("Target1");
        Assert.InRange(Game.CurrentScore, 1, 149);
        Assert.Equal(ResultStates.LoseArrow, Game.GameResult);
    }

    [Fact]
    public void TimedScoreLevelWinsAtTheMinimum()
    {
        PlayLevel(3);
        Shoot("Target1");
        Run("wait 3.5");
        Assert.Equal(ResultStates.Unkonwn, Game.GameResult);
        Shoot("Target1");
        // Two hits reach the 150 minimum, and the timed level wins without waiting.
        Assert.True(Game.CurrentScore >= 150);
        Assert.Equal(ResultStates.Win, Game.GameResult);
    }

    [Fact]
    public void TimedLevelLosesWhenTheTimeRunsOut()
    {
        PlayLevel(2);
        Shoot("Target1");
        // 38 seconds is not yet out of time, but 44 seconds is.
        Run("wait 38");
        Assert.Equal(ResultStates.Unkonwn, Game.GameResult);
        Run("wait 6");
        Assert.Equal(0f, Game.RemainingTime);
        Assert.Equal(ResultStates.LoseArrow, Game.GameResult);
        // Five arrows remain, so this LoseArrow result comes from the clock and not from running
        // out of arrows.
        Assert.Equal(5, Game.ArrowCount);
    }

    /// <summary>
    /// Single throws unless exactly one LevelPassMenu exists.
    /// </summary>
    static string GemCount => Player.FindAll<LevelPassMenu>().Single().ButtonsList["GemCount"].Text;

    // Ends a level of the first season as a win with this score and these arrows left.
    void Win(int score, int arrows)
    {
        Game.CurrentScore = score;
        Game.ArrowCount = arrows;
        Game.GameResult = ResultStates.Win;
        // Forcing WaitBeforeEnd with StateStartTime set to now makes the 3.2 second wait run the
        // end delay and open the pass menu.
        Game.GameState = GameStates.WaitBeforeEnd;
        Game.StateStartTime = Time.time;
        Run("wait 3.2");
    }

    [Fact]
    public void LevelPassedGivesStarsAndCoinsAndAGemOnlyForAFirstThreeStars()
    {
        // Level 1 of the first season: 220 points make three stars.
        PlayLevel(0);
        Win(40, 3);
        Assert.Equal(2, Saved.LevelsStars[0]);
        Assert.Equal("+0", GemCount);
        // (int)(160 / 20f + 1f) × 3 = 9 × 3 = 27 coins.
        Assert.Equal((int)(160 / 20f + 1f) * 3, Saved.CoinNum);
        Run("click BtnRestart");
        // 110 points give three stars for the first time, which is worth one gem.
        Win(110, 3);
        Assert.Equal(3, Saved.LevelsStars[0]);
        Assert.Equal("+1", GemCount);
        Assert.Equal(1, Saved.GemNum);
        Run("click BtnRestart");
        // Three stars are already held, so the gem count stays the same.
        Win(150, 3);
        Assert.Equal("+0", GemCount);
        Assert.Equal(1, Saved.GemNum);
        Run("click BtnExit");
        Assert.Equal("Menu", Player.Scene);
    }

    [Fact]
    public void PullPowerLaunchSpeedAndTheStopWithNoArrows()
    {
        PlayLevel(0);
        // A quick tap shoots at 40%, a full draw at 100%: power × ThrowSpeed × Speed × 140.
        Run("pointer 0.5 0.05", "hold 0.05", "wait 0.2");
        // A quick tap gives 0.4 × 0.4 × 0.4 × 140 = 8.96.
        Assert.Equal(0.4f * 0.4f * 0.4f * 140f, Player.FindAll<ArrowProjectile>().Last().MaxSpeed, 3);
        Assert.Equal(3, Game.ArrowCount);
        Run("wait 1.5");
        Assert.Equal(ArcherStates.WaitToPull, Archer.MainArcher.ArcherState);
        // Three full draws use up the three arrows that are left.
        for (int i = 0; i < 3; i++)
            Run("hold 1", "wait 1.6");
        // A full draw gives 1 × 0.4 × 0.4 × 140 = 22.4.
        Assert.Equal(0.4f * 0.4f * 140f, Player.FindAll<ArrowProjectile>().Last().MaxSpeed, 3);
        Assert.Equal(0, Game.ArrowCount);
        Run("wait 1");
        // With no arrows left, the archer stays at PutArrow and the bow's arrow is hidden.
        Assert.Equal(ArcherStates.PutArrow, Archer.MainArcher.ArcherState);
        Assert.False(Archer.MainArcher.CurrentBow.Arrow.gameObject.activeSelf);
    }

    [Fact]
    public void ArrowSticksInTheNearestTargetItMeets()
    {
        PlayLevel(1);
        Transform near = GameObject.Find("Target2").transform, far = GameObject.Find("Target1").transform;
        // Target1 is set 0.5 units behind Target2 on z, so the arrow meets Target2 first.
        far.position = near.position + new Vector3(0f, 0f, 0.5f);
        Shoot("Target2");
        ArrowProjectile arrow = Player.FindAll<ArrowProjectile>().Single();
        Assert.True(arrow.Stuck);
        Assert.Same(near, arrow.StuckObject);
        Assert.Equal(0, far.GetComponent<TargetObject>().HitNum);
    }

    [Fact]
    public void ArrowPassesATargetThatHoldsNoArrowsAndAMissEndsAfterFiveSeconds()
    {
        PlayLevel(4);
        Shoot("Balloon");
        ArrowProjectile arrow = Player.FindAll<ArrowProjectile>().Single();
        // The balloon counts the hit and scores, but the arrow does not stick.
        Assert.True(GameObject.Find("Balloon").GetComponent<TargetObject>().HitNum > 0);
        Assert.False(arrow.Stuck);
        Assert.True(Game.CurrentScore > 0);
        // At 3.5 seconds the missed arrow still flies, and by 4.5 seconds it is gone and the game
        // is back to Idle.
        Run("wait 3.5");
        Assert.True(arrow.gameObject.activeSelf);
        Assert.Equal(GameStates.Shoot, Game.GameState);
        Run("wait 1");
        Assert.False(arrow.gameObject.activeSelf);
        Assert.Equal(GameStates.Idle, Game.GameState);
        Assert.Equal(ResultStates.Unkonwn, Game.GameResult);
    }

    [Fact]
    public void SeventhFreeVideoOfADayLocksUntilALaterDay()
    {
        for (int i = 0; i < 7; i++)
            Run("click BtnAdplay");
        // Seven videos at 20 coins each make 140.
        Assert.Equal("140", Coins);
        Assert.Equal(7, Saved.VideoCountSeen);
        Assert.Equal(DateTime.Now.DayOfYear, Saved.LastDayVideoSeen);
        Assert.True(Btn("BtnAdplay").InActive);
        Assert.Contains("ﺖﻋﺎﺳ", Btn("BtnAdplay").Text);
        // Every video and coin-spending button tried here leaves the coins unchanged while locked.
        Run("click BtnAdplay", "click BtnProduct", "click BtnAdplay", "click BtnBack", "click BtnInventory", "click BtnTab3", "click BtnCoin1");
        Assert.Equal("140", Coins);

        // Setting the last video day to yesterday and reloading resets the daily count.
        Saved.LastDayVideoSeen = DateTime.Now.AddDays(-1).DayOfYear;
        Saved.SaveGameData();
        Commands.StartGame();
        Assert.Equal(0, Saved.VideoCountSeen);
        Assert.False(Btn("BtnAdplay").InActive);
        Run("click BtnAdplay");
        Assert.Equal("160", Coins);
    }

    [Fact]
    public void PurchasesAreRefusedWhenShortOfCoinsOrGems()
    {
        // One video gives 20 coins, which is too few for any bow, arrow or gem purchase tried
        // after it.
        Run("click BtnAdplay", "click BtnInventory", "click BtnNext1", "click BtnNext1", "click BtnSelect1");
        Run("click BtnTab2", "click BtnNext2", "click BtnSelect2", "click BtnNext2", "click BtnSelect2");
        Run("click BtnTab4", "click BtnGem2");
        Assert.Equal(new[] { true, false, false, false, false }, Saved.BowsEnable);
        Assert.Equal(new[] { true, false, false, false, false }, Saved.ArrowsEnable);
        Assert.Equal("20", Coins);
        Assert.Equal("0", Gems);
    }

    [Fact]
    public void TimeToStringShowsMinutesSecondsAndHundredths()
    {
        // 3725.123 seconds is 1:02:05.123. The hours are dropped, leaving minutes 02, seconds 05
        // and hundredths 12.
        Assert.Equal("02 : 05 : 12", GeneralHelper.TimeToString(TimeSpan.FromSeconds(3725.123)));
        // 7050 ms is 7.05 seconds, which shows as 07 seconds and 05 hundredths.
        Assert.Equal("00 : 07 : 05", GeneralHelper.TimeToString(TimeSpan.FromMilliseconds(7050)));
    }
}

/*
 * Each test sets the selected mode, season, level or track through GameManager and CareerManager,
 * or seeds a saved PlayerPrefs count, then reads what LevelManager, GameManager,
 * PlayServicesManager or EventManager gives back. After each test, SceneTest clears PlayerPrefs
 * and restores Time Trials, Baja and track 1. Leaderboard posts in PlayGameServices are not
 * cleared and stay for the whole run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 9 to 16: race counts, track names, unlocks, leaderboard posts, sign-in, device memory,
/// settings holders and game events.
/// </summary>
public class GameStateTests : SceneTest
{
    [Theory]
    [InlineData(GameModes.TimeTrials, Season.Season_1, Levels.Baja, 8)]
    [InlineData(GameModes.Career, Season.Season_2, Levels.KOH, 5)]
    [InlineData(GameModes.Career, Season.Season_3, Levels.Baja, 0)]
    public void LevelLengthCountsTrackNamesInTimeTrialsAndSeasonsInCareer(GameModes mode, Season season, Levels level, int races)
    {
        GameManager.SelectedGameMode = mode;
        CareerManager.CareerProgress = season;
        GameManager.SelectedLevel = level;

        Assert.Equal(races, GameManager.GetLevelLength());
    }

    [Theory]
    [InlineData(Levels.Baja, 3, false, "Baja_3")]
    [InlineData(Levels.Baja, 3, true, "3_-_Baja")]
    [InlineData(Levels.England, 1, true, "1_-_King_of_the_Valleys")]
    [InlineData(Levels.KOH, 2, true, "Outer_Limits_Long")]
    public void SelectedTrackNameAndItsReadoutForm(Levels level, int track, bool forReadout, string name)
    {
        GameManager.SelectedLevel = level;
        GameManager.SelectedTrack = track;

        Assert.Equal(name, GameManager.GetSelectedTrackName(forReadout));
    }

    [Fact]
    public void InitTwiceKeepsOneTableAndTheSavedCounts()
    {
        // The Stampede count is seeded first so the test can see Init keep an existing key while
        // it writes 8 for Baja and creates the Badlands key. Having 32 boards after two calls
        // shows the second call adds no second set.
        PlayerPrefs.SetInt("StampedeUnlocks", 4);

        LevelManager.Init();
        LevelManager.Init();

        Assert.Equal(32, LevelManager.Leaderboards.Count);
        Assert.Equal(4, PlayerPrefs.GetInt("StampedeUnlocks"));
        Assert.Equal(8, PlayerPrefs.GetInt("BajaUnlocks"));
        Assert.True(PlayerPrefs.HasKey("BadlandsUnlocks"));
    }

    [Fact]
    public void UnlockLevelRaisesTheCountAndNeverLowersIt()
    {
        GameManager.SelectedLevel = Levels.Badlands;
        GameManager.SelectedTrack = 3;
        // Track 3 then track 2 leaves 3: the count rises to the selected track, and a lower track
        // does not pull it back.
        LevelManager.UnlockLevel();
        GameManager.SelectedTrack = 2;
        LevelManager.UnlockLevel();

        Assert.Equal(3, PlayerPrefs.GetInt("BadlandsUnlocks"));
    }

    [Theory]
    [InlineData(Levels.Stampede, 2, true)]
    [InlineData(Levels.Stampede, 3, false)]
    [InlineData(Levels.KOH, 1, true)]
    [InlineData(Levels.KOH, 2, false)]
    [InlineData(Levels.KOH, 4, true)]
    public void IsLevelUnlockedUpToTheCountWithTheKohRule(Levels level, int track, bool open)
    {
        PlayerPrefs.SetInt("StampedeUnlocks", 2);
        PlayerPrefs.SetInt("KOHUnlocks", 4);
        GameManager.SelectedLevel = level;
        GameManager.SelectedTrack = track;

        Assert.Equal(open, LevelManager.IsLevelUnlocked());
    }

    [Fact]
    public void PostScoreSendsMillisecondsToTheSelectedTracksBoard()
    {
        LevelManager.Init();
        GameManager.SelectedLevel = Levels.Baja;
        GameManager.SelectedTrack = 3;

        // 75.25 s is posted as 75250 ms. The last entry is read because earlier tests' posts are
        // still kept.
        PlayServicesManager.PostScore(75.25f);

        IList<long> scores = PlayGameServices.scoresOn("LEADERBOARD_ID_BAJA_3");
        Assert.Equal(75250L, scores[scores.Count - 1]);
    }

    [Fact]
    public void PostScoreForAnAlaskaRaceFindsNoBoard()
    {
        LevelManager.Init();
        GameManager.SelectedLevel = Levels.Alaska;

        Assert.Throws<KeyNotFoundException>(() => PlayServicesManager.PostScore(60f));
    }

    [Fact]
    public void SignInAnswerReachesAuthenticationFailed()
    {
        // Debug.Log writes to the console, so the console is redirected to capture the log line.
        // It is put back in finally, so a throwing call still restores it.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            GameManager.InitializeGPG();
        }
        finally
        {
            Console.SetOut(console);
        }

        // Here authenticate always calls the failure callback, and its message is expected after
        // the AuthenticationFailed prefix.
        Assert.Contains("AuthenticationFailed: no Play Games account on this machine", log.ToString());
    }

    [Fact]
    public void SystemMemoryIsThisMachinesMemory()
    {
        Assert.True(GameManager.SystemMemory > 0);
        Assert.Equal(SystemInfo.systemMemorySize, GameManager.SystemMemory);
    }

    [Fact]
    public void SettingsHoldersStartWithTheirDefaults()
    {
        OptionsValues options = new OptionsValues();
        TuningValues tuning = new TuningValues();
        LastLevelAndTruckPlayedValues last = new LastLevelAndTruckPlayedValues();

        Assert.Equal(0.5f, options.musicVolume);
        Assert.Equal(OptionsOnOff.On, options.gfxMode);
        Assert.Equal(OptionsOnOff.Off, options.proMode);
        Assert.Equal(500f, tuning.rearStiffness);
        Assert.Equal(Levels.Baja, last.level);
        Assert.Equal(1, last.race);
    }

    [Fact]
    public void EventsReachSubscribersUntilTheyLeave()
    {
        List<int> damage = new List<int>();
        EventManager.DamageHandler handler = d => damage.Add(d);

        EventManager.OnDamage += handler;
        EventManager.FireDamage(15);
        // After the handler is removed, the damage of 20 reaches no one, so only 15 is recorded.
        EventManager.OnDamage -= handler;
        EventManager.FireDamage(20);

        Assert.Equal(new[] { 15 }, damage);
    }
}

/*
 * Runs xUnit checks on the lives, gems, life-refill timer, unlimited lives, super sale, saving on
 * pause and quit, and local reminders of the map scene. Each test writes saved PlayerPrefs values,
 * builds the scene with MapScene.Build, and then runs frames or advances simulated time. It then
 * asserts on InitScript's static counts and timers, the stored prefs, label texts and active
 * flags, and the records kept by the analytics, PlayFab, notification and push hosts. LaunchMap
 * fixes the required order: reset, saved values, scene, extra objects, frames. Every test starts
 * from TestHost.Reset because the counts and host records are static.
 */
using System;
using System.Linq;
using InitScriptName;
using Lean;
using OneSignalPush;
using PlayFab;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The expected numbers rest on a refill period of 900 s, a cap of five lives and timers saved as
/// prefs paired with DateOfExit strings.
/// </summary>
public class LivesTests
{
    // ---- helpers: the map scene as MapScene builds it, with saved values written before launch ----

    /// <summary>Saved values of a player who launched before (first-launch blocks skipped).</summary>
    static void Returning(int lives, int gems = 10)
    {
        // These two keys make the scene take the returning-player path, so it loads the Lifes and
        // Gems written next.
        PlayerPrefs.SetInt("Lauched", 1);
        PlayerPrefs.SetInt("FirstPlay", 5);
        PlayerPrefs.SetInt("Lifes", lives);
        PlayerPrefs.SetInt("Gems", gems);
    }

    /// <summary>
    /// The default DateTime.ToString format keeps whole seconds, which is the form the scene
    /// stores. Ago(1000), for example, is the current local time minus 1000 s.
    /// </summary>
    static string Ago(double seconds) { return DateTime.Now.AddSeconds(-seconds).ToString(); }

    /// <summary>Saved times keep whole seconds only, so a test that reads a countdown to the second
    /// starts early in a second: the part of a second cut off then stays under one frame's margin.</summary>
    static void EarlyInASecond() { while (DateTime.Now.Millisecond > 500) System.Threading.Thread.Sleep(5); }

    /// <summary>A fresh engine, the saved values, the map scene, then frames.</summary>
    static GameObject LaunchMap(Action saved, int frames = 2, Action<GameObject> extra = null)
    {
        // The reset comes first so the saved values go into the fresh engine's prefs and no
        // earlier test's statics remain.
        TestHost.Reset();
        saved?.Invoke();
        // The scene is built after the values are saved, so its components read them in their
        // first frames.
        var canvas = MapScene.Build();
        // Objects added here, such as panels, counters or reminders, are in place before the first
        // frame runs, just like the scene's own objects.
        extra?.Invoke(canvas);
        UnityHost.Frames(frames);
        return canvas;
    }

    /// <summary>
    /// Transform.Find takes a path relative to the canvas, and a path with no match makes
    /// .gameObject throw, which fails the test.
    /// </summary>
    static GameObject At(GameObject canvas, string path) { return canvas.transform.Find(path).gameObject; }
    static string Label(GameObject canvas, string path) { return At(canvas, path).GetComponent<Text>().text; }
    /// <summary>
    /// This is the countdown text under the map's LifesUnlimited badge, read as hh:mm:ss.
    /// </summary>
    static string UnlimitedLabel(GameObject canvas) { return Label(canvas, "LifesUnlimited/Image/LifesTimerUnlimited"); }

    static void SaleCounter(GameObject canvas)
    {
        // Creates SuperCamp with a Timer child that carries a Text and the sale counter. LaunchMap
        // passes it as the extra step, so the counter ticks from the first frame.
        MapScene.Child(MapScene.Child(canvas, "SuperCamp"), "Timer", typeof(Text), typeof(LIFESCampaigneAddCounter));
    }

    /// <summary>A panel with Lifes and LifesUnlimited children (closed) and the given menu script on it.</summary>
    static GameObject LivesPanel(GameObject canvas, string name)
    {
        // The panel is kept inactive so that the menu script added to it acts only when a test
        // later calls SetActive(true).
        var panel = MapScene.Child(canvas, name);
        panel.SetActive(false);
        MapScene.Child(panel, "Lifes");
        MapScene.Child(MapScene.Child(panel, "LifesUnlimited"), "Timer", typeof(Text));
        MapScene.Child(panel, "Leadboardoffline");
        return panel;
    }

    /// <summary>
    /// Any exception that the host caught from a component during frames fails the test here.
    /// </summary>
    static void AssertNoExceptions() { Assert.Empty(UnityHost.Exceptions); }

    // ---- first launch ----

    [Fact]
    public void FirstLaunchGrantsLivesAndGemsThenSpendsOneAndALaterLaunchKeepsThem()
    {
        // Both launches share one prefs folder, so the second launch reads what the first one
        // saved when it quit.
        string prefs = TestHost.NewPrefsFolder();
        for (int launch = 0; launch < 2; launch++)
        {
            // On the first pass the scene grants 5 lives and then spends one, which gives 4. On
            // the second pass "Lauched" is already stored, so the same 4 lives are loaded with no
            // second grant and no second spend.
            TestHost.Reset(prefs);
            MapScene.Build();
            UnityHost.Frame();
            Assert.Equal(4, InitScript.Lifes);
            Assert.Equal(5, InitScript.Gems);
            Assert.Equal(1, PlayerPrefs.GetInt("Music"));
            Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
            // Quitting runs the scene's quit-time saving before the next Reset reopens the folder.
            UnityHost.Quit();
        }
    }

    [Fact]
    public void FirstLaunchOfMigratedAccountKeepsLoadedLivesAndGemsButStillSpendsOneLife()
    {
        // IsDataMigrated keeps the loaded 2 lives and 40 gems instead of the first-launch grant.
        // The one spent life still brings the count to 1, and Lauched is then marked.
        LaunchMap(() =>
        {
            PlayerPrefs.SetInt("IsDataMigrated", 1);
            PlayerPrefs.SetInt("Lifes", 2);
            PlayerPrefs.SetInt("Gems", 40);
        }, 1);
        Assert.Equal(1, InitScript.Lifes);
        Assert.Equal(40, InitScript.Gems);
        Assert.Equal(1, PlayerPrefs.GetInt("Lauched"));
        AssertNoExceptions();
    }

    // ---- lives and gems ----

    [Fact]
    public void LivesAndGemsCallsChangeTheCountsAndSaveThemAtOnce()
    {
        string prefs = TestHost.NewPrefsFolder();
        TestHost.Reset(prefs);
        MapScene.Build();
        UnityHost.Frame();
        var init = InitScript.Instance;

        // The first launch left 4 lives and 5 gems. The lives go 4 + 1 = 5, then 5 − 2 = 3, and
        // the gems go 5 + 10 = 15, then 15 − 3 = 12.
        init.AddLife(1);
        init.SpendLife(2);
        init.AddGems(10);
        init.SpendGems(3);
        Assert.Equal(3, InitScript.Lifes);
        Assert.Equal(12, InitScript.Gems);
        // After SetGems replaces the 12 with 50, AddGems brings the count to 51.
        init.SetGems(50);  // overwrites
        init.AddGems(1);

        // A new engine on the same folder without a quit: the values were saved to disk at once.
        TestHost.Reset(prefs);
        // The stored 3 shows that SpendLife wrote its result to disk, because no later lives call
        // ran.
        Assert.Equal(3, PlayerPrefs.GetInt("Lifes"));
        Assert.Equal(51, PlayerPrefs.GetInt("Gems"));
        AssertNoExceptions();
    }

    /// <summary>
    /// The cap is 5 lives. The first row gives 4 + 3 = 7, clamped to 5, and the second gives 1 + 2
    /// = 3, below the cap.
    /// </summary>
    [Theory]
    [InlineData(4, 3, 5)]
    [InlineData(1, 2, 3)]
    public void AddLifeClampsToCapOfLife(int lives, int added, int expected)
    {
        LaunchMap(() => Returning(lives), 1);
        InitScript.Instance.AddLife(added);
        Assert.Equal(expected, InitScript.Lifes);
        Assert.Equal(expected, PlayerPrefs.GetInt("Lifes"));
    }

    [Fact]
    public void SpendLifeWithNoLivesDoesNothing()
    {
        // The count stays at 0 and never goes negative, both in memory and in prefs.
        LaunchMap(() => Returning(0), 1);
        InitScript.Instance.SpendLife(1);
        Assert.Equal(0, InitScript.Lifes);
        Assert.Equal(0, PlayerPrefs.GetInt("Lifes"));
    }

    /// <summary>
    /// Per the test name, 3 + 2 = 5 and 4 + 1 = 5, while a count already at 5 is left as it is.
    /// </summary>
    [Theory]
    [InlineData(3, 5)]
    [InlineData(4, 5)]
    [InlineData(5, 5)]
    public void RestoreLifesAddsTwoBelowFourAndOneAtFour(int lives, int expected)
    {
        LaunchMap(() => Returning(lives), 1);
        InitScript.Instance.RestoreLifes();
        Assert.Equal(expected, InitScript.Lifes);
        Assert.Equal(expected, PlayerPrefs.GetInt("Lifes"));
    }

    [Fact]
    public void Restore5LifesFillsToFiveAndGetLifeReloadsAndClampsTheStoredCount()
    {
        LaunchMap(() => Returning(1), 1);
        InitScript.Instance.Restore5Lifes();
        Assert.Equal(5, PlayerPrefs.GetInt("Lifes"));

        // GetLife reloads the stored count rather than trusting the field. It clamps the
        // out-of-range 9 to 5 and writes the 5 back.
        PlayerPrefs.SetInt("Lifes", 9);
        Assert.Equal(5, InitScript.Instance.GetLife());
        Assert.Equal(5, PlayerPrefs.GetInt("Lifes"));
    }

    // ---- life refill counter ----

    [Fact]
    public void LivesCounterShowsMinutesToNextLifeAddsOneAfterFifteenMinutesThenShowsFull()
    {
        // With 4 lives and no saved exit date, the refill timer starts at 900 s. After one frame
        // it reads 899 s, shown as 14:59 both on the label and in timeForReps.
        EarlyInASecond();
        var canvas = LaunchMap(() => { Returning(4); LeanHost.SetTranslation("FULL", "FULL"); }, 1);
        Assert.Equal("14:59", Label(canvas, "Lifes/Text"));
        Assert.Equal("14:59", InitScript.timeForReps);

        // Advance runs 60 simulated seconds in 1 s frames, so the label drops a whole minute.
        UnityHost.Advance(60, 1f);
        Assert.Equal("13:59", Label(canvas, "Lifes/Text"));

        // The remaining 840 s complete the 900 s period, so one life is added up to the cap. The
        // label then shows the FULL translation and the timer resets to 900.
        UnityHost.Advance(840, 1f);
        Assert.Equal(5, InitScript.Lifes);
        Assert.Equal("FULL", Label(canvas, "Lifes/Text"));
        Assert.Equal(900f, InitScript.RestLifeTimer);
        AssertNoExceptions();
    }

    [Theory]
    [InlineData(3, 0, 2000, 5)]    // over the 1800 s to full: RestoreLifes adds 2
    [InlineData(2, 0, 2000, 4)]    // one tick of 2000 s: over 2 periods adds 2
    [InlineData(1, 0, 1000, 2)]    // over one period adds 1
    [InlineData(2, 300, 400, 3)]   // a saved partial timer runs out while away
    [InlineData(2, 300, 1300, 4)]  // the partial timer and one more period run out
    [InlineData(4, 0, 100, 4)]     // less than a period: no life yet
    public void TimeAwayAddsLivesOnLaunch(int lives, float savedTimer, int secondsAway, int expected)
    {
        // This saves a life count, a partial refill timer and an exit time. Launching must turn
        // the elapsed time into lives before the first frame ends.
        LaunchMap(() =>
        {
            Returning(lives);
            PlayerPrefs.SetFloat("RestLifeTimer", savedTimer);
            PlayerPrefs.SetString("DateOfExit", Ago(secondsAway));
        }, 1);
        // The row (2, 300, 1300) traces as follows. The 300 s partial timer runs out and the count
        // goes to 3. The remaining 1000 s covers one 900 s period and the count goes to 4, with
        // 100 s into the next period.
        Assert.Equal(expected, InitScript.Lifes);
        Assert.Equal(expected, PlayerPrefs.GetInt("Lifes"));
        AssertNoExceptions();
    }

    [Fact]
    public void InPlayEachCountdownAddsOneLifeAndTimeAwayPastALifeStaysOnTheTimer()
    {
        // One life and 1000 s away gives one full period, so the count goes to 2. The leftover 100
        // s leaves the timer near 800, and the range allows a few seconds lost to truncation and
        // frames.
        LaunchMap(() => { Returning(1); PlayerPrefs.SetString("DateOfExit", Ago(1000)); }, 1);
        Assert.Equal(2, InitScript.Lifes);
        Assert.InRange(InitScript.RestLifeTimer, 797f, 800f);
        InitScript.DateOfExit = Ago(2000);  // the session began long ago
        // Only one life is added over these 900 s, so the in-play countdown does not count the old
        // DateOfExit again.
        UnityHost.Advance(900, 1f);
        Assert.Equal(3, InitScript.Lifes);
        AssertNoExceptions();
    }

    [Fact]
    public void ALifeLostAfterLaunchingWithFullLivesIsCountedFromWhenItIsLost()
    {
        // With full lives, the 5000 s away has nothing to refill. The life spent afterwards starts
        // a fresh timer above 890 s instead of using up that time.
        LaunchMap(() => { Returning(5); PlayerPrefs.SetString("DateOfExit", Ago(5000)); }, 1);
        InitScript.Instance.SpendLife(1);
        UnityHost.Frames(2);
        Assert.Equal(4, InitScript.Lifes);
        Assert.True(InitScript.RestLifeTimer > 890f);
    }

    [Fact]
    public void ResumeAfterPauseCountsTheTimeAwayAgain()
    {
        LaunchMap(() => Returning(4), 1);
        // The exit date is set while the game is paused, so resuming finds 1000 s away and adds
        // one life to the 4, giving 5.
        UnityHost.Pause(true);
        InitScript.DateOfExit = Ago(1000);  // the pause happened 1000 s ago
        UnityHost.Pause(false);
        UnityHost.Frame();
        Assert.Equal(5, InitScript.Lifes);
    }

    // ---- unlimited lives ----

    [Fact]
    public void UnlimitedLivesOpenShowTheBadgeCountDownAndEndAfterTheirHours()
    {
        EarlyInASecond();
        var canvas = LaunchMap(() => Returning(3), 1);
        // The first call grants 3 hours. LifesObjectChange then shows the badge and hides the
        // lives counter, as the next asserts check.
        InitScript.Instance.LifesUnlimitedOpen(3);
        InitScript.Instance.LifesObjectChange();
        Assert.True(At(canvas, "LifesUnlimited").activeSelf);
        Assert.False(At(canvas, "Lifes").activeSelf);

        UnityHost.Frame();
        // One frame after the grant, 3 × 3600 = 10800 s reads as 02:59:59. That total is also
        // exposed on LIFESAddUnlimited.
        Assert.Equal("02:59:59", UnlimitedLabel(canvas));
        Assert.Equal(3 * 3600f, LIFESAddUnlimited.TotalTimeForRestLife);

        // Ten-second frames for the full 3 hours end the grant. Both the field and the stored flag
        // go back to 0, and the counter replaces the badge.
        UnityHost.Advance(3 * 3600, 10f);
        Assert.Equal(0, InitScript.Instance.LifesUnlimited);
        Assert.Equal(0, PlayerPrefs.GetInt("LifesUnlimited"));
        Assert.False(At(canvas, "LifesUnlimited").activeSelf);
        Assert.True(At(canvas, "Lifes").activeSelf);
        AssertNoExceptions();
    }

    [Fact]
    public void UnlimitedLivesAddExtendsTheRunningCountdownByHours()
    {
        var canvas = LaunchMap(() => Returning(3), 1);
        InitScript.Instance.LifesUnlimitedOpen(3);
        InitScript.Instance.LifesObjectChange();
        UnityHost.Frame();
        // Two hours are added to the 3 that are already running, so the countdown starts again at
        // about 5 h less one frame, shown as 04:59.
        InitScript.Instance.LifesUnlimitedAdd(2);
        UnityHost.Frame();
        Assert.StartsWith("04:59:", UnlimitedLabel(canvas));
    }

    [Theory]
    [InlineData(3600, 2000, true)]   // 1600 s left
    [InlineData(1000, 2000, false)]  // ran out while away
    public void SavedUnlimitedLivesCountTheTimeAwayOnLaunch(float savedTimer, int secondsAway, bool stillUnlimited)
    {
        var canvas = LaunchMap(() =>
        {
            Returning(3);
            PlayerPrefs.SetInt("LifesUnlimited", 1);
            PlayerPrefs.SetInt("UnlimitedLifeTime", 3);
            // The "3" keys hold this grant's own timer and exit time, separate from the refill
            // timer.
            PlayerPrefs.SetFloat("RestLifeTimer3", savedTimer);
            PlayerPrefs.SetString("DateOfExit3", Ago(secondsAway));
        });
        Assert.Equal(stillUnlimited ? 1 : 0, InitScript.Instance.LifesUnlimited);
        Assert.Equal(stillUnlimited, At(canvas, "LifesUnlimited").activeSelf);
        Assert.Equal(!stillUnlimited, At(canvas, "Lifes").activeSelf);
        // The row 3600 − 2000 leaves 1600 s, which is 26 min 40 s, so the label starts with
        // 00:26:.
        if (stillUnlimited) Assert.StartsWith("00:26:", UnlimitedLabel(canvas));
        AssertNoExceptions();
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(5, false)]  // the reward map keeps the lives counter
    public void SavedUnlimitedLivesShowTheBadgeOnTheMapOnlyOutsideRewardLevels(int rewadLevels, bool badge)
    {
        var canvas = LaunchMap(() =>
        {
            Returning(3);
            PlayerPrefs.SetInt("LifesUnlimited", 1);
            PlayerPrefs.SetInt("UnlimitedLifeTime", 3);
            // A non-zero RewadLevels keeps the lives counter on the map even while a grant is
            // saved.
            PlayerPrefs.SetInt("RewadLevels", rewadLevels);
        });
        Assert.Equal(badge, At(canvas, "LifesUnlimited").activeSelf);
        Assert.Equal(!badge, At(canvas, "Lifes").activeSelf);
    }

    [Theory]
    [InlineData(0, false, true)]
    [InlineData(1, true, false)]
    [InlineData(2, true, true)]  // other values leave both as they are
    public void LifesObjectChangeSwitchesBadgeAndCounter(int unlimited, bool badge, bool counter)
    {
        var canvas = LaunchMap(() => Returning(5), 1);
        // The badge is set visible first, so the row with value 2 shows that the method leaves
        // both objects unchanged. The counter is still visible from the launch with 0 unlimited
        // lives.
        At(canvas, "LifesUnlimited").SetActive(true);
        InitScript.Instance.LifesUnlimited = unlimited;
        InitScript.Instance.LifesObjectChange();
        Assert.Equal(badge, At(canvas, "LifesUnlimited").activeSelf);
        Assert.Equal(counter, At(canvas, "Lifes").activeSelf);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void LevelCompleteAndGameOverMenusSwitchTheirLivesWidgets(int unlimited)
    {
        GameObject complete = null, gameOver = null;
        LaunchMap(() => Returning(3), 1, c =>
        {
            complete = LivesPanel(c, "MenuComplete");
            complete.AddComponent<menucomptuto>();
            gameOver = LivesPanel(c, "MenuGameoverSelectBooster");
            gameOver.AddComponent<menugameoverselectbooster>();
        });
        // The flag is set after launch and before the panels are activated, so each menu script
        // reads it when its panel opens.
        InitScript.Instance.LifesUnlimited = unlimited;
        complete.SetActive(true);
        gameOver.SetActive(true);
        foreach (var panel in new[] { complete, gameOver })
        {
            Assert.Equal(unlimited == 0, panel.transform.Find("Lifes").gameObject.activeSelf);
            Assert.Equal(unlimited == 1, panel.transform.Find("LifesUnlimited").gameObject.activeSelf);
        }
        AssertNoExceptions();
    }

    [Theory]
    [InlineData("game", true)]
    [InlineData("map", false)]
    public void MenusCopyTheUnlimitedTimerLabelGameOverOnlyInTheGameScene(string scene, bool gameOverCopies)
    {
        GameObject complete = null, gameOver = null;
        var canvas = LaunchMap(() =>
        {
            Returning(3);
            PlayerPrefs.SetInt("LifesUnlimited", 1);
            // The grant is 6 hours. LaunchMap runs no frames here, so the first frames happen only
            // after both panels are open.
            PlayerPrefs.SetInt("UnlimitedLifeTime", 6);
        }, 0, c =>
        {
            complete = LivesPanel(c, "MenuComplete");
            // Each menu gets its own Timer text as the label it copies the map's countdown into.
            complete.AddComponent<menucomptuto>().UnlimitedTimer = complete.transform.Find("LifesUnlimited/Timer").GetComponent<Text>();
            gameOver = LivesPanel(c, "MenuGameoverSelectBooster");
            gameOver.AddComponent<menugameoverselectbooster>().UnlimitedTimer = gameOver.transform.Find("LifesUnlimited/Timer").GetComponent<Text>();
            // The scene name is set before any frame, so the game-over menu sees it from its first
            // update.
            UnityHost.SetScene(scene);
        });
        complete.SetActive(true);
        gameOver.SetActive(true);
        UnityHost.Frames(3);

        Assert.StartsWith("05:59:", UnlimitedLabel(canvas));
        Assert.Equal(UnlimitedLabel(canvas), Label(complete, "LifesUnlimited/Timer"));
        // The complete menu copies the map label in both scenes, while the game-over menu copies
        // it only when the scene is "game".
        Assert.Equal(gameOverCopies, UnlimitedLabel(canvas) == Label(gameOver, "LifesUnlimited/Timer"));
        AssertNoExceptions();
    }

    // ---- super sale ----

    [Fact]
    public void SuperSaleCountsSixHoursDownThenEndsAndHidesSuperCamp()
    {
        EarlyInASecond();
        // The sale flag is 5, and after one frame the six-hour counter reads 05:59:59.
        var canvas = LaunchMap(() => { Returning(5); PlayerPrefs.SetInt("SuperSaleCampaigne", 5); }, 1, SaleCounter);
        Assert.Equal("05:59:59", Label(canvas, "SuperCamp/Timer"));

        UnityHost.Advance(6 * 3600, 10f);
        // When the 6 × 3600 s countdown ends, it clears the stored flag and hides SuperCamp.
        Assert.Equal(0, PlayerPrefs.GetInt("SuperSaleCampaigne"));
        Assert.False(At(canvas, "SuperCamp").activeSelf);
        AssertNoExceptions();
    }

    [Theory]
    [InlineData(3000, 2000, true)]    // 1000 s left
    [InlineData(1000, 2000, false)]   // ran out while away
    [InlineData(0, 25000, false)]     // over six hours away: the label reads 00:00:00 and ends it
    public void SuperSaleCountsTheTimeAwayOnLaunch(float savedTimer, int secondsAway, bool stillOn)
    {
        var canvas = LaunchMap(() =>
        {
            Returning(5);
            PlayerPrefs.SetInt("SuperSaleCampaigne", 5);
            PlayerPrefs.SetFloat("RestLifeTimer2", savedTimer);
            PlayerPrefs.SetString("DateOfExit2", Ago(secondsAway));
        }, 1, SaleCounter);
        Assert.Equal(stillOn, At(canvas, "SuperCamp").activeSelf);
        Assert.Equal(stillOn ? 5 : 0, PlayerPrefs.GetInt("SuperSaleCampaigne"));
        // The row 3000 − 2000 leaves 1000 s, which is 16 min 40 s, so the label starts with
        // 00:16:.
        if (stillOn) Assert.StartsWith("00:16:", Label(canvas, "SuperCamp/Timer"));
        // 25000 s is more than the 21600 s of a sale, so the counter first shows 00:00:00 and then
        // ends the sale.
        if (secondsAway > 6 * 3600) Assert.Equal("00:00:00", Label(canvas, "SuperCamp/Timer"));
        AssertNoExceptions();
    }

    [Fact]
    public void SuperSaleCounterIdlesWhileNoSaleIsOn()
    {
        var canvas = LaunchMap(() => { Returning(5); PlayerPrefs.SetFloat("RestLifeTimer2", 500); }, 1, SaleCounter);
        UnityHost.Advance(100, 1f);
        // The label may still be null, so it is compared as an empty string.
        Assert.Equal("", Label(canvas, "SuperCamp/Timer") ?? "");
        // The saved 500 s stays unchanged while the flag is unset, and SuperCamp stays visible.
        Assert.Equal(500f, InitScript.RestLifeTimer2);
        Assert.True(At(canvas, "SuperCamp").activeSelf);
    }

    // ---- saving on pause, disable and quit ----

    [Fact]
    public void PauseSavesLivesGemsAndExitDatesAndQuitLogsTheLevelQuitEvent()
    {
        LaunchMap(() => { Returning(5); PlayerPrefs.SetInt("OpenLevel", 12); }, 1);
        // The statics are changed directly, so only a save on pause can put them into prefs.
        InitScript.Lifes = 2;
        InitScript.Gems = 77;
        UnityHost.Pause(true);
        Assert.Equal(2, PlayerPrefs.GetInt("Lifes"));
        Assert.Equal(77, PlayerPrefs.GetInt("Gems"));
        // Pause writes all four exit dates. Each must parse as a time less than 5 s ago.
        foreach (var key in new[] { "DateOfExit", "DateOfExit2", "DateOfExit3", "DateOfExit4" })
            Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString(key))).TotalSeconds < 5, key);

        InitScript.Gems = 80;
        UnityHost.Quit();
        // Quit logs exactly one analytics event. Its level index comes from OpenLevel, and its
        // "TOTAL STARS" holds the gem count of 80 set after the pause.
        var quit = Assert.Single(AnalyticsHost.Events);
        Assert.Equal("level_quit", quit.Name);
        Assert.Equal(12, quit.Parameters["level_index"]);
        Assert.Equal(80, quit.Parameters["TOTAL STARS"]);
        Assert.Equal(80, PlayerPrefs.GetInt("Gems"));
    }

    [Theory]
    [InlineData("pause", 0f)]
    [InlineData("quit", 500f)]
    [InlineData("disable", 0f)]
    public void QuitWritesOnlyPositiveTimersWhilePauseAndDisableWriteAll(string how, float stored)
    {
        LaunchMap(() => { Returning(5); PlayerPrefs.SetFloat("RestLifeTimer4", 500); }, 1);
        // The field is set to 0 while 500 is stored. Pause and disable write the 0, but quit skips
        // timers that are not positive, so 500 stays. The 250 s timer is written in all three
        // cases.
        InitScript.RestLifeTimer4 = 0;
        InitScript.RestLifeTimer3 = 250;
        if (how == "pause") UnityHost.Pause(true);
        else if (how == "quit") UnityHost.Quit();
        else InitScript.Instance.gameObject.SetActive(false);
        Assert.Equal(stored, PlayerPrefs.GetFloat("RestLifeTimer4"));
        Assert.Equal(250f, PlayerPrefs.GetFloat("RestLifeTimer3"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PauseSavesTheAccountOnlyWhenLoggedIn(bool loggedIn)
    {
        LaunchMap(() => Returning(5, 33), 1);
        // Login goes through the Facebook host. The save to PlayFab shows up after the pause and
        // one frame.
        if (loggedIn) FacebookHost.LogIn("fb1", "Player");
        UnityHost.Pause(true);
        UnityHost.Frame();
        Assert.Equal(loggedIn, PlayFabHost.UpdateUserDataCalls.Any(c => c.Data.TryGetValue("Gems", out var g) && g == "33"));
        // Logged out, pause makes no UpdateUserData call at all, not just none with the gem count.
        if (!loggedIn) Assert.Empty(PlayFabHost.UpdateUserDataCalls);
    }

    // ---- reminders ----

    /// <summary>The reminders component, with its inspector fields set before it is first enabled.</summary>
    static NotificationSystem Reminders(GameObject canvas, Action<NotificationSystem> fields = null)
    {
        var go = MapScene.Child(canvas, "Notifications");
        // The object stays inactive while the component is added, so the inspector fields are set
        // before its first enable.
        go.SetActive(false);
        var reminders = go.AddComponent<NotificationSystem>();
        fields?.Invoke(reminders);
        // This first activation already schedules reminders, before Start runs.
        go.SetActive(true);
        return reminders;
    }

    /// <summary>Disable and enable again after Start, as a panel is closed and reopened.</summary>
    static void Reopen(Component c)
    {
        // The off and on cycle runs the enable logic again after Start, as reopening a panel does.
        c.gameObject.SetActive(false);
        c.gameObject.SetActive(true);
    }

    [Fact]
    public void RemindersScheduleOnTheFirstEnableAndTheRewardOneIsCancelledAndRescheduled()
    {
        var canvas = LaunchMap(() =>
        {
            Returning(5);
            PlayerPrefs.SetInt("UnlimitedLifeTime", 6);
            PlayerPrefs.SetInt("lastOpenedLevel", 40);
            PlayerPrefs.SetString("GameLanguage", "English");
        }, 1);
        var reminders = Reminders(canvas);
        // The first enable comes before Start and already schedules both.
        Assert.Equal(new[] { 4, 3 }, NotificationsHost.Scheduled.Select(n => n.Id));
        var unlimited = NotificationsHost.Pending[4];
        // 18,000,000 ms is 5 h, which is the 6 hour grant minus its last hour.
        Assert.Equal(18000000, unlimited.DelayMs);
        Assert.Equal("Last 1 hour to play with unlimited lives", unlimited.Notification.Message);
        // Both markers are stored as 5 once their reminders are scheduled.
        Assert.Equal(5, PlayerPrefs.GetInt("UnlimitedLifeTime_Not"));
        Assert.Equal(5, PlayerPrefs.GetInt("rewardNot"));

        UnityHost.Frame();
        Reopen(reminders);
        // The stored markers stop a second scheduling when the component is reopened.
        Assert.Equal(2, NotificationsHost.Scheduled.Count);  // neither is scheduled twice

        reminders.rewardGameNot_cancel();
        Assert.Equal(new[] { 3 }, NotificationsHost.Cancelled);
        Reopen(reminders);
        var reward = NotificationsHost.Pending[3];
        // After the cancel, reopening schedules reward reminder 3 again at 86,400,000 ms, which is
        // 24 h.
        Assert.Equal(86400000, reward.DelayMs);
        Assert.Equal("Last 24 hours to play Reward Game", reward.Notification.Message);
        Assert.Equal(3, NotificationsHost.Scheduled.Count);
        AssertNoExceptions();
    }

    [Fact]
    public void AGrantAfterUnlimitedLivesRanOutGetsItsOwnReminder()
    {
        var canvas = LaunchMap(() =>
        {
            Returning(5);
            PlayerPrefs.SetInt("LifesUnlimited", 1);
            PlayerPrefs.SetInt("UnlimitedLifeTime", 6);
            // The 6 hour grant ran out 7 hours ago, so the launch clears it even though its
            // reminder marker is still 5.
            PlayerPrefs.SetInt("UnlimitedLifeTime_Not", 5);  // the first grant's reminder is scheduled
            PlayerPrefs.SetString("DateOfExit3", Ago(7 * 3600));
        });
        Assert.Equal(0, InitScript.Instance.LifesUnlimited);

        InitScript.Instance.LifesUnlimitedOpen(3);
        var reminders = Reminders(canvas);
        UnityHost.Frame();
        Reopen(reminders);

        // The new 3 hour grant gets its own reminder at 7,200,000 ms, which is 2 h, despite the
        // old marker.
        Assert.Equal(7200000L, NotificationsHost.Pending[4].DelayMs);
        AssertNoExceptions();
    }

    [Theory]
    [InlineData(3, 7200000L)]
    [InlineData(6, 18000000L)]
    [InlineData(8, 25200000L)]
    [InlineData(12, 39600000L)]
    [InlineData(24, -1L)]
    public void UnlimitedReminderFiresInTheLastHourOnlyForThreeSixEightAndTwelveHours(int hours, long delayMs)
    {
        // The delay is the grant minus one hour, in ms. For example, 8 h gives 7 h, which is
        // 25,200,000. With 24 h no reminder 4 exists, and TryGetValue maps that to −1.
        var canvas = LaunchMap(() => { Returning(5); PlayerPrefs.SetInt("UnlimitedLifeTime", hours); }, 1);
        var reminders = Reminders(canvas);
        UnityHost.Frame();
        Reopen(reminders);
        Assert.Equal(delayMs, NotificationsHost.Pending.TryGetValue(4, out var n) ? n.DelayMs : -1L);
        // The marker is stored as 5 even when no reminder is scheduled.
        Assert.Equal(5, PlayerPrefs.GetInt("UnlimitedLifeTime_Not"));
    }

    [Theory]
    [InlineData("German", "Farm Bubbles", "Nur noch 1 Stunde, um mit unbegrenzten Leben zu spielen")]
    [InlineData("Japanese", "", "制限なしのライフでプレイする残り時間1時間")]
    [InlineData("Klingon", "set title", "set body")]  // no case: the component's own text stays
    public void UnlimitedReminderTextFollowsGameLanguage(string language, string title, string body)
    {
        var canvas = LaunchMap(() =>
        {
            Returning(5);
            PlayerPrefs.SetInt("UnlimitedLifeTime", 3);
            PlayerPrefs.SetString("GameLanguage", language);
        }, 1);
        // The component's own title and body are set before its first enable. A language with no
        // translation keeps these values.
        Reminders(canvas, r => { r.title_Unlimited = "set title"; r.body_Unlimited = "set body"; });
        Assert.Equal(title, NotificationsHost.Pending[4].Notification.Title);
        Assert.Equal(body, NotificationsHost.Pending[4].Notification.Message);
    }

    [Theory]
    [InlineData(1800, true)]
    [InlineData(41, false)]
    public void RewardReminderIsScheduledOnlyAtItsMilestoneLevels(int level, bool scheduled)
    {
        // Level 40 schedules the reward reminder elsewhere in this file, level 1800 schedules it
        // here and level 41 does not. The marker is stored in every case.
        var canvas = LaunchMap(() => { Returning(5); PlayerPrefs.SetInt("lastOpenedLevel", level); }, 1);
        var reminders = Reminders(canvas);
        UnityHost.Frame();
        reminders.rewardGameNot_cancel();
        Reopen(reminders);
        Assert.Equal(scheduled, NotificationsHost.Pending.ContainsKey(3));
        Assert.Equal(5, PlayerPrefs.GetInt("rewardNot"));
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void NewLifeReminderIsScheduledInTheGameWhenGameOverShowsWithNoLives(int lives, bool scheduled)
    {
        NotificationSystem reminders = null;
        LaunchMap(() => { Returning(lives); PlayerPrefs.SetString("GameLanguage", "English"); }, 0, c =>
        {
            // A MenuGameOver object in the "game" scene lets the reminders check lives when they
            // are enabled.
            MapScene.Child(c, "MenuGameOver");
            reminders = Reminders(c);
            UnityHost.SetScene("game");
        });
        UnityHost.Frame();
        Reopen(reminders);
        Assert.Equal(scheduled, NotificationsHost.Pending.ContainsKey(1));
        if (scheduled)
        {
            // 900,000 ms is the 900 s refill period, and the reminder appears only when no life is
            // left.
            Assert.Equal(900000, NotificationsHost.Pending[1].DelayMs);
            Assert.Equal("Here is a new life.", NotificationsHost.Pending[1].Notification.Title);
        }
        AssertNoExceptions();
    }

    [Fact]
    public void OneNotificationStartsPushWithItsOpenedHandlerAndTagsTheDevice()
    {
        TestHost.Reset();
        // Adding OneNotification to a new object is enough. After one frame, push is started once
        // with the app id, an opened handler and the device tag.
        new GameObject("OneSignal", typeof(OneNotification));
        UnityHost.Frame();
        Assert.Equal(1, OneSignalHost.InitCount);
        Assert.Equal("YOUR_ONESIGNAL_APP_ID", OneSignalHost.AppId);
        Assert.NotNull(OneSignalHost.OpenedHandler);
        Assert.Equal("Christmas", OneSignalHost.Tags["TesterKey"]);
        AssertNoExceptions();
    }
}

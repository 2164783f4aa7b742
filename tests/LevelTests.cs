// The goal popup (PreTutorial), the goal icon (TargetIcon), the tutorials (GameTutorial,
// Tutorial, Tutorial2), the missions (MissionManager) and the mascot and effect scripts, run in a
// game scene built as the engine builds it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using AMR;
using InitScriptName;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit tests that build a game scene with TestHost and UnityHost, switch the scripts under test
/// on, move simulated time with UnityHost.Advance or Frame, and then check the scene state that
/// results. Most tests start with Game so that every run begins from a freshly reset scene. Most
/// end with NoExceptions, so an error thrown inside a script callback fails the test even when
/// every assertion passes.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// Game makes each of these inactive under Canvas, so each panel exists in the scene but starts
    /// closed.
    /// </summary>
    static readonly string[] Panels = { "OutOfMoves", "GemsShop", "MenuComplete", "MenuGameOver", "MenuPreGameOver", "Tutorial", "PreTutorial", "MenuSettings", "Quit", "MenuGameoverSelectBooster" };

    /// <summary>The game scene's shared objects: SoundBase, GamePlay, mainscript with its catapult, DrawLine, the main camera, the closed panels and InitScript.</summary>
    static void Game(int level = 1)
    {
        // Reset runs first so that every object created below lands in a fresh scene named game.
        // The LevelData, BoostVariables and mainscript values after it are static, so they keep
        // their values between tests and are set explicitly here.
        TestHost.Reset(scene: "game");
        BoostVariables.resetBoostsMap();
        // These are defaults for every test: vertical mode, 20 moves, no requested missions and
        // control not locked. Tests that need other values overwrite them after Game returns.
        LevelData.mode = ModeGame.Vertical;
        LevelData.LimitAmount = 20;
        LevelData.requestMissions = new List<Mission>();
        mainscript.StopControl = false;
        var sound = new GameObject("SoundBase", typeof(AudioSource), typeof(SoundBase));
        var sb = sound.GetComponent<SoundBase>();
        // Each clip is a distinct object, so tests can check Sound.played by reference for the
        // exact clip a script used, for example swish[0] followed by hit in the animation-event
        // test.
        sb.swish = new[] { new AudioClip { name = "swish0" }, new AudioClip { name = "swish1" } };
        sb.hit = new AudioClip { name = "hit" };
        sb.click = new AudioClip { name = "click" };
        sb.Perfect = new AudioClip { name = "perfect" };
        new GameObject("GamePlay", typeof(GamePlay));
        var main = new GameObject("mainscript", typeof(mainscript)).GetComponent<mainscript>();
        // This is the level the scene starts with. The goal-popup tests show it replaced by the
        // saved OpenLevel once the popup opens.
        main.currentLevel = level;
        // The catapult carries a Grid because the rooster tap test sets its Busy field.
        main.boxCatapult = new GameObject("boxCatapult", typeof(Grid));
        new GameObject("DrawLine", typeof(DrawLine));
        // The MainCamera tag lets Camera.main find this camera, which the RemainLine and
        // screen-size tests resize and read.
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        TestHost.Closed(Panels.Select(p => "Canvas/" + p).ToArray());
        // InitScript is set up on the Canvas object last, after the closed panels beneath Canvas
        // already exist.
        TestHost.GameInitScript(TestHost.Make("Canvas"));
    }

    /// <summary>
    /// This is the AudioSource on the SoundBase singleton. Its played list is compared as an
    /// ordered sequence in the animation-event test, so it keeps clips in call order.
    /// </summary>
    static AudioSource Sound => SoundBase.Instance.GetComponent<AudioSource>();

    /// <summary>
    /// Fresh sprites are named s0, s1 and so on. Tests compare them with Assert.Same, so an
    /// expected index points straight at the one sprite a script should pick.
    /// </summary>
    static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(i => new Sprite { name = "s" + i }).ToArray();

    /// <summary>
    /// The values are prefix0 to prefix(n-1), so a label's text shows the index a script read. For
    /// example, goal14 means index 14 of the array.
    /// </summary>
    static string[] Strings(string prefix, int n) => Enumerable.Range(0, n).Select(i => prefix + i).ToArray();

    /// <summary>A script on an inactive object under path, its fields set before the object opens.</summary>
    static T Closed<T>(string path) where T : Component
    {
        // The object is deactivated before AddComponent, so Unity holds back Awake, OnEnable and
        // Start until the test has filled the fields and activates the object.
        var go = TestHost.Make(path);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// This makes an inactive object, so a later activeSelf of true proves that a script switched
    /// it on.
    /// </summary>
    static GameObject ClosedChild(string path)
    {
        var go = TestHost.Make(path);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The test fails if UnityHost recorded any exception during the frames it ran.
    /// </summary>
    static void NoExceptions() => Assert.Empty(UnityHost.Exceptions);

    // ---- PreTutorial ----

    static PreTutorial Goal()
    {
        // Six pictures cover mode indices 0 to 5, as used by the theories below. 72 labels are 12
        // languages times 6 modes, matching the language offsets 0, 6, …, 66.
        var p = Closed<PreTutorial>("Canvas/PreTutorial");
        p.picture = TestHost.Make("Canvas/PreTutorial/Picture", typeof(Image)).GetComponent<Image>();
        p.pictures = Sprites(6);
        p.label = TestHost.Text("Canvas/PreTutorial/Label");
        p.labels = Strings("goal", 72);
        p.Target = ClosedChild("Canvas/PreTutorial/Target");
        p.Dynamite = ClosedChild("Canvas/PreTutorial/Dynamite");
        return p;
    }

    /// <summary>
    /// The popup's work starts when its object is enabled, because Closed kept it inactive until
    /// now.
    /// </summary>
    static void Open(PreTutorial p) => p.gameObject.SetActive(true);

    [Fact]
    public void InfoButtonOpensGoalPopupWithLevelGoalAndBombOfferThenHandsOnToGameTutorialAfterFourSeconds()
    {
        // The scenario: OpenLevel 2 gives mode 1, so the popup shows pictures[1] and, in English
        // at offset 0, goal1. It also turns on the target and the bomb offer, and hands on to
        // GameTutorial once four seconds have passed.
        Game();
        PlayerPrefs.SetInt("OpenLevel", 2);
        PlayerPrefs.SetString("GameLanguage", "English");
        var p = Goal();
        var rm = new GameObject("RewardManager", typeof(RewardManager)).GetComponent<RewardManager>();
        // One frame lets the new objects start before Info is called.
        UnityHost.Frame();

        rm.Info();

        Assert.Equal(GameState.Pause, GamePlay.Instance.GameStatus);
        Assert.Equal(2, mainscript.Instance.currentLevel);
        Assert.Equal(1, PreTutorial.modeNumber);
        Assert.Same(p.pictures[1], p.picture.sprite);
        Assert.Equal("goal1", p.label.text);
        Assert.True(p.Target.activeSelf);
        Assert.True(p.Dynamite.activeSelf);
        // At 3.8 s the popup is still open, and at 4.2 s it has closed. This brackets the
        // four-second hand-off.
        UnityHost.Advance(3.8f);
        Assert.True(p.gameObject.activeSelf);
        UnityHost.Advance(0.4f);
        Assert.False(p.gameObject.activeSelf);
        Assert.Equal(GameState.GameTutorial, GamePlay.Instance.GameStatus);
        NoExceptions();
    }

    [Theory]
    [InlineData("", 0, 1, 0)]          // no OpenLevel: level 1, MODE 0
    [InlineData("", 2, 2, 1)]          // MODE 1, sixth token of line 12 holds 7: stays 1
    [InlineData("", 3, 3, 4)]          // MODE 1, a 7 elsewhere on line 12 only: becomes 4
    [InlineData("", 4, 4, 2)]
    [InlineData("", 5, 5, 3)]
    [InlineData("", 15, 15, 5)]
    [InlineData("reward", 1, 1, 0)]    // RewardLevels_1/N
    [InlineData("reward", 2, 2, 1)]
    [InlineData("reward", 3, 3, 4)]
    public void GoalPopupReadsModeFromLevelFileAndTurnsModeOneIntoFourWithoutSevenInTwelfthLine(string set, int openLevel, int level, int mode)
    {
        // The columns are the level set, the saved level, the level expected in mainscript, and
        // the expected mode index, which also picks the picture.
        Game();
        if (set == "reward")
        {
            // With RewadLevels 5 and RG_number 2 the level comes from the reward pack, as the
            // inline note RewardLevels_1/N on the first reward row shows.
            PlayerPrefs.SetInt("RewadLevels", 5);
            PlayerPrefs.SetInt("RG_number", 2);
            PlayerPrefs.SetInt("OpenLevel_reward", openLevel);
            // OpenLevel is set to a different value, 99, so a pass shows the level was read from
            // OpenLevel_reward and not from OpenLevel.
            PlayerPrefs.SetInt("OpenLevel", 99);
        }
        else if (openLevel != 0) PlayerPrefs.SetInt("OpenLevel", openLevel);
        var p = Goal();

        Open(p);

        Assert.Equal(level, mainscript.Instance.currentLevel);
        Assert.Equal(mode, PreTutorial.modeNumber);
        // The sprite must be pictures[mode]. This ties the picture to the same mode number as
        // PreTutorial.modeNumber.
        Assert.Same(p.pictures[mode], p.picture.sprite);
        NoExceptions();
    }

    [Theory]
    [InlineData("English", 0)]
    [InlineData("Turkish", 6)]
    [InlineData("French", 12)]
    [InlineData("Spanish", 18)]
    [InlineData("Japanese", 24)]
    [InlineData("Portuguese", 30)]
    [InlineData("Chinese", 36)]
    [InlineData("Korean", 42)]
    [InlineData("German", 48)]
    [InlineData("Arabic", 54)]
    [InlineData("Russian", 60)]
    [InlineData("Italian", 66)]
    [InlineData("Dutch", -1)]
    public void GoalTextIsTakenAtTheLanguageOffsetPlusTheMode(string language, int offset)
    {
        // OpenLevel 4 gives mode 2 in the theory above. The expected label is therefore
        // goal(offset + 2): goal2 for English, goal14 for French, goal68 for Italian.
        Game();
        PlayerPrefs.SetInt("OpenLevel", 4);
        PlayerPrefs.SetString("GameLanguage", language);
        var p = Goal();
        // The label is seeded with a known text so the Dutch row can prove that an unlisted
        // language leaves the scene's text untouched.
        p.label.text = "scene text";

        Open(p);

        Assert.Equal(offset < 0 ? "scene text" : "goal" + (offset + 2), p.label.text);
        NoExceptions();
    }

    [Theory]
    [InlineData(2, true, true)]
    [InlineData(2, false, false)]
    [InlineData(1, true, false)]
    [InlineData(15, true, false)]
    [InlineData(26, true, false)]
    [InlineData(35, true, false)]
    [InlineData(37, true, false)]
    [InlineData(98, true, false)]
    public void BombOfferShowsOnlyWithAReadyVideoFromLevelTwoOutsideTheListedLevels(int level, bool videoReady, bool offered)
    {
        // Rows: level 2 with a ready video gets the offer, and level 2 without one does not. Level
        // 1 is below the lower bound, and levels 15, 26, 35, 37 and 98 are excluded even with a
        // video ready.
        Game();
        PlayerPrefs.SetInt("OpenLevel", level);
        // The video flag is set before the popup opens, so the popup reads this value when it
        // decides on the offer.
        AmrHost.SetVideoReady(videoReady);
        var p = Goal();

        Open(p);

        Assert.Equal(offered, p.Dynamite.activeSelf);
        // The target is shown in every row, whether or not the bomb is offered.
        Assert.True(p.Target.activeSelf);
        NoExceptions();
    }

    [Theory]
    [InlineData(0, GameState.Pause, GameState.GameTutorial)]
    [InlineData(5, GameState.Pause, GameState.Playing)]
    [InlineData(0, GameState.MainMenu, GameState.MainMenu)]
    [InlineData(5, GameState.MainMenu, GameState.Playing)]
    public void AfterFourSecondsPlayGoesToPlayingOnRewardLevelsAndGameTutorialElsewhereButMainMenuStays(int rewadLevels, GameState before, GameState after)
    {
        // With RewadLevels above 0 the play goes to Playing from either starting state. With 0 it
        // goes to GameTutorial, except that MainMenu is left as it was.
        Game();
        PlayerPrefs.SetInt("RewadLevels", rewadLevels);
        PlayerPrefs.SetInt("RG_number", 1);
        PlayerPrefs.SetInt("OpenLevel", 2);
        PlayerPrefs.SetInt("OpenLevel_reward", 2);
        var p = Goal();
        // GameStatus is forced only after a first frame, so the value set here is the one in place
        // when the popup opens.
        UnityHost.Frame();
        GamePlay.Instance.GameStatus = before;

        Open(p);
        // 4.1 s passes the four-second hand-off by a small margin.
        UnityHost.Advance(4.1f);

        Assert.Equal(after, GamePlay.Instance.GameStatus);
        Assert.False(p.gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void ClosingTheGoalPopupEarlyHandsOnAtOnceAndStopsTheFourSecondTimer()
    {
        Game();
        PlayerPrefs.SetInt("OpenLevel", 2);
        var p = Goal();
        UnityHost.Frame();
        GamePlay.Instance.GameStatus = GameState.Pause;
        Open(p);
        UnityHost.Advance(1f);

        // Closing at 1 s must hand on at once: the status becomes GameTutorial and the popup
        // hides.
        p.ClosePopup();
        Assert.Equal(GameState.GameTutorial, GamePlay.Instance.GameStatus);
        Assert.False(p.gameObject.activeSelf);
        // Playing is set by hand and then 5 s pass, beyond the original four-second point. If the
        // timer had still fired, the status would no longer be Playing.
        GamePlay.Instance.GameStatus = GameState.Playing;
        UnityHost.Advance(5f);

        Assert.Equal(GameState.Playing, GamePlay.Instance.GameStatus);
        NoExceptions();
    }

    [Fact]
    public void BothBoostHintsShowOneSecondEachBeforeTheGoalAndPlayIsHandedOnAfterSixSeconds()
    {
        // Timeline: the aim hint shows from 0 to 1 s and the extra-switch hint from 1 to 2 s, with
        // the target hidden. The goal then shows for four seconds, so play is handed on at about 6
        // s.
        Game();
        PlayerPrefs.SetInt("OpenLevel", 2);
        // These prefabs are registered under their resource paths. The hints appear under Canvas
        // as instances named with Unity's (Clone) suffix.
        UnityHost.RegisterAsset("Prefabs/AimBoostTutorial", new GameObject("AimBoostTutorial"));
        UnityHost.RegisterAsset("Prefabs/ExtraSwitchTutorial", new GameObject("ExtraSwitchTutorial"));
        BoostVariables.AimBoost = true;
        BoostVariables.ExtraSwitchBallsBoost = true;
        var p = Goal();
        UnityHost.Frame();
        GamePlay.Instance.GameStatus = GameState.Pause;
        var canvas = GameObject.Find("Canvas").transform;

        Open(p);
        UnityHost.Advance(0.5f);
        Assert.NotNull(canvas.Find("AimBoostTutorial(Clone)"));
        Assert.False(p.Target.activeSelf);
        UnityHost.Advance(1f);
        Assert.Null(canvas.Find("AimBoostTutorial(Clone)"));
        Assert.NotNull(canvas.Find("ExtraSwitchTutorial(Clone)"));
        UnityHost.Advance(1f);
        Assert.Null(canvas.Find("ExtraSwitchTutorial(Clone)"));
        Assert.True(p.Target.activeSelf);
        // At 5.9 s the status is still Pause, and at 6.1 s it is GameTutorial. This brackets the
        // six-second hand-off.
        UnityHost.Advance(3.4f);
        Assert.Equal(GameState.Pause, GamePlay.Instance.GameStatus);
        UnityHost.Advance(0.2f);
        Assert.Equal(GameState.GameTutorial, GamePlay.Instance.GameStatus);
        NoExceptions();
    }

    // ---- TargetIcon ----

    [Theory]
    [InlineData(ModeGame.Rounded, 2, 0, 1)]   // line 12's sixth token holds 7: the Rounded icon
    [InlineData(ModeGame.Rounded, 3, 0, 4)]   // it does not: targets[4]
    [InlineData(ModeGame.Rounded, 2, 5, 1)]   // reward level RewardLevels_1/2
    [InlineData(ModeGame.Rounded, 3, 5, 4)]
    [InlineData(ModeGame.Vertical, 3, 0, 0)]
    [InlineData(ModeGame.Animals, 3, 0, 2)]
    [InlineData(ModeGame.GiantBall, 3, 0, 5)]
    public void GoalIconFollowsTheModeAndForRoundedTheLevelFile(ModeGame mode, int level, int rewadLevels, int expected)
    {
        // Expected indices: Vertical 0, Animals 2, GiantBall 5, and Rounded 1 or 4 depending on
        // the level, whether the level is a normal one or a reward one.
        Game();
        LevelData.mode = mode;
        PlayerPrefs.SetInt("RewadLevels", rewadLevels);
        PlayerPrefs.SetInt("RG_number", 1);
        // Reward rows (RewadLevels 5) store the level under OpenLevel_reward, and the others under
        // OpenLevel.
        PlayerPrefs.SetInt(rewadLevels == 5 ? "OpenLevel_reward" : "OpenLevel", level);
        var icon = TestHost.Make("Canvas/Target/Icon", typeof(Image), typeof(TargetIcon)).GetComponent<TargetIcon>();
        icon.targets = Sprites(6);

        // One frame runs the icon's start-up, which sets the Image sprite from targets.
        UnityHost.Frame();

        Assert.Same(icon.targets[expected], icon.GetComponent<Image>().sprite);
        NoExceptions();
    }

    // ---- GameTutorial, Tutorial, Tutorial2 ----

    static GameTutorial Overlays()
    {
        // This builds what GameTutorial toggles: Settings, the colour- and fire-ball boost buttons
        // with their closed masks, a closed 5BallsBoost, and 15 popups, 4 masks and 1 animation
        // under the tutorial's own Popup, Mask and Anim.
        new GameObject("AccountManager", typeof(AccountManager));
        new GameObject("InitScript", typeof(InitScript));
        TestHost.Make("Canvas/Settings");
        foreach (var b in new[] { "ColorBallBoost", "FireBallBoost" })
        {
            TestHost.Make("Canvas/" + b + "/Count");
            TestHost.Make("Canvas/" + b + "/Image");
            ClosedChild("Canvas/" + b + "/Mask");
        }
        ClosedChild("Canvas/5BallsBoost");
        var t = Closed<GameTutorial>("Canvas/GameTutorial");
        t.Popup = ClosedChild("Canvas/GameTutorial/Popup");
        t.Mask = ClosedChild("Canvas/GameTutorial/Mask");
        t.Anim = ClosedChild("Canvas/GameTutorial/Anim");
        t.PopupTutorial = Enumerable.Range(0, 15).Select(i => TestHost.Make("Canvas/GameTutorial/Popup/P" + i)).ToArray();
        t.MaskTutorial = Enumerable.Range(0, 4).Select(i => TestHost.Make("Canvas/GameTutorial/Mask/M" + i)).ToArray();
        t.AnimTutorial = new[] { TestHost.Make("Canvas/GameTutorial/Anim/A0") };
        return t;
    }

    [Fact]
    public void LevelTwoTutorialShowsItsPopupUntilThePlayButtonReturnsToPlaying()
    {
        // On level 2 the tutorial opens only PopupTutorial[1] and puts the game in GameTutorial.
        Game(2);
        var t = Overlays();
        t.gameObject.SetActive(true);
        UnityHost.Frame();

        Assert.Equal(GameState.GameTutorial, GamePlay.Instance.GameStatus);
        Assert.True(t.Popup.activeSelf);
        Assert.True(t.PopupTutorial[1].activeSelf);
        Assert.Equal(1, t.PopupTutorial.Count(o => o.activeSelf));

        t.PlayTutorial();
        float pressed = Time.time;
        // PlayTutorial sets dropDownTime half a second after the press, checked to three decimals,
        // and plays the click sound.
        Assert.Equal(pressed + 0.5f, mainscript.Instance.dropDownTime, 3);
        Assert.Contains(SoundBase.Instance.click, Sound.played);
        // 0.2 s later the tutorial object has closed and play is back to Playing.
        UnityHost.Advance(0.2f);

        Assert.False(t.gameObject.activeSelf);
        Assert.Equal(GameState.Playing, GamePlay.Instance.GameStatus);
        NoExceptions();
    }

    [Fact]
    public void LevelFiveTutorialGrantsThreeColourBallsOnceAndHandsBackThePlay()
    {
        Game(5);
        // Start state: Lauched 1, ColorballTutorial 1, and one colour-ball boost saved.
        PlayerPrefs.SetInt("Lauched", 1);
        PlayerPrefs.SetInt("ColorballTutorial", 1);
        PlayerPrefs.SetInt("" + BoostType.ColorBallBoost, 1);
        var t = Overlays();
        t.gameObject.SetActive(true);
        // The first enable only closes the tutorial. The boost count is still 1.
        UnityHost.Advance(0.3f);     // Start: level 5 has no popup, it closes after 0.1 s
        Assert.False(t.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("" + BoostType.ColorBallBoost));

        // The second enable grants 3 balls, so 1 + 3 = 4 in both PlayerPrefs and InitScript. It
        // also shows mask 1 and the boost's Mask, and hides Settings. GameObject.Find returns null
        // for inactive objects, which is how the hidden Settings is detected.
        t.gameObject.SetActive(true);
        Assert.Equal(4, PlayerPrefs.GetInt("" + BoostType.ColorBallBoost));
        Assert.Equal(4, InitScript.Instance.ColorBallBoost);
        Assert.True(t.MaskTutorial[1].activeSelf);
        Assert.True(GameObject.Find("Canvas/ColorBallBoost/Mask") != null);
        Assert.Null(GameObject.Find("Canvas/Settings"));
        Assert.Equal(GameState.GameTutorial, GamePlay.Instance.GameStatus);

        t.PlayTutorial();
        UnityHost.Advance(0.2f);
        // After the play button, ColorballTutorial is 3, Settings is active again and the boost
        // mask is hidden.
        Assert.Equal(3, PlayerPrefs.GetInt("ColorballTutorial"));
        Assert.Equal(GameState.Playing, GamePlay.Instance.GameStatus);
        Assert.NotNull(GameObject.Find("Canvas/Settings"));
        Assert.Null(GameObject.Find("Canvas/ColorBallBoost/Mask"));
        // A third enable leaves the count at 4, so the three balls are granted only once.
        t.gameObject.SetActive(true);
        Assert.Equal(4, PlayerPrefs.GetInt("" + BoostType.ColorBallBoost));
        NoExceptions();
    }

    [Theory]
    [InlineData(4, 3)]
    [InlineData(14, 6)]
    public void WinPopupOnLevels4And14OpensMenuCompleteWhenItCloses(int level, int popup)
    {
        // Level 4 uses popup 3 and level 14 uses popup 6, shown when the tutorial opens while the
        // game is in Win.
        Game(level);
        // ChangeBall starts at 1, so the level-4 row can show it moved to 3.
        PlayerPrefs.SetInt("ChangeBall", 1);
        var complete = ClosedChild("Canvas/MenuComplete");
        var t = Overlays();
        t.gameObject.SetActive(true);
        UnityHost.Advance(0.3f);     // Start: no popup at the start of these levels
        Assert.False(complete.activeSelf);

        GamePlay.Instance.GameStatus = GameState.Win;
        t.gameObject.SetActive(true);
        Assert.True(t.PopupTutorial[popup].activeSelf);
        t.PlayTutorial();
        UnityHost.Advance(0.2f);

        // Closing the win popup opens MenuComplete, which was closed after the first enable, and
        // the status stays Win.
        Assert.True(complete.activeSelf);
        Assert.Equal(GameState.Win, GamePlay.Instance.GameStatus);
        if (level == 4) Assert.Equal(3, PlayerPrefs.GetInt("ChangeBall"));
        NoExceptions();
    }

    static Tutorial Hint()
    {
        // Eleven pictures and eleven labels per language are given. English, French and Korean get
        // distinct prefixes so a row can tell which array was read.
        var t = Closed<Tutorial>("Canvas/Tutorial");
        t.label = TestHost.Text("Canvas/Tutorial/Label");
        t.picture = TestHost.Make("Canvas/Tutorial/Picture", typeof(Image)).GetComponent<Image>();
        t.pictures = Sprites(11);
        t.labels = Strings("en", 11);
        t.labelsFRA = Strings("fr", 11);
        t.labelsKOR = Strings("ko", 11);
        // One array is shared by five languages. No German or Russian array is set, which the
        // German row relies on.
        t.labelsCHN = t.labelsTUR = t.labelsSPA = t.labelsJPA = t.labelsPOR = Strings("xx", 11);
        return t;
    }

    [Theory]
    [InlineData(1, "English", "en0", 0)]
    [InlineData(3, "English", "en2", 2)]
    [InlineData(9, "English", "en10", 10)]
    [InlineData(11, "English", "en8", 8)]
    [InlineData(15, "English", "en9", 9)]
    [InlineData(9, "French", "fr10", 10)]
    [InlineData(3, "German", "en2", 2)]   // no German array: the English hint
    public void HintPopupShowsTheLevelsHintAndStaysOpenWithLevelNineUsingIndexTen(int level, string language, string text, int picture)
    {
        // Level to index mapping: 1→0, 3→2, 9→10, 11→8 and 15→9. The same index picks both the
        // label and the picture. The popup stays open and leaves Pause as it was.
        Game(level);
        PlayerPrefs.SetString("GameLanguage", language);
        var t = Hint();
        GamePlay.Instance.GameStatus = GameState.Pause;
        t.gameObject.SetActive(true);

        UnityHost.Frame();

        Assert.Equal(text, t.label.text);
        Assert.Same(t.pictures[picture], t.picture.sprite);
        Assert.True(t.gameObject.activeSelf);
        Assert.Equal(GameState.Pause, GamePlay.Instance.GameStatus);
        NoExceptions();
    }

    [Theory]
    [InlineData("English")]
    [InlineData("Russian")]
    public void HintPopupOnALevelWithoutHintSetsTheDefaultTextStartsPlayAndHides(string language)
    {
        // Level 10 has no hint in either language checked. The label gets a fixed English
        // sentence, no sprite is set, the popup hides and play starts.
        Game(10);
        PlayerPrefs.SetString("GameLanguage", language);
        var t = Hint();
        t.gameObject.SetActive(true);

        UnityHost.Frame();

        Assert.Equal("Match 3 bubbles. Aim carefully!", t.label.text);
        Assert.Null(t.picture.sprite);
        Assert.False(t.gameObject.activeSelf);
        Assert.Equal(GameState.Playing, GamePlay.Instance.GameStatus);
        NoExceptions();
    }

    /// <summary>
    /// Setup for the second hint popup. A null language leaves GameLanguage unset, two pictures
    /// serve levels 27 and 39, and the 22 labels are h0 to h21. The popup opens in Pause and runs
    /// one frame.
    /// </summary>
    static Tutorial2 Hint2(string language, int level)
    {
        Game(level);
        if (language != null) PlayerPrefs.SetString("GameLanguage", language);
        var t = Closed<Tutorial2>("Canvas/Tutorial2");
        t.label = TestHost.Text("Canvas/Tutorial2/Label");
        t.picture = TestHost.Make("Canvas/Tutorial2/Picture", typeof(Image)).GetComponent<Image>();
        t.pictures = Sprites(2);
        t.labels = Strings("h", 22);
        GamePlay.Instance.GameStatus = GameState.Pause;
        t.gameObject.SetActive(true);
        UnityHost.Frame();
        return t;
    }

    [Theory]
    [InlineData("English", 27, "h0", 0)]
    [InlineData("English", 39, "h1", 1)]
    [InlineData("French", 39, "h5", 1)]
    [InlineData("Russian", 27, "h20", 0)]
    public void SecondHintPopupShowsOnLevels27And39InTheSavedLanguage(string language, int level, string text, int picture)
    {
        // Level 27 uses picture 0 and level 39 uses picture 1. French level 39 reads h5 and
        // Russian level 27 reads h20, so each language starts at its own place in the one labels
        // array.
        var t = Hint2(language, level);

        Assert.Equal(text, t.label.text);
        Assert.Same(t.pictures[picture], t.picture.sprite);
        Assert.True(t.gameObject.activeSelf);
        NoExceptions();
    }

    [Theory]
    [InlineData("English", false, GameState.Playing)]
    [InlineData("German", false, GameState.Playing)]
    [InlineData("Turkish", false, GameState.Playing)]
    [InlineData(null, true, GameState.Pause)]     // a language not listed does nothing
    public void SecondHintPopupHidesItselfOnOtherLevels(string language, bool open, GameState state)
    {
        // Level 12 is neither 27 nor 39. A listed language hides the popup and sets Playing. With
        // no language saved, the popup stays open in Pause.
        var t = Hint2(language, 12);

        Assert.Equal(open, t.gameObject.activeSelf);
        Assert.Equal(state, GamePlay.Instance.GameStatus);
        NoExceptions();
    }

    // ---- MissionManager ----

    [Fact]
    public void MissionsCountScoresFromZeroAndTheLevelIsWonWhenEveryAmountIsReached()
    {
        // Two goals: 3 stars and 2 animals.
        LevelData.requestMissions = new List<Mission> { new Mission(3, MissionType.Stars), new Mission(2, MissionType.Animals) };
        var m = new MissionManager();
        // InitScore starts each requested mission at an amount of 0, counted up from there.
        m.InitScore(LevelData.requestMissions);
        Assert.Equal(0, m.GetMission(MissionType.Stars).amount);

        // Stars reaches 3 of 3, but Animals is still 0 of 2, so the level is not won.
        m.AddScore(3, MissionType.Stars);
        Assert.False(m.IsWin());
        m.AddScore(1, MissionType.Animals);
        Assert.False(m.IsWin());
        m.AddScore(5, MissionType.Fire);          // no such mission: dropped
        Assert.Null(m.GetMission(MissionType.Fire));
        Assert.False(m.IsWin());
        // Animals reaches 2 of 2. Now every amount is met and IsWin is true.
        m.AddScore(1, MissionType.Animals);
        Assert.True(m.IsWin());

        // Calling InitScore again resets the counts, so the same list is no longer won.
        m.InitScore(LevelData.requestMissions);   // a new level starts from zero
        Assert.False(m.IsWin());
    }

    // ---- mascots and effects ----

    static Rooster MakeRooster()
    {
        // The rooster is built inactive. The SkeletonAnimation and all fields are in place before
        // it first enables.
        var r = Closed<Rooster>("Rooster");
        r.gameObject.AddComponent<SkeletonAnimation>();
        // Each public string field is given its own field name as its value. An animation name
        // read back, such as idleAnimation or endise, therefore names the field the rooster chose.
        foreach (var f in typeof(Rooster).GetFields().Where(f => f.FieldType == typeof(string))) f.SetValue(r, f.Name);
        r.FireEffect = ClosedChild("FireEffect");
        r.gameObject.SetActive(true);
        return r;
    }

    /// <summary>
    /// This is the name of the animation currently on track 0 of the rooster's Spine state.
    /// </summary>
    static string Playing(Rooster r) => r.spineAnimationState.Current(0).AnimationName;

    [Theory]
    [InlineData(20, "idleAnimation")]
    [InlineData(5, "endise")]
    [InlineData(1, "endise")]
    [InlineData(0, "idleAnimation")]
    public void RoosterGreetsFourSecondsInThenIdlesOrWorriesWithOneToFiveMovesLeft(int moves, string idle)
    {
        // Nothing plays until about 4 s, and hello is playing by 4.3 s. 1.2 s later a looping idle
        // plays: endise with 1 to 5 moves left, idleAnimation with 20 or 0.
        Game();
        LevelData.LimitAmount = moves;
        var r = MakeRooster();
        UnityHost.Advance(3.9f);
        Assert.Empty(r.spineAnimationState.History);
        UnityHost.Advance(0.4f);
        Assert.Equal("hello", Playing(r));
        UnityHost.Advance(1.2f);
        Assert.Equal(idle, Playing(r));
        Assert.True(r.spineAnimationState.Current(0).Loop);
        NoExceptions();
    }

    [Fact]
    public void RoosterStartsTheLoopingWinAnimationOnceWhileTheLevelStaysWon()
    {
        Game();
        var r = MakeRooster();
        UnityHost.Frame();
        // The level is set to Win after one normal frame, then stays won for 30 frames.
        GamePlay.Instance.GameStatus = GameState.Win;

        UnityHost.Frames(30);

        // kazanma appears exactly once in the history, so staying in Win does not restart it each
        // frame.
        Assert.Single(r.spineAnimationState.History, e => e.AnimationName == "kazanma");
        Assert.True(r.spineAnimationState.Current(0).Loop);
        NoExceptions();
    }

    [Theory]
    [InlineData(6, "change")]
    [InlineData(5, "woory_change")]
    public void RoosterReactsToATapWithHitThenAChangeThatWorriesWithFiveMovesOrFewer(int moves, string change)
    {
        Game();
        LevelData.LimitAmount = moves;
        var r = MakeRooster();
        UnityHost.Frame();
        // Play is active and the catapult grid is busy with a ball, which is the state in which a
        // tap makes the rooster react.
        GamePlay.Instance.GameStatus = GameState.Playing;
        mainscript.Instance.boxCatapult.GetComponent<Grid>().Busy = new GameObject("ball");

        UnityHost.Click(new Vector3(540, 960, 0));
        UnityHost.Frame();
        // The first frame after the tap shows hitA and the next shows the change. With 6 moves it
        // is change, and with 5 it is woory_change.
        Assert.Equal("hitA", Playing(r));
        UnityHost.Frame();
        Assert.Equal(change, Playing(r));
        NoExceptions();
    }

    [Fact]
    public void BeeIdlesAndSquashesOnlyWhenAskedThenIdlesAgainAfterASecond()
    {
        Game();
        var bee = Closed<SpineBee>("Bee");
        bee.gameObject.AddComponent<SkeletonAnimation>();
        bee.idleAnimation = "idle";
        bee.squash = "squash";
        bee.gameObject.SetActive(true);
        // One frame starts the bee on its idle animation.
        UnityHost.Frame();
        Assert.Equal("idle", bee.spineAnimationState.Current(0).AnimationName);

        // With AnimationPlay false, Squash adds nothing: the history still holds only the idle
        // entry.
        bee.Squash();
        Assert.Single(bee.spineAnimationState.History);
        bee.AnimationPlay = true;
        bee.Squash();
        Assert.Equal("squash", bee.spineAnimationState.Current(0).AnimationName);
        // After 1.1 s the bee is back on idle and AnimationPlay has been cleared, so the next
        // squash again needs the flag set.
        UnityHost.Advance(1.1f);
        Assert.Equal("idle", bee.spineAnimationState.Current(0).AnimationName);
        Assert.False(bee.AnimationPlay);
        NoExceptions();
    }

    [Fact]
    public void ExtraMovesPieceFliesUnderMeshesKeepsOutOfMovesHiddenAndAddsThreeMoves()
    {
        Game();
        // The game starts with no moves left, so the three added moves are the whole final count.
        LevelData.LimitAmount = 0;
        // This is the -Meshes root that the piece's holder is moved under on the first frame.
        var meshes = new GameObject("-Meshes");
        var holder = TestHost.Make("Holder");
        var piece = TestHost.Make("Holder/Piece");
        // The piece is inactive while SmoothMove2 is added, so targetPos is set before the script
        // starts.
        piece.SetActive(false);
        piece.AddComponent<SmoothMove2>().targetPos = new Vector3(2, 3, 0);
        piece.SetActive(true);
        var outOfMoves = TestHost.Make("Canvas/OutOfMoves");
        outOfMoves.SetActive(true);

        UnityHost.Frame();
        Assert.Same(meshes.transform, holder.transform.parent);
        UnityHost.Frame();
        // On the second frame the OutOfMoves panel, opened above, is hidden.
        Assert.False(outOfMoves.activeSelf);
        UnityHost.Advance(0.7f);       // the flight takes at least 0.83 s
        Assert.Equal(0, LevelData.LimitAmount);
        UnityHost.Advance(1.2f);

        Assert.Equal(3, LevelData.LimitAmount);
        // Unity's == on a destroyed object returns true for null, so this checks that the piece
        // was destroyed after landing.
        Assert.True(piece == null);
        NoExceptions();
    }

    [Theory]
    [InlineData(GameState.Playing, true)]
    [InlineData(GameState.Pause, false)]
    public void TargetPieceCountsAlwaysButFliesAndIsDestroyedOnlyWhilePlaying(GameState state, bool flies)
    {
        Game();
        new GameObject("-Meshes");
        // The piece is added active, but its start-up waits for the first frame, so the targetPos
        // set next is in place by then.
        var piece = TestHost.Make("Holder/Piece", typeof(SmoothMove));
        piece.GetComponent<SmoothMove>().targetPos = new Vector3(1, 1, 0);
        GamePlay.Instance.GameStatus = state;

        UnityHost.Advance(3f);

        // The target counter is 1 in both states. Only in Playing is the piece also destroyed
        // within the 3 s.
        Assert.Equal(1, mainscript.Instance.TargetCounter1);
        Assert.Equal(flies, piece == null);
        NoExceptions();
    }

    [Fact]
    public void TimedEffectsHideThemselvesAndGemFlightLandsOnItsTarget()
    {
        Game();
        var perfect = Closed<Perfect>("Canvas/Perfect");
        perfect.label = new[] { ClosedChild("Canvas/Perfect/L0"), ClosedChild("Canvas/Perfect/L1") };
        var fire = Closed<HotPot_fire>("HotPot");
        var timed = Closed<OpenCloseTimed>("Canvas/Timed");
        timed.timerMask = TestHost.Make("Canvas/Timed/Mask", typeof(Image));
        timed.timerMask.GetComponent<Image>().fillAmount = 0;
        var gem = TestHost.Make("Gem", typeof(SmoothMove1));
        gem.GetComponent<SmoothMove1>().targetPos = new Vector3(3, -2, 0);

        perfect.gameObject.SetActive(true);
        fire.gameObject.SetActive(true);
        timed.gameObject.SetActive(true);
        // Enabling Perfect plays the Perfect clip and turns on exactly one of its two labels.
        Assert.Contains(SoundBase.Instance.Perfect, Sound.played);
        Assert.Equal(1, perfect.label.Count(l => l.activeSelf));
        // By 0.9 s Perfect has hidden itself and turned all its labels off again.
        UnityHost.Advance(0.9f);
        Assert.False(perfect.gameObject.activeSelf);
        Assert.All(perfect.label, l => Assert.False(l.activeSelf));
        // The fire object is re-enabled at 0.9 s. It is still on 0.9 s later and off 1.1 s after
        // the re-enable, so the timing counts from the latest enable.
        fire.gameObject.SetActive(false);
        fire.gameObject.SetActive(true);       // a new enable starts a fresh second
        UnityHost.Advance(0.9f);
        Assert.True(fire.gameObject.activeSelf);
        // At 1.8 s the timed panel's mask fill lies between 0.4 and 0.5, up from the 0 set above.
        Assert.InRange(timed.timerMask.GetComponent<Image>().fillAmount, 0.4f, 0.5f);
        UnityHost.Advance(0.2f);
        Assert.False(fire.gameObject.activeSelf);
        // By 2.0 s the gem sits exactly at its target. By 4.5 s the gem has been destroyed and the
        // timed panel has closed.
        Assert.Equal(new Vector3(3, -2, 0), gem.transform.position);
        UnityHost.Advance(2.5f);
        Assert.False(timed.gameObject.activeSelf);
        Assert.True(gem == null);
        NoExceptions();
    }

    [Theory]
    [InlineData(0, 0, -1)]
    [InlineData(1, 1, 9)]
    [InlineData(1, 3, 10)]
    [InlineData(1, 31, 10)]
    [InlineData(1, 2, 11)]    // even pack number: the scene's sprite stays
    public void BackgroundIsRandomOnLevelsAndAlternatesByPackOnRewardLevels(int rewadLevels, int rg, int expected)
    {
        // Without reward levels the sprite is one of pictures 0 to 4. On reward levels RG_number 1
        // gives 9, and 3 or 31 gives 10.
        Game();
        PlayerPrefs.SetInt("RewadLevels", rewadLevels);
        PlayerPrefs.SetInt("RG_number", rg);
        var bg = TestHost.Make("Background", typeof(SpriteRenderer), typeof(Background)).GetComponent<Background>();
        bg.pictures = Sprites(12);
        // Picture 11 is preset so the even-pack row can prove that the background did not touch
        // the sprite.
        bg.GetComponent<SpriteRenderer>().sprite = bg.pictures[11];

        UnityHost.Frame();

        var sprite = bg.GetComponent<SpriteRenderer>().sprite;
        if (expected < 0) Assert.Contains(sprite, bg.pictures.Take(5));
        else Assert.Same(bg.pictures[expected], sprite);
        NoExceptions();
    }

    [Theory]
    [InlineData(5f, 5.8f)]
    [InlineData(6f, 6.7f)]
    [InlineData(7f, 1f)]       // other sizes keep the scene height
    public void RemainLineSitsAtTheHeightForTheCameraSizeAndNarrowsByHalfTheStep(float size, float y)
    {
        Game();
        // Camera size 5 puts the line at y 5.8 and size 6 at y 6.7. Other sizes keep the
        // transform's y of 1, set below.
        Camera.main.orthographicSize = size;
        var line = TestHost.Make("RemainLine", typeof(LineRenderer), typeof(RemainLine));
        line.transform.position = new Vector3(0, 1, 0);
        UnityHost.Frame();
        var positions = line.GetComponent<LineRenderer>().positions;
        // The line starts spanning x −8 to 8.
        Assert.Equal(new Vector3(-8, y, 0), positions[0]);

        // UpdateLine(4) moves each end in by 4 / 2 = 2, so the ends go from −8 and 8 to −6 and 6.
        // ResetLine puts the right end back at 8.
        line.GetComponent<RemainLine>().UpdateLine(4);
        Assert.Equal(new Vector3(-6, y, 0), positions[0]);
        Assert.Equal(new Vector3(6, y, 0), positions[1]);
        line.GetComponent<RemainLine>().ResetLine();
        Assert.Equal(new Vector3(8, y, 0), positions[1]);
        NoExceptions();
    }

    [Theory]
    [InlineData(2340, 8f, -6.98f)]
    [InlineData(1920, 5f, -5f)]
    public void TallScreensZoomTheCameraOutAndLowerTheCups(int height, float size, float cupsY)
    {
        // Screen.height is static, so it is saved here and restored in finally. This keeps the
        // changed height from leaking into other tests.
        int before = Screen.height;
        try
        {
            // Height 2340 gives camera size 8 and moves the cups from y −5 to −6.98. Height 1920
            // leaves size 5 and the cups at −5.
            Game();
            Screen.height = height;
            var cups = TestHost.Make("Cups");
            cups.transform.position = new Vector3(0, -5, 0);
            var u = Closed<GameScreenSizeUpdater>("ScreenSize");
            u.Cups = cups.transform;
            u.gameObject.SetActive(true);

            UnityHost.Frame();

            Assert.Equal(size, Camera.main.orthographicSize);
            Assert.Equal(cupsY, cups.transform.position.y, 3);
        }
        finally { Screen.height = before; }
    }

    [Fact]
    public void LookAtTargetTurnsTowardsItsTargetEachFrame()
    {
        Game();
        var looker = TestHost.Make("Looker", typeof(LookAtTargetin)).GetComponent<LookAtTargetin>();
        // The target is one unit to the right and one forward, giving a yaw of 45° and no pitch.
        looker.transform.position = new Vector3(1, 2, 0);
        looker.target = TestHost.Make("Side").transform;
        looker.target.position = new Vector3(2, 2, 1);
        UnityHost.Frame();
        Assert.Equal(0f, looker.transform.localEulerAngles.x, 3);
        Assert.Equal(45f, looker.transform.localEulerAngles.y, 3);

        // A target straight above gives pitch −90° and yaw 0 after the next frame.
        looker.target = TestHost.Make("Above").transform;
        looker.target.position = new Vector3(1, 5, 0);
        UnityHost.Frame();
        Assert.Equal(-90f, looker.transform.localEulerAngles.x, 3);
        Assert.Equal(0f, looker.transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void OffscreenZoneHidesBallCopiesWhileTheyAreInsideIt()
    {
        Game();
        // unityEditor is set before the first enable. The enable makes the collider a trigger and
        // clears the flag.
        var zone = Closed<Optimization>("Zone");
        zone.gameObject.AddComponent<BoxCollider2D>();
        zone.unityEditor = true;
        zone.gameObject.SetActive(true);
        Assert.True(zone.GetComponent<BoxCollider2D>().isTrigger);
        Assert.False(zone.unityEditor);
        // Only the object named ball(Clone) is hidden on entering. The Star collision leaves its
        // renderer on, and leaving the zone turns the ball's renderer back on.
        var ball = new GameObject("ball(Clone)", typeof(SpriteRenderer), typeof(CircleCollider2D));
        var other = new GameObject("Star", typeof(SpriteRenderer), typeof(CircleCollider2D));

        UnityHost.Trigger(zone.gameObject, ball, true);
        UnityHost.Collide(zone.gameObject, other);
        Assert.False(ball.GetComponent<SpriteRenderer>().enabled);
        Assert.True(other.GetComponent<SpriteRenderer>().enabled);
        UnityHost.Trigger(zone.gameObject, ball, false);
        Assert.True(ball.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void AnimationEventsPlayTheirSoundsAndTheRewardIconTakesTheChosenSprite()
    {
        Game();
        var particle = TestHost.Make("Particle", typeof(SoundParticle)).GetComponent<SoundParticle>();
        // Stop plays swish[0] and Hit plays hit, recorded in that order.
        particle.Stop();
        particle.Hit();
        Assert.Equal(new[] { SoundBase.Instance.swish[0], SoundBase.Instance.hit }, Sound.played);

        var icon = TestHost.Make("RewardIcon", typeof(RewardIcon)).GetComponent<RewardIcon>();
        icon.sprites = Sprites(3);
        icon.icon = TestHost.Make("RewardIcon/Icon", typeof(Image)).GetComponent<Image>();
        // SetIconSprite(2) puts sprites[2] on the child Image.
        icon.SetIconSprite(2);
        Assert.Same(icon.sprites[2], icon.icon.sprite);
    }

    [Fact]
    public void MapRecordReadsItsAttributesFromTheXml()
    {
        // Six attributes are given on an empty map element.
        var xml = "<map version=\"1.0\" orientation=\"orthogonal\" width=\"11\" height=\"70\" tilewidth=\"32\" tileheight=\"32\"></map>";

        // XmlSerializer fills each field from the matching attribute.
        var m = (map)new XmlSerializer(typeof(map)).Deserialize(new StringReader(xml));

        // The values stay strings, for example width "11" and tilewidth "32".
        Assert.Equal(new[] { "1.0", "orthogonal", "11", "70", "32", "32" }, new[] { m.version, m.orientation, m.width, m.height, m.tilewidth, m.tileheight });
    }
}

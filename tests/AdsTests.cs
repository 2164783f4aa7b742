// AdmostStart's start, interstitial logging and GDPR restart; the rewarded-video reward
// by RewardedVideoAwards id; RewardedBoost's bomb. The ad stand-in answers a show on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using AMR;
using Facebook.Unity;
using InitScriptName;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Tags a bomb must never replace. The special-piece test puts one ball with each tag, plus an
    /// extra "Cage", on the board and checks that all keep their tags.
    /// </summary>
    static readonly string[] SpecialTags = { "centerball", "animal", "Cage", "Egg", "wood", "wood2", "ice", "GiantBall", "Bomb", "animalMed", "animalLarge", "ball_nimal", "black_hole" };

    /// <summary>
    /// Both fields are set by StartScene. xUnit makes a new AdsTests instance for each test, so
    /// they never carry over between tests.
    /// </summary>
    GameObject canvas;
    /// <summary>
    /// The AdmostStart made by StartScene. Tests call its video callbacks directly or read its
    /// rewardedStatus.
    /// </summary>
    AdmostStart ads;

    // ---- scene helpers ----

    /// <summary>The map scene's objects (then the given scene's name), the ad object and the reward presenter, started by one frame.</summary>
    void StartScene(string scene = "map")
    {
        // The reset comes first, so objects, prefs, the clock and the recorders of the earlier
        // test are gone before the map is rebuilt.
        TestHost.Reset();
        canvas = MapScene.Build();
        UnityHost.SetScene(scene);
        // The clips get names so that played sounds can be told apart. The bomb test looks for the
        // click clip among the AudioSource's played clips.
        var sound = SoundBase.Instance;
        sound.click = new AudioClip { name = "click" };
        sound.hit = new AudioClip { name = "hit" };
        sound.aplauds = new AudioClip { name = "aplauds" };
        sound.swish = new[] { new AudioClip { name = "swish0" }, new AudioClip { name = "swish1" } };
        // The ad object is made before the frame below. UnityHost.Frame calls Start only on
        // awoken, active, not yet started behaviours, and that Start is what begins the SDK
        // (StartCount 1).
        ads = new GameObject("AdmostStart", typeof(AdmostStart)).GetComponent<AdmostStart>();
        new GameObject("InOutManager", typeof(InOutManager));
        // This single frame runs Start, then Update, for every script built above, in that order.
        UnityHost.Frame();
    }

    /// <summary>The object at "A/B/.." under parent, made where missing.</summary>
    static GameObject Node(GameObject parent, string path, params Type[] components)
    {
        // Paths are made one level at a time, and existing levels are reused. Two calls with
        // "Gems/GemsEnd" and "Gems/Image" therefore share one "Gems" object.
        return TestHost.Make(parent, path, components);
    }

    /// <summary>What the game's screens do: ask for the video, then write the reward id. The SDK answers on the next frame.</summary>
    static void Watch(int id)
    {
        // The request comes before the id is written, and the frame comes after. The answer,
        // delivered by UnityHost.Frame, then finds the id in PlayerPrefs, the same order the
        // game's screens use.
        AMRSDK.showRewardedVideo();
        PlayerPrefs.SetInt("RewardedVideoAwards", id);
        UnityHost.Frame();
    }

    static FacebookAppEvent LastEvent(string name, string key, string value)
    {
        // Last throws InvalidOperationException when no event matches, so a missing event fails
        // the test rather than returning null.
        return FacebookHost.AppEvents.Last(e => e.Name == name && (string)e.Parameters[key] == value);
    }

    /// <summary>
    /// The parameter is unboxed to int, so it throws if it was stored as any other type.
    /// </summary>
    static int Param(FacebookAppEvent e, string key) { return (int)e.Parameters[key]; }

    /// <summary>Canvas/DailyRewardsPopup with its wheel (3 gems or 2 fire balls) and the video's closed loading overlay.</summary>
    DailyRewardsInterface BuildWheel()
    {
        // The wheel's two prizes are 3 "Gems" at index 0 and 2 "FireBallBoost" at index 1. The
        // spin test expects angle 0 for the first and -180 for the second.
        var popup = Node(canvas, "DailyRewardsPopup");
        var wheel = popup.AddComponent<DailyRewardsInterface>();
        wheel.ReturnAdsButton = Node(popup, "ReturnAdsButton");
        wheel.wheel = Node(popup, "Wheel").transform;
        wheel.prizeKeys = new[] { "Gems", "FireBallBoost" };
        wheel.prizeCounts = new[] { 3, 2 };
        // The overlay starts closed so that the tests can see RewardedShow open it and the video's
        // answer close it again.
        Node(popup, "Loading").SetActive(false);
        return wheel;
    }

    /// <summary>-Meshes with the ball holder (RewardedBoost) as its first child, the game's state objects and the bomb prefabs.</summary>
    RewardedBoost BuildBoard()
    {
        // GamePlay, the init script and mainscript exist before the board, so RewardedBoost can
        // read the game state and mode from them.
        new GameObject("GamePlay", typeof(GamePlay));
        TestHost.GameInitScript(canvas);
        new GameObject("mainscript", typeof(mainscript));
        // This is the offer button that RewardedShow must hide; the bomb test reads it back by the
        // same path.
        Node(canvas, "PreTutorial/Dynamite/RewardVideo");
        // The holder is "-Meshes/Balls". Every ball from Ball is made as its child.
        var holder = Node(new GameObject("-Meshes"), "Balls", typeof(RewardedBoost));
        var boost = holder.GetComponent<RewardedBoost>();
        // An empty list, not null: no board in these tests has a giant-ball entry here.
        boost.giantBall = new List<GameObject>();
        // The prefab templates sit under an inactive root. UnityHost.Frame only gathers behaviours
        // whose object is activeInHierarchy, so the templates never get Start or Update
        // themselves.
        var prefabs = new GameObject("PrefabAssets");
        prefabs.SetActive(false);
        var tutorial = Node(prefabs, "BombBoostTutorial");
        Node(tutorial, "Image", typeof(Animator));
        // Registered under the paths the booster loads. Resources.Load returns the template, and
        // instances get "(Clone)" names.
        UnityHost.RegisterAsset("Prefabs/BombBoostTutorial", tutorial);
        UnityHost.RegisterAsset("Prefabs/Bomb", Node(prefabs, "Bomb"));
        return boost;
    }

    static GameObject Ball(RewardedBoost holder, string name, string tag, float x, float y)
    {
        // Each ball gets a SpriteRenderer and a CircleCollider2D under the holder. Its x,y
        // position is what the bomb's placement rules look at.
        var ball = Node(holder.gameObject, name, typeof(SpriteRenderer), typeof(CircleCollider2D));
        ball.transform.position = new Vector3(x, y, 0);
        ball.tag = tag;
        // A sprite is set so that the bomb test can see it cleared (null) once the bomb lands.
        ball.GetComponent<SpriteRenderer>().sprite = new Sprite();
        return ball;
    }

    // ---- AdmostStart ----

    [Fact]
    public void StartStartsTheSdkLoadsBothAdsAndAnInterstitialShowIsLoggedToEveryTracker()
    {
        StartScene();
        // These prefs are written after the start frame, so the interstitial shown below reads
        // them. Level 12 comes back as Level_Index 12, and adShowFunc goes from 3 to 0.
        PlayerPrefs.SetInt("lastOpenedLevel", 12);
        PlayerPrefs.SetInt("adShowFunc", 3);

        Assert.Same(ads, AdmostStart.Instance);
        Assert.Equal(1, AmrHost.StartCount);
        Assert.Equal("ADMOST_ANDROID_APP_ID", AmrHost.LastConfig.ApplicationIdAndroid);
        Assert.Equal("ADMOST_IOS_REWARDED_ZONE_ID", AmrHost.LastConfig.RewardedVideoIdIOS);
        Assert.Equal(new[] { "ADMOST_ANDROID_INTERSTITIAL_ZONE_ID", "ADMOST_ANDROID_REWARDED_ZONE_ID" }, AmrHost.TestSuiteZoneIds);
        Assert.True(AMRSDK.isRewardedVideoReady());

        Assert.True(AmrHost.ShowInterstitial());

        Assert.Equal(0, PlayerPrefs.GetInt("adShowFunc"));
        var af = AttributionHost.AppsFlyerEvents.Single();
        Assert.Equal("ads show", af.Name);
        Assert.Equal("0", af.Values[AFInAppEvents.REVENUE]);
        Assert.Equal(new[] { "ADJUST_INTERSTITIAL_EVENT_TOKEN" }, AttributionHost.AdjustEventTokens);
        var ads_ = LastEvent("ADS", "Label", "AdsShow");
        Assert.Equal(12, Param(ads_, "Level_Index"));
        Assert.Equal(0, Param(ads_, "Game_Index"));
        Assert.Equal(1, AnalyticsHost.Events.Count(e => e.Name == "ads"));
        // The dismiss loads the next interstitial.
        Assert.Equal(2, AmrHost.InterstitialLoadCount);
        Assert.True(AmrHost.InterstitialReady);
    }

    [Fact]
    public void GdprConditionRestartsTheSdkWithSubjectAndConsentSet()
    {
        StartScene();
        Assert.Null(AmrHost.LastUserConsent);

        // A second start of the SDK: StartCount goes from 1 to 2, both GDPR flags are "1", and the
        // start config stays the same.
        ads.GdprCondition();

        Assert.Equal(2, AmrHost.StartCount);
        Assert.Equal("1", AmrHost.LastSubjectToGDPR);
        Assert.Equal("1", AmrHost.LastUserConsent);
        Assert.Equal("ADMOST_ANDROID_APP_ID", AmrHost.LastConfig.ApplicationIdAndroid);
    }

    [Fact]
    public void PauseAndResumeReachTheSdkOnlyOnceItIsStartedAndQuitDestroysIt()
    {
        TestHost.Reset();
        MapScene.Build();
        new GameObject("AdmostStart", typeof(AdmostStart));

        // Before any frame, AdmostStart has not awoken into Start yet, and no lifecycle call is
        // made.
        UnityHost.Pause(true);
        Assert.Empty(AmrHost.LifecycleCalls);

        UnityHost.Frame();
        UnityHost.Pause(true);
        UnityHost.Pause(false);
        // Pausing gives onPause and onStop; resuming gives onStart and onResume. Quit sends
        // OnApplicationQuit, and then UnityHost saves PlayerPrefs.
        UnityHost.Quit();

        Assert.Equal(new[] { "onPause", "onStop", "onStart", "onResume", "onDestroy" }, AmrHost.LifecycleCalls);
    }

    // ---- the rewarded-video reward ----

    [Fact]
    public void ShopVideoButtonGrantsAGemWhenTheVideoEnds()
    {
        StartScene();
        var shop = Node(canvas, "GemsShop");
        // The shop stays inactive while its fields are filled and becomes active only once they
        // are all set.
        shop.SetActive(false);
        var conditions = shop.AddComponent<ShopConditions>();
        conditions.Shops = new[] { Node(shop, "Shop0") };
        conditions.Banners = new[] { Node(shop, "Banner0") };
        conditions.LifesUnlimited = canvas.transform.Find("LifesUnlimited").gameObject;
        conditions.LifesTimer = canvas.transform.Find("Lifes").gameObject;
        conditions.LifesGemsShop = Node(shop, "LifesGemsShop");
        conditions.LifesGemsShopUnlimited = Node(shop, "LifesGemsShopUnlimited");
        conditions.RestoreButton = Node(shop, "Restore");
        var button = Node(shop, "Image/RewardedAds");
        shop.SetActive(true);
        Assert.True(button.activeSelf);

        // The call hides the button and writes id 2, but grants nothing yet: gems stay at the
        // starting 5 until the SDK's answer on the next frame.
        conditions.ShowRewarded();
        Assert.False(button.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("RewardedVideoAwards"));
        Assert.Equal(5, InitScript.Gems);

        // The answer grants one gem (5 to 6), saves it, and clears the id to 0.
        UnityHost.Frame();

        Assert.Empty(UnityHost.Exceptions);
        Assert.Equal(6, InitScript.Gems);
        Assert.Equal(6, PlayerPrefs.GetInt("Gems"));
        Assert.Equal(0, PlayerPrefs.GetInt("RewardedVideoAwards"));
        Assert.Equal("RewardedVideoShop", (string)FacebookHost.AppEvents.Last(e => e.Name == "SOURCE").Parameters["Label"]);
        Assert.Equal("rewarded show", AttributionHost.AppsFlyerEvents.Last().Name);
        Assert.Equal("ADJUST_REWARDED_EVENT_TOKEN", AttributionHost.AdjustEventTokens.Last());
        Assert.Equal(1, AnalyticsHost.Events.Count(e => e.Name == "ads"));
        // A new video is loaded after the dismiss.
        Assert.True(AMRSDK.isRewardedVideoReady());
    }

    [Fact]
    public void RewardComesOnlyFromCompleteThenDismissAndOnlyOnce()
    {
        StartScene();
        PlayerPrefs.SetInt("RewardedVideoAwards", 2);

        // Closed before the end: show then dismiss, no complete.
        ads.OnVideoShow();
        ads.OnVideoDismiss();
        Assert.Equal(5, InitScript.Gems);

        ads.OnVideoShow();
        // Complete alone grants nothing. The gem comes with the dismiss that follows (5 to 6), and
        // the state ends as Dismiss.
        ads.OnVideoComplete();
        Assert.Equal(5, InitScript.Gems);
        ads.OnVideoDismiss();
        Assert.Equal(6, InitScript.Gems);
        Assert.Equal(AdmostStart.RewardedState.Dismiss, ads.rewardedStatus);

        // A second dismiss grants nothing more.
        ads.OnVideoDismiss();
        Assert.Equal(6, InitScript.Gems);
        Assert.Equal(1, FacebookHost.AppEvents.Count(e => e.Name == "ADS" && (string)e.Parameters["Label"] == "RewardedComplete"));
    }

    [Fact]
    public void FailedVideoClearsTheIdClosesTheWheelOverlayAndALaterDismissGrantsNothing()
    {
        StartScene();
        var wheel = BuildWheel();
        AmrHost.FailNextRewarded();

        wheel.RewardedShow();
        Assert.True(wheel.transform.Find("Loading").gameObject.activeSelf);
        // On the failure the state becomes Fail, the id is cleared to 0 and the overlay is closed.
        // The direct dismiss afterwards has no id left to reward.
        UnityHost.Frame();

        Assert.Equal(AdmostStart.RewardedState.Fail, ads.rewardedStatus);
        Assert.Equal(0, PlayerPrefs.GetInt("RewardedVideoAwards"));
        Assert.False(wheel.transform.Find("Loading").gameObject.activeSelf);

        ads.OnVideoDismiss();

        Assert.Equal(5, InitScript.Gems);
        Assert.Equal(0, PlayerPrefs.GetInt("FireBallBoost"));
        // The wheel's video button is still shown, since no video reward was given.
        Assert.True(wheel.ReturnAdsButton.activeSelf);
    }

    /// <summary>
    /// A last level of 999 leads to "map" and 1000 to "map2". At 3000 the test expects no scene
    /// load, yet the loading overlay and openMenuPlay still change.
    /// </summary>
    [Theory]
    [InlineData(999, "map")]
    [InlineData(1000, "map2")]
    [InlineData(3000, null)]
    public void QuitVideoAddsAGemThenGoesToTheMapOfTheLastLevel(int lastOpenedLevel, string scene)
    {
        // Started in the "game" scene; id 1 is the quit video.
        StartScene("game");
        PlayerPrefs.SetInt("lastOpenedLevel", lastOpenedLevel);

        Watch(1);

        Assert.Equal(6, InitScript.Gems);
        Assert.Equal(6, PlayerPrefs.GetInt("Gems"));
        Assert.Equal("RewardedVideoAppQuit", (string)FacebookHost.AppEvents.Last(e => e.Name == "SOURCE").Parameters["Label"]);
        Assert.Empty(SceneManager.Loaded);

        // With frames of 0.1 s, Advance stops once the clock passes 1.5 s minus half a frame. That
        // is 15 frames, enough for the delayed move to the map.
        UnityHost.Advance(1.5f);

        Assert.True(canvas.transform.Find("Loading").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("openMenuPlay"));
        if (scene == null) Assert.Empty(SceneManager.Loaded);
        else Assert.Equal(new[] { scene }, SceneManager.Loaded);
    }

    /// <summary>
    /// With RewadLevels 5 the events use game index 3, OpenLevel_reward 7 for SOURCE and
    /// lastOpenedLevel_rewarded 4 for ADS. With 0 they use game index 0, OpenLevel 12 and
    /// lastOpenedLevel 20.
    /// </summary>
    [Theory]
    [InlineData(5, 3, 7, 4)]
    [InlineData(0, 0, 12, 20)]
    public void RewardLevelsLogTheGameIndexAndTheirOwnLevelKeys(int rewadLevels, int gameIndex, int sourceLevel, int adsLevel)
    {
        StartScene("game");
        PlayerPrefs.SetInt("RewadLevels", rewadLevels);
        PlayerPrefs.SetInt("RG_number", 5);
        PlayerPrefs.SetInt("OpenLevel_reward", 7);
        PlayerPrefs.SetInt("lastOpenedLevel_rewarded", 4);
        PlayerPrefs.SetInt("OpenLevel", 12);
        PlayerPrefs.SetInt("lastOpenedLevel", 20);

        Watch(5);
        // An interstitial right after the reward checks that AdsShow takes the same game and level
        // numbers as RewardedComplete.
        AmrHost.ShowInterstitial();

        Assert.Equal(6, InitScript.Gems);
        var source = LastEvent("SOURCE", "Label", "RewardedVideoPlayOn");
        Assert.Equal("Reward_Stars", source.Parameters["Action"]);
        Assert.Equal(gameIndex, Param(source, "Game_Index"));
        Assert.Equal(sourceLevel, Param(source, "Level_Index"));
        var complete = LastEvent("ADS", "Label", "RewardedComplete");
        Assert.Equal(gameIndex, Param(complete, "Game_Index"));
        Assert.Equal(adsLevel, Param(complete, "Level_Index"));
        var interstitial = LastEvent("ADS", "Label", "AdsShow");
        Assert.Equal(gameIndex, Param(interstitial, "Game_Index"));
        Assert.Equal(adsLevel, Param(interstitial, "Level_Index"));
        // The rewarded show is logged with the plain level keys on every level.
        var shown = LastEvent("ADS", "Label", "RewardedShow");
        Assert.Equal(0, Param(shown, "Game_Index"));
        Assert.Equal(20, Param(shown, "Level_Index"));
    }

    [Fact]
    public void LevelCompleteVideoAddsTheStarAsAGemOnTheGemsLabel()
    {
        StartScene("game");
        TestHost.GameInitScript(canvas);
        // The level ends with 2 stars. The gems label reads "7" before the video and "8" after it.
        new GameObject("mainscript", typeof(mainscript)).GetComponent<mainscript>().stars = 2;
        var menu = Node(canvas, "MenuComplete");
        menu.SetActive(false);
        menu.AddComponent<RewardManager>();
        var tuto = menu.AddComponent<menucomptuto>();
        tuto.rewardedVideo = Node(menu, "RewardVideo");
        tuto.UnlimitedTimer = Node(menu, "LifesUnlimited/Timer", typeof(Text)).GetComponent<Text>();
        Node(menu, "Leadboardoffline");
        Node(menu, "Lifes");
        var gems = Node(menu, "Gems/GemsEnd", typeof(Text)).GetComponent<Text>();
        var star = Node(menu, "Gems/Image", typeof(Animation)).GetComponent<Animation>();
        Node(menu, "Image/Scores", typeof(Text));
        // The next button and stars begin hidden, as the complete menu expects before its own
        // timers run.
        foreach (var name in new[] { "Image/Next", "Image/Star1", "Image/Star2" }) Node(menu, name).SetActive(false);
        menu.SetActive(true);
        // 30 frames of 0.1 s let the menu's timed display finish before the video.
        UnityHost.Advance(3f);
        Assert.Equal("7", gems.text);
        // Clears the earlier animation so that the final check sees only the play started by the
        // reward.
        star.playing = null;

        tuto.RewardedObjectControl();
        tuto.RewardedShow();
        Assert.False(tuto.rewardedVideo.activeSelf);
        UnityHost.Frame();

        Assert.Empty(UnityHost.Exceptions);
        Assert.True(menu.GetComponent<RewardManager>().rewardedEvent);
        Assert.Equal(8, InitScript.Gems);
        Assert.Equal(8, PlayerPrefs.GetInt("Gems"));
        Assert.Equal("8", gems.text);
        Assert.Equal("star_animation", star.playing);
    }

    [Fact]
    public void ChestVideoGrantsTheShownClaimTwice()
    {
        StartScene();
        var screen = Node(canvas, "Claimscreen");
        var gift = screen.AddComponent<ChestGift>();
        var lives = Node(screen, "Lives");
        // The lives claim shows "6 hrs". Granted twice, UnlimitedLifeTime becomes 12 and
        // LifesUnlimited 1.
        Node(lives, "etiket/Text", typeof(Text)).GetComponent<Text>().text = "6 hrs";
        var colour = Node(screen, "ColorBallBoost");
        // The colour-ball claim shows "+2". Granted twice, ColorBallBoost becomes 4, while
        // FireBallBoost, not shown, stays at 0.
        Node(colour, "Text", typeof(Text)).GetComponent<Text>().text = "+2";
        gift.reward1 = new[] { Node(screen, "FireBallBoost"), lives };
        gift.reward2 = new[] { colour };
        gift.buttons = new[] { Node(screen, "Claim") };
        gift.icons = new[] { Node(screen, "Icon") };
        gift.OpenChestGift(3, 1, 0, 1, 1);

        gift.RewardedShow();
        // 10 frames of 0.1 s cover the video's answer and the screen closing.
        UnityHost.Advance(1f);

        Assert.Empty(UnityHost.Exceptions);
        Assert.Equal(4, PlayerPrefs.GetInt("ColorBallBoost"));
        Assert.Equal(0, PlayerPrefs.GetInt("FireBallBoost"));
        Assert.Equal(1, InitScript.Instance.LifesUnlimited);
        Assert.Equal(12, PlayerPrefs.GetInt("UnlimitedLifeTime"));
        Assert.False(screen.activeSelf);
    }

    [Fact]
    public void WheelVideoClosesTheOverlayAndTheButtonAndSpinsToOnePrize()
    {
        StartScene();
        var wheel = BuildWheel();

        wheel.RewardedShow();
        UnityHost.Frame();

        Assert.Empty(UnityHost.Exceptions);
        Assert.False(wheel.transform.Find("Loading").gameObject.activeSelf);
        Assert.False(wheel.ReturnAdsButton.activeSelf);
        // Exactly one prize is given: either 3 gems (5 to 8) or 2 fire balls. The XOR fails if
        // both or neither were given.
        bool gems = InitScript.Gems == 8;
        Assert.True(gems ^ PlayerPrefs.GetInt("FireBallBoost") == 2);
        Assert.Equal(gems ? 0f : -180f, wheel.wheel.localEulerAngles.z);
        // Only the free spin spends the day.
        Assert.Equal("", PlayerPrefs.GetString("DailyRewardsDate"));
    }

    // ---- the bomb booster ----

    [Fact]
    public void BombVideoTagsAPlainBallAndFliesTheBombOntoIt()
    {
        StartScene("game");
        var boost = BuildBoard();
        // The bomb is offered during the tutorial. The reward moves the state to GameTutorial and
        // closes PreTutorial.
        GamePlay.Instance.GameStatus = GameState.Tutorial;
        var ball = Ball(boost, "ball1", "blue", 0, 2);
        var offer = canvas.transform.Find("PreTutorial/Dynamite/RewardVideo").gameObject;

        boost.RewardedShow();
        Assert.False(offer.activeSelf);
        // Id 3 is written by RewardedShow itself, before the answer arrives on the next frame.
        Assert.Equal(3, PlayerPrefs.GetInt("RewardedVideoAwards"));
        UnityHost.Frame();

        Assert.Empty(UnityHost.Exceptions);
        Assert.Equal("Bomb", ball.tag);
        Assert.False(canvas.transform.Find("PreTutorial").gameObject.activeSelf);
        Assert.Equal(GameState.GameTutorial, GamePlay.Instance.GameStatus);
        var source = LastEvent("SOURCE", "Label", "RewardedVideoGameplay");
        Assert.Equal("Booster_Bomb", source.Parameters["Action"]);
        Assert.Equal(0, Param(source, "Value"));
        Assert.NotNull(canvas.transform.Find("BombBoostTutorial(Clone)"));

        // 20 frames of 0.1 s let the bomb fly onto the ball and the tutorial prefab be removed.
        UnityHost.Advance(2f);

        Assert.Empty(UnityHost.Exceptions);
        Assert.NotNull(ball.transform.Find("Bomb(Clone)"));
        Assert.Null(ball.GetComponent<SpriteRenderer>().sprite);
        Assert.Null(canvas.transform.Find("BombBoostTutorial(Clone)"));
        Assert.Contains(SoundBase.Instance.click, SoundBase.Instance.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void BombNeverLandsOnASpecialPieceOrAboveTheFirstLowBall()
    {
        StartScene("game");
        var boost = BuildBoard();
        // The "high" ball at y 6 lies above the low row at y 1 and 2, so it must never get the
        // bomb.
        var high = Ball(boost, "high", "red", 0, 6);
        var special = SpecialTags.Select((tag, i) => Ball(boost, "s" + i, tag, i, 1)).ToList();
        var plain = Ball(boost, "plain", "red", 3, 2);
        // A Cage at the same height as the plain ball leaves the plain ball as the only possible
        // target.
        special.Add(Ball(boost, "last", "Cage", 4, 2));

        // Ten rounds, resetting the plain tag each time, so that a random choice landing on a
        // wrong ball would show up.
        for (int round = 0; round < 10; round++)
        {
            plain.tag = "red";
            boost.randomInterval();
            Assert.Equal("Bomb", plain.tag);
            Assert.Equal("red", high.tag);
            Assert.Equal(SpecialTags.Concat(new[] { "Cage" }), special.Select(b => b.tag));
        }
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void WithNoLowBallOrNoPlainOneTheBombIsNotPlacedAndNothingThrows()
    {
        StartScene("game");
        var boost = BuildBoard();
        // Three boards in turn: empty, only a high ball, then a high ball and a cage. None has a
        // plain low ball, so nothing is tagged and no tutorial clone appears.
        boost.randomInterval();
        var high = Ball(boost, "high", "red", 0, 6);
        boost.randomInterval();
        var cage = Ball(boost, "cage", "Cage", 1, 1);
        boost.randomInterval();
        Assert.Equal("red", high.tag);
        Assert.Equal("Cage", cage.tag);
        Assert.Null(canvas.transform.Find("BombBoostTutorial(Clone)"));
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void OnGiantBallLevelsTheBombAvoidsBallsNextToTheGiantBall()
    {
        StartScene("game");
        var boost = BuildBoard();
        // LevelData.mode is static and outlives this test, so the finally puts it back to Vertical
        // even when an assert fails.
        LevelData.mode = ModeGame.GiantBall;
        mainscript.Instance.TotalTargets = 1;
        try
        {
            var giant = Ball(boost, "giant", "GiantBall", 0, 0);
            // "near" is 0.8 from the giant ball and "far" is 3 away. Only the far ball may become
            // the bomb.
            var near = Ball(boost, "near", "red", 0.8f, 0);
            var far = Ball(boost, "far", "red", 3f, 0);

            for (int round = 0; round < 10; round++)
            {
                near.tag = far.tag = "red";
                boost.randomInterval();
                Assert.Equal("Bomb", far.tag);
                Assert.Equal("red", near.tag);
                Assert.Equal("GiantBall", giant.tag);
            }
            Assert.Empty(UnityHost.Exceptions);
        }
        finally
        {
            LevelData.mode = ModeGame.Vertical;
        }
    }
}

/*
 * Drives the map and game scenes' menu scripts without a display and checks which panels end up
 * active, which PlayerPrefs keys change and which scene becomes active. Each test first rebuilds a
 * scene with Map, which uses MapScene.Build for the full map, or with Bare, which gives only
 * SoundBase and an empty Canvas. It then hangs the objects the scripts look up by name or path
 * under that scene. Tests write the prefs and make the objects a script reads before the first
 * UnityHost.Frame, then advance frames or simulated seconds so start, update and timed steps run
 * before the asserts.
 */
using System;
using Facebook.Unity;
using InitScriptName;
using Lean;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Level select, back key, map screen, chests, newBoost, RewardManager's menus,
// settings overlays and the small label and panel scripts.
public class MapTests
{
    // The map scene as MapScene builds it (with InitScript). The host drops a test's objects without
    // OnDisable, so level-click handlers of earlier scenes are cleared, as a new process has none.
    static GameObject Map(int lastOpenedLevel = 0)
    {
        // The reset comes first so every pref and object below is made after it and nothing this
        // test sets is lost to it.
        Fresh("map");
        // Written before Build so the map scripts find it when they start; Map(12) in the
        // level-click test is what lets a click on level 12 open MenuPlay.
        Set("lastOpenedLevel", lastOpenedLevel);
        var canvas = MapScene.Build();
        // Two empty clips fill the swish slots once Build has produced SoundBase.Instance; Bare
        // does the same right after making SoundBase itself.
        SoundBase.Instance.swish = new AudioClip[2];
        return canvas;
    }

    // A scene with SoundBase and an empty Canvas only.
    static GameObject Bare(string scene)
    {
        Fresh(scene);
        // This AudioSource is the one later tests read back, both for its volume and for its list
        // of played clips.
        new GameObject("SoundBase", typeof(AudioSource), typeof(SoundBase));
        SoundBase.Instance.swish = new AudioClip[2];
        // The Canvas has no components; tests hang panels under it by path and read them back with
        // On and Label.
        return new GameObject("Canvas");
    }

    static void Fresh(string scene)
    {
        TestHost.Reset(null, scene);
        // A LevelUnlockManager left by an earlier test would otherwise stay reachable through the
        // static field; tests that need one make a new one after the reset.
        LevelUnlockManager.instance = null;
    }

    static GameObject At(GameObject root, string path, params Type[] components)
    {
        // Creates the object at path under root through TestHost.Make with the listed components;
        // every helper below builds on it.
        return TestHost.Make(root, path, components);
    }

    /// <summary>
    /// Returns the component itself, cast from GetComponent(Type), so newBoost's Image and Text
    /// fields can be wired in one line each.
    /// </summary>
    static T Add<T>(GameObject root, string path) where T : Component { return (T)At(root, path, typeof(T)).GetComponent(typeof(T)); }

    static GameObject Off(GameObject root, string path)
    {
        // Deactivated right after creation, so a panel a script must open starts closed and an
        // assertion of true shows that the script turned it on.
        var go = At(root, path);
        go.SetActive(false);
        return go;
    }

    static GameObject Popup(GameObject canvas, string name)
    {
        // The "UI" tag marks an open popup: while one is present, level clicks and chest taps do
        // nothing and the back key closes it.
        var go = At(canvas, name);
        go.tag = "UI";
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Reads activeSelf, so a child counts as on even under an inactive parent; Transform.Find
    /// returns null on a wrong path, and reading gameObject from it then throws
    /// NullReferenceException.
    /// </summary>
    static bool On(GameObject root, string path) { return root.transform.Find(path).gameObject.activeSelf; }

    static string Label(GameObject root, string path) { return root.transform.Find(path).GetComponent<Text>().text; }

    static void Back()
    {
        // The key press needs one frame so the Update that checks Escape sees it; scene changes
        // and panel toggles are asserted right after that frame.
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Frame();
    }

    static void Set(string key, int value) { PlayerPrefs.SetInt(key, value); }

    static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    /// <summary>
    /// Formats the date the given number of days from now as yyyy-MM-dd, so negative values give
    /// unlock dates already passed and positive ones dates still ahead: Day(-1) is yesterday.
    /// </summary>
    static string Day(int days) { return DateTime.Now.AddDays(days).ToString("yyyy-MM-dd"); }

    // ---- level select ----

    [Theory]
    [InlineData(false)]
    [InlineData(true)]  // a reached level, logged in: OnMenuPlay has no listener
    public void LevelClickOnTheMapOpensMenuPlayAndStoresOpenLevel(bool loggedIn)
    {
        // Level 12 is the last opened level here, so clicking it is a reachable click that is
        // expected to open MenuPlay.
        var canvas = Map(12);
        // A nonzero RewadLevels before the click shows that a click on the plain map zeroes it, as
        // the last assert checks.
        Set("RewadLevels", 3);
        if (loggedIn) FacebookHost.LogIn("fb1", "Player");
        UnityHost.Frame();
        LevelsMap.OnLevelSelected(12);
        // Checked first so an exception collected by UnityHost on the logged-in path fails the
        // test even if the panel did open.
        Assert.Empty(UnityHost.Exceptions);
        Assert.True(On(canvas, "MenuPlay"));
        Assert.Equal(12, Pref("OpenLevel"));
        Assert.Equal(0, Pref("RewadLevels"));
    }

    [Fact]
    public void LevelClickOnTheRewardMapStoresOpenLevelRewardAndKeepsOpenLevel()
    {
        var canvas = Map();
        Set("OpenLevel", 30);
        // RewadLevels 5 puts the map in its reward mode: the click on level 3 stores 3 in
        // OpenLevel_reward, and the plain OpenLevel keeps its 30.
        Set("RewadLevels", 5);
        UnityHost.Frame();
        LevelsMap.OnLevelSelected(3);
        Assert.True(On(canvas, "MenuPlay"));
        Assert.Equal(3, Pref("OpenLevel_reward"));
        Assert.Equal(30, Pref("OpenLevel"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(5)]
    public void LevelClickWhileAUiPopupIsOpenDoesNothing(int rewadLevels)
    {
        var canvas = Map();
        Set("RewadLevels", rewadLevels);
        // An open UI-tagged popup blocks the click in both modes: neither OpenLevel nor
        // OpenLevel_reward is written, and MenuPlay stays closed.
        Popup(canvas, "LiveShop");
        UnityHost.Frame();
        LevelsMap.OnLevelSelected(12);
        Assert.False(On(canvas, "MenuPlay"));
        Assert.Equal(0, Pref("OpenLevel"));
        Assert.Equal(0, Pref("OpenLevel_reward"));
    }

    // ---- back key ----

    [Fact]
    public void BackKeyWithNoPopupShowsLoadingAndGoesToTheMenuScene()
    {
        var canvas = Map();
        UnityHost.Frame();
        // With no UI-tagged popup the back key shows Loading, and the menu scene is already active
        // right after the key's frame.
        Back();
        Assert.True(On(canvas, "Loading"));
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackKeyClosesTheSettingsThroughMenuSettingsClose()
    {
        var canvas = Map();
        var settings = Popup(canvas, "MenuSettings");
        // The settings popup carries MenuSettings, so Escape closes it through that script, the
        // map scene stays, and no exception may come from that path.
        settings.AddComponent<MenuSettings>();
        UnityHost.Frame();
        Back();
        Assert.False(settings.activeSelf);
        Assert.Equal("map", SceneManager.GetActiveScene().name);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Theory]
    [InlineData("LiveReward", "LiveShop", 0)]
    [InlineData("DailyRewardsPopup", "MenuPlay", 1)]
    public void BackKeyOnAPopupClosesItAndReopensThePanelBehind(string popup, string reopened, int firstDailyReward)
    {
        var canvas = Map();
        var go = Popup(canvas, popup);
        UnityHost.Frame();
        // The two cases trace the back key per popup: LiveReward closes and LiveShop opens with
        // FirstDailyReward left at 0; DailyRewardsPopup closes, MenuPlay opens and
        // FirstDailyReward becomes 1.
        Back();
        Assert.False(go.activeSelf);
        Assert.True(On(canvas, reopened));
        Assert.Equal(firstDailyReward, Pref("FirstDailyReward"));
    }

    [Fact]
    public void RewardManagerBackKeyClosesTheGemShopBeforeThePopupBehindIt()
    {
        var canvas = Bare("map");
        var popup = Popup(canvas, "LiveShop");
        var gems = Popup(canvas, "GemsShop");
        // BoostShopSingle exists but is closed, so only LiveShop and GemsShop are open UI popups
        // when the RewardManager on Buttons handles the key.
        Off(canvas, "BoostShopSingle");
        new GameObject("Buttons", typeof(RewardManager));
        UnityHost.Frame();
        // The first Escape must close only the gem shop, leaving LiveShop open; the second Escape
        // then closes LiveShop.
        Back();
        Assert.False(gems.activeSelf);
        Assert.True(popup.activeSelf);
        Back();
        Assert.False(popup.activeSelf);
    }

    // ---- map screen ----

    static GameObject MapCanvas(int level, int rgNumber)
    {
        // Builds a bare map with lastOpenedLevel and RG_number saved and RewardGameWarning set to
        // 1, so a test can see it cleared, plus every panel the map screen toggles, made and
        // closed.
        var canvas = Bare("map");
        Set("lastOpenedLevel", level);
        Set("RG_number", rgNumber);
        Set("RewardGameWarning", 1);
        foreach (var p in new[] { "CrossPromoButton", "DailyRewardsMap", "DailyRewardsPopup", "RewardGame/RewardGame/time/Timer", "RewardGameTutorial", "CampaignButton" })
        {
            // Creating the full path and then closing its first segment keeps deeper children
            // active under a closed root: "RewardGame/RewardGame/time/Timer" leaves the Timer
            // active and closes RewardGame.
            At(canvas, p);
            Off(canvas, p.Split('/')[0]);
        }
        // DailyRewards and mapCanvasManager are added after the panels exist; the campaign button
        // is handed to the manager directly rather than found by name.
        new GameObject("DailyRewards", typeof(DailyRewards));
        new GameObject("MapCanvasManager").AddComponent<mapCanvasManager>().CampaignButton = canvas.transform.Find("CampaignButton").gameObject;
        return canvas;
    }

    [Fact]
    public void MapAtAMilestoneUnlocksTheRewardGameAndShowsItsButtons()
    {
        // Level 250 with RG_number 4 is the milestone case. RG_number steps to 5, the warning flag
        // drops to 0, and the reward game, cross promo and daily rewards panels open. The campaign
        // button stays hidden, since 250 lies outside its windows.
        var canvas = MapCanvas(250, 4);
        UnityHost.Frame();
        Assert.Equal(5, Pref("RG_number"));
        Assert.Equal(0, Pref("RewardGameWarning"));
        Assert.True(On(canvas, "RewardGame"));
        Assert.True(On(canvas, "CrossPromoButton"));
        Assert.True(On(canvas, "DailyRewardsMap"));
        Assert.True(On(canvas, "DailyRewardsPopup"));
        Assert.False(On(canvas, "CampaignButton"));
    }

    [Theory]
    [InlineData(4, 5)]
    [InlineData(5, 5)]
    [InlineData(6, 6)]
    public void RewardGameNumberStepsOnlyOnceAtItsMilestone(int before, int after)
    {
        // Two frames run so a second pass could show a repeated step. 4 becomes 5 once, while 5
        // and 6 stay put and keep the warning at 1. RewardGame shows for an odd result, 5, but not
        // for 6.
        var canvas = MapCanvas(250, before);
        UnityHost.Frames(2);
        Assert.Equal(after, Pref("RG_number"));
        Assert.Equal(before == 4 ? 0 : 1, Pref("RewardGameWarning"));
        Assert.Equal(after % 2 == 1, On(canvas, "RewardGame"));
    }

    [Theory]
    [InlineData(11, false)]
    [InlineData(12, true)]
    [InlineData(15, true)]
    [InlineData(16, false)]
    [InlineData(3210, true)]
    [InlineData(3220, true)]
    [InlineData(3221, false)]
    public void CampaignButtonShowsOnlyInsideItsLevelWindowsEndsIncluded(int level, bool shown)
    {
        // The data brackets two windows, 12 to 15 and 3210 to 3220: 11, 16 and 3221 fall outside
        // and hide the button, while the bounds themselves show it.
        var canvas = MapCanvas(level, 0);
        UnityHost.Frame();
        Assert.Equal(shown, On(canvas, "CampaignButton"));
    }

    [Theory]
    [InlineData(14, -1, true, false)]
    [InlineData(14, -25, true, true)]
    [InlineData(13, -25, false, false)]
    public void DailyRewardsOpenFromLevel14OnceADayHasPassedSinceTheLastSpin(int level, int hours, bool button, bool popup)
    {
        var canvas = MapCanvas(level, 0);
        // The last spin time is saved with DateTime.ToString in the current culture. One hour ago
        // at level 14 shows only the map button, 25 hours ago also opens the popup, and level 13
        // shows neither.
        PlayerPrefs.SetString("DailyRewardsDate", DateTime.Now.AddHours(hours).ToString());
        UnityHost.Frame();
        Assert.Equal(button, On(canvas, "DailyRewardsMap"));
        Assert.Equal(popup, On(canvas, "DailyRewardsPopup"));
    }

    // ---- chests ----

    static void GiftPanel(GameObject canvas, string name)
    {
        // Builds a ChestGift panel with four first-row slots and five second-row slots; only the
        // lives, fire, colour and five-balls slots get a Text child.
        var panel = At(canvas, name);
        var gift = panel.AddComponent<ChestGift>();
        gift.reward1 = new[] { At(panel, "Gift1/R0"), At(panel, "Gift1/Lives"), At(panel, "Gift1/FireBallBoost"), At(panel, "Gift1/ColorBallBoost") };
        At(gift.reward1[1], "etiket/Text", typeof(Text));
        At(gift.reward1[2], "Text", typeof(Text));
        At(gift.reward1[3], "Text", typeof(Text));
        gift.reward2 = new[] { At(panel, "Gift2/S0"), At(panel, "Gift2/S1"), At(panel, "Gift2/S2"), At(panel, "Gift2/S3"), At(panel, "Gift2/FiveBallsBoost") };
        // "+1" on the five-balls slot matches the single five-balls booster a plain claim grants
        // in the claim test; the video claim gives two.
        At(gift.reward2[4], "Text", typeof(Text)).GetComponent<Text>().text = "+1";
        gift.buttons = new[] { At(panel, "Claim"), At(panel, "Video") };
        gift.icons = new[] { At(panel, "Icon") };
        // Image/Label starts closed; the preview case checks its text after the tap.
        Off(panel, "Image/Label").AddComponent<Text>();
        // The panel stays closed until a tap opens it, so On after the tap shows which of the two
        // panels the chest chose.
        panel.SetActive(false);
    }

    static GameObject Chest(string name, int level, out GameObject canvas, string language = "English", string label = "6 hrs")
    {
        canvas = Map(level);
        GiftPanel(canvas, "ChestGift");
        GiftPanel(canvas, "Claimscreen");
        // Language and the translation of the "6 hrs" key are set before ChestMap wakes. The claim
        // test expects the granted hours to follow the number in the translated label, so the
        // Chinese label gives 2.
        PlayerPrefs.SetString("GameLanguage", language);
        LeanHost.SetTranslation("6 hrs", label);
        var chest = new GameObject(name, typeof(Animator));
        // The Animator starts disabled so that a tap opening the claim screen can be seen enabling
        // it.
        chest.GetComponent<Animator>().enabled = false;
        Off(chest, "ChestArrowOpen");
        // ChestMap is added after ChestArrowOpen exists, and one frame then runs before the test
        // taps.
        chest.AddComponent<ChestMap>();
        UnityHost.Frame();
        return chest;
    }

    [Theory]
    [InlineData("Chest1", 7, "To take your gift, complete level 9.")]
    [InlineData("Chest1", 8, null)]
    [InlineData("Chest5", 36, "To take your gift, complete level 38.")]
    [InlineData("Chest5", 37, null)]
    public void ChestTapOpensThePreviewBelowItsLevelAndTheClaimScreenFromIt(string name, int level, string preview)
    {
        // The chest name sets its level. Chest1 shows the preview at 7, asking for level 9, and
        // opens the claim screen at 8. Chest5 shows the preview at 36, asking for 38, and opens
        // the claim screen at 37.
        var chest = Chest(name, level, out var canvas);
        UnityHost.Tap(chest);
        Assert.Empty(UnityHost.Exceptions);
        Assert.Equal(preview != null, On(canvas, "ChestGift"));
        Assert.Equal(preview == null, On(canvas, "Claimscreen"));
        Assert.Equal(preview == null, chest.GetComponent<Animator>().enabled);
        Assert.Equal(preview == null, On(chest, "ChestArrowOpen"));
        // In the preview the Claim button must stay hidden; on the claim screen it is shown.
        if (preview != null)
        {
            Assert.Equal(preview, Label(canvas, "ChestGift/Image/Label"));
            Assert.False(On(canvas, "ChestGift/Claim"));
        }
        else
        {
            Assert.True(On(canvas, "Claimscreen/Claim"));
        }
    }

    [Fact]
    public void ChestTapWhileAUiPopupIsOpenOpensNothing()
    {
        var chest = Chest("Chest1", 8, out var canvas);
        // A UI-tagged popup opened after the chest's first frame still blocks the tap.
        Popup(canvas, "LiveShop");
        UnityHost.Tap(chest);
        Assert.False(On(canvas, "Claimscreen"));
        Assert.False(On(canvas, "ChestGift"));
    }

    [Theory]
    [InlineData(false, 6, 1, "English", "6 hrs")]
    [InlineData(true, 12, 2, "English", "6 hrs")]
    [InlineData(false, 2, 1, "Chinese", "2小时")]
    public void ChestClaimGrantsWhatTheShownSlotsSayAndTheVideoClaimTwice(bool video, int hours, int boosters, string language, string label)
    {
        var chest = Chest("Chest1", 8, out var canvas, language, label);
        UnityHost.Tap(chest);
        var gift = canvas.transform.Find("Claimscreen").GetComponent<ChestGift>();
        // The video claim is started as a coroutine and the plain claim is called directly;
        // Advance(1f) then runs a simulated second before the checks.
        if (video) gift.StartCoroutine(gift.DoubleClaim());
        else gift.Claim();
        UnityHost.Advance(1f);
        // Traced per case: plain English gives 6 hours and 1 five-balls booster, the video doubles
        // both to 12 and 2, and the Chinese label gives 2 hours. In each case the fire count stays
        // 0 and ChestClaimed1 becomes 1.
        Assert.Equal(1, InitScript.Instance.LifesUnlimited);
        Assert.Equal(hours, Pref("UnlimitedLifeTime"));
        Assert.Equal(boosters, Pref("FiveBallsBoost"));
        Assert.Equal(0, Pref("FireBallBoost"));
        Assert.Equal(1, Pref("ChestClaimed1"));
        Assert.False(On(canvas, "Claimscreen"));
        Assert.True(On(canvas, "LifesUnlimited"));
    }

    [Fact]
    public void Chest23ClaimGrantsTheTwoColorBallsItsSlotShows()
    {
        // At level 690 the tap on Chest23 opens the claim screen directly, and its claim grants 2
        // colour balls and 1 five-balls booster without an exception.
        var chest = Chest("Chest23", 690, out var canvas);
        UnityHost.Tap(chest);
        canvas.transform.Find("Claimscreen").GetComponent<ChestGift>().Claim();
        Assert.Empty(UnityHost.Exceptions);
        Assert.Equal(2, Pref("ColorBallBoost"));
        Assert.Equal(1, Pref("FiveBallsBoost"));
    }

    // ---- newBoost ----

    [Fact]
    public void NewBoostPanelInTheGameShowsTheLevel4BoosterAndOkOpensMenuComplete()
    {
        var canvas = Bare("game");
        // OpenLevel 4 selects the level 4 booster: the second icon, the text from titles[1] and
        // boostnames[0], and the Arrow4 pointer instead of Arrow14.
        Set("OpenLevel", 4);
        PlayerPrefs.SetString("GameLanguage", "English");
        var panel = At(canvas, "NewBoost");
        Off(panel, "Image/Arrow4");
        At(panel, "Image/Arrow14");
        Off(canvas, "MenuComplete");
        var nb = panel.AddComponent<newBoost>();
        // Three icons, two pictures, six titles and four names are supplied; with English saved,
        // the expected texts are titles[0], titles[1] and boostnames[0].
        nb.icons = new[] { new Sprite(), new Sprite(), new Sprite() };
        nb.images = new[] { new Sprite(), new Sprite() };
        nb.titles = new[] { "Congrats", "Aim far", "Swap balls", "Tebrikler", "Uzaga nisan", "Degistir" };
        nb.boostnames = new[] { "Aim", "Swap", "Nisan", "Degis" };
        nb.icon = Add<Image>(panel, "Icon");
        nb.image = Add<Image>(panel, "Picture");
        nb.description = Add<Text>(panel, "Description");
        nb.boostname = Add<Text>(panel, "Name");
        nb.congrats = Add<Text>(panel, "Congrats");
        UnityHost.Frame();
        Assert.Empty(UnityHost.Exceptions);
        Assert.Same(nb.icons[1], nb.icon.sprite);
        Assert.Equal("Aim far", nb.description.text);
        Assert.Equal("Aim", nb.boostname.text);
        Assert.Equal("Congrats", nb.congrats.text);
        Assert.True(On(panel, "Image/Arrow4"));
        Assert.False(On(panel, "Image/Arrow14"));
        // Ok closes the panel and opens MenuComplete within the same call, with no frame in
        // between.
        nb.Ok();
        Assert.False(panel.activeSelf);
        Assert.True(On(canvas, "MenuComplete"));
    }

    /// <summary>
    /// Scene for the map after a level: MenuPlayOpen 5 lets a test see whether the handover reset
    /// it, and every panel the map may choose starts closed.
    /// </summary>
    static GameObject AfterLevel(int lastOpened, int session)
    {
        var canvas = Bare("map");
        Set("lastOpenedLevel", lastOpened);
        Set("Session", session);
        Set("MenuPlayOpen", 5);
        foreach (var p in new[] { "LoadingOpen", "MenuPlay", "StarterPack", "BestDeal", "SpecialOffer", "ExclusiveOffer", "ConnectNowPopup", "RewardGameTutorial", "RewardPopup", "NewLevels", "NewLevels2", "FinalLevels" }) Off(canvas, p);
        // The reward game timer path is left open, unlike the closed panels above.
        At(canvas, "RewardGame/RewardGame/time/Timer");
        return canvas;
    }

    [Theory]
    [InlineData(20, 3, 0, "StarterPack")]
    [InlineData(20, 3, 1, "BestDeal")]
    [InlineData(20, 20, 0, "SpecialOffer")]
    [InlineData(20, 20, 1, "ExclusiveOffer")]
    [InlineData(20, 5, 0, "ConnectNowPopup")]
    [InlineData(40, 3, 0, "RewardGameTutorial")]
    [InlineData(100, 3, 0, "RewardPopup")]
    public void AfterALevelTheMapOpensTheMilestoneOrSessionPopupInsteadOfTheNextLevel(int lastOpened, int session, int buyer, string popup)
    {
        // Traced from the data: level 20 picks a popup by session and buyer (session 3 gives
        // StarterPack or BestDeal, 20 gives SpecialOffer or ExclusiveOffer, 5 gives
        // ConnectNowPopup). Level 40 opens the reward game tutorial and 100 opens the reward
        // popup. In every case LoadingOpen stays closed and OpenLevel is not written.
        var canvas = AfterLevel(lastOpened, session);
        Set("buyer", buyer);
        new GameObject("NewBoost", typeof(newBoost));
        UnityHost.Frame();
        Assert.True(On(canvas, popup));
        Assert.False(On(canvas, "LoadingOpen"));
        Assert.Equal(0, Pref("OpenLevel"));
    }

    [Theory]
    [InlineData(20, null, true)]
    [InlineData(15, "Chest2", false)]
    [InlineData(16, "Chest2", true)]
    public void AfterALevelTheMapHandsOnToTheNextLevelAndOpensMenuPlayUnlessItsChestWaits(int lastOpened, string chest, bool menuPlay)
    {
        var canvas = AfterLevel(lastOpened, 0);
        // A Chest-tagged object is named after the next chest. Chest2 after level 15 holds
        // MenuPlay back, but after 16 it does not. With a chest present, MenuPlayOpen keeps its 5
        // in both cases; without one it drops to 0.
        if (chest != null) new GameObject(chest).tag = "Chest";
        new GameObject("NewBoost", typeof(newBoost));
        UnityHost.Frame();
        Assert.True(On(canvas, "LoadingOpen"));
        // The handover stores the next level at once, so 20 becomes 21; MenuPlay is checked after
        // the 3.2 simulated seconds below.
        Assert.Equal(lastOpened + 1, Pref("OpenLevel"));
        UnityHost.Advance(3.2f);
        Assert.Equal(menuPlay, On(canvas, "MenuPlay"));
        Assert.Equal(chest == null ? 0 : 5, Pref("MenuPlayOpen"));
    }

    [Theory]
    [InlineData(false, false, 99, "NewLevels2")]
    [InlineData(true, false, 199, "NewLevels")]
    [InlineData(true, true, 199, "FinalLevels")]
    public void AtTheLastOpenLevelTheMapOpensTheNewOrFinalLevelsPopup(bool secondStage, bool finalDate, int lastOpened, string popup)
    {
        var canvas = AfterLevel(lastOpened, 0);
        var unlock = new GameObject("LevelUnlockManager").AddComponent<LevelUnlockManager>();
        // Unlock stages sit at 100 and 200; the first date is past, and the second and final dates
        // are past or future per case. At 99, with the second stage still ahead, NewLevels2 opens.
        // At 199, with it reached, NewLevels opens. A past final date gives FinalLevels.
        unlock.level = new[] { 100, 200 };
        unlock.dates = new[] { Day(-10), Day(secondStage ? -1 : 1) };
        unlock.finalLevelsDate = Day(finalDate ? -1 : 1);
        unlock.finalLevelsPopup = canvas.transform.Find("FinalLevels").gameObject;
        new GameObject("NewBoost", typeof(newBoost));
        UnityHost.Frame();
        UnityHost.Advance(3.2f);
        // Exactly the expected popup is open, and MenuPlay stays closed in every case.
        foreach (var p in new[] { "NewLevels", "NewLevels2", "FinalLevels", "MenuPlay" }) Assert.Equal(p == popup, On(canvas, p));
    }

    // ---- RewardManager's menus ----

    [Fact]
    public void PlayFromTheLevelsMenuPlayShowsLoadingAndLoadsTheGameScene()
    {
        var canvas = Map();
        var menuPlay = canvas.transform.Find("MenuPlay").gameObject;
        At(menuPlay, "Image/Close");
        At(canvas, "Gems");
        Off(canvas, "LoadingMapUp");
        // The RewardManager sits on MenuPlay itself, so Play acts on that panel's Image/Close
        // button.
        var rm = menuPlay.AddComponent<RewardManager>();
        UnityHost.Frame();
        LevelsMap.OnLevelSelected(12);
        // Play after selecting level 12 opens LoadingMapUp, hides Gems and the Close button, and
        // writes star5 as 1; the game scene loads after 0.8 simulated seconds.
        rm.Play();
        Assert.True(On(canvas, "LoadingMapUp"));
        Assert.False(On(canvas, "Gems"));
        Assert.False(On(menuPlay, "Image/Close"));
        Assert.Equal(1, Pref("star5"));
        UnityHost.Advance(0.8f);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(999, "map")]
    [InlineData(1000, "map2")]
    [InlineData(3000, "game")]
    public void GotoMapLoadsTheMapOfTheLastOpenedLevel(int level, string scene)
    {
        var canvas = Bare("game");
        Set("lastOpenedLevel", level);
        Set("RewadLevels", 5);
        foreach (var p in new[] { "Confetti", "child2", "child3" }) At(canvas, "RewardMenuGift/Image/" + p);
        Off(canvas, "LoadingMapUp");
        // GotoMap is called directly, and the saved level picks the scene: 999 gives map, 1000
        // gives map2, 3000 gives game. RewadLevels is cleared, openMenuPlay is set to 1, and the
        // confetti is hidden.
        new GameObject("Buttons").AddComponent<RewardManager>().GotoMap();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(0, Pref("RewadLevels"));
        Assert.Equal(1, Pref("openMenuPlay"));
        Assert.False(On(canvas, "RewardMenuGift/Image/Confetti"));
    }

    [Theory]
    [InlineData("MenuShare", "MenuComplete")]
    [InlineData("LiveReward", "LiveShop")]
    [InlineData("CampaignShop", "MenuGameOver")]
    public void ClosingAPanelOpensTheOneItLeadsToAndShowsTheMapLevelsAgain(string panel, string next)
    {
        var canvas = Map();
        // The map's Levels object is closed first, so the check below shows that CloseMenu reopens
        // it.
        var levels = Off(GameObject.Find("LevelsMap"), "Levels");
        Off(canvas, "MenuComplete");
        Off(canvas, "MenuGameOver");
        var rm = At(canvas, panel, typeof(RewardManager)).GetComponent<RewardManager>();
        UnityHost.Frame();
        // Each panel leads to one other: MenuShare to MenuComplete, LiveReward to LiveShop,
        // CampaignShop to MenuGameOver.
        rm.CloseMenu();
        Assert.False(On(canvas, panel));
        Assert.True(On(canvas, next));
        Assert.True(levels.activeSelf);
    }

    [Theory]
    [InlineData("Sound", "SoundOff/Off", 2f)]
    [InlineData("Music", "MusicOff/Offs", 0.7f)]
    public void SettingsOpenWithVersionAndUserIdAndTheTogglesSaveAndFlipTheirOverlays(string key, string overlay, float onVolume)
    {
        var canvas = Bare("game");
        // The key starts at 1 so the first toggle turns it off; the overlay starts closed, and the
        // watched source is SoundBase's for Sound and the Music object's for Music.
        Set(key, 1);
        PlayerPrefs.SetString("playfabid", "ABC");
        new GameObject("GamePlay", typeof(GamePlay));
        var off = Off(canvas, "MenuSettings/Image/" + overlay);
        At(canvas, "MenuSettings/Image/Support/Version", typeof(Text));
        At(canvas, "MenuSettings/Image/Support/PlayfabId", typeof(Text));
        var settings = Off(canvas, "MenuSettings");
        var music = new GameObject("Music").AddComponent<AudioSource>();
        var source = key == "Sound" ? SoundBase.Instance.GetComponent<AudioSource>() : music;
        var rm = new GameObject("Buttons").AddComponent<RewardManager>();
        Action toggle = key == "Sound" ? rm.SoundOff : rm.MusicOff;
        // ShowSettings opens the panel, pauses GamePlay and fills the version and id labels; the
        // id label is expected with two spaces after the colon.
        rm.ShowSettings(settings);
        Assert.True(settings.activeSelf);
        Assert.Equal(GameState.Pause, GamePlay.Instance.GameStatus);
        Assert.Equal("V " + Application.version, Label(settings, "Image/Support/Version"));
        Assert.Equal("User Id :  ABC", Label(settings, "Image/Support/PlayfabId"));
        toggle();
        Assert.Equal(0, Pref(key));
        Assert.True(off.activeSelf);
        Assert.Equal(0f, source.volume);
        // The second toggle writes 1 and restores the volume to the case's value: 2 for the sound
        // source and 0.7 for music.
        toggle();
        Assert.Equal(1, Pref(key));
        Assert.False(off.activeSelf);
        Assert.Equal(onVolume, source.volume);
    }

    [Theory]
    [InlineData(3, 1, 2)]
    [InlineData(1, 3, 0)]
    public void LevelCompleteAddsGemsOnlyForStarsBeyondLevelStarsAndCountsTheScore(int stars, int levelStars, int added)
    {
        var canvas = Bare("game");
        // aplauds gets a clip so the test can find it in the source's played list.
        SoundBase.Instance.aplauds = new AudioClip();
        Set("Gems", 10);
        InitScript.Gems = 10;
        Set("LevelStars", levelStars);
        // Stars earned are compared with the saved LevelStars: 3 against 1 adds 2 gems, so 10
        // becomes 12, while 1 against 3 adds none. The score 4000 is expected as the text "4000".
        new GameObject("Level").AddComponent<mainscript>().stars = stars;
        mainscript.Score = 4000;
        var menu = At(canvas, "MenuComplete");
        for (int i = 1; i <= 3; i++) Off(menu, "Image/Star" + i);
        Off(menu, "Image/Next");
        At(menu, "Image/Scores", typeof(Text));
        At(menu, "Gems/GemsEnd", typeof(Text));
        At(menu, "Gems/Image", typeof(Animation));
        // The menu is closed while its scripts are added and opened afterwards, so their enable
        // step runs with every child already in place.
        menu.SetActive(false);
        menu.AddComponent<RewardManager>();
        menu.AddComponent<menucomplete>();
        menu.SetActive(true);
        UnityHost.Advance(3f);
        Assert.Equal(10 + added, InitScript.Gems);
        Assert.Equal((10 + added).ToString(), Label(menu, "Gems/GemsEnd"));
        Assert.Equal("4000", Label(menu, "Image/Scores"));
        for (int i = 1; i <= 3; i++) Assert.Equal(i <= stars, On(menu, "Image/Star" + i));
        Assert.True(On(menu, "Image/Next"));
        Assert.Contains(SoundBase.Instance.aplauds, SoundBase.Instance.GetComponent<AudioSource>().played);
        // The volume is lowered before closing so the check can show that closing the menu sets it
        // back to 1 within 1.5 simulated seconds.
        SoundBase.Instance.GetComponent<AudioSource>().volume = 0.5f;
        menu.SetActive(false);
        UnityHost.Advance(1.5f);
        Assert.Equal(1f, SoundBase.Instance.GetComponent<AudioSource>().volume);
    }

    /// <summary>
    /// Saves RG_number, builds the closed RewardMenuGift with its confetti and two text slots plus
    /// an InOutManager, then lets a RewardManager on Buttons start for one frame.
    /// </summary>
    static RewardManager RewardGame(GameObject canvas, int rgNumber)
    {
        Set("RG_number", rgNumber);
        At(canvas, "RewardMenuGift/Image/Confetti");
        At(canvas, "RewardMenuGift/Image/child2/Text", typeof(Text));
        At(canvas, "RewardMenuGift/Image/child3/Text", typeof(Text));
        Off(canvas, "RewardMenuGift");
        new GameObject("InOutManager", typeof(InOutManager));
        var rm = new GameObject("Buttons").AddComponent<RewardManager>();
        UnityHost.Frame();
        return rm;
    }

    [Theory]
    [InlineData(1, 0, 0, 24)]
    [InlineData(3, 1, 0, 12)]
    [InlineData(5, 2, 0, 6)]
    [InlineData(7, 0, 1, 10)]
    [InlineData(9, 0, 2, 4)]
    [InlineData(11, 1, 0, 10)]
    [InlineData(13, 2, 0, 6)]
    [InlineData(15, 0, 0, 12)]
    [InlineData(17, 0, 0, 10)]
    [InlineData(19, 2, 0, 8)]
    [InlineData(21, 0, 0, 10)]
    [InlineData(23, 0, 0, 8)]
    [InlineData(25, 0, 3, 6)]
    [InlineData(27, 0, 0, 10)]
    [InlineData(29, 3, 0, 8)]
    [InlineData(31, 3, 2, 0)]
    [InlineData(2, 0, 0, 0)]
    public void EachRewardGamePackAddsItsBoostersAndUnlimitedLivesOnceAndStepsRgNumber(int rg, int fire, int color, int hours)
    {
        var canvas = Map();
        var rm = RewardGame(canvas, rg);
        // Called twice, yet the pack must be granted once: RG_number steps by one, 1 to 2 for
        // example, and the gift menu is open only for odd numbers. RG 2 grants nothing and leaves
        // lives limited.
        rm.getRewardGameGifts();
        rm.getRewardGameGifts();
        UnityHost.Frame();
        Assert.Equal(fire, Pref("FireBallBoost"));
        Assert.Equal(color, Pref("ColorBallBoost"));
        Assert.Equal(hours > 0 ? 1 : 0, InitScript.Instance.LifesUnlimited);
        Assert.Equal(hours, Pref("UnlimitedLifeTime"));
        Assert.Equal(rg + 1, Pref("RG_number"));
        // 2160 minutes in seconds, 129600, expected in every case including the empty pack.
        Assert.Equal(2160 * 60, InitScript.RestLifeTimer4);
        Assert.Equal(rg % 2 == 1, On(canvas, "RewardMenuGift"));
    }

    [Fact]
    public void RewardGamePackWhileUnlimitedLivesRunExtendsThemAndCancelsTheirReminder()
    {
        var canvas = Map();
        var rm = RewardGame(canvas, 1);
        // Unlimited lives are already running, opened with 2. The pack then sets RestLifeTimer3 to
        // 24 hours in seconds, 86400, leaves UnlimitedLifeTime at 2 and cancels notification 4.
        InitScript.Instance.LifesUnlimitedOpen(2);
        rm.getRewardGameGifts();
        Assert.Equal(24 * 3600f, InitScript.RestLifeTimer3);
        Assert.Equal(2, Pref("UnlimitedLifeTime"));
        Assert.Contains(4, NotificationsHost.Cancelled);
    }

    [Fact]
    public void PlusFiveMovesAddsFiveMovesAndHidesThePrompt()
    {
        var canvas = Bare("game");
        var prompt = At(canvas, "MenuPreGameOver");
        var text5 = At(canvas, "Text5");
        LevelData.LimitAmount = 2;
        // Text5Anim adds five to the move limit, so 2 becomes 7, and closes both the prompt and
        // the Text5 object.
        new GameObject("Buttons").AddComponent<RewardManager>().Text5Anim();
        Assert.Equal(7, LevelData.LimitAmount);
        Assert.False(prompt.activeSelf);
        Assert.False(text5.activeSelf);
    }

    // ---- settings overlays ----

    [Theory]
    [InlineData("map", "SettingsContent")]
    [InlineData("game", "Image")]
    [InlineData("mapReward", "Image")]
    public void SettingsOverlaysShowTheSavedSoundAndMusicStatePerScene(string scene, string content)
    {
        // The settings content sits under SettingsContent on the map and under Image in game and
        // mapReward. Each overlay starts opposite to its saved state, so opening the panel must
        // turn on the music overlay for Music 0 and turn off the sound overlay for Sound 1.
        var canvas = Bare(scene);
        Set("Music", 0);
        Set("Sound", 1);
        var musicOff = Off(canvas, "MenuSettings/" + content + "/MusicOff/Offs");
        var soundOff = At(canvas, "MenuSettings/" + content + "/SoundOff/Off");
        var settings = Off(canvas, "MenuSettings");
        settings.AddComponent<AudioSettingsUI>();
        settings.SetActive(true);
        Assert.True(musicOff.activeSelf);
        Assert.False(soundOff.activeSelf);
    }

    // ---- labels and panels ----

    [Fact]
    public void MapLabelsShowTheLevelNumberTheTotalLevelsAndTheSavedScore()
    {
        var canvas = Bare("map");
        var unlock = new GameObject("LevelUnlockManager").AddComponent<LevelUnlockManager>();
        // Stages sit at 150 and 300, the first date past and the second ahead; the crossed number
        // label under Level13 is expected to show 150.
        unlock.level = new[] { 150, 300 };
        unlock.dates = new[] { Day(-10), Day(10) };
        // The number label under Level12 is expected to read "12" with a sorting order of 3.
        var number = At(new GameObject("Level12"), "Number", typeof(Renderer), typeof(TextMesh), typeof(MapLevelNumber));
        var cross = At(new GameObject("Level13"), "NumberCross", typeof(Renderer), typeof(TextMesh), typeof(MapLevelNumber));
        Set("OpenLevel", 7);
        Set("Score7", 1234);
        var board = Off(canvas, "Leaderboard");
        At(board, "Slot/Score", typeof(Text));
        // Offlineleadboard is expected to show Score7 for OpenLevel 7 while open, and to clear the
        // slot to an empty string when closed.
        board.AddComponent<Offlineleadboard>();
        board.SetActive(true);
        UnityHost.Frame();
        Assert.Empty(UnityHost.Exceptions);
        Assert.Equal("12", number.GetComponent<TextMesh>().text);
        Assert.Equal(3, number.GetComponent<Renderer>().sortingOrder);
        Assert.Equal("150", cross.GetComponent<TextMesh>().text);
        Assert.Equal("1234", Label(board, "Slot/Score"));
        board.SetActive(false);
        Assert.Equal("", Label(board, "Slot/Score"));
    }

    [Fact]
    public void LanguageLabelsShowTheSavedLanguageAndComingSoonFallsBackToEnglish()
    {
        Bare("map");
        PlayerPrefs.SetString("GameLanguage", "Chinese");
        var labels = new GameObject[11];
        var soon = new GameObject[11];
        // The eleven doubleN fields, double1 to double11, are set by reflection from their names;
        // each label and ComingSoon object starts closed.
        var fire = new GameObject("Double").AddComponent<firedouble>();
        for (int i = 0; i < 11; i++)
        {
            labels[i] = new GameObject("double" + (i + 1));
            labels[i].SetActive(false);
            typeof(firedouble).GetField("double" + (i + 1)).SetValue(fire, labels[i]);
            soon[i] = new GameObject("soon" + i);
            soon[i].SetActive(false);
        }
        new GameObject("ComingSoon").AddComponent<ComingSoon>().comingSoonObj = soon;
        // With Chinese saved, only index 6 opens in both arrays: double7 and soon6.
        UnityHost.Frame();
        for (int i = 0; i < 11; i++)
        {
            Assert.Equal(i == 6, labels[i].activeSelf);
            Assert.Equal(i == 6, soon[i].activeSelf);
        }
    }

    [Fact]
    public void GameLogScreenShowsLoadingAndHidesScoresOnRewardLevelsAndLoadingScreenHidesAfterASecond()
    {
        var canvas = Bare("game");
        // RewadLevels 5 marks a reward level, so GameLogScreen hides Scores and ProgressBar and
        // opens LoadingOpen; the LoadingScreen object closes after 1.1 simulated seconds.
        Set("RewadLevels", 5);
        Off(canvas, "LoadingOpen");
        var scores = At(canvas, "Scores");
        var bar = At(canvas, "ProgressBar");
        var loading = At(canvas, "Loading", typeof(LoadingScreen));
        new GameObject("GameLog", typeof(GameLogScreen));
        UnityHost.Frame();
        Assert.True(On(canvas, "LoadingOpen"));
        Assert.False(scores.activeSelf);
        Assert.False(bar.activeSelf);
        Assert.True(loading.activeSelf);
        UnityHost.Advance(1.1f);
        Assert.False(loading.activeSelf);
    }

    [Fact]
    public void FireShowsOnlyWithMusicOnAndNoLevelCompleteOrLoadingPanel()
    {
        var canvas = Bare("game");
        Set("Music", 1);
        var complete = Off(canvas, "MenuComplete");
        Off(canvas, "Loading");
        var music = new GameObject("Music").AddComponent<AudioSource>();
        var fire = new GameObject("Fire");
        fire.SetActive(false);
        var holder = new GameObject("FireSound");
        // The holder stays closed until fire and Music are wired, then opens so that firesound
        // starts with both fields set.
        holder.SetActive(false);
        var fs = holder.AddComponent<firesound>();
        fs.fire = fire;
        fs.Music = music.gameObject;
        holder.SetActive(true);
        // Music on, with MenuComplete and Loading closed, shows the fire and mutes the music
        // source. Opening MenuComplete hides the fire again, and with Music 0 it stays hidden
        // after the menu closes.
        UnityHost.Frame();
        Assert.True(fire.activeSelf);
        Assert.Equal(0f, music.volume);
        complete.SetActive(true);
        UnityHost.Frame();
        Assert.False(fire.activeSelf);
        complete.SetActive(false);
        Set("Music", 0);
        UnityHost.Frame();
        Assert.False(fire.activeSelf);
    }
}

// Social: login and cloud save on the game server, asking friends for lives, the inbox
// and its HUD count, the avatar and the login button. The scene objects are built as the engine
// would load them; the Facebook and PlayFab stand-ins play the servers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using InitScriptName;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the social code end to end. Each test resets the host, logs the Facebook user in, builds
/// the scene objects it needs, advances frames so start-up work and server replies complete, then
/// checks the server records, PlayerPrefs and UI state.
/// </summary>
public class SocialTests
{
    /// <summary>
    /// Facebook id of the local player; LogIn maps the server token to this same id, so server data
    /// and requests are keyed by it.
    /// </summary>
    const string Me = "me";

    // ---- host side: servers, scene objects and prefabs ----

    /// <summary>
    /// Logs "me" in to Facebook with these friends and gives the game server the same user: the
    /// token maps to "me" and the account's Facebook friends are the same ones.
    /// </summary>
    static void LogIn(params string[] friends)
    {
        // Each friend gets the display name "Friend " plus its id; the dialog tests assert on
        // those names ("Friend a" and so on).
        FacebookHost.LogIn(Me, "Me", friends.Select(f => (f, "Friend " + f)).ToArray());
        // Links the token Facebook just issued to "me" on the server, so the token login in
        // AccountManager resolves to this account and PlayFabHost.GetPlayFabId(Me).
        PlayFabHost.RegisterFacebookToken(AccessToken.CurrentAccessToken.TokenString, Me);
        // The server's friend list must match Facebook's; otherwise the request lists built from
        // server friends would miss rows.
        foreach (var f in friends) PlayFabHost.AddFacebookFriend(Me, f, "Friend " + f);
    }

    /// <summary>A friend's game sends "me" an ask (ASKFOR) or a life (SEND).</summary>
    static void FromFriend(string friend, OGActionType type)
    {
        // Switches the current Facebook user to the friend, so the request records the friend as
        // sender and "me" as the only recipient. Callers call FromFriend before LogIn, which makes
        // "me" current again.
        FacebookHost.SwitchUser(friend);
        FB.AppRequest("msg", type, "obj", new[] { Me }, "", "title", null);
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        // Any component types passed in are added to the new child when it is created.
        return MapScene.Child(parent, name, components);
    }

    static T Add<T>(GameObject parent, string name) where T : Component
    {
        // Each call makes a new child object to carry the one component, so several components of
        // the same type can sit under one parent.
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>Sets a serialized field, as the engine does when it loads the scene.</summary>
    static void Set(object target, string field, object value)
    {
        // Looks the field up on the runtime type, public or private, as serialized fields are. A
        // misspelled name makes GetField return null, and the SetValue call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>A prefab asset: kept out of the running scene under an inactive holder.</summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        // A child of an inactive object is inactive in the hierarchy, so the engine runs no Awake
        // or Update on the prefab itself; only the copies the dialogs instantiate come alive.
        var holder = new GameObject("Assets");
        holder.SetActive(false);
        return Child(holder, name, components);
    }

    /// <summary>The friend row prefab both dialogs instantiate.</summary>
    static GameObject RowPrefab()
    {
        // LifeRequestData is the row script; the following lines fill its UI references as a saved
        // prefab would.
        var row = Prefab("FriendRow", typeof(LifeRequestData));
        var data = row.GetComponent<LifeRequestData>();
        data.Toggle = Add<Toggle>(row, "Toggle");
        // The check image is the toggle's target graphic, so toggling has something to draw.
        data.Toggle.targetGraphic = Add<Image>(data.Toggle.gameObject, "Check");
        data.Text0 = Add<Text>(row, "Text0");
        data.Text1 = Add<Text>(row, "Text1");
        data.ProfileImage = Add<RawImage>(row, "Avatar");
        return row;
    }

    static List<LifeRequestData> Rows(Transform list)
    {
        // Casting a Transform enumerates its direct children, in sibling order, which is the order
        // the dialog added the rows.
        return list.Cast<Transform>().Select(t => t.GetComponent<LifeRequestData>()).ToList();
    }

    static LifeRequestData Row(Transform list, string friend)
    {
        // Single throws when the friend has no row or more than one, so each lookup also asserts
        // there is exactly one row per friend.
        return Rows(list).Single(r => r.LifeRequest.FacebookInfo.FacebookId == friend);
    }

    /// <summary>
    /// Handles a test needs into the built ask dialog, so it can click and read state without
    /// searching the hierarchy.
    /// </summary>
    class AskScene
    {
        public AskForLivesDialog Dialog;
        public Transform List;
        public Toggle All;
        public Button Send;
    }

    /// <summary>Canvas/AskForLives, closed, with its list, select-all toggle and send button wired.</summary>
    static AskScene AskDialog(GameObject canvas)
    {
        var go = Child(canvas, "AskForLives");
        // Closed at build time so the dialog's enable logic waits until a test opens it, as when
        // the player taps the menu.
        go.SetActive(false);
        var image = Child(go, "Image");
        // Starts hidden; the dialog shows it when no friend is left to ask. The cancel test looks
        // it up by the path "Image/NoMessagesBox".
        Child(image, "NoMessagesBox").SetActive(false);
        var s = new AskScene { List = Child(image, "List").transform, All = Add<Toggle>(image, "All"), Send = Add<Button>(image, "Send") };
        // Added while the object is inactive, so the fields set below are in place before the
        // dialog's own start-up runs on activation.
        s.Dialog = go.AddComponent<AskForLivesDialog>();
        Set(s.Dialog, "_askForParent", s.List);
        Set(s.Dialog, "_askForElement", RowPrefab());
        Set(s.Dialog, "_askForAllToggle", s.All);
        Set(s.Dialog, "_askForLivesButton", s.Send);
        // The listener ignores the new toggle value; the dialog reads the toggle itself, and
        // setting isOn in a test triggers this handler.
        s.All.onValueChanged.AddListener(_ => s.Dialog.OnAskForAllToggleClicked());
        // Send goes straight to the dialog; tests press it with onClick.Invoke rather than through
        // input events.
        s.Send.onClick.AddListener(s.Dialog.OnSendClicked);
        return s;
    }

    /// <summary>Logged in with friends a, b and c, the map started and its ask dialog opened.</summary>
    static AskScene OpenAskDialog()
    {
        // Three friends give three rows in a fixed order: a, b, c.
        TestHost.Reset();
        LogIn("a", "b", "c");
        AskScene ask = null;
        // The ask dialog is built inside StartMap's callback, so it exists before the map's
        // start-up frames run.
        StartMap(canvas => ask = AskDialog(canvas));
        ask.Dialog.gameObject.SetActive(true);
        // One frame after opening lets the dialog fill its list from the account's friend data.
        UnityHost.Frame();
        return ask;
    }

    /// <summary>
    /// Handles a test needs into the built inbox: both tabs, their boxes and lists, the select-all
    /// toggles, the two action buttons and the received-lives badge.
    /// </summary>
    class Inbox
    {
        public MessagesDialog Dialog;
        public GameObject ReceiveBox, RequestBox;
        public Transform ReceiveList, RequestList;
        public Button ReceiveTab, RequestTab, Accept, SendLives;
        public Toggle ReceiveAll, RequestAll;
        public Image HaveReceive;
    }

    /// <summary>Canvas/Messages, closed, with both tabs, their lists, "all" toggles and buttons wired.</summary>
    static Inbox InboxDialog(GameObject canvas)
    {
        var go = Child(canvas, "Messages");
        go.SetActive(false);
        // Received lives and friends' asks each live in their own box; the dialog shows one box at
        // a time.
        var m = new Inbox { ReceiveBox = Child(go, "ReceiveBox"), RequestBox = Child(go, "RequestBox") };
        m.ReceiveList = Child(m.ReceiveBox, "List").transform;
        m.RequestList = Child(m.RequestBox, "List").transform;
        m.ReceiveTab = Add<Button>(go, "ReceiveTab");
        m.RequestTab = Add<Button>(go, "RequestTab");
        m.Accept = Add<Button>(m.ReceiveBox, "Accept");
        m.SendLives = Add<Button>(m.RequestBox, "Send");
        m.ReceiveAll = Add<Toggle>(m.ReceiveBox, "All");
        m.RequestAll = Add<Toggle>(m.RequestBox, "All");
        // The received-lives badge sits on the receive tab; the accept test checks that it hides
        // once nothing is left to accept.
        m.HaveReceive = Add<Image>(m.ReceiveTab.gameObject, "Badge");
        m.Dialog = go.AddComponent<MessagesDialog>();
        Set(m.Dialog, "_receiveBox", m.ReceiveBox);
        Set(m.Dialog, "_requestBox", m.RequestBox);
        Set(m.Dialog, "_noMessagesBox", Child(go, "NoMessagesBox"));
        Set(m.Dialog, "_receiveButton", m.ReceiveTab);
        Set(m.Dialog, "_requestButton", m.RequestTab);
        Set(m.Dialog, "_receiveSendButton", m.Accept);
        Set(m.Dialog, "_requestSendButton", m.SendLives);
        Set(m.Dialog, "_haveReceiveMessage", m.HaveReceive);
        // The request badge is not kept in Inbox, since no test reads it.
        Set(m.Dialog, "_haveRequestMessage", Add<Image>(m.RequestTab.gameObject, "Badge"));
        // One row prefab serves both lists; the text fields it fills depend on the tab.
        Set(m.Dialog, "_friendElement", RowPrefab());
        Set(m.Dialog, "_receiveParent", m.ReceiveList);
        Set(m.Dialog, "_requestParent", m.RequestList);
        Set(m.Dialog, "_receiveAllToggle", m.ReceiveAll);
        Set(m.Dialog, "_requestAllToggle", m.RequestAll);
        m.ReceiveTab.onClick.AddListener(m.Dialog.OnReceiveButtonClicked);
        m.RequestTab.onClick.AddListener(m.Dialog.OnRequestButtonClicked);
        m.Accept.onClick.AddListener(m.Dialog.OnAcceptButtonClicked);
        m.SendLives.onClick.AddListener(m.Dialog.OnSendButtonClicked);
        // As in AskDialog, the toggle value is dropped and the dialog reads the toggles itself.
        m.ReceiveAll.onValueChanged.AddListener(_ => m.Dialog.OnReceiveAllToggleClicked());
        m.RequestAll.onValueChanged.AddListener(_ => m.Dialog.OnRequestAllToggleClicked());
        return m;
    }

    /// <summary>Canvas/MessagesButton with the HUD count and badge; returns the button.</summary>
    static Button Hud(GameObject canvas, MessagesDialog dialog, out Text count, out GameObject badge)
    {
        var go = Child(canvas, "MessagesButton");
        // Kept inactive while its fields are set, then activated, so the HUD's enable logic sees a
        // complete object and can show the count at once.
        go.SetActive(false);
        var button = go.AddComponent<Button>();
        var hud = go.AddComponent<FacebookMessagesHud>();
        count = Add<Text>(go, "Count");
        badge = Child(go, "Badge");
        Set(hud, "_messageCountText", count);
        Set(hud, "_notificationBreadCrumb", badge);
        // May be null, as in the HUD count test, where the button is never pressed.
        Set(hud, "_messagesDialog", dialog);
        button.onClick.AddListener(hud.OnFacebookMessagesButtonClicked);
        go.SetActive(true);
        return button;
    }

    /// <summary>The map scene (AccountManager, InitScript, Canvas) started logged in: login, user data, requests.</summary>
    static GameObject StartMap(Action<GameObject> build = null)
    {
        // MapScene.Build makes the map scene named in the summary and returns its Canvas.
        var canvas = MapScene.Build();
        // InOutManager is added before the test's own objects and before any frame runs.
        new GameObject("InOutManager", typeof(InOutManager));
        build?.Invoke(canvas);
        // Four frames are enough for the logged-in start-up named in the summary: server login,
        // user data read and request fetch.
        UnityHost.Frames(4);
        return canvas;
    }

    static AccountManager StartAccount()
    {
        // Only AccountManager is created here, and it is reached through AccountManager.Instance.
        // Four frames let its login and user data read finish.
        new GameObject("AccountManager", typeof(AccountManager));
        UnityHost.Frames(4);
        return AccountManager.Instance;
    }

    // ---- login, save, asks, inbox and avatar ----

    [Fact]
    public void StartLoggedInLogsInToTheServerWithTheFacebookTokenThenReadsTheUserData()
    {
        TestHost.Reset();
        LogIn();
        // User data set before start-up must come back in the login's data read.
        PlayFabHost.SetUserData(Me, "Gems", "7");

        var attempt = StartAccount().CurrentLoginAttempt;

        // The server id from the login is also stored locally under "playfabid".
        Assert.Equal(PlayFabHost.GetPlayFabId(Me), PlayerPrefs.GetString("playfabid"));
        Assert.Equal(PlayFabHost.GetPlayFabId(Me), attempt.UserLoginResult.PlayFabId);
        Assert.Equal("7", attempt.UserDataResult.Data["Gems"].Value);
        // After a successful login the attempt stays on the data-read step; no later state is
        // asserted.
        Assert.Equal(AccountLoginState.Step2_RetriveUserData, attempt.LoginState);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void QuitLoggedInSavesGemsLastLevelRemoveAdsAndOneStarKeyALevelToTheServer()
    {
        TestHost.Reset();
        LogIn();
        StartMap();
        // lastOpenedLevel 2 makes the save cover Level.001 and Level.002. Level.001 is never set,
        // so it is saved as "0".
        PlayerPrefs.SetInt("lastOpenedLevel", 2);
        PlayerPrefs.SetInt("Level.002.StarsCount", 3);
        PlayerPrefs.SetInt("remove_ads", 5);

        // The save is triggered by the quit itself, and the one frame after it lets its only block
        // go out: five keys in one request.
        UnityHost.Quit();
        UnityHost.Frame();

        var call = Assert.Single(PlayFabHost.UpdateUserDataCalls);
        Assert.Equal(new[] { "Gems", "lastOpenedLevel", "remove_ads", "Level.001.StarsCount", "Level.002.StarsCount" }, call.Keys);
        var saved = PlayFabHost.GetUserData(Me);
        Assert.Equal(InitScript.Gems.ToString(), saved["Gems"]);
        Assert.Equal("2", saved["lastOpenedLevel"]);
        Assert.Equal("5", saved["remove_ads"]);
        Assert.Equal("0", saved["Level.001.StarsCount"]);
        Assert.Equal("3", saved["Level.002.StarsCount"]);
        // IsDataMigrated turns true only once that last block has been stored.
        Assert.True(AccountManager.Instance.IsDataMigrated);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void AskForLivesListsFriendsAndAskingAllSendsOneAskAndLocksEveryRow()
    {
        var ask = OpenAskDialog();
        Assert.Equal(new[] { "Friend a", "Friend b", "Friend c" }, Rows(ask.List).Select(r => r.Text0.text));
        // Each row's avatar texture must be set once the dialog has opened.
        Assert.All(Rows(ask.List), r => Assert.NotNull(r.ProfileImage.texture));

        // Turning the select-all toggle on ticks every row through the listener wired in
        // AskDialog.
        ask.All.isOn = true;
        ask.Send.onClick.Invoke();

        // All three recipients share a single request, not one request each.
        var request = Assert.Single(FacebookHost.Requests);
        Assert.Equal(OGActionType.ASKFOR, request.ActionType);
        Assert.Equal(MessageTypes.REQUEST_LIFE_MESSAGE, request.Message);
        Assert.Equal(new[] { "a", "b", "c" }, request.RecipientIds);
        Assert.All(Rows(ask.List), r =>
        {
            Assert.Equal(EMessageMode.AskFor, r.LifeRequest.RequestType);
            Assert.False(r.Toggle.interactable);
        });
        // Once no friend is left to ask, select-all is locked too.
        Assert.False(ask.All.interactable);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void InboxOpensOnReceivedLivesSwitchesToAsksAndSendsALifeToTheFriendWhoAsked()
    {
        TestHost.Reset();
        // Both requests are sent before "me" logs in, so they are waiting when the map starts.
        FromFriend("a", OGActionType.ASKFOR);
        FromFriend("b", OGActionType.SEND);
        LogIn("a", "b");
        Inbox m = null;
        Button hudButton = null;
        Text count = null;
        StartMap(canvas =>
        {
            m = InboxDialog(canvas);
            hudButton = Hud(canvas, m.Dialog, out count, out _);
        });

        // The HUD button opens the inbox on the receive tab; the frame lets the rows appear.
        hudButton.onClick.Invoke();
        UnityHost.Frame();
        Assert.True(m.ReceiveBox.activeSelf);
        Assert.False(m.RequestBox.activeSelf);
        Assert.False(m.ReceiveTab.interactable);
        var gift = Assert.Single(Rows(m.ReceiveList));
        // A received life is split over the row's two texts: the friend's name, then the message.
        Assert.Equal("Your friend Friend b", gift.Text0.text);
        Assert.Equal("has sent you a life!", gift.Text1.text);

        // Switching tabs flips which box is shown and which tab button is disabled: the current
        // tab can't be pressed again.
        m.RequestTab.onClick.Invoke();
        Assert.False(m.ReceiveBox.activeSelf);
        Assert.True(m.RequestBox.activeSelf);
        Assert.True(m.ReceiveTab.interactable);
        Assert.False(m.RequestTab.interactable);
        var ask = Assert.Single(Rows(m.RequestList));
        // An ask row shows the friend's name in Text1.
        Assert.Equal("Friend a", ask.Text1.text);

        ask.Toggle.isOn = true;
        // Ticking a row is enough to enable the send button.
        Assert.True(m.SendLives.interactable);
        m.SendLives.onClick.Invoke();

        // Filtered by sender, because a's and b's own requests may still be in
        // FacebookHost.Requests.
        var sent = Assert.Single(FacebookHost.Requests, r => r.SenderId == Me);
        Assert.Equal(OGActionType.SEND, sent.ActionType);
        Assert.Equal(new[] { "a" }, sent.RecipientIds);
        // Answering removes a's ask from the Facebook requests.
        Assert.DoesNotContain(FacebookHost.Requests, r => r.SenderId == "a");
        Assert.Empty(Rows(m.RequestList));
        Assert.False(m.SendLives.interactable);
        // What is left is b's unaccepted gift, so the HUD count falls to 1.
        Assert.Equal("1", count.text);
        Assert.Empty(UnityHost.Exceptions);
    }

    /// <summary>
    /// Picture only when both online and logged in: (true, true) shows it; (true, false) and
    /// (false, true) show the rooster.
    /// </summary>
    [Theory]
    [InlineData(true, true, true)]
    [InlineData(true, false, false)]
    [InlineData(false, true, false)] // offline comes first: the rooster even when logged in
    public void AvatarShowsTheProfilePictureOnlyOnlineAndLoggedInAndTheMenuHidesLoginWhenLoggedIn(bool online, bool loggedIn, bool showsPicture)
    {
        TestHost.Reset(scene: "menu");
        // Cleared so no picture from an earlier test is already cached.
        InitScript.profilePic = null;
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        try
        {
            if (loggedIn) FacebookHost.LogIn(Me, "Me");
            // These flags are set to 1 here and asserted below after the menu has read them.
            PlayerPrefs.SetInt("MenuPlayOpen", 1);
            PlayerPrefs.SetInt("RewadLevels", 1);
            PlayerPrefs.SetInt("FirstDailyReward", 1);
            // AvatarManager is loaded from Resources by path, so it is registered as an asset, not
            // placed in the scene.
            UnityHost.RegisterAsset("Prefabs/AvatarManager", Prefab("AvatarManager", typeof(NetworkManager)));
            var login = TestHost.Make("Canvas/Login");
            // Objects are made by path; PlayerAvatar's image and its two display objects are wired
            // by hand below.
            var avatar = TestHost.Make("Canvas/Avatar", typeof(PlayerAvatar)).GetComponent<PlayerAvatar>();
            avatar.image = TestHost.Make("Canvas/Avatar/Picture", typeof(Image)).GetComponent<Image>();
            avatar.imageAvatar = avatar.image.gameObject;
            avatar.imageRooster = TestHost.Make("Canvas/Avatar/Rooster");
            TestHost.Make("MenuLog", typeof(MenuLogScreen));

            UnityHost.Advance(3);

            Assert.Equal(showsPicture, avatar.imageAvatar.activeSelf);
            Assert.Equal(!showsPicture, avatar.imageRooster.activeSelf);
            // When shown, the picture is the 128-pixel-wide profile texture.
            if (showsPicture) Assert.Equal(128, avatar.image.sprite.texture.width);
            // MenuLogScreen hides the login button exactly when logged in.
            Assert.Equal(!loggedIn, login.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("MenuPlayOpen"));
            Assert.Equal(0, PlayerPrefs.GetInt("RewadLevels"));
            // MenuPlayOpen 1 becomes 0 and sets openMenuPlay to 1; RewadLevels and
            // FirstDailyReward go from 1 to 0.
            Assert.Equal(1, PlayerPrefs.GetInt("openMenuPlay"));
            Assert.Equal(0, PlayerPrefs.GetInt("FirstDailyReward"));
            Assert.Empty(UnityHost.Exceptions);
        }
        finally
        {
            // Restored even when an assertion throws, since reachability is a static setting.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    // ---- rules ----

    [Theory]
    [InlineData(25, new[] { 10, 10, 8 })]
    [InlineData(8, new[] { 10, 1 })]
    [InlineData(0, new[] { 3 })]
    public void SaveSendsTheKeysInBlocksOfTenOneRequestAFrameAndMarksMigratedOnlyAfterTheLast(int lastOpenedLevel, int[] blocks)
    {
        TestHost.Reset();
        LogIn();
        var account = StartAccount();
        PlayerPrefs.SetInt("lastOpenedLevel", lastOpenedLevel);

        // After frame i exactly i blocks have gone out, so the server gets one request per frame.
        // Migration stays false until the last block succeeds.
        account.Save();
        for (int i = 1; i < blocks.Length; i++)
        {
            UnityHost.Frame();
            Assert.Equal(i, PlayFabHost.UpdateUserDataCalls.Count);
            Assert.False(account.IsDataMigrated);
        }
        UnityHost.Frame();

        Assert.Equal(blocks, PlayFabHost.UpdateUserDataCalls.Select(c => c.Keys.Count));
        var keys = PlayFabHost.UpdateUserDataCalls.SelectMany(c => c.Keys).ToList();
        // Distinct keys: the blocks never send a key twice.
        Assert.Equal(3 + lastOpenedLevel, keys.Distinct().Count());
        // Order is fixed: remove_ads closes the three fixed keys, and the highest level's star key
        // ends the save (for example "Level.008.StarsCount" with 8).
        Assert.Equal(lastOpenedLevel == 0 ? "remove_ads" : "Level.00" + lastOpenedLevel + ".StarsCount", keys.Last());
        Assert.Equal(AccountSaveState.Success, account.CurrentSaveAttempt.SaveState);
        Assert.True(account.IsDataMigrated);
    }

    [Theory]
    [InlineData(2, 4, AccountSaveState.Success)] // third try of block 1 passes, then block 2
    [InlineData(3, 3, AccountSaveState.Failure)] // block 1 fails three times: no block 2
    public void AFailedBlockIsSentThreeTimesAtMostThenTheSaveFails(int failures, int calls, AccountSaveState state)
    {
        TestHost.Reset();
        LogIn();
        var account = StartAccount();
        PlayerPrefs.SetInt("lastOpenedLevel", 8);
        // Failures hit the next calls in order, so they all land on block 1's tries.
        PlayFabHost.FailNextCalls(failures);

        account.Save();
        // Six frames is more than either case needs.
        UnityHost.Frames(6);

        Assert.Equal(calls, PlayFabHost.UpdateUserDataCalls.Count);
        Assert.All(PlayFabHost.UpdateUserDataCalls.Take(3), c => Assert.Equal(10, c.Keys.Count));
        Assert.Equal(state, account.CurrentSaveAttempt.SaveState);
        // A failed save leaves the data marked not migrated.
        Assert.Equal(state == AccountSaveState.Success, account.IsDataMigrated);
    }

    [Fact]
    public void ASaveDuringASaveIsQueuedAndRunsOneMorePassWithTheNewValues()
    {
        TestHost.Reset();
        LogIn();
        var account = StartAccount();
        PlayerPrefs.SetInt("Gems", 3);

        // The second Save comes while the first runs, so it is queued, not started as a second
        // parallel save.
        account.Save();
        account.Save();
        // Changed after both Save calls but before any frame. The first request still carries 3,
        // so that pass read its values when Save was called. The queued pass reads them when it
        // starts and sends 9.
        PlayerPrefs.SetInt("Gems", 9);
        UnityHost.Frames(4);

        // lastOpenedLevel is unset, so each pass is one block of three keys: two calls in all.
        Assert.Equal(new[] { "3", "9" }, PlayFabHost.UpdateUserDataCalls.Select(c => c.Data["Gems"]));
        Assert.Equal("9", PlayFabHost.GetUserData(Me)["Gems"]);
        Assert.Equal(AccountSaveState.Success, account.CurrentSaveAttempt.SaveState);
    }

    [Theory]
    [InlineData(0)] // the server login fails
    [InlineData(1)] // the user data read fails
    public void ALoginFailureAtEitherStepReportsFailureAndLoginFailed(int failingStep)
    {
        TestHost.Reset();
        LogIn();
        int succeeded = 0, failed = 0;
        // The two callbacks count success and failure; exactly one failure and no success are
        // expected.
        var attempt = new AccountManager.LoginAttempt(() => succeeded++, () => failed++);

        attempt.BeginLogin();
        // For step 1 one frame lets the server login go through first, so the next failure hits
        // the user data read.
        if (failingStep == 1) UnityHost.Frame();
        PlayFabHost.FailNextCalls(1);
        UnityHost.Frames(3);

        Assert.Equal(0, succeeded);
        Assert.Equal(1, failed);
        Assert.Equal(AccountLoginState.LoginFailed, attempt.LoginState);
        // A login result exists only when the login step itself succeeded.
        Assert.Equal(failingStep == 1, attempt.UserLoginResult != null);
        Assert.Null(attempt.UserDataResult);
    }

    [Fact]
    public void LoggedOutNothingIsSentToTheServer()
    {
        TestHost.Reset();
        // Nobody is logged in to Facebook here, so nothing may reach the server at any step.
        StartMap();
        int callbacks = 0;
        var attempt = new AccountManager.LoginAttempt(() => callbacks++, () => callbacks++);

        attempt.BeginLogin();
        UnityHost.Quit();
        AccountManager.Instance.Save();
        UnityHost.Frames(3);

        Assert.Null(PlayFabHost.LoggedInPlayFabId);
        Assert.Empty(PlayFabHost.UpdateUserDataCalls);
        Assert.Null(AccountManager.Instance.CurrentSaveAttempt);
        // Without a Facebook session the attempt never leaves its first step, and neither callback
        // fires.
        Assert.Equal(AccountLoginState.Step1_UserLogin, attempt.LoginState);
        Assert.Equal(0, callbacks);
    }

    [Fact]
    public void EachFriendGetsOneRequestRowAndOneOfMineWhereAGiftBeatsMyEarlierAsk()
    {
        TestHost.Reset();
        FromFriend("a", OGActionType.ASKFOR);
        FromFriend("b", OGActionType.SEND);
        LogIn("a", "b", "c", "d");
        // FromFriend appends in send order: index 0 is a's ask, index 1 is b's gift.
        string askId = FacebookHost.Requests[0].Id, giftId = FacebookHost.Requests[1].Id;
        new GameObject("AccountManager", typeof(AccountManager));
        // My stored asks are set before the first frame, so the request fetch during start-up
        // already sees them.
        AccountManager.Instance.SetLocalRequests(new Dictionary<string, string> { { "b", "111" }, { "c", "222" } });
        UnityHost.Frames(4);

        var theirs = AccountManager.Instance.LifeRequests;
        var mine = AccountManager.Instance.MyLifeRequests;
        Assert.Equal(new[] { "a", "b", "c", "d" }, theirs.Select(r => r.FacebookInfo.FacebookId));
        Assert.Equal(new[] { "a", "b", "c", "d" }, mine.Select(r => r.FacebookInfo.FacebookId));
        // Their list: a asked me, so a's row is a Request with a's request id. No one else asked.
        Assert.Equal(new[] { EMessageMode.Request, EMessageMode.None, EMessageMode.None, EMessageMode.None }, theirs.Select(r => r.RequestType));
        Assert.Equal(askId, theirs[0].RequestId);
        // My list: b both got my ask 111 and sent me a life, and the received gift wins with its
        // id. c keeps my ask 222. a and d have neither.
        Assert.Equal(new[] { EMessageMode.None, EMessageMode.Receive, EMessageMode.AskFor, EMessageMode.None }, mine.Select(r => r.RequestType));
        Assert.Equal(new[] { null, giftId, "222", null }, mine.Select(r => r.RequestId));
    }

    [Fact]
    public void AskingTwoFriendsLocksTheirRowsStoresTheRequestIdAndTheyStayLockedOnReopen()
    {
        var ask = OpenAskDialog();

        Row(ask.List, "a").Toggle.isOn = true;
        Row(ask.List, "b").Toggle.isOn = true;
        // Ticking only two of three rows leaves select-all off.
        Assert.False(ask.All.isOn);
        ask.Send.onClick.Invoke();

        var request = Assert.Single(FacebookHost.Requests);
        Assert.Equal(new[] { "a", "b" }, request.RecipientIds);
        // Each asked friend is stored locally with the id of the one request that went out.
        var local = AccountManager.Instance.GetLocalRequests();
        Assert.Equal(new[] { "a", "b" }, local.Keys.OrderBy(k => k));
        Assert.All(local.Values, id => Assert.Equal(request.Id, id));
        Assert.False(Row(ask.List, "a").Toggle.interactable);
        Assert.False(Row(ask.List, "b").Toggle.interactable);
        Assert.True(Row(ask.List, "c").Toggle.interactable);
        // c can still be asked, so select-all stays usable.
        Assert.True(ask.All.interactable);

        // Close and reopen; the dialog rebuilds its rows from the stored asks.
        ask.Dialog.OnCloseClicked();
        ask.Dialog.gameObject.SetActive(true);
        UnityHost.Frame();
        foreach (var friend in new[] { "a", "b" })
        {
            Assert.True(Row(ask.List, friend).Toggle.isOn);
            Assert.False(Row(ask.List, friend).Toggle.interactable);
        }
        // Select-all now ticks only the unlocked rows, so the next ask goes to c alone.
        ask.All.isOn = true;
        ask.Send.onClick.Invoke();
        Assert.Equal(new[] { "c" }, FacebookHost.Requests.Last().RecipientIds);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void ACancelledOrEmptyAskChangesNothingAndAReopenWithSomeoneToAskUnlocksSelectAll()
    {
        var ask = OpenAskDialog();
        var box = ask.Dialog.transform.Find("Image/NoMessagesBox").gameObject;
        // With nothing ticked, pressing send must neither throw nor store anything.
        ask.Send.onClick.Invoke();                 // nobody ticked
        Row(ask.List, "a").Toggle.isOn = true;
        // The next request is cancelled by the user; the ticked row must stay unlocked and nothing
        // be stored.
        FacebookHost.CancelRequests = true;
        ask.Send.onClick.Invoke();
        Assert.Empty(UnityHost.Exceptions);
        Assert.Empty(AccountManager.Instance.GetLocalRequests());
        Assert.True(Row(ask.List, "a").Toggle.interactable);

        FacebookHost.CancelRequests = false;
        ask.All.isOn = true;
        ask.Send.onClick.Invoke();
        ask.Dialog.OnCloseClicked();
        ask.Dialog.gameObject.SetActive(true);
        UnityHost.Frame();
        // With all three friends asked, the reopened dialog shows its empty box and locks
        // select-all.
        Assert.True(box.activeSelf);               // everyone asked
        Assert.False(ask.All.interactable);

        ask.Dialog.OnCloseClicked();
        // Clearing the stored asks frees every friend, so the next open hides the box and unlocks
        // select-all.
        AccountManager.Instance.SetLocalRequests(new Dictionary<string, string>());
        ask.Dialog.gameObject.SetActive(true);
        UnityHost.Frame();
        Assert.False(box.activeSelf);
        Assert.True(ask.All.interactable);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Fact]
    public void ACancelledLifeSendKeepsTheAskAndItsTick()
    {
        TestHost.Reset();
        FromFriend("a", OGActionType.ASKFOR);
        LogIn("a");
        Inbox m = null;
        StartMap(canvas => m = InboxDialog(canvas));
        m.Dialog.OpenDialog();
        UnityHost.Frame();
        m.RequestTab.onClick.Invoke();
        Row(m.RequestList, "a").Toggle.isOn = true;
        FacebookHost.CancelRequests = true;
        m.SendLives.onClick.Invoke();

        Assert.Empty(UnityHost.Exceptions);
        // The cancelled send leaves a's row an ask, still ticked, so the send button stays
        // enabled.
        Assert.Equal(EMessageMode.Request, Row(m.RequestList, "a").LifeRequest.RequestType);
        Assert.True(m.SendLives.interactable);
        Assert.Single(FacebookHost.Requests);      // only the friend's ask
    }

    [Fact]
    public void AcceptingTwoReceivedLivesAddsTwoLivesDeletesBothRequestsAndForgetsMyAsks()
    {
        TestHost.Reset();
        FromFriend("a", OGActionType.SEND);
        FromFriend("b", OGActionType.SEND);
        LogIn("a", "b", "c");
        // These PlayerPrefs values are set before the map starts; only Lifes is checked
        // afterwards.
        PlayerPrefs.SetInt("Lauched", 1);
        PlayerPrefs.SetInt("FirstPlay", 5);
        PlayerPrefs.SetInt("Lifes", 2);
        Inbox m = null;
        StartMap(canvas => m = InboxDialog(canvas));
        // My asks to b and c are stored after start-up. Accepting b's gift drops my ask to b and
        // leaves c.
        AccountManager.Instance.SetLocalRequests(new Dictionary<string, string> { { "b", "111" }, { "c", "222" } });
        m.Dialog.OpenDialog();
        UnityHost.Frame();
        Assert.Equal(2, Rows(m.ReceiveList).Count);

        m.ReceiveAll.isOn = true;
        Assert.True(m.Accept.interactable);
        m.Accept.onClick.Invoke();

        // 2 lives plus 1 for each of the two accepted gifts gives 4, both in InitScript.Lifes and
        // in PlayerPrefs.
        Assert.Equal(4, InitScript.Lifes);
        Assert.Equal(4, PlayerPrefs.GetInt("Lifes"));
        // Accepted gifts are deleted on Facebook, so no requests remain.
        Assert.Empty(FacebookHost.Requests);
        Assert.Empty(Rows(m.ReceiveList));
        Assert.Equal(new[] { "c" }, AccountManager.Instance.GetLocalRequests().Keys);
        // With the list empty, select-all locks and the receive badge hides.
        Assert.False(m.ReceiveAll.interactable);
        Assert.False(m.HaveReceive.gameObject.activeSelf);
        Assert.Empty(UnityHost.Exceptions);
    }

    [Theory]
    [InlineData(1, 2, false, "3")]
    [InlineData(0, 0, false, "")]
    [InlineData(1, 2, true, "")]
    public void TheHudCountIsAsksPlusGiftsAndBlankAtZeroOrLoggedOut(int asks, int gifts, bool logOut, string shown)
    {
        TestHost.Reset();
        var friends = new[] { "a", "b", "c", "d" };
        // The first asks friends ask me, the next gifts friends send me a life, never more than
        // four in all.
        for (int i = 0; i < asks + gifts; i++) FromFriend(friends[i], i < asks ? OGActionType.ASKFOR : OGActionType.SEND);
        LogIn(friends);
        Text count = null;
        GameObject badge = null;
        StartMap(canvas =>
        {
            Hud(canvas, null, out count, out badge);
            // d is asked by me, not asking me; the count covers only incoming asks and gifts.
            AccountManager.Instance.SetLocalRequests(new Dictionary<string, string> { { "d", "222" } }); // my ask: not counted
        });

        if (logOut)
        {
            FacebookHost.LogOut();
            // Logging out does not update the count by itself; UpdateRequestCount is called to
            // recompute it.
            AccountManager.Instance.UpdateRequestCount();
        }

        Assert.Equal(shown, count.text);
        // The badge shows exactly when the count text is non-blank.
        Assert.Equal(shown != "", badge.activeSelf);
    }
}

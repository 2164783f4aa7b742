using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using Facebook.Unity;

public enum AccountLoginState
{
    None,
    Step1_UserLogin,
    Step2_RetriveUserData,
    LoginFailed
}

public enum AccountSaveState
{
    None,
    UpdateRequest_FirstBlock,
    UpdateRequest_NextBlock,
    UpdateRequest_RetryLastBlock,
    Success,
    Failure
}

public static class AccountSaveStateUtils
{
    /// <summary>
    /// False while a save is under way.
    /// </summary>
    public static bool CanSave(AccountSaveState state)
    {
        return state == AccountSaveState.None || state == AccountSaveState.Success || state == AccountSaveState.Failure;
    }
}

/// <summary>
/// The player's account on the game server: login with the Facebook token, cloud save, and the
/// friends' life requests. The attempts are in AccountManager_Attempts.
/// </summary>
public partial class AccountManager : MonoBehaviour
{
    public static AccountManager Instance;

    /// <summary>
    /// One entry per friend: Request when the friend asks me for a life, else None.
    /// </summary>
    public List<LifeRequest> LifeRequests = new List<LifeRequest>();
    /// <summary>
    /// One entry per friend: Receive when the friend sent me a life, AskFor when I asked the
    /// friend (the local requests), else None.
    /// </summary>
    public List<LifeRequest> MyLifeRequests = new List<LifeRequest>();
    public event Action RequestCountUpdated;
    public GetFriendsListResult _friendsListResult;
    public LoginAttempt CurrentLoginAttempt { get; private set; }
    public SaveAttempt CurrentSaveAttempt { get; private set; }

    private const string LOCAL_REQUESTS_KEY = "LocalLifeRequests";

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Logged in at start: logs in to the game server, then loads the friends' requests so the
    /// message count is known before any dialog opens.
    /// </summary>
    void Start()
    {
        if (FB.IsLoggedIn)
        {
            Login();
        }
    }

    public bool IsDataMigrated
    {
        get { return PlayerPrefs.GetInt("IsDataMigrated") == 1; }
        set { PlayerPrefs.SetInt("IsDataMigrated", value ? 1 : 0); }
    }

    public int LastOpenedLevel
    {
        get { return PlayerPrefs.GetInt("lastOpenedLevel"); }
    }

    public string GetStarCountKeyByLevel(int level)
    {
        return "Level.00" + level + ".StarsCount";
    }

    private void Login()
    {
        CurrentLoginAttempt = new LoginAttempt(() => LoadAndParseRequests(delegate { }), null);
        CurrentLoginAttempt.BeginLogin();
    }

    /// <summary>
    /// Saves to the cloud when logged in; while a save is under way another pass is queued.
    /// </summary>
    public void Save()
    {
        if (!FB.IsLoggedIn)
        {
            return;
        }
        if (CurrentSaveAttempt != null && !AccountSaveStateUtils.CanSave(CurrentSaveAttempt.SaveState))
        {
            CurrentSaveAttempt.QueueResave();
            return;
        }
        CurrentSaveAttempt = new SaveAttempt();
        CurrentSaveAttempt.BeginSave();
    }

    /// <summary>
    /// Loads the friends from the game server and the app requests from Facebook, then calls
    /// onLoaded.
    /// </summary>
    public void LoadAndParseRequests(Action onLoaded)
    {
        if (!FB.IsLoggedIn)
        {
            onLoaded();
            return;
        }
        PlayFabClientAPI.GetFriendsList(new GetFriendsListRequest { IncludeFacebookFriends = true }, friendsResult =>
        {
            _friendsListResult = friendsResult;
            FB.API("/me/apprequests", HttpMethod.GET, result =>
            {
                ParseRequests(result);
                onLoaded();
            });
        }, error =>
        {
            Debug.LogWarning("GetFriendsList failed: " + error);
            onLoaded();
        });
    }

    private void ParseRequests(IGraphResult result)
    {
        var requests = new List<Dictionary<string, object>>();
        if (string.IsNullOrEmpty(result.Error) && result.ResultDictionary != null && result.ResultDictionary.ContainsKey("data"))
        {
            requests = ((IEnumerable<object>)result.ResultDictionary["data"]).Cast<Dictionary<string, object>>().ToList();
        }
        Dictionary<string, string> localRequests = GetLocalRequests();
        LifeRequests.Clear();
        MyLifeRequests.Clear();
        foreach (FriendInfo friend in _friendsListResult.Friends)
        {
            if (friend.FacebookInfo == null)
            {
                continue;
            }
            string friendId = friend.FacebookInfo.FacebookId;
            var ask = requests.Find(r => FromId(r) == friendId && (string)r["action_type"] == "ASKFOR");
            var gift = requests.Find(r => FromId(r) == friendId && (string)r["action_type"] == "SEND");
            LifeRequests.Add(new LifeRequest
            {
                FacebookInfo = friend.FacebookInfo,
                RequestId = ask != null ? (string)ask["id"] : null,
                RequestType = ask != null ? EMessageMode.Request : EMessageMode.None
            });
            var mine = new LifeRequest { FacebookInfo = friend.FacebookInfo, RequestType = EMessageMode.None };
            if (gift != null)
            {
                mine.RequestId = (string)gift["id"];
                mine.RequestType = EMessageMode.Receive;
            }
            else if (localRequests.ContainsKey(friendId))
            {
                mine.RequestId = localRequests[friendId];
                mine.RequestType = EMessageMode.AskFor;
            }
            MyLifeRequests.Add(mine);
        }
        UpdateRequestCount();
    }

    private static string FromId(Dictionary<string, object> request)
    {
        return (string)((Dictionary<string, object>)request["from"])["id"];
    }

    /// <summary>
    /// The asks I sent: friend's Facebook id to request id, kept in PlayerPrefs.
    /// </summary>
    public Dictionary<string, string> GetLocalRequests()
    {
        var requests = new Dictionary<string, string>();
        foreach (string pair in PlayerPrefs.GetString(LOCAL_REQUESTS_KEY).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = pair.Split('=');
            requests[parts[0]] = parts[1];
        }
        return requests;
    }

    public void SetLocalRequests(Dictionary<string, string> requests)
    {
        PlayerPrefs.SetString(LOCAL_REQUESTS_KEY, string.Join(";", requests.Select(r => r.Key + "=" + r.Value)));
        PlayerPrefs.Save();
    }

    public void UpdateRequestCount()
    {
        if (RequestCountUpdated != null)
        {
            RequestCountUpdated();
        }
    }
}

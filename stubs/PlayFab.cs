// Stand-in for the PlayFab client SDK for Unity (namespaces PlayFab and PlayFab.ClientModels):
// an in-memory back end with accounts keyed by Facebook user id, per-account user data and
// Facebook friends. Every call answers on the next frame. PlayFabHost holds the test/host controls.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithFacebookRequest
    {
        public string AccessToken;
        public bool? CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
        public bool NewlyCreated;
    }

    public class GetUserDataRequest
    {
    }

    public class UserDataRecord
    {
        public string Value;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
    }

    public class UpdateUserDataResult
    {
    }

    public class GetFriendsListRequest
    {
        public bool? IncludeFacebookFriends;
    }

    public class GetFriendsListResult
    {
        public List<FriendInfo> Friends;
    }

    public class FriendInfo
    {
        /// <summary>Null when the friend has no account in this title.</summary>
        public string FriendPlayFabId;
        public string TitleDisplayName;
        public UserFacebookInfo FacebookInfo;
    }

    [Serializable]
    public class UserFacebookInfo
    {
        public string FacebookId;
        public string FullName;
    }
}

namespace PlayFab
{
    using PlayFab.ClientModels;

    public class PlayFabError
    {
        public string ErrorMessage;

        public override string ToString()
        {
            return "PlayFabError: " + ErrorMessage;
        }
    }

    /// <summary>Answers like a server: each call's callback comes on the next frame.</summary>
    public static class PlayFabClientAPI
    {
        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // The real SDK sends an HTTP request to the PlayFab service; this stub answers from
            // the in-memory PlayFabHost on a later frame.
            UnityEngine.Engine.Defer(() => LoginWithFacebookNow(request, resultCallback, errorCallback));
        }

        private static void LoginWithFacebookNow(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (PlayFabHost.ConsumeFailure(errorCallback))
            {
                return;
            }
            // The real service checks the access token with Facebook; here any non-empty token is
            // accepted, and an unregistered token is taken as the Facebook user id itself.
            if (request == null || string.IsNullOrEmpty(request.AccessToken))
            {
                Fail(errorCallback, "Missing Facebook access token");
                return;
            }

            string facebookId = PlayFabHost.FacebookIdForToken(request.AccessToken);
            PlayFabHost.Account account = PlayFabHost.FindAccount(facebookId);
            bool created = false;
            if (account == null)
            {
                if (request.CreateAccount != true)
                {
                    Fail(errorCallback, "Account not found");
                    return;
                }
                account = PlayFabHost.CreateAccount(facebookId);
                created = true;
            }

            PlayFabHost.LoggedInPlayFabId = account.PlayFabId;
            if (resultCallback != null)
            {
                resultCallback(new LoginResult { PlayFabId = account.PlayFabId, NewlyCreated = created });
            }
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            UnityEngine.Engine.Defer(() => GetUserDataNow(request, resultCallback, errorCallback));
        }

        /// <summary>
        /// The real request can name Keys and another player's PlayFabId; this stub ignores the
        /// request and always returns all data of the logged-in account.
        /// </summary>
        private static void GetUserDataNow(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabHost.Account account = Answerable(errorCallback);
            if (account == null)
            {
                return;
            }

            var data = new Dictionary<string, UserDataRecord>();
            foreach (KeyValuePair<string, string> pair in account.Data)
            {
                // Real records also carry LastUpdated and Permission; this stub fills only Value.
                data[pair.Key] = new UserDataRecord { Value = pair.Value };
            }
            if (resultCallback != null)
            {
                resultCallback(new GetUserDataResult { Data = data });
            }
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            UnityEngine.Engine.Defer(() => UpdateUserDataNow(request, resultCallback, errorCallback));
        }

        private static void UpdateUserDataNow(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // The request's dictionary is copied: callers may reuse and clear it afterwards.
            var call = new PlayFabHost.UpdateUserDataCall();
            call.PlayFabId = PlayFabHost.LoggedInPlayFabId;
            if (request != null && request.Data != null)
            {
                foreach (KeyValuePair<string, string> pair in request.Data)
                {
                    call.Keys.Add(pair.Key);
                    call.Data[pair.Key] = pair.Value;
                }
            }
            PlayFabHost.UpdateUserDataCalls.Add(call);

            PlayFabHost.Account account = Answerable(errorCallback);
            if (account == null)
            {
                call.Failed = true;
                return;
            }

            foreach (KeyValuePair<string, string> pair in call.Data)
            {
                account.Data[pair.Key] = pair.Value;
            }
            if (resultCallback != null)
            {
                resultCallback(new UpdateUserDataResult());
            }
        }

        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            UnityEngine.Engine.Defer(() => GetFriendsListNow(request, resultCallback, errorCallback));
        }

        private static void GetFriendsListNow(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabHost.Account account = Answerable(errorCallback);
            if (account == null)
            {
                return;
            }

            var friends = new List<FriendInfo>();
            // The real friends list also holds friends added inside the title; this stub lists
            // only the account's Facebook friends, and none unless IncludeFacebookFriends is true.
            if (request != null && request.IncludeFacebookFriends == true)
            {
                foreach (UserFacebookInfo fb in account.FacebookFriends)
                {
                    PlayFabHost.Account friendAccount = PlayFabHost.FindAccount(fb.FacebookId);
                    friends.Add(new FriendInfo
                    {
                        FriendPlayFabId = friendAccount != null ? friendAccount.PlayFabId : null,
                        TitleDisplayName = fb.FullName,
                        FacebookInfo = new UserFacebookInfo { FacebookId = fb.FacebookId, FullName = fb.FullName }
                    });
                }
            }
            if (resultCallback != null)
            {
                resultCallback(new GetFriendsListResult { Friends = friends });
            }
        }

        /// <summary>The logged-in account, or null after answering a forced failure or "Not logged in".</summary>
        private static PlayFabHost.Account Answerable(Action<PlayFabError> errorCallback)
        {
            if (PlayFabHost.ConsumeFailure(errorCallback))
            {
                return null;
            }
            PlayFabHost.Account account = PlayFabHost.LoggedInAccount();
            if (account == null)
            {
                Fail(errorCallback, "Not logged in");
            }
            return account;
        }

        private static void Fail(Action<PlayFabError> errorCallback, string message)
        {
            if (errorCallback != null)
            {
                errorCallback(new PlayFabError { ErrorMessage = message });
            }
        }
    }

    /// <summary>Host/test-side controls of the in-memory PlayFab back end.</summary>
    public static class PlayFabHost
    {
        internal class Account
        {
            public string PlayFabId;
            public string FacebookId;
            public Dictionary<string, string> Data = new Dictionary<string, string>();
            public List<UserFacebookInfo> FacebookFriends = new List<UserFacebookInfo>();
        }

        public class UpdateUserDataCall
        {
            public string PlayFabId;
            /// <summary>Keys in the order the request's dictionary gave them.</summary>
            public List<string> Keys = new List<string>();
            public Dictionary<string, string> Data = new Dictionary<string, string>();
            public bool Failed;
        }

        private static readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();
        private static readonly Dictionary<string, Account> _accountsByFacebookId = new Dictionary<string, Account>();
        private static int _failNextCalls;
        private static int _nextId;

        /// <summary>Every UpdateUserData call, failed ones included, in call order.</summary>
        public static readonly List<UpdateUserDataCall> UpdateUserDataCalls = new List<UpdateUserDataCall>();

        /// <summary>PlayFab id of the last successful login, null before any.</summary>
        public static string LoggedInPlayFabId { get; internal set; }

        public static void Reset()
        {
            _tokens.Clear();
            _accountsByFacebookId.Clear();
            _failNextCalls = 0;
            _nextId = 0;
            UpdateUserDataCalls.Clear();
            LoggedInPlayFabId = null;
        }

        /// <summary>Maps a Facebook access token to its user. Unregistered tokens are their own user id.</summary>
        public static void RegisterFacebookToken(string token, string facebookId)
        {
            _tokens[token] = facebookId;
        }

        /// <summary>The next n PlayFabClientAPI calls answer through their error callback.</summary>
        public static void FailNextCalls(int n)
        {
            _failNextCalls = n;
        }

        /// <summary>Adds a Facebook friend to the account of facebookId (the account is created if missing).</summary>
        public static void AddFacebookFriend(string facebookId, string friendFacebookId, string friendFullName)
        {
            Account account = FindAccount(facebookId) ?? CreateAccount(facebookId);
            account.FacebookFriends.Add(new UserFacebookInfo { FacebookId = friendFacebookId, FullName = friendFullName });
        }

        /// <summary>Stores a value in the account of facebookId (the account is created if missing).</summary>
        public static void SetUserData(string facebookId, string key, string value)
        {
            Account account = FindAccount(facebookId) ?? CreateAccount(facebookId);
            account.Data[key] = value;
        }

        /// <summary>The stored user data of the account of facebookId, or null if it has none.</summary>
        public static Dictionary<string, string> GetUserData(string facebookId)
        {
            Account account = FindAccount(facebookId);
            return account != null ? account.Data : null;
        }

        /// <summary>The PlayFab id of the account of facebookId, or null if it has none.</summary>
        public static string GetPlayFabId(string facebookId)
        {
            Account account = FindAccount(facebookId);
            return account != null ? account.PlayFabId : null;
        }

        internal static string FacebookIdForToken(string token)
        {
            string facebookId;
            return _tokens.TryGetValue(token, out facebookId) ? facebookId : token;
        }

        internal static Account FindAccount(string facebookId)
        {
            Account account;
            if (facebookId != null && _accountsByFacebookId.TryGetValue(facebookId, out account))
            {
                return account;
            }
            return null;
        }

        internal static Account CreateAccount(string facebookId)
        {
            _nextId++;
            // The real service generates PlayFab ids; here they come from a counter, so the first
            // account after Reset is PF00000001 and the second is PF00000002.
            var account = new Account { FacebookId = facebookId, PlayFabId = "PF" + _nextId.ToString("X8") };
            _accountsByFacebookId[facebookId] = account;
            return account;
        }

        internal static Account LoggedInAccount()
        {
            if (LoggedInPlayFabId == null)
            {
                return null;
            }
            foreach (Account account in _accountsByFacebookId.Values)
            {
                if (account.PlayFabId == LoggedInPlayFabId)
                {
                    return account;
                }
            }
            return null;
        }

        internal static bool ConsumeFailure(Action<PlayFabError> errorCallback)
        {
            if (_failNextCalls <= 0)
            {
                return false;
            }
            _failNextCalls--;
            if (errorCallback != null)
            {
                errorCallback(new PlayFabError { ErrorMessage = "Failure forced by PlayFabHost.FailNextCalls" });
            }
            return true;
        }
    }
}

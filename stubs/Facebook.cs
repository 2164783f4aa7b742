// Stand-in for the Facebook SDK for Unity (Facebook.Unity): login state and access token, app requests,
// a few graph calls (pictures, the user's friends, the user's app requests, deleting a request) and app
// events. Everything is kept in memory; callbacks run at once. FacebookHost is the test/host side.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    /// <summary>
    /// The real Facebook.Unity.HttpMethod also has POST. This stub has only GET and DELETE, so code
    /// that posts to the Graph API cannot be built against it.
    /// </summary>
    public enum HttpMethod
    {
        GET,
        DELETE
    }

    public enum OGActionType
    {
        SEND,
        ASKFOR
    }

    /// <summary>What every callback result carries. Error is null or empty on success.</summary>
    public interface IResult
    {
        /// <summary>
        /// The real IResult also carries a Cancelled flag. Here a cancelled request dialog shows
        /// only as a result whose Error, RawResult and ResultDictionary are all null.
        /// </summary>
        string Error { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IGraphResult : IResult
    {
        /// <summary>Set for picture calls only.</summary>
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }

        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }
    }

    public static class FB
    {
        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// Graph calls understood: GET "/{id}/picture" (a blank texture), GET "/me" or "/me?fields=..."
        /// (id and name), GET "/me/friends", GET "/me/apprequests" (requests still pending for the
        /// logged-in user), DELETE "/{requestId}" (the sender deletes the whole request, a recipient
        /// deletes it for themselves only).
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            // The real FB.API sends the query to the Graph API and calls back later. This stub
            // answers from memory through FacebookHost.Graph and calls back before returning. It
            // also lacks the real overload's optional form data argument.
            GraphResult result = FacebookHost.Graph(query, method);
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>Records one request to all of "to" and reports its id and recipients.</summary>
        public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            // The real FB.AppRequest opens a dialog and reports only after the player acts. This
            // stub records the request at once, with no dialog, and calls back before returning.
            AppRequestResult result = FacebookHost.Send(message, actionType, objectId, to, data, title);
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            // The real call sends the event to Facebook. Here it is only stored, with a copy of
            // its parameters, for FacebookHost.AppEvents.
            FacebookHost.RecordEvent(logEvent, valueToSum, parameters);
        }
    }

    /// <summary>One app request as recorded by FB.AppRequest.</summary>
    public class FacebookAppRequest
    {
        public string Id;
        public string SenderId;
        /// <summary>Recipients who have not deleted it yet; the request is dropped when none are left.</summary>
        public List<string> RecipientIds = new List<string>();
        public string Message;
        public OGActionType ActionType;
        public string ObjectId;
        public string Data;
        public string Title;
    }

    /// <summary>One app event as recorded by FB.LogAppEvent.</summary>
    public class FacebookAppEvent
    {
        public string Name;
        public float? ValueToSum;
        public Dictionary<string, object> Parameters = new Dictionary<string, object>();
    }

    /// <summary>Test/host controls for the Facebook stand-in.</summary>
    public static class FacebookHost
    {
        private class User
        {
            public string Id;
            public string Name;
            public List<string> FriendIds = new List<string>();
        }

        private static readonly Dictionary<string, User> s_users = new Dictionary<string, User>();
        private static readonly List<FacebookAppRequest> s_requests = new List<FacebookAppRequest>();
        private static readonly List<FacebookAppEvent> s_events = new List<FacebookAppEvent>();
        private static int s_nextRequest;
        private static int s_nextToken;

        /// <summary>Requests still pending, in the order they were sent.</summary>
        public static IReadOnlyList<FacebookAppRequest> Requests
        {
            get { return s_requests; }
        }

        /// <summary>App events in the order they were logged.</summary>
        public static IReadOnlyList<FacebookAppEvent> AppEvents
        {
            get { return s_events; }
        }

        /// <summary>While set, the player cancels every app request dialog: nothing is sent and no recipients come back.</summary>
        public static bool CancelRequests;

        /// <summary>Logged out, no users, no requests, no events.</summary>
        public static void Reset()
        {
            CancelRequests = false;
            s_users.Clear();
            s_requests.Clear();
            s_events.Clear();
            s_nextRequest = 0;
            s_nextToken = 0;
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// Logs the user in with a fresh token. The friends are made known users, and friendship goes
        /// both ways, so a friend switched to later sees this user among their friends.
        /// </summary>
        public static void LogIn(string userId, string name, params (string id, string name)[] friends)
        {
            User user = GetOrAddUser(userId, name);
            if (friends != null)
            {
                foreach ((string id, string name) friend in friends)
                {
                    User other = GetOrAddUser(friend.id, friend.name);
                    if (!user.FriendIds.Contains(other.Id))
                    {
                        user.FriendIds.Add(other.Id);
                    }
                    if (!other.FriendIds.Contains(user.Id))
                    {
                        other.FriendIds.Add(user.Id);
                    }
                }
            }
            SetCurrent(user);
        }

        /// <summary>
        /// Logs in as another user, e.g. a recipient, to read what they received. A user not met before
        /// is added with their id as name and no friends.
        /// </summary>
        public static void SwitchUser(string userId)
        {
            SetCurrent(GetOrAddUser(userId, null));
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        private static User GetOrAddUser(string id, string name)
        {
            User user;
            if (!s_users.TryGetValue(id, out user))
            {
                user = new User { Id = id, Name = name ?? id };
                s_users[id] = user;
            }
            else if (name != null)
            {
                user.Name = name;
            }
            return user;
        }

        private static void SetCurrent(User user)
        {
            s_nextToken++;
            AccessToken.CurrentAccessToken = new AccessToken(string.Format("token_{0}_{1}", user.Id, s_nextToken), user.Id);
        }

        private static User CurrentUser()
        {
            AccessToken token = AccessToken.CurrentAccessToken;
            return token == null ? null : GetOrAddUser(token.UserId, null);
        }

        internal static AppRequestResult Send(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data, string title)
        {
            if (CancelRequests)
            {
                // Where the real SDK would set Cancelled on the result, this stub returns a result
                // with every field null. The caller has to read a null RequestID and a null To as
                // a cancel.
                return new AppRequestResult(null, null, null, null);
            }
            User me = CurrentUser();
            if (me == null)
            {
                return AppRequestResult.Failed("Not logged in.");
            }
            List<string> recipients = new List<string>();
            if (to != null)
            {
                foreach (string id in to)
                {
                    if (!string.IsNullOrEmpty(id) && !recipients.Contains(id))
                    {
                        recipients.Add(id);
                    }
                }
            }
            if (recipients.Count == 0)
            {
                return AppRequestResult.Failed("No recipients.");
            }

            s_nextRequest++;
            FacebookAppRequest request = new FacebookAppRequest
            {
                Id = (900000000000000L + s_nextRequest).ToString(),
                SenderId = me.Id,
                RecipientIds = new List<string>(recipients),
                Message = message,
                ActionType = actionType,
                ObjectId = objectId,
                Data = data,
                Title = title
            };
            s_requests.Add(request);

            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict["request"] = request.Id;
            dict["to"] = new List<object>(recipients);
            return new AppRequestResult(null, dict, request.Id, recipients);
        }

        internal static void RecordEvent(string name, float? valueToSum, Dictionary<string, object> parameters)
        {
            FacebookAppEvent appEvent = new FacebookAppEvent { Name = name, ValueToSum = valueToSum };
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> pair in parameters)
                {
                    appEvent.Parameters[pair.Key] = pair.Value;
                }
            }
            s_events.Add(appEvent);
        }

        internal static GraphResult Graph(string query, HttpMethod method)
        {
            string path = query ?? string.Empty;
            string queryString = string.Empty;
            int mark = path.IndexOf('?');
            if (mark >= 0)
            {
                queryString = path.Substring(mark + 1);
                path = path.Substring(0, mark);
            }
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return GraphResult.Failed("Empty graph path.");
            }

            User me = CurrentUser();
            string first = parts[0];
            bool aboutMe = first == "me" || (me != null && first == me.Id);

            if (method == HttpMethod.GET && parts.Length == 2 && parts[1] == "picture")
            {
                if (first == "me" && me == null)
                {
                    return GraphResult.Failed("An active access token must be used.");
                }
                int width = QueryInt(queryString, "width", 50);
                int height = QueryInt(queryString, "height", width);
                // The real call fetches the actual profile picture. This stub returns a blank
                // texture sized from the query string instead. Width defaults to 50 and height
                // defaults to the width, and only positive integers are taken: "?width=120" gives
                // 120x120, and "?width=0" gives 50x50.
                return new GraphResult(null, new Dictionary<string, object>(), new Texture2D(width, height));
            }

            if (me == null)
            {
                return GraphResult.Failed("An active access token must be used.");
            }

            if (method == HttpMethod.DELETE && parts.Length == 1)
            {
                return Delete(me, first);
            }

            if (method == HttpMethod.GET && aboutMe && parts.Length == 1)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict["id"] = me.Id;
                dict["name"] = me.Name;
                return new GraphResult(null, dict, null);
            }

            if (method == HttpMethod.GET && aboutMe && parts.Length == 2 && parts[1] == "friends")
            {
                List<object> list = new List<object>();
                foreach (string id in me.FriendIds)
                {
                    list.Add(UserEntry(id));
                }
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict["data"] = list;
                return new GraphResult(null, dict, null);
            }

            if (method == HttpMethod.GET && aboutMe && parts.Length == 2 && parts[1] == "apprequests")
            {
                List<object> list = new List<object>();
                foreach (FacebookAppRequest request in s_requests)
                {
                    if (request.RecipientIds.Contains(me.Id))
                    {
                        Dictionary<string, object> entry = new Dictionary<string, object>();
                        entry["id"] = request.Id;
                        entry["from"] = UserEntry(request.SenderId);
                        entry["to"] = UserEntry(me.Id);
                        entry["message"] = request.Message;
                        entry["data"] = request.Data;
                        entry["title"] = request.Title;
                        entry["action_type"] = request.ActionType.ToString();
                        Dictionary<string, object> ogObject = new Dictionary<string, object>();
                        ogObject["id"] = request.ObjectId;
                        entry["object"] = ogObject;
                        list.Add(entry);
                    }
                }
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict["data"] = list;
                return new GraphResult(null, dict, null);
            }

            return GraphResult.Failed(string.Format("Unsupported {0} request: {1}", method, query));
        }

        private static GraphResult Delete(User me, string requestId)
        {
            FacebookAppRequest request = s_requests.Find(x => x.Id == requestId);
            if (request == null)
            {
                return GraphResult.Failed(string.Format("Unknown request id: {0}", requestId));
            }
            if (request.SenderId == me.Id)
            {
                s_requests.Remove(request);
            }
            else if (request.RecipientIds.Remove(me.Id))
            {
                if (request.RecipientIds.Count == 0)
                {
                    s_requests.Remove(request);
                }
            }
            else
            {
                return GraphResult.Failed(string.Format("Request {0} is not for this user.", requestId));
            }
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict["success"] = true;
            return new GraphResult(null, dict, null);
        }

        private static Dictionary<string, object> UserEntry(string id)
        {
            Dictionary<string, object> entry = new Dictionary<string, object>();
            entry["id"] = id;
            entry["name"] = GetOrAddUser(id, null).Name;
            return entry;
        }

        private static int QueryInt(string queryString, string key, int fallback)
        {
            foreach (string pair in queryString.Split('&'))
            {
                int eq = pair.IndexOf('=');
                int value;
                if (eq > 0 && pair.Substring(0, eq) == key && int.TryParse(pair.Substring(eq + 1), out value) && value > 0)
                {
                    return value;
                }
            }
            return fallback;
        }
    }

    internal class GraphResult : IGraphResult
    {
        public string Error { get; private set; }
        public string RawResult { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public Texture2D Texture { get; private set; }

        public GraphResult(string error, Dictionary<string, object> dict, Texture2D texture)
        {
            Error = error;
            ResultDictionary = dict;
            RawResult = dict == null ? null : JsonSerializer.Serialize(dict);
            Texture = texture;
        }

        public static GraphResult Failed(string error)
        {
            return new GraphResult(error, null, null);
        }
    }

    internal class AppRequestResult : IAppRequestResult
    {
        public string Error { get; private set; }
        public string RawResult { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RequestID { get; private set; }
        public IEnumerable<string> To { get; private set; }

        public AppRequestResult(string error, Dictionary<string, object> dict, string requestId, List<string> to)
        {
            Error = error;
            ResultDictionary = dict;
            RawResult = dict == null ? null : JsonSerializer.Serialize(dict);
            RequestID = requestId;
            To = to;
        }

        public static AppRequestResult Failed(string error)
        {
            return new AppRequestResult(error, null, null, null);
        }
    }
}

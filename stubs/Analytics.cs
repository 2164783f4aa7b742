// Stand-in for Unity Analytics (namespaces UnityEngine.Analytics and
// UnityEngine.Analytics.Experimental): Analytics.CustomEvent and AnalyticsEvent.LevelQuit. Each
// event is recorded (name and a copy of its parameters) on AnalyticsHost so a test can read it back.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            AnalyticsHost.Events.Add(new AnalyticsRecord(customEventName, eventData));
        }
    }

    /// <summary>One recorded analytics event: its name and a copy of its parameters.</summary>
    public class AnalyticsRecord
    {
        public readonly string Name;
        public readonly Dictionary<string, object> Parameters;

        public AnalyticsRecord(string name, IDictionary<string, object> parameters)
        {
            Name = name;
            Parameters = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters);
        }
    }

    /// <summary>
    /// Test/host-side record of the analytics events sent.
    /// </summary>
    public static class AnalyticsHost
    {
        /// <summary>Every event sent, in order.</summary>
        public static readonly List<AnalyticsRecord> Events = new List<AnalyticsRecord>();

        public static void Reset()
        {
            Events.Clear();
        }
    }
}

namespace UnityEngine.Analytics.Experimental
{
    public static class AnalyticsEvent
    {
        /// <summary>Name under which LevelQuit events are recorded.</summary>
        public const string LevelQuitName = "level_quit";
        /// <summary>Parameter keys LevelQuit adds for its level index and level name.</summary>
        public const string LevelIndexKey = "level_index";
        public const string LevelNameKey = "level_name";

        public static void LevelQuit(int levelIndex, string levelName, IDictionary<string, object> eventData)
        {
            var record = new AnalyticsRecord(LevelQuitName, eventData);
            record.Parameters[LevelIndexKey] = levelIndex;
            record.Parameters[LevelNameKey] = levelName;
            AnalyticsHost.Events.Add(record);
        }
    }
}

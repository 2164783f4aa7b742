// Stand-in for the AppsFlyer SDK for Unity (global namespace: AppsFlyer, AFInAppEvents) and the
// Adjust SDK for Unity (namespace com.adjust.sdk: Adjust, AdjustEvent). Both only record the events
// they are given on AttributionHost so a test can read them back.
using System.Collections.Generic;

public static class AFInAppEvents
{
    public const string CURRENCY = "currency";
    public const string REVENUE = "revenue";
    public const string QUANTITY = "quantity";
}

public static class AppsFlyer
{
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        AttributionHost.AppsFlyerEvents.Add(new AppsFlyerEventRecord(eventName, eventValues));
    }
}

/// <summary>One AppsFlyer.trackRichEvent call: the name and a copy of the values given.</summary>
public class AppsFlyerEventRecord
{
    public readonly string Name;
    public readonly Dictionary<string, string> Values;

    public AppsFlyerEventRecord(string name, Dictionary<string, string> values)
    {
        Name = name;
        Values = values == null ? null : new Dictionary<string, string>(values);
    }
}

/// <summary>
/// Test/host-side records for the AppsFlyer and Adjust stand-ins.
/// </summary>
public static class AttributionHost
{
    /// <summary>Every AppsFlyer.trackRichEvent call, in order.</summary>
    public static readonly List<AppsFlyerEventRecord> AppsFlyerEvents = new List<AppsFlyerEventRecord>();
    /// <summary>Every event passed to Adjust.trackEvent, in order.</summary>
    public static readonly List<com.adjust.sdk.AdjustEvent> AdjustEvents = new List<com.adjust.sdk.AdjustEvent>();

    /// <summary>Tokens of the events passed to Adjust.trackEvent, in order.</summary>
    public static List<string> AdjustEventTokens
    {
        get
        {
            var tokens = new List<string>();
            foreach (var adjustEvent in AdjustEvents)
            {
                tokens.Add(adjustEvent == null ? null : adjustEvent.EventToken);
            }
            return tokens;
        }
    }

    public static void Reset()
    {
        AppsFlyerEvents.Clear();
        AdjustEvents.Clear();
    }
}

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public readonly string EventToken;

        public AdjustEvent(string eventToken)
        {
            EventToken = eventToken;
        }
    }

    public static class Adjust
    {
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            AttributionHost.AdjustEvents.Add(adjustEvent);
        }
    }
}

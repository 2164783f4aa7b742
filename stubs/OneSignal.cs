// Stand-in for the OneSignal push SDK for Unity (namespace OneSignalPush): the init chain
// StartInit(...).HandleNotificationOpened(...).EndInit() and SendTag. It records the start (app id,
// project number), the opened handler and the tags on OneSignalHost.
using System.Collections.Generic;

namespace OneSignalPush
{
    /// <summary>What an opened-notification handler receives. The game reads nothing from it.</summary>
    public class OSNotificationOpenedResult
    {
    }

    public static class OneSignal
    {
        public delegate void NotificationOpened(OSNotificationOpenedResult result);

        /// <summary>The chain returned by StartInit; EndInit completes the start.</summary>
        public class InitBuilder
        {
            internal string appId;
            internal string googleProjectNumber;
            internal NotificationOpened openedHandler;

            public InitBuilder HandleNotificationOpened(NotificationOpened handler)
            {
                openedHandler = handler;
                return this;
            }

            public void EndInit()
            {
                OneSignalHost.InitCount++;
                OneSignalHost.AppId = appId;
                OneSignalHost.GoogleProjectNumber = googleProjectNumber;
                OneSignalHost.OpenedHandler = openedHandler;
            }
        }

        public static InitBuilder StartInit(string appId, string googleProjectNumber)
        {
            var builder = new InitBuilder();
            builder.appId = appId;
            builder.googleProjectNumber = googleProjectNumber;
            return builder;
        }

        public static void SendTag(string key, string value)
        {
            OneSignalHost.Tags[key] = value;
        }
    }

    /// <summary>
    /// Test/host-side record of the OneSignal stand-in.
    /// </summary>
    public static class OneSignalHost
    {
        /// <summary>Number of completed init chains (EndInit calls).</summary>
        public static int InitCount;
        /// <summary>App id of the last completed init (null before any).</summary>
        public static string AppId;
        public static string GoogleProjectNumber;
        /// <summary>Opened-notification handler registered by the last completed init.</summary>
        public static OneSignal.NotificationOpened OpenedHandler;
        /// <summary>Tags sent, key to latest value.</summary>
        public static readonly Dictionary<string, string> Tags = new Dictionary<string, string>();

        public static void Reset()
        {
            InitCount = 0;
            AppId = null;
            GoogleProjectNumber = null;
            OpenedHandler = null;
            Tags.Clear();
        }

        /// <summary>Reports a notification being opened to the registered handler, if any.</summary>
        public static void OpenNotification()
        {
            if (OpenedHandler != null)
            {
                OpenedHandler(new OSNotificationOpenedResult());
            }
        }
    }
}

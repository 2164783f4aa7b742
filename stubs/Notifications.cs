// Stand-in for the local-notifications plug-in (global namespace: Notification,
// NotificationManager). Scheduling and cancelling are recorded on NotificationsHost, which also
// keeps the notifications still pending by id, so a test can read them back.
using System.Collections.Generic;
using UnityEngine;

public class Notification
{
    public string SmallIcon { get; private set; }
    public string Title { get; private set; }
    public string Message { get; private set; }
    public bool SoundEnabled { get; private set; }
    public bool Sticky { get; private set; }
    public Texture2D LargeIcon { get; private set; }

    public Notification(string smallIcon, string title, string message)
    {
        SmallIcon = smallIcon;
        Title = title;
        Message = message;
    }

    public void EnableSound(bool enabled)
    {
        SoundEnabled = enabled;
    }

    public void SetSticky(bool sticky)
    {
        Sticky = sticky;
    }

    public void SetLargeIcon(Texture2D icon)
    {
        LargeIcon = icon;
    }
}

public static class NotificationManager
{
    /// <summary>
    /// Schedules notification under id after delayMs milliseconds. The game always passes -1 as
    /// the last argument; it is recorded as given. A new schedule replaces a pending one with the
    /// same id.
    /// </summary>
    public static void ShowNotification(int id, Notification notification, long delayMs, long interval)
    {
        var scheduled = new ScheduledNotification(id, notification, delayMs, interval);
        NotificationsHost.Scheduled.Add(scheduled);
        NotificationsHost.Pending[id] = scheduled;
    }

    public static void Cancel(int id)
    {
        NotificationsHost.Cancelled.Add(id);
        NotificationsHost.Pending.Remove(id);
    }
}

/// <summary>One NotificationManager.ShowNotification call.</summary>
public class ScheduledNotification
{
    public readonly int Id;
    public readonly Notification Notification;
    public readonly long DelayMs;
    public readonly long Interval;

    public ScheduledNotification(int id, Notification notification, long delayMs, long interval)
    {
        Id = id;
        Notification = notification;
        DelayMs = delayMs;
        Interval = interval;
    }
}

/// <summary>
/// Test/host-side record of the notifications stand-in.
/// </summary>
public static class NotificationsHost
{
    /// <summary>Every ShowNotification call, in order.</summary>
    public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();
    /// <summary>Every id passed to Cancel, in order.</summary>
    public static readonly List<int> Cancelled = new List<int>();
    /// <summary>Notifications scheduled and not cancelled since, by id (latest schedule wins).</summary>
    public static readonly Dictionary<int, ScheduledNotification> Pending = new Dictionary<int, ScheduledNotification>();

    public static void Reset()
    {
        Scheduled.Clear();
        Cancelled.Clear();
        Pending.Clear();
    }
}

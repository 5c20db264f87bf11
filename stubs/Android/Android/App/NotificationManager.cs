// Stand-in for the Android host (Android.App.NotificationManager, Notification, NotificationChannel): written from this app's calls.
using System;
using System.Collections.Generic;

namespace Android.App
{
    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2,
        Lights = 4,
        All = -1
    }

    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5
    }

    public partial class Notification : Java.Lang.Object
    {
        public string StandInTitle { get; internal set; }

        public string StandInText { get; internal set; }

        public string StandInChannelId { get; internal set; }

        /// <summary>The line shown in the console: "title: text".</summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(StandInTitle) ? StandInText ?? string.Empty : StandInTitle + ": " + StandInText;
        }
    }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }

        public string Description { get; set; }
    }

    /// <summary>
    /// Shown notifications are the lines of Android.StandIn.SystemServices.Notifications (one per id, in order).
    /// </summary>
    public partial class NotificationManager : Java.Lang.Object
    {
        static readonly List<int> Ids = new List<int>();

        public void Notify(int id, Notification notification)
        {
            var lines = Android.StandIn.SystemServices.Notifications;
            lock (lines)
            {
                int index = Ids.IndexOf(id);
                if (index >= 0)
                {
                    lines[index] = notification.ToString();
                }
                else
                {
                    Ids.Add(id);
                    lines.Add(notification.ToString());
                }
            }
        }

        public void Cancel(int id)
        {
            var lines = Android.StandIn.SystemServices.Notifications;
            lock (lines)
            {
                int index = Ids.IndexOf(id);
                if (index >= 0)
                {
                    Ids.RemoveAt(index);
                    lines.RemoveAt(index);
                }
            }
        }

        public void CancelAll()
        {
            var lines = Android.StandIn.SystemServices.Notifications;
            lock (lines)
            {
                Ids.Clear();
                lines.Clear();
            }
        }

        /// <summary>
        /// The channel is dropped, so its name, importance and description have no effect here;
        /// Android registers it and uses it for notifications posted to its id.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }
    }
}

// Stand-in for the Android host (Android.App.AlarmManager): written from this app's calls.
using System.Collections.Generic;

namespace Android.App
{
    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3
    }

    /// <summary>
    /// Alarms wait until the console fires them (Android.StandIn.SystemServices.FirePending). Setting an alarm for a
    /// PendingIntent equal to a pending one replaces it, as on Android.
    /// </summary>
    public partial class AlarmManager : Java.Lang.Object
    {
        internal sealed class Alarm
        {
            public PendingIntent Operation;
            public long TriggerAtMillis;
        }

        internal static readonly List<Alarm> Pending = new List<Alarm>();

        public void SetAlarmClock(AlarmClockInfo info, PendingIntent operation)
        {
            Keep(info.TriggerTime, operation);
        }

        public void SetWindow(AlarmType type, long windowStartMillis, long windowLengthMillis, PendingIntent operation)
        {
            Keep(windowStartMillis, operation);
        }

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Keep(triggerAtMillis, operation);
        }

        public void SetExact(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Keep(triggerAtMillis, operation);
        }

        public void SetExactAndAllowWhileIdle(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Keep(triggerAtMillis, operation);
        }

        public void Cancel(PendingIntent operation)
        {
            lock (Pending)
            {
                Pending.RemoveAll(a => a.Operation.Equals(operation));
            }
        }

        /// <summary>
        /// The alarm type and window length are ignored. Alarms fire only when the console asks,
        /// never at their trigger time as on Android.
        /// </summary>
        static void Keep(long triggerAtMillis, PendingIntent operation)
        {
            lock (Pending)
            {
                Pending.RemoveAll(a => a.Operation.Equals(operation));
                Pending.Add(new Alarm { Operation = operation, TriggerAtMillis = triggerAtMillis });
            }
        }

        /// <summary>Sends every pending alarm's PendingIntent once (alarms set while firing wait for the next call).</summary>
        internal static int FireAll()
        {
            List<Alarm> due;
            lock (Pending)
            {
                due = new List<Alarm>(Pending);
                Pending.Clear();
            }
            foreach (Alarm alarm in due)
            {
                alarm.Operation.Send();
            }
            return due.Count;
        }

        public partial class AlarmClockInfo : Java.Lang.Object
        {
            public AlarmClockInfo(long triggerTime, PendingIntent showIntent)
            {
                TriggerTime = triggerTime;
                ShowIntent = showIntent;
            }

            public long TriggerTime { get; }

            public PendingIntent ShowIntent { get; }
        }
    }
}

// Stand-in for the Android host (the main looper): one UI thread with a SynchronizationContext.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.StandIn
{
    /// <summary>The UI thread: a queue of work run one item at a time, as Android's main looper.</summary>
    public sealed class MainThread : SynchronizationContext
    {
        private readonly object gate = new object();
        private readonly Queue<Action> queue = new Queue<Action>();
        private readonly List<KeyValuePair<DateTime, Action>> delayed = new List<KeyValuePair<DateTime, Action>>();
        private readonly Thread thread;
        private bool busy;
        private int operations;
        private long lastActivity;

        public MainThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        /// <summary>async void methods started on the UI thread that have not finished yet.</summary>
        public int Operations => Volatile.Read(ref operations);

        public override void Post(SendOrPostCallback d, object state)
        {
            Enqueue(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            Run(() => d(state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref operations);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref operations);
            Touch();
        }

        public void Enqueue(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
            Touch();
        }

        public void EnqueueDelayed(Action action, long delayMillis)
        {
            if (delayMillis <= 0)
            {
                Enqueue(action);
                return;
            }
            lock (gate)
            {
                // Due times use the wall clock, so a clock change moves them; Android's queue uses
                // uptime.
                delayed.Add(new KeyValuePair<DateTime, Action>(DateTime.UtcNow.AddMilliseconds(delayMillis), action));
                Monitor.PulseAll(gate);
            }
        }

        public void Run(Action action)
        {
            if (IsCurrent)
            {
                action();
                return;
            }
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Enqueue(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>True when nothing is queued or running on the UI thread (delayed posts due later do not count).</summary>
        public bool IsQueueEmpty
        {
            get
            {
                lock (gate)
                {
                    return queue.Count == 0 && !busy && !HasDue();
                }
            }
        }

        /// <summary>Milliseconds since the UI thread last received or finished work.</summary>
        public long QuietMillis => (DateTime.UtcNow.Ticks - Interlocked.Read(ref lastActivity)) / TimeSpan.TicksPerMillisecond;

        /// <summary>Time of the next delayed post, or null.</summary>
        public DateTime? NextDelayed
        {
            get
            {
                lock (gate)
                {
                    DateTime? next = null;
                    foreach (KeyValuePair<DateTime, Action> item in delayed)
                    {
                        if (next == null || item.Key < next)
                        {
                            next = item.Key;
                        }
                    }
                    return next;
                }
            }
        }

        private bool HasDue()
        {
            DateTime now = DateTime.UtcNow;
            foreach (KeyValuePair<DateTime, Action> item in delayed)
            {
                if (item.Key <= now)
                {
                    return true;
                }
            }
            return false;
        }

        private void Touch()
        {
            Interlocked.Exchange(ref lastActivity, DateTime.UtcNow.Ticks);
        }

        private void Loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Action next = null;
                lock (gate)
                {
                    while (next == null)
                    {
                        DateTime now = DateTime.UtcNow;
                        for (int i = 0; i < delayed.Count; i++)
                        {
                            // Posts that fall due together run in posting order, not by due time
                            // as Android orders them.
                            if (delayed[i].Key <= now)
                            {
                                queue.Enqueue(delayed[i].Value);
                                delayed.RemoveAt(i);
                                i--;
                            }
                        }
                        if (queue.Count > 0)
                        {
                            next = queue.Dequeue();
                            busy = true;
                            break;
                        }
                        int wait = Timeout.Infinite;
                        foreach (KeyValuePair<DateTime, Action> item in delayed)
                        {
                            int ms = (int)Math.Max(1, (item.Key - now).TotalMilliseconds);
                            wait = wait == Timeout.Infinite ? ms : Math.Min(wait, ms);
                        }
                        Monitor.Wait(gate, wait);
                    }
                }
                try
                {
                    next();
                }
                catch (Exception e)
                {
                    // The loop keeps running after this; by default an uncaught exception on
                    // Android's main thread ends the process.
                    Phone.ReportUnhandled(e);
                }
                finally
                {
                    lock (gate)
                    {
                        busy = false;
                    }
                    Touch();
                }
            }
        }
    }
}

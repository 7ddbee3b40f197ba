// Stands in for Android's main Looper and its Handler: the app's one UI thread. Work posted with
// Device.BeginInvokeOnMainThread, `await` continuations (this is the thread's
// SynchronizationContext), Device.StartTimer timers and the animation ticker all run here, one at
// a time, on the thread that pumps the loop. The loop counts what is still pending (posted work,
// async void handlers that have not finished, timers, HTTP requests in flight) so that the text
// device can wait until the app is idle before it prints the screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class MainLoop : SynchronizationContext
    {
        static readonly ActivityListener httpListener;
        static int requestsInFlight;

        readonly object gate = new object();
        readonly Queue<KeyValuePair<SendOrPostCallback, object>> queue = new Queue<KeyValuePair<SendOrPostCallback, object>>();
        readonly List<LoopTimer> timers = new List<LoopTimer>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        int operations;
        int stuckOperations;

        static MainLoop()
        {
            // HttpClient reports each request as an Activity of the "System.Net.Http" source.
            httpListener = new ActivityListener
            {
                ShouldListenTo = source => source.Name == "System.Net.Http",
                Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.PropagationData,
                ActivityStarted = activity => Interlocked.Increment(ref requestsInFlight),
                ActivityStopped = activity => Interlocked.Decrement(ref requestsInFlight)
            };
            ActivitySource.AddActivityListener(httpListener);
        }

        public MainLoop()
        {
            Thread = Thread.CurrentThread;
        }

        /// <summary>The loop of the app, made by Forms.Init().</summary>
        public static MainLoop Instance { get; internal set; }

        /// <summary>The thread that pumps the loop (the "main thread").</summary>
        public Thread Thread { get; private set; }

        /// <summary>Exceptions thrown by work run on the loop, not yet shown.</summary>
        public ConcurrentQueue<Exception> Errors { get; } = new ConcurrentQueue<Exception>();

        /// <summary>async void handlers started on this loop that have not finished.</summary>
        public int PendingOperations => Volatile.Read(ref operations);

        public static int RequestsInFlight => Volatile.Read(ref requestsInFlight);

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (gate)
            {
                queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
                Monitor.PulseAll(gate);
            }
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref operations);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref operations);
            Wake();
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>Calls callback every interval on the loop until it returns false.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var ms = Math.Max(1, (long)interval.TotalMilliseconds);
            lock (gate)
            {
                timers.Add(new LoopTimer { Interval = ms, Due = clock.ElapsedMilliseconds + ms, Callback = callback });
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>True while work is queued, a timer runs or an HTTP request is in flight; async void
        /// handlers count too unless <paramref name="ignoreOperations"/> (e.g. one awaits an alert),
        /// except those that outlasted a whole wait with nothing else pending.</summary>
        public bool IsBusy(bool ignoreOperations)
        {
            lock (gate)
            {
                if (queue.Count > 0 || timers.Count > 0)
                {
                    return true;
                }
            }
            int pending = PendingOperations;
            if (pending < stuckOperations)
            {
                stuckOperations = pending;
            }
            return RequestsInFlight > 0 || (!ignoreOperations && pending > stuckOperations);
        }

        /// <summary>Runs action on the loop's thread (the calling one) with the loop as its
        /// SynchronizationContext; an exception goes to Errors.</summary>
        public void Invoke(Action action)
        {
            var previous = SynchronizationContext.Current;
            Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(this);
            try
            {
                Run(action);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>Runs posted work and due timers until the app stays idle for a moment, or until
        /// cap has passed. afterEachRound runs when the queue is drained (the platform's own work,
        /// e.g. sending Appearing to pages that came up). Returns false when the cap was hit.</summary>
        public bool RunUntilIdle(TimeSpan cap, Func<bool> ignoreOperations, Action afterEachRound)
        {
            var settle = TimeSpan.FromMilliseconds(60);
            var start = clock.Elapsed;
            TimeSpan? quietSince = null;
            bool idle = false;
            Invoke(() =>
            {
                while (true)
                {
                    RunDue();
                    Run(() => afterEachRound?.Invoke());
                    if (!IsBusy(ignoreOperations()))
                    {
                        quietSince = quietSince ?? clock.Elapsed;
                        if (clock.Elapsed - quietSince.Value >= settle)
                        {
                            idle = true;
                            return;
                        }
                    }
                    else
                    {
                        quietSince = null;
                    }
                    if (clock.Elapsed - start >= cap)
                    {
                        // Handlers that still wait with nothing queued, timed or requested wait
                        // for good (e.g. on a task no one completes): later commands do not wait
                        // for them again.
                        if (!IsBusy(true))
                        {
                            stuckOperations = PendingOperations;
                        }
                        return;
                    }
                    WaitForWork(10);
                }
            });
            return idle;
        }

        void RunDue()
        {
            // Posted work first (including work that it posts), then timers that are due.
            for (int round = 0; round < 10000; round++)
            {
                KeyValuePair<SendOrPostCallback, object> item;
                lock (gate)
                {
                    if (queue.Count == 0)
                    {
                        break;
                    }
                    item = queue.Dequeue();
                }
                Run(() => item.Key(item.Value));
            }
            List<LoopTimer> due;
            lock (gate)
            {
                long now = clock.ElapsedMilliseconds;
                due = timers.FindAll(t => t.Due <= now);
            }
            foreach (var timer in due)
            {
                bool again = false;
                Run(() => again = timer.Callback());
                lock (gate)
                {
                    if (again)
                    {
                        timer.Due = clock.ElapsedMilliseconds + timer.Interval;
                    }
                    else
                    {
                        timers.Remove(timer);
                    }
                }
            }
        }

        void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Errors.Enqueue(e);
            }
        }

        void WaitForWork(int maxMilliseconds)
        {
            lock (gate)
            {
                if (queue.Count > 0)
                {
                    return;
                }
                long wait = maxMilliseconds;
                long now = clock.ElapsedMilliseconds;
                foreach (var timer in timers)
                {
                    wait = Math.Min(wait, Math.Max(0, timer.Due - now));
                }
                if (wait > 0)
                {
                    Monitor.Wait(gate, (int)wait);
                }
            }
        }

        void Wake()
        {
            lock (gate)
            {
                Monitor.PulseAll(gate);
            }
        }

        class LoopTimer
        {
            public long Interval;
            public long Due;
            public Func<bool> Callback;
        }
    }
}

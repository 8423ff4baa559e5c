// Stand-in for the phone (platform): the UI thread's message loop. One queue of posted work plus timers, run on the
// thread that installed it; an exception from posted work is reported and the loop goes on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Phone
{
    public class MainLoop : SynchronizationContext
    {
        // Counts the async void handlers started while one command was current.
        public class Operations
        {
            public int Running;
        }

        class LoopTimer
        {
            public long Due;
            public long Seq;
            public long Interval;
            public Func<bool> Callback;
        }

        static readonly AsyncLocal<Operations> currentOperations = new AsyncLocal<Operations>();

        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<LoopTimer> timers = new List<LoopTimer>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        long seq;

        public MainLoop()
        {
            ThreadId = Environment.CurrentManagedThreadId;
        }

        public int ThreadId { get; }

        public long Now => clock.ElapsedMilliseconds;

        // When posted work last ran (timers do not count: a repeating timer is not the app being busy).
        public long LastWork { get; private set; }

        public bool OnLoopThread => Environment.CurrentManagedThreadId == ThreadId;

        public override SynchronizationContext CreateCopy() => this;

        public override void Post(SendOrPostCallback d, object state)
        {
            Enqueue(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (OnLoopThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Enqueue(() =>
                {
                    try
                    {
                        d(state);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
                if (error != null)
                {
                    ExceptionDispatchInfo.Capture(error).Throw();
                }
            }
        }

        public override void OperationStarted()
        {
            var ops = currentOperations.Value;
            if (ops != null)
            {
                Interlocked.Increment(ref ops.Running);
            }
        }

        public override void OperationCompleted()
        {
            var ops = currentOperations.Value;
            if (ops != null)
            {
                Interlocked.Decrement(ref ops.Running);
            }
        }

        // Starts counting the async void handlers of a new command; work started before keeps its own count.
        public Operations BeginCommand()
        {
            var ops = new Operations();
            currentOperations.Value = ops;
            return ops;
        }

        public void Enqueue(Action action)
        {
            lock (gate)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        public void AddTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (gate)
            {
                long ms = Math.Max(0, (long)interval.TotalMilliseconds);
                timers.Add(new LoopTimer { Due = Now + ms, Seq = seq++, Interval = ms, Callback = callback });
                Monitor.PulseAll(gate);
            }
        }

        // Runs everything that is ready now, including work that this work posts; returns how many actions ran.
        // Gives up after two seconds so that an endless animation cannot hold the loop.
        public int Drain()
        {
            int count = 0;
            long stop = Now + 2000;
            Action next;
            bool posted;
            while ((next = TakeReady(out posted)) != null)
            {
                count++;
                if (posted)
                {
                    LastWork = Now;
                }
                try
                {
                    next();
                }
                catch (Exception ex)
                {
                    PhonePlatform.Report(ex);
                }
                if (Now > stop)
                {
                    break;
                }
            }
            return count;
        }

        // Blocks until work is queued, a timer is due, or the time is up.
        public void WaitForWork(int milliseconds)
        {
            lock (gate)
            {
                if (queue.Count > 0)
                {
                    return;
                }
                long wait = milliseconds;
                foreach (var t in timers)
                {
                    wait = Math.Min(wait, t.Due - Now);
                }
                if (wait > 0)
                {
                    Monitor.Wait(gate, (int)wait);
                }
            }
        }

        Action TakeReady(out bool posted)
        {
            lock (gate)
            {
                posted = queue.Count > 0;
                if (posted)
                {
                    return queue.Dequeue();
                }
                LoopTimer due = null;
                foreach (var t in timers)
                {
                    if (t.Due <= Now && (due == null || t.Due < due.Due || (t.Due == due.Due && t.Seq < due.Seq)))
                    {
                        due = t;
                    }
                }
                if (due == null)
                {
                    return null;
                }
                timers.Remove(due);
                return () =>
                {
                    if (due.Callback())
                    {
                        lock (gate)
                        {
                            due.Due = Now + due.Interval;
                            due.Seq = seq++;
                            timers.Add(due);
                        }
                    }
                };
            }
        }
    }
}

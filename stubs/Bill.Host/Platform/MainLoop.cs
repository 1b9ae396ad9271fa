// Stands in for Android's main thread and its Looper: one thread that runs posted work in order,
// with a SynchronizationContext so awaits on it come back to it, and timers that post to it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Bill.Host
{
    public sealed class MainLoop : SynchronizationContext
    {
        readonly Queue<Action> _queue = new Queue<Action>();
        readonly object _gate = new object();
        readonly Thread _thread;
        readonly Stopwatch _clock = Stopwatch.StartNew();
        long _lastWork;
        int _running;

        public MainLoop()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public int ManagedThreadId => _thread.ManagedThreadId;

        public bool IsOnLoop => Thread.CurrentThread == _thread;

        /// <summary>Errors thrown by posted work are written here (Android would crash the app).</summary>
        public Action<Exception> OnError { get; set; } = e => Console.Error.WriteLine("[main loop] " + e);

        public void Post(Action action)
        {
            lock (_gate)
            {
                _queue.Enqueue(action);
                _lastWork = _clock.ElapsedMilliseconds;
                Monitor.Pulse(_gate);
            }
        }

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs the function on the loop and waits for its result (at once when already on the loop).</summary>
        public T Invoke<T>(Func<T> func)
        {
            if (IsOnLoop)
                return func();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        public void Invoke(Action action) => Invoke<object>(() => { action(); return null; });

        /// <summary>Device.StartTimer: calls back on the loop every interval while the callback returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Post(() =>
            {
                bool again = false;
                try { again = callback(); }
                finally
                {
                    if (again) timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else timer.Dispose();
                }
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Waits until the loop has had nothing to do for settle, or until limit has passed,
        /// so that work started by a command (awaits, timers, posts) has run before the screen is read.
        /// </summary>
        public void WaitIdle(TimeSpan settle, TimeSpan limit)
        {
            var start = _clock.ElapsedMilliseconds;
            while (true)
            {
                long now = _clock.ElapsedMilliseconds;
                bool quiet;
                lock (_gate)
                    quiet = _queue.Count == 0 && _running == 0 && now - _lastWork >= settle.TotalMilliseconds;
                if (quiet || now - start >= limit.TotalMilliseconds)
                    return;
                Thread.Sleep(20);
            }
        }

        void Run()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Action next;
                lock (_gate)
                {
                    while (_queue.Count == 0)
                        Monitor.Wait(_gate);
                    next = _queue.Dequeue();
                    _running = 1;
                }
                try { next(); }
                catch (Exception e) { OnError(e); }
                lock (_gate)
                {
                    _running = 0;
                    _lastWork = _clock.ElapsedMilliseconds;
                }
            }
        }
    }
}

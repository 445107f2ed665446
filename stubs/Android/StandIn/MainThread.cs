// Stand-in for the Android host: the app's one main thread and its message loop.
// BeginInvokeOnMainThread, StartTimer and the thread's SynchronizationContext post to it;
// FinishAffinity ends it. An exception that reaches the loop ends the app, as a crash would.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace StandIn
{
    public static class MainThread
    {
        static BlockingCollection<Action> _queue;
        static Thread _thread;
        static readonly TaskCompletionSource<bool> _ended = new TaskCompletionSource<bool>();

        public static Task Ended => _ended.Task;
        public static Exception Crash { get; private set; }
        public static bool IsMain => Thread.CurrentThread == _thread;

        public static void Start()
        {
            _queue = new BlockingCollection<Action>();
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new Context());
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                if (_queue.IsAddingCompleted)
                    break;
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Crash = e;
                    Screen.Show("crash: " + e);
                    _queue.CompleteAdding();
                }
            }
            _ended.TrySetResult(true);
        }

        public static void Post(Action action)
        {
            try { _queue?.Add(action); } catch (InvalidOperationException) { }
        }

        public static void PostDelayed(TimeSpan delay, Action action)
        {
            Timer timer = null;
            timer = new Timer(_ => { timer.Dispose(); Post(action); }, null, delay, Timeout.InfiniteTimeSpan);
        }

        /// <summary>Runs a function on the main thread and waits for its result (a test acting on the screen).</summary>
        public static T Invoke<T>(Func<T> function)
        {
            if (IsMain)
                return function();
            var done = new TaskCompletionSource<T>();
            Post(() =>
            {
                try { done.SetResult(function()); }
                catch (Exception e) { done.SetException(e); }
            });
            if (Task.WhenAny(done.Task, Ended).Result != done.Task)
                throw new InvalidOperationException("the app has ended", Crash);
            return done.Task.Result;
        }

        public static void Invoke(Action action) => Invoke(() => { action(); return true; });

        /// <summary>Ends the app: nothing queued runs after this.</summary>
        public static void Quit()
        {
            if (_queue.IsAddingCompleted)
                return;
            Screen.Show("app closed");
            _queue.CompleteAdding();
        }

        class Context : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainThread.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMain) d(state);
                else Invoke(() => d(state));
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}

// Stands in for Android's main thread (its Looper): one thread working through a queue of work
// items, with a SynchronizationContext whose Post queues there, so awaits come back to it. An
// exception thrown by a work item is written out, as a crash would be logged, and the thread goes
// on.
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Host
{
    sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue =
            new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;

        public MainThread()
        {
            thread = new Thread(Loop) { Name = "main", IsBackground = true };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state) => Run(() => d(state));

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Runs the function on this thread and returns its result; its exception is rethrown
        /// here.
        /// </summary>
        public T Run<T>(Func<T> func)
        {
            if (IsCurrent)
                return func();
            T result = default;
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                }, null);
                done.Wait();
            }
            error?.Throw();
            return result;
        }

        public void Run(Action action) => Run<object>(() => { action(); return null; });

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error on the main thread: " + e);
                }
            }
        }
    }
}

// Stand-in for Android's main (UI) thread: one thread that runs posted work, the completions of
// WebClient/HttpClient (as the SynchronizationContext) and Task continuations started on it (as
// the TaskScheduler), and counts what is queued or under way so that the device knows when the
// app is idle.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Threading;
using System.Threading.Tasks;

namespace StandIn
{
    public sealed class Looper : SynchronizationContext
    {
        readonly BlockingCollection<Task> queue = new BlockingCollection<Task>();
        readonly UiScheduler scheduler;
        readonly Thread thread;
        int pending;
        internal Action<Exception> Crash;

        public Looper()
        {
            scheduler = new UiScheduler(this);
            thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var task in queue.GetConsumingEnumerable())
                {
                    scheduler.Execute(task);
                    if (task.Exception != null) Crash?.Invoke(task.Exception.InnerException);
                    Interlocked.Decrement(ref pending);
                }
            }) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool OnThread => Thread.CurrentThread == thread;
        public int Pending => Volatile.Read(ref pending);

        public Task Run(Action action)
        {
            var task = new Task(action);
            task.Start(scheduler);
            return task;
        }

        /// <summary>Runs the action on the UI thread and waits for it; a crash is reported, not thrown.</summary>
        public void Invoke(Action action)
        {
            if (OnThread) { action(); return; }
            try { Run(action).Wait(); } catch (AggregateException) { }
        }

        public void PostDelayed(Action action, int milliseconds)
        {
            OperationStarted();
            Task.Delay(milliseconds).ContinueWith(_ => { Run(action); OperationCompleted(); }, TaskScheduler.Default);
        }

        public void Stop() => queue.CompleteAdding();

        public override void Post(SendOrPostCallback d, object state) => Run(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref pending);
        public override void OperationCompleted() => Interlocked.Decrement(ref pending);
        public override SynchronizationContext CreateCopy() => this;

        sealed class UiScheduler : TaskScheduler
        {
            readonly Looper looper;
            public UiScheduler(Looper looper) { this.looper = looper; }
            public void Execute(Task task) => TryExecuteTask(task);
            protected override void QueueTask(Task task)
            {
                Interlocked.Increment(ref looper.pending);
                try { looper.queue.Add(task); }
                catch (InvalidOperationException) { Interlocked.Decrement(ref looper.pending); } // the process has ended
            }
            protected override bool TryExecuteTaskInline(Task task, bool queued) => !queued && looper.OnThread && TryExecuteTask(task);
            protected override IEnumerable<Task> GetScheduledTasks() => looper.queue.ToArray();
        }
    }

    /// <summary>Counts the HTTP requests under way (HttpClient, and WebClient through it) as work of the current device.</summary>
    sealed class HttpCounter : EventListener
    {
        protected override void OnEventSourceCreated(EventSource source)
        {
            if (source.Name == "System.Net.Http") EnableEvents(source, EventLevel.Informational);
        }

        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            var loop = Device.Current?.Loop;
            if (loop == null) return;
            if (e.EventName == "RequestStart") loop.OperationStarted();
            else if (e.EventName == "RequestStop") loop.OperationCompleted();
        }
    }
}

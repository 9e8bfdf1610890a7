// Stand-in helper: the IAsyncResult handed out by the storage and Guide stand-ins (XNA's own is internal).
using System;
using System.Threading;

namespace Bureau.Stubs
{
    internal sealed class StandInAsyncResult : IAsyncResult
    {
        readonly ManualResetEvent done = new ManualResetEvent(false);
        volatile bool completed;
        readonly object state;
        public readonly AsyncCallback callback;
        public object value;

        public StandInAsyncResult(object value, AsyncCallback callback, object state)
        {
            this.value = value;
            this.callback = callback;
            this.state = state;
        }

        public object AsyncState
        {
            get { return state; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return done; }
        }

        public bool CompletedSynchronously
        {
            // Always false here, even for the storage results, which are completed and their
            // callbacks run before the Begin call returns.
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return completed; }
        }

        public void Complete()
        {
            completed = true;
            done.Set();
        }
    }
}

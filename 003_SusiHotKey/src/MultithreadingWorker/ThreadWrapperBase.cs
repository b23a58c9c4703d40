using System.Threading;

namespace MultithreadingWorker
{
    public enum StatusState
    {
        Unstarted,
        Running,
        Completed
    }

    /// <summary>
    /// Runs DoTask on a background thread. StopTask ends the task at its next Sleep, so a task
    /// that loops forever must wait only in Sleep; OnCompleted runs when the task ends.
    /// </summary>
    public abstract class ThreadWrapperBase
    {
        private readonly ManualResetEvent stopRequested = new ManualResetEvent(false);
        private Thread thread;
        private volatile StatusState status = StatusState.Unstarted;

        public StatusState Status
        {
            get { return status; }
        }

        public void Start()
        {
            status = StatusState.Running;
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void StopTask()
        {
            stopRequested.Set();
        }

        /// <summary>
        /// Pauses the calling thread; on the task's own thread a stop request ends the task here.
        /// </summary>
        public void Sleep(int milliseconds)
        {
            if (Thread.CurrentThread != thread)
                Thread.Sleep(milliseconds);
            else if (stopRequested.WaitOne(milliseconds))
                throw new StopException();
        }

        private void Run()
        {
            try
            {
                DoTask();
            }
            catch (StopException)
            {
            }
            finally
            {
                status = StatusState.Completed;
                OnCompleted();
            }
        }

        protected abstract void DoTask();
        protected abstract void OnCompleted();

        private class StopException : System.Exception
        {
        }
    }
}

using System;
using System.Diagnostics;

namespace PriveNo
{
    /// <summary>
    /// This class when created starts a timer, on disposal it logs the amount of time
    /// taken.
    /// The intention to place this in a using(){} statement around the block to be timed.
    /// 
    /// Logs to the ClientConfigSingleton log.
    /// </summary>
    public class TimeThisFunction : IDisposable
    {
        private String m_name;              // holds the name of the region being timed
        private Stopwatch m_stopWatch = new Stopwatch();

        private bool isDisposed = false;

        /// <summary>
        /// constructor for TimeThisFunction - Starts the timer running
        /// and sets up the name that will be displayed in the logging of the timed section.
        /// </summary>
        public TimeThisFunction(String name)
        {
            m_name = name;
            m_stopWatch.Start();
        }

        /// <summary>
        /// desctructor for TimeThisFunction - when stopping the logging occurs
        /// </summary>
        ~TimeThisFunction()
        {
            // The finalizer path never logs. Only an explicit Dispose, such as the end of a using
            // block, writes the time.
            Dispose(false);
        }

        /// <summary>
        /// This keeps growing after Dispose, because the stopwatch is never stopped.
        /// </summary>
        public long HowLongMS()
        {
            return m_stopWatch.ElapsedMilliseconds;
        }

        public void Dispose()
        {
            // The stopwatch is never stopped, so this reads the live time. Logging runs before the
            // isDisposed guard, so each call to Dispose over the threshold logs again.
            long howLongMS = m_stopWatch.ElapsedMilliseconds;
            // Only sections longer than 500 ms are logged: 501 ms logs, 500 ms does not.
            if (howLongMS > 500)
            {
                String log = String.Format("function:{0} time {1}ms", m_name, howLongMS);
                ClientConfigSingleton.Instance.Log(log);
            }

            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                isDisposed = true;

                if (disposing)
                {
                    // Dispose of managed objects here, we don't have any
                    // members of our own to clean up here as they are cleaned
                    // up by their own destructors
                }
            }
        }
    }
}

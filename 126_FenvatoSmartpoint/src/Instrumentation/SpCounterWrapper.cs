/*
 * Wraps a SmartpointCounter so that each increment runs on a new thread. That thread builds the
 * instrumentation header, applies the increment and logs whether it worked. The increment methods
 * and CurrentValue are virtual so the null-object subclass can replace them.
 */
using System.Threading;
using Fenvato.Marketplace.Instrumentation.Smartpoint;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Instrumentation
{
    /// <summary>
    /// Instrumentation counter wrapper
    /// </summary>
    public class SpCounterWrapper
    {
        private readonly SmartpointCounter counter;

        public SpCounterWrapper(SmartpointCounter counter)
        {
            this.counter = counter;
        }

        public virtual int CurrentValue
        {
            get
            {
                // Reads the counter directly, so an increment still running on its thread may not
                // be reflected yet.
                return this.counter.Value;
            }
        }
       
        public virtual void Increment(int valueToAdd)
        {
            IncrementCounter(valueToAdd);
        }

        public virtual void Increment()
        {
            IncrementCounter();
        }

        private void IncrementCounter(int? valueToAdd = null)
        {
            // A null counter, as in the null object, skips the increment entirely.
            if (this.counter != null)
            {
                // A dedicated thread keeps the caller from waiting on header building, which can
                // block on terminal queries.
                Thread thread = new Thread((o) =>
                {
                    bool success = false;

                    try
                    {
                        if (valueToAdd == null)
                        {
                            // The header is rebuilt for every single increment.
                            this.counter.Increment(InstrumentationHelper.Header);
                        }
                        else
                        {
                            this.counter.Increment(InstrumentationHelper.Header, valueToAdd.Value);
                        }

                        success = true;
                    }
                    catch (System.Exception)
                    {
                        // Any exception is swallowed here and only reported through the log line
                        // below.
                        success = false;
                    }

                    // Both success and failure are logged at warning level.
                    Tracing.LogWarning(string.Format(success ? "Counter '{0}' was incremented." : "Counter '{0}' could not be incremented.", this.counter.Name));
                });
                thread.Start(null);
            }
        }
    }
}

/*
 * Provides one process-wide object that hands out increasing numbers and writes timestamped trace
 * lines, with a single static Mutex serializing both. UniqueCounter waits without limit, while Log
 * gives up after mutexTimeout milliseconds and reports the timeout through ClientInterface instead
 * of tracing.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace PriveNo
{
    public sealed class ClientConfigSingleton
    {
        static readonly ClientConfigSingleton instance = new ClientConfigSingleton();
        private long m_UniqueCounter = 0;
        private int mutexTimeout = 2000;
        /// <summary>
        /// Shared by both methods, so a slow Log delays UniqueCounter and the reverse. Being a
        /// Mutex, it must be released on the thread that acquired it.
        /// </summary>
        static Mutex mut = new Mutex();

        public long UniqueCounter()
        {
            long retVal = 0;
            mut.WaitOne();
            m_UniqueCounter++;
            // Read inside the lock so every caller gets a distinct value; the first call returns
            // 1.
            retVal = m_UniqueCounter;
            mut.ReleaseMutex();
            return retVal;
        }

        ClientConfigSingleton()
        {
        }

        public static ClientConfigSingleton Instance
        {
            get { return instance; }
        }

        public void Log(string msg)
        {
            // The timestamp is taken before waiting, so it records when Log was called, not when
            // the line is written.
            string t1 = System.DateTime.Now.ToString() + ":client:" + msg;
            if (!mut.WaitOne(mutexTimeout, false))
            {
                ClientInterface.ClientLogItem("Lock timeout ClientConfigSingleton.Log", System.Diagnostics.EventLogEntryType.Error);
            }
            else
            {
                try
                {
                    try
                    {
                        System.Diagnostics.Trace.WriteLine(t1);
                    }
                    catch (Exception ex)
                    {
                        ClientInterface.ClientLogItem("Error writing to ClientConfigSingleton.Log - " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
                    }
                }
                finally
                {
                    mut.ReleaseMutex();
                }
            }
        }
    }
}

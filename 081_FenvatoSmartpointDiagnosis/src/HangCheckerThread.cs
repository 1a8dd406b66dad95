/*
 * Watchdog for a blocked UI thread. A background loop posts an idle-priority callback to the
 * dispatcher once per second and times how long it stays unprocessed. When that time passes the
 * limit, the UI thread's stack is logged through the shared log manager.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Fenvato.Smartpoint.Diagnosis
{
    class HangCheckerThread
    {
        private readonly Thread thread;
        /// <summary>
        /// The limit is in milliseconds and is read on each loop pass, so a change from
        /// HangTimeCommand applies without restarting the thread.
        /// </summary>
        internal static int hangLimitMilisecondsSeconds = 10000;
        private static LogFileManager logManager;
        public HangCheckerThread(LogFileManager logManagerParamenter)
        {
            logManager = logManagerParamenter;
            this.thread = new Thread(CheckHang);
            // A background thread, so the endless loop does not keep the process alive on exit.
            this.thread.IsBackground = true;
        }

        internal void Start()
        {
            this.thread.Start();
        }

        private static void CheckHang()
        {
            Stopwatch stopWatch = new Stopwatch();
            bool executing = false;

            while (true)
            {
                if (!executing)
                {
                    stopWatch.Start();
                    executing = true;
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action( () =>
                        {
                            executing = false;
                            stopWatch.Reset();
                        }));
                }
                else
                {
                    // Reset stops the watch as well as zeroing it, so one stuck callback is logged
                    // only once. With a 10000 ms limit and 1 s sleeps, the report comes about 11 s
                    // after the post.
                    if (stopWatch.ElapsedMilliseconds > hangLimitMilisecondsSeconds)
                    {
                        logManager.PrintHangUIThreadStack();
                        stopWatch.Reset();
                    }
                }

                Thread.Sleep(1000);
            }
        }
    }
}

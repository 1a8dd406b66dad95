/*
 * Guards against a second listener instance with a named mutex, checks whether another named mutex
 * exists, and watches for the viewpoint process. When no instance exists, AlreadyRun creates the
 * mutex and holds it. StartTrackingViewpoint polls once a second on a background thread and, when
 * viewpoint is gone, has the dispatcher exit the process. Dispose closes the mutex handle and
 * stops the polling loop.
 */
using System;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using Fenvato.MessageExchange;

namespace Fenvato.GDAudit.Listener
{
    public class ViewpointProcessHelper : IDisposable
    {
        private readonly StaDispatcher dispatcher;

        private Mutex processMutex;

        private Thread trackingThread;

        /// <summary>
        /// The field is volatile, so a false written by Dispose or by the loop is seen on the
        /// thread's next check.
        /// </summary>
        private volatile bool processRunning;

        public const string ViewpointProcessName = "viewpoint";

        private const string ProcessMutexNam = "Fenvato.GDAudit.Listener";

        private const string SmartpointBeaconMutexName = "SmartpointHRiBeaconMutex";

        /// <summary>Initializes a new instance of the <see cref="T:Fenvato.GDAudit.Listener.ViewpointProcessHelper" /> class.</summary>
        /// <param name="dispatcher">The dispatcher.</param>
        public ViewpointProcessHelper(StaDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        /// <summary>Determines whether [already run].</summary>
        /// <returns>
        ///   <c>true</c> if [already run]; otherwise, <c>false</c>.</returns>
        public bool AlreadyRun()
        {
            try
            {
                // An existing mutex means another instance created it. The handle is opened only
                // for this test and closed at once.
                using (Mutex.OpenExisting(ProcessMutexNam))
                {
                    return true;
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // Everyone gets full control, so processes under other accounts can open the mutex
                // in their own check. The mutex is kept until Dispose.
                MutexAccessRule everyoneFullControl = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
                MutexSecurity mutexSecurity = new MutexSecurity();
                mutexSecurity.AddAccessRule(everyoneFullControl);
                processMutex = new Mutex(initiallyOwned: false, ProcessMutexNam, out var _, mutexSecurity);
                return false;
            }
        }

        /// <summary>
        /// Check whether HR iBeacon is running.
        /// </summary>
        public bool CheckSmartpointHRiSide()
        {
            try
            {
                using (Mutex.OpenExisting(SmartpointBeaconMutexName))
                {
                    return true;
                }
            }
            catch
            {
                // Any failure, including access denied, counts as not running.
                return false;
            }
        }

        /// <summary>Starts the tracking viewpoint.</summary>
        public void StartTrackingViewpoint()
        {
            processRunning = true;
            trackingThread = new Thread(new ParameterizedThreadStart(delegate
            {
                while (processRunning)
                {
                    // Once no viewpoint process is left, the loop stops and Environment.Exit runs
                    // through the dispatcher.
                    if (Process.GetProcessesByName(ViewpointProcessName).Length == 0)
                    {
                        processRunning = false;
                        dispatcher.BeginInvoke(new Action(delegate
                        {
                            Environment.Exit(0);
                        }));
                    }
                    Thread.Sleep(1000);
                }
            }));
            trackingThread.IsBackground = true;
            trackingThread.Start();
        }

        public void Dispose()
        {
            processMutex?.Close();
            processRunning = false;
        }
    }
}

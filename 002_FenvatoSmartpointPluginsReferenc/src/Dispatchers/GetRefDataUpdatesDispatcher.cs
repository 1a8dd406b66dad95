/*
 * Schedules background checks for reference data updates on a System.Timers timer.
 * StartGetIncrementalUpdatesCycle picks a random interval, and StartNewCycle stores it in
 * frequency, builds the timer and arms it through Restart. Each Elapsed stops the timer and runs
 * the check; on success it re-arms at frequency, and on an exception it re-arms at DelayToRetry.
 * retriesCount is shared by these paths: a null interval resets it, any explicit interval
 * increments it, and once it passes 3 the timer is left stopped. Downloads found by the check run
 * on the WPF dispatcher thread.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Threading;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Helpers;
using Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Properties;

using Application = System.Windows.Application;
using Timer = System.Timers.Timer;

namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Dispatchers
{
    internal class GetRefDataUpdatesDispatcher
    {
        /// <summary>
        /// Init creates a new one each time, and its Elapsed handler runs on a thread-pool thread.
        /// </summary>
        private Timer timer;
        private double frequency;
        private int retriesCount;

        internal void Init()
        {
            // The timer is left stopped here; only Restart sets the interval and starts it.
            timer = new Timer(frequency);
            timer.Elapsed += TimerOnElapsed;
            timer.Stop();
        }

        internal void Pause()
        {
            if (timer != null)
                timer.Stop();
        }

        internal void Restart(double? newInterval)
        {
            if (timer != null)
            {
                Pause();

                var interval = newInterval ?? frequency;

                // Example: a success passes null, so the count becomes 0; two errors in a row then
                // give 1 and 2, and a fourth explicit interval in a row gives 4, which skips the
                // restart below so polling stops.
                retriesCount = newInterval == null ? 0 : retriesCount + 1;

                if (retriesCount >= 0 && retriesCount <= 3)
                {
                    if (retriesCount > 0)
                    {
                        Tracing.LogInformation($"Retrying to get Smartpoint updates. Attempt {retriesCount}");
                    }

                    timer.Interval = interval;
                    timer.Start();
                }
            }
        }

        internal void StartGetIncrementalUpdatesCycle()
        {
            Tracing.LogInformation("Smartpoint Reference Data Updater is searching for new updates..");
            
            // Next excludes its upper bound, so with settings of 14400 and 21600 seconds the delay
            // is 14,400,000 to 21,599,999 ms, about four to six hours; only the low 16 bits of the
            // tick count seed it.
            var randomNumber = new Random((int) DateTime.Now.Ticks & 0x0000FFFF).Next(Settings.Default.RefDataUpdatesRequestFrequencyInitial * 1000, Settings.Default.RefDataUpdatesRequestFrequencyFinal * 1000);
            Tracing.LogInformation($"Smartpoint Reference Data Updater will be called again in the next {(randomNumber / 1000)} seconds after the previous call");
            StartNewCycle(randomNumber);
        }

        private void GetSmartpointUpdatesRequest()
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            bool errorOccurred = false;
            try
            {
                Tracing.LogInformation("Reference Data --> CheckIfUpdateAvailable");
                var checkNewVersionTask =
                    new Task<bool>(() => UpdaterHelper.CheckIfUpdateAvailable());
                checkNewVersionTask.Start();
                // This blocks the timer thread until the check ends; a failure surfaces here as an
                // exception and goes to the catch.
                checkNewVersionTask.Wait();

                if (checkNewVersionTask.Result)
                {
                    GetNewReferenceDataFileSilentMode();
                }

                stopwatch.Stop();
                Tracing.LogInformation(
                    $"Get for Smartpoint Updates request took {stopwatch.Elapsed} seconds");
                Restart(null);
            }
            catch (Exception e)
            {
                OnError(e);
                errorOccurred = true;
                Trace.TraceInformation(e.Message);
            }
            finally
            {
                Trace.TraceInformation($"Check Reference Data process ENDED {(errorOccurred ? "(with error)" : "(succesfully)")}");
            }
        }

        private void StartNewCycle(double newFrequency)
        {
            frequency = newFrequency;

            Init();
            Restart(frequency);
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Stopping first keeps Elapsed from firing again while this request runs; the request
            // itself re-arms the timer.
            Pause();
            Tracing.LogInformation("Get Reference Data Update process begin");

            GetSmartpointUpdatesRequest();
        }

        private void GetNewReferenceDataFileSilentMode()
        {
            // Invoke is synchronous, so the timer thread waits until the UI thread runs the
            // download at idle priority.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new ThreadStart(UpdaterHelper.GetNewReferenceDataFileSilentMode));
        }

        private void OnError(Exception exception)
        {
            Tracing.LogError(exception, "ERROR: Get for Smartpoint Reference Data Updater returned a response with error(s)");
            // DelayToRetry goes straight to Timer.Interval, so it is read as milliseconds.
            Restart(Settings.Default.DelayToRetry);
        }
    }
}

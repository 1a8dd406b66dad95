/*
 * Polls a remote service for incremental updates on a System.Timers.Timer, fills in a download URL
 * for each returned update, and passes the response or the exception to callbacks registered
 * through the chaining With...Handler methods. Init must run first, because Pause and Restart do
 * nothing while the timer is null, and the timer only runs after a Restart. Each tick stops the
 * timer and sends the request only when DownloadHelper's shared flag shows no download running;
 * otherwise it reschedules at the base frequency. Nothing here restarts the timer after a request
 * unless the error handler itself throws, in which case a retry is scheduled after
 * Settings.Default.DelayToRetry.
 */
namespace Fenvato.Smartpoint.Plugins.SmartpointUpdates.Dispatchers
{
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using System.Timers;
    using Properties;
    using InstallationData;
    using Helpers;
    using Fenvato.Marketplace.Services.Interface;
    using Marketplace.Core;

    internal class GetUpdatesDispatcher
    {
        #region Private Members

        /// <summary>
        /// Created by Init; a System.Timers.Timer raises Elapsed on a thread-pool thread, so
        /// TimerOnElapsed runs off the caller's thread.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Base interval in milliseconds, used by Init and by every Restart(null).
        /// </summary>
        private readonly double frequency;
        /// <summary>
        /// Counts consecutive retries: Restart(null) sets it back to 0, and each Restart with an
        /// interval adds 1.
        /// </summary>
        private int retriesCount;
        private const int MAX_ATTEMPTS = 3;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the request information.
        /// </summary>
        /// <value>
        /// The request information.
        /// </value>
        private SmartpointIncrementalUpdateRequest Request { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GetUpdatesDispatcher"/> class.
        /// </summary>
        /// <param name="freq">The frequency.</param>
        /// <param name="requestInfo">The request information.</param>
        public GetUpdatesDispatcher(double freq, SmartpointIncrementalUpdateRequest requestInfo)
        {
            frequency = freq;
            Request = requestInfo;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sets each update's Url to the configured packages URI, then the version, a slash and the
        /// product id in "D" format. In a remote session with terminal services enabled, the
        /// response comes back untouched, so the URLs keep whatever the service sent. A null
        /// response reaches the foreach and throws, and GetSmartpointUpdatesRequest hands that
        /// exception to the error handler.
        /// </summary>
        private SmartpointIncrementalUpdateResponse SetDownloadPaths(SmartpointIncrementalUpdateResponse response)
        {
            if (InstalledData.Instance.IsRemoteSession && Smartpoint.Helpers.Core.PluginHelper.Instance.IsTerminalServicesEnabled)
            {
                MpTracing.TraceInfo($"Remote session detected. The incremental updates are skipped");
                return response;
            }

            foreach(var incrementalUpdate in response.IncrementalUpdatesList)
            {
                incrementalUpdate.Url = $"{Plugin.Configuration.SmartpointUpdatesPackagesUri}{incrementalUpdate.Version.ToString()}/{InstalledData.Instance.ProductId.ToString("D")}";
            }

            return response;
        }

        /// <summary>
        /// Invokes SmartpointIncrementalUpdateService and process its response.
        /// </summary>
        internal void GetSmartpointUpdatesRequest()
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            try
            {
                MpTracing.TraceInfo("Smartpoint Updates request: {0}", Request.ToRequestString());

                // The task runs the blocking web call and the URL rewrite, and Wait below blocks
                // this thread until it finishes, so the method as a whole stays synchronous.
                var queryTask = new Task<SmartpointIncrementalUpdateResponse>(() =>
                {
                    SmartpointIncrementalUpdateResponse catalogueResponse = null;

                    catalogueResponse = GetSmartpointUpdateAccess.GetUpdatesWebClient(Request.ToRequestString());
                    return SetDownloadPaths(catalogueResponse);
                });

                queryTask.Start();
                // If the task faults, Wait throws an AggregateException wrapping the original
                // error, and OnError passes on that wrapper.
                queryTask.Wait();

                // An exception thrown by the success handler is also caught below and reported
                // through the error handler.
                OnSuccesful(queryTask.Result);

                stopwatch.Stop();
                MpTracing.TraceInfo("Get for Smartpoint Updates request took {0} seconds", stopwatch.Elapsed);
            }
            catch (Exception ex)
            {
                // Exceptions leave this method only if the error handler itself throws.
                OnError(ex);
            }
        }

        #endregion

        internal void Init()
        {
            // A timer built this way is disabled, so it does not tick until Restart starts it.
            timer = new Timer(frequency);
            timer.Elapsed += TimerOnElapsed;
            timer.Stop();
        }

        internal void Pause()
        {
            timer?.Stop();
        }

        /// <summary>
        /// Null means a normal cycle at the base frequency, with the retry count reset to 0. A
        /// value means a retry at that interval, allowed while the count stays at or below
        /// MAX_ATTEMPTS. For example, starting from 0, three Restart(5000) calls give attempts 1 to
        /// 3 and start the timer each time, but a fourth gives 4 and leaves the timer stopped until
        /// Restart(null).
        /// </summary>
        internal void Restart(double? newInterval)
        {
            if (timer != null)
            {
                Pause();
                var intervalValue = newInterval != null ? (double)newInterval : frequency;

                this.retriesCount = newInterval == null ? 0 : this.retriesCount + 1;

                if (this.retriesCount >= 0 && this.retriesCount <= MAX_ATTEMPTS)
                {
                    // Log retries
                    if (this.retriesCount > 0)
                    {
                        MpTracing.TraceInfo("Retrying to get Smartpoint updates. Attempt {0}", this.retriesCount);
                    }

                    timer.Interval = intervalValue;
                    timer.Start();
                }
            }
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Stopping at once keeps the auto-resetting timer from firing again while a slow
            // request is still running.
            Pause();
            MpTracing.TraceInfo("Get Smartpoint Updates process begin");
            var isError = false;
            // While DownloadHelper has a download running, the request is skipped and the cycle
            // restarts at the base frequency.
            if (DownloadHelper.IsDownloadInProgress == false)
            {
                try
                {
                    GetSmartpointUpdatesRequest();
                }
                catch (Exception ex)
                {
                    var fcn = string.Format("Error in Get Smartpoint Updates process.\n" + ex.Message);
                    MpTracing.TraceError(ex, fcn);
                    isError = true;
                    // Reached only when GetSmartpointUpdatesRequest lets an exception out, which
                    // happens when the error handler throws; this counts as one retry at the
                    // configured delay.
                    Restart(Settings.Default.DelayToRetry);
                }
                finally
                {
                    MpTracing.TraceInfo("Get Smartpoint Updates  process ENDED {0}", isError ? "(with error)" : "(succesfully)");
                }
            }
            else
            {
                Restart(null);
            }
        }

        #region Handlers/Events

        private void OnSuccesful(SmartpointIncrementalUpdateResponse response)
        {
            okHandler?.Invoke(response);
        }

        private void OnError(Exception exception)
        {
            errorHandler?.Invoke(exception);
        }

        /// <summary>
        /// Both handlers stay null until they are set, and the ?.Invoke calls make an unset handler
        /// a no-op.
        /// </summary>
        private Action<SmartpointIncrementalUpdateResponse> okHandler;

        private Action<Exception> errorHandler;

        #endregion

        #region Handlers/Events: Handlers
        /// <summary>
        /// Sets a succesful Handler
        /// </summary>
        public GetUpdatesDispatcher WithSuccesfulHandler(Action<SmartpointIncrementalUpdateResponse> handler)
        {
            // A later call replaces the earlier handler, and returning this lets the setup calls
            // chain.
            okHandler = handler;
            return this;
        }

        /// <summary>
        /// Sets an exception Handler
        /// </summary>
        public GetUpdatesDispatcher WithErrorHandler(Action<Exception> handler)
        {
            errorHandler = handler;
            return this;
        }
        #endregion
    }
}

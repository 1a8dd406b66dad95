/*
 * Polls the marketplace home on a one-shot System.Timers timer. Each tick builds a service client
 * for the signed-in user, sends the user id and the installed product versions, and passes the
 * answer or the exception to the handlers set through the With methods. Handlers run through
 * Raise, synchronously on the UI context when one is given, so they may touch view models. Call
 * the With methods and Init before Restart, because Restart does nothing until Init has made the
 * timer. Each tick re-arms the timer only after its call finishes, so calls never overlap.
 */
using System;
using System.ServiceModel;
using System.Threading;
using System.Timers;
using Fenvato.Marketplace.ClientLibrary;
using ICallBackHomeService = Fenvato.Marketplace.ClientLibrary.MPCallbackHome.ICallBackHomeService;
using Fenvato.Marketplace.Services.Interface;
using Fenvato.Smartpoint.Marketplace.Core.Licensing;
using Fenvato.Smartpoint.Marketplace.Core.Viewmodels;
using Timer = System.Timers.Timer;

namespace Fenvato.Smartpoint.Marketplace.Core.Dispatchers
{
    /// <summary>
    /// Calls the marketplace home on a timer: sends the signed-in user and the installed products
    /// (CheckForNewUpdates) and hands the answer, with the licences the marketplace grants, to the
    /// handlers. The services are those of the client configuration file.
    /// </summary>
    public class CallBackHomeDispatcher
    {
        /// <summary>
        /// Milliseconds between calls. It is also the first delay, because Init hands it to the
        /// Timer constructor.
        /// </summary>
        private readonly double frequency;
        private readonly MainViewModel mainViewModel;
        /// <summary>
        /// May be null. Raise then runs handlers on the calling thread, which for a timer tick is a
        /// thread-pool thread.
        /// </summary>
        private readonly SynchronizationContext uiContext;
        private readonly string configFileName;
        private readonly ClientLicenseManager licenseManager;

        /// <summary>
        /// Null until Init; Pause and Restart check for that.
        /// </summary>
        private Timer timer;
        private Action beforeHandler;
        private Action<NewUpdatesResponse> okHandler;
        private Action<Exception> errorHandler;
        private Action anywayHandler;

        public CallBackHomeDispatcher(double frequency, MainViewModel mainViewModel, SynchronizationContext uiContext, string configFileName, ClientLicenseManager licenseManager)
        {
            this.frequency = frequency;
            this.mainViewModel = mainViewModel;
            this.uiContext = uiContext;
            this.configFileName = configFileName;
            this.licenseManager = licenseManager;
        }

        /// <summary>
        /// Each With method keeps a single handler of its kind, replacing any earlier one, and
        /// returns this so the calls can be chained.
        /// </summary>
        public CallBackHomeDispatcher WithBeforeHandler(Action handler)
        {
            beforeHandler = handler;
            return this;
        }

        public CallBackHomeDispatcher WithSuccesfulHandler(Action<NewUpdatesResponse> handler)
        {
            okHandler = handler;
            return this;
        }

        public CallBackHomeDispatcher WithErrorHandler(Action<Exception> handler)
        {
            errorHandler = handler;
            return this;
        }

        public CallBackHomeDispatcher WithAnywayHandler(Action handler)
        {
            anywayHandler = handler;
            return this;
        }

        /// <summary>
        /// Creates the timer, stopped.
        /// </summary>
        public void Init()
        {
            // AutoReset false makes each Start give one tick; OnElapsed starts the next one itself
            // after the call ends.
            timer = new Timer(frequency) { AutoReset = false };
            timer.Elapsed += OnElapsed;
        }

        public void Pause()
        {
            // Stops only a tick not yet fired. A call already in OnElapsed ends with
            // Restart(null), which starts the timer again.
            timer?.Stop();
        }

        /// <summary>
        /// Calls home after the given interval (milliseconds), or the dispatcher's frequency.
        /// </summary>
        public void Restart(double? interval)
        {
            if (timer == null)
            {
                return;
            }

            // Stopping before changing Interval makes the new delay count from now. Example:
            // Restart(5000) calls home in 5 s, and that tick's Restart(null) puts later calls back
            // at frequency.
            timer.Stop();
            timer.Interval = interval ?? frequency;
            timer.Start();
        }

        /// <summary>
        /// One call home through the given service channel.
        /// </summary>
        public void CallBackHome(ICallBackHomeService service)
        {
            // The before handler runs ahead of the try, so an exception from it skips the request,
            // the channel handling and the anyway handler.
            Raise(beforeHandler);
            try
            {
                // UserId is null when nobody is signed in; the request is still sent.
                UserModel user = mainViewModel.LoginAs;
                var request = new NewUpdatesRequest
                {
                    UserId = user != null ? user.UserId : null,
                    InstalledProducts = licenseManager.GetInstalledProductVersions()
                };
                MpTracing.TraceInfo("Calling home for {0} installed products", request.InstalledProducts.Count);
                NewUpdatesResponse response = service.CheckForNewUpdates(request);
                // The response is captured in the lambda so Raise can take a parameterless Action.
                Raise(() => okHandler?.Invoke(response));
            }
            catch (Exception ex)
            {
                MpTracing.TraceError(ex, "Callback home failed");
                Raise(() => errorHandler?.Invoke(ex));
            }
            finally
            {
                // Services that are not WCF channels are left as they are.
                var channel = service as ICommunicationObject;
                if (channel != null)
                {
                    // A faulted WCF channel has to be aborted, because Close on it throws.
                    if (channel.State == CommunicationState.Faulted)
                    {
                        channel.Abort();
                    }
                    else
                    {
                        channel.Close();
                    }
                }

                // Runs after either handler, once the channel is closed or aborted.
                Raise(anywayHandler);
            }
        }

        private void OnElapsed(object sender, ElapsedEventArgs e)
        {
            // Read again on every tick, so a sign-in or sign-out between ticks changes the
            // credentials used.
            UserModel user = mainViewModel.LoginAs;
            try
            {
                // Builds a new client each tick from the configuration file, with the user id and
                // services token (both null when signed out). Errors from building it reach the
                // error handler the same way as call errors.
                CallBackHome(new ServiceFactory(configFileName).CallBackHomeServiceClient(
                    user != null ? user.UserId : null, user != null ? user.ServicesToken : null));
            }
            catch (Exception ex)
            {
                MpTracing.TraceError(ex, "The callback home service could not be reached");
                Raise(() => errorHandler?.Invoke(ex));
            }

            // Runs whatever the outcome, so the next call is always scheduled at frequency.
            Restart(null);
        }

        private void Raise(Action handler)
        {
            if (handler == null)
            {
                return;
            }

            if (uiContext != null)
            {
                // Send blocks until the handler has run on the UI context, so handlers run in
                // order and the tick waits for them.
                uiContext.Send(_ => handler(), null);
            }
            else
            {
                handler();
            }
        }
    }
}

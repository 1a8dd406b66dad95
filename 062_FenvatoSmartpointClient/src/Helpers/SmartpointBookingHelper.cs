/*
 * Forwards booking-file refreshes, terminal messages and UI-thread work to the PnrHelper and
 * UIHelper singletons, and logs each call through the injected logging service first.
 */
using System;
using Fenvato.Core.Services;
using Fenvato.Core.Tracking;
using Fenvato.SmartpointClient.Helpers.Interfaces;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using System.Windows;

namespace Fenvato.SmartpointClient.Helpers
{
    public class SmartpointBookingHelper : ISmartpointBookingHelper
    {
        private readonly ILoggingService loggingService;

        public SmartpointBookingHelper(ILoggingService loggingService)
        {
            this.loggingService = loggingService;
        }

        public void RefreshCurrentBookingFileInSmartpoint()
        {
            loggingService.LogInfo();
            // The refresh runs inside TrackDependency, so it is recorded as a Smartpoint SDK
            // dependency call under this name.
            Fenvato.Tracking.Telemetry.Tracker.TrackDependency(
                                                                TrackingDependencyTypes.SmartpointSDKCall.ToString(),
                                                                "Smartpoint SDK: Refresh Current Booking File",
                                                                () => PnrHelper.Instance.RefreshCurrentBookingFile());
        }

        public void AddMessageInTerminal(string message)
        {
            loggingService.LogInfo();
            // The message goes to whichever terminal control is current when the call is made.
            UIHelper.Instance.AddMessageInTerminal(
                message,
                UIHelper.Instance.CurrentTEControl,
                true);
        }

        public void ExecuteInSmartpointThread(Action action)
        {
            loggingService.LogInfo();

            var dispatcher = UIHelper.Instance.CurrentTEControl.Dispatcher;

            // On the control's dispatcher thread the action runs directly. From any other thread,
            // Invoke blocks the caller until the action has finished on that thread.
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action, System.Windows.Threading.DispatcherPriority.Normal);
            }
        }
    }
}

/*
 * Declares the browser operations that hybrid code calls. It covers opening a browser from a
 * HybridCommonModel with an optional endpoint, sizes and callback, switching environment or
 * connection, closing, notification hooks, cache clearing, and subscriptions to booking-file
 * refresh and window close.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Controls;
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IBrowserHelperWrapper
    {
        string WindowId { get; set; }

        Dictionary<string, object> CommonSettings { get; }

        void ChangeEnvironment(string endpointName);

        /// <summary>
        /// The optional arguments default to an empty endpoint name, no extra parameters, no
        /// callback, and zero for each size.
        /// </summary>
        void Open(
            HybridCommonModel parameters,
            string endpointName = "",
            Dictionary<string, object> additionalParameters = null,
            object browserCallbackobj = null,
            int windowWidth = 0,
            int windowHeight = 0,
            int browserWidth = 0
        );

        /// <summary>
        /// One overload takes a route option string; the other takes a full parameter model.
        /// </summary>
        void UpdateConnection(string routeOption);

        void UpdateConnection(HybridCommonModel parameters);

        void ManageAddressChanges(string address);

        string GetUrl(HybridCommonModel param, string endpointName);

        void OpenCustomEnvInputWindow(bool open);

        IUIHelperWrapper GetUIHelperWrapper();

        void SetForceCloseBrowserWindow();

        void ResetForceCloseBrowserWindow();

        void CloseAndExit();

        void EnableHideBrowserWindowFeature();

        void NotifyHybridConnectionChange(string hybridEnvChanged);

        bool NotifyHybridWindowOpen();

        bool NotConnectionsInSync();

        /// <summary>
        /// The handler receives a string argument each time it is raised.
        /// </summary>
        void SubscribeOnBeforeBookingFileRefreshed(
            System.Action<string> bookingFileRefreshed
        );

        /// <summary>
        /// Subscribe to an action that will live and raised until is unsubscribed.
        /// </summary>
        /// <param name="shouldCancel">If returns true the onClose will be cancelled</param>
        void SubscribeOnBeforeBrowserWindowClosed(
            System.Func<bool> shouldCancel
        );

        /// <summary>
        /// Insights are passed as string key–value pairs.
        /// </summary>
        void AddInsights(Dictionary<string, string> insights);

        /// <summary>
        /// Clear cache for the WebView2Host
        /// </summary>
        void ClearCache();
    }
}

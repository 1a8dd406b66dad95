/*
 * Registers the service segment plugin with the host and opens the service segment dialog on
 * request. Execute subscribes to the ready event and records a loaded flag in general storage;
 * once the host is ready, a terminal pre-send hook is attached. The dialog opens either from the
 * terminal entry #SVC or from the DisplayServiceSegment plugin command, each time through a new
 * controller.
 */
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Controller;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Helpers;
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments
{
    [SmartPointPluginAttribute(
         Id = "{80913E1B-45BB-431A-84F6-8B313DC49E2D}",
         Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
         Developer = "Jane Doe",
         Company = "Fenvato, Inc.",
         Description = "ServiceSegments")]

    public class Plugin : HostPlugin
    {
        /// <summary>
        /// Execute the plugin.
        /// </summary>
        public override void Execute()
        {
            // The pre-send hook is attached only in the ready handler, so terminal entries are
            // intercepted only after the ready event fires.
            CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
            CoreHelper.Instance.StoreValueInGeneralStorage("IsServiceSegmentsPluginLoaded", true);
        }

        /// <summary>
        /// DisplayServiceSegment.
        /// </summary>
        [PluginInvokedMethod(Command = "DisplayServiceSegment")]
        public Dictionary<string, object> DisplayServiceSegment(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            DisplayServiceSegmentWindow();
            // Returns no data to the calling plugin; the call returns after the dialog closes, or
            // at once if validation fails.
            return null;
        }

        /// <summary>
        /// Smartpoint is ready.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="arguments">The arguments(update progress).</param>
        private void OnSmartpointReady(object sender, CoreHelperEventArgs arguments)
        {
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += TerminalCommunication_OnTerminalPreSend;
        }

        /// <summary>
        /// Method to view service segment request.
        /// </summary>
        /// <param name="sender">Object sending the event</param>
        /// <param name="e">Event Arguments.</param>
        void TerminalCommunication_OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Only an exact, case-sensitive #SVC is intercepted. Because the launch is modal, the
            // entry is marked handled and blanked and the terminal content cleared only after the
            // dialog closes.
            if (e.TerminalEntry == "#SVC")
            {
                DisplayServiceSegmentWindow();
                e.Handled = true;
                e.TerminalEntry = string.Empty;
                UIHelper.Instance.ClearContent(e.TEControl);
            }
        }

        /// <summary>
        /// Display the Service segment window.
        /// </summary>
        private void DisplayServiceSegmentWindow()
        {
            ServiceSegmentsController segmentsController = new ServiceSegmentsController();
            // The launch result is ignored; a failed validation has already shown its own message.
            segmentsController.LuanchServiceSegement();
        }
    }
}

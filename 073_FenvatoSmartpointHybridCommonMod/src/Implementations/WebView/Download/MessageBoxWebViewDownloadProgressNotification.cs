/*
 * Turns WebView download progress into user notifications and telemetry, with the message texts
 * taken from the plugin configuration.
 */
using System;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.Smartpoint.HybridCommonModule.Properties;
using Fenvato.Smartpoint.HybridCommonModule.Wrappers;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations.WebView.Download
{
    internal class MessageBoxWebViewDownloadProgressNotification : IWebViewDownloadProgressNotification
    {
        private HybridPluginConfig hybridPluginConfig;

        /// <summary>
        /// Each call sends a trace under the WebView hybrid module telemetry category.
        /// </summary>
        private readonly Action<string> appInsight = ApplicationsInsightsTraceListenerWrapper.MakeTraceInfo(
            string.Empty,
            NonLocalizableTelemetryResources.WebViewHybridCommonModuleTelemetryCategory);

        public MessageBoxWebViewDownloadProgressNotification(HybridPluginConfig hybridPluginConfig)
        {
            this.hybridPluginConfig = hybridPluginConfig;
        }

        /// <summary>
        /// Success logs telemetry and shows a restart notice using DownloadCompleteMessage. Failure
        /// is only logged, and the user sees no message.
        /// </summary>
        public void DownloadCompleted(bool success)
        {
            if (success)
            {
                appInsight(NonLocalizableTelemetryResources.WebViewBrowserDownloadSuccess);
                AgentNotification.NotifyRestart(this.hybridPluginConfig.DownloadCompleteMessage);
            }
            else
            {
                appInsight(NonLocalizableTelemetryResources.WebViewBrowserDownloadFailed);
            }
        }

        /// <summary>
        /// Shows DownloadStartMessage without logging telemetry.
        /// </summary>
        public void DownloadStarted()
        {
            AgentNotification.Notify(this.hybridPluginConfig.DownloadStartMessage);
        }
    }
}

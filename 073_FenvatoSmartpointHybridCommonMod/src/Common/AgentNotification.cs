/*
 * Pushes agent alerts built from plain text onto the shared alert helper, always from the WPF UI
 * thread.
 */
using System;
using System.Windows;
using Fenvato.Smartpoint.HybridCommonModule.Extensions;
using Fenvato.Smartpoint.Helpers.AgentAlerts;

namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    internal static class AgentNotification
    {
        internal static void Notify(string message)
        {
            // Invoke blocks the calling thread until the dispatcher thread has pushed the alert.
            Application.Current.Dispatcher.Invoke(new Action(() =>
                AgentAlertsHelper.Instance.PushMessage(message.ToAgentAlert(), false, true)));
        }

        /// <summary>
        /// Same path, but the alert also carries a Restart action button.
        /// </summary>
        internal static void NotifyRestart(string message)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
                AgentAlertsHelper.Instance.PushMessage(message.ToAgentAlertRestart(), false, true)));
        }
    }
}

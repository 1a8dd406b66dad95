/*
 * Static helpers that link the plugin to the host terminal: they read the current booking file,
 * send host commands through the active terminal control, and raise custom trace events or
 * exceptions. The booking and command helpers look up UIHelper.Instance.CurrentTEControl at the
 * moment they run.
 */
using System;

using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Logging;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.SmartCopy
{
    internal static class Helper
    {
        /// <summary>
        /// Get Booking File
        /// </summary>
        public static BookingFile GetBookingFile()
        {
            // The result stays null when the connection's communication factory is not an
            // ElsavanDesktopFactory, because the as cast then yields null.
            BookingFile bf = null;
            TEControl control = UIHelper.Instance.CurrentTEControl;
            ElsavanDesktopFactory cf = control.Connection.CommunicationFactory as ElsavanDesktopFactory;
            if (cf != null)
            {
                bf = cf.RetrieveCurrentBookingFile();
            }

            return bf;
        }

        /// <summary>
        /// showInTE defaults to true and is passed on unchanged to SendHostCommand.
        /// </summary>
        public static void SendTerminalCommand(string command, bool showInTE = true)
        {
            CoreHelper.Instance.SendHostCommand(command, UIHelper.Instance.CurrentTEControl, showInTE);
        }

        #region Logger

        internal static void LogAppInsightEvents(string eventName, TraceCustomEvent.EventType eventType, string category, string source, string sourceValue)
        {
            TraceCustomEvent smartCopyEvent = new TraceCustomEvent(eventName, eventType, category);

            // The property is added only when source is non-empty, and sourceValue is stored under
            // the source name; Execute is called last, after any property has been added.
            if (!string.IsNullOrEmpty(source))
            {
                smartCopyEvent.AddProperty(source, sourceValue);
            }

            smartCopyEvent.Execute();
        }

        internal static void LogAppInsightException(Exception ex, string category)
        {
            TraceCustomEvent smartCopyEvent = new TraceCustomEvent(ex, category);
            smartCopyEvent.Execute();
        }

        #endregion
    }
}

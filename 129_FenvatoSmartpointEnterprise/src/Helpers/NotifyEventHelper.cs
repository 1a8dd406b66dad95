/*
 * Packs a source, a message type and message text into a named-parameter dictionary and sends it
 * as a NOTIFYEVENT plugin command; the sequence overload joins its lines into one text first.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using System.Globalization;

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    public class NotifyEventHelper
    {
        public static void SendToNotifier(string source, string messageType, IEnumerable<string> messages)
        {
            // Lines are joined with the platform newline. An empty sequence sends an empty
            // message, and a null one throws.
            SendToNotifier(source, messageType, string.Join(Environment.NewLine, messages));
        }

        public static void SendToNotifier(string source, string messageType, string message)
        {
            // The timestamp is local time formatted with the invariant culture, so its text stays
            // the same whatever the current culture is.
            var parms = new Dictionary<string, object>
            {
                {"Source", source}, {"Message", message}, {"Type", messageType},
                {"TimeStamp", DateTime.Now.ToString(CultureInfo.InvariantCulture)}
            };
            CoreHelper.Instance.InvokePluginCommand("NOTIFYEVENT", parms, new HostPlugin());
        }
    }
}

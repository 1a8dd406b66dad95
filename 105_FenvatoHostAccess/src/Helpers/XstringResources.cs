/*
 * Maps each trace key to a format text and fills that text with arguments on request.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Fenvato.HostAccess.Helpers
{
    /// <summary>
    /// Keys of the trace texts of the Nexus gateway handler.
    /// </summary>
    internal enum XstringKeys
    {
        AppInformation,
        XSTRING_ASSEMBLY_NOT_FOUND,
        GDASConnection,
        GDASDisconnect,
        GDASRegistration,
        GDASSendDataAsync,
        GDASAckPrinter
    }

    /// <summary>
    /// Trace texts of the Nexus gateway handler, filled in with their arguments.
    /// </summary>
    internal static class XstringResources
    {
        private static readonly Dictionary<XstringKeys, string> Texts = new Dictionary<XstringKeys, string>
        {
            { XstringKeys.AppInformation, "Nexus gateway handler for application {0}." },
            { XstringKeys.XSTRING_ASSEMBLY_NOT_FOUND, "Protocol assembly {0} not found." },
            { XstringKeys.GDASConnection, "Connecting to gateway {0}:{1} as {2}, user {3}, password {4}." },
            { XstringKeys.GDASDisconnect, "Disconnecting from the gateway." },
            { XstringKeys.GDASRegistration, "Registering pool {0} for device type {1}." },
            { XstringKeys.GDASSendDataAsync, "Sending {0} bytes for window {1}." },
            { XstringKeys.GDASAckPrinter, "Acknowledging the printer message." }
        };

        /// <summary>
        /// Formats with the invariant culture so numbers read the same on every machine; for
        /// example, GDASSendDataAsync with 19 and "W1" gives "Sending 19 bytes for window W1." A
        /// key missing from Texts throws KeyNotFoundException, and too few arguments for the
        /// placeholders throw FormatException.
        /// </summary>
        internal static string GetString(XstringKeys key, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, Texts[key], args);
        }
    }
}

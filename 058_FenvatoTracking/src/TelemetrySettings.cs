/*
 * Static access to tracking settings backed by the application settings class.
 */
using System;
using Settings = Fenvato.Tracking.Properties.Settings;

namespace Fenvato.Tracking
{
    public static class TelemetrySettings
    {
        public static string Environment
        {
            // Reads the "Environment" setting, whose declared default is "Development".
            get { return Settings.Default.Environment; }
        }

        /// <summary>
        /// Constant; it does not read any setting.
        /// </summary>
        public static bool EnableTracking => true;
    }
}

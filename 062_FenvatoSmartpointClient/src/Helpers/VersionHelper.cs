/*
 * Reads the major version of the assembly that holds Settings and compares it with a required
 * major, treating major 0 as a development build.
 */
using System;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.SmartpointClient.Helpers
{
    public static class VersionHelper
    {
        private const int DevBuildVersionEquivalent = 8;
        public static Version GetSmartpointVersion()
        {
            return typeof(Settings).Assembly.GetName().Version;
        }

        /// <summary>
        /// Example: a build reporting major 0 passes a check for 8 but fails one for 7, since only
        /// 8 is mapped to major 0.
        /// </summary>
        public static bool IsSmartpointVersionEqualOrGreater(int majorVersion)
        {
            var currentSpVersionMajor = GetSmartpointVersion().Major;
            return currentSpVersionMajor >= majorVersion
                   || (currentSpVersionMajor == 0 && majorVersion == DevBuildVersionEquivalent);
        }
    }
}

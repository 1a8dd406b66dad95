/*
 * Reports whether the process runs in a remote session, judged by the session type reported for
 * the loopback address.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    using Fenvato.Smartpoint.Helpers.SystemWindows;

    internal static class EnvironmentHelper
    {
        internal static bool IsRemoteDesktopSession()
        {
            var sessionType = WindowsSessionHelper.GetSessionType("127.0.0.1");
            if (!string.IsNullOrEmpty(sessionType))
            {
                // Only the first three letters count, after upper-casing, so "rdp-tcp" matches
                // RDP; a null or empty type returns false.
                switch (sessionType.ToUpper().Substring(0, 3))
                {
                    case "ICA": return true;
                    case "RDP": return true;
                    default: return false;
                }
            }

            return false;
        }
    }
}

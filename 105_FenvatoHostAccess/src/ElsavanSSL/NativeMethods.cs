/*
 * Declares the WinHTTP structures and imports used to open a WinHTTP session, read the current
 * user's Internet Explorer proxy settings and resolve the proxy for a URL, along with kernel32
 * calls that read INI-style profile strings. The struct layouts are sequential so they match the
 * native structures field for field. Session handles from WinHttpOpen are released with
 * WinHttpCloseHandle.
 */
using Fenvato.HostAccess.Helpers;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Fenvato.HostAccess.ElsavanSSL
{
    /// <summary>
    /// Passed by reference to WinHttpGetProxyForUrl; dwFlags chooses between auto-detection and an
    /// explicit auto-config URL.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct WINHTTP_AUTOPROXY_OPTIONS
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint dwFlags;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwAutoDetectFlags;
        public string lpszAutoConfigUrl;
        public IntPtr lpvReserved;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwReserved;
        [MarshalAs(UnmanagedType.Bool)]
        public bool fAutoLoginIfChallenged;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct WINHTTP_CURRENT_USER_IE_PROXY_CONFIG
    {
        [MarshalAs(UnmanagedType.Bool)]
        public bool fAutoDetect;
        /// <summary>
        /// The string fields here and in WINHTTP_PROXY_INFO are native pointers because WinHTTP
        /// allocates them, so the caller must read and free them itself.
        /// </summary>
        public IntPtr lpszAutoConfigUrl;
        public IntPtr lpszProxy;
        public IntPtr lpszProxyBypass;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct WINHTTP_PROXY_INFO
    {
        [MarshalAs(UnmanagedType.U4)]
        public Int32 dwAccessType;
        public IntPtr lpszProxy;
        public IntPtr lpszProxyBypass;
    }

    internal static class NativeMethods
    {
        /// <summary>
        /// Returns IntPtr.Zero on failure; SetLastError lets Marshal.GetLastWin32Error report the
        /// cause.
        /// </summary>
        [DllImport("Winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr WinHttpOpen(string userAgent,
                                                UInt32 accessType,
                                                string proxyServer,
                                                string proxyBypass,
                                                UInt32 flags);

        /// <summary>
        /// Returns nonzero on success and fills proxyInfo with the proxy and bypass lists.
        /// </summary>
        [DllImport("Winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern Int32 WinHttpGetProxyForUrl(IntPtr session,
                                                         string url,
                                                         ref WINHTTP_AUTOPROXY_OPTIONS autoProxyOptions,
                                                         ref WINHTTP_PROXY_INFO proxyInfo);

        [DllImport("Winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern Int32 WinHttpCloseHandle(IntPtr hInternet);

        [DllImport("Winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern Int32 WinHttpGetIEProxyConfigForCurrentUser(ref WINHTTP_CURRENT_USER_IE_PROXY_CONFIG ieProxyOptions);

        /// <summary>
        /// With no CharSet given these two imports marshal strings as ANSI; the StringBuilder needs
        /// a capacity of at least nSize, and the return value is the number of characters copied.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern UInt32 GetProfileString(string lpAppName, string lpKeyName, string lpDefault,
            [Out]StringBuilder lpReturnedString, UInt32 nSize);

        [DllImport("kernel32.dll")]
        public static extern UInt32 GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault,
            [Out]StringBuilder lpReturnedString, UInt32 nSize, string lpFileName);
    }
}

/*
 * Declares platform-invoke signatures for user32, kernel32 and wtsapi32 functions, plus the
 * structures and the information-class enum they marshal. Nothing here checks errors or frees
 * memory. Callers must pair WTSOpenServer with WTSCloseServer. They must also hand every buffer
 * from WTSEnumerateSessions or WTSQuerySessionInformation back to WTSFreeMemory.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// The Windows functions the program calls: window placement and focus, INI files and the
    /// terminal server sessions.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Members are numbered from zero in declaration order, and that number goes straight to
        /// WTSQuerySessionInformation. For example WTSUserName is 5, so the members must not be
        /// reordered, inserted or removed.
        /// </summary>
        internal enum WTS_INFO_CLASS
        {
            WTSInitialProgram,
            WTSApplicationName,
            WTSWorkingDirectory,
            WTSOEMId,
            WTSSessionId,
            WTSUserName,
            WTSWinStationName,
            WTSDomainName,
            WTSConnectState,
            WTSClientBuildNumber,
            WTSClientName
        }

        [DllImport("user32.dll")]
        internal static extern IntPtr SetFocus(IntPtr hWnd);

        /// <summary>
        /// The point is converted in place from hWnd's client coordinates to screen coordinates,
        /// which is why it is passed by ref.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, [MarshalAs(UnmanagedType.Bool)] bool repaint);

        /// <summary>
        /// CharSet.Unicode binds these calls to the wide-character entry points, so section, key,
        /// value and path travel as UTF-16 text.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern long WritePrivateProfileString(string section, string key, string value, string filePath);

        /// <summary>
        /// The caller creates the StringBuilder and passes its capacity as size, in characters. The
        /// return value is the number of characters copied, and a longer value is cut to fit.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedString, int size, string filePath);

        [DllImport("wtsapi32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr WTSOpenServer(string serverName);

        [DllImport("wtsapi32.dll")]
        internal static extern void WTSCloseServer(IntPtr serverHandle);

        /// <summary>
        /// On success sessionInfo points to count WTS_SESSION_INFO records laid out back to back.
        /// Each record is read with Marshal.PtrToStructure at its offset, and the whole block is
        /// released with WTSFreeMemory.
        /// </summary>
        [DllImport("wtsapi32.dll", CharSet = CharSet.Unicode)]
        internal static extern int WTSEnumerateSessions(IntPtr serverHandle, int reserved, int version, ref IntPtr sessionInfo, ref int count);

        /// <summary>
        /// The system allocates the buffer and reports its size in bytesReturned; it must be
        /// released with WTSFreeMemory.
        /// </summary>
        [DllImport("wtsapi32.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool WTSQuerySessionInformation(IntPtr serverHandle, int sessionId, WTS_INFO_CLASS infoClass, out IntPtr buffer, out uint bytesReturned);

        [DllImport("wtsapi32.dll")]
        internal static extern void WTSFreeMemory(IntPtr memory);

        [StructLayout(LayoutKind.Sequential)]
        internal struct POINT
        {
            public int X;
            public int Y;

            public POINT(Point point)
            {
                // The casts truncate toward zero, so 10.7 becomes 10 and -0.5 becomes 0.
                this.X = (int)point.X;
                this.Y = (int)point.Y;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct WTS_SESSION_INFO
        {
            public int SessionID;

            [MarshalAs(UnmanagedType.LPWStr)]
            public string pWinStationName;

            public int State;
        }
    }
}

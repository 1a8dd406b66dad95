/*
 * Declares the shell32 stock-icon call, together with the enum values and the struct layout it
 * needs, so the shield icon can be fetched as a native handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenvato.Marketplace.Updater.Converters
{
    /// <summary>
    /// The shell call that hands out the system's stock icons (the UAC shield).
    /// </summary>
    internal static class NativeMethods
    {
        internal enum SHSTOCKICONID : uint
        {
            SIID_SHIELD = 77
        }

        [Flags]
        internal enum SHGSI : uint
        {
            SHGSI_SMALLICON = 0x1,
            SHGSI_ICON = 0x100
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SHSTOCKICONINFO
        {
            /// <summary>
            /// Must be set to Marshal.SizeOf of this struct before the call, or the shell rejects
            /// the request.
            /// </summary>
            public uint cbSize;
            public IntPtr hIcon;
            public int iSysIconIndex;
            public int iIcon;
            /// <summary>
            /// Marshalled inline as a fixed 260-character Unicode buffer, so the struct matches the
            /// native layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szPath;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        internal static extern int SHGetStockIconInfo(SHSTOCKICONID siid, SHGSI uFlags, ref SHSTOCKICONINFO psii);
    }
}

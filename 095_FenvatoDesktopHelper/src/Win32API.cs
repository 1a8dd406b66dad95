/*
 * Declares the user32 and kernel32 functions the desktop helpers call, for windows, keyboard,
 * cursor, INI files and process memory. Window handles are passed as int in most signatures, while
 * the window-long calls and SetProcessWorkingSetSize take IntPtr. The two structs use sequential
 * layout so their fields map in declared order onto the native POINT and RECT.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// The user32 and kernel32 calls the desktop helpers (and the Smartpoint window) make; window
    /// handles are passed as int, as the callers hold them.
    /// </summary>
    public static class Win32API
    {
        /// <summary>
        /// Index for reading or writing a window's style with GetWindowLongPtr and SetWindowLong.
        /// </summary>
        public const int GWL_STYLE = -16;
        /// <summary>
        /// Style bit for a window menu on the title bar; removing it from the style value drops
        /// that menu.
        /// </summary>
        public const int WS_SYSMENU = 0x80000;

        /// <summary>Called once per window; returning false stops the enumeration.</summary>
        public delegate bool EnumWindowsProc(int hWnd, int lParam);

        /// <summary>
        /// Field order must stay X then Y to match the native POINT layout that GetCursorPos fills.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Win32Point
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// Right and Bottom lie just past the window, so the width is Right - Left and the height
        /// is Bottom - Top.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        public static extern int EnumWindows(EnumWindowsProc lpEnumFunc, int lParam);

        [DllImport("user32.dll")]
        public static extern int EnumChildWindows(int hWndParent, EnumWindowsProc lpEnumFunc, int lParam);

        /// <summary>
        /// The StringBuilder needs a capacity of at least nMaxCount; longer text is cut off, and
        /// the return value is the number of characters copied.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(int hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(int hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern uint GetWindowModuleFileName(int hWnd, StringBuilder lpszFileName, uint cchFileNameMax);

        [DllImport("user32.dll")]
        public static extern int SetParent(int hWndChild, int hWndNewParent);

        [DllImport("user32.dll")]
        public static extern int GetForegroundWindow();

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(int hWnd, ref RECT lpRect);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(int hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(int hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        /// <summary>
        /// The high-order bit of the result is set while the key is down; the low-order bit shows
        /// the toggle state of keys such as Caps Lock.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern short GetKeyState(int nVirtKey);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetCursorPos(ref Win32Point pt);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern int GetWindowLongPtr(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Returns defaultValue in the buffer when the key is missing, and gives the number of
        /// characters copied.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedString, int size, string filePath);

        /// <summary>
        /// Passing -1 for both sizes asks the system to trim the process's working set as far as it
        /// can.
        /// </summary>
        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetProcessWorkingSetSize(IntPtr hProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);
    }
}

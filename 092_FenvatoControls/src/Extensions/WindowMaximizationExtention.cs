/*
 * Hooks a WPF window's Win32 message loop so that when Windows asks the window for its size limits
 * through WM_GETMINMAXINFO, the answer is the work area of the monitor nearest the window.
 * AddCustomMaximizationHandler attaches the static WindowProc, and RemoveCustomMaximizationHandler
 * detaches the same method. Both only take effect once the window has a handle, because the ?.
 * skips the call when HwndSource.FromHwnd gives null.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Fenvato.Controls.Extensions
{
    /// <summary>
    /// Keeps a window drawn by its own template (no system frame) within the work area of its
    /// monitor when maximized, so it does not cover the taskbar: the window's answer to
    /// WM_GETMINMAXINFO is set to the monitor's work area.
    /// </summary>
    public static class WindowMaximizationExtention
    {
        private const int WmGetMinMaxInfo = 0x0024;
        private const int MonitorDefaultToNearest = 0x00000002;

        public static void AddCustomMaximizationHandler(this Window window)
        {
            HwndSource.FromHwnd(new WindowInteropHelper(window).Handle)?.AddHook(WindowProc);
        }

        public static void RemoveCustomMaximizationHandler(Window window)
        {
            HwndSource.FromHwnd(new WindowInteropHelper(window).Handle)?.RemoveHook(WindowProc);
        }

        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Every other message returns zero with handled left false, so WPF handles it as
            // usual.
            if (msg != WmGetMinMaxInfo)
            {
                return IntPtr.Zero;
            }

            IntPtr monitor = MonitorFromWindow(hwnd, MonitorDefaultToNearest);
            // GetMonitorInfo reads Size to tell which structure it was given, so Size must be set
            // before the call.
            var monitorInfo = new MonitorInfo { Size = Marshal.SizeOf(typeof(MonitorInfo)) };
            if (monitor != IntPtr.Zero && GetMonitorInfo(monitor, ref monitorInfo))
            {
                var minMaxInfo = (MinMaxInfo)Marshal.PtrToStructure(lParam, typeof(MinMaxInfo));
                Rect32 work = monitorInfo.Work;
                Rect32 whole = monitorInfo.Monitor;
                // MaxPosition is measured from the monitor's own top-left corner, so it is the
                // offset between the two rectangles. For example, a 1920×1080 monitor at (0,0)
                // with a 40-pixel taskbar on top has a work area starting at top 40, which gives
                // MaxPosition (0,40) and MaxSize (1920,1040).
                minMaxInfo.MaxPosition.X = Math.Abs(work.Left - whole.Left);
                minMaxInfo.MaxPosition.Y = Math.Abs(work.Top - whole.Top);
                minMaxInfo.MaxSize.X = Math.Abs(work.Right - work.Left);
                minMaxInfo.MaxSize.Y = Math.Abs(work.Bottom - work.Top);
                Marshal.StructureToPtr(minMaxInfo, lParam, true);
            }

            return IntPtr.Zero;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(IntPtr monitor, ref MonitorInfo info);

        [StructLayout(LayoutKind.Sequential)]
        private struct Point32
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MinMaxInfo
        {
            /// <summary>
            /// The field order and types mirror the native MINMAXINFO layout, so Reserved must stay
            /// first for PtrToStructure and StructureToPtr to line up.
            /// </summary>
            public Point32 Reserved;
            public Point32 MaxSize;
            public Point32 MaxPosition;
            public Point32 MinTrackSize;
            public Point32 MaxTrackSize;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct Rect32
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MonitorInfo
        {
            public int Size;
            public Rect32 Monitor;
            public Rect32 Work;
            public int Flags;
        }
    }
}

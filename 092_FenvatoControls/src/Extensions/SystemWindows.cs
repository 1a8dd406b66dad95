using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Fenvato.Controls.Extensions
{
    /// <summary>
    /// Brings a window to the front of the desktop, also when another program has the focus.
    /// </summary>
    public static class SystemWindows
    {
        public static void GlobalActivate(Window window)
        {
            if (window == null)
            {
                return;
            }

            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }

            window.Activate();

            // Going topmost and back moves the window above the windows of other programs.
            window.Topmost = true;
            window.Topmost = false;

            IntPtr handle = new WindowInteropHelper(window).Handle;
            if (handle != IntPtr.Zero)
            {
                SetForegroundWindow(handle);
            }

            window.Focus();
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}

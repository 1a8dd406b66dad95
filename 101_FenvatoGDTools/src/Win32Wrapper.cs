using System.Runtime.InteropServices;

namespace Fenvato.GDTools
{
    /// <summary>Win32 window calls on window handles given as int.</summary>
    internal static class Win32Wrapper
    {
        /// <summary>Makes hWndNewParent the parent of hWndChild; returns the previous parent.</summary>
        [DllImport("user32.dll", EntryPoint = "SetParent")]
        internal static extern int SetParent(int hWndChild, int hWndNewParent);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        internal static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
    }

    /// <summary>Moving windows of the desktop by handle.</summary>
    internal static class WindowHandler
    {
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOZORDER = 0x0004;

        /// <summary>Moves the window to x, y in its parent, keeping its size and place in the z-order.</summary>
        internal static void SetWindowPosition(int handle, int x, int y)
        {
            Win32Wrapper.SetWindowPos(handle, 0, x, y, 0, 0, SWP_NOSIZE | SWP_NOZORDER);
        }
    }
}

/*
 * Takes a snapshot of all top-level windows when constructed, and wraps raw handles so they can be
 * used as IWin32Window.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Elsavan.VALRADEX.WindowsHandler
{
    public class Windows
    {
        public List<WindowInfo> Collection = new List<WindowInfo>();

        public Windows()
        {
            Win32API.EnumWindowsProc ewp = new Win32API.EnumWindowsProc(EvalWindow);
            // EnumWindows calls EvalWindow for each window before it returns, so Collection is
            // complete once the constructor ends.
            Win32API.EnumWindows(ewp, 0);
        }

        public bool EvalWindow(int hWnd, int lParam)
        {
            WindowInfo info;

            StringBuilder title = new StringBuilder(256);
            StringBuilder module = new StringBuilder(256);
            StringBuilder className = new StringBuilder(256);

            // Each buffer holds 256 characters, so longer module paths, titles or class names come
            // back cut short.
            Win32API.GetWindowModuleFileName(hWnd, module, 256);
            Win32API.GetWindowText(hWnd, title, 256);
            Win32API.GetClassName(hWnd, className, 256);

            info = new WindowInfo(hWnd, className.ToString(), title.ToString(), module.ToString());
            Collection.Add(info);
            // Returning true lets enumeration continue through every window.
            return true;
        }
    }

    /// <summary>
    /// Lets a raw handle be passed where WinForms expects an IWin32Window.
    /// </summary>
    public class Win32Window : System.Windows.Forms.IWin32Window
    {
        IntPtr _hwnd;
        public Win32Window(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}

/*
 * Enumerates the child windows of one parent handle and records each one's handle, class name,
 * title and module file name in Collection, in the order Windows reports them.
 */
using System.Collections.Generic;
using System.Text;

namespace Fenvato.DesktopHelper
{
    public class ChildWindows
    {
        public List<WindowInfo> Collection = new List<WindowInfo>();
        public ChildWindows(int handleMainWindow)
        {
            // EnumChildWindows calls EvalWindow once per child before it returns, so Collection is
            // complete when the constructor finishes.
            Win32API.EnumWindowsProc ewp = new Win32API.EnumWindowsProc(this.EvalWindow);
            Win32API.EnumChildWindows(handleMainWindow, ewp, 0);

        }

        public bool EvalWindow(int hWnd, int lParam)
        {
            WindowInfo w;
            // Text longer than these 256-character buffers is cut short.
            StringBuilder wname = new StringBuilder(256);
            StringBuilder modname = new StringBuilder(256);
            StringBuilder classname = new StringBuilder(256);
            Win32API.GetWindowModuleFileName(hWnd, modname, 256);
            Win32API.GetWindowText(hWnd, wname, 256);
            Win32API.GetClassName(hWnd, classname, 256);
            w = new WindowInfo(hWnd, classname.ToString(), wname.ToString(), modname.ToString());
            Collection.Add(w);
            return true;
        }
    }
}

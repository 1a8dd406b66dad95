/*
 * Builds a snapshot of all top-level windows when constructed, storing each one's handle, class
 * name, title and module file name in Collection.
 */
using System.Collections.Generic;
using System.Text;

namespace Fenvato.DesktopHelper
{
    public class Windows
    {
        public List<WindowInfo> Collection = new List<WindowInfo>();
        public Windows()
        {
            Win32API.EnumWindowsProc ewp = new Win32API.EnumWindowsProc(this.EvalWindow);
            Win32API.EnumWindows(ewp, 0);
        }

        public bool EvalWindow(int hWnd, int lParam)
        {
            WindowInfo w;
            // Each captured text is limited to these 256-character buffers.
            StringBuilder wname = new StringBuilder(256);
            StringBuilder modname = new StringBuilder(256);
            StringBuilder classname = new StringBuilder(256);
            Win32API.GetWindowModuleFileName(hWnd, modname, 256);
            Win32API.GetWindowText(hWnd, wname, 256);
            Win32API.GetClassName(hWnd, classname, 256);
            w = new WindowInfo(hWnd, classname.ToString(), wname.ToString(), modname.ToString());
            Collection.Add(w);
            // Returning true tells EnumWindows to continue, so every top-level window is recorded;
            // returning false would stop enumeration at this window.
            return true;
        }
    }
}

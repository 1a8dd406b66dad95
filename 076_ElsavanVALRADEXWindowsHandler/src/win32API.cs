/*
 * Declares the user32 imports used to enumerate and reparent windows. WindowInfo holds one
 * window's handle, class name, title and module path. ChildWindows snapshots the children of a
 * given window in the same way that Windows does for top-level ones. ElsavanDesktopa repeats the
 * lookup-and-embed path as static methods; it matches only the first title prefix and keeps no
 * form or timer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace Elsavan.VALRADEX.WindowsHandler
{
    class Win32API
    {
        // Virtually embed the child window inside the desired window.

        [DllImport("user32.dll", EntryPoint = "SetParent")]
        internal static extern int SetParent(int hWndChild, int hWndNewParent);

        [DllImport("user32.dll", EntryPoint = "GetClassName")]
        internal static extern int GetClassName(int hWnd, StringBuilder title, int size);

        [DllImport("user32.dll", EntryPoint = "GetWindowText")]
        internal static extern int GetWindowText(int hWnd, StringBuilder title, int size);

        [DllImport("user32.dll", EntryPoint = "GetWindowModuleFileName")]
        internal static extern int GetWindowModuleFileName(int hWnd, StringBuilder title, int size);

        /// <summary>
        /// EnumWindows and EnumChildWindows share this callback shape; returning false ends the
        /// enumeration.
        /// </summary>
        internal delegate bool EnumWindowsProc(int hWnd, int lParam);

        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        internal static extern int EnumWindows(EnumWindowsProc lpEnumFunc, int lParam);

        [DllImport("user32", EntryPoint = "EnumChildWindows")]
        internal static extern int EnumChildWindows(int hwndParent, Win32API.EnumWindowsProc lpEnumFunc, int lParam);
    }

    /// <summary>
    /// Values are read once, at enumeration time, and are not refreshed if the window changes
    /// later.
    /// </summary>
    public class WindowInfo
    {
        private int handle;
        private string className;
        private string title;
        private string module;

        public int Handle
        {
            get { return handle; }
        }

        public string ClassName
        {
            get { return className; }
        }

        public string Title
        {
            get { return title; }
        }

        public string Module
        {
            get { return module; }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the enumeration classes, creates
        /// instances.
        /// </summary>
        internal WindowInfo(int handle, string className, string title, string module)
        {
            this.handle = handle;
            this.className = className;
            this.title = title;
            this.module = module;
        }
    }

    public class ChildWindows
    {
        public List<WindowInfo> Collection = new List<WindowInfo>();

        public ChildWindows(int handleMainWindow)
        {
            Win32API.EnumWindowsProc childWin = new Win32API.EnumWindowsProc(EvalWindow);
            // Child enumeration also visits descendants of children, so Collection holds the whole
            // subtree under handleMainWindow.
            Win32API.EnumChildWindows(handleMainWindow, childWin, 0);
        }

        public bool EvalWindow(int hWnd, int lParam)
        {
            WindowInfo info;

            StringBuilder title = new StringBuilder(256);
            StringBuilder module = new StringBuilder(256);
            StringBuilder className = new StringBuilder(256);

            Win32API.GetWindowModuleFileName(hWnd, module, 256);
            Win32API.GetWindowText(hWnd, title, 256);
            Win32API.GetClassName(hWnd, className, 256);

            info = new WindowInfo(hWnd, className.ToString(), title.ToString(), module.ToString());
            Collection.Add(info);
            return true;
        }
    }

    public class ElsavanDesktopa
    {
        public static int GetMainHandle()
        {
            Windows windows = new Windows();

            foreach (WindowInfo winInfo in windows.Collection)
            {
                // Only the first prefix is tested here, unlike the instance GetMainHandle, so a
                // window whose title starts with the second prefix is not found.
                if (winInfo.Title.IndexOf("Elsavan Desktop") == 0) return winInfo.Handle;
            }
            return 0;
        }

        public static int GetMDIAreaHandle()
        {
            int handle = GetMainHandle();
            ChildWindows windows = new ChildWindows(handle);

            foreach (WindowInfo winInfo in windows.Collection)
            {
                if (winInfo.ClassName.IndexOf("MDIClient") == 0) return winInfo.Handle;
            }
            return 0;
        }

        public static void EmbedInElsavanDesktop(int handleChildWindow)
        {
            int hWindowNewParent = GetMDIAreaHandle();  //Elsavan Desktop MDI parent
            Win32API.SetParent(handleChildWindow, hWindowNewParent);
        }

        public static void EmbedInElsavanDesktop(System.Windows.Forms.Form childForm)
        {
            // Unlike the instance overload, this neither records the form nor starts a timer.
            EmbedInElsavanDesktop(childForm.Handle.ToInt32());
        }
    }
}

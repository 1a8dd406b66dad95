using System;
using System.Linq;
using System.Windows;

namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// Class of type WindowInfo.
    /// </summary>
    public class WindowInfo
    {
        /// <summary>
        /// Window's Handle (ID).
        /// </summary>
        private int handle;
        /// <summary>
        /// Window's class member.
        /// </summary>
        private string className;
        /// <summary>
        /// Window's title member.
        /// </summary>
        private string title;
        /// <summary>
        /// Window's module member.
        /// </summary>
        private string module;
        /// <summary>
        /// Window's handle property.
        /// </summary>
        public int Handle
        {
            get { return handle; }
        }
        /// <summary>
        /// Window's ClassName property.
        /// </summary>
        public string ClassName
        {
            get { return className; }
        }
        /// <summary>
        /// Window's title property
        /// </summary>
        public string Title
        {
            get { return title; }
        }
        /// <summary>
        /// Window's module property.
        /// </summary>
        public string Module
        {
            get { return module; }
        }
        /// <summary>
        /// WindowInfo constructor that takes the window's handle, class, title and module as the information.
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="className"></param>
        /// <param name="title"></param>
        /// <param name="module"></param>
        internal WindowInfo(int handle, string className, string title, string module)
        {
            this.handle = handle;
            this.className = className;
            this.title = title;
            this.module = module;
        }
    }
    /// <summary>
    /// Class that allows the developer to embed its own application into the Elsavan Desktop.
    /// </summary>
    public class ElsavanDesktopa
    {
        /// <summary>
        /// Returns the Elsavan Desktop's main window (its form).
        /// </summary>
        /// <returns>Handle to the Elsavan Desktop main window.</returns>
        public static int GetMainHandle()
        {
            // Stays 0 when no window title matches, and callers pass that 0 on.
            int main = 0;

            Windows ws = new Windows();

            foreach (WindowInfo window in ws.Collection)
            {
                // Matches a prefix: the first enumerated window whose title starts with the text
                // wins, so the enumeration order decides between several matches.
                if (window.Title.IndexOf("Elsavan Desktop") == 0)
                {
                    main = window.Handle;
                    break;
                }
            }
            return main;
        }
        /// <summary>
        /// Gets a handle to the MDI Client window within the Elsavan Desktop.
        /// </summary>
        /// <returns></returns>
        public static int GetMDIAreaHandle()
        {
            // The MDI client is looked up again on every call, so a restarted desktop is found
            // without caching a stale handle.
            int mainForm = GetMainHandle();

            ChildWindows windows = new ChildWindows(mainForm);
            int mdiClient = 0;
            foreach (WindowInfo info in windows.Collection)
            {
                // Prefix match on the class name; the first matching child in enumeration order is
                // used.
                if(info.ClassName.IndexOf("MDIClient") == 0)
                {
                    mdiClient = info.Handle;
                    break;
                }
            }
            // 0 when the main window or its MDI client was not found.
            return mdiClient;
        }
        /// <summary>
        /// Makes the window be a child within the Elsavan Desktop form.
        /// </summary>
        /// <param name="handleChildWindow"></param>
        public static void EmbedInElsavanDesktop(int handleChildWindow)
        {
            // Win32 SetParent treats a 0 parent as the desktop, so the window is not moved into
            // the workspace when the lookup fails.
            int mdiClientHandle = GetMDIAreaHandle();
            Win32API.SetParent(handleChildWindow, mdiClientHandle);
        }
        /// <summary>
        /// Makes a Form instance be a child within the Elsavan Desktop.
        /// </summary>
        /// <param name="childForm"></param>
        public static void EmbedInElsavanDesktop(System.Windows.Forms.Form childForm)
        {
            // get hwnd to the window from the form instance
            var hwnd = childForm.Handle;
            // Reading Form.Handle creates the window if it does not exist yet. ToInt32 throws
            // OverflowException for a handle value outside the 32-bit range.
            EmbedInElsavanDesktop(hwnd.ToInt32());
        }
    }
}

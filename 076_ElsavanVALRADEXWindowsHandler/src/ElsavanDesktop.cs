/*
 * Finds a desktop host window by its title prefix, finds its MDIClient descendant, and moves other
 * windows into that area with SetParent. Each lookup builds a fresh window snapshot, so handles
 * are resolved again on every call, and 0 is returned when nothing matches. Embedding a Form also
 * stores that form in a static field and starts a timer that keeps making it visible.
 */
using System;
using System.ComponentModel;

namespace Elsavan.VALRADEX.WindowsHandler
{
    public class ElsavanDesktop : System.ComponentModel.Component
    {
        /// <summary>
        /// Because this field is static, every instance shares it, and the latest form passed to
        /// the Form overload of EmbedInElsavanDesktop replaces any earlier one.
        /// </summary>
        public static System.Windows.Forms.Form callingForm = null;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        public ElsavanDesktop()
        {
            InitializeComponent();
        }
        public ElsavanDesktop(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Returns the first top-level window, in enumeration order, whose title starts with either
        /// fixed prefix, or 0 if no title does.
        /// </summary>
        public int GetMainHandle()
        {
            Windows windows = new Windows();

            foreach (WindowInfo winInfo in windows.Collection)
            {
                if ((winInfo.Title.IndexOf("Elsavan Desktop") == 0) || (winInfo.Title.IndexOf("Viewpoint") == 0)) return winInfo.Handle;
            }
            return 0;
        }

        public int GetMDIAreaHandle()
        {
            int handle = GetMainHandle();
            ChildWindows windows = new ChildWindows(handle);

            foreach (WindowInfo winInfo in windows.Collection)
            {
                // Returns the first descendant whose class name begins with MDIClient; 0 if there
                // is none.
                if (winInfo.ClassName.IndexOf("MDIClient") == 0) return winInfo.Handle;
            }
            return 0;
        }

        public System.Windows.Forms.IWin32Window GetMDIAreaWindow()
        {
            int handleInt32 = GetMDIAreaHandle();
            System.IntPtr handle = new System.IntPtr(handleInt32);

            return new Win32Window(handle);
        }

        /// <summary>
        /// Returns the handle of the MDI child window with the given title.
        /// </summary>
        /// <param name="windowTitle"></param>
        /// <returns></returns>
        public int GetMDIChildWindowHandle(string windowTitle)
        {
            int handle = GetMDIAreaHandle();
            ChildWindows windows = new ChildWindows(handle);

            foreach (WindowInfo winInfo in windows.Collection)
            {
                // The title comparison is exact and case-sensitive. Child enumeration also visits
                // descendants, so the first descendant of the MDI area with this title is
                // returned.
                if (winInfo.Title == windowTitle) return winInfo.Handle;
            }
            return 0;
        }

        public void EmbedInElsavanDesktop(int handleChildWindow)
        {
            int hWindowNewParent = GetMDIAreaHandle();  //Elsavan Desktop MDI parent
            Win32API.SetParent(handleChildWindow, hWindowNewParent);
        }

        public void EmbedInElsavanDesktop(System.Windows.Forms.Form childForm)
        {
            EmbedInElsavanDesktop(childForm.Handle.ToInt32());
            callingForm = childForm;
            // Starts the 500 ms timer that keeps showing the stored form; setting AlwaysOnTop to
            // false stops it.
            timer1.Enabled = true;
        }

        public bool AlwaysOnTop { set { timer1.Enabled = value; } }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Skips a missing or disposing form, so a tick after the form closes does nothing.
            if ((callingForm != null) && (!callingForm.Disposing) && (!callingForm.IsDisposed))
                callingForm.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        }

    }

}

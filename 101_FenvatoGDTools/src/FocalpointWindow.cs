/*
 * A WinForms user control that shows a window from another application inside its own panel by
 * reparenting that window's handle. The constructor gets the MDI area handle from ElsavanDesktop.
 * On Load, outside design time, it finds the MDI child window whose title is FocalpointWindowTitle
 * and makes fpWindowPanel its parent. DeEmbedFocalpointWindow gives the window back to the MDI
 * area and moves it off-screen. The title must be set before the control loads, because Load reads
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Elsavan.VALRADEX.WindowsHandler;


namespace Fenvato.GDTools
{
    public class FocalpointWindow : UserControl
    {
        private int _mdiHandle;
        private string _fpWindowTitle;
        private int _fpWindowHandle;
        private ElsavanDesktop _gdWindowHandler;
        private Panel fpWindowPanel;
        private IContainer components = null;
        /// <summary>
        /// Set once in the constructor and checked in Load. It keeps the designer from trying to
        /// embed an external window.
        /// </summary>
        private Boolean _isDesignMode = false;

        public FocalpointWindow()
        {
            InitializeComponent();
            _gdWindowHandler = new ElsavanDesktop();
            _mdiHandle = _gdWindowHandler.GetMDIAreaHandle();


            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                _isDesignMode = true;

            this.Load += new EventHandler(FocalpointWindow_Load);
        }

        public String FocalpointWindowTitle
        {
            get
            {
                return _fpWindowTitle;
            }
            set
            {
                _fpWindowTitle = value;
                SetPartition();
            }
        }

        public void EmbedFocalpointWindow(string fpWindowTitle, int parentHandle)
        {
            // A handle of 0 means no window with that title was found. Nothing is reparented then,
            // and _fpWindowHandle stays 0.
            _fpWindowHandle = _gdWindowHandler.GetMDIChildWindowHandle(fpWindowTitle);

            if (_fpWindowHandle != 0)
            {
                // The window is placed at 0,0 inside the panel, so the panel's size and location
                // decide where it shows.
                Win32Wrapper.SetParent(_fpWindowHandle, (int)fpWindowPanel.Handle);
                WindowHandler.SetWindowPosition(_fpWindowHandle, 0, 0);
            }
        }

        public void DeEmbedFocalpointWindow()
        {
            try
            {
                //  Release Focalpoint child window from parent container
                int iResult = Win32Wrapper.SetParent(_fpWindowHandle, _mdiHandle);

                // Moving the window to -5000,-5000 keeps it out of view after it leaves the
                // control.
                WindowHandler.SetWindowPosition(_fpWindowHandle,
                    -5000,
                    -5000);
            }
            catch (Exception x)
            {
                // Any failure is shown to the user in a message box instead of being thrown to the
                // caller.
                MessageBox.Show(x.Message);
            }
        }

        public void MakeEntry(string entry)
        {
        }

        private void SetPartition()
        {

        }

        private void FocalpointWindow_Load(object sender, EventArgs e)
        {
            if (!_isDesignMode)
                EmbedFocalpointWindow(this.FocalpointWindowTitle, _mdiHandle);
        }

        #region Component Designer generated code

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
            this.fpWindowPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // fpWindowPanel
            // 
            this.fpWindowPanel.Location = new System.Drawing.Point(2, 0);
            this.fpWindowPanel.Name = "fpWindowPanel";
            this.fpWindowPanel.Size = new System.Drawing.Size(527, 230);
            this.fpWindowPanel.TabIndex = 1;
            // 
            // FocalpointWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fpWindowPanel);
            this.Name = "FocalpointWindow";
            this.Size = new System.Drawing.Size(529, 230);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

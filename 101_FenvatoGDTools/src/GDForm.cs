using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Fenvato.GDTools
{
    public class GDForm : Form
    {
        #region Constructor

        public GDForm()
        {
            InitializeComponent();
            Load += new EventHandler(gdForm_Load);
            Paint += new PaintEventHandler(gdForm_Paint);
            FormClosing += new FormClosingEventHandler(gdForm_FormClosing);
        }

        #endregion Constructor

        #region Private and Internal State Variables

        private string[] args;
        private GDApp parentApp;
        private Elsavan.VALRADEX.WindowsHandler.ElsavanDesktop desktopObject;

        #endregion Private and Internal State Variables

        #region Delegates

        internal delegate void SetParametersDelegate(object sender, string[] args);

        #endregion Delegates

        #region Private Methods

        protected override void Dispose( bool disposing )
        {
        if( disposing && (components != null) )
        {
        components.Dispose();
        }
        base.Dispose( disposing );
        }


        private void InitializeComponent()
        {
        this.SuspendLayout();
        // 
        // GDForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(292, 266);
        this.Name = "GDForm";
        this.Text = "Form1";
        this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Public Properties

        public GDApp ParentApp
        {
            get
            {
                return parentApp;
            }
            set
            {
                parentApp = value;
            }
        }

        /// <summary>
        /// This has no effect until embedAndPositionForm has created desktopObject, so it only
        /// works when embedding is enabled.
        /// </summary>
        public bool AlwaysOnTop
        {
            set
            {
                if (desktopObject != null)
                    desktopObject.AlwaysOnTop = value;
            }
        }

        public string[] Args
        {
            get
            {
                return args;
            }
            set
            {
                args = value;
            }
        }

        #endregion Public Properties

        #region Internal Methods

        /// <summary>
        /// parentApp must be set before this is called. Args is updated before the event fires so
        /// that handlers see the new arguments.
        /// </summary>
        internal void SetParameters(object sender, string[] arguments)
        {
            Args = arguments;
            parentApp.FireProcessRecycledEvent();
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// If ParentApp is not set before the form loads, the title, stored defaults, embedding and
        /// menu handling are all skipped.
        /// </summary>
        private void gdForm_Load(object sender, EventArgs e)
        {
            if (parentApp != null)
            {
                Text = parentApp.AppName + " " + parentApp.Version;

                UserDefaults.Load(this);
                if (parentApp.EmbedInElsavanDesktop)
                    embedAndPositionForm();

                implementMenuStripFix();
            }
        }

        /// <summary>
        /// Maximizing is undone on the next paint, not blocked.
        /// </summary>
        private void gdForm_Paint(object sender, PaintEventArgs e)
        {
            if (parentApp != null && !parentApp.AllowMaximize)
            {
                if (WindowState == FormWindowState.Maximized)
                    WindowState = FormWindowState.Normal;
            }
        }

        private void gdForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            UserDefaults.Persist(this);
        }

        private void menuStrip_MenuActivate(object sender, EventArgs e)
        {
            MenuStrip ms = (MenuStrip)sender;
            {
                // Every top-level item must be a ToolStripMenuItem, or this cast throws.
                foreach (ToolStripMenuItem mnu in ms.Items)
                {
                    if (mnu.Selected)
                        mnu.ShowDropDown();
                }
            }

        }

        private void implementMenuStripFix()
        {
            MenuStrip ms;
            {
                // Only direct child controls are scanned, so a MenuStrip nested in another
                // container is not hooked.
                foreach (Control ctrl in Controls)
                {
                    if (ctrl is MenuStrip)
                    {
                        ms = (MenuStrip)ctrl;
                        ms.MenuActivate += new EventHandler(menuStrip_MenuActivate);
                    }
                }
            }
        }

        protected void embedAndPositionForm()
        {
            RECT wndRect = new RECT();

            desktopObject = new Elsavan.VALRADEX.WindowsHandler.ElsavanDesktop();
            int wndHandle = desktopObject.GetMDIAreaHandle();

            // If the rectangle can't be read, the stored position is skipped but embedding still
            // goes ahead.
            if (GetWindowRect(wndHandle, out wndRect))
            {
                // Retrieve stored top and left values for the form and apply them
                // only if they're valid
                int topPos = UserDefaults.AppPositionTop;
                // Stored values of zero or below are ignored, and a 30-pixel margin is kept inside
                // the desktop area. For example, with Height 700 and Y 100, only Top values from 1
                // to 569 are applied.
                if (topPos > 0 && topPos < wndRect.Height - wndRect.Y - 30)
                    Top = topPos;
                int leftPos = UserDefaults.AppPositionLeft;
                if (leftPos > 0 && leftPos < wndRect.Width - 30)
                    Left = leftPos;
            }

            //Embed only when no Smartpoint process is running
            bool isProcessExist = false;
            foreach (System.Diagnostics.Process clsProcess in System.Diagnostics.Process.GetProcesses())
            {
                // This is a case-sensitive substring match, so any process whose name contains
                // "Smartpoint" stops embedding. Positioning has already been applied either way.
                if (clsProcess.ProcessName.Contains("Smartpoint"))
                {
                    isProcessExist = true;
                    break;
                }
            }

            if (isProcessExist == false)
            {
                desktopObject.EmbedInElsavanDesktop(this);
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern bool GetWindowRect(int hWnd, out RECT rect);

        #endregion Private Methods
    }
}

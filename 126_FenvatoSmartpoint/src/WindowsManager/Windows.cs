using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Fenvato.Smartpoint.Common;

// The windows of the default windows manager (Fenvato.Smartpoint.WindowsManager.Default.dll). They
// are built here, in the program's assembly, with the markup of SmartpointWindow: a XAML class
// loads its markup only for a class of its own assembly.
namespace Fenvato.Smartpoint.WindowsManager.Default
{
    /// <summary>
    /// A terminal window: the program's terminal window (what the plug-ins cast to), with its
    /// configuration; its content is the terminal control of the program (SmartpointUserControl).
    /// </summary>
    public class SmartTerminalWindow : Fenvato.Smartpoint.SmartTerminalWindow
    {
        internal SmartTerminalWindow(string windowId)
        {
            this.SmartWindowID = windowId;
            this.ResizeMode = ResizeMode.CanResize;
            this.TEConfiguration = new TerminalConfiguration { Window = this };
        }
    }

    /// <summary>A dialog window; its interstitial shows the progress of a long task.</summary>
    public class SmartDialogWindow : SmartpointWindow, ISmartDialogWindow
    {
        internal SmartDialogWindow(string windowId)
        {
            this.SmartWindowID = windowId;
        }

        /// <summary>Whether the window has no close box (its owner closes it).</summary>
        bool ISmartDialogWindow.NoClose
        {
            get { return this.NoClose; }
            set { this.NoClose = value; }
        }

        /// <summary>Whether the window is shown later than it is created (by its owner).</summary>
        public bool IsDeferredShowWindow { get; set; }
    }

    /// <summary>A browser window: its content is the browser control its caller puts in.</summary>
    public class SmartBrowserWindow : SmartpointWindow, ISmartBrowserWindow
    {
        internal SmartBrowserWindow(string windowId)
        {
            this.SmartWindowID = windowId;
            this.URLs = new List<string>();
        }

        bool ISmartBrowserWindow.NoClose
        {
            get { return this.NoClose; }
            set { this.NoClose = value; }
        }

        /// <summary>The addresses the window was opened on.</summary>
        public List<string> URLs { get; set; }

        /// <summary>Hides the bottom part of the window (its footer).</summary>
        public void HidePartFooter()
        {
            this.HideFooter();
        }
    }

    /// <summary>A popup window that closes by itself once <see cref="Duration"/> has passed (when it has one).</summary>
    public class SmartPopupWindow : SmartpointWindow, ISmartPopupWindow
    {
        private DispatcherTimer timer;

        internal SmartPopupWindow(string windowId)
        {
            this.SmartWindowID = windowId;
            this.ShowActivated = false;
            this.Loaded += (sender, e) => this.StartTimer();
        }

        public TimeSpan Duration { get; set; }

        private void StartTimer()
        {
            if (this.Duration <= TimeSpan.Zero || this.timer != null)
            {
                return;
            }

            this.timer = new DispatcherTimer { Interval = this.Duration };
            this.timer.Tick += (sender, e) =>
            {
                this.timer.Stop();
                this.Close();
            };
            this.timer.Start();
        }
    }

    /// <summary>The sign off window of a connection.</summary>
    public class SignOffWindow : SmartpointWindow, ISignOffWindow
    {
        internal SignOffWindow(string windowId)
        {
            this.SmartWindowID = windowId;
        }
    }

    /// <summary>
    /// An advertisement shown in a borderless popup at the bottom right corner of its owner (of the
    /// screen without one).
    /// </summary>
    public class SmartAdsPopup : Window, ISmartAdsPopup
    {
        private const double Margin = 10;

        internal SmartAdsPopup()
        {
            this.WindowStyle = WindowStyle.None;
            this.ResizeMode = ResizeMode.NoResize;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ShowInTaskbar = false;
            this.Topmost = true;
            this.Closing += (sender, e) => this.IsPopupClosing = true;
            this.SizeChanged += (sender, e) => this.PositionPopup();
        }

        public bool IsPopupClosing { get; private set; }

        public void PositionPopup()
        {
            Rect area = this.Owner != null && this.Owner.IsLoaded
                ? new Rect(this.Owner.Left, this.Owner.Top, this.Owner.ActualWidth, this.Owner.ActualHeight)
                : SystemParameters.WorkArea;
            this.Left = area.Right - this.ActualWidth - Margin;
            this.Top = area.Bottom - this.ActualHeight - Margin;
        }

        public void ClosePopUp()
        {
            if (!this.IsPopupClosing)
            {
                this.Close();
            }
        }
    }
}

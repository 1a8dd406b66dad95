using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// The program's windows as the plug-ins see them (ISmartpointWindow, and for terminal
    /// windows ISmartTerminalWindow): the terminal control the window holds and the toolbars
    /// the plug-ins add buttons to.
    /// </summary>
    public partial class SmartpointWindow : ISmartpointWindow
    {
        private readonly ObservableCollection<SmartCommandToolbarButton> commandToolbar = new ObservableCollection<SmartCommandToolbarButton>();
        private readonly ObservableCollection<SmartContextualToolbarButton> contextualToolbar = new ObservableCollection<SmartContextualToolbarButton>();
        private readonly ObservableCollection<SmartCustomToolbarButton> customToolbar = new ObservableCollection<SmartCustomToolbarButton>();
        private readonly ObservableCollection<SmartPnrCustomToolbarButton> pnrCustomToolbar = new ObservableCollection<SmartPnrCustomToolbarButton>();
        private readonly ObservableCollection<SmartToolbarButtonBase> leftToolbar = new ObservableCollection<SmartToolbarButtonBase>();
        private readonly ObservableCollection<SmartCustomToolbarButton> draggableToolbarVisible = new ObservableCollection<SmartCustomToolbarButton>();
        private readonly ObservableCollection<SmartCustomToolbarButton> draggableToolbarHidden = new ObservableCollection<SmartCustomToolbarButton>();
        private readonly ObservableCollection<UIElement> headerToolbar = new ObservableCollection<UIElement>();
        private readonly ObservableCollection<UIElement> workareasToolbar = new ObservableCollection<UIElement>();
        private WindowInterstitial interstitial;

        /// <summary>Whether the window's size and place are saved when it closes.</summary>
        public bool AutosaveOnWindowClosing { get; set; } = true;

        /// <summary>Whether the window is shown as a dialog (<see cref="ShowDialog"/>), until it closes.</summary>
        public bool IsModal { get; private set; }

        /// <summary>Shows the window as a dialog; <see cref="IsModal"/> is true until it closes.</summary>
        public new bool? ShowDialog()
        {
            this.IsModal = true;
            try
            {
                return base.ShowDialog();
            }
            finally
            {
                this.IsModal = false;
            }
        }

        private Controls.SmartpointUserControl smartpointUserControl;

        /// <summary>
        /// The terminal control of the window; the window shows it when it has no other content.
        /// </summary>
        public Controls.SmartpointUserControl SmartpointUserControl
        {
            get { return this.smartpointUserControl; }
            set
            {
                this.smartpointUserControl = value;
                if (value != null && this.Content == null)
                {
                    this.Content = value;
                }
            }
        }

        public double PreviousWidth { get; set; }

        public bool IsNativeMode { get; set; }

        /// <summary>
        /// Gets or sets the short name the window goes by.
        /// </summary>
        public string Alias { get; set; }

        bool ISmartpointWindow.NoClose
        {
            get { return this.NoClose; }
            set { this.NoClose = value; }
        }

        public IInterstitial Interstitial
        {
            get { return this.interstitial ?? (this.interstitial = new WindowInterstitial(this)); }
        }

        public ObservableCollection<SmartCommandToolbarButton> CommandToolbar => this.commandToolbar;

        public ObservableCollection<SmartContextualToolbarButton> ContextualToolbar => this.contextualToolbar;

        public ObservableCollection<SmartCustomToolbarButton> CustomToolbar => this.customToolbar;

        public ObservableCollection<SmartPnrCustomToolbarButton> PnrCustomToolbar => this.pnrCustomToolbar;

        public ObservableCollection<SmartToolbarButtonBase> LeftToolbar => this.leftToolbar;

        public ObservableCollection<SmartCustomToolbarButton> DraggableToolbarVisible => this.draggableToolbarVisible;

        public ObservableCollection<SmartCustomToolbarButton> DraggableToolbarHidden => this.draggableToolbarHidden;

        public ObservableCollection<UIElement> HeaderToolbar => this.headerToolbar;

        public ObservableCollection<UIElement> WorkareasToolbar => this.workareasToolbar;

        public Dictionary<string, bool> ListOfVisibleButtons { get; set; } = new Dictionary<string, bool>();

        public void FocusInput(TEControl terminal)
        {
            if (terminal != null)
            {
                this.Activate();
                terminal.Focus();
            }
        }

        public System.Windows.Forms.Screen Monitor()
        {
            return System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
        }

        public void Refresh()
        {
            ExtensionMethods.Refresh(this);
        }

        /// <summary>
        /// The progress notice of a window, shown in its status text and spinner.
        /// </summary>
        private sealed class WindowInterstitial : IInterstitial
        {
            private readonly SmartpointWindow window;

            internal WindowInterstitial(SmartpointWindow window)
            {
                this.window = window;
            }

            public string Message1 { get; set; }

            public string Message2 { get; set; }

            public void StartProgress(bool indeterminate)
            {
                this.window.ShowStatusText(string.Join(" ", new[] { this.Message1, this.Message2 }.Where(m => !string.IsNullOrEmpty(m))));
                this.window.ShowSpinner();
            }

            public void EndProgress()
            {
                this.window.HideSpinner();
                this.window.ShowReady();
            }
        }
    }
}

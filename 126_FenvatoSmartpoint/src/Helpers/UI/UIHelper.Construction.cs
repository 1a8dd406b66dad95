/*
 * Builds the single shared UIHelper and the state it exposes. A static field creates the one
 * instance when the type is first used. Its constructor composes plug-ins from the DLLs in the
 * application's base directory, requires at least one window manager and makes the first one
 * current. The current-terminal-control setter syncs the control's user control and, only on a
 * real change, resets its toolbar and raises a change event. Display-setting changes reach a
 * handler that limits how often a resolution prompt appears and saves the user's answer.
 */
using Awesomium.Core;
using Awesomium.Windows.Controls;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Properties;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using System.Configuration.Install;
using Application = System.Windows.Application;
using System.Xml.Serialization;

namespace Fenvato.Smartpoint.Helpers.UI {
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    public partial class UIHelper {

        public const string ReportEntry = "#NOTIFYENTRY";
        private const int LeftPanelLargeWidth = 245;
        private const int LeftPanelSmallWidth = 50;
        private const int GridViewAdditionalSpace = 84;
        private const string AirlineBigLogo = "https://images.example/SharedServices/Images/AirlineImages/LogoAirBig{0}.gif";
        private const string AirlineSmallLogo = "https://images.example/SharedServices/Images/AirlineImages/LogoAir{0}.gif";
        private static readonly System.Windows.Rect? elsavanDesktopWindowArea;
        private static List<FontFamily> monospacedFonts;
        private System.Windows.SplashScreen splashScreen;
        public Window MainWindow;
        internal bool popupDisplayed = false;
        /// <summary>
        /// Time of the last resolution prompt cycle; null until the first one, so the first change
        /// is never throttled.
        /// </summary>
        private DateTime? lastScreenResolutionChanged = null;
        private Random rand = new Random();

        /// <summary>
        /// Runs once, from the static initializer of uiHelper, so an exception thrown here reaches
        /// callers as a TypeInitializationException on first access to Instance.
        /// </summary>
        protected UIHelper() {
            CurrentTEControl = null;
            InsertMode = false;
            quickCommands = new List<QuickCommand>();

            //To know when the low level hook detects a resolution change
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            // SatisfyImportsOnce fills the ImportMany property AvailableWindowsManagers from every
            // IWindowsManager export found in these DLLs.
            AggregateCatalog catalog = new AggregateCatalog();
            catalog.Catalogs.Add(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "*.dll"));
            CompositionContainer catalogContainer = new CompositionContainer(catalog, new ExportProvider[0]);
            catalogContainer = new CompositionContainer(catalog, new ExportProvider[0]);
            var part = AttributedModelServices.SatisfyImportsOnce(catalogContainer, this);

            // With no export found, construction fails and no instance is ever published.
            if (AvailableWindowsManagers == null || AvailableWindowsManagers.Count == 0) {
                throw new ApplicationException(string.Format("No available {0} is loaded for this process. See inner message for further details.", typeof(IWindowsManager)));
            }
            // Only the first composed manager becomes current; any others stay in the list.
            CurrentWindowsManager = AvailableWindowsManagers.First();
            Tracing.LogInformation("Current Windows Manager: " + this.CurrentWindowsManager.GetType().Assembly.FullName);
        }

        internal Dictionary<int, SmartRunHyperlink> HyperlinkStorage = new Dictionary<int, SmartRunHyperlink>();
        //Facade design pattern : We keep a list of opened wrapper windows
        internal Dictionary<string, ISmartpointWindow> _smartpointWindows = new Dictionary<string, ISmartpointWindow>();
        private readonly Dictionary<int, Paragraph> paragraphs = new Dictionary<int, Paragraph>();
        private List<DependencyObject> _LogicalTreeList = new List<DependencyObject>();
        private readonly MessageBoxService messageBoxService = new MessageBoxService();

        /// <summary>
        /// Initialized with the type, so the constructor's DLL scan and event subscription happen
        /// before Instance can return anything.
        /// </summary>
        private static UIHelper uiHelper = new UIHelper();
        public event EventHandler<UIHelperArgs> OnClearScreen;
        public event EventHandler<UIHelperArgs> OnCurrentTEControlHasChanged;
        public event EventHandler<UIHelperArgs> OnPanelOpened;
        public event EventHandler<UIHelperArgs> OnPanelClosed;
        public event EventHandler<UIHelperArgs> OnChangingNativeMode;
        public event EventHandler<UIHelperArgs> OnCloseableTabItemCreated;
        public event EventHandler<EventArgs> OnCreateSmartpointWindow;
        public event EventHandler<EventArgs> OnCreateTEControl;
        public event EventHandler<UIHelperArgs> OnFullScreenMode;
        public event EventHandler<UIHelperArgs> OnNativeMode;
        public event EventHandler<EventArgs> OnPCCChanged;
        public event EventHandler<TerminalConnectionChangedArgs> OnTerminalConnectionChanged;

        public event EventHandler<TerminalEventArgs> OnTerminalContentUpdated;
        public event EventHandler<CoreStartEventArgs> OnBrowserStartNavigation;
        public event EventHandler<SmartpointWindowEventArgs> OnClosingBrowserWindow;

        public bool IsHideElsavanWhenLoadWindow { get; set; }

        public List<ISmartAdsPopup> AdsPopups { get; set; }

        public IEnumerable<Screen> GetMonitors {
            get {
                // Each call takes a fresh read-only snapshot, so callers can't change it and
                // monitors added later don't appear in earlier results.
                return Screen.AllScreens.ToList().AsReadOnly();
            }
        }

        public Screen GetPrimaryMonitor {
            get {
                return Screen.PrimaryScreen;
            }
        }

        public static Screen CurrentScreen {
            get {
                // Uses the top-left corner of the current terminal window, with coordinates
                // truncated to int: Left 1925.6 and Top 10 become point (1925, 10), which falls on
                // a second monitor starting at x = 1920.
                return Screen.FromPoint(new System.Drawing.Point((int)Instance.CurrentSmartTerminalWindow.Left, (int)Instance.CurrentSmartTerminalWindow.Top));
            }
        }

        public static UIHelper Instance {
            get { return uiHelper; }
        }

        /// <summary>
        /// Tells callers whether raising OnCreateSmartpointWindow would reach any handler.
        /// </summary>
        public bool AnyCreateSmartpointWindowSubscriber {
            get { return this.OnCreateSmartpointWindow != null; }
        }

        [ImportMany(typeof(IWindowsManager))]
        public List<IWindowsManager> AvailableWindowsManagers { get; internal set; }


        public CloseableTabItem CurrentCloseableTabItem {
            get {
                if (CurrentTEControl != null)
                    return CurrentTEControl.CloseableTabItem;
                return null;
            }
        }

        private TEControl currentTEControl;
        public virtual TEControl CurrentTEControl {
            get {
                return currentTEControl;
            }
            set {
                // Compared before assignment so the old reference is checked against the new one;
                // assigning the same control again only re-syncs its SmartpointUserControl.
                var teControlHasChanged = currentTEControl != value;
                currentTEControl = value;
                // Assigning null clears the field but resets nothing and raises no event.
                if (currentTEControl != null) {
                    if (currentTEControl.SmartpointUserControl != null) {
                        currentTEControl.SmartpointUserControl.CurrentTEControl = value;
                    }

                    if (teControlHasChanged == true) {
                        currentTEControl.ResetContexttualToolbar();

                        if (this.OnCurrentTEControlHasChanged != null) {
                            // The new control, not this helper, is passed as the sender.
                            this.OnCurrentTEControlHasChanged(this.currentTEControl, new UIHelperArgs());
                        }
                    }
                }
            }
        }

        private IWindowsManager currentWindowsManager;

        private bool insertMode;

        private int indentDepth;
        private bool isBusy;

        private ISmartPopupWindow popup;

        private List<QuickCommand> quickCommands;

        private WindowState windowState;

        private List<Visual> _VisualTreeList = null;

        /// <summary>
        /// The handler is detached for the whole of its run, including while the modal message box
        /// is open, so notifications raised in that span don't reach it.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e) {
            //l'event peut être déclenché plusieurs fois (2 à 3 fois)
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            Tracing.LogInformation("SystemEvents_DisplaySettingsChanged");
            // Throttles bursts to one prompt per three seconds: a change at t = 0 stamps the time,
            // a repeat at t = 2 s is skipped, and one at t = 3 s is handled again.
            if (this.lastScreenResolutionChanged == null || (DateTime.Now - this.lastScreenResolutionChanged) >= TimeSpan.FromSeconds(3)) {
                // Passed by ref to the message box, which may change it; its final value is what
                // SaveSettings receives.
                bool neverDisplay = true;
                // With this setting off, no prompt appears, but the timestamp below is still
                // updated, so the throttle keeps working.
                if (Fenvato.Smartpoint.Properties.Settings.Default.DisplayWhenResolutionChanges) {
                    if (Instance.ShowMessageBox(Resources.RESOLUTIONCHANGED_MESSAGE, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No, null, ref neverDisplay) ==
                        MessageBoxResult.Yes) {
                        // Runs only when the user answers Yes; No or closing the box leaves the
                        // resolution state as it is.
                        ResetResolutionChanged();
                    }
                    SaveSettings(neverDisplay);
                }
                this.lastScreenResolutionChanged = DateTime.Now;
            }
            // Re-attached only after the prompt and timestamp are handled, so the next resolution
            // change reaches this handler again.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
        }
    }
}

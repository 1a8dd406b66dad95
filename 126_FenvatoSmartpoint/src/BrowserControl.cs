/*
 * Hosts a WPF WebBrowser in a user control and offers navigation as methods and bindable commands.
 * CurrentUri, CanGoBack, CanGoForward and a progress flag are published through PropertyChanged.
 * Events from the WPF control and from the COM DWebBrowserEvents interfaces all feed one
 * IsBrowserProgressing flag, whose setter switches the cursor and the hosting window's processing
 * or ready indicator. Page titles and status text go to the parent ISmartpointWindow, which is
 * found through UIHelper and cached. Pop-up requests get a new dialog window holding another
 * BrowserControl, whose IWebBrowser2 is fetched through QueryService on its blank document. Hiding
 * the control, or a quit or close request from the browser, hides or closes the parent window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using SHDocVw;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using System.Threading;
using Fenvato.MvvmHelper;
using mshtml;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Threading;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Marketplace.Core;
using Fenvato.Smartpoint.Marketplace.Core.Interfaces;
using Txd = Fenvato.TravelData;

namespace Fenvato.Smartpoint
{
    #region public class BrowserControl : UserControl, INotifyPropertyChanged, INewWindowManager
    public partial class BrowserControl : UserControl, INotifyPropertyChanged, INewWindowManager
    {
        #region Constants
        /// <summary>
        /// Loaded first in every pop-up control, so it has a document to query before the real page
        /// arrives.
        /// </summary>
        private const string AboutBlank = "about:blank";
        /// <summary>
        /// Pixel size given to each pop-up window built by OpenNewWindow: 720 wide and 540 high.
        /// </summary>
        private const int InitialWindowHeight = 540;
        private const int InitialWindowWidth = 720;
        #endregion Constants

        #region Variables
        /// <summary>
        /// Set true after the first LoadCompleted or Navigated event and never reset in this class.
        /// </summary>
        private bool isControlInitialized;
        /// <summary>
        /// Latching flag: once true, IsHostedInSmartpointWindow returns true without looking up the
        /// parent again.
        /// </summary>
        private bool isHostedInSmartpointWindow;
        /// <summary>
        /// Cache filled by ParentWindow on the first lookup that finds a window.
        /// </summary>
        private ISmartpointWindow parentWindow;
        EvaluateNewWindowEventArgs EvaluateNewWindowEvent = new EvaluateNewWindowEventArgs();
        private bool parentWindowClosedEventConnected;
        /// <summary>
        /// Second cache of the same parent window, filled from ParentWindow by
        /// SmartpointWindowParent.
        /// </summary>
        private ISmartpointWindow smartpointWindowParent;
        #endregion Variables

        #region Events
        /// <summary>
        /// COM event interfaces of the underlying browser, exposed read-only through
        /// WebBrowserEvents and WebBrowserEvents2.
        /// </summary>
        private DWebBrowserEvents_Event wbEvents;
        private DWebBrowserEvents2_Event wbEvents2;
        /// <summary>
        /// Automation object that Stop and the URL rewrite in WebBrowserBeforeNavigate call into;
        /// Stop does nothing while it is null.
        /// </summary>
        private IWebBrowser2 webBrowser2;
        #endregion Events

        #region Properties
        private RelayCommand goBackCommand;
        private RelayCommand goFormwardCommand;
        /// <summary>
        /// Write this through IsBrowserProgressing, not directly, so the cursor, the host indicator
        /// and the notifications all follow.
        /// </summary>
        private bool isBrowserProgressing;
        private RelayCommand refreshCommand;
        private Grid myGrid;
        private System.Windows.Controls.WebBrowser ctrlBrowser;
        /// <summary>
        /// Last title applied by WindowTitle. WebBrowserStatusTextChange drops status text that
        /// equals it.
        /// </summary>
        private string browserDocumentTitle = string.Empty;

        #region Events Implementation
        #region public event PropertyChangedEventHandler PropertyChanged
        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate, so subscribers are
        /// left out if the control is serialized.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion public event PropertyChangedEventHandler PropertyChanged
        [Obsolete("This event is deprecated, please review your code.")]
        public event EvaluateNewWindowEventHandler WBEvaluteNewWindow;
        #endregion Events Implementation

        #region Properties
        #region public bool CanGoBack
        public bool CanGoBack
        {
            // Reads through to the WPF control, so bindings learn of a change only from the
            // CanGoBack notifications raised by the navigation handlers.
            get { return (WebBrowserControl != null) ? WebBrowserControl.CanGoBack : false; }
        }
        #endregion public bool CanGoBack

        #region public bool CanGoForward
        public bool CanGoForward
        {
            // Reads through like CanGoBack and is refreshed by the same explicit notifications.
            get { return (WebBrowserControl != null) ? WebBrowserControl.CanGoForward : false; }
        }
        #endregion public bool CanGoForward

        #region public bool CanStop
        /// <summary>
        /// Used to determine if the control can be stopped.
        /// </summary>
        public bool CanStop
        {
            // Has no setter. The IsBrowserProgressing setter raises CanStop so that bindings
            // re-read it.
            get { return this.IsBrowserProgressing; }
        }
        #endregion public bool CanStop

        #region public string CurrentUri
        private string currentUri = string.Empty;
        public string CurrentUri
        {
            get { return this.currentUri; }
            // Only the navigation handlers set this, each from Source.AbsoluteUri. Every set
            // raises a notification, even when the value has not changed.
            private set
            {
                this.currentUri = value;

                // Notify that the property has changed
                this.NotifyPropertyChanged("CurrentUri");
            }
        }
        #endregion public string CurrentUri

        #region public ICommand GoBackCommand
        public ICommand GoBackCommand
        {
            get
            {
                // Created on first read and then reused. The action ignores its parameter and
                // calls GoBack with a null sender and null args.
                if (this.goBackCommand == null)
                {
                    this.goBackCommand = new RelayCommand((a) => this.GoBack(null, null));
                }
                return this.goBackCommand;
            }
        }
        #endregion public ICommand GoBackCommand

        #region public ICommand GoForwardCommand
        public ICommand GoForwardCommand
        {
            get
            {
                if (this.goFormwardCommand == null)
                {
                    // Built once on first read, like GoBackCommand; the action ignores its
                    // parameter.
                    this.goFormwardCommand = new RelayCommand((a) => this.GoForward(null, null));
                }
                return this.goFormwardCommand;
            }
        }
        #endregion public ICommand GoForwardCommand

        #region IsVisibleProperty OnPropertyChanged
        /// <summary>
        /// Acts only when IsVisible goes from true to false and a parent window exists. If the
        /// parent is already hidden, HideAll just hides it. In any other parent state CloseAll
        /// runs, which cleans up events and closes the window. For example, a control that goes
        /// invisible inside a visible window closes that window.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property.Name.Equals("IsVisible") && Convert.ToBoolean(e.OldValue) == true && Convert.ToBoolean(e.NewValue) == false && this.ParentWindow != null)
            {
                if (this.ParentWindow.Visibility == Visibility.Hidden)
                {
                    this.HideAll();
                }
                else
                {
                    this.CloseAll();
                }
            }
            // The base call runs for every property change, after the close logic.
            base.OnPropertyChanged(e);
        }
        #endregion IsVisibleProperty OnPropertyChanged

        #region public Guid Guid
        /// <summary>
        /// Identity of this instance, set to a new value in the constructor; only this assembly can
        /// change it.
        /// </summary>
        public Guid Guid
        {
            get;
            internal set;
        }
        #endregion public Guid Guid

        #region URL Change Function
        /// <summary>
        /// Optional URL rewriter called in WebBrowserBeforeNavigate; null turns rewriting off.
        /// Pop-ups built by OpenNewWindow get the same delegate.
        /// </summary>
        public Func<string, string> ChangeTargetURL
        {
            get; set;
        }
        #endregion URL Change Function

        #region public ICommand RefreshCommand
        public ICommand RefreshCommand
        {
            get
            {
                if (this.refreshCommand == null)
                {
                    // Built once; a refresh is skipped while a navigation is in progress, as
                    // Refresh checks.
                    this.refreshCommand = new RelayCommand((a) => this.Refresh(null, null));
                }
                return this.refreshCommand;
            }
        }
        #endregion public ICommand RefreshCommand

        #region public bool ShowAddressTextBox
        private bool showAddressTextBox = true;
        public bool ShowAddressTextBox
        {
            get { return this.showAddressTextBox; }
            set
            {
                // This setter and the two flag setters below always notify, so bindings update
                // even when the same value is set again.
                this.showAddressTextBox = value;

                // Notify that the property has changed
                this.NotifyPropertyChanged("ShowAddressTextBox");
            }
        }
        #endregion public bool ShowAddressTextBox

        #region public bool ShowNavigationButtons
        private bool showNavigationButtons = true;
        public bool ShowNavigationButtons
        {
            get { return this.showNavigationButtons; }
            set
            {
                this.showNavigationButtons = value;
                this.NotifyPropertyChanged("ShowNavigationButtons");
            }
        }
        #endregion public bool ShowNavigationButtons

        #region public bool ShowStatusTextUpdates
        private bool showStatusTextUpdates = true;
        public bool ShowStatusTextUpdates
        {
            get { return this.showStatusTextUpdates; }
            set
            {
                this.showStatusTextUpdates = value;
                this.NotifyPropertyChanged("ShowStatusTextUpdates");
            }
        }
        #endregion public bool ShowStatusTextUpdates

        #region public IWebBrowser2 WebBrowser2
        /// <summary>
        /// The setter is private. The methods here use the backing field directly.
        /// </summary>
        public IWebBrowser2 WebBrowser2
        {
            get { return this.webBrowser2; }
            private set { this.webBrowser2 = value; }
        }
        #endregion public IWebBrowser2 WebBrowser2

        #region public System.Windows.Controls.WebBrowser WebBrowserControl
        /// <summary>
        /// The public setter swaps the hosted browser reference. ctrlBrowser is the field behind
        /// this property.
        /// </summary>
        public System.Windows.Controls.WebBrowser WebBrowserControl
        {
            get { return this.ctrlBrowser; }
            set { this.ctrlBrowser = value; }
        }
        #endregion public System.Windows.Controls.WebBrowser WebBrowserControl

        #region public DWebBrowserEvents_Event WebBrowserEvents
        public DWebBrowserEvents_Event WebBrowserEvents
        {
            get { return this.wbEvents; }
            private set { this.wbEvents = value; }
        }
        #endregion public DWebBrowserEvents_Event WebBrowserEvents

        #region public DWebBrowserEvents2_Event WebBrowserEvents2
        public DWebBrowserEvents2_Event WebBrowserEvents2
        {
            get { return this.wbEvents2; }
            private set
            {
                this.wbEvents2 = value;
            }
        }

        /// <summary>
        /// When non-empty, this replaces the document title in WindowTitle.
        /// </summary>
        public string WindowTitleCustom { get; set; }

        #endregion public DWebBrowserEvents2_Event WebBrowserEvents2

        #region private bool IsBrowserProgressing
        /// <summary>
        /// Manages setting the processing flags and resetting them when completed.
        /// </summary>
        private bool IsBrowserProgressing
        {
            get { return this.isBrowserProgressing; }
            set
            {
                // Only a real change acts, so repeated events that report the same state redo no
                // cursor work and raise nothing. true calls ShowProcessing and false calls
                // ShowReady; then IsBrowserProgressing and CanStop are raised.
                if (value != this.isBrowserProgressing)
                {
                    this.isBrowserProgressing = value;
                    if (value)
                    {
                        this.ShowProcessing();
                    }
                    else
                    {
                        this.ShowReady();
                    }
                    this.NotifyPropertyChanged("IsBrowserProgressing");
                    this.NotifyPropertyChanged("CanStop");
                }
            }
        }
        #endregion private bool IsBrowserProgressing

        #region private bool IsHostedInSmartpointWindow
        /// <summary>
        /// Returns true once any parent window has been found. For example, a first call before the
        /// control sits in a window gives false and stores nothing; a later call after it is placed
        /// finds ParentWindow and latches the flag to true.
        /// </summary>
        private bool IsHostedInSmartpointWindow
        {
            get
            {
                if (this.isHostedInSmartpointWindow)
                {
                    return true;
                }

                // Checked only while the second cache is empty. SmartpointWindowParent sets the
                // same flag when it fills that cache.
                if (null == this.smartpointWindowParent)
                {
                    if (null != this.ParentWindow)
                    {
                        isHostedInSmartpointWindow = true;
                    }
                }

                return isHostedInSmartpointWindow;
            }
        }
        #endregion private bool IsHostedInSmartpointWindow

        #region private ISmartpointWindow ParentWindow
        private ISmartpointWindow ParentWindow
        {
            // The first non-null lookup is cached. A null result is not stored, so the lookup
            // repeats on every read until a window is found.
            get { return this.parentWindow ?? (this.parentWindow = UIHelper.Instance.GetParentWindow(this)); }
        }
        #endregion private ISmartpointWindow ParentWindow

        #region private ISmartpointWindow SmartpointWindowParent
        private ISmartpointWindow SmartpointWindowParent
        {
            get
            {
                if (null == this.smartpointWindowParent)
                {
                    // Copies the cached parent and latches the hosted flag in the same step.
                    if (null != this.ParentWindow)
                    {
                        this.smartpointWindowParent = this.ParentWindow;
                        this.isHostedInSmartpointWindow = true;
                    }
                }

                return this.smartpointWindowParent;
            }
        }
        #endregion private ISmartpointWindow SmartpointWindowParent

        #region private string WindowTitle
        private string WindowTitle
        {
            set
            {
                // WindowTitleCustom wins when non-empty. With custom "Fares" and document title
                // "Search", the window shows "Fares". The stored value also feeds the status-text
                // filter.
                this.browserDocumentTitle = (!String.IsNullOrEmpty(WindowTitleCustom) ? WindowTitleCustom : value);
                // Both branches write to the same window object, because SmartpointWindowParent is
                // filled from ParentWindow.
                if (this.IsHostedInSmartpointWindow)
                {
                    this.SmartpointWindowParent.Title = this.browserDocumentTitle;
                }
                else
                    if (this.ParentWindow != null)
                {
                    this.ParentWindow.Title = this.browserDocumentTitle;
                }
            }
        }
        #endregion private string WindowTitle
        #endregion Properties

        #region Event IDs

        #region SidSWebBrowserApp
        // This is the undocumented SID used when calling QueryService
        // on the WebBrowser. It will give you the SID
        // for that window from which you can get an 
        // InternetExplorer object.
        private static readonly Guid SidSWebBrowserApp = new Guid(
            "0002DF05-0000-0000-C000-000000000046");
        #endregion SidSWebBrowserApp
        #endregion Event IDs

        #endregion Variables

        #region Constructor
        public BrowserControl()
        {
            // Bindings inside the control resolve against its own properties.
            DataContext = this;
            Name = "BrowserControl";
            // FindResource throws if the application defines no resource with the key
            // ContentAreaBrush.
            this.Background = (Brush)Application.Current.FindResource("ContentAreaBrush");

            #region Graphical Browser
            #region New Top Addition
            // A two-by-two grid: the Auto row 0 and Auto column 0 hold no element placed here, and
            // the star row and column take the remaining space.
            myGrid = new Grid();
            myGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            myGrid.VerticalAlignment = VerticalAlignment.Stretch;
            // Define the Rows and Columns
            RowDefinition myRow0 = new RowDefinition();
            myRow0.Height = GridLength.Auto;
            myGrid.RowDefinitions.Add(myRow0);

            RowDefinition myRowAll = new RowDefinition();
            // The star height gives row 1 all the height that the Auto row 0 leaves over.
            myRowAll.Height = (GridLength)new GridLengthConverter().ConvertFromString("*");
            myGrid.RowDefinitions.Add(myRowAll);

            ColumnDefinition myColumn0 = new ColumnDefinition();
            myColumn0.Width = GridLength.Auto;
            myGrid.ColumnDefinitions.Add(myColumn0);

            ColumnDefinition MyColumnAll = new ColumnDefinition();
            MyColumnAll.Width = (GridLength)new GridLengthConverter().ConvertFromString("*");
            myGrid.ColumnDefinitions.Add(MyColumnAll);


            WebBrowserControl = new System.Windows.Controls.WebBrowser();
            WebBrowserControl.HorizontalAlignment = HorizontalAlignment.Stretch;
            WebBrowserControl.VerticalAlignment = VerticalAlignment.Stretch;

            // ctrlBrowser now points at the browser just created, so it goes into row 1 and spans
            // both columns.
            Grid.SetColumnSpan(ctrlBrowser, 2);
            Grid.SetRow(ctrlBrowser, 1);

            int iRow = myGrid.Children.Add(WebBrowserControl);

            #endregion New Top Addition
            // The grid becomes the control's single content.
            this.AddChild(myGrid);
            #endregion Graphical Browser

            // Runs only after the browser has been created and added to the grid.
            this.InitializeBrowserControl();
            // Each instance gets a new identifier.
            this.Guid = Guid.NewGuid();
        }
        #endregion Constructor

        #region Closing/Closed Events
        #region public void Close()
        /// <summary>
        /// Closses the current browser document and IE instance. 
        /// This is raised when the browser window that the control is hosted in is closed.
        /// </summary>
        public void Close()
        {
            // Same teardown as when the control is hidden inside a visible window.
            CloseAll();
        }
        #endregion public void Close()
        #endregion Closing/Closing Events

        #region RoutedEvents
        #region GoBack
        /// <summary>
        /// Navigates to the previous item in the browser history. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        public void GoBack(object sender, RoutedEventArgs e)
        {
            if (null != WebBrowserControl)
            {
                // The CanGoBack guard makes the call a no-op when there is no history.
                if (WebBrowserControl.CanGoBack)
                {
                    WebBrowserControl.GoBack();
                }
            }
        }
        #endregion GoBack

        #region GoForward
        /// <summary>
        /// Navigates to the next item in the browser history. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        public void GoForward(object sender, RoutedEventArgs e)
        {
            if (null != WebBrowserControl)
            {
                // Guarded like GoBack, so it does nothing when there is no forward entry.
                if (WebBrowserControl.CanGoForward)
                {
                    WebBrowserControl.GoForward();
                }
            }
        }
        #endregion GoForward

        #region NavigateTo
        /// <summary>
        /// Navigates to the specified URL. 
        /// </summary>
        /// <param name="url">The URL.</param>
        public void NavigateTo(string url)
        {
            if (null != WebBrowserControl)
            {
                try
                {
                    // A disposed browser is logged here instead of thrown. The Uri overload below
                    // has no such catch.
                    WebBrowserControl.Navigate(url);
                }
                catch (ObjectDisposedException ex)
                {
                    Tracing.LogError(ex, "Fenvato.Smartpoint.BrowserControl.NavigateTo");
                }
            }
        }

        /// <summary>
        /// Navigates to the specified URL with the specified POST data. 
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="postData">The POST data.</param>
        public void NavigateTo(string url, byte[] postData)
        {
            if (null != WebBrowserControl)
            {
                try
                {
                    // Target frame and extra headers are passed as null; postData is sent as the
                    // request body.
                    WebBrowserControl.Navigate(url, null, postData, null);
                }
                catch (ObjectDisposedException ex)
                {
                    Tracing.LogError(ex, "Fenvato.Smartpoint.BrowserControl.NavigateTo");
                }
            }
        }

        /// <summary>
        /// Navigates to the specified URL. 
        /// </summary>
        /// <param name="uri">The URI.</param>
        public void NavigateTo(Uri uri)
        {
            if (null != WebBrowserControl)
            {
                WebBrowserControl.Navigate(uri);
            }
        }
        #endregion NavigateTo

        #region Refresh
        /// <summary>
        /// Refreshes the current web page when no navigation is in progress. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        public void Refresh(object sender, RoutedEventArgs e)
        {
            if (null != WebBrowserControl)
            {
                // Ignored while a navigation is in progress. The true argument asks for a reload
                // that skips the cache.
                if (!this.IsBrowserProgressing)
                {
                    WebBrowserControl.Refresh(true);
                }
            }
        }
        #endregion Refresh

        #region Stop
        /// <summary>
        /// Closes the connection on the current navigation operation.
        /// Existing content in the control is preserved. 
        /// Sets the IsBrowserProgressing property to false.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        public void Stop(object sender, RoutedEventArgs e)
        {
            // Needs both the WPF control and the COM automation object, and acts only while a
            // navigation is in progress.
            if ((null != WebBrowserControl) && (null != webBrowser2))
            {
                if (this.IsBrowserProgressing == true)
                {
                    webBrowser2.Stop();
                    // Clearing the flag through the property restores the ready cursor and raises
                    // CanStop.
                    this.IsBrowserProgressing = false;
                }
            }
        }
        #endregion Stop
        #endregion RoutedEvents

        #region ScriptingEvents

        #region EvaluateNewWindow(String,String,String,String,Boolean,uint)
        /// <summary>
        /// Is used by Electronic Workspace (EW) to load out of main content container free appearing windows.
        /// </summary>
        /// <param name="pszUrl">Ignored.</param>
        /// <param name="pszName">Ignored.</param>
        /// <param name="pszUrlContext">Ignored.</param>
        /// <param name="pszFeatures">Ignored.</param>
        /// <param name="fReplace">Ignored.</param>
        /// <param name="dwFlags">Ignored.</param>
        /// <returns>Always returns E_FAIL (0x80004005).</returns>
        /// <remarks>
        /// If Smartpoint incorporates EW into its codeline (the Browser exists outside of Smartpoint) in the future we can use this function again.
        /// Today it does not work at Smartpoint because the EvaluationNewWindow code we added in Control does not follow the 
        /// expected security chain, and the public function has no permission attributes to activate.
        /// </remarks>
        int INewWindowManager.EvaluateNewWindow(
            string pszUrl, //url
            string pszName, //name
            string pszUrlContext, //ignored
            string pszFeatures, //ignored
            bool fReplace, //ignored
            int dwFlags) //ignored
        {
            // unchecked is needed because the literal is larger than int.MaxValue. The cast keeps
            // the bit pattern, which gives the negative HRESULT.
            int hr = unchecked((int)0x80004005);

            return hr;
        }
        #endregion EvaluateNewWindow(String,String,String,String,Boolean,uint)

        #endregion ScriptingEvents

        #region Private Methods
        #region private void CloseAll()
        private void CloseAll()
        {
            // Event cleanup runs before the window is hidden and closed.
            CleanUpEvents();

            // Settings are saved only when the runtime type name is TermatekNMS, which can only be
            // a derived class, since this class is BrowserControl.
            if (this.GetType().Name.Equals("TermatekNMS"))
                Properties.Settings.Default.Save();

            this.ParentWindow.Hide();
            this.ParentWindow.Close();
        }
        #endregion private void CloseAll()
        #region private void HideAll()
        private void HideAll()
        {
            // The window stays open, so it can be shown again later.
            this.ParentWindow.Hide();
        }
        #endregion private void HideAll()

        #region private int EvaluateNewWindow(string pszUrl, string pszName, string pszUrlContext, string pszFeatures, bool fReplace, uint dwFlags, uint dwUserActionTime)
        /// <summary>
        /// Returns 0 (S_OK) when the browser control exists and E_FAIL otherwise. None of the
        /// arguments is read.
        /// </summary>
        private int EvaluateNewWindow
        (
            string pszUrl, //url
            string pszName, //name
            string pszUrlContext, //ignored
            string pszFeatures, //ignored
            bool fReplace, //ignored
            uint dwFlags, //ignored
            uint dwUserActionTime //ignored
        )
        {
            int hr = unchecked((int)0x80004005);

            if (null != WebBrowserControl)
            {
                hr = Convert.ToInt32(0x00000000);
            }

            return hr;
        }
        #endregion private int EvaluateNewWindow(string pszUrl, string pszName, string pszUrlContext, string pszFeatures, bool fReplace, uint dwFlags, uint dwUserActionTime)

        #region private void NotifyPropertyChanged(string propertyName)
        /// <summary>
        /// Notifies the property changed event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers there is nothing to raise.
            if (PropertyChanged != null)
            {
                // Notify that the property has changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion private void NotifyPropertyChanged(string propertyName)

        #region private ISmartpointWindow OpenNewWindow(ref object ppDisp)
        /// <summary>
        /// Builds a 720 by 540 dialog window holding a new BrowserControl that shares this
        /// control's URL rewriter. It then waits for that control's blank document and fetches its
        /// IWebBrowser2 through COM. The IWebBrowser2 Application object is handed back through
        /// ppDisp, so a browser raising NewWindow2 or NewWindow3 loads the pop-up into the new
        /// control. The window is shown, kept on top and activated, and the new browser is given
        /// focus.
        /// </summary>
        private ISmartpointWindow OpenNewWindow(ref object ppDisp)
        {
            UIHelper uiHelper = UIHelper.Instance;

            Guid rand;
            ISmartpointWindow window;
            rand = new Guid();
            window = uiHelper.CreateNewSmartDialogWindow(rand.ToString());
            window.Width = BrowserControl.InitialWindowWidth;
            window.Height = BrowserControl.InitialWindowHeight;
            window.Title = string.Empty;
            window.AllowsTransparency = false;

            BrowserControl browserControl;
            browserControl = new BrowserControl();
            browserControl.ChangeTargetURL = this.ChangeTargetURL;

            // Whether the pop-up shows navigation buttons depends on the OS version check in
            // ShowNavigationInPopup.
            browserControl.ShowNavigationButtons = this.ShowNavigationInPopup();

            window.Content = browserControl;

            // Set the basic events so that URL change is not going through the OpenNewWindow instead of nagivate
            browserControl.ChangeTargetURL = this.ChangeTargetURL;

            // about:blank gives the new control a document quickly, so the service query below can
            // run.
            browserControl.WebBrowserControl.Navigate(new Uri(AboutBlank));
            // Processes pending dispatcher messages until the new control has a document, because
            // the cast to the service provider below needs that document object. The loop has no
            // time limit and returns only once a document exists.
            while (browserControl.WebBrowserControl.Document == null)
            {
                // Each pass queues a Background-priority callback that ends the frame. PushFrame
                // therefore processes the pending higher-priority work, including the blank
                // navigation, and then returns so Document is checked again.
                DispatcherFrame frame = new DispatcherFrame();
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
                Dispatcher.PushFrame(frame);
            }

            // To get an IE object, we need to query the service of the ActiveX control
            // from the document. For a WebBrowser control, we can get an IServiceProvider
            // object from its Document property.
            BrowserControl.IServiceProvider serviceProvider = (BrowserControl.IServiceProvider)browserControl.WebBrowserControl.Document;
            // Copied into locals because QueryService takes both GUIDs by ref.
            Guid SID_SWebBrowserApp = BrowserControl.SidSWebBrowserApp;
            Guid IID_IWebBrowser2 = typeof(IWebBrowser2).GUID;
            // Asks the document's service provider for the browser application service with the
            // IWebBrowser2 interface. This nested IServiceProvider throws a COMException on a
            // failing HRESULT.
            IWebBrowser2 webBrowser2 = (IWebBrowser2)serviceProvider.QueryService(ref SID_SWebBrowserApp, ref IID_IWebBrowser2);
           
            // Sets the out param
            ppDisp = webBrowser2.Application;

            // now show the new window
            window.Show();
            // Set after Show, so the pop-up stays above other windows once it is visible.
            window.Topmost = true;
            window.Activate();

            // following has to be after the Activate above or focus is lost.
            // focus needs to be re-established so Alt-F4 will work.
            browserControl.WebBrowserControl.Focus();

            // Returned so that a caller can change the window, as OpenNewWindow(string) does with
            // its content.
            return window;
        }
        #endregion private ISmartpointWindow OpenNewWindow(ref object ppDisp)

        #region private void OpenNewWindow(string url)
        /// <summary>
        /// Serves the older NewWindow event. It builds the window through the ref overload, then
        /// sets a new BrowserControl as its content and loads url there. That control copies the
        /// rewriter and the navigation-button setting.
        /// </summary>
        private void OpenNewWindow(string url)
        {
            object obj = new object();
            ISmartpointWindow window = this.OpenNewWindow(ref obj);
            BrowserControl aBrowser = new BrowserControl();
            aBrowser.ChangeTargetURL = this.ChangeTargetURL;
            aBrowser.ShowNavigationButtons = this.ShowNavigationInPopup();
            window.Content = aBrowser;

            if (null != aBrowser)
            {
                aBrowser.WebBrowserControl.Navigate(url);
            }
        }
        #endregion private void OpenNewWindow(string url)

        #region ShowNavigationInPopup()
        /// <summary>
        /// Determines whether Navigation should be shown in the popup window.
        /// It is shown when the major part of the Windows CurrentVersion registry value is greater than 7.
        /// </summary>
        private bool ShowNavigationInPopup()
        {
            bool result = false;
            // Reads the Windows NT CurrentVersion string. When that value name is absent, "5.1" is
            // used.
            string version = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "CurrentVersion", @"5.1");
            // Only the text before the first dot counts. For example, "6.3" gives 6, which is not
            // above 7, so false; "8.0" gives true; the default "5.1" gives false.
            if (version.IndexOf('.') > 0)
            {
                int versionMajor;
                if (int.TryParse(version.Substring(0, version.IndexOf('.')), out versionMajor))
                {
                    if (versionMajor > 7)
                    {
                        result = true;
                    }
                }
            }

            return result;
        }
        #endregion ShowNavigationInPopup()

        #region private void ShowProcessing()
        /// <summary>
        /// When the control is hosted, the main terminal window's processing indicator is turned on
        /// too. The AppStarting cursor is then forced on this control and on the browser.
        /// </summary>
        private void ShowProcessing()
        {
            if (this.IsHostedInSmartpointWindow)
            {
                // Goes through UIHelper's current control, not the parent window found for this
                // control.
                UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowProcessing();
            }
            #region Cursor
            this.ForceCursor = true;
            this.Cursor = System.Windows.Input.Cursors.AppStarting;
            if (null != WebBrowserControl)
            {
                WebBrowserControl.ForceCursor = true;
                WebBrowserControl.Cursor = System.Windows.Input.Cursors.AppStarting;
            }
            #endregion Cursor
        }
        #endregion private void ShowProcessing()

        #region private void ShowReady()
        private void ShowReady()
        {
            if (this.IsHostedInSmartpointWindow)
            {
                UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowReady();
            }
            #region Cursor
            // A null cursor lets the control take its parent's cursor again. ForceCursor stays as
            // ShowProcessing left it.
            this.Cursor = null;
            if (null != WebBrowserControl)
            {
                WebBrowserControl.ForceCursor = true;
                WebBrowserControl.Cursor = null;
            }
            #endregion Cursor
        }
        #endregion private void ShowReady()

        #region private void WebBrowserBeforeNavigate(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Cancel)
        private void WebBrowserBeforeNavigate(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Cancel)
        {
            if (this.ChangeTargetURL != null)
            {
                string newUrl = this.ChangeTargetURL(URL);
                // Cancel is left as it was passed in. The string comparison is by value, so an
                // equal but separate string does not start a navigation.
                if (newUrl != URL) this.webBrowser2.Navigate(newUrl);
            }

            this.IsBrowserProgressing = true;
            #region Cursor
            // Set after the flag, so the Wait cursor replaces the AppStarting cursor that
            // ShowProcessing has just applied.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            if (null != WebBrowserControl) WebBrowserControl.Cursor = System.Windows.Input.Cursors.Wait;
            #endregion Cursor

        }
        #endregion private void WebBrowserBeforeNavigate(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Cancel)

        #region private void WebBrowserClosing(bool IsChildWindow, ref bool cancel)
        /// <summary>
        /// A close request from the page tears down the host window through CloseAll; cancel is
        /// left unchanged.
        /// </summary>
        private void WebBrowserClosing(bool IsChildWindow, ref bool cancel)
        {
            CloseAll();
        }
        #endregion private void WebBrowserClosing(bool IsChildWindow, ref bool cancel)

        #region private void WebBrowserDownloadComplete()
        private void WebBrowserDownloadComplete()
        {
            if (null != this.WebBrowserControl)
            {
                // Takes the address from the WPF Source property, not from the event data.
                this.CurrentUri = this.WebBrowserControl.Source.AbsoluteUri;
                this.IsBrowserProgressing = false;

                //This isn't a document completed state. Just reset state that uses this newest information.
                this.NotifyPropertyChanged("CanGoBack");
                this.NotifyPropertyChanged("CanGoForward");
            }
        }
        #endregion private void WebBrowserDownloadComplete()

        #region private void WebBrowserLoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        /// <summary>
        /// Clears the progress flag first, then reads the title from the loaded document and
        /// records the address. It refreshes the back and forward states and marks that a page has
        /// finished loading.
        /// </summary>
        private void WebBrowserLoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            this.IsBrowserProgressing = false;

            if ((null != this.WebBrowserControl) && (null != this.WebBrowserControl.Document))
            {
                // The document object is the MSHTML document, so the cast to IHTMLDocument2 gives
                // access to its title.
                IHTMLDocument2 doc2 =
                    (IHTMLDocument2)this.WebBrowserControl.Document;

                if (null != doc2)
                {
                    // Goes through WindowTitle, so WindowTitleCustom can override the title and
                    // the parent window is updated.
                    this.WindowTitle = doc2.title;
                }
                this.CurrentUri = this.WebBrowserControl.Source.AbsoluteUri;
            }

            //Notify that the UI needs to be updated.
            this.NotifyPropertyChanged("CanGoBack");
            this.NotifyPropertyChanged("CanGoForward");

            this.isControlInitialized = true;
        }
        #endregion private void WebBrowserLoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e)

        #region private void WebBrowserNavigateComplete2(object pDisp, ref object url)
        /// <summary>
        /// A completed COM navigation updates the address, clears the progress flag and refreshes
        /// the back and forward states.
        /// </summary>
        private void WebBrowserNavigateComplete2(object pDisp, ref object url)
        {
            if (null != this.WebBrowserControl)
            {
                this.CurrentUri = this.WebBrowserControl.Source.AbsoluteUri;
                this.IsBrowserProgressing = false;

                // This is not the same as Document Completed state. This NavigateCompete2 event is raised from IE. We should update 
                // back and forward button states so they don't get left in non-navigable state.
                this.NotifyPropertyChanged("CanGoBack");
                this.NotifyPropertyChanged("CanGoForward");
            }
        }
        #endregion private void WebBrowserNavigateComplete2(object pDisp, ref object url)

        #region private void WebBrowserNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        /// <summary>
        /// Same updates as NavigateComplete2, plus it marks the control as having finished a
        /// navigation; the progress flag is cleared even without a browser.
        /// </summary>
        private void WebBrowserNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            if (null != this.WebBrowserControl)
            {
                this.CurrentUri = this.WebBrowserControl.Source.AbsoluteUri;
            }

            this.IsBrowserProgressing = false;

            //Notify that the UI needs to be updated.
            this.NotifyPropertyChanged("CanGoBack");
            this.NotifyPropertyChanged("CanGoForward");

            this.isControlInitialized = true;
        }
        #endregion private void WebBrowserNavigated(object sender, System.Windows.Navigation.NavigationEventArgs e)

        #region private void WebBrowserNavigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        /// <summary>
        /// Sets the flag early. It is cleared by LoadCompleted, by Navigated, by the COM completion
        /// handlers or by a progress value of -1.
        /// </summary>
        private void WebBrowserNavigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            this.IsBrowserProgressing = true;
        }
        #endregion private void WebBrowserNavigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)

        #region private void WebBrowserNewWindow(string url, int flags, string targetFrameName, ref object postData, string headers, ref bool processed)
        /// <summary>
        /// Setting processed to true tells the browser the pop-up is handled, so it opens no window
        /// of its own.
        /// </summary>
        private void WebBrowserNewWindow(string url, int flags, string targetFrameName, ref object postData, string headers, ref bool processed)
        {
            this.OpenNewWindow(url);

            processed = true;
        }
        #endregion private void WebBrowserNewWindow(string url, int flags, string targetFrameName, ref object postData, string headers, ref bool processed)

        #region private void WebBrowserNewWindow2(ref object ppDisp, ref bool cancel)
        /// <summary>
        /// ppDisp receives the new control's Application object, so the browser loads the pop-up
        /// into that control; cancel stays false.
        /// </summary>
        private void WebBrowserNewWindow2(ref object ppDisp, ref bool cancel)
        {
            ISmartpointWindow window = this.OpenNewWindow(ref ppDisp);
        }
        #endregion private void WebBrowserNewWindow2(ref object ppDisp, ref bool cancel)

        #region private void WebBrowserNewWindow3(ref object ppDisp, ref bool cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        /// <summary>
        /// Handled the same way as WebBrowserNewWindow2.
        /// </summary>
        private void WebBrowserNewWindow3(ref object ppDisp, ref bool cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
        {
            ISmartpointWindow window = this.OpenNewWindow(ref ppDisp);
        }
        #endregion private void WebBrowserNewWindow3(ref object ppDisp, ref bool cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)

        #region private void WebBrowserProgressChange(int progress, int maxProgress)
        /// <summary>
        /// Turns the flag on only for positive progress with a non-zero maximum, and off for -1 or
        /// 0 of 0. For example, 50 of 100 while idle sets it; 0 of 100 while idle leaves it off; -1
        /// while busy clears it.
        /// </summary>
        private void WebBrowserProgressChange(int progress, int maxProgress)
        {
            if (!this.IsBrowserProgressing)
            {
                if (progress > -1 && (progress != 0 && maxProgress != 0))
                    this.IsBrowserProgressing = true;
            }
            else
            {
                if (progress == -1 || (progress == 0 && maxProgress == 0))
                    this.IsBrowserProgressing = false;
            }
        }
        #endregion private void WebBrowserProgressChange(int progress, int maxProgress)

        #region private void WebBrowserQuit(ref bool Cancel)
        /// <summary>
        /// A quit from the browser closes the host window through CloseAll.
        /// </summary>
        private void WebBrowserQuit(ref bool Cancel)
        {
            this.CloseAll();
        }
        #endregion private void WebBrowserQuit(ref bool Cancel)

        #region private void WebBrowserStatusTextChange(string statusText)
        /// <summary>
        /// Status text is handled only when the control is hosted and status updates are on.
        /// </summary>
        private void WebBrowserStatusTextChange(string statusText)
        {
            if (this.IsHostedInSmartpointWindow && this.ShowStatusTextUpdates)
            {
                // A case-insensitive, culture-invariant match with the title, so the title echoed
                // back as status is dropped.
                if (String.Compare(statusText, this.browserDocumentTitle, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    return;
                }

                // Blank text, or "Done", with no navigation in progress means the browser is idle.
                // "Done" while a navigation is in progress goes to the else branch and is shown as
                // text.
                if ((String.IsNullOrWhiteSpace(statusText) || String.Compare(statusText, "Done", true, System.Globalization.CultureInfo.InvariantCulture) == 0) && this.IsBrowserProgressing == false)
                {
                    this.ShowReady();
                }
                else
                {
                    Window win = Window.GetWindow(this);

                    // Only a window that implements ISmartBrowserWindow shows status text; any
                    // other window gets none.
                    if (win is ISmartBrowserWindow)
                    {
                        ISmartBrowserWindow browserParent = (ISmartBrowserWindow)win;
                        browserParent.ShowStatusText(statusText);
                    }

                }
            }
        }
        #endregion private void WebBrowserStatusTextChange(string statusText)
        #endregion Private Methods

        #region COM InterOp IServiceProvider Event Interface Support

        #region interface IOleServiceProvider
        /// <summary>
        /// PreserveSig keeps the raw HRESULT as the return value and hands back the object through
        /// the out parameter as IDispatch.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
        private interface IOleServiceProvider
        {
            [PreserveSig]
            int QueryService([In] ref Guid guidService, [In] ref Guid riid,
                [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }
        #endregion interface IOleServiceProvider

        #region interface IServiceProvider
        /// <summary>
        /// Same IID as IOleServiceProvider, but without PreserveSig the runtime turns a failing
        /// HRESULT into an exception and returns the object as IUnknown. OpenNewWindow uses this
        /// one; the nested name hides System.IServiceProvider, so it is written in qualified form
        /// there.
        /// </summary>
        [ComImport]
        [Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IServiceProvider
        {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            object QueryService(ref Guid guidService, ref Guid riid);
        }
        #endregion interface IServiceProvider

        #endregion COM InterOp IServiceProvider Event Interface Support
    }
    #endregion public class BrowserControl : UserControl
}

/*
 * WPF control that holds the PNR document view and the state its template binds to: font size,
 * zoom, the safe-mode, test-harness and preview banners, and the contextual toolbars. Most
 * properties are plain fields that raise PropertyChanged through OnPropertyChanged.
 * OnApplyTemplate reads the safe-mode flag from general storage and the test-harness and preview
 * flags, then sets the banner visibilities. Setting AgentAlertControlIsChecked runs
 * CheckAgentAlert, which finds the ads popup owned by this control's window, shows or closes it,
 * and restarts the alerts' auto-hide timer. Copies from the control are intercepted so that only
 * Unicode text reaches the clipboard.
 */
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Controls.AgentAlerts;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Advertisement.Views;

namespace Fenvato.Smartpoint.Controls
{
    [TemplatePart(Name = "PART_TestHarnessIndicator", Type = typeof(TextBlock))]
	[TemplatePart(Name = "PART_PnrViewerControlContainer", Type = typeof(ContentControl))]
	public class PnrViewerControl : UserControl, INotifyPropertyChanged
    {
		/// <summary>
		/// The constructor initialises it from the saved SameThemeInPnrChecked setting.
		/// </summary>
		public static readonly DependencyProperty SameThemeInPnrProperty =
			DependencyProperty.Register("SameThemeInPnr", typeof(bool), typeof(PnrViewerControl), new UIPropertyMetadata(false));

        private int fontsize;

        /// <summary>
        /// These Visibility fields start as Visibility.Visible, the enum's zero value, until
        /// OnApplyTemplate assigns them.
        /// </summary>
        private Visibility visibilitysafe;
        private Visibility visibilitytest;
		private Visibility visibilityPreview;
        private Thickness margintop;
		private Uri askfenvato;
        private double zoomLevel = 100;
        /// <summary>
        /// The capacity of 15 only presizes the queue; Queue&lt;T&gt; does not cap its length.
        /// </summary>
        private Queue<string> pnrHistory = new Queue<string>(15);
		private FlowDocument pnrDocument;
		private AgentAlertControl agentAlerts = null;
		private GraphicalAdsView graphicalAds;
		private Visibility visibilitySmartPointAgency = Visibility.Collapsed;
		/// <summary>
		/// When true, AgentAlertControlIsChecked skips syncing UIHelper's CurrentTEControl from the
		/// DataContext.
		/// </summary>
		public bool hideTimeAlert = false;

        #region Local Properties

        /// <summary>
        /// Gets or sets the font size of the document.
        /// </summary>
        public int FontSize
        {
            // Declared as int, this hides the inherited Control.FontSize. Setting it raises
            // PropertyChanged but does not change the control's own FontSize dependency property.
            get { return fontsize; }
            set
            {
                fontsize = value;
                OnPropertyChanged("FontSize");
            }
        }

		public Visibility VisibilitySafe
		{
			get { return visibilitysafe; }
			set
			{
				visibilitysafe = value;
				OnPropertyChanged("VisibilitySafe");
			}
		}

        public Visibility VisibilityTest
        {
            get { return visibilitytest; }
            set
            {
                visibilitytest = value;
                OnPropertyChanged("VisibilityTest");
            }
        }

        public Visibility VisibilityPreview
        {
            get { return visibilityPreview; }
            set
            {
                visibilityPreview = value;
                OnPropertyChanged("VisibilityPreview");
            }
        }

        public Thickness MarginTop
        {
            get { return margintop; }
            set
            {
                margintop = value;
                OnPropertyChanged("MarginTop");
            }
        }

        public Uri AskFenvato
        {
            get
            {
                return askfenvato;
            }
            set
            {
                askfenvato = value;
                OnPropertyChanged("AskFenvato");
            }
        }

		public bool SameThemeInPnr
		{
			get { return (bool)GetValue(SameThemeInPnrProperty); }
			set { SetValue(SameThemeInPnrProperty, value); }
		}

        /// <summary>
        /// Unlike most properties here, the setter raises no change notification.
        /// </summary>
        public Queue<string> PnrHistory
        {
            get
            {
                return pnrHistory;
            }
            set
            {
                pnrHistory = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the zoom value of the document.
        /// </summary>
        public double ZoomLevel
        {
            get { return zoomLevel; }
            set
            {
                // Stored as given; the starting value is 100.
                zoomLevel = value;
                OnPropertyChanged("ZoomLevel");
            }
        }

        /// <summary>
        /// Gets or sets the displayed document.
        /// </summary>
        public virtual FlowDocument PnrDocument
        {
            get { return pnrDocument; }
            set
            {
                pnrDocument = value;
                OnPropertyChanged("PnrDocument");
            }
        }

        public AgentAlertControl AgentAlerts
        {
            get { return agentAlerts; }
            set
            {
                agentAlerts = value;
                OnPropertyChanged("AgentAlerts");
            }
        }

        [Obsolete("This property is deprecated, please review your code.")]
        public GraphicalAdsView GraphicalAds
        {
            get { return graphicalAds; }
            set
            {
                graphicalAds = value;
                OnPropertyChanged("GraphicalAds");
            }
        }

		#endregion

        /// <summary>
        /// Constructor for PnrViewerControl class.
        /// </summary>
        public PnrViewerControl(SmartpointUserControl smartpointUserControl)
        {
            Name = "PnrViewerControl";
            PnrContextualToolbar = new ObservableCollection<SmartPnrContextualToolbarButton>();
            PnrContextualLeftToolbar = new ObservableCollection<SmartPnrContextualToolbarButton>();
            SmartpointUserControl = smartpointUserControl;
			// The setting is read once here, so later changes to it do not update this instance.
			SameThemeInPnr = Settings.Default.SameThemeInPnrChecked;
			FontSize = 12;
            // Registers PnrViewerCopyHandler for the DataObject copying event on this element.
            DataObject.AddCopyingHandler(this, PnrViewerCopyHandler);
        }

        public BookingFile BookingFile { get; internal set; }

        public ObservableCollection<SmartPnrContextualToolbarButton> PnrContextualToolbar { get; set; }

        public ObservableCollection<SmartPnrContextualToolbarButton> PnrContextualLeftToolbar { get; set; }

        public ContentControl PnrViewerControlContainer { get; set; }

        public SmartpointUserControl SmartpointUserControl { get; internal set; }

        private void PnrViewerCopyHandler(object sender, DataObjectCopyingEventArgs e)
        {
            // Cancelling stops WPF's default copy. The text is instead placed on the clipboard as
            // Unicode text only, so richer formats produced by the copy are dropped.
            e.CancelCommand(); 

            object s = e.DataObject.GetData(DataFormats.UnicodeText); 

            Clipboard.SetText(s.ToString());

        }
  

        [Obsolete("This property is deprecated, please review your code.")]
        public bool GraphicalAdsControlIsChecked
        {
            get { return graphicalAdsControlIsChecked; }
            set
            {
                // Only becomes true while GraphicalAds is set; any assignment while it is null
                // stores false.
                graphicalAdsControlIsChecked = (GraphicalAds != null) && value;
                OnPropertyChanged("GraphicalAdsControlIsChecked");
            }
        }

		public string SmartPnrName { get; set; }

        private bool graphicalAdsControlIsChecked;

        public bool AgentAlertControlIsChecked
        {
            get { return agentAlertControlIsChecked; }
            set
            {
                // Unless hideTimeAlert is set, points UIHelper's CurrentTEControl at the one from
                // the SmartpointUserControl found in DataContext, before the alert check runs.
                if (!hideTimeAlert)
                {   
                    var userControl = DataContext as SmartpointUserControl;
                    if (userControl != null)
                    {
                        UIHelper.Instance.CurrentTEControl = userControl.CurrentTEControl;
                    }
                }
                // True only when AgentAlerts exists. CheckAgentAlert acts on this stored value,
                // and the notification is raised after it.
                agentAlertControlIsChecked = (AgentAlerts != null) && value;
                CheckAgentAlert();
                OnPropertyChanged("AgentAlertControlIsChecked");
            }
        }

        private bool agentAlertControlIsChecked;
        /// <summary>
        /// Method returns the current ads popup based on window owner
        /// </summary>
        /// <returns>Ads popup control</returns>
        private ISmartAdsPopup CurrentPopupAds()
        {
            ISmartAdsPopup adsPopup = null;
            if (UIHelper.Instance.AdsPopups != null)
            {
                // The lookup compares popup owners with this control's parent window. Off the UI
                // thread, it is marshalled onto the dispatcher with a blocking Invoke.
                if (this.Dispatcher.CheckAccess())
                {
                    string popupw = UIHelper.Instance.CurrentSmartTerminalWindow.Uid;
                    // Yields null when no popup is owned by this control's parent window.
                    adsPopup = UIHelper.Instance.AdsPopups.Find(
                        tempPopup => Equals(tempPopup.Owner, SmartpointUserControl.GetParentWindow()));
                }
                else
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate { adsPopup = UIHelper.Instance.AdsPopups.Find(tempPopup => Equals(tempPopup.Owner, SmartpointUserControl.GetParentWindow())); }));
                }
            }
            return adsPopup;
        }

        private void CheckAgentAlert()
        {
            var adsPopup = CurrentPopupAds();
            // Nothing is shown or timed when AgentAlerts is null or has no messages, but the close
            // branch below still runs.
            if (AgentAlerts != null && agentAlerts.MessageList.Count > 0)
            {
                if (agentAlertControlIsChecked)
                {
                    // RefreshHeaders runs only when this window has no popup yet, so showing the
                    // alerts again does not refresh the headers.
                    if (adsPopup == null) this.AgentAlerts.RefreshHeaders();
                    UIHelper.Instance.ShowAdsPopup(AgentAlerts);
                    if (adsPopup == null) adsPopup = CurrentPopupAds();
                }

                // Restarts the auto-hide timer unless the pointer is over this instance's alerts.
                if (!this.AgentAlerts.IsMouseOver)
                {
                    this.AgentAlerts.StopTimer();
                    this.AgentAlerts.StartTimer();
                }
            }
            // Unchecking closes this window's popup even when there are no messages.
            if (!agentAlertControlIsChecked)
            {
                if (adsPopup != null) adsPopup.ClosePopUp();
            }
        }

        #region INotify methods

        public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// If the container part is missing, PnrViewerControlContainer keeps its previous
			// value.
			var container = Template.FindName("PART_PnrViewerControlContainer", this) as ContentControl;
			if (container != null)
			{
				PnrViewerControlContainer = container;
			}

            bool safemode = false;
            // With no safe-mode entry, VisibilitySafe keeps its field default, Visibility.Visible,
            // and safemode stays false.
            if (CoreHelper.Instance.GetObjectFromGeneralStorage(GeneralStorgeKeys.IsInSafeMode) != null)
            {
                // The stored object is unboxed as bool, so an entry of any other type throws
                // InvalidCastException.
                safemode = (bool)CoreHelper.Instance.GetObjectFromGeneralStorage(GeneralStorgeKeys.IsInSafeMode);
                if (safemode)
                {
                    VisibilitySafe = Visibility.Visible;
                }
                else
                {
                    VisibilitySafe = Visibility.Collapsed;
                }
            }

            if(CoreHelper.Instance.IsInTestHarnessMode)
            {
                VisibilityTest = Visibility.Visible;
                if (safemode)
                {
                    // Thickness(0,0,0,60) sets only the bottom side, to 60. This applies only when
                    // test harness and safe mode are both active; otherwise MarginTop stays all
                    // zero.
                    MarginTop = new Thickness(0,0, 0 ,60);
                }
            }
            else
            {
                VisibilityTest = Visibility.Collapsed;
            }

            VisibilityPreview = (InstalledData.IsPreview) ? Visibility.Visible : Visibility.Collapsed;
            // Rebuilt on every template application. A value that is not a valid absolute URI
            // makes the Uri constructor throw UriFormatException.
            AskFenvato = new System.Uri(NonLocalizableResources.LINK_TRAVEL_ASK);

            var testSafeModeLinkIndicator = Template.FindName("PART_TestSafeModeIndicator", this) as SmartRunHyperlink;
            if (testSafeModeLinkIndicator != null)
            {
                // When the template contains this hyperlink, a left-button press on it starts its
                // NavigateUri.
                testSafeModeLinkIndicator.PreviewMouseLeftButtonDownCommand = new RelayCommand(x => testRequestNavigate(testSafeModeLinkIndicator.NavigateUri));
            }
        }

        private void testRequestNavigate(Uri navigateUri)
        {
            // Starts a process for the URI's absolute string; the returned Process is not used
            // afterwards.
            Process process = Process.Start(new ProcessStartInfo(navigateUri.AbsoluteUri));
        }
	}
}

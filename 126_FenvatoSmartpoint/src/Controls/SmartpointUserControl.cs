using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml;

using Fenvato.DesktopHelper;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Calendar;
using Fenvato.Smartpoint.Controls.Enumerators;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.AreaSwitcher;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Factory.Garrino;
using Fenvato.Garrino;

using Telerik.Windows.Controls;

using BitmapImage = System.Windows.Media.Imaging.BitmapImage;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Controls
{
	/// <summary>
	/// The SmartPointUserControl that groups all visible components.
	/// </summary>
	[TemplatePart(Name = "PART_SmartTerminalMenu", Type = typeof(Menu))]
	[TemplatePart(Name = "PART_TETabControl", Type = typeof(TETabControl))]
    [TemplatePart(Name = "PART_ConnectionSelector", Type = typeof(UserControl))]
    public class SmartpointUserControl : UserControl, INotifyPropertyChanged
	{
		#region Static Fields

		private const int additionalmargin = 80;

		#endregion

		#region Fields

		/// <summary>
		/// To contain the old value of the IsTerminalAreaVisible property.
		/// </summary>
		internal bool oldIsTerminalAreaVisible;

		private double previousSmartTerminalWindowWidth;
		private double onlyTerminalWindowWidth;

		/// <summary>
		/// To register the propertyChanged event from INotifyPropertyChange.
		/// </summary>
		[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PropertyChangedEventHandler PropertyChangedHandler;

		private IEnumerable<ConnectionType> availableConnectionTypes;
		private SmartAreaControl bottomPanel;
		private double commonWidthForTEcontrols;
		private Connection connection;
		private Dictionary<Guid, Dictionary<string, object>> customUIControls;
		private ConnectionType currentConnectionType;
		private string currentPcc = string.Empty;
		private string currentWorkArea;
		private bool isFullScreenMode;
		private bool isPnrViewerVisible;
		private bool isRestorePNRTerminalButtonVisible;
		private SmartAreaControl leftPanel;
		private double _leftPanelWidth = 50;
		private PnrViewerControl pnrViewerControl;
		private SmartAreaControl rightPanel;
		private double sizeIconsPnrCustomToolbar;
		private bool isTerminalAreaVisible;
		private WorkAreaStates workAreaAState = WorkAreaStates.Unknown;
		private WorkAreaStates workAreaBState = WorkAreaStates.Unknown;
		private WorkAreaStates workAreaCState = WorkAreaStates.Unknown;
		private WorkAreaStates workAreaDState = WorkAreaStates.Unknown;
		private WorkAreaStates workAreaEState = WorkAreaStates.Unknown;
		private WorkAreaStates workAreaFState = WorkAreaStates.Unknown;
		private bool isSixthWorkAreaVisible = false;
		private bool isInGridView;
		internal SmartTerminalGridControl gridTerminalControl = new SmartTerminalGridControl();
		private BitmapSource toolTipA;
		private BitmapSource toolTipB;
		private BitmapSource toolTipC;
		private BitmapSource toolTipD;
		private BitmapSource toolTipE;
		private BitmapSource toolTipF;
		private SmartAreaControl topPanel;
		private Visibility isPanelVisible;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SmartpointUserControl" /> class.
		/// </summary>
		/// <param name="window"></param>
		public SmartpointUserControl(ISmartTerminalWindow window)
		{
			
			// Assures the circular reference is created. 
			SmartTerminalWindow = window;

			// The window gets a back-reference to this control, so each can reach the other.
			if (SmartTerminalWindow != null)
			{
				SmartTerminalWindow.SmartpointUserControl = this;
			}

			leftPanel = new SmartAreaControl(this) { PanelType = Panels.Left };
			rightPanel = new SmartAreaControl(this) { PanelType = Panels.Right };
			bottomPanel = new SmartAreaControl(this) { PanelType = Panels.Bottom };
			topPanel = new SmartAreaControl(this) { PanelType = Panels.Top };

			SizeIconsPnrCustomToolbar = 40;

		    IsTerminalAreaVisible = true;
			IsPnrViewerVisible = true;

			IsInGridView = false;
            IsApolloSpecialCharactersModeEnabled = false;

			CommandBindings.Add(new CommandBinding(SmartpointCommands.TogglePNR, TogglePNR));
            CommandBindings.Add(new CommandBinding(SmartpointCommands.SwapTerminal,SwapTerminalPnrAction));
            CommandBindings.Add(new CommandBinding(SmartpointCommands.SwapTerminalPrn, SwapTerminalPnrPosition));

			CommandBindings.Add(new CommandBinding(SmartpointCommands.UpTE, GoToTopTEControlCommandExecute));

			CommandBindings.Add(new CommandBinding(SmartpointCommands.DownTE, GoToBottomTEControlCommandExecute));
			CommandBindings.Add(new CommandBinding(SmartpointCommands.GoToCurrentTE,
				(o, e) => UIHelper.Instance.SetFocusToCurrentTEControl()));

			CommandBindings.Add(new CommandBinding(SmartpointCommands.CopyPnrAsText, CopyPnrAsTextExecute));
			CommandBindings.Add(new CommandBinding(SmartpointCommands.CopyPnrAsImage, CopyPnrAsImageExecute));
			CommandBindings.Add(new CommandBinding(SmartpointCommands.CopyTEControlAsText, CopyTEControlAsTextExecute));
			CommandBindings.Add(new CommandBinding(SmartpointCommands.CopyTEControlAsImage, CopyTEControlAsImageExecute));

			if (SmartTerminalWindow != null)
			{
				// The panel and grid toggles are bound on the window, not on this control, so they
				// also work when focus is outside this control.
				SmartTerminalWindow.CommandBindings.Add(new CommandBinding(SmartpointCommands.ToggleLeftPanel, ToggleLeftPanelExecute));
				SmartTerminalWindow.CommandBindings.Add(new CommandBinding(SmartpointCommands.ToggleTopPanel, ToggleTopPanelExecute));
				SmartTerminalWindow.CommandBindings.Add(new CommandBinding(SmartpointCommands.ToggleRightPanel, ToggleRightPanelExecute));
				SmartTerminalWindow.CommandBindings.Add(new CommandBinding(SmartpointCommands.ToggleBottomPanel, ToggleBottomPanelExecute));
				SmartTerminalWindow.CommandBindings.Add(new CommandBinding(SmartpointCommands.GridView, SwitchTerminalViews));
			}

			// A terminal window of the program brings its configuration (set from the window
			// locations file); the window and the control keep that one configuration.
			TEConfiguration = (window as Fenvato.Smartpoint.SmartTerminalWindow)?.TEConfiguration ?? new TerminalConfiguration();
			TEConfiguration.SmartpointUserControl = this;

			PnrViewerControl = PnrHelper.Instance.CreatePnrControl(this);
			if (pnrViewerControl != null)
			{
				// Any key in the viewer except Ctrl sends focus back to the current terminal,
				// unless a text box has focus. Ctrl is left alone so Ctrl shortcuts still work in
				// the viewer.
				pnrViewerControl.KeyDown += delegate(object s, KeyEventArgs e)
				{
					IInputElement focused = FocusManagerHelper.GetFocusedElement(this);

					if (e.Key != Key.LeftCtrl && e.Key != Key.RightCtrl &&
						!(focused is TextBox || focused is RichTextBox))
					{
						SmartpointCommands.GoToCurrentTE.Execute(null, null);
					}
				};
			}
			
			// Creates The TETabControl.
			TETabControl = new TETabControl(this);
			this.Content = TETabControl;

			Loaded += SmartpointUserControl_Loaded;

			UIHelper.Instance.OnPCCChanged += Instance_OnPCCChanged;

		    if (SmartTerminalWindow != null)
		    {
		        AddLaunchButtonInPnrCustomToolbar(SmartTerminalWindow);
		    }

			AreaSwitcherControl uc = new AreaSwitcherControl();
			uc.DataContext = this;

			// Add
			SmartTerminalWindow.WorkareasToolbar.Add(uc);


			// When the window gains focus while the current terminal belongs to another window,
			// the first terminal of this window becomes current.
			SmartTerminalWindow.GotFocus +=
				(s, e) =>
					{
						if (s != (object)UIHelper.Instance.CurrentTEControl.SmartTerminalWindow)
						{
							UIHelper.Instance.CurrentTEControl = TEControls.FirstOrDefault();
						}
					};

			CommunicationHelper.Instance.OnDisplayEgatewayResponseMessage += HandleOnDisplayHostMessageInTerminal;
			GarrinoConnection.Instance.OnDisplayFujitsuResponseMessage += HandleOnDisplayGarrinoMessageInTerminal;
            


		}
		#endregion

		#region Properties

		/// <summary>
		/// Event Handler to notify when the <see cref="SmartpointUserControl"/> properties or property values changes. 
		/// </summary>
		/// <remarks>
		/// If you add or remove the property you must synchronize these changes on the <see cref="OnPropertyChanged"/> method
		/// </remarks>
		public event PropertyChangedEventHandler PropertyChanged
		{
			// Lock-free add. A new combined delegate is built from the value read, and the
			// compare-exchange is retried until no other thread has changed the field in the
			// meantime.
			add
			{
				PropertyChangedEventHandler handler = 
					PropertyChangedHandler;
				PropertyChangedEventHandler assumption;
				do
				{
					assumption = handler;
					PropertyChangedEventHandler newHandler = 
						(PropertyChangedEventHandler) 
						Delegate.Combine(assumption, value);			
					handler = Interlocked.CompareExchange(ref PropertyChangedHandler,
							newHandler, assumption);
				} while (handler != assumption);
			}
			// Lock-free remove, with the same retry loop as add.
			remove
			{							
				 PropertyChangedEventHandler handler = 
					PropertyChangedHandler;
				PropertyChangedEventHandler assumption;
				do
				{	
					assumption = handler;
					PropertyChangedEventHandler newHandler = 
		  				(PropertyChangedEventHandler)
		  				Delegate.Remove(assumption, value);			
					handler = Interlocked.CompareExchange(ref PropertyChangedHandler,
						newHandler, assumption);
				} while (handler != assumption);
			}		
		}


		/// <summary>Gets the list of available connection types.</summary>
		/// <value>The available connection types.</value>
		/// <remarks>
		/// <para>Available connection types depends of the current connection, 
		/// if the connection is Elsavan, only display Apollo. 
		/// If the connection is Apollo, only displays Elsavan</para>
		/// </remarks>
		public IEnumerable<ConnectionType> AvailableConnectionTypes
	     {
		     get
		     {
				if (availableConnectionTypes == null)
				    availableConnectionTypes = CoreHelper.Instance.TerminalCommunication.AvailableConnectionTypes;

			    return availableConnectionTypes;
		     }

		     set
		     {
				 availableConnectionTypes = value;

				 OnPropertyChanged("AvailableConnectionTypes");
		     }
	     }

        /// <summary>Gets and sets the visibility of the panels in current terminal window.</summary>
        /// <value>The is panel visible.</value>
        public Visibility IsPanelVisible
        {
            get
            {
                return this.isPanelVisible;
            }
            set
            {
                this.isPanelVisible = value;
                this.OnPropertyChanged("IsPanelVisible");
            }
        }

	     /// <summary>
		/// Gets the bottom panel of the current <see cref="ISmartTerminalWindow"/>
		/// </summary>
		/// <returns>
		/// Returns an <see cref="ISmartAreaControl"/> interface that represents the bottom panel area of the current <see cref="ISmartTerminalWindow"/>
		/// </returns>
		public ISmartAreaControl BottomPanel
		{
			get
			{
				return bottomPanel;
			}
		}

		/// <summary>
		/// Use to set the minimum width of all calendar controls
		/// </summary>
		public double CommonWidthForTEcontrols
		{
			get
			{
				return commonWidthForTEcontrols;
			}
			set
			{
				commonWidthForTEcontrols = value;
				OnPropertyChanged("CommonWidthForTEcontrols");
			}
		}

		/// <summary>Gets the connection.</summary>
		/// <value>The connection.</value>
		public Connection Connection
		{
			get
			{
				return connection;
			}
			set
			{
				connection = value;
                DetectApolloSpecialCharactersMode();
				OnPropertyChanged("Connection");
			}
		}
		/// <summary>
		/// Custom UIControls solicitadas por el paywindow.
		/// </summary>
		public Dictionary<Guid, Dictionary<string, object>> CustomUIControls
		{
			get
			{
				if (customUIControls == null)
				{
					customUIControls = new Dictionary<Guid, Dictionary<string, object>>();
				}

				return customUIControls;
			}
			set
			{
				customUIControls = value;
				OnPropertyChanged("CustomUIControls");
			}
		}

		/// <summary>Gets the current connection type.</summary>
		/// <value>The current connection type.</value>
		public ConnectionType CurrentConnectionType
		{
			get
			{
				if (currentConnectionType == null)
				{
					currentConnectionType = CoreHelper.Instance.TerminalCommunication.AvailableConnectionTypes.FirstOrDefault();
				}

				return currentConnectionType;
			}
			set
			{
				var oldValue = currentConnectionType;
				currentConnectionType = value;
				OnPropertyChanged("CurrentConnectionType");

				// Switching steps run only on a real change from a value that was set before. The
				// first assignment and repeated same values do no switching.
				if (oldValue != null && oldValue != value)
				{
					NotifyConnectionHasChanged();
					// Refers to the new connection set by NotifyConnectionHasChanged just above.
					Connection.HostUserSettings.RefreshSessionInformation();
					
					UIHelper.Instance.SetFocusToCurrentTEControl();
					
					// Pumps pending UI work so the terminals and focus are updated before the area
					// switcher reads the connection.
					CoreHelper.Instance.DoEvents();

					AreaSwitcherHelper.Instance.UpdateAreaSwitcherPanel(connection, false);						
				}
			}
		}
		
		/// <summary>
		/// Gets the current terminal control, this is intended for programming the output or input to the terminal.
		/// </summary>
		public TEControl CurrentTEControl { get; internal set; }

		/// <summary>
		/// Gets the current visible smart work area control on the current window.
		/// </summary>
		/// <value>The current visible area.</value>
		public string CurrentWorkArea
		{
			get
			{
				return currentWorkArea;
			}
			internal set
			{
				currentWorkArea = value;
				OnPropertyChanged("CurrentWorkArea");
			}
		}

		/// <summary>
		/// Gets the  current PCC in use.
		/// </summary>
		public string DisplayableCurrentPcc
		{
			get
			{
				return currentPcc;
			}
			internal set
			{
				currentPcc = value;				
				OnPropertyChanged("DisplayableCurrentPcc");
			}
		}
        
		/// <summary>
		/// Gets the flow direction of text according to the current culture in use.
		/// </summary>
		public System.Windows.FlowDirection FlowDirectionTextAccordingToCulture
		{
			get
			{
				if (!string.IsNullOrEmpty(Settings.Default.Language))
				{
					var languageCulture = new CultureInfo(Settings.Default.Language);

					if (languageCulture.TextInfo.IsRightToLeft)
					{
						return FlowDirection.RightToLeft;
					}
				}

				return FlowDirection.LeftToRight;
			}
		}

        /// <summary>
        /// Check if Apollo is in special Characters mode
        /// </summary>
        public bool IsApolloSpecialCharactersModeEnabled { get; internal set; }

		/// <summary>Checks if window is in full screen mode.</summary>
		/// <value>
		///   <c>true</c> if window is in full screen mode; otherwise, <c>false</c>.</value>
		public bool IsFullScreenMode
		{
			get
			{
				return isFullScreenMode;
			}
			set
			{
				isFullScreenMode = value;
				OnPropertyChanged("IsFullScreenMode");
				OnPropertyChanged("TerminalToolbarsVisibility");				
			}
		}

		/// <summary>Checks if PNR control is visible in the window.</summary>
		/// <value><c>true</c> if this instance is PNR viewer visible; otherwise, <c>false</c>.</value>
		public bool IsPnrViewerVisible
		{
			get
			{
				return isPnrViewerVisible;
			}
			set
			{
				isPnrViewerVisible = value;
				OnPropertyChanged("IsPnrViewerVisible");
				OnPropertyChanged("TerminalToolbarsVisibility");
				OnPropertyChanged("CanShowWorkareas");
			}
		}

		/// <summary>Checks if the terminal window is visible in the window. Hides all toolbars and menus.</summary>
		public bool IsTerminalAreaVisible
		{
			get
			{
				return isTerminalAreaVisible;
			}
			set
			{
				isTerminalAreaVisible = value;
				OnPropertyChanged("IsTerminalAreaVisible");
				OnPropertyChanged("CanShowWorkareas");
			}
		}
		
		/// <summary>Gets or sets the value that represents if the SmartpointUserControl is in GridView mode</summary>
		/// <value><c>true</c> if this instance is in grid view; otherwise, <c>false</c>.</value>
		public bool IsInGridView
		{
			get
			{
				return isInGridView;
			}
			set
			{
				isInGridView = value;				

				// The new mode is passed to agent alerts only when it differs from their current
				// value.
				if (pnrViewerControl != null && pnrViewerControl.AgentAlerts != null && pnrViewerControl.AgentAlerts.IsInGridView != isInGridView)
				{
					pnrViewerControl.AgentAlerts.IsInGridView = isInGridView;
				}

				if (isInGridView && gridTerminalControl != null && gridTerminalControl.TopMenuControl != null)
				{
					this.gridTerminalControl.TopMenuControl.GoToCurrentTEMenu.IsEnabled = false;
				}

				OnPropertyChanged("IsInGridView");
				OnPropertyChanged("TerminalToolbarsVisibility");
				OnPropertyChanged("CanShowWorkareas");
			}
		}

		/// <summary>SmartTerminalWindow can show workareas if the terminal is visible and the view mode is properly.</summary>
		public bool CanShowWorkareas
		{
			get
			{
				// Work areas are hidden while any side panel is open or the terminal area is
				// hidden.
				bool isInGridViewOrWithoutPanels = UIHelper.Instance.IsThereAnyPanelOpened(this) == true || IsTerminalAreaVisible == false;
				return !isInGridViewOrWithoutPanels;
			}
		}

		/// <summary>Gets the left panel of the current <see cref="ISmartTerminalWindow"/></summary>
		/// <returns>Returns an <see cref="ISmartAreaControl" /> interface that represents the left panel area of the current 
		/// <see cref="ISmartTerminalWindow" /></returns>
		public ISmartAreaControl LeftPanel
		{
			get
			{
				return leftPanel;
			}
		}

        public double LeftPanelWidth
        {
            get
            {
                return _leftPanelWidth;
            }
            set
            {
                _leftPanelWidth = value;
                if(pnrViewerControl != null && pnrViewerControl.AgentAlerts != null)
                {
                    // The new width is passed to agent alerts only when it differs from their
                    // current value.
                    if (pnrViewerControl.AgentAlerts.LeftPanelWidth != _leftPanelWidth)
                    {
                        pnrViewerControl.AgentAlerts.LeftPanelWidth = _leftPanelWidth;
                    }
                }

                OnPropertyChanged("LeftPanelWidth");
            }
        }

		/// <summary>Gets the PNR viewer control in the window.</summary>
		public PnrViewerControl PnrViewerControl
		{
			get
			{
				return pnrViewerControl;
			}

			internal set
			{
				pnrViewerControl = value; 
				OnPropertyChanged("PnrViewerControl");
			}
		}

		/// <summary>
		/// Gets the right panel of the current <see cref="ISmartTerminalWindow"/>
		/// </summary>
		/// <returns>
		/// Returns an <see cref="ISmartAreaControl"/> interface that represents the right panel area of the current <see cref="ISmartTerminalWindow"/>
		/// </returns>
		public ISmartAreaControl RightPanel
		{
		    get
		    {
		        return rightPanel;
		    }
		}

		public double SizeIconsPnrCustomToolbar
		{
			get
			{
				return sizeIconsPnrCustomToolbar;
			}
			set
			{
				sizeIconsPnrCustomToolbar = value;
				OnPropertyChanged("SizeIconsPnrCustomToolbar");
			}
		}

		/// <summary>
		/// A reference to the SmartTerminalMenu.
		/// </summary>
		public SmartTerminalMenu SmartTerminalMenu { get; set; }

		/// <summary>
		/// Contains a reference to the <see cref="ISmartTerminalWindow"/>
		/// </summary>
		public ISmartTerminalWindow SmartTerminalWindow { get; set; }

		/// <summary>
		/// Gets an object that contains information about the connection.
		/// </summary>
		/// <remarks>
		/// The <see cref="TerminalConfiguration"/> will be used by the <see cref="TEControl"/>.
		/// </remarks>
		public TerminalConfiguration TEConfiguration { get; set; }

		/// <summary>
		/// Gets a reference to all <see cref="TEControl"/>'s in the window.
		/// </summary>
		public IEnumerable<TEControl> TEControls
		{
			get
			{
				return ExtensionMethods.GetTEControls(this);
			}
		}

		/// <summary>
		/// Represents a reference to the control that arranges the two <see cref="TEControl"/>'s which are visible in the window.
		/// </summary>
		public TETabControl TETabControl { get; set; }

		/// <summary>
		/// The control holding the windows of a multi-window layout; null in the classic layout,
		/// the only one of this program.
		/// </summary>
		public MultiWindow.MultiTerminalControl MultiTerminalControl { get; set; }

		/// <summary>
		/// Gets a value that represents the visibility of the terminal toolbars
		/// </summary>
		public Visibility TerminalToolbarsVisibility
		{
			get
			{				
				// Toolbars hide when the terminal is hidden, in full screen, or when a panel is
				// open outside grid view.
				if (!IsTerminalAreaVisible || IsFullScreenMode || (IsPanelVisible != Visibility.Visible && !IsInGridView))
				{
					return Visibility.Collapsed;
				}

				return Visibility.Visible;
			}
		}

		/// <summary>Gets or sets the tool tip A.</summary>
		/// <value>The tool tip A.</value>
		public BitmapSource ToolTipA
		{
			get
			{
				return toolTipA;
			}
			set
			{
				toolTipA = value;
				OnPropertyChanged("ToolTipA");
			}
		}

		/// <summary>Gets or sets the tool tip B.</summary>
		/// <value>The tool tip B.</value>
		public BitmapSource ToolTipB
		{
			get
			{
				return toolTipB;
			}
			set
			{
				toolTipB = value;
				OnPropertyChanged("ToolTipB");
			}
		}

		/// <summary>Gets or sets the tool tip C.</summary>
		/// <value>The tool tip C.</value>
		public BitmapSource ToolTipC
		{
			get
			{
				return toolTipC;
			}
			set
			{
				toolTipC = value;
				OnPropertyChanged("ToolTipC");
			}
		}

		/// <summary>Gets or sets the tool tip D.</summary>
		/// <value>The tool tip D.</value>
		public BitmapSource ToolTipD
		{
			get
			{
				return toolTipD;
			}
			set
			{
				toolTipD = value;
				OnPropertyChanged("ToolTipD");
			}
		}

		/// <summary>Gets or sets the tool tip E.</summary>
		/// <value>The tool tip E.</value>
		public BitmapSource ToolTipE
		{
			get
			{
				return toolTipE;
			}
			set
			{
				toolTipE = value;
				OnPropertyChanged("ToolTipE");
			}
		}

		/// <summary>Gets or sets the tool tip F.</summary>
		/// <value>The tool tip F.</value>
		public BitmapSource ToolTipF
		{
			get
			{
				return toolTipF;
			}
			set
			{
				toolTipF = value;
				OnPropertyChanged("ToolTipF");
			}
		}

		/// <summary>
		/// Gets the top panel of the current <see cref="ISmartTerminalWindow"/>
		/// </summary>
		/// <returns>
		/// Returns an <see cref="ISmartAreaControl"/> interface that represents the top panel area of the current <see cref="ISmartTerminalWindow"/>
		/// </returns>
		public ISmartAreaControl TopPanel
		{
			get
			{
				return topPanel;
			}
		}

		/// <summary>
		/// Gets terminal window minimum width.
		/// </summary>
		/// <returns>The total width ofthe <see cref="ISmartTerminalWindow"/></returns>
		public double TotalMinWidth
		{
			get
			{
				if (IsTerminalAreaVisible)
				{
					if (IsInGridView == false)
					{
						// The standard view needs the tab control width plus both resize frame
						// borders.
						return TETabControl.ActualWidth + SystemParameters.ResizeFrameVerticalBorderWidth * 2;
					}
					else
					{
						if (gridTerminalControl != null && gridTerminalControl.LeftTopTEControl != null && gridTerminalControl.RightTopTEControl != null)
						{
							// The grid view needs the two top terminals side by side plus 60. The
							// primary screen width is used until both exist.
							return gridTerminalControl.LeftTopTEControl.ActualWidth + gridTerminalControl.RightTopTEControl.ActualWidth + 60;
						}
						else
						{
							return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
						}
					}
				}
				else
				{
					// With the terminal hidden, the minimum is the width of the record document,
					// or 0 when there is no document.
					FlowDocument doc = this.PnrViewerControl.PnrDocument;
					if (doc != null)
					{
						return UIHelper.Instance.GetFlowDocumentWidth(doc);
					}

					return 0;
				}
			}
		}

		/// <summary>
		/// Gets or sets the current state of the A work area.
		/// </summary>
		public WorkAreaStates WorkAreaAState
		{
			get
			{
				return workAreaAState;
			}
			internal set
			{
				workAreaAState = value;
				OnPropertyChanged("WorkAreaAState");
			}
		}

		/// <summary>
		/// Gets or sets the current state of the B work area.
		/// </summary>
		public WorkAreaStates WorkAreaBState
		{
			get
			{
				return workAreaBState;
			}
			internal set
			{
				workAreaBState = value;
				OnPropertyChanged("WorkAreaBState");
			}
		}

		/// <summary>
		/// Gets or sets the current state of the C work area.
		/// </summary>
		public WorkAreaStates WorkAreaCState
		{
			get
			{
				return workAreaCState;
			}
			internal set
			{
				workAreaCState = value;
				OnPropertyChanged("WorkAreaCState");
			}
		}

		/// <summary>
		/// Gets or sets the current state of the D work area.
		/// </summary>
		public WorkAreaStates WorkAreaDState
		{
			get
			{
				return workAreaDState;
			}
			internal set
			{
				workAreaDState = value;
				OnPropertyChanged("WorkAreaDState");
			}
		}

		/// <summary>
		/// Gets or sets the current state of the E work area.
		/// </summary>
		public WorkAreaStates WorkAreaEState
		{
			get
			{
				return workAreaEState;
			}
			internal set
			{
				workAreaEState = value;
				OnPropertyChanged("WorkAreaEState");
			}
		}

		/// <summary>
		/// Gets or sets the current state of the F work area.
		/// </summary>
		public WorkAreaStates WorkAreaFState
		{
			get
			{
				return workAreaFState;
			}
			internal set
			{
				workAreaFState = value;
				OnPropertyChanged("WorkAreaFState");
			}
		}

		/// <summary>
		/// Gets or sets the current visibility state of the work areas.
		/// </summary>
		public bool IsSixthWorkAreaVisible
		{
			get
			{
				return isSixthWorkAreaVisible;
			}
			internal set
			{
				isSixthWorkAreaVisible = value;
				OnPropertyChanged("IsSixthWorkAreaVisible");
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Called when the Template's tree gets changed.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			DataContext = this;

			// Assigns the smart terminal menu
			SmartTerminalMenu = Template.FindName("PART_SmartTerminalMenu", this) as SmartTerminalMenu;

			// Raised again once the template is applied so bindings read the list after
			// DataContext is set.
			OnPropertyChanged("AvailableConnectionTypes");
		}

		/// <summary>
		/// Updates the work area.
		/// </summary>
		/// <param name="area">The area that want to update</param>
		public void UpdateWorkArea(string area)
		{
			if (!String.IsNullOrEmpty(area))
			{
				// Obtains the first TE control and the first connection
				var connection = Connection;
				// The first terminal in the window is used, not the focused one.
				var currentTEControl = TEControls.FirstOrDefault();
				AreaSwitcherHelper.Instance.SelectArea( area, connection, currentTEControl);
				CurrentWorkArea = area;
			}
		}

		/// <summary>Restore PNR and terminal.</summary>
		public void RestorePNRAndTerminal()
		{
			// Runs only when no panel is open. The viewer is marked hidden before TogglePNR with a
			// null sender, so the toggle shows it again and uses the terminal-based minimum width.
			if (UIHelper.Instance.GetCurrentVisiblePanel(this) == Panels.None)
			{
				IsTerminalAreaVisible = true;
				IsPnrViewerVisible = false;
				TogglePNR(null,null);
			}
		}

		public void ActivateGridViewMode()
		{
			UIHelper.Instance.ActivateGridViewMode(this);
			// Entering grid view can make the window wider than the monitor.
			EnsureWindowWidthIsInMonitor();
		}

		public void ActivateStandardMode()
		{
			UIHelper.Instance.HidePanel(this, Panels.Left);
			IsPanelVisible = Visibility.Visible;
		}

		/// <summary>
		/// Called when the value of any of the Properties of the Smartpoint user control has changed.
		/// </summary>
		/// <param name="propertyName">
		/// The name of the property that has changed.
		/// </param>
		internal void OnPropertyChanged(string propertyName)
		{
			// The field is read twice. A removal on another thread between the check and the call
			// could leave it null.
			if (PropertyChangedHandler != null)
			{
				PropertyChangedHandler(
					this, new PropertyChangedEventArgs(propertyName));
			}
		}

        private void AddLaunchButtonInPnrCustomToolbar(ISmartTerminalWindow terminalWindow)
        {
            ObservableCollection<SmartPnrCustomToolbarButton> pnrCustomToolbar = terminalWindow.PnrCustomToolbar;
            if (pnrCustomToolbar != null)
            {

                //The toobar was not deserialized yet
                if (!pnrCustomToolbar.Any(p => p is PnrCustomToolbarAdSlotButton))
                {
                    pnrCustomToolbar.Add(new PnrCustomToolbarAdSlotButton());
                }

                if (!pnrCustomToolbar.Any(p => p is PnrCustomToolbarFindInPnr))
                {
                    pnrCustomToolbar.Add(new PnrCustomToolbarFindInPnr());
                }

                if (!pnrCustomToolbar.Any(p => p is PnrCustomToolbarDialogs))
                {
                    pnrCustomToolbar.Add(new PnrCustomToolbarDialogs());
                }

                if (!pnrCustomToolbar.Any(p => p is PnrCustomToolbarOptions))
                {
                    pnrCustomToolbar.Add(new PnrCustomToolbarOptions());
                }

                if (!pnrCustomToolbar.Any(p => p is PnrCustomToolbarRefresh))
                {
                    pnrCustomToolbar.Add(new PnrCustomToolbarRefresh());
                }

                if (!pnrCustomToolbar.Any(p => p is PnrCustomToolbarFontFlowDocument))
                {
                    pnrCustomToolbar.Add(new PnrCustomToolbarFontFlowDocument());
                }

                if (!pnrCustomToolbar.Any(p => p is PnrCustomToolbarShareButton))
                {
                    pnrCustomToolbar.Add(new PnrCustomToolbarShareButton());
                }
                
            }
        }

		private void CopyPnrAsImageExecute(object sender, ExecutedRoutedEventArgs e)
		{
			// The foreground is turned gray for the snapshot and restored at the end. If anything
			// throws in between, the gray stays.
			var originalForeground = (SolidColorBrush)this.PnrViewerControl.PnrDocument.Foreground;
			this.PnrViewerControl.PnrDocument.Foreground = Brushes.Gray;

			// A clone is paginated, so the displayed document is never reparented or repaginated.
			FlowDocument doc = this.CloneDocument(this.PnrViewerControl.PnrDocument);

			// The page is 560 wide and as tall as the viewer content plus 100, so the whole record
			// fits on page 0. For content 400 high this gives a 560x500 bitmap at 96 dpi.
			var pageSize = new Size(560, ((Panel)this.pnrViewerControl.PnrViewerControlContainer.Content).DesiredSize.Height + 100);
			var paginator = ((IDocumentPaginatorSource)doc).DocumentPaginator;
			paginator.PageSize = pageSize;			
			var vis = new DrawingVisual();

			using (var dc = vis.RenderOpen())
			{
				// A white background is drawn first; otherwise the transparent Pbgra32 bitmap
				// would paste with no background.
				dc.DrawRectangle(Brushes.White, null, new Rect(pageSize));
			}

			vis.Children.Add(paginator.GetPage(0).Visual);

			var bmp = new RenderTargetBitmap((int)pageSize.Width, (int)pageSize.Height, 96, 96, PixelFormats.Pbgra32);
			bmp.Render(vis);
			Clipboard.SetImage(bmp);

			this.PnrViewerControl.PnrDocument.Foreground = originalForeground;
		}

		/// <summary>
		/// Copies a FlowDocument by saving it through a XamlPackage stream and loading it into a
		/// new document. The loaded copy does not share any elements with the source.
		/// </summary>
		private FlowDocument CloneDocument(FlowDocument document)
		{
			var cloned = new FlowDocument();
			var original = new TextRange(document.ContentStart, document.ContentEnd);
			var dest = new TextRange(cloned.ContentStart, cloned.ContentEnd);
			using (var stream = new MemoryStream())
			{
				original.Save(stream, DataFormats.XamlPackage);
				stream.Position = 0;
				dest.Load(stream, DataFormats.XamlPackage);
			}

			return cloned;
		}

		private void CopyPnrAsTextExecute(object sender, ExecutedRoutedEventArgs e)
		{
			string fixedPcc = PnrHelper.Instance.CaptureFlowDocumentReader(this);

			// Delete unwanted leading new lines
			var leadingNewLines = new Regex(Environment.NewLine + Environment.NewLine + @"(-+)" + Environment.NewLine);
			if (leadingNewLines.IsMatch(fixedPcc))
			{
				fixedPcc = leadingNewLines.Replace(fixedPcc, Environment.NewLine);
			}

			// An empty capture leaves the clipboard untouched.
			if (!string.IsNullOrEmpty(fixedPcc))
			{
				Clipboard.SetText(fixedPcc);
			}
		}

		/// <summary>
		/// Execute the copy of the current TEControl as Image
		/// </summary>
		private void CopyTEControlAsImageExecute(object sender, ExecutedRoutedEventArgs e)
		{
			var image = UIHelper.Instance.CurrentTEControl.ToBitmapSource(1);
			Clipboard.SetImage(image);
		}

		/// <summary>
		/// Execute the copy of the current TEControl as Text
		/// </summary>
		private void CopyTEControlAsTextExecute(object sender, ExecutedRoutedEventArgs e)
		{
			UIHelper.Instance.CopyTEContentToClipboard(UIHelper.Instance.CurrentTEControl);
		}

		/// <summary>
		/// Detects when you enter in Apollo Special Characters Mode
		/// </summary>
		private void DetectApolloSpecialCharactersMode()
		{
			// A null connection or connection type leaves the mode flag as it was. The same
			// happens for any connection type that is not a GdConnection.
			if(Connection == null || Connection.ConnectionType == null) return;

			if (Connection.ConnectionType is GdConnection)
			{
				GdConnection currentConnectionType = Connection.ConnectionType as GdConnection;
				if (currentConnectionType.ConnectionName.Gds == Gds.Apollo && currentConnectionType.ConnectionName.ApolloElsavanMode)
				{
					IsApolloSpecialCharactersModeEnabled = true;
				}
				else
				{
					IsApolloSpecialCharactersModeEnabled = false;
				}
			}
		}

		/// <summary>
		/// Takes focus to the bottommost window of the current terminal
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GoToBottomTEControlCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			UIHelper.Instance.SeFocusToBottomTEControl(UIHelper.Instance.CurrentTEControl.DoubleTEControl);
		}

		/// <summary>
		/// Takes focus to the topmost window of the current terminal
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GoToTopTEControlCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			UIHelper.Instance.SetFocusToTopTEControl(UIHelper.Instance.CurrentTEControl.DoubleTEControl);
		}

		/// <summary>Instances the on PCC changed.</summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		private void Instance_OnPCCChanged(object sender, EventArgs e)
		{
			currentPcc = Connection.HostUserSettings.CurrentPcc;
			OnPropertyChanged("DisplayableCurrentPcc");
		}
		
        private void MonthCalendarExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the GD desktop shows a calendar. The built-in one is used when the storage key
            // exists, otherwise the GD one.
            if (CoreHelper.Instance.GetCurrentDesktopEnvironment == CoreHelper.DesktopType.GD)
            {
                if (CoreHelper.Instance.GetAllKeysFromGeneralStorage().Contains("0001T001"))
                {
                    CalendarControl.ShowCalendarWindow();
                }
                else
                {
                    ShowElsavanDesktopCalendar();
                }
            }
        }

		/// <summary>
		/// Notify that the connection has changed
		/// </summary>
		private void NotifyConnectionHasChanged()
		{
			// This runs after CurrentConnectionType has been assigned, so it uses the new type. An
			// existing connection of that type is reused; otherwise one is created.
			TEConfiguration.ConnectionType = CurrentConnectionType;
			Connection connection = CoreHelper.Instance.TerminalCommunication.GetConnectionByType(CurrentConnectionType);

			if (connection == null)
			{
				connection = CoreHelper.Instance.TerminalCommunication.CreateConnection(CurrentConnectionType);
			}


			foreach (TEControl teControl in TEControls)
			{
			    //Stores the contents of the TEControl in the dictionary 
                FlowDocument document = new FlowDocument();
				// Each terminal saves its text under the id of the connection it is leaving. This
				// must happen before Connection is replaced below, while teControl.Connection
				// still holds the old connection.
				teControl.StoreValueInTerminalStorage(teControl.Connection.ConnectionType.Id, teControl.TerminalRTB.Document);
				teControl.TerminalRTB.Document = document;
				
				// Returning to a connection shows the text saved for it earlier. A connection seen
				// for the first time gets an empty document and a localized notice.
				if (teControl.KeyExistsInTerminalStorage(connection.ConnectionType.Id))
				{					
					//Restore the old contents from the dictionary
					document = teControl.GetObjectFromTerminalStorage(connection.ConnectionType.Id) as FlowDocument;
					teControl.TerminalRTB.Document = document;
                }
                else
				{
					teControl.TerminalRTB.Document = document;
					UIHelper.Instance.ShowMessageInTerminal(StringLocalizer.Instance.GetLocalizedString(StringKeys.TerminalContentNotExist), teControl, false);
				}
				// The caret is put at the end so new input goes after the restored text.
				teControl.TerminalRTB.CaretPosition = teControl.TerminalRTB.Document.ContentEnd;
			}

			Connection = connection;
			
			// In the case that the user is not signed on in the server (a typical case switching between elsavan and apollo). 
			// We must reinitialize the session so we can get the agent information.
			try
			{
				// A sign-on failure is passed to the current terminal. Any other error is only
				// logged, so switching connections never throws from here.
				CoreHelper.Instance.UpdateHostUserSettingsAndBookingFile(Connection);
			}

            catch(DesktopUserNotSignedOnException)
            {
                UIHelper.Instance.CurrentTEControl.HandleDesktopUserNotSignedOnException();
            }
			catch (Exception ex)
			{
				Tracing.LogWarning("Exception during Notify Connection in CRS Service call. {" + ex.Message);
			}

			var parentWindow = UIHelper.Instance.GetParentWindow(this) as ISmartTerminalWindow;

			if (parentWindow != null)
			{
				UIHelper.Instance.TerminalConnectionChangeNotify(parentWindow, CurrentConnectionType);
			}

			// Saves the new type as the default connection in TerminalSettings.xml.
			UpdateDefaultConnection(currentConnectionType);
		}


		/// <summary>Updates the default connection.</summary>
		/// <param name="connectionType">Type of the connection.</param>
		private static void UpdateDefaultConnection(ConnectionType connectionType)
		{
			// Nothing is written when the type has no description, because the description is the
			// stored value.
			if (connectionType == null || string.IsNullOrEmpty(connectionType.Description))
			{
				return;
			}

			string path = Path.Combine(InstalledData.LocalAppDataFolder.FullName, "Config", "TerminalSettings.xml");

		    try
		    {
                if (File.Exists(path))
                {
                    var document = new XmlDocument();
                    // With no resolver, loading does not fetch external DTDs or entities.
                    document.XmlResolver = null;
                    document.Load(path);

                    var nodeList = document.SelectNodes("TerminalSettings/AvailableConnections/DefaultConnection");

                    // Only the first DefaultConnection node is updated. A missing file or node
                    // leaves the settings untouched.
                    if (nodeList != null && nodeList.Count > 0 && nodeList.Item(0) != null)
                    {
                        nodeList.Item(0).InnerText = connectionType.Description;
                        document.Save(path);
                    }
                }
		    }
		    catch (XmlException exc)
		    {
				Tracing.LogError(exc, "Error when changing terminal. Invalid TerminalSettings.xml file. {{{0}}}", exc.Message);
		    }
		}
        
        /// <summary>
        /// Show the GD (Elsavan Desktop) calendar control
        /// </summary>        
        private void ShowElsavanDesktopCalendar()
        {
            Type calenType = Type.GetTypeFromProgID("HbpsttimeCtrl.HBPccCalendar");
            object calen = Activator.CreateInstance(calenType);
            object[] acctType = {"C6F97BE1-A8A6-11D2-AA6B-08002B2CAFBE", 1};
            // Failures of the Show call are ignored; creating the object before it is outside this
            // guard.
            try
            {
                var result = calenType.InvokeMember("Show", BindingFlags.InvokeMethod, null, calen, acctType);
            }
            catch (Exception)
            {

            }
        }

		/// <summary>
		/// Smart pointUserControl loaded, we should send an event to be subscribed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SmartpointUserControl_Loaded(object sender, RoutedEventArgs e)
		{
			OnPropertyChanged("TerminalToolbarsVisibility");
            
            if (!IsPnrViewerVisible)
            {
                if (SmartTerminalWindow != null)
                {
                    if (IsTerminalAreaVisible)
                    {
                        // With only the terminal shown, MaxWidth equal to MinWidth locks the
                        // window width. With only the viewer shown, the width is capped at its
                        // current value.
                        SmartTerminalWindow.MaxWidth = SmartTerminalWindow.MinWidth;
                    }
                    else
                    {
                        SmartTerminalWindow.MaxWidth = SmartTerminalWindow.ActualWidth;
                    }
                }
                // When the viewer starts hidden, the width to restore later is set to twice the
                // terminal-only width. TogglePNR can then open the viewer at a sensible size even
                // though no split width was ever seen.
                previousSmartTerminalWindowWidth = SmartTerminalWindow.ActualWidth * 2;
                onlyTerminalWindowWidth = SmartTerminalWindow.ActualWidth;
            }
            else
            {
                previousSmartTerminalWindowWidth = SmartTerminalWindow.ActualWidth;
            }

		    ShowRestoreAfterSwapButton();			
		}

        /// <summary>
		/// Swap Terminal and Pnr
		/// </summary>
		private void SwapTerminalPnrAction(object sender, ExecutedRoutedEventArgs e)
		{
            //Si hay un panel abierto, no hace nada
            if (UIHelper.Instance.GetCurrentVisiblePanel(this) == Panels.None)
            {
                // When only the viewer is showing, a swap brings back the full layout instead of
                // swapping again.
                if(IsPnrViewerVisible && (!IsTerminalAreaVisible))
                {
                    RestorePNRAndTerminal();
                }
                else
                {
                    if (IsPnrViewerVisible && IsTerminalAreaVisible)
                    {
                        // The split width is stored only while both halves are visible, because
                        // that is the width TogglePNR restores later.
                        previousSmartTerminalWindowWidth = SmartTerminalWindow.ActualWidth;
                    }

			        if (IsTerminalAreaVisible)
			        {
				        IsTerminalAreaVisible = false;
				        IsPnrViewerVisible = true;
			        }
			        else
			        {
				        IsTerminalAreaVisible = true;
				        IsPnrViewerVisible = false;
			        }

			        ShowRestoreAfterSwapButton();

			        if (IsTerminalAreaVisible)
			        {
				        // The terminal is shown alone here, so the window is fitted to the
				        // terminal and locked to TotalMinWidth plus 52.
				        SmartTerminalWindow.SizeToContent = System.Windows.SizeToContent.Width;
				        SmartTerminalWindow.MinWidth = SmartTerminalWindow.SmartpointUserControl.TotalMinWidth + 52;
				        SmartTerminalWindow.MaxWidth = SmartTerminalWindow.MinWidth;
			        }
			        else
			        {
				        // The viewer is shown alone here: the current width becomes the floor and
				        // the window may grow without limit.
				        SmartTerminalWindow.MinWidth = SmartTerminalWindow.ActualWidth;
				        SmartTerminalWindow.MaxWidth = double.PositiveInfinity;
			        }

			        EnsureWindowWidthIsInMonitor();
                }
            }
		}

        /// <summary>
		/// Swap Terminal and Pnr positions
		/// </summary>
		private void SwapTerminalPnrPosition(object sender, ExecutedRoutedEventArgs e)
		{
		    // A position swap only makes sense while both halves are visible; otherwise it is
		    // ignored.
		    if (!isPnrViewerVisible || !isTerminalAreaVisible)
		    {
		        return;
		    }

			// The flag is a persisted user setting. The settings-saved event lets other listeners
			// react, and the property change refreshes bindings on SwitchControls.
			Settings.Default.SwitchControls = !Settings.Default.SwitchControls;
			Settings.Default.Save();
			CoreHelper.Instance.RaiseOnApplicationSettingsSaved();

			OnPropertyChanged("SwitchControls");
		}

		public bool SwitchControls
		{
			get
			{
				// In grid view the positions count as swapped only while IsPanelVisible is
				// Visible. Otherwise the stored setting is ignored.
				return (IsInGridView == false || IsPanelVisible == Visibility.Visible) && Settings.Default.SwitchControls;
			}
		}

		/// <summary>
		/// Sets focus to current TEControl and pass focus back to Admin Apollo Interface Window
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        internal void RefreshConnection(object sender, ExecutedRoutedEventArgs e)
        {
            ElsavanDesktop elsavanDeskapp = ElsavanDesktop.Instance;
            var mainHwnd = elsavanDeskapp.GetMainHandle();
            // A zero handle means no main window was found, so nothing is sent.
            if (mainHwnd != 0)
            {
                var mdiHndle = elsavanDeskapp.GetMdiAreaHandle();
                var childWindows = new ChildWindows(mdiHndle);
                var apolloWindow = childWindows.Collection.FirstOrDefault(c => c.ClassName == "NativeHostAdminWindow");
                if (apolloWindow != null)
                {
                    System.IntPtr h = new System.IntPtr(apolloWindow.Handle);
                    System.IntPtr ret = NativeMethods.SetFocus(h);

                    //Waiting for the window to properly flash before pressing F5 on it
                    System.Threading.Thread.Sleep(1000);

                    System.Windows.Forms.SendKeys.SendWait("{F5}");
                }

                UIHelper.Instance.SetFocusToCurrentTEControl();
            }
        }
        
        private void ShowRestoreAfterSwapButton()
        {
            string name = "PnrContextualToolbarRestoreWindowAfterSwapButton";
            // The restore button shows only while the viewer is alone. It is added at most once,
            // found by name, and removed by the same name.
            isRestorePNRTerminalButtonVisible = (!IsTerminalAreaVisible) && (IsPnrViewerVisible);

		    if (this.isRestorePNRTerminalButtonVisible)
		    {
		        if (!this.PnrViewerControl.PnrContextualLeftToolbar.Any(p => p.Name == name))
		        {
		            RestoreWindowAfterSwapButton restoreWindowAfterSwapButton = new RestoreWindowAfterSwapButton()
		                                                                            {
		                                                                                Name = name,
                                                                                        Command = new DelegateCommand(x => this.RestorePNRAndTerminal())
		                                                                            };
		            this.PnrViewerControl.PnrContextualLeftToolbar.Add(restoreWindowAfterSwapButton);
		        }
		    }
		    else
		    {
		        if (this.PnrViewerControl.PnrContextualLeftToolbar.Any(p => p.Name == name))
		        {
		            SmartPnrContextualToolbarButton toRemove = this.PnrViewerControl.PnrContextualLeftToolbar.FirstOrDefault(p => p.Name == name);
		            if (toRemove != null)
		            {
		                bool ret = this.PnrViewerControl.PnrContextualLeftToolbar.Remove(toRemove);
		            }
		        }
		    }
		}

        /// <summary>
        /// Fits the window into the working area of its monitor after a layout change.
        /// </summary>
        private void EnsureWindowWidthIsInMonitor()
        {
            // SizeToContent is released while the terminal is hidden, so an explicit width can
            // take effect.
            if (!IsTerminalAreaVisible)
            {
                SmartTerminalWindow.SizeToContent = SizeToContent.Manual;
            }

            // With the terminal alone, the window first fits to content, and events are pumped so
            // ActualWidth below is current.
            if (IsTerminalAreaVisible && !IsPnrViewerVisible)
            {
                SmartTerminalWindow.SizeToContent = System.Windows.SizeToContent.Width;
                SmartTerminalWindow.UpdateLayout();
                CoreHelper.Instance.DoEvents();
            }

            // A window wider than the working area of its monitor is cut down to that width.
            if (SmartTerminalWindow.ActualWidth > SmartTerminalWindow.Monitor().WorkingArea.Width)
            {
                SmartTerminalWindow.Width = SmartTerminalWindow.Monitor().WorkingArea.Width;

                // Setting Width clears SizeToContent, so it is turned back on for the
                // terminal-only layout.
                if (IsTerminalAreaVisible && !IsPnrViewerVisible)
                {
                    SmartTerminalWindow.SizeToContent = SizeToContent.Width;
                }

                CoreHelper.Instance.DoEvents();
                SmartTerminalWindow.UpdateLayout();
            }
        }

		private void SwitchTerminalViews(object sender, ExecutedRoutedEventArgs e)
		{
            // A grid top menu, when present, means grid view is on, so this toggles back to
            // standard mode.
            if (gridTerminalControl != null && gridTerminalControl.TopMenuControl != null)
            {
				ActivateStandardMode();
            }
            else
            {
				ActivateGridViewMode();
            }
		}

		/// <summary>
		/// Toggles the PNR viewer on and off.
		/// </summary>
		/// <param name="sender">
		/// A reference to the object that sent the <see cref="ExecutedRoutedEventArgs"/>
		/// </param>
		/// <param name="e">
		/// A reference to the RoutedEvent arguments.
		/// </param>
		private void TogglePNR(object sender, ExecutedRoutedEventArgs e)
		{
            //Si hay un panel abierto, no hace nada
            if (UIHelper.Instance.GetCurrentVisiblePanel(this) == Panels.None)
            {
		        // The split width is stored before anything is hidden, so a later reopen of the
		        // viewer can return to it.
		        if (IsPnrViewerVisible && IsTerminalAreaVisible)
				{
					previousSmartTerminalWindowWidth = SmartTerminalWindow.ActualWidth;
				}

                if (IsPnrViewerVisible)
                {
                    if (!IsTerminalAreaVisible)
                    {
                        IsTerminalAreaVisible = true;
                    }

                    IsPnrViewerVisible = false;
                    SmartTerminalWindow.SizeToContent = System.Windows.SizeToContent.Width;
                    // Hiding the viewer pins MinWidth and MaxWidth to the terminal width plus 80,
                    // so the agent cannot widen the window past the terminal. With a 700-wide
                    // terminal, both limits become 780.
                    SmartTerminalWindow.MaxWidth = UIHelper.Instance.CurrentTEControl.Width + additionalmargin;
                    SmartTerminalWindow.MinWidth = UIHelper.Instance.CurrentTEControl.Width + additionalmargin;
                    onlyTerminalWindowWidth = SmartTerminalWindow.ActualWidth;
                }
                else
                {
                    IsPnrViewerVisible = true;

                    // The previous width is trusted only when it is wider than the terminal-only
                    // width. Otherwise the window is doubled: with a terminal-only width of 780 it
                    // reopens at 1560, leaving room for the viewer.
                    if (previousSmartTerminalWindowWidth <= onlyTerminalWindowWidth)
                    {
                        SmartTerminalWindow.Width = onlyTerminalWindowWidth * 2;
                    }
                    else
                    {
                        SmartTerminalWindow.Width = previousSmartTerminalWindowWidth;
                    }

                    SmartTerminalWindow.SizeToContent = SizeToContent.Manual;
                    // Pinning MinWidth and MaxWidth to the remembered width, then running a layout
                    // pass, forces the window to that width. The maximum is freed right after the
                    // layout pass, so later resizing is not blocked.
                    SmartTerminalWindow.MinWidth = previousSmartTerminalWindowWidth;
                    SmartTerminalWindow.MaxWidth = previousSmartTerminalWindowWidth;
                    SmartTerminalWindow.UpdateLayout();
                    SmartTerminalWindow.MaxWidth = double.PositiveInfinity;

                    // A null sender means the call came from code (RestorePNRAndTerminal) and not
                    // from a command. In that case the minimum is built from the current terminal
                    // width, the two resize borders, 11 and 52, not from TotalMinWidth.
                    if (sender == null)
                    {
                         SmartTerminalWindow.MinWidth = (CurrentTEControl.Width + SystemParameters.ResizeFrameVerticalBorderWidth * 2) + 11 + 52; //PawnShield and Vertical scrolls
                    }

                    else
                    {
                        SmartTerminalWindow.MinWidth = SmartTerminalWindow.SmartpointUserControl.TotalMinWidth + 52;
                    }

                    SmartTerminalWindow.UpdateLayout();

                    // Dropping to Normal and back to Maximized makes a maximized window lay out
                    // again with the new width limits.
                    if (SmartTerminalWindow.WindowState == WindowState.Maximized)
                    {
                        SmartTerminalWindow.WindowState = WindowState.Normal;
                        SmartTerminalWindow.WindowState = WindowState.Maximized;
                    }
                }

		        ShowRestoreAfterSwapButton();

                EnsureWindowWidthIsInMonitor();
            }
		}

        #region toggle platn panel visibility

		private void ToggleBottomPanelExecute(object sender, RoutedEventArgs eventArgs)
		{
            // The panel toggles work the same way: IsPanelVisible becomes Hidden while a side
            // panel shows and Visible once it is hidden again.
            if (((SmartAreaControl)BottomPanel).Visibility == Visibility.Visible)
            {
				UIHelper.Instance.HidePanel(this, Panels.Bottom);
                IsPanelVisible = Visibility.Visible;
            }
            else
            {
				UIHelper.Instance.ShowPanel(this, Panels.Bottom);
                IsPanelVisible = Visibility.Hidden;
            }
		}

		private void ToggleLeftPanelExecute(object sender, RoutedEventArgs eventArgs)
		{
			if (((SmartAreaControl)LeftPanel).Visibility == Visibility.Visible)
			{
				UIHelper.Instance.HidePanel(this, Panels.Left);
                IsPanelVisible = Visibility.Visible;
			}
			else
			{
				UIHelper.Instance.ShowPanel(this, Panels.Left);
                IsPanelVisible = Visibility.Hidden;
			}
		}

		private void ToggleRightPanelExecute(object sender, RoutedEventArgs eventArgs)
        {
            if (((SmartAreaControl)RightPanel).Visibility == Visibility.Visible)
            {
				UIHelper.Instance.HidePanel(this, Panels.Right);
                IsPanelVisible = Visibility.Visible;
            }
            else
            {
				UIHelper.Instance.ShowPanel(this, Panels.Right);
                IsPanelVisible = Visibility.Hidden;
            }
        }

		private void ToggleTopPanelExecute(object sender, RoutedEventArgs eventArgs)
        {
            if (((SmartAreaControl)TopPanel).Visibility == Visibility.Visible)
            {
				UIHelper.Instance.HidePanel(this, Panels.Top);
                IsPanelVisible = Visibility.Visible;
            }
            else
            {
				UIHelper.Instance.ShowPanel(this, Panels.Top);
                IsPanelVisible = Visibility.Hidden;
            }
        }
        #endregion

		/// <summary>
		/// Displays the message from the host in the terminal.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void HandleOnDisplayHostMessageInTerminal(object sender, Fenvato.TravelData.Factory.Garrino.ResponseEventArgs e)
		{
			// The terminal is captured on the caller's thread when the event arrives. The message
			// still goes to that terminal even if focus moves before the dispatcher runs.
			TEControl currentTeControl = UIHelper.Instance.CurrentTEControl;
			var update = new ThreadStart(
						 delegate()
						 {
							 try
							 {
								 UIHelper.Instance.AddMessageInTerminal(e.ResponseText, currentTeControl, true);
							 }
							 catch (Exception)
							 {
							 }
						 });

			// Host events may come from a non-UI thread, so the terminal is updated through the
			// dispatcher. Display errors are swallowed so they cannot break the dispatcher loop.
			DispatcherOperation dispatcherOperation = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, update);
		}

		private void HandleOnDisplayGarrinoMessageInTerminal(object sender, Fenvato.Garrino.ResponseEventArgs e)
		{
			TEControl currentTeControl = UIHelper.Instance.CurrentTEControl;
			var update = new ThreadStart(
						 delegate()
						 {
							 try
							 {
								 UIHelper.Instance.AddMessageInTerminal(e.ResponseText, currentTeControl, true);
							 }
							 catch (Exception)
							 {
							 }
						 });

			// Same marshalling to the UI thread as for host messages.
			this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, update);
		}
		#endregion
	}
}

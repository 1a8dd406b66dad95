/*
 * Backs the application settings dialog as a WPF view model. LoadData runs from the constructor:
 * it fills the option lists from the UI helpers, the skin files on disk and the stored
 * Settings.Default values, and builds one WindowModel per open terminal window. The user edits the
 * bound properties and the window list through the Add, Delete, Save and Cancel commands. On save,
 * the panel's binding group is validated and every change that needs a restart is collected into
 * one message. If the user accepts the restart, all settings are stored and the application is
 * shut down and started again; if the user declines, nothing is stored; with no such change, only
 * the live settings are stored and the open terminal windows are closed, edited or created to
 * match the list. The general-storage flag HideDesktopPropertieChanged is shared between LoadData
 * and the HideElsavan setter.
 */
#pragma warning disable 1591
namespace Fenvato.Smartpoint.Controls.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using Fenvato.MvvmHelper;
    using Fenvato.MvvmHelper.Models;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.Smartpoint.Collections;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls.Models;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Properties;
    using Fenvato.Smartpoint.SkinHelper.Skins;
    using Fenvato.TravelData;

    /// <summary>
    /// This class is the ViewModelBase for the SettingsUc.
    /// </summary>
    public class AppSettingsViewModel : ViewModelBase
    {
        #region Private Fields (18)

        /// <summary>
        /// Each RelayCommand field is created on the first read of its command property, and later
        /// reads return that same instance.
        /// </summary>
        private RelayCommand addCommand;

        private bool displayWhenResolutionChanges;

        private bool autoDisplayIsChecked;

        private string autoreceive;

        private RelayCommand cancelCommand;

        private ObservableCollection<string> clientConnectionList;

        private string clientSelectedConnection;

        private ObservableCollection<string> colorSchemeList;

        private string colorSchemeSelected;

        private bool deleteBtnIsEnabled;

        private RelayCommand deleteCommand;

        private bool displayLinesIsChecked;

        private bool embedInGdIsChecked;

        private bool embedisenabled;

        private ObservableCollection<int> fontSizeList;

        private ObservableCollection<FontFamily> fontTypeList;

        private ObservableCollection<FontWeight> fontWeightList;

        /// <summary>
        /// Backing field for HideElsavan, whose setter also switches EmbedIsEnabled and the shared
        /// HideDesktopPropertieChanged flag.
        /// </summary>
        private bool hideelsavan;

        private CultureInfo languageSelected;

        private ObservableCollection<CultureInfo> languagesList;

        private bool refreshPnrIsChecked;

        private bool sameThemeInPnrChecked;

        private RelayCommand saveCommand;

        private SkinsModel templateSelected;

        private ObservableCollection<SkinsModel> templatesList;

        private ReturnValidationResultParameters validationErrorBridge;

        private bool validationIsEnabled;

        private WindowModel windowSelected;

        /// <summary>
        /// Only non-negative values reach this field; the WindowSelectedIndex setter ignores the
        /// rest.
        /// </summary>
        private int windowSelectedIndex;

        /// <summary>
        /// One WindowModel per terminal window listed in the dialog; its WindowID links it to a
        /// live window when the settings are applied.
        /// </summary>
        private ObservableCollection<WindowModel> windowsCollection;

        #endregion Private Fields

        #region Public Constructors (1)

        /// <summary>
        /// Initializes a new instance of the AppSettingsViewModel class.
        /// </summary>
        public AppSettingsViewModel()
        {
            // All lists, selections and checkbox values are filled during construction.
            this.LoadData();
        }

        #endregion Public Constructors

        #region Public Properties (35)

        /// <summary>
        /// Gets the AddCommand.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                return this.addCommand ?? (this.addCommand = new RelayCommand(a => this.AddWindow()));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether DisplayWhenResolutionChanges.
        /// </summary>
        public bool DisplayWhenResolutionChanges
        {
            get
            {
                return this.displayWhenResolutionChanges;
            }

            set
            {
                this.displayWhenResolutionChanges = value;
                this.OnPropertyChanged("DisplayWhenResolutionChanges");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether AutoDisplayIsChecked checked.
        /// </summary>
        public bool AutoDisplayIsChecked
        {
            get
            {
                return this.autoDisplayIsChecked;
            }

            set
            {
                this.autoDisplayIsChecked = value;
                this.OnPropertyChanged("AutoDisplayIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the auto receive.
        /// </summary>
        /// <value>
        /// The auto receive.
        /// </value>
        public string AutoReceive
        {
            get
            {
                return this.autoreceive;
            }

            set
            {
                this.autoreceive = value;
                this.OnPropertyChanged("AutoReceive");
            }
        }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public ICommand CancelCommand
        {
            get
            {
                return this.cancelCommand ?? (this.cancelCommand = new RelayCommand(a => this.Cancel()));
            }
        }

        /// <summary>
        ///  Gets or sets the client connection list.
        /// </summary>
        public ObservableCollection<string> ClientConnectionList
        {
            get
            {
                return this.clientConnectionList;
            }

            set
            {
                this.clientConnectionList = value;
                this.OnPropertyChanged("ClientConnectionList");
            }
        }

        /// <summary>
        ///  Gets or sets the Client selected connection.
        /// </summary>
        public string ClientSelectedConnection
        {
            get
            {
                return this.clientSelectedConnection;
            }

            set
            {
                this.clientSelectedConnection = value;
                this.OnPropertyChanged("ClientSelectedConnection");
            }
        }

        /// <summary>
        /// Gets the ColorSchemes
        /// </summary>
        /// <value>
        /// The ColorSchemes
        /// </value>
        public ObservableCollection<string> ColorSchemeList
        {
            get
            {
                return this.colorSchemeList;
            }

            internal set
            {
                this.colorSchemeList = value;
                this.OnPropertyChanged("ColorSchemeList");
            }
        }

        /// <summary>
        /// Gets or sets the ColorSchemeSelected
        /// </summary>
        /// <value>
        /// The ColorSchemeSelected
        /// </value>
        public string ColorSchemeSelected
        {
            get
            {
                return this.colorSchemeSelected;
            }

            set
            {
                this.colorSchemeSelected = value;
                this.OnPropertyChanged("ColorSchemeSelected");
            }
        }

        /// <summary>
        ///  Gets or sets the Delete btn is enabled.
        /// </summary>
        public bool DeleteBtnIsEnabled
        {
            get
            {
                return this.deleteBtnIsEnabled;
            }

            set
            {
                this.deleteBtnIsEnabled = value;
                this.OnPropertyChanged("DeleteBtnIsEnabled");
            }
        }

        /// <summary>
        /// The DeleteCommand
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                return this.deleteCommand ?? (this.deleteCommand = new RelayCommand(a => this.DeleteSelectedWindow()));
            }
        }

        /// <summary>
        /// Gets or sets indicating whether DisplayLines checked.
        /// </summary>
        [Obsolete("The property DisplayLinesIsChecked is obsolete.")]
        public bool DisplayLinesIsChecked
        {
            get
            {
                return this.displayLinesIsChecked;
            }

            set
            {
                this.displayLinesIsChecked = value;
                this.OnPropertyChanged("DisplayLinesIsChecked");
            }
        }

        /// <summary>
        /// Gets the display name
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // Returns the full type name, namespace included.
                return this.GetType().ToString();
            }
        }

        /// <summary>
        /// Gets or sets indicating whether EmbedInGd checked.
        /// </summary>
        public bool EmbedInGdIsChecked
        {
            get
            {
                return this.embedInGdIsChecked;
            }

            set
            {
                this.embedInGdIsChecked = value;
                this.OnPropertyChanged("EmbedInGdIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets indicating whether Embed is enabled.
        /// </summary>
        public bool EmbedIsEnabled
        {
            get
            {
                return this.embedisenabled;
            }

            set
            {
                // Driven by the HideElsavan setter: false while HideElsavan is on, true when it is
                // off.
                this.embedisenabled = value;
                this.OnPropertyChanged("EmbedIsEnabled");
            }
        }

        /// <summary>
        /// Gets the FontSizes
        /// </summary>
        /// <value>
        /// The FontSizes
        /// </value>
        public ObservableCollection<int> FontSizeList
        {
            get
            {
                return this.fontSizeList;
            }

            internal set
            {
                this.fontSizeList = value;
                this.OnPropertyChanged("FontSizeList");
            }
        }

        /// <summary>
        /// Gets or sets the FontTypeList
        /// </summary>
        /// <value>
        /// The FontTypeList
        /// </value>
        public ObservableCollection<FontFamily> FontTypeList
        {
            get
            {
                return this.fontTypeList;
            }

            set
            {
                this.fontTypeList = value;
                this.OnPropertyChanged("FontTypeList");
            }
        }

        /// <summary>
        /// Gets the font weight list.
        /// </summary>
        /// <value>
        /// The font weight list.
        /// </value>
        public ObservableCollection<FontWeight> FontWeightList
        {
            get
            {
                return this.fontWeightList;
            }

            internal set
            {
                this.fontWeightList = value;
                this.OnPropertyChanged("FontWeightList");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether HideElsavan is checked.
        /// </summary>
        public bool HideElsavan
        {
            get
            {
                return this.hideelsavan;
            }

            set
            {
                this.hideelsavan = value;
                this.OnPropertyChanged("HideElsavan");

                // Turning the option on disables the embed option and shows a notice only when the
                // shared flag is true. LoadData seeds the flag with the negation of the saved
                // HideDesktop, and turning the option off sets it to true. Saved on and loaded on
                // gives no notice, but switching it off and then on again shows one. Saved off
                // means the flag starts true, so the first switch on shows the notice.
                if (this.hideelsavan)
                {
                    this.EmbedIsEnabled = false;

                    // If current show the message.
                    if ((bool)CoreHelper.Instance.GetObjectFromGeneralStorage("HideDesktopPropertieChanged"))
                    {
                        MessageBoxResult result = UIHelper.Instance.ShowMessageBox(
                            Resources.MESSAGE_HIDE_ELSAVAN,
                            Resources.MESSAGE_HIDE_TITLE,
                            MessageBoxButton.OK,
                            MessageBoxImage.Asterisk,
                            MessageBoxResult.None,
                            null);
                    }
                }
                else
                {
                    // Turning the option off re-enables the embed option, and the flag stored
                    // below makes any later switch back on show the notice.
                    this.EmbedIsEnabled = true;

                    // Store if the configuration has been changed.
                    bool result = CoreHelper.Instance.StoreValueInGeneralStorage("HideDesktopPropertieChanged", true);
                }
            }
        }

        /// <summary>
        ///  Gets or sets the LanguageSelected
        /// </summary>
        /// <value>
        /// The LanguageSelected
        /// </value>
        public CultureInfo LanguageSelected
        {
            get
            {
                return this.languageSelected;
            }

            set
            {
                this.languageSelected = value;
                this.OnPropertyChanged("LanguageSelected");
            }
        }

        /// <summary>
        /// Gets the Languages
        /// </summary>
        /// <value>
        /// The Languages
        /// </value>
        public ObservableCollection<CultureInfo> LanguagesList
        {
            get
            {
                return this.languagesList;
            }

            internal set
            {
                this.languagesList = value;
                this.OnPropertyChanged("LanguagesList");
            }
        }

        /// <summary>
        /// Gets or sets indicating whether RefreshPnr checked.
        /// </summary>
        public bool RefreshPnrIsChecked
        {
            get
            {
                return this.refreshPnrIsChecked;
            }

            set
            {
                this.refreshPnrIsChecked = value;
                this.OnPropertyChanged("RefreshPnrIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a setting indicating whether the same theme will apply in the pnr.
        /// </summary>
        public bool SameThemeInPnrChecked
        {
            get
            {
                return this.sameThemeInPnrChecked;
            }

            set
            {
                this.sameThemeInPnrChecked = value;
                this.OnPropertyChanged("SameThemeInPnrChecked");
            }
        }

        /// <summary>
        /// Gets the Save command
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return this.saveCommand ?? (this.saveCommand = new RelayCommand(a => this.SaveSettings(a)));
            }
        }

        /// <summary>
        ///  Gets or sets the TemplateSelected.
        /// </summary>
        public SkinsModel TemplateSelected
        {
            get
            {
                return this.templateSelected;
            }

            set
            {
                this.templateSelected = value;
                this.OnPropertyChanged("TemplateSelected");
            }
        }

        /// <summary>
        /// Gets the templates list.
        /// </summary>
        /// <value>
        /// The templates list.
        /// </value>
        public ObservableCollection<SkinsModel> TemplatesList
        {
            get
            {
                return this.templatesList;
            }

            internal set
            {
                this.templatesList = value;
                this.OnPropertyChanged("TemplatesList");
            }
        }

        /// <summary>
        ///  Gets the ValidationErrorBridge.
        /// </summary>
        public ReturnValidationResultParameters ValidationErrorBridge
        {
            get
            {
                return this.validationErrorBridge;
            }

            set
            {
                this.validationErrorBridge = value;
                this.OnPropertyChanged("ValidationErrorBridge");
            }
        }

        /// <summary>
        /// Gets or sets whether the validation validation errors are enabled.
        /// </summary>
        public bool ValidationIsEnabled
        {
            get
            {
                return this.validationIsEnabled;
            }

            set
            {
                this.validationIsEnabled = value;
                this.OnPropertyChanged("ValidationIsEnabled");
            }
        }

        /// <summary>
        ///  Gets or sets the WindowSelected.
        /// </summary>
        public WindowModel WindowSelected
        {
            get
            {
                return this.windowSelected;
            }

            set
            {
                this.windowSelected = value;
                this.OnPropertyChanged("WindowSelected");
            }
        }

        /// <summary>
        /// Gets or sets the index of the window selected.
        /// </summary>
        /// <value>
        /// The index of the window selected.
        /// </value>
        public int WindowSelectedIndex
        {
            get
            {
                return this.windowSelectedIndex;
            }

            set
            {
                // A negative value, such as the one a selector reports when nothing is selected,
                // is ignored. The change notification still fires, so bound controls read back the
                // index that was kept.
                if (value >= 0)
                {
                    this.windowSelectedIndex = value;
                    // RefreshWindowSelected indexes WindowsCollection with this value, so the
                    // value must lie within the collection's range.
                    this.RefreshWindowSelected();

                    // Delete is switched on only while more than one window is listed. This setter
                    // never switches it off; DeleteSelectedWindow does that when one window
                    // remains.
                    if (this.WindowsCollection.Count > 1)
                    {
                        this.DeleteBtnIsEnabled = true;
                    }
                }

                this.OnPropertyChanged("WindowSelectedIndex");
            }
        }

        /// <summary>
        /// Gets or sets the Windows Collection
        /// </summary>
        public ObservableCollection<WindowModel> WindowsCollection
        {
            get
            {
                return this.windowsCollection;
            }

            set
            {
                this.windowsCollection = value;
                this.OnPropertyChanged("WindowsCollection");
            }
        }

        private bool displayLoginWindow;
        public bool DisplayLoginWindow
        {
            get { return displayLoginWindow; }
            set
            {
                displayLoginWindow = value;
                // Switching the login window off also clears AutoDisplayIsChecked.
                // DefaultCheckBoxs sets DisplayLoginWindow after AutoDisplayIsChecked, so a saved
                // false value here also clears the loaded auto-display choice.
                if (!displayLoginWindow)
                {
                    AutoDisplayIsChecked = false;
                }

                this.OnPropertyChanged("DisplayLoginWindow");
            }
        }

       private ObservableCollection<int> listNumberResults;
        public ObservableCollection<int> ListNumberResults
        {
            // Each read builds a new collection holding the choices 4, 8, 16 and 32 for the
            // result-count pickers.
            get { return new ObservableCollection<int>() { 4, 8, 16, 32 }; }
        }

        private ObservableCollection<int> listNumberResultsFareDisplay;
        public ObservableCollection<int> ListNumberResultsFareDisplay
        {
            // Each read builds a new list for fare display, with two more choices, 64 and 128.
            get { return new ObservableRangeCollection<int>() { 4, 8, 16, 32, 64, 128 }; }
        }


        private int returnResultAirAvailability;
        /// <summary>
        /// The result counts are loaded from Settings.Default by SetResultNumber and written back
        /// by SaveGenericSettings on every save, including saves that need no restart.
        /// </summary>
        public int ReturnResultAirAvailability
        {
            get { return returnResultAirAvailability; }
            set
            {
                returnResultAirAvailability = value;
                this.OnPropertyChanged("ReturnResultAirAvailability");
            }
        }

        private int returnResultFlightShopping;
        public int ReturnResultFlightShopping
        {
            get { return returnResultFlightShopping; }
            set
            {
                returnResultFlightShopping = value;
                this.OnPropertyChanged("ReturnResultFlightShopping");
            }
        }

        private int returnResultFareDisplay;
        public int ReturnResultFareDisplay
        {
            get { return returnResultFareDisplay; }
            set
            {
                returnResultFareDisplay = value;
                this.OnPropertyChanged("ReturnResultFareDisplay");
            }
        }

        private int returnResultHotelAvailability;
        public int ReturnResultHotelAvailability
        {
            get { return returnResultHotelAvailability; }
            set
            {
                returnResultHotelAvailability = value;
                this.OnPropertyChanged("ReturnResultHotelAvailability");
            }
        }

        private int returnResultCarAvailability;
        public int ReturnResultCarAvailability
        {
            get { return returnResultCarAvailability; }
            set
            {
                returnResultCarAvailability = value;
                this.OnPropertyChanged("ReturnResultCarAvailability");
            }
        }
        #endregion Public Properties

        #region Internal Properties (1)

        /// <summary>
        /// Gets the original color settings.  This is used for editing only the selected colors instead of all.
        /// </summary>
        internal object OriginalColorSettings
        {
            get
            {
                // Returns the color-scheme name exactly as stored, still carrying the .TEC suffix
                // that ColorSchemeSelected strips.
                return Settings.Default.DefaultTEColors;
            }
        }
        #endregion Internal Properties

        #region Public Methods (1)

        /// <summary>
        /// Loads the data
        /// </summary>
        public void LoadData()
        {
            // Must run before DefaultCheckBoxs sets HideElsavan, since that setter reads this
            // flag.
            CoreHelper.Instance.StoreValueInGeneralStorage("HideDesktopPropertieChanged", !Settings.Default.HideDesktop);

            // The collection must exist before LoadCurrentWindows adds models to it and before the
            // WindowSelectedIndex assignment below reads it.
            this.WindowsCollection = new ObservableCollection<WindowModel>();

            using (BackgroundWorker bgWorker = new BackgroundWorker())
            {
                // The font lists are built on a worker thread. RunWorkerAsync returns at once, so
                // these three lists can still be null when LoadData finishes; they arrive later
                // through their change notifications.
                bgWorker.DoWork += (a, b) =>
                {
                    this.FontTypeList = new ObservableCollection<FontFamily>(UIHelper.Instance.GetWpfFonts());
                    this.FontSizeList = new ObservableCollection<int>(this.LoadFontSizes());
                    this.FontWeightList = new ObservableCollection<FontWeight>(LoadFontWeights());
                };

                bgWorker.RunWorkerAsync();
            }

            this.LoadColorSchemes();
            this.LoadLanguages();
            this.DefaultCheckBoxs();
            this.SetControlsVisibility();
            // Must run before WindowSelectedIndex is set to 0, because that setter indexes the
            // collection and needs at least one open terminal window.
            this.LoadCurrentWindows();
            this.LoadTemplates();
            // Reads the connection types of the current TE control; AddWindow later gives a new
            // window the first of these.
            this.LoadConnections();
            this.WindowSelectedIndex = 0;
            AutoReceive = Settings.Default.AutoReceive;

            // Starts with an empty validation result before any save attempt.
            this.ClearValidationErrorBridge();

            this.SetResultNumber();
        }

        #endregion Public Methods

        #region Private Methods (21)

        /// <summary>
        /// Loads the weight of the font.
        /// </summary>
        /// <returns></returns>
        private static List<FontWeight> LoadFontWeights()
        {
            // A fixed set of ten weights for the font-weight picker; AddWindow gives new windows
            // Normal.
            return new List<FontWeight>()
            {
                FontWeights.Black,
                FontWeights.Bold,
                FontWeights.ExtraBlack,
                FontWeights.ExtraBold,
                FontWeights.ExtraLight,
                FontWeights.Light,
                FontWeights.Medium,
                FontWeights.Normal,
                FontWeights.SemiBold,
                FontWeights.Thin
            };
        }

        /// <summary>
        /// Adds new window in windows colections
        /// </summary>
        private void AddWindow()
        {
            WindowModel windowModel = new WindowModel();
            string newWindowTitle = Resources.NEW_WINDOW_TITLE;
            // An empty list gets the bare title. Otherwise the title plus the resource suffix and
            // a number is tried, starting at the current count and counting up until no window has
            // that name. With two windows listed, number 2 is tried first, then 3 if 2 is taken.
            if (this.WindowsCollection.Count == 0)
            {
                windowModel.WindowName = newWindowTitle;
            }
            else
            {
                int index = this.WindowsCollection.Count;
                bool createName = false;
                while (!createName)
                {
                    string name = newWindowTitle + Resources.APPSETTINGS_ADDWINDOW_WINDOWNAME_NEW + index;
                    if (this.WindowsCollection.All(a => a.WindowName != name))
                    {
                        windowModel.WindowName = name;
                        createName = true;
                    }

                    index++;
                }
            }

            // First throws on an empty connection list, so LoadConnections must have found at
            // least one connection type.
            windowModel.Connection = this.ClientConnectionList.First();
            windowModel.ImageWindowSource = Constants.DefaultImageWindow;
            windowModel.FontType = new FontFamily(Constants.DefaultTEFontType);
            // The default size 12 lies within the 11 to 36 range that LoadFontSizes offers.
            windowModel.FontSize = 12;
            windowModel.FontWeight = FontWeights.Normal;
            // The ID is the default prefix plus a new GUID with its dashes turned into
            // underscores. Each added window gets its own ID, which
            // CreateWindowsWithCurrentSettings uses to tell new windows from existing ones.
            windowModel.WindowID = Constants.DefaultSmartpointWindowID + Guid.NewGuid().ToString().Replace("-", "_");

            this.WindowsCollection.Add(windowModel);
            // The new model is last, so selecting its index makes it current and, once two or more
            // windows exist, enables Delete.
            this.WindowSelectedIndex = this.WindowsCollection.IndexOf(this.WindowsCollection.Last());
        }

        /// <summary>
        /// Closes the window, discarding the window configuration.
        /// </summary>
        private void Cancel()
        {
            // The edited list is replaced by a single fresh default window, then the routed Close
            // command is raised with no parameter and no explicit target. No setting is written.
            this.DefaultControls();
            ApplicationCommands.Close.Execute(null, null);
        }

        /// <summary>
        /// Clears the validation error bridge.
        /// </summary>
        private void ClearValidationErrorBridge()
        {
            // Replaces the bridge with a fresh result built from true and an empty message, which
            // drops earlier validation output.
            this.ValidationErrorBridge = new ReturnValidationResultParameters(true, string.Empty);
        }

        /// <summary>
        /// Creates the windows with current settings.
        /// </summary>
        private void CreateWindowsWithCurrentSettings()
        {
            // First pass: each live terminal window whose SmartWindowID matches no WindowID in the
            // list, as after a delete in this dialog, is closed.
            List<ISmartTerminalWindow> currentWindows = UIHelper.Instance.SmartTerminalWindows.ToList();

            for (int i = 0; i < currentWindows.Count; i++)
            {
                var windowsExist = this.WindowsCollection.Any(currentWindowModel => currentWindows[i].SmartWindowID == currentWindowModel.WindowID);
                if (!windowsExist)
                {
                    ISmartpointWindow currentWindow = currentWindows[i];
                    currentWindows[i] = null;
                    currentWindow.Close();
                }
            }

            // The window list is read again after the closes, and each model is then matched to a
            // live window by its ID.
            var currentTeWindows = UIHelper.Instance.SmartTerminalWindows;
            List<ISmartTerminalWindow> windowsToShow = new List<ISmartTerminalWindow>();
            int windowIndex = 0;
            foreach (WindowModel currentWindowModel in this.WindowsCollection)
            {
                var windowExist =
                currentTeWindows.Any(smartpointWindow => smartpointWindow.SmartWindowID == currentWindowModel.WindowID);
                // The model stores only the connection description. It is turned back into a
                // connection object here, for edited windows and new windows alike.
                var newConnection =
                    CoreHelper.Instance.TerminalCommunication.GetAvailableConnectionByConnectionDescription(
                    currentWindowModel.Connection);

                // The first model, and any model whose window still exists, is looked up by ID,
                // and its window is edited in place with the new connection and settings.
                if (windowIndex == 0 || windowExist)
                {
                    var window = new Collection<ISmartTerminalWindow>(
                        (from c in UIHelper.Instance.SmartTerminalWindows
                         where c.SmartWindowID == currentWindowModel.WindowID
                         select c).ToList());

                    if (window.Any())
                    {
                        var editingWindow = window.First();
                        editingWindow.SmartpointUserControl.CurrentConnectionType = newConnection;

                        UIHelper.Instance.EditTerminalWindow(editingWindow, currentWindowModel);

                        // The TE control that was current before the edit decides below whether
                        // the top or the bottom TE control is fetched again with true.
                        TEControl tTC = UIHelper.Instance.CurrentTEControl;

                        IEnumerable<TEControl> teControls = editingWindow.SmartpointUserControl.TEControls;
                        if (teControls != null)
                        {
                            // Every TE control of the edited window is reformatted, and its layout
                            // is updated after the edit.
                            foreach (TEControl currentControl in teControls)
                            {
                                currentControl.FormatTEControl();
                                currentControl.TerminalRTB.UpdateLayout();
                                currentControl.UpdateLayout();
                            }
                        }

                        if (tTC == UIHelper.Instance.GetTopTEControl(false))
                        {
                            TEControl x = UIHelper.Instance.GetTopTEControl(true);
                        }
                        else
                        {
                            TEControl x = UIHelper.Instance.GetBottomTEControl(true);
                        }

                        UIHelper.Instance.SetFocusToCurrentTEControl();
                        editingWindow.Refresh();
                    }
                }

                // A model with no live window, such as one added in this dialog, gets a new
                // terminal window that is shown at once and queued for the last pass.
                if (!windowExist)
                {
                    ISmartTerminalWindow smartTerminalWindow = UIHelper.Instance.CreateNewSmartTerminalWindow(currentWindowModel, false, newConnection);
                    smartTerminalWindow.Show();
                    windowsToShow.Add(smartTerminalWindow);
                }

                windowIndex++;
            }

            // Last pass: for each new window, its first TE control, if there is one, refreshes the
            // current booking file and updates the PCC display for its connection.
            foreach (var smartTerminalWindow in windowsToShow)
            {
                var tControl = smartTerminalWindow.SmartpointUserControl.TEControls.FirstOrDefault();

                if (tControl != null)
                {
                    BookingFile bookingFile = PnrHelper.Instance.RefreshCurrentBookingFile(false, tControl);
                    CoreHelper.Instance.UpdateDisplayCurrentPCC(tControl.Connection, tControl.Connection.HostUserSettings);
                }
            }
        }

        /// <summary>
        /// Defaults the check boxs.
        /// </summary>
        private void DefaultCheckBoxs()
        {
            // Copies the saved values into the checkboxes through their setters, so the
            // HideElsavan and DisplayLoginWindow side effects also run during loading.
            this.EmbedInGdIsChecked = Settings.Default.EmbedInDesktop;
            this.RefreshPnrIsChecked = Settings.Default.ViewpointRefresh;
            this.AutoDisplayIsChecked = Settings.Default.AutoDisplayEmulationWindow;
            this.DisplayWhenResolutionChanges = Settings.Default.DisplayWhenResolutionChanges;
            this.SameThemeInPnrChecked = Settings.Default.SameThemeInPnrChecked;
            this.HideElsavan = Settings.Default.HideDesktop;
            this.DisplayLoginWindow = Settings.Default.DisplayLoginWindow;
        }

        /// <summary>
        /// Defaults the controls
        /// </summary>
        private void DefaultControls()
        {
            // Leaves exactly one window: the list is cleared and AddWindow adds a default window,
            // which takes the bare new-window title because the list is empty.
            this.WindowsCollection.Clear();
            this.AddWindow();
        }

        /// <summary>
        /// Deletes the selected window
        /// </summary>
        private void DeleteSelectedWindow()
        {
            if (this.WindowsCollection != null && this.WindowsCollection.Count > 0)
            {
                // The model at the selected index is removed and the last remaining one becomes
                // selected. With three windows and the second one selected, the second is removed
                // and index 1, now the last, is selected.
                WindowModel selectedWindow = this.windowsCollection[this.WindowSelectedIndex];
                this.WindowsCollection.RemoveAt(this.WindowSelectedIndex);

                this.WindowSelectedIndex = this.WindowsCollection.IndexOf(this.WindowsCollection.Last());
            }

            // Delete is switched off when a single window remains; WindowSelectedIndex switches it
            // back on when more than one window exists.
            if (this.WindowsCollection != null && this.WindowsCollection.Count == 1)
            {
                this.DeleteBtnIsEnabled = false;
            }
        }

        /// <summary>
        /// Gets the skin description.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>The skin description from the loaded assembly </returns>
        private string GetSkinDescription(string filename)
        {
            Tracing.LogInformation("Attempting to check for Skin due to file existing: " + filename + " . If Skin does not load,  try to redownload.");
            try
            {
                // Each candidate file is loaded into the application as an assembly. Any failure
                // while loading, reading types or running constructors lands in the catch and
                // yields an empty string.
                Assembly assembly = Assembly.LoadFrom(filename);
                if (assembly == null)
                {
                    Tracing.LogWarning("Assembly is null. This means that Skin could not load!");
                    return string.Empty;
                }

                // Public classes derived from Skin that have a parameterless constructor are
                // instantiated, and those with a non-empty Name are kept. The query is lazy, so
                // the instances are created in the foreach below, still inside the try.
                var localTypes = 
                        from type in assembly.GetTypes()
                        where type.IsClass && !type.IsNotPublic
                        where type.IsSubclassOf(typeof(Skin))
                        select new { type, constructor = type.GetConstructor(new Type[] { }) }
                            into a
                            where a.constructor != null
                            select (Skin)Activator.CreateInstance(a.type)
                            into skin
                            where skin.Name != string.Empty
                            select skin;

                // Only the Name of the first qualifying skin is returned, and later types are not
                // instantiated.
                foreach (Skin skin in localTypes)
                {
                    Tracing.LogInformation("New Skin description is: ");
                    return skin.Name;
                }
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "An error has occurred while getting information for skin. Try to redownload skin.");
                return string.Empty;
            }

            // An empty return tells LoadTemplates to skip this file.
            Tracing.LogWarning("Skin name is not set or is not valid! Skin name will be empty.");
            return string.Empty;
        }

        /// <summary>
        /// Loads the color schemes.
        /// </summary>
        private void LoadColorSchemes()
        {
            // Theme names are shown without the .TEC suffix, so Dark.TEC becomes Dark.
            // SaveResetSettings appends the suffix again when storing, and BuildRestartMessage
            // compares in the stripped form.
            IEnumerable<string> temp = from i in UIHelper.Instance.GetTEThemes() select i.Name.Replace(".TEC", string.Empty);
            this.ColorSchemeList = new ObservableCollection<string>(temp);
            this.ColorSchemeSelected = Settings.Default.DefaultTEColors.Replace(".TEC", string.Empty);
        }

        /// <summary>
        /// Loads the connections.
        /// </summary>
        private void LoadConnections()
        {
            // The description strings link a WindowModel to its connection:
            // CreateWindowsWithCurrentSettings looks the connection up again by description.
            this.ClientConnectionList =
                new ObservableCollection<string>(
                    UIHelper.Instance.CurrentTEControl.SmartpointUserControl.AvailableConnectionTypes
                        .Select(p => p.Description)
                        .ToList());
        }

        /// <summary>
        /// Loads the current windows.
        /// </summary>
        private void LoadCurrentWindows()
        {
            List<ISmartTerminalWindow> temp = UIHelper.Instance.SmartTerminalWindows.ToList<ISmartTerminalWindow>();

            // Each open terminal window becomes a model carrying its title, connection
            // description, font settings and SmartWindowID. All models start with the default
            // image until RefreshWindowSelected marks the selected one.
            var listModels =
            from currentWindow in temp
                select new WindowModel
                {
                    WindowName = currentWindow.Title,
                    Connection = currentWindow.SmartpointUserControl.TEConfiguration.ConnectionType.Description,
                    FontSize = (int)currentWindow.SmartpointUserControl.TEConfiguration.Size,
                    FontType = currentWindow.SmartpointUserControl.TEConfiguration.Font,
                    FontWeight = currentWindow.SmartpointUserControl.TEConfiguration.FontWeight,
                    WindowID = currentWindow.SmartWindowID,
                    ImageWindowSource = Constants.DefaultImageWindow
                };

            foreach (WindowModel a in listModels)
            {
                this.WindowsCollection.Add(a);
            }
        }

        /// <summary>
        /// Loads the font sizes.
        /// </summary>
        /// <returns>Loading the font sizes.</returns>
        private IEnumerable<int> LoadFontSizes()
        {
            ObservableCollection<int> tempResult = new ObservableCollection<int>();
            // Yields the 26 sizes from 11 to 36; the bound 37 is excluded.
            for (int i = 11; i < 37; i++)
            {
                tempResult.Add(i);
            }

            return tempResult;
        }

        /// <summary>
        /// Loads the languages.
        /// </summary>
        private void LoadLanguages()
        {
            CultureInfo cultureInfo = null;

            this.LanguagesList = LanguageHelper.Instance.SupportedLanguagesList;

            // If the saved culture is not in the supported list, LanguageSelected stays null and
            // SaveResetSettings keeps the stored language. For example, a bare two-letter culture
            // does not equal a region culture when only region cultures are listed.
            cultureInfo = this.GetCultureInfo();

            // Selected language.
            if (this.LanguagesList.Contains(cultureInfo))
            {
                this.LanguageSelected = cultureInfo;
            }
        }

        /// <summary>
        /// gets the culture info.
        /// </summary>
        /// <returns>culture info.</returns>
        private CultureInfo GetCultureInfo()
        {
            CultureInfo cultureInfo = null;

            // With no saved language, the two-letter code of the installed UI culture, such as en,
            // is written into Settings.Default.Language; it is persisted only when a later Save
            // runs.
            if (string.IsNullOrEmpty(Settings.Default.Language))
            {
                Settings.Default.Language = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
            }

            cultureInfo = new CultureInfo(Settings.Default.Language);

            return cultureInfo;
        }

        /// <summary>
        /// Gets the Templates
        /// </summary>
        private void LoadTemplates()
        {
            this.TemplatesList = new ObservableCollection<SkinsModel>();
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // Only the top level of the application's base directory is searched, with
            // Constants.Filter.
            string[] files = Directory.GetFiles(dir, Constants.Filter, SearchOption.TopDirectoryOnly);

            // Each path is cut to the file name after the last backslash, then combined with the
            // directory again for loading. Only files with a non-empty GetSkinDescription become
            // SkinsModel entries, keyed by file name.
            var localTypes =
                from file in from strFile in files select strFile.Substring(strFile.LastIndexOf('\\') + 1)
                select new { filename = file, description = this.GetSkinDescription(Path.Combine(dir, file)) }
                into a
                where a.description != string.Empty
                select new SkinsModel { Description = a.description, Skin = a.filename };

            foreach (SkinsModel skinsModel in localTypes)
            {
                this.TemplatesList.Add(skinsModel);
                // A file name equal to the saved Skin setting becomes the selection. With no
                // match, TemplateSelected stays null and SaveResetSettings keeps the stored skin.
                if (skinsModel.Skin == Settings.Default.Skin)
                {
                    this.TemplateSelected = skinsModel;
                }
            }
        }

        /// <summary>
        /// Refreshes the window selected.
        /// </summary>
        private void RefreshWindowSelected()
        {
            WindowModel windowModel = this.WindowsCollection[this.WindowSelectedIndex];
            this.WindowSelected = windowModel;
            // The selected model gets the current-window image and is written back into its own
            // slot. That makes the ObservableCollection raise a replace notification, so bound
            // lists redraw the item.
            this.WindowSelected.ImageWindowSource = Constants.CurrentImageWindow;
            this.WindowsCollection[this.WindowSelectedIndex] = this.WindowSelected;

            // Every other model is reset to the default image, so only the selected model carries
            // the current image.
            foreach (WindowModel currentModel in this.WindowsCollection.Where(currentModel => currentModel != this.WindowSelected))
            {
                currentModel.ImageWindowSource = Constants.DefaultImageWindow;
            }
        }

        /// <summary>
        /// The command parameter is expected to be the settings StackPanel; any other object does
        /// nothing. Each binding in its BindingGroup pushes its target value to the source, and
        /// CommitEdit runs the group's validation. The local isvalid holds the result of
        /// Validation.GetHasError, so saving goes ahead only when no error is reported.
        /// </summary>
        private void SaveSettings(object FormGrid)
        {
            StackPanel sp = FormGrid as StackPanel;
            if (sp != null)
            {
                this.ClearValidationErrorBridge();

                foreach (BindingExpressionBase bindingExpressionBase in sp.BindingGroup.BindingExpressions)
                {
                    bindingExpressionBase.UpdateSource();
                }

                bool succes = sp.BindingGroup.CommitEdit();

                bool isvalid = Validation.GetHasError(sp);

                if (!isvalid)
                {
                    this.SaveApplicationSettings();
                }
            }
        }

        private void SaveApplicationSettings()
        {
            bool shouldSave = true;
            bool shouldRestart = false;

            // True only when HideElsavan is being switched off, for example saved as hidden and
            // now unchecked. It is computed before SaveResetSettings overwrites HideDesktop.
            bool isHideDesktopPropertieChanged = this.HideElsavan != Settings.Default.HideDesktop && !this.HideElsavan;

            // The message must be built before any setting is written, because it compares against
            // the stored values; an empty message means no restart is needed.
            string strRestartMessage = this.BuildRestartMessage();

            if (!string.IsNullOrEmpty(strRestartMessage))
            {
                // Answering No leaves both flags false, so nothing is saved and no Close command
                // is raised.
                shouldRestart = shouldSave = this.ShowMessageAndGetRestartResponse(strRestartMessage);
            }

            if (shouldSave)
            {
                // Generic settings are saved on both paths, and then the routed Close command is
                // raised before windows are rebuilt or the application restarts.
                this.SaveGenericSettings();
                ApplicationCommands.Close.Execute(null, null);

                if (shouldRestart)
                {
                    // Restart path: the restart-only settings and the listed window layout are
                    // stored, then the application is shut down and started again.
                    this.SaveResetSettings();
                    this.SaveWindowsLocationBeforeToReset();
                    this.ResetSmartPoint(isHideDesktopPropertieChanged);
                }
                else
                {
                    // No-restart path: live terminal windows are closed, edited or created to
                    // match the list, their locations are saved, and the settings-saved event is
                    // raised.
                    this.SaveWindowsLocation();

                    CoreHelper.Instance.RaiseOnApplicationSettingsSaved();
                }
            }
        }

        private void ResetSmartPoint(bool hideDesktopStatusChanged)
        {
            // Order matters here. The lock file is deleted and the IsReset application property is
            // set to false before shutdown, the settings-saved event is raised after shutdown, and
            // only then is the restart requested with the hide-desktop flag.
            UIHelper.Instance.DeleteFileLock();
            Application.Current.Properties["IsReset"] = false;
            CoreHelper.Instance.Shutdown();

            // Raise the event after save.
            CoreHelper.Instance.RaiseOnApplicationSettingsSaved();

            CoreHelper.Instance.RestartSmartpoint(hideDesktopStatusChanged);
        }

        private void SaveWindowsLocationBeforeToReset()
        {
            // Before a restart, the layout is saved from the dialog's models, because the live
            // windows are not rebuilt on this path.
            UIHelper.Instance.DeleteISmartTerminalWindowForSaveSetting();
            UIHelper.Instance.SaveWindowLocations(string.Empty, this.WindowsCollection);
        }

        private void SaveWindowsLocation()
        {
            // Windows must match the list first, because the save call below is given no models.
            this.CreateWindowsWithCurrentSettings();
            UIHelper.Instance.SaveWindowLocations(string.Empty);
        }

        private bool ShowMessageAndGetRestartResponse(string msg)
        {
            bool shouldSave = false;
            // The caption places the list of changed settings between two resource texts, and the
            // method returns true only when the user answers Yes.
            string caption =
                string.Format(
                    "{0}.  {1}. \n\n {2} \n {3}",
                    Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_A,
                    Environment.NewLine,
                    msg,
                    Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_B);
            return UIHelper.Instance.ShowMessageBox(caption, MessageBoxButton.YesNo, MessageBoxImage.Question).Equals(MessageBoxResult.Yes);
        }

        private void SaveGenericSettings()
        {
            // These settings are stored on every save, with or without a restart, and Save
            // persists them at once.
            Settings.Default.ViewpointRefresh = this.RefreshPnrIsChecked;
            Settings.Default.AutoDisplayEmulationWindow = this.AutoDisplayIsChecked;
            Settings.Default.DisplayWhenResolutionChanges = this.DisplayWhenResolutionChanges;
            Settings.Default.AutoReceive = AutoReceive;
            Settings.Default.ReturnResultAirAvailability = ReturnResultAirAvailability;
            Settings.Default.ReturnResultCarAvailability= ReturnResultCarAvailability;
            Settings.Default.ReturnResultFareDisplay= ReturnResultFareDisplay;
            Settings.Default.ReturnResultFlightShopping = ReturnResultFlightShopping;
            Settings.Default.ReturnResultHotelAvailability = ReturnResultHotelAvailability;
            Settings.Default.Save();
        }

        private void SaveResetSettings()
        {
            // These are the settings that BuildRestartMessage treats as needing a restart, and
            // they are stored only on the restart path. A null or empty selection leaves the
            // stored language, skin or color scheme unchanged.
            if (this.LanguageSelected != null)
            {
                // For a CultureInfo, ToString returns Name, so the comparison in
                // BuildRestartMessage matches the value stored here.
                Settings.Default.Language = this.LanguageSelected.Name;
            }

            if (this.TemplateSelected != null)
            {
                Settings.Default.Skin = this.TemplateSelected.Skin;
            }

            if (!string.IsNullOrEmpty(this.ColorSchemeSelected))
            {
                Settings.Default.DefaultTEColors = this.ColorSchemeSelected + ".TEC";
            }

            Settings.Default.EmbedInDesktop = this.EmbedInGdIsChecked;
            Settings.Default.SameThemeInPnrChecked = this.SameThemeInPnrChecked;
            Settings.Default.HideDesktop = this.HideElsavan;
            Settings.Default.DisplayLoginWindow = this.DisplayLoginWindow;
            Settings.Default.Save();
        }

        private string BuildRestartMessage()
        {
            // Each changed restart-only setting appends one line. A new language and a new skin
            // give two lines, and no change gives an empty string.
            string msg = string.Empty;
            if (this.LanguageSelected != null && this.LanguageSelected.ToString() != Settings.Default.Language)
            {
                msg = msg + Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_LAN + Environment.NewLine;
            }

            if (this.TemplateSelected != null && !this.TemplateSelected.Skin.Equals(Settings.Default.Skin))
            {
                // Different Skin.
                msg = msg + Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_THEME + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(this.ColorSchemeSelected) &&
                this.ColorSchemeSelected != Settings.Default.DefaultTEColors.Replace(".TEC", string.Empty))
            {
                msg = msg + Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_COLOR_SCHEME + Environment.NewLine;
            }

            if (this.EmbedInGdIsChecked != Settings.Default.EmbedInDesktop)
            {
                msg = msg + Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_EMBED + Environment.NewLine;
            }

            if (this.SameThemeInPnrChecked != Settings.Default.SameThemeInPnrChecked)
            {
                msg = msg + Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_SAMETHEME + Environment.NewLine;
            }

            if (this.DisplayLoginWindow != Settings.Default.DisplayLoginWindow)
            {
                msg = msg + "Display Login Window when terminal requests user logon" + Environment.NewLine;
            }

            if (this.HideElsavan != Settings.Default.HideDesktop)
            {
                msg = msg + Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_HIDE + Environment.NewLine;
            }

            return msg;
        }

        /// <summary>
        /// Sets the visibility for the Controls
        /// </summary>
        private void SetControlsVisibility()
        {
            // Delete starts disabled; WindowSelectedIndex enables it once more than one window is
            // listed.
            this.DeleteBtnIsEnabled = false;
            this.ValidationIsEnabled = true;
        }

        private void SetResultNumber()
        {
            // Copies the saved result counts into the pickers; SaveGenericSettings writes them
            // back.
            ReturnResultAirAvailability = Settings.Default.ReturnResultAirAvailability;
            ReturnResultFareDisplay = Settings.Default.ReturnResultFareDisplay;
            ReturnResultFlightShopping = Settings.Default.ReturnResultFlightShopping;
            ReturnResultHotelAvailability = Settings.Default.ReturnResultHotelAvailability;
            ReturnResultCarAvailability = Settings.Default.ReturnResultCarAvailability;
        }
        #endregion Private Methods
    }
}
#pragma warning restore 1591

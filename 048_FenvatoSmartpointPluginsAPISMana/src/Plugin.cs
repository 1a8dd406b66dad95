/*
 * Opens a passenger-information editor from the terminal. Once the host reports ready, the plugin
 * permits and intercepts the entry #APIS. It then loads the current booking file and shows a modal
 * window, which it reuses or creates by its window ID. If the view model finds several passports,
 * several well-formatted visas, or known-traveler and redress data, a chooser bound to this plugin
 * opens first, and its accept command leads on to ShowApisWindow; otherwise the main view opens
 * directly. The alert flag, booking file and window are shared by these steps during one launch.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.APISManager;
using Fenvato.Smartpoint.Plugins.APISManager.Settings;
using Fenvato.Smartpoint.Plugins.APISManager.ViewModels;
using Fenvato.Smartpoint.Plugins.APISManager.Views;
using Fenvato.TravelData;
using Resources=Fenvato.Smartpoint.Plugins.APISManager.Properties.Resources;
using NonLocalizableResources= Fenvato.Smartpoint.Plugins.APISManager.Properties.NonLocalizableResources;

namespace Fenvato.Smartpoint.Plugins.APISManager
{
    [SmartPointPluginAttribute(Developer = "Alex Sample, Jordan Example, Casey Placeholder",
                              Company = "Fenvato",
                              Description = "Allows to include APIS (Advanced Passenger Information System) into the PNR.",
                              Version = "1.0",
                              Build = "1")]
    public class Plugin : HostPlugin, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// True while the visa-format alert may still be shown in the current launch; cleared once
        /// it is shown and set back to true when LaunchApisManager ends.
        /// </summary>
        private bool showVisaFormatAlert = true;
        /// <summary>
        /// Anchored at both ends, so only the whole entry #APIS matches; #APIS1 or an entry with a
        /// leading space does not.
        /// </summary>
        private const string OpenApisManagerCommandPattern = "^\\#APIS$";
        private ApisMainViewModel apisViewModel;
        private RelayCommand acceptChoosenValues;
        /// <summary>
        /// Set by each launch and read again by ShowApisWindow, possibly after the chooser dialog.
        /// </summary>
        private BookingFile currentBookingFile;
        /// <summary>
        /// Kept between launches, but each launch looks it up again by window ID, so an open window
        /// is reused rather than duplicated.
        /// </summary>
        private ISmartpointWindow apisManagerSmartWindow;
        private RelayCommand closeCommand;

       #endregion

        #region Properties

        public ApisMainViewModel ApisViewModel
        {
            get { return apisViewModel; }
            set
            {
                apisViewModel = value;
                OnPropertyChanged("ApisViewModel");
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Only subscribes; the #APIS pattern and the pre-send handler are registered later, when
        /// the host signals it is ready.
        /// </summary>
        public override void Execute()
        {
            Tracing.LogInformation("*APISManager* Initialized.");
            CoreHelper.Instance.OnSmartpointReady += HostContainerSmartpointReady;
        }

        #region Commands

        public RelayCommand AcceptChoosenValues
        {
            get { return acceptChoosenValues ?? (acceptChoosenValues = new RelayCommand(ApplyChoosenMultipleRemarks)); }
            set { acceptChoosenValues = value; }
        }

        public ICommand CloseCommand
        {
            get
            {
                return closeCommand ?? (closeCommand = new RelayCommand(obj =>
                {
                    // The command parameter must read True or False in any case; bool.Parse throws
                    // on other text, and a null parameter fails at ToString.
                    Close(bool.Parse(obj.ToString()));
                }));
            }
        }

        #endregion
        #endregion

        #region Private Methods

        private void ApplyChoosenMultipleRemarks(object obj)
        {
            // && binds before ||, so multiple passports count only when one of them is selected,
            // while multiple visas or known-traveler and redress data suffice alone; otherwise
            // nothing happens and the chooser stays open.
            if (apisViewModel.IsMultiplePassports && (apisViewModel.IsPrimaryPassportSelected || apisViewModel.IsSecondaryPassportSelected) ||
                apisViewModel.IsMultipleVisas ||
                apisViewModel.IsKnownTravelerAndRedressInPnr)
            {
                ShowApisWindow();
            }
        }

        private void LaunchApisManager()
        {
            var settings = new ApisSettings();
            currentBookingFile =
                CommonLibrary.Helpers.Common.GetCurrentBookingFile((TravelData.Factory.CommunicationFactory) UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory);

            // An empty passenger list ends the launch with a warning before any window is looked
            // up or built.
            if (!currentBookingFile.Passengers.Any())
            {
                UIHelper.Instance.ShowMessageBox(
                    Resources.MESSAGE_EMPTY_PNR,
                    NonLocalizableResources.SMARTPOINT_CAPTION, MessageBoxButton.OK,
                    MessageBoxImage.Warning, MessageBoxResult.OK);
                return;
            }
            string key = NonLocalizableResources.SMARTWINDOW_ID;
            apisManagerSmartWindow = UIHelper.Instance.SmartpointWindows.FirstOrDefault(w => w.SmartWindowID.Equals(key));
            
            // Only a newly created window gets the size, title and resize settings; a found one
            // keeps its own.
            if (apisManagerSmartWindow == null)
            {
                apisManagerSmartWindow = UIHelper.Instance.CreateNewSmartpointWindow(NonLocalizableResources.SMARTWINDOW_ID);
                apisManagerWindowParam();
            }

            apisViewModel = new ApisMainViewModel();
            apisViewModel.CheckSimilarRemarks(currentBookingFile);
            // The visa check is the first operand, so it runs on every launch; if it alerts, it
            // clears IsMultipleVisas and returns false. Example: badly formatted visas, one
            // passport and no known-traveler data go straight to ShowApisWindow.
            if ((isVisasFormatRemarksCorrect() && apisViewModel.IsMultipleVisas) || apisViewModel.IsMultiplePassports || apisViewModel.IsKnownTravelerAndRedressInPnr)
            {
                // The chooser's DataContext is the plugin itself, which exposes its commands and
                // the ApisViewModel property.
                var view = new ChoosePrepopulatedValuesView {DataContext = this};
                apisManagerSmartWindow.Title = NonLocalizableResources.WINDOW_PREPOPULATE_TITLE;
                apisManagerSmartWindow.Content = view;
                apisManagerSmartWindow.Owner =
                    UIHelper.Instance.GetOwnerWindow((ISmartpointWindow)UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);
                // ShowDialog blocks until the window closes, so the flag reset below waits for the
                // chooser and any main window opened from it.
                apisManagerSmartWindow.ShowDialog();
            }
            else
            {
                ShowApisWindow();
            }
            showVisaFormatAlert = true;
        }
        private bool isVisasFormatRemarksCorrect()
        {
            bool isVisaCorrect = true;
            // Once the alert has been shown in this launch, the method returns true without
            // checking again, so the second call from ShowApisWindow does not repeat it.
            if (showVisaFormatAlert)
            {
                if (!apisViewModel.IsPrimaryVisasFormatRemarksCorrect ||
                    !apisViewModel.IsSecondaryVisasFormatRemarksCorrect)
                {
                    ApisViewModel.IsPrimaryVisaSelected = false;
                    ApisViewModel.IsSecondaryVisaSelected = false;
                    isVisaCorrect = false;
                    showVisaFormatAlert = false;
                    // Clearing IsMultipleVisas stops a badly formatted visa set from routing to
                    // the chooser or passing the chooser's accept check.
                    apisViewModel.IsMultipleVisas = false;
                    UIHelper.Instance.ShowMessageBox(Resources.MESSAGE_VISA_REMARK_FORMAT_ERROR,
                    "APIS Manager",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information, MessageBoxResult.OK);
                }
            }
            return isVisaCorrect;
        }

        private void ShowApisWindow()
        {
            apisViewModel.RemoveSSRs(currentBookingFile);
            apisViewModel.LoadData(currentBookingFile);
            // The result is ignored here; the call only raises the alert and clears the visa
            // selections if that has not already happened in this launch.
            isVisasFormatRemarksCorrect();

            ApisMainView view = new ApisMainView {DataContext = apisViewModel};

            // When reached from the chooser, that dialog is still open, so it is closed and
            // replaced by a new window with the same ID and settings.
            if (apisManagerSmartWindow.IsLoaded)
            {
                apisManagerSmartWindow.Close();
                apisManagerSmartWindow = UIHelper.Instance.CreateNewSmartpointWindow(NonLocalizableResources.SMARTWINDOW_ID);
                apisManagerWindowParam();
            }
            apisManagerSmartWindow.Title = NonLocalizableResources.PLUGIN_TITLE;
            apisManagerSmartWindow.Content = view;
            apisManagerSmartWindow.Owner = UIHelper.Instance.GetOwnerWindow((ISmartpointWindow)UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);
            apisManagerSmartWindow.ShowDialog();
        }

        private void apisManagerWindowParam()
        {
            apisManagerSmartWindow.SizeToContent = SizeToContent.WidthAndHeight;
            apisManagerSmartWindow.Title = NonLocalizableResources.PLUGIN_TITLE;
            apisManagerSmartWindow.NoClose = true;
            apisManagerSmartWindow.ResizeMode = ResizeMode.NoResize;
            apisManagerSmartWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        #region Commands Execution Methods
        private void HostContainerSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            AddTerminalEntryAllowedExpression(OpenApisManagerCommandPattern);
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += TerminalCommunicationTerminalPreSend;
        }

        private void TerminalCommunicationTerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Every entry accepted by TerminalEntryIsMatch is consumed, but only one matching the
            // #APIS pattern opens the manager.
            if (TerminalEntryIsMatch(e.TerminalEntry))
            {
                if (Regex.IsMatch(e.TerminalEntry, OpenApisManagerCommandPattern))
                {
                    LaunchApisManager();
                    UIHelper.Instance.ClearTextAfterActiveSOM(UIHelper.Instance.CurrentTEControl);
                }
                // An emptied entry is what keeps the host from being sent it; Handled alone does not.
                e.TerminalEntry = string.Empty;
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// Closes the first open window with the manager's ID and does nothing if none is open.
        /// </summary>
        private void Close(bool isFinalize = false)
        {
            string key = NonLocalizableResources.SMARTWINDOW_ID;

            ISmartpointWindow wnd = UIHelper.Instance.SmartpointWindows.FirstOrDefault(w => w.SmartWindowID.Equals(key));
            if (wnd != null)
            {
                wnd.Close();
            }
        }
        #endregion

        #region Events and methods to implement INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    }
}

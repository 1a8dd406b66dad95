using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Marketplace.Core;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Pnr Options View Model
    /// </summary>
    public class PnrDisplayOptionsVM : SimpleViewModelBase
    {
        private bool addressIsChecked;
        private bool addressIsEnabled;
        private bool filedFareIsChecked;
        private bool filedFareIsEnabled;
        private bool formsIsChecked;
        private bool formsIsEnabled;
        private bool invoiceIsChecked;
        private bool invoiceIsEnabled;
        private string notepadsContent;
        private bool notepadsIsChecked;
        private bool notepadsIsEnabled;
        private bool phoneIsChecked;
        private bool phoneIsEnabled;
        private bool reviewIsChecked;
        private bool reviewIsEnabled;
        private bool singleIsChecked;
        private bool ticketIsChecked;
        private bool ticketIsEnabled;
        private bool topIsChecked;
        private PnrToolbarVM pnrToolBarVm;

        /// <summary>
        /// Initializes a new instance of the <see cref="PnrDisplayOptionsVM" /> class.
        /// </summary>
        public PnrDisplayOptionsVM()
        {
            // Checkbox states are loaded from the saved settings before the commands exist, so the
            // property setters only raise change notifications and never write the settings back
            // or refresh the open record.
            InitializeCommands();

            // The settings default puts every section checkbox in the disabled state. Only when
            // single view is off does this constructor run the unchecked path, which turns the
            // section checkboxes on. When single view is saved as on, they stay disabled without
            // any further call.
            if (!Properties.Settings.Default.showSingleViewMode)
            {
                // Update controls after the initialization of the commands
                // Triggers are not triggered from the default values
                SingleIsChecked = Properties.Settings.Default.showSingleViewMode;
                // This path also saves the settings and refreshes the open record, so building
                // this view model while a current record is shown redraws it once.
                CkSingleIsCheCked(null);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PnrDisplayOptionsVM"/> class.
        /// </summary>
        /// <param name="parent"> pnr toolbar vm parent </param>
        public PnrDisplayOptionsVM(PnrToolbarVM parent):this()
        {
            // The parameterless constructor has already run at this point, so pnrToolBarVm is
            // still null while it runs. Nothing reached from that constructor reads PnrToolBarVm.
            pnrToolBarVm = parent;
        }

        #region Commands

        /// <summary>
        /// Button close command
        /// </summary>
        public ICommand ButtonCloseCommand { get; set; }

        /// <summary>
        /// address command
        /// </summary>
        public ICommand AddressCommand { get; set; }

        /// <summary>
        /// filed fare command
        /// </summary>
        public ICommand FiledFareCommand { get; set; }

        /// <summary>
        /// forms command
        /// </summary>
        public ICommand FormsCommand { get; set; }

        /// <summary>
        /// invoice command
        /// </summary>
        public ICommand InvoiceCommand { get; set; }

        /// <summary>
        /// notepads command
        /// </summary>
        public ICommand NotepadsCommand { get; set; }

        /// <summary>
        /// phone command
        /// </summary>
        public ICommand PhoneCommand { get; set; }

        /// <summary>
        /// review command
        /// </summary>
        public ICommand ReviewCommand { get; set; }

        /// <summary>
        /// single view command
        /// </summary>
        public ICommand SingleCommand { get; set; }

        /// <summary>
        /// ticket command
        /// </summary>
        public ICommand TicketCommand { get; set; }

        /// <summary>
        /// top command
        /// </summary>
        public ICommand TopCommand { get; set; }
        #endregion

        #region public property
        /// <summary>
        /// Gets or sets a value indicating whether address is Checked
        /// </summary>
        public bool AddressIsChecked
        {
            get
            {
                return this.addressIsChecked;
            }

            set
            {
                this.addressIsChecked = value;
                this.OnPropertyChanged("AddressIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether address is Enabled
        /// </summary>
        public bool AddressIsEnabled
        {
            get
            {
                return this.addressIsEnabled;
            }

            set
            {
                this.addressIsEnabled = value;
                this.OnPropertyChanged("AddressIsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether filed fare is checked
        /// </summary>
        public bool FiledFareIsChecked
        {
            get
            {
                return this.filedFareIsChecked;
            }

            set
            {
                this.filedFareIsChecked = value;
                this.OnPropertyChanged("FiledFareIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether filed fare is Enabled
        /// </summary>
        public bool FiledFareIsEnabled
        {
            get
            {
                return this.filedFareIsEnabled;
            }

            set
            {
                this.filedFareIsEnabled = value;
                this.OnPropertyChanged("FiledFareIsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether form of payments is checked
        /// </summary>
        public bool FormsIsChecked
        {
            get
            {
                return this.formsIsChecked;
            }

            set
            {
                this.formsIsChecked = value;
                this.OnPropertyChanged("FormsIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether form of payments is Enabled
        /// </summary>
        public bool FormsIsEnabled
        {
            get
            {
                return this.formsIsEnabled;
            }

            set
            {
                this.formsIsEnabled = value;
                this.OnPropertyChanged("FormsIsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether invoice is checked
        /// </summary>
        public bool InvoiceIsChecked
        {
            get
            {
                return this.invoiceIsChecked;
            }

            set
            {
                this.invoiceIsChecked = value;
                this.OnPropertyChanged("InvoiceIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether invoice is Enabled
        /// </summary>
        public bool InvoiceIsEnabled
        {
            get
            {
                return this.invoiceIsEnabled;
            }

            set
            {
                this.invoiceIsEnabled = value;
                this.OnPropertyChanged("InvoiceIsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the label content of the notepads option
        /// </summary>
        public string NotepadsContent
        {
            get
            {
                return this.notepadsContent;
            }

            set
            {
                this.notepadsContent = value;
                this.OnPropertyChanged("NotepadsContent");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether notepads is checked
        /// </summary>
        public bool NotepadsIsChecked
        {
            get
            {
                return this.notepadsIsChecked;
            }

            set
            {
                this.notepadsIsChecked = value;
                this.OnPropertyChanged("NotepadsIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether notepads is Enabled
        /// </summary>
        public bool NotepadsIsEnabled
        {
            get
            {
                return this.notepadsIsEnabled;
            }

            set
            {
                this.notepadsIsEnabled = value;
                this.OnPropertyChanged("NotepadsIsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether phone is checked
        /// </summary>
        public bool PhoneIsChecked
        {
            get
            {
                return this.phoneIsChecked;
            }

            set
            {
                this.phoneIsChecked = value;
                this.OnPropertyChanged("PhoneIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether phone is Enabled
        /// </summary>
        public bool PhoneIsEnabled
        {
            get
            {
                return this.phoneIsEnabled;
            }

            set
            {
                this.phoneIsEnabled = value;
                this.OnPropertyChanged("PhoneIsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether review is checked
        /// </summary>
        public bool ReviewIsChecked
        {
            get
            {
                return this.reviewIsChecked;
            }

            set
            {
                this.reviewIsChecked = value;
                this.OnPropertyChanged("ReviewIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether review is Enabled
        /// </summary>
        public bool ReviewIsEnabled
        {
            get
            {
                return this.reviewIsEnabled;
            }

            set
            {
                this.reviewIsEnabled = value;
                this.OnPropertyChanged("ReviewIsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether single view is checked
        /// </summary>
        public bool SingleIsChecked
        {
            get
            {
                return this.singleIsChecked;
            }

            set
            {
                this.singleIsChecked = value;
                this.OnPropertyChanged("SingleIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ticket is checked
        /// </summary>
        public bool TicketIsChecked
        {
            get
            {
                return this.ticketIsChecked;
            }

            set
            {
                this.ticketIsChecked = value;
                this.OnPropertyChanged("TicketIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ticket is Enabled
        /// </summary>
        public bool TicketIsEnabled
        {
            get
            {
                return this.ticketIsEnabled;
            }

            set
            {
                this.ticketIsEnabled = value;
                this.OnPropertyChanged("TicketIsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether top is checked
        /// </summary>
        public bool TopIsChecked
        {
            get
            {
                return this.topIsChecked;
            }

            set
            {
                this.topIsChecked = value;
                this.OnPropertyChanged("TopIsChecked");
            }
        }

        /// <summary>
        /// Gets or sets the PNR toolbarvm
        /// </summary>
        public PnrToolbarVM PnrToolBarVm
        {
            get
            {
                return pnrToolBarVm;
            }
            set
            {
                pnrToolBarVm = value;
                OnPropertyChanged("PnrToolBarVm");
            }

        }
#endregion


        /// <summary>
        /// Initializes the commands.
        /// </summary>
        private void InitializeCommands()
        {
            // Set the values from the settings
            AddressIsChecked = Properties.Settings.Default.showAddress;
            FormsIsChecked = Properties.Settings.Default.showFormOfPayments;
            InvoiceIsChecked = Properties.Settings.Default.showInvoice;
            NotepadsIsChecked = Properties.Settings.Default.showNotepads;
            PhoneIsChecked = Properties.Settings.Default.showPhone;
            ReviewIsChecked = Properties.Settings.Default.showReview;
            TicketIsChecked = Properties.Settings.Default.showTicketing;
            FiledFareIsChecked = Properties.Settings.Default.showFiledFares;
            SingleIsChecked = Properties.Settings.Default.showSingleViewMode;
            TopIsChecked = Properties.Settings.Default.showButtonsTop;

            AddressCommand = new RelayCommand(CkAddressValue);
            FormsCommand = new RelayCommand(CkFormsValue);
            InvoiceCommand = new RelayCommand(CkInvoiceValue);
            NotepadsCommand = new RelayCommand(CkNotepadsValue);
            PhoneCommand = new RelayCommand(CkPhoneValue);
            ReviewCommand = new RelayCommand(CkReviewValue);
            TicketCommand = new RelayCommand(CkTicketValue);
            FiledFareCommand = new RelayCommand(CkFiledFareValue);
            SingleCommand = new RelayCommand(CkSingleIsCheCked);
            TopCommand = new RelayCommand(CkTopIsCheckedMethod);
            ButtonCloseCommand = new RelayCommand(CloseOptions);

            // The handler is attached once per instance and never detached, so the helper keeps
            // this view model alive. Each extra instance adds another handler.
            CoreHelper.Instance.OnSmartpointReady += this.CoreHelperSmartpointReady;
        }

        /// <summary>
        /// CK Address Value Method
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CkAddressValue(object sender)
        {
            // Each section handler follows the same order. It copies the checkbox value into the
            // settings, persists it, and only then refreshes the open record. The refresh methods
            // on the screen view model are expected to read from the settings, so swapping this
            // order would redraw with the old value.
            Properties.Settings.Default.showAddress = this.AddressIsChecked;
            SaveOptions();
            UpdateData();
        }

        /// <summary>
        /// CK Filed Fare Value Method
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CkFiledFareValue(object sender)
        {
            Properties.Settings.Default.showFiledFares = this.FiledFareIsChecked;
            SaveOptions();
            UpdateData();
        }
        
        /// <summary>
        /// CK Forms Value Method
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CkFormsValue(object sender)
        {
            Properties.Settings.Default.showFormOfPayments = this.FormsIsChecked;
            SaveOptions();
            UpdateData();
        }

        /// <summary>
        /// CK Invoice Value Method
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CkInvoiceValue(object sender)
        {
            Properties.Settings.Default.showInvoice = this.InvoiceIsChecked;
            SaveOptions();
            UpdateData();
        }

        /// <summary>
        /// CK Notepads Value Method
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CkNotepadsValue(object sender)
        {
            Properties.Settings.Default.showNotepads = this.NotepadsIsChecked;
            SaveOptions();
            UpdateData();
        }

        /// <summary>
        /// CK Phone Value Method
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CkPhoneValue(object sender)
        {
            Properties.Settings.Default.showPhone = this.PhoneIsChecked;
            SaveOptions();
            UpdateData();
        }

        /// <summary>
        /// CK Review Value Method
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CkReviewValue(object sender)
        {
            Properties.Settings.Default.showReview = this.ReviewIsChecked;
            SaveOptions();
            UpdateData();
        }

        /// <summary>
        /// Ck Single is Checked Method
        /// </summary>
        private void CkSingleChecked()
        {
            // In single view the individual section checkboxes are locked. Their checked values
            // and saved settings are kept, so turning single view off later restores the previous
            // selection.
            this.NotepadsIsEnabled = false;
            this.AddressIsEnabled = false;
            this.FormsIsEnabled = false;
            this.InvoiceIsEnabled = false;
            this.PhoneIsEnabled = false;
            this.ReviewIsEnabled = false;
            this.TicketIsEnabled = false;
            this.FiledFareIsEnabled = false;
            // The settings take the current checkbox value, not a hard-coded true. This method is
            // chosen by CkSingleIsCheCked only when SingleIsChecked is already true.
            Properties.Settings.Default.showSingleViewMode = this.SingleIsChecked;
            SaveOptions();
            UpdateAll();
        }

        /// <summary>
        /// Ck Single is unchecked Method
        /// </summary>
        private void CkSingleUnchecked()
        {
            // Turning single view off re-enables every section checkbox, including ones the user
            // left unchecked. Their checked state still decides which sections appear.
            this.NotepadsIsEnabled = true;
            this.AddressIsEnabled = true;
            this.FormsIsEnabled = true;
            this.InvoiceIsEnabled = true;
            this.PhoneIsEnabled = true;
            this.ReviewIsEnabled = true;
            this.TicketIsEnabled = true;
            this.FiledFareIsEnabled = true;
            Properties.Settings.Default.showSingleViewMode = this.SingleIsChecked;
            SaveOptions();
            UpdateAll();
        }

        /// <summary>
        /// Ck Single is Checked Method
        /// </summary>
        /// <param name="sender">the sender</param>
        private void CkSingleIsCheCked(object sender)
        {
            // The bound command runs after the checkbox has already changed SingleIsChecked, so
            // the new value chooses the branch.
            if (this.SingleIsChecked)
            {
                this.CkSingleChecked();
            }
            else
            {
                this.CkSingleUnchecked();
            }
        }

        /// <summary>
        /// CK CkTicket Value Method
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CkTicketValue(object sender)
        {
            Properties.Settings.Default.showTicketing = this.TicketIsChecked;
            SaveOptions();
            UpdateData();
        }

        /// <summary>
        /// CK Top Checked Method
        /// </summary>
        private void CkTopChecked()
        {
            // The checked and unchecked paths are currently identical. The saved value comes from
            // TopIsChecked either way.
            Properties.Settings.Default.showButtonsTop = this.TopIsChecked;
            SaveOptions();
            UpdateButtons();
        }

        /// <summary>
        /// CK Top Check.
        /// </summary>
        private void CkTopUnchecked()
        {
            Properties.Settings.Default.showButtonsTop = this.TopIsChecked;
            SaveOptions();
            UpdateButtons();
        }

        /// <summary>
        /// CK Top Ischecked Method
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CkTopIsCheckedMethod(object sender)
        {
            if (this.TopIsChecked)
            {
                this.CkTopChecked();
            }
            else
            {
                this.CkTopUnchecked();
            }
        }

        /// <summary>
        /// Closes the options panel
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CloseOptions(object sender)
        {
            // This uses the parent passed to the second constructor. An instance built without a
            // parent has a null PnrToolBarVm, so this would throw.
            PnrToolBarVm.SmartDialogPanelVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// CoreHelper smartpoint ready method
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event</param>
        private void CoreHelperSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            this.UpdateLabels();
            // The terminal connection handler is attached each time the ready event fires. If the
            // event fires again, the label is updated once per subscription.
            UIHelper.Instance.OnTerminalConnectionChanged += this.UiHelperTerminalConnectionChanged;
        }

        /// <summary>
        /// Method to verify if is currentPNR
        /// </summary>
        /// <returns>true if is true</returns>
        private bool IsCurrentPNR()
        {
            // True only when the viewer's document is exactly a CurrentPnrScreen. A subclass or
            // any other screen type leaves the options saved but does not redraw.
            if (UIHelper.Instance.CurrentTEControl.SmartpointUserControl.PnrViewerControl.PnrDocument != null &&
                     UIHelper.Instance.CurrentTEControl.SmartpointUserControl.PnrViewerControl.PnrDocument.GetType() ==
                    typeof(CurrentPnrScreen))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Save options
        /// </summary>
        private void SaveOptions()
        {
            // Reload right after Save re-reads the persisted values, so later reads of
            // Settings.Default reflect what was actually stored.
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }
        /// <summary>
        /// UIHelper Terminal Connection Changed method
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event</param>
        private void UiHelperTerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
            this.UpdateLabels();
        }

        /// <summary>
        /// Update all Method
        /// </summary>
        private void UpdateAll()
        {
            // if currentPNR is the current
            if (IsCurrentPNR())
            {
                // The type was already checked by IsCurrentPNR. This as-cast and null check guard
                // against the document changing between the two reads.
                var currentPnrScreen = UIHelper.Instance.CurrentTEControl.SmartpointUserControl.PnrViewerControl.PnrDocument as CurrentPnrScreen;
                if (currentPnrScreen != null)
                {
                    // Assumes the screen's DataContext is a CurrentPnrScreenVM. Any other object
                    // there throws InvalidCastException.
                    var currentPnrScreenVM = (CurrentPnrScreenVM) (currentPnrScreen).DataContext;

                    // Single view was deselected
                    if (!SingleIsChecked)
                    {
                        // Leaving single view both resets the mandatory sections and reapplies the
                        // per-section options. Entering single view only resets the mandatory
                        // sections.
                        currentPnrScreenVM.ChangeShowObligatoryValues();
                        currentPnrScreenVM.SetVariablesOptions();
                    }
                    // Single view
                    else
                    {
                        currentPnrScreenVM.ChangeShowObligatoryValues();
                    }
                }
            }
        }

        /// <summary>
        /// Update buttonss Method
        /// </summary>
        private void UpdateButtons()
        {
            // if currentPNR is the current
            if (IsCurrentPNR())
            {
                var currentPnrScreen = UIHelper.Instance.CurrentTEControl.SmartpointUserControl.PnrViewerControl.PnrDocument as CurrentPnrScreen;
                if (currentPnrScreen != null)
                {
                    var currentPnrScreenVM = ( CurrentPnrScreenVM) (currentPnrScreen).DataContext;

                    // Button placement is read back from the settings just saved, not from
                    // TopIsChecked.
                    currentPnrScreenVM.TopParagraphVisible = Properties.Settings.Default.showButtonsTop;

                    // Single View
                    if (Properties.Settings.Default.showSingleViewMode)
                    {
                        // The button position change must redraw the content too. Single view
                        // clears the optional sections, while the full view reapplies the saved
                        // section choices.
                        currentPnrScreenVM.SetFalseValues(string.Empty);
                    }
                    // All sections
                    else
                    {
                        currentPnrScreenVM.ChangeShowObligatoryValues();
                        currentPnrScreenVM.SetVariablesOptions();
                    }
                }
            }
        }

        /// <summary>
        /// Update data method
        /// </summary>
        private void UpdateData()
        {
            // if currentPNR is the current
            if (this.IsCurrentPNR())
            {
                var currentPnrScreen = UIHelper.Instance.CurrentTEControl.SmartpointUserControl.PnrViewerControl.PnrDocument as CurrentPnrScreen;
                if (currentPnrScreen != null)
                {
                    CurrentPnrScreenVM currentPnrScreenVM = (CurrentPnrScreenVM) (currentPnrScreen).DataContext;
                    // ChangeShowObligatoryValues runs before SetVariablesOptions here, the same
                    // order used on the full-view paths in UpdateAll and UpdateButtons.
                    currentPnrScreenVM.ChangeShowObligatoryValues();
                    currentPnrScreenVM.SetVariablesOptions();
                }
            }
        }

        /// <summary>
        /// Update Labels Method
        /// </summary>
        private void UpdateLabels()
        {
            // the label depends on the host system of the terminal
            if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Elsavan)
            {
                this.NotepadsContent = Properties.Resources.PNR_OPTIONS_NOTEPADS_LABEL;
            }
            else
            {
                this.NotepadsContent = Properties.Resources.PNR_OPTIONS_NON_PRINTABLE_REMARKS_LABEL;
            }
        }
    }
}

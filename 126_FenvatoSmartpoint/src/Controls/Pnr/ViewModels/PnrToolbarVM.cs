using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Marketplace.Instrumentation;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Helpers.PNR;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// PnrToolbarVM class implementation
    /// </summary>
    public class PnrToolbarVM : SimpleViewModelBase
    {
        private ICommand menuItemBookingCommand;

        private ICommand menuItemCustomerCommand;

        private ICommand menuItemSeatAssignCommand;

        private bool menuItemSeatAssignIsEnabled;

        private bool menuItemSpecialServicesIsEnabled;

        private ICommand menuItemSpecialCommand;

        private ICommand printPNRWindow;

        private ICommand refreshPNR;

        private Visibility smartDialogPanelVisibility;

        private ICommand userCloseCommand;

        private PnrDisplayOptionsVM pnrDisplayOptionsVm;

        /// <summary>
        /// Initializes a new instance of the <see cref="PnrToolbarVM"/> class.
        /// </summary>
        public PnrToolbarVM()
        {
            // Both menu items start disabled until EnableMenuItems runs for the first time.
            this.smartDialogPanelVisibility = Visibility.Hidden;
            this.menuItemSeatAssignIsEnabled = false;
            this.menuItemSpecialServicesIsEnabled = false;
        }

        #region DependencyProperty 

        /// <summary>
        /// Enabled Property
        /// </summary>
        public static readonly DependencyProperty EnabledProperty = DependencyProperty.RegisterAttached(
            "Enabled",
            typeof(bool),
            typeof(PnrToolbarVM),
            new FrameworkPropertyMetadata(false, OnHandleEnabledChanged));

        #endregion

        #region commands

        /// <summary>
        /// Menu item booking command
        /// </summary>
        public ICommand MenuItemBookingCommand
        {
            get
            {
                if (this.menuItemBookingCommand != null)
                {
                    return this.menuItemBookingCommand;
                }

                // Each command is created on first read and cached, so bindings always get the
                // same instance.
                return this.menuItemBookingCommand = new RelayCommand(MenuItemBookingClick);
            }
        }

        /// <summary>
        /// Menu item customer command
        /// </summary>
        public ICommand MenuItemCustomerCommand
        {
            get
            {
                if (this.menuItemCustomerCommand != null)
                {
                    return this.menuItemCustomerCommand;
                }

                return this.menuItemCustomerCommand = new RelayCommand(MenuItemCustomerClick);
            }
        }

        /// <summary>
        /// Menu item seat assign command
        /// </summary>
        public ICommand MenuItemSeatAssignCommand
        {
            get
            {
                if (this.menuItemSeatAssignCommand != null)
                {
                    return this.menuItemSeatAssignCommand;
                }

                // EnableMenuItems runs as CanExecute. Each time WPF re-queries it, the two enabled
                // properties are recomputed as a side effect.
                return this.menuItemSeatAssignCommand = new RelayCommand(MenuItemSeatAssignClick, EnableMenuItems);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the seat assignment menu item is enabled
        /// </summary>
        public bool MenuItemSeatAssignIsEnabled
        {
            get
            {
                return this.menuItemSeatAssignIsEnabled;
            }

            set
            {
                this.menuItemSeatAssignIsEnabled = value;
                this.OnPropertyChanged("MenuItemSeatAssignIsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the special services menu item is enabled
        /// </summary>
        public bool MenuItemSpecialServicesIsEnabled
        {
            get
            {
                return this.menuItemSpecialServicesIsEnabled;
            }

            set
            {
                this.menuItemSpecialServicesIsEnabled = value;
                this.OnPropertyChanged("MenuItemSpecialServicesIsEnabled");
            }
        }

        /// <summary>
        /// Menu item special Command
        /// </summary>
        public ICommand MenuItemSpecialCommand
        {
            get
            {
                if (this.menuItemSpecialCommand != null)
                {
                    return this.menuItemSpecialCommand;
                }

                return this.menuItemSpecialCommand = new RelayCommand(MenuItemSpecialClick);
            }
        }

        /// <summary>
        /// Print PNR Window
        /// </summary>
        public ICommand PrintPNRWindow
        {
            get
            {
                if (this.printPNRWindow != null)
                {
                    return this.printPNRWindow;
                }

                return this.printPNRWindow = new RelayCommand(PrintPNRWindowMethod);
            }
        }

        /// <summary>
        /// Refresh PNR Window
        /// </summary>
        public ICommand RefreshPNR
        {
            get
            {
                if (this.refreshPNR != null)
                {
                    return this.refreshPNR;
                }

                return this.refreshPNR = new RelayCommand(RefreshPNRMethod);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the options panel
        /// </summary>
        public Visibility SmartDialogPanelVisibility
        {
            get
            {
                return this.smartDialogPanelVisibility;
            }

            set
            {
                this.smartDialogPanelVisibility = value;
                this.OnPropertyChanged("SmartDialogPanelVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the display options view model
        /// </summary>
        public PnrDisplayOptionsVM PnrDisplayOptionsVm
        {
            get
            {
                // Created lazily with this toolbar as its parent, so the options panel's Close
                // command can hide the panel owned here.
                return pnrDisplayOptionsVm ?? (pnrDisplayOptionsVm = new PnrDisplayOptionsVM(this));
                
            }

            set
            {
                pnrDisplayOptionsVm = value;
                OnPropertyChanged("PnrDisplayOptionsVm");
            }
        }

        /// <summary>
        /// Close options command
        /// </summary>
        public ICommand UsCloseCommand
        {
            get
            {
                if (this.userCloseCommand != null)
                {
                    return this.userCloseCommand;
                }

                return this.userCloseCommand = new RelayCommand(CloseOptions);
            }
        }

        #endregion

        #region Dependencyproperty Methods
        /// <summary>
        /// Gets the Enabled DependencyProperty
        /// </summary>
        /// <param name="dependencyObj">
        /// the control to get the EnabledProperty property 
        /// </param>
        /// <returns>
        /// true if the EnabledProperty property is enabled 
        /// </returns>
        public static bool GetEnabled(DependencyObject dependencyObj)
        {
            if (dependencyObj == null)
            {
                throw new ArgumentNullException("dependencyObj");
            }

            return (bool)dependencyObj.GetValue(EnabledProperty);
        }

        /// <summary>
        /// Sets the value of the EnabledProperty property
        /// </summary>
        /// <param name="dependencyObj">
        /// the control to set the EnabledProperty property 
        /// </param>
        /// <param name="value">
        /// true if the EnabledProperty property is set 
        /// </param>
        public static void SetEnabled(DependencyObject dependencyObj, bool value)
        {
            if (dependencyObj == null)
            {
                throw new ArgumentNullException("dependencyObj");
            }

            dependencyObj.SetValue(EnabledProperty, value);
        }
        #endregion


        #region Events

        /// <summary>
        /// On click event for buttons
        /// </summary>
        /// <param name="sender">
        /// the object that was clicked
        /// </param>
        /// <param name="e">
        /// RoutedEventArgs of the sender's eventarg
        /// </param>
        private static void OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var dependencyObject = e.OriginalSource as DependencyObject;
            var source = e.OriginalSource as FrameworkElement;
            var actualSource = e.Source as FrameworkElement;

            // Clicks from anything other than a Button whose sources are framework elements are
            // ignored.
            if (button == null || dependencyObject == null || sender == null || actualSource == null || source == null)
            {
                return;
            }

            /* 
             * only open the context menu where the event was fired
             * in circumstances where the button may be embedded in other dynamic objects
             */
            if (actualSource.DataContext != source.DataContext)
            {
                return;
            }

            var dependencyObj = sender as DependencyObject;

            // Double checking if we have a dependency object.
            if (dependencyObj == null)
            {
                return;
            }

            if (button.ContextMenu == null)
            {
                return;
            }
            // The placement target is set to the button before opening, because a ContextMenu
            // opened from code has no target by default.
            button.ContextMenu.PlacementTarget = button;
            button.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Is fired when the EnabledProperty dependecyproperty has changed values
        /// </summary>
        /// <param name="d">
        /// the dependency object
        /// </param>
        /// <param name="e">
        /// DependencyPropertyChangedEventArgs containing information for the property change
        /// </param>
        private static void OnHandleEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = d as Button;

            if (button == null)
            {
                return;
            }

            // this is so when the binding triggers several times it won't get registered several times
            button.Click -= OnClick;

            // the actual registration based on the dependecyproperty value
            if (e.NewValue != null && (bool)e.NewValue)
            {
                button.Click += OnClick;
            }
        }
        #endregion

        /// <summary>
        /// Closeoptions Method
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void CloseOptions(object sender)
        {
            this.SmartDialogPanelVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Enables the seat assignment and special services menu items depending on the current booking
        /// </summary>
        /// <param name="o"> the object </param>
        /// <returns> if is true </returns>
        private bool EnableMenuItems(object o)
        {
            // Both flags are cleared first, so any early condition that fails leaves the menu
            // items disabled.
            this.MenuItemSeatAssignIsEnabled = false;
            this.MenuItemSpecialServicesIsEnabled = false;
            var enable = false;

            CurrentPnrScreenVM currentPnrScreenVM = null;
            if (UIHelper.Instance.CurrentTEControl.SmartpointUserControl.PnrViewerControl.PnrDocument != null)
            {
                var currentPnrScreen = UIHelper.Instance.CurrentTEControl.SmartpointUserControl.PnrViewerControl.PnrDocument as CurrentPnrScreen;
                if (currentPnrScreen != null)
                {
                    currentPnrScreenVM = (CurrentPnrScreenVM)currentPnrScreen.DataContext;
                }
            }

            if (currentPnrScreenVM != null && currentPnrScreenVM.BookingFileProperty != null)
            {
                if (currentPnrScreenVM.BookingFileProperty.AirSegments != null &&
                    currentPnrScreenVM.BookingFileProperty.AirSegments.Count > 0)
                {
                    this.MenuItemSeatAssignIsEnabled = true;
                    enable = true;
                }

                // Special services require at least one air segment and at least one passenger.
                // With passengers but no segments, both items stay disabled.
                if (this.MenuItemSeatAssignIsEnabled &&
                    currentPnrScreenVM.BookingFileProperty.Passengers != null &&
                    currentPnrScreenVM.BookingFileProperty.Passengers.Count > 0)
                {
                    this.MenuItemSpecialServicesIsEnabled = true;
                    enable = true;
                }
            }

            return enable;
        }

        /// <summary>
        /// Checks whether the map plugin is present
        /// </summary>
        /// <returns> true if the plugin is present </returns>
        private bool IsMapPluginPressent()
        {
            // Plugin presence is detected only by this key existing in the general storage.
            return CoreHelper.Instance.GetAllKeysFromGeneralStorage().Contains("MD0001F");
        }

        /// <summary>
        /// Opens the booking file remarks window
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void MenuItemBookingClick(object sender)
        {
            CreateBookingFileRemarkWindow.BookingFileRemarksWindow(0);
        }

        /// <summary>
        /// Opens the customer information window
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void MenuItemCustomerClick(object sender)
        {
            // The ShowNewCIScreen setting chooses which customer window opens. The new window
            // opens on the customer details tab.
            if (Settings.Default.ShowNewCIScreen)
            {
                CreateCustomerInformationWindow.CustomerInformationWindow(CustomerInformationTabs.Name, false, null);
            }
            else
            {
                CreateCustomerInformationWindow.ShowCustomerInformation();
            }
        }

        /// <summary>
        /// Invokes the seat assignment plugin command
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void MenuItemSeatAssignClick(object sender)
        {
            // The plugin is looked up by this exact command name.
            CoreHelper.Instance.InvokePluginCommand("Seat Assignment", null, null);
        }

        /// <summary>
        /// Opens the special service window
        /// </summary>
        /// <param name="sender"> the sender </param>
        private void MenuItemSpecialClick(object sender)
        {
            CreateSpecialServiceWindow.SpecialServiceWindow(0, null, null, null, null, null);
        }

        /// <summary>
        /// Method to Print the PNR Screen
        /// </summary>
        /// <param name="obj"> the object </param>
        private void PrintPNRWindowMethod(object obj)
        {
            // The viewer's document is printed as it is displayed, whatever screen type it
            // currently holds.
            FlowDocument flowDoc = UIHelper.Instance.CurrentTEControl.SmartpointUserControl.PnrViewerControl.PnrDocument;
            if (flowDoc != null)
            {
                UIHelper.Instance.PrintFlowDocument(flowDoc);
            }
        }

        /// <summary>
        /// Refresh PNR Method.
        /// </summary>
        private void RefreshPNRMethod(object obj)
        {
            // The refreshed booking file is returned but not used here. Any display update depends
            // on the helper itself.
            BookingFile bookingFile = PnrHelper.Instance.RefreshCurrentBookingFile();
        }
    }
}

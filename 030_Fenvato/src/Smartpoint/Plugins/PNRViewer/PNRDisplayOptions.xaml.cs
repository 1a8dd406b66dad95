/*
 * Options panel of check boxes that choose which PNR sections the viewer shows. The constructor
 * loads each box from the user settings and binds the boxes and the close button to routed
 * commands of PNRViewerUserControl. Each Checked, Unchecked or value handler writes its box back
 * to the matching setting and saves at once. The Notepads label depends on the host of the current
 * terminal. It is refreshed when Smartpoint reports ready and, from then on, whenever the terminal
 * connection changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.Plugins.PNRViewer.Properties;
using Fenvato.Smartpoint.Common;
using System.Windows.Resources;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Interaction logic for PNRDisplayOptions.xaml
    /// </summary>
    public partial class PNRDisplayOptions : System.Windows.Controls.StackPanel
    {
        public PNRDisplayOptions()
        {
            InitializeComponent();

            // The label update waits for this event, and the connection-change subscription is
            // added only inside its handler.
            App.HostContainer.SmartpointReady += new EventHandler<HostContainerEventArgs>(HostContainer_SmartpointReady);
            
            // Initial states come from the persisted settings, so the panel reflects the last
            // saved choices.
            ckAddress.IsChecked = Settings.Default.showAddress;
            ckForms.IsChecked = Settings.Default.showFormOfPayments;
            ckInvoice.IsChecked = Settings.Default.showInvoice;
            ckNotepads.IsChecked = Settings.Default.showNotepads;
            ckPhone.IsChecked = Settings.Default.showPhone;
            ckReview.IsChecked = Settings.Default.showReview;
            ckTicket.IsChecked = Settings.Default.showTicketing;
            ckFiledFare.IsChecked = Settings.Default.showFiledFares;
            ckSingle.IsChecked = Settings.Default.showSingleViewMode;
            ckTop.IsChecked = Settings.Default.showButtonsTop;

            // All section boxes share one command, while single-view mode, button position and
            // closing each have their own.
            ckAddress.Command = PNRViewerUserControl.Section;
            ckForms.Command = PNRViewerUserControl.Section;
            ckInvoice.Command = PNRViewerUserControl.Section;
            ckNotepads.Command = PNRViewerUserControl.Section;
            ckPhone.Command = PNRViewerUserControl.Section;
            ckReview.Command = PNRViewerUserControl.Section;
            ckTicket.Command = PNRViewerUserControl.Section;
            ckFiledFare.Command = PNRViewerUserControl.Section;

            ckSingle.Command = PNRViewerUserControl.All;
            ckTop.Command = PNRViewerUserControl.Buttons;

            btnClose.Command = PNRViewerUserControl.Close;
        }

        /// <summary>
        /// Elsavan hosts call the section "Notepads". Every other host gets "Non-printable
        /// Remarks".
        /// </summary>
        private void UpdateLabels()
        {
            Gds cantidad = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);
            ckNotepads.Content = (cantidad == Gds.Elsavan) ? "Notepads" : "Non-printable Remarks";
        }

        /// <summary>
        /// Save writes the settings to their store and Reload reads them back, so Settings.Default
        /// holds what was persisted.
        /// </summary>
        private void SaveOptions()
        {
            Settings.Default.Save();
            Settings.Default.Reload();
        }

        void HostContainer_SmartpointReady(object sender, HostContainerEventArgs e)
        {
            UpdateLabels();
            // This handler is registered here rather than in the constructor, so it is added only
            // once the ready event has been raised.
            App.UIHelper.TerminalConnectionChanged += new EventHandler<TerminalConnectionChangedArgs>(UIHelper_TerminalConnectionChanged);
        }

        private void UIHelper_TerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
            UpdateLabels();
        }

        /// <summary>
        /// Single view mode overrides the per-section choices. Every section box is disabled while
        /// it is checked and is enabled again by ckSingle_Unchecked.
        /// </summary>
        private void ckSingle_Checked(object sender, RoutedEventArgs e)
        {
            ckNotepads.IsEnabled = false;
            ckAddress.IsEnabled = false;
            ckForms.IsEnabled = false;
            ckInvoice.IsEnabled = false;
            ckPhone.IsEnabled = false;
            ckReview.IsEnabled = false;
            ckTicket.IsEnabled = false;
            ckFiledFare.IsEnabled = false;

            // Disabling the boxes leaves their own settings untouched; only showSingleViewMode is
            // written and saved here.
            Settings.Default.showSingleViewMode = (bool)ckSingle.IsChecked;
            SaveOptions();
        }

        private void ckSingle_Unchecked(object sender, RoutedEventArgs e)
        {
            ckNotepads.IsEnabled = true;
            ckAddress.IsEnabled = true;
            ckForms.IsEnabled = true;
            ckInvoice.IsEnabled = true;
            ckPhone.IsEnabled = true;
            ckReview.IsEnabled = true;
            ckTicket.IsEnabled = true;
            ckFiledFare.IsEnabled = true;

            Settings.Default.showSingleViewMode = (bool)ckSingle.IsChecked;
            SaveOptions();
        }

        /// <summary>
        /// Checked and Unchecked both store the current IsChecked value, so the one setting follows
        /// the box in either direction.
        /// </summary>
        private void ckTop_Checked(object sender, RoutedEventArgs e)
        {
            Settings.Default.showButtonsTop = (bool)ckTop.IsChecked;
            SaveOptions();
        }

        private void ckTop_Unchecked(object sender, RoutedEventArgs e)
        {
            Settings.Default.showButtonsTop = (bool)ckTop.IsChecked;
            SaveOptions();
        }

        /// <summary>
        /// Each section handler below copies one box to its own setting and saves it. It reads
        /// IsChecked rather than the event data, so the same handler serves checking and
        /// unchecking.
        /// </summary>
        private void ckAddress_Value(object sender, RoutedEventArgs e)
        {
            Settings.Default.showAddress = (bool)ckAddress.IsChecked;
            SaveOptions();
        }

        private void ckNotepads_Value(object sender, RoutedEventArgs e)
        {
            Settings.Default.showNotepads = (bool)ckNotepads.IsChecked;
            SaveOptions();
        }

        private void ckInvoice_Value(object sender, RoutedEventArgs e)
        {
            Settings.Default.showInvoice = (bool)ckInvoice.IsChecked;
            SaveOptions();
        }

        private void ckPhone_Value(object sender, RoutedEventArgs e)
        {
            Settings.Default.showPhone = (bool)ckPhone.IsChecked;
            SaveOptions();
        }

        private void ckReview_Value(object sender, RoutedEventArgs e)
        {
            Settings.Default.showReview = (bool)ckReview.IsChecked;
            SaveOptions();
        }

        private void ckForms_Value(object sender, RoutedEventArgs e)
        {
            Settings.Default.showFormOfPayments = (bool)ckForms.IsChecked;
            SaveOptions();
        }

        private void ckTicket_Value(object sender, RoutedEventArgs e)
        {
            Settings.Default.showTicketing = (bool)ckTicket.IsChecked;
            SaveOptions();
        }

        private void ckFiledFare_Value(object sender, RoutedEventArgs e)
        {
            Settings.Default.showFiledFares = (bool)ckFiledFare.IsChecked;
            SaveOptions();
        }
    }
}

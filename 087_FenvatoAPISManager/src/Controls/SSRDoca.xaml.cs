using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fenvato.APISManager.Controls
{
    /// <summary>
    /// The SSR DOCA (address) block of one passenger: the destination address (DocaType
    /// "DESTINATION") or the home address ("HOME"). Its entry is the settings mapping
    /// SSRDOCA_DESTINATION or SSRDOCA_HOME, filled from the boxes of this block.
    /// </summary>
    public partial class SSRDoca : UserControl
    {
        public SSRDoca()
        {
            DocaType = "DESTINATION";
            PassengerNumber = "1";
            PassengerType = "ADT";
            TotalPassengers = "1";
            InitializeComponent();
        }

        public string DocaType { get; set; }
        public string PassengerNumber { get; set; }
        public string PassengerType { get; set; }
        public string TotalPassengers { get; set; }

        private bool IsHome
        {
            get { return DocaType.ToUpper().Equals("HOME"); }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Width = UIHelper.ScreenWidth - 100;
            HomeHeaderBlock.Visibility = IsHome ? Visibility.Visible : Visibility.Collapsed;
            DestinationHeaderBlock.Visibility = IsHome ? Visibility.Collapsed : Visibility.Visible;
            SSRDOCACheck_Click(null, null);
            ReBindResourceBundles();
            InfantCombo.SelectedValue = PassengerType.ToUpper().Equals("INFANT") ? "I" : string.Empty;
        }

        /// <summary>Shows the address boxes while the block is checked.</summary>
        public void SSRDOCACheck_Click(object sender, RoutedEventArgs e)
        {
            DocaContentGrid.Visibility = SSRDOCACheck.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
        }

        public string GenerateHostCommand()
        {
            string hostcommand = ApisSettings.Mappings[IsHome ? "SSRDOCA_HOME" : "SSRDOCA_DESTINATION"].ToString();
            hostcommand = hostcommand.Replace("[PassengerNumer]", "P" + PassengerNumber);
            return UIHelper.BuildCommand(hostcommand, this);
        }

        /// <summary>Country, address and city are required; the first one missing gets the message and the focus.</summary>
        public bool ValidateForm()
        {
            if (CountryBox.Text.Equals(string.Empty))
            {
                MessageBox.Show(UIHelper.ShowMessage("DOCA_COUNTRY_MANDATORY"), "Fenvato.APISManager");
                CountryBox.Focus();
                return false;
            }

            if (AddressBox.Text.Equals(string.Empty))
            {
                MessageBox.Show(UIHelper.ShowMessage("DOCA_ADDRESS_MANDATORY"), "Fenvato.APISManager");
                AddressBox.Focus();
                return false;
            }

            if (CityBox.Text.Equals(string.Empty))
            {
                MessageBox.Show(UIHelper.ShowMessage("DOCA_CITY_MANDATORY"), "Fenvato.APISManager");
                CityBox.Focus();
                return false;
            }

            return true;
        }

        /// <summary>Rebinds the texts and the infant choices to the current language.</summary>
        public void ReBindResourceBundles()
        {
            UIHelper.BindWPFUserControlToResources(this);
            int index = InfantCombo.SelectedIndex < 0 ? 0 : InfantCombo.SelectedIndex;
            InfantCombo.DisplayMemberPath = "ItemValue";
            InfantCombo.SelectedValuePath = "ItemName";
            InfantCombo.ItemsSource = APISLanguages.ApisCurrentChoiceLists.Where(s => s.ListName.ToUpper().Equals("ALL_INFANT")).FirstOrDefault().ChoiceItems;
            InfantCombo.SelectedIndex = index;
        }

        private void CountryBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UIHelper.CountryLostKeyboardFocus((TextBox)sender);
        }
    }
}

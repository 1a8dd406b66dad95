using System.Windows;
using System.Windows.Controls;

namespace Fenvato.EMDGenerator
{
    /// <summary>
    /// Interaction logic for Country.xaml
    /// </summary>
    public partial class Country : Window
    {
        public Country()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(Country_Loaded);
            btnOK.Click += new RoutedEventHandler(btnOK_Click);
            btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // SelectedValue is null when nothing is picked, so pressing OK with no choice leaves
            // the window open without writing the setting.
            if (cmbCountry.SelectedValue == null)
                return;
            BSPHandler.AddCountryInAppSetting("Country", cmbCountry.SelectedValue.ToString(), BSPHandler.ReadorWrite.WriteConfig);            
            this.Close();
        }

        void Country_Loaded(object sender, RoutedEventArgs e)
        {
            // The list is filled on Loaded, not in the constructor, and comes back empty when the
            // XMLs folder is absent.
            cmbCountry.ItemsSource = BSPHandler.FillCountries();
            cmbCountry.AllowDrop = true;
        }
    }
}

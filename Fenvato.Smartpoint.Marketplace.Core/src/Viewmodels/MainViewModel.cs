using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Marketplace.Core.Licensing;

namespace Fenvato.Smartpoint.Marketplace.Core.Viewmodels
{
    /// <summary>
    /// The marketplace client's state: the signed-in user, the packages offered, and the products
    /// installed with a valid licence.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        private UserModel loginAs;

        private List<ClientProductInfo> licensedProducts = new List<ClientProductInfo>();

        public MainViewModel()
        {
            AvailablePackages = new ObservableCollection<PluginsPackageModel>();
        }

        public UserModel LoginAs
        {
            get { return loginAs; }
            set { loginAs = value; OnPropertyChanged("LoginAs"); }
        }

        public ObservableCollection<PluginsPackageModel> AvailablePackages { get; private set; }

        public IEnumerable<ClientProductInfo> LicensedProducts
        {
            get { return licensedProducts; }
        }

        /// <summary>
        /// Reloads the installed products whose licence is in force (ClientLicenseManager.IsInForce).
        /// </summary>
        public void RefreshLicensedProducts(ClientLicenseManager clientLicenseManager)
        {
            licensedProducts = clientLicenseManager.GetInstalledProducts().Where(p => ClientLicenseManager.IsInForce(p.PluginLicense)).ToList();
            OnPropertyChanged("LicensedProducts");
        }
    }
}

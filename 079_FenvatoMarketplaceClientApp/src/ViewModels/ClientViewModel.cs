/*
 * Drives the client's main screen. It owns one MainViewModel, keeps a list of categories built by
 * grouping licensed products by platform, and exposes a single ProductsView that shows either
 * installed products or available update packages. Initialize must run before any category or
 * update switch, because it loads licensed products and creates the first view.
 * ShowInstalledAppsInCategory and ShowAvailableUpdates either refresh the current view or rebuild
 * it when the display kind changes. The same MainViewModel is passed to DownloadsModel, so the
 * download and install commands act on the packages its callback cycle places in
 * AvailablePackages.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Fenvato.Marketplace.Common;
using Fenvato.Smartpoint.Marketplace.Core.Licensing;
using Fenvato.Smartpoint.Marketplace.Core.Viewmodels;

namespace Fenvato.Marketplace.Client.App.ViewModels
{
    public class ClientViewModel : INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// Records which source ProductsView was built from, so a switch can either reuse the view
        /// with Refresh or must rebuild it.
        /// </summary>
        private enum DisplayType { Installed, Updates }

        public ClientViewModel(ClientLicenseManager clientLicenseManager)
        {
            this.clientLicenseManager = clientLicenseManager;

            currentDisplay = DisplayType.Installed;

            mpMainViewModel = new MainViewModel();

            Categories = new ObservableCollection<AppCategory>();
            ProductsView = null;
            currentCategory = null;

            // When the stored login data is valid, the LoginViewModel constructor calls the
            // authentication service right here.
            LoginViewModel = new LoginViewModel(MarketplaceLoginHelper.Instance.LoginData);

            downlaodsModel = new Models.DownloadsModel(mpMainViewModel);

            DownloadCommand = new DelegateCommand(OnDownloadCommand);
            InstallCommand = new DelegateCommand(OnInstallCommand);
        }
        #endregion

        /// <summary>
        /// Should follow a login: LoginAs is copied into the main view model before the cycle
        /// starts, and it is null if nobody has logged in.
        /// </summary>
        public void StartCallbackCycle()
        {
            mpMainViewModel.LoginAs = LoginViewModel.LoginAs;
            downlaodsModel.StartCallbackHomeCycle();
        }

        public void CancelAllPendingTasks()
        {
            downlaodsModel.CancelAllPendingTasks();
        }

        /// <summary>
        /// Opens the install dialog modally. Only when the dialog reports Installed is the package
        /// removed from AvailablePackages and the licensed products and categories reloaded.
        /// Parameters of any other type are ignored.
        /// </summary>
        private void OnInstallCommand(object obj)
        {
            if (obj is PluginsPackageModel package)
            {
                var iwvm = new InstallWindowViewModel(package);
                var iw = new InstallWindow { DataContext = iwvm };
                iw.ShowDialog();

                if (iwvm.Installed)
                {
                    // remove it from the available packages.
                    mpMainViewModel.AvailablePackages.Remove(package);

                    // refresh the installed packages view
                    RefreshInstalledProductsData();
                }
            }
        }

        private void OnDownloadCommand(object obj)
        {
            var package = obj as PluginsPackageModel;
            if (package == null)
                return;

            downlaodsModel.EnqueueDownload(package);
        }


        public LoginViewModel LoginViewModel
        {
            get;
            private set;
        }


        #region Viewmodel

        #region Categories And Views Support

        /// <summary>
        /// Rebuilds the same ObservableCollection in place so existing bindings see the change. For
        /// example, products on platforms X, X and Y give two entries: X with Count 2 and Y with
        /// Count 1.
        /// </summary>
        internal void RefreshCategories()
        {
            // refresh categories based on the latest licensed products
            Categories.Clear();
            var list = mpMainViewModel.LicensedProducts.GroupBy(lp => lp.PluginLicense.Platform)
                                                       .Select(cg => new AppCategory
                                                       {
                                                           Name = cg.Key,
                                                           Count = cg.Count()
                                                       });
            foreach (var item in list)
            {
                Categories.Add(item);
            }
        }

        /// <summary>
        /// Wraps each licensed product in a PackageInfoViewModel, applies the category filter and
        /// raises ProductsView so bound controls pick up the new view.
        /// </summary>
        internal void RefreshViewForInstalledProducts()
        {
            currentDisplay = DisplayType.Installed;
            ProductsView = CollectionViewSource.GetDefaultView(MPViewModel.LicensedProducts.Select(lp => new PackageInfoViewModel(lp)));
            ProductsView.Filter = FilterProductsViewByCategory;
            OnPropertyChanged("ProductsView");
        }

        /// <summary>
        /// Views AvailablePackages directly, filtered by the package type last passed to
        /// ShowAvailableUpdates.
        /// </summary>
        internal void RefreshViewForAvailableUpdates()
        {
            currentDisplay = DisplayType.Updates;
            ProductsView = CollectionViewSource.GetDefaultView(MPViewModel.AvailablePackages);
            ProductsView.Filter = FilterProductsViewByPackageType;
            OnPropertyChanged("ProductsView");
        }
        /// <summary>
        /// Hides items that are not PackageInfoViewModel. With no category selected every installed
        /// product passes; otherwise only products whose Platform equals the category name pass.
        /// </summary>
        private bool FilterProductsViewByCategory(object o)
        {
            var pkg = o as PackageInfoViewModel;
            if (pkg == null)
                return false;

            return currentCategory == null || pkg.Platform == currentCategory.Name;
        }
        /// <summary>
        /// Keeps only PluginsPackageModel items whose type equals the stored packageType, which
        /// holds the enum default until ShowAvailableUpdates sets it.
        /// </summary>
        private bool FilterProductsViewByPackageType(object o)
        {
            var pkg = o as PluginsPackageModel;
            if (pkg == null)
                return false;

            return pkg.PackageType == packageType;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Apps and plugins permanently installed on this client environment.
        /// </summary>
        public MainViewModel MPViewModel { get { return mpMainViewModel; } }

        /// <summary>
        /// The categories for installed plugins.
        /// </summary>
        public ObservableCollection<AppCategory> Categories { get; private set; }

        /// <summary>
        /// Requires Initialize to have run, because the Refresh path reuses the existing
        /// ProductsView. Coming from the updates display, the view is rebuilt instead.
        /// </summary>
        public void ShowInstalledAppsInCategory(AppCategory category)
        {
            currentCategory = category;

            if (currentDisplay == DisplayType.Installed)
            {
                ProductsView.Refresh();
            }
            else
            {
                RefreshViewForInstalledProducts();
            }
        }

        /// <summary>
        /// Clears the category and stores the type before filtering, so the filter reads the new
        /// type whether the view is refreshed or rebuilt.
        /// </summary>
        public void ShowAvailableUpdates(PackageTypeEnum packageType)
        {
            currentCategory = null;

            this.packageType = packageType;

            if (currentDisplay == DisplayType.Updates)
            {
                ProductsView.Refresh();
            }
            else
            {
                RefreshViewForAvailableUpdates();
            }
        }

        /// <summary>
        /// The view for displaying the packages in the Client!
        /// The contents will be filtered based on the current selected catagory!
        /// </summary>
        public ICollectionView ProductsView
        {
            get;
            private set;
        }

        #endregion

        #region Commands

        public ICommand DownloadCommand
        {
            get;
            private set;
        }

        public ICommand InstallCommand
        {
            get;
            private set;
        }
        #endregion

        #endregion

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event to a local first, so a handler removed between the null check and the
        /// call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Initialization logic

        /// <summary>
        /// Loads licensed products and categories, then builds the installed view.
        /// </summary>
        public void Initialize()
        {
            RefreshInstalledProductsData();
            RefreshViewForInstalledProducts();
        }

        /// <summary>
        /// Reloads licensed products through the license manager first, because the categories are
        /// grouped from that list.
        /// </summary>
        private void RefreshInstalledProductsData()
        {
            mpMainViewModel.RefreshLicensedProducts(clientLicenseManager);
            // refresh the categories
            RefreshCategories();
        }

        #endregion
        /// <summary>
        /// Starts on the installed display; the constructor assigns the same value again.
        /// </summary>
        ClientViewModel.DisplayType currentDisplay = ClientViewModel.DisplayType.Installed;

        private readonly MainViewModel mpMainViewModel;
        private readonly ClientLicenseManager clientLicenseManager;
        private AppCategory currentCategory;
        private Models.DownloadsModel downlaodsModel;
        private PackageTypeEnum packageType;
    }
}

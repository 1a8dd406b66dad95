/*
 * Code-behind of the client window, which forwards button clicks and category selection to the
 * ClientViewModel set as the window's DataContext. Each handler calls one view-model method and
 * holds no state of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Fenvato.Marketplace.Client.App.ViewModels;
using Fenvato.Smartpoint.Marketplace.Core.Viewmodels;

namespace Fenvato.Marketplace.Client.App
{
    /// <summary>
    /// The client window: the installed products by category, or the available plugin updates.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private ClientViewModel ViewModel
        {
            // Casts on every access, so the handlers need DataContext to be a ClientViewModel
            // before any click. Any other type makes the cast throw, and an unset DataContext
            // yields null.
            get { return (ClientViewModel)DataContext; }
        }

        private void OnInstalledClick(object sender, RoutedEventArgs e)
        {
            // Passes no category, unlike OnCategorySelected, which passes the one the user chose.
            ViewModel.ShowInstalledAppsInCategory(null);
        }

        private void OnCategorySelected(object sender, SelectionChangedEventArgs e)
        {
            // The as cast yields null when nothing is selected or the item is not an AppCategory,
            // and then the call is the same as the one OnInstalledClick makes.
            ViewModel.ShowInstalledAppsInCategory(CategoryList.SelectedItem as AppCategory);
        }

        private void OnAvailableClick(object sender, RoutedEventArgs e)
        {
            // Requests updates of the Plugin package type only.
            ViewModel.ShowAvailableUpdates(PackageTypeEnum.Plugin);
        }
    }
}

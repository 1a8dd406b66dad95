using System.Windows;
using System.Windows.Controls;
using Fenvato.ClientProfileViewer.ViewModels;

namespace Fenvato.ClientProfileViewer.Views
{
    /// <summary>
    /// The client profile search: company and person name, the profiles found as a tree, and the
    /// lines of the chosen profile's files. It binds to a ClientProfileSearchControlViewModel.
    /// </summary>
    public partial class ClientProfileSearchControl : UserControl
    {
        public ClientProfileSearchControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the profile chosen in the tree to the view model, which loads its files.
        /// </summary>
        private void ProfilesTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var viewModel = DataContext as ClientProfileSearchControlViewModel;
            if (viewModel != null && viewModel.TreeViewItemChanged.CanExecute(e.NewValue))
            {
                viewModel.TreeViewItemChanged.Execute(e.NewValue);
            }
        }
    }
}

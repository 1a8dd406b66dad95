/*
 * Code-behind that only loads the change-passwords layout; Plugin.RegisterServices registers this
 * view in the container.
 */
using System.Windows.Controls;
using Fenvato.MvvmHelper;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Views
{
    /// <summary>
    /// Interaction logic for ChangePasswordsView.xaml
    /// </summary>
    public partial class ChangePasswordsView : ValidationUserControl
    {
        public ChangePasswordsView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Only loads its layout; unlike the other views here it derives from plain UserControl.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Views
{
    /// <summary>
    /// Interaction logic for PasswordsView.xaml
    /// </summary>
    public partial class PasswordsView : UserControl
    {
        public PasswordsView()
        {
            InitializeComponent();
        }
    }
}

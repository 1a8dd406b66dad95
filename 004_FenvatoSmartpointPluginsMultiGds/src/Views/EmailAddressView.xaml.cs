/*
 * Code-behind that only loads the e-mail address layout; Plugin.RegisterServices registers this
 * view in the container.
 */
using System.Windows.Controls;
using Fenvato.MvvmHelper;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Views
{
    /// <summary>
    /// Interaction logic for EmailAddressView.xaml
    /// </summary>
    public partial class EmailAddressView : ValidationUserControl
    {
        public EmailAddressView()
        {
            InitializeComponent();
        }
    }
}

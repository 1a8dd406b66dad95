/*
 * Declares SignOnView, which only loads its layout; Plugin.RegisterServices registers it in the
 * container.
 */
using System.Windows.Controls;
using Fenvato.MvvmHelper;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Views
{
    /// <summary>
    /// Interaction logic for SignOnView.xaml
    /// </summary>
    public partial class SignOnView : ValidationUserControl
    {
        public SignOnView()
        {
            InitializeComponent();
        }
    }
}

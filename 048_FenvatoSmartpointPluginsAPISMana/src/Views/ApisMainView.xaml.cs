using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.APISManager.Views
{
    /// <summary>
    /// The APIS Manager window: the APIS blocks of every passenger; it binds to an
    /// ApisMainViewModel.
    /// </summary>
    public partial class ApisMainView : UserControl
    {
        public ApisMainView()
        {
            InitializeComponent();
        }
    }
}

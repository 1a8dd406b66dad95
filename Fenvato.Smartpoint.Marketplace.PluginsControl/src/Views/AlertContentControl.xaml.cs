using System.Windows.Controls;

namespace Fenvato.Smartpoint.Marketplace.PluginsControl.Views
{
    /// <summary>
    /// The content of a plugins-control alert; its DataContext is an AlertContentControlViewModel.
    /// </summary>
    public partial class AlertContentControl : UserControl
    {
        public AlertContentControl()
        {
            InitializeComponent();
        }
    }
}

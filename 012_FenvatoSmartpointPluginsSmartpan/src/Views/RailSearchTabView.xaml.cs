/*
 * Builds the WPF user control used as the tab's content, loading only its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Views
{
    /// <summary>
    /// Interaction logic for RailSearchTabView.xaml
    /// </summary>
    public partial class RailSearchTabView : UserControl
    {
        public RailSearchTabView()
        {
            InitializeComponent();
        }
    }
}

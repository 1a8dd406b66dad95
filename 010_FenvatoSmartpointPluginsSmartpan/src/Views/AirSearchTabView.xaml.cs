/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Views
{
    /// <summary>
    /// Interaction logic for AirSearchTabView
    /// </summary>
    public partial class AirSearchTabView : UserControl
    {
        public AirSearchTabView()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}

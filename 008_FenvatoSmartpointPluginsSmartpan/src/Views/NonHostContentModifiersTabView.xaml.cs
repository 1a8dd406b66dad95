/*
 * Code-behind for the non-host content modifiers tab, loading its XAML.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    public partial class NonHostContentModifiersTabView : UserControl
    {
        public NonHostContentModifiersTabView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the air modifiers view, which only loads its XAML.
 */
using Fenvato.MvvmHelper;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirPricing.Views
{
    public partial class AirModifiersView : ValidationUserControl
    {
        public AirModifiersView()
        {
            InitializeComponent();
        }
    }
}

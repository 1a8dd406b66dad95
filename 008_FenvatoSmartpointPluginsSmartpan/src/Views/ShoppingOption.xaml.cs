/*
 * Code-behind for ShoppingOption; the constructor loads its XAML.
 */
namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    public partial class ShoppingOption 
    {
        public ShoppingOption()
        {
            InitializeComponent();
        }

    }
}

using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.Views
{
    /// <summary>
    /// A shopping result as a block of the terminal document; its data context is the
    /// <see cref="ShoppingScreenViewModel"/> that holds the option lines.
    /// </summary>
    public class ShoppingScreenView : SmartParagraph
    {
        public ShoppingScreenView(ShoppingScreenViewModel viewModel)
        {
            this.DataContext = viewModel;
        }
    }
}

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels
{
    /// <summary>
    /// A shopping result shown in the terminal (the data context of its
    /// <see cref="Views.ShoppingScreenView"/>): its option lines, in the order shown.
    /// </summary>
    public class ShoppingScreenViewModel : SimpleViewModelBase
    {
        public ShoppingScreenViewModel(IEnumerable<ShoppingOptionViewModelBase> shoppingOptions)
        {
            this.GetShoppingOption = new ObservableCollection<ShoppingOptionViewModelBase>(shoppingOptions);
        }

        /// <summary>
        /// Gets the option lines of the result, in the order shown.
        /// </summary>
        public ObservableCollection<ShoppingOptionViewModelBase> GetShoppingOption { get; private set; }
    }
}

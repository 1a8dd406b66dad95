namespace Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.Interfaces
{
    using Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.Models;

    /// <summary>
    /// An option line of the content broker's shopping module.
    /// </summary>
    public interface IShoppingOptionViewModel
    {
        /// <summary>
        /// Gets the content broker's state of the option.
        /// </summary>
        ShoppingOptionModel ShoppingOption { get; }
    }
}

using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.Wishlist.ViewModels
{
    /// <summary>
    /// One option in the trip quote (wishlist) basket, kept for the terminal connection and PCC it
    /// was shopped in.
    /// </summary>
    public abstract class WishlistOptionViewModelBase
    {
        public Connection Connection { get; set; }

        public string Pcc { get; set; }
    }
}

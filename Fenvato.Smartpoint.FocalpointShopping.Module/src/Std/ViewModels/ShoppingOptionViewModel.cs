namespace Fenvato.Smartpoint.FocalpointShopping.Module.Std.ViewModels
{
    using Fenvato.Smartpoint.CommonLibrary.Shopping;

    /// <summary>
    /// An option line of the standard (host) shopping module; it books, rebooks and adds to the
    /// trip quotes as the shared shopping services do.
    /// </summary>
    public class ShoppingOptionViewModel : SharedServices.ViewModels.ShoppingOptionViewModel
    {
        public ShoppingOptionViewModel(FlightShopOption shopOption, bool isUnbookedRequest, bool isMoreDisplay, bool isBestBuyDisplay, int itineraryIndex, int lineNumber, bool isSameDayFlights, bool twoFSInTEControl)
            : base(shopOption, isUnbookedRequest, isMoreDisplay, isBestBuyDisplay, itineraryIndex, lineNumber, isSameDayFlights, twoFSInTEControl)
        {
        }
    }
}

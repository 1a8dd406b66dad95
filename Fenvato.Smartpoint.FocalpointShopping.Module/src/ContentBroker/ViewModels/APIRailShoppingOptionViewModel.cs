namespace Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.ViewModels
{
    using Fenvato.Smartpoint.CommonLibrary.Shopping;
    using Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.Interfaces;
    using Fenvato.Smartpoint.FocalpointShopping.Module.ContentBroker.Models;

    /// <summary>
    /// A rail option line of the content broker's shopping module (API rail). Booking it marks the
    /// option as the one chosen for selling, so the sell can check its risks.
    /// </summary>
    public class APIRailShoppingOptionViewModel : Std.ViewModels.ShoppingOptionViewModel, IShoppingOptionViewModel
    {
        public APIRailShoppingOptionViewModel(FlightShopOption shopOption, bool isUnbookedRequest, bool isMoreDisplay, bool isBestBuyDisplay, int itineraryIndex, int lineNumber, bool isSameDayFlights, bool twoFSInTEControl)
            : base(shopOption, isUnbookedRequest, isMoreDisplay, isBestBuyDisplay, itineraryIndex, lineNumber, isSameDayFlights, twoFSInTEControl)
        {
            this.ShoppingOption = new ShoppingOptionModel();
        }

        /// <summary>
        /// Gets the content broker's state of the option.
        /// </summary>
        public ShoppingOptionModel ShoppingOption { get; private set; }

        protected override void Book(bool rebook)
        {
            this.ShoppingOption.IsShoppingOptionSelected = true;
            base.Book(rebook);
        }
    }
}

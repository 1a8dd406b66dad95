using System.Collections.ObjectModel;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Shopping;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.Helpers;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels
{
    /// <summary>
    /// One option line of a shopping result: the priced option it shows and the action links that
    /// the shopping extensions add to its toolbar.
    /// </summary>
    public abstract class ShoppingOptionViewModelBase : SimpleViewModelBase
    {
        protected ShoppingOptionViewModelBase()
        {
            this.CustomActionToolbar = new ObservableCollection<CustomActionViewModelBase>();
            this.SegmentList = new ObservableCollection<ShoppingSegmentHelper>();
        }

        /// <summary>
        /// Gets or sets the priced flight option shown by the line.
        /// </summary>
        public CommonLibrary.Shopping.FlightShopOption ShopOption { get; set; }

        /// <summary>
        /// Gets the action links shown in the option's toolbar, in the order they were added.
        /// </summary>
        public ObservableCollection<CustomActionViewModelBase> CustomActionToolbar { get; private set; }

        /// <summary>
        /// Gets the flight lines of the option's itinerary, in the order shown.
        /// </summary>
        public ObservableCollection<ShoppingSegmentHelper> SegmentList { get; private set; }
    }
}

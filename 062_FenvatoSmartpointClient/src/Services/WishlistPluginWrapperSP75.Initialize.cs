using System;
using Fenvato.Core.Events;
using Fenvato.Core.Interfaces;
using Fenvato.Smartpoint.Plugins.Wishlist.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.SmartpointClient.Services
{
    public partial class WishlistPluginWrapperSP75
    {
        /// <summary>
        /// Starts following the wishlist basket: its changes go to the given action as trip quote
        /// changes. Called more than once, it only takes the new populator and action. False when
        /// the wishlist plug-in cannot be reached.
        /// </summary>
        public bool Initialize(
            Func<HotelSearch, string, ISearchParameters> searchParameterPopulatorFunc,
            Action<TripQuoteChangedArgs> collectionChangedParam)
        {
            loggingService.LogInfo();

            searchParameterPopulator = searchParameterPopulatorFunc;
            collectionChanged = collectionChangedParam;
            if (initialized)
            {
                return true;
            }

            try
            {
                WishlistOptions.Collection.CollectionChanged += WishlistOptionsCollectionChanged;
                initialized = true;
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                Handle(ex);
            }

            return initialized;
        }
    }
}

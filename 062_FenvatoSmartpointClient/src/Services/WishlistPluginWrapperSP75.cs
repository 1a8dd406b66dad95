/*
 * Exposes the host's wishlist hotel options as trip quotes for the terminal connection and PCC
 * currently in use. Reads go through IsCurrentTripQuote and GetTripQuote. Removal looks quotes up
 * in both the full and the filtered wishlist collections. Collection changes are translated into
 * TripQuoteChangedArgs and passed to the collectionChanged callback. UpdateTripQuotesBasket, run
 * by the base class on environment changes, republishes the whole basket.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Fenvato.Core.Domain;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.SmartpointClient.Services.Interfaces;
using Fenvato.Core.Events;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Wishlist.Helpers;
using Fenvato.Smartpoint.Plugins.Wishlist.ShopHotelOption.ViewModels;
using Fenvato.Smartpoint.Plugins.Wishlist.ViewModels;

namespace Fenvato.SmartpointClient.Services
{
    public partial class WishlistPluginWrapperSP75 : WishlistPluginWrapperSP, IWishlistPluginWrapper
    {
        public WishlistPluginWrapperSP75(
            IRateInfoFactory rateInfoFactory,
            IExceptionHandler exceptionHandler,
            IHotelInfoFactory hotelInfoFactory,
            ILoggingService loggingService)
        {
            this.rateInfoFactory = rateInfoFactory;
            this.exceptionHandler = exceptionHandler;
            this.hotelInfoFactory = hotelInfoFactory;
            this.loggingService = loggingService;
        }
        /// <summary>
        /// Invoked with ?. so notifications are silently dropped while nothing is assigned.
        /// </summary>
        private Action<TripQuoteChangedArgs> collectionChanged;

        public IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false)
        {
            loggingService.LogInfo();

            ObservableCollection<WishlistOptionViewModelBase> collection = WishlistOptions.Collection;
            // The wishlist collection can be absent, in which case there are no quotes.
            if (collection == null)
                return Enumerable.Empty<TripQuote>();

            // ToArray evaluates the connection and PCC filter immediately, so the result does not
            // change if the terminal connection changes later.
            return collection.OfType<WishlistHotelOptionViewModel>()
                    .Where(IsCurrentTripQuote)
                    .Select(w => GetTripQuote(w, lightweight))
                    .ToArray();
        }

        public void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes)
        {
            loggingService.LogInfo();

            // Remove items from wishlist
            var collection = WishlistOptions.Collection;
            var filteredCollection = WishlistOptions.FilteredCollection;
            // Materialized once so the input is enumerated a single time and can be indexed.
            var tripQuotesList = tripQuotes.ToList();
            for (var i = 0; i < tripQuotesList.Count; i++)
            {
                var t = tripQuotesList[i];
                // Pauses 150 ms between removals but not before the first one; three quotes
                // therefore wait 300 ms in total.
                if (i > 0)
                    Thread.Sleep(150);

                // Matches by building a lightweight quote for each option and comparing with
                // Equals. Only the first match is removed, and options from any PCC qualify.
                var existing = collection?.OfType<WishlistHotelOptionViewModel>().FirstOrDefault(o => GetTripQuote(o, true).Equals(t));
                if (existing != null)
                    collection.Remove(existing);
                // The filtered view is searched on its own, since its entries are removed
                // separately from the full collection.
                var existingFiltered = filteredCollection?.OfType<WishlistHotelOptionViewModel>().FirstOrDefault(o => GetTripQuote(o, true).Equals(t));
                if (existingFiltered != null)
                    filteredCollection.Remove(existingFiltered);
            }
            // Counts are refreshed once, after all removals.
            WishlistOptions.RefreshCountOptions();
        }

        private void WishlistOptionsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            loggingService.LogInfo();

            try
            {
                var action = e.Action;
                // Added items are limited to the current connection and PCC and converted in full.
                // Removed items are not filtered and are converted lightweight, so removals from
                // any PCC are reported.
                var newItems = e.NewItems?.OfType<WishlistHotelOptionViewModel>().Where(IsCurrentTripQuote).Select(w => GetTripQuote(w)).ToArray();
                var oldItems = e.OldItems?.OfType<WishlistHotelOptionViewModel>().Select(w => GetTripQuote(w, true)).ToArray();

                // Count is the number of current-PCC hotel options after the change, or 0 without
                // a collection.
                int count = WishlistOptions.Collection?.OfType<WishlistHotelOptionViewModel>().Count(IsCurrentTripQuote) ?? 0;

                // Changes with no hotel options, such as a Reset whose item lists are null, raise
                // no notification.
                if ((newItems != null && newItems.Any()) || (oldItems != null && oldItems.Any()))
                {
                    // The action is cast by numeric value, so TripQuoteAction values must line up
                    // with NotifyCollectionChangedAction.
                    collectionChanged?.Invoke(new TripQuoteChangedArgs
                    {
                        Action = (TripQuoteAction)action,
                        NewItems = newItems,
                        OldItems = oldItems,
                        Count = count
                    });
                }
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                // Plugin loading failures are reported. Anything else is rethrown from this event
                // handler to the code that changed the collection.
                Handle(ex);
            }
        }


        protected override void UpdateTripQuotesBasket()
        {
            loggingService.LogInfo();
            try
            {
                var options = WishlistOptions.Collection?.OfType<WishlistHotelOptionViewModel>() ?? Enumerable.Empty<WishlistHotelOptionViewModel>();
                // Current-PCC options are converted in full, and all others only lightweight.
                var currentItems = options.Where(IsCurrentTripQuote).Select(w => GetTripQuote(w)).ToList();
                var otherItems = options.Where(t => !IsCurrentTripQuote(t)).Select(w => GetTripQuote(w, true)).ToList();

                // Remove is sent before Add, so a subscriber drops quotes of other connections or
                // PCCs first. For example, with 2 current and 3 other options: Remove with 3 items
                // and Count 2, then Add with 2 items and Count 2.
                if (otherItems.Any())
                {
                    collectionChanged?.Invoke(new TripQuoteChangedArgs
                    {
                        Action = TripQuoteAction.Remove,
                        OldItems = otherItems,
                        Count = currentItems.Count()
                    });
                }

                if (currentItems.Any())
                {
                    collectionChanged?.Invoke(new TripQuoteChangedArgs
                    {
                        Action = TripQuoteAction.Add,
                        NewItems = currentItems,
                        Count = currentItems.Count()
                    });
                }
            }
            catch (Exception e)
            {
                loggingService.LogError(e);
                Handle(e);
            }
        }

        private static bool IsCurrentTripQuote(WishlistHotelOptionViewModel model)
        {
            // Uses the connection of the active terminal control at the moment of the call.
            Connection currentConnection = UIHelper.Instance.CurrentTEControl.Connection;

            bool samePcc = (model.Connection == currentConnection &&
                            model.Pcc == currentConnection.HostUserSettings.CurrentPcc);
            return samePcc;
        }
    }
}

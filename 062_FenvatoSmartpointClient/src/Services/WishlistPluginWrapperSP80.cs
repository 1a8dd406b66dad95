/*
 * Turns the Smartpoint 8.0 wishlist basket's hotel options into TripQuote objects and keeps only
 * those whose connection and PCC match the active terminal, via IsCurrentTripQuote. Callers can
 * read these quotes or remove them from both the basket and the filtered basket. Basket changes
 * and full basket refreshes become TripQuoteChangedArgs that go to the single collectionChanged
 * callback. Quotes being added or listed are built in full, while quotes used only for matching or
 * removal are built in lightweight form.
 */
namespace Fenvato.SmartpointClient.Services
{
    using Fenvato.Core.Domain;
    using Fenvato.Core.Events;
    using Fenvato.Core.Interfaces;
    using Fenvato.Core.Services;
    using Fenvato.SmartpointClient.Factories.Interfaces;
    using Fenvato.SmartpointClient.Services.Interfaces;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Plugins.Wishlist.Helpers;
    using Fenvato.Smartpoint.Plugins.Wishlist.ShopHotelOption.ViewModels;
    using Fenvato.Smartpoint.Plugins.Wishlist.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Collections;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Provides a wrapper for all Wishlist plugin Smartpoint 8.0 Specific calls
    /// </summary>
    public partial class WishlistPluginWrapperSP80 : WishlistPluginWrapperSP, IWishlistPluginWrapper
    {
        #region Fields
        /// <summary>
        /// Single receiver of change notifications; while it is null, every notification is dropped
        /// silently because of the null-conditional Invoke.
        /// </summary>
        private Action<TripQuoteChangedArgs> collectionChanged;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="WishlistPluginWrapperSP80"/> class.
        /// </summary>
        /// <param name="rateInfoFactory">The rate information factory.</param>
        /// <param name="exceptionHandler">The client exception handler.</param>
        /// <param name="hotelInfoFactory">The hotel information factory.</param>
        /// <param name="loggingService">The Logging Service.</param>
        public WishlistPluginWrapperSP80(IRateInfoFactory rateInfoFactory, IExceptionHandler exceptionHandler, IHotelInfoFactory hotelInfoFactory, ILoggingService loggingService)
        {
            // Every method here except IsCurrentTripQuote calls loggingService first, so a null
            // service would make each of them throw.
            this.rateInfoFactory = rateInfoFactory;
            this.exceptionHandler = exceptionHandler;
            this.hotelInfoFactory = hotelInfoFactory;
            this.loggingService = loggingService;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Gets the current trip quote.
        /// </summary>
        /// <param name="lightweight">if set to <c>true</c>, only the minimum amount of information will be copied over.</param>
        /// <returns>The trip quote</returns>
        public IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false)
        {
            loggingService.LogInfo();

            // A null basket yields an empty sequence instead of throwing.
            var basket = WishlistOptions.Basket;
            if (basket == null)
            {
                return Enumerable.Empty<TripQuote>();
            }

            // ToArray gives the caller a snapshot, so GetTripQuote runs once per option rather
            // than on each enumeration; unlike removal and the count, this does not filter on
            // IsActiveHotel.
            return basket.OfType<WishlistHotelOptionViewModel>()
                .Where(IsCurrentTripQuote)
                .Select(w => this.GetTripQuote(w, lightweight))
                .ToArray();
        }

        /// <summary>
        /// Removes the specified trip quotes.
        /// </summary>
        /// <param name="tripQuotes">The trip quotes.</param>
        public void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes)
        {
            loggingService.LogInfo();

            ObservableCollection<WishlistOptionViewModelBase> basket = WishlistOptions.Basket;
            ObservableCollection<WishlistOptionViewModelBase> filteredBasket = WishlistOptions.FilteredBasket;

            // Enumerates the input once, so the loop can index it and know its count.
            List<TripQuote> tripQuoteList = tripQuotes.ToList();
            for (int i = 0; i < tripQuoteList.Count; i++)
            {
                // Pauses between removals but not before the first, so three quotes block the
                // calling thread for two pauses, 300 ms in all.
                if (i > 0)
                {
                    Thread.Sleep(150);
                }

                var tripQuote = tripQuoteList[i];
                // A match is found by building a lightweight quote for each active hotel and
                // comparing it with Equals; only the first match is removed, so a quote listed
                // twice in the input removes two options.
                var bRemove = basket?.OfType<WishlistHotelOptionViewModel>()
                    .FirstOrDefault(o => o.IsActiveHotel && this.GetTripQuote(o, true).Equals(tripQuote));
                if (bRemove != null)
                {
                    basket.Remove(bRemove);
                }

                // The filtered basket is searched on its own, so an option present in only one of
                // the two collections is still removed there.
                var fRemove = filteredBasket?.OfType<WishlistHotelOptionViewModel>()
                    .FirstOrDefault(o => o.IsActiveHotel && this.GetTripQuote(o, true).Equals(tripQuote));
                if (fRemove != null)
                {
                    filteredBasket.Remove(fRemove);
                }
            }

            // Counts are refreshed once after the loop, even when nothing matched.
            WishlistOptions.RefreshCountOptions();
        }

        /// <summary>
        /// Handles the CollectionChanged event of the Wishlist Options basket.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void WishlistOptionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            loggingService.LogInfo();
            try
            {
                NotifyCollectionChangedAction action = e.Action;
                // New items are limited to the current trip and built in full, but old items are
                // not filtered and are built lightweight, so removals made under another
                // connection are still reported; missing NewItems or OldItems give null arrays.
                TripQuote[] newItems = e.NewItems?.OfType<WishlistHotelOptionViewModel>()
                    .Where(IsCurrentTripQuote)
                    .Select(w => this.GetTripQuote(w, false))
                    .ToArray();

                TripQuote[] oldItems = e.OldItems?.OfType<WishlistHotelOptionViewModel>()
                    .Select(w => this.GetTripQuote(w, true))
                    .ToArray();

                ObservableCollection<WishlistOptionViewModelBase> basket = WishlistOptions.Basket;

                // Count is the number of active current-trip hotels left in the basket after the
                // change, or 0 when the basket is null.
                int count = basket?.OfType<WishlistHotelOptionViewModel>().Where(x => x.IsActiveHotel).Count(IsCurrentTripQuote) ?? 0;

                // The action is converted by numeric value, so the two enums must keep matching
                // values.
                TripQuoteChangedArgs args = new TripQuoteChangedArgs
                {
                    Action = (TripQuoteAction)action,
                    NewItems = newItems,
                    OldItems = oldItems,
                    Count = count,
                };

                this.collectionChanged?.Invoke(args);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and handed to Handle, not rethrown, so the raiser of the
                // event never sees them.
                loggingService.LogError(ex);
                Handle(ex);
            }
        }

        /// <summary>
        /// Updates the trip quotes basket.
        /// </summary>
        protected override void UpdateTripQuotesBasket()
        {
            loggingService.LogInfo();

            try
            {
                // No null check on Basket here; a null basket throws, ends in the catch block, and
                // no args are sent.
                IEnumerable<WishlistHotelOptionViewModel> basket = WishlistOptions.Basket.OfType<WishlistHotelOptionViewModel>();
                List<TripQuote> tripQuotes = basket.Where(IsCurrentTripQuote).Select(w => this.GetTripQuote(w, false)).ToList();
                // Options outside the current trip are reported as removed, using lightweight
                // quotes.
                List<TripQuote> noTripQuotes = basket.Where(t => !IsCurrentTripQuote(t)).Select(w => this.GetTripQuote(w, true)).ToList();

                // Remove is sent before Add, and both carry the current-trip count: with 2 current
                // options and 1 other, Remove carries 1 old item with Count 2, then Add carries 2
                // new items with Count 2.
                if (noTripQuotes.Any())
                {
                    TripQuoteChangedArgs args = new TripQuoteChangedArgs
                    {
                        Action = TripQuoteAction.Remove,
                        OldItems = noTripQuotes,
                        Count = tripQuotes.Count(),
                    };

                    this.collectionChanged?.Invoke(args);
                }

                // Add is sent only if at least one built quote is non-null.
                if (tripQuotes.Any(x => x != null))
                {
                    TripQuoteChangedArgs args = new TripQuoteChangedArgs
                    {
                        Action = TripQuoteAction.Add,
                        NewItems = tripQuotes,
                        Count = tripQuotes.Count(),
                    };

                    this.collectionChanged?.Invoke(args);
                }
            }
            catch (Exception ex)
            {
                loggingService.LogError(ex);
                Handle(ex);
            }
        }

        /// <summary>
        /// Determines whether the specified model is part of the current trip.
        /// </summary>
        /// <param name="model">The wishlist option.</param>
        /// <returns>If the wishlist option matches the current Smartpoint connection and hosted user.</returns>
        private static bool IsCurrentTripQuote(WishlistHotelOptionViewModel model)
        {
            // The active terminal's connection is read on every call, so results follow whichever
            // terminal control is current at that moment.
            Fenvato.Smartpoint.Common.Connection connection = UIHelper.Instance.CurrentTEControl.Connection;
            return model.Connection == connection && model.Pcc == connection.HostUserSettings.CurrentPcc;
        }
        #endregion
    }
}

/*
 * Base for the wishlist plugin wrappers. The constructor subscribes to three host environment
 * events: user emulation, workarea change and terminal connection change. Each of them runs the
 * subclass's UpdateTripQuotesBasket. Handle turns plugin loading failures into a reported client
 * error and lets every other exception propagate. Subclasses assign the protected fields, and
 * Handle needs exceptionHandler to be set before it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Fenvato.Core.Domain;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.Core.Exceptions;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Tracking;
using Fenvato.TravelData.Search;
using Fenvato.TripAdvisor.JsonClient;

namespace Fenvato.SmartpointClient.Services
{
    public abstract partial class WishlistPluginWrapperSP
    {
        /// <summary>
        /// Message wrapped in a SmartpointClientException when Handle sees a plugin loading
        /// failure.
        /// </summary>
        protected const string TripQuoteError = "TRIP QUOTE PLUGIN DOES NOT WORK";

        protected bool initialized;
        protected Func<HotelSearch, string, ISearchParameters> searchParameterPopulator;
        protected IExceptionHandler exceptionHandler;
        protected IHotelInfoFactory hotelInfoFactory;
        protected ILoggingService loggingService;
        protected IRateInfoFactory rateInfoFactory;

        protected WishlistPluginWrapperSP()
        {
            // The handlers are attached to shared singletons and never removed, so every wrapper
            // instance created adds its own set of subscriptions.
            Fenvato.Smartpoint.Helpers.Core.CoreHelper.Instance.OnUserEmulated += (sender, args) => { EnvironmentChanged(); };
            Fenvato.Smartpoint.Helpers.Core.CoreHelper.Instance.OnWorkareaChanged += (sender, args) => { EnvironmentChanged(); };
            Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.OnTerminalConnectionChanged += (sender, args) => { EnvironmentChanged(); };
        }

        protected abstract void UpdateTripQuotesBasket();
        protected void Handle(Exception e)
        {
            // These three types arise when a plugin assembly or member cannot be found or loaded
            // at runtime. They are reported through exceptionHandler instead of reaching the
            // caller.
            if (e is MissingMethodException ||
                e is TypeLoadException ||
                e is System.IO.FileNotFoundException)
            {
                exceptionHandler.Handle(new SmartpointClientException(TripQuoteError));
            }
            else
            {
                // Any other exception propagates to whoever called Handle.
                throw e;
            }
        }
        private void EnvironmentChanged()
        {
            UpdateTripQuotesBasket();
        }

        private static string GenerateHotelSearchCodesCachekey(HotelSearch search)
        {
            // For example, access codes "A" and "B" with no categories give "tvpt_search_AB".
            // Categories, when present, are appended after the codes.
            var result = new StringBuilder("tvpt_search_");
            foreach (var rateAccessCode in search.MultiLevelRateAccessCodes)
            {
                result.Append(rateAccessCode);
            }
            if (search.RateCategories != null)
            {
                foreach (var rateCategory in search.RateCategories)
                {
                    result.Append(rateCategory);
                }
            }
            return result.ToString();
        }


    }

}

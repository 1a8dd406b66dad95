/*
 * Wraps a hotel booking provider and a user settings provider, both made by a factory, and
 * forwards PNR, preference, settings and booking calls to them. InitProviders must run first,
 * because both provider fields stay null until then and every forwarding call uses
 * null-conditional access, so calls made before it return null. BookProperty fills the booking
 * info from the current search parameters and swaps a masked credit card number for the full one
 * found in the open PNR or in the booking preferences. It asks for USD rates before booking but
 * awaits them only after a successful booking, then records tracking and builds a success message.
 * USD rates are shared across calls through MemoryCache.Default for 20 seconds, keyed by the hotel
 * identifier's hash code joined with the rate code.
 */
#region

using Newtonsoft.Json;

#endregion

namespace Fenvato.DataServices.NewSearchBookService.Book
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Caching;
    using System.Security;
    using System.Threading.Tasks;

    using global::Fenvato.Core.Domain;
    using global::Fenvato.Core.Domain.Booking;
    using global::Fenvato.Core.Domain.Pnr;
    using global::Fenvato.Core.Exceptions;
    using global::Fenvato.Core.Helpers;
    using global::Fenvato.Core.Interfaces;
    using global::Fenvato.Core.Interfaces.Hub;
    using global::Fenvato.Core.Interfaces.Models;
    using global::Fenvato.Core.Services;
    using global::Fenvato.Core.Tracking;
    using global::Fenvato.DataServices.NewSearchBookService.Search;

    #endregion

    /// <summary>
    ///     The booking service.
    /// </summary>
    public class BookingService : IBookingService
    {
        private readonly IBookingTrackHelperService bookingTrackHelperService;
        private readonly ILoggingService loggingService;
        private readonly IProvidersFactory providersFactory;
        private readonly ISearchService searchService;

        /// <summary>
        /// Null until InitProviders runs; every member reading these fields uses ?., so calls
        /// before initialization yield null instead of throwing.
        /// </summary>
        private IHotelBookingProvider hotelBookingProvider;
        private IUserSettingsProvider userSettingsProvider;

        /// <summary>
        ///     Initializes a new instance of the <see cref="BookingService" /> class.
        /// </summary>
        /// <param name="searchService">
        ///     The search service.
        /// </param>
        /// <param name="providersFactory">
        ///     The providers factory.
        /// </param>
        /// <param name="loggingService">
        ///     The logging service.
        /// </param>
        /// <param name="bookingTrackHelperService">
        ///     The booking track helper service.
        /// </param>
        public BookingService(
            ISearchService searchService,
            IProvidersFactory providersFactory,
            ILoggingService loggingService,
            IBookingTrackHelperService bookingTrackHelperService)
        {
            this.searchService = searchService;
            this.providersFactory = providersFactory;
            this.loggingService = loggingService;
            this.bookingTrackHelperService = bookingTrackHelperService;
        }

        /// <inheritdoc />
        public List<string> IataNumbers => this.hotelBookingProvider?.IataNumbers;

        /// <inheritdoc />
        public Dictionary<ModifierType, object> BookingModifiers => this.hotelBookingProvider?.GetBookingModifiers();

        /// <summary>
        ///     The init providers.
        /// </summary>
        public void InitProviders()
        {
            this.loggingService.LogInfo();
            // Any earlier providers are replaced, so calling this again sends later calls to the
            // newly created ones.
            this.hotelBookingProvider = this.providersFactory.CreateBookingProvider();
            this.userSettingsProvider = this.providersFactory.CreateUserSettingsProvider();
        }

        /// <summary>
        /// The get client files.
        /// </summary>
        /// <returns>
        /// The list.
        /// </returns>
        public List<IClientFile> GetClientFiles()
        {
            this.loggingService.LogInfo();

            try
            {
                // Null when providers are not initialized. A SignedOffException becomes an empty
                // list so callers can still iterate, and other exceptions propagate.
                return this.hotelBookingProvider?.GetClientFiles();
            }
            catch (SignedOffException e)
            {
                this.loggingService.LogError(e);
                return new List<IClientFile>();
            }
        }

        /// <summary>
        /// Retrieves the details of the currently open PNR
        /// </summary>
        /// <returns>
        /// A PnrDetails object; null if no PNR is open.
        /// </returns>
        public IPnrDetails GetPnrDetails()
        {
            this.loggingService.LogInfo();

            try
            {
                // A SignedOffException yields null, the same result as when no PNR is open; other
                // exceptions propagate.
                return this.hotelBookingProvider?.GetPnrDetails();
            }
            catch (SignedOffException e)
            {
                this.loggingService.LogError(e);
                return null;
            }
        }

        /// <summary>
        /// Same lookup as GetPnrDetails, but a SignedOffException reaches the caller, so a
        /// signed-off session can be told apart from a missing PNR.
        /// </summary>
        public IPnrDetails GetPnrDetailsUnhandledExceptions()
        {
            this.loggingService.LogInfo();
            return this.hotelBookingProvider?.GetPnrDetails();
        }

        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// <returns>
        /// The Fenvato.Core.Interfaces.IUserSettings.
        /// </returns>
        public IUserSettings GetUserSettings()
        {
            this.loggingService.LogInfo();
            return this.userSettingsProvider?.GetUserSettings();
        }

        /// <summary>
        /// The get booking preferences.
        /// </summary>
        /// <param name="hotelIdentifier">
        /// The hotel code.
        /// </param>
        /// <param name="locationCode">
        /// The location code.
        /// </param>
        /// <param name="searchParameters">
        /// The search Parameters.
        /// </param>
        /// <returns>
        /// The Fenvato.Core.Interfaces.IBookingPreferences.
        /// </returns>
        public IBookingPreferences GetBookingPreferences(
            IHotelIdentifier hotelIdentifier,
            string locationCode,
            ISearchParameters searchParameters)
        {
            this.loggingService.LogInfo();
            return this.hotelBookingProvider?.GetBookingPreferences(hotelIdentifier, locationCode, searchParameters);
        }

        /// <summary>
        /// Forwards the hotel and stay dates to the provider; null when providers are not
        /// initialized.
        /// </summary>
        public IBookingOptionalFieldsSettings GetBookingOptionalFieldsSettings(
            IHotelIdentifier hotelIdentifier,
            DateTime checkinDate,
            DateTime checkoutDate)
        {
            this.loggingService.LogInfo();
            return this.hotelBookingProvider?.GetBookingOptionalFieldsSettings(
                       hotelIdentifier,
                       checkinDate,
                       checkoutDate);
        }

        /// <summary>
        /// The book property.
        /// </summary>
        /// <param name="bookingInfo">The booking info.</param>
        /// <param name="bookingRatesInfo">The booking rates info.</param>
        /// <returns>
        /// The <see cref="Task" />.
        /// </returns>
        public async Task<IBookingResult> BookProperty(IBookingInfo bookingInfo, IRatesBookingInfo bookingRatesInfo)
        {
            this.loggingService.LogInfo();

            // Read once and used below for defaults; its members are dereferenced without null
            // checks.
            var searchParameters = this.searchService.CurrentSearchParameters;

            // Requested before the provider call and awaited only after a successful booking. It
            // is null when both USD values were already set or were filled from the cache.
            var prepareRatesTask = this.CheckOrGetUsdRates(bookingRatesInfo, bookingInfo);

            // Zero adults falls back to the searched count, or to 1 if that is also zero: 0 in the
            // booking and 2 in the search gives 2, and 0 in both gives 1.
            if (bookingInfo.AdultsAmount == 0)
            {
                bookingInfo.AdultsAmount = searchParameters.NumberOfAdults == 0 ? 1 : searchParameters.NumberOfAdults;
            }

            // Segment and children always come from the search, overwriting whatever bookingInfo
            // held.
            bookingInfo.Segment = searchParameters.Segment;
            bookingInfo.ChildrenAmount = searchParameters.NumberOfChildren;

            // Must run before the provider call so that the full card number, not the masked one,
            // is sent.
            if (bookingInfo.FormOfPayment == FormOfPayment.CreditCard)
            {
                this.UnmaskCreditCard(bookingInfo);
            }

            // Runs the synchronous provider call on the thread pool; the result is null when the
            // provider is not initialized.
            var bookingResult = await Task.Run(() => this.hotelBookingProvider?.BookProperty(bookingInfo));

            // Rate handling and tracking happen only when the provider reports a booking time. A
            // failed attempt that has a time clears the rates before tracking.
            if (bookingResult != null && bookingResult.BookingTime != null)
            {
                if (bookingResult.IsSuccess)
                {
                    // Awaits the rate task started earlier; a null task leaves the rates as set by
                    // the caller or the cache.
                    await this.TryFillUsdRates(bookingRatesInfo, bookingInfo, prepareRatesTask);
                }
                else
                {
                    bookingRatesInfo.Reset();
                }

                this.bookingTrackHelperService.Track(
                    bookingResult,
                    bookingInfo,
                    bookingRatesInfo);
            }

            // An unloaded hotel leaves the name empty, and more than one passenger ends the name
            // with "..." instead of ".". For example, two passengers give "successfully booked for
            // <first full name>... Please check PNR".
            if (bookingResult?.IsSuccess == true)
            {
                string hotelName = string.Empty;
                if (this.searchService.LoadedHotels.TryGetValue(bookingInfo.HotelIdentifier, out var hotel))
                {
                    hotelName = hotel.ShortName;
                }

                // Re-reads the PNR after booking; no open PNR or a signed-off session leaves out
                // the passenger part.
                List<PnrPassenger> passengers = this.GetPnrDetails()?.Passengers;
                var pax = passengers?.FirstOrDefault();
                string paxpostfix = passengers?.Count > 1 ? "..." : ".";
                string paxname = !string.IsNullOrEmpty(pax?.FullName) ? " for " + pax?.FullName : string.Empty;
                bookingResult.SuccessMessage =
                    $"Hotel {hotelName} successfully booked{paxname}{paxpostfix} Please check PNR for additional details.";
            }

            return bookingResult;
        }

        /// <summary>
        /// Only a masked number is replaced. The PNR card is tried first, then the booking
        /// preferences card, and each is used only if CreditCardHelper.AreCardsEqual matches it to
        /// the masked card.
        /// </summary>
        private void UnmaskCreditCard(IBookingInfo bookingInfo)
        {
            this.loggingService.LogInfo();

            if (bookingInfo.CreditCardDetails == null)
            {
                return;
            }

            SecureString newCardNumber = null;

            if (CreditCardHelper.IsCardNumberMasked(bookingInfo.CreditCardDetails.CardNumber))
            {
                newCardNumber = this.GetUnmaskedCardNumberFromPnr(bookingInfo.CreditCardDetails);

                if (newCardNumber == null)
                {
                    newCardNumber = this.GetUnmaskedCardNumberFromBookingPreferences(
                        bookingInfo.CreditCardDetails,
                        bookingInfo.HotelIdentifier);
                }
            }

            if (newCardNumber != null)
            {
                // The guarantee line carries the masked number as text, so it is swapped before
                // CardNumber changes; the old CardNumber is the text being searched for.
                bookingInfo.GuaranteeLine = bookingInfo.GuaranteeLine?.Replace(
                    bookingInfo.CreditCardDetails.CardNumber.ToRegularString(),
                    newCardNumber.ToRegularString());
                bookingInfo.CreditCardDetails.CardNumber = newCardNumber;
            }
        }

        /// <summary>
        /// Returns null when no PNR is open or its card does not match the masked one.
        /// </summary>
        private SecureString GetUnmaskedCardNumberFromPnr(ICreditCardDetails maskedCard)
        {
            this.loggingService.LogInfo();

            SecureString result = null;

            var pnrDetails = this.GetPnrDetails();

            if (CreditCardHelper.AreCardsEqual(maskedCard, pnrDetails?.PaymentInfo?.CreditCard))
            {
                result = pnrDetails?.PaymentInfo?.CreditCard?.CardNumber;
            }

            return result;
        }

        private SecureString GetUnmaskedCardNumberFromBookingPreferences(
            ICreditCardDetails maskedCard,
            IHotelIdentifier hotelIdentifier)
        {
            this.loggingService.LogInfo();

            SecureString result = null;

            // get from loaded hotels
            this.searchService.LoadedHotels.TryGetValue(hotelIdentifier, out var loadedHotel);

            // get booking preferences
            var bookingPreferences = this.GetBookingPreferences(
                hotelIdentifier,
                loadedHotel?.Location?.LocationCode,
                this.searchService.CurrentSearchParameters);

            if (CreditCardHelper.AreCardsEqual(maskedCard, bookingPreferences?.CreditCard))
            {
                result = bookingPreferences?.CreditCard?.CardNumber;
            }

            return result;
        }

        /// <summary>
        /// Returns null when the caller already supplied both USD values or a cached entry filled
        /// them; otherwise starts a USD rate search for the hotel.
        /// </summary>
        private Task<RateList> CheckOrGetUsdRates(IRatesBookingInfo ratesInfo, IBookingInfo bookingInfo)
        {
            this.loggingService.LogInfo();

            Task<RateList> ratesTask = null;

            if (ratesInfo.BookRateUSD == null || ratesInfo.BookTotalUSD == null)
            {
                // cache usd rates
                var cache = MemoryCache.Default;
                // The int hash is joined to the rate code as a string, so hash 123 with rate code
                // ABC gives "123ABC". TryFillUsdRates builds the same key to store entries.
                var cacheKey = bookingInfo.HotelIdentifier.GetHashCode() + bookingInfo.RateCode;

                // The cached object is the IRatesBookingInfo stored by TryFillUsdRates, and only
                // its two USD fields are copied.
                if (cache[cacheKey] is IRatesBookingInfo cachedRatesInfo)
                {
                    ratesInfo.BookRateUSD = cachedRatesInfo.BookRateUSD;
                    ratesInfo.BookTotalUSD = cachedRatesInfo.BookTotalUSD;
                }
                else
                {
                    ratesTask = this.searchService.GetHotelRates(bookingInfo.HotelIdentifier, "USD");
                }
            }

            return ratesTask;
        }

        /// <summary>
        /// Does nothing for a null task. Any exception from the rate search or from parsing is
        /// logged and swallowed, so a successful booking is still returned.
        /// </summary>
        private async Task TryFillUsdRates(IRatesBookingInfo ratesInfo, IBookingInfo bookingInfo, Task<RateList> ratesTask)
        {
            this.loggingService.LogInfo();

            if (ratesTask == null)
            {
                return;
            }

            try
            {
                var rateInfos = await ratesTask;
                RatePrices currentRateInfo = null;
                // Takes the first rate whose plan type equals the booked rate code and reads its
                // USD prices; no match leaves currentRateInfo null.
                rateInfos.FirstOrDefault(r => r.RatePlanType == bookingInfo.RateCode)
                    ?.RatePrices?.TryGetValue("USD", out currentRateInfo);

                if (currentRateInfo != null)
                {
                    ratesInfo.BookRateUSD = PriceParser.ParsePrice(currentRateInfo.DailyRate).Value;
                    ratesInfo.BookTotalUSD = PriceParser.ParsePrice(currentRateInfo.Total).Value;

                    var cache = MemoryCache.Default;
                    var cacheKey = bookingInfo.HotelIdentifier.GetHashCode() + bookingInfo.RateCode;
                    // The entry expires 20 seconds after it is set, so only bookings of the same
                    // hotel and rate code within that window reuse it.
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(20) };
                    cache.Set(cacheKey, ratesInfo, policy);
                }
            }
            catch (Exception exc)
            {
                this.loggingService.LogError(exc);
            }
        }
    }
}

/*
 * Terminal host service for trip quotes with a change event, client files, PNR, user settings,
 * booking field settings, terminal commands, reviews, hotel descriptions and card masking.
 */
using System.Collections.Generic;
using System.Security;
using System.Threading.Tasks;
using Fenvato.Core.Domain;
using Fenvato.Core.Events;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Core.Interfaces
{
    public interface ISmartpointSdkService
    {
        event TripQuoteChangedEvent TripQuoteChanged; 
        void Initialize();
        /// <summary>
        /// Adding is asynchronous, while RemoveFromTripQuote is synchronous.
        /// </summary>
        Task<IAddingToTripQuoteResult> AddToTripQuote(ISearchParameters searchParameters,
            IHotelIdentifier hotelIdentifier, RateInfo rateInfo);
        /// <summary>
        /// lightweight defaults to false when omitted.
        /// </summary>
        IEnumerable<TripQuote> GetTripQuotes(bool lightweight = false);
        void RemoveFromTripQuote(IEnumerable<TripQuote> tripQuotes);
        List<IClientFile> GetClientFiles();
        IPnrDetails GetPnrDetails();
        IUserSettings GetUserSettings();
        IBookingOptionalFieldsSettings GetBookingOptionalFieldsSettings(IHotelIdentifier hotelIdentifier,
            System.DateTime checkinDate, System.DateTime checkoutDate);
        /// <summary>
        /// Returns the terminal response lines as a read-only collection.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<string> SendTerminalCommand(string command);
        List<ITripAdvisorReview> GetReviewsTripAdvisorByLocation(string location);
        /// <summary>
        /// Takes the hotel identifier as a plain string, not as an IHotelIdentifier.
        /// </summary>
        List<string> GetHotelDescription(string hotelIdentifier, string hotelDescriptionKeyword, System.DateTime checkInDate);
        bool ShouldCreditCardBeMasked(SecureString creditCardNumber, TravelScreenPreferencesType preferenceType);
    }
}

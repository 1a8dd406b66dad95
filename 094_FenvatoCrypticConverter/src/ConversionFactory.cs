using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.CrypticConverter.Apollo;
using Fenvato.CrypticConverter.Elsavan;
using Fenvato.CrypticConverter.Search;
using Fenvato.CrypticConverter.Translation;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.CrypticConverter
{
    /// <summary>
    /// The base class for the different conversion factories.
    /// </summary>
    public abstract class ConversionFactory
    {
        /// <summary>
        /// Gets the regular expression of the allowed pnr entries.
        /// </summary>
        /// <returns>
        /// The regular expression of the allowed pnr entries.
        /// </returns>
        public abstract string GetPnrEntriesRegex();

        /// <summary>
        /// Determines if the cryptic command is a pnr display request.
        /// </summary>
        /// <param name="command">
        /// The cryptic command.
        /// </param>
        /// <param name="pnrSearch">
        /// The pnr Search criteria.
        /// </param>
        /// <returns>
        /// True if it's a pnr display request, false if not.
        /// </returns>
        public abstract bool IsPnrDisplayRequest(string command, out PnrDisplaySearch pnrSearch);
         
        /// <summary>
        /// Translates the cryptic entry and returns an AvailabilityGDSRequest object.
        /// </summary>
        /// <param name="command">
        /// The cryptic entry.
        /// </param>
        /// <param name="previousSearch">
        /// The previous Availability Search.
        /// </param>
        /// <returns>
        /// An object of AirAvailabilityCrypticRequest containing information about the available tags, and the original cryptic entry translated.
        /// </returns>
        public abstract AirAvailabilityCrypticRequest TranslateCrypticEntry(string command, AirAvailabilitySearch previousSearch);

        /// <summary>
        /// Translates the cryptic entry and returns an AvailabilityGDSRequest object.
        /// </summary>
        /// <param name="inboundEntry">
        /// The cryptic entry.
        /// </param>
        /// <param name="outboundSearch">
        /// The previous availability Search.
        /// </param>
        /// <returns>
        /// An object of AirAvailabilityCrypticRequest containing information about the available tags, and the original cryptic entry translated.
        /// </returns>
        public abstract AirAvailabilityCrypticRequest TranslateInboundEntry(string inboundEntry, AirAvailabilitySearch outboundSearch);

        /// <summary>
        /// Translates a Cryptic entry to Hotel Availability and creates a HotelSearch.
        /// </summary>
        /// <param name="command">The cryptic entry.</param>
        /// <returns>A HotelSearch object.</returns>
        public abstract HotelSearch GetHotelAvailabilitySearch(string command);

        /// <summary>
        /// Checks if command is HODcommand.
        /// </summary>
        /// <param name="command">The cryptic entry.</param>
        /// <param name="lineOrSegmentOrPropertyNumber">The number after the HOD.</param>
        /// <param name="requestType">The type of cryptic entry HOD,HODR or HODP</param>
        /// <returns>Returns True if command was parsed into an HOD command</returns>
        public abstract bool CheckHODcommand(string command, out string lineOrSegmentOrPropertyNumber, out HotelDescriptionRequestType requestType);

        /// <summary>
        /// Checks if command is HOCcommand.
        /// </summary>
        /// <param name="command">The cryptic entry.</param>
        /// <param name="lineNumber">The number after the HOC</param>
        /// <returns>Returns True if command was parsed into an HOC command</returns>
        public abstract bool CheckHOCcommand(string command, out int lineNumber);

        /// <summary>
        /// Checks if command is HOVcommand.
        /// </summary>
        /// <param name="command">The cryptic entry.</param>
        /// <param name="lineNumber">The number after the HOV.</param>
        /// <returns>Returns True if command was parsed into an HOV command</returns>
        public abstract bool CheckHOVcommand(string command, out int lineNumber);

        /// <summary>
        /// Translates a Cryptic command to a CarAvailabilitySearch.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <returns>A CarAvailabilitySearch object.</returns>
        public abstract CarAvailabilitySearch GetCarAvailabilitySearch(string command);

        /// <summary>
        /// Gets the dropoff location number from a cryptic entry
        /// </summary>
        /// <param name="command">The Cryptic entry</param>
        /// <returns>The dropoff location number</returns>
        public abstract string GetDropOffLocationNumber(string command);

        /// <summary>
        /// Translates a Cryptic command to a FareDisplaySearch for Apollo and AirFareSearch for Elsavan.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <param name="previousSearch">Previous Airfare Search</param>
        /// <param name="agencyInformation">The agency information containing the currency.</param>
        /// <returns>A FareDisplaySearch for Apollo and an AirFareSearch for Elsavan.</returns>
        public abstract AirfareSearch GetFareDisplaySearch(string command, AirfareSearch previousSearch, AgencyInformation agencyInformation);

        /// <summary>
        /// Validates if command is a redisplay request.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <returns>A boolean value indicating if the cryptic command is a redisplay request.</returns>
        public abstract bool IsRedisplayFaresRequest(string command);

        /// <summary>
        /// Translates a Cryptic command to a LowFareSearch.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <param name="pnr">The booking information.</param>
        /// <param name="selectedSegments">The list of airsegments selected</param>
        /// <returns>A LowCostFareSearch object.</returns>
        public abstract LowCostFareSearch GetLowFareSearch(string command, BookingFile pnr, out Collection<AirSegment> selectedSegments);

        /// <summary>
        /// Validates if the request contains an itinerary specified.
        /// </summary>
        /// <param name="command">The request.</param>
        /// <returns>Boolean value of true if itinerary specified.</returns>
        public abstract bool IsLowFareItinerarySpecified(string command);

        /// <summary>
        /// Validates if the request contains an wrong itinerary specified.
        /// </summary>
        /// <param name="command">The request.</param>
        /// <returns>Boolean value of true if itinerary specified.</returns>
        public abstract bool IsWrongItinerarySpecified(string command);

        /// <summary>
        /// Validates the cryptic entry for a filed fare entry.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <returns>A boolean value indicating if the cryptic entry is a filed fare display request.</returns>
        public abstract bool IsFiledFareDisplayRequest(string command);

        /// <summary>
        /// Translates a Cryptic command to a FiledFareSearch object.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <returns>A FiledFareSearch object.</returns>
        public abstract FiledFareSearch GetFiledFareSearch(string command);

        /// <summary>
        /// Parse a cryptic command for car bookings
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <param name="previsouCarAvailabilitySearch">
        /// The car availability object.
        /// </param>
        /// <param name="carRentalSegment">
        /// The car segment that will be booked.
        /// </param>
        /// <returns>
        /// A CarBookingParameters object.
        /// </returns>
        public abstract CarBookingParameters GetCarBookingParameters(string command, CarAvailabilitySearch previsouCarAvailabilitySearch, CarRentalSegment carRentalSegment);

        /// <summary>
        /// Get a car rental object corresponding to the cryptic entry
        /// </summary>
        /// <param name="command">The cryptic entry</param>
        /// <param name="carRentalSegments">List of possible car rental objects to select from</param>
        /// <returns>The car rental segment to book</returns>
        public abstract CarRentalSegment GetCarRentalSegment(string command, System.Collections.Generic.IEnumerable<CarRentalSegment> carRentalSegments);

        /// <summary>
        /// Parses a cryptic command for the Fare Schedule Display
        /// </summary>
        /// <param name="command">the cryptic command</param>
        /// <param name="previousSearch">the fare schedule search</param>
        /// <returns>
        /// A FareScheduleDisplayCrypticRequest object.
        /// </returns>
        public abstract FareScheduleDisplayCrypticRequest ParseFsdCrypticCommand(string command, FareScheduleSearch previousSearch);

        /// <summary>
        /// Translates a fare rules entry (the line number of a fare, with the rule categories, ALL
        /// paragraphs or the summary asked for) into a fare rules request.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <returns>The request; null when the command is not a fare rules entry of this host.</returns>
        public abstract FareRulesRequest ParseFareRulesCrypticRequest(string command);

        /// <summary>
        /// Populates the given HotelBookingParameters object from the given cryptic command
        /// </summary>
        /// <param name="command">The sell segment command</param>
        /// <param name="hotelBookingParameters">The HotelBookingParameters object to populate</param>
        /// <param name="hotelRoom">The HotelRoom object to populate</param>
        public abstract void PopulateHotelObjectsForSell(string command, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom);

        /// <summary>
        /// Populates the given HotelBookingParameters object and HotelRate objects with the given modification types
        /// </summary>
        /// <param name="modifications">The dictionary of modify types with associated data entered</param>
        /// <param name="hotelBookingParameters">The HotelBookingParameters object to populate</param>
        /// <param name="hotelRoom">The HotelRoom hotelRoom to populat</param>
        public abstract void PopulateHotelObjectsForModify(Dictionary<HotelAndCarModifyType, string> modifications, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom);

        /// <summary>
        /// Parses a PNR command for modification type
        /// </summary>
        /// <param name="command">The full pnr command</param>
        /// <returns>The dictionary of modify types with associated data entered</returns>
        public abstract Dictionary<HotelAndCarModifyType, string> ParseHotelModificationTypes(string command);

        /// <summary>
        /// Populates the given CarBookingParameters object from the given cryptic command
        /// </summary>
        /// <param name="command">The sell segment command</param>
        /// <param name="carRentalSegment">the car rental segment</param>
        /// <param name="carBookingParameters">the car booking parameters object to populate</param>
        public abstract void PopulateCarBookingParametersForSell(string command, CarRentalSegment carRentalSegment, CarBookingParameters carBookingParameters);
        
        /// <summary>
        /// Parses a Car rental sell command for modification type
        /// </summary>
        /// <param name="command">The full pnr command</param>
        /// <returns>The dictionary of modify types with associated data entered</returns>
        public abstract Dictionary<HotelAndCarModifyType, string> ParseCarModificationTypes(string command);

        /// <summary>
        /// Populates the given CarBookingParameters object and CarRentalSegment objects with the given modification types
        /// </summary>
        /// <param name="modifications">The dictionary of modify types with associated data entered</param>
        /// <param name="carBookingParameters">The CarBookingParameters object to populate</param>
        /// <param name="carRentalSegment">The CarRentalSegment to populate</param>
        public abstract void PopulateCarObjectsForModify(Dictionary<HotelAndCarModifyType, string> modifications, CarBookingParameters carBookingParameters, CarRentalSegment carRentalSegment);
        
        /// <summary>
        /// Populates the given HotelBookingParameters object from the given cryptic command
        /// </summary>
        /// <param name="command">The sell segment command</param>
        /// <param name="hotelBookingParameters">The HotelBookingParameters object to populate</param>
        /// <param name="hotelRoom">The HotelRoom object to populate</param>
        public abstract void PopulateHotelObjectsForPassiveSell(string command, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom);

        /// <summary>
        /// Translates the low fare search into a cryptic command.
        /// </summary>
        /// <param name="search">
        /// the low fare search.
        /// </param>
        /// <returns>
        /// the cryptic command.
        /// </returns>
        public abstract string GetLowFareSearchCrypticCommand(LowCostFareSearch search);

        /// <summary>
        /// Creates the conversion factory based on the host code.
        /// </summary>
        /// <param name="gdsCode">The host code.</param>
        /// <returns>A ConversionFactory object.</returns>
        public static ConversionFactory CreateFactory(string gdsCode)
        {
            // Stays null for any host the switch below does not list; the check after the switch
            // turns that into an exception.
            ConversionFactory factory = null;
            // The host code is resolved to a Gds value by CrypticTranslator, and only Elsavan and
            // Apollo get a factory here.
            Gds gds = CrypticTranslator.GetHost(gdsCode);
            switch (gds)
            {
                case Gds.Elsavan:
                    factory = new ElsavanFactory();
                    break;
                case Gds.Apollo:
                    factory = new ApolloFactory();
                    break;
            }
            // An unsupported host throws NotImplementedException with the host code in the message
            // rather than returning null, so callers never get a null factory.
            if (factory == null)
            {
                throw new NotImplementedException("Host " + gdsCode + " is not supported.");
            }

            // A new factory is built on every call. The factory keeps no fields, and each of its
            // methods creates its own parser.
            return factory;
        }
    }
}

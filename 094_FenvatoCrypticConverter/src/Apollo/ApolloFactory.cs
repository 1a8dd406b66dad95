using System;
using System.Collections.ObjectModel;
using Fenvato.CrypticConverter.Elsavan;
using Fenvato.CrypticConverter.Search;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.CrypticConverter.Apollo
{
    /// <summary>
    /// The factory to create parsers for the different sections of Cryptic entries.
    /// </summary>
    public class ApolloFactory : ConversionFactory
    {
        #region Public Methods

        /// <summary>
        /// Gets the regular expression of the allowed pnr entries.
        /// </summary>
        /// <returns>
        /// The regular expression of the allowed pnr entries.
        /// </returns>
        public override string GetPnrEntriesRegex()
        {
            // A fresh parser is created only to read its allowed-entries pattern, because the
            // factory keeps no parser instance.
            return new PnrDisplayParser().AllowedEntriesRegularExpression;
        }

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
        public override bool IsPnrDisplayRequest(string command, out PnrDisplaySearch pnrSearch)
        {
            var parser = new PnrDisplayParser();
            // The command is upper-cased before parsing so that lowercase agent input is read the
            // same as uppercase. A null command throws here.
            return parser.IsValidRequest(command.ToUpper(), out pnrSearch);
        }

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
        public override AirAvailabilityCrypticRequest TranslateCrypticEntry(string command, AirAvailabilitySearch previousSearch)
        {
            var parser = new AirAvailabilityParser();
            // The command is upper-cased before parsing, the same as the other search entries.
            return parser.TranslateCrypticEntry(command.ToUpper(), previousSearch);
        }

        /// <summary>
        /// Translates the cryptic entry for inbound flights and returns an AvailabilityGDSRequest object.
        /// </summary>
        /// <param name="inboundEntry">
        /// The cryptic entry.
        /// </param>
        /// <param name="outboundSearch">
        /// The outbound availability Search.
        /// </param>
        /// <returns>
        /// An object of AirAvailabilityCrypticRequest containing information about the available tags, and the original cryptic entry translated.
        /// </returns>
        public override AirAvailabilityCrypticRequest TranslateInboundEntry(string inboundEntry, AirAvailabilitySearch outboundSearch)
        {
            var parser = new AirAvailabilityParser();
            // The inbound entry is passed on without upper-casing, unlike the outbound entry, so
            // its case is handled only by the parser.
            var availabilityRequest = parser.TranslateInboundEntry(inboundEntry, outboundSearch);
            return availabilityRequest;
        }

        /// <summary>
        /// Translates a Cryptic entry to Hotel Availability and creates a HotelSearch object.
        /// </summary>
        /// <param name="command">The cryptic entry.</param>
        /// <returns>A HotelSearch object.</returns>
        public override HotelSearch GetHotelAvailabilitySearch(string command)
        {
            HotelAvailabilityParser oHotelAvailabilityParser = new HotelAvailabilityParser();
            return oHotelAvailabilityParser.GetSearchObject(command.ToUpper());
        }

        /// <summary>
        /// Checks if command is HODcommand.
        /// </summary>
        /// <param name="command">The cryptic entry.</param>
        /// <param name="lineOrSegmentOrPropertyNumber">The number after the HOD.</param>
        /// <param name="requestType">The type of cryptic entry HOD,HODR or HODP</param>
        /// <returns>Returns True if command was parsed into an HOD command</returns>
        public override bool CheckHODcommand(string command, out string lineOrSegmentOrPropertyNumber, out HotelDescriptionRequestType requestType)
        {
            HotelAvailabilityParser oHotelAvailabilityParser = new HotelAvailabilityParser();
            // The HOD check gets the command exactly as entered, with no upper-casing.
            return oHotelAvailabilityParser.CheckHODcommand(command, out lineOrSegmentOrPropertyNumber, out requestType);
        }

        /// <summary>
        /// Checks if command is HOCcommand.
        /// </summary>
        /// <param name="command">The cryptic entry.</param>
        /// <param name="lineNumber">The number after the HOC</param>
        /// <returns>Returns True if command was parsed into an HOC command</returns>
        public override bool CheckHOCcommand(string command, out int lineNumber)
        {
            HotelAvailabilityParser oHotelAvailabilityParser = new HotelAvailabilityParser();
            // The HOC check gets the command exactly as entered, with no upper-casing.
            return oHotelAvailabilityParser.CheckHOCcommand(command, out lineNumber);
        }

        /// <summary>
        /// Checks if command is HOVcommand.
        /// </summary>
        /// <param name="command">The cryptic entry.</param>
        /// <param name="lineNumber">The number after the HOV.</param>
        /// <returns>Returns True if command was parsed into an HOV command</returns>
        public override bool CheckHOVcommand(string command, out int lineNumber)
        {
            HotelAvailabilityParser oHotelAvailabilityParser = new HotelAvailabilityParser();
            // The HOV check gets the command exactly as entered, with no upper-casing.
            return oHotelAvailabilityParser.CheckHOVcommand(command, out lineNumber);
        }

        /// <summary>
        /// Translates a Cryptic command to a CarAvailabilitySearch.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <returns>A CarAvailabilitySearch object.</returns>
        public override CarAvailabilitySearch GetCarAvailabilitySearch(string command)
        {
            CarAvailabilityParser carAvailabilityParser = new CarAvailabilityParser();
            return carAvailabilityParser.GetSearchObject(command.ToUpper());
        }

        /// <summary>
        /// Gets drop off location number from the cryptic entry
        /// </summary>
        /// <param name="command">The cryptic entry</param>
        /// <returns>the dropoff location</returns>
        public override string GetDropOffLocationNumber(string command)
        {
            CarAvailabilityParser carAvailabilityParser = new CarAvailabilityParser();
            // The command is upper-cased here, so the drop-off number is read from the same text
            // as the car availability search.
            return carAvailabilityParser.GetDropOffLocationNumber(command.ToUpper());
        }

        /// <summary>
        /// Translates a Cryptic command to a FareDisplaySearch.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <param name="previousSearch">Previos Airfare Search</param>
        /// <param name="agencyInformation">The agency information containing the currency.</param>
        /// <returns>A FareDisplaySearch object.</returns>
        public override AirfareSearch GetFareDisplaySearch(string command, AirfareSearch previousSearch, AgencyInformation agencyInformation)
        {
            var fareDisplayParser = new FareDisplayParser();
            AirfareSearch search = fareDisplayParser.GetSearchObject(command.ToUpper(), previousSearch, agencyInformation);
            return search;
        }

        /// <summary>
        /// Validates if command is a redisplay request.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <returns>A boolean value indicating if the cryptic command is a redisplay request.</returns>
        public override bool IsRedisplayFaresRequest(string command)
        {
            var fareDisplayParser = new FareDisplayParser();
            // The redisplay check upper-cases the command, so lowercase redisplay entries are
            // recognised too.
            return fareDisplayParser.IsRedisplayRequest(command.ToUpper());
        }

        /// <summary>
        /// Translates a Cryptic command to a LowFareSearch.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <param name="pnr">The booking information.</param>
        /// <param name="selectedSegments">The list of airsegments selected</param>
        /// <returns>A LowCostFareSearch object.</returns>
        public override LowCostFareSearch GetLowFareSearch(string command, BookingFile pnr, out Collection<AirSegment> selectedSegments)
        {
            var lowFareParser = new LowFareParser();
            selectedSegments = new Collection<AirSegment>();
            // The parser assigns selectedSegments through its own out parameter, and that
            // collection is the one the caller receives.
            LowCostFareSearch search = lowFareParser.GetSearchObject(command.ToUpper(), pnr, out selectedSegments);
            return search;
        }

        /// <summary>
        /// Validates if the request contains an itinerary specified.
        /// </summary>
        /// <param name="command">The request.</param>
        /// <returns>Boolean value of true if itinerary specified.</returns>
        public override bool IsLowFareItinerarySpecified(string command)
        {
            var lowFareParser = new LowFareParser();
            return lowFareParser.IsLowFareItinerarySpecified(command.ToUpper());
        }

        /// <summary>
        /// Validates if the request contains an wrong itinerary specified.
        /// </summary>
        /// <param name="command">The request.</param>
        /// <returns>Boolean value of true if itinerary specified.</returns>
        public override bool IsWrongItinerarySpecified(string command)
        {
            var lowFareParser = new LowFareParser();
            return lowFareParser.IsWrongItinerarySpecified(command.ToUpper());
        }

        /// <summary>
        /// Validates the cryptic entry for a filed fare entry.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <returns>A boolean value indicating if the cryptic entry is a filed fare display request.</returns>
        public override bool IsFiledFareDisplayRequest(string command)
        {
            // This is a plain prefix test on the command as entered. Nothing is upper-cased, so a
            // lowercase entry is not recognised as a filed fare display.
            const string Expected = "*LF";

            // Only the start of the command is checked. Anything after the prefix is left to
            // GetFiledFareSearch.
            return command.StartsWith(Expected);
        }

        /// <summary>
        /// Translates a Cryptic command to a FiledFareSearch.
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <returns>A FiledFareSearch object.</returns>
        public override FiledFareSearch GetFiledFareSearch(string command)
        {
            var parser = new FiledFareParser();
            FiledFareSearch search = parser.GetSearchObject(command.ToUpper());
            return search;
        }

        /// <summary>
        /// Translates a fare rules entry ($V) into a fare rules request.
        /// </summary>
        public override FareRulesRequest ParseFareRulesCrypticRequest(string command)
        {
            return new Common.FareRulesParser("$V").GetRequest(command);
        }

        /// <summary>
        /// Parse a cryptic command for car bookings
        /// </summary>
        /// <param name="command">The command entry.</param>
        /// <param name="previousCarAvailabilitySearch">
        /// The car availability object.
        /// </param>
        /// <param name="carRentalSegment">
        /// The car segment that will be booked.
        /// </param>
        /// <returns>
        /// A CarBookingParameters object.
        /// </returns>
        public override CarBookingParameters GetCarBookingParameters(string command, CarAvailabilitySearch previousCarAvailabilitySearch, CarRentalSegment carRentalSegment)
        {
            CarSellParser parser = new CarSellParser();
            // The availability search and the car segment are passed through unchanged. Only the
            // command is upper-cased.
            return parser.GetSearchObject(command.ToUpper(), previousCarAvailabilitySearch, carRentalSegment);
        }

        /// <summary>
        /// Get a car rental object corresponding to the cryptic entry
        /// </summary>
        /// <param name="command">The cryptic entry</param>
        /// <param name="carRentalSegments">List of possible car rental objects to select from</param>
        /// <returns>The car rental segment to book</returns>
        public override CarRentalSegment GetCarRentalSegment(string command, System.Collections.Generic.IEnumerable<CarRentalSegment> carRentalSegments)
        {
            CarSellParser parser = new CarSellParser();
            // Segment selection, and all the sell and modify parsers below, get the command as
            // entered, without upper-casing.
            return parser.GetCarRentalSegment(command, carRentalSegments);
        }

        /// <summary>
        /// Populates the given HotelBookingParameters object from the given cryptic command
        /// </summary>
        /// <param name="command">The sell segment command</param>
        /// <param name="hotelBookingParameters">The HotelBookingParameters object to populate</param>
        /// <param name="hotelRoom">The HotelRoom object to populate</param>
        public override void PopulateHotelObjectsForSell(string command, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            HotelSellParser oHotelSellParser = new HotelSellParser();
            oHotelSellParser.PopulateHotelObjectsForSell(command, hotelBookingParameters, hotelRoom);
        }

        /// <summary>
        /// Populates the given HotelBookingParameters object and HotelRate objects with the given modification types
        /// </summary>
        /// <param name="modifications">The dictionary of modify types with associated data entered</param>
        /// <param name="hotelBookingParameters">The HotelBookingParameters object to populate</param>
        /// <param name="hotelRoom">The HotelRoom hotelRoom to populat</param>
        public override void PopulateHotelObjectsForModify(System.Collections.Generic.Dictionary<HotelAndCarModifyType, string> modifications, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            HotelSellParser oHotelSellParser = new HotelSellParser();
            oHotelSellParser.PopulateHotelObjectsForModify(modifications, hotelBookingParameters, hotelRoom);
        }

        /// <summary>
        /// Parses a PNR command for modification type
        /// </summary>
        /// <param name="command">The full pnr command</param>
        /// <returns>The dictionary of modify types with associated data entered</returns>
        public override System.Collections.Generic.Dictionary<HotelAndCarModifyType, string> ParseHotelModificationTypes(string command)
        {
            HotelSellParser oHotelSellParser = new HotelSellParser();
            // The result is keyed by modify type, so each type can hold at most one value.
            return oHotelSellParser.ParseModificationTypes(command);
        }

        /// <summary>
        /// Parses the given PNR command and populates the given CarBookingParameters object
        /// </summary>
        /// <param name="command">The PNR command</param>
        /// <param name="carRentalSegment">the pnr car rental segment</param>
        /// <param name="carBookingParameters">The CarBookingParameters object to populate in the parser</param>
        public override void PopulateCarBookingParametersForSell(string command, CarRentalSegment carRentalSegment, CarBookingParameters carBookingParameters)
        {
            CarSellParser carSellParser = new CarSellParser();
            carSellParser.PopulateCarBookingParametersForSell(command, carRentalSegment, carBookingParameters);
        }

        /// <summary>
        /// Parses a Car rental sell command for modification type
        /// </summary>
        /// <param name="command">The full pnr command</param>
        /// <returns>The dictionary of modify types with associated data entered</returns>
        public override System.Collections.Generic.Dictionary<HotelAndCarModifyType, string> ParseCarModificationTypes(string command)
        {
            CarSellParser oCarSellParser = new CarSellParser();
            // The result is keyed by modify type, so each type can hold at most one value.
            return oCarSellParser.ParseModificationTypes(command);
        }

        /// <summary>
        /// Populates the given CarBookingParameters object and CarRentalSegment objects with the given modification types
        /// </summary>
        /// <param name="modifications">The dictionary of modify types with associated data entered</param>
        /// <param name="carBookingParameters">The CarBookingParameters object to populate</param>
        /// <param name="carRentalSegment">The CarRentalSegment to populate</param>
        public override void PopulateCarObjectsForModify(System.Collections.Generic.Dictionary<HotelAndCarModifyType, string> modifications, CarBookingParameters carBookingParameters, CarRentalSegment carRentalSegment)
        {
            CarSellParser oCarSellParser = new CarSellParser();
            // The modifications are applied to the caller's objects in place. Nothing is returned.
            oCarSellParser.PopulateCarObjectsForModify(modifications, carBookingParameters, carRentalSegment);
        }

        /// <summary>
        /// Populates the given HotelBookingParameters object from the given cryptic command
        /// </summary>
        /// <param name="command">The sell segment command</param>
        /// <param name="hotelBookingParameters">The HotelBookingParameters object to populate</param>
        /// <param name="hotelRoom">The HotelRoom object to populate</param>
        public override void PopulateHotelObjectsForPassiveSell(string command, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            HotelSellParser oHotelSellParser = new HotelSellParser();
            oHotelSellParser.PopulateHotelObjectsForPassiveSell(command, hotelBookingParameters, hotelRoom);
        }

        /// <summary>
        /// Parses a cryptic command for fare schedule display
        /// </summary>
        /// <param name="command">The cryptic command</param>
        /// <param name="previousSearch">The previous fare schedule search</param>
        /// <returns>A FareScheduleDisplayCrypticRequest object</returns>
        public override FareScheduleDisplayCrypticRequest ParseFsdCrypticCommand(string command, FareScheduleSearch previousSearch)
        {
            FareScheduleDisplayCommandParser parser = new FareScheduleDisplayCommandParser();
            // The previous fare schedule search is passed along so the parser can build on it.
            return parser.TranslateCrypticEntry(command.ToUpper(), previousSearch);
        }

        /// <summary>
        /// Translates the low fare search into a cryptic command.
        /// </summary>
        /// <param name="search">
        /// the low fare search.
        /// </param>
        /// <returns>
        /// the cryptic command.
        /// </returns>
        public override string GetLowFareSearchCrypticCommand(LowCostFareSearch search)
        {
            LowFareCommandBuilder builder = new LowFareCommandBuilder();
            // This works in the reverse direction from the parsers: it turns a search object back
            // into command text.
            var command = builder.GetCrypticEntrySearch(search);
            return command;
        }
        #endregion
    }
}

/*
 * Routes terminal-style command strings to per-domain parsers and returns the search, request or
 * booking objects they build, as overrides of ConversionFactory. Each method creates a fresh
 * parser, so no state is kept between calls. Any context, such as a previous search, PNR or
 * segment list, comes in through the arguments. Most methods upper-case the command before
 * parsing, but the inbound, hotel description, sell, modify and fare rules paths pass it
 * unchanged. The modify paths take two calls: first parse the command into a modification
 * dictionary, then pass that dictionary to the matching Populate method.
 */
using System;
using System.Collections.Generic;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using System.Collections.ObjectModel;
using Fenvato.CrypticConverter.Elsavan;
using Fenvato.CrypticConverter.Search;

namespace Fenvato.CrypticConverter
{
    /// <summary>
    /// Holds a parsed fare schedule display entry: the search, the requested action, the raw entry
    /// text and any exception raised while reading it. The only method here that returns this type
    /// always throws instead.
    /// </summary>
    public class FareScheduleDisplayCrypticRequest
    {
        public FareScheduleSearch FareScheduleSearch { get; set; }
        public FareScheduleDisplayRequestType Action { get; set; }
        public String Entry { get; set; }
        public Exception EntryError { get; set; }
    }

    public class ElsavanFactory : ConversionFactory
    {
        /// <summary>
        /// Reads the allowed-entries pattern from a new PnrDisplayParser, so callers can pre-filter
        /// entries before calling IsPnrDisplayRequest.
        /// </summary>
        public override string GetPnrEntriesRegex()
        {
            var elsavan = new PnrDisplayParser();
            return elsavan.AllowedEntriesRegularExpression;
        }

        public override bool IsPnrDisplayRequest(String command, out PnrDisplaySearch pnrSearch)
        {
            var elsavan = new PnrDisplayParser();
            // The command is upper-cased before validation, so "*abc" and "*ABC" are checked the
            // same way. A null command throws NullReferenceException at ToUpper.
            return elsavan.IsValidRequest(command.ToUpper(), out pnrSearch);
        }

        public override AirAvailabilityCrypticRequest TranslateCrypticEntry(String command, AirAvailabilitySearch previousSearch)
        {
            var elsavan = new AirAvailabilityParser();
            return elsavan.TranslateCrypticEntry(command.ToUpper(), previousSearch);
        }

        public override AirAvailabilityCrypticRequest TranslateInboundEntry(String inboundEntry, AirAvailabilitySearch outboundSearch)
        {
            var elsavan = new AirAvailabilityParser();
            // The inbound entry is passed unchanged, unlike TranslateCrypticEntry, and it is read
            // against the outbound search it continues.
            return elsavan.TranslateInboundEntry(inboundEntry, outboundSearch);
        }

        public override HotelSearch GetHotelAvailabilitySearch(string command)
        {
            var hotelAvailabilityParser = new HotelAvailabilityParser();
            return hotelAvailabilityParser.GetSearchObject(command.ToUpper());
        }

        public override bool CheckHODcommand(string command, out string lineOrSegmentOrPropertyNumber, out HotelDescriptionRequestType requestType)
        {
            var hotelAvailabilityParser = new HotelAvailabilityParser();
            // The command is not upper-cased here. The line, segment or property number comes back
            // as a string, along with the kind of description asked for.
            return hotelAvailabilityParser.CheckHODcommand(command, out lineOrSegmentOrPropertyNumber, out requestType);
        }

        public override bool CheckHOCcommand(string command, out int lineNumber)
        {
            var hotelAvailabilityParser = new HotelAvailabilityParser();
            // The line number comes back as an int through the out parameter, while the return
            // value says whether the command matched.
            return hotelAvailabilityParser.CheckHOCcommand(command, out lineNumber);
        }

        public override bool CheckHOVcommand(string command, out int lineNumber)
        {
            var hotelAvailabilityParser = new HotelAvailabilityParser();
            return hotelAvailabilityParser.CheckHOVcommand(command, out lineNumber);
        }

        public override CarAvailabilitySearch GetCarAvailabilitySearch(string command)
        {
            var carAvailabilityParser = new CarAvailabilityParser();
            return carAvailabilityParser.GetSearchObject(command.ToUpper());
        }

        public override string GetDropOffLocationNumber(string command)
        {
            var carAvailabilityParser = new CarAvailabilityParser();
            // Returns the drop-off location number as a string, taken from the upper-cased
            // command.
            return carAvailabilityParser.GetDropOffLocationNumber(command.ToUpper());
        }

        public override AirfareSearch GetFareDisplaySearch(String command, AirfareSearch previousSearch, AgencyInformation agencyInformation)
        {
            var fareDisplayParser = new FareDisplayParser();
            // The previous search and agency details are handed over so the parser can build on an
            // earlier fare display.
            return fareDisplayParser.GetSearchObject(command.ToUpper(), previousSearch, agencyInformation);
        }

        public override bool IsRedisplayFaresRequest(String command)
        {
            var fareDisplayParser = new FareDisplayParser();
            return fareDisplayParser.IsRedisplayRequest(command.ToUpper());
        }

        public override LowCostFareSearch GetLowFareSearch(string command, BookingFile pnr, out Collection<AirSegment> selectedSegments)
        {
            var lowFareParser = new LowFareParser();
            selectedSegments = new Collection<AirSegment>();
            // The segments chosen from the PNR are returned through selectedSegments, which
            // receives whatever the parser assigns to its out parameter.
            return lowFareParser.GetSearchObject(command.ToUpper(), pnr, out selectedSegments);
        }

        public override bool IsLowFareItinerarySpecified(string command)
        {
            var lowFareParser = new LowFareParser();
            return lowFareParser.IsLowFareItinerarySpecified(command.ToUpper());
        }
        public override bool IsWrongItinerarySpecified(string command)
        {
            var lowFareParser = new LowFareParser();
            return lowFareParser.IsWrongItinerarySpecified(command.ToUpper());
        }
        public override bool IsFiledFareDisplayRequest(string command)
        {
            // The check is case-sensitive and there is no trim or upper-casing. "*FF1" matches,
            // while "*ff1" and " *FF1" do not.
            return command.StartsWith("*FF");
        }

        public override FiledFareSearch GetFiledFareSearch(string command)
        {
            var filedFareParser = new FiledFareParser();
            return filedFareParser.GetSearchObject(command.ToUpper());
        }

        /// <summary>
        /// Translates a fare rules entry (FN*) into a fare rules request.
        /// </summary>
        public override FareRulesRequest ParseFareRulesCrypticRequest(string command)
        {
            // Builds a FareRulesParser with the "FN*" prefix for each call and passes the command
            // as given, without upper-casing.
            return new Common.FareRulesParser("FN*").GetRequest(command);
        }

        public override Fenvato.TravelData.CarBookingParameters GetCarBookingParameters(string command, CarAvailabilitySearch previousCarAvailabilitySearch, CarRentalSegment carRentalSegment)
        {
            var carSellParser = new CarSellParser();
            return carSellParser.GetSearchObject(command.ToUpper(), previousCarAvailabilitySearch, carRentalSegment);
        }

        public override CarRentalSegment GetCarRentalSegment(string command, IEnumerable<CarRentalSegment> carRentalSegments)
        {
            var carSellParser = new CarSellParser();
            // Selects one segment from the supplied collection based on the unmodified command.
            return carSellParser.GetCarRentalSegment(command, carRentalSegments);
        }

        public override void PopulateHotelObjectsForSell(string command, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            var hotelSellParser = new HotelSellParser();
            // Returns nothing. The booking parameters and room are handed to the parser as given.
            hotelSellParser.PopulateHotelObjectsForSell(command, hotelBookingParameters, hotelRoom);
        }

        public override void PopulateHotelObjectsForModify(Dictionary<HotelAndCarModifyType, string> modifications, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            var hotelSellParser = new HotelSellParser();
            // Takes the dictionary produced by ParseHotelModificationTypes together with the
            // objects to apply it to.
            hotelSellParser.PopulateHotelObjectsForModify(modifications, hotelBookingParameters, hotelRoom);
        }

        public override Dictionary<HotelAndCarModifyType, string> ParseHotelModificationTypes(string command)
        {
            var hotelSellParser = new HotelSellParser();
            // Produces the modification map keyed by HotelAndCarModifyType, which is later fed to
            // PopulateHotelObjectsForModify.
            return hotelSellParser.ParseModificationTypes(command);
        }

        public override void PopulateCarBookingParametersForSell(string command, CarRentalSegment carRentalSegment, Fenvato.TravelData.CarBookingParameters carBookingParameters)
        {
            var carSellParser = new CarSellParser();
            // Unlike the hotel sell path, the segment comes before the booking parameters in this
            // argument order.
            carSellParser.PopulateCarBookingParametersForSell(command, carRentalSegment, carBookingParameters);
        }

        public override Dictionary<HotelAndCarModifyType, string> ParseCarModificationTypes(string command)
        {
            var carSellParser = new CarSellParser();
            // Produces the map that PopulateCarObjectsForModify consumes. It uses the same key
            // type as the hotel path.
            return carSellParser.ParseModificationTypes(command);
        }

        public override void PopulateCarObjectsForModify(Dictionary<HotelAndCarModifyType, string> modifications, Fenvato.TravelData.CarBookingParameters carBookingParameters, CarRentalSegment carRentalSegment)
        {
            var carSellParser = new CarSellParser();
            // Here the booking parameters come before the segment, which is the reverse of
            // PopulateCarBookingParametersForSell.
            carSellParser.PopulateCarObjectsForModify(modifications, carBookingParameters, carRentalSegment);
        }

        public override void PopulateHotelObjectsForPassiveSell(string command, HotelBookingParameters hotelBookingParameters, HotelRoom hotelRoom)
        {
            var hotelSellParser = new HotelSellParser();
            // Passive sell uses the same argument shape as PopulateHotelObjectsForSell but a
            // separate parser method.
            hotelSellParser.PopulateHotelObjectsForPassiveSell(command, hotelBookingParameters, hotelRoom);
        }

        public override FareScheduleDisplayCrypticRequest ParseFsdCrypticCommand(string command, FareScheduleSearch previousSearch)
        {
            // Always throws NotSupportedException whatever the input, so callers must not rely on
            // fare schedule display parsing through this factory.
            throw new NotSupportedException("Command not supported for Elsavan");
        }

        public override string GetLowFareSearchCrypticCommand(LowCostFareSearch search)
        {
            // Works in the reverse direction from the parsers: it turns a low-fare search object
            // back into a command string.
            var commandBuilder = new LowFareCommandBuilder();
            var lowFareCommand = commandBuilder.GetCrypticEntrySearch(search);
            return lowFareCommand;
        }
    }
}

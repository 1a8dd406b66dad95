/*
 * Opens the booking assistant popup for modifying the rail part of the current booking.
 * CancelBound reads the booking file, collects the segments under the operation's booking
 * reference, and builds one parameter dictionary from the booking assistant's base parameters plus
 * passenger, segment, pricing and fulfillment entries. CreateAdditionalInformation supplies the
 * pricing lines and GetNumberOfPassengersRequiringSeats the seat count. The busy indicator is
 * shown at the start and hidden in the finally block, and any failure inside the try is logged and
 * rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Helpers;
using CommonHelper = Fenvato.Smartpoint.Enterprise.Helpers.CommonHelper;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Services
{
    public class ModifyService
    {
        /// <summary>
        /// Several steps take the first segment with First() or cast it to OtherSegment, so an
        /// empty segment list, or a first segment of another type, throws; that exception is logged
        /// and rethrown.
        /// </summary>
        public void CancelBound(ModifyOperationModel currentOperation)
        {
            CommonHelper.Instance.ShowBusy();
            BookingFile currentBookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();

            try
            {
                int passengersRequiringSeats = this.GetNumberOfPassengersRequiringSeats(currentBookingFile.Passengers.ToList());

                // This list feeds the air-segment conversion, the additional information, the
                // fulfillment and payment lookups and the leg count, so every later step depends
                // on it.
                List<Segment> tsMinusTicketBookingReference = RailHelper.Instance.GetTurSegments(currentBookingFile, currentOperation.BookingReference);

                // Only OtherSegment entries are converted; segments of other types are left out of
                // Segments and ShopOptionSegments but still counted in ShoppingOptionLegsQuantity.
                List<AirSegment> airSegments = tsMinusTicketBookingReference
                    .OfType<OtherSegment>()
                    .ToList()
                    .Select(t => t.ToAirSegment(currentBookingFile))
                    .ToList();

                List<string> segmentsAdditionalInformation = this.CreateAdditionalInformation(currentBookingFile, tsMinusTicketBookingReference.OfType<OtherSegment>().First());

                OtherSegment rail = (OtherSegment)tsMinusTicketBookingReference.First();
                string fulfillmentsSupported = RailHelper.Instance.GetRailSupportedFulfillmentType(currentBookingFile, rail);

                // Load the parameters for the current modification
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                BookingAssistantHelper baHelper = new BookingAssistantHelper();

                var bookingAssistantBaseParameters = baHelper.GetBookingAssistantParameters("RAIL", currentBookingFile, tsMinusTicketBookingReference.OfType<OtherSegment>().First(), (Fenvato.TravelData.Factory.CommunicationFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory, "Modify", "MODIFY_BOOK");
                Dictionary<string, object> bookingAssistantBaseList = (Dictionary<string, object>)bookingAssistantBaseParameters;
                // The base parameters are copied first so the entries added below extend them;
                // Dictionary.Add throws on an existing key, so the base set must not already hold
                // any key added later.
                bookingAssistantBaseList.ToList().ForEach(x =>
                {
                    parameters.Add(x.Key, x.Value);
                });

                // Provider is replaced only when the key exists with a non-null value whose text
                // is empty or whitespace; a missing key or a null value is left as it is.
                if (parameters.ContainsKey("Provider") && parameters["Provider"] != null && string.IsNullOrWhiteSpace(parameters["Provider"].ToString()))
                {
                    parameters["Provider"] = "RCH";
                }

                parameters.Add("Passengers", currentBookingFile.Passengers);
                parameters.Add("Segments", airSegments);
                // The same converted list is passed under both keys.
                parameters.Add("ShopOptionSegments", airSegments);
                parameters.Add("TURSegments", tsMinusTicketBookingReference);
                parameters.Add("AdditionalInformation", segmentsAdditionalInformation);
                parameters.Add("PassengersRequiringSeats", passengersRequiringSeats);
                parameters.Add("ShoppingOptionLegsQuantity", tsMinusTicketBookingReference.Count);
                parameters.Add("SeatsAssignable", true);
                parameters.Add("FulfillmentType", RailHelper.Instance.GetRailFulfillmentType(currentBookingFile, (OtherSegment)tsMinusTicketBookingReference.First()));
                parameters.Add("PaymentType", RailHelper.Instance.GetRailPaymentType(currentBookingFile, (OtherSegment)tsMinusTicketBookingReference.First()));
                parameters.Add("FulfillmentsSupported", fulfillmentsSupported);
                parameters.Add("CurrentSearchDetails", currentOperation);
                parameters.Add("BookingReference", currentOperation.BookingReference);
                // The popup command receives the fully built dictionary; nothing comes back to
                // this method.
                CoreHelper.Instance.InvokePluginCommand("POPUP_BOOKING_ASSISTANT", parameters, null);
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "*0105.SmartpanelPlusRail* Error when invoking POPUP_BOOKING_ASSISTANT.");
                throw;
            }
            finally
            {
                CommonHelper.Instance.HideBusy();
            }
        }

        /// <summary>
        /// Builds five fixed header lines, then six lines per passenger type. The rail total is
        /// split evenly across passenger types, not across passengers: a total of 90.00 with two
        /// adults and one child gives two groups, so each group's lines carry 45.00. With no
        /// passengers the loop never runs and only the five fixed lines are returned.
        /// </summary>
        private List<string> CreateAdditionalInformation(BookingFile currentBookingFile, OtherSegment segment)
        {
            List<string> result = new List<string>();
            result.Add("RAILSEGMENTS");
            result.Add("SBLCCBIP OfferID 0");
            result.Add("SBLCCBIP SearchID 0");
            result.Add("SBLCCBIP FulfillmentCode 2.DTB 11.DTB 1.DTB");
            result.Add("SBLCCBIP LCCPROVIDER RCH");

            double totalAmount = RailHelper.Instance.GetRailTotalAmount(currentBookingFile, segment);
            string currencyCode = RailHelper.Instance.GetRailCurrencyCode(currentBookingFile, segment);

            List<IGrouping<PassengerType, Person>> passengerTypesGroup = currentBookingFile.Passengers.GroupBy(p => p.PassengerType).ToList();
            double avgAmount = totalAmount / passengerTypesGroup.Count;

            foreach (IGrouping<PassengerType, Person> group in passengerTypesGroup)
            {
                // The prefix carries the type code and the number of passengers in that group, so
                // three adults give a count of 3 in the prefix.
                string paxType = group.Key.ToCode(group.First().SpecificPassengerTypeCode);
                string paxTypePrefix = $"SBLCCBIP#/{paxType}/{group.Count()}/#";

                // Amounts use two decimals and the invariant culture, so the separator is a dot
                // whatever the user's culture; taxes and markups are written as zero and TOTAL
                // repeats the base fare.
                result.Add($"{paxTypePrefix}BASEFARE: {avgAmount.ToString("0.00", CultureInfo.InvariantCulture)} {currencyCode}");
                result.Add($"{paxTypePrefix}TAXES: 0.00 {currencyCode}");
                result.Add($"{paxTypePrefix}FAREMARKUP: 0.00 {currencyCode}");
                result.Add($"{paxTypePrefix}TAXMARKUP: 0.00 {currencyCode}");
                result.Add($"{paxTypePrefix}MARKUP: 0.00 {currencyCode}");
                result.Add($"{paxTypePrefix}TOTAL: {avgAmount.ToString("0.00", CultureInfo.InvariantCulture)} {currencyCode}");
            }

            return result;
        }

        /// <summary>
        /// Returns the number of passengers requiring a seat based on the PassengerType and the InfantSeatingType
        /// </summary>
        private int GetNumberOfPassengersRequiringSeats(List<Person> passengers)
        {
            // Example: two adults, one infant with no specific code and one infant whose code
            // converts to a seating type other than Unknown or WithSeat give a result of 3.
            int result = 0;

            foreach (var passenger in passengers)
            {
                // Passengers who are not infants always count. For infants, the
                // SpecificPassengerTypeCode decides.
                if (passenger.PassengerType != Fenvato.TravelData.PassengerType.Infant)
                {
                    result++;
                }
                else
                {
                    if (string.IsNullOrEmpty(passenger.SpecificPassengerTypeCode))
                    {
                        // Default Infant Seating type(behaves like ON_ONE_SEAT)
                        result++;
                    }
                    else
                    {
                        InfantSeatingType seatingType = EnumHelper.ConvertToInfantSeatingType(passenger.SpecificPassengerTypeCode);

                        // Only Unknown and WithSeat take a seat. Any other seating type from
                        // the conversion is not counted.
                        if (seatingType == InfantSeatingType.Unknown || seatingType == InfantSeatingType.WithSeat)
                        {
                            result++;
                        }
                    }
                }
            }

            return result;
        }
    }
}

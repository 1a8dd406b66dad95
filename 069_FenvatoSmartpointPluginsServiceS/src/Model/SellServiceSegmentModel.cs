/*
 * Builds terminal sell commands for service segments, sends them and judges each reply.
 * SellServiceSegment picks the target passengers: the single selection, or every listed name when
 * the all-passengers entry is chosen. For each passenger it builds a command with
 * CreateServiceSegmentSellCrypticCommand, and SellServiceSegmentForPassenger sends it through
 * Execute and matches the reply lines against a carrier-specific pattern, giving one status model
 * per passenger. The view model needs a reason code with its AirlineEmdDetail set, and either a
 * selected segment or a selected airline and departure city, because these are read directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Enumerations;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Interfaces;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments.Model
{
    /// <summary>
    /// Performs the cryptic command construction and send to PNR
    /// </summary>
    public class SellServiceSegmentModel : ISellServiceSegmentModel
    {
        // Construct the cryptic sell format for Airline segment.
        private const string CreateServiceSegmentSellPattern = "0SVC{0}EK1{1}{2}{3}-N{4}/{5}/{6}/{7}/{8}";

        // Expected to match the responses e.g. "1 SVC -N01/UA/I/NOT ASSIGN SEAT/5.00 USD"
        private const string ResponseValidator = @"\d\.? SVC {0}";
        /// <summary>
        /// Used instead of ResponseValidator when the current terminal's Gds is Gds.Garrino; there
        /// the carrier code comes before SVC instead of after it. Both patterns are filled with the
        /// carrier code, so for carrier UA the default becomes \d\.? SVC UA and matches a line such
        /// as 1. SVC UA.
        /// </summary>
        private const string ResponseValidatorGarrino = @"\d\.? {0} SVC";

        //Sell message Rules
        private const string SellSuccessMessage = "Service creation successful: {0} {1} ";
        private const string SellFailureMessage = "Service creation was not successful: {0} {1}. Please try again";
        private const string SellUnknownMessage = "Unable to process. Please try again";
        
        /// <summary>
        /// Sells the service segment.
        /// </summary>
        /// <returns>the SOS Sell Status Model </returns>
        public Collection<ServiceSegmentSellStatusModel> SellServiceSegment(IServiceSegmentsViewModel serviceSegmentsViewModel,
            BookingFile bookingFile)
        {
            Collection<ServiceSegmentSellStatusModel> collectionResult = new Collection<ServiceSegmentSellStatusModel>();
            
            string command;
            // Choosing the all-passengers entry sends one command per listed name, skipping the
            // entry itself, and adds the results in list order; any other selection sends a single
            // command. For example, [all, A, B] with all selected gives two commands and two
            // results.
            if (serviceSegmentsViewModel.SelectedPassenger == Resources.ALL_PASSENGERS)
            {
                foreach (string passenger in serviceSegmentsViewModel.PassengersList)
                {
                    if (passenger != Resources.ALL_PASSENGERS)
                    {
                        command = CreateServiceSegmentSellCrypticCommand(serviceSegmentsViewModel, bookingFile, passenger);
                        collectionResult.Add(SellServiceSegmentForPassenger(serviceSegmentsViewModel, command, passenger));
                    }

                }
            }
            else
            {
                command = CreateServiceSegmentSellCrypticCommand(serviceSegmentsViewModel, bookingFile, serviceSegmentsViewModel.SelectedPassenger);
                collectionResult.Add(SellServiceSegmentForPassenger(serviceSegmentsViewModel, command, serviceSegmentsViewModel.SelectedPassenger));
            }
            return collectionResult;            
        }

        private ServiceSegmentSellStatusModel SellServiceSegmentForPassenger(IServiceSegmentsViewModel serviceSegmentsViewModel, string command, string passenger)
        {
            // The pattern depends on the host of the current terminal and is filled with the
            // selected segment's carrier, falling back to the selected airline when no segment is
            // chosen.
            string validationPattern = UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Garrino)? ResponseValidatorGarrino : ResponseValidator;
            string responseDescription = string.Format(validationPattern,
                                                       serviceSegmentsViewModel.SelectedSegmentObject != null
                                                           ? serviceSegmentsViewModel.SelectedSegmentObject.Carrier.Code
                                                           : serviceSegmentsViewModel.SelectedAirline.Code);

            ReadOnlyCollection<string> response = Execute(command);
            // A null or empty reply gives Unkown; otherwise the result is Success if any reply
            // line matches the pattern and Failed if none does.
            if (response != null && response.Any())
            {
                // The message text is RficsCode and RficCode joined by " - ", followed by the
                // override description.
                string description = serviceSegmentsViewModel.SelectedReasonCode.AirlineEmdDetail.RficsCode + " - " + serviceSegmentsViewModel.SelectedReasonCode.AirlineEmdDetail.RficCode + " " + serviceSegmentsViewModel.ReasonCodeOverrideDescription;

                //Validates the cryptic commands returned by the PNR
                if (ValidateSellResponse(response, responseDescription))
                {
                    return new ServiceSegmentSellStatusModel(ServiceSegmentStatus.Success, string.Format(SellSuccessMessage, passenger, description));
                }
                else
                {
                    return new ServiceSegmentSellStatusModel(ServiceSegmentStatus.Failed, string.Format(SellFailureMessage, passenger, description));
                }
            }
            else
            {
                return new ServiceSegmentSellStatusModel(ServiceSegmentStatus.Unkown, SellUnknownMessage);

            }
        }

        /// <summary>
        /// Creates the service segment sell cryptic command for the given passenger.
        /// for e.g "0SVCDL001/UA/I/NOT ASSIGNED SEAT /5USD"
        /// </summary>
        /// <param name="serviceSegmentsViewModel">The service segments view model.</param>
        /// <param name="bookingFile">The booking file</param>
        /// <param name="passengerName">The passenger name</param>
        /// <returns>The cryptic sell command</returns>
        public string CreateServiceSegmentSellCrypticCommand(IServiceSegmentsViewModel serviceSegmentsViewModel
            ,BookingFile bookingFile ,string passengerName)
        {
            // Each command field prefers the selected segment. Carrier, origin and destination
            // come from it when it is present, and otherwise from the selected airline and the
            // entered cities; a missing arrival city gives an empty string.
            string airline = serviceSegmentsViewModel.SelectedSegmentObject != null
                                 ? serviceSegmentsViewModel.SelectedSegmentObject.Carrier.Code
                                 : serviceSegmentsViewModel.SelectedAirline.Code;
            string departureCity = serviceSegmentsViewModel.SelectedSegmentObject != null
                                 ? serviceSegmentsViewModel.SelectedSegmentObject.Origin.Code
                                 : serviceSegmentsViewModel.DepartureCity.IataCode;
            string arrivalCity = serviceSegmentsViewModel.SelectedSegmentObject != null
                                ? serviceSegmentsViewModel.SelectedSegmentObject.Destination.Code
                                : serviceSegmentsViewModel.ArrivalCity != null ?serviceSegmentsViewModel.ArrivalCity.IataCode
                                :string.Empty;
            DateTime longDateSelected = DateTime.Now;
            // With a segment selected, the date is one day after a future segment of that carrier.
            // The Where filter reads longDateSelected, which the loop keeps raising, so a later
            // segment is taken only if it starts no earlier than the last one taken; in time order
            // this ends on the latest. Example: now 1 Mar, segments 5 Mar and 10 Mar give 11 Mar.
            // With no match the date is now plus one day.
            if (serviceSegmentsViewModel.SelectedSegmentObject != null && bookingFile!= null  && bookingFile.AirSegments.Count > 0)
            {
                foreach (var segment in bookingFile.AirSegments.Where(segment => segment.Carrier.Code == airline && segment.StartDateTime >= longDateSelected))
                {
                    longDateSelected = segment.StartDateTime;
                }
                //To make segment date as Flag date
                longDateSelected = longDateSelected.AddDays(1);
            }

            string date = serviceSegmentsViewModel.SelectedSegmentObject != null
                ? longDateSelected.ToDDMMMFormatString()
                : serviceSegmentsViewModel.SegmentDate;
            // This number fills -N{4}. The remaining placeholders take RficsCode, RficCode, the
            // override description and the fee, separated by slashes.
            string passengerNumber = GetPassengerNumber(passengerName, bookingFile);
            return string.Format(CreateServiceSegmentSellPattern, airline, departureCity, arrivalCity, date, passengerNumber, serviceSegmentsViewModel.SelectedReasonCode.AirlineEmdDetail.RficsCode, serviceSegmentsViewModel.SelectedReasonCode.AirlineEmdDetail.RficCode, serviceSegmentsViewModel.ReasonCodeOverrideDescription, serviceSegmentsViewModel.SegmentFee);
        }
        /// <summary>
        /// Gets the passenger number.
        /// </summary>
        /// <param name="passengerName">Name of the passenger.</param>
        /// <param name="bookingFile">The booking file.</param>
        /// <returns></returns>
        private string GetPassengerNumber(string passengerName, BookingFile bookingFile)
        {
            // Takes the first passenger whose full name equals the given text exactly; with no
            // match it returns an empty string, so -N is followed directly by the slash in the
            // command.
            Person person = bookingFile.PassengerList.FirstOrDefault(p => p.FullName == passengerName);
            if (person != null)
            { return person.PassengerNumber.ToString(); }
            return string.Empty;
        }

        public ReadOnlyCollection<string> Execute(string command)
        {
            // Sends through the connection of the terminal control that is current at call time
            // and returns its reply lines.
            Fenvato.TravelData.Factory.CommunicationFactory communicationFactory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
            return communicationFactory.SendTerminalCommand(command);
        }

        /// <summary>
        /// Validates the crypti response message.           
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="responseRegexString">Regex to match the crypti response.</param>
        /// <returns>
        ///   <c>true</c> if cryptic is sent  EMD successfully, else <c>false</c>.
        /// </returns>
        private bool ValidateSellResponse(ReadOnlyCollection<string> response, string responseRegexString)
        {
            // Matching ignores case and succeeds when the pattern occurs anywhere within any one
            // line.
            var regex = new Regex(responseRegexString, RegexOptions.IgnoreCase);
            return response.Any(r => regex.Match(r).Success);
        }
    }
}

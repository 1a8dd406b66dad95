/*
 * Rebooks the itinerary held in the static Fare option on the current terminal and then refiles
 * its fares. Rebook is the entry point. It reads the booking file and stops with a warning when
 * ApolloShoppingHelper reports that a manual fare would be rebooked. Otherwise it takes
 * PerformRebookInApollo (an Apollo host with the RORSEnabled setting on) or PerformRebook. Both
 * paths cancel the old filed-fare segments and sell Fare.Segments through
 * SellSegmentsAndAddResponse before any fare is filed. PerformRebook then cancels
 * Fare.CurrentFiledFare and files with StoreFare, while the Apollo path cancels manual and
 * conflicting filed fares, reorders the itinerary and replays the saved price entries through
 * FileFares.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Model;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Air;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper
{
    /// <summary>
    /// Handle Fares shopping
    /// </summary>
    public static class ShoppingHelper
    {
        /// <summary>
        /// Key for a price entry that FileFares refiles by calling StoreFare rather than by
        /// replaying it. FileFares compares keys from GetOriginalPriceEntries with it by plain
        /// equality.
        /// </summary>
        private const string NewAtfqIndicator = "[NEW ATFQ]";
        /// <summary>
        /// Prefix for keys of manual price entries. FileFares expects such a key to end in '|'
        /// followed by the fare number, so a key ending in '|3' re-files manual fare 3.
        /// </summary>
        private const string ManualAtfqIndicator = "[ORIGINAL MANUAL ATFQ]";

        /// <summary>
        /// Shared option that every rebook and filing step reads. It must hold segments, filed-fare
        /// segments and passengers before Rebook is called. Rebook replaces its FiledFareSegments
        /// with the booking file's air segments when they are null or empty.
        /// </summary>
        public static OptionModel Fare { get; set; }

        /// <summary>
        /// Rebook
        /// </summary>
        /// <returns>Success</returns>
        public static bool Rebook()
        {
            // Turns false only when the agent declines the prompt, when a manual fare blocks the
            // rebook, or when an exception is caught. The result of PerformRebook itself does not
            // feed into it.
            bool isSucceeded = true;
            try
            {
                // The booking file is read before the *R host command is sent, and this copy is
                // used for the conflict checks below.
                TEControl control = UIHelper.Instance.CurrentTEControl;
                ElsavanFactory factory = control.Connection.CommunicationFactory as ElsavanFactory;
                BookingFile bookingFile = factory.RetrieveCurrentBookingFile();

                // The null-conditional skips the command when CoreHelper.Instance is null instead
                // of throwing.
                CoreHelper.Instance?.SendHostCommand("*R", control, false);

                // With no filed-fare segments recorded, every air segment in the booking file is
                // treated as one. The conflict check and the later cancel then cover the whole air
                // itinerary.
                if (Fare.FiledFareSegments == null || (Fare.FiledFareSegments.Any() == false))
                {
                    Fare.FiledFareSegments = new Collection<AirSegment>(bookingFile.AirSegments);
                }

                // Numbers of the filed fares that conflict with those segments.
                // IsRebookingManualFare uses them to decide whether to stop with the warning
                // below.
                List<int> filedFareInConflict = ApolloShoppingHelper.Instance.GetFiledFaresInConflict(bookingFile, Fare.FiledFareSegments.ToList());
                if (ApolloShoppingHelper.Instance.IsRebookingManualFare(filedFareInConflict, bookingFile) == false)
                {
                    // Rebooking goes ahead only when all four parts of the fare option are
                    // present. Otherwise nothing is sent and the method returns true.
                    if (Fare != null && Fare.FiledFareSegments != null && Fare.Segments != null && Fare.Passengers != null)
                    {
                        Gds host = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds;

                        // The RORSEnabled setting sends Apollo hosts to the path that saves and
                        // replays existing price entries. Other hosts, and Apollo with the setting
                        // off, use the cancel-and-store path.
                        if (host == Gds.Apollo && Smartpoint.Enterprise.Properties.Settings.Default.RORSEnabled)
                        {
                            bool isOperationCancelled;
                            // Only the agent's refusal at the prompt comes back out. Other
                            // failures inside PerformRebookInApollo show their own message boxes
                            // and leave isSucceeded true.
                            PerformRebookInApollo(host, out isOperationCancelled);
                            if (isOperationCancelled)
                            {
                                isSucceeded = false;
                            }
                        }
                        else
                        {
                            PerformRebook(host);
                        }

                        // Refreshed after either path, so later readers of the booking file see
                        // the rebooked itinerary and its filed fares.
                        PnrHelper.Instance.RefreshCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
                    }
                }
                else
                {
                    isSucceeded = false;
                    // Manual fares are not rebooked here. The agent is warned, and nothing is sold
                    // or cancelled.
                    UIHelper.Instance.ShowMessageBox(Resources.REBOOK_MANUAL_FARE_WARNING, "Smartpoint", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends here as a logged failure that returns
                // false. This includes the desktop exceptions that SellSegmentsAndAddResponse
                // rethrows and a failed segment match in StoreFare.
                Tracing.LogError(ex, "0175.00.AutoBenchmarking: error happened in Rebook method.");
                isSucceeded = false;
            }
            return isSucceeded;
        }

        /// <summary>
        /// Perform rebooking according host
        /// </summary>
        /// <param name="host">host in use</param>
        private static void PerformRebook(Gds host)
        {
            Collection<AirSegment> sellSegments = new Collection<AirSegment>();
            // Copies Fare.Segments into a new collection for the sell request; the segment objects
            // themselves are shared.
            Fare.Segments.ToList().ForEach(sellSegments.Add);
            // Seats sold equal the option's passenger count, so three passengers sell three seats
            // on each segment.
            int passengersCount = Fare.Passengers.Count;
            var filedfaresegments = Fare.FiledFareSegments.ToList().AsReadOnly();
            // The old filed-fare segments are cancelled before the sell. Only when both steps
            // succeed is the old filed fare cancelled and a new one stored. The display span that
            // StoreFare returns is not used here.
            if (SellSegmentsAndAddResponse(sellSegments, passengersCount, filedfaresegments))
            {
                CancelFare();
                StoreFare(host);
            }
        }

        /// <summary>
        /// Perform rebooking in apollo
        /// </summary>
        /// <param name="host">host in use</param>
        /// <param name="isOperationCancelled">is operation cancelled</param>
        private static void PerformRebookInApollo(Gds host, out bool isOperationCancelled)
        {
            // isSucceeded gates each later step, while isOperationCancelled is raised only when
            // the agent declines the prompt.
            isOperationCancelled = false;
            bool isSucceeded = true;
            TEControl control = UIHelper.Instance.CurrentTEControl;
            string errorResponse;
            // OfType keeps only the air segments of the fare option for selling.
            Collection<AirSegment> sellSegments = new Collection<AirSegment>(Fare.Segments.OfType<AirSegment>().ToList());

            // Starts empty, so FileFares receives an empty map when no manual fares are found.
            Dictionary<AirFiledFareQuote, List<AirSegment>> filedFaresWithManualEntries = new Dictionary<AirFiledFareQuote, List<AirSegment>>();
            ElsavanFactory currentFactory = control.Connection.CommunicationFactory as ElsavanFactory;
            BookingFile currentBookingFile = currentFactory.RetrieveCurrentBookingFile();

            // When filed fares already exist, the agent must answer Yes to continue. No is the
            // default button, and any answer other than Yes cancels before anything is changed.
            if (currentBookingFile.FiledFares.Any() && (UIHelper.Instance.ShowMessageBox(Resources.REBOOK_QUESTION_MESSAGE, "Smartpoint", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes))
            {
                isSucceeded = false;
                isOperationCancelled = true;
            }

            if (isSucceeded)
            {
                List<int> filedFareInConflict = ApolloShoppingHelper.Instance.GetFiledFaresInConflict(currentBookingFile, Fare.FiledFareSegments.ToList());
                // Price entries are captured before the sell and the cancellations change the
                // booking file, so FileFares can replay them afterwards. The two indicators shape
                // the keys that FileFares later tests.
                NameValueCollection originalPriceEntries = ApolloShoppingHelper.Instance.GetOriginalPriceEntries(currentBookingFile, currentFactory, filedFareInConflict, NewAtfqIndicator, ManualAtfqIndicator);

                // The passenger count here comes from the booking file rather than from
                // Fare.Passengers, as it does in PerformRebook.
                isSucceeded = SellSegmentsAndAddResponse(sellSegments, currentBookingFile.Passengers.Count, Fare.FiledFareSegments.ToList().AsReadOnly());
                if (isSucceeded)
                {
                    // Uses the booking file read before the sell, so this tests whether fares were
                    // filed at the start.
                    if (currentBookingFile.FiledFares.Any())
                    {
                        filedFaresWithManualEntries = ApolloShoppingHelper.Instance.GetManualFares(currentBookingFile, currentFactory);

                        if (filedFaresWithManualEntries.Keys.Any())
                        {
                            // Manual fares are cancelled by their quote numbers; keys numbered 2
                            // and 4 give the list [2, 4].
                            List<int> filedFaresToCancel = filedFaresWithManualEntries.Keys.Select(p => p.Number).ToList();
                            isSucceeded = ApolloShoppingHelper.Instance.CancelPricingRecords(currentFactory, filedFaresToCancel, out errorResponse);
                            if (isSucceeded == false)
                            {
                                UIHelper.Instance.ShowMessageBox(errorResponse, "Smartpoint", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                // Re-read after the manual fares are cancelled, so the local copy
                                // matches the host.
                                currentBookingFile = PnrHelper.Instance.RetrieveCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
                            }
                        }

                        if (isSucceeded && filedFareInConflict.Any())
                        {
                            // Runs only when the manual cancellation, if any, succeeded.
                            isSucceeded = ApolloShoppingHelper.Instance.CancelFiledFares(currentFactory, filedFareInConflict, out errorResponse);
                            // A failure here, or in the manual cancellation above, skips the
                            // refresh, reorder and refiling below.
                            if (isSucceeded == false)
                            {
                                UIHelper.Instance.ShowMessageBox(errorResponse, "Smartpoint", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }

                    if (isSucceeded)
                    {
                        // The file is refreshed before the reorder and again after it, so
                        // FileFares receives the reordered itinerary.
                        currentBookingFile = PnrHelper.Instance.RefreshCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);

                        ItineraryHelper.Instance.ReorderItinerary(currentBookingFile, currentFactory);
                        currentBookingFile = PnrHelper.Instance.RefreshCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);

                        FileFares(originalPriceEntries, host, filedFaresWithManualEntries, currentBookingFile, currentFactory);
                    }
                }
            }
        }

        /// <summary>
        /// File fares
        /// </summary>
        /// <param name="originalPriceEntries">original price entries</param>
        /// <param name="host">host in use</param>
        /// <param name="manualFares">list of manual fares</param>
        /// <param name="currentBookingFile">current booking file</param>
        /// <param name="currentFactory">the current Elsavan factory</param>
        private static void FileFares(NameValueCollection originalPriceEntries, Gds host, Dictionary<AirFiledFareQuote, List<AirSegment>> manualFares, BookingFile currentBookingFile, ElsavanFactory currentFactory)
        {
            // Keys are visited in the collection's insertion order, and each key takes exactly one
            // of the three branches.
            foreach (string fq in originalPriceEntries.Keys)
            {
                if (fq == NewAtfqIndicator)
                {
                    // A new-entry key runs a fresh StoreFare from Fare. The booking file is then
                    // refreshed, so later entries see the newly filed fare.
                    StoreFare(host);
                    currentBookingFile = PnrHelper.Instance.RefreshCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
                }
                else if ((fq.StartsWith(ManualAtfqIndicator)) && manualFares.Any())
                {
                    // Keys whose last '|' part is not a number are skipped: '...|3' re-files
                    // manual fare 3, while '...|x' does nothing. When manualFares is empty, manual
                    // keys fall through to the last branch instead.
                    if (int.TryParse(fq.Split('|').Last(), out int fareNumber))
                    {
                        // A failed manual re-file is reported to the agent.
                        ApolloShoppingHelper.Instance.FileManualFare(currentFactory, currentBookingFile, manualFares, fareNumber, out string errorResponse);
                        if (!string.IsNullOrEmpty(errorResponse))
                        {
                            UIHelper.Instance.ShowMessageBox(errorResponse, "Smartpoint", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
                else
                {
                    // Any other key is a price entry replayed as it was saved; the key and its
                    // stored value are both passed on.
                    string priceEntry = originalPriceEntries[fq];

                    ApolloShoppingHelper.Instance.FileNonConflictedFare(currentBookingFile, currentFactory, fq, priceEntry);
                }
            }
        }

        /// <summary>
        /// Cancel a filed fare
        /// </summary>
        private static void CancelFare()
        {
            // If Filed Fare property is not null, to cancel it
            if (Fare != null && Fare.CurrentFiledFare != null)
            {
                ElsavanFactory factory = (ElsavanFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                // Apollo uses XT and other hosts use FX, each followed by the fare number, so fare
                // 2 gives XT2 on Apollo and FX2 elsewhere. The terminal's own Gds decides this,
                // not the host argument.
                string ffCommand = UIHelper.Instance.CurrentTEControl.Gds != Gds.Apollo ? $"FX{Fare.CurrentFiledFare.Number}" : $"XT{Fare.CurrentFiledFare.Number}";
                factory.SendTerminalCommand(ffCommand);
            }
        }

        /// <summary>
        /// Sell segments using response api
        /// </summary>
        /// <param name="segments">Sell segments</param>        
        /// <param name="numberOfPassengers">count of passengers</param>
        /// <param name="segmentsToCancel">segments to cancel</param>
        /// <returns>Success</returns>
        private static bool SellSegmentsAndAddResponse(
                            Collection<AirSegment> segments,
                            int numberOfPassengers,
                            ReadOnlyCollection<AirSegment> segmentsToCancel)
        {
            // Cancellation runs first, and the sell is skipped if it fails. A null
            // segmentsToCancel skips cancellation.
            bool isSucceeded = true;

            try
            {
                if (segmentsToCancel != null)
                {
                    isSucceeded = CancelSegments(segmentsToCancel);
                }

                if (isSucceeded)
                {
                    isSucceeded = SellSegments(segments, numberOfPassengers);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // The desktop exceptions are logged and rethrown so that Rebook's handler receives
                // them.
                Tracing.LogVerbose("User not signed-on in [ShoppingHelper] in SellSegmentsAndAddResponse");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [ShoppingHelper] executing SellSegmentsAndAddResponse method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [ShoppingHelper] executing SellSegmentsAndAddResponse method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [ShoppingHelper] executing SellSegmentsAndAddResponse method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [ShoppingHelper] executing SellSegmentsAndAddResponse method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, including the one SellSegments raises from the plugin's
                // message, is shown to the agent and becomes false.
                UIHelper.Instance.ShowMessageBox(ex.Message);
                return false;
            }

            return isSucceeded;
        }

        /// <summary>
        /// Sell Air Segments
        /// </summary>
        /// <param name="segments">Sell segments</param>        
        /// <param name="numberOfPassengers">count of passengers</param>
        /// <returns>Success</returns>
        private static bool SellSegments(Collection<AirSegment> segments, int numberOfPassengers)
        {
            bool sellSuccessful = false;
            // The sell is delegated to the SellAirSegments plugin command. The dictionary keys
            // must match the names that command reads.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Segments", segments);
            parameters.Add("NumberOfSeats", numberOfPassengers);
            parameters.Add("Terminal", UIHelper.Instance.CurrentTEControl);
            parameters.Add("DisplayResults", false);

            //// Call the plugin to perfom the sell
            Dictionary<string, object> returnValues = CoreHelper.Instance.InvokePluginCommand("SellAirSegments", parameters, null);

            //// get the success and message
            sellSuccessful = (bool)returnValues["SellSuccess"];
            // Both SellSuccess and ExceptionMessage must be present in the returned values. A
            // missing key throws KeyNotFoundException, which the caller's general catch turns into
            // false.
            string messages = returnValues["ExceptionMessage"].ToString();

            //// if there is a message, throw an Exception
            if (!string.IsNullOrEmpty(messages))
            {
                // A non-empty message takes precedence over SellSuccess, so the exception is
                // raised even when the sell reported success.
                throw new Exception(messages);
            }

            return sellSuccessful;
        }

        /// <summary>
        /// Cancel Air Segments
        /// </summary>
        /// <param name="segmentsToCancel">segments to cancel</param>
        /// <returns>Cancel succeeded</returns>
        private static bool CancelSegments(ReadOnlyCollection<AirSegment> segmentsToCancel)
        {
            if (segmentsToCancel != null)
            {
                // The segments are copied into a Collection<Segment>, the type passed to the
                // factory's CancelSegments.
                Collection<Segment> translate = new Collection<Segment>();
                foreach (Segment segment in segmentsToCancel)
                {
                    translate.Add(segment);
                }

                ElsavanFactory factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;
                return factory.CancelSegments(translate).SegmentCancellationSucceeded;
            }

            // A null list counts as success because there is nothing to cancel.
            return true;
        }

        /// <summary>
        /// Determines whether the fares have to be filed separately. Separate filing is currently never required.
        /// </summary>        
        /// <returns>Separate filing requirement</returns>
        private static bool CheckForSeparateFiledFaresRequirement()
        {
            return false;
        }

        /// <summary>
        /// Prompt the agent that multiple fares are being filed
        /// </summary>
        /// <returns>Return value from the message box that prompts the agent to continue filing fares or abort.</returns>
        private static bool ConfirmMultipleFareFiling()
        {
            string mpfMessage = "Message for multi filing";
            MessageBoxResult result = UIHelper.Instance.ShowMessageBox(mpfMessage, "Fenvato Smartpoint App", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            // Only an explicit Yes returns true; the default button is No.
            return result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Clones each passenger of Fare.SearchObject and renumbers the clones from 1 in list
        /// order. Three passengers get 1, 2 and 3 as both LastNameNumber and PassengerNumber, set
        /// on the clones rather than on the search's own passengers.
        /// </summary>
        private static Collection<Person> GetPassengersFromOriginalRequest()
        {
            Collection<Person> paxFromOriginalRequest = new Collection<Person>();
            int i = 1;
            foreach (Person pass in Fare.SearchObject.Passengers)
            {
                Person p = pass.Clone() as Person;
                p.LastNameNumber = i;
                p.PassengerNumber = i;
                paxFromOriginalRequest.Add(p);
                i++;
            }
            return paxFromOriginalRequest;
        }

        /// <summary>
        /// Moves from the shared pool every passenger that matches quotedFare, so later fares
        /// choose only from those left. The counter-- after Remove stops the loop from skipping the
        /// item that shifts into the freed index.
        /// </summary>
        private static Collection<Person> GetCorrespondingPassengers(Airfare quotedFare, ref Collection<Person> paxFromOriginalRequest)
        {
            Collection<Person> passengers = new Collection<Person>();

            for (int counter = 0; counter < paxFromOriginalRequest.Count; counter++)
            {
                Person pax = paxFromOriginalRequest[counter];

                PassengerType quotedPaxType = pax.PassengerType;

                // fix passenger types
                if (quotedPaxType == PassengerType.NotSpecified || quotedPaxType == PassengerType.Unknown)
                {
                    switch (pax.SpecificPassengerTypeCode)
                    {
                        case "AD":
                        case "ADT":
                            quotedPaxType = PassengerType.Adult;
                            break;
                        case "CNN":
                            quotedPaxType = PassengerType.Child;
                            break;
                        case "INF":
                            quotedPaxType = PassengerType.Infant;
                            break;
                    }
                }

                // A passenger matches on type, unless the fare's type is Unknown, or on an equal
                // non-null specific code. A CNN passenger with type NotSpecified therefore matches
                // a Child fare.
                if ((quotedFare.PassengerType != PassengerType.Unknown && quotedFare.PassengerType == quotedPaxType) ||
                    (quotedFare.SpecificPassengerTypeCode != null && quotedFare.SpecificPassengerTypeCode == pax.SpecificPassengerTypeCode))
                {
                    passengers.Add(pax);
                    paxFromOriginalRequest.Remove(pax);
                    counter--;
                }
            }
            return passengers;
        }

        /// <summary>
        /// Appends two error lines and a blank line to the span when no passenger from the original
        /// request matches a quoted fare.
        /// </summary>
        private static void AddMultiPtcFilingError(ref Span filedFareSpan)
        {
            filedFareSpan.Inlines.Add("UNABLE TO FILE - CANNOT MATCH PTC TO ORIGINAL REQUEST");
            filedFareSpan.Inlines.Add(new LineBreak());
            filedFareSpan.Inlines.Add("PLEASE QUOTE PTC SEPARATELY");
            filedFareSpan.Inlines.Add(new LineBreak());
            filedFareSpan.Inlines.Add(new LineBreak());
        }

        /// <summary>
        /// Appends a filing response to the span. Informational messages come first, upper-cased,
        /// one per line. On success the display of the last filed fare follows; otherwise each
        /// filing error cause and each error message follows.
        /// </summary>
        private static void ProcessFiledFareResponse(BookingFileResponse response, ref Span filedFareSpan)
        {

            // get informational messages from response
            foreach (string message in response.InformationMessages)
            {
                filedFareSpan.Inlines.Add(message.ToUpper());
                filedFareSpan.Inlines.Add(new LineBreak());
            }

            // if fare filed successfully
            if (response.FareFilingSucceeded)
            {
                // get the last filed fare
                if (response.BookingFile.FiledFares.Count > 0)
                {
                    // The last entry in FiledFares is taken as the fare just filed.
                    AirFiledFareQuote currentFiledFare = response.BookingFile.FiledFares[response.BookingFile.FiledFares.Count - 1];

                    // invoke plugin
                    Dictionary<string, object> commandParameters = new Dictionary<string, object>();
                    Dictionary<string, object> returnValues = new Dictionary<string, object>();

                    Collection<AirFiledFareQuote> filedFares = new Collection<AirFiledFareQuote> { currentFiledFare };
                    commandParameters.Add("FiledFares", filedFares.ToList().AsReadOnly());
                    // The GetFiledFareDisplay plugin command builds the display, and its result
                    // must hold a Span under the key "Span".
                    returnValues = CoreHelper.Instance.InvokePluginCommand("GetFiledFareDisplay", commandParameters, null);
                    filedFareSpan.Inlines.Add((Span)returnValues["Span"]);
                }
            }
            else
            {
                // fare did not file successfully

                // get the filed fare errors
                if (response.FareFilingErrors != null)
                {
                    foreach (FareFilingCauseOfError failureCause in response.FareFilingErrors)
                    {
                        // Each error cause is turned into text by ToDescription and prefixed with
                        // UNABLE TO FILE.
                        filedFareSpan.Inlines.Add("UNABLE TO FILE - " + failureCause.ToDescription());
                        filedFareSpan.Inlines.Add(new LineBreak());
                    }
                }

                // also get any explicit error messages from the Response
                if (response.ErrorMessages != null)
                {
                    foreach (string message in response.ErrorMessages)
                    {
                        filedFareSpan.Inlines.Add(message);
                        filedFareSpan.Inlines.Add(new LineBreak());
                    }
                }
            }
        }

        /// <summary>
        /// Store fare on host
        /// </summary>
        /// <param name="host">host in use</param>
        /// <returns>filed fare display</returns>
        private static Span StoreFare(Gds host)
        {
            Span filedFareSpan = new Span();
            Collection<int> segmentNumbers = new Collection<int>();
            ElsavanFactory factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;
            // The booking file is re-read, so the segment numbers reflect the itinerary after the
            // sell and any reordering.
            BookingFile currentBookingFile = PnrHelper.Instance.RetrieveCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);

            if (Fare.Segments != null)
            {
                foreach (var segment in Fare.Segments)
                {
                    // Each fare segment is matched to a booked air segment by equal ToString text.
                    // First throws when nothing matches, and Rebook's handler catches it.
                    int number = currentBookingFile.AirSegments.First(s => s.ToString() == segment.ToString()).SegmentNumber;
                    segmentNumbers.Add(number);
                }
            }

            // Check to see if the fares have to be filed separately
            bool hasOverlappingDateRangeCategories = CheckForSeparateFiledFaresRequirement();

            // Stays false unless separate filing is required and the prompt setting allows asking.
            // With CheckForSeparateFiledFaresRequirement returning false, the else branch below
            // files the fare.
            bool filedFaresSeparately = false;

            // if we have overlapping date range categories and the user doesn't 
            // ask to not show separate fares warning
            if (hasOverlappingDateRangeCategories && SettingsHelper.ShowPromptForMultiPtcFareFiling)
            {
                // Show messages
                filedFaresSeparately = ConfirmMultipleFareFiling();
            }

            // if we have overlapping date ranges and they agree to continue...
            if (filedFaresSeparately)
            {
                // Get a list of applicable passengers and the date range
                Collection<Person> paxFromOriginalRequest = GetPassengersFromOriginalRequest();

                // Get all of the fares
                foreach (Airfare quotedFare in Fare.Fares.Select(f => f.Fare))
                {
                    // The pool shrinks with each fare, so a passenger is filed under at most one
                    // fare.
                    Collection<Person> passengers = GetCorrespondingPassengers(quotedFare, ref paxFromOriginalRequest);

                    if (passengers.Count > 0)
                    {
                        // put this in for each fare...
                        LowCostFareSearch faresearch = Fare.SearchObject as LowCostFareSearch;
                        // The same search object as Fare.SearchObject is reused for each fare: its
                        // passengers are replaced, and the private flags are cleared for a quote
                        // that is not private. These changes remain on Fare.SearchObject
                        // afterwards.
                        faresearch.Passengers.Clear();
                        if (!quotedFare.PrivateFareQuoted)
                        {
                            faresearch.IncludeAgencyPrivateFares = false;
                            faresearch.IncludeAirlinePrivateFares = false;
                        }

                        foreach (Person pax in passengers)
                        {
                            faresearch.Passengers.Add(pax);
                        }

                        // file this FULLY PRICED
                        BookingFileResponse filedFareResponse = factory.FileFare(segmentNumbers, faresearch);

                        if (filedFareResponse.Successful == false || filedFareResponse.FareFilingSucceeded == false)
                        {
                            // When filing by segment numbers fails with the host error ALL
                            // SEGMENTS MUST BE TICKETED TOGETHER, it is retried once without
                            // segment numbers.
                            if (filedFareResponse.ErrorMessages != null && filedFareResponse.ErrorMessages.Any() && filedFareResponse.ErrorMessages.Contains("ALL SEGMENTS MUST BE TICKETED TOGETHER"))
                            {
                                filedFareResponse = factory.FileFare(faresearch);
                            }
                        }

                        ProcessFiledFareResponse(filedFareResponse, ref filedFareSpan);

                    }
                    else
                    {
                        // No passengers are left for this fare type, so an error is added instead
                        // of filing.
                        AddMultiPtcFilingError(ref filedFareSpan);
                    }
                }
            }
            else
            {
                // Clears the private fare flags when any quoted fare has no private component, and
                // does so before filing for the listed segments.
                IsPrivateFareSelected();
                BookingFileResponse filedFareResponse = factory.FileFare(segmentNumbers, Fare.SearchObject);
                if (filedFareResponse.Successful == false || filedFareResponse.FareFilingSucceeded == false)
                {
                    // Same single retry without segment numbers as in the separate-filing branch.
                    if (filedFareResponse.ErrorMessages != null && filedFareResponse.ErrorMessages.Any() && filedFareResponse.ErrorMessages.Contains("ALL SEGMENTS MUST BE TICKETED TOGETHER"))
                    {
                        filedFareResponse = factory.FileFare(Fare.SearchObject);
                    }
                }

                ProcessFiledFareResponse(filedFareResponse, ref filedFareSpan);
            }

            // The span collects every result and error line, whether or not the filing succeeded.
            return filedFareSpan;
        }

        /// <summary>
        /// Sets the private fare flags in Fare.SearchObject to false when a fare has no privately quoted fare component,
        /// so that the fare is filed as a public fare.
        /// </summary>
        private static void IsPrivateFareSelected()
        {
            // One fare with no private component is enough to clear both flags for the whole
            // search. Nothing here sets them back to true, and a fare with no components also
            // clears them.
            foreach (Airfare fare in Fare.Fares.Select(f => f.Fare))
            {
                if (!fare.FareComponents.Where(p => p.PrivateFareQuoted).ToList().Any())
                {
                    Fare.SearchObject.IncludeAgencyPrivateFares = false;
                    Fare.SearchObject.IncludeAirlinePrivateFares = false;
                }
            }
        }
    }
}

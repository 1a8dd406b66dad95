namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Enterprise.Properties;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;

    using Tracing = Fenvato.Smartpoint.Helpers.Tracing;

    /// <summary>
    /// Class in charge of provide Apollo specific shopping functionalities.
    /// </summary>
    public class ApolloShoppingHelper
    {
        /// <summary>
        /// Pattern that identifies an ATFQ line that was filed successfully.
        /// </summary>
        private const string AtfqLinePattern = @"^([1-9]\/)?ATFQ\-OK.+$";

        /// <summary>
        /// Pattern that identifies an ATFQ line and its complete price entry.
        /// </summary>
        private const string AtfqPattern = @"^((?<FileFareNumber>[1-9])\/)?ATFQ\-(?<Status>[A-Z\s]+)/(?<CompleteEntry>((\$B|\$BS|\$BN|\+)(?<Modifiers>.+)))$";

        /// <summary>
        /// Pattern that identifies a manual ATFQ line.
        /// </summary>
        private const string ManualAtfqPattern = @"^((?<FileFareNumber>[1-9])\/)?ATFQ\-(?<Status>[A-Z\s]+)\/((PN|\+)(?<Passengers>([1-9/-]+)))+\/((S|\+)(?<SegmentNumber>[0-9]{1,2}))+\/(?<Modifiers>.+)$";

        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static readonly ApolloShoppingHelper apolloShoppingHelper = new ApolloShoppingHelper();

        /// <summary>
        /// Instance reference for the shopping helper instance.
        /// </summary>
        private readonly ShoppingHelper shoppingHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApolloShoppingHelper"/> class.
        /// </summary>
        public ApolloShoppingHelper()
        {
            this.shoppingHelper = new ShoppingHelper();
        }

        /// <summary>
        /// Gets the singleton instance of the <see cref="ApolloShoppingHelper"/> class.
        /// </summary>
        public static ApolloShoppingHelper Instance
        {
            get
            {
                return apolloShoppingHelper;
            }
        }

        /// <summary>
        /// Retrieves the filed fares numbers that are effected by the affected segments numbers.
        /// </summary>
        /// <param name="currenBookingFile">The booking file to be analyzed.</param>
        /// <param name="existingItinerary">The air segments that are part of the itinerary.</param>
        /// <returns>List of filed fares number.</returns>
        public List<int> GetFiledFaresInConflict(BookingFile currenBookingFile, List<AirSegment> existingItinerary)
        {
            List<int> affectedSegments = existingItinerary.Select(s => s.SegmentNumber).ToList();
            return currenBookingFile.FiledFares.Where(filedFare => filedFare.SegmentNumbers.Any(affectedSegments.Contains)).Select(filedFare => filedFare.Number).ToList();
        }

        /// <summary>
        /// Retrieves the original price entries from the filed fares.
        /// This process will be place just after filing the new fare quote and just before cancel the filed fares in conflict.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file.</param>
        /// <param name="currentFactory">The factory reference.</param>
        /// <param name="filedFaresNumbersInConflict">The filed fares in conflicts to apply rebooking.</param>
        /// <param name="newAtfqIndicator">The indicator to determine if the current filed fare is a new one.</param>
        /// <param name="manualAtfqIndicator">The indicator to determine if the current filed fare is a manual one.</param>
        /// <returns>The name value collection the original price entries.</returns>
        public NameValueCollection GetOriginalPriceEntries(BookingFile currentBookingFile, ElsavanFactory currentFactory, List<int> filedFaresNumbersInConflict, string newAtfqIndicator, string manualAtfqIndicator)
        {
            NameValueCollection originalPriceEntries = new NameValueCollection();
            // The "*T" display lists the ATFQ lines of the booking; the host can split one ATFQ
            // line over several lines, so they are joined first, or the patterns anchored with ^
            // and $ would miss the ending modifiers.
            List<string> filedFareInformationLines = new List<string>(currentFactory.SendTerminalCommand("*T", moveDownCharacters: "MD", stopAtThisValue: string.Empty, moreIndicator: ")>", sessionToken: string.Empty, removeDuplicateLines: true));
            filedFareInformationLines = this.EnsureAtfqLinesIntegrity(filedFareInformationLines);

            filedFareInformationLines.ForEach(r =>
            {
                Match atfqMatch = Regex.Match(r, AtfqPattern);
                Match manualAtfqMatch = Regex.Match(r, ManualAtfqPattern);

                if (atfqMatch.Success || manualAtfqMatch.Success)
                {
                    int atfqIndex;
                    // An ATFQ line without a "n/" prefix stands for filed fare 1. When both
                    // patterns match, the automatic pattern's number is used.
                    if (int.TryParse(atfqMatch.Success ? atfqMatch.Groups["FileFareNumber"].Success ? atfqMatch.Groups["FileFareNumber"].Value : "1" : manualAtfqMatch.Groups["FileFareNumber"].Success ? manualAtfqMatch.Groups["FileFareNumber"].Value : "1", out atfqIndex))
                    {
                        // Fares in conflict are not kept; a single indicator entry marks that a
                        // new fare has to be filed in their place.
                        if (!filedFaresNumbersInConflict.Contains(atfqIndex))
                        {
                            // First throws when the booking file has no filed fare with this
                            // number, so the "*T" display and the booking file must agree.
                            AirFiledFareQuote filedFare = currentBookingFile.FiledFares.First(f => f.Number == atfqIndex);
                            // Quotes that have any segment missing from the booking file are left
                            // out, so they are not filed again.
                            if (filedFare.Segments.All(s => s != null))
                            {
                                // A fare guarantee code of "N" on any passenger marks a manually
                                // priced quote; the entry text is not kept for it, only the
                                // indicator and the fare number.
                                if (!filedFare.AdditionalPassengerInformation.Any(p => p.FareGuaranteeCode.Equals("N")))
                                {
                                    //// valid ATFQ automatically priced.
                                    string key = string.Join("|", filedFare.Segments);
                                    string travelAgency = "/TA" + currentFactory.GetCurrentPcc();
                                    // The agency modifier of the current PCC is taken out of the
                                    // stored entry. When only the manual pattern matched,
                                    // CompleteEntry is empty and the stored entry is empty.
                                    string keyPriceEntry = atfqMatch.Groups["CompleteEntry"].Value.Replace(travelAgency, string.Empty);

                                    // NameValueCollection joins values added under the same key
                                    // with a comma, so two quotes on the same segments share one
                                    // key.
                                    originalPriceEntries.Add(key, keyPriceEntry);
                                }
                                else
                                {
                                    //// valid ATFQ manually priced.
                                    originalPriceEntries.Add(string.Format(CultureInfo.InvariantCulture, "{0}|{1}", manualAtfqIndicator, filedFare.Number), string.Empty);
                                }
                            }
                        }
                        else
                        {
                            originalPriceEntries.Add(newAtfqIndicator, string.Empty);
                        }
                    }
                }
            });

            // The new-fare indicator is always present, even when no ATFQ line belonged to a fare
            // in conflict.
            if (!originalPriceEntries.AllKeys.Contains(newAtfqIndicator))
            {
                originalPriceEntries.Add(newAtfqIndicator, string.Empty);
            }

            return originalPriceEntries;
        }

        /// <summary>
        /// Retrieves the original price entries from the manual fares.
        /// This process will be place just after filing the new fare quote and just before cancel the filed fares in conflict.
        /// </summary>
        /// <param name="currentFactory">The factory reference.</param>
        /// <param name="currentSegmentsAssigned">The current pricing entries assigned previously to the manual fares.</param>
        /// <param name="manualAtfqIndicator">The indicator to determine if the current filed fare is a manual one.</param>
        /// <returns>The name value collection the original price entries.</returns>
        public NameValueCollection GetOriginalPriceEntries(ElsavanFactory currentFactory, Dictionary<AirFiledFareQuote, List<AirSegment>> currentSegmentsAssigned, string manualAtfqIndicator)
        {
            NameValueCollection originalPriceEntries = new NameValueCollection();
            List<int> filedFares = currentSegmentsAssigned.Keys.Select(c => c.Number).ToList();
            List<string> filedFareInformationLines = new List<string>(currentFactory.SendTerminalCommand("*T", moveDownCharacters: "MD", stopAtThisValue: string.Empty, moreIndicator: ")>", sessionToken: string.Empty, removeDuplicateLines: true));
            filedFareInformationLines = this.EnsureAtfqLinesIntegrity(filedFareInformationLines);

            filedFareInformationLines.ForEach(r =>
            {
                Match atfqMatch = Regex.Match(r, AtfqPattern);
                Match manualAtfqMatch = Regex.Match(r, ManualAtfqPattern);

                if (atfqMatch.Success || manualAtfqMatch.Success)
                {
                    int atfqIndex;
                    // Only fares listed in currentSegmentsAssigned are read; lines of all other
                    // fares are ignored.
                    if (int.TryParse(atfqMatch.Success ? atfqMatch.Groups["FileFareNumber"].Success ? atfqMatch.Groups["FileFareNumber"].Value : "1" : manualAtfqMatch.Groups["FileFareNumber"].Success ? manualAtfqMatch.Groups["FileFareNumber"].Value : "1", out atfqIndex) && filedFares.Contains(atfqIndex))
                    {
                        AirFiledFareQuote filedFare = currentSegmentsAssigned.Keys.First(f => f.Number == atfqIndex);
                        if (!filedFare.AdditionalPassengerInformation.Any(p => p.FareGuaranteeCode.Equals("N")))
                        {
                            //// valid ATFQ automatically priced.
                            string key = string.Join("|", currentSegmentsAssigned[filedFare]);
                            string travelAgency = "/TA" + currentFactory.GetCurrentPcc();
                            string keyPriceEntry = atfqMatch.Groups["CompleteEntry"].Value.Replace(travelAgency, string.Empty);

                            originalPriceEntries.Add(key, keyPriceEntry);

                            // Leaves only the current line's handling; the ForEach goes on with
                            // the next line.
                            return;
                        }
                        else
                        {
                            //// valid ATFQ manually priced.
                            originalPriceEntries.Add(string.Format(CultureInfo.InvariantCulture, "{0}|{1}", manualAtfqIndicator, filedFare.Number), string.Empty);
                        }
                    }
                }
            });

            return originalPriceEntries;
        }

        /// <summary>
        /// It cancels all the existing filed fares received.
        /// Warning: It will cancels all filed fares with the same number.
        /// </summary>
        /// <param name="currentFactory">The factory reference.</param>
        /// <param name="filedFaresNumbers">List of the filed fares to be deleted.</param>
        /// <param name="errorMessage">Out parameter that returns a complete error message when the process fails.</param>
        /// <returns><value>true</value> if the process ended successfully, <value>false</value> if not.</returns>
        public bool CancelFiledFares(ElsavanFactory currentFactory, List<int> filedFaresNumbers, out string errorMessage)
        {
            bool isSuccess = true;
            errorMessage = string.Empty;
            // One XT entry cancels every listed fare at once, e.g. fares 2 and 3 give "XT2+3". An
            // empty list sends a bare "XT".
            ReadOnlyCollection<string> deleteFiledFareInformation = CommandHelper.Instance.SendCommand("XT" + string.Join("+", filedFaresNumbers), true, true, true, true);

            //// Definitely we need to cancel all pricing records linked to filed fares in conflicts.
            if (deleteFiledFareInformation.Any(r => r.Contains("MUST CANCEL PRICING RECORD")))
            {
                // When the host asks for the pricing records to be cancelled first, XPR is sent
                // for the same numbers, then XT is sent again, and only its reply is checked below.
                CommandHelper.Instance.SendCommand("XPR" + string.Join("+", filedFaresNumbers), true, true, true, true);
                deleteFiledFareInformation = CommandHelper.Instance.SendCommand("XT" + string.Join("+", filedFaresNumbers), true, true, true, true);
            }

            // Success is read only from the reply text. When no line confirms the cancellation,
            // the whole reply becomes the error message.
            if (deleteFiledFareInformation.All(r => r.Trim() != "ATFQ/PRICING RECORDS CANCELLED" && !r.Contains("PRICING RECORD(S) DELETED")))
            {
                errorMessage = string.Join(Environment.NewLine, deleteFiledFareInformation);
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// It cancels all the exiting pricing records received.
        /// </summary>
        /// <param name="currentFactory">The factory reference.</param>
        /// <param name="pricingRecordsNumbers">List of the filed fares to be deleted.</param>
        /// <param name="errorMessage">Out parameter that returns a complete error message when the process fails.</param>
        /// <returns><value>true</value> if the process ended successfully, <value>false</value> if not.</returns>
        public bool CancelPricingRecords(ElsavanFactory currentFactory, List<int> pricingRecordsNumbers, out string errorMessage)
        {
            bool isSuccess = true;
            errorMessage = string.Empty;
            // The reply must hold a line that is exactly "PRICING RECORD(S) DELETED" after
            // trimming; a partial match does not count.
            ReadOnlyCollection<string> deleteFiledFareInformation = CommandHelper.Instance.SendCommand("XPR" + string.Join("+", pricingRecordsNumbers), false, true, true, true);

            if (deleteFiledFareInformation.All(r => r.Trim() != "PRICING RECORD(S) DELETED"))
            {
                errorMessage = string.Join(Environment.NewLine, deleteFiledFareInformation);
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// It cancles the filed fare based on number of segments that comes on piped string separated.
        /// For example: segmentsData = 3|2|1
        /// </summary>
        /// <param name="currentBookingFile">The current booking file.</param>
        /// <param name="currentFactory">The factory object.</param>
        /// <param name="segmentsData">The diferent segments data.</param>
        /// <param name="quoteEntry">The quote entry for this filed fare.</param>
        /// <returns>The new quote entry if the filed fare is filed successfully.</returns>
        public string FileNonConflictedFare(BookingFile currentBookingFile, ElsavanFactory currentFactory, string segmentsData, string quoteEntry)
        {
            string completeEntryPattern = @"^(?<CompleteEntry>\$B(N(?<Passengers>[^/]+))?/?S((\+?)(?<SegmentNumber>[0-9]{1,2})(\-([A-Z0-9]+)?\*[A-Z0-9]{4})?)+(?<Modifiers>.+))$";
            string filedFareInformation = string.Empty;

            List<string> segmentsOverview = segmentsData.Split('|').ToList();
            // Segments are found by comparing their text with the piped parts, so only the
            // segments still in the booking give numbers. They come in booking-file order, not in
            // the order of segmentsData.
            List<string> currentSegmentsNumbers = currentBookingFile.AirSegments.Where(s => segmentsOverview.Contains(s.ToString())).Select(s => s.SegmentNumber.ToString(CultureInfo.InvariantCulture)).ToList();

            // When none of the stored segments remain in the booking, nothing is sent and an empty
            // string is returned.
            if (currentSegmentsNumbers.Any())
            {
                // When the entry does not match this pattern, it is sent as stored, with its old
                // segment numbers.
                Match completeEntryMatch = Regex.Match(quoteEntry, completeEntryPattern);
                if (completeEntryMatch.Success)
                {
                    foreach (Capture sn in completeEntryMatch.Groups["SegmentNumber"].Captures.OfType<Capture>().Reverse())
                    {
                        // IndexOf uses Capture reference equality, so this is the position of the
                        // capture. An entry with more segment numbers than currentSegmentsNumbers
                        // throws ArgumentOutOfRangeException.
                        int segmentIndex = completeEntryMatch.Groups["SegmentNumber"].Captures.OfType<Capture>().ToList().IndexOf(sn);
                        string newSegmentNumber = currentSegmentsNumbers[segmentIndex];
                        // A two-digit old number keeps two digits, e.g. old "03" with new segment
                        // 5 becomes "05".
                        newSegmentNumber = sn.Value.Length == 2 ? newSegmentNumber.PadLeft(2, '0') : newSegmentNumber;
                        // Capture indexes refer to the unchanged entry; the captures are swapped
                        // from the last to the first, so a shorter or longer number only moves
                        // positions that were already swapped.
                        quoteEntry = quoteEntry.Insert(sn.Index, newSegmentNumber);
                        quoteEntry = quoteEntry.Remove(sn.Index + newSegmentNumber.Length, sn.Value.Length);
                    }
                }

                string myAtfqEntry = "T:" + quoteEntry;

                List<string> fareResult = CommandHelper.Instance.SendCommand(myAtfqEntry, true, true, true, true).Select(f => f.Trim()).ToList();

                // Only one extra prompt is answered: a zero-commission modifier or a
                // form-of-payment "OK" is added and the entry is sent again once.
                if (fareResult.Contains("NEED COMMISSION DATA"))
                {
                    myAtfqEntry += "/Z0";
                    // The reply to the second send is not trimmed, unlike the first reply.
                    fareResult = CommandHelper.Instance.SendCommand(myAtfqEntry, false, true, true, true).ToList();
                }
                else if (fareResult.Any(r => r.Contains("APPEND OK TO FOP TO ACCEPT")))
                {
                    myAtfqEntry += "/F+OK";
                    fareResult = CommandHelper.Instance.SendCommand(myAtfqEntry, false, true, true, true).ToList();
                }

                // The host reply is returned whether or not the fare was filed; the caller has to
                // read it for the result.
                filedFareInformation = string.Join(Environment.NewLine, fareResult);
            }

            return filedFareInformation;
        }

        /// <summary>
        /// File the manual fares manually.
        /// </summary>
        /// <param name="currentFactory">The factory reference.</param>
        /// <param name="currentBookingFile">The current booking file.</param>
        /// <param name="manualFares">The manual filed fares to be rebooked.</param>
        /// <param name="filedFareNumber">The filed fare number to process.</param>
        /// <param name="errorMessage">Out parameter that returns a complete error message when the process fails.</param>
        public void FileManualFare(ElsavanFactory currentFactory, BookingFile currentBookingFile, Dictionary<AirFiledFareQuote, List<AirSegment>> manualFares, int filedFareNumber, out string errorMessage)
        {
            AirFiledFareQuote expectedFiledFare = null;
            errorMessage = string.Empty;
            expectedFiledFare = manualFares.Keys.FirstOrDefault(k => k.Number == filedFareNumber);

            if (expectedFiledFare != null)
            {
                List<AirSegment> segmentsAssignedToCurrentFiledFare = new List<AirSegment>();
                manualFares[expectedFiledFare].ForEach(segmentsAssignedToCurrentFiledFare.Add);
                // The received field is set before the manual fare is built again. Its error text
                // is overwritten by ReCreateManualFare, so a failure here is not reported.
                this.SetRecievedField(currentFactory, out errorMessage);

                // When ReCreateManualFare fails, the failure is only logged, and errorMessage
                // still holds its text for the caller.
                if (!this.shoppingHelper.ReCreateManualFare(currentFactory, expectedFiledFare, segmentsAssignedToCurrentFiledFare, out errorMessage))
                {
                    Tracing.LogWarning(errorMessage);
                }
            }
        }

        /// <summary>
        /// Removes the benchmarking remarks for the filed fares based on the passed booking file.
        /// </summary>
        /// <param name="filedFaresNumbers">The filed fares numbers to be updated.</param>
        /// <param name="currentBookingFile">The booking file data.</param>
        public void RemoveBenchmarkingRemarks(List<int> filedFaresNumbers, BookingFile currentBookingFile)
        {
            // Numbers that are not in the booking file are dropped. Keys have the form "ATFQ n",
            // and a repeated number makes ToDictionary throw before the try block.
            Dictionary<string, AirFiledFareQuote> filesFareToUpdate = filedFaresNumbers.Select(n => new { n, filedFare = currentBookingFile.FiledFares.FirstOrDefault(f => f.Number == n) }).Where(a => a.filedFare != null).Select(a => new KeyValuePair<string, AirFiledFareQuote>("ATFQ " + a.n, a.filedFare)).ToDictionary(k => k.Key, v => v.Value);
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "CurrentBookingFile", currentBookingFile }, { "FiledFaresToRemove", filesFareToUpdate } };

            try
            {
                Dictionary<string, object> benchmarkingRemarksResult = CoreHelper.Instance.InvokePluginCommand("BENCHMARKING_REMOVEREMARKS", parameters, (IPlugin)null);
                // A missing or malformed result is not treated as a failure; only an explicit
                // IsSuccess of false with a message is logged.
                if (benchmarkingRemarksResult.ContainsKey("IsSuccess") && !(bool)benchmarkingRemarksResult["IsSuccess"] && benchmarkingRemarksResult.ContainsKey("ResultMessage"))
                {
                    string errorMessage = benchmarkingRemarksResult["ResultMessage"].ToString();
                    Tracing.LogWarning(NonLocalizableResources.ApolloShoppingHelper_RemoveBenchmarkingRemarks_Error_when_removing_benchmarking_remarks_on_rebook_process__ + errorMessage);
                }
            }
            catch (Exception ex)
            {
                Tracing.LogWarning(NonLocalizableResources.ApolloShoppingHelper_RemoveBenchmarkingRemarks_ + ex.Message);
                ////Decision to do not stop output code flow on case benchmarking remarks plugin doesn't exist.
                ////Catch to avoid unhandle exception when command specified in this process doesn't exists
            }
        }

        /// <summary>
        /// Process to set recieved field.
        /// Neccesary to identify rebook fare filed.
        /// </summary>
        /// <param name="currentFactory">The factory reference.</param>
        /// <param name="errorMessage">Out parameter that returns a complete error message when the process fails.</param>
        /// <returns><value>true</value> if the recieved fields was set without issue, <value>false</value> if not.</returns>
        public bool SetRecievedField(ElsavanFactory currentFactory, out string errorMessage)
        {
            bool isSuccess = true;
            errorMessage = string.Empty;
            ReadOnlyCollection<string> deleteFiledFareInformation = CommandHelper.Instance.SendCommand("R:SMARTPOINT", false, true, true, true);

            // The host replies with a line that is just "*" when the received field is accepted.
            if (deleteFiledFareInformation.All(r => r.Trim() != "*"))
            {
                errorMessage = string.Join(Environment.NewLine, deleteFiledFareInformation);
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Verify if there is manual filed fares in the list of recieved filed fares.
        /// </summary>
        /// <param name="filedFaresNumbers">The numbers of the filed fares to be verified.</param>
        /// <param name="currentBookingFile">The current booking file.</param>
        /// <returns><value>true</value> if the fares are manual, <value>false</value> if not.</returns>
        public bool IsRebookingManualFare(List<int> filedFaresNumbers, BookingFile currentBookingFile)
        {
            // True when any of the listed fares has a passenger with fare guarantee code "N", not
            // only when all of them do.
            return currentBookingFile.FiledFares.Any(f => filedFaresNumbers.Contains(f.Number) && f.AdditionalPassengerInformation.Any(p => p.FareGuaranteeCode.Equals("N")));
        }

        /// <summary>
        /// Retrieves a dictionary with the filed fares and the segments assigned to every fare.
        /// </summary>
        /// <param name="currentBookingFile">The current booking file.</param>
        /// <param name="currentFactory">The factory reference.</param>
        /// <returns>The dictionary which key value is the filed fare and the value is the list of segments.</returns>
        public Dictionary<AirFiledFareQuote, List<AirSegment>> GetManualFares(BookingFile currentBookingFile, ElsavanFactory currentFactory)
        {
            Dictionary<AirFiledFareQuote, List<AirSegment>> manualFares = new Dictionary<AirFiledFareQuote, List<AirSegment>>();
            List<int> manualFaresNumbers = currentBookingFile.FiledFares.Where(f => f.AdditionalPassengerInformation.Any(p => p.FareGuaranteeCode.Equals("N"))).Select(f => f.Number).ToList();
            if (manualFaresNumbers.Any())
            {
                // The booking file is read again for the manual fare numbers only, so the fares
                // and segments in the result come from this new read and not from the booking file
                // that was passed in.
                currentBookingFile = currentFactory.RetrieveCurrentBookingFile(new Collection<int>(manualFaresNumbers));
                // Each manual fare is paired with the booking segments whose numbers it lists;
                // numbers with no matching segment are dropped from the list.
                manualFares = currentBookingFile.FiledFares.Where(f => manualFaresNumbers.Contains(f.Number)).Select(f => new { f, segments = currentBookingFile.AirSegments.Where(a => f.SegmentNumbers.Contains(a.SegmentNumber)).ToList() }).Select(a => new KeyValuePair<AirFiledFareQuote, List<AirSegment>>(a.f, a.segments)).ToDictionary(k => k.Key, v => v.Value);
            }

            return manualFares;
        }

        /// <summary>
        /// Retrieves the fixed parsed response from Smartpoint to include the last 3 incomplete lines
        /// </summary>
        /// <param name="hostResponse">The iteam list to be fixed</param>
        /// <returns>A consolidate host response with all lines integrated</returns>
        public List<string> EnsureAtfqLinesIntegrity(List<string> hostResponse)
        {
            List<string> fixedList = new List<string>();
            // Index into hostResponse of the last line already emitted or merged; lines at or
            // below it are skipped, so an ATFQ line's continuation lines are never added a second
            // time.
            int lastEnsuredElement = -1;

            foreach (string s in hostResponse)
            {
                // IndexOf returns the first equal line, so when the host repeats a line text every
                // copy takes the first copy's index and may be skipped or handled as that first
                // copy.
                int itemIndex = hostResponse.IndexOf(s);

                if (itemIndex > lastEnsuredElement)
                {
                    // Only lines with an ATFQ-OK status are merged with the lines after them;
                    // every other line is copied through as it is. The count check always holds,
                    // because itemIndex is a valid index.
                    if (Regex.IsMatch(s, ApolloShoppingHelper.AtfqLinePattern) && (hostResponse.Count - itemIndex) > 0)
                    {
                        ////Guarantee current line integrity
                        List<string> possibleIncompleteLines = hostResponse.GetRange(itemIndex, hostResponse.Count - itemIndex);
                        // The search starts at the ATFQ line itself, so an ATFQ line that begins
                        // with "FQ" after trimming would give index 0 and an empty range.
                        int itemToStopRetrieve = possibleIncompleteLines.FindIndex(h => h.Trim().StartsWith("FQ"));

                        ////Incomplete ATFQ lines scenarios found
                        if (itemToStopRetrieve != -1)
                        {
                            // Example: ATFQ line at 4 and the first "FQ" line at 7 gives
                            // itemToStopRetrieve 3, so lines 4, 5 and 6 are joined with no
                            // separator into one entry. The FQ line itself is copied on a later
                            // pass.
                            List<string> atfqCompleteLine = possibleIncompleteLines.GetRange(0, itemToStopRetrieve);

                            fixedList.Add(string.Concat(atfqCompleteLine));
                            // Marks the last joined line as consumed so the loop does not emit the
                            // continuation lines again as separate lines.
                            lastEnsuredElement = hostResponse.IndexOf(possibleIncompleteLines[itemToStopRetrieve - 1]);
                        }
                        else
                        {
                            // No "FQ" line follows, so the ATFQ line is copied as it is.
                            fixedList.Add(s);
                            lastEnsuredElement = itemIndex;
                        }
                    }
                    else
                    {
                        fixedList.Add(s);
                        lastEnsuredElement = itemIndex;
                    }
                }
            }

            return fixedList;
        }
    }
}

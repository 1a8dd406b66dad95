namespace Fenvato.Smartpoint.Plugins.FiledFareDisplay
{
    #region NameSpacesFFD
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Fenvato.DesktopHelper;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;

    #endregion NameSpaces

    /// <summary>
    /// Section which will display an indexed and expanded version of the filed fare quote
    /// </summary>
    public partial class FiledFareSection : Span
    {
        #region PrivateMembersFFD

        /// <summary>
        /// Holds either the TicketingLine declared in the markup or a new one made in code; it is
        /// the instance that later gets inserted or removed, so both paths must assign it before
        /// use.
        /// </summary>
        private TicketingLine ticketingLine;

        /// <summary>
        /// Kept in the same order as the fares they came from. UpdateFareDetails pairs them with a
        /// detailed response by index, so nothing may be inserted out of order.
        /// </summary>
        private Collection<PassengerTypeQuote> passengerTypeQuotes = new Collection<PassengerTypeQuote>();

        #endregion PrivateMembers

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the FiledFareSection class
        /// </summary>
        /// <param name="filedFare">The filed fare quote being displayed</param>
        /// <param name="selectedPaxNumbers">Selected pax numbers</param>
        /// <param name="isIndexRequest">True if the *WPII index command was sent, otherwise false</param>
        public FiledFareSection(AirFiledFareQuote filedFare, Collection<int> selectedPaxNumbers, bool isIndexRequest)
        {
            // InitializeComponent has to run first: the named spans used below (NetTicketDataSpan,
            // PassengerTypeQuotesSpan, TicketingLineSpan) are only assigned by it.
            this.InitializeComponent();
            // The markup binds to this object's own properties, such as FiledFare.Number,
            // SegmentNumbers and QuoteDate.
            this.DataContext = this;
            this.FiledFare = filedFare;
            this.IsIndexOnly = isIndexRequest;

            // SegmentNumbers must be set before UpdateTicketingLine, which copies it into the
            // ticketing line.
            this.FormatSegmentNumbers();
            this.CheckForNetFares();
            // Filling the quotes before UpdateTicketingLine matters because the ticketing line is
            // inserted after PassengerTypeQuotesSpan.
            LoadPassengerTypeQuotes(selectedPaxNumbers);
            UpdateTicketingLine();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the filed fare quote being displayed
        /// </summary>
        public AirFiledFareQuote FiledFare { get; private set; }

        /// <summary>
        /// Gets a value indicating whether or not this is an index request
        /// </summary>
        public bool IsIndexOnly { get; private set; }

        /// <summary>
        /// Gets the formatted segment numbers
        /// </summary>
        public string SegmentNumbers { get; private set; }

        #endregion Properties

        #region UIMethods

        /// <summary>
        /// Formats the segment numbers for display
        /// </summary>
        private void FormatSegmentNumbers()
        {
            Collection<int> segmentNumbers = new Collection<int>();
            FiledFare.SegmentNumbers.ToList().ForEach(e => segmentNumbers.Add(e));

            ////Segment numbers will be formatted as (example) S1.2.3-6
            SegmentNumbers = "S" + StringHelper.MakeDotsAndDashesSelectionString(segmentNumbers);
        }

        /// <summary>
        /// Gets the quote date derived from the first filed fare's FilingDate
        /// </summary>
        public string QuoteDate
        {
            // Returns an empty string when the quote has no fares. Otherwise it uses only the
            // first fare's FilingDate, for example 5 March 2014 becomes "05MAR14".
            get
            {
                string quoteCreationDate = string.Empty;

                if (FiledFare.Fares.Count > 0)
                {
                    quoteCreationDate = FiledFare.Fares[0].FilingDate.ToString("ddMMMyy", CultureInfo.InvariantCulture);
                }

                return quoteCreationDate.ToUpper();
            }
        }

        /// <summary>
        /// Removes the *NT link unless at least one fare is a net fare. The span is never added
        /// back, so a later detailed retrieval cannot bring it back.
        /// </summary>
        private void CheckForNetFares()
        {
            bool hasNetFares = false;
            foreach (AirFiledFare fareQuote in this.FiledFare.Fares)
            {
                if (fareQuote.IsNetFare)
                {
                    hasNetFares = true;
                    break;
                }
            }

            if (!hasNetFares)
            {
                this.Inlines.Remove(NetTicketDataSpan);
            }
        }

        /// <summary>
        /// Adds a passenger type quote for each filed fare output
        /// </summary>
        /// <param name="selectedPaxNumbers">Pax numbers associated with the index</param>
        private void LoadPassengerTypeQuotes(Collection<int> selectedPaxNumbers)
        {
            // An empty selection means every fare is shown. Otherwise a fare is shown only when
            // one of its passengers has a selected number.
            foreach (AirFiledFare fareQuote in this.FiledFare.Fares)
            {
                //If the index is to be shown for all pax, or the filed fare is for a selected pax
                if (selectedPaxNumbers.Count == 0 || CheckFareIncludesSelectedPax(fareQuote, selectedPaxNumbers))
                {
                    // Segments are passed only when the first additional passenger entry exists
                    // and its guarantee code is not "I". In every other case the quote gets an
                    // empty segment list.
                    ReadOnlyCollection<Segment> applicableSegments = new ReadOnlyCollection<Segment>(new List<Segment>());
                    if ((FiledFare.AdditionalPassengerInformation.Count > 0) &&!(FiledFare.AdditionalPassengerInformation[0].FareGuaranteeCode.Equals("I", StringComparison.OrdinalIgnoreCase)))
                    {
                        applicableSegments = FiledFare.Segments;
                    }

                    PassengerTypeQuote quote = new PassengerTypeQuote(fareQuote, applicableSegments, this.FiledFare.AdditionalPassengerInformation, selectedPaxNumbers, FiledFare.Number);
                    this.passengerTypeQuotes.Add(quote);
                    this.PassengerTypeQuotesSpan.Inlines.Add(quote);
                }
            }
        }

        /// <summary>
        /// Checks the passenger associated with the filed fare quote against the requesed paxes
        /// </summary>
        /// <param name="fareQuote">The filed fare associated with the quote</param>
        /// <param name="selectedPaxNumbers">The selected pax numbers</param>
        /// <returns>True if the filed fare includes a selected pax, otherwise false</returns>
        private bool CheckFareIncludesSelectedPax(AirFiledFare fareQuote, Collection<int> selectedPaxNumbers)
        {
            // Passenger numbers are matched only; names are not compared. Any single match is
            // enough to include the fare.
            foreach (int selectedPaxNumber in selectedPaxNumbers)
            {
                foreach (Person pax in fareQuote.Passengers)
                {
                    if (pax.PassengerNumber == selectedPaxNumber)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Updates the ticketing line with the latest values.  If this is an index request, then we remove it from the UI.
        /// </summary>
        private void UpdateTicketingLine()
        {
            //We don't want to create a new TicketingLine when reusing an existing one after a detailed display is called
            if (this.Inlines.Contains(this.TicketingLineSpan))
            {
                // On the first call the markup's TicketingLineSpan is still in Inlines and is
                // reused. After RemoveTicketingLine has taken it out, a fresh line is created
                // instead.
                this.ticketingLine = this.TicketingLineSpan;
            }
            else
            {
                this.ticketingLine = new TicketingLine();
            }

            if (this.IsIndexOnly)
            {
                this.RemoveTicketingLine();
            }
            else
            {
                // Segments and FiledFare are refreshed on every call, so after a detailed
                // retrieval the line reflects the newly retrieved quote.
                this.ticketingLine.Segments = this.SegmentNumbers;
                this.ticketingLine.FiledFare = this.FiledFare;
                if (!this.Inlines.Contains(ticketingLine))
                {
                    // Placed directly after the quote lines, which puts it ahead of ErrorSpan.
                    this.Inlines.InsertAfter(this.PassengerTypeQuotesSpan, this.ticketingLine);
                }
            }
        }

        /// <summary>
        /// Removes the ticketing line from the UI
        /// </summary>
        private void RemoveTicketingLine()
        {
            if (this.Inlines.Contains(ticketingLine))
            {
                this.Inlines.Remove(ticketingLine);
            }
        }

        /// <summary>
        /// Checks that the passenger type quotes have the same total amount and identical passengers
        /// </summary>
        /// <param name="quote1">First quote</param>
        /// <param name="quote2">Second quote</param>
        /// <returns>True if the quotes are identical, otherwise false</returns>
        private bool ComparePassengerTypeQuotes(AirFiledFare quote1, AirFiledFare quote2)
        {
            // Passengers are compared by position, so the same people in a different order count
            // as a mismatch.
            if (quote1.TotalAmount != quote2.TotalAmount)
            {
                return false;
            }

            if (quote1.Passengers.Count != quote2.Passengers.Count)
            {
                return false;
            }

            for (int paxIndex = 0; paxIndex < quote1.Passengers.Count; paxIndex++)
            {
                Person pax1 = quote1.Passengers[paxIndex];
                Person pax2 = quote2.Passengers[paxIndex];

                if (pax1.LastName != pax2.LastName || pax1.FirstName != pax2.FirstName)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Retrieves the detailed filed fare quote
        /// </summary>
        /// <returns>Detailed filed fare quote</returns>
        private AirFiledFareQuote RetrieveDetailedFare()
        {
            // The cast assumes the connection's factory is a ElsavanFactory; any other factory
            // type throws InvalidCastException here.
            ElsavanFactory elsavanFactory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory; 
            BookingFile bookingFile = elsavanFactory.RetrieveCurrentBookingFile(new Collection<int> { FiledFare.Number });

            string fareRetrivalFailedMessage = TranslationManager.Instance.Translate("FARE_RETRIEVAL_FAILED_MESSAGE").ToString();
            // Exactly one filed fare must come back for the one number requested; zero or several
            // are reported with the translated failure message.
            if (bookingFile.FiledFares.Count != 1)
            {
                throw new Exception(fareRetrivalFailedMessage);
            }

            return bookingFile.FiledFares[0];
        }

        /// <summary>
        /// Clears any prior detailed fare displays.  Called when the more/less link is clicked.
        /// </summary>
        private void ClearDetailedDisplay()
        {
            // Clears only the detail sub-spans. The quote lines themselves stay, so the index view
            // remains and a later click can detect that nothing is expanded.
            foreach (PassengerTypeQuote quoteDetail in this.passengerTypeQuotes)
            {
                quoteDetail.FareConstructionSpan.Inlines.Clear();
                quoteDetail.FareAmountSpan.Inlines.Clear();
                quoteDetail.AddittionalFeesSpan.Inlines.Clear();
                quoteDetail.SegmentsSpan.Inlines.Clear();
                quoteDetail.NotesSpan.Inlines.Clear();
                quoteDetail.ExemptTaxesSpan.Inlines.Clear();
                quoteDetail.SpacerSpan.Inlines.Clear();
            }

            this.RemoveTicketingLine();
        }

        /// <summary>
        /// Updates the passenger type quotes with detailed fare information
        /// </summary>
        /// <param name="filedFare">The filed fare being updated</param>
        private void UpdateFareDetails(AirFiledFareQuote filedFare)
        {
            try
            {
                string fareRetrivalFailedMessage = TranslationManager.Instance.Translate("FARE_RETRIEVAL_FAILED_MESSAGE").ToString();

                // Assumes filedFare.Fares holds at least as many entries as there are displayed
                // quotes, in the same order. A shorter list throws, and the outer catch shows that
                // exception's message.
                for (int passengerIndex = 0; passengerIndex < this.passengerTypeQuotes.Count; passengerIndex++)
                {
                    PassengerTypeQuote indexQuote = this.passengerTypeQuotes[passengerIndex];
                    AirFiledFare currentFareQuote = indexQuote.FareQuote;
                    // Index-based pairing: ComparePassengerTypeQuotes guards against the host
                    // returning fares in a different order or for different passengers.
                    AirFiledFare newFareQuote = filedFare.Fares[passengerIndex];

                    //Check to make sure we are updating the correct quote
                    if (ComparePassengerTypeQuotes(currentFareQuote, newFareQuote))
                    {
                        indexQuote.UpdateQuoteDetail(newFareQuote);
                    }
                    else
                    {
                        //Pax in the current quote and the returned quote do not match
                        App.UIHelper.ShowMessageDialog(fareRetrivalFailedMessage);
                        // Quotes updated before the mismatch keep their new details, while
                        // FiledFare and IsIndexOnly are left unchanged.
                        return;
                    }
                }

                //Set IsIndexOnly to false so that we don't send another WPII request 
                this.IsIndexOnly = false;
                // Storing the detailed quote lets later expansions reuse it without asking the
                // host again.
                this.FiledFare = filedFare;
                this.UpdateTicketingLine();
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        /// <summary>
        /// Performs a filed fare retrieve and updates the detail view
        /// </summary>
        /// <param name="sender">Hyperlink that was clicked</param>
        /// <param name="e">Event arguments</param>
        private void FareNumberLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each click clears any earlier error text first, so only the latest failure is shown.
            this.ErrorSpan.Inlines.Clear();

            //If a previous detailed quote display has already occurred, showing fewer details
            if (this.passengerTypeQuotes[0].FareAmountSpan.Inlines.Count > 0)
            {
                this.ClearDetailedDisplay();
            }

            //Otherwise perform a new retrieval
            else
            {
                if (this.IsIndexOnly)
                {
                    try
                    {
                        //Retrieve the detailed quote if we currently only have index information
                        AirFiledFareQuote filedFare = RetrieveDetailedFare();
                        UpdateFareDetails(filedFare);
                    }

                    catch (DesktopUserNotSignedOnException)
                    {
                        this.ClearDetailedDisplay();
                        Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in FareNumberLink_PreviewMouseLeftButtonDown event handler");
                        // Session-level failures are rethrown after logging so that callers higher
                        // up can handle them. Only other exceptions are written into ErrorSpan.
                        throw;
                    }

                    catch (DesktopGeneralException)
                    {
                        Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing FareNumberLink_PreviewMouseLeftButtonDown method");
                        throw;
                    }

                    catch (DesktopKeyboardLockedException)
                    {
                        Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing FareNumberLink_PreviewMouseLeftButtonDown method");
                        throw;
                    }

                    catch (DesktopInvalidXmlOrVersionException)
                    {
                        Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                        throw;
                    }

                    catch (DesktopResponseNullException)
                    {
                        Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                        throw;
                    }

                    catch (Exception ex)
                    {
                        // Any other failure is shown inline in upper case instead of in a dialog.
                        this.ClearDetailedDisplay();

                        //Display returned error
                        this.ErrorSpan.Inlines.Add(ex.Message.ToUpper());
                        this.ErrorSpan.Inlines.Add(new LineBreak());
                    }
                }

                //If we already have detailed fare information, just update the display
                else
                {
                    this.UpdateFareDetails(this.FiledFare);
                }
            }
        }

        #endregion UIMethods

        #region HostCommandMethods

        /// <summary>
        /// Sends a *NT command for the displayed filed fare
        /// </summary>
        /// <param name="sender">Hyperlink that was clicked</param>
        /// <param name="e">Event arguments</param>
        private void NetTicketDataLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                CommunicationFactory networkFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // The command text is "*NTD" followed by the filed fare number and "/D"; for fare
                // 3 it is "*NTD3/D".
                ReadOnlyCollection<string> netFareCommandResponse = networkFactory.SendTerminalCommand("*NTD" + this.FiledFare.Number.ToString() + "/D");

                //First collect all terminal lines, which will be displayed in the paginator
                Collection<string> terminalLines = this.GetTerminalLines(netFareCommandResponse);
                FlowDocument terminalContent = App.UIHelper.GetTerminalContent(App.UIHelper.CurrentTEControl);
                NetTicketScreen netFareDisplay = new NetTicketScreen(terminalLines, terminalContent);

                // Replaces the terminal content with the paged net ticket screen. The previous
                // content is handed to that screen.
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, netFareDisplay, true);
            }

            catch (DesktopUserNotSignedOnException)
            {
                Trace.Write("User not signed-on in [" + this.ToString() + "] in TerminalPreSend event handler");
                throw;
            }

            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing TerminalPreSend method");
                throw;
            }

            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing TerminalPreSend method");
                throw;
            }

            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }

            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }

            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        /// <summary>
        /// Collects all of the lines outout from the initial *NT command
        /// </summary>
        /// <param name="firstTerminalOuput">First set of output from NT</param>
        /// <returns>Collection of terminal lines</returns>
        private Collection<string> GetTerminalLines(ReadOnlyCollection<string> firstTerminalOuput)
        {
            // Collects the lines of a multi-page response. The ")>" line marks that more output is
            // available, and "MD" asks the host for the next page.
            CommunicationFactory commFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            Collection<string> terminalLines = new Collection<string>();

            ReadOnlyCollection<string> currentTerminalOutput = firstTerminalOuput;
            int currentTerminalOutputIndex = 0;
            while (currentTerminalOutput.Count > currentTerminalOutputIndex)
            {
                // The ")>" marker itself is never added to the collected lines.
                if (currentTerminalOutput[currentTerminalOutputIndex] == ")>")
                {
                    //Send an MD to get more information
                    currentTerminalOutput = commFactory.SendTerminalCommand("MD");

                    //Skip the previous output lines, which have already been added when the these lines are added below
                    currentTerminalOutputIndex = GetIndex(terminalLines, currentTerminalOutput);
                }
                else
                {
                    terminalLines.Add(currentTerminalOutput[currentTerminalOutputIndex]);
                    currentTerminalOutputIndex++;
                }
            }

            return terminalLines;
        }

        /// <summary>
        /// Counts how many lines already collected match the new page from its start onward, so
        /// repeated lines can be skipped. Example: if the collected lines are A,B,C and the new
        /// page is B,C,D, the result is 2, so reading resumes at D.
        /// </summary>
        private static int GetIndex(Collection<string> terminalLines, ReadOnlyCollection<string> currentTerminalOutput)
        {
            int index = 0;
            for (int i = 0; i < terminalLines.Count && index < currentTerminalOutput.Count; i++)
            {
                if (terminalLines[i] == currentTerminalOutput[index])
                {
                    index++;
                }
            }

            return index;
        }

        #endregion HostCommandMethods
    }
}

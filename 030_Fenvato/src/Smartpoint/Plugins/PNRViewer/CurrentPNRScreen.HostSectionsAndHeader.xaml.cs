/*
 * Builds the text sections and header of the current booking-file view. The collection-based
 * loaders (SSRs, reminders, links, global items, custom check rules, corporate lines) read lists
 * on BookingFileProperty and append custom inline elements to a named Span. Each of them is
 * guarded by its own loaded flag, so a second call returns at once. The host-based loaders send a
 * terminal entry, mostly through getSpn, and append the returned lines; LoadDataByHost picks which
 * of them to run from booking-file flags. FormatHeader removes header spans that do not apply and
 * fills the bound runs. AddAgentCreatedByCharacters caches the creating agent on the Viewer, keyed
 * by record locator.
 */
namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Documents;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;

    /// <summary>
    /// Interaction logic for CurrentPNRScreen.xaml
    /// </summary>
    public partial class CurrentPNRScreen
    {
        #region Methods

        /// <summary>
        /// Loads the service special requirements.
        /// </summary>
        private void LoadServiceSpecialRequirements()
        {
            if (this.ssrsLoaded)
            {
                return;
            }
            else
            {
                // The flag is set before any work is done. If a later step throws, the section is
                // not rebuilt on the next call.
                this.ssrsLoaded = true;
            }

            if (BookingFileProperty.ProgrammaticSsrs.Count > 0)
            {
                this.spnSSRLine.Inlines.Add("** SPECIAL SERVICE REQUIREMENT **");
                this.spnSSRLine.Inlines.Add(new LineBreak());

                this.spnSSRLine.Inlines.Add("SEGMENT/PASSENGER RELATED");
                this.spnSSRLine.Inlines.Add(new LineBreak());

                // The unsorted copy is the fallback. If the sort throws (for example when a
                // request's Segment is null), the error is logged and collection order is kept.
                // Groups then become runs of consecutive requests with the same segment.
                var ssrsOrdered = BookingFileProperty.ProgrammaticSsrs.ToList();
                try
                {
                    ssrsOrdered = BookingFileProperty.ProgrammaticSsrs.OrderBy(p => p.Segment.SegmentNumber).ToList();
                }
                catch (Exception ex)
                {
                    Tracing.LogError(ex, ex.ToString());
                }

                // First() cannot fail here because the enclosing check guarantees at least one
                // programmatic SSR.
                Segment FirstSegment = ssrsOrdered.First().Segment;
                for (int i = 0; i < ssrsOrdered.Count; i++)
                {
                    // FirstSegment only changes at the first request of a new group, because the
                    // index skip below jumps over the rest of each group.
                    if (FirstSegment != ssrsOrdered[i].Segment)
                    {
                        FirstSegment = ssrsOrdered[i].Segment;
                    }

                    // This sequence is lazy. Both the foreach and the Count() call below re-run it
                    // from index i, taking requests while their Segment is == to FirstSegment.
                    var array = ssrsOrdered.Skip(i).TakeWhile(p => p.Segment == FirstSegment);
                    // Each group opens with a line built from its first request with false. The
                    // foreach then adds a line built with true for every request in the group, the
                    // first one included.
                    PNRSsrLine globalSsrLine = new PNRSsrLine(this, ssrsOrdered[i], false);
                    this.spnSSRLine.Inlines.Add(globalSsrLine);
                    foreach (BookingFileProgrammaticSsr programmaticSsr in array)
                    {
                        PNRSsrLine ssrLine = new PNRSsrLine(this, programmaticSsr, true);
                        this.spnSSRLine.Inlines.Add(ssrLine);
                    }

                    // Moves i to the group's last index so the loop's i++ lands on the next group.
                    // With segments 1,1,2: at i=0 the group count is 2, so i becomes 1 and then 2,
                    // and the segment-2 group has count 1.
                    i += array.Count() - 1;
                }
            }

            // OSI
            if (BookingFileProperty.OtherSupplementaryInformationRemarks.Count > 0)
            {
                this.spnSSRLine.Inlines.Add("** OTHER SUPPLEMENTARY INFORMATION **");
                this.spnSSRLine.Inlines.Add(new LineBreak());

                this.spnSSRLine.Inlines.Add("CARRIER RELATED");
                this.spnSSRLine.Inlines.Add(new LineBreak());

                // Each OSI line gets a separate LineBreak at the Span level, not inside the line.
                // The trailing cleanup below relies on this.
                foreach (BookingFileOtherSupplementaryInformation osiRemark in BookingFileProperty.OtherSupplementaryInformationRemarks)
                {
                    PNROSILine osiLine = new PNROSILine(this, osiRemark);
                    this.spnSSRLine.Inlines.Add(osiLine);
                    this.spnSSRLine.Inlines.Add(new LineBreak());
                }
            }

            // Manual Data
            int manualSsrsNumber;
            if (BookingFileProperty.ManualSsrs.Count > 0)
            {
                // Manual SSR numbering continues after the OSI remarks. With 3 OSI remarks the
                // first manual line is numbered 4; with none it is numbered 1.
                manualSsrsNumber = 1;

                // With no programmatic SSRs, the manual header is printed only when there are also
                // no OSI remarks. When OSI remarks exist, the manual lines follow them under the
                // OSI header, with only the numbering shifted.
                if (BookingFileProperty.ProgrammaticSsrs.Count == 0)
                {
                    if (BookingFileProperty.OtherSupplementaryInformationRemarks.Count == 0)
                    {
                        this.spnSSRLine.Inlines.Add("** MANUAL SSR DATA **");
                        this.spnSSRLine.Inlines.Add(new LineBreak());
                    }
                    else
                    {
                        manualSsrsNumber += BookingFileProperty.OtherSupplementaryInformationRemarks.Count;
                    }
                }
                else
                {
                    // With programmatic SSRs present, the missing-OSI notice is written before the
                    // manual header. Otherwise the numbering is shifted past the OSI remarks.
                    if (BookingFileProperty.OtherSupplementaryInformationRemarks.Count == 0)
                    {
                        this.spnSSRLine.Inlines.Add("NO OSI EXISTS");
                        this.spnSSRLine.Inlines.Add(new LineBreak());
                    }
                    else
                    {
                        manualSsrsNumber += BookingFileProperty.OtherSupplementaryInformationRemarks.Count;
                    }

                    this.spnSSRLine.Inlines.Add("** MANUAL SSR DATA **");
                    this.spnSSRLine.Inlines.Add(new LineBreak());
                }

                foreach (BookingFileManualSsr manualSsr in BookingFileProperty.ManualSsrs)
                {
                    PNRManualDataLine manualSsrLine = new PNRManualDataLine(this, manualSsr, manualSsrsNumber);
                    this.spnSSRLine.Inlines.Add(manualSsrLine);

                    manualSsrsNumber += 1;
                }
            }

            // Removes the final line break so the section does not end with an empty line. For the
            // custom line types, the break is looked for inside the last element's own Inlines; a
            // bare LineBreak, as left by the OSI loop, is removed directly.
            if (this.spnSSRLine.Inlines.Count > 0)
            {
                // GetType().Equals matches the exact type only, so an instance of a derived type
                // falls through to the later branches.
                if (this.spnSSRLine.Inlines.Last().GetType().Equals(typeof(PNRSsrLine)))
                {
                    if ((this.spnSSRLine.Inlines.Last() as PNRSsrLine).Inlines.Last().GetType().Equals(typeof(LineBreak)))
                    {
                        (this.spnSSRLine.Inlines.Last() as PNRSsrLine).Inlines.Remove((this.spnSSRLine.Inlines.Last() as PNRSsrLine).Inlines.Last());
                    }
                }
                else if (this.spnSSRLine.Inlines.Last().GetType().Equals(typeof(PNRManualDataLine)))
                {
                    if ((this.spnSSRLine.Inlines.Last() as PNRManualDataLine).Inlines.Last().GetType().Equals(typeof(LineBreak)))
                    {
                        (this.spnSSRLine.Inlines.Last() as PNRManualDataLine).Inlines.Remove((this.spnSSRLine.Inlines.Last() as PNRManualDataLine).Inlines.Last());
                    }
                }
                else if (this.spnSSRLine.Inlines.Last().GetType().Equals(typeof(PNROSILine)))
                {
                    if ((this.spnSSRLine.Inlines.Last() as PNROSILine).Inlines.Last().GetType().Equals(typeof(LineBreak)))
                    {
                        (this.spnSSRLine.Inlines.Last() as PNROSILine).Inlines.Remove((this.spnSSRLine.Inlines.Last() as PNROSILine).Inlines.Last());
                    }
                }
                else if (this.spnSSRLine.Inlines.Last().GetType().Equals(typeof(LineBreak)))
                {
                    this.spnSSRLine.Inlines.Remove(this.spnSSRLine.Inlines.Last());
                }
            }
        }

        /// <summary>
        /// Load the reminders in the window review section
        /// </summary>
        private void LoadReminders()
        {
            if (this.reviewBookingsLoaded)
            {
                return;
            }
            else
            {
                // This guard works the same way as the SSR flag: it is set first, so a second call
                // adds nothing even if the first call failed part-way.
                this.reviewBookingsLoaded = true;
            }

            if (BookingFileProperty.Reminders.Count > 0)
            {
                foreach (BookingFileReminder rem in BookingFileProperty.Reminders)
                {
                    PNRReviewLine remindLine = new PNRReviewLine(this, rem);
                    this.spnReviewBookingItem.Inlines.Add(remindLine);

                    // A LineBreak goes between reminders but not after the last one. Because the
                    // test uses Equals, any earlier reminder equal to the last one also gets no
                    // break after it.
                    if (!rem.Equals(BookingFileProperty.Reminders.Last()))
                    {
                        this.spnReviewBookingItem.Inlines.Add(new LineBreak());
                    }
                }
            }
        }

        /// <summary>
        /// Loads the booking files linked.
        /// </summary>
        private void LoadDividedBF()
        {
            if (this.dividedBookingsLoaded)
            {
                return;
            }
            else
            {
                // Set before loading, so repeated calls never append the links twice.
                this.dividedBookingsLoaded = true;
            }

            if (BookingFileProperty.BookingFileLinks.Count > 0)
            {
                foreach (BookingFileLink lin in BookingFileProperty.BookingFileLinks)
                {
                    PNRDividedLine dividedLine = new PNRDividedLine(lin);
                    this.spnDividedLine.Inlines.Add(dividedLine);

                    // The same separator rule as the reminders applies, comparing each link with
                    // the last by Equals.
                    if (!BookingFileProperty.BookingFileLinks.Last().Equals(lin))
                    {
                        this.spnDividedLine.Inlines.Add(new LineBreak());
                    }
                }
            }
        }

        /// <summary>
        /// Loads the additional itinerary.
        /// </summary>
        private void LoadAdditionalItinerary()
        {
            // Load Additional Itinerary Data
            string command = FormatsHelper.TranslateFormat("*I", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            // getSpn returns null when the host call fails with anything other than a sign-on
            // exception. In that case the section is emptied rather than left with partial
            // content.
            Span addItinerary = this.getSpn(command);
            if (addItinerary != null)
            {
                this.spnAdditionalItineraryLine.Inlines.Add(addItinerary);
            }
            else
            {
                this.spnAdditionalItineraryLine.Inlines.Clear();
            }
        }

        /// <summary>
        /// Loads the ticket number remarks.
        /// </summary>
        private void LoadTinRemarks()
        {
            string command = FormatsHelper.TranslateFormat("*HTI", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            // The Apollo-form entry is passed through FormatsHelper.TranslateFormat with the
            // current terminal control before being sent.
            Span tinRemarks = this.getSpn(command);
            if (tinRemarks != null)
            {
                this.spnTinRemarksLine.Inlines.Add(tinRemarks);
            }
            else
            {
                this.spnTinRemarksLine.Inlines.Clear();
            }
        }

        /// <summary>
        /// Loads the receive field line.
        /// </summary>
        private void LoadReceivedField()
        {
            string command = FormatsHelper.TranslateFormat("*RV", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            // When the translation yields null or empty, nothing is sent and the section is left
            // as it was.
            if (string.IsNullOrEmpty(command))
            {
                return;
            }

            Span receivedField = this.getSpn(command);
            if (receivedField != null)
            {
                this.spnReceivedFieldLine.Inlines.Add(receivedField);
            }
            else
            {
                this.spnReceivedFieldLine.Inlines.Clear();
            }
        }

        /// <summary>
        /// Loads the miscellaneous charges.
        /// </summary>
        /// <exception cref="DesktopUserNotSignedOnException">User not sign-on in the desktop</exception>
        private void LoadMiscellaneousCharges()
        {
            try
            {
                // On an ElsavanWebServicesFactory, SendAllRequestsInASession is turned on before
                // the first command. Other factories are used unchanged.
                var index = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                if (index is ElsavanWebServicesFactory)
                {
                    ((ElsavanWebServicesFactory)index).SendAllRequestsInASession = true;
                }

                string command = FormatsHelper.TranslateFormat("*MCO", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
                System.Collections.ObjectModel.ReadOnlyCollection<string> response = index.SendTerminalCommand(command);
                // j indexes the current response page. It is reset to 0 whenever a follow-up page
                // replaces response.
                int j = 0;
                string mcoNumber = string.Empty;
                string mcoInformation = string.Empty;
                while (response.Count > j)
                {
                    // Matches lines such as ">*MCO1·TEXT". The part up to and including the first
                    // middle dot (">*MCO1·") becomes the number, and the rest ("TEXT") becomes the
                    // information.
                    if (Regex.IsMatch(response[j], "^(>\\*MCO[0-9]{1,}·(.*))$", RegexOptions.IgnoreCase))
                    {
                        mcoNumber = response[j].Substring(0, response[j].IndexOf('·') + 1);
                        mcoInformation = response[j].Substring(response[j].IndexOf('·') + 1);
                        PNRMiscellaneous miscellaneousLine = new PNRMiscellaneous(mcoNumber, mcoInformation);
                        this.spnMiscellaneousLine.Inlines.Add(miscellaneousLine);
                        this.spnMiscellaneousLine.Inlines.Add(new LineBreak());
                        j++;
                    }
                    else
                    {
                        // A line that is exactly ")>" makes the method send "MD" and restart
                        // parsing at the top of the new response. The loop ends only when a
                        // response contains no ")>" line.
                        if (response[j] == ")>")
                        {
                            response = index.SendTerminalCommand("MD");
                            j = 0;
                        }
                        else
                        {
                            // A lone ">" prompt is skipped without output.
                            if (response[j] == ">")
                            {
                                j++;
                            }
                            else
                            {
                                // Any other line is shown as plain text followed by a break, so
                                // the section keeps its trailing LineBreak.
                                this.spnMiscellaneousLine.Inlines.Add(response[j]);
                                this.spnMiscellaneousLine.Inlines.Add(new LineBreak());

                                j++;
                            }
                        }
                    }
                }
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing LoadMiscellaneousCharges method");
                // Only the sign-on exception is caught: it is logged and passed on to the caller.
                // Any other exception leaves this method unhandled.
                throw ex;
            }
        }

        /// <summary>
        /// Loads the passenger information.
        /// </summary>
        private void LoadPassengerInformation()
        {
            string command = FormatsHelper.TranslateFormat("*PI", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            // An entry with no translation produces no request and leaves the section unchanged.
            if (string.IsNullOrEmpty(command))
            {
                return;
            }

            Span passengerInformation = this.getSpn(command);

            if (passengerInformation != null)
            {
                // getSpn turns each response line into a Run, so the first inline is the host's
                // first line. When that line is the exact no-booking-file message, a fixed notice
                // replaces the whole response.
                if (passengerInformation.Inlines.FirstInline.GetType().Equals(typeof(Run))
                    && (passengerInformation.Inlines.FirstInline as Run).Text.Equals("NO B.F. TO DISPLAY - CREATE OR RETRIEVE FIRST"))
                {
                    this.spnPassengerInfoLine.Inlines.Add("NO PASSENGER INFORMATION EXISTS");
                    return;
                }

                this.spnPassengerInfoLine.Inlines.Add(passengerInformation);
            }
            else
            {
                this.spnPassengerInfoLine.Inlines.Clear();
            }
        }

        /// <summary>
        /// Loads the global access untranslatable items.
        /// </summary>
        private void LoadGlobalInformation()
        {
            if (this.globalInformationLoaded)
            {
                return;
            }
            else
            {
                this.globalInformationLoaded = true;
            }

            // Global items are numbered from 1 in collection order. Each line keeps its trailing
            // LineBreak.
            int j = 1;
            foreach (string guiRemark in BookingFileProperty.GlobalAccessUntranslatableItems)
            {
                PNRGlobalInfoLine globalInfo = new PNRGlobalInfoLine(j, guiRemark);
                this.spnGlobalInfoLines.Inlines.Add(globalInfo);
                this.spnGlobalInfoLines.Inlines.Add(new LineBreak());

                j++;
            }
        }

        /// <summary>
        /// Used for loading all the Custom Check rules that are contained in a Booking File.
        /// </summary>
        private void LoadCustomCheckRules()
        {
            if (this.customCheckRulesLoaded)
            {
                return;
            }
            else
            {
                this.customCheckRulesLoaded = true;
            }

            // Add the custom check attached rules styled section title
            this.spnCustomCheckRules.Inlines.Add("*** CUSTOM CHECK ATTACHED RULES ***");
            // The title is added even when the booking file has no custom check rules.
            this.spnCustomCheckRules.Inlines.Add(new LineBreak());

            // Rules are numbered from 1 in collection order, and each is followed by a LineBreak.
            int ccrItemIndex = 1;
            foreach (CustomCheckRule ccr in BookingFileProperty.CustomCheckRules)
            {
                PNRCustomCheckRuleLine ccrl = new PNRCustomCheckRuleLine(ccr, ccrItemIndex);
                this.spnCustomCheckRules.Inlines.Add(ccrl);
                this.spnCustomCheckRules.Inlines.Add(new LineBreak());

                ccrItemIndex++;
            }
        }

        /// <summary>
        /// Used for loading all the Corporate Identification lines that are contained in a Booking File.
        /// </summary>
        private void LoadCorporateIdentification()
        {
            if (this.corporateIdentificationLoaded)
            {
                return;
            }
            else
            {
                this.corporateIdentificationLoaded = true;
            }

            // Add the identificatio fields styled section title
            this.spnCorporateIdentification.Inlines.Add("*** IDENTIFICATION FIELD ***");
            // The title is written even when there are no corporate identification lines.
            this.spnCorporateIdentification.Inlines.Add(new LineBreak());

            foreach (CorporateIdentification ci in BookingFileProperty.CorporateIdentificationLines)
            {
                PNRCorporateIdentificationLine cil = new PNRCorporateIdentificationLine(ci);
                this.spnCorporateIdentification.Inlines.Add(cil);
                this.spnCorporateIdentification.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Loads the data by Host.
        /// </summary>
        private void LoadDataByHost()
        {
            // These host loaders keep no loaded flag. Each call sends the host entries again and
            // appends to the sections.
            if (BookingFileProperty.TicketNumbersExists)
            {
                this.LoadTinRemarks();
                this.LoadElectronicData();
            }

            if (this.IsThereAdditionalItinerary())
            {
                this.LoadAdditionalItinerary();
            }

            if (BookingFileProperty.BookingFileHaveBeenChanged)
            {
                this.LoadReceivedField();
            }

            if (BookingFileProperty.McoDataExists)
            {
                this.LoadMiscellaneousCharges();
            }

            // Passenger information is requested whatever the booking-file flags are.
            LoadPassengerInformation();
        }

        /// <summary>
        /// Gets the span.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>span element</returns>
        /// <exception cref="DesktopUserNotSignedOnException">User not sign-on in the desktop</exception>
        private Span getSpn(string command)
        {
            // A successful call with an empty response returns an empty Span, not null. Only
            // exceptions other than the sign-on one produce null.
            Span span = new Span();
            System.Collections.ObjectModel.ReadOnlyCollection<string> response;
            Fenvato.TravelData.Factory.CommunicationFactory factory;
            try
            {
                factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                if (factory is ElsavanWebServicesFactory)
                {
                    ((ElsavanWebServicesFactory)factory).SendAllRequestsInASession = true;
                }

                // The factory overload is given "MD" and ")>" in addition to the entry. Its result
                // is read as a flat list of lines.
                response = factory.SendTerminalCommand(command, "MD", string.Empty, ")>", string.Empty, true);

                foreach (string item in response)
                {
                    // Adding a string to InlineCollection wraps it in a Run. Each response line
                    // therefore becomes a Run followed by a LineBreak.
                    span.Inlines.Add(item);
                    span.Inlines.Add(new LineBreak());
                }

                // Drops the break after the last line so the span ends on text.
                if (span.Inlines.Count > 0 && span.Inlines.Last().GetType().Equals(typeof(LineBreak)))
                {
                    span.Inlines.Remove(span.Inlines.Last());
                }
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing getSpn method");
                throw ex;
            }
            catch
            {
                return null;
            }

            return span;
        }

        /// <summary>
        /// Formats the header.
        /// </summary>
        private void FormatHeader()
        {
            // The header starts with every optional span in place. Each flag that is false removes
            // its span from HeaderParagraph.
            if (!BookingFileProperty.IsFromQueue)
            {
                this.HeaderParagraph.Inlines.Remove(this.spnQueueIndicator);
            }

            if (BookingFileProperty.IsGlobalBooking)
            {
                string hostName = string.Empty;

                // The label names the other host. An Apollo session shows "ELSAVAN" and a Elsavan
                // session shows "APOLLO". Other hosts leave the label empty.
                Fenvato.TravelData.Gds gdsFrom = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);

                switch (gdsFrom)
                {
                    case TravelData.Gds.Apollo:
                        {
                            hostName = "ELSAVAN";
                            break;
                        }

                    case TravelData.Gds.Elsavan:
                        {
                            hostName = "APOLLO";
                            break;
                        }
                }

                this.srGlobalHost.BoundText = hostName;

                // A trailing break keeps the global-booking notice on a line of its own.
                this.spnGlobalBooking.Inlines.Add(new LineBreak());
            }
            else
            {
                this.HeaderParagraph.Inlines.Remove(this.spnGlobalBooking);
            }

            if (!BookingFileProperty.IsInUse)
            {
                this.HeaderParagraph.Inlines.Remove(this.spnInUseIndicator);
            }

            // A null owning PCC becomes empty. A four-character PCC with a leading zero loses it,
            // so "0AB1" is compared as "AB1".
            string tempPcc = !string.IsNullOrEmpty(BookingFileProperty.OwningAgencyPcc) ? BookingFileProperty.OwningAgencyPcc : string.Empty;
            if (tempPcc.Length == 4 && tempPcc.StartsWith("0"))
            {
                tempPcc = tempPcc.Substring(1);
            }

            // Agency details appear only when the owning PCC differs from the signed-on PCC.
            // Otherwise the agency span is removed.
            if (App.UIHelper.CurrentTEControl.Connection.HostUserSettings.CurrentPcc != tempPcc)
            {
                this.srAgencyPcc.BoundText = tempPcc;
                this.srAgencyName.BoundText = BookingFileProperty.OwningAgencyName;

                // Takes the first three characters of the original booking location, so the
                // location must have at least three characters.
                this.srOriginalLocation.BoundText = BookingFileProperty.OriginalBookingLocation.Substring(0, 3);

                this.spnAgency.Inlines.Add(new LineBreak());
            }
            else
            {
                this.HeaderParagraph.Inlines.Remove(this.spnAgency);
            }

            // The slash separates the record locator from the creating-agent characters.
            // AddAgentCreatedByCharacters inserts those characters right after this run.
            this.srRecordLocation.BoundText = BookingFileProperty.RecordLocator + "/";
            AddAgentCreatedByCharacters();

            this.srBookingLocation.BoundText = BookingFileProperty.OriginalBookingLocation;
            this.srCreatorSignon.BoundText = BookingFileProperty.CreatorSignOn;
            this.srDutyCode.BoundText = BookingFileProperty.CreatorDutyCode;
            this.srIataNumber.BoundText = BookingFileProperty.IataNumber;
            this.srCreationDate.BoundText = Common.formatedDate(BookingFileProperty.CreationDate);
        }

        private void AddAgentCreatedByCharacters()
        {
            string agentCreatedByEntry = string.Empty;

            // The Viewer caches the agent of the last record locator it knew. Here only
            // LastPnrCreatingAgent is written; LastPnrRecordLocator is left unchanged.
            if (this.BookingFileProperty.RecordLocator == this.Viewer.LastPnrRecordLocator)
            {
                agentCreatedByEntry = this.Viewer.LastPnrCreatingAgent;
            }
            else
            {
                agentCreatedByEntry = GetCreatingAgentFromPnrXml();
                this.Viewer.LastPnrCreatingAgent = agentCreatedByEntry;
            }

            int cryptikAgentEntry;
            // A failed parse leaves 0. For example, "12" becomes a link, while "AB", "00" and an
            // empty string stay plain text in srAgentCreatedBy.
            int.TryParse(agentCreatedByEntry, out cryptikAgentEntry);
            if (cryptikAgentEntry > 0)
            {
                Hyperlink fareHyper = new Hyperlink();
                fareHyper.Style = (Style)this.FindResource("ActionLink");
                // The Tag carries the agent characters for the click handler to read.
                fareHyper.Tag = agentCreatedByEntry;
                fareHyper.PreviewMouseLeftButtonDown += this.AgentCreatedByLink_PreviewMouseLeftButtonDown;

                SmartRun recLoc = new SmartRun();
                recLoc.BoundText = agentCreatedByEntry;
                recLoc.Style = (Style)this.FindResource("LinkedRun");

                fareHyper.Inlines.Add(recLoc);

                // The plain run is swapped for the link at the same position, directly after the
                // record-locator run.
                this.HeaderParagraph.Inlines.Remove(this.srAgentCreatedBy);
                this.HeaderParagraph.Inlines.InsertAfter(this.srRecordLocation, fareHyper);
            }
            else
            {
                this.srAgentCreatedBy.BoundText = agentCreatedByEntry;
            }
        }

        private string GetCreatingAgentFromPnrXml()
        {
            // Returns the fifth and sixth characters of the trimmed sign-on. For example,
            // "ABCD12XY" gives "12"; sign-ons shorter than six characters give an empty string.
            if (!string.IsNullOrEmpty(BookingFileProperty.CreatorSignOn) && BookingFileProperty.CreatorSignOn.Trim().Length >= 6)
            {
                return BookingFileProperty.CreatorSignOn.Trim().Substring(4, 2);
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Sends "*H" and takes two characters at index 21 from the first line starting with
        /// "CRDT". A line too short for that throws, which the general catch turns into an empty
        /// string.
        /// </summary>
        private string GetCreatingAgentFromHistory()
        {
            try
            {
                var index = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                if (index is ElsavanWebServicesFactory)
                {
                    ((ElsavanWebServicesFactory)index).SendAllRequestsInASession = true;
                }

                System.Collections.ObjectModel.ReadOnlyCollection<string> response = index.SendTerminalCommand("*H");
                string lastAgentSignOn = string.Empty;

                for (int i = 0; response.Count > i; i++)
                {
                    if (response[i].StartsWith("CRDT"))
                    {
                        lastAgentSignOn = response[i].Substring(21, 2);
                        break;
                    }
                }

                return lastAgentSignOn;
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing getLastAgent method");
                throw ex;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Formated Expirations
        /// </summary>
        /// <param name="dtExpiration">DateTime</param>
        /// <returns>Returns formated string</returns>
        private string FormatedExpiration(DateTime dtExpiration)
        {
            // Produces "/D" plus a two-digit month and the third and fourth characters of the
            // year. Month 3 gives "03", and a four-digit year contributes its last two digits.
            return "/D" + dtExpiration.Month.ToString("00") + dtExpiration.Year.ToString().Substring(2, 2);
        }

        /// <summary>
        /// Formateds the expiration.
        /// </summary>
        /// <param name="dtExpiration">The dt expiration.</param>
        /// <returns>formated string</returns>
        private string FormatedExpiration(string dtExpiration)
        {
            // The string is used as given, with only the "/D" prefix added, so it must already be
            // in month-year form.
            return "/D" + dtExpiration;
        }

        /// <summary>
        /// Loads the button text.
        /// </summary>
        private void LoadButtonText()
        {
            // Each caption is the host-translated form of an Apollo entry, built with the same
            // translation the host loaders use.
            this.btnPhone.Content = FormatsHelper.TranslateFormat("*P", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            this.btnAddressData.Content = FormatsHelper.TranslateFormat("*AD", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            this.btnFiledFare.Content = FormatsHelper.TranslateFormat("*FF", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            this.btnMemberShip.Content = FormatsHelper.TranslateFormat("*MM", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            this.btnItineraryRemarks.Content = FormatsHelper.TranslateFormat("*RI", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);

            this.btnSeatData.Content = FormatsHelper.TranslateFormat("*SD", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            this.btnNotepadRemarks.Content = FormatsHelper.TranslateFormat("*NP", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            this.btnInvoiceRemarks.Content = FormatsHelper.TranslateFormat("*DI", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            this.btnMiscellaneous.Content = FormatsHelper.TranslateFormat("*MCO", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            this.btnClientFileReference.Content = FormatsHelper.TranslateFormat("*CF", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            this.btnTinRemarks.Content = FormatsHelper.TranslateFormat("*HTI", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);

            Fenvato.TravelData.Gds gdsFrom = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);

            // The service information caption depends on the host. Any host other than Apollo or
            // Elsavan keeps the caption it already has.
            if (gdsFrom == Fenvato.TravelData.Gds.Apollo)
            {
                this.btnServiceSistemInfo.Content = "*SI";
            }
            else
            {
                if (gdsFrom == Fenvato.TravelData.Gds.Elsavan)
                {
                    this.btnServiceSistemInfo.Content = "*PS *PO";
                }
            }

            // The padding is applied whatever the host is, including when the caption was left
            // unchanged.
            this.btnServiceSistemInfo.Padding = new System.Windows.Thickness(4, 2, 4, 2);
        }

        #endregion
    }
}

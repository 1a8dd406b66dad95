/*
 * Fills the sections of a PNR flow document from the booking file held in BookingFileProperty, one
 * private loader per section. Most loaders check a per-section boolean flag and set it before
 * doing any work, so each section is built at most once per instance, even if the work then
 * throws. Some loaders turn booking data into a single command-style string and assign it to the
 * BoundText of a named run. Others append custom line inlines to a span and then strip the
 * trailing LineBreak from the last one. Filed fares and electronic data are rendered by plugin
 * commands invoked through App.HostContainer, which return a "Span" that is inserted as is;
 * LoadElectronicData has no loaded flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Class used to visualize the populated PNR information
    /// </summary>
    public partial class CurrentPNRScreen : System.Windows.Documents.FlowDocument, System.Windows.Markup.IComponentConnector {

        private void LoadFormOfPayments()
        {
            if (this.formOfPaymentsLoaded == true)
            {
                return;
            }

            // The flag is set before any work, so an exception below still leaves the section
            // marked as loaded and it is not retried.
            this.formOfPaymentsLoaded = true;

            // With no form of payment, neither the link text nor the run is touched.
            if (this.BookingFileProperty.FormOfPayment != null)
            {
                this.FormLink.LinkText = "FOP";
                string bindingString = "";
                switch (this.BookingFileProperty.FormOfPayment.TypeOfPayment)
                {
                    case Fenvato.TravelData.TypeOfPayment.Cash:
                        bindingString = "S";
                        break;
                    case Fenvato.TravelData.TypeOfPayment.CreditCard:
                    case Fenvato.TravelData.TypeOfPayment.DebitCard:
                        // CreditCardNumber is trimmed here, so a card payment needs a non-null
                        // number.
                        bindingString = Common.getCreditsCardsCode(this.BookingFileProperty.FormOfPayment.Issuer) + this.BookingFileProperty.FormOfPayment.CreditCardNumber.Trim();

                        // DateTime.MinValue marks a missing expiration date, and a real date wins
                        // over the string form; the string form is used only when no date is set.
                        if (this.BookingFileProperty.FormOfPayment.CreditCardExpirationDate != DateTime.MinValue)
                        {
                            bindingString += this.FormatedExpiration(this.BookingFileProperty.FormOfPayment.CreditCardExpirationDate);
                        }
                        else if (!string.IsNullOrEmpty(this.BookingFileProperty.FormOfPayment.CreditCardExpirationString))
                        {
                            bindingString += this.FormatedExpiration(this.BookingFileProperty.FormOfPayment.CreditCardExpirationString);
                        }

                        if (!string.IsNullOrEmpty(this.BookingFileProperty.FormOfPayment.CreditCardExtendedPayment))
                        {
                            bindingString += "/" + this.BookingFileProperty.FormOfPayment.CreditCardExtendedPayment;
                        }

                        if (!string.IsNullOrEmpty(this.BookingFileProperty.FormOfPayment.CreditCardApprovalCode))
                        {
                            bindingString += "/*" + this.BookingFileProperty.FormOfPayment.CreditCardApprovalCode;
                        }
                        break;
                    case Fenvato.TravelData.TypeOfPayment.Cheque:
                        bindingString = "CK";
                        break;
                    case Fenvato.TravelData.TypeOfPayment.NonRef:
                    case Fenvato.TravelData.TypeOfPayment.Miscellaneous:
                    case Fenvato.TravelData.TypeOfPayment.Invoice:
                        // This shared case block dispatches again by equality to choose the
                        // prefix, so each of the three types gets its own code before the common
                        // remark handling.
                        if (this.BookingFileProperty.FormOfPayment.TypeOfPayment.Equals(Fenvato.TravelData.TypeOfPayment.NonRef))
                        {
                            bindingString = "NONREF";
                        }

                        if (this.BookingFileProperty.FormOfPayment.TypeOfPayment.Equals(Fenvato.TravelData.TypeOfPayment.Miscellaneous))
                        {
                            bindingString = "MS";
                        }

                        if (this.BookingFileProperty.FormOfPayment.TypeOfPayment.Equals(Fenvato.TravelData.TypeOfPayment.Invoice))
                        {
                            // For example, InvoiceNumber "123" gives "INV123".
                            bindingString = "INV" + this.BookingFileProperty.FormOfPayment.InvoiceNumber;
                        }

                        if (!string.IsNullOrEmpty(this.BookingFileProperty.FormOfPayment.FreeTextRemark))
                        {
                            // The free-text remark is appended with no separator, so invoice "123"
                            // with remark "X" gives "INV123X".
                            bindingString += this.BookingFileProperty.FormOfPayment.FreeTextRemark;
                        }
                        break;
                }

                // An empty string means no case matched, and in that case the run keeps whatever
                // BoundText it already had.
                if (bindingString != "")
                {
                    this.srFormPayments.BoundText = bindingString;
                }
            }
        }

        /// <summary>
        /// Builds the ADRS and DLVR lines from the customer and delivery addresses, and removes the
        /// span of any address that is absent. Each line starts with "-", and its non-null fields
        /// are joined with "*"; for example Name "SMITH", Street "1 MAIN", City "X" gives "-SMITH*1
        /// MAIN*X".
        /// </summary>
        private void LoadAddressData()
        {
            if (this.addressesLoaded == true)
            {
                return;
            }

            this.addressesLoaded = true;
            string adrstringTTL = "";
            string dlvRstringTTL = "";

            // Fields are skipped only when null, so an empty string still adds a bare "*".
            if (this.BookingFileProperty.CustomerAddress != null)
            {
                this.AdrsLink.LinkText = "ADRS";
                adrstringTTL += "-";

                //Add the address name
                if (this.BookingFileProperty.CustomerAddress.Name != null)
                {
                    adrstringTTL += this.BookingFileProperty.CustomerAddress.Name;
                }

                //Add the street
                if (this.BookingFileProperty.CustomerAddress.Street != null)
                {
                    adrstringTTL += "*" + this.BookingFileProperty.CustomerAddress.Street;
                }

                //Add the city and countery
                if (this.BookingFileProperty.CustomerAddress.CityAndCountry != null)
                {
                    adrstringTTL += "*" + this.BookingFileProperty.CustomerAddress.CityAndCountry;
                }

                //Add the first optinal line
                if (this.BookingFileProperty.CustomerAddress.OptionalLine1 != null)
                {
                    adrstringTTL += "*" + this.BookingFileProperty.CustomerAddress.OptionalLine1;
                }

                //Add the second optinal line
                if (this.BookingFileProperty.CustomerAddress.OptionalLine2 != null)
                {
                    adrstringTTL += "*" + this.BookingFileProperty.CustomerAddress.OptionalLine2;
                }

                //Add the third optinal line
                if (this.BookingFileProperty.CustomerAddress.OptionalLine3 != null)
                {
                    adrstringTTL += "*" + this.BookingFileProperty.CustomerAddress.OptionalLine3;
                }

                //Add the Postal Code
                if (this.BookingFileProperty.CustomerAddress.PostalCode != null)
                {
                    // The postal code suffix depends on the host of the current terminal. Apollo
                    // gets "*P/" plus the code, Worldspan gets "Z/" with no asterisk, and any
                    // other host adds nothing.
                    string cuGDS = App.UIHelper.CurrentTEControl.CurrentGds;
                    Fenvato.TravelData.Gds cuHost = Fenvato.Smartpoint.Helpers.FormatsHelper.GetHost(cuGDS);

                    if (cuHost == Fenvato.TravelData.Gds.Apollo)
                    {
                        adrstringTTL += "*P/" + this.BookingFileProperty.CustomerAddress.PostalCode;
                    }
                    else if (cuHost == Fenvato.TravelData.Gds.Worldspan)
                    {
                        adrstringTTL += "Z/" + this.BookingFileProperty.CustomerAddress.PostalCode;
                    }
                }

                this.srADRSTicketTimeLimitLine.BoundText = adrstringTTL;

                // The line break between the ADRS and DLVR lines is added only when both addresses
                // exist.
                if (this.BookingFileProperty.DeliveryAddress != null)
                {
                    this.spnAdrs.Inlines.Add(new System.Windows.Documents.LineBreak());
                }
            }
            else
            {
                // Removing the whole span hides the ADRS line and its link, instead of leaving an
                // empty line.
                this.spnAddressData.Inlines.Remove(this.spnAdrs);
            }

            if (this.BookingFileProperty.DeliveryAddress != null)
            {
                this.DlvsLink.LinkText = "DLVR";
                dlvRstringTTL += "-";

                //Add the address name
                if (this.BookingFileProperty.DeliveryAddress.Name != null)
                {
                    dlvRstringTTL += this.BookingFileProperty.DeliveryAddress.Name;
                }

                //Add the street
                if (this.BookingFileProperty.DeliveryAddress.Street != null)
                {
                    dlvRstringTTL += "*" + this.BookingFileProperty.DeliveryAddress.Street;
                }

                //Add the city and countery
                if (this.BookingFileProperty.DeliveryAddress.CityAndCountry != null)
                {
                    dlvRstringTTL += "*" + this.BookingFileProperty.DeliveryAddress.CityAndCountry;
                }

                //Add the first optinal line
                if (this.BookingFileProperty.DeliveryAddress.OptionalLine1 != null)
                {
                    dlvRstringTTL += "*" + this.BookingFileProperty.DeliveryAddress.OptionalLine1;
                }

                //Add the second optinal line
                if (this.BookingFileProperty.DeliveryAddress.OptionalLine2 != null)
                {
                    dlvRstringTTL += "*" + this.BookingFileProperty.DeliveryAddress.OptionalLine2;
                }

                //Add the third optinal line
                if (this.BookingFileProperty.DeliveryAddress.OptionalLine3 != null)
                {
                    dlvRstringTTL += "*" + this.BookingFileProperty.DeliveryAddress.OptionalLine3;
                }

                //Add the Postal Code
                if (this.BookingFileProperty.DeliveryAddress.PostalCode != null)
                {
                    // Unlike the customer address, the delivery postal code always uses "*P/",
                    // whatever the current host.
                    dlvRstringTTL += "*P/" + this.BookingFileProperty.DeliveryAddress.PostalCode;
                }

                this.srDLVRTicketTimeLimitLine.BoundText = dlvRstringTTL;
            }
            else
            {
                // Without a delivery address, the DLVR span is removed in the same way as the ADRS
                // span above.
                this.spnAddressData.Inlines.Remove(this.spnDlvr);
            }
        }

        /// <summary>
        /// Appends one PNRClientFileLine per client file association and then strips the trailing
        /// line break from the last line. ClientFileAssociations must be non-null, since its Count
        /// is read directly.
        /// </summary>
        private void LoadClientFiles()
        {
            if (this.clientFilesLoaded == true)
            {
                return;
            }

            this.clientFilesLoaded = true;

            if (this.BookingFileProperty.ClientFileAssociations.Count > 0)
            {
                foreach (Fenvato.TravelData.ClientFileAssociation assn in this.BookingFileProperty.ClientFileAssociations)
                {
                    // Every catch block logs and then rethrows with a bare throw, which keeps the
                    // stack trace. Any failure therefore stops the loop, leaves the lines already
                    // added in place, and propagates to the caller.
                    try
                    {
                        PNRClientFileLine cfLine = new PNRClientFileLine(assn, this.BookingFileProperty);

                        this.spnClientFileReference.Inlines.Add(cfLine);
                    }
                    catch (Fenvato.TravelData.DesktopUserNotSignedOnException)
                    {
                        // Each known desktop exception is logged at verbose level with this
                        // screen's ToString, while any other exception is logged as an error
                        // below.
                        Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing LoadClientFiles method");
                        throw;
                    }
                    catch (Fenvato.TravelData.DesktopGeneralException)
                    {
                        Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing LoadClientFiles method");
                        throw;
                    }
                    catch (Fenvato.TravelData.DesktopKeyboardLockedException)
                    {
                        Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing LoadClientFiles method");
                        throw;
                    }
                    catch (Fenvato.TravelData.DesktopInvalidXmlOrVersionException)
                    {
                        Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing LoadClientFiles method");
                        throw;
                    }
                    catch (Fenvato.TravelData.DesktopResponseNullException)
                    {
                        Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing LoadClientFiles method");
                        throw;
                    }
                    catch (Exception ex)
                    {
                        Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, ex.ToString());
                        throw;
                    }
                }

                // Removes the final LineBreak only when the last inline is a PNRClientFileLine
                // whose own last inline is a LineBreak, so the section does not end with an empty
                // line.
                if (this.spnClientFileReference.Inlines.Count > 0 && this.spnClientFileReference.Inlines.Last().GetType().Equals(typeof(PNRClientFileLine)) && (this.spnClientFileReference.Inlines.Last() as PNRClientFileLine).Inlines.Last().GetType().Equals(typeof(System.Windows.Documents.LineBreak)))
                {
                    (this.spnClientFileReference.Inlines.Last() as PNRClientFileLine).Inlines.Remove((this.spnClientFileReference.Inlines.Last() as PNRClientFileLine).Inlines.Last());
                }
            }
        }

        /// <summary>
        /// Builds the ticketing line from TicketIssue according to IssuanceType. For example,
        /// TimeLimit with branch "ABC", a dated ActionDateTime at midnight and no account or text
        /// gives "TAW/ABC/" plus the day and date, with no time part. TicketIssue must be non-null.
        /// </summary>
        private void LoadTicketing()
        {
            if (this.ticketingLoaded == true)
            {
                return;
            }

            this.ticketingLoaded = true;
            string bindingStr = "";

            // Manual ticketing is "T*" followed directly by the text, with no separator between
            // them.
            if (this.BookingFileProperty.TicketIssue.IssuanceType.Equals(Fenvato.TravelData.TicketIssuance.Manual))
            {
                bindingStr += "T*";
                if (!string.IsNullOrEmpty(this.BookingFileProperty.TicketIssue.Text))
                {
                    bindingStr += this.BookingFileProperty.TicketIssue.Text;
                }
            }
            else if (this.BookingFileProperty.TicketIssue.IssuanceType.Equals(Fenvato.TravelData.TicketIssuance.Automatic))
            {
                bindingStr += "TAU";
                if (this.BookingFileProperty.TicketIssue.BranchPcc != null)
                {
                    bindingStr += "/" + this.BookingFileProperty.TicketIssue.BranchPcc;
                }
                // DateTime.MinValue means no action date, so both the day and the date part are
                // left out.
                if (this.BookingFileProperty.TicketIssue.ActionDateTime != DateTime.MinValue)
                {
                    // The date part is the formatted day followed directly by the formatted date,
                    // after a single "/".
                    bindingStr += "/" + Common.formatedDay(this.BookingFileProperty.TicketIssue.ActionDateTime) + Common.formatedDate(this.BookingFileProperty.TicketIssue.ActionDateTime);
                }

                if (!string.IsNullOrEmpty(this.BookingFileProperty.TicketIssue.Text))
                {
                    bindingStr += "*" + this.BookingFileProperty.TicketIssue.Text;
                }
            }
            else if (this.BookingFileProperty.TicketIssue.IssuanceType.Equals(Fenvato.TravelData.TicketIssuance.TimeLimit))
            {
                bindingStr += "TAW";
                if (this.BookingFileProperty.TicketIssue.BranchPcc != null)
                {
                    bindingStr += "/" + this.BookingFileProperty.TicketIssue.BranchPcc;
                }
                if (this.BookingFileProperty.TicketIssue.ActionDateTime != DateTime.MinValue)
                {
                    bindingStr += "/" + Common.formatedDay(this.BookingFileProperty.TicketIssue.ActionDateTime) + Common.formatedDate(this.BookingFileProperty.TicketIssue.ActionDateTime);

                    // A formatted time of "0000" is treated as no time of day, so a midnight
                    // action time is not shown.
                    if (Common.formatedTime(this.BookingFileProperty.TicketIssue.ActionDateTime) != "0000")
                    {
                        bindingStr += "/" + Common.formatedTime(this.BookingFileProperty.TicketIssue.ActionDateTime);
                    }
                }
                // InternalAccountNumber is appended only for time-limit ticketing, after the date
                // and time.
                if (this.BookingFileProperty.TicketIssue.InternalAccountNumber != null)
                {
                    bindingStr += "/" + this.BookingFileProperty.TicketIssue.InternalAccountNumber;
                }

                if (!string.IsNullOrEmpty(this.BookingFileProperty.TicketIssue.Text))
                {
                    bindingStr += "*" + this.BookingFileProperty.TicketIssue.Text;
                }
            }
            else if (this.BookingFileProperty.TicketIssue.IssuanceType.Equals(Fenvato.TravelData.TicketIssuance.TicketAtLocation) || this.BookingFileProperty.TicketIssue.IssuanceType.Equals(Fenvato.TravelData.TicketIssuance.TicketingAtAirport))
            {
                // Both TicketAtAirport and TicketByCarrier are read with no null check, so both
                // must be set for these two issuance types.
                bindingStr += "TL" + this.BookingFileProperty.TicketIssue.TicketAtAirport.Code + this.BookingFileProperty.TicketIssue.TicketByCarrier.Code;
                if (this.BookingFileProperty.TicketIssue.ActionDateTime != DateTime.MinValue)
                {
                    // Here the time follows the codes with no "/", and the date comes after a "/"
                    // with no day part, unlike the TAU and TAW forms.
                    if (Common.formatedTime(this.BookingFileProperty.TicketIssue.ActionDateTime) != "0000")
                    {
                        bindingStr += Common.formatedTime(this.BookingFileProperty.TicketIssue.ActionDateTime);
                    }
                    bindingStr += "/" + Common.formatedDate(this.BookingFileProperty.TicketIssue.ActionDateTime);
                }

                if (!string.IsNullOrEmpty(this.BookingFileProperty.TicketIssue.Text))
                {
                    bindingStr += "*" + this.BookingFileProperty.TicketIssue.Text;
                }
            }

            // These are assigned for every issuance type; an unmatched type stores an empty string
            // and overwrites any earlier text.
            this.TicketLink.LinkText = "TKTG";
            this.srTicketTimeLimitLine.BoundText = bindingStr;
        }

        /// <summary>
        /// Hands the filed fares to the "GetFiledFareDisplay" plugin command and inserts the Span
        /// it returns. Failures are handled here, not propagated.
        /// </summary>
        private void LoadFiledFares()
        {
            if (this.filedFaresLoaded == true)
            {
                return;
            }

            this.filedFaresLoaded = true;

            if (this.BookingFileProperty.FiledFares.Count > 0)
            {
                System.Collections.Generic.Dictionary<string, object> ffparams = new System.Collections.Generic.Dictionary<string, object>();
                System.Collections.Generic.Dictionary<string, object> ffresults = new System.Collections.Generic.Dictionary<string, object>();

                // The plugin reads its input from the "FiledFares" key of this dictionary.
                ffparams.Add("FiledFares", this.BookingFileProperty.FiledFares);

                try
                {
                    // The empty result dictionary created above is replaced by the plugin's
                    // result.
                    ffresults = App.HostContainer.InvokePluginCommand("GetFiledFareDisplay", ffparams, null);

                    // A missing "Span" key or a value of another type throws, and that exception
                    // is caught below like any plugin failure.
                    this.spnFiledFares.Inlines.Add((System.Windows.Documents.Span)ffresults["Span"]);
                }
                catch (Exception ex)
                {
                    // Unlike LoadClientFiles, the error is logged and shown in a message dialog
                    // without being rethrown, so the rest of the screen can still load.
                    Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, ex.ToString());
                    App.UIHelper.ShowMessageDialog("Filed fare retrieval failed:\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Appends one PNRVendorRemarkLine per vendor remark, with line breaks between remarks but
        /// none after the last.
        /// </summary>
        private void LoadVendorRemarks()
        {
            if (this.vendorRemarksLoaded == true)
            {
                return;
            }

            this.vendorRemarksLoaded = true;

            foreach (Fenvato.TravelData.BookingFileVendorRemark vndrmk in this.BookingFileProperty.VendorRemarks)
            {
                PNRVendorRemarkLine line = new PNRVendorRemarkLine(vndrmk);

                // The check uses the remark's own Number, not its position, so any remark numbered
                // 1 loses its number and dot runs.
                if (vndrmk.Number == 1)
                {
                    line.Inlines.Remove(line.srNumber);
                    line.Inlines.Remove(line.srDot);
                }

                this.spnVendorRemark.Inlines.Add(line);

                // The separator is skipped for any remark that Equals the last one, which is
                // always true for the final remark.
                if (!BookingFileProperty.VendorRemarks.Last().Equals(vndrmk))
                {
                    this.spnVendorRemark.Inlines.Add(new System.Windows.Documents.LineBreak());
                }
            }
        }

        /// <summary>
        /// Appends one PNRVendorLocatorLine per vendor locator, with a 1-based running index and
        /// line breaks between them but not after the last.
        /// </summary>
        private void LoadVendorLocators()
        {
            if (this.vendorLocatorsLoaded == true)
            {
                return;
            }

            this.vendorLocatorsLoaded = true;

            int index = 0;

            foreach (Fenvato.TravelData.BookingFileVendorLocator vendorLoc in this.BookingFileProperty.VendorLocators)
            {
                index++;
                PNRVendorLocatorLine line = new PNRVendorLocatorLine(vendorLoc, index);

                // Number and dot runs are removed when the line reports VIndex "1", which is
                // compared as a string.
                if (line.VIndex.Equals("1"))
                {
                    line.Inlines.Remove(line.srNumber);
                    line.Inlines.Remove(line.srDot);
                }

                this.spnVendorLocator.Inlines.Add(line);

                if (!vendorLoc.Equals(System.Linq.Enumerable.Last(this.BookingFileProperty.VendorLocators)))
                {
                    this.spnVendorLocator.Inlines.Add(new System.Windows.Documents.LineBreak());
                }
            }
        }

        /// <summary>
        /// Translates the Apollo-format "*HTE" command for the current terminal and shows the Span
        /// that the "GetTicketCommand" plugin returns. There is no loaded flag and no try/catch, so
        /// each call appends another Span, and a plugin failure propagates to the caller.
        /// </summary>
        private void LoadElectronicData()
        {
            string newCmd = Fenvato.Smartpoint.Helpers.FormatsHelper.TranslateFormat("*HTE", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
            System.Collections.Generic.Dictionary<string, object> cmdParams = new System.Collections.Generic.Dictionary<string, object>();
            System.Collections.Generic.Dictionary<string, object> cmdResults = new System.Collections.Generic.Dictionary<string, object>();

            cmdParams.Add("Command", newCmd);
            cmdResults = App.HostContainer.InvokePluginCommand("GetTicketCommand", cmdParams, null);

            this.spnElectronicDataLine.Inlines.Add((System.Windows.Documents.Span)cmdResults["Span"]);
        }

        /// <summary>
        /// Fills the seat section from one of two sources. If any air segment has carrier code
        /// "9F", the seat display is fetched from the host through a translated "*SD" command.
        /// Otherwise, any seat allocations are built into local lines grouped by segment.
        /// </summary>
        private void LoadSeatData()
        {
            if (this.seatDataLoaded == true)
            {
                return;
            }

            this.seatDataLoaded = true;

            System.Collections.Generic.IEnumerable<Fenvato.TravelData.AirSegment> UASegsWithNoFullSeatData = from p in this.BookingFileProperty.AirSegments where p.Carrier.Code == "9F" select p;

            if (UASegsWithNoFullSeatData.ToList().Count() > 0)
            {
                string newCmd = Fenvato.Smartpoint.Helpers.FormatsHelper.TranslateFormat("*SD", Fenvato.TravelData.Gds.Apollo, App.UIHelper.CurrentTEControl);
                System.Windows.Documents.Span seatData = this.getSpn(newCmd);

                // A null result from getSpn clears every inline in spnSeatLine, not just the
                // content added here.
                if (seatData != null)
                {
                    this.spnSeatLine.Inlines.Add(seatData);
                }
                else
                {
                    this.spnSeatLine.Inlines.Clear();
                }
            }
            else if (this.BookingFileProperty.SeatAllocations.Count > 0)
            {
                // The locally built section starts with a header run and a line break.
                this.spnSeatLine.Inlines.Add(new System.Windows.Documents.Run("** SEAT DATA **"));
                this.spnSeatLine.Inlines.Add(new System.Windows.Documents.LineBreak());

                // The starting segment is taken from the allocations in their original order, not
                // the sorted order.
                Fenvato.TravelData.Segment FirstSegment = this.BookingFileProperty.SeatAllocations.First().Segment;
                // LINQ orderby is stable, so allocations of the same segment number keep their
                // original relative order.
                List<Fenvato.TravelData.SeatAllocation> SortedSeats = (from p in this.BookingFileProperty.SeatAllocations orderby p.Segment.SegmentNumber select p).ToList();

                for (int i = 0; i < SortedSeats.Count(); i++)
                {
                    // The cast to object forces a reference comparison, so segments are grouped by
                    // identity and not by any Equals override.
                    if ((object)FirstSegment != (object)SortedSeats[i].Segment)
                    {
                        FirstSegment = SortedSeats[i].Segment;
                    }

                    System.Collections.ObjectModel.ReadOnlyCollection<Fenvato.TravelData.SeatAllocation> AllSeatAllocs = this.BookingFileProperty.SeatAllocations;
                    // Allocations of the current segment are collected from the unsorted
                    // collection, matched by reference.
                    System.Collections.Generic.IEnumerable<Fenvato.TravelData.SeatAllocation> SeatsBySegments = from p in AllSeatAllocs where (object)p.Segment == (object)FirstSegment select p;

                    // Each segment group starts with a line built from its first sorted allocation
                    // with the flag set to false. Then every allocation of that segment, including
                    // the first one, gets a line with the flag set to true.
                    PNRSeatLine FirstLine = new PNRSeatLine(SortedSeats[i], false);

                    this.spnSeatLine.Inlines.Add(FirstLine);

                    foreach (Fenvato.TravelData.SeatAllocation Seats in SeatsBySegments.ToList())
                    {
                        PNRSeatLine line = new PNRSeatLine(Seats, true);
                        this.spnSeatLine.Inlines.Add(line);
                    }

                    // Jumps past the rest of the group; the loop's own increment adds the last
                    // step. For example, segments [1,1,2] give i=0, a group of 2, then i=1 and
                    // then 2 after the increment; the group of 1 at i=2 adds 0, so i=3 ends the
                    // loop.
                    i += (SeatsBySegments.Count() - 1);
                }

                // The trailing LineBreak sits one level deeper here, inside the last Span of the
                // last PNRSeatLine, so the check walks down both levels before removing it.
                if (this.spnSeatLine.Inlines.Count > 0 && this.spnSeatLine.Inlines.Last().GetType().Equals(typeof(PNRSeatLine)) && (this.spnSeatLine.Inlines.Last() as PNRSeatLine).Inlines.Last().GetType().Equals(typeof(System.Windows.Documents.Span)) && ((this.spnSeatLine.Inlines.Last() as PNRSeatLine).Inlines.Last() as System.Windows.Documents.Span).Inlines.Last().GetType().Equals(typeof(System.Windows.Documents.LineBreak)))
                {
                    ((this.spnSeatLine.Inlines.Last() as PNRSeatLine).Inlines.Last() as System.Windows.Documents.Span).Inlines.Remove(((this.spnSeatLine.Inlines.Last() as PNRSeatLine).Inlines.Last() as System.Windows.Documents.Span).Inlines.Last());
                }
            }
            else
            {
                if (this.BookingFileProperty.AirSegments.Where(p => p.Carrier.Code == "9F").ToList().Count() > 0)
                {
                    this.spnSeatLine.Inlines.Add("NO SEAT DATA EXISTS");
                }
            }
        }

        /// <summary>
        /// Appends a line for each email address, plus a second line for any address with a
        /// comment, and then strips the trailing line break.
        /// </summary>
        private void LoadEmailAddress()
        {
            if (this.emailAddressesLoaded == true)
            {
                return;
            }

            this.emailAddressesLoaded = true;

            if (this.BookingFileProperty.EmailAddresses.Count > 0)
            {
                bool hasFrom;

                // hasFrom is true when at least one address is a from address. It is passed to
                // every line so that each line can lay itself out knowing whether a from address
                // is present.
                if (this.BookingFileProperty.EmailAddresses.Where(p => p.IsFromAddress == true).Count() > 0)
                {
                    hasFrom = true;
                }
                else
                {
                    hasFrom = false;
                }

                foreach (Fenvato.TravelData.BookingFileEmailAddress remark in this.BookingFileProperty.EmailAddresses)
                {
                    PNREmailAddressLine emailFirstLine = new PNREmailAddressLine(this, remark, false, hasFrom);
                    this.spnEmailAddress.Inlines.Add(emailFirstLine);

                    // A from address is shown without its number link and dot.
                    if (remark.IsFromAddress == true)
                    {
                        emailFirstLine.Inlines.Remove(emailFirstLine.numberLink);
                        emailFirstLine.Inlines.Remove(emailFirstLine.srDot);
                    }

                    if (!string.IsNullOrEmpty(remark.Comment))
                    {
                        // The second line is built from the same address with the flag set to
                        // true, and only when a comment is present.
                        PNREmailAddressLine emailSecondLine = new PNREmailAddressLine(this, remark, true, hasFrom);
                        this.spnEmailAddress.Inlines.Add(emailSecondLine);
                    }
                }

                // The trailing-break trim applies only when the last inline is a
                // PNREmailAddressLine that ends in a LineBreak.
                if (this.spnEmailAddress.Inlines.Count > 0 && this.spnEmailAddress.Inlines.Last().GetType().Equals(typeof(PNREmailAddressLine)) && (this.spnEmailAddress.Inlines.Last() as PNREmailAddressLine).Inlines.Last().GetType().Equals(typeof(System.Windows.Documents.LineBreak)))
                {
                    (this.spnEmailAddress.Inlines.Last() as PNREmailAddressLine).Inlines.Remove((this.spnEmailAddress.Inlines.Last() as PNREmailAddressLine).Inlines.Last());
                }
            }
        }

        /// <summary>
        /// Adds one PNRMembershipLine for each frequent flyer card of each passenger that has at
        /// least one card.
        /// </summary>
        private void LoadMembership()
        {
            if (this.mileageMembershipsLoaded == true)
            {
                return;
            }

            this.mileageMembershipsLoaded = true;

            List<Fenvato.TravelData.Person> FPsWithMembership = this.BookingFileProperty.Passengers.Where(p => p.FrequentFlyerCards.Count > 0).ToList();
            // The index is not reset for each passenger. For example, passenger A with two cards
            // and B with one get indexes 1, 2 and 3.
            int index = 0;

            foreach (Fenvato.TravelData.Person p in FPsWithMembership)
            {
                foreach (Fenvato.TravelData.FrequentFlyer f in p.FrequentFlyerCards)
                {
                    index++;

                    // Each passenger's first card is built with the flag set to false and each
                    // later card with true.
                    if (f.Equals(p.FrequentFlyerCards.First()))
                    {
                        PNRMembershipLine FirstLine = new PNRMembershipLine(this, p, f, false, index);
                        this.spnMemberLine.Inlines.Add(FirstLine);
                    }
                    else
                    {
                        PNRMembershipLine SecondLine = new PNRMembershipLine(this, p, f, true, index);
                        this.spnMemberLine.Inlines.Add(SecondLine);
                    }
                }
            }
        }
    }
}

/*
 * Builds the WPF flow content shown for each section of a booking-file (PNR) screen. Each public
 * Load method takes a BookingFile and a target Span and appends Runs, LineBreaks, Hyperlinks and
 * small line controls whose DataContext is a per-line view model. Some sections are built straight
 * from BookingFile collections; others come from terminal responses fetched through the current
 * connection's communication factory, mostly via GetSpn, or from plugin commands invoked through
 * CoreHelper. The one shared state is the screen view model given to the constructor, which is
 * handed to many line view models and receives the hyperlink clicks. Most loaders append without
 * clearing, so calling one twice on the same span duplicates its content; LoadnotePadRemark and
 * LoadFiledFares clear first.
 */
namespace Fenvato.Smartpoint.Controls.Pnr
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media.Animation;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
    using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
    using Fenvato.Smartpoint.Controls.Pnr.Views;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Properties;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Helpers;
    using Tracing = Fenvato.Smartpoint.Helpers.Tracing;

    /// <summary>
    /// Logic for PnrSectionButtonControl
    /// </summary>
    public class PnrSectionButtonControl : SimpleViewModelBase
    {
        /// <summary>
        /// The current pnr screen view model
        /// </summary>
        private CurrentPnrScreenVM currentPnr;

        /// <summary>
        /// Initializes a new instance of the <see cref="PnrSectionButtonControl" /> class.
        /// </summary>
        /// <param name="currentPnrScreenViewModel">The current PNR screen view model.</param>
        public PnrSectionButtonControl(CurrentPnrScreenVM currentPnrScreenViewModel)
        {
            // The stored screen view model is the only state the class keeps. It is passed to
            // segment aggregators and line view models, searched by RefreshElectronicData and
            // called by the three hyperlink click handlers. It is not checked for null here.
            this.currentPnr = currentPnrScreenViewModel;
        }

        #region Utils methods
        /// <summary>
        /// Loads the postscript messages.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanPostScript">The span post script.</param>
        public void LoadPostscriptMessages(BookingFile bookingFileProperty, Span spanPostScript)
        {
            // Like the other Load methods, a null booking file or null target span makes the call
            // a no-op, so callers can pass a missing section span without checks.
            if (bookingFileProperty == null || spanPostScript == null)
            {
                return;
            }

            // The postscript is added as one Run with no line break around it; a null or empty
            // postscript adds nothing.
            if (string.IsNullOrEmpty(bookingFileProperty.PostScript) == false)
            {
                spanPostScript.Inlines.Add(new Run(bookingFileProperty.PostScript));
            }
        }

        /// <summary>
        /// Loads the segments.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanSegmentsLines">The span segments lines.</param>
        public void LoadSegments(BookingFile bookingFileProperty, Span spanSegmentsLines)
        {
            if (bookingFileProperty == null || spanSegmentsLines == null)
            {
                return;
            }

            // Each segment goes through two passes in collection order: the first decides whether
            // it is stale and skips it with continue, the second picks the aggregator overload
            // that renders it. Types are compared with GetType().Equals, so only the exact listed
            // classes match; a subclass of one of them passes the filter, matches no render branch
            // and adds nothing.
            if (bookingFileProperty.Segments.Count > 0)
            {
                foreach (Segment segment in bookingFileProperty.Segments)
                {
                    if (segment.GetType().Equals(typeof(AirSegment)))
                    {
                        // Flight Segment
                        AirSegment airSegment = (AirSegment)segment;
                        // Flown air segments are dropped regardless of dates; unflown ones always
                        // reach the render pass.
                        if (airSegment.FlightHaveBeenFlown == true)
                        {
                            continue;
                        }
                    }
                    else if (segment.GetType().Equals(typeof(OpenAirSegment)))
                    {
                        // OpenAirSegment
                        OpenAirSegment openAirSegment = (OpenAirSegment)segment;
                        if (openAirSegment.FlightHaveBeenFlown == true)
                        {
                            continue;
                        }
                    }
                    else if (segment.GetType().Equals(typeof(HotelSegment)) || segment.GetType().Equals(typeof(CarRentalSegment)) || segment.GetType().Equals(typeof(OtherSegment)) || segment.GetType().Equals(typeof(TrainSegment)) || segment.GetType().Equals(typeof(DueOrPaidSegment)))
                    {
                        // Hotel, car, other, train, due or paid segment
                        DateTime endTime = segment.EndDateTime;
                        // A hotel end time at exactly midnight is pushed to noon, so the 12-hour
                        // staleness test below measures from midday of the end day. For an end of
                        // day D 00:00 the cut-off becomes D+1 00:00: retrieval at D+1 00:00 is
                        // exactly 12 hours and still shown, and any later retrieval skips the
                        // hotel. A hotel end with a non-zero hour is used as is.
                        if (segment.GetType().Equals(typeof(HotelSegment)) && endTime != DateTime.MinValue && endTime.Hour == 0)
                        {
                            endTime = endTime.AddHours(12);
                        }
                        else if (segment.GetType().Equals(typeof(OtherSegment)))
                        {
                            // An Other segment with no end date but a start date is treated as
                            // ending two days after its start, so it stays visible until two days
                            // and 12 hours after the start. With neither date set, endTime stays
                            // MinValue and the segment is never filtered out.
                            if (segment.EndDateTime == DateTime.MinValue && segment.StartDateTime != DateTime.MinValue)
                            {
                                endTime = segment.StartDateTime.AddDays(2);
                            }
                        }
                        else if (segment.GetType().Equals(typeof(DueOrPaidSegment)))
                        {
                            // Due-or-paid segments get the same two-day fallback end as Other
                            // segments when only a start date exists.
                            if (segment.EndDateTime == DateTime.MinValue && segment.StartDateTime != DateTime.MinValue)
                            {
                                endTime = segment.StartDateTime.AddDays(2);
                            }
                        }

                        // Skips a segment whose end lies more than 12 hours before the booking
                        // file's retrieval time. Example: an end at 08:00 and retrieval at 20:30
                        // on the same day give 12.5 hours, so the segment is skipped; retrieval at
                        // 20:00 gives exactly 12 and it is kept. Future ends give a negative
                        // difference and are kept, and a MinValue end, such as a car or train
                        // segment without an end, is never skipped.
                        if (endTime != DateTime.MinValue && bookingFileProperty.BookingFileRetrievedDateTime.Subtract(endTime).TotalHours > 12)
                        {
                            continue;
                        }
                    }

                    // Render pass: every segment that survived the filter becomes one line built
                    // by a fresh ContentAggregator. Arrival-unknown and cruise segments have no
                    // filter branch above, so they are always rendered; segment types not listed
                    // here add nothing.
                    if (segment.GetType().Equals(typeof(AirSegment)))
                    {
                        // Flight Segment
                        ContentAggregator flightAggregator = new ContentAggregator();
                        // Air lines also receive the following air or open-air segment from
                        // GetNextSegment, which may be null, plus the screen view model and the
                        // whole booking file.
                        var line = flightAggregator.GetSpanLine((AirSegment)segment, this.GetNextSegment(segment, bookingFileProperty), this.currentPnr, bookingFileProperty);
                        spanSegmentsLines.Inlines.Add(line);
                    }
                    else if (segment.GetType().Equals(typeof(OpenAirSegment)))
                    {
                        // OpenAirSegment
                        ContentAggregator flightAggregator = new ContentAggregator();
                        // Open-air lines get the next open-air segment with a higher number, or
                        // null when there is none.
                        var line = flightAggregator.GetSpanLine((OpenAirSegment)segment, this.GetNextSegment(segment, bookingFileProperty), this.currentPnr, bookingFileProperty);
                        spanSegmentsLines.Inlines.Add(line);
                    }
                    else if (segment.GetType().Equals(typeof(ArrivalUnknownSegment)))
                    {
                        // Arrival unknown segment
                        ContentAggregator flightAggregator = new ContentAggregator();
                        var line = flightAggregator.GetSpanLine(segment as ArrivalUnknownSegment);
                        spanSegmentsLines.Inlines.Add(line);
                    }
                    else if (segment.GetType().Equals(typeof(HotelSegment)))
                    {
                        // Hotel Segment
                        ContentAggregator hotelAggregator = new ContentAggregator();
                        // Hotel lines are the only non-air lines that also receive the screen view
                        // model.
                        var line = hotelAggregator.GetSpanLine(segment as HotelSegment, this.currentPnr);
                        spanSegmentsLines.Inlines.Add(line);
                    }
                    else if (segment.GetType().Equals(typeof(CarRentalSegment)))
                    {
                        // Car Segment
                        ContentAggregator carAggregator = new ContentAggregator();
                        var line = carAggregator.GetSpanLine(segment as CarRentalSegment);
                        spanSegmentsLines.Inlines.Add(line);
                    }
                    else if (segment.GetType().Equals(typeof(TrainSegment)))
                    {
                        // Train Segment
                        ContentAggregator trainAggregator = new ContentAggregator();
                        var line = trainAggregator.GetSpanLine(segment as TrainSegment);
                        spanSegmentsLines.Inlines.Add(line);
                    }
                    else if (segment.GetType().Equals(typeof(DueOrPaidSegment)))
                    {
                        // DuePaidTicket Segment
                        ContentAggregator duePaidTicketAggregator = new ContentAggregator();
                        var line = duePaidTicketAggregator.GetSpanLine(segment as DueOrPaidSegment);
                        spanSegmentsLines.Inlines.Add(line);
                    }
                    else if (segment.GetType().Equals(typeof(OtherSegment)))
                    {
                        // Other Segment
                        ContentAggregator otherAggregator = new ContentAggregator();
                        var line = otherAggregator.GetSpanLine(segment as OtherSegment);
                        spanSegmentsLines.Inlines.Add(line);
                    }
                    else if (segment.GetType().Equals(typeof(CruiseSegment)))
                    {
                        // Cruise Segment
                        ContentAggregator otherAggregator = new ContentAggregator();
                        var line = otherAggregator.GetSpanLine(segment as CruiseSegment);
                        spanSegmentsLines.Inlines.Add(line);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the passengers.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanPassengersLines">The span passengers lines.</param>
        public void LoadPassengers(BookingFile bookingFileProperty, Span spanPassengersLines)
        {
            if (bookingFileProperty == null || spanPassengersLines == null)
            {
                return;
            }

            // After the check below this always equals the current passenger's LastNameNumber, so
            // its starting value of 1 only saves one assignment.
            int firstLastNameNumber = 1;

            // Snapshots the passengers into an indexed list, because the loop jumps its index past
            // whole groups.
            IList<Person> bookingFilePassengers = bookingFileProperty.Passengers.ToList();

            // Running text of the current display line, kept only to measure its length for
            // wrapping; the text itself is never displayed from here.
            string line = string.Empty;
            for (int i = 0; i < bookingFilePassengers.Count; i++)
            {
                if (firstLastNameNumber != bookingFilePassengers[i].LastNameNumber)
                {
                    firstLastNameNumber = bookingFilePassengers[i].LastNameNumber;
                }

                // Every passenger sharing this last-name number forms one name group, searched
                // across the whole list, and the group is rendered together by
                // FormatPassengerName.
                List<Person> passengers = bookingFilePassengers.Where(p => p.LastNameNumber == firstLastNameNumber).ToList();

                string formatLine = string.Empty;

                Span formattedPassengerName = new Span();
                // FormatPassengerName appends the group's plain text to formatLine through the ref
                // parameter and returns the span of clickable passenger lines; that text is what
                // the wrapping test below measures.
                formattedPassengerName = this.FormatPassengerName(passengers, ref formatLine);

                // Wraps at 64 characters: a group stays on the line only if its text is strictly
                // shorter than the room left. With 40 characters used, a 20-character group fits
                // (20 < 24) and the line reaches 60; a following 10-character group does not (10 <
                // 4 fails), so a LineBreak is inserted first and the count restarts at 10. A first
                // group of 64 or more characters is also preceded by a break.
                if (formatLine.Length < 64 - line.Length)
                {
                    line += formatLine;
                }
                else
                {
                    spanPassengersLines.Inlines.Add(new LineBreak());
                    line = formatLine;
                }

                spanPassengersLines.Inlines.Add(formattedPassengerName);
                // Moves the index to the group's last member so the loop's increment lands on the
                // next group; with a group of 3 at index 0, i becomes 2 and then 3. This relies on
                // group members sitting next to each other in the list.
                i += passengers.Count - 1;
            }
        }

        /// <summary>
        /// Loads the phones.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanPhoneLines">The span phone lines.</param>
        public void LoadPhones(BookingFile bookingFileProperty, Span spanPhoneLines)
        {
            if (bookingFileProperty == null || spanPhoneLines == null)
            {
                return;
            }

            if (bookingFileProperty.PhoneNumbers.Count > 0)
            {
                foreach (BookingFilePhone phone in bookingFileProperty.PhoneNumbers)
                {
                    // Each phone becomes its own PnrPhoneLine, bound to a view model holding the
                    // screen view model and the phone.
                    PnrPhoneLineVM phoneLineVM = new PnrPhoneLineVM(this.currentPnr, phone);
                    PnrPhoneLine phoneLine = new PnrPhoneLine { DataContext = phoneLineVM }; 
                    spanPhoneLines.Inlines.Add(phoneLine);
                    // Breaks go between phone lines but not after the last, so the section ends
                    // without a trailing break; a phone equal to the last one by Equals also gets
                    // no break after it.
                    if (!phone.Equals(bookingFileProperty.PhoneNumbers.Last()))
                    {
                        spanPhoneLines.Inlines.Add(new LineBreak());
                    }
                }
            }
        }

        /// <summary>
        /// Loads the customer id.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanCustomerIdLine">The span customer id line.</param>
        public void LoadCustomerId(BookingFile bookingFileProperty, Span spanCustomerIdLine)
        {
            if (bookingFileProperty == null || spanCustomerIdLine == null)
            {
                return;
            }

            // Wraps the booking file's customer id in a CustomerId object and shows it as a single
            // PnrCustomerIdLine; once the guard passes, the line is appended whatever the id
            // holds.
            CustomerId customerId = new CustomerId(bookingFileProperty.CustomerId);
            PnrCustomerIdLineVM customerIdVM = new PnrCustomerIdLineVM(customerId);
            PnrCustomerIdLine customerIdLine = new PnrCustomerIdLine();
            customerIdLine.DataContext = customerIdVM;
            spanCustomerIdLine.Inlines.Add(customerIdLine);
        }

        /// <summary>
        /// Loads the form of payments.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanFormOfPayments">The span form of payments.</param>
        public void LoadFormOfPayments(BookingFile bookingFileProperty, Span spanFormOfPayments)
        {
            if (bookingFileProperty == null || spanFormOfPayments == null)
            {
                return;
            }

            // The form-of-payment link is always added first, even when the booking file has no
            // form of payment. Its style is looked up as the "ActionLinkPNR" resource through the
            // hyperlink, and FindResource throws if no such resource is reachable; clicks go to
            // FormOfPayments_Click.
            Hyperlink formLink = new Hyperlink();
            formLink.Inlines.Add(NonLocalizableResources.HYPERLINK_FORMOFPAYMENT);
            formLink.Style = (Style)formLink.FindResource("ActionLinkPNR");
            formLink.Click += this.FormOfPayments_Click;
            spanFormOfPayments.Inlines.Add(formLink);

            if (bookingFileProperty.FormOfPayment != null)
            {
                string formOfP = string.Empty;
                // Builds one text for the payment type; a type without a case leaves formOfP
                // empty, so only the link is shown.
                switch (bookingFileProperty.FormOfPayment.TypeOfPayment)
                {
                    case TypeOfPayment.Cash:
                        formOfP = NonLocalizableResources.TYPEOFPAYMENT_CASH;
                        break;
                    case TypeOfPayment.CreditCard:
                    case TypeOfPayment.Million:
                        // Card payments start with the issuer code and the trimmed card number,
                        // then optionally the expiry, the extended payment after a slash and the
                        // approval code after the TYPEOFPAYMENT_SLASHDOT symbol, in that order.
                        formOfP = bookingFileProperty.FormOfPayment.Issuer.ToCode() + bookingFileProperty.FormOfPayment.CreditCardNumber.Trim();
                        // A real expiry date wins over the expiry string; the string is used only
                        // when the date is MinValue. Both are prefixed with "/D" by
                        // FormatedExpiration.
                        if (bookingFileProperty.FormOfPayment.CreditCardExpirationDate != DateTime.MinValue)
                        {
                            formOfP += this.FormatedExpiration(bookingFileProperty.FormOfPayment.CreditCardExpirationDate);
                        }
                        else if (string.IsNullOrEmpty(bookingFileProperty.FormOfPayment.CreditCardExpirationString) == false)
                        {
                            formOfP += this.FormatedExpiration(bookingFileProperty.FormOfPayment.CreditCardExpirationString);
                        }

                        if (string.IsNullOrEmpty(bookingFileProperty.FormOfPayment.CreditCardExtendedPayment) == false)
                        {
                            formOfP += NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.FormOfPayment.CreditCardExtendedPayment;
                        }

                        if (string.IsNullOrEmpty(bookingFileProperty.FormOfPayment.CreditCardApprovalCode) == false)
                        {
                            formOfP += NonLocalizableResources.TYPEOFPAYMENT_SLASHDOT + bookingFileProperty.FormOfPayment.CreditCardApprovalCode;
                        }

                        break;
                    case TypeOfPayment.Cheque:
                        formOfP = NonLocalizableResources.TYPEOFPAYMENT_CHEQUE;
                        break;
                    case TypeOfPayment.NonRef:
                    case TypeOfPayment.Miscellaneous:
                    case TypeOfPayment.Invoice:
                        // The three types share one case, and exactly one of these tests matches
                        // to pick the label; only Invoice appends its invoice number.
                        if (bookingFileProperty.FormOfPayment.TypeOfPayment.Equals(TypeOfPayment.NonRef))
                        {
                            formOfP = NonLocalizableResources.TYPEOFPAYMENT_NONREF;
                        }

                        if (bookingFileProperty.FormOfPayment.TypeOfPayment.Equals(TypeOfPayment.Miscellaneous))
                        {
                            formOfP = NonLocalizableResources.TYPEOFPAYMENT_MISCELLANEOUS;
                        }

                        if (bookingFileProperty.FormOfPayment.TypeOfPayment.Equals(TypeOfPayment.Invoice))
                        {
                            formOfP = NonLocalizableResources.TYPEOFPAYMENT_INVOICE + bookingFileProperty.FormOfPayment.InvoiceNumber;
                        }

                        // A free-text remark is appended straight after the NonRef, Miscellaneous
                        // or Invoice text with no separator.
                        if (string.IsNullOrEmpty(bookingFileProperty.FormOfPayment.FreeTextRemark) == false)
                        {
                            formOfP += bookingFileProperty.FormOfPayment.FreeTextRemark;
                        }

                        break;
                }

                // Adding a string to Inlines wraps it in a Run; an empty text is not added, so the
                // link stands alone.
                if (string.IsNullOrEmpty(formOfP) == false)
                {
                    spanFormOfPayments.Inlines.Add(formOfP);
                }
            }
        }

        /// <summary>
        /// Loads the address data.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanAddressData">The span address data.</param>
        public void LoadAddressData(BookingFile bookingFileProperty, Span spanAddressData)
        {
            if (bookingFileProperty == null || spanAddressData == null)
            {
                return;
            }

            string address = string.Empty;
            string delAddress = string.Empty;

            // Builds the customer address as one string: a dash, the name, then each present part
            // prefixed with the asterisk symbol, then the postal code. Null parts are skipped, but
            // an empty string still adds its separator.
            if (bookingFileProperty.CustomerAddress != null)
            {
                Span customerDataSpan = new Span();
                Hyperlink customerDataLink = new Hyperlink();
                customerDataLink.Inlines.Add(NonLocalizableResources.HYPERLINK_ADDRESS);
                customerDataLink.Style = (Style)customerDataLink.FindResource("ActionLinkPNR");
                customerDataLink.Click += this.AddressData_Click;
                customerDataSpan.Inlines.Add(customerDataLink);

                address += NonLocalizableResources.SIMBOL_DASH;

                if (bookingFileProperty.CustomerAddress.Name != null)
                {
                    address += bookingFileProperty.CustomerAddress.Name;
                }

                if (bookingFileProperty.CustomerAddress.Street != null)
                {
                    address += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_ASTERISK, bookingFileProperty.CustomerAddress.Street);
                }

                if (bookingFileProperty.CustomerAddress.CityAndCountry != null)
                {
                    address += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_ASTERISK, bookingFileProperty.CustomerAddress.CityAndCountry);
                }

                if (bookingFileProperty.CustomerAddress.OptionalLine1 != null)
                {
                    address += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_ASTERISK, bookingFileProperty.CustomerAddress.OptionalLine1);
                }

                if (bookingFileProperty.CustomerAddress.OptionalLine2 != null)
                {
                    address += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_ASTERISK, bookingFileProperty.CustomerAddress.OptionalLine2);
                }

                if (bookingFileProperty.CustomerAddress.OptionalLine3 != null)
                {
                    address += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_ASTERISK, bookingFileProperty.CustomerAddress.OptionalLine3);
                }

                // The postal-code prefix depends on the host system: "P" on Elsavan and "Z" on
                // Worldspan. On any other system the postal code is left out.
                if (bookingFileProperty.CustomerAddress.PostalCode != null)
                {
                    if (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Elsavan))
                    {
                        address += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_P, bookingFileProperty.CustomerAddress.PostalCode);
                    }
                    else if (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Worldspan))
                    {
                        address += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_Z, bookingFileProperty.CustomerAddress.PostalCode);
                    }
                }

                customerDataSpan.Inlines.Add(address);

                // A break is put at the end of the customer span only when a delivery address
                // follows, so the two blocks sit on separate lines and the section has no trailing
                // break.
                if (bookingFileProperty.DeliveryAddress != null)
                {
                    customerDataSpan.Inlines.Add(new LineBreak());
                }

                spanAddressData.Inlines.Add(customerDataSpan);
            }

            // The delivery address uses the same layout as the customer address, including the
            // Gds-dependent postal-code prefix, and its link shares the AddressData_Click handler.
            if (bookingFileProperty.DeliveryAddress != null)
            {
                Span deliveryDataSpan = new Span();
                Hyperlink deliveryDataLink = new Hyperlink();
                deliveryDataLink.Inlines.Add(NonLocalizableResources.HYPERLINK_DELIVERYADDRESS);
                deliveryDataLink.Style = (Style)deliveryDataLink.FindResource("ActionLinkPNR");
                deliveryDataLink.Click += this.AddressData_Click;
                deliveryDataSpan.Inlines.Add(deliveryDataLink);

                delAddress += NonLocalizableResources.SIMBOL_DASH;
                if (bookingFileProperty.DeliveryAddress.Name != null)
                {
                    delAddress += bookingFileProperty.DeliveryAddress.Name;
                }

                if (bookingFileProperty.DeliveryAddress.Street != null)
                {
                    delAddress += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_ASTERISK, bookingFileProperty.DeliveryAddress.Street);
                }

                if (bookingFileProperty.DeliveryAddress.CityAndCountry != null)
                {
                    delAddress += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_ASTERISK, bookingFileProperty.DeliveryAddress.CityAndCountry);
                }

                if (bookingFileProperty.DeliveryAddress.OptionalLine1 != null)
                {
                    delAddress += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_ASTERISK, bookingFileProperty.DeliveryAddress.OptionalLine1);
                }

                if (bookingFileProperty.DeliveryAddress.OptionalLine2 != null)
                {
                    delAddress += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_ASTERISK, bookingFileProperty.DeliveryAddress.OptionalLine2);
                }

                if (bookingFileProperty.DeliveryAddress.OptionalLine3 != null)
                {
                    delAddress += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_ASTERISK, bookingFileProperty.DeliveryAddress.OptionalLine3);
                }

                if (bookingFileProperty.DeliveryAddress.PostalCode != null)
                {
                    if (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Elsavan))
                    {
                        delAddress += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_P, bookingFileProperty.DeliveryAddress.PostalCode);
                    }
                    else if (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Worldspan))
                    {
                        delAddress += string.Format(CultureInfo.InvariantCulture, "{0}{1}", NonLocalizableResources.SIMBOL_Z, bookingFileProperty.DeliveryAddress.PostalCode);
                    }
                }

                deliveryDataSpan.Inlines.Add(delAddress);

                spanAddressData.Inlines.Add(deliveryDataSpan);
            }
        }

        /// <summary>
        /// Loads the client files.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanClientFileReference">The span client file reference.</param>
        public void LoadClientFiles(BookingFile bookingFileProperty, Span spanClientFileReference)
        {
            if (spanClientFileReference == null || bookingFileProperty == null)
            {
                return;
            }

            if (bookingFileProperty.ClientFileAssociations.Count > 0)
            {
                foreach (ClientFileAssociation clientRef in bookingFileProperty.ClientFileAssociations)
                {
                    // Client-file view models also receive the whole booking file, not only their
                    // own association.
                    PnrClientFileLineVM clientLineVM = new PnrClientFileLineVM(clientRef, bookingFileProperty);
                    PnrClientFileLine clientLine = new PnrClientFileLine { DataContext = clientLineVM };
                    spanClientFileReference.Inlines.Add(clientLine);
                }

                // Each client-file line is expected to end with its own LineBreak; this removes
                // that break from the last line so the section ends flush. Only the last line is
                // touched, and only when its final inline is a LineBreak.
                if (spanClientFileReference.Inlines.Count > 0)
                {
                    if (spanClientFileReference.Inlines.Last().GetType().Equals(typeof(PnrClientFileLine)))
                    {
                        if ((spanClientFileReference.Inlines.Last() as PnrClientFileLine).Inlines.Last().GetType().Equals(typeof(LineBreak)))
                        {
                            (spanClientFileReference.Inlines.Last() as PnrClientFileLine).Inlines.Remove((spanClientFileReference.Inlines.Last() as PnrClientFileLine).Inlines.Last());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the ticketing.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanLoadTicketing">The span load ticketing.</param>
        public void LoadTicketing(BookingFile bookingFileProperty, Span spanLoadTicketing)
        {
            if (spanLoadTicketing == null || bookingFileProperty == null)
            {
                return;
            }

            // The ticketing link is always shown and routes clicks to Ticketing_Click.
            Hyperlink ticket = new Hyperlink();
            ticket.Inlines.Add(NonLocalizableResources.HYPERLINK_TICKETING);
            ticket.Style = (Style)ticket.FindResource("ActionLinkPNR");
            ticket.Click += this.Ticketing_Click;
            spanLoadTicketing.Inlines.Add(ticket);

            string ticketIssue = string.Empty;
            // The text after the link depends on IssuanceType; any other issuance type leaves it
            // empty, and an empty Run is still appended at the end. Each branch starts with its
            // own label resource and adds optional parts only when they are present.
            if (bookingFileProperty.TicketIssue.IssuanceType.Equals(TicketIssuance.Electronic))
            {
                ticketIssue += NonLocalizableResources.BUTTON_CONTEN_TICKETING;
                if (string.IsNullOrEmpty(bookingFileProperty.TicketIssue.Text) == false)
                {
                    ticketIssue += bookingFileProperty.TicketIssue.Text;
                }
            }
            else if (bookingFileProperty.TicketIssue.IssuanceType.Equals(TicketIssuance.AuthorityToIssue))
            {
                // Authority-to-issue text: the label, then "/" and the branch PCC, "/" and the
                // weekday text plus formatted date, then "*" and the free text, each part only if
                // set.
                ticketIssue += NonLocalizableResources.BUTTON_CONTEN_TICKETING_TAU;
                if (bookingFileProperty.TicketIssue.BranchPcc != null)
                {
                    ticketIssue += NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.BranchPcc;
                }

                if (bookingFileProperty.TicketIssue.ActionDateTime != DateTime.MinValue)
                {
                    ticketIssue += NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.ActionDateTime.ToDDDFormatString() + Common.FormatedDate(bookingFileProperty.TicketIssue.ActionDateTime);
                }

                if (string.IsNullOrEmpty(bookingFileProperty.TicketIssue.Text) == false)
                {
                    ticketIssue += NonLocalizableResources.SIMBOL_ASTERISK + bookingFileProperty.TicketIssue.Text;
                }
            }
            else if (bookingFileProperty.TicketIssue.IssuanceType.Equals(TicketIssuance.TimeLimit))
            {
                // Time-limit text: the label, then "/" and the branch PCC, "/" and the weekday
                // text plus date with an optional "/" and time, then "/" and the internal account
                // number.
                ticketIssue += NonLocalizableResources.BUTTON_CONTEN_TICKETING_TAW;
                if (bookingFileProperty.TicketIssue.BranchPcc != null)
                {
                    ticketIssue += NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.BranchPcc;
                }

                if (bookingFileProperty.TicketIssue.ActionDateTime != DateTime.MinValue)
                {
                    ticketIssue += NonLocalizableResources.SIMBOL_SLASH + 
                                                             bookingFileProperty.TicketIssue.ActionDateTime.ToDDDFormatString() + Common.FormatedDate(bookingFileProperty.TicketIssue.ActionDateTime);
                    // A time string of "0000" is treated as no time set, so only the date is
                    // shown; any other value is appended after a slash.
                    if (bookingFileProperty.TicketIssue.ActionDateTime.TOHHMMFormatString() != "0000")
                    {
                        ticketIssue += NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.ActionDateTime.TOHHMMFormatString();
                    }
                }

                if (bookingFileProperty.TicketIssue.InternalAccountNumber != null)
                {
                    ticketIssue += NonLocalizableResources.SIMBOL_SLASH + bookingFileProperty.TicketIssue.InternalAccountNumber;
                }
            }
            else if (bookingFileProperty.TicketIssue.IssuanceType.Equals(TicketIssuance.TicketAtLocation) || bookingFileProperty.TicketIssue.IssuanceType.Equals(TicketIssuance.ManualNotTicketing))
            {
                // The ticket-at-location and manual branch puts the airport and carrier codes
                // right after the label, then the time without a slash, then "/" and the date,
                // then "*" and the text.
                ticketIssue += NonLocalizableResources.BUTTON_CONTEN_TICKETING_TL + bookingFileProperty.TicketIssue.TicketAtAirport.Code + bookingFileProperty.TicketIssue.TicketByCarrier.Code;
                if (bookingFileProperty.TicketIssue.ActionDateTime != DateTime.MinValue)
                {
                    if (bookingFileProperty.TicketIssue.ActionDateTime.TOHHMMFormatString() != "0000")
                    {
                        ticketIssue += bookingFileProperty.TicketIssue.ActionDateTime.TOHHMMFormatString();
                    }

                    ticketIssue += NonLocalizableResources.SIMBOL_SLASH + Common.FormatedDate(bookingFileProperty.TicketIssue.ActionDateTime);
                }

                if (string.IsNullOrEmpty(bookingFileProperty.TicketIssue.Text) == false)
                {
                    ticketIssue += NonLocalizableResources.SIMBOL_ASTERISK + bookingFileProperty.TicketIssue.Text;
                }
            }

            spanLoadTicketing.Inlines.Add(ticketIssue);
        }

        /// <summary>
        /// Loads the note pad remark.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spannotePadRemarks">The spannote pad remarks.</param>
        public void LoadnotePadRemark(BookingFile bookingFileProperty, Span spannotePadRemarks)
        {
            if (spannotePadRemarks == null || bookingFileProperty == null)
            {
                return;
            }

            // Clears the span first, so reloading replaces the notepad lines instead of appending
            // to them.
            spannotePadRemarks.Inlines.Clear();
            foreach (BookingFileRemark notePadRemark in bookingFileProperty.Remarks)
            {
                PnrNotepadLineVM notepadLineVM = new PnrNotepadLineVM(this.currentPnr, notePadRemark);
                PnrNotepadLine notepadLine = new PnrNotepadLine { DataContext = notepadLineVM };
                spannotePadRemarks.Inlines.Add(notepadLine);
                // A break goes between remarks only; a remark equal by Equals to the last one gets
                // none.
                if (!notePadRemark.Equals(bookingFileProperty.Remarks.Last()))
                {
                    spannotePadRemarks.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Loads the filed fares.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanFiledFares">The span filed fares.</param>
        public void LoadFiledFares(BookingFile bookingFileProperty, Span spanFiledFares)
        {
            if (spanFiledFares == null || bookingFileProperty == null)
            {
                return;
            }

            // Clears existing content so a reload replaces the fare display.
            if (spanFiledFares.Inlines.Any())
            {
                spanFiledFares.Inlines.Clear();
            }

            if (bookingFileProperty.FiledFares.Count > 0)
            {
                // The fare display is produced by the "GetFiledFareDisplay" plugin command, given
                // the filed fares and ShowDetailedFare set to true. A null result leaves the span
                // empty; a non-null result must carry a "Span" entry, since the dictionary indexer
                // throws KeyNotFoundException otherwise.
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                Dictionary<string, object> results = new Dictionary<string, object>();

                parameters.Add("FiledFares", bookingFileProperty.FiledFares);
                parameters.Add("ShowDetailedFare", true);

                results = CoreHelper.Instance.InvokePluginCommand("GetFiledFareDisplay", parameters);

                if (results != null)
                {
                    spanFiledFares.Inlines.Add((Span)results["Span"]);
                }
            }
        }

        /// <summary>
        /// Loads the vendor remarks.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanVendorRemark">The span vendor remark.</param>
        public void LoadVendorRemarks(BookingFile bookingFileProperty, Span spanVendorRemark)
        {
            if (spanVendorRemark == null || bookingFileProperty == null)
            {
                return;
            }

            // The two header lines are added even when there are no vendor remarks, after a break
            // that separates the section from earlier content.
            spanVendorRemark.Inlines.Add(new LineBreak());
            spanVendorRemark.Inlines.Add(NonLocalizableResources.FIRSTLINE_VENDORREMARKS);
            spanVendorRemark.Inlines.Add(new LineBreak());
            spanVendorRemark.Inlines.Add(NonLocalizableResources.SECONDLINE_VENDORREMARKS);

            foreach (BookingFileVendorRemark remarkLine in bookingFileProperty.VendorRemarks)
            {
                PnrVendorRemarkLine vendorLine = new PnrVendorRemarkLine();
                PnrVendorRemarkLineVM vendorLineVM = new PnrVendorRemarkLineVM(remarkLine, vendorLine);
                vendorLine.DataContext = vendorLineVM;
                // The remark numbered 1 loses its srNumber and srDot inlines, so only later
                // remarks show a number prefix.
                if (remarkLine.Number == 1)
                {
                    vendorLine.Inlines.Remove(vendorLine.srNumber);
                    vendorLine.Inlines.Remove(vendorLine.srDot);
                }

                spanVendorRemark.Inlines.Add(vendorLine);
                if (!bookingFileProperty.VendorRemarks.Last().Equals(remarkLine))
                {
                    spanVendorRemark.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Loads the vendor locators.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanVendorLocator">The span vendor locator.</param>
        public void LoadVendorLocators(BookingFile bookingFileProperty, Span spanVendorLocator)
        {
            if (spanVendorLocator == null || bookingFileProperty == null)
            {
                return;
            }

            spanVendorLocator.Inlines.Add(new LineBreak());
            spanVendorLocator.Inlines.Add(NonLocalizableResources.FIRSTLINE_VENDORLOCATOR);
            spanVendorLocator.Inlines.Add(new LineBreak());
            spanVendorLocator.Inlines.Add(NonLocalizableResources.SECONDLINE_VENDORLOCATOR);

            // A 1-based running index handed to each locator's view model; the first locator gets
            // 1.
            int vendorLocatorIndex = 0;
            foreach (BookingFileVendorLocator vendorLocator in bookingFileProperty.VendorLocators)
            {
                vendorLocatorIndex++;
                PnrVendorLocatorLineVM vendorLocatorVM = new PnrVendorLocatorLineVM(vendorLocator, vendorLocatorIndex);
                PnrVendorLocatorLine vendorLocatorLine = new PnrVendorLocatorLine { DataContext = vendorLocatorVM };
                // VendorLocatorVIndexVisibility is called after the view model is bound to its
                // control and before the control is added to the span.
                vendorLocatorVM.VendorLocatorVIndexVisibility();
                spanVendorLocator.Inlines.Add(vendorLocatorLine);
                if (!vendorLocator.Equals(bookingFileProperty.VendorLocators.Last()))
                {
                    spanVendorLocator.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Loads the seat data.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanSeatLine">The span seat line.</param>
        public void LoadSeatData(BookingFile bookingFileProperty, Span spanSeatLine)
        {
            if (spanSeatLine == null || bookingFileProperty == null)
            {
                return;
            }

            // When any air segment has carrier code "9F", the whole seat section comes from the
            // terminal response to the translated "*SD" format instead of from SeatAllocations.
            var otherSegmentsInPnr = bookingFileProperty.AirSegments.Where(p => p.Carrier.Code == "9F");
            if (otherSegmentsInPnr.ToList().Count() > 0)
            {
                var spn = this.GetSpn(FormatsHelper.TranslateFormat("*SD", Gds.Elsavan, UIHelper.Instance.CurrentTEControl));
                // GetSpn returns null on a failed command; the span is then cleared rather than
                // left with partial content.
                if (spn != null)
                {
                    spanSeatLine.Inlines.Add(spn);
                }
                else
                {
                    spanSeatLine.Inlines.Clear();
                }
            }
            else
            {
                // Lists seats grouped by segment: a header line, then for each segment one
                // PnrSeatLine from the group's first allocation (flag false) followed by one line
                // per allocation of that segment (flag true).
                if (bookingFileProperty.SeatAllocations.Count > 0)
                {
                    spanSeatLine.Inlines.Add(new Run(NonLocalizableResources.FIRSTLINE_SEATLINE));
                    spanSeatLine.Inlines.Add(new LineBreak());

                    AirSegment firstSegment = bookingFileProperty.SeatAllocations.First().Segment;
                    // OrderBy is stable, so allocations with the same segment number keep their
                    // original relative order.
                    var orderedSegment = bookingFileProperty.SeatAllocations.OrderBy(p => p.Segment.SegmentNumber).ToList();
                    for (int i = 0; i < orderedSegment.Count; i++)
                    {
                        if (firstSegment != orderedSegment[i].Segment)
                        {
                            firstSegment = orderedSegment[i].Segment;
                        }

                        // Group members are taken from the unordered SeatAllocations and compared
                        // to the current segment with ==.
                        var passengers = bookingFileProperty.SeatAllocations.Where(p => p.Segment == firstSegment);
                        PnrSeatLineVM seatLineVM = new PnrSeatLineVM(orderedSegment[i], false);
                        var seatLine = new PnrSeatLine { DataContext = seatLineVM };
                        spanSeatLine.Inlines.Add(seatLine);
                        foreach (var passenger in passengers.ToList())
                        {
                            PnrSeatLineVM infoLineVM = new PnrSeatLineVM(passenger, true);
                            var infoLine = new PnrSeatLine { DataContext = infoLineVM };
                            spanSeatLine.Inlines.Add(infoLine);
                        }

                        // Jumps past the rest of the group. Allocations on segments 2, 1, 1 order
                        // to 1, 1, 2: at i=0 segment 1 gets a header and two lines and i becomes
                        // 1, then 2 after the increment, where segment 2 gets a header and one
                        // line.
                        i += passengers.Count() - 1;
                    }

                    // Strips the trailing LineBreak nested in the final Span of the last seat
                    // line, so the section ends without an empty line.
                    if (spanSeatLine.Inlines.Count > 0)
                    {
                        if (spanSeatLine.Inlines.Last().GetType().Equals(typeof(PnrSeatLine)))
                        {
                            PnrSeatLine lastSeatLine = spanSeatLine.Inlines.Last() as PnrSeatLine;
                            if (lastSeatLine.Inlines.Last().GetType().Equals(typeof(Span)))
                            {
                                Span lastSeatSpan = lastSeatLine.Inlines.Last() as Span;
                                if (lastSeatSpan.Inlines.Last().GetType().Equals(typeof(LineBreak)))
                                {
                                    lastSeatSpan.Inlines.Remove(lastSeatSpan.Inlines.Last());
                                }
                            }
                        }
                    }
                }
                else
                {
                    int segmentCount = bookingFileProperty.AirSegments.Where(p => p.Carrier.Code == "9F").ToList().Count();
                    if (segmentCount > 0)
                    {
                        spanSeatLine.Inlines.Add(NonLocalizableResources.SECONDLINE_SEATDATA);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the email address.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanEmailAddress">The span email address.</param>
        public void LoadEmailAddress(BookingFile bookingFileProperty, Span spanEmailAddress)
        {
            if (spanEmailAddress == null || bookingFileProperty == null)
            {
                return;
            }

            // The email header is always added, even when there are no addresses.
            spanEmailAddress.Inlines.Add(new LineBreak());
            spanEmailAddress.Inlines.Add(NonLocalizableResources.FIRSTLINE_EMAILADDRESS);
            spanEmailAddress.Inlines.Add(new LineBreak());
            if (bookingFileProperty.EmailAddresses.Count > 0)
            {
                // True when any address is flagged as a from address; the same value goes to every
                // line's view model.
                int emailFrom = bookingFileProperty.EmailAddresses.Where(p => p.IsFromAddress == true).Count();
                bool EmailIsFrom = emailFrom > 0;
                foreach (BookingFileEmailAddress emailAddress in bookingFileProperty.EmailAddresses)
                {
                    PnrEmailAddressLineVM mailLineVM = new PnrEmailAddressLineVM(this.currentPnr, emailAddress, false, EmailIsFrom);
                    PnrEmailAddressLine mailAddressLine = new PnrEmailAddressLine { DataContext = mailLineVM };
                    spanEmailAddress.Inlines.Add(mailAddressLine);
                    // A from address loses its numberLink and srDot inlines, so it is shown
                    // without a sequence number.
                    if (emailAddress.IsFromAddress == true)
                    {
                        mailAddressLine.Inlines.Remove(mailAddressLine.numberLink);
                        mailAddressLine.Inlines.Remove(mailAddressLine.srDot);
                    }

                    // An address with a comment gets a second line control for the same address
                    // with the remark flag set, placed right after its main line.
                    if (string.IsNullOrEmpty(emailAddress.Comment) == false)
                    {
                        PnrEmailAddressLineVM remarkMailLineVM = new PnrEmailAddressLineVM(this.currentPnr, emailAddress, true, EmailIsFrom);
                        PnrEmailAddressLine remarkMailAddressVM = new PnrEmailAddressLine { DataContext = remarkMailLineVM };
                        spanEmailAddress.Inlines.Add(remarkMailAddressVM);
                    }
                }

                // Removes the trailing LineBreak of the last email line, which may be a remark
                // line, so the section ends flush.
                if (spanEmailAddress.Inlines.Count > 0)
                {
                    if (spanEmailAddress.Inlines.Last().GetType().Equals(typeof(PnrEmailAddressLine)))
                    {
                        if ((spanEmailAddress.Inlines.Last() as PnrEmailAddressLine).Inlines.Last().GetType().Equals(typeof(LineBreak)))
                        {
                            (spanEmailAddress.Inlines.Last() as PnrEmailAddressLine).Inlines.Remove((spanEmailAddress.Inlines.Last() as PnrEmailAddressLine).Inlines.Last());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the membership.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanMemberLine">The span member line.</param>
        public void LoadMembership(BookingFile bookingFileProperty, Span spanMemberLine)
        {
            if (spanMemberLine == null || bookingFileProperty == null)
            {
                return;
            }

            // The membership header is always added, even when no passenger has a card.
            spanMemberLine.Inlines.Add(new LineBreak());
            spanMemberLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_MEMBERSHIP);
            spanMemberLine.Inlines.Add(new LineBreak());
            var passengerFrequetFly = bookingFileProperty.Passengers.Where(p => p.FrequentFlyerCards.Count > 0).ToList();
            // A running 1-based number across all passengers' cards, not reset for each passenger.
            int countFreFlySequence = 0;
            foreach (var person in passengerFrequetFly)
            {
                foreach (var fr in person.FrequentFlyerCards)
                {
                    countFreFlySequence++;
                    // The first card of each passenger is built with flag false and the rest with
                    // true. Passenger A with two cards and passenger B with one yield sequences 1
                    // (false), 2 (true) and 3 (false); a later card equal to the first by Equals
                    // also gets false.
                    if (fr.Equals(person.FrequentFlyerCards.First()))
                    {
                        PnrMembershipLineVM freflyLineVm = new PnrMembershipLineVM(this.currentPnr, person, fr, false, countFreFlySequence);
                        PnrMembershipLine freFlyLine = new PnrMembershipLine { DataContext = freflyLineVm };
                        spanMemberLine.Inlines.Add(freFlyLine);
                    }
                    else
                    {
                        PnrMembershipLineVM freflyLineVm = new PnrMembershipLineVM(this.currentPnr, person, fr, true, countFreFlySequence);
                        PnrMembershipLine freFlyLine = new PnrMembershipLine { DataContext = freflyLineVm };
                        spanMemberLine.Inlines.Add(freFlyLine);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the service special requirements.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanLine">The span service special requirements.</param>
        public void LoadServiceSpecialRequirements(BookingFile bookingFileProperty, Span spanLine)
        {
            if (spanLine == null || bookingFileProperty == null)
            {
                return;
            }

            // The section has up to three parts in fixed order: programmatic SSRs grouped by
            // segment, other-supplementary-information remarks, and manual SSRs. Each part appears
            // only when its collection is non-empty.
            if (bookingFileProperty.ProgrammaticSsrs.Count > 0)
            {
                spanLine.Inlines.Add(new LineBreak());
                spanLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_SSRLINE);
                spanLine.Inlines.Add(new LineBreak());
                spanLine.Inlines.Add(NonLocalizableResources.SECONDLINE_SSRLINE);
                spanLine.Inlines.Add(new LineBreak());

                // Starts from collection order so the grouping below still has a list if ordering
                // by segment number throws, for instance when an entry has no Segment; that
                // exception is only logged.
                var ssrslist = bookingFileProperty.ProgrammaticSsrs.ToList();
                try
                {
                    ssrslist = bookingFileProperty.ProgrammaticSsrs.OrderBy(p => p.Segment.SegmentNumber).ToList();
                }
                catch (Exception ex)
                {
                    Tracing.LogError(ex, ex.ToString());
                }

                // Same grouping as the seat section: for each segment a line from the group's
                // first SSR (flag false), then one info line per SSR on that segment (flag true),
                // with the index jumped past the group.
                AirSegment firstSegment = ssrslist.First().Segment;
                for (int i = 0; i < ssrslist.Count; i++)
                {
                    if (firstSegment != ssrslist[i].Segment)
                    {
                        firstSegment = ssrslist[i].Segment;
                    }

                    var passengers = ssrslist.Where(p => p.Segment == firstSegment); // Total number of ProgramSSR's per segment
                    PnrSsrLineVM ssrLineVM = new PnrSsrLineVM(this.currentPnr, ssrslist[i], false);
                    PnrSsrLine ssrLine = new PnrSsrLine { DataContext = ssrLineVM };
                    spanLine.Inlines.Add(ssrLine);
                    foreach (var passenger in passengers)
                    {
                        PnrSsrLineVM infoLineVM = new PnrSsrLineVM(this.currentPnr, passenger, true);
                        PnrSsrLine infoLine = new PnrSsrLine { DataContext = infoLineVM };
                        spanLine.Inlines.Add(infoLine);
                    }

                    i += passengers.Count() - 1;
                }
            }

            if (bookingFileProperty.OtherSupplementaryInformationRemarks.Count > 0)
            {
                spanLine.Inlines.Add(new LineBreak());
                spanLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_SSRLINE_SUPLEMENTARY);
                spanLine.Inlines.Add(new LineBreak());
                spanLine.Inlines.Add(NonLocalizableResources.SECONDLINE_SSRLINE_SUPLEMENTARY);
                spanLine.Inlines.Add(new LineBreak());

                // Every OSI remark is followed by its own break; the last one is trimmed at the
                // end of the method.
                foreach (BookingFileOtherSupplementaryInformation osiLineRemark in bookingFileProperty.OtherSupplementaryInformationRemarks)
                {
                    PnrOsiLineVM osiLineVM = new PnrOsiLineVM(this.currentPnr, osiLineRemark);
                    PnrOsiLine osiLine = new PnrOsiLine { DataContext = osiLineVM };
                    spanLine.Inlines.Add(osiLine);
                    spanLine.Inlines.Add(new LineBreak());
                }
            }

            // Manual SSRs are numbered from 1, or continue after the OSI remarks when there are
            // any, so 3 OSI remarks make the first manual line number 4. The programmatic SSR
            // count never shifts the numbering.
            if (bookingFileProperty.ManualSsrs.Count > 0)
            {
                int lineNumber = 1;
                spanLine.Inlines.Add(new LineBreak());
                // With no programmatic SSRs, the manual header is printed only when there are no
                // OSI remarks either. With programmatic SSRs but no OSI remarks, the OSI header is
                // printed first, and the manual header follows in both of those cases.
                if (bookingFileProperty.ProgrammaticSsrs.Count == 0)
                {
                    if (bookingFileProperty.OtherSupplementaryInformationRemarks.Count == 0)
                    {
                        spanLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_SSRLINE_MANUAL);
                        spanLine.Inlines.Add(new LineBreak());
                    }
                    else
                    {
                        lineNumber += bookingFileProperty.OtherSupplementaryInformationRemarks.Count;
                    }
                }
                else
                {
                    if (bookingFileProperty.OtherSupplementaryInformationRemarks.Count == 0)
                    {
                        spanLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_SSRLINE_OSI);
                        spanLine.Inlines.Add(new LineBreak());
                    }
                    else
                    {
                        lineNumber += bookingFileProperty.OtherSupplementaryInformationRemarks.Count;
                    }

                    spanLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_SSRLINE_MANUAL);
                    spanLine.Inlines.Add(new LineBreak());
                }

                foreach (var ssrManual in bookingFileProperty.ManualSsrs)
                {
                    PnrManualDataLineVM manualDLineVM = new PnrManualDataLineVM(this.currentPnr, ssrManual, lineNumber);
                    PnrManualDataLine manualLine = new PnrManualDataLine { DataContext = manualDLineVM };
                    spanLine.Inlines.Add(manualLine);
                    lineNumber++;
                }
            }

            // Trims one trailing break from the section, whichever kind of line ends it, since the
            // SSR, manual and OSI line controls may each end with their own LineBreak. After OSI
            // remarks the last inline is the bare LineBreak added after each remark, which the
            // final branch removes. If all three collections are empty, this still trims a
            // trailing LineBreak left by earlier content in the span.
            if (spanLine.Inlines.Count > 0)
            {
                if (spanLine.Inlines.Last().GetType().Equals(typeof(PnrSsrLine)))
                {
                    if ((spanLine.Inlines.Last() as PnrSsrLine).Inlines.Last().GetType().Equals(typeof(LineBreak)))
                    {
                        (spanLine.Inlines.Last() as PnrSsrLine).Inlines.Remove((spanLine.Inlines.Last() as PnrSsrLine).Inlines.Last());
                    }
                }
                else if (spanLine.Inlines.Last().GetType().Equals(typeof(PnrManualDataLine)))
                {
                    if ((spanLine.Inlines.Last() as PnrManualDataLine).Inlines.Last().GetType().Equals(typeof(LineBreak)))
                    {
                        (spanLine.Inlines.Last() as PnrManualDataLine).Inlines.Remove((spanLine.Inlines.Last() as PnrManualDataLine).Inlines.Last());
                    }
                }
                else if (spanLine.Inlines.Last().GetType().Equals(typeof(PnrOsiLine)))
                {
                    if ((spanLine.Inlines.Last() as PnrOsiLine).Inlines.Last().GetType().Equals(typeof(LineBreak)))
                    {
                        (spanLine.Inlines.Last() as PnrOsiLine).Inlines.Remove((spanLine.Inlines.Last() as PnrOsiLine).Inlines.Last());
                    }
                }
                else if (spanLine.Inlines.Last().GetType().Equals(typeof(LineBreak)))
                {
                    spanLine.Inlines.Remove(spanLine.Inlines.Last());
                }
            }
        }

        /// <summary>
        /// Loads the reminders.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanReviewBookingItem">The span review booking item.</param>
        public void LoadReminders(BookingFile bookingFileProperty, Span spanReviewBookingItem)
        {
            if (spanReviewBookingItem == null || bookingFileProperty == null)
            {
                return;
            }

            if (bookingFileProperty.Reminders.Count > 0)
            {
                foreach (BookingFileReminder reminder in bookingFileProperty.Reminders)
                {
                    // Each reminder becomes a PnrReviewLine, with a break between lines and none
                    // after the last.
                    PnrReviewLineVM mailLineVM = new PnrReviewLineVM(this.currentPnr, reminder);
                    PnrReviewLine mailAddressLine = new PnrReviewLine { DataContext = mailLineVM };
                    spanReviewBookingItem.Inlines.Add(mailAddressLine);
                    if (!reminder.Equals(bookingFileProperty.Reminders.Last()))
                    {
                        spanReviewBookingItem.Inlines.Add(new LineBreak());
                    }
                }
            }
        }

        /// <summary>
        /// Loads the divided bf.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanDividedLine">The span divided line.</param>
        public void LoadDividedBF(BookingFile bookingFileProperty, Span spanDividedLine)
        {
            if (spanDividedLine == null || bookingFileProperty == null)
            {
                return;
            }

            // The divided-booking-file headers are always added, with a break after the second
            // header even when there are no links.
            spanDividedLine.Inlines.Add(new LineBreak());
            spanDividedLine.Inlines.Add(NonLocalizableResources.FIRSTLINE_DIVIDEDBF);
            spanDividedLine.Inlines.Add(new LineBreak());
            spanDividedLine.Inlines.Add(NonLocalizableResources.SECONDLINE_DIVIDEDBF);
            spanDividedLine.Inlines.Add(new LineBreak());

            if (bookingFileProperty.BookingFileLinks.Count > 0)
            {
                foreach (var dividedLine in bookingFileProperty.BookingFileLinks)
                {
                    PnrDividedLineVM dividedLineVM = new PnrDividedLineVM(dividedLine);
                    PnrDividedLine dividedLineControl = new PnrDividedLine { DataContext = dividedLineVM };
                    spanDividedLine.Inlines.Add(dividedLineControl);
                    if (!bookingFileProperty.BookingFileLinks.Last().Equals(dividedLine))
                    {
                        spanDividedLine.Inlines.Add(new LineBreak());
                    }
                }
            }
        }

        /// <summary>
        /// Loads the additional itinerary.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanAdditionalItineraryLine">The span additional itinerary line.</param>
        public void LoadAdditionalItinerary(BookingFile bookingFileProperty, Span spanAdditionalItineraryLine)
        {
            if (spanAdditionalItineraryLine == null || bookingFileProperty == null)
            {
                return;
            }

            // The itinerary text comes from the terminal for the translated "*I" format; the
            // booking file is used only by the null guard. A failed command clears the span.
            var spn = this.GetSpn(FormatsHelper.TranslateFormat("*I", Gds.Elsavan, UIHelper.Instance.CurrentTEControl));
            if (spn != null)
            {
                spanAdditionalItineraryLine.Inlines.Add(spn);
            }
            else
            {
                spanAdditionalItineraryLine.Inlines.Clear();
            }
        }

        /// <summary>
        /// Loads the tin remarks.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanTinRemarksLine">The span tin remarks line.</param>
        public void LoadTinRemarks(BookingFile bookingFileProperty, Span spanTinRemarksLine)
        {
            if (spanTinRemarksLine == null || bookingFileProperty == null)
            {
                return;
            }

            // The leading break is added before the command, so if GetSpn fails, Clear removes it
            // along with any earlier content.
            spanTinRemarksLine.Inlines.Add(new LineBreak());
            var spn = this.GetSpn(FormatsHelper.TranslateFormat("*HTI", Gds.Elsavan, UIHelper.Instance.CurrentTEControl));
            if (spn != null)
            {
                spanTinRemarksLine.Inlines.Add(spn);
            }
            else
            {
                spanTinRemarksLine.Inlines.Clear();
            }
        }

        /// <summary>
        /// Loads the customer remarks.
        /// </summary>
        /// <param name="spanCustomerIdLine">The span customer id line.</param>
        public void LoadCIRemarks(Span spanCustomerIdLine)
        {
            // Needs no booking file; only the span is checked.
            if (spanCustomerIdLine == null)
            {
                return;
            }

            var spn = this.GetSpn(FormatsHelper.TranslateFormat("*CI", Gds.Elsavan, UIHelper.Instance.CurrentTEControl));
            if (spn != null)
            {
                spanCustomerIdLine.Inlines.Add(spn);
            }
            else
            {
                spanCustomerIdLine.Inlines.Clear();
            }
        }

        /// <summary>
        /// Loads the received field.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanReceivedFieldLine">The span received field line.</param>
        public void LoadReceivedField(BookingFile bookingFileProperty, Span spanReceivedFieldLine)
        {
            if (spanReceivedFieldLine == null || bookingFileProperty == null)
            {
                return;
            }

            // An empty translation of "*RV" means no command is sent and the span is left
            // unchanged.
            string receivedFieldData = FormatsHelper.TranslateFormat("*RV", Gds.Elsavan, UIHelper.Instance.CurrentTEControl);
            if (string.IsNullOrEmpty(receivedFieldData))
            {
                return;
            }

            var spn = this.GetSpn(receivedFieldData);
            if (spn != null)
            {
                spanReceivedFieldLine.Inlines.Add(spn);
            }
            else
            {
                spanReceivedFieldLine.Inlines.Clear();
            }
        }

        /// <summary>
        /// Loads the miscellaneous charges.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanMiscellaneousLine">The span miscellaneous line.</param>
        public void LoadMiscellaneousCharges(BookingFile bookingFileProperty, Span spanMiscellaneousLine)
        {
            if (spanMiscellaneousLine == null || bookingFileProperty == null)
            {
                return;
            }

            // A break is always added before the terminal output.
            spanMiscellaneousLine.Inlines.Add(new LineBreak());

            // Uses the connection's factory directly and, when it is an ElsavanWebServicesFactory,
            // sets SendAllRequestsInASession before sending, as GetSpn does. There is no catch
            // here, so anything SendTerminalCommand throws reaches the caller.
            SessionedCommunicationFactory factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
            if (factory is ElsavanWebServicesFactory)
            {
                ((ElsavanWebServicesFactory)factory).SendAllRequestsInASession = true;
            }

            string command = FormatsHelper.TranslateFormat("*MCO", Gds.Elsavan, UIHelper.Instance.CurrentTEControl);
            ReadOnlyCollection<string> miscellaneous = factory.SendTerminalCommand(command);
            int i = 0;
            string firstLine = string.Empty;
            string secondLine = string.Empty;
            // Walks the response lines with a manual index, because a ")>" line replaces the whole
            // response and restarts at 0; lines after it in the old response are not shown.
            while (miscellaneous.Count > i)
            {
                // A line made of ">*MCO", digits and a middle dot, matched case-insensitively, is
                // split just after the first dot: ">*MCO12·ABC" gives ">*MCO12·" and "ABC", which
                // are shown by a PnrMiscellaneous line.
                if (Regex.IsMatch(miscellaneous[i], "^(>\\*MCO[0-9]{1,}·(.*))$", RegexOptions.IgnoreCase))
                {
                    firstLine = miscellaneous[i].Substring(0, (miscellaneous[i].IndexOf('·') + 1));
                    secondLine = miscellaneous[i].Substring(miscellaneous[i].IndexOf('·') + 1);
                    PnrMiscellaneousVM miscVM = new PnrMiscellaneousVM(firstLine, secondLine);
                    PnrMiscellaneous miscLine = new PnrMiscellaneous { DataContext = miscVM };
                    spanMiscellaneousLine.Inlines.Add(miscLine);
                    spanMiscellaneousLine.Inlines.Add(new LineBreak());
                    i++;
                }
                else if (miscellaneous[i] == ")>")
                {
                    miscellaneous = factory.SendTerminalCommand("MD");
                    i = 0;
                }
                else if (miscellaneous[i] == ">")
                {
                    i++;
                }
                else
                {
                    spanMiscellaneousLine.Inlines.Add(miscellaneous[i]);
                    spanMiscellaneousLine.Inlines.Add(new LineBreak());
                    i++;
                }
            }
        }

        /// <summary>
        /// Loads the passenger information.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanPassengerInfoLine">The span passenger info line.</param>
        public void LoadPassengerInformation(BookingFile bookingFileProperty, Span spanPassengerInfoLine)
        {
            if (spanPassengerInfoLine == null || bookingFileProperty == null)
            {
                return;
            }

            // The break is added before the translation check, so an empty "*PI" translation
            // leaves only that break.
            spanPassengerInfoLine.Inlines.Add(new LineBreak());
            string passInfo = FormatsHelper.TranslateFormat("*PI", Gds.Elsavan, UIHelper.Instance.CurrentTEControl);
            if (string.IsNullOrEmpty(passInfo))
            {
                return;
            }

            var spn = this.GetSpn(passInfo);
            if (spn != null)
            {
                // When the response's first inline is a Run whose text equals LINE_NOBOOKINGFILE,
                // the LINE_NOPASSENGER text is shown instead of the response.
                if (spn.Inlines.FirstInline != null && spn.Inlines.FirstInline.GetType().Equals(typeof(Run)) && (spn.Inlines.FirstInline as Run).Text.Equals(NonLocalizableResources.LINE_NOBOOKINGFILE))
                {
                    spanPassengerInfoLine.Inlines.Add(NonLocalizableResources.LINE_NOPASSENGER);
                }
                else
                {
                    spanPassengerInfoLine.Inlines.Add(spn);
                }
            }
            else
            {
                spanPassengerInfoLine.Inlines.Clear();
            }
        }

        /// <summary>
        /// Loads the global information.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanGlobalInfoLines">The span global info lines.</param>
        public void LoadGlobalInformation(BookingFile bookingFileProperty, Span spanGlobalInfoLines)
        {
            if (spanGlobalInfoLines == null || bookingFileProperty == null)
            {
                return;
            }

            spanGlobalInfoLines.Inlines.Add(NonLocalizableResources.FIRSTLINE_GLOBALINFORMATION);
            spanGlobalInfoLines.Inlines.Add(new LineBreak());

            // Lines are numbered from 1 in collection order, and each is followed by a break, so
            // the section ends with one.
            int sequence = 1;
            foreach (var untranslatable in bookingFileProperty.GlobalAccessUntranslatableItems)
            {
                PnrGlobalInfoLineVM globalInfoLineVM = new PnrGlobalInfoLineVM(sequence, untranslatable);
                PnrGlobalInfoLine globalInfoLine = new PnrGlobalInfoLine { DataContext = globalInfoLineVM };
                spanGlobalInfoLines.Inlines.Add(globalInfoLine);
                spanGlobalInfoLines.Inlines.Add(new LineBreak());
                sequence++;
            }
        }

        /// <summary>
        /// Loads the custom check rules.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanCustomCheckRules">The span custom check rules.</param>
        public void LoadCustomCheckRules(BookingFile bookingFileProperty, Span spanCustomCheckRules)
        {
            if (spanCustomCheckRules == null || bookingFileProperty == null)
            {
                return;
            }

            spanCustomCheckRules.Inlines.Add(NonLocalizableResources.FIRSTLINE_LOADCUSTOMCHECKRULES);
            spanCustomCheckRules.Inlines.Add(new LineBreak());

            // Same numbering as the global information section: the sequence starts at 1 and every
            // rule line is followed by a break.
            int sequence = 1;
            foreach (CustomCheckRule customRule in bookingFileProperty.CustomCheckRules)
            {
                PnrCustomCheckRuleLineVM customCheckRuleLineVM = new PnrCustomCheckRuleLineVM(customRule, sequence);
                PnrCustomCheckRuleLine customCheckRuleLine = new PnrCustomCheckRuleLine { DataContext = customCheckRuleLineVM };
                spanCustomCheckRules.Inlines.Add(customCheckRuleLine);
                spanCustomCheckRules.Inlines.Add(new LineBreak());
                sequence++;
            }
        }

        /// <summary>
        /// Loads the corporate identification.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanCorporateIdentification">The span corporate identification.</param>
        public void LoadCorporateIdentification(BookingFile bookingFileProperty, Span spanCorporateIdentification)
        {
            if (spanCorporateIdentification == null || bookingFileProperty == null)
            {
                return;
            }

            spanCorporateIdentification.Inlines.Add(NonLocalizableResources.FIRSTLINE_CORPORATEIDENTIFICATION);
            spanCorporateIdentification.Inlines.Add(new LineBreak());

            // Corporate identification lines carry no sequence number; each is followed by a
            // break.
            foreach (CorporateIdentification corporateIdentificationLines in bookingFileProperty.CorporateIdentificationLines)
            {
                PnrCorporateIdentificationLineVM corporatedIdentificationLineVM = new PnrCorporateIdentificationLineVM(corporateIdentificationLines);
                PnrCorporateIdentificationLine corporatedIdentificationLine = new PnrCorporateIdentificationLine { DataContext = corporatedIdentificationLineVM };
                spanCorporateIdentification.Inlines.Add(corporatedIdentificationLine);
                spanCorporateIdentification.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Loads the leisure shopper paragraph.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanLeisureShopper">The span leisure shopper.</param>
        public void LoadLeisureShopperParagraph(BookingFile bookingFileProperty, Span spanLeisureShopper)
        {
            if (spanLeisureShopper == null || bookingFileProperty == null)
            {
                return;
            }

            spanLeisureShopper.Inlines.Add(NonLocalizableResources.FIRSTLINE_LEISURESHOPPER);
            spanLeisureShopper.Inlines.Add(new LineBreak());

            // Only the first cruise segment is queried; without one, just the header is shown.
            CruiseSegment cruiseSegment = bookingFileProperty.CruiseSegments.FirstOrDefault();
            if (cruiseSegment != null)
            {
                CommunicationFactory currentFactory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                // Sends "LSIT" joined with the segment number, for example "LSIT3" for segment 3,
                // and shows each returned line as text with a break. Unlike GetSpn, there is no
                // catch and no session flag is set.
                ReadOnlyCollection<string> queryResult = currentFactory.SendTerminalCommand("LSIT" + cruiseSegment.SegmentNumber);
                foreach (string str in queryResult)
                {
                    spanLeisureShopper.Inlines.Add(str);
                    spanLeisureShopper.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Loads the vendor confirmation paragraph.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanVendorConfirmation">The span vendor confirmation.</param>
        public void LoadVendorConfirmationParagraph(BookingFile bookingFileProperty, Span spanVendorConfirmation)
        {
            if (spanVendorConfirmation == null || bookingFileProperty == null)
            {
                return;
            }

            spanVendorConfirmation.Inlines.Add(NonLocalizableResources.FIRSTLINE_VENDORCONFIRMATION);
            spanVendorConfirmation.Inlines.Add(new LineBreak());

            CruiseSegment cruiseSegment = bookingFileProperty.CruiseSegments.FirstOrDefault();
            if (cruiseSegment != null)
            {
                CommunicationFactory currentFactory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                // Same pattern as the leisure shopper paragraph, with the "LSVC" prefix.
                ReadOnlyCollection<string> queryResult = currentFactory.SendTerminalCommand("LSVC" + cruiseSegment.SegmentNumber);
                foreach (string str in queryResult)
                {
                    spanVendorConfirmation.Inlines.Add(str);
                    spanVendorConfirmation.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Loads the EMD list information.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanListLine">The span list line.</param>
        public void LoadEmdList(BookingFile bookingFileProperty, Span spanListLine)
        {
            if (spanListLine == null || bookingFileProperty == null)
            {
                return;
            }

            spanListLine.Inlines.Add(new LineBreak());

            // The "GetEmdlListDisplay" plugin command is invoked with an empty parameter set; the
            // booking file is used only by the null guard.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            Dictionary<string, object> results = new Dictionary<string, object>();
            results = CoreHelper.Instance.InvokePluginCommand("GetEmdlListDisplay", parameters);

            if (results != null)
            {
                Span responses = (Span)results["Span"];

                if (responses != null)
                {
                    // Moves the plugin's inlines into the target. The count is read once because
                    // each Add takes the current first inline out of responses, so FirstInline
                    // advances; 3 inlines take 3 moves.
                    for (int i = responses.Inlines.Count, j = 0; j < i; j++)
                    {
                        spanListLine.Inlines.Add(responses.Inlines.FirstInline);
                    }
                }
            }
            else
            {
                // Only when the plugin returns null does the method fall back to the terminal for
                // the translated "EMDL" format; a failed command clears the span.
                var spn = this.GetSpn(FormatsHelper.TranslateFormat("EMDL", Gds.Elsavan, UIHelper.Instance.CurrentTEControl));
                
                if (spn != null)
                {
                    spanListLine.Inlines.Add(spn);
                }
                else
                {
                    spanListLine.Inlines.Clear();
                }
            }
        }

        /// <summary>
        /// Loads the additional services data.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanAdditionalServiceInfoLine">The span additional service info line.</param>
        public void LoadAdditionalServicesData(BookingFile bookingFileProperty, Span spanAdditionalServiceInfoLine)
        {
            if (spanAdditionalServiceInfoLine == null || bookingFileProperty == null)
            {
                return;
            }

            spanAdditionalServiceInfoLine.Inlines.Add(new LineBreak());
            // Unlike the received-field loader, an empty translation is not checked; it is passed
            // to GetSpn as is.
            string addventaServiceData = FormatsHelper.TranslateFormat("*DAS", Gds.Elsavan, UIHelper.Instance.CurrentTEControl);
            var spn = this.GetSpn(addventaServiceData);
            if (spn != null)
            {
                spanAdditionalServiceInfoLine.Inlines.Add(spn);
            }
            else
            {
                spanAdditionalServiceInfoLine.Inlines.Clear();
            }
        }

        /// <summary>
        /// Loads the invoice remark.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanInvoiceRemarks">The span invoice remarks.</param>
        public void LoadInvoiceRemark(BookingFile bookingFileProperty, Span spanInvoiceRemarks)
        {
            if (spanInvoiceRemarks == null || bookingFileProperty == null)
            {
                return;
            }

            // No header is added; each invoice remark becomes one line, with breaks between lines
            // only.
            foreach (BookingFileRemark invoiceRemark in bookingFileProperty.InvoiceRemarks)
            {
                PnrInvoiceRemarkLineVM invoiceRemarksLineVM = new PnrInvoiceRemarkLineVM(this.currentPnr, invoiceRemark);
                PnrInvoiceRemarkLine invoiceRemarkLine = new PnrInvoiceRemarkLine { DataContext = invoiceRemarksLineVM };
                spanInvoiceRemarks.Inlines.Add(invoiceRemarkLine);
                if (!invoiceRemark.Equals(bookingFileProperty.InvoiceRemarks.Last()))
                {
                    spanInvoiceRemarks.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Loads the electronic data.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanElectronicDataLine">The span electronic data line.</param>
        public void LoadElectronicData(BookingFile bookingFileProperty, Span spanElectronicDataLine)
        {
            if (spanElectronicDataLine == null || bookingFileProperty == null)
            {
                return;
            }

            spanElectronicDataLine.Inlines.Add(new LineBreak());
            string commandToExecute = FormatsHelper.TranslateFormat("*HTE", Gds.Elsavan, UIHelper.Instance.CurrentTEControl);
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            Dictionary<string, object> results = new Dictionary<string, object>();
            // The "GetTicketCommand" plugin gets the translated "*HTE" command, the current smart
            // window id and the target span itself.
            parameters.Add("Command", commandToExecute);
            parameters.Add("ParentWindowName", UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.SmartWindowID);
            parameters.Add("ParentSpan", spanElectronicDataLine);
            results = CoreHelper.Instance.InvokePluginCommand("GetTicketCommand", parameters);
            if (results != null)
            {
                // On a result, the leading break is cleared and the plugin's span is added; its
                // DataContext is copied onto the target only when set, so a null one keeps the
                // target's existing context. With a null result, only the leading break remains.
                spanElectronicDataLine.Inlines.Clear();

                if (((Span)results["Span"]).DataContext != null)
                {
                    spanElectronicDataLine.DataContext = ((Span)results["Span"]).DataContext;
                }

                spanElectronicDataLine.Inlines.Add((Span)results["Span"]);
            }
        }

        /// <summary>
        /// Refreshes the electronic data.
        /// </summary>
        /// <param name="spanElectronicDataLine">The span electronic data line.</param>
        public void RefreshElectronicData(Span spanElectronicDataLine)
        {
            // Finds the section model whose CommandButtonId is "ShowElectronicData"; when none
            // exists, nothing happens.
            PnrSectionModel ticketElectronicControl = this.currentPnr.ListButtonsControls.Where((x) => x.CommandButtonId.Equals("ShowElectronicData")).FirstOrDefault();
            if (ticketElectronicControl != null)
            {
                // Replaces that section's content with the given span and, when set, copies its
                // DataContext, so the section shows the span built by LoadElectronicData.
                ticketElectronicControl.PnrSpanControl.Inlines.Clear();
                if (spanElectronicDataLine.DataContext != null)
                {
                    ticketElectronicControl.PnrSpanControl.DataContext = spanElectronicDataLine.DataContext;
                }

                ticketElectronicControl.PnrSpanControl.Inlines.Add(spanElectronicDataLine);
            }
        }

        /// <summary>
        /// Loads the itinerary remark.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="spanItineraryRemark">The span itinerary remark.</param>
        public void LoadItineraryRemark(BookingFile bookingFileProperty, Span spanItineraryRemark)
        {
            if (spanItineraryRemark == null || bookingFileProperty == null)
            {
                return;
            }

            spanItineraryRemark.Inlines.Add(new LineBreak());
            if (bookingFileProperty.ItineraryRemarks.Count != 0)
            {
                Span spnItineraryAssociated = new Span();
                Span spnItineraryUnAssociated = new Span();

                List<BookingFileRemark> remarks = bookingFileProperty.ItineraryRemarks.ToList();
                // A remark is tied to a segment when its nullable SegmentNumber is neither null
                // nor 0; all others are unassociated.
                IEnumerable<BookingFileRemark> itineraryAssociated = remarks.Where(p => p.SegmentNumber != null && p.SegmentNumber != 0);
                IEnumerable<BookingFileRemark> itineraryUnAssociated = remarks.Where(p => p.SegmentNumber == null || p.SegmentNumber == 0);

                // The associated block always starts with the two header lines, even when no
                // remark is tied to a segment.
                spnItineraryAssociated.Inlines.Add(NonLocalizableResources.FIRSTLINE_ITINERARYREMARKS);
                spnItineraryAssociated.Inlines.Add(new LineBreak());
                spnItineraryAssociated.Inlines.Add(NonLocalizableResources.SECONDLINE_ITINERARYREMARKS);

                // Associated remarks are laid out first; the unassociated ones are then renumbered
                // to continue after the associated count.
                this.SetAssociatedItinerary(bookingFileProperty, itineraryAssociated, spnItineraryAssociated);
                this.SetUnAssociatedItinerary(itineraryUnAssociated, spnItineraryUnAssociated, itineraryAssociated.Count());

                spanItineraryRemark.Inlines.Add(spnItineraryAssociated);
                spanItineraryRemark.Inlines.Add(spnItineraryUnAssociated);
            }
        }
        #endregion Utils methods

        /// <summary>
        /// Sets the un associated itinerary.
        /// </summary>
        /// <param name="itineraryUnAssociated">The itinerary un associated.</param>
        /// <param name="spnUnAssociatedItinerary">The span un associated itinerary.</param>
        /// <param name="remarkSequence">The remark sequence.</param>
        private void SetUnAssociatedItinerary(IEnumerable<BookingFileRemark> itineraryUnAssociated, Span spnUnAssociatedItinerary, int remarkSequence)
        {
            // With no unassociated remarks, a none line is shown between breaks; otherwise the
            // unassociated header is shown.
            if (itineraryUnAssociated.ToList().Count == 0)
            {
                spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
                spnUnAssociatedItinerary.Inlines.Add(NonLocalizableResources.LINE_NONITINERARYREMARKS_UNASSOCIATED);
                spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
            }

            if (itineraryUnAssociated.Count() > 0)
            {
                spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
                spnUnAssociatedItinerary.Inlines.Add(NonLocalizableResources.LINE_ITINERARYREMARKS_UNASSOCIATED);
            }

            spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
            foreach (var itinerary in itineraryUnAssociated)
            {
                // Overwrites Number on each remark object it is given, continuing after the
                // associated count: with 2 associated and 3 unassociated remarks, the unassociated
                // ones get 3, 4 and 5.
                itinerary.Number = ++remarkSequence;
                PnrItineraryRemarkLineVM unAssociatedItineraryRemarkLineVM = new PnrItineraryRemarkLineVM(this.currentPnr, itinerary);
                PnrItineraryRemarkLine unAssociatedItineraryRemarkLine = new PnrItineraryRemarkLine { DataContext = unAssociatedItineraryRemarkLineVM };
                spnUnAssociatedItinerary.Inlines.Add(unAssociatedItineraryRemarkLine);
                spnUnAssociatedItinerary.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Sets the associated itinerary.
        /// </summary>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <param name="itineraryAssociated">The itinerary associated.</param>
        /// <param name="spnAssociatedItinerary">The span associated itinerary.</param>
        private void SetAssociatedItinerary(
            BookingFile bookingFileProperty,
            IEnumerable<BookingFileRemark> itineraryAssociated,
            Span spnAssociatedItinerary)
        {
            if (itineraryAssociated.Count().Equals(0))
            {
                spnAssociatedItinerary.Inlines.Add(new LineBreak());
                spnAssociatedItinerary.Inlines.Add(NonLocalizableResources.LINE_NONITINERARYREMARKS_ASSOCIATED);
                spnAssociatedItinerary.Inlines.Add(new LineBreak());
            }
            else
            {
                spnAssociatedItinerary.Inlines.Add(new LineBreak());
                // Groups remarks by segment number: for each number, one PnrSegmentRemarkLine for
                // the segment, then its remarks ordered by Number, each followed by a break.
                var sre = itineraryAssociated.OrderBy(p => p.SegmentNumber).ToList();
                int? firstSegmentNumber = sre[0].SegmentNumber;
                for (int i = 0; i < sre.Count(); i++)
                {
                    if (firstSegmentNumber != sre[i].SegmentNumber)
                    {
                        firstSegmentNumber = sre[i].SegmentNumber;
                    }

                    var itineraries = sre.Where(p => p.SegmentNumber == firstSegmentNumber).OrderBy(p => p.Number);
                    // Single throws unless exactly one booking-file segment has this number, so
                    // each associated remark must point to an existing, unique segment.
                    Segment firstSegment = bookingFileProperty.Segments.Single(p => p.SegmentNumber == firstSegmentNumber);
                    PnrSegmentRemarkLine line = new PnrSegmentRemarkLine();
                    PnrSegmentRemarkLineVM vendorLineVM = new PnrSegmentRemarkLineVM(firstSegment);
                    // FormatValues is called before the view model is bound to its line.
                    vendorLineVM.FormatValues();
                    line.DataContext = vendorLineVM;
                    spnAssociatedItinerary.Inlines.Add(line);
                    foreach (var itinerary in itineraries)
                    {
                        PnrItineraryRemarkLineVM itineraryRemarkLineVM = new PnrItineraryRemarkLineVM(this.currentPnr, itinerary);
                        PnrItineraryRemarkLine itineraryRemarkLine = new PnrItineraryRemarkLine { DataContext = itineraryRemarkLineVM };
                        spnAssociatedItinerary.Inlines.Add(itineraryRemarkLine);
                        spnAssociatedItinerary.Inlines.Add(new LineBreak());
                    }

                    // Jumps past the group. Remarks on segments 2, 1, 2 order to 1, 2, 2: segment
                    // 1 is shown with one remark, then i moves to 1, where segment 2 is shown with
                    // two remarks, and i ends at 2.
                    i += itineraries.Count() - 1;
                }
            }
        }

        /// <summary>
        /// Gets the next segment.
        /// </summary>
        /// <param name="currentSegment">The current segment.</param>
        /// <param name="bookingFileProperty">The booking file property.</param>
        /// <returns>A segment.</returns>
        private Segment GetNextSegment(Segment currentSegment, BookingFile bookingFileProperty)
        {
            if (currentSegment == null || bookingFileProperty == null)
            {
                return null;
            }

            Segment nextSegment = null;
            // Only air and open-air segments have a next segment; any other type returns null.
            if (currentSegment.GetType().Equals(typeof(AirSegment)))
            {
                // Takes the first air segment in collection order with a higher number, not
                // necessarily the lowest higher number; when none exists, the first open-air
                // segment of any number is used. With air segments 1 and 2 and open-air segment 3,
                // segment 1 gets 2 and segment 2 gets 3.
                nextSegment = bookingFileProperty.Segments.Where(p => p.SegmentType == SegmentType.Air && p.SegmentNumber > currentSegment.SegmentNumber).FirstOrDefault();
                if (nextSegment == null)
                {
                    nextSegment = bookingFileProperty.Segments.Where(p => p.SegmentType == SegmentType.OpenAir).FirstOrDefault();
                }
            }
            else if (currentSegment.GetType().Equals(typeof(OpenAirSegment)))
            {
                // An open-air segment looks only for a later open-air segment, never for an air
                // one.
                nextSegment = bookingFileProperty.Segments.Where(p => p.SegmentType == SegmentType.OpenAir && p.SegmentNumber > currentSegment.SegmentNumber).FirstOrDefault();
            }

            return nextSegment;
        }
        
        /// <summary>
        /// Formats the name of the passenger.
        /// </summary>
        /// <param name="passengers">The passengers.</param>
        /// <param name="line">The line.</param>
        /// <returns>A span.</returns>
        private Span FormatPassengerName(List<Person> passengers, ref string line)
        {
            Span result = new Span();
            string passengerName = string.Empty;
            string passengerType = string.Empty;
            // Produces one PassengerLine per person and appends each person's text to the ref
            // line, so the caller sees the group's full text.
            foreach (Person person in passengers)
            {
                passengerType = string.Empty;
                // Every person starts as "/" plus the first name; the first person's text is later
                // rebuilt around this.
                passengerName = "/" + person.FirstName;

                // If passenger type is Infant add "I" before "/"
                passengerType = person.PassengerType.Equals(PassengerType.Infant) ? ".I/" : ".";

                // Name remarks follow an asterisk. On Gds.Worldspan only the group's last person
                // shows one; on other systems every person with a remark does.
                if (person.NameRemark != null && (!Gds.Worldspan.Equals(UIHelper.Instance.CurrentTEControl.Gds) || person == passengers.Last()))
                {
                    passengerName += "*" + person.NameRemark;
                }

                if (person == passengers.First())
                {
                    // A group booking replaces the first person's text entirely with two spaces,
                    // the last-name number, the type, "G/", the number of passengers and the last
                    // name, so the first name and remark are dropped.
                    if (person.IsGroup == true)
                    {
                        //// group passenger
                        passengerName = "  " + person.LastNameNumber + passengerType + "G/" + person.NumberOfPassengers + passengers.First().LastName;
                    }
                    else
                    {
                        // Elsavan numbers the group by the passenger number and Worldspan by the
                        // last-name number. Any other system prints 0.
                        int passengerNumber = 0;
                        if (Gds.Elsavan.Equals(UIHelper.Instance.CurrentTEControl.Gds))
                        {
                            passengerNumber = person.PassengerNumber;
                        }
                        else if (Gds.Worldspan.Equals(UIHelper.Instance.CurrentTEControl.Gds))
                        {
                            passengerNumber = person.LastNameNumber;
                        }

                        // For a non-group, the first person gets a space, the number, the type,
                        // the group size and the last name before its own "/" and first name.
                        // Example on Gds.Elsavan with passenger number 1 and two adults LAST/A and
                        // LAST/B: " 1.2LAST/A" then "/B ", giving " 1.2LAST/A/B ". An infant first
                        // person would give " 1.I/2LAST/A".
                        passengerName = " " + passengerNumber + passengerType + passengers.Count
                            + passengers.First().LastName + passengerName;
                    }
                }

                if (person == passengers.Last())
                {
                    // The trailing space after the last person separates groups that share a
                    // display line.
                    passengerName += " ";
                }

                line += passengerName;
                // Each line's view model gets the person's own PassengerNumber, even though the
                // text shows a number only on the first person.
                PassengerLineVM lineVM = new PassengerLineVM(this.currentPnr, passengerName, person.PassengerNumber);
                PassengerLine passengerLine = new PassengerLine { DataContext = lineVM };
                result.Inlines.Add(passengerLine);
            }

            return result;
        }

        /// <summary>
        /// Gets the span.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>A span.</returns>
        private Span GetSpn(string command)
        {
            Span span = new Span();
            try
            {
                SessionedCommunicationFactory factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                if (factory is ElsavanWebServicesFactory)
                {
                    ((ElsavanWebServicesFactory)factory).SendAllRequestsInASession = true;
                }

                // Each response line becomes a Run followed by a break, and the final break is
                // removed. An empty response yields an empty span, not null, so callers add it as
                // is.
                var lines = factory.SendTerminalCommand(command, "MD", string.Empty, ")>", string.Empty, true);
                foreach (var inline in lines)
                {
                    span.Inlines.Add(inline);
                    span.Inlines.Add(new LineBreak());
                }

                if (span.Inlines.Count > 0)
                {
                    if (span.Inlines.Last().GetType().Equals(typeof(LineBreak)))
                    {
                        span.Inlines.Remove(span.Inlines.Last());
                    }
                }

                return span;
            }
            catch (DesktopUserNotSignedOnException)
            {
                // A not-signed-on exception is logged and rethrown to the caller; any other
                // exception becomes null, which the loaders handle by clearing their span.
                Tracing.LogVerbose("User not sign-on on {0} executing getSpn method");
                throw;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Formateds the expiration.
        /// </summary>
        /// <param name="expirationdate">The expiration date.</param>
        /// <returns>A string.</returns>
        private string FormatedExpiration(DateTime expirationdate)
        {
            // Builds "/D" plus the two-digit month and the last two characters of the year text;
            // month 7 gives "07", and a four-digit year contributes its final two digits.
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", "/D", expirationdate.Month.ToString("00", CultureInfo.CurrentCulture), expirationdate.Year.ToString(CultureInfo.CurrentCulture).Substring(2, 2));
        }

        /// <summary>
        /// Formateds the expiration.
        /// </summary>
        /// <param name="expirationdate">The expiration date.</param>
        /// <returns>A string.</returns>
        private string FormatedExpiration(string expirationdate)
        {
            // The string form is used unchanged after the "/D" prefix.
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", "/D", expirationdate);
        }

        /// <summary>
        /// Handles the Click event of the Ticketing control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void Ticketing_Click(object sender, RoutedEventArgs e)
        {
            // A click on the ticketing link is forwarded to the screen view model.
            this.currentPnr.TicketLinkLeftButtonDown();
        }

        /// <summary>
        /// Handles the Click event of the FormOfPayments control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void FormOfPayments_Click(object sender, RoutedEventArgs e)
        {
            // A click on the form-of-payment link is forwarded to the screen view model.
            this.currentPnr.FormLinkLeftButtonDown();
        }

        /// <summary>
        /// Handles the Click event of the AddressData control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void AddressData_Click(object sender, RoutedEventArgs e)
        {
            // Shared by the customer and delivery address links, so both forward to the same
            // screen view model method.
            this.currentPnr.AdderssLinkLeftButtonDown();
        }
    }
}

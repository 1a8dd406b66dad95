/*
 * Builds the ticketing-entry text for one filed fare quote as a set of bound strings. Assigning
 * FiledFare runs the formatters, which fill the privately set properties: passengers with any
 * passenger-specific payments, form of payment, commission, tour type, endorsements, satellite
 * printing and net fare. The modifier getters such as TourCode or TicketType are computed afresh
 * on each read. When the span loads and the quote holds an exchange form of payment, the "/FEX"
 * run from the markup is wrapped in a hyperlink. That link toggles an expansion span that runs a
 * translated history entry in the current terminal. FiledFare must be set before Loaded fires,
 * because that handler reads it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.DesktopHelper;
using System.Globalization;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Plugins.FiledFareDisplay
{
    /// <summary>
    /// Interaction logic for TicketingLine.xaml
    /// </summary>
    public partial class TicketingLine : Span
    {
        private AirFiledFareQuote filedFare;
        /// <summary>
        /// Set by FormatTicketLinePassengers and read by FormatFOP; when true, payments are written
        /// beside each passenger and FOP is left unset.
        /// </summary>
        private bool paxSpecificFopExists = false;
        /// <summary>
        /// Null while the exchange details are closed; the FEX link click opens it or, if already
        /// open, closes it.
        /// </summary>
        private ExpansionSpan fexExpander = null;
        /// <summary>
        /// Stops a repeated Loaded event from wrapping the FEX run a second time.
        /// </summary>
        private bool fexLinkAdded = false;
        
        /// <summary>
        /// A fixed en-US format without user overrides, so amounts always use "." as the decimal
        /// separator whatever the machine's culture.
        /// </summary>
        private NumberFormatInfo usaNumberFormat = new CultureInfo("en-US", false).NumberFormat;

        public TicketingLine()
        {
            InitializeComponent();
            this.DataContext = this;
            this.Loaded += new RoutedEventHandler(TicketingLine_Loaded);
            
        }

        public AirFiledFareQuote FiledFare
        {
            get { return filedFare; }
            // Each assignment reformats every property; a null value throws inside the formatters,
            // which dereference it.
            set 
            {
                filedFare = value;
                FormatTicketingLine();
            }
        }
        
        /// <summary>
        /// Stays null rather than empty when payments are passenger-specific or the quote has none.
        /// </summary>
        public string FOP { get; private set; }

        public string Passengers { get; private set; }

        /// <summary>
        /// No formatter here fills this; it is set from outside the class.
        /// </summary>
        public string Segments { get; set; }

        public string Commission { get; private set; }

        public string TourType { get; private set; }

        public string EndorsementBox { get; private set; }

        public string SatellitePrintingIataNumber { get; private set; }

        public string NettFareAmount { get; private set; }

        /// <summary>
        /// Computed on each read: "/FA" plus the agency code, or empty when there is no quote or no
        /// code.
        /// </summary>
        public string TicketingAgencyPcc
        {
            get 
            {
                string TicketingAgencyPcc = string.Empty;
                if (FiledFare != null && !string.IsNullOrEmpty(FiledFare.TicketingAgencyPcc))
                {
                    TicketingAgencyPcc = "/FA" + FiledFare.TicketingAgencyPcc;
                }

                return TicketingAgencyPcc; 
            }
        }

        public string TourCode
        {
            get 
            {
                string tourCode = string.Empty;
                if (FiledFare != null && !string.IsNullOrEmpty(FiledFare.TourCode))
                {
                    tourCode = "/TC-" + FiledFare.TourCode;
                }

                return tourCode; 
            }
        }

        /// <summary>
        /// E-ticketable wins when both flags are set, so "/ET" is shown and "/PT" only for a
        /// paper-only quote that is not e-ticketable.
        /// </summary>
        public string TicketType
        {
            get
            {
                string ticketType = string.Empty;
                if (FiledFare != null && FiledFare.Eticketable)
                {
                    ticketType = "/ET";
                }
                else if (FiledFare != null && FiledFare.PaperTicketOnly)
                {
                    ticketType = "/PT";
                }
                
                return ticketType; 
            }
        }

        public string FreeTicket
        {
            get 
            {
                string freeTicket = string.Empty;
                if (FiledFare != null && FiledFare.FreeTicketApplies)
                {
                    freeTicket = "/FREE";
                }

                return freeTicket; 
            }
        }

        public string ForceAuditCoupon
        {
            get
            {
                string forceAuditCoupon = string.Empty;
                if (FiledFare != null && FiledFare.IssueAuditCoupon)
                {
                    forceAuditCoupon = "/AU";
                }

                return forceAuditCoupon; 
            }
        }

        /// <summary>
        /// A plating carrier with code "XX" gives "/CXX"; a null carrier gives an empty string.
        /// </summary>
        public string PlatingCarrier
        {
            get 
            {
                string platingCarrier = string.Empty;
                if (FiledFare != null && FiledFare.PlatingCarrier != null)
                {
                    platingCarrier = "/C" + FiledFare.PlatingCarrier.Code;
                }

                return platingCarrier; 
            }
        }

        /// <summary>
        /// Passengers are formatted first because that step sets paxSpecificFopExists, which
        /// FormatFOP reads to decide whether to write a general form of payment.
        /// </summary>
        private void FormatTicketingLine()
        {
            FormatTicketLinePassengers();
            FormatFOP();
            FormatCommission();
            FormatTourType();
            FormatEndorsementBox();
            FormatSatellitePrintingIataNumber();
            FormatNettFareAmount();
        }

        /// <summary>
        /// Passenger numbers are gathered fare by fare in list order, with duplicates kept; without
        /// passenger-specific payments the numbers go to the string helper behind a "P" prefix.
        /// </summary>
        private void FormatTicketLinePassengers()
        {
            Collection<int> ticketLinePassengers = new Collection<int>();
            foreach (AirFiledFare Fare in FiledFare.Fares)
            {
                foreach(Fenvato.TravelData.Person passenger in Fare.Passengers)
                {
                    ticketLinePassengers.Add(passenger.PassengerNumber);   
                }
            }
            
            paxSpecificFopExists = CheckForPassengerSpecificFOP();
            string passengers = string.Empty;
            if (!paxSpecificFopExists)
            { 
                passengers = "P" + StringHelper.MakeDotsAndDashesSelectionString(ticketLinePassengers);
            }
            else
            {
                passengers = GetPassengerStringWithFormOfPaymentInfo(ticketLinePassengers);
            }
            
            Passengers = passengers;
        }

        private bool CheckForPassengerSpecificFOP()
        {
            // A null payment list means no passenger-specific payment; the first payment with a
            // non-empty passenger list makes the answer true.
            if (FiledFare.FormOfPayments == null) { return false; }
            foreach (FormOfPayment fop in FiledFare.FormOfPayments)
            {
                if (fop.Passengers != null && fop.Passengers.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first payment that lists the passenger, or null; it is only reached after
        /// CheckForPassengerSpecificFOP found a non-null list.
        /// </summary>
        private FormOfPayment GetPassengerFormOfPayment(int paxNumber)
        {
            foreach (FormOfPayment fop in FiledFare.FormOfPayments)
            {
                if (fop.Passengers != null)
                {
                    foreach (Fenvato.TravelData.Person pax in fop.Passengers)
                    {
                        if (pax.PassengerNumber == paxNumber)
                        {
                            return fop;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Groups consecutive passenger numbers that share a form of payment into ranges, each
        /// followed by its payment text. The extra pass at i == Count uses -1 and a null payment so
        /// the last open range is always written out. For passengers 1, 2 and 3 paying cash and 4
        /// paying by cheque, the result is "P01-P03FS/P04FCK".
        /// </summary>
        private string GetPassengerStringWithFormOfPaymentInfo(Collection<int> passengerNumbers)
        {
            string rangeString = string.Empty;
            string currentRange = string.Empty;
            FormOfPayment previousFormOfPayment = null;
            int previousPaxNumber = -1;
            bool isRange = false;
            for (int i = 0; i <= passengerNumbers.Count; i++)
            {
                FormOfPayment currentFormOfPayment = null;
                int currentNumber = -1;
                if (i < passengerNumbers.Count)
                {
                    currentNumber = passengerNumbers[i];
                    currentFormOfPayment = GetPassengerFormOfPayment(currentNumber);
                }

                // A range continues only when the number is exactly one more than the last and the
                // payment object is the same instance.
                bool passengerNumberContinuesRange = ((currentNumber - previousPaxNumber) == 1);

                if ((currentFormOfPayment == previousFormOfPayment) && passengerNumberContinuesRange)
                {
                    isRange = true;
                }
                else
                {
                    // Closing a range writes its start, then "-P" and its end if it spanned more
                    // than one number, then the payment text; the current number opens the next
                    // range, padded to two digits.
                    rangeString += rangeString != string.Empty ? "/" : string.Empty;
                    rangeString += currentRange;
                    if (isRange)
                    {
                        rangeString += "-P" + previousPaxNumber.ToString().PadLeft(2, '0');
                    }
                    if (previousFormOfPayment != null)
                    {
                        rangeString += GetFormOfPaymentString(previousFormOfPayment);
                    }
                    currentRange = "P" + currentNumber.ToString().PadLeft(2, '0');
                    isRange = false;
                }

                previousPaxNumber = currentNumber;
                previousFormOfPayment = currentFormOfPayment;
            }

            return rangeString;
        }

        private void FormatCommission()
        {
            // The first of percentage, amount and capped amount that is set wins, for example
            // "/Z10", "/ZA-25.00" or "/ZC-25.00"; with none set Commission stays null.
            if (FiledFare.CommissionPercentage != null)
            {
                Commission = string.Format(usaNumberFormat, "/Z{0:0}", FiledFare.CommissionPercentage);
            }
            else if (FiledFare.CommissionAmount != null)
            {
                Commission = string.Format(usaNumberFormat, "/ZA-{0:0.00}", FiledFare.CommissionAmount);
            }
            else if (FiledFare.CommissionCappedAmount != null)
            {
                Commission = string.Format(usaNumberFormat, "/ZC-{0:0.00}", FiledFare.CommissionCappedAmount);
            }
        }

        private void FormatTourType()
        {
            string tourType = string.Empty;
            // Inclusive tour takes priority over bulk, and for either one "*PC" is added unless
            // fare construction printing is suppressed, so a bulk ticket with printing allowed
            // gives "/BT*PC".
            if (FiledFare.InclusiveTourTicket)
            {
                tourType = "/IT";
            }
            else if (FiledFare.BulkTicket)
            {
                tourType = "/BT";
            }

            if (FiledFare.BulkTicket || FiledFare.InclusiveTourTicket)
            {
                if (FiledFare.SuppressFareConstructionPrint == false)
                {
                    tourType += "*PC";
                }
            }

            TourType = tourType;
        }
        
        private void FormatEndorsementBox()
        {
            string endorsementBox = string.Empty;
            // Lines two and three are only used when line one is present, each joined by "*EB", as
            // in "/EBLINE1*EBLINE2".
            if (!string.IsNullOrEmpty(FiledFare.EndorsementLine1))
            {
                endorsementBox += "/EB" + FiledFare.EndorsementLine1;
                if (!string.IsNullOrEmpty(FiledFare.EndorsementLine2))
                {
                    endorsementBox += "*EB" + FiledFare.EndorsementLine2;
                }
                if (!string.IsNullOrEmpty(FiledFare.EndorsementLine3))
                {
                    endorsementBox += "*EB" + FiledFare.EndorsementLine3;
                }
            }

            EndorsementBox = endorsementBox;
        }

        private void FormatSatellitePrintingIataNumber()
        {
            string printingIataNumber = FiledFare.SatellitePrintingIataNumber.EmptyIfNull();
            // The check digit is added only when an IATA number is present, and the whole value
            // gets the "/STP" prefix or stays empty.
            printingIataNumber += string.IsNullOrEmpty(printingIataNumber) ? string.Empty : FiledFare.SatellitePrintingCheckDigit.EmptyIfNull();
            
            SatellitePrintingIataNumber = string.IsNullOrEmpty(printingIataNumber) ?
                                string.Empty : "/STP" + printingIataNumber;
        }

        private void FormatNettFareAmount()
        {
            string nettFareAmount = string.Empty;
            double totalNetFareAmount = 0;
            string netFareCurrency = string.Empty;
            // Only fares with a net fare currency count; their amounts are added together and the
            // currency of the last such fare is used, so 100 and 50.5 with "usd" give
            // "/NFUSD150.50".
            foreach (AirFiledFare fare in FiledFare.Fares)
            {
                if (!string.IsNullOrEmpty(fare.NetFareCurrency))
                {
                    totalNetFareAmount +=fare.NetFareAmount;
                    netFareCurrency = fare.NetFareCurrency;
                }
            }

            if (!string.IsNullOrEmpty(netFareCurrency))
            {
                nettFareAmount = "/NF" + netFareCurrency.ToUpper() + string.Format(usaNumberFormat, "{0:0.00}", totalNetFareAmount);
            }
            NettFareAmount = nettFareAmount;
        }

        private void FormatFOP()
        {
            // Passenger-specific payments are already in Passengers, so nothing is written here in
            // that case or when there are no payments, and FOP stays null.
            if (paxSpecificFopExists || FiledFare.FormOfPayments == null) 
            {
                return;
            }
            string freeText = string.Empty;
            // Payments are joined with "/" and the whole is prefixed with "/", so cash and cheque
            // give "/FS/FCK".
            foreach (FormOfPayment fop in FiledFare.FormOfPayments)
            {
                freeText += freeText != string.Empty ? "/" : string.Empty;
                freeText += GetFormOfPaymentString(fop);
            }


            FOP = !string.IsNullOrEmpty(freeText) ?
                        "/" + freeText : string.Empty;
        }

        private string GetFormOfPaymentString(FormOfPayment formOfPayment) 
        {
            // A null payment gives an empty string, so the caller adds nothing for it.
            if (formOfPayment == null) { return string.Empty; }
            string fopString = string.Empty;
            switch (formOfPayment.TypeOfPayment)
            {
                case TypeOfPayment.Cash:
                    fopString += "FS";
                    break;
                case TypeOfPayment.Cheque:
                    fopString += "FCK";
                    break;
                case TypeOfPayment.CreditCard:
                    fopString += "F";
                    // After the card code and number come optional parts: "*D" with the expiry
                    // month and two-digit year, each zero-padded, skipped when the date is
                    // DateTime.MinValue; "*A" approval code; "*E" extended payment; "*C" client
                    // reference.
                    fopString += TravelCodeTranslator.GetCreditCardCode(formOfPayment.Issuer) + formOfPayment.CreditCardNumber.EmptyIfNull();
                    
                    fopString += formOfPayment.CreditCardExpirationDate == DateTime.MinValue ? string.Empty :
                                 "*D" + formOfPayment.CreditCardExpirationDate.Month.ToString("00", CultureInfo.InvariantCulture) +
                                 (formOfPayment.CreditCardExpirationDate.Year % 100).ToString("00", CultureInfo.InvariantCulture);

                    fopString += string.IsNullOrEmpty(formOfPayment.CreditCardApprovalCode) ? string.Empty : 
                                 "*A" + formOfPayment.CreditCardApprovalCode;

                    fopString += string.IsNullOrEmpty(formOfPayment.CreditCardExtendedPayment) ? string.Empty : 
                                 "*E" + formOfPayment.CreditCardExtendedPayment;

                    fopString += string.IsNullOrEmpty(formOfPayment.CreditCardClientReference) ? string.Empty : 
                                 "*C" + formOfPayment.CreditCardClientReference;

                    break;
                case TypeOfPayment.ElectronicallyAuthorized:
                    fopString += "FMR";
                    break;
                case TypeOfPayment.Freeform:
                    fopString += "FMS" + formOfPayment.FreeTextRemark;    
                    break;
                case TypeOfPayment.NonRef:
                    fopString += "FNONREF" + formOfPayment.FreeTextRemark;
                    break;
                case TypeOfPayment.Online:
                    fopString += "FINV" + formOfPayment.FreeTextRemark;   
                    break;
                case TypeOfPayment.Exchange:
                    fopString += "FEX";
                    break;
                // These types, and any value not listed in the switch, add nothing, so the payment
                // text is empty.
                case TypeOfPayment.AccountsReceivable:
                case TypeOfPayment.BilledToPersonalAccount:
                case TypeOfPayment.DebitCard:
                case TypeOfPayment.DirectBill:
                case TypeOfPayment.Invoice:
                case TypeOfPayment.Unknown:
                case TypeOfPayment.ThirdPartyDirectBilled:
                case TypeOfPayment.ThirdPartyInvoice:

                    //Not supported
                    break;
            }

            return fopString;
        }

        private void AddFexLink()
        {
            Run fexRun = null;

            // Only the span's direct inlines are searched, and the first Run whose trimmed text
            // equals "/FEX" in any case is taken; with no match nothing changes and fexLinkAdded
            // stays false.
            foreach (Inline inline in this.Inlines)
            {
                if (inline is Run)
                {
                    Run currentRun = (Run)inline;
                    if (currentRun.Text.Trim().Equals("/FEX", StringComparison.OrdinalIgnoreCase))
                    {
                        fexRun = (Run)inline;
                        break;
                    }
                }
            }
            
            if (fexRun != null)
            {
                Hyperlink fexLink = new Hyperlink();
                // Both styles are looked up from resources, and FindResource throws if either key
                // cannot be found.
                fexLink.Style = (Style)this.FindResource("InfoLink");
                fexLink.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(fexLink_PreviewMouseLeftButtonDown);
                fexRun.Style = (Style)this.FindResource("LinkedRun");
                // The previous inline is saved before removal so the hyperlink can take the run's
                // old place; the run leaves the span before it goes into the link because an
                // inline can belong to one collection only.
                Inline previousInline = fexRun.PreviousInline;
                this.Inlines.Remove(fexRun);
                fexLink.Inlines.Add(fexRun);
                this.Inlines.InsertAfter(previousInline, fexLink);
                fexLinkAdded = true;
            }
            
        }

        private void TicketingLine_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once for the same element, so the flag check keeps the run
            // from being wrapped twice.
            if (FiledFare.FormOfPayments != null && FiledFare.FormOfPayments.ToList<FormOfPayment>().Exists(i => i.TypeOfPayment == TypeOfPayment.Exchange))
            {
                if (fexLinkAdded) { return; }
                AddFexLink();
            }
        }
        
        void fexLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A second click on the link closes the open expansion instead of opening another one.
            if (fexExpander != null)
            {
                fexExpander.Detach();
                fexExpander = null;
                return;
            }
            fexExpander = new ExpansionSpan();
            fexExpander.Name = "FexExpander";
            fexExpander.CloseLink.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(CloseLink_PreviewMouseLeftButtonDown);
            fexExpander.Attach(this);
            // The fixed history entry is translated into the current terminal's format and then
            // run inside the expansion span below this line.
            string fexEntry = FormatsHelper.TranslateFormat("*HTI", Gds.Apollo, Globals.App.UIHelper.CurrentTEControl);
            fexExpander.ProcessTerminalEntry(fexEntry);
        }

        void CloseLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Closing here clears the field the same way as the toggle, so the next FEX click
            // opens a fresh expansion.
            fexExpander.Detach();
            fexExpander = null;
        }

        
    }
}

/*
 * Turns each Ticket element of a host ticket report reply into a flat row of strings, nullable
 * amounts and an optional issue date for a bound grid. The constructor reads every child through
 * Text and Amount, so a missing or blank child gives an empty string or null rather than an error,
 * and it maps the form of payment and transaction codes to display labels. Tickets and PccTotals
 * hold such rows in a SortableBindingList, which sorts in place on whichever property a grid
 * column asks for and then raises one Reset so the grid redraws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using Fenvato.GDTools;

namespace Fenvato.TicketReport
{
    /// <summary>
    /// One line of the ticket report: a ticket issued, exchanged, refunded or voided in a PCC, as
    /// the host's ticket report gives it (one Ticket element of a TicketReport reply).
    /// </summary>
    public class Ticket
    {
        /// <summary>
        /// For rows built in code; every property stays null until set.
        /// </summary>
        public Ticket() { }

        /// <summary>
        /// Reads a Ticket element. The form of payment is the booking's (FOP) unless
        /// useFopFromTicket, when the ticket's own (TktFOP) is taken where it has one; sign-ons
        /// that start with a PCC of pseudoRemovalList lose that PCC.
        /// </summary>
        public Ticket(XmlNode node, string pcc, bool useFopFromTicket, IEnumerable<string> pseudoRemovalList)
        {
            PCC = pcc;
            TicketNumber = Text(node, "TktNum");
            string conjunctionEnd = Text(node, "ConjTktNum");
            // A conjunction ticket gets its range end appended after a dash; without ConjTktNum
            // both forms are equal.
            TicketNumberWCX = conjunctionEnd.Length > 0 ? TicketNumber + "-" + conjunctionEnd : TicketNumber;
            // Drops the first three characters, e.g. 1761234567890 becomes 1234567890; a number of
            // three characters or fewer is kept whole.
            TicketNumberWOCX = TicketNumber.Length > 3 ? TicketNumber.Substring(3) : TicketNumber;
            string issued = Text(node, "IssueDt");
            // IssueDate stays null when the element is absent or blank, so the grid shows no date
            // rather than a default one.
            if (issued.Length > 0)
                IssueDate = Utilities.GetDateTime(issued, null);
            SignOn = RemovePseudo(Text(node, "SON"), pseudoRemovalList);
            // The booker's sign-on goes through the same prefix removal as the ticketing agent's.
            BookerSON = RemovePseudo(Text(node, "BookerSON"), pseudoRemovalList);
            Carrier = Text(node, "AirV");
            PlatingCarrier = Text(node, "PlatingAirV");
            FareType = Text(node, "FareType");
            XmlNode fop = node.SelectSingleNode("FOP");
            if (useFopFromTicket && node.SelectSingleNode("TktFOP") != null)
                fop = node.SelectSingleNode("TktFOP");
            // fop is still null when neither FOP nor TktFOP is present; FormOfPaymentName then
            // gives an empty string.
            FormOfPayment = FormOfPaymentName(fop);
            FormOfPaymentText = Text(fop, "Text");
            FormOfPaymentFreeText = Text(fop, "FreeText");
            PassengerName = Text(node, "PsgrName");
            RecordLocator = Text(node, "RecLoc");
            Currency = Text(node, "Currency");
            // Each amount is null when its element is absent, blank or not a plain
            // invariant-culture number, so a missing fee stays distinct from a zero fee.
            BaseFare = Amount(node, "BaseFare");
            Tax = Amount(node, "Tax");
            TaxBreakup = Text(node, "TaxBreakup");
            Fee = Amount(node, "Fee");
            OBTaxes = Amount(node, "OBTax");
            TotalFare = Amount(node, "TotalFare");
            ComAmount = Amount(node, "Comm");
            AmountDue = Amount(node, "AmtDue");
            // Stored as the display label, and IsVoid depends on this exact label.
            TransactionType = TransactionTypeName(Text(node, "TransType"));
            RefundAmount = Amount(node, "RefundAmt");
            RefundType = Text(node, "RefundType");
            ExchangeAmount = Amount(node, "ExchAmt");
            PrintType = Text(node, "PrintType");
            AgencyPCC = Text(node, "AgencyPCC");
            IATANumber = Text(node, "IATANum");
            FareBase = Text(node, "FareBasis");
            InvoiceNumber = Text(node, "InvoiceNum");
        }

        public string TicketNumber { get; set; }
        /// <summary>With the end of a conjunction ticket range, for example 1761234567890-91.</summary>
        public string TicketNumberWCX { get; set; }
        /// <summary>Without the carrier's three-digit code.</summary>
        public string TicketNumberWOCX { get; set; }
        public DateTime? IssueDate { get; set; }
        public string PCC { get; set; }
        public string SignOn { get; set; }
        public string Carrier { get; set; }
        public string FareType { get; set; }
        /// <summary>"Cash", "Check", "Non Ref", "MS", "Invoice", "PS" or "Credit Card" and the card's vendor.</summary>
        public string FormOfPayment { get; set; }
        public string PassengerName { get; set; }
        public string RecordLocator { get; set; }
        public string Currency { get; set; }
        public double? BaseFare { get; set; }
        public double? Tax { get; set; }
        public string TaxBreakup { get; set; }
        public double? Fee { get; set; }
        public double? OBTaxes { get; set; }
        public double? TotalFare { get; set; }
        public double? ComAmount { get; set; }
        public double? AmountDue { get; set; }
        /// <summary>"TK - Ticket", "EX - Exchange", "RF - Refund", "VD - Void", or the host's code.</summary>
        public string TransactionType { get; set; }
        public double? RefundAmount { get; set; }
        public string RefundType { get; set; }
        public double? ExchangeAmount { get; set; }
        public string PrintType { get; set; }
        public string FormOfPaymentFreeText { get; set; }
        public string FormOfPaymentText { get; set; }
        public string PlatingCarrier { get; set; }
        public string AgencyPCC { get; set; }
        public string IATANumber { get; set; }
        public string FareBase { get; set; }
        public string BookerSON { get; set; }
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Compares against the label TransactionTypeName produces for VD, so changing that label
        /// changes which rows count as void.
        /// </summary>
        public bool IsVoid
        {
            get { return TransactionType == "VD - Void"; }
        }

        /// <summary>
        /// Builds a FOP from the element and maps its PaymentType to the label the grid shows.
        /// </summary>
        private static string FormOfPaymentName(XmlNode fop)
        {
            if (fop == null)
                return string.Empty;
            FOP formOfPayment = new FOP(fop);
            switch (formOfPayment.PaymentType)
            {
                case FOPType.Cash: return "Cash";
                case FOPType.Check: return "Check";
                case FOPType.Nonref: return "Non Ref";
                case FOPType.Miscellaneous: return "MS";
                case FOPType.Invoice: return "Invoice";
                case FOPType.PseudoCash: return "PS";
                // Trim removes the trailing space when VendorCode is empty, leaving just Credit
                // Card.
                case FOPType.CreditCard: return ("Credit Card " + formOfPayment.VendorCode).Trim();
                // The enum's zero value yields an empty label; any other unmapped value falls to
                // the default and shows the enum member's name.
                case 0: return string.Empty;
                default: return formOfPayment.PaymentType.ToString();
            }
        }

        /// <summary>
        /// Unknown codes, including an empty one, pass through unchanged.
        /// </summary>
        private static string TransactionTypeName(string code)
        {
            switch (code)
            {
                case "TK": return "TK - Ticket";
                case "EX": return "EX - Exchange";
                case "RF": return "RF - Refund";
                case "VD": return "VD - Void";
                default: return code;
            }
        }

        /// <summary>
        /// Entries are tried in list order and only the first matching prefix is removed, compared
        /// case-insensitively; empty entries are skipped. With an entry 1ABC, a sign-on 1abcJD
        /// becomes JD, while JD1ABC is left as it is.
        /// </summary>
        private static string RemovePseudo(string signOn, IEnumerable<string> pseudoRemovalList)
        {
            foreach (string pcc in pseudoRemovalList)
            {
                if (pcc.Length > 0 && signOn.StartsWith(pcc, StringComparison.OrdinalIgnoreCase))
                    return signOn.Substring(pcc.Length);
            }
            return signOn;
        }

        private static string Text(XmlNode node, string name)
        {
            // Trims the child's text so padding from the host reaches neither the grid nor the
            // prefix and code comparisons in this class.
            return Utilities.GetChildNodeText(node, name).Trim();
        }

        private static double? Amount(XmlNode node, string name)
        {
            double amount;
            string text = Text(node, name);
            // NumberStyles.Float with the invariant culture accepts 123.45 or -1.5E2 but not a
            // thousands separator, so 1,234.00 becomes null.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out amount))
                return amount;
            return null;
        }
    }

    /// <summary>The tickets of a report, sortable by any column of the grid.</summary>
    public class Tickets : SortableBindingList<Ticket>
    {
    }

    /// <summary>The totals of a report, one per PCC, sortable by any column of the grid.</summary>
    public class PccTotals : SortableBindingList<PccTicketTotal>
    {
    }

    /// <summary>A binding list that sorts on a property of its items, as a bound grid asks.</summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        /// <summary>
        /// Sort state reported to the grid through the Core overrides; set by ApplySortCore and
        /// cleared by RemoveSortCore.
        /// </summary>
        private bool sorted;
        private ListSortDirection direction;
        private PropertyDescriptor sortProperty;

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return sorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return direction; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return sortProperty; }
        }

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection sortDirection)
        {
            // Copies the items so the sort does not run on the list the grid is bound to.
            List<T> items = new List<T>(Items);
            // Compares the property values with the default object comparer: the values must be
            // IComparable, and null sorts before any value.
            Comparison<T> compare = (a, b) => Comparer<object>.Default.Compare(property.GetValue(a), property.GetValue(b));
            // Descending reuses the same comparison with its arguments swapped; List.Sort is not
            // stable, so rows with equal values may change their relative order.
            items.Sort(sortDirection == ListSortDirection.Ascending ? compare : (a, b) => compare(b, a));
            // Writes back through Items, the inner list, which raises no per-item change events;
            // the single Reset below tells the grid to redraw.
            for (int i = 0; i < items.Count; i++)
                Items[i] = items[i];
            sortProperty = property;
            direction = sortDirection;
            sorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Only the sort state is cleared; the items keep their current order.
            sorted = false;
            sortProperty = null;
        }
    }
}

/*
 * Lists the control names for a PNR's form of payment, ticket, filed fare and passenger fields as
 * one flat set of upper-case strings.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class ConfigurationParametersControlName
    {
        /// <summary>
        /// The FOP values from here to CARDHOLDERNAME are the same strings used in
        /// FormOfPaymentControlsConstants and TicketControlsConstants.
        /// </summary>
        public const string FOPTYPE = "FOPTYPE";
        public const string FOPCARDVENDOR = "FOPCARDVENDOR";
        public const string FOPINVOICENUMBER = "FOPINVOICENUMBER";
        public const string FOPCARDNUMBER = "FOPCARDNUMBER";
        public const string FOPEXPIRATIONDATE = "FOPEXPIRATIONDATE";
        public const string FOPNONREFTEXT = "FOPNONREFTEXT";
        /// <summary>
        /// The field name is CARDHOLDERNAME but its value carries the FOP prefix,
        /// FOPCARDHOLDERNAME.
        /// </summary>
        public const string CARDHOLDERNAME = "FOPCARDHOLDERNAME";
        /// <summary>
        /// TICKETNUMBER through ASSOCIATEDSEGMENTS hold the same values as the ticket keys in
        /// TicketControlsConstants.
        /// </summary>
        public const string TICKETNUMBER = "TICKETNUMBER";
        public const string PLATINGCARRIER = "PLATINGCARRIER";
        public const string VENDORLOCATOR = "VENDORLOCATOR";
        public const string TOTALAMOUNT = "TOTALAMOUNT";
        public const string TICKETINGPCC = "TICKETINGPCC";
        public const string ISSUEDATE = "ISSUEDATE";
        public const string ENDORSEMENT = "ENDORSEMENT";
        public const string TOURCODE = "TOURCODE";
        public const string ASSOCIATEDSEGMENTS = "ASSOCIATEDSEGMENTS";
        /// <summary>
        /// From here to CONSTR the values are the same as the filed fare keys in
        /// FiledFareControlsConstants.
        /// </summary>
        public const string FARENUM = "FARENUM";
        public const string CARRIER = "CARRIER";
        public const string PAXSEG = "PAXSEG";
        public const string TOTAL = "TOTAL";
        public const string CUR = "CUR";
        public const string SEG = "SEG";
        public const string PAX = "PAX";
        public const string CONSTR = "CONSTR";
        public const string TEXT = "TEXT";
        public const string PASSENGERNAME = "PASSENGERNAME";
        public const string IDENTIFIER = "IDENTIFIER";
    }
}

/*
 * Holds quote data as plain objects: header values for one fare quote with its list of taxes,
 * per-airport amount items grouped under a quote, single tax entries, and a frequent traveller
 * number. Every value is kept as a string exactly as assigned, with no parsing, validation or
 * conversion, so any numeric or date handling falls to callers. Only FrequentTravellerNumber reads
 * XML itself, pulling three child elements through Utilities.GetChildNodeText; the other classes
 * are filled through their public setters. No class here initialises its list fields, so those
 * lists stay null until a caller assigns them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;


namespace Fenvato.GDTools
{
    /// <summary>
    /// No constructor is declared, so every field starts as null and stays null until its property
    /// is set; readers must expect null for any value the filling code skipped.
    /// </summary>
    public class GeneralQuoteDetails
    {
        /// <summary>
        /// UniqueKey and QuoteNum also appear on PFC, but nothing in this code connects the two
        /// classes, so any matching of a quote to its PFC entries by these values happens in
        /// callers.
        /// </summary>
        string _UniqueKey;
        string _QuoteNum;
        string _QuoteType;
        /// <summary>
        /// Both dates are kept as strings with no date parsing or format check, so comparing or
        /// sorting them as dates needs conversion by the caller.
        /// </summary>
        string _LastTkDt;
        string _QuoteDt;
        string _IntlSaleInd;

        /// <summary>
        /// The base, equivalent and total amounts each come as a currency, amount and
        /// decimal-position triple of strings; nothing in this class combines an amount with its
        /// decimal position or checks that the three parts agree.
        /// </summary>
        string _BaseFareCurrency;
        string _BaseFareAmt;
        string _BaseDecPos;

        string _EquivCurrency;
        string _EquivAmt;
        string _EquivDecPos;

        string _TotCurrency;
        string _TotAmt;
        string _TotDecPos;

        string _LowestOrNUCFare;
        string _ITNum;
        string _RteBasedQuote;
        /// <summary>
        /// M0 through M25 are six independent string fields; no code here relates, orders or
        /// validates them against each other.
        /// </summary>
        string _M0;
        string _M5;
        string _M10;
        string _M15;
        string _M20;
        string _M25;
        string _Spare1;
        string _PrivFQd;
        string _PFOverrides;
        string _FlatFQd;
        string _DirMinApplied;

        string _VATIncInd;
        string _PenApplies;
        string _QuoteBasis;
        /// <summary>
        /// Null until TaxDataTable is assigned, since nothing initialises it; code reading the
        /// taxes should handle a null list as well as an empty one.
        /// </summary>
        List<TaxItem> _TaxDataTable;


        public string UniqueKey
        {
            get { return _UniqueKey; }
            set { _UniqueKey = value; }
        }

        public string QuoteNum
        {
            get { return _QuoteNum; }
            set { _QuoteNum = value; }
        }

        public string QuoteType
        {
            get { return _QuoteType; }
            set { _QuoteType = value; }
        }


        public string LastTkDt
        {
            get { return _LastTkDt; }
            set { _LastTkDt = value; }
        }

        public string QuoteDt
        {
            get { return _QuoteDt; }
            set { _QuoteDt = value; }
        }

        public string IntlSaleInd
        {
            get { return _IntlSaleInd; }
            set { _IntlSaleInd = value; }
        }

        public string BaseFareCurrency
        {
            get { return _BaseFareCurrency; }
            set { _BaseFareCurrency = value; }
        }

        public string BaseFareAmt
        {
            get { return _BaseFareAmt; }
            set { _BaseFareAmt = value; }
        }

        public string BaseDecPos
        {
            get { return _BaseDecPos; }
            set { _BaseDecPos = value; }
        }

        public string EquivCurrency
        {
            get { return _EquivCurrency; }
            set { _EquivCurrency = value; }
        }

        public string EquivAmt
        {
            get { return _EquivAmt; }
            set { _EquivAmt = value; }
        }

        public string EquivDecPos
        {
            get { return _EquivDecPos; }
            set { _EquivDecPos = value; }
        }

        public string TotCurrency
        {
            get { return _TotCurrency; }
            set { _TotCurrency = value; }
        }

        public string TotAmt
        {
            get { return _TotAmt; }
            set { _TotAmt = value; }
        }

        public string TotDecPos
        {
            get { return _TotDecPos; }
            set { _TotDecPos = value; }
        }

        public string LowestOrNUCFare
        {
            get { return _LowestOrNUCFare; }
            set { _LowestOrNUCFare = value; }
        }

        public string ITNum
        {
            get { return _ITNum; }
            set { _ITNum = value; }
        }

        public string RteBasedQuote
        {
            get { return _RteBasedQuote; }
            set { _RteBasedQuote = value; }
        }

        public string M0
        {
            get { return _M0; }
            set { _M0 = value; }
        }

        public string M5
        {
            get { return _M5; }
            set { _M5 = value; }
        }

        public string M10
        {
            get { return _M10; }
            set { _M10 = value; }
        }

        public string M15
        {
            get { return _M15; }
            set { _M15 = value; }
        }

        public string M20
        {
            get { return _M20; }
            set { _M20 = value; }
        }

        public string M25
        {
            get { return _M25; }
            set { _M25 = value; }
        }

        public string Spare1
        {
            get { return _Spare1; }
            set { _Spare1 = value; }
        }

        public string PrivFQd
        {
            get { return _PrivFQd; }
            set { _PrivFQd = value; }
        }

        public string PFOverrides
        {
            get { return _PFOverrides; }
            set { _PFOverrides = value; }
        }

        public string FlatFQd
        {
            get { return _FlatFQd; }
            set { _FlatFQd = value; }
        }

        public string DirMinApplied
        {
            get { return _DirMinApplied; }
            set { _DirMinApplied = value; }
        }

        public string VATIncInd
        {
            get { return _VATIncInd; }
            set { _VATIncInd = value; }
        }

        public string PenApplies
        {
            get { return _PenApplies; }
            set { _PenApplies = value; }
        }

        public string QuoteBasis
        {
            get { return _QuoteBasis; }
            set { _QuoteBasis = value; }
        }

        /// <summary>
        /// A list of Taxes contained in the General Quote Details
        /// </summary>
        public List<TaxItem> TaxDataTable
        {
            // Returns the stored list reference itself, not a copy, so adding or removing items
            // through the returned list changes this object's taxes.
            get { return _TaxDataTable; }
            set { _TaxDataTable = value; }
        }

    }

    /// <summary>
    /// One amount tied to an airport code, with its currency, all as unvalidated strings; instances
    /// are collected in PFC.PFCs.
    /// </summary>
    public class PFCItem 
    {
        #region Private Fields
        string _Airport;
        string _Amt;
        string _Currency;
        #endregion

        public string Airport
        {
            get { return _Airport; }
            set { _Airport = value; }
        }

        public string Amt
        {
            get { return _Amt; }
            set { _Amt = value; }
        }

        public string Currency
        {
            get { return _Currency; }
            set { _Currency = value; }
        }

    }

    /// <summary>
    /// One tax entry as held in GeneralQuoteDetails.TaxDataTable, with code, amount and currency
    /// kept as strings; the list places no uniqueness rule on Code, so the same code can appear
    /// more than once.
    /// </summary>
    public class TaxItem
    {

        private string _Code;
        private string _Amt;
        private string _Currency;

        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        public string Amt
        {
            get { return _Amt; }
            set { _Amt = value; }
        }

        public string Currency
        {
            get { return _Currency; }
            set { _Currency = value; }
        }

    }

    /// <summary>
    /// Groups PFCItem entries under a UniqueKey and QuoteNum pair; like the other classes it has no
    /// constructor, so all three fields start null.
    /// </summary>
    public class PFC
    {
        string _UniqueKey;
        string _QuoteNum;
        List<PFCItem> _PFCs;

        public string UniqueKey
        {
            get { return _UniqueKey; }
            set { _UniqueKey = value; }
        }

        public string QuoteNum
        {
            get { return _QuoteNum; }
            set { _QuoteNum = value; }
        }

        /// <summary>
        /// Hands out and replaces the list reference directly, so callers share the same list with
        /// this object and a null assignment clears it.
        /// </summary>
        public List<PFCItem> PFCs
        {
            get { return _PFCs; }
            set { _PFCs = value; }
        }
    }

    /// <summary>
    /// This class contains the data for a Frequent Traveller Number in a given PNR
    /// </summary>
    public class FrequentTravellerNumber
    {
        /// <summary>
        /// Set from the constructor's pax argument as given, so a null passenger is stored without
        /// any check.
        /// </summary>
        Passenger _AssociatedPassenger;
        string _Vendor;
        string _Number;
        string _Status;

        /// <summary>
        /// Create a new FrequentTravellerNumber from a FreqCust XmlNode.
        /// </summary>
        /// <param name="freqCustNode">A FreqCust XmlNode holding the FreqCustV, FreqCustNum and FreqCustStatus children.</param>
        public FrequentTravellerNumber(XmlNode freqCustNode, Passenger pax)
        {
            // The passenger is assigned first, then each text value goes through its property
            // setter; the stored values are whatever Utilities.GetChildNodeText returns for the
            // FreqCustV, FreqCustNum and FreqCustStatus children, with no further checks or
            // trimming applied here.
            this.AssociatedPassenger = pax;
            this.Vendor = Utilities.GetChildNodeText(freqCustNode, "FreqCustV");
            this.Number = Utilities.GetChildNodeText(freqCustNode, "FreqCustNum");
            this.Status = Utilities.GetChildNodeText(freqCustNode, "FreqCustStatus");
        }

        /// <summary>
        /// The Passenger with whom this Frequent Traveller Number is associated.
        /// </summary>
        public Passenger AssociatedPassenger
        {
            get { return _AssociatedPassenger; }
            set { _AssociatedPassenger = value; }
        }

        /// <summary>
        /// The Vendor code of the airline that administers this Frequent Traveller program.
        /// </summary>
        public string Vendor
        {
            // Stored exactly as read from FreqCustV or as later assigned; nothing here checks it
            // against any list of vendor codes.
            get { return _Vendor; }
            set { _Vendor = value; }
        }

        /// <summary>
        /// The number of this Frequent Traveller.
        /// </summary>
        public string Number
        {
            // Kept as a string, so any leading zeros in the number are preserved as they were
            // read.
            get { return _Number; }
            set { _Number = value; }
        }

        /// <summary>
        /// The status of this Frequent Traveller number.
        /// </summary>
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
    }
}

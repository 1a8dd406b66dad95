/*
 * Holds fare, tax, payment and e-ticket data in plain objects, and two of the types can build
 * themselves from XML nodes. AirFareTaxes reads each TaxData child into an AirFareTax keyed by its
 * Country text. FOP reads an ID or FOPID child to choose the payment type and, for credit cards
 * only, fills the card fields from child elements. The remaining types are property bags that
 * callers fill in directly.
 */
using System;
using System.Xml;
using System.Collections.ObjectModel;

namespace Fenvato.GDTools
{
    public struct FareRuleComponent
    {
        #region Private Members
        private string fareNumber;
        private string startPoint;
        private string endPoint;
        private string fareBasis;
        private string rulesApply;
        private string routesApply;
        private string rulesInfoXml;
        #endregion

        #region Constructors, etc.
        /// <summary>
        /// Every string field other than the fare number starts as "" here, but a struct built with
        /// default or the parameterless constructor leaves all of them null, so callers must not
        /// assume "" in that case.
        /// </summary>
        public FareRuleComponent(string fareNum)
        {
            fareNumber  = fareNum;
            startPoint  = "";
            endPoint    = "";
            fareBasis   = "";
            rulesApply  = "";
            routesApply = "";
            rulesInfoXml = "";
        }
        #endregion

        #region Properties
        public string FareNumber
        {
            get {return fareNumber;}
            set {fareNumber = value;}
        }

        public string StartPoint
        {
            get {return startPoint;}
            set { startPoint = value;}
        }

        public string EndPoint
        {
            get {return endPoint;}
            set {endPoint = value;}
        }

        public string FareBasis
        {
            get {return fareBasis;}
            set {fareBasis = value;}
        }

        public string RulesApply
        {
            get {return rulesApply;}
            set {rulesApply = value;}
        }

        public string RoutesApply
        {
            get {return routesApply;}
            set {routesApply = value;}
        }

        public string RulesInfoXml
        {
            get {return rulesInfoXml;}
            set {rulesInfoXml = value;}
        }
        #endregion
    }

    /// <summary>
    /// The setters are private and the constructor is internal, so code outside this assembly can
    /// read a tax but cannot create or change one; AirFareTaxes builds them.
    /// </summary>
    public class AirFareTax
    {
        #region Properties

        public string Code { get; private set;}
        public double Amount { get; private set;}
        public string Currency { get; private set; }
        public bool IsExempt { get; private set;}
        #endregion

        #region Constructors
        internal AirFareTax(string code, double amount, bool isExempt, string currency)
        {
            this.Code=code;
            this.Amount = amount;
            this.IsExempt=isExempt;
            this.Currency = currency;
        }
        #endregion
    }

    public class AirFareTaxes : KeyedCollection<string, AirFareTax>
    {
        /// <summary>
        /// The key is the Code, which AirFareTaxes takes from each Country element, so a second
        /// TaxData with the same country text makes Add throw an ArgumentException.
        /// </summary>
        protected override string GetKeyForItem(AirFareTax item)
        {
            return item.Code;
        }

        /// <summary>
        /// Becomes true as soon as one TaxData amount is EXEMPTED and is never reset; it stays
        /// false when there are none.
        /// </summary>
        public bool OneOrMoreTaxesAreExempt { get; private set;}

        #region Constructors
        
        internal AirFareTaxes(XmlNode taxDataAryXmlNode, string currency)
        {
            // Only direct TaxData children are read, so a node without them gives an empty
            // collection.
            XmlNodeList taxAry =taxDataAryXmlNode.SelectNodes("TaxData");
            string countryCode=string.Empty;
            bool isExempt;
            double taxAmount=0; // default to ZERO (would be set if tax NOT exempt, but this is for properly initializing the var. )
            string tmpAmt;

            foreach (XmlNode taxNode in taxAry)
            {
                // SelectSingleNode returns null when Country or Amt is absent, and reading
                // InnerText then throws a NullReferenceException.
                countryCode = taxNode.SelectSingleNode("Country").InnerText;

                // The match ignores case, so "Exempted" also counts; an exempt tax is stored with
                // amount 0 rather than being skipped.
                if (taxNode.SelectSingleNode("Amt").InnerText.Equals("EXEMPTED", StringComparison.OrdinalIgnoreCase)) // amt = 9 v (Exemption Code)
                {
                    isExempt=true;
                    taxAmount = 0;
                    OneOrMoreTaxesAreExempt = true;
                }
                else
                {
                    isExempt=false;
                    tmpAmt= taxNode.SelectSingleNode("Amt").InnerText;
                    // The invariant culture makes "12.50" parse as 12.5 whatever the thread
                    // culture is; text that is not a number throws a FormatException.
                    taxAmount = Double.Parse(tmpAmt, System.Globalization.NumberFormatInfo.InvariantInfo);
                }

                // Every tax gets the currency passed to the constructor, not a value read from its
                // own node.
                AirFareTax tax = new AirFareTax(countryCode, taxAmount, isExempt, currency);
                this.Add(tax);
            }
        }
        #endregion
    }

    // Used both for processing a Forms of Payment for outputting and for processing retrieved FOPs.
    public class FOP
    {
        public FOP()
        {
            // blank constructor for when form is being built
        }
        #region Constructors, to be used only for retrieved PNRS
        /// <summary>
        /// The ID child is used first and FOPID only when the ID text is empty. Non-numeric text
        /// makes Convert.ToInt32 throw. An ID of zero or an empty one leaves fopType at its default
        /// and reads no card data.
        /// </summary>
        public FOP(XmlNode fopNode)
        {
            string fopIDAttrib = Utilities.GetChildNodeText(fopNode, "ID");
            if(fopIDAttrib == "")
                fopIDAttrib = Utilities.GetChildNodeText(fopNode, "FOPID");
            int fopID = 0;
            if(fopIDAttrib != "")
                fopID = Convert.ToInt32(fopIDAttrib);
            
            if(fopID != 0)
            {
                // The cast accepts any integer, even one that matches no FOPType member.
                fopType = (FOPType)fopID;
                
                if(fopType == FOPType.CreditCard)
                     buildCreditCardDetails(fopNode);
            }
        }
        #endregion

        private void buildCreditCardDetails(XmlNode fopNode)
        {
            ccVendorCode = Utilities.GetChildNodeText(fopNode, "Vnd");
            ccNumber = Utilities.GetChildNodeText(fopNode, "Acct");
            // PadLeft restores a dropped leading zero, so "325" becomes "0325"; values of four or
            // more characters are unchanged.
            ccExpiryDate = Utilities.GetChildNodeText(fopNode, "ExpDt").PadLeft(4, '0');

            // Each AdditionalInfo carries an ID and a Dt value. ID "1" sets the approval code, "4"
            // the security code, "5" the extended payment and "6" the client reference; other IDs
            // are ignored, and a later entry with the same ID overwrites an earlier one.
            XmlNodeList addInfoNodes = fopNode.SelectNodes("AdditionalInfoAry/AdditionalInfo");
            for(int i=0; i< addInfoNodes.Count; i++)
            {
                XmlNode addInfoNode = addInfoNodes[i];

                string addInfoType = Utilities.GetChildNodeText(addInfoNode, "ID");
                if(addInfoType == "1")
                    ccApprovalCode = Utilities.GetChildNodeText(addInfoNode, "Dt");

                if(addInfoType == "4")
                    ccSecurityCode = Utilities.GetChildNodeText(addInfoNode, "Dt");
                else if(addInfoType == "5")
                    ccExtendedPayment = Utilities.GetChildNodeText(addInfoNode, "Dt");
                else if(addInfoType == "6")
                    ccClientReference = Utilities.GetChildNodeText(addInfoNode, "Dt");
            }
        }

        #region Private Variables
        /// <summary>
        /// Until it is set by the XML constructor or the PaymentType setter, this holds the enum's
        /// default value.
        /// </summary>
        private FOPType fopType;
        // for Credit Card FOP's
        private string ccVendorCode = "";
        /// <summary>
        /// The card fields start as "" so that a card with no matching element, or a non-card
        /// payment, returns empty strings rather than null.
        /// </summary>
        private string ccNumber = "";
        private string ccExpiryDate = "";
        private string ccApprovalCode = "";
        private string ccExtendedPayment = "";
        private string ccClientReference = "";
        private string ccSecurityCode = "";
        #endregion

        #region Public Properties
        public FOPType PaymentType
        {
            get {return fopType;}
            set {fopType = value;}
        }
        public string VendorCode
        {
            get {return ccVendorCode;}
            set {ccVendorCode = value;}
        }
        public string CCNumber
        {
            get {return ccNumber;}
            set {ccNumber = value;}
        }
        public string ExpiryDate
        {
            get {return ccExpiryDate;}
            set {ccExpiryDate = value;}
        }
        public string ApprovalCode
        {
            get {return ccApprovalCode;}
            set {ccApprovalCode = value;}
        }
        public string SecurityCode
        {
            get {return ccSecurityCode;}
            set {ccSecurityCode = value;}
        }
        #endregion
    }

    /// <summary>
    /// It declares no constructor, so it gets only the parameterless one; its card fields are set
    /// through properties, because no XML parsing is inherited. ID, currency and amount are kept as
    /// unparsed strings.
    /// </summary>
    public class RetrievedFOP : FOP
    {
        #region Public Properties

        public string ID { get; set;}
        public string Currency { get; set;}
        public string Amount { get; set;}
        #endregion
    }

    /// <summary>
    /// Dates, times and statuses are kept as the strings supplied, with no parsing or validation.
    /// </summary>
    public class ETicketCoupon
    {
        #region Public Properties

        public int CouponNumber { get; set;}
        public string CouponStatus { get; set;}
        public string Vendor { get; set;}
        public string FlightNumber { get; set;}
        public string BookingClass { get; set;}
        public string StartDateString { get; set;}
        public string StartAirport { get; set;}
        public string EndAirport { get; set;}
        public string StartTimeString { get; set;}
        public string FlightStatus { get; set;}
        public string FareBasis { get; set;}
        public string NotValidBefore { get; set;}
        public string NotValidAfter { get; set;}
        #endregion

    }

    /// <summary>
    /// Adds fare and baggage details to the coupon as raw strings, as with the base coupon.
    /// </summary>
    public class RetrievedETicketCoupon : ETicketCoupon
    {
        public string Currency { get; set;}
        public string Fare { get; set;}
        public string BaggageAllowanceCount { get; set;}
        public string BaggageAllowanceInd { get; set;}
        public string StopOverInd { get; set;}
        public string TkDesignator { get; set;}
    }

    /// <summary>
    /// Links fare construction text to a quote number and a caller-supplied key; nothing here
    /// checks that the key is unique.
    /// </summary>
    public class FareConstruction
    {
        #region Public Properties

        public string UniqueKey { get; set;}
        public string QuoteNum { get; set;}
        public string FareConstructText { get; set;}
        #endregion
    }
}

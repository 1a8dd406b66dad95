/*
 * Copies a billing block from XML into plain settable properties. The constructor reads one named
 * child per property through the shared string and bool extension helpers, and the element is not
 * kept afterward. Later changes to the source XML are therefore not reflected, and callers may
 * overwrite any property after construction.
 */
using System.Xml.Linq;
using Fenvato.Smartpoint.Enterprise.Helpers;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class BillingDetails
    {
        /// <summary>
        /// Takes the element whose named children hold the billing fields. Each read is
        /// independent, so the order of the assignments has no effect on the result. What a missing
        /// or empty child produces is decided by the extension helpers, not by this class.
        /// </summary>
        public BillingDetails(XElement xmlBillingDetails)
        {
            this.AllowDisplay = xmlBillingDetails.GetBoolValueFromElement("AllowDisplay");
            // The property is AllowOverride but the XML element is named AllowOverwrite. Renaming
            // either side without the other changes which value is picked up.
            this.AllowOverride = xmlBillingDetails.GetBoolValueFromElement("AllowOverwrite");
            // Name and address parts are kept as separate raw strings, with no trimming or joining
            // here. For example, AddressFlat and AddressBuildingNumber stay distinct fields.
            this.Title = xmlBillingDetails.GetStringValueFromElement("Title");
            this.FirstName = xmlBillingDetails.GetStringValueFromElement("FirstName");
            this.MiddleName = xmlBillingDetails.GetStringValueFromElement("MiddleName");
            this.LastName = xmlBillingDetails.GetStringValueFromElement("LastName");
            this.AddressCompany = xmlBillingDetails.GetStringValueFromElement("AddressCompany");
            this.AddressFlat = xmlBillingDetails.GetStringValueFromElement("AddressFlat");
            this.AddressBuildingName = xmlBillingDetails.GetStringValueFromElement("AddressBuildingName");
            this.AddressBuildingNumber = xmlBillingDetails.GetStringValueFromElement("AddressBuildingNumber");
            this.AddressStreet = xmlBillingDetails.GetStringValueFromElement("AddressStreet");
            this.AddressLocality = xmlBillingDetails.GetStringValueFromElement("AddressLocality");
            this.AddressCity = xmlBillingDetails.GetStringValueFromElement("AddressCity");
            this.AddressProvince = xmlBillingDetails.GetStringValueFromElement("AddressProvince");
            this.AddressPostCode = xmlBillingDetails.GetStringValueFromElement("AddressPostCode");
            this.AddressCountry = xmlBillingDetails.GetStringValueFromElement("AddressCountry");
            // The card properties drop the CreditCard prefix that the XML element names keep. For
            // example, the CreditCardNumber element fills CardNumber, so the source XML must still
            // use the prefixed names.
            this.CardCompanyName = xmlBillingDetails.GetStringValueFromElement("CreditCardCompanyName");
            this.CardNumber = xmlBillingDetails.GetStringValueFromElement("CreditCardNumber");
            this.CardSecurityCode = xmlBillingDetails.GetStringValueFromElement("CreditCardSecurityCode");
            // Validity and expiry are stored as the strings found in the XML. No date parsing or
            // format check happens here.
            this.CardValidFrom = xmlBillingDetails.GetStringValueFromElement("CreditCardValidFrom");
            this.CardExpiryDate = xmlBillingDetails.GetStringValueFromElement("CreditCardExpiryDate");
            this.CardType = xmlBillingDetails.GetStringValueFromElement("CreditCardType");
            // Issue number is read like the other card fields, as a string, so a value such as 01
            // keeps its leading zero.
            this.CardIssueNumber = xmlBillingDetails.GetStringValueFromElement("CreditCardIssueNumber");
        }

        public bool AllowDisplay { get; set; }

        public bool AllowOverride { get; set; }

        public string Title { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string AddressCompany { get; set; }

        public string AddressFlat { get; set; }

        public string AddressBuildingName { get; set; }

        public string AddressBuildingNumber { get; set; }

        public string AddressStreet { get; set; }

        public string AddressLocality { get; set; }

        public string AddressCity { get; set; }

        public string AddressProvince { get; set; }

        public string AddressPostCode { get; set; }

        public string AddressCountry { get; set; }

        public string CardCompanyName { get; set; }

        public string CardNumber { get; set; }

        public string CardSecurityCode { get; set; }

        public string CardValidFrom { get; set; }

        public string CardExpiryDate { get; set; }

        public string CardType { get; set; }

        public string CardIssueNumber { get; set; }
    }
}

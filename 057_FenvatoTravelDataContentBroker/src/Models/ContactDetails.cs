/*
 * Copies a contact block from XML into settable properties, reading one named child per property
 * through the shared extension helpers. It parallels the billing model's name and address fields
 * but swaps card data for phone parts and two email slots. It also reads no country element. The
 * XML is not kept, so later edits to it are not seen.
 */
using System.Xml.Linq;
using Fenvato.Smartpoint.Enterprise.Helpers;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class ContactDetails
    {
        /// <summary>
        /// Each assignment is an independent lookup on the passed element, so their order does not
        /// matter. Missing-element behaviour comes from the extension helpers.
        /// </summary>
        public ContactDetails(XElement xmlContactDetails)
        {
            this.AllowDisplay = xmlContactDetails.GetBoolValueFromElement("AllowDisplay");
            // Like the billing model, AllowOverride is filled from the element named
            // AllowOverwrite. The XML key must keep that spelling.
            this.AllowOverride = xmlContactDetails.GetBoolValueFromElement("AllowOverwrite");
            this.Title = xmlContactDetails.GetStringValueFromElement("Title");
            this.FirstName = xmlContactDetails.GetStringValueFromElement("FirstName");
            this.MiddleName = xmlContactDetails.GetStringValueFromElement("MiddleName");
            this.LastName = xmlContactDetails.GetStringValueFromElement("LastName");
            this.AddressCompany = xmlContactDetails.GetStringValueFromElement("AddressCompany");
            this.AddressFlat = xmlContactDetails.GetStringValueFromElement("AddressFlat");
            this.AddressBuildingName = xmlContactDetails.GetStringValueFromElement("AddressBuildingName");
            this.AddressBuildingNumber = xmlContactDetails.GetStringValueFromElement("AddressBuildingNumber");
            this.AddressStreet = xmlContactDetails.GetStringValueFromElement("AddressStreet");
            this.AddressLocality = xmlContactDetails.GetStringValueFromElement("AddressLocality");
            this.AddressCity = xmlContactDetails.GetStringValueFromElement("AddressCity");
            this.AddressProvince = xmlContactDetails.GetStringValueFromElement("AddressProvince");
            this.AddressPostCode = xmlContactDetails.GetStringValueFromElement("AddressPostCode");
            // The phone number is held in four separate strings: international code, area code,
            // number and extension. Nothing here combines them into one dialable string, so
            // callers must assemble it themselves.
            this.PhoneInternationalCode = xmlContactDetails.GetStringValueFromElement("PhoneInternationalCode");
            this.PhoneAreaCode = xmlContactDetails.GetStringValueFromElement("PhoneAreaCode");
            this.PhoneNumber = xmlContactDetails.GetStringValueFromElement("PhoneNumber");
            this.PhoneExtension = xmlContactDetails.GetStringValueFromElement("PhoneExtension");
            // Two independent email slots. Email2 is read whether or not Email1 has a value.
            this.Email1 = xmlContactDetails.GetStringValueFromElement("Email1");
            this.Email2 = xmlContactDetails.GetStringValueFromElement("Email2");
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

        public string PhoneInternationalCode { get; set; }

        public string PhoneAreaCode { get; set; }

        public string PhoneNumber { get; set; }

        public string PhoneExtension { get; set; }

        public string Email1 { get; set; }

        public string Email2 { get; set; }
    }
}

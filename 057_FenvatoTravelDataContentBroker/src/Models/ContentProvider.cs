/*
 * Wraps one provider element so callers read typed properties instead of XML. The constructors
 * store the element, then GetProviderInformation copies every setting into properties through
 * private helpers that read either an attribute or a child element. Those helpers fall back to an
 * empty string, false or 0 when the node is missing or empty, and parse other values strictly.
 * Carriers are built only through LoadContentProviderCarrier. BillingDetail, ContactDetail and
 * AgentInformation are not assigned here, so they stay null until set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Fenvato.Smartpoint.Enterprise.Helpers;

namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// ContentProvider models an xml element from the ContentProviderDetails.xml file and serves
    /// to hide this XmlElement.
    /// </summary>	
    public class ContentProvider
    {
        /// <summary>
        /// Source element kept for the private readers. It is null after the parameterless
        /// constructor, so GetProviderInformation must not run on such an instance.
        /// </summary>
        private XElement xmlProviderInfo;

        /// <summary>
        /// Constructor
        /// </summary>        
        public ContentProvider(XElement provider, string countryCode)
        {
            // The element must be stored before GetProviderInformation runs, because every reader
            // dereferences this field. A null provider makes the first read throw
            // NullReferenceException.
            xmlProviderInfo = provider;
            CountryCode = countryCode;

            GetProviderInformation();
        }

        /// <summary>
        /// Constructor
        /// </summary>        
        public ContentProvider(XElement provider)
        {
            xmlProviderInfo = provider;
            // This overload leaves CountryCode null and Carriers unset.
            GetProviderInformation();
        }

        /// <summary>
        /// Constructor that also sets the carriers  
        /// </summary>       
        public ContentProvider(XElement xmlProvider, string countryCode, HashSet<XElement> carriersXml)
            : this(xmlProvider, countryCode)
        {
            // Runs after the chained constructor has filled the scalar settings, and replaces
            // Carriers with a new set.
            LoadContentProviderCarrier(carriersXml);
        }

        /// <summary>
        /// Default constructor for serialization
        /// </summary>
        public ContentProvider()
        {
        }

        public string HostType { get; set; }

        public bool SessionSharedApplied { get; set; }

        public string ProviderType { get; set; }

        public string ProviderName { get; set; }

        public string ProviderUserName { get; set; }

        public string ProviderPassword { get; set; }

        public string ProviderBranch { get; set; }

        public string ProviderEndpoint { get; set; }

        public int ProviderTimeout1 { get; set; }

        public int ProviderTimeout2 { get; set; }

        public int ProviderTimeout3 { get; set; }

        public bool ShopEnabled { get; set; }

        public bool PriceEnabled { get; set; }

        public bool BookEnabled { get; set; }

        public bool ModifyEnabled { get; set; }

        public bool PrePayEnabled { get; set; }

        public int FaresToRender { get; set; }

        public string CountryCode { get; set; }

        public int CachedDataTimeToLive { get; set; }

        public bool IncludeCreditCardFeeInBaseFareAmount { get; set; }

        public string TestModeBookingStatus { get; set; }

        public string CardVerificationUrl { get; set; }

        public bool ProviderCancelEnabled { get; set; }

        public bool ProviderHoldEnabled { get; set; }

        public HashSet<ContentProviderCarrier> Carriers { get; set; }

        public BillingDetails BillingDetail { get; set; }

        public ContactDetails ContactDetail { get; set; }

        public TravelAgentInfo AgentInformation { get; set; }

        public string ProviderCredentialsTypeDescription { get; set; }

        /// <summary>
        /// Builds a fresh set and assigns it only at the end. A null input yields an empty set
        /// rather than null. ContentProviderCarrier does not override equality, so two entries with
        /// the same IataCode are both kept.
        /// </summary>
        public void LoadContentProviderCarrier(HashSet<XElement> carriersXml)
        {
            var carriers = new HashSet<ContentProviderCarrier>();
            if (carriersXml != null)
            {
                foreach (var carrierXml in carriersXml)
                {
                    var carrier = new ContentProviderCarrier(carrierXml);
                    carriers.Add(carrier);
                }
            }

            this.Carriers = carriers;
        }

        /// <summary>
        /// HostType and SessionSharedApplied come from attributes of the provider element, and
        /// everything else comes from child elements. A malformed bool or int value throws here and
        /// aborts construction.
        /// </summary>
        private void GetProviderInformation()
        {
            this.HostType = this.GetStringValueFromElement("Type", true);
            this.SessionSharedApplied = this.GetBoolValueFromElement("SessionSharedProvider", true);

            //Provider details
            this.ProviderType = this.GetStringValueFromElement("ProviderType");
            this.ProviderName = this.GetStringValueFromElement("ProviderName");
            this.ProviderUserName = this.GetStringValueFromElement("ProviderUserName");
            this.ProviderPassword = this.GetStringValueFromElement("ProviderPassword");
            this.ProviderBranch = this.GetStringValueFromElement("ProviderBranch");
            this.ProviderEndpoint = this.GetStringValueFromElement("ProviderEndpoint");
            this.ProviderTimeout1 = this.GetIntValueFromElement("ProviderTimeout1");
            this.ProviderTimeout2 = this.GetIntValueFromElement("ProviderTimeout2");
            this.ProviderTimeout3 = this.GetIntValueFromElement("ProviderTimeout3");
            this.ShopEnabled = this.GetBoolValueFromElement("ProviderShopEnabled");
            this.PriceEnabled = this.GetBoolValueFromElement("ProviderPriceEnabled");
            this.BookEnabled = this.GetBoolValueFromElement("ProviderBookEnabled");
            this.ModifyEnabled = this.GetBoolValueFromElement("ProviderModifyEnabled");
            this.PrePayEnabled = this.GetBoolValueFromElement("ProviderPrePayEnabled");
            // The element NumToRender feeds FaresToRender; the XML name differs from the property.
            this.FaresToRender = this.GetIntValueFromElement("NumToRender");
            this.ProviderCancelEnabled = this.GetBoolValueFromElement("ProviderCancelEnabled");
            this.ProviderHoldEnabled = this.GetBoolValueFromElement("ProviderHoldEnabled");
            this.CachedDataTimeToLive = this.GetIntValueFromElement("CachedDataTimeToLive");

            // Fixed to true and not read from XML, so no configuration value can turn it off.
            this.IncludeCreditCardFeeInBaseFareAmount = true;
            this.TestModeBookingStatus = this.GetStringValueFromElement("TestModeBookingStatus");
            this.CardVerificationUrl = this.GetStringValueFromElement("CardVerificationUrl");

            this.ProviderCredentialsTypeDescription = this.GetStringValueFromElement("ProviderCredentialsTypeDescription");
        }


        /// <summary>
        /// Returns an empty string, never null, when the attribute or element is absent or has an
        /// empty value.
        /// </summary>
        private string GetStringValueFromElement(string elementName, bool isAttribute = false)
        {
            var value = string.Empty;

            if (isAttribute)
            {
                var tag = this.xmlProviderInfo.Attribute(elementName);
                if (tag != null && !string.IsNullOrEmpty(tag.Value))
                {
                    value = tag.Value;
                }
            }
            else
            {
                var tag = this.xmlProviderInfo.Element(elementName);
                if (tag != null && !string.IsNullOrEmpty(tag.Value))
                {
                    value = tag.Value;
                }
            }

            return value;
        }

        /// <summary>
        /// An absent or empty node yields false. Otherwise bool.Parse accepts only true or false,
        /// case-insensitive and trimmed, so a value such as 1 or yes throws FormatException.
        /// </summary>
        private bool GetBoolValueFromElement(string elementName, bool isAttribute = false)
        {
            bool value = false;

            if (isAttribute)
            {
                var tag = this.xmlProviderInfo.Attribute(elementName);
                if (tag != null && !string.IsNullOrEmpty(tag.Value))
                {
                    value = bool.Parse(tag.Value);
                }
            }
            else
            {
                var tag = this.xmlProviderInfo.Element(elementName);
                if (tag != null && !string.IsNullOrEmpty(tag.Value))
                {
                    value = bool.Parse(tag.Value);
                }
            }

            return value;
        }

        /// <summary>
        /// An absent or empty node yields 0. Otherwise int.Parse is applied: "30" gives 30, while
        /// "30s" or a value beyond the Int32 range throws.
        /// </summary>
        private int GetIntValueFromElement(string elementName, bool isAttribute = false)
        {
            int value = 0;

            if (isAttribute)
            {
                var tag = this.xmlProviderInfo.Attribute(elementName);
                if (tag != null && !string.IsNullOrEmpty(tag.Value))
                {
                    value = int.Parse(tag.Value);
                }
            }
            else
            {
                var tag = this.xmlProviderInfo.Element(elementName);
                if (tag != null && !string.IsNullOrEmpty(tag.Value))
                {
                    value = int.Parse(tag.Value);
                }
            }

            return value;
        }
    }
}

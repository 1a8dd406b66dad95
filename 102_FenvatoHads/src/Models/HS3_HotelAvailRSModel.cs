using System;
using System.Xml.Serialization;

namespace Fenvato.Hads.Models
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/HS3", IsNullable = false)]
    public class HS3_HotelAvailRS
    {

        private SourceType sourceField;

        private HS3_HotelAvailRSHotelStays hotelStaysField;

        private HS3_HotelAvailRSCurrencyConversion[] currencyConversionsField;

        private HS3_HotelAvailRSExceptions exceptionsField;

        private string echoTokenField;

        private System.DateTime timeStampField;

        private bool timeStampFieldSpecified;

        private HS3_HotelAvailRSTarget targetField;

        private bool targetFieldSpecified;

        private decimal versionField;

        private string correlationIdField;

        /// <remarks/>
        public SourceType Source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
            }
        }

        /// <remarks/>
        public HS3_HotelAvailRSHotelStays HotelStays
        {
            get
            {
                return this.hotelStaysField;
            }
            set
            {
                this.hotelStaysField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("CurrencyConversion", IsNullable = false)]
        public HS3_HotelAvailRSCurrencyConversion[] CurrencyConversions
        {
            get
            {
                return this.currencyConversionsField;
            }
            set
            {
                this.currencyConversionsField = value;
            }
        }

        /// <remarks/>
        public HS3_HotelAvailRSExceptions Exceptions
        {
            get
            {
                return this.exceptionsField;
            }
            set
            {
                this.exceptionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EchoToken
        {
            get
            {
                return this.echoTokenField;
            }
            set
            {
                this.echoTokenField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime TimeStamp
        {
            get
            {
                return this.timeStampField;
            }
            set
            {
                this.timeStampField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeStampSpecified
        {
            get
            {
                return this.timeStampFieldSpecified;
            }
            set
            {
                this.timeStampFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HS3_HotelAvailRSTarget Target
        {
            get
            {
                return this.targetField;
            }
            set
            {
                this.targetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TargetSpecified
        {
            get
            {
                return this.targetFieldSpecified;
            }
            set
            {
                this.targetFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CorrelationId
        {
            get
            {
                return this.correlationIdField;
            }
            set
            {
                this.correlationIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/HS3")]
    public class SourceType
    {

        private string responseCategoryField;

        private string iSOCurrencyField;

        private string pseudoCityCodeField;

        private string iSOCountryField;

        private string accessProfileField;

        private string userIdField;

        private string passwordField;

        private string iATAField;

        private string gtidField;

        private bool enabledRateCodesField;

        private bool enabledRateCodesFieldSpecified;

        private string providerCodeValueField;

        private string tpfSysIdField;

        private string vendorIdTypeField;

        private string vendorIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ResponseCategory
        {
            get
            {
                return this.responseCategoryField;
            }
            set
            {
                this.responseCategoryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ISOCurrency
        {
            get
            {
                return this.iSOCurrencyField;
            }
            set
            {
                this.iSOCurrencyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PseudoCityCode
        {
            get
            {
                return this.pseudoCityCodeField;
            }
            set
            {
                this.pseudoCityCodeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ISOCountry
        {
            get
            {
                return this.iSOCountryField;
            }
            set
            {
                this.iSOCountryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AccessProfile
        {
            get
            {
                return this.accessProfileField;
            }
            set
            {
                this.accessProfileField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UserId
        {
            get
            {
                return this.userIdField;
            }
            set
            {
                this.userIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IATA
        {
            get
            {
                return this.iATAField;
            }
            set
            {
                this.iATAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Gtid
        {
            get
            {
                return this.gtidField;
            }
            set
            {
                this.gtidField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnabledRateCodes
        {
            get
            {
                return this.enabledRateCodesField;
            }
            set
            {
                this.enabledRateCodesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledRateCodesSpecified
        {
            get
            {
                return this.enabledRateCodesFieldSpecified;
            }
            set
            {
                this.enabledRateCodesFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProviderCodeValue
        {
            get
            {
                return this.providerCodeValueField;
            }
            set
            {
                this.providerCodeValueField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TpfSysId
        {
            get
            {
                return this.tpfSysIdField;
            }
            set
            {
                this.tpfSysIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VendorIdType
        {
            get
            {
                return this.vendorIdTypeField;
            }
            set
            {
                this.vendorIdTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VendorId
        {
            get
            {
                return this.vendorIdField;
            }
            set
            {
                this.vendorIdField = value;
            }
        }

        private string sourceIdTypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SourceIdType
        {
            get
            {
                return this.sourceIdTypeField;
            }
            set
            {
                this.sourceIdTypeField = value;
            }
        }

        private string sourceIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SourceId
        {
            get
            {
                return this.sourceIdField;
            }
            set
            {
                this.sourceIdField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/HS3")]
    public class HS3HeaderType
    {

        private string refreshRateTokenField;

        private string getMorePropertiesTokenField;

        private YesNoType hotelQuickResponseField;

        private bool hotelQuickResponseFieldSpecified;

        private YesNoType refreshRateField;

        private bool refreshRateFieldSpecified;

        private YesNoType getMorePropertiesField;

        private bool getMorePropertiesFieldSpecified;

        /// <remarks/>
        public string RefreshRateToken
        {
            get
            {
                return this.refreshRateTokenField;
            }
            set
            {
                this.refreshRateTokenField = value;
            }
        }

        /// <remarks/>
        public string GetMorePropertiesToken
        {
            get
            {
                return this.getMorePropertiesTokenField;
            }
            set
            {
                this.getMorePropertiesTokenField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNoType HotelQuickResponse
        {
            get
            {
                return this.hotelQuickResponseField;
            }
            set
            {
                this.hotelQuickResponseField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HotelQuickResponseSpecified
        {
            get
            {
                return this.hotelQuickResponseFieldSpecified;
            }
            set
            {
                this.hotelQuickResponseFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNoType RefreshRate
        {
            get
            {
                return this.refreshRateField;
            }
            set
            {
                this.refreshRateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RefreshRateSpecified
        {
            get
            {
                return this.refreshRateFieldSpecified;
            }
            set
            {
                this.refreshRateFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public YesNoType GetMoreProperties
        {
            get
            {
                return this.getMorePropertiesField;
            }
            set
            {
                this.getMorePropertiesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GetMorePropertiesSpecified
        {
            get
            {
                return this.getMorePropertiesFieldSpecified;
            }
            set
            {
                this.getMorePropertiesFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/HS3")]
    public class ReferencePointType
    {

        private string nameField;

        private string cityCodeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CityCode
        {
            get
            {
                return this.cityCodeField;
            }
            set
            {
                this.cityCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/HS3")]
    public class RoomStayCandidateType
    {

        private GuestCountTypeGuestCount[] guestCountsField;

        private RoomAmenityType[] roomAmenityField;

        private string roomClassificationCodeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("GuestCount", IsNullable = false)]
        public GuestCountTypeGuestCount[] GuestCounts
        {
            get
            {
                return this.guestCountsField;
            }
            set
            {
                this.guestCountsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RoomAmenity")]
        public RoomAmenityType[] RoomAmenity
        {
            get
            {
                return this.roomAmenityField;
            }
            set
            {
                this.roomAmenityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RoomClassificationCode
        {
            get
            {
                return this.roomClassificationCodeField;
            }
            set
            {
                this.roomClassificationCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fenvato.com/HS3")]
    public class GuestCountTypeGuestCount
    {

        private string ageQualifyingCodeField;

        private string ageField;

        private string countField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AgeQualifyingCode
        {
            get
            {
                return this.ageQualifyingCodeField;
            }
            set
            {
                this.ageQualifyingCodeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string Age
        {
            get
            {
                return this.ageField;
            }
            set
            {
                this.ageField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string Count
        {
            get
            {
                return this.countField;
            }
            set
            {
                this.countField = value;
            }
        }
    }
}

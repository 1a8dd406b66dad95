namespace Fenvato.TravelData.UniversalApiAir
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/universal_v9_0")]
    public class ProviderReservationInfo
    {
        private ProviderReservationDetails providerReservationDetailsField;

        private string keyField;

        private string providerCodeField;

        private string locatorCodeField;

        private System.DateTime createDateField;

        private System.DateTime hostCreateDateField;

        private bool hostCreateDateFieldSpecified;

        private System.DateTime modifiedDateField;

        private bool importedField;

        private bool importedFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ProviderReservationDetails ProviderReservationDetails
        {
            get
            {
                return this.providerReservationDetailsField;
            }
            set
            {
                this.providerReservationDetailsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProviderCode
        {
            get
            {
                return this.providerCodeField;
            }
            set
            {
                this.providerCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LocatorCode
        {
            get
            {
                return this.locatorCodeField;
            }
            set
            {
                this.locatorCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime CreateDate
        {
            get
            {
                return this.createDateField;
            }
            set
            {
                this.createDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime HostCreateDate
        {
            get
            {
                return this.hostCreateDateField;
            }
            set
            {
                this.hostCreateDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HostCreateDateSpecified
        {
            get
            {
                return this.hostCreateDateFieldSpecified;
            }
            set
            {
                this.hostCreateDateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime ModifiedDate
        {
            get
            {
                return this.modifiedDateField;
            }
            set
            {
                this.modifiedDateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Imported
        {
            get
            {
                return this.importedField;
            }
            set
            {
                this.importedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImportedSpecified
        {
            get
            {
                return this.importedFieldSpecified;
            }
            set
            {
                this.importedFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/universal_v9_0")]
    public class ProviderReservationDetails {
        
        private bool providerReservationDetailField;
        
        private bool providerReservationDetailFieldSpecified;
        
        private bool customCheckField;
        
        private bool customCheckFieldSpecified;
        
        private bool reviewBookingField;
        
        private bool reviewBookingFieldSpecified;
        
        private bool providerProfileField;
        
        private bool providerProfileFieldSpecified;
        
        private bool divideDetailsField;
        
        private bool divideDetailsFieldSpecified;
        
        private bool enhancedItinModifiersField;
        
        private bool enhancedItinModifiersFieldSpecified;
        
        private bool integratedContentField;
        
        private bool integratedContentFieldSpecified;
        
        private bool cruiseField;
        
        private bool cruiseFieldSpecified;
        
        private bool mCOField;
        
        private bool mCOFieldSpecified;
        
        private bool railSegmentField;
        
        private bool railSegmentFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ProviderReservationDetail {
            get {
                return this.providerReservationDetailField;
            }
            set {
                this.providerReservationDetailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProviderReservationDetailSpecified {
            get {
                return this.providerReservationDetailFieldSpecified;
            }
            set {
                this.providerReservationDetailFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CustomCheck {
            get {
                return this.customCheckField;
            }
            set {
                this.customCheckField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomCheckSpecified {
            get {
                return this.customCheckFieldSpecified;
            }
            set {
                this.customCheckFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReviewBooking {
            get {
                return this.reviewBookingField;
            }
            set {
                this.reviewBookingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReviewBookingSpecified {
            get {
                return this.reviewBookingFieldSpecified;
            }
            set {
                this.reviewBookingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ProviderProfile {
            get {
                return this.providerProfileField;
            }
            set {
                this.providerProfileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProviderProfileSpecified {
            get {
                return this.providerProfileFieldSpecified;
            }
            set {
                this.providerProfileFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DivideDetails {
            get {
                return this.divideDetailsField;
            }
            set {
                this.divideDetailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DivideDetailsSpecified {
            get {
                return this.divideDetailsFieldSpecified;
            }
            set {
                this.divideDetailsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnhancedItinModifiers {
            get {
                return this.enhancedItinModifiersField;
            }
            set {
                this.enhancedItinModifiersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnhancedItinModifiersSpecified {
            get {
                return this.enhancedItinModifiersFieldSpecified;
            }
            set {
                this.enhancedItinModifiersFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IntegratedContent {
            get {
                return this.integratedContentField;
            }
            set {
                this.integratedContentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IntegratedContentSpecified {
            get {
                return this.integratedContentFieldSpecified;
            }
            set {
                this.integratedContentFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Cruise {
            get {
                return this.cruiseField;
            }
            set {
                this.cruiseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CruiseSpecified {
            get {
                return this.cruiseFieldSpecified;
            }
            set {
                this.cruiseFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool MCO {
            get {
                return this.mCOField;
            }
            set {
                this.mCOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MCOSpecified {
            get {
                return this.mCOFieldSpecified;
            }
            set {
                this.mCOFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RailSegment {
            get {
                return this.railSegmentField;
            }
            set {
                this.railSegmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RailSegmentSpecified {
            get {
                return this.railSegmentFieldSpecified;
            }
            set {
                this.railSegmentFieldSpecified = value;
            }
        }
    }
}

// Types of the common_v37_0 schema of the hotel service reference that the client code uses
// (the rest of the generated reference is in the files beside this one).
namespace Fenvato.Uapi.HotelService {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class BaseCoreReq : object, System.ComponentModel.INotifyPropertyChanged {

        private BillingPointOfSaleInfo billingPointOfSaleInfoField;

        private OverridePCC overridePCCField;

        private string targetBranchField;

        private string traceIdField;

        private string authorizedByField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public BillingPointOfSaleInfo BillingPointOfSaleInfo {
            get { return this.billingPointOfSaleInfoField; }
            set { this.billingPointOfSaleInfoField = value; this.RaisePropertyChanged("BillingPointOfSaleInfo"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public OverridePCC OverridePCC {
            get { return this.overridePCCField; }
            set { this.overridePCCField = value; this.RaisePropertyChanged("OverridePCC"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TargetBranch {
            get { return this.targetBranchField; }
            set { this.targetBranchField = value; this.RaisePropertyChanged("TargetBranch"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TraceId {
            get { return this.traceIdField; }
            set { this.traceIdField = value; this.RaisePropertyChanged("TraceId"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AuthorizedBy {
            get { return this.authorizedByField; }
            set { this.authorizedByField = value; this.RaisePropertyChanged("AuthorizedBy"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class BaseReq : BaseCoreReq {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class BaseSearchReq : BaseReq {

        private NextResultReference[] nextResultReferenceField;

        [System.Xml.Serialization.XmlElementAttribute("NextResultReference", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public NextResultReference[] NextResultReference {
            get { return this.nextResultReferenceField; }
            set { this.nextResultReferenceField = value; this.RaisePropertyChanged("NextResultReference"); }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class BaseRsp : object, System.ComponentModel.INotifyPropertyChanged {

        private ResponseMessage[] responseMessageField;

        private string traceIdField;

        [System.Xml.Serialization.XmlElementAttribute("ResponseMessage", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public ResponseMessage[] ResponseMessage {
            get { return this.responseMessageField; }
            set { this.responseMessageField = value; this.RaisePropertyChanged("ResponseMessage"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TraceId {
            get { return this.traceIdField; }
            set { this.traceIdField = value; this.RaisePropertyChanged("TraceId"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class BaseSearchRsp : BaseRsp {

        private NextResultReference[] nextResultReferenceField;

        [System.Xml.Serialization.XmlElementAttribute("NextResultReference", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public NextResultReference[] NextResultReference {
            get { return this.nextResultReferenceField; }
            set { this.nextResultReferenceField = value; this.RaisePropertyChanged("NextResultReference"); }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class BillingPointOfSaleInfo : object, System.ComponentModel.INotifyPropertyChanged {

        private string originApplicationField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OriginApplication {
            get { return this.originApplicationField; }
            set { this.originApplicationField = value; this.RaisePropertyChanged("OriginApplication"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class OverridePCC : object, System.ComponentModel.INotifyPropertyChanged {

        private string providerCodeField;

        private string pseudoCityCodeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProviderCode {
            get { return this.providerCodeField; }
            set { this.providerCodeField = value; this.RaisePropertyChanged("ProviderCode"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PseudoCityCode {
            get { return this.pseudoCityCodeField; }
            set { this.pseudoCityCodeField = value; this.RaisePropertyChanged("PseudoCityCode"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class NextResultReference : object, System.ComponentModel.INotifyPropertyChanged {

        private string providerCodeField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProviderCode {
            get { return this.providerCodeField; }
            set { this.providerCodeField = value; this.RaisePropertyChanged("ProviderCode"); }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return this.valueField; }
            set { this.valueField = value; this.RaisePropertyChanged("Value"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class ResponseMessage : object, System.ComponentModel.INotifyPropertyChanged {

        private string codeField;

        private ResponseMessageType typeField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get { return this.codeField; }
            set { this.codeField = value; this.RaisePropertyChanged("Code"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ResponseMessageType Type {
            get { return this.typeField; }
            set { this.typeField = value; this.RaisePropertyChanged("Type"); }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return this.valueField; }
            set { this.valueField = value; this.RaisePropertyChanged("Value"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeResultMessage {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class PermittedProviders : object, System.ComponentModel.INotifyPropertyChanged {

        private Provider providerField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public Provider Provider {
            get { return this.providerField; }
            set { this.providerField = value; this.RaisePropertyChanged("Provider"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class Provider : object, System.ComponentModel.INotifyPropertyChanged {

        private string codeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get { return this.codeField; }
            set { this.codeField = value; this.RaisePropertyChanged("Code"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class CorporateDiscountID : object, System.ComponentModel.INotifyPropertyChanged {

        private bool negotiatedRateCodeField;

        private bool negotiatedRateCodeFieldSpecified;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NegotiatedRateCode {
            get { return this.negotiatedRateCodeField; }
            set { this.negotiatedRateCodeField = value; this.RaisePropertyChanged("NegotiatedRateCode"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NegotiatedRateCodeSpecified {
            get { return this.negotiatedRateCodeFieldSpecified; }
            set { this.negotiatedRateCodeFieldSpecified = value; this.RaisePropertyChanged("NegotiatedRateCodeSpecified"); }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return this.valueField; }
            set { this.valueField = value; this.RaisePropertyChanged("Value"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class LoyaltyCard : object, System.ComponentModel.INotifyPropertyChanged {

        private string supplierCodeField;

        private string cardNumberField;

        private typeProduct supplierTypeField;

        private bool supplierTypeFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SupplierCode {
            get { return this.supplierCodeField; }
            set { this.supplierCodeField = value; this.RaisePropertyChanged("SupplierCode"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CardNumber {
            get { return this.cardNumberField; }
            set { this.cardNumberField = value; this.RaisePropertyChanged("CardNumber"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeProduct SupplierType {
            get { return this.supplierTypeField; }
            set { this.supplierTypeField = value; this.RaisePropertyChanged("SupplierType"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SupplierTypeSpecified {
            get { return this.supplierTypeFieldSpecified; }
            set { this.supplierTypeFieldSpecified = value; this.RaisePropertyChanged("SupplierTypeSpecified"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public enum typeProduct {
        Hotel,
        Other,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public enum typeTrinary {
        @true,
        @false,
        unknown,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeStructuredAddress : object, System.ComponentModel.INotifyPropertyChanged {

        private string[] streetField;

        private string cityField;

        private State stateField;

        private string postalCodeField;

        private string countryField;

        [System.Xml.Serialization.XmlElementAttribute("Street", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public string[] Street {
            get { return this.streetField; }
            set { this.streetField = value; this.RaisePropertyChanged("Street"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public string City {
            get { return this.cityField; }
            set { this.cityField = value; this.RaisePropertyChanged("City"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=2)]
        public State State {
            get { return this.stateField; }
            set { this.stateField = value; this.RaisePropertyChanged("State"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=3)]
        public string PostalCode {
            get { return this.postalCodeField; }
            set { this.postalCodeField = value; this.RaisePropertyChanged("PostalCode"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=4)]
        public string Country {
            get { return this.countryField; }
            set { this.countryField = value; this.RaisePropertyChanged("Country"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class State : object, System.ComponentModel.INotifyPropertyChanged {

        private string valueField;

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get { return this.valueField; }
            set { this.valueField = value; this.RaisePropertyChanged("Value"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class Distance : object, System.ComponentModel.INotifyPropertyChanged {

        private DistanceUnits unitsField;

        private string valueField;

        private string directionField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DistanceUnits Units {
            get { return this.unitsField; }
            set { this.unitsField = value; this.RaisePropertyChanged("Units"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get { return this.valueField; }
            set { this.valueField = value; this.RaisePropertyChanged("Value"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Direction {
            get { return this.directionField; }
            set { this.directionField = value; this.RaisePropertyChanged("Direction"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class CoordinateLocation : object, System.ComponentModel.INotifyPropertyChanged {

        private double latitudeField;

        private double longitudeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double latitude {
            get { return this.latitudeField; }
            set { this.latitudeField = value; this.RaisePropertyChanged("latitude"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double longitude {
            get { return this.longitudeField; }
            set { this.longitudeField = value; this.RaisePropertyChanged("longitude"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class PhoneNumber : object, System.ComponentModel.INotifyPropertyChanged {

        private PhoneNumberType typeField;

        private string numberField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PhoneNumberType Type {
            get { return this.typeField; }
            set { this.typeField = value; this.RaisePropertyChanged("Type"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Number {
            get { return this.numberField; }
            set { this.numberField = value; this.RaisePropertyChanged("Number"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeVendorLocation : object, System.ComponentModel.INotifyPropertyChanged {

        private string providerCodeField;

        private string vendorCodeField;

        private string vendorLocationIDField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProviderCode {
            get { return this.providerCodeField; }
            set { this.providerCodeField = value; this.RaisePropertyChanged("ProviderCode"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VendorCode {
            get { return this.vendorCodeField; }
            set { this.vendorCodeField = value; this.RaisePropertyChanged("VendorCode"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VendorLocationID {
            get { return this.vendorLocationIDField; }
            set { this.vendorLocationIDField = value; this.RaisePropertyChanged("VendorLocationID"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class VendorLocation : typeVendorLocation {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class Keyword : typeKeyword {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class MediaItem : object, System.ComponentModel.INotifyPropertyChanged {

        private string captionField;

        private string typeField;

        private string urlField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string caption {
            get { return this.captionField; }
            set { this.captionField = value; this.RaisePropertyChanged("caption"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get { return this.typeField; }
            set { this.typeField = value; this.RaisePropertyChanged("type"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url {
            get { return this.urlField; }
            set { this.urlField = value; this.RaisePropertyChanged("url"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class HostToken {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeErrorInfo : object, System.ComponentModel.INotifyPropertyChanged {

        private string codeField;

        private string typeField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public string Code {
            get { return this.codeField; }
            set { this.codeField = value; this.RaisePropertyChanged("Code"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public string Type {
            get { return this.typeField; }
            set { this.typeField = value; this.RaisePropertyChanged("Type"); }
        }

        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class ErrorInfo : typeErrorInfo {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeSubKey {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class CabinClass {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class ServiceRuleTypeModifyRules {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class ServiceRuleTypeSecondaryTypeRule {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public enum typeProfileLevel {
        Agent,
        BranchGroup,
        Branch,
        Agency,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeAgentInfo {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeBookingTransactionsAllowed {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeFeeInfo {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeTax {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeTaxInfo {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeProviderReservationDetail {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeOTAKeyword {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typePassengerType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeTimeSpec {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeSearchTimeSpec : typeTimeSpec {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeSearchLocation {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeRateDescription {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class Segment {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class MCOInformation {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class BaseReservation {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeGuaranteeInformation {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeVoucherInformation {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typePaymentCard {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeRemark {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class typeRemarkWithTravelerRef {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    public class SeatAssignment {
    }
}

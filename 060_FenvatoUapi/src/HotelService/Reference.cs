namespace Fenvato.Uapi.HotelService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelSearchModifiersHotelTransportation : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string typeField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
            }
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelMediaLinksReq : BaseReq {
        
        private PermittedProviders permittedProvidersField;
        
        private HotelProperty[] hotelPropertyField;
        
        private bool secureLinksField;
        
        private string sizeCodeField;
        
        private bool richMediaField;
        
        private bool galleryField;
        
        public HotelMediaLinksReq() {
            this.secureLinksField = true;
            this.sizeCodeField = "A";
            this.richMediaField = true;
            this.galleryField = true;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public PermittedProviders PermittedProviders {
            get {
                return this.permittedProvidersField;
            }
            set {
                this.permittedProvidersField = value;
                this.RaisePropertyChanged("PermittedProviders");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("HotelProperty", Order=1)]
        public HotelProperty[] HotelProperty {
            get {
                return this.hotelPropertyField;
            }
            set {
                this.hotelPropertyField = value;
                this.RaisePropertyChanged("HotelProperty");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool SecureLinks {
            get {
                return this.secureLinksField;
            }
            set {
                this.secureLinksField = value;
                this.RaisePropertyChanged("SecureLinks");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("A")]
        public string SizeCode {
            get {
                return this.sizeCodeField;
            }
            set {
                this.sizeCodeField = value;
                this.RaisePropertyChanged("SizeCode");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool RichMedia {
            get {
                return this.richMediaField;
            }
            set {
                this.richMediaField = value;
                this.RaisePropertyChanged("RichMedia");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool Gallery {
            get {
                return this.galleryField;
            }
            set {
                this.galleryField = value;
                this.RaisePropertyChanged("Gallery");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelMediaLinksRsp : BaseRsp {
        
        private HotelPropertyWithMediaItems[] hotelPropertyWithMediaItemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("HotelPropertyWithMediaItems", Order=0)]
        public HotelPropertyWithMediaItems[] HotelPropertyWithMediaItems {
            get {
                return this.hotelPropertyWithMediaItemsField;
            }
            set {
                this.hotelPropertyWithMediaItemsField = value;
                this.RaisePropertyChanged("HotelPropertyWithMediaItems");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelPropertyWithMediaItems : object, System.ComponentModel.INotifyPropertyChanged {
        
        private HotelProperty hotelPropertyField;
        
        private MediaItem[] mediaItemField;
        
        private typeResultMessage[] mediaResultMessageField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public HotelProperty HotelProperty {
            get {
                return this.hotelPropertyField;
            }
            set {
                this.hotelPropertyField = value;
                this.RaisePropertyChanged("HotelProperty");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MediaItem", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public MediaItem[] MediaItem {
            get {
                return this.mediaItemField;
            }
            set {
                this.mediaItemField = value;
                this.RaisePropertyChanged("MediaItem");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MediaResultMessage", Order=2)]
        public typeResultMessage[] MediaResultMessage {
            get {
                return this.mediaResultMessageField;
            }
            set {
                this.mediaResultMessageField = value;
                this.RaisePropertyChanged("MediaResultMessage");
            }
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelSearchAvailabilityAsynchRsp : BaseHotelSearchRsp {
        
        private BaseAsyncProviderSpecificResponse[] asyncProviderSpecificResponseField;
        
        private string searchIdField;
        
        [System.Xml.Serialization.XmlElementAttribute("AsyncProviderSpecificResponse", Order=0)]
        public BaseAsyncProviderSpecificResponse[] AsyncProviderSpecificResponse {
            get {
                return this.asyncProviderSpecificResponseField;
            }
            set {
                this.asyncProviderSpecificResponseField = value;
                this.RaisePropertyChanged("AsyncProviderSpecificResponse");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SearchId {
            get {
                return this.searchIdField;
            }
            set {
                this.searchIdField = value;
                this.RaisePropertyChanged("SearchId");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class HotelSearchAvailabilityAsynchServicePortTypeClient : System.ServiceModel.ClientBase<HotelSearchAvailabilityAsynchServicePortType>, HotelSearchAvailabilityAsynchServicePortType {
        private System.ServiceModel.ClientBase<HotelSearchAvailabilityAsynchServicePortType>.BeginOperationDelegate onBeginserviceDelegate;
        
        private System.ServiceModel.ClientBase<HotelSearchAvailabilityAsynchServicePortType>.EndOperationDelegate onEndserviceDelegate;
        
        private System.Threading.SendOrPostCallback onserviceCompletedDelegate;
        
        public HotelSearchAvailabilityAsynchServicePortTypeClient() {
        }
        
        public HotelSearchAvailabilityAsynchServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public HotelSearchAvailabilityAsynchServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HotelSearchAvailabilityAsynchServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HotelSearchAvailabilityAsynchServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<serviceCompletedEventArgs2> serviceCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        serviceResponse2 HotelSearchAvailabilityAsynchServicePortType.service(serviceRequest2 request) {
            return base.Channel.service(request);
        }
        
        public HotelSearchAvailabilityAsynchRsp service(BaseHotelSearchReq HotelSearchAvailabilityAsynchReq) {
            serviceRequest2 inValue = new serviceRequest2();
            inValue.HotelSearchAvailabilityAsynchReq = HotelSearchAvailabilityAsynchReq;
            serviceResponse2 retVal = ((HotelSearchAvailabilityAsynchServicePortType)(this)).service(inValue);
            return retVal.HotelSearchAvailabilityAsynchRsp;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HotelSearchAvailabilityAsynchServicePortType.Beginservice(serviceRequest2 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginservice(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginservice(BaseHotelSearchReq HotelSearchAvailabilityAsynchReq, System.AsyncCallback callback, object asyncState) {
            serviceRequest2 inValue = new serviceRequest2();
            inValue.HotelSearchAvailabilityAsynchReq = HotelSearchAvailabilityAsynchReq;
            return ((HotelSearchAvailabilityAsynchServicePortType)(this)).Beginservice(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        serviceResponse2 HotelSearchAvailabilityAsynchServicePortType.Endservice(System.IAsyncResult result) {
            return base.Channel.Endservice(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public HotelSearchAvailabilityAsynchRsp Endservice(System.IAsyncResult result) {
            serviceResponse2 retVal = ((HotelSearchAvailabilityAsynchServicePortType)(this)).Endservice(result);
            return retVal.HotelSearchAvailabilityAsynchRsp;
        }
        
        private System.IAsyncResult OnBeginservice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BaseHotelSearchReq HotelSearchAvailabilityAsynchReq = ((BaseHotelSearchReq)(inValues[0]));
            return this.Beginservice(HotelSearchAvailabilityAsynchReq, callback, asyncState);
        }
        
        private object[] OnEndservice(System.IAsyncResult result) {
            HotelSearchAvailabilityAsynchRsp retVal = this.Endservice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnserviceCompleted(object state) {
            if ((this.serviceCompleted != null)) {
                System.ServiceModel.ClientBase<HotelSearchAvailabilityAsynchServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HotelSearchAvailabilityAsynchServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.serviceCompleted(this, new serviceCompletedEventArgs2(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void serviceAsync(BaseHotelSearchReq HotelSearchAvailabilityAsynchReq) {
            this.serviceAsync(HotelSearchAvailabilityAsynchReq, null);
        }
        
        public void serviceAsync(BaseHotelSearchReq HotelSearchAvailabilityAsynchReq, object userState) {
            if ((this.onBeginserviceDelegate == null)) {
                this.onBeginserviceDelegate = new System.ServiceModel.ClientBase<HotelSearchAvailabilityAsynchServicePortType>.BeginOperationDelegate(this.OnBeginservice);
            }
            if ((this.onEndserviceDelegate == null)) {
                this.onEndserviceDelegate = new System.ServiceModel.ClientBase<HotelSearchAvailabilityAsynchServicePortType>.EndOperationDelegate(this.OnEndservice);
            }
            if ((this.onserviceCompletedDelegate == null)) {
                this.onserviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnserviceCompleted);
            }
            base.InvokeAsync(this.onBeginserviceDelegate, new object[] {
                        HotelSearchAvailabilityAsynchReq}, this.onEndserviceDelegate, this.onserviceCompletedDelegate, userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelDetailsReq : BaseHotelDetailsReq {
        
        private HostToken hostTokenField;
        
        private NextResultReference nextResultReferenceField;
        
        private bool returnMediaLinksField;
        
        private bool returnGuestReviewsField;
        
        private string policyReferenceField;
        
        private bool returnPolicyExclusionField;
        
        public HotelDetailsReq() {
            this.returnMediaLinksField = false;
            this.returnGuestReviewsField = false;
            this.returnPolicyExclusionField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public HostToken HostToken {
            get {
                return this.hostTokenField;
            }
            set {
                this.hostTokenField = value;
                this.RaisePropertyChanged("HostToken");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public NextResultReference NextResultReference {
            get {
                return this.nextResultReferenceField;
            }
            set {
                this.nextResultReferenceField = value;
                this.RaisePropertyChanged("NextResultReference");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReturnMediaLinks {
            get {
                return this.returnMediaLinksField;
            }
            set {
                this.returnMediaLinksField = value;
                this.RaisePropertyChanged("ReturnMediaLinks");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReturnGuestReviews {
            get {
                return this.returnGuestReviewsField;
            }
            set {
                this.returnGuestReviewsField = value;
                this.RaisePropertyChanged("ReturnGuestReviews");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PolicyReference {
            get {
                return this.policyReferenceField;
            }
            set {
                this.policyReferenceField = value;
                this.RaisePropertyChanged("PolicyReference");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReturnPolicyExclusion {
            get {
                return this.returnPolicyExclusionField;
            }
            set {
                this.returnPolicyExclusionField = value;
                this.RaisePropertyChanged("ReturnPolicyExclusion");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelDetailsRsp : BaseRsp {
        
        private NextResultReference nextResultReferenceField;
        
        private HostToken hostTokenField;
        
        private object[] itemsField;
        
        private GuestReviewsComments[] guestReviewsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public NextResultReference NextResultReference {
            get {
                return this.nextResultReferenceField;
            }
            set {
                this.nextResultReferenceField = value;
                this.RaisePropertyChanged("NextResultReference");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public HostToken HostToken {
            get {
                return this.hostTokenField;
            }
            set {
                this.hostTokenField = value;
                this.RaisePropertyChanged("HostToken");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AggregatorHotelDetails", typeof(HotelDetailsRspAggregatorHotelDetails), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("HotelAlternateProperties", typeof(HotelAlternateProperties), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("RequestedHotelDetails", typeof(RequestedHotelDetails), Order=2)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Comments", IsNullable=false)]
        public GuestReviewsComments[] GuestReviews {
            get {
                return this.guestReviewsField;
            }
            set {
                this.guestReviewsField = value;
                this.RaisePropertyChanged("GuestReviews");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelDetailsRspAggregatorHotelDetails : typeHotelDetails {

        private string aggregatorField;

        private string aggregatorNameField;

        private string rulesAndRestrictionField;

        private string termsAndConditionsField;

        private bool supportsPaymentField;

        private bool supportsPaymentFieldSpecified;

        private string commissionModelField;

        private string multiRoomSupportField;

        private bool supportsChildrenField;

        private bool supportsChildrenFieldSpecified;

        private string childStartAgeField;

        private string adultStartAgeField;

        private string maxChildrenPerRoomField;

        private string phoneNumberField;

        private string areaCodeField;

        private string countryCodeField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Aggregator {
            get {
                return this.aggregatorField;
            }
            set {
                this.aggregatorField = value;
                this.RaisePropertyChanged("Aggregator");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AggregatorName {
            get {
                return this.aggregatorNameField;
            }
            set {
                this.aggregatorNameField = value;
                this.RaisePropertyChanged("AggregatorName");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RulesAndRestriction {
            get {
                return this.rulesAndRestrictionField;
            }
            set {
                this.rulesAndRestrictionField = value;
                this.RaisePropertyChanged("RulesAndRestriction");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TermsAndConditions {
            get {
                return this.termsAndConditionsField;
            }
            set {
                this.termsAndConditionsField = value;
                this.RaisePropertyChanged("TermsAndConditions");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SupportsPayment {
            get {
                return this.supportsPaymentField;
            }
            set {
                this.supportsPaymentField = value;
                this.RaisePropertyChanged("SupportsPayment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SupportsPaymentSpecified {
            get {
                return this.supportsPaymentFieldSpecified;
            }
            set {
                this.supportsPaymentFieldSpecified = value;
                this.RaisePropertyChanged("SupportsPaymentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CommissionModel {
            get {
                return this.commissionModelField;
            }
            set {
                this.commissionModelField = value;
                this.RaisePropertyChanged("CommissionModel");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MultiRoomSupport {
            get {
                return this.multiRoomSupportField;
            }
            set {
                this.multiRoomSupportField = value;
                this.RaisePropertyChanged("MultiRoomSupport");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SupportsChildren {
            get {
                return this.supportsChildrenField;
            }
            set {
                this.supportsChildrenField = value;
                this.RaisePropertyChanged("SupportsChildren");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SupportsChildrenSpecified {
            get {
                return this.supportsChildrenFieldSpecified;
            }
            set {
                this.supportsChildrenFieldSpecified = value;
                this.RaisePropertyChanged("SupportsChildrenSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string ChildStartAge {
            get {
                return this.childStartAgeField;
            }
            set {
                this.childStartAgeField = value;
                this.RaisePropertyChanged("ChildStartAge");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string AdultStartAge {
            get {
                return this.adultStartAgeField;
            }
            set {
                this.adultStartAgeField = value;
                this.RaisePropertyChanged("AdultStartAge");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="nonNegativeInteger")]
        public string MaxChildrenPerRoom {
            get {
                return this.maxChildrenPerRoomField;
            }
            set {
                this.maxChildrenPerRoomField = value;
                this.RaisePropertyChanged("MaxChildrenPerRoom");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
                this.RaisePropertyChanged("PhoneNumber");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AreaCode {
            get {
                return this.areaCodeField;
            }
            set {
                this.areaCodeField = value;
                this.RaisePropertyChanged("AreaCode");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
                this.RaisePropertyChanged("CountryCode");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelAlternateProperties : object, System.ComponentModel.INotifyPropertyChanged {

        private HotelProperty[] hotelPropertyField;

        [System.Xml.Serialization.XmlElementAttribute("HotelProperty", Order = 0)]
        public HotelProperty[] HotelProperty {
            get {
                return this.hotelPropertyField;
            }
            set {
                this.hotelPropertyField = value;
                this.RaisePropertyChanged("HotelProperty");
            }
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
    
}

namespace Fenvato.Uapi.HotelService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class HotelUpsellSearchServicePortTypeClient : System.ServiceModel.ClientBase<HotelUpsellSearchServicePortType>, HotelUpsellSearchServicePortType {
        
        private System.ServiceModel.ClientBase<HotelUpsellSearchServicePortType>.BeginOperationDelegate onBeginserviceDelegate;
        
        private System.ServiceModel.ClientBase<HotelUpsellSearchServicePortType>.EndOperationDelegate onEndserviceDelegate;
        
        private System.Threading.SendOrPostCallback onserviceCompletedDelegate;
        
        public HotelUpsellSearchServicePortTypeClient() {
        }
        
        public HotelUpsellSearchServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public HotelUpsellSearchServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HotelUpsellSearchServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HotelUpsellSearchServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<serviceCompletedEventArgs6> serviceCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        serviceResponse6 HotelUpsellSearchServicePortType.service(serviceRequest6 request) {
            return base.Channel.service(request);
        }
        
        public HotelUpsellDetailsRsp service(HotelUpsellDetailsReq HotelUpsellDetailsReq) {
            serviceRequest6 inValue = new serviceRequest6();
            inValue.HotelUpsellDetailsReq = HotelUpsellDetailsReq;
            serviceResponse6 retVal = ((HotelUpsellSearchServicePortType)(this)).service(inValue);
            return retVal.HotelUpsellDetailsRsp;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HotelUpsellSearchServicePortType.Beginservice(serviceRequest6 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginservice(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginservice(HotelUpsellDetailsReq HotelUpsellDetailsReq, System.AsyncCallback callback, object asyncState) {
            serviceRequest6 inValue = new serviceRequest6();
            inValue.HotelUpsellDetailsReq = HotelUpsellDetailsReq;
            return ((HotelUpsellSearchServicePortType)(this)).Beginservice(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        serviceResponse6 HotelUpsellSearchServicePortType.Endservice(System.IAsyncResult result) {
            return base.Channel.Endservice(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public HotelUpsellDetailsRsp Endservice(System.IAsyncResult result) {
            serviceResponse6 retVal = ((HotelUpsellSearchServicePortType)(this)).Endservice(result);
            return retVal.HotelUpsellDetailsRsp;
        }
        
        private System.IAsyncResult OnBeginservice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            HotelUpsellDetailsReq HotelUpsellDetailsReq = ((HotelUpsellDetailsReq)(inValues[0]));
            return this.Beginservice(HotelUpsellDetailsReq, callback, asyncState);
        }
        
        private object[] OnEndservice(System.IAsyncResult result) {
            HotelUpsellDetailsRsp retVal = this.Endservice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnserviceCompleted(object state) {
            if ((this.serviceCompleted != null)) {
                System.ServiceModel.ClientBase<HotelUpsellSearchServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HotelUpsellSearchServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.serviceCompleted(this, new serviceCompletedEventArgs6(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void serviceAsync(HotelUpsellDetailsReq HotelUpsellDetailsReq) {
            this.serviceAsync(HotelUpsellDetailsReq, null);
        }
        
        public void serviceAsync(HotelUpsellDetailsReq HotelUpsellDetailsReq, object userState) {
            if ((this.onBeginserviceDelegate == null)) {
                this.onBeginserviceDelegate = new System.ServiceModel.ClientBase<HotelUpsellSearchServicePortType>.BeginOperationDelegate(this.OnBeginservice);
            }
            if ((this.onEndserviceDelegate == null)) {
                this.onEndserviceDelegate = new System.ServiceModel.ClientBase<HotelUpsellSearchServicePortType>.EndOperationDelegate(this.OnEndservice);
            }
            if ((this.onserviceCompletedDelegate == null)) {
                this.onserviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnserviceCompleted);
            }
            base.InvokeAsync(this.onBeginserviceDelegate, new object[] {
                        HotelUpsellDetailsReq}, this.onEndserviceDelegate, this.onserviceCompletedDelegate, userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelKeywordReq : BaseReq {
        
        private Keyword[] keywordField;
        
        private PermittedProviders permittedProvidersField;
        
        private string hotelChainField;
        
        private string hotelCodeField;
        
        private System.DateTime checkinDateField;
        
        private bool checkinDateFieldSpecified;
        
        private bool returnKeywordListField;
        
        private bool returnKeywordListFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("Keyword", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public Keyword[] Keyword {
            get {
                return this.keywordField;
            }
            set {
                this.keywordField = value;
                this.RaisePropertyChanged("Keyword");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public PermittedProviders PermittedProviders {
            get {
                return this.permittedProvidersField;
            }
            set {
                this.permittedProvidersField = value;
                this.RaisePropertyChanged("PermittedProviders");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HotelChain {
            get {
                return this.hotelChainField;
            }
            set {
                this.hotelChainField = value;
                this.RaisePropertyChanged("HotelChain");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HotelCode {
            get {
                return this.hotelCodeField;
            }
            set {
                this.hotelCodeField = value;
                this.RaisePropertyChanged("HotelCode");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime CheckinDate {
            get {
                return this.checkinDateField;
            }
            set {
                this.checkinDateField = value;
                this.RaisePropertyChanged("CheckinDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CheckinDateSpecified {
            get {
                return this.checkinDateFieldSpecified;
            }
            set {
                this.checkinDateFieldSpecified = value;
                this.RaisePropertyChanged("CheckinDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnKeywordList {
            get {
                return this.returnKeywordListField;
            }
            set {
                this.returnKeywordListField = value;
                this.RaisePropertyChanged("ReturnKeywordList");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnKeywordListSpecified {
            get {
                return this.returnKeywordListFieldSpecified;
            }
            set {
                this.returnKeywordListFieldSpecified = value;
                this.RaisePropertyChanged("ReturnKeywordListSpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelKeywordRsp : BaseRsp {
        
        private object[] marketingInformationField;
        
        private Keyword[] keywordField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Text", IsNullable=false)]
        public object[] MarketingInformation {
            get {
                return this.marketingInformationField;
            }
            set {
                this.marketingInformationField = value;
                this.RaisePropertyChanged("MarketingInformation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Keyword", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public Keyword[] Keyword {
            get {
                return this.keywordField;
            }
            set {
                this.keywordField = value;
                this.RaisePropertyChanged("Keyword");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelSuperShopperRsp : BaseSearchRsp {
        
        private VendorLocation[] vendorLocationField;
        
        private HotelSuperShopperResults[] hotelSuperShopperResultsField;
        
        private QuickResponse quickResponseField;
        
        [System.Xml.Serialization.XmlElementAttribute("VendorLocation", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public VendorLocation[] VendorLocation {
            get {
                return this.vendorLocationField;
            }
            set {
                this.vendorLocationField = value;
                this.RaisePropertyChanged("VendorLocation");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("HotelSuperShopperResults", Order=1)]
        public HotelSuperShopperResults[] HotelSuperShopperResults {
            get {
                return this.hotelSuperShopperResultsField;
            }
            set {
                this.hotelSuperShopperResultsField = value;
                this.RaisePropertyChanged("HotelSuperShopperResults");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public QuickResponse QuickResponse {
            get {
                return this.quickResponseField;
            }
            set {
                this.quickResponseField = value;
                this.RaisePropertyChanged("QuickResponse");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class RetrieveHotelSearchAvailabilityReq : BaseReq {
        
        private string searchIdField;
        
        private string providerCodeField;
        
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ProviderCode {
            get {
                return this.providerCodeField;
            }
            set {
                this.providerCodeField = value;
                this.RaisePropertyChanged("ProviderCode");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class RetrieveHotelSearchAvailabilityRsp : BaseHotelSearchRsp {
        
        private BaseAsyncProviderSpecificResponse[] asyncProviderSpecificResponseField;
        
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RetrieveHotelSearchAvailabilityServicePortTypeClient : System.ServiceModel.ClientBase<RetrieveHotelSearchAvailabilityServicePortType>, RetrieveHotelSearchAvailabilityServicePortType {
        
        private System.ServiceModel.ClientBase<RetrieveHotelSearchAvailabilityServicePortType>.BeginOperationDelegate onBeginserviceDelegate;
        
        private System.ServiceModel.ClientBase<RetrieveHotelSearchAvailabilityServicePortType>.EndOperationDelegate onEndserviceDelegate;
        
        private System.Threading.SendOrPostCallback onserviceCompletedDelegate;
        
        public RetrieveHotelSearchAvailabilityServicePortTypeClient() {
        }
        
        public RetrieveHotelSearchAvailabilityServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RetrieveHotelSearchAvailabilityServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RetrieveHotelSearchAvailabilityServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RetrieveHotelSearchAvailabilityServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<serviceCompletedEventArgs8> serviceCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        serviceResponse8 RetrieveHotelSearchAvailabilityServicePortType.service(serviceRequest8 request) {
            return base.Channel.service(request);
        }
        
        public RetrieveHotelSearchAvailabilityRsp service(RetrieveHotelSearchAvailabilityReq RetrieveHotelSearchAvailabilityReq) {
            serviceRequest8 inValue = new serviceRequest8();
            inValue.RetrieveHotelSearchAvailabilityReq = RetrieveHotelSearchAvailabilityReq;
            serviceResponse8 retVal = ((RetrieveHotelSearchAvailabilityServicePortType)(this)).service(inValue);
            return retVal.RetrieveHotelSearchAvailabilityRsp;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult RetrieveHotelSearchAvailabilityServicePortType.Beginservice(serviceRequest8 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.Beginservice(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult Beginservice(RetrieveHotelSearchAvailabilityReq RetrieveHotelSearchAvailabilityReq, System.AsyncCallback callback, object asyncState) {
            serviceRequest8 inValue = new serviceRequest8();
            inValue.RetrieveHotelSearchAvailabilityReq = RetrieveHotelSearchAvailabilityReq;
            return ((RetrieveHotelSearchAvailabilityServicePortType)(this)).Beginservice(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        serviceResponse8 RetrieveHotelSearchAvailabilityServicePortType.Endservice(System.IAsyncResult result) {
            return base.Channel.Endservice(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RetrieveHotelSearchAvailabilityRsp Endservice(System.IAsyncResult result) {
            serviceResponse8 retVal = ((RetrieveHotelSearchAvailabilityServicePortType)(this)).Endservice(result);
            return retVal.RetrieveHotelSearchAvailabilityRsp;
        }
        
        private System.IAsyncResult OnBeginservice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RetrieveHotelSearchAvailabilityReq RetrieveHotelSearchAvailabilityReq = ((RetrieveHotelSearchAvailabilityReq)(inValues[0]));
            return this.Beginservice(RetrieveHotelSearchAvailabilityReq, callback, asyncState);
        }
        
        private object[] OnEndservice(System.IAsyncResult result) {
            RetrieveHotelSearchAvailabilityRsp retVal = this.Endservice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnserviceCompleted(object state) {
            if ((this.serviceCompleted != null)) {
                System.ServiceModel.ClientBase<RetrieveHotelSearchAvailabilityServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<RetrieveHotelSearchAvailabilityServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.serviceCompleted(this, new serviceCompletedEventArgs8(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void serviceAsync(RetrieveHotelSearchAvailabilityReq RetrieveHotelSearchAvailabilityReq) {
            this.serviceAsync(RetrieveHotelSearchAvailabilityReq, null);
        }
        
        public void serviceAsync(RetrieveHotelSearchAvailabilityReq RetrieveHotelSearchAvailabilityReq, object userState) {
            if ((this.onBeginserviceDelegate == null)) {
                this.onBeginserviceDelegate = new System.ServiceModel.ClientBase<RetrieveHotelSearchAvailabilityServicePortType>.BeginOperationDelegate(this.OnBeginservice);
            }
            if ((this.onEndserviceDelegate == null)) {
                this.onEndserviceDelegate = new System.ServiceModel.ClientBase<RetrieveHotelSearchAvailabilityServicePortType>.EndOperationDelegate(this.OnEndservice);
            }
            if ((this.onserviceCompletedDelegate == null)) {
                this.onserviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnserviceCompleted);
            }
            base.InvokeAsync(this.onBeginserviceDelegate, new object[] {
                        RetrieveHotelSearchAvailabilityReq}, this.onEndserviceDelegate, this.onserviceCompletedDelegate, userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelSuperShopperResults : object, System.ComponentModel.INotifyPropertyChanged {
        
        private HotelProperty hotelPropertyField;
        
        private HotelDetailItem[] hotelDetailItemField;
        
        private HotelRateDetail[] hotelRateDetailField;
        
        private typeResultMessage[] hotelResultsErrorField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("HotelDetailItem", Order=1)]
        public HotelDetailItem[] HotelDetailItem {
            get {
                return this.hotelDetailItemField;
            }
            set {
                this.hotelDetailItemField = value;
                this.RaisePropertyChanged("HotelDetailItem");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("HotelRateDetail", Order=2)]
        public HotelRateDetail[] HotelRateDetail {
            get {
                return this.hotelRateDetailField;
            }
            set {
                this.hotelRateDetailField = value;
                this.RaisePropertyChanged("HotelRateDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("HotelResultsError", Order=3)]
        public typeResultMessage[] HotelResultsError {
            get {
                return this.hotelResultsErrorField;
            }
            set {
                this.hotelResultsErrorField = value;
                this.RaisePropertyChanged("HotelResultsError");
            }
        }
        
        [field:System.NonSerializedAttribute()]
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
    public class HotelSuperShopperReq : BaseSearchReq {
        
        private HotelSearchLocation hotelSearchLocationField;
        
        private HotelSearchModifiers hotelSearchModifiersField;
        
        private HotelStay hotelStayField;
        
        private QuickResponse quickResponseField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public HotelSearchLocation HotelSearchLocation {
            get {
                return this.hotelSearchLocationField;
            }
            set {
                this.hotelSearchLocationField = value;
                this.RaisePropertyChanged("HotelSearchLocation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public HotelSearchModifiers HotelSearchModifiers {
            get {
                return this.hotelSearchModifiersField;
            }
            set {
                this.hotelSearchModifiersField = value;
                this.RaisePropertyChanged("HotelSearchModifiers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public HotelStay HotelStay {
            get {
                return this.hotelStayField;
            }
            set {
                this.hotelStayField = value;
                this.RaisePropertyChanged("HotelStay");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public QuickResponse QuickResponse {
            get {
                return this.quickResponseField;
            }
            set {
                this.quickResponseField = value;
                this.RaisePropertyChanged("QuickResponse");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class QuickResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool fastResultField;
        
        private bool fastResultFieldSpecified;
        
        private string moreTokenField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FastResult {
            get {
                return this.fastResultField;
            }
            set {
                this.fastResultField = value;
                this.RaisePropertyChanged("FastResult");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FastResultSpecified {
            get {
                return this.fastResultFieldSpecified;
            }
            set {
                this.fastResultFieldSpecified = value;
                this.RaisePropertyChanged("FastResultSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MoreToken {
            get {
                return this.moreTokenField;
            }
            set {
                this.moreTokenField = value;
                this.RaisePropertyChanged("MoreToken");
            }
        }

        [field:System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

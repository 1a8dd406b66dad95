// Types of the hotel_v37_0 schema of the hotel service reference that the client code uses
// (the rest of the generated reference is in the files beside this one).
namespace Fenvato.Uapi.HotelService {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class BaseHotelSearchReq : BaseSearchReq {

        private HotelSearchLocation hotelSearchLocationField;

        private HotelSearchModifiers hotelSearchModifiersField;

        private HotelStay hotelStayField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public HotelSearchLocation HotelSearchLocation {
            get { return this.hotelSearchLocationField; }
            set { this.hotelSearchLocationField = value; this.RaisePropertyChanged("HotelSearchLocation"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public HotelSearchModifiers HotelSearchModifiers {
            get { return this.hotelSearchModifiersField; }
            set { this.hotelSearchModifiersField = value; this.RaisePropertyChanged("HotelSearchModifiers"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public HotelStay HotelStay {
            get { return this.hotelStayField; }
            set { this.hotelStayField = value; this.RaisePropertyChanged("HotelStay"); }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelSearchAvailabilityReq : BaseHotelSearchReq {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class BaseHotelSearchRsp : BaseSearchRsp {

        private HotelSearchResult[] hotelSearchResultField;

        [System.Xml.Serialization.XmlElementAttribute("HotelSearchResult", Order=0)]
        public HotelSearchResult[] HotelSearchResult {
            get { return this.hotelSearchResultField; }
            set { this.hotelSearchResultField = value; this.RaisePropertyChanged("HotelSearchResult"); }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelSearchResult : object, System.ComponentModel.INotifyPropertyChanged {

        private HotelProperty[] hotelPropertyField;

        [System.Xml.Serialization.XmlElementAttribute("HotelProperty", Order=0)]
        public HotelProperty[] HotelProperty {
            get { return this.hotelPropertyField; }
            set { this.hotelPropertyField = value; this.RaisePropertyChanged("HotelProperty"); }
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class BaseHotelDetailsReq : BaseReq {

        private HotelProperty hotelPropertyField;

        private HotelDetailsModifiers hotelDetailsModifiersField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public HotelProperty HotelProperty {
            get { return this.hotelPropertyField; }
            set { this.hotelPropertyField = value; this.RaisePropertyChanged("HotelProperty"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public HotelDetailsModifiers HotelDetailsModifiers {
            get { return this.hotelDetailsModifiersField; }
            set { this.hotelDetailsModifiersField = value; this.RaisePropertyChanged("HotelDetailsModifiers"); }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelRulesReq : BaseReq {

        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("HotelRulesLookup", typeof(HotelRulesReqHotelRulesLookup), Order=0)]
        public object Item {
            get { return this.itemField; }
            set { this.itemField = value; this.RaisePropertyChanged("Item"); }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelRulesReqHotelRulesLookup : object, System.ComponentModel.INotifyPropertyChanged {

        private HotelProperty hotelPropertyField;

        private HotelStay hotelStayField;

        private HotelRulesModifiers hotelRulesModifiersField;

        private string baseField;

        private string ratePlanTypeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public HotelProperty HotelProperty {
            get { return this.hotelPropertyField; }
            set { this.hotelPropertyField = value; this.RaisePropertyChanged("HotelProperty"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public HotelStay HotelStay {
            get { return this.hotelStayField; }
            set { this.hotelStayField = value; this.RaisePropertyChanged("HotelStay"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public HotelRulesModifiers HotelRulesModifiers {
            get { return this.hotelRulesModifiersField; }
            set { this.hotelRulesModifiersField = value; this.RaisePropertyChanged("HotelRulesModifiers"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Base {
            get { return this.baseField; }
            set { this.baseField = value; this.RaisePropertyChanged("Base"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RatePlanType {
            get { return this.ratePlanTypeField; }
            set { this.ratePlanTypeField = value; this.RaisePropertyChanged("RatePlanType"); }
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
    public class HotelRulesModifiers : object, System.ComponentModel.INotifyPropertyChanged {

        private PermittedProviders permittedProvidersField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public PermittedProviders PermittedProviders {
            get { return this.permittedProvidersField; }
            set { this.permittedProvidersField = value; this.RaisePropertyChanged("PermittedProviders"); }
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
    public class HotelRulesRsp : BaseRsp {

        private HotelRateDetail[] hotelRateDetailField;

        private HotelRuleItem[] hotelRuleItemField;

        [System.Xml.Serialization.XmlElementAttribute("HotelRateDetail", Order=0)]
        public HotelRateDetail[] HotelRateDetail {
            get { return this.hotelRateDetailField; }
            set { this.hotelRateDetailField = value; this.RaisePropertyChanged("HotelRateDetail"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("HotelRuleItem", Order=1)]
        public HotelRuleItem[] HotelRuleItem {
            get { return this.hotelRuleItemField; }
            set { this.hotelRuleItemField = value; this.RaisePropertyChanged("HotelRuleItem"); }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelRuleItem : object, System.ComponentModel.INotifyPropertyChanged {

        private string[] textField;

        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute("Text", Order=0)]
        public string[] Text {
            get { return this.textField; }
            set { this.textField = value; this.RaisePropertyChanged("Text"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; this.RaisePropertyChanged("Name"); }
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
    public class HotelUpsellDetailsReq : BaseReq {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelUpsellDetailsRsp : BaseRsp {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class BaseAsyncProviderSpecificResponse {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelProperty : object, System.ComponentModel.INotifyPropertyChanged {

        private string[] propertyAddressField;

        private PhoneNumber[] phoneNumberField;

        private CoordinateLocation coordinateLocationField;

        private Distance distanceField;

        private HotelRating[] hotelRatingField;

        private Amenity[] amenitiesField;

        private string hotelChainField;

        private string hotelCodeField;

        private string hotelLocationField;

        private string nameField;

        private bool featuredPropertyField;

        private bool featuredPropertyFieldSpecified;

        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Address", IsNullable=false)]
        public string[] PropertyAddress {
            get { return this.propertyAddressField; }
            set { this.propertyAddressField = value; this.RaisePropertyChanged("PropertyAddress"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("PhoneNumber", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public PhoneNumber[] PhoneNumber {
            get { return this.phoneNumberField; }
            set { this.phoneNumberField = value; this.RaisePropertyChanged("PhoneNumber"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=2)]
        public CoordinateLocation CoordinateLocation {
            get { return this.coordinateLocationField; }
            set { this.coordinateLocationField = value; this.RaisePropertyChanged("CoordinateLocation"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=3)]
        public Distance Distance {
            get { return this.distanceField; }
            set { this.distanceField = value; this.RaisePropertyChanged("Distance"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("HotelRating", Order=4)]
        public HotelRating[] HotelRating {
            get { return this.hotelRatingField; }
            set { this.hotelRatingField = value; this.RaisePropertyChanged("HotelRating"); }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Amenity", IsNullable=false)]
        public Amenity[] Amenities {
            get { return this.amenitiesField; }
            set { this.amenitiesField = value; this.RaisePropertyChanged("Amenities"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HotelChain {
            get { return this.hotelChainField; }
            set { this.hotelChainField = value; this.RaisePropertyChanged("HotelChain"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HotelCode {
            get { return this.hotelCodeField; }
            set { this.hotelCodeField = value; this.RaisePropertyChanged("HotelCode"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HotelLocation {
            get { return this.hotelLocationField; }
            set { this.hotelLocationField = value; this.RaisePropertyChanged("HotelLocation"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; this.RaisePropertyChanged("Name"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FeaturedProperty {
            get { return this.featuredPropertyField; }
            set { this.featuredPropertyField = value; this.RaisePropertyChanged("FeaturedProperty"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FeaturedPropertySpecified {
            get { return this.featuredPropertyFieldSpecified; }
            set { this.featuredPropertyFieldSpecified = value; this.RaisePropertyChanged("FeaturedPropertySpecified"); }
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
    public class HotelRating : object, System.ComponentModel.INotifyPropertyChanged {

        private object[] itemsField;

        private string ratingProviderField;

        [System.Xml.Serialization.XmlElementAttribute("Rating", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RatingRange", typeof(RatingRange), Order=0)]
        public object[] Items {
            get { return this.itemsField; }
            set { this.itemsField = value; this.RaisePropertyChanged("Items"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RatingProvider {
            get { return this.ratingProviderField; }
            set { this.ratingProviderField = value; this.RaisePropertyChanged("RatingProvider"); }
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
    public class RatingRange : object, System.ComponentModel.INotifyPropertyChanged {

        private string minimumRatingField;

        private string maximumRatingField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MinimumRating {
            get { return this.minimumRatingField; }
            set { this.minimumRatingField = value; this.RaisePropertyChanged("MinimumRating"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MaximumRating {
            get { return this.maximumRatingField; }
            set { this.maximumRatingField = value; this.RaisePropertyChanged("MaximumRating"); }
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
    public class Amenity : object, System.ComponentModel.INotifyPropertyChanged {

        private string codeField;

        private string amenityTypeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get { return this.codeField; }
            set { this.codeField = value; this.RaisePropertyChanged("Code"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AmenityType {
            get { return this.amenityTypeField; }
            set { this.amenityTypeField = value; this.RaisePropertyChanged("AmenityType"); }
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
    public class HotelChain : object, System.ComponentModel.INotifyPropertyChanged {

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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelStay : object, System.ComponentModel.INotifyPropertyChanged {

        private System.DateTime checkinDateField;

        private System.DateTime checkoutDateField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime CheckinDate {
            get { return this.checkinDateField; }
            set { this.checkinDateField = value; this.RaisePropertyChanged("CheckinDate"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime CheckoutDate {
            get { return this.checkoutDateField; }
            set { this.checkoutDateField = value; this.RaisePropertyChanged("CheckoutDate"); }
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
    public class HotelSearchLocation : object, System.ComponentModel.INotifyPropertyChanged {

        private typeHotelReferencePoint referencePointField;

        private typeStructuredAddress hotelAddressField;

        private Distance distanceField;

        private HotelLocation hotelLocationField;

        private VendorLocation[] vendorLocationField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public typeHotelReferencePoint ReferencePoint {
            get { return this.referencePointField; }
            set { this.referencePointField = value; this.RaisePropertyChanged("ReferencePoint"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public typeStructuredAddress HotelAddress {
            get { return this.hotelAddressField; }
            set { this.hotelAddressField = value; this.RaisePropertyChanged("HotelAddress"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=2)]
        public Distance Distance {
            get { return this.distanceField; }
            set { this.distanceField = value; this.RaisePropertyChanged("Distance"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public HotelLocation HotelLocation {
            get { return this.hotelLocationField; }
            set { this.hotelLocationField = value; this.RaisePropertyChanged("HotelLocation"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("VendorLocation", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=4)]
        public VendorLocation[] VendorLocation {
            get { return this.vendorLocationField; }
            set { this.vendorLocationField = value; this.RaisePropertyChanged("VendorLocation"); }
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class typeHotelReferencePoint : object, System.ComponentModel.INotifyPropertyChanged {

        private string countryField;

        private string stateField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Country {
            get { return this.countryField; }
            set { this.countryField = value; this.RaisePropertyChanged("Country"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string State {
            get { return this.stateField; }
            set { this.stateField = value; this.RaisePropertyChanged("State"); }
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelLocation : object, System.ComponentModel.INotifyPropertyChanged {

        private string locationField;

        private typeHotelLocation locationTypeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Location {
            get { return this.locationField; }
            set { this.locationField = value; this.RaisePropertyChanged("Location"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeHotelLocation LocationType {
            get { return this.locationTypeField; }
            set { this.locationTypeField = value; this.RaisePropertyChanged("LocationType"); }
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public enum typeHotelLocation {
        Airport,
        City,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelSearchModifiers : object, System.ComponentModel.INotifyPropertyChanged {

        private HotelChain[] permittedChainsField;

        private PermittedProviders permittedProvidersField;

        private LoyaltyCard[] loyaltyCardField;

        private string hotelNameField;

        private HotelRating[] hotelRatingField;

        private Amenity[] amenitiesField;

        private CorporateDiscountID[] corporateDiscountIDField;

        private HotelBedding[] hotelBeddingField;

        private HotelSearchModifiersHotelTransportation hotelTransportationField;

        private int numberOfAdultsField;

        private bool numberOfAdultsFieldSpecified;

        private bool availableHotelsOnlyField;

        private bool availableHotelsOnlyFieldSpecified;

        private bool aggregateResultsField;

        private bool returnAmenitiesField;

        private bool returnPropertyDescriptionField;

        private string preferredCurrencyField;

        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("HotelChain", IsNullable=false)]
        public HotelChain[] PermittedChains {
            get { return this.permittedChainsField; }
            set { this.permittedChainsField = value; this.RaisePropertyChanged("PermittedChains"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public PermittedProviders PermittedProviders {
            get { return this.permittedProvidersField; }
            set { this.permittedProvidersField = value; this.RaisePropertyChanged("PermittedProviders"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("LoyaltyCard", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=2)]
        public LoyaltyCard[] LoyaltyCard {
            get { return this.loyaltyCardField; }
            set { this.loyaltyCardField = value; this.RaisePropertyChanged("LoyaltyCard"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string HotelName {
            get { return this.hotelNameField; }
            set { this.hotelNameField = value; this.RaisePropertyChanged("HotelName"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("HotelRating", Order=4)]
        public HotelRating[] HotelRating {
            get { return this.hotelRatingField; }
            set { this.hotelRatingField = value; this.RaisePropertyChanged("HotelRating"); }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Amenity", IsNullable=false)]
        public Amenity[] Amenities {
            get { return this.amenitiesField; }
            set { this.amenitiesField = value; this.RaisePropertyChanged("Amenities"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("CorporateDiscountID", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=6)]
        public CorporateDiscountID[] CorporateDiscountID {
            get { return this.corporateDiscountIDField; }
            set { this.corporateDiscountIDField = value; this.RaisePropertyChanged("CorporateDiscountID"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("HotelBedding", Order=7)]
        public HotelBedding[] HotelBedding {
            get { return this.hotelBeddingField; }
            set { this.hotelBeddingField = value; this.RaisePropertyChanged("HotelBedding"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public HotelSearchModifiersHotelTransportation HotelTransportation {
            get { return this.hotelTransportationField; }
            set { this.hotelTransportationField = value; this.RaisePropertyChanged("HotelTransportation"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int NumberOfAdults {
            get { return this.numberOfAdultsField; }
            set { this.numberOfAdultsField = value; this.RaisePropertyChanged("NumberOfAdults"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfAdultsSpecified {
            get { return this.numberOfAdultsFieldSpecified; }
            set { this.numberOfAdultsFieldSpecified = value; this.RaisePropertyChanged("NumberOfAdultsSpecified"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AvailableHotelsOnly {
            get { return this.availableHotelsOnlyField; }
            set { this.availableHotelsOnlyField = value; this.RaisePropertyChanged("AvailableHotelsOnly"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailableHotelsOnlySpecified {
            get { return this.availableHotelsOnlyFieldSpecified; }
            set { this.availableHotelsOnlyFieldSpecified = value; this.RaisePropertyChanged("AvailableHotelsOnlySpecified"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AggregateResults {
            get { return this.aggregateResultsField; }
            set { this.aggregateResultsField = value; this.RaisePropertyChanged("AggregateResults"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnAmenities {
            get { return this.returnAmenitiesField; }
            set { this.returnAmenitiesField = value; this.RaisePropertyChanged("ReturnAmenities"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnPropertyDescription {
            get { return this.returnPropertyDescriptionField; }
            set { this.returnPropertyDescriptionField = value; this.RaisePropertyChanged("ReturnPropertyDescription"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PreferredCurrency {
            get { return this.preferredCurrencyField; }
            set { this.preferredCurrencyField = value; this.RaisePropertyChanged("PreferredCurrency"); }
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
    public class HotelBedding : object, System.ComponentModel.INotifyPropertyChanged {

        private string typeField;

        private int numberOfBedsField;

        private bool numberOfBedsFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get { return this.typeField; }
            set { this.typeField = value; this.RaisePropertyChanged("Type"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int NumberOfBeds {
            get { return this.numberOfBedsField; }
            set { this.numberOfBedsField = value; this.RaisePropertyChanged("NumberOfBeds"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfBedsSpecified {
            get { return this.numberOfBedsFieldSpecified; }
            set { this.numberOfBedsFieldSpecified = value; this.RaisePropertyChanged("NumberOfBedsSpecified"); }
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
    public class HotelDetailsModifiers : object, System.ComponentModel.INotifyPropertyChanged {

        private PermittedProviders permittedProvidersField;

        private LoyaltyCard[] loyaltyCardField;

        private CorporateDiscountID[] corporateDiscountIDField;

        private HotelStay hotelStayField;

        private string[] rateCategoryField;

        private int numberOfAdultsField;

        private bool numberOfAdultsFieldSpecified;

        private typeRateRuleDetail rateRuleDetailField;

        private string preferredCurrencyField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0", Order=0)]
        public PermittedProviders PermittedProviders {
            get { return this.permittedProvidersField; }
            set { this.permittedProvidersField = value; this.RaisePropertyChanged("PermittedProviders"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("LoyaltyCard", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=1)]
        public LoyaltyCard[] LoyaltyCard {
            get { return this.loyaltyCardField; }
            set { this.loyaltyCardField = value; this.RaisePropertyChanged("LoyaltyCard"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("CorporateDiscountID", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=2)]
        public CorporateDiscountID[] CorporateDiscountID {
            get { return this.corporateDiscountIDField; }
            set { this.corporateDiscountIDField = value; this.RaisePropertyChanged("CorporateDiscountID"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public HotelStay HotelStay {
            get { return this.hotelStayField; }
            set { this.hotelStayField = value; this.RaisePropertyChanged("HotelStay"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("RateCategory", Order=4)]
        public string[] RateCategory {
            get { return this.rateCategoryField; }
            set { this.rateCategoryField = value; this.RaisePropertyChanged("RateCategory"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int NumberOfAdults {
            get { return this.numberOfAdultsField; }
            set { this.numberOfAdultsField = value; this.RaisePropertyChanged("NumberOfAdults"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfAdultsSpecified {
            get { return this.numberOfAdultsFieldSpecified; }
            set { this.numberOfAdultsFieldSpecified = value; this.RaisePropertyChanged("NumberOfAdultsSpecified"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeRateRuleDetail RateRuleDetail {
            get { return this.rateRuleDetailField; }
            set { this.rateRuleDetailField = value; this.RaisePropertyChanged("RateRuleDetail"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PreferredCurrency {
            get { return this.preferredCurrencyField; }
            set { this.preferredCurrencyField = value; this.RaisePropertyChanged("PreferredCurrency"); }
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public enum typeRateRuleDetail {
        Descriptions,
        Rate,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class typeHotelDetails : object, System.ComponentModel.INotifyPropertyChanged {

        private HotelProperty hotelPropertyField;

        private HotelDetailItem[] hotelDetailItemField;

        private HotelRateDetail[] hotelRateDetailField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public HotelProperty HotelProperty {
            get { return this.hotelPropertyField; }
            set { this.hotelPropertyField = value; this.RaisePropertyChanged("HotelProperty"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("HotelDetailItem", Order=1)]
        public HotelDetailItem[] HotelDetailItem {
            get { return this.hotelDetailItemField; }
            set { this.hotelDetailItemField = value; this.RaisePropertyChanged("HotelDetailItem"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("HotelRateDetail", Order=2)]
        public HotelRateDetail[] HotelRateDetail {
            get { return this.hotelRateDetailField; }
            set { this.hotelRateDetailField = value; this.RaisePropertyChanged("HotelRateDetail"); }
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
    public class RequestedHotelDetails : typeHotelDetails {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class HotelDetailItem : object, System.ComponentModel.INotifyPropertyChanged {

        private string[] textField;

        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute("Text", Order=0)]
        public string[] Text {
            get { return this.textField; }
            set { this.textField = value; this.RaisePropertyChanged("Text"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; this.RaisePropertyChanged("Name"); }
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
    public class HotelRateDetail : object, System.ComponentModel.INotifyPropertyChanged {

        private typeHotelRateDescription[] roomRateDescriptionField;

        private HotelRateByDate[] hotelRateByDateField;

        private CorporateDiscountID[] corporateDiscountIDField;

        private Commission commissionField;

        private CancelInfo cancelInfoField;

        private GuaranteeInfo guaranteeInfoField;

        private HotelRateDetailInclusions inclusionsField;

        private string ratePlanTypeField;

        private string baseField;

        private string taxField;

        private string totalField;

        private string approximateBaseField;

        private string approximateTaxField;

        private string approximateTotalField;

        private typeTrinary rateChangeIndicatorField;

        private bool rateChangeIndicatorFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute("RoomRateDescription", Order=0)]
        public typeHotelRateDescription[] RoomRateDescription {
            get { return this.roomRateDescriptionField; }
            set { this.roomRateDescriptionField = value; this.RaisePropertyChanged("RoomRateDescription"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("HotelRateByDate", Order=1)]
        public HotelRateByDate[] HotelRateByDate {
            get { return this.hotelRateByDateField; }
            set { this.hotelRateByDateField = value; this.RaisePropertyChanged("HotelRateByDate"); }
        }

        [System.Xml.Serialization.XmlElementAttribute("CorporateDiscountID", Namespace="http://www.fenvato.com/schema/common_v37_0", Order=2)]
        public CorporateDiscountID[] CorporateDiscountID {
            get { return this.corporateDiscountIDField; }
            set { this.corporateDiscountIDField = value; this.RaisePropertyChanged("CorporateDiscountID"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Commission Commission {
            get { return this.commissionField; }
            set { this.commissionField = value; this.RaisePropertyChanged("Commission"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public CancelInfo CancelInfo {
            get { return this.cancelInfoField; }
            set { this.cancelInfoField = value; this.RaisePropertyChanged("CancelInfo"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public GuaranteeInfo GuaranteeInfo {
            get { return this.guaranteeInfoField; }
            set { this.guaranteeInfoField = value; this.RaisePropertyChanged("GuaranteeInfo"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public HotelRateDetailInclusions Inclusions {
            get { return this.inclusionsField; }
            set { this.inclusionsField = value; this.RaisePropertyChanged("Inclusions"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RatePlanType {
            get { return this.ratePlanTypeField; }
            set { this.ratePlanTypeField = value; this.RaisePropertyChanged("RatePlanType"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Base {
            get { return this.baseField; }
            set { this.baseField = value; this.RaisePropertyChanged("Base"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Tax {
            get { return this.taxField; }
            set { this.taxField = value; this.RaisePropertyChanged("Tax"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Total {
            get { return this.totalField; }
            set { this.totalField = value; this.RaisePropertyChanged("Total"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ApproximateBase {
            get { return this.approximateBaseField; }
            set { this.approximateBaseField = value; this.RaisePropertyChanged("ApproximateBase"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ApproximateTax {
            get { return this.approximateTaxField; }
            set { this.approximateTaxField = value; this.RaisePropertyChanged("ApproximateTax"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ApproximateTotal {
            get { return this.approximateTotalField; }
            set { this.approximateTotalField = value; this.RaisePropertyChanged("ApproximateTotal"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeTrinary RateChangeIndicator {
            get { return this.rateChangeIndicatorField; }
            set { this.rateChangeIndicatorField = value; this.RaisePropertyChanged("RateChangeIndicator"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateChangeIndicatorSpecified {
            get { return this.rateChangeIndicatorFieldSpecified; }
            set { this.rateChangeIndicatorFieldSpecified = value; this.RaisePropertyChanged("RateChangeIndicatorSpecified"); }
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class typeHotelRateDescription : object, System.ComponentModel.INotifyPropertyChanged {

        private string[] textField;

        private string nameField;

        [System.Xml.Serialization.XmlElementAttribute("Text", Order=0)]
        public string[] Text {
            get { return this.textField; }
            set { this.textField = value; this.RaisePropertyChanged("Text"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get { return this.nameField; }
            set { this.nameField = value; this.RaisePropertyChanged("Name"); }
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
    public class HotelRateByDate : object, System.ComponentModel.INotifyPropertyChanged {

        private string effectiveDateField;

        private string expireDateField;

        private string baseField;

        private string totalField;

        private string approximateBaseField;

        private string approximateTotalField;

        private string contentsField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EffectiveDate {
            get { return this.effectiveDateField; }
            set { this.effectiveDateField = value; this.RaisePropertyChanged("EffectiveDate"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExpireDate {
            get { return this.expireDateField; }
            set { this.expireDateField = value; this.RaisePropertyChanged("ExpireDate"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Base {
            get { return this.baseField; }
            set { this.baseField = value; this.RaisePropertyChanged("Base"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Total {
            get { return this.totalField; }
            set { this.totalField = value; this.RaisePropertyChanged("Total"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ApproximateBase {
            get { return this.approximateBaseField; }
            set { this.approximateBaseField = value; this.RaisePropertyChanged("ApproximateBase"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ApproximateTotal {
            get { return this.approximateTotalField; }
            set { this.approximateTotalField = value; this.RaisePropertyChanged("ApproximateTotal"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Contents {
            get { return this.contentsField; }
            set { this.contentsField = value; this.RaisePropertyChanged("Contents"); }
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
    public class Commission : object, System.ComponentModel.INotifyPropertyChanged {

        private typeTrinary indicatorField;

        private string percentField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeTrinary Indicator {
            get { return this.indicatorField; }
            set { this.indicatorField = value; this.RaisePropertyChanged("Indicator"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Percent {
            get { return this.percentField; }
            set { this.percentField = value; this.RaisePropertyChanged("Percent"); }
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
    public class CancelInfo : object, System.ComponentModel.INotifyPropertyChanged {

        private bool nonRefundableStayIndicatorField;

        private bool nonRefundableStayIndicatorFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NonRefundableStayIndicator {
            get { return this.nonRefundableStayIndicatorField; }
            set { this.nonRefundableStayIndicatorField = value; this.RaisePropertyChanged("NonRefundableStayIndicator"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NonRefundableStayIndicatorSpecified {
            get { return this.nonRefundableStayIndicatorFieldSpecified; }
            set { this.nonRefundableStayIndicatorFieldSpecified = value; this.RaisePropertyChanged("NonRefundableStayIndicatorSpecified"); }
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
    public class GuaranteeInfo : object, System.ComponentModel.INotifyPropertyChanged {

        private GuaranteeInfoGuaranteeType guaranteeTypeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GuaranteeInfoGuaranteeType GuaranteeType {
            get { return this.guaranteeTypeField; }
            set { this.guaranteeTypeField = value; this.RaisePropertyChanged("GuaranteeType"); }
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
    public class HotelRateDetailInclusions : object, System.ComponentModel.INotifyPropertyChanged {

        private HotelRateDetailInclusionsBedTypes[] bedTypesField;

        private HotelRateDetailInclusionsMealPlans mealPlansField;

        private typeTrinary smokingRoomIndicatorField;

        private bool smokingRoomIndicatorFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute("BedTypes", Order=0)]
        public HotelRateDetailInclusionsBedTypes[] BedTypes {
            get { return this.bedTypesField; }
            set { this.bedTypesField = value; this.RaisePropertyChanged("BedTypes"); }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public HotelRateDetailInclusionsMealPlans MealPlans {
            get { return this.mealPlansField; }
            set { this.mealPlansField = value; this.RaisePropertyChanged("MealPlans"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeTrinary SmokingRoomIndicator {
            get { return this.smokingRoomIndicatorField; }
            set { this.smokingRoomIndicatorField = value; this.RaisePropertyChanged("SmokingRoomIndicator"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SmokingRoomIndicatorSpecified {
            get { return this.smokingRoomIndicatorFieldSpecified; }
            set { this.smokingRoomIndicatorFieldSpecified = value; this.RaisePropertyChanged("SmokingRoomIndicatorSpecified"); }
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
    public class HotelRateDetailInclusionsBedTypes : object, System.ComponentModel.INotifyPropertyChanged {

        private string codeField;

        private string quantityField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code {
            get { return this.codeField; }
            set { this.codeField = value; this.RaisePropertyChanged("Code"); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Quantity {
            get { return this.quantityField; }
            set { this.quantityField = value; this.RaisePropertyChanged("Quantity"); }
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
    public class HotelRateDetailInclusionsMealPlans : object, System.ComponentModel.INotifyPropertyChanged {

        private typeTrinary breakfastField;

        private bool breakfastFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeTrinary Breakfast {
            get { return this.breakfastField; }
            set { this.breakfastField = value; this.RaisePropertyChanged("Breakfast"); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BreakfastSpecified {
            get { return this.breakfastFieldSpecified; }
            set { this.breakfastFieldSpecified = value; this.RaisePropertyChanged("BreakfastSpecified"); }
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
    public class GuestReviewsComments {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0")]
    public class typeAdaptedRoomGuestAllocation {
    }
}

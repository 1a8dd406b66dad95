using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Schema;
using System;
using System.ComponentModel;

namespace Fenvato.Uapi.HotelService {
  [Serializable()]
  [GeneratedCode("System.Xml", "4.7.2558.0")]
  [DebuggerStepThrough()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class ServiceData : INotifyPropertyChanged {
    
    private SeatAttribute[] seatAttributesField;
    
    private CabinClass cabinClassField;
    
    private typeKeyBasedReference[] sSRRefField;
    
    private string dataField;
    
    private string airSegmentRefField;
    
    private string bookingTravelerRefField;
    
    private bool stopOverField;
    
    private string travelerTypeField;
    
    private string eMDSummaryRefField;
    
    private string eMDCouponRefField;
    
    public ServiceData() {
      this.stopOverField = false;
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
    [System.Xml.Serialization.XmlArrayItemAttribute("SeatAttribute", IsNullable=false)]
    public SeatAttribute[] SeatAttributes {
      get {
        return this.seatAttributesField;
      }
      set {
        this.seatAttributesField = value;
        this.RaisePropertyChanged("SeatAttributes");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public CabinClass CabinClass {
      get {
        return this.cabinClassField;
      }
      set {
        this.cabinClassField = value;
        this.RaisePropertyChanged("CabinClass");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("SSRRef", Order=2)]
    public typeKeyBasedReference[] SSRRef {
      get {
        return this.sSRRefField;
      }
      set {
        this.sSRRefField = value;
        this.RaisePropertyChanged("SSRRef");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Data {
      get {
        return this.dataField;
      }
      set {
        this.dataField = value;
        this.RaisePropertyChanged("Data");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string AirSegmentRef {
      get {
        return this.airSegmentRefField;
      }
      set {
        this.airSegmentRefField = value;
        this.RaisePropertyChanged("AirSegmentRef");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string BookingTravelerRef {
      get {
        return this.bookingTravelerRefField;
      }
      set {
        this.bookingTravelerRefField = value;
        this.RaisePropertyChanged("BookingTravelerRef");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool StopOver {
      get {
        return this.stopOverField;
      }
      set {
        this.stopOverField = value;
        this.RaisePropertyChanged("StopOver");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string TravelerType {
      get {
        return this.travelerTypeField;
      }
      set {
        this.travelerTypeField = value;
        this.RaisePropertyChanged("TravelerType");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string EMDSummaryRef {
      get {
        return this.eMDSummaryRefField;
      }
      set {
        this.eMDSummaryRefField = value;
        this.RaisePropertyChanged("EMDSummaryRef");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string EMDCouponRef {
      get {
        return this.eMDCouponRefField;
      }
      set {
        this.eMDCouponRefField = value;
        this.RaisePropertyChanged("EMDCouponRef");
      }
    }
        
    [field:global::System.NonSerialized()]
    public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    
    protected void RaisePropertyChanged(string propertyName) {
      global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
      if ((propertyChanged != null)) {
        propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
      }
    }
  }
}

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
  public class ServiceRuleTypeApplicationRules : INotifyPropertyChanged {
    
    private bool requiredForAllTravelersField;
    
    private bool requiredForAllTravelersFieldSpecified;
    
    private bool requiredForAllSegmentsField;
    
    private bool requiredForAllSegmentsFieldSpecified;
    
    private bool requiredForAllSegmentsInODField;
    
    private bool requiredForAllSegmentsInODFieldSpecified;
    
    private bool unselectedOptionRequiredField;
    
    private bool unselectedOptionRequiredFieldSpecified;
    
    private bool secondaryOptionCodeRequiredField;
    
    private bool secondaryOptionCodeRequiredFieldSpecified;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool RequiredForAllTravelers {
      get {
        return this.requiredForAllTravelersField;
      }
      set {
        this.requiredForAllTravelersField = value;
        this.RaisePropertyChanged("RequiredForAllTravelers");
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RequiredForAllTravelersSpecified {
      get {
        return this.requiredForAllTravelersFieldSpecified;
      }
      set {
        this.requiredForAllTravelersFieldSpecified = value;
        this.RaisePropertyChanged("RequiredForAllTravelersSpecified");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool RequiredForAllSegments {
      get {
        return this.requiredForAllSegmentsField;
      }
      set {
        this.requiredForAllSegmentsField = value;
        this.RaisePropertyChanged("RequiredForAllSegments");
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RequiredForAllSegmentsSpecified {
      get {
        return this.requiredForAllSegmentsFieldSpecified;
      }
      set {
        this.requiredForAllSegmentsFieldSpecified = value;
        this.RaisePropertyChanged("RequiredForAllSegmentsSpecified");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool RequiredForAllSegmentsInOD {
      get {
        return this.requiredForAllSegmentsInODField;
      }
      set {
        this.requiredForAllSegmentsInODField = value;
        this.RaisePropertyChanged("RequiredForAllSegmentsInOD");
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RequiredForAllSegmentsInODSpecified {
      get {
        return this.requiredForAllSegmentsInODFieldSpecified;
      }
      set {
        this.requiredForAllSegmentsInODFieldSpecified = value;
        this.RaisePropertyChanged("RequiredForAllSegmentsInODSpecified");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool UnselectedOptionRequired {
      get {
        return this.unselectedOptionRequiredField;
      }
      set {
        this.unselectedOptionRequiredField = value;
        this.RaisePropertyChanged("UnselectedOptionRequired");
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool UnselectedOptionRequiredSpecified {
      get {
        return this.unselectedOptionRequiredFieldSpecified;
      }
      set {
        this.unselectedOptionRequiredFieldSpecified = value;
        this.RaisePropertyChanged("UnselectedOptionRequiredSpecified");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool SecondaryOptionCodeRequired {
      get {
        return this.secondaryOptionCodeRequiredField;
      }
      set {
        this.secondaryOptionCodeRequiredField = value;
        this.RaisePropertyChanged("SecondaryOptionCodeRequired");
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SecondaryOptionCodeRequiredSpecified {
      get {
        return this.secondaryOptionCodeRequiredFieldSpecified;
      }
      set {
        this.secondaryOptionCodeRequiredFieldSpecified = value;
        this.RaisePropertyChanged("SecondaryOptionCodeRequiredSpecified");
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

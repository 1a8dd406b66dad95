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
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
  public class OptionalServiceApplicationLimitType : INotifyPropertyChanged {
    
    private OptionalServiceApplicabilityType applicableLevelField;
    
    private string providerDefinedApplicableLevelsField;
    
    private string maximumQuantityField;
    
    private string minimumQuantityField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public OptionalServiceApplicabilityType ApplicableLevel {
      get {
        return this.applicableLevelField;
      }
      set {
        this.applicableLevelField = value;
        this.RaisePropertyChanged("ApplicableLevel");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string ProviderDefinedApplicableLevels {
      get {
        return this.providerDefinedApplicableLevelsField;
      }
      set {
        this.providerDefinedApplicableLevelsField = value;
        this.RaisePropertyChanged("ProviderDefinedApplicableLevels");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
    public string MaximumQuantity {
      get {
        return this.maximumQuantityField;
      }
      set {
        this.maximumQuantityField = value;
        this.RaisePropertyChanged("MaximumQuantity");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
    public string MinimumQuantity {
      get {
        return this.minimumQuantityField;
      }
      set {
        this.minimumQuantityField = value;
        this.RaisePropertyChanged("MinimumQuantity");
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

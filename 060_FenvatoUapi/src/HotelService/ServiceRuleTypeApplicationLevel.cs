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
  public class ServiceRuleTypeApplicationLevel : INotifyPropertyChanged {
    
    private OptionalServiceApplicationLimitType[] applicationLimitsField;
    
    private ServiceData[] serviceDataField;
    
    private OptionalServiceApplicabilityType[] applicableLevelsField;
    
    private string providerDefinedApplicableLevelsField;
    
    [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
    [System.Xml.Serialization.XmlArrayItemAttribute("ApplicationLimit", IsNullable=false)]
    public OptionalServiceApplicationLimitType[] ApplicationLimits {
      get {
        return this.applicationLimitsField;
      }
      set {
        this.applicationLimitsField = value;
        this.RaisePropertyChanged("ApplicationLimits");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ServiceData", Order=1)]
    public ServiceData[] ServiceData {
      get {
        return this.serviceDataField;
      }
      set {
        this.serviceDataField = value;
        this.RaisePropertyChanged("ServiceData");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public OptionalServiceApplicabilityType[] ApplicableLevels {
      get {
        return this.applicableLevelsField;
      }
      set {
        this.applicableLevelsField = value;
        this.RaisePropertyChanged("ApplicableLevels");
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

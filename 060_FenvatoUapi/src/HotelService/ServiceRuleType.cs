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
  public class ServiceRuleType : INotifyPropertyChanged {
    
    private ServiceRuleTypeApplicationRules applicationRulesField;
    
    private ServiceRuleTypeApplicationLevel applicationLevelField;
    
    private ServiceRuleTypeModifyRules modifyRulesField;
    
    private ServiceRuleTypeSecondaryTypeRule[] secondaryTypeRulesField;
    
    private FormattedTextTextType[] remarksField;
    
    private string keyField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ServiceRuleTypeApplicationRules ApplicationRules {
      get {
        return this.applicationRulesField;
      }
      set {
        this.applicationRulesField = value;
        this.RaisePropertyChanged("ApplicationRules");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public ServiceRuleTypeApplicationLevel ApplicationLevel {
      get {
        return this.applicationLevelField;
      }
      set {
        this.applicationLevelField = value;
        this.RaisePropertyChanged("ApplicationLevel");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public ServiceRuleTypeModifyRules ModifyRules {
      get {
        return this.modifyRulesField;
      }
      set {
        this.modifyRulesField = value;
        this.RaisePropertyChanged("ModifyRules");
      }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
    [System.Xml.Serialization.XmlArrayItemAttribute("SecondaryTypeRule", IsNullable=false)]
    public ServiceRuleTypeSecondaryTypeRule[] SecondaryTypeRules {
      get {
        return this.secondaryTypeRulesField;
      }
      set {
        this.secondaryTypeRulesField = value;
        this.RaisePropertyChanged("SecondaryTypeRules");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Remarks", Order=4)]
    public FormattedTextTextType[] Remarks {
      get {
        return this.remarksField;
      }
      set {
        this.remarksField = value;
        this.RaisePropertyChanged("Remarks");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Key {
      get {
        return this.keyField;
      }
      set {
        this.keyField = value;
        this.RaisePropertyChanged("Key");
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

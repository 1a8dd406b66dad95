using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Schema;
using System;
using System.ComponentModel;

namespace Fenvato.Uapi.HotelService {
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(typeAgencyHierarchyLongReference))]
  [Serializable()]
  [GeneratedCode("System.Xml", "4.7.2558.0")]
  [DebuggerStepThrough()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
  public class typeAgencyHierarchyReference : INotifyPropertyChanged {
    
    private string profileIDField;
    
    private typeAgencyProfileLevel profileTypeField;
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string ProfileID {
      get {
        return this.profileIDField;
      }
      set {
        this.profileIDField = value;
        this.RaisePropertyChanged("ProfileID");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public typeAgencyProfileLevel ProfileType {
      get {
        return this.profileTypeField;
      }
      set {
        this.profileTypeField = value;
        this.RaisePropertyChanged("ProfileType");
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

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
  public class typeProfileRef : INotifyPropertyChanged {
    
    private string profileEntityIDField;
    
    private typeProfileLevel profileLevelField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string ProfileEntityID {
      get {
        return this.profileEntityIDField;
      }
      set {
        this.profileEntityIDField = value;
        this.RaisePropertyChanged("ProfileEntityID");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public typeProfileLevel ProfileLevel {
      get {
        return this.profileLevelField;
      }
      set {
        this.profileLevelField = value;
        this.RaisePropertyChanged("ProfileLevel");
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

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
  public class typeKeyword : INotifyPropertyChanged {
    
    private typeSubKey[] subKeyField;
    
    private string[] textField;
    
    private string nameField;
    
    private string numberField;
    
    private string descriptionField;
    
    [System.Xml.Serialization.XmlElementAttribute("SubKey", Order=0)]
    public typeSubKey[] SubKey {
      get {
        return this.subKeyField;
      }
      set {
        this.subKeyField = value;
        this.RaisePropertyChanged("SubKey");
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Text", Order=1)]
    public string[] Text {
      get {
        return this.textField;
      }
      set {
        this.textField = value;
        this.RaisePropertyChanged("Text");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Name {
      get {
        return this.nameField;
      }
      set {
        this.nameField = value;
        this.RaisePropertyChanged("Name");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Number {
      get {
        return this.numberField;
      }
      set {
        this.numberField = value;
        this.RaisePropertyChanged("Number");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Description {
      get {
        return this.descriptionField;
      }
      set {
        this.descriptionField = value;
        this.RaisePropertyChanged("Description");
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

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
  public class FormattedTextTextType : INotifyPropertyChanged {
    
    private bool formattedField;
    
    private bool formattedFieldSpecified;
    
    private string languageField;
    
    private FormattedTextTextTypeTextFormat textFormatField;
    
    private bool textFormatFieldSpecified;
    
    private string valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool Formatted {
      get {
        return this.formattedField;
      }
      set {
        this.formattedField = value;
        this.RaisePropertyChanged("Formatted");
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FormattedSpecified {
      get {
        return this.formattedFieldSpecified;
      }
      set {
        this.formattedFieldSpecified = value;
        this.RaisePropertyChanged("FormattedSpecified");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="language")]
    public string Language {
      get {
        return this.languageField;
      }
      set {
        this.languageField = value;
        this.RaisePropertyChanged("Language");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public FormattedTextTextTypeTextFormat TextFormat {
      get {
        return this.textFormatField;
      }
      set {
        this.textFormatField = value;
        this.RaisePropertyChanged("TextFormat");
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TextFormatSpecified {
      get {
        return this.textFormatFieldSpecified;
      }
      set {
        this.textFormatFieldSpecified = value;
        this.RaisePropertyChanged("TextFormatSpecified");
      }
    }
    
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
      get {
        return this.valueField;
      }
      set {
        this.valueField = value;
        this.RaisePropertyChanged("Value");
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

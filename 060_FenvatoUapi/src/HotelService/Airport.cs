using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Schema;
using System;

namespace Fenvato.Uapi.HotelService {
  [Serializable()]
  [GeneratedCode("System.Xml", "4.7.2558.0")]
  [DebuggerStepThrough()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v37_0")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class Airport : Location {
    
    private string codeField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Code {
      get {
        return this.codeField;
      }
      set {
        this.codeField = value;
        this.RaisePropertyChanged("Code");
      }
    }
  }
}

using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Schema;
using System;

namespace Fenvato.Uapi.HotelService {
  [Serializable()]
  [GeneratedCode("System.Xml", "4.7.2558.0")]
  [DebuggerStepThrough()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v37_0")]
  public class typeAgencyHierarchyLongReference : typeAgencyHierarchyReference {
    
    private int profileVersionField;
    
    private string profileNameField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int ProfileVersion {
      get {
        return this.profileVersionField;
      }
      set {
        this.profileVersionField = value;
        this.RaisePropertyChanged("ProfileVersion");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string ProfileName {
      get {
        return this.profileNameField;
      }
      set {
        this.profileNameField = value;
        this.RaisePropertyChanged("ProfileName");
      }
    }
  }
}

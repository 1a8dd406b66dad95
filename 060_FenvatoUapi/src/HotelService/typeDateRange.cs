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
  public class typeDateRange : INotifyPropertyChanged {
    
    private DateTime startDateField;
    
    private DateTime endDateField;
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public DateTime StartDate {
      get {
        return this.startDateField;
      }
      set {
        this.startDateField = value;
        this.RaisePropertyChanged("StartDate");
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public DateTime EndDate {
      get {
        return this.endDateField;
      }
      set {
        this.endDateField = value;
        this.RaisePropertyChanged("EndDate");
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

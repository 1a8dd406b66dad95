using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ConjunctionTicketNbr",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.Xml.Serialization.XmlRootAttribute("ConjunctionTicketNbr",
     Namespace = "http://www.fenvato.com/schema/finance/v6",
     IsNullable = false)]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class ConjunctionTicketNbr1
 {
  private string conjunctionTicketNbrField;

  private ExtensionPoint extensionPointField;

  private string[] couponsField;


  public string ConjunctionTicketNbr
  {
   get
   {
    return this.conjunctionTicketNbrField;
   }
   set
   {
    this.conjunctionTicketNbrField = value;
   }
  }

  [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
  public ExtensionPoint ExtensionPoint
  {
   get
   {
    return this.extensionPointField;
   }
   set
   {
    this.extensionPointField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string[] coupons
  {
   get
   {
    return this.couponsField;
   }
   set
   {
    this.couponsField = value;
   }
  }
 }
}

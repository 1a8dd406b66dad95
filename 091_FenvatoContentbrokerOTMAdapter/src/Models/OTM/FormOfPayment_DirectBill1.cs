using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "FormOfPayment_DirectBill",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.Xml.Serialization.XmlRootAttribute("FormOfPaymentDirectBill",
     Namespace = "http://www.fenvato.com/schema/finance/v6",
     IsNullable = false)]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class FormOfPayment_DirectBill1 : FormOfPayment1
 {
  private DirectBill1 directBillField;

  private ExtensionPoint extensionPoint_CustomField;

  public DirectBill1 DirectBill
  {
   get
   {
    return this.directBillField;
   }
   set
   {
    this.directBillField = value;
   }
  }

  [System.Xml.Serialization.XmlElementAttribute("ExtensionPoint_Custom",
      Namespace = "http://www.opentravel.org/OTM/Common/v0")]
  public ExtensionPoint ExtensionPoint_Custom
  {
   get
   {
    return this.extensionPoint_CustomField;
   }
   set
   {
    this.extensionPoint_CustomField = value;
   }
  }
 }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "FormOfPayment_MiscChargeOrder",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.Xml.Serialization.XmlRootAttribute("FormOfPaymentMiscChargeOrder",
     Namespace = "http://www.fenvato.com/schema/finance/v6",
     IsNullable = false)]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class FormOfPayment_MiscChargeOrder1 : FormOfPayment1
 {
  private OriginalIssueAttributes1 originalIssueAttributesField;

  private ExtensionPoint extensionPoint_CustomField;

  private string ticketNumberField;

  private bool paperMCO_ExistIndField;

  private bool paperMCO_ExistIndFieldSpecified;

  public OriginalIssueAttributes1 OriginalIssueAttributes
  {
   get
   {
    return this.originalIssueAttributesField;
   }
   set
   {
    this.originalIssueAttributesField = value;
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

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string ticketNumber
  {
   get
   {
    return this.ticketNumberField;
   }
   set
   {
    this.ticketNumberField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public bool paperMCO_ExistInd
  {
   get
   {
    return this.paperMCO_ExistIndField;
   }
   set
   {
    this.paperMCO_ExistIndField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool paperMCO_ExistIndSpecified
  {
   get
   {
    return this.paperMCO_ExistIndFieldSpecified;
   }
   set
   {
    this.paperMCO_ExistIndFieldSpecified = value;
   }
  }
 }
}

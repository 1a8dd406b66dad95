using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "OriginalIssueAttributes",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class OriginalIssueAttributes1
 {
  private string originalTicketNumberField;

  private string originalIssuePlaceField;

  private System.DateTime originalIssueDateField;

  private bool originalIssueDateFieldSpecified;

  private string originalIssueIATAField;

  private string originalPaymentFormField;

  private OriginalIssueAttributesCheckInhibitor1 checkInhibitorTypeField;

  private bool checkInhibitorTypeFieldSpecified;

  private string[] couponsField;

  private string valueField;

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string originalTicketNumber
  {
   get
   {
    return this.originalTicketNumberField;
   }
   set
   {
    this.originalTicketNumberField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string originalIssuePlace
  {
   get
   {
    return this.originalIssuePlaceField;
   }
   set
   {
    this.originalIssuePlaceField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
  public System.DateTime OriginalIssueDate
  {
   get
   {
    return this.originalIssueDateField;
   }
   set
   {
    this.originalIssueDateField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool OriginalIssueDateSpecified
  {
   get
   {
    return this.originalIssueDateFieldSpecified;
   }
   set
   {
    this.originalIssueDateFieldSpecified = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string originalIssueIATA
  {
   get
   {
    return this.originalIssueIATAField;
   }
   set
   {
    this.originalIssueIATAField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string originalPaymentForm
  {
   get
   {
    return this.originalPaymentFormField;
   }
   set
   {
    this.originalPaymentFormField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public OriginalIssueAttributesCheckInhibitor1 checkInhibitorType
  {
   get
   {
    return this.checkInhibitorTypeField;
   }
   set
   {
    this.checkInhibitorTypeField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool checkInhibitorTypeSpecified
  {
   get
   {
    return this.checkInhibitorTypeFieldSpecified;
   }
   set
   {
    this.checkInhibitorTypeFieldSpecified = value;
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

  [System.Xml.Serialization.XmlTextAttribute()]
  public string Value
  {
   get
   {
    return this.valueField;
   }
   set
   {
    this.valueField = value;
   }
  }
 }
}

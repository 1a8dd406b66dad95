using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "LoyaltyCertificateNumberGroup",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class LoyaltyCertificateNumberGroup1
 {
  private string certificateNumberField;

  private string memberNumberField;

  private string programNameField;

  private string valueField;

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string certificateNumber
  {
   get
   {
    return this.certificateNumberField;
   }
   set
   {
    this.certificateNumberField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string memberNumber
  {
   get
   {
    return this.memberNumberField;
   }
   set
   {
    this.memberNumberField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string programName
  {
   get
   {
    return this.programNameField;
   }
   set
   {
    this.programNameField = value;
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

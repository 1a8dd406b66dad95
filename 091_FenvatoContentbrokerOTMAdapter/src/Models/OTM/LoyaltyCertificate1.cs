using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "LoyaltyCertificate",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class LoyaltyCertificate1
 {
  private string idField;

  private string iD_ContextField;

  private string certificateNumberField;

  private string memberNumberField;

  private string programNameField;

  private System.DateTime effectiveDateField;

  private bool effectiveDateFieldSpecified;

  private System.DateTime expireDateField;

  private bool expireDateFieldSpecified;

  private string nmbrOfNightsField;

  private LoyaltyCertificateGroup_ormat1 formatField;

  private bool formatFieldSpecified;

  private string statusField;

  private bool expireDateExclusiveIndField;

  private bool expireDateExclusiveIndFieldSpecified;

  private string valueField;

  [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
  public string iD
  {
   get
   {
    return this.idField;
   }
   set
   {
    this.idField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string iD_Context
  {
   get
   {
    return this.iD_ContextField;
   }
   set
   {
    this.iD_ContextField = value;
   }
  }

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

  [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
  public System.DateTime EffectiveDate
  {
   get
   {
    return this.effectiveDateField;
   }
   set
   {
    this.effectiveDateField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool EffectiveDateSpecified
  {
   get
   {
    return this.effectiveDateFieldSpecified;
   }
   set
   {
    this.effectiveDateFieldSpecified = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
  public System.DateTime ExpireDate
  {
   get
   {
    return this.expireDateField;
   }
   set
   {
    this.expireDateField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool ExpireDateSpecified
  {
   get
   {
    return this.expireDateFieldSpecified;
   }
   set
   {
    this.expireDateFieldSpecified = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string NmbrOfNights
  {
   get
   {
    return this.nmbrOfNightsField;
   }
   set
   {
    this.nmbrOfNightsField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public LoyaltyCertificateGroup_ormat1 format
  {
   get
   {
    return this.formatField;
   }
   set
   {
    this.formatField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool formatSpecified
  {
   get
   {
    return this.formatFieldSpecified;
   }
   set
   {
    this.formatFieldSpecified = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string status
  {
   get
   {
    return this.statusField;
   }
   set
   {
    this.statusField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public bool expireDateExclusiveInd
  {
   get
   {
    return this.expireDateExclusiveIndField;
   }
   set
   {
    this.expireDateExclusiveIndField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool expireDateExclusiveIndSpecified
  {
   get
   {
    return this.expireDateExclusiveIndFieldSpecified;
   }
   set
   {
    this.expireDateExclusiveIndFieldSpecified = value;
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

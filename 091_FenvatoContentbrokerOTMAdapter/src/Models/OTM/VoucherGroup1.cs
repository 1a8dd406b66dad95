using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "VoucherGroup",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class VoucherGroup1
 {
  private string seriesCodeField;

  private System.DateTime effectiveDateField;

  private bool effectiveDateFieldSpecified;

  private System.DateTime expireDateField;

  private bool expireDateFieldSpecified;

  private string billingNumberField;

  private string supplierIdentifierField;

  private string identifierField;

  private string valueTypeField;

  private string authorityField;

  private bool groupDaysApplyIndField;

  private bool groupDaysApplyIndFieldSpecified;

  private bool electronicIndicatorIndField;

  private bool electronicIndicatorIndFieldSpecified;

  private bool expireDateExclusiveIndField;

  private bool expireDateExclusiveIndFieldSpecified;

  private string valueField;

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string seriesCode
  {
   get
   {
    return this.seriesCodeField;
   }
   set
   {
    this.seriesCodeField = value;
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
  public string billingNumber
  {
   get
   {
    return this.billingNumberField;
   }
   set
   {
    this.billingNumberField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string supplierIdentifier
  {
   get
   {
    return this.supplierIdentifierField;
   }
   set
   {
    this.supplierIdentifierField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
  public string identifier
  {
   get
   {
    return this.identifierField;
   }
   set
   {
    this.identifierField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string valueType
  {
   get
   {
    return this.valueTypeField;
   }
   set
   {
    this.valueTypeField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string authority
  {
   get
   {
    return this.authorityField;
   }
   set
   {
    this.authorityField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public bool groupDaysApplyInd
  {
   get
   {
    return this.groupDaysApplyIndField;
   }
   set
   {
    this.groupDaysApplyIndField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool groupDaysApplyIndSpecified
  {
   get
   {
    return this.groupDaysApplyIndFieldSpecified;
   }
   set
   {
    this.groupDaysApplyIndFieldSpecified = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public bool electronicIndicatorInd
  {
   get
   {
    return this.electronicIndicatorIndField;
   }
   set
   {
    this.electronicIndicatorIndField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool electronicIndicatorIndSpecified
  {
   get
   {
    return this.electronicIndicatorIndFieldSpecified;
   }
   set
   {
    this.electronicIndicatorIndFieldSpecified = value;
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

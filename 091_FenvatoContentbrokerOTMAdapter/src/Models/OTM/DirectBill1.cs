using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "DirectBill",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.Xml.Serialization.XmlRootAttribute("DirectBill",
     Namespace = "http://www.fenvato.com/schema/finance/v6",
     IsNullable = false)]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class DirectBill1
 {
  private Privacy privacyGroupField;

  private Company_Name companyNameField;

  private object itemField;

  private Email1 emailField;

  private object item1Field;

  private ExtensionPoint extensionPointField;

  private string directBill_IDField;

  private string billingNumberField;

  public Privacy PrivacyGroup
  {
   get
   {
    return this.privacyGroupField;
   }
   set
   {
    this.privacyGroupField = value;
   }
  }

  public Company_Name CompanyName
  {
   get
   {
    return this.companyNameField;
   }
   set
   {
    this.companyNameField = value;
   }
  }

  [System.Xml.Serialization.XmlElementAttribute("Address",
      typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Address1), Namespace = "http://www.fenvato.com/schema/common/v2")]
  [System.Xml.Serialization.XmlElementAttribute("AddressDetail",
      typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Address_Detail1), Namespace = "http://www.fenvato.com/schema/common/v2")]
  [System.Xml.Serialization.XmlElementAttribute("Address",
      typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Address), Namespace = "http://www.fenvato.com/schema/common/v3")]
  [System.Xml.Serialization.XmlElementAttribute("AddressDetail",
      typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Address_Detail), Namespace = "http://www.fenvato.com/schema/common/v3")]
  public object Item
  {
   get
   {
    return this.itemField;
   }
   set
   {
    this.itemField = value;
   }
  }

  public Email1 Email
  {
   get
   {
    return this.emailField;
   }
   set
   {
    this.emailField = value;
   }
  }

  [System.Xml.Serialization.XmlElementAttribute("Telephone",
      typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Telephone1), Namespace = "http://www.fenvato.com/schema/common/v2")]
  [System.Xml.Serialization.XmlElementAttribute("TelephoneDetail",
      typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Telephone_Detail1), Namespace = "http://www.fenvato.com/schema/common/v2")]
  [System.Xml.Serialization.XmlElementAttribute("Telephone",
      typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Telephone), Namespace = "http://www.fenvato.com/schema/common/v3")]
  [System.Xml.Serialization.XmlElementAttribute("TelephoneDetail",
      typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Telephone_Detail), Namespace = "http://www.fenvato.com/schema/common/v3")]
  public object Item1
  {
   get
   {
    return this.item1Field;
   }
   set
   {
    this.item1Field = value;
   }
  }

  [System.Xml.Serialization.XmlElementAttribute("ExtensionPoint",
      Namespace = "http://www.opentravel.org/OTM/Common/v0")]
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
  public string directBill_ID
  {
   get
   {
    return this.directBill_IDField;
   }
   set
   {
    this.directBill_IDField = value;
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
 }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "FormOfPayment_Voucher",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.Xml.Serialization.XmlRootAttribute("FormOfPaymentVoucher",
     Namespace = "http://www.fenvato.com/schema/finance/v6",
     IsNullable = false)]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class FormOfPayment_Voucher1 : FormOfPayment1
 {
  private VoucherGroup1 voucherGroupField;

  private Company_Name billingAccountNameField;

  private object itemField;

  private ExtensionPoint extensionPoint_CustomField;

  private VoucherType1 voucherTypeField;

  private bool voucherTypeFieldSpecified;

  public VoucherGroup1 VoucherGroup
  {
   get
   {
    return this.voucherGroupField;
   }
   set
   {
    this.voucherGroupField = value;
   }
  }

  public Company_Name BillingAccountName
  {
   get
   {
    return this.billingAccountNameField;
   }
   set
   {
    this.billingAccountNameField = value;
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
  public VoucherType1 voucherType
  {
   get
   {
    return this.voucherTypeField;
   }
   set
   {
    this.voucherTypeField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool voucherTypeSpecified
  {
   get
   {
    return this.voucherTypeFieldSpecified;
   }
   set
   {
    this.voucherTypeFieldSpecified = value;
   }
  }
 }
}

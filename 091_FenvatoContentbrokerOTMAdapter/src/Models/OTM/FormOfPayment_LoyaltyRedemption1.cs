using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "FormOfPayment_LoyaltyRedemption",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.Xml.Serialization.XmlRootAttribute("FormOfPaymentLoyaltyRedemption",
     Namespace = "http://www.fenvato.com/schema/finance/v6",
     IsNullable = false)]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class FormOfPayment_LoyaltyRedemption1 : FormOfPayment1
 {
  private LoyaltyCertificateNumberGroup1 loyaltyCertificateNumberField;

  private PromotionCodeGroup1 promotionCodeField;

  private LoyaltyCertificate1[] loyaltyCertificateField;

  private ExtensionPoint extensionPoint_CustomField;

  private string redemptionQuantityField;

  public LoyaltyCertificateNumberGroup1 LoyaltyCertificateNumber
  {
   get
   {
    return this.loyaltyCertificateNumberField;
   }
   set
   {
    this.loyaltyCertificateNumberField = value;
   }
  }

  public PromotionCodeGroup1 PromotionCode
  {
   get
   {
    return this.promotionCodeField;
   }
   set
   {
    this.promotionCodeField = value;
   }
  }

  [System.Xml.Serialization.XmlElementAttribute("LoyaltyCertificate")]
  public LoyaltyCertificate1[] LoyaltyCertificate
  {
   get
   {
    return this.loyaltyCertificateField;
   }
   set
   {
    this.loyaltyCertificateField = value;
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

  [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
  public string redemptionQuantity
  {
   get
   {
    return this.redemptionQuantityField;
   }
   set
   {
    this.redemptionQuantityField = value;
   }
  }
 }
}

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "PromotionCodeGroup",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class PromotionCodeGroup1
 {
  private string promotionCodeField;

  private string[] promotionVendorCodeField;

  private string valueField;


  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string promotionCode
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

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public string[] promotionVendorCode
  {
   get
   {
    return this.promotionVendorCodeField;
   }
   set
   {
    this.promotionVendorCodeField = value;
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

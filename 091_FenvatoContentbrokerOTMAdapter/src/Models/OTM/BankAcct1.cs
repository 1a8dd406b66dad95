using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
 [System.Xml.Serialization.XmlTypeAttribute(TypeName = "BankAcct",
     Namespace = "http://www.fenvato.com/schema/finance/v6")]
 [System.SerializableAttribute()]
 [System.Xml.Serialization.XmlRootAttribute("BankAcct",
     Namespace = "http://www.fenvato.com/schema/finance/v6",
     IsNullable = false)]
 [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd",
     "4.6.1055.0")]
 [System.Diagnostics.DebuggerStepThroughAttribute()]
 [System.ComponentModel.DesignerCategoryAttribute("code")]
 public class BankAcct1
 {
  private Privacy privacyGroupField;

  private string bankAcctNameField;

  private EncryptionToken bankAcctNumberField;

  private EncryptionToken bankIDField;

  private BankAccount1 typeField;

  private ExtensionPoint extensionPointField;

  private string checkNumberField;

  private bool checksAcceptedIndField;

  private bool checksAcceptedIndFieldSpecified;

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

  public string BankAcctName
  {
   get
   {
    return this.bankAcctNameField;
   }
   set
   {
    this.bankAcctNameField = value;
   }
  }

  [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.fenvato.com/schema/common/v3")]
  public EncryptionToken BankAcctNumber
  {
   get
   {
    return this.bankAcctNumberField;
   }
   set
   {
    this.bankAcctNumberField = value;
   }
  }

  [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.fenvato.com/schema/common/v3")]
  public EncryptionToken BankID
  {
   get
   {
    return this.bankIDField;
   }
   set
   {
    this.bankIDField = value;
   }
  }

  public BankAccount1 Type
  {
   get
   {
    return this.typeField;
   }
   set
   {
    this.typeField = value;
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
  public string checkNumber
  {
   get
   {
    return this.checkNumberField;
   }
   set
   {
    this.checkNumberField = value;
   }
  }

  [System.Xml.Serialization.XmlAttributeAttribute()]
  public bool checksAcceptedInd
  {
   get
   {
    return this.checksAcceptedIndField;
   }
   set
   {
    this.checksAcceptedIndField = value;
   }
  }

  [System.Xml.Serialization.XmlIgnoreAttribute()]
  public bool checksAcceptedIndSpecified
  {
   get
   {
    return this.checksAcceptedIndFieldSpecified;
   }
   set
   {
    this.checksAcceptedIndFieldSpecified = value;
   }
  }
 }
}

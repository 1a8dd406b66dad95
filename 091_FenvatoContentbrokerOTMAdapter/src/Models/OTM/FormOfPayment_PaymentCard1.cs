namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FormOfPayment_PaymentCard", Namespace="http://www.fenvato.com/schema/finance/v6")]
    [System.Xml.Serialization.XmlRootAttribute("FormOfPaymentPaymentCard", Namespace="http://www.fenvato.com/schema/finance/v6", IsNullable=false)]
    public class FormOfPayment_PaymentCard1 : FormOfPayment1 {
        
        private object itemField;
        
        private ExtensionPoint extensionPoint_CustomField;
        
        [System.Xml.Serialization.XmlElementAttribute("PaymentCard", typeof(PaymentCard2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("PaymentCardDetail", typeof(PaymentCard_Detail2), Namespace="http://www.fenvato.com/schema/finance/v4")]
        [System.Xml.Serialization.XmlElementAttribute("PaymentCard", typeof(PaymentCard), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("PaymentCardDetail", typeof(PaymentCard_Detail), Namespace="http://www.fenvato.com/schema/finance/v5")]
        [System.Xml.Serialization.XmlElementAttribute("PaymentCard", typeof(PaymentCard1))]
        [System.Xml.Serialization.XmlElementAttribute("PaymentCardDetail", typeof(PaymentCard_Detail1))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom {
            get {
                return this.extensionPoint_CustomField;
            }
            set {
                this.extensionPoint_CustomField = value;
            }
        }
    }
}

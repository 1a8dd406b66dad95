// Service-reference types of the Universal API air services that the port types, the
// UniversalApi factory helpers and the model name. Only the members that the code reads or
// writes are declared; the other types are carried by the messages and read by nothing.
namespace Fenvato.TravelData.UniversalApiAir {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/universal_v9_0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/universal_v9_0", IsNullable=false)]
    public partial class AirCreateReservationReq : BaseReq {
        
        private AirPricingSolution airPricingSolutionField;
        
        private ActionStatus[] actionStatusField;
        
        private FormOfPayment[] formOfPaymentField;
        
        private OSI[] oSIField;
        
        private GeneralRemark[] generalRemarkField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0", Order=0)]
        public AirPricingSolution AirPricingSolution {
            get {
                return this.airPricingSolutionField;
            }
            set {
                this.airPricingSolutionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ActionStatus", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=1)]
        public ActionStatus[] ActionStatus {
            get {
                return this.actionStatusField;
            }
            set {
                this.actionStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FormOfPayment", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=2)]
        public FormOfPayment[] FormOfPayment {
            get {
                return this.formOfPaymentField;
            }
            set {
                this.formOfPaymentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OSI", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=3)]
        public OSI[] OSI {
            get {
                return this.oSIField;
            }
            set {
                this.oSIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GeneralRemark", Namespace="http://www.fenvato.com/schema/common_v8_0", Order=4)]
        public GeneralRemark[] GeneralRemark {
            get {
                return this.generalRemarkField;
            }
            set {
                this.generalRemarkField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/universal_v9_0")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.fenvato.com/schema/universal_v9_0", IsNullable=false)]
    public partial class AirCreateReservationRsp : BaseRsp {
        
        private UniversalRecord itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UniversalRecord", Order=0)]
        public UniversalRecord Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/universal_v9_0")]
    public partial class UniversalRecord {
        
        private string locatorCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LocatorCode {
            get {
                return this.locatorCodeField;
            }
            set {
                this.locatorCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/universal_v9_0")]
    public partial class AirReservationLocatorCode {
    }
}

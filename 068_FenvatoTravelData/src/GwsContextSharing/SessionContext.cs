// SOAP header of the XML Select web service in context-sharing mode: the session token that the
// host hands out, sent with every request of the proxy.
namespace Fenvato.TravelData.GwsContextSharing {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://webservices.elsavan.com")]
    [XmlRootAttribute(Namespace="http://webservices.elsavan.com", IsNullable=false)]
    public partial class SessionContext : SoapHeader {
        
        private SessionToken sessTokField;
        
        /// <remarks/>
        public SessionToken SessTok {
            get {
                return this.sessTokField;
            }
            set {
                this.sessTokField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://webservices.elsavan.com")]
    public partial class SessionToken {
        
        private string idField;
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}

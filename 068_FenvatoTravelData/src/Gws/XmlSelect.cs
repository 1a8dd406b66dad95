// Proxy of the XML Select web service of the GDS host (session-token mode). Only the operations
// that the Elsavan web services factory calls are declared.
namespace Fenvato.TravelData.Gws {
    using System.Collections.Specialized;
    using System.Net;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml;
    using Fenvato.TravelData.Factory.Elsavan.Interfaces;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="XmlSelectSoap", Namespace="http://webservices.elsavan.com")]
    public partial class XmlSelect : SoapHttpClientProtocol, IXmlSelect {
        
        private Fenvato.TravelData.GwsContextSharing.SessionContext sessionContextField;
        
        /// <remarks/>
        public XmlSelect() {
        }
        
        /// <summary>
        /// Gets or sets the HTTP headers added to every request of this proxy.
        /// </summary>
        public NameValueCollection CustomHttpHeaders { get; set; }
        
        /// <remarks/>
        public Fenvato.TravelData.GwsContextSharing.SessionContext SessionContext {
            get {
                return this.sessionContextField;
            }
            set {
                this.sessionContextField = value;
            }
        }
        
        /// <summary>
        /// Adds the custom HTTP headers to the web request.
        /// </summary>
        protected override WebRequest GetWebRequest(System.Uri uri) {
            WebRequest request = base.GetWebRequest(uri);
            if (this.CustomHttpHeaders != null) {
                request.Headers.Add(this.CustomHttpHeaders);
            }
            return request;
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://webservices.elsavan.com/BeginSession", RequestNamespace="http://webservices.elsavan.com", ResponseNamespace="http://webservices.elsavan.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string BeginSession(string Profile, string Timeout) {
            object[] results = this.Invoke("BeginSession", new object[] {
                        Profile,
                        Timeout});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://webservices.elsavan.com/EndSession", RequestNamespace="http://webservices.elsavan.com", ResponseNamespace="http://webservices.elsavan.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void EndSession(string Token) {
            this.Invoke("EndSession", new object[] {
                        Token});
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://webservices.elsavan.com/SubmitXml", RequestNamespace="http://webservices.elsavan.com", ResponseNamespace="http://webservices.elsavan.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public XmlElement SubmitXml(string Profile, XmlElement Request, XmlElement Filter) {
            object[] results = this.Invoke("SubmitXml", new object[] {
                        Profile,
                        Request,
                        Filter});
            return ((XmlElement)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://webservices.elsavan.com/SubmitXmlOnSession", RequestNamespace="http://webservices.elsavan.com", ResponseNamespace="http://webservices.elsavan.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public XmlElement SubmitXmlOnSession(string Token, XmlElement Request, XmlElement Filter) {
            object[] results = this.Invoke("SubmitXmlOnSession", new object[] {
                        Token,
                        Request,
                        Filter});
            return ((XmlElement)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("http://webservices.elsavan.com/SubmitTerminalTransaction", RequestNamespace="http://webservices.elsavan.com", ResponseNamespace="http://webservices.elsavan.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string SubmitTerminalTransaction(string Token, string Request, string IntermediateResponse) {
            object[] results = this.Invoke("SubmitTerminalTransaction", new object[] {
                        Token,
                        Request,
                        IntermediateResponse});
            return ((string)(results[0]));
        }
    }
}

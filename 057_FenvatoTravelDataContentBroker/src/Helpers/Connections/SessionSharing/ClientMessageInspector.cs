/*
 * WCF client hook that adds session-sharing SOAP headers and HTTP headers to each outgoing
 * message. ApplyClientBehavior registers the instance. BeforeSendRequest then adds the
 * SessionContext and Security headers when both tokens are set, and makes sure an HTTP request
 * property exists. Unless an Authorization header is already present, it adds Basic authentication
 * from the stored credentials, then appends any extra headers given to the constructor. Replies
 * are not inspected.
 */
using System;
using System.Collections.Specialized;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Fenvato.TravelData.Helpers;


namespace Fenvato.TravelData.ContentBroker.Helpers.Connections.SessionSharing
{
    /// <summary>
    /// This clas has all the logic to apply the SOAP headers for client request object i.e for the request which 
    /// being sent to the service at the time of invocation.
    /// </summary>
    public class ClientMessageInspector : IClientMessageInspector, IEndpointBehavior
    {
        private string sessionToken;
        private string securityToken;
        private NameValueCollection httpHeaders;
        private string userName;
        private string password;

        public ClientMessageInspector(string userName, string password, string sessionToken, string securityToken, NameValueCollection httpHeaders)
        {
            this.userName = userName;
            // The password is kept encrypted with EncryptionHelper's key and is decrypted only
            // when the Basic header is built.
            this.password = EncryptionHelper.EncryptStringAES(password, EncryptionHelper.Key);
            this.sessionToken = sessionToken;
            this.securityToken = securityToken;
            this.httpHeaders = httpHeaders;
        }
        
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // Both tokens are required; if only one is set, neither SOAP header is added.
            if (!String.IsNullOrEmpty(sessionToken) && !String.IsNullOrEmpty(securityToken))
            {
                var sessionContext = new SessionContextMessageHeader(sessionToken);
                request.Headers.Add(sessionContext);

                var securityHeader = new SecurityMessageHeader(securityToken);
                request.Headers.Add(securityHeader);
            }

            HttpRequestMessageProperty httpRequestProperty;
            // A null result and an exception while reading the property both lead to a new
            // property being attached.
            try
            {
                httpRequestProperty = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];
                if (httpRequestProperty == null)
                {
                    httpRequestProperty = new HttpRequestMessageProperty();
                    request.Properties.Add(HttpRequestMessageProperty.Name, httpRequestProperty);
                }
            }
            catch
            {
                httpRequestProperty = new HttpRequestMessageProperty();
                request.Properties.Add(HttpRequestMessageProperty.Name, httpRequestProperty);
            }
            
            //  If an authorization header is present then don't add it.
            if (httpRequestProperty.Headers["Authorization"] == null && !string.IsNullOrEmpty(userName))
            {
                // Example: user u and password p give Basic plus the Base64 of u:p, which is dTpw.
                // ASCII encoding turns any non-ASCII character into a question mark.
                var binaryEncoding =
                    System.Text.Encoding.ASCII.GetBytes(userName + ":" + EncryptionHelper.DecryptStringAES(password, EncryptionHelper.Key));
                var authHeaderValue = "Basic " + Convert.ToBase64String(binaryEncoding);

                httpRequestProperty.Headers["Authorization"] = authHeaderValue;
            }

            // Extra headers are added last, after the Authorization step; a null or empty
            // collection is skipped.
            if (httpHeaders != null && httpHeaders.Count > 0) httpRequestProperty.Headers.Add(httpHeaders);

            // The returned Guid is the correlation state handed to AfterReceiveReply, which
            // ignores it.
            return Guid.NewGuid();
        }

        public void AfterReceiveReply(ref Message reply, object correlationState) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Attaching this instance as an inspector is what makes BeforeSendRequest run; the
            // other behavior members do nothing.
            clientRuntime.MessageInspectors.Add(this);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }
    }
}

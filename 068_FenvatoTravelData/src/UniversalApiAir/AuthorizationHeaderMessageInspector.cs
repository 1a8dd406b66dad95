namespace Fenvato.TravelData.UniversalApiAir
{
    using System;
    using System.Net;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.Text;

    /// <summary>
    /// Adds the user name and password of the Universal API account to every request as an HTTP
    /// basic Authorization header.
    /// </summary>
    internal class AuthorizationHeaderMessageInspector : IClientMessageInspector, IEndpointBehavior
    {
        private readonly string authorization;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationHeaderMessageInspector" /> class.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        internal AuthorizationHeaderMessageInspector(string userName, string password)
        {
            this.authorization = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(userName + ":" + password));
        }

        /// <summary>
        /// Sets the Authorization header on the HTTP request of the message.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="channel">The channel.</param>
        /// <returns>null</returns>
        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            object property;
            HttpRequestMessageProperty httpRequest;
            if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
            {
                httpRequest = (HttpRequestMessageProperty)property;
            }
            else
            {
                httpRequest = new HttpRequestMessageProperty();
                request.Properties.Add(HttpRequestMessageProperty.Name, httpRequest);
            }

            httpRequest.Headers[HttpRequestHeader.Authorization] = this.authorization;
            return null;
        }

        /// <summary>
        /// Receives service response messages.
        /// </summary>
        /// <param name="reply">The reply.</param>
        /// <param name="correlationState">State of the correlation.</param>
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        /// <summary>
        /// Adds binding parameters to the endpoint.
        /// </summary>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// Registers the inspector on the client.
        /// </summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        /// <summary>
        /// Implements a modification or extension of the service across an endpoint.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        /// <summary>
        /// Validates this endpoint meets the criteria for this behavior.
        /// </summary>
        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}

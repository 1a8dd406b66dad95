namespace Fenvato.TravelData.Helpers
{
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// Class used to inspect WCF messages.  http://msdn.microsoft.com/en-us/library/aa717047.aspx#MessageInspectors
    /// </summary>
    internal class WcfInspector : IClientMessageInspector, IEndpointBehavior
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WcfInspector" /> class.
        /// </summary>
        internal WcfInspector()
        {
        }

        /// <summary>
        /// Gets the Last message sent.
        /// </summary>
        public string LastSentMessage
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the Last message received.
        /// </summary>
        public string LastReceivedMessage
        {
            get;
            internal set;
        }

        /// <summary>
        /// Receives service response messages
        /// </summary>
        /// <param name="reply">The reply.</param>
        /// <param name="correlationState">State of the correlation.</param>
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // Each reply overwrites the previous one, so only the latest exchange is kept.
            if (reply != null)
            {
                // Message.ToString gives a readable form of the message for logging, not
                // necessarily the exact bytes on the wire.
                this.LastReceivedMessage = reply.ToString();
            }
        }

        /// <summary>
        /// Sends service request messages
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="channel">The channel.</param>
        /// <returns>null</returns>
        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            if (request != null)
            {
                // Only the most recent request is kept; earlier ones are overwritten.
                this.LastSentMessage = request.ToString();
            }

            // Null is the correlation state handed to AfterReceiveReply, which does not use it.
            return null;
        }

        /// <summary>
        /// Adds binding parameters to the endpoint.
        /// </summary>
        /// <param name="endpoint">The endpoint to modify.</param>
        /// <param name="bindingParameters">The objects that binding elements require to support the behavior.</param>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
            // Do nothing
        }

        /// <summary>
        /// Implements a modification or extension of the client across an endpoint.
        /// </summary>
        /// <param name="endpoint">The endpoint that 
        /// exposes the contract.</param>
        /// <param name="clientRuntime">The client runtime.</param>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            if (clientRuntime != null)
            {
                // The inspector registers itself, so one instance records every message on the
                // endpoint it is added to.
                clientRuntime.MessageInspectors.Add(this);
            }
        }

        /// <summary>
        /// Implements a modification or extension of the service across an endpoint.
        /// </summary>
        /// <param name="endpoint">The endpoint that exposes the contract.</param>
        /// <param name="endpointDispatcher">The endpoint dispatcher to be modified or extended.</param>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // Do nothing
        }

        /// <summary>
        /// Validates this endpoint meets the criteria for this behavior
        /// </summary>
        /// <param name="endpoint">The endpoint.</param>
        public void Validate(ServiceEndpoint endpoint)
        {
            // Do nothing
        }
    }
}

using System;
using System.Xml;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Event arguments for the event fired when receiving XML in a response.
    /// </summary>
    public class ReceivedXmlResponseEventArgs : EventArgs
    {
        #region CLASS CONSTRUCTORS........................................
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceivedXmlResponseEventArgs" /> class.
        /// </summary>
        /// <param name="hostUri">The host URI.</param>
        /// <param name="request">The XML request sent.</param>
        /// <param name="response">The resulting XML response.</param>
        public ReceivedXmlResponseEventArgs(Uri hostUri, XmlNode request, XmlNode response)
        {
            // The values are stored as given, with no null check; the setters are private, so they
            // cannot change after construction.
            HostUri = hostUri;
            Request = request;
            Response = response;
        }
        #endregion

        #region PROPERTIES................................................
        /// <summary>
        /// Gets the host URI.
        /// </summary>
        public Uri HostUri { get; private set; }

        /// <summary>
        /// Gets the XML request.
        /// </summary>
        /// <value>The XML request.</value>
        public XmlNode Request { get; private set; }

        /// <summary>
        /// Gets the XML response.
        /// </summary>
        /// <value>The XML response.</value>
        public XmlNode Response { get; private set; }
        #endregion
    }
}

using System;
using System.Xml;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Event arguments for the event fired when sending XML in a request.
    /// </summary>
    public class SendingXmlRequestEventArgs : EventArgs
    {
        #region CLASS CONSTRUCTORS........................................
        /// <summary>
        /// Initializes a new instance of the <see cref="SendingXmlRequestEventArgs" /> class.
        /// </summary>
        /// <param name="hostUri">The host URI.</param>
        /// <param name="request">The XML request.</param>
        public SendingXmlRequestEventArgs(Uri hostUri, XmlNode request)
        {
            // The values are stored as given, with no null check; the setters are private, so
            // handlers receive a fixed URI and request node.
            HostUri = hostUri;
            Request = request;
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
        public XmlNode Request { get; private set; }
        #endregion
    }
}

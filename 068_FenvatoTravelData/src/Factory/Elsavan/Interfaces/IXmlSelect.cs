using System;
using System.Collections.Specialized;
using System.Net;
using System.Xml;
using Fenvato.TravelData.GwsContextSharing;

namespace Fenvato.TravelData.Factory.Elsavan.Interfaces
{
    /// <summary>
    /// Pre-defines the interface for the actual Gws interface endpoint.
    /// </summary>
    /// <remarks>
    /// This was made an interface because the code changes a bit depending on the GWS endpoint it is using.
    /// </remarks>
    public interface IXmlSelect : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the value of custom HTTP headers to append to the GWS HTTP Header.
        /// </summary>
        NameValueCollection CustomHttpHeaders { get; set; }

        /// <summary>
        /// Gets or sets the value of the URL to load.
        /// </summary>
        string Url { get; set; }

        /// <summary>
        /// Gets or sets the authentication information associated with the Web request.
        /// </summary>
        ICredentials Credentials { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether to pre-authenticate the HTTP request.
        /// </summary>
        bool PreAuthenticate { get; set; }

        /// <summary>
        /// Gets or sets the value indicated whether to conserve network bandwith by
        /// enabling the client to accept compressed responses.
        /// </summary>
        bool EnableDecompression { get; set; }

        /// <summary>
        /// Gets or sets the value of the Elsavan Web Services SessionContext
        /// </summary>
        SessionContext SessionContext { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Submits XML requests/responses directly to the Fenvato GWS
        /// </summary>
        /// <param name="Profile">The profile to use for the request (aka rule, logic, or pre-defined processing steps)</param>
        /// <param name="Request">The requesst details being submitted to the GWS</param>
        /// <param name="Filter">The filter details pertaining to the response</param>
        /// <returns>The response from the GWS</returns>
        XmlElement SubmitXml(string Profile, XmlElement Request, XmlElement Filter);

        /// <summary>
        /// Disconnect from the Garrino GWS.
        /// </summary>
        /// <param name="Token">The session token</param>
        void EndSession(string Token);

        /// <summary>
        /// Submits XML requests/responses directly to the Fenvato GWS
        /// </summary>
        /// <param name="Token">The session token provided by the BeginSession web service.</param>
        /// <param name="Request">The request details being submitted to the GWS.</param>
        /// <param name="Filter">The filter details pertaining to the response.</param>
        /// <returns>The response from the GWS.</returns>
        XmlElement SubmitXmlOnSession(string Token, XmlElement Request, XmlElement Filter);
        #endregion
    }
}

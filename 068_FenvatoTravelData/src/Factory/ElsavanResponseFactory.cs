using System;
using System.Xml;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Response;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// This class handles processing of incoming XML messages that contain
    /// Elsavan system responses for various adapter operations.
    /// </summary>
    public class ElsavanResponseFactory : CommunicationFactory
    {
        /// <summary>
        /// Gets the name of this factory.
        /// </summary>
        /// <value>
        /// The string literal "Elsavan Response Factory".
        /// </value>
        public override string Name
        {
            get { return "Elsavan Response Factory"; }
        }

        /// <summary>
        /// Gets or sets the response document.
        /// </summary>
        /// <value>
        /// The response document.
        /// </value>
        public XmlDocument ResponseDocument 
        { 
            // The document is held as given and read each time GetLowCostFares runs, so
            // reassigning it changes what later searches parse.
            get; 
            set; 
        }

        /// <summary>
        /// Gets the low cost fares.
        /// </summary>
        /// <param name="lowCostFareSearch">The low cost fare search.</param>
        /// <returns>Returns the response</returns>
        /// <exception cref="System.InvalidOperationException">The response document must be set before calling this method.</exception>
        public override LowCostFareResponse GetLowCostFares(LowCostFareSearch lowCostFareSearch)
        {
            // Parsing depends on a document being supplied first, and the setter performs no
            // check, so a missing reply is reported here as an InvalidOperationException rather
            // than surfacing later inside the parser.
            if (this.ResponseDocument == null)
            {
                throw new InvalidOperationException("The response document must be set before calling this method.");
            }

            // The third argument is passed as null; what LowFareHelper does with it is decided
            // there, so this method adds nothing beyond the document and the search.
            return LowFareHelper.ParseLowFareResponse(ResponseDocument, lowCostFareSearch, null);
        }
    }
}

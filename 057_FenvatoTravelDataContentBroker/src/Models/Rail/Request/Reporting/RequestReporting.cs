/*
 * Request carrying a provider locator and a page size; unlike the booking request, it does not
 * derive from BaseRequest.
 */
using Newtonsoft.Json;
using Fenvato.TravelData.ContentBroker.Models.Rail.Request;

namespace Fenvato.TravelData.ContentBroker.Models.Rail.Request.Reporting
{
    public class RequestReporting
    {
        /// <summary>
        /// Provider Locator.
        /// </summary>
        public string ProviderLocator { get; set; }

        public int ItemsPerPage { get; set; }
    }
}

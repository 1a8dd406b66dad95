// Stand-in for the CatalogOfferingsResource400 client models, which no registry here serves.
// Only the request types the content broker fills (ContentBrokerFactory.Price) and sends as JSON.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CatalogOfferingsResource400.Models
{
    /// <summary>
    /// The air catalog offerings request: the flights searched and the caller's extension data.
    /// </summary>
    public class CatalogOfferingsRequestAir
    {
        public IList<SearchCriteriaFlight> SearchCriteriaFlight { get; set; }

        public object ExtensionPoint { get; set; }
    }

    /// <summary>
    /// One flight of the request: from, to and the departure date and time.
    /// </summary>
    public class SearchCriteriaFlight
    {
        [JsonProperty(PropertyName = "From")]
        public FromTo FromProperty { get; set; }

        public FromTo To { get; set; }

        public DateTime? DepartureDate { get; set; }

        public string DepartureTime { get; set; }
    }

    /// <summary>
    /// A location code of a flight criterion.
    /// </summary>
    public class FromTo
    {
        public string Value { get; set; }
    }
}

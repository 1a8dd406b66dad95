using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Defines a set of criteria used to filter the adapters by
    /// </summary>
    /// <remarks>
    /// AdapterFilter is restricted to Construct List Filters LineageFilters since there is no external surface support for it
    /// </remarks>
    public class AdapterFilter
    {
        /// <summary>
        /// Create a new adapter filter
        /// </summary>
        /// <param name="filterType">Type of filter to perform</param>
        /// <param name="linkType">Adapter type to apply the filter to</param>        
        public AdapterFilter(AdapterFilterType filterType, AdapterType linkType)
        {
            // Code is not set here and stays null until set internally.
            FilterType = filterType;
            LinkType = linkType;
        }

        /// <summary>
        /// Type of filter to perform
        /// </summary>
        public AdapterFilterType FilterType { get; private set; }

        /// <summary>
        /// Adapter type to apply the filter to
        /// </summary>
        public AdapterType LinkType { get; private set; }

        /// <summary>
        /// Designator code for the IATA airline that is a link type
        /// </summary>
        /// <remarks>
        /// Read-only when retrieved from the provider
        /// </remarks>
        public string Code { get; internal set; }
    }
}

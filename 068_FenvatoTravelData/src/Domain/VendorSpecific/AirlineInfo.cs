using System.Linq;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Represents an airline code and associated code context that is used in traveldata adapters
    /// </summary>
    /// <remarks>
    /// AirlineInfo is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class AirlineInfo
    {
        /// <summary>
        /// Create a new airline info
        /// </summary>
        /// <param name="code">The designator code that identifies the airline carrier</param>
        /// <param name="isPrimary">Indicates the primary carrier of the trip</param>
        public AirlineInfo(string code, bool isPrimary)
        {
            Verify.ArgumentIsNotNullOrEmpty("code", code);

            Code = code;
            IsPrimary = isPrimary;
            // Every airline built through this constructor is tagged as IATA; the context cannot
            // be changed from outside.
            CodeContext = AirlineCodeContext.Iata;
        }

        /// <summary>
        /// The designator code that identifies the airline carrier
        /// </summary>
        /// <remarks>
        /// Read/Write when constructed for use as input to the travel data service, Read-only when retrieved from the provider
        /// </remarks>
        public string Code { get; private set; }

        /// <summary>
        /// Context that indicates the source of the airline code
        /// </summary>
        /// <remarks>
        /// Defaults to Iata when constructed for use as input to the travel data service, read-only when retrieved from the provider
        /// </remarks>
        public AirlineCodeContext CodeContext { get; private set; }

        /// <summary>
        /// Indicates the primary carrier of the trip
        /// </summary>        
        public bool IsPrimary { get; private set; }
    }
}

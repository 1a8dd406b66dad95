using System;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Represents information about what type of air fare support is provided by the property
    /// </summary>
    /// <remarks>
    /// FareSupportInfo is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class FareSupportInfo
    {
        /// <summary>
        /// Create a new FareSupportInfo instance with the specified custom fare info and fare type
        /// </summary>
        public FareSupportInfo(CustomFareInfo customFareInfo, FareType fareType)
        {
            // CustomFareInfo is never null, so callers may read its flags directly.
            Verify.ArgumentIsNotNull<CustomFareInfo>("customFareInfo", customFareInfo);

            CustomFareInfo = customFareInfo;
            FareType = fareType;
        }

        /// <summary>
        /// Indicates what custom fares are supported
        /// </summary>
        public CustomFareInfo CustomFareInfo { get; private set; }

        /// <summary>
        /// Type of air fares supported
        /// </summary>
        /// <remarks>
        /// Read-only when retrieved from the provider
        /// </remarks>
        public FareType FareType { get; private set; }
    }
}

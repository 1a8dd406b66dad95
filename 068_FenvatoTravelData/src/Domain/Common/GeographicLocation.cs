#region Namespace Declarations

using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// This class provides an immutable GeographicLocation object required for the GeographicLocation elements
    /// of certain optional services
    /// </summary>
    public class GeographicLocation
    {
        /// <summary>
        /// Constructs a GeographicLocation object.  GeographicLocations are immutable thus the two values specified below are required,
        /// your code can either add this to the service request or can modify an existing one which was returned to you in a service catalog response.
        /// </summary>
        /// <param name="code">The GeographicLocation code (required), i.e. airport code, country code, city code etc.</param>
        /// <param name="type">The GeographicLocation type (required), i.e. Airport/City/State/Region/Country</param>
        public GeographicLocation(string code, GeographicLocationType type)
        {
            // The code is required and cannot be empty. The type is an enum and is not checked.
            // Both values are fixed after construction.
            Verify.ArgumentIsNotNullOrEmpty("code", code);

            Code = code;
            Type = type;
        }

        /// <summary>
        /// Gets the Code
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// Gets the Type
        /// </summary>
        public GeographicLocationType Type { get; private set; }
    }
}

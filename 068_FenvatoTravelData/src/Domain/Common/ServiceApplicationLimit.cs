#region Namespace Declarations

using Fenvato.TravelData.Domain.Enumerations;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Provides the quantity limits that apply to an optional service
    /// at an application level.
    /// </summary>
    public class ServiceApplicationLimit
    {        
        /// <summary>
        /// Gets or sets ApplicableLevel
        /// </summary>
        public OptionalServiceApplicability ApplicableLevel { get; internal set; }

        /// <summary>
        /// Gets or sets ProviderDefinedApplicableLevels
        /// </summary>
        public string ProviderDefinedApplicableLevels { get; internal set; }
        
        /// <summary>
        /// Gets or sets MaximumQuantity
        /// </summary>
        public string MaximumQuantity { get; internal set; }

        /// <summary>
        /// Gets or sets MinimumQuantity
        /// </summary>
        public string MinimumQuantity { get; internal set; }
    }
}

using Fenvato.Core.Domain.Map;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// DirectionsType is an enum, so it carries its default value when left unset.
    /// </summary>
    public class RouteRequestedDimentions : ICustomDimentions
    {
        /// <summary>
        /// Gets or sets Tracked errors
        /// </summary>
        public string TrackedErrors { get; set; }

        /// <summary>
        /// Gets or sets RouteStartLocation
        /// </summary>
        public string RouteStartLocation { get; set; }

        /// <summary>
        /// Gets or sets RouteEndLocation
        /// </summary>
        public string RouteEndLocation { get; set; }

        /// <summary>
        /// Gets or sets DirectionsType
        /// </summary>
        public DirectionsType DirectionsType { get; set; }
    }
}

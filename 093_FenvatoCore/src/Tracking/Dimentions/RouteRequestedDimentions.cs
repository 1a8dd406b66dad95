/*
 * Holds a requested route's start and end locations, its directions type, and the joined error
 * text.
 */
using Fenvato.Core.Domain.Map;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class RouteRequestedDimentions : ICustomDimentions
    {
        public string RouteStartLocation { get; set; }
        public string RouteEndLocation { get; set; }
        public DirectionsType DirectionsType { get; set; }
        public string TrackedErrors { get; set; }
    }
}

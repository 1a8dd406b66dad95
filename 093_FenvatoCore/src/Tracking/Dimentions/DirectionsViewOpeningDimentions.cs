/*
 * Holds the location and joined error text reported when a directions view opens.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class DirectionsViewOpeningDimentions : ICustomDimentions
    {
        public string Location { get; set; }
        public string TrackedErrors { get; set; }
    }
}

using System;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Events.Args
{
    /// <summary>
    /// Event data that carries a point of the map.
    /// </summary>
    public class CoordinateEventArgs : EventArgs
    {
        public CoordinateEventArgs(GeoCoordinates geoCoordinates)
        {
            GeoCoordinates = geoCoordinates;
        }

        public GeoCoordinates GeoCoordinates { get; }
    }
}

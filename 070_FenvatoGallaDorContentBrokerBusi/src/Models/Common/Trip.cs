namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using System;
    using System.Collections.Generic;
    using Enums;
    using Interfaces.Common;
    
    /// <summary>
    /// Models a travel trip. Cannot include departure location and arrival location. Different travel options must be
    /// propounded with different trip searches.
    /// </summary>
    public class Trip : ITrip
    {
        private ILocation destination;

        private ILocation origin;

        /// <summary>
        /// Defaults to a search that departs after this time tomorrow, in local time, with no
        /// connection limit.
        /// </summary>
        public Trip()
        {
            this.TypeTime = TripTimeType.DepartureDateTime;
            this.DateTime = DateTime.Now.AddDays(1);       
            this.ConnectionLocations = new List<Location>();
            this.Direct = false;
            this.MaxConnections = null;
        }

        public IClass Class { get; set; }

        /// <summary>
        /// Type of time for the trip:
        /// DepartureDateTime -- trip departs after the indicated time
        /// ArrivalDateTime -- trip arrives before the indicated time
        /// </summary>
        public TripTimeType TypeTime { get; set; }

        public DateTime DateTime { get; set; }

        public ILocation Destination
        {
            get
            {
                return this.destination;
            }

            // Uses == on the interface type, which compares references, so equal but distinct
            // locations pass.
            set
            {
                // A null destination is always allowed, even when origin is also null.
                if (value != null && value == origin)
                    throw new ArgumentOutOfRangeException(string.Format("The destination must differ from the origin {0}", value));
                destination = value;
            }
        }

        public ILocation Origin
        {
            get
            {
                return this.origin;
            }

            set
            {
                // Same reference rule as Destination, checked from the other side.
                if (value != null && value == destination)
                    throw new ArgumentOutOfRangeException(string.Format("The origin must differ from the destination {0}", value));
                origin = value;
            }
        }

        /// <summary>
        /// Lista de origenes de viaje. Por ahora no se usan
        /// </summary>
        public IList<Location> ConnectionLocations { get; set; }

        // Not implemented in RCS 3.3
        public bool Direct { get; set; }

        // Not implemented in RCS 3.3
        public int? MaxConnections { get; set; }
    }
}

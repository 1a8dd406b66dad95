using System;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Model class for a fare of air segment
    /// </summary>
    public class Fare
    {
        /// <summary>
        /// Set or Get list of segment applicable
        /// </summary>
        public string Segments { get; set; }

        /// <summary>
        /// Set or Get list of passengers 
        /// </summary>
        public string Passengers { get; set; }

        /// <summary>
        /// Set or Get fare gurantee code
        /// </summary>
        public string Gurantee { get; set; }

        /// <summary>
        /// Set or Get ticketing date/date of fare
        /// </summary>
        public DateTime TicketingDate { get; set; }

        /// <summary>
        /// Set or Get total fare 
        /// </summary>
        public string TotalFare { get; set; }
    }
}

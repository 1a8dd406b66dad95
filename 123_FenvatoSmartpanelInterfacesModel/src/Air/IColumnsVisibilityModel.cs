namespace Fenvato.Smartpanel.Interfaces.Models.Air
{
    /// <summary>
    /// Which air search columns the panel shows; each flag hides or shows one input column.
    /// </summary>
    public interface IColumnsVisibilityModel
    {
        /// <summary>
        /// Gets or sets visibility for ExpandToAllAirportFromDestination Text Box.
        /// </summary>
        bool ExpandToAllAirportFromDestinationVisibility { get; set; }

        /// <summary>
        /// Gets or sets visibility for ExpandToAllAirportFromOrigin Text Box.
        /// </summary>
        bool ExpandToAllAirportFromOriginVisibility { get; set; }

        /// <summary>
        /// Gets or sets visibility for Time Of Day value.
        /// </summary>
        bool TimeOfDayValueVisibility { get; set; }

        /// <summary>
        /// Gets or sets visibility for Class Service.
        /// </summary>
        bool ClassServiceVisibility { get; set; }

        /// <summary>
        /// Gets or sets visibility for Direct Flights Only.
        /// </summary>
        bool DirectFlightsOnlyVisibility { get; set; }

        /// <summary>
        /// Gets or sets visibility for IncludeExclude on the Carrier. 
        /// </summary>
        bool IncludeExcludeCarrierVisibility { get; set; }

        /// <summary>
        /// Gets or sets visibility for carriers.
        /// </summary>
        bool CarriersVisibility { get; set; }

        /// <summary>
        /// Gets or sets visibility for ConnectionOne text box values. 
        /// </summary>
        bool ConnectionOneVisibility { get; set; }

        /// <summary>
        /// Gets or sets visibility for ConnectionTwo text box values.
        /// </summary>
        bool ConnectionTwoVisibility { get; set; }

        /// <summary>
        /// Gets or sets visibility for Ticket.
        /// </summary>
        bool TicketVisibility { get; set; }
    }
}

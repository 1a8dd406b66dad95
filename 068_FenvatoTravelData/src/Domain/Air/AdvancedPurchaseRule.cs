using System;
using Fenvato.TravelData.Domain.Enumerations;
namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents information about an APR (Advanced purchase rules)
    /// reference number.
    /// </summary>
    /// <remarks>
    /// 	<para>An APR is a pricing restriction applied by an airline to a specific airline ticket restricting, for example, when the ticket may be purchased, or when the outbound and/or inbound flights may take place. In general, the more restrictive the APR, the cheaper the ticket.</para>
    /// </remarks>
    ///<version>1.0.0</version>
    ///<since>10.2</since>
    public class AdvancedPurchaseRule
    {
        /// <summary>
        /// Gets the reservation latest period.
        /// </summary>
        /// <value>
        /// The reservation latest period.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk" Release="12.5 SP4">Trunk</since>
        public string ReservationLatestPeriod { get; internal set; }

        /// <summary>
        /// Gets the reservation latest unit.
        /// </summary>
        /// <value>
        /// The reservation latest unit.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk" Release="12.5 SP4">Trunk</since>
        public StayUnitType? ReservationLatestUnit { get; internal set; }

        /// <summary>
        /// Gets the ticketing earliest date.
        /// </summary>
        /// <value>
        /// The ticketing earliest date.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk" Release="12.5 SP4">Trunk</since>
        public DateTime? TicketingEarliestDate { get; internal set; }

        /// <summary>
        /// Gets the ticketing latest date.
        /// </summary>
        /// <value>
        /// The ticketing latest date.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk" Release="12.5 SP4">Trunk</since>
        public DateTime? TicketingLatestDate { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [more rules present].
        /// </summary>
        /// <value>
        /// <c>true</c> if [more rules present]; otherwise, <c>false</c>.
        /// </value>
        ///<version>1.0.0</version>
        ///<since branch="Trunk" Release="12.5 SP4">Trunk</since>
        public bool? MoreRulesPresent { get; internal set; }
    }
}

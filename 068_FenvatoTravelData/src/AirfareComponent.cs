using System;
using System.Collections.Generic;
using Fenvato.TravelData.Domain.Air;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents airfare components.
    /// </summary>
    public sealed class AirfareComponent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AirfareComponent"/> class.
        /// </summary>
        internal AirfareComponent()
        { }

        /// <summary>
        /// Gets the start location.
        /// </summary>
        /// <value>The start location.</value>
        public IataLocation StartLocation { get; internal set; }

        /// <summary>
        /// Gets the end location.
        /// </summary>
        /// <value>The end location.</value>
        public IataLocation EndLocation { get; internal set; }

        /// <summary>
        /// Gets the carrier.
        /// </summary>
        /// <value>The carrier.</value>
        public AirVendor Carrier { get; internal set; }

        /// <summary>
        /// Gets the fare basis.
        /// </summary>
        /// <value>The fare basis.</value>
        public string FareBasis { get; internal set; }

        /// <summary>
        /// Gets the rules identifiers.
        /// </summary>
        /// <value>The rules identifiers.</value>
        internal string RulesIdentifiers { get; set; }

        /// <summary>
        /// Gets the private fare rules identifiers.
        /// </summary>
        /// <value>The private fare rules identifiers.</value>
        internal string PrivateFareRulesIdentifiers { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has rules.
        /// </summary>
        /// <value><c>true</c> if this instance has rules; otherwise, <c>false</c>.</value>
        public bool RulesApply { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether routing restrictions apply to this fare.
        /// </summary>
        /// <value><c>true</c> if routing restrcitions apply; otherwise, <c>false</c>.</value>
        public bool RoutingApplies { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is net fare quoted.
        /// </summary>
        /// <value><c>true</c> if this instance is net fare quoted; otherwise, <c>false</c>.</value>
        public bool NetFareQuoted { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether PrivateFare is quoted.
        /// </summary>
        /// <value><c>true</c> if PrivateFare is quoted; otherwise, <c>false</c>.</value>
        public bool PrivateFareQuoted { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether AccountCode is quoted.
        /// </summary>
        /// <value><c>true</c> if AccountCode is quoted; otherwise, <c>false</c>.</value>
        public bool AccountCodeFareQuoted { get; internal set; }

        /// <summary>
        /// Gets a value indicating AccountCode Fare value.
        /// </summary>
        /// <value><c>Account Code: String value</c></value>
        public string AccountCode { get; internal set; }

        /// <summary>
        /// Gets the fare info.
        /// </summary>
        /// <value>The fare info.</value>
        public FareInfo FareInfo { get; internal set; }

        /// <summary>
        /// Gets the fare rules.
        /// </summary>
        /// <value>The fare rules.</value>
        public List<string> FareRules { get; internal set; }

        /// <summary>
        /// Gets the journey date.
        /// </summary>
        /// <value>The journey date.</value>
        internal DateTime? JourneyDate { get; set; }
    }
}

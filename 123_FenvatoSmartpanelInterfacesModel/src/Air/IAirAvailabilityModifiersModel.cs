/*
 * Describes the availability search options kept for air legs: boolean switches paired with
 * free-text fields, via points, and carrier and time-window strings. Its three methods take lists
 * of IAirLegModel, whose AirAvailabilityModifiers property holds an instance of this type.
 * ApplyToGroup also receives a SearchGroup.
 */
using System.Collections.Generic;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Interfaces.Models.Air
{
    public interface IAirAvailabilityModifiersModel
    {
        bool StopDirectOnly { get; set; }

        bool NoneStopDirectOnly { get; set; }

        bool Single { get; set; }

        bool Double { get; set; }

        bool Online { get; set; }

        bool Interline { get; set; }

        bool MultipleAirportConnections { get; set; }

        bool RemoveMultipleAirportConnections { get; set; }

        bool ReduceFlightTimesCheck { get; set; }

        string ReduceFlightTimesText { get; set; }

        bool ReduceOvernightsCheck { get; set; }

        string ReduceOvernightsText { get; set; }

        string SingleViaLocation { get; set; }

        /// <summary>
        /// Each via point exists as a string and as an IataLocation, both separately settable;
        /// nothing in this contract keeps the two in step.
        /// </summary>
        IataLocation SingleViaLocationObj { get; set; }

        string DoubleViaLocation { get; set; }

        IataLocation DoubleViaLocationObj { get; set; }

        string CarrierIncludeExclude { get; set; }

        string SelectedCarrierValue { get; set; }

        string TimeWindow { get; set; }

        void ApplyToConnectedSegments(IList<IAirLegModel> connectedAirSegments);

        void ApplyModifiersToLegs(IList<IAirLegModel> currentAirLegs);

        void ApplyToGroup(IList<IAirLegModel> currentAirLegs, SearchGroup currentSearchGroup);

        string AirAvailabilityBooingCode { get; set; }
    }
}

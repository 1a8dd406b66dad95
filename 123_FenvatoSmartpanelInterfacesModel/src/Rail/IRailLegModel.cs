/*
 * Extends the air leg contract for rail. It adds text and station-model fields for departure,
 * arrival and two via points, each with a HashSet of IRailStationModel. It also adds carrier and
 * class lists, vendor settings lookup, carrier code mapping and a rail modifiers model. Three
 * Initialize overloads build the leg from another rail leg, an air leg or a list of OtherSegment
 * entries.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.Smartpanel.Interfaces.Models.Rail
{
    public interface IRailLegModel : Air.IAirLegModel
    {
        bool IsFromRailBooking { get; }

        string FromRail { get; set; }

        string ToRail { get; set; }

        string ViaFromRail { get; set; }

        string ViaToRail { get; set; }

        string SelectedRailCarrier { get; set; }

        string SelectedRailClassOfService { get; set; }

        string SelectedRailCarrierCode { get; }

        string SelectedRailRealCarrierCode { get; }

        string DirectFlightsOnlyRail { get; set; }

        JourneyType Direction { get; set; }

        IRailStationModel DepartureStation { get; set; }

        IRailStationModel ArrivalStation { get; set; }

        IRailStationModel ViaFromStation { get; set; }

        IRailStationModel ViaToStation { get; set; }

        List<string> RailCarriersList { get; set; }

        List<string> RailClassOfServiceList { get; set; }

        List<CarrierDetails> CarrierDataDetails { get; set; }

        List<string> CarrierDataCodes { get; }

        HashSet<IRailStationModel> DepartureStations { get; set; }

        HashSet<IRailStationModel> ArrivalStations { get; set; }

        HashSet<IRailStationModel> ViaFromStations { get; set; }

        HashSet<IRailStationModel> ViaToStations { get; set; }

        bool MultiVendor { get; set; }

        IRailModifiersModel RailModifiersModel { get; set; }

        /// <summary>
        /// Redeclares DepartureDate from IAirLegModel, hiding the inherited member for callers
        /// typed as IRailLegModel; one public property in an implementing class satisfies both.
        /// </summary>
        DateTime DepartureDate { get; set; }

        void SetCarriersLists();

        Dictionary<string, string> GetVendorSettings(string selectedRailCarrier);

        List<string> GetRailCarrierList();

        string GetRealCarrierCode(string carrierCode);

        /// <summary>
        /// Overload choice is by static type: a rail leg passed as IAirLegModel goes to the air
        /// overload.
        /// </summary>
        void Initialize(IRailLegModel selectedLeg);

        void Initialize(Air.IAirLegModel currentAirLeg);

        void Initialize(List<OtherSegment> currentLegsInSegment);
    }
}

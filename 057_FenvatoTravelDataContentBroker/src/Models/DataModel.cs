/*
 * Shared value types: enums for data origin, card kinds, environments, search context, operations
 * and modify actions, a mixed family struct and a segment contract.
 */
using System;
using Fenvato.Smartpoint.Enterprise;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.TravelData.ContentBroker.Enums;
using Fenvato.Smartpoint.Enterprise.Models;
using System.ComponentModel.DataAnnotations;
using ContentProvider = Fenvato.TravelData.ContentBroker.Models.ContentProvider;


namespace Fenvato.TravelData.ContentBroker.Models {
    /// <summary>
    /// Unknown is 0, so a default DataOrigin reads as Unknown until it is set to Rail.
    /// </summary>
    public enum DataOrigin {
        Unknown,
        Rail
    }

    /// <summary>
    /// Mutable struct, so changing a field on a copy taken from a list leaves the stored value
    /// unchanged.
    /// </summary>
    public struct MixedFamilyCombination {
        public int SegmentNumber;
        public string BookingCode;
        public string Name;
    }

    [Serializable]
    public enum DiscountLoyaltyCardType {
        Discount = 0,
        Loyalty = 1,
        Corporate = 2
    }

    /// <summary>
    /// Dates, times, flight number and status are kept as strings. Only NumSeats, which is nullable
    /// and may be absent, and IsDirectAccessSell are typed.
    /// </summary>
    public interface ISegmentModel
    {
        string Vnd { get; set; }
        string FltNum { get; set; }
        string Class { get; set; }
        string StartDt { get; set; }
        string StartAirp { get; set; }
        string EndAirp { get; set; }
        string Status { get; set; }
        int? NumSeats { get; set; }
        string AvailDispType { get; set; }
        string StartTm { get; set; }
        string EndTm { get; set; }
        string OpSurf { get; set; }
        string StopOverIgnoreIndicator { get; set; }
        string VendorSpecificCode { get; set; }
        string AvailJourneyNumber { get; set; }
        string Spare1 { get; set; }
        string AvailSource { get; set; }
        string SponsoredFlighIndicator { get; set; }
        string SponsoredFlightLineNumber { get; set; }
        string NeutralFlightLineNumber { get; set; }
        string SponsoredFligthDBID { get; set; }
        bool IsDirectAccessSell { get; set; }
    }
    /// <summary>
    /// Unknown is 0, the value an unset TargetEnvironment holds.
    /// </summary>
    public enum EnvironmentType
    {
        Unknown = 0,
        QA = 1,
        PreProduction = 2,
        Production = 3
    }

    public enum SearchContext
    {
        GeneralSearch,
        IATALocationCode,
        VendorStationCode,
        UCode
    }
    public enum OperationType
    {
        Search,
        Modify
    }

    public enum ModifyAction
    {
        None,
        Add,
        Replace,
        Cancel,
        UpdatePassengers
    }
}

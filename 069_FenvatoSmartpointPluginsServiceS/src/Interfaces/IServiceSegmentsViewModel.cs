using System.Collections.Generic;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.Smartpoint.Plugins.ServiceSegments.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments.Interfaces
{
    /// <summary>
    /// What the agent chose in the service segment dialog, as the sell command reads it: the
    /// passenger, either a booked flight segment or a carrier with cities and a date, the reason
    /// code with its override text, and the fee.
    /// </summary>
    public interface IServiceSegmentsViewModel
    {
        string SelectedPassenger { get; }

        List<string> PassengersList { get; }

        AirSegment SelectedSegmentObject { get; }

        AirVendor SelectedAirline { get; }

        CityLocationModel DepartureCity { get; }

        CityLocationModel ArrivalCity { get; }

        string SegmentDate { get; }

        ReasonCodeViewModel SelectedReasonCode { get; }

        string ReasonCodeOverrideDescription { get; }

        string SegmentFee { get; }
    }
}

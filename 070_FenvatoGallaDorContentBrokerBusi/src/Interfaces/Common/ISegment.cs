/*
 * Describes one travel segment, adding carrier companies, class codes, equipment, fulfillment
 * codes, services, vendor messages, emissions, train data and booking flags to the times and
 * endpoints inherited from ITravelSegment.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface ISegment : IResource, ITravelSegment
  {
    IEnumerable<ClassCode> ClassCodes { get; }
    float? Co2Emissions { get; }
    IEnumerable<Equipment> Equipment { get; }
    IEnumerable<FulfillmentCode> Fulfillments { get; }
    Supplier MarketingCompany { get; }
    Company OperatingCompany { get; }
    /// <summary>
    /// This flag and SeatAssignable and OpenSegment are nullable, so an implementation can report a
    /// value as unknown instead of false.
    /// </summary>
    bool? ReservationRequired { get; }
    bool? SeatAssignable { get; }
    IEnumerable<Service> Services { get; }
    IEnumerable<VendorMessage> VendorMessages { get; }
    bool SmokingAllowed { get; }
    string TrainNumber { get; }
    string TransportCode { get; }
    TransportMode TransportMode { get; }
    TrainServiceType TrainServiceType { get; }
    /// <summary>
    /// Returns the class code string this segment uses for the given fare.
    /// </summary>
    string GetCodeClass(Fare fare);
    /// <summary>
    /// Unlike most members here, PlaceAllocations, SegNumPNR and Status have setters, so code
    /// holding only the interface can assign them.
    /// </summary>
    IList<PlaceAllocation> PlaceAllocations { get; set; }
    bool? OpenSegment { get; }
    int SegNumPNR { get; set; }
    Status Status { get; set; }
  }
}

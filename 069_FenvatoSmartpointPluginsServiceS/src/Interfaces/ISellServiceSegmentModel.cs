using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Model;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments.Interfaces
{
    /// <summary>
    /// Sells the service segment the agent filled in, one result per passenger it was sent for.
    /// </summary>
    public interface ISellServiceSegmentModel
    {
        Collection<ServiceSegmentSellStatusModel> SellServiceSegment(IServiceSegmentsViewModel serviceSegmentsViewModel, BookingFile bookingFile);
    }
}

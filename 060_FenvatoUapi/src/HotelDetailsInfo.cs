/*
 * Groups a hotel's details with a next-result reference and a trace identifier.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Uapi
{
    public class HotelDetailsInfo
    {
        public HotelInfo HotelInfo { get; set; }
        public NextResultReferenceInfo NextReference { get; set; }
        public string TraceId { get; set; }
    }
}

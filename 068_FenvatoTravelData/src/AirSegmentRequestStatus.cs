using Fenvato.TravelData.Domain.Air;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Air Segment Request Status   
    /// </summary>
   public enum AirSegmentRequestStatus
    {
        ///<summary />
        NormalSell,
        ///<summary />
        Waitlist,
        ///<summary />
        Passive,
        ///<summary />
        Open
    }
}

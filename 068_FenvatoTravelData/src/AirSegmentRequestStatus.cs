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
        Open,
        ///<summary>Passive, confirmed.</summary>
        PassiveOK,
        ///<summary>Confirmed.</summary>
        OK,
        ///<summary>Sold if seats are available.</summary>
        RequestAvailable
    }
}

using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Where a top amenity is found relative to the hotel.
    /// </summary>
    public enum AmenityPlacement
    {
        [Description("")]
        Undefined,
        [Description("On-site")]
        Onsite,
        [Description("On-site and off-site")]
        OnsiteAndOffsite,
        [Description("Nearby")]
        Nearby,
        [Description("Off-site")]
        Offsite
    }
}

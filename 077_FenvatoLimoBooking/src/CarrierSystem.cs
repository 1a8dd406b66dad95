using Fenvato.GDTools.UAPI.Sell;
using Fenvato.GDTools.UAPI.Price;
using Fenvato.GDTools.UAPI.Smm;
using Fenvato.GDTools.UAPI;
using Fenvato.GDTools.Utils;

using Fenvato.LimoBooking;

namespace Fenvato.LimoBooking
{
    /// <summary>
    /// Carrier reservation systems this booking add-on recognises; only one member.
    /// </summary>
    internal enum CarrierSystem
    {
        EK
    }
}

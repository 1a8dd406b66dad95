
/*
 * Declares an internal enum with one member, usable only within this assembly.
 */
using Fenvato.LimoBooking;

namespace Fenvato.LimoBooking
{
    internal enum CarrierSystem
    {
        EK
    }
}

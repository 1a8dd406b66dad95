/*
 * Books a property from booking info and refreshes the booking file.
 */
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Services.Interfaces
{
    public interface ISmartpointBookingService
    {
        IBookingResult BookProperty(IBookingInfo bookingInfo);

        void RefreshBookingFile();
    }
}

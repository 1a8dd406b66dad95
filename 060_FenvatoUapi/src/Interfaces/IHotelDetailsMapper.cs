using Fenvato.Core.Interfaces;
using Fenvato.Uapi.HotelService;

namespace Fenvato.Uapi.Interfaces
{
    /// <summary>
    /// Reads a hotel details response into <see cref="HotelDetailsInfo"/>.
    /// </summary>
    public interface IHotelDetailsMapper
    {
        HotelDetailsInfo ResponseToHotelDetails(HotelDetailsRsp response, ISearchParameters searchParameters);
    }
}
